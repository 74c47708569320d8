/*
 * Lists every buffer of the current module project in a scrolling panel, with a total-checksum row
 * first and one ModuleBufferItemControl per buffer manager, and handles those rows' clicks by
 * buffer name. Loading user data follows one of three paths chosen by the project's buffer
 * setting: combining several files in ModuleUserDataSettingForm, converting one file to fill the
 * buffer in UserDataConvertForm, or taking a file as is from an open-file dialog. Each path that
 * completes registers the resulting file with the production controller, shows
 * CalculateCheckCodeForm modally and then refreshes the total. The dump click opens a binary dump
 * view of the buffer's current user-data file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using Ipe300Common;
using DorreVex;
using Ipe300ProgrammerSystem;

namespace CynoDex
{
    public class ModuleBufferOptionControl : UserControl
    {
        ProductionController _productionController;
        ProgrammerController _programmerController;
        /// <summary>
        /// Read with as from the current project, and its CombineFromMultipleFiles and
        /// UserDataFillBufferSize flags pick the loading path.
        /// </summary>
        ModuleBufferSetting _bufferSetting;
        ModuleBufferManagerCollection _bufferManagerCollection;

        /// <summary>
        /// Parented before the buffer rows, so it is the first item in the flow layout.
        /// </summary>
        TotalChecksumControl _totalChecksumControl;

        private System.Windows.Forms.FlowLayoutPanel pnlBufferItem;
        private System.Windows.Forms.OpenFileDialog openUserDataDialog;
        private System.ComponentModel.IContainer components = null;

        public ModuleBufferOptionControl(ProductionController productionController, ProgrammerController programmerController)
        {
            InitializeComponent();

            _productionController = productionController;
            _programmerController = programmerController;
            _bufferSetting = _productionController.ProjectManager.CurrentProject.BufferSetting as ModuleBufferSetting;
            _bufferManagerCollection = productionController.BufferManagerCollection as ModuleBufferManagerCollection;

            _totalChecksumControl = new TotalChecksumControl();
            _totalChecksumControl.Parent = pnlBufferItem;

            // Rows are added in the table's enumeration order, and each row later reports its
            // buffer by BufferInfo.Name, which the handlers use as the key back into this table.
            foreach (KeyValuePair<string, BufferManager> keyValue in _bufferManagerCollection.BufferManagerTable)
            {
                string bufferName = keyValue.Key;
                ModuleBufferManager bufferManager = keyValue.Value as ModuleBufferManager;
                ModuleBufferItemControl bufferControl = new ModuleBufferItemControl(bufferManager);
                bufferControl.OnBufferOpenFileClick += new Action<string>(bufferControl_OnBufferOpenFileClick);
                bufferControl.OnDumpFormClick += new Action<string>(bufferControl_OnDumpFormClick);
                bufferControl.Parent = pnlBufferItem;
            }

            // Fills the total once here, and after this only a completed load refreshes it.
            OnTotalChecksumChanged();
        }

        private void bufferControl_OnDumpFormClick(string bufferName)
        {
            ModuleBufferManager bufferManager = _bufferManagerCollection.BufferManagerTable[bufferName] as ModuleBufferManager;
            // Two separate checks with two messages: no file name set at all, or a path that is
            // set but no longer exists on disk.
            if (bufferManager.UserDataFileName != null)
            {
                if (System.IO.File.Exists(bufferManager.UserDataFilePath))
                {
                    // The dump view receives the file path, the unused byte value from the last
                    // ConvertInfo, the buffer length in bytes and the edit-disable flag.
                    CynoDex.Dump.Binary.BinaryDumpForm dumpForm = new Dump.Binary.BinaryDumpForm(bufferName, bufferManager.UserDataFilePath, bufferManager.ConvertInfo.UnusedByteValue, bufferManager.BufferInfo.LengthInByte, bufferManager.BufferInfo.DisableEditDumpForm);
                    dumpForm.ShowDialog();
                    dumpForm.Close();
                    if (dumpForm.Modified)
                    {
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

        private void bufferControl_OnBufferOpenFileClick(string bufferName)
        {
            // Every new ConvertInfo made here starts with 0xFF as its unused byte value.
            byte unusedByteValue = 0xFF;

            ModuleBufferManager bufferManager = _bufferManagerCollection.BufferManagerTable[bufferName] as ModuleBufferManager;
            if (_bufferSetting.CombineFromMultipleFiles)
            {
                // Each load replaces ConvertInfo with a new one, so no source or destination path
                // from an earlier load carries over.
                bufferManager.ConvertInfo = new UserDataConvertInfo(unusedByteValue);
                bufferManager.ConvertInfo.BufferInfo = bufferManager.BufferInfo;
                // For a buffer named B0 this gives the project folder path, a backslash, then
                // B0.bin.
                bufferManager.ConvertInfo.DestinationPath = string.Format("{0}\\{1}.bin", IpeInfo.CurrentProjectFolderPath, bufferName);
                bufferManager.ConvertInfo.SwapZoneList = _programmerController.WorkflowManager.getSwapZoneList(bufferName);
                ModuleUserDataSettingForm dataSettingForm = new ModuleUserDataSettingForm(bufferManager);
                if (dataSettingForm.ShowDialog() == DialogResult.OK)
                {
                    // The table entry is replaced with the form's BufferManager, so later lookups
                    // by this name see whatever object the form hands back.
                    _bufferManagerCollection.BufferManagerTable[bufferName] = dataSettingForm.BufferManager;
                    // The calculation form is created before the file is registered but shown only
                    // after setUserData, so it works on the new file.
                    CalculateCheckCodeForm calculateForm = new CalculateCheckCodeForm(_productionController, bufferName);

                    _productionController.setUserData(bufferName, bufferManager.ConvertInfo.DestinationPath);
                    calculateForm.ShowDialog();
                    calculateForm.Close();
                    OnTotalChecksumChanged();
                }
            }
            else
            {
                if (_bufferSetting.UserDataFillBufferSize)
                {
                    bufferManager.ConvertInfo = new UserDataConvertInfo(unusedByteValue);
                    bufferManager.ConvertInfo.BufferInfo = bufferManager.BufferInfo;
                    bufferManager.ConvertInfo.DestinationPath = string.Format("{0}\\{1}.bin", IpeInfo.CurrentProjectFolderPath, bufferName);
                    bufferManager.ConvertInfo.SwapZoneList = _programmerController.WorkflowManager.getSwapZoneList(bufferName);
                    // The convert form also gets the current driver and project along with the
                    // prepared ConvertInfo.
                    UserDataConvertForm convertForm = new UserDataConvertForm(bufferManager.ConvertInfo,_productionController.CurrentDriverManager.CurrnetDriver,_productionController.ProjectManager.CurrentProject);
                    if (convertForm.ShowDialog() == DialogResult.OK)
                    {
                        convertForm.Close();

                        CalculateCheckCodeForm calculateForm = new CalculateCheckCodeForm(_productionController, bufferName);
                        _productionController.setUserData(bufferName, bufferManager.ConvertInfo.DestinationPath);
                        // The origin path is stored apart from the converted destination file.
                        _productionController.setUserDataOriginPath(bufferName, bufferManager.ConvertInfo.SourcePath);
                        calculateForm.ShowDialog();
                        calculateForm.Close();
                        OnTotalChecksumChanged();
                    }
                }
                else
                {
                    bufferManager.ConvertInfo = new UserDataConvertInfo(unusedByteValue);
                    bufferManager.ConvertInfo.BufferInfo = bufferManager.BufferInfo;
                    bufferManager.ConvertInfo.SwapZoneList = _programmerController.WorkflowManager.getSwapZoneList(bufferName);
                    openUserDataDialog.Title = "Load file for " + bufferName;
                    if (openUserDataDialog.ShowDialog() == DialogResult.OK)
                    {
                        bufferManager.ConvertInfo.SourcePath = openUserDataDialog.FileName;
                        // The destination starts as the chosen file itself and changes only if the
                        // download below reports success.
                        bufferManager.ConvertInfo.DestinationPath = openUserDataDialog.FileName;
                        // A true result means the file is too large for the buffer, and the method
                        // returns before any user data is deleted or registered, although the new
                        // ConvertInfo stays on the manager.
                        if (_productionController.checkUserDataSize(bufferName, bufferManager.ConvertInfo.SourcePath))
                        {
                            MessageBox.Show(Ipe300Common.Properties.Resources.FileSizeLargerBufferSize1, Ipe300Common.Properties.Resources.BufferSetting, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        if (_productionController.downloadUserDataToHost(bufferName, bufferManager.ConvertInfo.SourcePath))
                            bufferManager.ConvertInfo.DestinationPath = string.Format("{0}{1}", IpeInfo.CurrentProjectFolderPath, Path.GetFileName(bufferManager.ConvertInfo.SourcePath));
                        CalculateCheckCodeForm calculateForm = new CalculateCheckCodeForm(_productionController, bufferName);
                        // Only this path clears the old registration before setting the new one.
                        _productionController.deleteUserData(bufferName);

                        _productionController.setUserData(bufferName, bufferManager.ConvertInfo.DestinationPath);
                        _productionController.setUserDataOriginPath(bufferName, bufferManager.ConvertInfo.SourcePath);
                        calculateForm.ShowDialog();
                        calculateForm.Close();
                        OnTotalChecksumChanged();
                    }
                }
            }
        }

        private void OnTotalChecksumChanged()
        {
            // The total is formatted with the controller's checksum length, not with any single
            // buffer's length.
            ulong checksum = _bufferManagerCollection.TotalChecksum;
            string checksumStr = ChecksumCalculator.getChecksumStr(checksum, _productionController.CheckCode.ChecksumLength);
            _totalChecksumControl.OnTotalchecksumChanged(checksumStr);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pnlBufferItem = new System.Windows.Forms.FlowLayoutPanel();
            this.openUserDataDialog = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // pnlBufferItem
            // 
            this.pnlBufferItem.AutoScroll = true;
            this.pnlBufferItem.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBufferItem.Font = new System.Drawing.Font("Arial", 11.25F);
            this.pnlBufferItem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.pnlBufferItem.Location = new System.Drawing.Point(0, 0);
            this.pnlBufferItem.Margin = new System.Windows.Forms.Padding(0);
            this.pnlBufferItem.Name = "pnlBufferItem";
            this.pnlBufferItem.Size = new System.Drawing.Size(490, 189);
            this.pnlBufferItem.TabIndex = 1172;
            // 
            // openUserDataDialog
            // 
            this.openUserDataDialog.DefaultExt = "\"*.bin\\*.*\"";
            this.openUserDataDialog.Filter = "Binary files (*.bin)|*.bin|All Files (*.*)|*.*";
            this.openUserDataDialog.InitialDirectory = "C:\\\\";
            this.openUserDataDialog.RestoreDirectory = true;
            // 
            // ModuleBufferOptionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pnlBufferItem);
            this.Font = new System.Drawing.Font("Arial", 11.25F);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "ModuleBufferOptionControl";
            this.Size = new System.Drawing.Size(490, 189);
            this.ResumeLayout(false);
        }
    }
}
