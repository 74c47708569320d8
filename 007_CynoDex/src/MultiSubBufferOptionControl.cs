/*
 * Shows one item control per sub-buffer in the production controller's buffer collection, all
 * sharing a single total-checksum display placed first in the panel. Each item raises events
 * carrying its buffer name; the handlers look the manager up by that name and open the conversion,
 * hex dump or save dialogs. When buffer data changes through a conversion or an edited dump,
 * do_checksum stores the conversion settings, runs the check code dialogs, optionally binds the
 * data to the script and then refreshes the total checksum text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Ipe300Common;
using DorreVex;
using Ipe300ProgrammerSystem;
using CynoDex.Dump.Binary;
using Ipe300Common.Properties;
using System.IO;

namespace CynoDex
{
    public class MultiSubBufferOptionControl : UserControl
    {
        #region fields

        private ProductionController _productionController;
        private ProgrammerController _programmerController;
        private MultiSubBufferManagerCollection _bufferManagerCollection;
        private TotalChecksumControl _totalChecksumControl;
        private FlowLayoutPanel pnlBufferItem;
        private System.ComponentModel.IContainer components = null;

        #endregion fields

        #region constructor

        public MultiSubBufferOptionControl(
            ProductionController productionController,
            ProgrammerController programmerController
            )
        {
            InitializeComponent();

            _productionController = productionController;
            _programmerController = programmerController;
            // The collection and every manager in its table are cast to multi-sub-buffer types, so
            // any other type throws InvalidCastException here or in the loop.
            _bufferManagerCollection = (MultiSubBufferManagerCollection)productionController.BufferManagerCollection;
            // Created before the item loop so it becomes the first child of the flow panel, and
            // passed to every item control so they all share one total display.
            _totalChecksumControl = new TotalChecksumControl();
            _totalChecksumControl.Parent = pnlBufferItem;

            foreach (KeyValuePair<string, BufferManager> pair in _bufferManagerCollection.BufferManagerTable)
            {
                string name = pair.Key;
                MultiSubBufferManager bufferManager = (MultiSubBufferManager)pair.Value;

                MultiSubBufferItemControl bufferControl = new MultiSubBufferItemControl(
                    bufferManager,
                    _productionController,
                    _programmerController,
                    _totalChecksumControl
                    );

                bufferControl.OnBufferOpenFileClick += new Action<string>(bufferControl_OnBufferOpenFileClick);
                bufferControl.OnDumpFormClick += new Action<string>(bufferControl_OnDumpFormClick);
                bufferControl.OnSaveBufferClick += new Action<string>(bufferControl_OnSaveBufferClick);
                bufferControl.Parent = pnlBufferItem;
            }
            // Shows the starting total once all items exist.
            OnTotalChecksumChanged();
        }

        #endregion constructor

        #region BufferItem Control Event

        /// <summary>
        /// Opens the viewer only when a user data file name is set and the file is on disk;
        /// otherwise the message says which is missing. Checksums are recalculated only when the
        /// viewer reports Modified.
        /// </summary>
        void bufferControl_OnDumpFormClick(string bufferName)
        {
            MultiSubBufferManager bufferManager = (MultiSubBufferManager)_bufferManagerCollection.BufferManagerTable[bufferName];
            // Prevent not exist path being put in BinaryDumpForm
            if (bufferManager.UserDataFileName != null)
            {
                if (File.Exists(bufferManager.UserDataFilePath))
                {
                    // Passes the manager's unused byte value, full buffer length and edit-disable
                    // flag to the viewer.
                    BinaryDumpForm form = new BinaryDumpForm(
                        bufferName,
                        bufferManager.UserDataFilePath,
                        bufferManager.ConvertInfo.UnusedByteValue,
                        bufferManager.BufferInfo.LengthInByte,
                        bufferManager.BufferInfo.DisableEditDumpForm);
                    form.ShowDialog();
                    form.Close();
                    // Recalculate the check code if the data was modified
                    if (form.Modified)
                    {
                        do_checksum(bufferManager, bufferName);
                    }
                }
                else
                {
                    MessageBox.Show(
                        String.Format(Resources.NotFound, bufferManager.UserDataFilePath),
                        Resources.Error,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error
                    );
                }
            }
            else
            {
                MessageBox.Show(
                    Resources.NoUserData,
                    Resources.Error,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                    );
            }
        }

        /// <summary>
        /// Each click replaces the manager's ConvertInfo with a fresh one built from the
        /// sub-buffer's blank value, so earlier conversion settings are not carried over, and the
        /// replacement stays even if the dialog is cancelled. Only an OK result records the file
        /// source and recalculates checksums.
        /// </summary>
        void bufferControl_OnBufferOpenFileClick(string bufferName)
        {
            MultiSubBufferManager bufferManager = (MultiSubBufferManager)_bufferManagerCollection.BufferManagerTable[bufferName];
            bufferManager.ConvertInfo = new UserDataConvertInfo(bufferManager.MultiSubBufferInfo.BlankValue);
            bufferManager.ConvertInfo.BufferInfo = (BufferInfo)bufferManager.MultiSubBufferInfo;

            // For a buffer named B1 the converted output goes to B1.bin in the current project
            // folder.
            bufferManager.ConvertInfo.DestinationPath
                = String.Format("{0}\\{1}.bin", IpeInfo.CurrentProjectFolderPath, bufferName);
            // Get PROJECTNAME.IPE_WFL for Conversion
            bufferManager.ConvertInfo.SwapZoneList = _programmerController.WorkflowManager.getSwapZoneList(bufferName);
            // Swap zones, custom unused bytes and custom blank values all come from the workflow
            // manager for this buffer name.
            bufferManager.ConvertInfo.CustomUnusedByteList = _programmerController.WorkflowManager.getCustomUnusedByteList(bufferName);
            bufferManager.ConvertInfo.CustomBlankValueList = _programmerController.WorkflowManager.getCustomBlankValueList(bufferName);
            UserDataConvertForm form = new UserDataConvertForm(
                bufferManager.ConvertInfo,
                _productionController.CurrentDriverManager.CurrnetDriver,
                _productionController.ProjectManager.CurrentProject);
            if (form.ShowDialog() == DialogResult.OK)
            {
                form.Close();
                _productionController.setUserDataOriginPath(bufferName, form.GetFileSource());
                do_checksum(bufferManager, bufferName);
            }
        }

        /// <summary>
        /// Saves the buffer under a user-chosen name and format; like the dump it needs a user data
        /// file name and an existing file.
        /// </summary>
        void bufferControl_OnSaveBufferClick(string bufferName)
        {
            BufferManager bufferManager = _bufferManagerCollection.BufferManagerTable[bufferName];
            if (bufferManager.UserDataFileName != null)
            {
                if (File.Exists(bufferManager.UserDataFilePath))
                {
                    SaveFileDialog saveFileDialog = new SaveFileDialog();
                    if (bufferManager.UserDataOriginPath != null)
                    {
                        try
                        {
                            // Outside job-file mode the origin path is one path; for a loaded job
                            // file it holds newline-separated paths and the third gives the
                            // suggested name. If there are fewer than three parts or the path has
                            // invalid characters, the exception is logged and the dialog opens
                            // without a suggested name.
                            if (!_productionController.IsLoadJobFile)
                                saveFileDialog.FileName = Path.GetFileName(bufferManager.UserDataOriginPath);
                            else //Error guard for Load job file ( support 3 paths : User data , SN , Custom )
                            {
                                String[] user_data_paths = bufferManager.UserDataOriginPath.Split('\n');
                                saveFileDialog.FileName = Path.GetFileName(user_data_paths[2]);
                            }
                        }
                        catch (Exception ex) { 
                            LogManager.write("Problem when preload Path for Save File(buffer.bin) = ["+bufferManager.UserDataOriginPath+"]");
                            LogManager.write("Let User choose Save File Location ...");
                            ErrorManager.write(ex);
                        }
                    }
                    // File filter for the supported buffer file types.
                    saveFileDialog.Filter = "Binary file(*.bin)|*.bin|POF file(*.pof)|*.pof|JEDEC file(*.jed)|*.jed";

                    // A non-blank second entry of the buffer's FilterList replaces the default
                    // filter string.
                    if (bufferManager.BufferInfo.FilterList.Count != 0)
                    {
                        if (!string.IsNullOrWhiteSpace(bufferManager.BufferInfo.FilterList[1]))
                            saveFileDialog.Filter = bufferManager.BufferInfo.FilterList[1];
                    }

                    if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        SaveBufferForm form = new SaveBufferForm(bufferManager);

                        // Save as a different file type depending on the filter index.
                        string[] fileTypeFilter = saveFileDialog.Filter.Split('|');
                        // FilterIndex is one-based and the filter alternates description and
                        // pattern, so (FilterIndex - 1) * 2 picks the chosen description: index 2
                        // gives element 2, "POF file(*.pof)". Any other description, including
                        // ones from a replaced filter, falls to the plain binary save; JEDEC also
                        // gets the collection's total checksum.
                        if (fileTypeFilter[(saveFileDialog.FilterIndex - 1) * 2] == "POF file(*.pof)")
                            bufferManager.startSaveBufferPOF(saveFileDialog.FileName, _productionController.CurrentDriverManager.CurrnetDriver);
                        else if (fileTypeFilter[(saveFileDialog.FilterIndex - 1) * 2] == "JEDEC file(*.jed)")
                            bufferManager.startSaveBufferJEDEC(saveFileDialog.FileName, _productionController.CurrentDriverManager.CurrnetDriver, _bufferManagerCollection.TotalChecksum);
                        else
                            bufferManager.startSaveBuffer(saveFileDialog.FileName);


                        form.ShowDialog();

                        //20150404: record the path of buffer saved.
                        RunTimeInfo.saveBufferLog(saveFileDialog);

                        form.Close();
                    }
                }
                else
                {
                    MessageBox.Show(
                        String.Format(Resources.NotFound, bufferManager.UserDataFilePath),
                        Resources.Error,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error
                        );
                }
            }
            else
            {
                MessageBox.Show(
                    Resources.NoUserData,
                    Resources.Error,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                    );
            }
        }

        #endregion BufferItem Control Event

        #region private method

        /// <summary>
        /// First stores the buffer's ConvertInfo, keyed by buffer name, through the programmer
        /// controller, then points the production controller at the converted file and shows the
        /// check code dialog; for the Both algorithm it also computes and records a custom check
        /// code. Script binding, if enabled, and the total refresh come last.
        /// </summary>
        private void do_checksum(
            MultiSubBufferManager bufferManager,
            string bufferName
            )
        {
            // Prevent this bufferManager.UserDataOriginPath == null, try to convert null
            if (bufferManager.BufferInfo != null && bufferManager.ConvertInfo != null)
            {
                // For Recipe and Job file setting, so save this setting to programmerController and write into system default file
                Dictionary<string, UserDataConvertInfo> tempConvertInfoTable = new Dictionary<string, UserDataConvertInfo>();
                tempConvertInfoTable.Add(bufferManager.BufferInfo.Name, bufferManager.ConvertInfo);
                _programmerController.saveUserDataConvertInfo(tempConvertInfoTable);
            }

            if (bufferManager.BufferInfo.ChecksumAlgoType == ChecksumAlgorithm.Both)
            {
                CalculateCheckCodeForm calCheckCodeForm = new CalculateCheckCodeForm(_productionController, bufferName, false);
                _productionController.setUserData(bufferName, bufferManager.ConvertInfo.DestinationPath);
                _productionController.setUserDataProcess(bufferName, false);
                calCheckCodeForm.ShowDialog();
                calCheckCodeForm.Close();

                // Custom Checksum
                CalculateCustomCheckCodeForm calCustomCheckCodeForm = new CalculateCustomCheckCodeForm(_programmerController, bufferName);
                // The custom code is computed only when a destination path exists; with the
                // Use_MultisubBuffer_Checksum_Select flag the sub-buffer's ChecksumSelect is
                // passed too.
                if (!String.IsNullOrEmpty(bufferManager.ConvertInfo.DestinationPath))
                {
                    if (RunTimeInfo.CONDITION_FLAGS.Use_MultisubBuffer_Checksum_Select)
                        _programmerController.calulateCustomCheckCode(bufferName, bufferManager.ConvertInfo.DestinationPath, bufferManager.MultiSubBufferInfo.ChecksumSelect);
                    else
                        _programmerController.calulateCustomCheckCode(bufferName, bufferManager.ConvertInfo.DestinationPath);
                }
                // Any dialog result other than OK is recorded as Cancel; the code read back from
                // the workflow manager is stored with that result either way.
                CalculateCheckCodeResult result = CalculateCheckCodeResult.Cancel;
                if (calCustomCheckCodeForm.ShowDialog() == DialogResult.OK)
                {
                    result = CalculateCheckCodeResult.Successful;
                }
                calCustomCheckCodeForm.Close();
                CustomCheckCode customCheckCode = _programmerController.WorkflowManager.getCustomCheckCode(bufferName);
                _productionController.setCustomCheckCode(bufferName, customCheckCode, result);
            }
            else
            {
                CalculateCheckCodeForm calCheckCodeForm = new CalculateCheckCodeForm(_productionController, bufferName);

                _productionController.setUserData(bufferName, bufferManager.ConvertInfo.DestinationPath);
                _productionController.setUserDataProcess(bufferName, false);
                calCheckCodeForm.ShowDialog();
                calCheckCodeForm.Close();
            }

            // The cast requires the current project's buffer setting to be a
            // MultiSubBufferSetting.
            MultiSubBufferSetting setting = (MultiSubBufferSetting)_productionController.ProjectManager.CurrentProject.BufferSetting;
            if (setting.ScriptDataBinding)
            {
                _programmerController.bufferBindingSource(bufferName, bufferManager.ConvertInfo.DestinationPath);
                // Blocks here until the master bank reports Ready, so the total checksum
                // below is refreshed only after the binding finishes.
                int bankIndex = _programmerController.HardwareManager.MasterBankIndex;
                while (_programmerController.WorkflowManager.getBankState(bankIndex) != BankState.Ready) ;
            }

            OnTotalChecksumChanged();

        }

        /// <summary>
        /// Formats the collection's TotalChecksum to the configured checksum length and pushes the
        /// text to the shared display.
        /// </summary>
        private void OnTotalChecksumChanged()
        {
            UInt64 checksum = _bufferManagerCollection.TotalChecksum;
            string checksumStr = ChecksumCalculator.getChecksumStr(checksum, _productionController.CheckCode.ChecksumLength);
            _totalChecksumControl.OnTotalchecksumChanged(checksumStr);
        }

        #endregion private method

        #region designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// One auto-scrolling flow panel fills the control; the constructor adds the total display
        /// and the item controls to it at run time.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlBufferItem = new System.Windows.Forms.FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // pnlBufferItem
            // 
            this.pnlBufferItem.AutoScroll = true;
            this.pnlBufferItem.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBufferItem.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlBufferItem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.pnlBufferItem.Location = new System.Drawing.Point(0, 0);
            this.pnlBufferItem.Margin = new System.Windows.Forms.Padding(0);
            this.pnlBufferItem.Name = "pnlBufferItem";
            this.pnlBufferItem.Size = new System.Drawing.Size(550, 189);
            this.pnlBufferItem.TabIndex = 1172;
            // 
            // MultiSubBufferOptionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pnlBufferItem);
            this.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "MultiSubBufferOptionControl";
            this.Size = new System.Drawing.Size(550, 189);
            this.ResumeLayout(false);
        }

        #endregion designer
    }
}
