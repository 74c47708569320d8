/*
 * Builds a panel of per-buffer controls from the production controller's binary buffer collection,
 * with a total-checksum display placed first. Each item control raises events carrying a buffer
 * name, and the handlers here look up that buffer's manager by name. Opening a file or editing a
 * dump leads to do_checksum, which stores the conversion settings, recalculates the checksum in a
 * modal form and refreshes the total. Saving writes the buffer as binary, POF or JEDEC, depending
 * on the filter the user picks.
 */
using Ipe300Common;
using CynoDex.Dump.Binary;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Ipe300ProgrammerSystem;
using CynoDex.SaveBuffer;

namespace CynoDex
{
    public class BinaryBufferOptionControl : UserControl
    {
        /// <summary>
        /// Kept so the CRC item controls and the handlers can reach the current driver, the
        /// checksum length and the job-file state.
        /// </summary>
        private ProductionController _productionController = null;
        private ProgrammerController _programmerController = null;
        /// <summary>
        /// Holds the same object as the production controller's collection. Every buffer lookup in
        /// the handlers indexes its BufferManagerTable by the name an item control raised.
        /// </summary>
        private BinaryBufferManagerCollection _bufferManagerCollection = null;

        private TotalChecksumControl _totalChecksumControl = null;

        private FlowLayoutPanel pnlBufferItem;
        private IContainer components = null;

        public BinaryBufferOptionControl(ProductionController productionController, ProgrammerController programmerController)
        {
            InitializeComponent();

            _productionController = productionController;
            _programmerController = programmerController;

            // The collection must really be a BinaryBufferManagerCollection; any other type throws
            // InvalidCastException here.
            BinaryBufferManagerCollection bufferManagerCollection = (BinaryBufferManagerCollection)productionController.BufferManagerCollection;
            _bufferManagerCollection = (BinaryBufferManagerCollection)bufferManagerCollection;
            
            _totalChecksumControl = new TotalChecksumControl();
            // Setting Parent adds the control to the flow panel. Because this happens before the
            // loop, the total checksum shows ahead of every buffer item.
            _totalChecksumControl.Parent = pnlBufferItem;

            foreach (KeyValuePair<string, BufferManager> pair in _bufferManagerCollection.BufferManagerTable)
            {
                string bufferName = pair.Key;

                BinaryBufferManager bufferManager = (BinaryBufferManager)pair.Value;

                // Buffers whose checksum length is under 8 get the plain item control. Those of 8
                // or more get the CRC item control, which adds a save-buffer event, so only they
                // can reach bufferControl_OnSaveBufferClick.
                if (bufferManager.CheckCode.ChecksumLength < 8)
                {
                    BinaryBufferItemControl bufferControl = new BinaryBufferItemControl(bufferManager);
                    bufferControl.OnBufferOpenFileClick += bufferControl_OnBufferOpenFileClick;
                    bufferControl.OnDumpFormClick += bufferControl_OnDumpFormClick;
                    bufferControl.Parent = pnlBufferItem;
                }
                else
                {
                    BinaryBufferCRCItemControl bufferControl = new BinaryBufferCRCItemControl(bufferManager, _productionController, _programmerController);
                    bufferControl.OnBufferOpenFileClick += bufferControl_OnBufferOpenFileClick;
                    bufferControl.OnDumpFormClick += bufferControl_OnDumpFormClick;
                    bufferControl.OnSaveBufferClick += bufferControl_OnSaveBufferClick;
                    bufferControl.Parent = pnlBufferItem;
                }
            }

            // Fills the total display once at startup. Afterwards it is refreshed only at the end
            // of do_checksum.
            OnTotalChecksumChanged();  // For initial calcaulate of total checksum
        }

        /// <summary>
        /// Replaces the buffer's ConvertInfo with a new one: unused bytes filled with 0xFF,
        /// checksum taken from the binary buffer info, and output written to the project folder.
        /// For example, buffer "Flash" gives "&lt;project folder&gt;\Flash.bin". Unlike the
        /// open-file handler, it sets no custom unused-byte list.
        /// </summary>
        private BinaryBufferManager GetBufferManager(string bufferName)
        {
            BinaryBufferManager bufferManager = (BinaryBufferManager)_bufferManagerCollection.BufferManagerTable[bufferName];
            // Process convert
            byte unusedByteValue = 0xFF;
            bufferManager.ConvertInfo = new UserDataConvertInfo(unusedByteValue);
            bufferManager.ConvertInfo.BufferInfo = bufferManager.BinaryBufferInfo; // for checksum
            bufferManager.ConvertInfo.DestinationPath = string.Format("{0}\\{1}.bin", IpeInfo.CurrentProjectFolderPath, bufferName);
            bufferManager.ConvertInfo.SwapZoneList = _programmerController.WorkflowManager.getSwapZoneList(bufferName);
            return bufferManager;
        }

        private void bufferControl_OnDumpFormClick(string bufferName)
        {
            BinaryBufferManager bufferManager = (BinaryBufferManager)_bufferManagerCollection.BufferManagerTable[bufferName];
            // A null UserDataFileName means no data was ever loaded for this buffer. A missing
            // file on disk gets its own error message below.
            if (bufferManager.UserDataFileName != null)
            {
                if (File.Exists(bufferManager.UserDataFilePath))
                {
                    // The dump form receives the buffer length and the unused byte value from the
                    // current ConvertInfo, along with the flag that turns editing off.
                    BinaryDumpForm dumpForm = new BinaryDumpForm(bufferName, bufferManager.UserDataFilePath, bufferManager.ConvertInfo.UnusedByteValue, bufferManager.BufferInfo.LengthInByte, bufferManager.BufferInfo.DisableEditDumpForm);
                    dumpForm.ShowDialog();
                    dumpForm.Close();

                    // Modified is read only after the modal dialog returns, so edits made in the
                    // dump view trigger a checksum recalculation. If nothing changed, the checksum
                    // is left as it was.
                    bool isModified = dumpForm.Modified;
                    if (isModified)
                    {
                        do_checksum(bufferManager, bufferName);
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
            // Open convert form
            BinaryBufferManager bufferManager = (BinaryBufferManager)_bufferManagerCollection.BufferManagerTable[bufferName];

            // Process convert
            byte unusedByteValue = 0xFF;
            // Each open starts from a fresh ConvertInfo, so settings from an earlier conversion of
            // this buffer are discarded before the convert form is shown.
            bufferManager.ConvertInfo = new UserDataConvertInfo(unusedByteValue);
            bufferManager.ConvertInfo.BufferInfo = bufferManager.BinaryBufferInfo; // for checksum
            bufferManager.ConvertInfo.DestinationPath = string.Format("{0}\\{1}.bin", IpeInfo.CurrentProjectFolderPath, bufferName);
            bufferManager.ConvertInfo.SwapZoneList = _programmerController.WorkflowManager.getSwapZoneList(bufferName); // for swap

            // Support customized unused byte zones
            bufferManager.ConvertInfo.CustomUnusedByteList = _programmerController.WorkflowManager.getCustomUnusedByteList(bufferName);

            UserDataConvertForm convertForm = new UserDataConvertForm(bufferManager.ConvertInfo, _productionController.CurrentDriverManager.CurrnetDriver, _programmerController.ProjectManager.CurrentProject);
            // Nothing is recorded unless the user confirms with OK. On cancel, the new ConvertInfo
            // stays assigned, but no checksum is run.
            if (convertForm.ShowDialog() == DialogResult.OK)
            {
                convertForm.Close();

                // Records where the data came from. The save handler later uses this origin path
                // to propose a file name.
                _productionController.setUserDataOriginPath(bufferName, convertForm.GetFileSource());

                do_checksum(bufferManager, bufferName);
            }
        }

        /// <summary>
        /// Runs after new or edited data exists at ConvertInfo.DestinationPath. Order matters:
        /// first the conversion settings are persisted, then that path is registered as the
        /// buffer's user data, then the modal checksum form runs, and last the total is refreshed
        /// from the updated collection.
        /// </summary>
        private void do_checksum(BinaryBufferManager bufferManager, string bufferName)
        {
            if (bufferManager.BufferInfo != null && bufferManager.ConvertInfo != null)
            {
                Dictionary<string, UserDataConvertInfo> userDataConvertInfo = new Dictionary<string, UserDataConvertInfo>();
                // The dictionary holds just this one buffer, keyed by its buffer-info name.
                userDataConvertInfo.Add(bufferManager.BufferInfo.Name, bufferManager.ConvertInfo);

                _programmerController.saveUserDataConvertInfo(userDataConvertInfo);
            }

            // calculate checksum
            CalculateCheckCodeForm calCheckCodeForm = new CalculateCheckCodeForm(_productionController, bufferName);

            // for setup current buffer in checksum 
            _productionController.setUserData(bufferName, bufferManager.ConvertInfo.DestinationPath);
            // Passing false to setUserDataProcess comes right after the buffer is registered and
            // before the checksum form opens. It applies to this single buffer only.
            _productionController.setUserDataProcess(bufferName, false);

            calCheckCodeForm.ShowDialog();
            calCheckCodeForm.Close();

            // update total checksum
            OnTotalChecksumChanged();
        }

        private void OnTotalChecksumChanged()
        {
            ulong totalChecksum = _bufferManagerCollection.TotalChecksum;
            // The combined value is formatted with the production controller's checksum length,
            // not with any single buffer's length.
            string totalChecksumStr = ChecksumCalculator.getChecksumStr(totalChecksum, _productionController.CheckCode.ChecksumLength);
            _totalChecksumControl.OnTotalchecksumChanged(totalChecksumStr);
        }


        private void bufferControl_OnSaveBufferClick(string bufferName)
        {
            // Open save as dialog
            BufferManager bufferManager = _bufferManagerCollection.BufferManagerTable[bufferName];

            if (bufferManager.UserDataFileName != null)
            {
                if (File.Exists(bufferManager.UserDataFilePath))
                {
                    SaveFileDialog saveFileDialog = new SaveFileDialog();

                    //preload filename
                    if (bufferManager.UserDataOriginPath != null)
                    {
                        try
                        {
                            // A direct load stores a plain file path. After a job file is loaded,
                            // the origin path is a newline-separated record, and its third line
                            // holds the path. If that record has fewer than three lines, the
                            // exception is logged and the dialog opens without a proposed name.
                            if (_productionController.IsLoadJobFile == false)
                                saveFileDialog.FileName = Path.GetFileName(bufferManager.UserDataOriginPath);
                            else
                            {
                                string[] words = bufferManager.UserDataOriginPath.Split('\n');
                                saveFileDialog.FileName = Path.GetFileName(words[2]);
                            }
                        }
                        catch (Exception ex)
                        {
                            LogManager.write("Problem when preload Path for Save File(buffer.bin) = [" + bufferManager.UserDataOriginPath + "]");
                            LogManager.write("Let User choose Save File Location ...");
                            ErrorManager.write(ex);
                        }
                    }

                    saveFileDialog.Filter = "Binary file(*.bin)|*.bin|POF file(*.pof)|*.pof|JEDEC file(*.jed)|*.jed";

                    // A non-empty FilterList replaces the default filter with its second entry,
                    // unless that entry is blank or whitespace.
                    if (bufferManager.BufferInfo.FilterList.Count != 0) // Get customized filter if defined
                    {
                        if (!string.IsNullOrWhiteSpace(bufferManager.BufferInfo.FilterList[1]))
                            saveFileDialog.Filter = bufferManager.BufferInfo.FilterList[1];
                    }

                    if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        // Open save buffer form
                        SaveBufferForm saveBufferForm = new SaveBufferForm(bufferManager);

                        string[] filter = saveFileDialog.Filter.Split('|');
                        // FilterIndex is 1-based, and each filter entry takes two slots
                        // (description, pattern). For example, with the default filter,
                        // FilterIndex 2 gives slot 2, "POF file(*.pof)". The match is made on the
                        // exact description text, so a custom filter with other wording always
                        // falls through to the plain binary save.
                        if (filter[(saveFileDialog.FilterIndex - 1) * 2] == "POF file(*.pof)")
                            bufferManager.startSaveBufferPOF(saveFileDialog.FileName, _productionController.CurrentDriverManager.CurrnetDriver);
                        else if (filter[(saveFileDialog.FilterIndex - 1) * 2] == "JEDEC file(*.jed)")
                            bufferManager.startSaveBufferJEDEC(saveFileDialog.FileName, _productionController.CurrentDriverManager.CurrnetDriver, _bufferManagerCollection.TotalChecksum); // add total checksum for jedec file
                        else
                            bufferManager.startSaveBuffer(saveFileDialog.FileName);

                        // The save form is built before the save starts and shown after it. The
                        // log entry is written once this dialog returns.
                        saveBufferForm.ShowDialog();

                        //Create save_buffer.log file
                        RunTimeInfo.saveBufferLog(saveFileDialog);

                        saveBufferForm.Close();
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
        /// Disposes the designer container. The panel and the item controls are child controls and
        /// are released by the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The flow panel fills the control and scrolls, so any number of buffer items fit in the
        /// fixed 550×189 area.
        /// </summary>
        private void InitializeComponent()
        {
            pnlBufferItem = new FlowLayoutPanel();
            SuspendLayout();

            pnlBufferItem.AutoScroll = true;
            pnlBufferItem.Dock = DockStyle.Fill;
            pnlBufferItem.Font = new Font("Arial", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            pnlBufferItem.ForeColor = SystemColors.ControlText;
            pnlBufferItem.Location = new Point(0, 0);
            pnlBufferItem.Margin = new Padding(0);
            pnlBufferItem.Name = "pnlBufferItem";
            pnlBufferItem.Size = new Size(550, 189);
            pnlBufferItem.TabIndex = 1172;

            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            BackColor = Color.Transparent;
            Controls.Add(pnlBufferItem);
            Font = new Font("Arial", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Margin = new Padding(4, 5, 4, 5);
            Name = "BinaryBufferOptionControl";
            Size = new Size(550, 189);
            ResumeLayout(false);
        }
    }
}
