/*
 * Shows one eMMC user-data buffer and lets the user set its enhanced-area start address and size.
 * The constructor fills labels and spin boxes from the buffer manager, and only then hooks the
 * spin-box handlers. Each edit writes a multiple and its MByte total back into UserDataInfo and
 * asks the OnBufferInfoChanged subscriber to accept it, restoring the old multiple if it is
 * refused. Checksum results come back from the buffer manager through
 * BufferManager_OnCalculateChecksumEnd, which fills the checksum labels and copies their text into
 * RunTimeInfo. Button clicks only raise events carrying the buffer name, so the owner does the
 * actual work.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DorreVex;
using Ipe300Common;
using Ipe300ProgrammerSystem;
using CynoDex.Properties;

namespace CynoDex
{
    internal partial class eMMCUserDataItemControl : UserControl
    {
        /// <summary>
        /// Exposes the manager shared with the owner; the edit handlers write UserDataInfo through
        /// the same instance.
        /// </summary>
        internal eMMCUserCodeManager BufferManager { get { return _bufferManager; } }
        private eMMCUserCodeManager _bufferManager;
        private ProductionController _productionController;
        private ProgrammerController _programmerController;
        /// <summary>
        /// Cast with as from the current project's buffer setting; the checksum callback reads its
        /// reassembly list.
        /// </summary>
        private eMMCBufferSetting bufferSetting;

        /// <summary>
        /// Declared here rather than in the designer field list, but InitializeComponent still
        /// creates and places it in the table.
        /// </summary>
        public Label labUserDataSize;

        internal eMMCUserDataItemControl(eMMCUserCodeManager bufferManager, ProductionController productionController, ProgrammerController programmerController)
        {
            this.InitializeComponent();

            this._bufferManager = bufferManager;
            this._productionController = productionController;
            _programmerController = programmerController;
            bufferSetting = _programmerController.ProjectManager.CurrentProject.BufferSetting as eMMCBufferSetting;

            labBufferName.Text = _bufferManager.BufferInfo.Name;
            // The group size labels both multiplier rows; for example WPGrp 8 gives "* 8MByte =".
            string wpGrp = string.Format("* {0}MByte =", bufferManager.WPGrp);
            labEnhWPGrp.Text = wpGrp; labAddrWPGrp.Text = wpGrp;
            labTotalStratAddr.Location = new Point(labAddrWPGrp.Location.X + labAddrWPGrp.Size.Width + 1, labTotalStratAddr.Location.Y);
            labTotalEnhSize.Location = new Point(labEnhWPGrp.Location.X + labAddrWPGrp.Size.Width + 1, labEnhWPGrp.Location.Y);

            // Loaded before the TextChanged handlers are attached, so these initial values do not
            // call OnBufferInfoChanged.
            nbxStartAddr.Value = (decimal)bufferManager.UserDataInfo.StartAddressMultiplesInWRGrp;
            nbxEnhancedSize.Value = (decimal)bufferManager.UserDataInfo.EnhancedSizeMultiplesInWRGrp;
            labTotalEnhSize.Text = string.Format("{0}MByte", bufferManager.UserDataInfo.EnhancedSizeInMByte);
            labTotalStratAddr.Text = string.Format("{0}MByte", bufferManager.UserDataInfo.StartAddressInMByte);
            labUserDataSize.Text = string.Format("{0} MByte", bufferManager.UserDataInfo.SizeInMByte);

            // Paired with the unsubscribe in Dispose.
            _bufferManager.OnCalculateCheckCodeEnd += BufferManager_OnCalculateChecksumEnd;

            nbxEnhancedSize.TextChanged += nbxEnhancedSize_TextChanged;
            nbxStartAddr.TextChanged += nbxStartAddr_TextChanged;

            // set items in cannot be edited mode.
            if (RunTimeInfo.CONDITION_FLAGS.LockUI)
            {
                // Controls are matched by name, so the three buttons stay usable while the rest of
                // the control is locked.
                List<string> notLockList = new List<string>();
                notLockList.Add("btnDumpForm");
                notLockList.Add("btnSaveBuffer");
                notLockList.Add("btnBufferForm");
                RunTimeInfo.setControlLock(this, notLockList);

                nbxStartAddr.Increment = 0;   // 不可編輯狀態下，禁用 上下翻升按鈕
                nbxEnhancedSize.Increment = 0;
            }

            // 檢查是否有停用 Buffer 上的 Dump Fire 功能
            _bufferManager.BufferInfo.DisableDumpForm = _programmerController.WorkflowManager.getDisableDumpForm(_bufferManager.BufferInfo.Name);
            // DisableDumpForm is computed from the workflow for this buffer's name and stored on
            // BufferInfo before the button state is set.
            if (_bufferManager.BufferInfo.DisableDumpForm) this.btnDumpForm.Enabled = false;

            // 檢查該 Buffer 是否可以編輯 Dump Fire
            _bufferManager.BufferInfo.DisableEditDumpForm = _programmerController.WorkflowManager.getDisableEditDumpForm(_bufferManager.BufferInfo.Name);
        }

        #region ========== Event Handlers ==========
        internal event Action<string> OnBufferOpenFileClick; // para, bufferName
        internal event Action<string> OnDumpFormClick;       // para, bufferName
        /// <summary>
        /// Returns whether the owner accepts the new start address and size; the spin-box handlers
        /// roll back when it returns false.
        /// </summary>
        internal event Func<bool> OnBufferInfoChanged;
        internal event Action<string> OnSaveBufferClick;     // para, bufferName

        #endregion

        #region ========== Other Event Handlers ==========
        internal void BufferManager_OnCalculateChecksumEnd(CalculateCheckCodeResult calculateResult)
        {
            // The buffer manager can raise this off the UI thread, so Invoke reruns the handler on
            // the control's thread and waits for it.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<CalculateCheckCodeResult>(BufferManager_OnCalculateChecksumEnd), calculateResult);
            }
            else
            {
                // Both a file path and a successful result are needed; any other case shows
                // placeholders instead.
                if (_bufferManager.UserDataFilePath != null && calculateResult == CalculateCheckCodeResult.Successful)
                {
                    string checksumStr = ChecksumCalculator.getChecksumStr(_bufferManager.eMMCCheckCode.Checksum, _bufferManager.eMMCCheckCode.ChecksumLength);
                    // CRC16 always prints as four hex digits (0x1A2B gives "1A2B"); CRC32 uses the
                    // same length-based formatter as the total sum.
                    string CRC16_32Str = _bufferManager.eMMCCheckCode.CRC16.ToString("X4") + " / " +
                        ChecksumCalculator.getChecksumStr(_bufferManager.eMMCCheckCode.CRC32, _bufferManager.eMMCCheckCode.ChecksumLength);
                    string MD5Str = _bufferManager.eMMCCheckCode.SourceFile_MD5;
                    string SHA256Str = _bufferManager.eMMCCheckCode.SourceFile_SHA256;

                    this.lbl_value_File_TotalSum.Text = checksumStr;
                    this.lbl_value_File_CRC16_32.Text = CRC16_32Str;
                    this.lbl_value_File_MD5.Text = MD5Str;
                    this.lbl_value_File_SHA256.Text = SHA256Str;
                    // Non-breaking spaces keep the label from wrapping the path at its spaces; the
                    // tooltip keeps the original path.
                    this.lbl_value_File_SourcePath.Text = _bufferManager.UserDataOriginPath.Replace(" ", "\u00A0");
                    ToolTipFilePath.SetToolTip(lbl_value_File_SourcePath, _bufferManager.UserDataOriginPath);

                    if (bufferSetting.ReassembleInfo.ImageFileInfoList.Count == 1)   // 當 Bin黨合併功能 開啟時，只有一個檔案時，我們需要顯示合併後的檔案路徑
                    {
                        int lastLineSeperate = -1;
                        if (RunTimeInfo.CONDITION_FLAGS.IsLoadJobFile)
                        {
                            lastLineSeperate = lbl_value_File_SourcePath.Text.LastIndexOf('\n');
                            // With a job file loaded, only the last line of the shown text is
                            // replaced by the reassembled image path; the lines before it are
                            // kept.
                            if (lastLineSeperate != -1) lbl_value_File_SourcePath.Text = lbl_value_File_SourcePath.Text.Substring(0, lastLineSeperate) + "\n";
                        }
                        else
                            lbl_value_File_SourcePath.Text = string.Empty;
                        lbl_value_File_SourcePath.Text += bufferSetting.ReassembleInfo.ImageFileInfoList[0].FullPath;
                        ToolTipFilePath.SetToolTip(lbl_value_File_SourcePath, bufferSetting.ReassembleInfo.ImageFileInfoList[0].FullPath);
                    }

                    // Resizes the control to the table's height so the filled rows fit.
                    this.Height = pnlUserData.Height;
                    List<string> checkSumInfoMsg = new List<string>();
                    checkSumInfoMsg.Add(string.Format("\t\tUser Data File Checksum: {0},\t\tCRC16/CRC32: {1},\t\tMD5: {2},\t\tSHA256: {3}",
                         checksumStr, CRC16_32Str, MD5Str, SHA256Str));
                    LogManager.write(checkSumInfoMsg);
                }
                else
                {
                    this.lbl_value_File_TotalSum.Text = "---";
                    this.lbl_value_File_CRC16_32.Text = "--- / ---";
                    this.lbl_value_File_MD5.Text = "---";
                    this.lbl_value_File_SHA256.Text = "---";
                    lbl_value_File_SourcePath.Text = "N/A";
                    this.ToolTipFilePath.RemoveAll();
                }
                // assign to run time info.
                RunTimeInfo.ChecksumResults.SourceFile.Checksum = this.lbl_value_File_TotalSum.Text;
                RunTimeInfo.ChecksumResults.SourceFile.CRC16_32 = this.lbl_value_File_CRC16_32.Text;
                RunTimeInfo.ChecksumResults.SourceFile.MD5 = this.lbl_value_File_MD5.Text;
                RunTimeInfo.ChecksumResults.SourceFile.SHA256 = this.lbl_value_File_SHA256.Text;
            }
        }
        #endregion

        /// <summary>
        /// Only the open-file button is disabled; the dump and save buttons keep their state.
        /// </summary>
        internal void setDisable()
        {
            this.btnBufferForm.Enabled = false;
        }
        // 按下開啟檔案圖示後被呼叫，用來打開 File Dialog 以選擇本機上的檔案
        private void btnBufferForm_Click(object sender, EventArgs e)
        {
            if (OnBufferOpenFileClick != null) OnBufferOpenFileClick(_bufferManager.BufferInfo.Name);
        }

        // 按下 Dump對照表圖示後被呼叫
        private void btnDumpForm_Click(object sender, EventArgs e)
        {
            if (OnDumpFormClick != null) OnDumpFormClick(_bufferManager.BufferInfo.Name);
        }

        private void nbxEnhancedSize_TextChanged(object sender, EventArgs e)
        {
            decimal backupValue = _bufferManager.UserDataInfo.EnhancedSizeMultiplesInWRGrp;
            // The box holds a multiple of the write-protect group; for example 3 with WPGrp 8
            // stores 3 here and 24 in EnhancedSizeInMByte.
            _bufferManager.UserDataInfo.EnhancedSizeMultiplesInWRGrp = (int)nbxEnhancedSize.Value;     // 因為 net.Value 代表的是倍數，為了方便傳給 command 指令， UserDataInfo 記錄的是 Bytesd數，因此要乘以倍數
            _bufferManager.UserDataInfo.EnhancedSizeInMByte = (int)nbxEnhancedSize.Value * _bufferManager.WPGrp;      // 主視窗上要顯示Info的Label
            labTotalEnhSize.Text = string.Format("{0}MByte", _bufferManager.UserDataInfo.EnhancedSizeInMByte);
            bool resultOK = OnBufferInfoChanged();
            if (!resultOK)                                           // 如果超過範圍，則回復之前值，使Label不會超範圍
                nbxEnhancedSize.Value = (decimal)(int)backupValue;
            // Clearing the box leaves Value unchanged, so the text is reset to "0" to show a
            // value.
            if (nbxEnhancedSize.Text == string.Empty)            // 當消除內容時，值應為0。
                nbxEnhancedSize.Text = "0";
        }

        private void nbxStartAddr_TextChanged(object sender, EventArgs e)
        {
            decimal backupValue = _bufferManager.UserDataInfo.StartAddressMultiplesInWRGrp;
            // Same steps as the enhanced-size handler, for the start address multiple and its
            // MByte total.
            _bufferManager.UserDataInfo.StartAddressMultiplesInWRGrp = (int)nbxStartAddr.Value;
            _bufferManager.UserDataInfo.StartAddressInMByte = (int)nbxStartAddr.Value * _bufferManager.WPGrp;
            labTotalStratAddr.Text = string.Format("{0}MByte", _bufferManager.UserDataInfo.StartAddressInMByte);
            bool resultOK = OnBufferInfoChanged();       // 如果超過範圍，則回復之前值，使Label不會超範圍
            if (!resultOK)
                nbxStartAddr.Value = (decimal)(int)backupValue;
            if (nbxStartAddr.Text == string.Empty)
                nbxStartAddr.Text = "0";
        }

        // 按下存檔圖示後被呼叫
        private void btnSaveBuffer_Click(object sender, EventArgs e)
        {
            if (OnSaveBufferClick != null) OnSaveBufferClick(_bufferManager.BufferInfo.Name);
        }

        /// <summary>
        /// Returns the flag it was given. When true, both boxes are disabled and zeroed, and the
        /// zeroing can run the TextChanged handlers, which write 0 into UserDataInfo and call
        /// OnBufferInfoChanged. When false, both boxes are enabled and their values are left as
        /// they are.
        /// </summary>
        public bool enhanced_UI(bool enhanced)
        {
            if (!enhanced)       // 當 Enhanced != 的情況下，跳出ENH的UI
            {
                this.switchnbxUI(!enhanced);
                return false;
            }
            else                   // 當 Enhanced == 的情況下，根據目前的 WRGrp 選項，來判斷哪些 Enh 按鈕可以按。
            {
                this.switchnbxUI(!enhanced);
                nbxStartAddr.Value = 0; nbxEnhancedSize.Value = 0;
                return true;
            }
        }
        public void switchnbxUI(bool enable)
        {
            nbxStartAddr.Enabled = enable;
            nbxEnhancedSize.Enabled = enable;
        }

        private void Paint_pnlBufferInfo_CellsBorder(object sender, TableLayoutCellPaintEventArgs e)
        {
            // Draws the gray dashed cell borders of the info table through the shared Utility
            // helper.
            Utility.Paint_Gray_dash_TableLayoutCellsBorder(sender, e, pnlUserData);
        }

        private void eMMCUserDataItemControl_Load(object sender, EventArgs e)
        {
            // When program data is loaded from an INI and the buffer has no ConvertInfo yet, the
            // open-file click is simulated so the owner is asked for a file as soon as the control
            // loads.
            if (RunTimeInfo.CONDITION_FLAGS.IsLoadProgDataINI && _bufferManager.ConvertInfo == null)
            {
                btnBufferForm_Click(sender, e);
            }
        }
    }
}
