/*
 * Shows one item row per PLD buffer plus a total-checksum line in a scrolling flow panel, and
 * handles the open-file, dump-view and save events that each row raises. Opening a file runs a
 * conversion dialog that writes the buffer's data to a .bin file in the project folder. Both a
 * completed open and an edited dump end in do_checksum, which stores the conversion settings, runs
 * the checksum dialogs, optionally binds script data, and refreshes the total in
 * TotalChecksumControl. Saving exports the buffer as binary, POF or JEDEC, depending on the filter
 * the user picks.
 */
using DorreVex;
using Ipe300Common;
using CynoDex.Dump.Binary;
using CynoDex.Dump.Fuse;
using Ipe300ProgrammerSystem;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace CynoDex
{
    public class PLDBufferOptionControl : UserControl
    {
        /// <summary>
        /// The controllers come from the constructor, and the PLD-typed buffer collection and
        /// setting are taken from the production controller; every handler below shares them.
        /// </summary>
        ProductionController _productionController = null;
        ProgrammerController _programmerController = null;

        PLDBufferManagerCollection _bufferManagerCollection = null;

        PLDBufferSetting _bufferSetting = null;
        TotalChecksumControl _totalChecksumControl = null;

        public PLDBufferOptionControl(ProductionController productionController, ProgrammerController programmerController)
        {
            InitializeComponent();

            _productionController = productionController;
            _programmerController = programmerController;
            // The casts assume a PLD project: any other buffer collection or buffer setting type
            // throws InvalidCastException here.
            _bufferManagerCollection = (PLDBufferManagerCollection)productionController.BufferManagerCollection;

            _bufferSetting = (PLDBufferSetting)productionController.ProjectManager.CurrentProject.BufferSetting;

            _totalChecksumControl = new TotalChecksumControl();
            // Setting Parent adds the control to the panel's Controls collection, and because this
            // happens before the loop, the flow panel places the total line ahead of every buffer
            // row.
            _totalChecksumControl.Parent = pnlBufferItem;

            // One row is created per entry of the buffer table and wired to the three handlers
            // below, which look the buffer up again by the name the row raises.
            foreach (var pair in _bufferManagerCollection.BufferManagerTable)
            {
                var bufferName = pair.Key;
                var bufferManager = (PLDBufferManager)pair.Value;

                var bufferControl = new PLDBufferItemControl(bufferManager, _productionController, _programmerController);
                bufferControl.OnBufferOpenFileClick += bufferControl_OnBufferOpenFileClick;
                bufferControl.OnDumpFormClick += bufferControl_OnDumpFormClick;
                bufferControl.OnSaveBufferClick += bufferControl_OnSaveBufferClick;
                bufferControl.Parent = pnlBufferItem;
            }

            // Shows the current total at once, before any file is opened.
            OnTotalChecksumChanged();
        }

        /// <summary>
        /// Rebuilds the buffer's conversion settings the same way the open-file handler does,
        /// except that CustomUnusedByteList is left unset, and then returns the manager.
        /// </summary>
        PLDBufferManager GetBufferManager(String bufferName)
        {
            var bufferManager = (PLDBufferManager)_bufferManagerCollection.BufferManagerTable[bufferName];

            bufferManager.ConvertInfo = new UserDataConvertInfo(bufferManager.PLDBufferInfo.BlankValue);
            bufferManager.ConvertInfo.BufferInfo = bufferManager.PLDBufferInfo;

            // For a buffer named "CFM" this gives "<project folder>\CFM.bin"; do_checksum later
            // passes this path to setUserData and to script binding.
            bufferManager.ConvertInfo.DestinationPath = string.Format(@"{0}\{1}.bin", IpeInfo.CurrentProjectFolderPath, bufferName);
            bufferManager.ConvertInfo.SwapZoneList = _programmerController.WorkflowManager.getSwapZoneList(bufferName);

            return bufferManager;
        }

        private void bufferControl_OnDumpFormClick(String bufferName)
        {
            var bufferManager = (PLDBufferManager)_bufferManagerCollection.BufferManagerTable[bufferName];

            // No file name means no data has been loaded yet, and a name whose file no longer
            // exists gets a not-found message that shows the path.
            if (bufferManager.UserDataFileName != null)
            {
                if (File.Exists(bufferManager.UserDataFilePath))
                {
                    // The project's dump format picks the viewer: FUSE opens a fuse map sized by
                    // the device density and the configured column count, and any other format
                    // opens a byte dump given the unused byte value. Both receive
                    // DisableEditDumpForm.
                    if (_bufferSetting.DumpFormat == DumpFormatType.FUSE)
                    {
                        var dumpForm = new FuseDumpForm(bufferName, bufferManager.UserDataFilePath, bufferManager.PLDBufferInfo.Density, _bufferSetting.ColumnCount, bufferManager.BufferInfo.LengthInByte,bufferManager.BufferInfo.DisableEditDumpForm);
                        dumpForm.ShowDialog();
                        dumpForm.Close();
                        // Checksums are rerun only when the user changed data in the dump form.
                        if (dumpForm.Modified)
                        {
                            do_checksum(bufferManager, bufferName);
                        }
                    }
                    else
                    {
                        var dumpForm = new BinaryDumpForm(bufferName, bufferManager.UserDataFilePath, bufferManager.ConvertInfo.UnusedByteValue, bufferManager.BufferInfo.LengthInByte,bufferManager.BufferInfo.DisableEditDumpForm);

                        dumpForm.ShowDialog();
                        dumpForm.Close();
                        if (dumpForm.Modified)
                        {
                            do_checksum(bufferManager, bufferName);
                        }
                    }
                }
                else
                    MessageBox.Show(string.Format(Ipe300Common.Properties.Resources.NotFound, bufferManager.UserDataFilePath), Ipe300Common.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
                MessageBox.Show(Ipe300Common.Properties.Resources.NoUserData, Ipe300Common.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void bufferControl_OnBufferOpenFileClick(String bufferName)
        {
            var bufferManager = (PLDBufferManager)_bufferManagerCollection.BufferManagerTable[bufferName];

            // A fresh conversion setting, seeded with the buffer's blank value, is built on every
            // open, so options from an earlier open are not carried over.
            bufferManager.ConvertInfo = new UserDataConvertInfo(bufferManager.PLDBufferInfo.BlankValue);
            bufferManager.ConvertInfo.BufferInfo = bufferManager.PLDBufferInfo;

            bufferManager.ConvertInfo.DestinationPath = string.Format(@"{0}\{1}.bin", IpeInfo.CurrentProjectFolderPath, bufferName);
            bufferManager.ConvertInfo.SwapZoneList = _programmerController.WorkflowManager.getSwapZoneList(bufferName);
            bufferManager.ConvertInfo.CustomUnusedByteList = _programmerController.WorkflowManager.getCustomUnusedByteList(bufferName);

            var convertForm = new UserDataConvertForm(bufferManager.ConvertInfo, _productionController.CurrentDriverManager.CurrnetDriver, _productionController.ProjectManager.CurrentProject);
            // Only on OK is the source file recorded as the buffer's origin path and the checksums
            // recomputed; the save handler later uses that origin path to suggest a file name.
            if (convertForm.ShowDialog() == DialogResult.OK)
            {
                convertForm.Close();
                _productionController.setUserDataOriginPath(bufferName, convertForm.GetFileSource());

                do_checksum(bufferManager, bufferName);
            }
        }

        /// <summary>
        /// Shared tail of the open and dump handlers: it persists the conversion settings, computes
        /// this buffer's checksums, waits for script binding when that is enabled, and then
        /// refreshes the total line.
        /// </summary>
        void do_checksum(PLDBufferManager bufferManager, string bufferName)
        {
            // The settings are saved as a single-entry dictionary keyed by the buffer's name.
            if (bufferManager.BufferInfo != null && bufferManager.ConvertInfo != null)
            {
                var bufferConvertDic = new Dictionary<string, UserDataConvertInfo>();
                bufferConvertDic.Add(bufferManager.BufferInfo.Name, bufferManager.ConvertInfo);
                _programmerController.saveUserDataConvertInfo(bufferConvertDic);
            }

            // Customized algorithms get two dialogs, the standard check-code form (created with
            // false as its third argument) and then the custom check-code form; every other
            // algorithm gets only the standard form.
            if (bufferManager.BufferInfo.ChecksumAlgoType == ChecksumAlgorithm.Customized)
            {
                // checksum
                var calculateNmodeForm = new CalculateCheckCodeForm(_productionController, bufferName, false);

                // The buffer's data path and process flag are set on the production controller
                // before the check-code form is shown.
                _productionController.setUserData(bufferName, bufferManager.ConvertInfo.DestinationPath);
                _productionController.setUserDataProcess(bufferName, false);

                calculateNmodeForm.ShowDialog();
                calculateNmodeForm.Close();

                //Custom Checksum
                var calculateCustomChecksum = new CalculateCustomCheckCodeForm(_programmerController, bufferName);
                // The custom check code is computed only when a destination path exists.
                if (!string.IsNullOrEmpty(bufferManager.ConvertInfo.DestinationPath))
                    _programmerController.calulateCustomCheckCode(bufferName, bufferManager.ConvertInfo.DestinationPath);

                // Any dialog result other than OK leaves the result as Cancel, and the stored
                // custom check code is recorded with that result in either case.
                var customChecksumResult = CalculateCheckCodeResult.Cancel;
                if (calculateCustomChecksum.ShowDialog() == DialogResult.OK)
                    customChecksumResult = CalculateCheckCodeResult.Successful;

                calculateCustomChecksum.Close();

                var customCheckcode = _programmerController.WorkflowManager.getCustomCheckCode(bufferName);
                _productionController.setCustomCheckCode(bufferName, customCheckcode, customChecksumResult);

            }
            else
            {
                // checksum
                var calculateNmodeForm = new CalculateCheckCodeForm(_productionController, bufferName);

                _productionController.setUserData(bufferName, bufferManager.ConvertInfo.DestinationPath);
                _productionController.setUserDataProcess(bufferName, false);

                calculateNmodeForm.ShowDialog();
                calculateNmodeForm.Close();
            }

            if (_bufferSetting.ScriptDataBinding == true)
            {
                _programmerController.bufferBindingSource(bufferName, bufferManager.ConvertInfo.DestinationPath);
                // Spins on the UI thread until the master bank reports Ready, so the total below is
                // read after binding ends.
                var masterBankIndex = _programmerController.HardwareManager.MasterBankIndex;
                while (_programmerController.WorkflowManager.getBankState(masterBankIndex) != BankState.Ready) ;
            }

            //setting total checksum
            OnTotalChecksumChanged();
        }

        void OnTotalChecksumChanged()
        {
            // The collection's total is formatted to the check code's configured length by
            // ChecksumCalculator before it is handed to the label control.
            var totalChecksumUlong = _bufferManagerCollection.TotalChecksum;
            String totalChecksumStr = ChecksumCalculator.getChecksumStr(totalChecksumUlong, _productionController.CheckCode.ChecksumLength);
            _totalChecksumControl.OnTotalchecksumChanged(totalChecksumStr);
        }

        private void bufferControl_OnSaveBufferClick(String bufferName)
        {
            var bufferManager = (PLDBufferManager)_bufferManagerCollection.BufferManagerTable[bufferName];

            // Same preconditions as the dump handler: data must be loaded and its file must still
            // exist.
            if (bufferManager.UserDataFileName != null)
            {
                if (File.Exists(bufferManager.UserDataFilePath))
                {
                    var saveFileDialog = new SaveFileDialog();
                    // A file name is suggested from the origin path. For a loaded job file the
                    // origin is newline-separated and its third line holds the path, so
                    // "a\nb\nC:\d\x.jed" suggests "x.jed".
                    if (bufferManager.UserDataOriginPath != null)
                    {
                        try
                        {
                            if (_productionController.IsLoadJobFile == false)
                                saveFileDialog.FileName = Path.GetFileName(bufferManager.UserDataOriginPath);
                            else
                            {
                                var token = bufferManager.UserDataOriginPath.Split('\n');
                                saveFileDialog.FileName = Path.GetFileName(token[2]);
                            }

                        }
                        catch (Exception ex)
                        {
                            // Any failure here, such as an origin with fewer than three lines, is
                            // only logged, and the dialog then opens with no preset name.
                            LogManager.write("Problem when preload Path for Save File(buffer.bin) = [" + bufferManager.UserDataOriginPath + "]");
                            LogManager.write("Let User choose Save File Location ...");
                            ErrorManager.write(ex);
                        }
                    }

                    saveFileDialog.Filter = "Binary file(*.bin)|*.bin|POF file(*.pof)|*.pof|JEDEC file(*.jed)|*.jed";
                    // A non-blank buffer-specific filter string in FilterList[1] replaces the
                    // default three-type filter.
                    if (bufferManager.BufferInfo.FilterList.Count != 0)
                    {
                        if (!(string.IsNullOrWhiteSpace(bufferManager.BufferInfo.FilterList[1])))
                            saveFileDialog.Filter = bufferManager.BufferInfo.FilterList[1];
                    }

                    if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        var saveBufferForm = new SaveBufferForm(bufferManager);

                        // Define 'Save As' Path Format for POF/JEDEC file
                        String[] filterToken = saveFileDialog.Filter.Split('|');
                        // FilterIndex is 1-based and each filter is a description/pattern pair, so
                        // the chosen description sits at (FilterIndex - 1) * 2; with the default
                        // filter, index 2 gives token 2, "POF file(*.pof)". A replaced filter
                        // reaches the POF or JEDEC branch only if its descriptions match these
                        // texts exactly; otherwise the raw buffer is saved.
                        if (filterToken[(saveFileDialog.FilterIndex - 1) * 2] == "POF file(*.pof)")
                        {
                            bufferManager.startSaveBufferPOF(saveFileDialog.FileName, _productionController.CurrentDriverManager.CurrnetDriver);
                        }
                        else if (filterToken[(saveFileDialog.FilterIndex - 1) * 2] == "JEDEC file(*.jed)")
                        {
                            // JEDEC export also receives the collection's total checksum.
                            bufferManager.startSaveBufferJEDEC(saveFileDialog.FileName, _productionController.CurrentDriverManager.CurrnetDriver, _bufferManagerCollection.TotalChecksum);
                        }
                        else
                        {
                            bufferManager.startSaveBuffer(saveFileDialog.FileName);
                        }

                        // The save is started before the progress form opens, and the form is
                        // given the same manager.
                        saveBufferForm.ShowDialog();

                        // The save is logged once the form's dialog returns.
                        RunTimeInfo.saveBufferLog(saveFileDialog);
                        saveBufferForm.Close();
                    }
                }
                else
                    MessageBox.Show(string.Format(Ipe300Common.Properties.Resources.NotFound, bufferManager.UserDataFilePath), Ipe300Common.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
                MessageBox.Show(Ipe300Common.Properties.Resources.NoUserData, Ipe300Common.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        #region .NET Designer
        private System.Windows.Forms.FlowLayoutPanel pnlBufferItem;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The panel fills the control and scrolls automatically when the buffer rows grow taller
        /// than it.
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
            // BinaryBufferOptionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pnlBufferItem);
            this.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "BinaryBufferOptionControl";
            this.Size = new System.Drawing.Size(550, 189);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
