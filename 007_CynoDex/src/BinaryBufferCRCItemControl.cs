/*
 * Shows one binary buffer's checksums beside those of the file it was loaded from, and raises
 * name-keyed events for its three buttons. The constructor subscribes to the buffer manager's
 * check-code-finished event and calls the handler once with the current result, so the labels are
 * filled before any later calculation ends. The handler moves itself onto the UI thread, fills or
 * resets the labels, resizes the control and copies the shown texts into
 * RunTimeInfo.ChecksumResults. Dispose in the designer part removes the subscription.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Ipe300Common;

namespace CynoDex
{
    internal partial class BinaryBufferCRCItemControl : UserControl
    {
        /// <summary>
        /// Gives the buffer name, check codes and paths, and is the event source that Dispose
        /// unsubscribes from.
        /// </summary>
        private BinaryBufferManager _bufferManager;
        private ProductionController _productionController;
        private Ipe300ProgrammerSystem.ProgrammerController _programmerController;
        /// <summary>
        /// Each of the three events passes only the buffer name, so one listener can serve many
        /// item controls.
        /// </summary>
        internal event Action<string> OnBufferOpenFileClick;
        internal event Action<string> OnDumpFormClick;
        internal event Action<string> OnSaveBufferClick;

        internal BinaryBufferCRCItemControl(BinaryBufferManager bufferManager, ProductionController productionController, Ipe300ProgrammerSystem.ProgrammerController programmerController)
        {
            InitializeComponent();

            _bufferManager = bufferManager;
            _productionController = productionController;
            _programmerController = programmerController;

            labBufferName.Text = _bufferManager.BufferInfo.Name;

            _bufferManager.OnCalculateCheckCodeEnd += BufferManager_OnCalculateChecksumEnd;
            // The calculation may already have finished before this control existed, so the stored
            // result is replayed here.
            BufferManager_OnCalculateChecksumEnd(_bufferManager.CheckCode.CalculatedResult);

            if (RunTimeInfo.CONDITION_FLAGS.LockUI)
            {
                // These strings are the designer Name values of the buttons, so renaming a button
                // means updating these lists.
                RunTimeInfo.setControlLock(this, new List<string> { "btnDumpForm", "btnSaveBuffer" }, null, new List<string> { "btnBufferForm" });
            }

            // The workflow flags are written back into BufferInfo for other readers; the Dump
            // button is disabled only here, at construction.
            _bufferManager.BufferInfo.DisableDumpForm = _programmerController.WorkflowManager.getDisableDumpForm(_bufferManager.BufferInfo.Name);
            if (_bufferManager.BufferInfo.DisableDumpForm)
                btnDumpForm.Enabled = false;

            _bufferManager.BufferInfo.DisableEditDumpForm = _programmerController.WorkflowManager.getDisableEditDumpForm(_bufferManager.BufferInfo.Name);
        }

        private void BufferManager_OnCalculateChecksumEnd(CalculateCheckCodeResult result)
        {
            if (InvokeRequired)
            {
                // Invoke is synchronous, so the raising thread waits until the labels are updated.
                Invoke(new Action<CalculateCheckCodeResult>(BufferManager_OnCalculateChecksumEnd), result);
            }
            else
            {
                // Both a source path and a successful result are needed; otherwise the
                // placeholders below are shown.
                if (_bufferManager.UserDataFilePath != null && result == CalculateCheckCodeResult.Successful)
                {
                    string sourcefile_total_sum = _bufferManager.GeneralCheckCode.SourceFile_TotalSum;
                    string sourcefile_crc16_32 = _bufferManager.GeneralCheckCode.SourceFile_CRC16_32;
                    string sourcefile_md5 = _bufferManager.GeneralCheckCode.SourceFile_MD5;
                    string sourcefile_sha256 = _bufferManager.GeneralCheckCode.SourceFile_SHA256;

                    UserDataSetting userDataSetting = new UserDataSetting();
                    userDataSetting.SourceFile_TotalSum = sourcefile_total_sum;
                    userDataSetting.SourceFile_CRC16_32 = sourcefile_crc16_32;
                    userDataSetting.SourceFile_MD5 = sourcefile_md5;
                    userDataSetting.SourceFile_SHA256 = sourcefile_sha256;

                    lbl_value_TotalSum.Text = ChecksumCalculator.getChecksumStr(_bufferManager.GeneralCheckCode.Checksum, _bufferManager.GeneralCheckCode.ChecksumLength);

                    // CRC16 is printed as four hex digits, e.g. 0x1A2B gives "1A2B"; CRC32 is
                    // widened to ulong and formatted to the same ChecksumLength as the total sum.
                    lbl_value_CRC16_32.Text = _bufferManager.GeneralCheckCode.CRC16.ToString("X4") + " / " +
                                              ChecksumCalculator.getChecksumStr((ulong)_bufferManager.GeneralCheckCode.CRC32, _bufferManager.GeneralCheckCode.ChecksumLength);

                    // Keeping spaces unbreakable stops the label wrapping the path at spaces; the
                    // tooltip below keeps the raw path.
                    lbl_value_File_SourcePath.Text = _bufferManager.UserDataOriginPath.Replace(" ", "\u00A0");        //0x00A0是非間斷性的空白
                    lbl_value_File_TotalSum.Text = sourcefile_total_sum;
                    lbl_value_File_CRC16_32.Text = sourcefile_crc16_32;
                    lbl_value_File_MD5.Text = sourcefile_md5;
                    lbl_value_File_SHA256.Text = sourcefile_sha256;

                    ToolTipFilePath.SetToolTip(lbl_ItemName_File_SourePath, _bufferManager.UserDataOriginPath);

                    // With panels of 60 and 120 pixels the control becomes 185 high and the
                    // separator 180.
                    this.Height = pnlBufferInfo.Height + pnlFileInfo.Height + 5;
                    lbl_vertical_separator.Height = this.Height - 5;        //垂直分割線比整個物件少5 pixel。

                    // The IC labels then show the source-file values, and those are what get
                    // published as IC results below.
                    if (RunTimeInfo.CONDITION_FLAGS.ChecksumOnlySourceFile) //僅顯示原檔Checksum。
                        fileChecksumReplaceICChecksum(sourcefile_total_sum, sourcefile_crc16_32);
                }
                else
                {
                    // The file-checksum labels are not reset here, so their current text is still
                    // copied below.
                    lbl_value_TotalSum.Text = "---";
                    lbl_value_CRC16_32.Text = "--- / ---";
                    lbl_value_File_SourcePath.Text = "N/A";

                    ToolTipFilePath.RemoveAll();
                }

                // Results are read back from the label texts, so the stored values always match
                // what is displayed, placeholders included.
                RunTimeInfo.ChecksumResults.IC.TotalChecksum = lbl_value_TotalSum.Text;
                RunTimeInfo.ChecksumResults.IC.CRC16_32 = lbl_value_CRC16_32.Text;
                RunTimeInfo.ChecksumResults.SourceFile.Checksum = lbl_value_File_TotalSum.Text;
                RunTimeInfo.ChecksumResults.SourceFile.CRC16_32 = lbl_value_File_CRC16_32.Text;
                RunTimeInfo.ChecksumResults.SourceFile.MD5 = lbl_value_File_MD5.Text;
                RunTimeInfo.ChecksumResults.SourceFile.SHA256 = lbl_value_File_SHA256.Text;
            }
        }

        /// <summary>
        /// Only the buffer button is disabled; Dump and Save keep their state.
        /// </summary>
        internal void setDisable()
        {
            btnBufferForm.Enabled = false;
        }

        private void btnBufferForm_Click(object sender, EventArgs e)
        {
            // With no subscriber the click does nothing.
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

        private void fileChecksumReplaceICChecksum(string sourcefile_checksum, string sourcefile_crc16_32)
        {
            lbl_value_TotalSum.Text = sourcefile_checksum;
            lbl_value_CRC16_32.Text = sourcefile_crc16_32;
        }

        /// <summary>
        /// Both panels use the same dashed gray cell border, each passing its own panel.
        /// </summary>
        private void Paint_pnlBufferInfo_CellsBorder(object sender, TableLayoutCellPaintEventArgs e)
        {
            Utility.Paint_Gray_dash_TableLayoutCellsBorder(sender, e, pnlBufferInfo);
        }

        private void Paint_pnlFileInfo_CellsBorder(object sender, TableLayoutCellPaintEventArgs e)
        {
            Utility.Paint_Gray_dash_TableLayoutCellsBorder(sender, e, pnlFileInfo);
        }

        private void BinaryBufferCRCItemControl_Load(object sender, EventArgs e)
        {
            // Load runs after construction, so listeners attached to OnBufferOpenFileClick after
            // creating the control still receive this automatic click when the flag is set and
            // ConvertInfo is null.
            if (RunTimeInfo.CONDITION_FLAGS.IsLoadProgDataINI && _bufferManager.ConvertInfo == null)
            {
                btnBufferForm_Click(sender, e);
            }
        }
    }
}
