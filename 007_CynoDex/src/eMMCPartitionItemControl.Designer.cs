namespace CynoDex
{
    partial class eMMCPartitionItemControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            // The buffer manager outlives this control: a disposed control takes no more of its results.
            if (_bufferManager != null)
                _bufferManager.OnCalculateCheckCodeEnd -= BufferManager_OnCalculateChecksumEnd;
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(eMMCPartitionItemControl));
            this.labBufferName = new System.Windows.Forms.Label();
            this.lbl_value_File_TotalSum = new System.Windows.Forms.Label();
            this.seperateLine = new System.Windows.Forms.Label();
            this.lbl_ItemName_File_TotalSum = new System.Windows.Forms.Label();
            this.btnBufferForm = new System.Windows.Forms.Button();
            this.btnDumpForm = new System.Windows.Forms.Button();
            this.lbl_ItemName_File_SourePath = new System.Windows.Forms.Label();
            this.lbl_vertical_separator = new System.Windows.Forms.Label();
            this.lbl_value_File_SourcePath = new System.Windows.Forms.Label();
            this.ToolTipFilePath = new System.Windows.Forms.ToolTip(this.components);
            this.lbl_value_File_SHA256 = new System.Windows.Forms.Label();
            this.labWPGrp = new System.Windows.Forms.Label();
            this.ckbEnhanced = new System.Windows.Forms.CheckBox();
            this.nbxPartitionSize = new System.Windows.Forms.NumericUpDown();
            this.lbl_ItemName_Size = new System.Windows.Forms.Label();
            this.labTotalSize = new System.Windows.Forms.Label();
            this.pnlPartitionSize = new System.Windows.Forms.TableLayoutPanel();
            this.lbl_ItemName_File_SHA256 = new System.Windows.Forms.Label();
            this.lbl_value_File_MD5 = new System.Windows.Forms.Label();
            this.lbl_ItemName_File_MD5 = new System.Windows.Forms.Label();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.lbl_value_File_CRC16_32 = new System.Windows.Forms.Label();
            this.lbl_ItemName_File_CRC16_32 = new System.Windows.Forms.Label();
            this.btnSaveBuffer = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nbxPartitionSize)).BeginInit();
            this.pnlPartitionSize.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // labBufferName
            // 
            resources.ApplyResources(this.labBufferName, "labBufferName");
            this.labBufferName.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.labBufferName.Name = "labBufferName";
            // 
            // lbl_value_File_TotalSum
            // 
            resources.ApplyResources(this.lbl_value_File_TotalSum, "lbl_value_File_TotalSum");
            this.lbl_value_File_TotalSum.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.lbl_value_File_TotalSum.Name = "lbl_value_File_TotalSum";
            // 
            // seperateLine
            // 
            this.seperateLine.BackColor = System.Drawing.Color.Gray;
            resources.ApplyResources(this.seperateLine, "seperateLine");
            this.seperateLine.ForeColor = System.Drawing.Color.FromArgb(112, 113, 112);
            this.seperateLine.Name = "seperateLine";
            // 
            // lbl_ItemName_File_TotalSum
            // 
            resources.ApplyResources(this.lbl_ItemName_File_TotalSum, "lbl_ItemName_File_TotalSum");
            this.lbl_ItemName_File_TotalSum.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.lbl_ItemName_File_TotalSum.Name = "lbl_ItemName_File_TotalSum";
            // 
            // btnBufferForm
            // 
            resources.ApplyResources(this.btnBufferForm, "btnBufferForm");
            this.btnBufferForm.BackColor = System.Drawing.Color.Transparent;
            this.btnBufferForm.BackgroundImage = global::CynoDex.Properties.Resources.ItemIcon_Buffer;
            this.btnBufferForm.FlatAppearance.BorderSize = 0;
            this.btnBufferForm.Name = "btnBufferForm";
            this.btnBufferForm.UseVisualStyleBackColor = false;
            this.btnBufferForm.Click += new System.EventHandler(this.btnBufferForm_Click);
            // 
            // btnDumpForm
            // 
            resources.ApplyResources(this.btnDumpForm, "btnDumpForm");
            this.btnDumpForm.BackColor = System.Drawing.Color.Transparent;
            this.btnDumpForm.BackgroundImage = global::CynoDex.Properties.Resources.ItemIcon_Dump;
            this.btnDumpForm.FlatAppearance.BorderSize = 0;
            this.btnDumpForm.Name = "btnDumpForm";
            this.btnDumpForm.UseVisualStyleBackColor = false;
            this.btnDumpForm.Click += new System.EventHandler(this.btnDumpForm_Click);
            // 
            // lbl_ItemName_File_SourePath
            // 
            resources.ApplyResources(this.lbl_ItemName_File_SourePath, "lbl_ItemName_File_SourePath");
            this.lbl_ItemName_File_SourePath.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.lbl_ItemName_File_SourePath.Name = "lbl_ItemName_File_SourePath";
            // 
            // lbl_vertical_separator
            // 
            resources.ApplyResources(this.lbl_vertical_separator, "lbl_vertical_separator");
            this.lbl_vertical_separator.BackColor = System.Drawing.Color.Gray;
            this.lbl_vertical_separator.ForeColor = System.Drawing.Color.FromArgb(112, 113, 112);
            this.lbl_vertical_separator.Name = "lbl_vertical_separator";
            // 
            // lbl_value_File_SourcePath
            // 
            resources.ApplyResources(this.lbl_value_File_SourcePath, "lbl_value_File_SourcePath");
            this.lbl_value_File_SourcePath.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.lbl_value_File_SourcePath.Name = "lbl_value_File_SourcePath";
            this.lbl_value_File_SourcePath.UseMnemonic = false;
            // 
            // lbl_value_File_SHA256
            // 
            resources.ApplyResources(this.lbl_value_File_SHA256, "lbl_value_File_SHA256");
            this.lbl_value_File_SHA256.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.lbl_value_File_SHA256.Name = "lbl_value_File_SHA256";
            this.ToolTipFilePath.SetToolTip(this.lbl_value_File_SHA256, resources.GetString("lbl_value_File_SHA256.ToolTip"));
            // 
            // labWPGrp
            // 
            resources.ApplyResources(this.labWPGrp, "labWPGrp");
            this.labWPGrp.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.labWPGrp.Name = "labWPGrp";
            // 
            // ckbEnhanced
            // 
            resources.ApplyResources(this.ckbEnhanced, "ckbEnhanced");
            this.ckbEnhanced.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.ckbEnhanced.Name = "ckbEnhanced";
            this.ckbEnhanced.UseVisualStyleBackColor = true;
            // 
            // nbxPartitionSize
            // 
            resources.ApplyResources(this.nbxPartitionSize, "nbxPartitionSize");
            this.nbxPartitionSize.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.nbxPartitionSize.Maximum = new decimal(new int[] { 999999, 0, 0, 0 });
            this.nbxPartitionSize.Name = "nbxPartitionSize";
            // 
            // lbl_ItemName_Size
            // 
            resources.ApplyResources(this.lbl_ItemName_Size, "lbl_ItemName_Size");
            this.lbl_ItemName_Size.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.lbl_ItemName_Size.Name = "lbl_ItemName_Size";
            // 
            // labTotalSize
            // 
            resources.ApplyResources(this.labTotalSize, "labTotalSize");
            this.labTotalSize.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.labTotalSize.Name = "labTotalSize";
            // 
            // pnlPartitionSize
            // 
            resources.ApplyResources(this.pnlPartitionSize, "pnlPartitionSize");
            this.pnlPartitionSize.Controls.Add(this.lbl_value_File_SHA256, 1, 5);
            this.pnlPartitionSize.Controls.Add(this.lbl_ItemName_File_SHA256, 0, 5);
            this.pnlPartitionSize.Controls.Add(this.lbl_value_File_MD5, 1, 4);
            this.pnlPartitionSize.Controls.Add(this.lbl_ItemName_File_MD5, 0, 4);
            this.pnlPartitionSize.Controls.Add(this.lbl_ItemName_Size, 0, 1);
            this.pnlPartitionSize.Controls.Add(this.lbl_value_File_TotalSum, 1, 2);
            this.pnlPartitionSize.Controls.Add(this.tableLayoutPanel2, 1, 1);
            this.pnlPartitionSize.Controls.Add(this.lbl_ItemName_File_SourePath, 0, 6);
            this.pnlPartitionSize.Controls.Add(this.lbl_value_File_SourcePath, 1, 6);
            this.pnlPartitionSize.Controls.Add(this.lbl_ItemName_File_TotalSum, 0, 2);
            this.pnlPartitionSize.Controls.Add(this.lbl_value_File_CRC16_32, 1, 3);
            this.pnlPartitionSize.Controls.Add(this.lbl_ItemName_File_CRC16_32, 0, 3);
            this.pnlPartitionSize.Controls.Add(this.ckbEnhanced, 0, 0);
            this.pnlPartitionSize.Name = "pnlPartitionSize";
            this.pnlPartitionSize.CellPaint += new System.Windows.Forms.TableLayoutCellPaintEventHandler(this.Paint_pnlBufferInfo_CellsBorder);
            // 
            // lbl_ItemName_File_SHA256
            // 
            resources.ApplyResources(this.lbl_ItemName_File_SHA256, "lbl_ItemName_File_SHA256");
            this.lbl_ItemName_File_SHA256.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.lbl_ItemName_File_SHA256.Name = "lbl_ItemName_File_SHA256";
            // 
            // lbl_value_File_MD5
            // 
            resources.ApplyResources(this.lbl_value_File_MD5, "lbl_value_File_MD5");
            this.lbl_value_File_MD5.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.lbl_value_File_MD5.Name = "lbl_value_File_MD5";
            // 
            // lbl_ItemName_File_MD5
            // 
            resources.ApplyResources(this.lbl_ItemName_File_MD5, "lbl_ItemName_File_MD5");
            this.lbl_ItemName_File_MD5.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.lbl_ItemName_File_MD5.Name = "lbl_ItemName_File_MD5";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.nbxPartitionSize, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.labWPGrp, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.labTotalSize, 2, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // lbl_value_File_CRC16_32
            // 
            resources.ApplyResources(this.lbl_value_File_CRC16_32, "lbl_value_File_CRC16_32");
            this.lbl_value_File_CRC16_32.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.lbl_value_File_CRC16_32.Name = "lbl_value_File_CRC16_32";
            // 
            // lbl_ItemName_File_CRC16_32
            // 
            resources.ApplyResources(this.lbl_ItemName_File_CRC16_32, "lbl_ItemName_File_CRC16_32");
            this.lbl_ItemName_File_CRC16_32.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.lbl_ItemName_File_CRC16_32.Name = "lbl_ItemName_File_CRC16_32";
            // 
            // btnSaveBuffer
            // 
            resources.ApplyResources(this.btnSaveBuffer, "btnSaveBuffer");
            this.btnSaveBuffer.BackColor = System.Drawing.Color.Transparent;
            this.btnSaveBuffer.BackgroundImage = global::CynoDex.Properties.Resources.Button_SaveAs;
            this.btnSaveBuffer.FlatAppearance.BorderSize = 0;
            this.btnSaveBuffer.Name = "btnSaveBuffer";
            this.btnSaveBuffer.UseVisualStyleBackColor = false;
            this.btnSaveBuffer.Click += new System.EventHandler(this.btnSaveBuffer_Click);
            // 
            // eMMCPartitionItemControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.btnSaveBuffer);
            this.Controls.Add(this.pnlPartitionSize);
            this.Controls.Add(this.lbl_vertical_separator);
            this.Controls.Add(this.btnDumpForm);
            this.Controls.Add(this.btnBufferForm);
            this.Controls.Add(this.seperateLine);
            this.Controls.Add(this.labBufferName);
            this.DoubleBuffered = true;
            this.Name = "eMMCPartitionItemControl";
            ((System.ComponentModel.ISupportInitialize)(this.nbxPartitionSize)).EndInit();
            this.pnlPartitionSize.ResumeLayout(false);
            this.pnlPartitionSize.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label labBufferName;
        private System.Windows.Forms.Label seperateLine;
        private System.Windows.Forms.Label lbl_ItemName_File_TotalSum;
        protected System.Windows.Forms.Button btnBufferForm;
        protected System.Windows.Forms.Button btnDumpForm;
        private System.Windows.Forms.Label lbl_ItemName_File_SourePath;
        private System.Windows.Forms.Label lbl_vertical_separator;
        private System.Windows.Forms.Label lbl_value_File_SourcePath;
        private System.Windows.Forms.ToolTip ToolTipFilePath;
        private System.Windows.Forms.Label labWPGrp;
        private System.Windows.Forms.CheckBox ckbEnhanced;
        private System.Windows.Forms.NumericUpDown nbxPartitionSize;
        private System.Windows.Forms.Label lbl_ItemName_Size;
        private System.Windows.Forms.Label labTotalSize;
        public System.Windows.Forms.Label lbl_value_File_TotalSum;
        private System.Windows.Forms.TableLayoutPanel pnlPartitionSize;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        public System.Windows.Forms.Label lbl_value_File_CRC16_32;
        private System.Windows.Forms.Label lbl_ItemName_File_CRC16_32;
        protected System.Windows.Forms.Button btnSaveBuffer;
        public System.Windows.Forms.Label lbl_value_File_MD5;
        private System.Windows.Forms.Label lbl_ItemName_File_MD5;
        private System.Windows.Forms.Label lbl_ItemName_File_SHA256;
        private System.Windows.Forms.Label lbl_value_File_SHA256;
    }
}
