/*
 * Shows one eMMC boot area buffer as a row with its name, buttons for file, dump and save, and a
 * table of check codes and source path. The constructor binds the control to a buffer manager,
 * subscribes to the manager's calculation-end event and applies the workflow's dump-form settings.
 * When calculation ends, the handler moves to the UI thread and either fills the table and writes
 * a log line, or resets the table to placeholders. Button clicks only raise events carrying the
 * buffer name, and the owner does the actual work. Dispose removes the subscription.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Ipe300Common;
using Ipe300ProgrammerSystem;
using CynoDex.Properties;

namespace CynoDex
{
    partial class eMMCBootAreaItemControl : UserControl
    {
        #region Var
        /// <summary>
        /// Owned elsewhere; this control only subscribes to it and reads its results.
        /// </summary>
        private eMMCBootAreaManager _bufferManager           = null;
        private ProductionController _productionController   = null;
        private ProgrammerController _programmerController   = null;
        #endregion

        #region Event
        /// <summary>
        /// All three events pass BufferInfo.Name so the owner can find the buffer.
        /// </summary>
        internal event Action<string> OnBufferOpenFileClick;
        internal event Action<string> OnDumpFormClick; 
        internal event Action<string> OnSaveBufferClick;
        #endregion

        #region Property
        internal eMMCBootAreaManager BufferManager { get { return _bufferManager; } } 
        #endregion

        //---------------------------------------------------------------------------//
        internal eMMCBootAreaItemControl(eMMCBootAreaManager bufferManager, ProductionController productionController, ProgrammerController programmerController)
        {
            InitializeComponent();
            //---------------------------------------------------------------------------//
            _bufferManager           = bufferManager;
            _productionController    = productionController;
            _programmerController    = programmerController;
            
            //初始化顯示的Buffer的名字
            labBufferName.Text       = _bufferManager.BufferInfo.Name;
            
            // Removed again in Dispose, so the manager stops calling into a disposed control.
            _bufferManager.OnCalculateCheckCodeEnd += BufferManager_OnCalculateChecksumEnd;
             
            //鎖定gui
            if(RunTimeInfo.CONDITION_FLAGS.LockUI)
                RunTimeInfo.setControlLock(this, new List<string>() { "btnSaveBuffer" , "btnDumpForm" }, null, new List<string>() { "btnBufferForm" });
            // The flags are written into the shared BufferInfo, so other readers of it see them
            // too. Only DisableDumpForm affects this control, by disabling the dump button.
            _bufferManager.BufferInfo.DisableDumpForm = _programmerController.WorkflowManager.getDisableDumpForm(_bufferManager.BufferInfo.Name);
            if (_bufferManager.BufferInfo.DisableDumpForm) btnDumpForm.Enabled = false;
            _bufferManager.BufferInfo.DisableEditDumpForm = _programmerController.WorkflowManager.getDisableEditDumpForm(_bufferManager.BufferInfo.Name);
        }

        /// <summary>
        /// May be called from the thread that ran the calculation.
        /// </summary>
        internal void BufferManager_OnCalculateChecksumEnd(CalculateCheckCodeResult calculateResult)
        {
            // Invoke re-runs this method on the UI thread and blocks the caller until the labels
            // are updated.
            if (this.InvokeRequired)
                this.Invoke((MethodInvoker)(delegate() { BufferManager_OnCalculateChecksumEnd(calculateResult); }));
            else
            {
                // Both a loaded file and a successful result are needed; otherwise the
                // placeholders are shown.
                if (_bufferManager.UserDataFilePath != null && calculateResult == CalculateCheckCodeResult.Successful)
                {
                    string fileCheckSum   = ChecksumCalculator.getChecksumStr(_bufferManager.eMMCCheckCode.Checksum, _bufferManager.eMMCCheckCode.ChecksumLength);
                    // CRC16 is shown as four hex digits, e.g. 6699 gives "1A2B", so the cell reads
                    // "1A2B / " followed by the CRC32 string formatted with ChecksumLength.
                    string fileCRC16_32   = (_bufferManager.eMMCCheckCode.CRC16.ToString("X4") + " / " + ChecksumCalculator.getChecksumStr(_bufferManager.eMMCCheckCode.CRC32, _bufferManager.eMMCCheckCode.ChecksumLength)); 
                    string fileMD5        = _bufferManager.eMMCCheckCode.SourceFile_MD5;
                    string fileSHA256     = _bufferManager.eMMCCheckCode.SourceFile_SHA256;

                    lbl_value_File_TotalSum.Text    = fileCheckSum;
                    lbl_value_File_CRC16_32.Text    = fileCRC16_32;
                    lbl_value_File_MD5.Text         = fileMD5;
                    lbl_value_File_SHA256.Text      = fileSHA256;
                    // Spaces become no-break spaces so the label does not wrap at them. The
                    // tooltip keeps the unmodified path.
                    lbl_value_File_SourcePath.Text  = _bufferManager.UserDataOriginPath.Replace(" ", "\u00A0");


                    ToolTipFilePath.SetToolTip(lbl_value_File_SourcePath, _bufferManager.UserDataOriginPath);

                    // The row grows or shrinks to fit the table.
                    this.Height = pnlBootInfo.Height;


                    List<string> save_log = new List<string>();

                    // Each successful calculation adds one tab-indented line with all four codes
                    // to the log.
                    save_log.Add(
                        string.Format(
                            "\t\t{0} File Checksum: {1},\t\tCRC16/CRC32: {2},\t\tMD5: {3},\t\tSHA256: {4}",
                            _bufferManager.BufferInfo.Name,
                            fileCheckSum, fileCRC16_32, fileMD5, fileSHA256));

                    LogManager.write(save_log);
                }
                else
                {
                    // The height is not changed here, so the row keeps its last size.
                    lbl_value_File_TotalSum.Text    = "---";
                    lbl_value_File_CRC16_32.Text    = "--- / ---";
                    lbl_value_File_MD5.Text         = "---";
                    lbl_value_File_SHA256.Text      = "---";
                    lbl_value_File_SourcePath.Text  = "N/A";
                    ToolTipFilePath.RemoveAll();
                }
            }
        }
        //---------------------------------------------------------------------------//
        internal void setDisable()
        {
            // Only the file button is disabled; the dump and save buttons are unaffected.
            btnBufferForm.Enabled = false;
        }

        /*===============================================================================*/

        //Event Handler
        //btnBufferForm---------------------------------------------------------------------------//
        private void btnBufferForm_Click(object sender, EventArgs e)
        {
            if (OnBufferOpenFileClick != null)
                OnBufferOpenFileClick(_bufferManager.BufferInfo.Name);
        }
        //Event Handler
        //btnDumpForm---------------------------------------------------------------------------//
        private void btnDumpForm_Click(object sender, EventArgs e)
        {
            if (OnDumpFormClick != null)
                OnDumpFormClick(_bufferManager.BufferInfo.Name);
        }
        //Event Handler
        //btnSaveBuffer---------------------------------------------------------------------------//
        private void btnSaveBuffer_Click(object sender, EventArgs e)
        {
            if (OnSaveBufferClick != null)
                OnSaveBufferClick(_bufferManager.BufferInfo.Name);
        }
        private void Paint_pnlBufferInfo_CellsBorder(object sender, TableLayoutCellPaintEventArgs e)
        {
            // Draws dashed gray borders around each table cell through a shared helper.
            Utility.Paint_Gray_dash_TableLayoutCellsBorder(sender, e, pnlBootInfo);
        }
    }
}
