/*
 * Shows one NAND buffer's name, its main and spare checksums and CRCs, and the name of its loaded
 * user data file, and keeps those texts in step with the buffer manager. The control subscribes to
 * the manager's check-code-completed event and also runs that handler once at construction, so it
 * starts out showing the current result. Each refresh also copies the four result texts into the
 * shared RunTimeInfo checksum results. The three buttons only raise events carrying the buffer
 * name, and the designer's Dispose unsubscribes from the manager.
 */
using System;
using System.Windows.Forms;
using Ipe300Common;
using DorreVex;
using Ipe300ProgrammerSystem;

namespace CynoDex
{
    partial class NANDBufferItemControl : UserControl
    {
        NANDBufferManager _bufferManager;
        /// <summary>
        /// These events carry the buffer name and are raised only when something has subscribed.
        /// </summary>
        internal event Action<string> OnBufferOpenFileClick; 
        internal event Action<string> OnDumpFormClick;
        internal event Action<string> OnSaveBufferClick;
        ProductionController _productionController;
        ProgrammerController _programmerController;

        internal NANDBufferItemControl(NANDBufferManager bufferManager,
                                       ProductionController productionController,
                                       ProgrammerController programmerController)
        {
            // Must run first, because the direct handler call below writes to labels created here.
            InitializeComponent();
            _bufferManager = bufferManager;
            _productionController = productionController;
            _programmerController = programmerController;

            _bufferManager.OnCalculateCheckCodeEnd += BufferManager_OnCalculateChecksumEnd;
            labBufferName.Text = _bufferManager.BufferInfo.Name;
            // Fills the labels with the current result instead of waiting for the next
            // calculation.
            BufferManager_OnCalculateChecksumEnd(_bufferManager.CheckCode.CalculatedResult);

            // Written back onto the shared BufferInfo so other code sees the workflow setting. The
            // button is only ever disabled here and never re-enabled.
            _bufferManager.BufferInfo.DisableDumpForm = _programmerController.WorkflowManager.getDisableDumpForm(_bufferManager.BufferInfo.Name);
            if (_bufferManager.BufferInfo.DisableDumpForm)
                btnDumpForm.Enabled = false;

            _bufferManager.BufferInfo.DisableEditDumpForm = _programmerController.WorkflowManager.getDisableEditDumpForm(_bufferManager.BufferInfo.Name);
            
        }
        #region outputs
        /// <summary>
        /// Calculation may finish on another thread, so the handler re-enters itself on the UI
        /// thread through a blocking Invoke before touching any label.
        /// </summary>
        void BufferManager_OnCalculateChecksumEnd(CalculateCheckCodeResult result)
        {
            if (this.InvokeRequired)
                this.Invoke(new Action<CalculateCheckCodeResult>(BufferManager_OnCalculateChecksumEnd), result);
            else
            {
                // Without a user data file path the final branch runs, whatever the result is.
                if (_bufferManager.UserDataFilePath != null && result == CalculateCheckCodeResult.Successful)
                {
                    labMainChecksum.Text = ChecksumCalculator.getChecksumStr(_bufferManager.NANDCheckCode.MainChecksum, _bufferManager.NANDCheckCode.ChecksumLength);
                    // The CRC16 part is four uppercase hex digits, then " / ", then the CRC32. For
                    // example, a CRC16 of 0x1A2B shows as "1A2B / " followed by the CRC32 text.
                    labMainCRC32.Text = _bufferManager.NANDCheckCode.MainCRC16.ToString("X4") + " / " + ChecksumCalculator.getChecksumStr((UInt64)_bufferManager.NANDCheckCode.MainCRC32, _bufferManager.NANDCheckCode.ChecksumLength);

                    labSpareChecksum.Text = ChecksumCalculator.getChecksumStr(_bufferManager.NANDCheckCode.SpareChecksum, _bufferManager.NANDCheckCode.ChecksumLength);
                    labSpareCRC32.Text = _bufferManager.NANDCheckCode.SpareCRC16.ToString("X4") + " / " + ChecksumCalculator.getChecksumStr((UInt64)_bufferManager.NANDCheckCode.SpareCRC32, _bufferManager.NANDCheckCode.ChecksumLength);

                    lblFileName.Text = _bufferManager.UserDataFileName;
                    ToolTipFilePath.SetToolTip(lblFileName, _bufferManager.UserDataFilePath);
                }
                else if (_bufferManager.UserDataFilePath != null && result == CalculateCheckCodeResult.CopyOnly)
                {
                    // For a copy-only result, all four fields show the enum's description text
                    // instead of numbers.
                    labMainChecksum.Text = EnumDescriptionTypeConverter<CalculateCheckCodeResult>.GetDescription(result);
                    labMainCRC32.Text = EnumDescriptionTypeConverter<CalculateCheckCodeResult>.GetDescription(result);

                    labSpareChecksum.Text = EnumDescriptionTypeConverter<CalculateCheckCodeResult>.GetDescription(result);
                    labSpareCRC32.Text = EnumDescriptionTypeConverter<CalculateCheckCodeResult>.GetDescription(result);

                    lblFileName.Text = _bufferManager.UserDataFileName;
                    ToolTipFilePath.SetToolTip(lblFileName, _bufferManager.UserDataFilePath);
                }
                else
                {
                    labMainChecksum.Text = "---";
                    labMainCRC32.Text = "--- / ---";

                    labSpareChecksum.Text = "---";
                    labSpareCRC32.Text = "--- / ---";

                    lblFileName.Text = "N/A";
                    // This clears every tooltip held by ToolTipFilePath, including those the
                    // designer set on the other controls.
                    ToolTipFilePath.RemoveAll();
                }

                // This runs after every branch, so the shared results always hold exactly what
                // this control last displayed, placeholders included.
                RunTimeInfo.ChecksumResults.IC.Main_Checksum = labMainChecksum.Text;
                RunTimeInfo.ChecksumResults.IC.CRC16_32 = labMainCRC32.Text;
                RunTimeInfo.ChecksumResults.IC.Spare_Checksum = labSpareChecksum.Text;
                RunTimeInfo.ChecksumResults.IC.Spare_CRC16_32 = labSpareCRC32.Text;
            }
        }
        #endregion

        #region events
        private void Paint_pnlBufferInfo_CellsBorder(object sender, TableLayoutCellPaintEventArgs e)
        {
            Utility.Paint_Gray_dash_TableLayoutCellsBorder(sender, e, pnlBufferInfo);
        }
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
        #endregion
    }
}
