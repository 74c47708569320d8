/*
 * Shows one PLD buffer: its name, the IC total checksum and CRC16/CRC32, and the source file's
 * checksum, CRC, MD5, SHA256 and path. The constructor subscribes to the buffer manager's
 * check-code-finished event and also calls the handler once with the current result, so the labels
 * are filled at once. The handler moves to the UI thread, fills the labels or resets them to
 * placeholders, and logs the file values. It then copies the label text into
 * RunTimeInfo.ChecksumResults. Button clicks go out as events carrying the buffer name, and
 * Dispose detaches from the buffer manager.
 */
using Ipe300Common;
using Ipe300ProgrammerSystem;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CynoDex
{
    internal class PLDBufferItemControl : UserControl
    {
        private PLDBufferManager _bufferManager;
        private ProductionController _productionController;
        private ProgrammerController _programmerController;

        // 事件(Event)
        internal event Action<string> OnBufferOpenFileClick;
        /// <summary>
        /// These events, like OnBufferOpenFileClick, are raised with BufferInfo.Name, so the host
        /// tells buffers apart by name.
        /// </summary>
        internal event Action<string> OnDumpFormClick;
        internal event Action<string> OnSaveBufferClick;

        // 建構值(Constructor)
        internal PLDBufferItemControl(PLDBufferManager bufferManager, ProductionController productionController, ProgrammerController programmerController)
        {
            InitializeComponent();

            _bufferManager = bufferManager;
            _productionController = productionController;
            _programmerController = programmerController;

            // Set only here, so a later change to the buffer name is not shown.
            this.labBufferName.Text = _bufferManager.BufferInfo.Name;

            // Subscribing first and then calling the handler directly means the labels match
            // CalculatedResult even if no calculation finishes after construction.
            _bufferManager.OnCalculateCheckCodeEnd += BufferManager_OnCalculateChecksumEnd;
            BufferManager_OnCalculateChecksumEnd(_bufferManager.CheckCode.CalculatedResult);

            // 是否使用了 LockUI
            if (RunTimeInfo.CONDITION_FLAGS.LockUI)
            {
                // 傳入要鎖定的控制項名稱清單
                RunTimeInfo.setControlLock(this, new List<string>() { "btnDumpForm", "btnSaveBuffer" }, null, new List<string>() { "btnBufferForm" });
            }

            // 停用 btnDumpForm
            _bufferManager.BufferInfo.DisableDumpForm = _programmerController.WorkflowManager.getDisableDumpForm(_bufferManager.BufferInfo.Name);
            // This only disables the button; when the flag is false, the Enabled state from the
            // designer or from setControlLock above is left as is.
            if (_bufferManager.BufferInfo.DisableDumpForm) this.btnDumpForm.Enabled = false;

            // 停用修改 DumpForm
            _bufferManager.BufferInfo.DisableEditDumpForm = _programmerController.WorkflowManager.getDisableEditDumpForm(_bufferManager.BufferInfo.Name);
        }

        // Method
        private void BufferManager_OnCalculateChecksumEnd(CalculateCheckCodeResult result)
        {
            // The event can be raised off the UI thread; Invoke re-enters this method on the UI
            // thread and waits for it before returning.
            if (this.InvokeRequired)
                this.Invoke(new Action<CalculateCheckCodeResult>(BufferManager_OnCalculateChecksumEnd), new object[] { result });
            else
            {
                // 需要該檔案存在有效路徑而且計算結果為OK時
                if (_bufferManager.UserDataFilePath != null && result == CalculateCheckCodeResult.Successful)
                {
                    // Note： 有的專案會有一個檔案被分成左右兩個區塊的IC反插時需求，需要將原始資料檔的左右區塊的CheckSum分開取得使用
                    //        故這邊分別先暫存下來1. TotalCheckSum 2. CRC16/32 3. MD5 4. SHA256，供更新Log訊息顯示的時候可以分別使用
                    string fileTotalSum = _bufferManager.PLDCheckCode.SourceFile_TotalSum;
                    string fileCRC16_32 = _bufferManager.PLDCheckCode.SourceFile_CRC16_32;
                    string fileMD5 = _bufferManager.PLDCheckCode.SourceFile_MD5;
                    string fileSHA256 = _bufferManager.PLDCheckCode.SourceFile_SHA256;

                    // The total checksum is formatted by getChecksumStr to the buffer's
                    // ChecksumLength.
                    this.lbl_value_TotalSum.Text = ChecksumCalculator.getChecksumStr(_bufferManager.PLDCheckCode.Checksum, _bufferManager.PLDCheckCode.ChecksumLength);
                    // CRC16 becomes four upper-case hex digits, for example 0x1A2B gives "1A2B",
                    // then " / " and the CRC32 formatted to the same ChecksumLength.
                    this.lbl_value_CRC16_32.Text = _bufferManager.PLDCheckCode.CRC16.ToString("X4") + " / " + ChecksumCalculator.getChecksumStr(_bufferManager.PLDCheckCode.CRC32, _bufferManager.PLDCheckCode.ChecksumLength);
                    
                    this.lbl_value_File_TotalSum.Text = fileTotalSum;
                    this.lbl_value_File_CRC16_32.Text = fileCRC16_32;
                    this.lbl_value_File_MD5.Text = fileMD5;
                    this.lbl_value_File_SHA256.Text = fileSHA256;

                    this.lbl_value_File_SourcePath.Text = _bufferManager.UserDataOriginPath.Replace(" ", "\u00A0"); // Label的Text欄位自動換行時會在半型空白處斷行，需要把半型空白改為不換行空白 (Note. "\u00A0"是不換行空白字元)
                    // The tooltip keeps the original path with ordinary spaces, since the label
                    // text has them replaced.
                    this.ToolTipFilePath.SetToolTip(this.lbl_value_File_SourcePath, _bufferManager.UserDataOriginPath);
                    // The control is resized to the file-info panel's height only on this branch;
                    // the else branch leaves the height unchanged.
                    this.Height = this.pnlFileInfo.Height;

                    List<string> logStrs = new List<string>();
                    // One tab-separated log line holds all four source-file values.
                    logStrs.Add("\t\tFile Checksum: " + fileTotalSum + ",\t\tCRC16/CRC32: " + fileCRC16_32 + ",\t\tMD5: " + fileMD5 + ",\t\tSHA256: " + fileSHA256);
                    LogManager.write(logStrs);
                }
                else
                {
                    // These placeholders are used when there is no file path or the result is not
                    // Successful. The IC labels lbl_value_TotalSum and lbl_value_CRC16_32 are not
                    // reset here and keep their previous text.
                    this.lbl_value_File_TotalSum.Text = "---";
                    this.lbl_value_File_CRC16_32.Text = "--- / ---";
                    this.lbl_value_File_MD5.Text = "---";
                    this.lbl_value_File_SHA256.Text = "---";
                    this.lbl_value_File_SourcePath.Text = "N/A";

                    // RemoveAll clears every tooltip on this component, including the one
                    // InitializeComponent set on lbl_value_File_SHA256.
                    this.ToolTipFilePath.RemoveAll();
                }

                
                // The shared results are read back from the labels, so they hold exactly what is
                // displayed, placeholders included.
                RunTimeInfo.ChecksumResults.IC.TotalChecksum = this.lbl_value_TotalSum.Text;
                RunTimeInfo.ChecksumResults.IC.CRC16_32 = this.lbl_value_CRC16_32.Text;

                RunTimeInfo.ChecksumResults.SourceFile.Checksum = this.lbl_value_File_TotalSum.Text;
                RunTimeInfo.ChecksumResults.SourceFile.CRC16_32 = this.lbl_value_File_CRC16_32.Text;
                RunTimeInfo.ChecksumResults.SourceFile.MD5 = this.lbl_value_File_MD5.Text;
                RunTimeInfo.ChecksumResults.SourceFile.SHA256 = this.lbl_value_File_SHA256.Text;
            }
        }

        /// <summary>
        /// Only the buffer-form button is disabled; the dump and save buttons keep their state.
        /// </summary>
        internal void setDisable()
        {
            this.btnBufferForm.Enabled = false;
        }

        // Event
        private void btnBufferForm_Click(object sender, EventArgs e)
        {
            // With no subscriber, the click does nothing.
            if (this.OnBufferOpenFileClick != null) this.OnBufferOpenFileClick.Invoke(_bufferManager.BufferInfo.Name);
        }

        private void btnDumpForm_Click(object sender, EventArgs e)
        {
            if (this.OnDumpFormClick != null) this.OnDumpFormClick.Invoke(_bufferManager.BufferInfo.Name);
        }

        private void btnSaveBuffer_Click(object sender, EventArgs e)
        {
            if (this.OnSaveBufferClick != null) this.OnSaveBufferClick.Invoke(_bufferManager.BufferInfo.Name);
        }

        // 實現 TableLayoutPanel 的格線表現顯示邏輯
        private void Paint_pnlBufferInfo_CellsBorder(object sender, TableLayoutCellPaintEventArgs e)
        {
            // Both panels draw their cell borders through the same Utility helper, each passing
            // its own panel.
            Utility.Paint_Gray_dash_TableLayoutCellsBorder(sender, e, this.pnlBufferInfo);
        }

        // 實現 TableLayoutPanel 的格線表現顯示邏輯
        private void Paint_pnlFileInfo_CellsBorder(object sender, TableLayoutCellPaintEventArgs e)
        {
            Utility.Paint_Gray_dash_TableLayoutCellsBorder(sender, e, this.pnlFileInfo);
        }

        private void PLDBufferItemControl_Load(object sender, EventArgs e)
        {
            // When program data comes from the INI and the buffer has no ConvertInfo yet, this
            // acts like a buffer-form click. It reaches only hosts that subscribed to
            // OnBufferOpenFileClick before Load fired.
            if (RunTimeInfo.CONDITION_FLAGS.IsLoadProgDataINI && _bufferManager.ConvertInfo == null)
            {
                btnBufferForm_Click(sender, e);
            }
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            // The buffer manager outlives this control: a disposed control takes no more of its results.
            if (_bufferManager != null)
                _bufferManager.OnCalculateCheckCodeEnd -= BufferManager_OnCalculateChecksumEnd;
            // The designer container is disposed only on an explicit Dispose, not from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Positions and sizes come from the resource file. In pnlFileInfo, column 0 holds item
        /// names and column 1 holds values, in rows 0 to 5. Layout is suspended while controls are
        /// added and resumed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PLDBufferItemControl));
            this.labBufferName = new Label();
            this.seperateLine = new Label();
            this.btnBufferForm = new Button();
            this.btnDumpForm = new Button();
            this.lbl_vertical_separator = new Label();
            this.ToolTipFilePath = new ToolTip(this.components);
            this.lbl_value_File_SHA256 = new Label();
            this.pnlFileInfo = new TableLayoutPanel();
            this.lbl_ItemName_File_SHA256 = new Label();
            this.lbl_ItemName_FileChecksum = new Label();
            this.lbl_ItemName_File_SourePath = new Label();
            this.lbl_ItemName_File_MD5 = new Label();
            this.lbl_value_File_MD5 = new Label();
            this.lbl_value_File_SourcePath = new Label();
            this.lbl_value_File_TotalSum = new Label();
            this.lbl_value_File_CRC16_32 = new Label();
            this.lbl_ItemName_File_TotalSum = new Label();
            this.lbl_ItemName_File_CRC16_32 = new Label();
            this.lbl_ItemName_IC_Checksum = new Label();
            this.btnSaveBuffer = new Button();
            this.pnlBufferInfo = new TableLayoutPanel();
            this.lbl_ItemName_CRC16_32 = new Label();
            this.lbl_value_CRC16_32 = new Label();
            this.lbl_ItemName_TotalSum = new Label();
            this.lbl_value_TotalSum = new Label();
            this.pnlFileInfo.SuspendLayout();
            this.pnlBufferInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // labBufferName
            // 
            resources.ApplyResources(this.labBufferName, "labBufferName");
            this.labBufferName.ForeColor = Color.FromArgb(64, 64, 64);
            this.labBufferName.Name = "labBufferName";
            // 
            // seperateLine
            // 
            this.seperateLine.BackColor = Color.Gray;
            resources.ApplyResources(this.seperateLine, "seperateLine");
            this.seperateLine.ForeColor = Color.FromArgb(112, 113, 112);
            this.seperateLine.Name = "seperateLine";
            // 
            // btnBufferForm
            // 
            resources.ApplyResources(this.btnBufferForm, "btnBufferForm");
            this.btnBufferForm.BackColor = Color.Transparent;
            this.btnBufferForm.BackgroundImage = Properties.Resources.ItemIcon_Buffer;
            this.btnBufferForm.FlatAppearance.BorderSize = 0;
            this.btnBufferForm.Name = "btnBufferForm";
            this.btnBufferForm.UseVisualStyleBackColor = false;
            this.btnBufferForm.Click += new EventHandler(this.btnBufferForm_Click);
            // 
            // btnDumpForm
            // 
            resources.ApplyResources(this.btnDumpForm, "btnDumpForm");
            this.btnDumpForm.BackColor = Color.Transparent;
            this.btnDumpForm.BackgroundImage = Properties.Resources.ItemIcon_Dump;
            this.btnDumpForm.FlatAppearance.BorderSize = 0;
            this.btnDumpForm.Name = "btnDumpForm";
            this.btnDumpForm.UseVisualStyleBackColor = false;
            this.btnDumpForm.Click += new EventHandler(this.btnDumpForm_Click);
            // 
            // lbl_vertical_separator
            // 
            resources.ApplyResources(this.lbl_vertical_separator, "lbl_vertical_separator");
            this.lbl_vertical_separator.BackColor = Color.Gray;
            this.lbl_vertical_separator.ForeColor = Color.FromArgb(112, 113, 112);
            this.lbl_vertical_separator.Name = "lbl_vertical_separator";
            // 
            // lbl_value_File_SHA256
            // 
            resources.ApplyResources(this.lbl_value_File_SHA256, "lbl_value_File_SHA256");
            this.lbl_value_File_SHA256.ForeColor = Color.FromArgb(113, 112, 113);
            this.lbl_value_File_SHA256.Name = "lbl_value_File_SHA256";
            this.ToolTipFilePath.SetToolTip(this.lbl_value_File_SHA256, resources.GetString("lbl_value_File_SHA256.ToolTip"));
            // 
            // pnlFileInfo
            // 
            resources.ApplyResources(this.pnlFileInfo, "pnlFileInfo");
            this.pnlFileInfo.Controls.Add(this.lbl_value_File_SHA256, 1, 4);
            this.pnlFileInfo.Controls.Add(this.lbl_ItemName_File_SHA256, 0, 4);
            this.pnlFileInfo.Controls.Add(this.lbl_ItemName_FileChecksum, 0, 0);
            this.pnlFileInfo.Controls.Add(this.lbl_ItemName_File_SourePath, 0, 5);
            this.pnlFileInfo.Controls.Add(this.lbl_ItemName_File_MD5, 0, 3);
            this.pnlFileInfo.Controls.Add(this.lbl_value_File_MD5, 1, 3);
            this.pnlFileInfo.Controls.Add(this.lbl_value_File_SourcePath, 1, 5);
            this.pnlFileInfo.Controls.Add(this.lbl_value_File_TotalSum, 1, 1);
            this.pnlFileInfo.Controls.Add(this.lbl_value_File_CRC16_32, 1, 2);
            this.pnlFileInfo.Controls.Add(this.lbl_ItemName_File_TotalSum, 0, 1);
            this.pnlFileInfo.Controls.Add(this.lbl_ItemName_File_CRC16_32, 0, 2);
            this.pnlFileInfo.Name = "pnlFileInfo";
            this.pnlFileInfo.CellPaint += new TableLayoutCellPaintEventHandler(this.Paint_pnlFileInfo_CellsBorder);
            // 
            // lbl_ItemName_File_SHA256
            // 
            resources.ApplyResources(this.lbl_ItemName_File_SHA256, "lbl_ItemName_File_SHA256");
            this.lbl_ItemName_File_SHA256.ForeColor = Color.FromArgb(113, 112, 113);
            this.lbl_ItemName_File_SHA256.Name = "lbl_ItemName_File_SHA256";
            // 
            // lbl_ItemName_FileChecksum
            // 
            resources.ApplyResources(this.lbl_ItemName_FileChecksum, "lbl_ItemName_FileChecksum");
            this.lbl_ItemName_FileChecksum.ForeColor = Color.FromArgb(113, 112, 113);
            this.lbl_ItemName_FileChecksum.Name = "lbl_ItemName_FileChecksum";
            // 
            // lbl_ItemName_File_SourePath
            // 
            resources.ApplyResources(this.lbl_ItemName_File_SourePath, "lbl_ItemName_File_SourePath");
            this.lbl_ItemName_File_SourePath.ForeColor = Color.FromArgb(113, 112, 113);
            this.lbl_ItemName_File_SourePath.Name = "lbl_ItemName_File_SourePath";
            // 
            // lbl_ItemName_File_MD5
            // 
            resources.ApplyResources(this.lbl_ItemName_File_MD5, "lbl_ItemName_File_MD5");
            this.lbl_ItemName_File_MD5.ForeColor = Color.FromArgb(113, 112, 113);
            this.lbl_ItemName_File_MD5.Name = "lbl_ItemName_File_MD5";
            // 
            // lbl_value_File_MD5
            // 
            resources.ApplyResources(this.lbl_value_File_MD5, "lbl_value_File_MD5");
            this.lbl_value_File_MD5.ForeColor = Color.FromArgb(113, 112, 113);
            this.lbl_value_File_MD5.Name = "lbl_value_File_MD5";
            // 
            // lbl_value_File_SourcePath
            // 
            resources.ApplyResources(this.lbl_value_File_SourcePath, "lbl_value_File_SourcePath");
            this.lbl_value_File_SourcePath.ForeColor = Color.FromArgb(113, 112, 113);
            this.lbl_value_File_SourcePath.Name = "lbl_value_File_SourcePath";
            this.lbl_value_File_SourcePath.UseMnemonic = false;
            // 
            // lbl_value_File_TotalSum
            // 
            resources.ApplyResources(this.lbl_value_File_TotalSum, "lbl_value_File_TotalSum");
            this.lbl_value_File_TotalSum.ForeColor = Color.FromArgb(113, 112, 113);
            this.lbl_value_File_TotalSum.Name = "lbl_value_File_TotalSum";
            // 
            // lbl_value_File_CRC16_32
            // 
            resources.ApplyResources(this.lbl_value_File_CRC16_32, "lbl_value_File_CRC16_32");
            this.lbl_value_File_CRC16_32.ForeColor = Color.FromArgb(113, 112, 113);
            this.lbl_value_File_CRC16_32.Name = "lbl_value_File_CRC16_32";
            // 
            // lbl_ItemName_File_TotalSum
            // 
            resources.ApplyResources(this.lbl_ItemName_File_TotalSum, "lbl_ItemName_File_TotalSum");
            this.lbl_ItemName_File_TotalSum.ForeColor = Color.FromArgb(113, 112, 113);
            this.lbl_ItemName_File_TotalSum.Name = "lbl_ItemName_File_TotalSum";
            // 
            // lbl_ItemName_File_CRC16_32
            // 
            resources.ApplyResources(this.lbl_ItemName_File_CRC16_32, "lbl_ItemName_File_CRC16_32");
            this.lbl_ItemName_File_CRC16_32.ForeColor = Color.FromArgb(113, 112, 113);
            this.lbl_ItemName_File_CRC16_32.Name = "lbl_ItemName_File_CRC16_32";
            // 
            // lbl_ItemName_IC_Checksum
            // 
            resources.ApplyResources(this.lbl_ItemName_IC_Checksum, "lbl_ItemName_IC_Checksum");
            this.lbl_ItemName_IC_Checksum.ForeColor = Color.FromArgb(113, 112, 113);
            this.lbl_ItemName_IC_Checksum.Name = "lbl_ItemName_IC_Checksum";
            // 
            // btnSaveBuffer
            // 
            resources.ApplyResources(this.btnSaveBuffer, "btnSaveBuffer");
            this.btnSaveBuffer.BackColor = Color.Transparent;
            this.btnSaveBuffer.BackgroundImage = Properties.Resources.Button_SaveAs;
            this.btnSaveBuffer.FlatAppearance.BorderSize = 0;
            this.btnSaveBuffer.Name = "btnSaveBuffer";
            this.btnSaveBuffer.UseVisualStyleBackColor = false;
            this.btnSaveBuffer.Click += new EventHandler(this.btnSaveBuffer_Click);
            // 
            // pnlBufferInfo
            // 
            resources.ApplyResources(this.pnlBufferInfo, "pnlBufferInfo");
            this.pnlBufferInfo.Controls.Add(this.lbl_ItemName_CRC16_32, 0, 2);
            this.pnlBufferInfo.Controls.Add(this.lbl_value_CRC16_32, 1, 2);
            this.pnlBufferInfo.Controls.Add(this.lbl_ItemName_TotalSum, 0, 1);
            this.pnlBufferInfo.Controls.Add(this.lbl_value_TotalSum, 1, 1);
            this.pnlBufferInfo.Controls.Add(this.lbl_ItemName_IC_Checksum, 0, 0);
            this.pnlBufferInfo.Name = "pnlBufferInfo";
            this.pnlBufferInfo.CellPaint += new TableLayoutCellPaintEventHandler(this.Paint_pnlBufferInfo_CellsBorder);
            // 
            // lbl_ItemName_CRC16_32
            // 
            resources.ApplyResources(this.lbl_ItemName_CRC16_32, "lbl_ItemName_CRC16_32");
            this.lbl_ItemName_CRC16_32.ForeColor = Color.FromArgb(113, 112, 113);
            this.lbl_ItemName_CRC16_32.Name = "lbl_ItemName_CRC16_32";
            // 
            // lbl_value_CRC16_32
            // 
            resources.ApplyResources(this.lbl_value_CRC16_32, "lbl_value_CRC16_32");
            this.lbl_value_CRC16_32.ForeColor = Color.FromArgb(113, 112, 113);
            this.lbl_value_CRC16_32.Name = "lbl_value_CRC16_32";
            // 
            // lbl_ItemName_TotalSum
            // 
            resources.ApplyResources(this.lbl_ItemName_TotalSum, "lbl_ItemName_TotalSum");
            this.lbl_ItemName_TotalSum.ForeColor = Color.FromArgb(113, 112, 113);
            this.lbl_ItemName_TotalSum.Name = "lbl_ItemName_TotalSum";
            // 
            // lbl_value_TotalSum
            // 
            resources.ApplyResources(this.lbl_value_TotalSum, "lbl_value_TotalSum");
            this.lbl_value_TotalSum.ForeColor = Color.FromArgb(113, 112, 113);
            this.lbl_value_TotalSum.Name = "lbl_value_TotalSum";
            // 
            // PLDBufferItemControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.pnlBufferInfo);
            this.Controls.Add(this.btnSaveBuffer);
            this.Controls.Add(this.pnlFileInfo);
            this.Controls.Add(this.lbl_vertical_separator);
            this.Controls.Add(this.btnDumpForm);
            this.Controls.Add(this.btnBufferForm);
            this.Controls.Add(this.seperateLine);
            this.Controls.Add(this.labBufferName);
            this.Name = "PLDBufferItemControl";
            this.Load += new EventHandler(this.PLDBufferItemControl_Load);
            this.pnlFileInfo.ResumeLayout(false);
            this.pnlFileInfo.PerformLayout();
            this.pnlBufferInfo.ResumeLayout(false);
            this.pnlBufferInfo.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Label labBufferName;
        private Label lbl_value_File_TotalSum;
        private Label seperateLine;
        private Label lbl_ItemName_File_TotalSum;
        protected Button btnBufferForm;
        protected Button btnDumpForm;
        private Label lbl_vertical_separator;
        /// <summary>
        /// Created with the components container, so it is disposed together with it in Dispose.
        /// </summary>
        private ToolTip ToolTipFilePath;
        private TableLayoutPanel pnlFileInfo;
        private Label lbl_ItemName_File_CRC16_32;
        private Label lbl_value_File_CRC16_32;
        protected Button btnSaveBuffer;
        private Label lbl_ItemName_File_MD5;
        private Label lbl_value_File_MD5;
        private Label lbl_ItemName_File_SourePath;
        private Label lbl_value_File_SourcePath;
        private Label lbl_ItemName_FileChecksum;
        private TableLayoutPanel pnlBufferInfo;
        private Label lbl_ItemName_CRC16_32;
        private Label lbl_value_CRC16_32;
        private Label lbl_ItemName_TotalSum;
        private Label lbl_value_TotalSum;
        private Label lbl_ItemName_IC_Checksum;
        private Label lbl_value_File_SHA256;
        private Label lbl_ItemName_File_SHA256;
    }
}
