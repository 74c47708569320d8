/*
 * Shows one buffer's checksums in a user control: the IC total sum and CRC16/CRC32 from the buffer
 * manager, and the source file's sums, MD5, SHA256 and origin path. The constructor fills a
 * checksum-selection combo box from the sub-buffer names. It then subscribes to the manager's
 * check-code-end event and calls that handler once with the current result, so the labels start
 * filled. The handler moves to the UI thread, writes the labels and copies their texts into the
 * static ChecksumResults fields. Changing the combo selection sets CheckCodeEnable on the
 * sub-buffers, reruns the checksum dialogs through the production controller when user data is
 * loaded, and then sends the formatted total checksum to the total-checksum window. Button clicks
 * are passed on as events that carry the buffer name.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Ipe300Common;
using System.Drawing.Drawing2D;
using System.IO;
using System.Threading;
using DorreVex;
using System.Drawing.Text;
using Ipe300ProgrammerSystem;
using static Ipe300Common.RunTimeInfo;

using static Ipe300Common.RunTimeInfo.ChecksumResults.IC;
using static Ipe300Common.RunTimeInfo.ChecksumResults.SourceFile;

namespace CynoDex
{
    internal partial class MultiSubBufferItemControl : UserControl
    {
        // for buffer manager
        private MultiSubBufferManager _bufferManager;  // handle individual buffer
        /// <summary>
        /// The current project's buffer setting; this buffer's MultiSubBufferInfo is looked up in
        /// it by name, both in the constructor and on every combo change.
        /// </summary>
        private MultiSubBufferSetting _bufferSetting;
        private ProductionController _productionController; // handle whole set of buffer

        // for checksum
        private ProgrammerController _programmerController;

        // TotalChecksum
        private MultiSubBufferManagerCollection _bufferManagerCollection;
        /// <summary>
        /// Receives the formatted total checksum across all buffers after each recalculation made
        /// from this control.
        /// </summary>
        private TotalChecksumControl _totalChecksumControlWindow;


        /// <summary>
        /// Each event carries this buffer's BufferInfo.Name and is raised only when a handler is
        /// attached.
        /// </summary>
        internal event Action<string> OnBufferOpenFileClick;
        internal event Action<string> OnDumpFormClick;
        internal event Action<string> OnSaveBufferClick;


        /// <summary>
        /// The casts below need productionController.BufferManagerCollection to be a
        /// MultiSubBufferManagerCollection and the project's BufferSetting to be a
        /// MultiSubBufferSetting; otherwise the constructor throws InvalidCastException.
        /// </summary>
        internal MultiSubBufferItemControl(
          MultiSubBufferManager bufferManager, ProductionController productionController, ProgrammerController programmerController, TotalChecksumControl TotalChecksumControlWindow)
        {
            // Must run first, because the lines below write to the labels and the combo box it
            // creates.
            InitializeComponent();

            _bufferManager = bufferManager;  // for specific buffer manager
            _productionController = productionController;

            _programmerController = programmerController;
            _totalChecksumControlWindow = TotalChecksumControlWindow;

            _bufferManagerCollection = (MultiSubBufferManagerCollection)productionController.BufferManagerCollection;

            _bufferSetting = (MultiSubBufferSetting)_bufferManagerCollection.ProjectManager.CurrentProject.BufferSetting;


            // Init & Change LabelBufferName
            this.labBufferName.Text = this._bufferManager.BufferInfo.Name;


            #region Init Checksum Selection
            // The info is fetched by buffer name; it receives the chosen checksum option and the
            // dump-form flags below.
            var multiSubBufferInfo = (MultiSubBufferInfo)_bufferSetting.getBufferInfo(_bufferManager.BufferInfo.Name);
            // The selection is offered only for more than one sub-buffer; with one or none the
            // combo stays disabled.
            if (multiSubBufferInfo.SubBufferInfoList.Count > 1)
            {
                var subBufferNameList = new List<string>();
                var subBufferNameList_lower = subBufferNameList;
                // Counts sub-buffers with CheckCodeEnable set; when all are enabled the wider
                // option is preselected, otherwise Flash_OTP. Example: 3 sub-buffers, 2 enabled,
                // so counter is 2, which is not 3, and Flash_OTP is chosen.
                var counter = 0;
                foreach (var subBufferInfo in multiSubBufferInfo.SubBufferInfoList)
                {
                    // Lowercasing makes the checks below ignore case, but List.Contains needs a
                    // whole name, so "FLASH" matches while "flash1" does not.
                    subBufferNameList_lower.Add(subBufferInfo.Name.ToLower());
                    if (subBufferInfo.CheckCodeEnable == true)
                        counter++;
                }

                // Two options are added in each branch, so a populated combo has exactly two
                // items; do_checksum relies on that count.
                cmbChecksumSelect.Items.Clear();
                if (subBufferNameList_lower.Contains("flash") && subBufferNameList_lower.Contains("otp"))
                {
                    // With both a flash and an otp sub-buffer, the choices are Flash_OTP and All.
                    cmbChecksumSelect.Items.Add(ChecksumSelect.Flash_OTP);
                    cmbChecksumSelect.Items.Add(ChecksumSelect.All);
                    if (counter == multiSubBufferInfo.SubBufferInfoList.Count)
                        cmbChecksumSelect.SelectedItem = ChecksumSelect.All;
                    else
                          cmbChecksumSelect.SelectedItem = ChecksumSelect.Flash_OTP;
                    // The initial choice is stored on the info and sets the global flag before the
                    // change handler is attached.
                    multiSubBufferInfo.ChecksumSelect = (ChecksumSelect)cmbChecksumSelect.SelectedItem;
                    CONDITION_FLAGS.Use_MultisubBuffer_Checksum_Select = true;
                }
                else if (subBufferNameList_lower.Contains("flash"))
                {
                    // With a flash sub-buffer but no otp, the choices are Flash_OTP and
                    // Only_Flash.
                    cmbChecksumSelect.Items.Add(ChecksumSelect.Flash_OTP);
                    cmbChecksumSelect.Items.Add(ChecksumSelect.Only_Flash);
                    if (counter == multiSubBufferInfo.SubBufferInfoList.Count)
                        cmbChecksumSelect.SelectedItem = ChecksumSelect.Only_Flash;
                    else
                        cmbChecksumSelect.SelectedItem = ChecksumSelect.Flash_OTP;
                    multiSubBufferInfo.ChecksumSelect = (ChecksumSelect)cmbChecksumSelect.SelectedItem;
                    CONDITION_FLAGS.Use_MultisubBuffer_Checksum_Select = true;
                }
                else
                    cmbChecksumSelect.Enabled = false;
            }
            else
                cmbChecksumSelect.Enabled = false;
            // Attached only after the initial SelectedItem is set, so that setting it does not
            // trigger a recalculation during construction.
            cmbChecksumSelect.SelectedIndexChanged += CmbChecksumSelect_SelectedIndexChanged;
            #endregion Init Checksum Selection


            // Callback Function
            _bufferManager.OnCalculateCheckCodeEnd += BufferManager_OnCalculateChecksumEnd;


            // Init Checksumber
            BufferManager_OnCalculateChecksumEnd(_bufferManager.CheckCode.CalculatedResult);


            // Lock UI
            if (CONDITION_FLAGS.LockUI)
            {
                setControlLock(this, new List<string> { "btnDumpForm", "btnSaveBuffer" }, null,
                                                            new List<string> { "btnBufferForm" });
            }


            // Overwrite 
            multiSubBufferInfo.DisableDumpForm = _programmerController.WorkflowManager.getDisableDumpForm(_bufferManager.BufferInfo.Name);
            // The workflow manager's value overwrites the info's flag; the button is only disabled
            // when it is true, never re-enabled here.
            if (multiSubBufferInfo.DisableDumpForm == true)
                btnDumpForm.Enabled = false;

            // Only stored on the info; no control of this class reads it.
            multiSubBufferInfo.DisableEditDumpForm = _programmerController.WorkflowManager.getDisableEditDumpForm(_bufferManager.BufferInfo.Name);
        }


        /// <summary>
        /// Runs once from the constructor and again each time the manager raises
        /// OnCalculateCheckCodeEnd, which may come from a worker thread.
        /// </summary>
        void BufferManager_OnCalculateChecksumEnd(CalculateCheckCodeResult result)
        {
            if (this.InvokeRequired)
            {
                // Invoke calls this same method synchronously on the UI thread, so the else branch
                // always runs on the control's thread.
                this.Invoke(new Action<CalculateCheckCodeResult>(BufferManager_OnCalculateChecksumEnd), new object[] { result });
            }
            else
            {
                // Real values are shown only when a user data file is set and the calculation
                // succeeded; any other result shows placeholders.
                if (_bufferManager.UserDataFilePath != null && result == CalculateCheckCodeResult.Successful)
                {
                    string sourcefile_total_sum = _bufferManager.GeneralCheckCode.SourceFile_TotalSum;
                    string sourcefile_crc16_32 = _bufferManager.GeneralCheckCode.SourceFile_CRC16_32;
                    string sourcefile_MD5 = _bufferManager.GeneralCheckCode.SourceFile_MD5;
                    string sourcefile_SHA256 = _bufferManager.GeneralCheckCode.SourceFile_SHA256;

                    UserDataSetting origin_File_CheckCodeResult = new UserDataSetting
                    {
                        SourceFile_TotalSum = sourcefile_total_sum,
                        SourceFile_CRC16_32 = sourcefile_crc16_32,
                        SourceFile_MD5 = sourcefile_MD5,
                        SourceFile_SHA256 = sourcefile_SHA256,
                    };


                    // IC + Source File
                    lbl_value_TotalSum.Text = ChecksumCalculator.getChecksumStr(_bufferManager.GeneralCheckCode.Checksum, _bufferManager.GeneralCheckCode.ChecksumLength);
                    // CRC16 is written as four upper-case hex digits, e.g. 0x1A2B gives "1A2B",
                    // and is joined with " / " to the CRC32 text, which is formatted with the
                    // buffer's checksum length.
                    lbl_value_CRC16_32.Text = _bufferManager.GeneralCheckCode.CRC16.ToString("X4") + " / " + ChecksumCalculator.getChecksumStr(_bufferManager.GeneralCheckCode.CRC32, _bufferManager.GeneralCheckCode.ChecksumLength);

                    // Non-breaking spaces stop word wrap from splitting the path at its spaces.
                    lbl_value_File_SourcePath.Text = _bufferManager.UserDataOriginPath.Replace(" ", "\u00A0");
                    lbl_value_File_TotalSum.Text = sourcefile_total_sum;
                    lbl_value_File_CRC16_32.Text = sourcefile_crc16_32;
                    lbl_value_File_MD5.Text = sourcefile_MD5;
                    lbl_value_File_SHA256.Text = sourcefile_SHA256;

                    // The full path, with ordinary spaces, is shown as a tooltip on the path's
                    // name label.
                    ToolTipFilePath.SetToolTip(this.lbl_ItemName_File_SourePath, _bufferManager.UserDataOriginPath);


                    // For multibufer not fix panel size
                    this.Height = this.pnlBufferInfo.Height + this.pnlFileInfo.Height + 5;
                    // The height is derived from both panels. Example: panels of 120 and 150 give
                    // a height of 275 and a separator of 255.
                    lbl_vertical_separator.Height = this.Height - 20;

                    // With this flag, the IC labels are overwritten with the source-file values,
                    // so ChecksumResults.IC below also receives the file values.
                    if (CONDITION_FLAGS.ChecksumOnlySourceFile == true)
                        fileChecksumReplaceICChecksum(sourcefile_total_sum, sourcefile_crc16_32);
                }
                else
                {
                    // Only the IC labels and the path are reset; the file sum, CRC, MD5 and SHA256
                    // labels keep whatever text they held before.
                    lbl_value_TotalSum.Text = "---";
                    lbl_value_CRC16_32.Text = "--- / ---";

                    lbl_value_File_SourcePath.Text = "N/A";
                    // RemoveAll clears every tooltip of this ToolTip, including those set on the
                    // value labels in InitializeComponent.
                    ToolTipFilePath.RemoveAll();
                }
                // These are static members, so whichever control ran this handler last decides the
                // values other code reads.
                ChecksumResults.IC.TotalChecksum = lbl_value_TotalSum.Text;
                ChecksumResults.IC.CRC16_32 = lbl_value_CRC16_32.Text;
                ChecksumResults.SourceFile.Checksum = lbl_value_File_TotalSum.Text;
                ChecksumResults.SourceFile.CRC16_32 = lbl_value_File_CRC16_32.Text;
                ChecksumResults.SourceFile.MD5 = lbl_value_File_MD5.Text;
                ChecksumResults.SourceFile.SHA256 = lbl_value_File_SHA256.Text;
            }
        }


        /// <summary>
        /// Disables only the buffer-open button; the dump and save buttons keep their state.
        /// </summary>
        internal void setDisable()
        {
            btnBufferForm.Enabled = false;
        }


        /// <summary>
        /// All three click handlers forward the buffer name and do nothing when no subscriber is
        /// attached.
        /// </summary>
        private void btnBufferForm_Click(object sender, EventArgs e)
        {
            if (OnBufferOpenFileClick != null)
                OnBufferOpenFileClick(_bufferManager.BufferInfo.Name);
        }

        private void btnDumpForm_Click(object sender, EventArgs e)
        {
            if (OnDumpFormClick != null)
                OnDumpFormClick(_bufferManager.BufferInfo.Name);
        }

        private void btnSaveBuffer_Click(object sender, EventArgs e)
        {
            if (OnSaveBufferClick != null)
                OnSaveBufferClick(_bufferManager.BufferInfo.Name);
        }

        private void CmbChecksumSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            var multiSubBufferInfo = (MultiSubBufferInfo)_bufferSetting.getBufferInfo(_bufferManager.BufferInfo.Name);
            // Flash_OTP turns off check code for every sub-buffer whose name lacks "flash"
            // (substring, any case) and leaves the others as they were; any other choice enables
            // every sub-buffer.
            if ((ChecksumSelect)cmbChecksumSelect.SelectedItem == ChecksumSelect.Flash_OTP)
            {
                foreach (var subBufferInfo in multiSubBufferInfo.SubBufferInfoList)
                {
                    if (!subBufferInfo.Name.ToLower().Contains("flash"))
                        subBufferInfo.CheckCodeEnable = false;
                }
            }
            else
            {
                foreach (var subBufferInfo in multiSubBufferInfo.SubBufferInfoList)
                    subBufferInfo.CheckCodeEnable = true;
            }

            // The log shows the enum's description text, not its member name.
            LogManager.write("\t\tSwitch Checksum Select: " + EnumDescriptionTypeConverter<ChecksumSelect>.GetDescription((ChecksumSelect)cmbChecksumSelect.SelectedItem));
            multiSubBufferInfo.ChecksumSelect = (ChecksumSelect)cmbChecksumSelect.SelectedItem;

            // Recalculates only when user data is loaded, always with doSwap false.
            if (_bufferManager.UserDataFilePath != null)
                do_checksum(_bufferManager.BufferInfo.Name, false);
        }

        /// <summary>
        /// A Customized algorithm runs the general IC checksum first and then the custom one. Both
        /// paths register the user data, process flag and origin path before showing the dialog.
        /// </summary>
        private void do_checksum(string bufferName, bool doSwap)
        {
            CalculateCheckCodeForm formCalculateCheckCodeForm;
            // Step 1 runs for both algorithm types; step 2 only for Customized.
            if (_bufferManager.BufferInfo.ChecksumAlgoType == ChecksumAlgorithm.Customized)
            {
                // Step1: general Ipe300 IC Checksum
                formCalculateCheckCodeForm = new CalculateCheckCodeForm(_productionController, bufferName, false);
                _productionController.setUserData(bufferName, _bufferManager.ConvertInfo.DestinationPath, doSwap); 
                _productionController.setUserDataProcess(bufferName, false);
                // The Customized path takes the origin from ConvertInfo.SourcePath, while the other
                // path uses UserDataOriginPath.
                _productionController.setUserDataOriginPath(bufferName, _bufferManager.ConvertInfo.SourcePath);
                formCalculateCheckCodeForm.ShowDialog();
                formCalculateCheckCodeForm.Close();

                // Step2: Custom Ipe300 IC Checksum
                CalculateCustomCheckCodeForm formCalculateCustomCheckCodeForm = new
                                                    CalculateCustomCheckCodeForm(_programmerController, bufferName);

                // The custom calculation starts only when a converted destination path exists; the
                // combo choice is passed only when the combo was populated with its two options.
                if (!string.IsNullOrEmpty(_bufferManager.ConvertInfo.DestinationPath))
                {
                    if(cmbChecksumSelect.Items.Count > 1)
                        _programmerController.calulateCustomCheckCode(bufferName, _bufferManager.ConvertInfo.DestinationPath, (ChecksumSelect)cmbChecksumSelect.SelectedItem);
                    else
                         _programmerController.calulateCustomCheckCode(bufferName, _bufferManager.ConvertInfo.DestinationPath);
                }
                // Defaults to Cancel, and only DialogResult.OK becomes Successful; the custom
                // check code is fetched and stored with that result either way.
                CalculateCheckCodeResult resultCalculateCustomCheckCodeForm = CalculateCheckCodeResult.Cancel;
                if (formCalculateCustomCheckCodeForm.ShowDialog() == DialogResult.OK)
                    resultCalculateCustomCheckCodeForm = CalculateCheckCodeResult.Successful;

                formCalculateCustomCheckCodeForm.Close();

                CustomCheckCode customCheckCode = _programmerController.WorkflowManager.getCustomCheckCode(bufferName);
                _productionController.setCustomCheckCode(bufferName, customCheckCode, resultCalculateCustomCheckCodeForm);
                
                
            }
            else
            {
                // Non-customized algorithms run only the general IC checksum dialog.
                formCalculateCheckCodeForm = new CalculateCheckCodeForm(_productionController, bufferName);
                
                _productionController.setUserData(bufferName, _bufferManager.ConvertInfo.DestinationPath, doSwap);
                _productionController.setUserDataProcess(bufferName, false);
                _productionController.setUserDataOriginPath(bufferName, _bufferManager.UserDataOriginPath);
                formCalculateCheckCodeForm.ShowDialog();
                formCalculateCheckCodeForm.Close();
            }

            var projSetting = (MultiSubBufferSetting)_productionController.ProjectManager.CurrentProject.BufferSetting;
            if (projSetting.ScriptDataBinding)
            {
                _programmerController.bufferBindingSource(bufferName, _bufferManager.ConvertInfo.DestinationPath);
                int masterBankIndex = _programmerController.HardwareManager.MasterBankIndex;
                // This spins until the master bank reports Ready, so the total checksum below is
                // read only after binding has finished.
                while (_programmerController.WorkflowManager.getBankState(masterBankIndex) != BankState.Ready) { }
            }
            // Runs after both paths, so the total-checksum window is refreshed after every
            // recalculation started here.
            OnTotalChecksumChanged();
        }


        /// <summary>
        /// Formats the collection's raw total with the production controller's checksum length and
        /// passes the string to the total-checksum window.
        /// </summary>
        private void OnTotalChecksumChanged()
        {
            var rawTotalChecksum = _bufferManagerCollection.TotalChecksum;

            var totalChecksum = ChecksumCalculator.getChecksumStr(rawTotalChecksum, _productionController.CheckCode.ChecksumLength); 

            _totalChecksumControlWindow.OnTotalchecksumChanged(totalChecksum);
        }

        /// <summary>
        /// Both cell-paint handlers hand their own panel to the shared utility that draws gray
        /// dashed cell borders.
        /// </summary>
        private void Paint_pnlBufferInfo_CellsBorder(object sender, TableLayoutCellPaintEventArgs e)
        {
            Ipe300Common.Utility.Paint_Gray_dash_TableLayoutCellsBorder(sender, e, pnlBufferInfo);
        }
        private void Paint_pnlFileInfo_CellsBorder(object sender, TableLayoutCellPaintEventArgs e)
        {
            Ipe300Common.Utility.Paint_Gray_dash_TableLayoutCellsBorder(sender, e, pnlFileInfo);
        }
        /// <summary>
        /// Overwrites only the two IC value labels; the file labels already hold the same texts.
        /// </summary>
        private void fileChecksumReplaceICChecksum(string sourcefile_checksum, string sourcefile_crc16_32)
        {
            lbl_value_TotalSum.Text = sourcefile_checksum;
            lbl_value_CRC16_32.Text = sourcefile_crc16_32;
        }

        private void MultiSubBufferItemControl_Load(object sender, EventArgs e)
        {
            // The automatic open goes through the click handler, so it raises
            // OnBufferOpenFileClick exactly as a user click would.
            if (CONDITION_FLAGS.IsLoadProgDataINI && _bufferManager.ConvertInfo == null) //Quick open without load programming ini file
            {
                btnBufferForm_Click(sender, e);
            }
        }
    }
}
