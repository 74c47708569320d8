namespace CynoDex
{
    partial class MultiSubBufferItemControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MultiSubBufferItemControl));
            this.labBufferName = new System.Windows.Forms.Label();
            this.lbl_value_TotalSum = new System.Windows.Forms.Label();
            this.seperateLine = new System.Windows.Forms.Label();
            this.lbl_ItemName_TotalSum = new System.Windows.Forms.Label();
            this.lbl_vertical_separator = new System.Windows.Forms.Label();
            this.ToolTipFilePath = new System.Windows.Forms.ToolTip(this.components);
            this.lbl_value_CRC16_32 = new System.Windows.Forms.Label();
            this.lbl_value_File_TotalSum = new System.Windows.Forms.Label();
            this.lbl_value_File_CRC16_32 = new System.Windows.Forms.Label();
            this.lbl_value_File_MD5 = new System.Windows.Forms.Label();
            this.lbl_value_File_SHA256 = new System.Windows.Forms.Label();
            this.pnlBufferInfo = new System.Windows.Forms.TableLayoutPanel();
            this.lbl_ItemName_IC_Checksum = new System.Windows.Forms.Label();
            this.lbl_ItemName_CRC16_32 = new System.Windows.Forms.Label();
            this.lbl_ItemName_ChecksumSelect = new System.Windows.Forms.Label();
            this.cmbChecksumSelect = new System.Windows.Forms.ComboBox();
            this.btnSaveBuffer = new System.Windows.Forms.Button();
            this.btnDumpForm = new System.Windows.Forms.Button();
            this.btnBufferForm = new System.Windows.Forms.Button();
            this.pnlFileInfo = new System.Windows.Forms.TableLayoutPanel();
            this.lbl_ItemName_FileChecksum = new System.Windows.Forms.Label();
            this.lbl_ItemName_File_TotalSum = new System.Windows.Forms.Label();
            this.lbl_ItemName_File_CRC16_32 = new System.Windows.Forms.Label();
            this.lbl_ItemName_File_MD5 = new System.Windows.Forms.Label();
            this.lbl_value_File_SourcePath = new System.Windows.Forms.Label();
            this.lbl_ItemName_File_SourePath = new System.Windows.Forms.Label();
            this.lbl_ItemName_File_SHA256 = new System.Windows.Forms.Label();
            this.pnlBufferInfo.SuspendLayout();
            this.pnlFileInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // labBufferName
            // 
            resources.ApplyResources(this.labBufferName, "labBufferName");
            this.labBufferName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.labBufferName.Name = "labBufferName";
            // 
            // lbl_value_TotalSum
            // 
            resources.ApplyResources(this.lbl_value_TotalSum, "lbl_value_TotalSum");
            this.lbl_value_TotalSum.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.lbl_value_TotalSum.Name = "lbl_value_TotalSum";
            this.ToolTipFilePath.SetToolTip(this.lbl_value_TotalSum, resources.GetString("lbl_value_TotalSum.ToolTip"));
            // 
            // seperateLine
            // 
            this.seperateLine.BackColor = System.Drawing.Color.Gray;
            resources.ApplyResources(this.seperateLine, "seperateLine");
            this.seperateLine.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(112)))), ((int)(((byte)(113)))), ((int)(((byte)(112)))));
            this.seperateLine.Name = "seperateLine";
            // 
            // lbl_ItemName_TotalSum
            // 
            resources.ApplyResources(this.lbl_ItemName_TotalSum, "lbl_ItemName_TotalSum");
            this.lbl_ItemName_TotalSum.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.lbl_ItemName_TotalSum.Name = "lbl_ItemName_TotalSum";
            // 
            // lbl_vertical_separator
            // 
            resources.ApplyResources(this.lbl_vertical_separator, "lbl_vertical_separator");
            this.lbl_vertical_separator.BackColor = System.Drawing.Color.Gray;
            this.lbl_vertical_separator.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(112)))), ((int)(((byte)(113)))), ((int)(((byte)(112)))));
            this.lbl_vertical_separator.Name = "lbl_vertical_separator";
            // 
            // lbl_value_CRC16_32
            // 
            resources.ApplyResources(this.lbl_value_CRC16_32, "lbl_value_CRC16_32");
            this.lbl_value_CRC16_32.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.lbl_value_CRC16_32.Name = "lbl_value_CRC16_32";
            this.ToolTipFilePath.SetToolTip(this.lbl_value_CRC16_32, resources.GetString("lbl_value_CRC16_32.ToolTip"));
            // 
            // lbl_value_File_TotalSum
            // 
            resources.ApplyResources(this.lbl_value_File_TotalSum, "lbl_value_File_TotalSum");
            this.lbl_value_File_TotalSum.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.lbl_value_File_TotalSum.Name = "lbl_value_File_TotalSum";
            this.ToolTipFilePath.SetToolTip(this.lbl_value_File_TotalSum, resources.GetString("lbl_value_File_TotalSum.ToolTip"));
            // 
            // lbl_value_File_CRC16_32
            // 
            resources.ApplyResources(this.lbl_value_File_CRC16_32, "lbl_value_File_CRC16_32");
            this.lbl_value_File_CRC16_32.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.lbl_value_File_CRC16_32.Name = "lbl_value_File_CRC16_32";
            this.ToolTipFilePath.SetToolTip(this.lbl_value_File_CRC16_32, resources.GetString("lbl_value_File_CRC16_32.ToolTip"));
            // 
            // lbl_value_File_MD5
            // 
            resources.ApplyResources(this.lbl_value_File_MD5, "lbl_value_File_MD5");
            this.lbl_value_File_MD5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.lbl_value_File_MD5.Name = "lbl_value_File_MD5";
            this.ToolTipFilePath.SetToolTip(this.lbl_value_File_MD5, resources.GetString("lbl_value_File_MD5.ToolTip"));
            // 
            // lbl_value_File_SHA256
            // 
            resources.ApplyResources(this.lbl_value_File_SHA256, "lbl_value_File_SHA256");
            this.lbl_value_File_SHA256.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.lbl_value_File_SHA256.Name = "lbl_value_File_SHA256";
            this.ToolTipFilePath.SetToolTip(this.lbl_value_File_SHA256, resources.GetString("lbl_value_File_SHA256.ToolTip"));
            // 
            // pnlBufferInfo
            // 
            resources.ApplyResources(this.pnlBufferInfo, "pnlBufferInfo");
            this.pnlBufferInfo.Controls.Add(this.lbl_ItemName_IC_Checksum, 0, 0);
            this.pnlBufferInfo.Controls.Add(this.lbl_ItemName_TotalSum, 0, 1);
            this.pnlBufferInfo.Controls.Add(this.lbl_ItemName_CRC16_32, 0, 2);
            this.pnlBufferInfo.Controls.Add(this.lbl_value_TotalSum, 1, 1);
            this.pnlBufferInfo.Controls.Add(this.lbl_value_CRC16_32, 1, 2);
            this.pnlBufferInfo.Name = "pnlBufferInfo";
            this.pnlBufferInfo.CellPaint += new System.Windows.Forms.TableLayoutCellPaintEventHandler(this.Paint_pnlBufferInfo_CellsBorder);
            // 
            // lbl_ItemName_IC_Checksum
            // 
            resources.ApplyResources(this.lbl_ItemName_IC_Checksum, "lbl_ItemName_IC_Checksum");
            this.lbl_ItemName_IC_Checksum.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.lbl_ItemName_IC_Checksum.Name = "lbl_ItemName_IC_Checksum";
            // 
            // lbl_ItemName_CRC16_32
            // 
            resources.ApplyResources(this.lbl_ItemName_CRC16_32, "lbl_ItemName_CRC16_32");
            this.lbl_ItemName_CRC16_32.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.lbl_ItemName_CRC16_32.Name = "lbl_ItemName_CRC16_32";
            // 
            // lbl_ItemName_ChecksumSelect
            // 
            resources.ApplyResources(this.lbl_ItemName_ChecksumSelect, "lbl_ItemName_ChecksumSelect");
            this.lbl_ItemName_ChecksumSelect.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.lbl_ItemName_ChecksumSelect.Name = "lbl_ItemName_ChecksumSelect";
            // 
            // cmbChecksumSelect
            // 
            this.cmbChecksumSelect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbChecksumSelect, "cmbChecksumSelect");
            this.cmbChecksumSelect.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.cmbChecksumSelect.FormattingEnabled = true;
            this.cmbChecksumSelect.Name = "cmbChecksumSelect";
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
            // pnlFileInfo
            // 
            resources.ApplyResources(this.pnlFileInfo, "pnlFileInfo");
            this.pnlFileInfo.Controls.Add(this.lbl_value_File_SHA256, 1, 4);
            this.pnlFileInfo.Controls.Add(this.lbl_ItemName_FileChecksum, 0, 0);
            this.pnlFileInfo.Controls.Add(this.lbl_ItemName_File_TotalSum, 0, 1);
            this.pnlFileInfo.Controls.Add(this.lbl_ItemName_File_CRC16_32, 0, 2);
            this.pnlFileInfo.Controls.Add(this.lbl_ItemName_File_MD5, 0, 3);
            this.pnlFileInfo.Controls.Add(this.lbl_value_File_TotalSum, 1, 1);
            this.pnlFileInfo.Controls.Add(this.lbl_value_File_SourcePath, 1, 5);
            this.pnlFileInfo.Controls.Add(this.lbl_value_File_CRC16_32, 1, 2);
            this.pnlFileInfo.Controls.Add(this.lbl_value_File_MD5, 1, 3);
            this.pnlFileInfo.Controls.Add(this.lbl_ItemName_File_SourePath, 0, 5);
            this.pnlFileInfo.Controls.Add(this.lbl_ItemName_File_SHA256, 0, 4);
            this.pnlFileInfo.Name = "pnlFileInfo";
            this.pnlFileInfo.CellPaint += new System.Windows.Forms.TableLayoutCellPaintEventHandler(this.Paint_pnlFileInfo_CellsBorder);
            // 
            // lbl_ItemName_FileChecksum
            // 
            resources.ApplyResources(this.lbl_ItemName_FileChecksum, "lbl_ItemName_FileChecksum");
            this.lbl_ItemName_FileChecksum.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.lbl_ItemName_FileChecksum.Name = "lbl_ItemName_FileChecksum";
            // 
            // lbl_ItemName_File_TotalSum
            // 
            resources.ApplyResources(this.lbl_ItemName_File_TotalSum, "lbl_ItemName_File_TotalSum");
            this.lbl_ItemName_File_TotalSum.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.lbl_ItemName_File_TotalSum.Name = "lbl_ItemName_File_TotalSum";
            // 
            // lbl_ItemName_File_CRC16_32
            // 
            resources.ApplyResources(this.lbl_ItemName_File_CRC16_32, "lbl_ItemName_File_CRC16_32");
            this.lbl_ItemName_File_CRC16_32.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.lbl_ItemName_File_CRC16_32.Name = "lbl_ItemName_File_CRC16_32";
            // 
            // lbl_ItemName_File_MD5
            // 
            resources.ApplyResources(this.lbl_ItemName_File_MD5, "lbl_ItemName_File_MD5");
            this.lbl_ItemName_File_MD5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.lbl_ItemName_File_MD5.Name = "lbl_ItemName_File_MD5";
            // 
            // lbl_value_File_SourcePath
            // 
            resources.ApplyResources(this.lbl_value_File_SourcePath, "lbl_value_File_SourcePath");
            this.lbl_value_File_SourcePath.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.lbl_value_File_SourcePath.Name = "lbl_value_File_SourcePath";
            this.lbl_value_File_SourcePath.UseMnemonic = false;
            // 
            // lbl_ItemName_File_SourePath
            // 
            resources.ApplyResources(this.lbl_ItemName_File_SourePath, "lbl_ItemName_File_SourePath");
            this.lbl_ItemName_File_SourePath.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.lbl_ItemName_File_SourePath.Name = "lbl_ItemName_File_SourePath";
            // 
            // lbl_ItemName_File_SHA256
            // 
            resources.ApplyResources(this.lbl_ItemName_File_SHA256, "lbl_ItemName_File_SHA256");
            this.lbl_ItemName_File_SHA256.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.lbl_ItemName_File_SHA256.Name = "lbl_ItemName_File_SHA256";
            // 
            // MultiSubBufferItemControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lbl_ItemName_ChecksumSelect);
            this.Controls.Add(this.btnDumpForm);
            this.Controls.Add(this.cmbChecksumSelect);
            this.Controls.Add(this.pnlFileInfo);
            this.Controls.Add(this.btnSaveBuffer);
            this.Controls.Add(this.pnlBufferInfo);
            this.Controls.Add(this.lbl_vertical_separator);
            this.Controls.Add(this.btnBufferForm);
            this.Controls.Add(this.seperateLine);
            this.Controls.Add(this.labBufferName);
            this.Name = "MultiSubBufferItemControl";
            this.Load += new System.EventHandler(this.MultiSubBufferItemControl_Load);
            this.pnlBufferInfo.ResumeLayout(false);
            this.pnlBufferInfo.PerformLayout();
            this.pnlFileInfo.ResumeLayout(false);
            this.pnlFileInfo.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labBufferName;
        private System.Windows.Forms.Label lbl_value_TotalSum;
        private System.Windows.Forms.Label seperateLine;
        private System.Windows.Forms.Label lbl_ItemName_TotalSum;
        protected System.Windows.Forms.Button btnBufferForm;
        protected System.Windows.Forms.Button btnDumpForm;
        private System.Windows.Forms.Label lbl_vertical_separator;
        private System.Windows.Forms.ToolTip ToolTipFilePath;
        private System.Windows.Forms.TableLayoutPanel pnlBufferInfo;
        private System.Windows.Forms.Label lbl_ItemName_CRC16_32;
        private System.Windows.Forms.Label lbl_value_CRC16_32;
        protected System.Windows.Forms.Button btnSaveBuffer;
        internal System.Windows.Forms.ComboBox cmbChecksumSelect;
        private System.Windows.Forms.Label lbl_ItemName_ChecksumSelect;
        private System.Windows.Forms.TableLayoutPanel pnlFileInfo;
        private System.Windows.Forms.Label lbl_value_File_TotalSum;
        private System.Windows.Forms.Label lbl_ItemName_FileChecksum;
        private System.Windows.Forms.Label lbl_ItemName_File_CRC16_32;
        private System.Windows.Forms.Label lbl_ItemName_File_TotalSum;
        private System.Windows.Forms.Label lbl_value_File_CRC16_32;
        private System.Windows.Forms.Label lbl_value_File_SourcePath;
        private System.Windows.Forms.Label lbl_ItemName_File_SourePath;
        private System.Windows.Forms.Label lbl_value_File_MD5;
        private System.Windows.Forms.Label lbl_ItemName_File_MD5;
        private System.Windows.Forms.Label lbl_ItemName_IC_Checksum;
        private System.Windows.Forms.Label lbl_value_File_SHA256;
        private System.Windows.Forms.Label lbl_ItemName_File_SHA256;
    }
}
