/*
 * Builds a WinForms panel with one item control for each eMMC buffer manager (partition, user-code
 * or boot area), an optional smart-skip control and a total-checksum display, all placed in one
 * flow layout. The constructor wires each item's events to the handlers here, so loading, dumping,
 * saving and buffer-size changes all go through the shared buffer manager collection and the
 * production controller. After a file is accepted, the scan table is cleared, the new data is
 * registered, a check-code form runs, and then the scan table, original data length and total
 * checksum display are rebuilt in that order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Ipe300Common;
using Ipe300ProgrammerSystem;
using DorreVex;

namespace CynoDex
{
    /// <summary>
    /// Hosts the per-buffer item controls for an eMMC project and handles their events against the
    /// shared buffer manager collection.
    /// </summary>
    public class eMMCBufferOptionControl : UserControl
    {
        private ProductionController _productionController;
        private ProgrammerController _programmerController;
        private eMMCBufferSetting _bufferSetting;
        private eMMCBufferManagerCollection _bufferManagerCollection;
        /// <summary>
        /// Holds the control built for the last eMMCUserCodeManager found;
        /// bufferControl_OnBufferInfoChanged writes its size label.
        /// </summary>
        private eMMCUserDataItemControl _userDataControl;
        private TotalChecksumControl _totalChecksumControl;
        /// <summary>
        /// Receives every item control the constructor creates.
        /// </summary>
        private List<UserControl> _bufferControlList = new List<UserControl>();
        private System.ComponentModel.IContainer components = null;
        private FlowLayoutPanel pnlBufferItem;
        private OpenFileDialog openUserDataDialog;

        public eMMCBufferOptionControl(ProductionController productionController, ProgrammerController programmerController)
        {
            InitializeComponent();

            //Init Controls
            this._productionController = productionController;
            this._programmerController = programmerController;
            // These explicit casts throw InvalidCastException if the current project's setting or
            // the controller's collection is not the eMMC type.
            this._bufferSetting = (eMMCBufferSetting)this._productionController.ProjectManager.CurrentProject.BufferSetting;
            this._bufferManagerCollection = (eMMCBufferManagerCollection)this._productionController.BufferManagerCollection;
            this._totalChecksumControl = new TotalChecksumControl();

            // Setting Parent adds the control to the flow panel, and the panel lays controls out
            // in the order they are added, so the total checksum comes first, then smart skip,
            // then the buffer items.
            this._totalChecksumControl.Parent = this.pnlBufferItem;

            // Stays null unless smart-skip mode is enabled; the partition and user-code branches
            // test it before wiring to it.
            eMMCSmartSkipControl smartSkipControl = null;

            if (_bufferSetting.getEnableSmartSkipMode())
            {
                smartSkipControl = new eMMCSmartSkipControl(this._bufferSetting, this._productionController.IsLoadJobFile);
                smartSkipControl.Parent = this.pnlBufferItem;
            }
            // One item control is made per manager; a manager of any other type throws and stops
            // construction.
            foreach (BufferManager bufferManager in this._bufferManagerCollection.BufferManagerTable.Values)
            {
                if (bufferManager is eMMCPartitionManager)
                {
                    eMMCPartitionItemControl partitionItemControl = new eMMCPartitionItemControl((eMMCPartitionManager)bufferManager, _productionController, _programmerController);
                    // Partition items load files through the plain open-file dialog, unlike the
                    // user-code item.
                    partitionItemControl.OnBufferOpenFileClick += new Action<string>(bufferControl_OnBufferOpenFileClick);
                    partitionItemControl.OnDumpFormClick += new Action<string>(bufferControl_OnDumpFormClick);
                    partitionItemControl.OnBufferInfoChanged += new Func<bool>(bufferControl_OnBufferInfoChanged);
                    partitionItemControl.OnSaveBufferClick += new Action<string>(bufferControl_OnSaveBufferClick);
                    partitionItemControl.Parent = this.pnlBufferItem;

                    // Each item subscribes to later changes of the enhanced check box and is also
                    // set to its current state at once, with switchnbxUI given the inverse of that
                    // state.
                    if (smartSkipControl != null)
                    {
                        smartSkipControl.OnCheckedEnhancedChanged += partitionItemControl.enhanced_UI;
                        bool enhanced = smartSkipControl.getCheckEnhanced();
                        partitionItemControl.switchnbxUI(!enhanced);
                    }

                    // Seeds the item with the checksum the manager has already calculated, so it
                    // shows a value before any new load.
                    partitionItemControl.BufferManager_OnCalculateChecksumEnd(bufferManager.CheckCode.CalculatedResult);
                    this._bufferControlList.Add(partitionItemControl);
                }
                else if (bufferManager is eMMCUserCodeManager)
                {
                    this._userDataControl = new eMMCUserDataItemControl((eMMCUserCodeManager)bufferManager, _productionController, _programmerController);
                    // User-code data is loaded through the SetupFilesForm handler rather than the
                    // plain file dialog.
                    this._userDataControl.OnBufferOpenFileClick += new Action<string>(bufferControl_OnBufferOpenFileClick_UDA);
                    this._userDataControl.OnDumpFormClick += new Action<string>(bufferControl_OnDumpFormClick);
                    this._userDataControl.OnBufferInfoChanged += new Func<bool>(bufferControl_OnBufferInfoChanged);
                    this._userDataControl.OnSaveBufferClick += new Action<string>(bufferControl_OnSaveBufferClick);
                    this._userDataControl.Parent = this.pnlBufferItem;

                    if (smartSkipControl != null)
                    {
                        smartSkipControl.OnCheckedEnhancedChanged += this._userDataControl.enhanced_UI;
                        bool enhanced = smartSkipControl.getCheckEnhanced();
                        this._userDataControl.switchnbxUI(!enhanced);
                    }

                    this._userDataControl.BufferManager_OnCalculateChecksumEnd(bufferManager.CheckCode.CalculatedResult);
                    this._bufferControlList.Add(this._userDataControl);
                }
                else if (bufferManager is eMMCBootAreaManager)
                {
                    // Boot-area items do not subscribe to OnBufferInfoChanged and are not tied to
                    // smart skip.
                    eMMCBootAreaItemControl BootAreaItemControl = new eMMCBootAreaItemControl((eMMCBootAreaManager)bufferManager, this._productionController, _programmerController);
                    BootAreaItemControl.OnBufferOpenFileClick += new Action<string>(bufferControl_OnBufferOpenFileClick);
                    BootAreaItemControl.OnDumpFormClick += new Action<string>(bufferControl_OnDumpFormClick);
                    BootAreaItemControl.OnSaveBufferClick += new Action<string>(bufferControl_OnSaveBufferClick);
                    BootAreaItemControl.Parent = this.pnlBufferItem;
                    BootAreaItemControl.BufferManager_OnCalculateChecksumEnd(bufferManager.CheckCode.CalculatedResult);
                    this._bufferControlList.Add(BootAreaItemControl);
                }
                else
                {
                    throw new Exception("Buffer manager not defined.");
                }
            }

            // Runs once at startup so the user-data size label and the total checksum display are
            // filled before any event fires.
            this.bufferControl_OnBufferInfoChanged();
            this.OnTotalChecksumChanged();
        }

        /// <summary>
        /// Opens the dump view for the named buffer. The processing flag, scan table and original
        /// length are read before the file check, and the dump form opens only when a user-data
        /// file name is set and that file exists. Otherwise one of two error boxes is shown.
        /// </summary>
        private void bufferControl_OnDumpFormClick(string bufferName)
        {
            BufferManager bufferManager = this._bufferManagerCollection.BufferManagerTable[bufferName];
            bool userDataProcess = this._bufferManagerCollection.UserDataProcessTable[bufferName];
            List<byte> scanTable = this._bufferManagerCollection.getScanTable(bufferName);
            long originalDataLength = this._bufferSetting.getOriginalDataLength(bufferName);

            if (bufferManager.UserDataFileName != null)
            {
                if (System.IO.File.Exists(bufferManager.UserDataFilePath))
                {
                    // The wait cursor stays on until the modal dump form is closed.
                    this.Cursor = Cursors.WaitCursor;
                    CynoDex.Dump.eMMC.eMMCDumpForm eMMCDumpForm = new CynoDex.Dump.eMMC.eMMCDumpForm(bufferName, bufferManager.UserDataFilePath, userDataProcess, scanTable, originalDataLength, bufferManager.BufferInfo.DisableEditDumpForm);
                    eMMCDumpForm.ShowDialog();
                    eMMCDumpForm.Close();
                    this.Cursor = Cursors.Default;
                }
                else
                {
                    MessageBox.Show(string.Format(Ipe300Common.Properties.Resources.NotFound, bufferManager.UserDataFilePath), Ipe300Common.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                MessageBox.Show(Ipe300Common.Properties.Resources.NoUserData, Ipe300Common.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Handles loading for a user-code buffer. SetupFilesForm assembles the chosen images into
        /// a fixed file under the project folder. If that file fits the buffer, it becomes the
        /// buffer's user data and its check code is calculated.
        /// </summary>
        private void bufferControl_OnBufferOpenFileClick_UDA(string bufferName)
        {
            eMMCUserCodeManager _emmcUserData = (eMMCUserCodeManager)this._bufferManagerCollection.BufferManagerTable[bufferName];
            string newWorkDir = string.Format("{0}userdata_dir", IpeInfo.CurrentProjectFolderPath);
            string compressFilePath = string.Format(newWorkDir + @"\userdata_buff.bin");
            
            // Each load starts a new ConvertInfo for buffer number 0 that shares the manager's
            // BufferInfo.
            byte bufferNo = 0;
            _emmcUserData.ConvertInfo = new UserDataConvertInfo(bufferNo);
            _emmcUserData.ConvertInfo.BufferInfo = _emmcUserData.BufferInfo;

            // CreateDirectory does nothing when the folder already exists, so repeated loads reuse
            // it.
            System.IO.Directory.CreateDirectory(newWorkDir);
            _emmcUserData.ConvertInfo.DestinationPath = compressFilePath;

            SetupFilesForm showDialog = new SetupFilesForm(this._bufferSetting, _productionController.IsLoadJobFile, _productionController.CurrentDriverManager.CurrnetDriver, _productionController.ProjectManager.CurrentProject, bufferName, compressFilePath, bufferNo, SetupFilesForm.CONDITION.PARTITION);
            if (showDialog.ShowDialog() == DialogResult.OK)
            {
                showDialog.Close();

                // The chosen image list is stored in the reassemble info and then logged under a
                // header that carries the HH:mm:ss time.
                _bufferSetting.ReassembleInfo.ImageFileInfoList = showDialog.ImageFileInfoList;
                List<string> messages = new List<string> { string.Format("{0}\t" + "eMMC Reassemble Info", DateTime.Now.ToString("HH:mm:ss")) };
                messages.AddRange(_bufferSetting.ReassembleInfo.getLogMessage());
                LogManager.write(messages);
                // A true result means the file is larger than the buffer; the load is refused and
                // the buffer's current data stays as it was.
                if (this._productionController.checkUserDataSize(bufferName, compressFilePath))
                {
                    MessageBox.Show(Ipe300Common.Properties.Resources.FileSizeLargerBufferSize, Ipe300Common.Properties.Resources.BufferSetting, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else {
                    // The old scan table is cleared before new data is set; setScanTable rebuilds
                    // it only after the check code has been calculated.
                    this._bufferManagerCollection.clearScanTable(bufferName);

                    _emmcUserData.ConvertInfo.SourcePath = compressFilePath;
                    // The form is created here but shown only after the user data, processing flag
                    // and origin path are set, since it calculates from that state.
                    CalculateCheckCodeForm calculateCheckCodeForm = new CalculateCheckCodeForm(_productionController, bufferName);
                    this._productionController.setUserData(bufferName, compressFilePath);
                    this._productionController.setUserDataProcess(bufferName, false);

                    // With one image the origin path is that image's own path; with more, it is
                    // the assembled file, since SourcePath equals compressFilePath here.
                    if (_bufferSetting.ReassembleInfo.ImageFileInfoList.Count == 1)
                    {
                        this._productionController.setUserDataOriginPath(bufferName, _bufferSetting.ReassembleInfo.ImageFileInfoList[0].FullPath);
                    }
                    else
                    {
                        this._productionController.setUserDataOriginPath(bufferName, _emmcUserData.ConvertInfo.SourcePath);
                    }
                    calculateCheckCodeForm.ShowDialog();
                    calculateCheckCodeForm.Close();

                    this._bufferManagerCollection.setScanTable(bufferName);
                    this._bufferManagerCollection.setOriginalDataLength(bufferName);
                    this.OnTotalChecksumChanged();
                }
            }
        }

        /// <summary>
        /// Loads a single .bin or any file for a partition or boot-area buffer, then runs the same
        /// size check, clear, set, check-code and rebuild steps as the user-code path.
        /// </summary>
        private void bufferControl_OnBufferOpenFileClick(string bufferName)
        {
            // The filter and title are reset on every call, and the title names the target buffer.
            this.openUserDataDialog.Filter = "Binary Files (*.bin)|*.bin|All Files (*.*)|*.*";
            this.openUserDataDialog.Title = "Load file for " + bufferName;
            if (this.openUserDataDialog.ShowDialog() == DialogResult.OK)
            {
                string filePath = this.openUserDataDialog.FileName;
                if (this._productionController.checkUserDataSize(bufferName, filePath))
                {
                    MessageBox.Show(Ipe300Common.Properties.Resources.FileSizeLargerBufferSize, Ipe300Common.Properties.Resources.BufferSetting, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    this._bufferManagerCollection.clearScanTable(bufferName);

                    CalculateCheckCodeForm calculateCheckCodeForm = new CalculateCheckCodeForm(_productionController, bufferName);
                    // Existing user data for this buffer is deleted before the new file is set;
                    // the user-code path does not do this.
                    this._productionController.deleteUserData(bufferName);
                    this._productionController.setUserData(bufferName, filePath);
                    this._productionController.setUserDataProcess(bufferName, false);
                    this._productionController.setUserDataOriginPath(bufferName, filePath);
                    calculateCheckCodeForm.ShowDialog();
                    calculateCheckCodeForm.Close();

                    this._bufferManagerCollection.setScanTable(bufferName);
                    this._bufferManagerCollection.setOriginalDataLength(bufferName);

                    this.OnTotalChecksumChanged();

                }
            }
        }

        /// <summary>
        /// Returns the result of recalculating the user-data buffer size to the item that raised
        /// the change. Only on success does it update the size label, for example "512 MByte" when
        /// SizeInMByte is 512.
        /// </summary>
        private bool bufferControl_OnBufferInfoChanged()
        {
            bool isSuccess = this._bufferManagerCollection.setUserDataBufferSize();
            if (isSuccess)
            {
                foreach (BufferManager bufferManager in this._bufferManagerCollection.BufferManagerTable.Values)
                {
                    if (bufferManager is eMMCUserCodeManager)
                    {
                        UserDataInfo userDataInfo = (UserDataInfo)bufferManager.BufferInfo;
                        // This assumes _userDataControl was set, which the constructor does
                        // whenever a user-code manager is in the table.
                        this._userDataControl.labUserDataSize.Text = string.Format("{0} MByte", userDataInfo.SizeInMByte);
                    }
                }
            }
            return isSuccess;
        }
        /// <summary>
        /// Formats the collection's total with the controller's checksum length and passes the
        /// string to the total-checksum control.
        /// </summary>
        private void OnTotalChecksumChanged()
        {
            ulong totalChecksum = this._bufferManagerCollection.TotalChecksum;
            string checksumString = ChecksumCalculator.getChecksumStr(totalChecksum, _productionController.CheckCode.ChecksumLength);
            this._totalChecksumControl.OnTotalchecksumChanged(checksumString);
        }

        /// <summary>
        /// Saves a buffer's data to a chosen .bin file. It has the same file-name and file-exists
        /// checks as the dump handler. Processed buffers save by scan table through their concrete
        /// manager type, and the rest use startSaveBuffer. Each save starts before its
        /// SaveBufferForm is shown modally.
        /// </summary>
        private void bufferControl_OnSaveBufferClick(string bufferName)
        {
            BufferManager bufferManager = this._bufferManagerCollection.BufferManagerTable[bufferName];
            if (bufferManager.UserDataFileName != null)
            {
                if (System.IO.File.Exists(bufferManager.UserDataFilePath))
                {
                    SaveFileDialog dialog = new SaveFileDialog();
                    dialog.Filter = "Binary file|*.bin";
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        if (this._bufferManagerCollection.UserDataProcessTable[bufferName])
                        {
                            if (bufferManager is eMMCUserCodeManager)
                            {
                                eMMCUserCodeManager eMMCUserDataManager = (eMMCUserCodeManager)bufferManager;
                                SaveBufferForm saveBufferForm = new SaveBufferForm(eMMCUserDataManager);
                                eMMCUserDataManager.startSaveBufferByScanTable(dialog.FileName);
                                saveBufferForm.ShowDialog();
                                saveBufferForm.Close();
                            }
                            else if (bufferManager is eMMCPartitionManager)
                            {
                                eMMCPartitionManager eMMCPartitionManager = (eMMCPartitionManager)bufferManager;
                                SaveBufferForm saveBufferForm = new SaveBufferForm(eMMCPartitionManager);
                                eMMCPartitionManager.startSaveBufferByScanTable(dialog.FileName);
                                saveBufferForm.ShowDialog();
                                saveBufferForm.Close();
                            }
                            else if (bufferManager is eMMCBootAreaManager)
                            {
                                eMMCBootAreaManager eMMCBootAreaManager = (eMMCBootAreaManager)bufferManager;
                                SaveBufferForm saveBufferForm = new SaveBufferForm(eMMCBootAreaManager);
                                eMMCBootAreaManager.startSaveBufferByScanTable(dialog.FileName);
                                saveBufferForm.ShowDialog();
                                saveBufferForm.Close();

                            }
                        }
                        else
                        {
                            SaveBufferForm saveBufferForm = new SaveBufferForm(bufferManager);
                            bufferManager.startSaveBuffer(dialog.FileName);
                            saveBufferForm.ShowDialog();
                            saveBufferForm.Close();
                        }
                        // Runs after every branch that showed the save dialog and got OK.
                        RunTimeInfo.saveBufferLog(dialog);
                    }
                }
                else
                {
                    MessageBox.Show(string.Format(Ipe300Common.Properties.Resources.NotFound, bufferManager.UserDataFilePath), Ipe300Common.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                MessageBox.Show(Ipe300Common.Properties.Resources.NoUserData, Ipe300Common.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Disposes the designer container only when called from Dispose(), and not from a
        /// finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout code: the flow panel fills the control and scrolls. The dialog's initial filter
        /// and title are overwritten on each load.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlBufferItem = new FlowLayoutPanel();
            this.openUserDataDialog = new OpenFileDialog();
            this.SuspendLayout();
            // 
            // pnlBufferItem
            // 
            this.pnlBufferItem.AutoScroll = true;
            this.pnlBufferItem.Dock = DockStyle.Fill;
            this.pnlBufferItem.Font = new Font("Arial", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.pnlBufferItem.ForeColor = SystemColors.ControlText;
            this.pnlBufferItem.Location = new Point(0, 0);
            this.pnlBufferItem.Margin = new Padding(0);
            this.pnlBufferItem.Name = "pnlBufferItem";
            this.pnlBufferItem.Size = new Size(550, 268);
            this.pnlBufferItem.TabIndex = 1173;
            // 
            // openUserDataDialog
            // 
            this.openUserDataDialog.DefaultExt = "\"*.bin\\*.*\"";
            this.openUserDataDialog.Filter = "Binary files (*.bin)|*.bin|All Files (*.*)|*.*";
            this.openUserDataDialog.InitialDirectory = "C:\\\\";
            this.openUserDataDialog.RestoreDirectory = true;
            // 
            // eMMCBufferOptionControl
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.pnlBufferItem);
            this.DoubleBuffered = true;
            this.Font = new Font("Arial", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new Padding(0);
            this.Name = "eMMCBufferOptionControl";
            this.Size = new Size(550, 268);
            this.ResumeLayout(false);
        }

    }
}
