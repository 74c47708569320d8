/*
 * Shows one eMMC partition as a row with its name, an enhanced flag, a size given as a multiple of
 * the manager's WPGrp, and the checksums of the imported data file. The constructor copies the
 * manager's partition settings into the controls and then subscribes to its checksum-complete
 * event. Edits write straight into the manager's PartitionInfo and then ask the owner through
 * OnBufferInfoChanged whether the result is valid, putting the control back if it is not. Button
 * clicks are passed on as events that carry the buffer name.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Ipe300Common;
using DorreVex;
using Ipe300ProgrammerSystem;

namespace CynoDex
{
    partial class eMMCPartitionItemControl : UserControl
    {
        /// <summary>
        /// This manager is the source of every value shown here, and edits change its PartitionInfo
        /// in place rather than a copy held by the control.
        /// </summary>
        private eMMCPartitionManager _bufferManager = null;
        internal eMMCPartitionManager BufferManager { get { return _bufferManager; } }

        ProductionController _productionController = null;
        ProgrammerController _programmerController = null;

        /// <summary>
        /// All three arguments must be non-null: BufferInfo and PartitionInfo are read at once, and
        /// WorkflowManager is read at the end.
        /// </summary>
        internal eMMCPartitionItemControl(eMMCPartitionManager bufferManager, ProductionController productionController, ProgrammerController programmerController)
        {
            InitializeComponent();

            this._bufferManager = bufferManager;
            this._productionController = productionController;
            this._programmerController = programmerController;

            labBufferName.Text = bufferManager.BufferInfo.Name;
            ckbEnhanced.Checked = bufferManager.PartitionInfo.Enhanced;
            nbxPartitionSize.Value = bufferManager.PartitionInfo.SizeMultiplesInWRGrp;
            labWPGrp.Text = string.Format("* {0}" + Ipe300Common.Properties.Resources.MByte + " =", bufferManager.WPGrp);
            // The total label is moved to sit 1 pixel right of the group label, because the group
            // label's width follows the WPGrp text, for example "* 8MByte =" when WPGrp is 8.
            labTotalSize.Location = new System.Drawing.Point(labWPGrp.Location.X + labWPGrp.Size.Width + 1, labTotalSize.Location.Y);
            labTotalSize.Text = string.Format("{0}" + Ipe300Common.Properties.Resources.MByte, bufferManager.PartitionInfo.SizeInMByte);

            _bufferManager.OnCalculateCheckCodeEnd += BufferManager_OnCalculateChecksumEnd;

            // These handlers are attached only after the first values are set, so loading the
            // settings does not write back into PartitionInfo or call OnBufferInfoChanged.
            ckbEnhanced.CheckedChanged += ckbEnhanced_CheckedChanged;
            nbxPartitionSize.TextChanged += nbxPartitionSize_TextChanged;

            if (RunTimeInfo.CONDITION_FLAGS.LockUI)
            {
                //鎖定狀態，Buffer編輯按鈕與儲存按鈕固定開啟讓使用者可以查看
                RunTimeInfo.setControlLock(this, new List<string> { "btnSaveBuffer", "btnDumpForm" }, null, new List<string> { "btnBufferForm" });
                // With an increment of 0 the spin arrows no longer change the value.
                nbxPartitionSize.Increment = 0;
            }

            //從設定檔取得該buffer是否disable dumpform按鈕
            _bufferManager.BufferInfo.DisableDumpForm = _programmerController.WorkflowManager.getDisableDumpForm(_bufferManager.BufferInfo.Name);

            // The flag is read again from the workflow settings each time the control is built, so
            // an earlier value held in BufferInfo is replaced.
            if (_bufferManager.BufferInfo.DisableDumpForm == true)
                btnDumpForm.Enabled = false;

            //從設定檔取得該buffer是否disable edit dumpform按鈕
            _bufferManager.BufferInfo.DisableEditDumpForm = _programmerController.WorkflowManager.getDisableEditDumpForm(_bufferManager.BufferInfo.Name);
        }

        internal void BufferManager_OnCalculateChecksumEnd(Ipe300Common.CalculateCheckCodeResult calculateResult)
        {
            
            // The manager may raise this event off the UI thread. Invoke runs the same method
            // again on the UI thread and blocks the caller until the labels are updated.
            if (this.InvokeRequired)
                this.Invoke(new Action<CalculateCheckCodeResult>(BufferManager_OnCalculateChecksumEnd), new object[] { calculateResult });
            else
            {
                // Values appear only when a file path is set and the calculation succeeded. Any
                // other outcome shows placeholders.
                if (_bufferManager.UserDataFilePath != null && calculateResult == CalculateCheckCodeResult.Successful)//img計算完,讀檔成功
                {
                    string fileTotalSum = ChecksumCalculator.getChecksumStr(_bufferManager.eMMCCheckCode.Checksum, _bufferManager.eMMCCheckCode.ChecksumLength);
                    // For example, a CRC16 of 0x1A2B is shown as "1A2B", followed by " / " and the
                    // CRC32 formatted with the checksum's length.
                    string fileCRC16_32 = _bufferManager.eMMCCheckCode.CRC16.ToString("X4") + " / " + ChecksumCalculator.getChecksumStr(_bufferManager.eMMCCheckCode.CRC32, _bufferManager.eMMCCheckCode.ChecksumLength);
                    string fileMD5 = _bufferManager.eMMCCheckCode.SourceFile_MD5;
                    string fileSHA256 = _bufferManager.eMMCCheckCode.SourceFile_SHA256;
                    
                    lbl_value_File_TotalSum.Text = fileTotalSum;
                    lbl_value_File_CRC16_32.Text = fileCRC16_32;
                    lbl_value_File_MD5.Text = fileMD5;
                    lbl_value_File_SHA256.Text = fileSHA256;
                    lbl_value_File_SourcePath.Text = _bufferManager.UserDataOriginPath.Replace(" ", "\u00A0"); ///注意: 使用不斷行空白用來避免label在換行的瞬間,判斷影像條碼的時候,將空白判斷給取代掉 

                    // The tooltip keeps the original path with ordinary spaces.
                    ToolTipFilePath.SetToolTip(lbl_value_File_SourcePath, _bufferManager.UserDataOriginPath);

                    // The control is resized to the table's height so that all filled rows are
                    // visible.
                    Height = pnlPartitionSize.Height;

                    List<string> obj = new List<string>();
                    obj.Add(string.Format("\t\t{0} File Checksum: {1},\t\tCRC16/CRC32: {2},\t\tMD5: {3},\t\tSHA256: {4}", _bufferManager.BufferInfo.Name, fileTotalSum, fileCRC16_32, fileMD5, fileSHA256));
                    LogManager.write(obj);
                }
                else
                {
                    lbl_value_File_TotalSum.Text = "---";
                    lbl_value_File_CRC16_32.Text = "--- / ---";
                    lbl_value_File_MD5.Text = "---";
                    lbl_value_File_SHA256.Text = "---";
                    lbl_value_File_SourcePath.Text = "N/A";
                    // RemoveAll also clears the SHA256 tooltip that InitializeComponent set.
                    ToolTipFilePath.RemoveAll();
                }
            }
           
        }

        //Language Default Event Callback Method
        internal void setDisable()
        {
            // Only the buffer button is disabled. The dump and save buttons keep their state.
            btnBufferForm.Enabled = false;
        }

        #region Language Custom Event Callback Method
        internal event Action<string> OnBufferOpenFileClick;
        private void btnBufferForm_Click(System.Object sender, System.EventArgs e)
        {
            if (OnBufferOpenFileClick != null)
                OnBufferOpenFileClick(_bufferManager.BufferInfo.Name);
        }

        internal event Action<string> OnDumpFormClick;
        private void btnDumpForm_Click(System.Object sender, System.EventArgs e)
        {
            if (OnDumpFormClick != null)
                OnDumpFormClick(_bufferManager.BufferInfo.Name);
        }

        internal event Func<bool> OnBufferInfoChanged;
        private void ckbEnhanced_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            _bufferManager.PartitionInfo.Enhanced = ckbEnhanced.Checked;
            // The event is called without a null check, so a subscriber must be attached before
            // the user can edit. Reverting Checked raises this handler again, which writes the old
            // value back and runs the check once more.
            bool isValid = OnBufferInfoChanged();
            if (!isValid)
                ckbEnhanced.Checked = !ckbEnhanced.Checked;
        }

        private void nbxPartitionSize_TextChanged(System.Object sender, System.EventArgs e)
        {
            // The old value is kept so that a size the owner rejects can be put back.
            decimal oldValue = _bufferManager.PartitionInfo.SizeMultiplesInWRGrp;

            _bufferManager.PartitionInfo.SizeMultiplesInWRGrp = (int)nbxPartitionSize.Value;
            // For example, 3 multiples with a WPGrp of 8 give 24 MB.
            _bufferManager.PartitionInfo.SizeInMByte = ((int)nbxPartitionSize.Value) * _bufferManager.WPGrp;
            // A size of zero drops the imported data. Only the total and path labels are reset
            // here.
            if (_bufferManager.PartitionInfo.SizeInMByte == 0)
            {
                _bufferManager.cancelImportUserData();
                _bufferManager.PartitionInfo.OriginalDataLength = 0;
                lbl_value_File_TotalSum.Text = "---";
                lbl_value_File_SourcePath.Text = "N/A";
            }

            labTotalSize.Text = string.Format("{0}MByte", _bufferManager.PartitionInfo.SizeInMByte);

            bool isValid = OnBufferInfoChanged();
            if (!isValid)
                nbxPartitionSize.Value = oldValue;
            // A box the user has cleared is shown as 0.
            if (nbxPartitionSize.Text == string.Empty)
                nbxPartitionSize.Text = "0";
        }

        internal event Action<string> OnSaveBufferClick;
        private void btnSaveBuffer_Click(System.Object sender, System.EventArgs e)
        {
            if (OnSaveBufferClick != null)
                OnSaveBufferClick(_bufferManager.BufferInfo.Name);
        }

        /// <summary>
        /// Returns true only when enhanced is true. In that case it locks the size box and
        /// checkbox, sets the size to zero and unchecks the box. Unchecking runs
        /// ckbEnhanced_CheckedChanged if the box was checked.
        /// </summary>
        public bool enhanced_UI(bool enhanced)
        {
            if (enhanced == true)
            {
                switchnbxUI(!enhanced);
                nbxPartitionSize.Value = 0;
                ckbEnhanced.Checked = false;
                return true;
            }
            else
            {
                switchnbxUI(!enhanced);
                return false;
            }
        }

        public void switchnbxUI(bool enable)
        {
            nbxPartitionSize.Enabled = enable;

            ckbEnhanced.Enabled = enable;
            if (RunTimeInfo.CONDITION_FLAGS.LockUI == true) { ckbEnhanced.Enabled = false; }//產測鎖UI,enhance checkbox 不能變更

        }
        #endregion

        private void Paint_pnlBufferInfo_CellsBorder(object sender, TableLayoutCellPaintEventArgs e)
        {
            // The shared helper draws gray dashed borders around each cell of the table.
            Utility.Paint_Gray_dash_TableLayoutCellsBorder(sender, e, pnlPartitionSize);
        }
    }
}
