namespace CynoDex
{
    partial class UserDataConvertForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pnlSetting = new System.Windows.Forms.Panel();
            this.lblFile = new System.Windows.Forms.Label();
            this.txtFilePath = new System.Windows.Forms.TextBox();
            this.lblFileFormat = new System.Windows.Forms.Label();
            this.cbxFileFormat = new System.Windows.Forms.ComboBox();
            this.lblFileStart = new System.Windows.Forms.Label();
            this.txtFileStart = new System.Windows.Forms.TextBox();
            this.lblFileEnd = new System.Windows.Forms.Label();
            this.txtFileEnd = new System.Windows.Forms.TextBox();
            this.lblBufferStart = new System.Windows.Forms.Label();
            this.txtBufferStart = new System.Windows.Forms.TextBox();
            this.lblUnusedByte = new System.Windows.Forms.Label();
            this.cbxUnusedByte = new System.Windows.Forms.ComboBox();
            this.lblSwap = new System.Windows.Forms.Label();
            this.cbxSwap = new System.Windows.Forms.ComboBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.labState = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.pnlSetting.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlSetting
            // 
            this.pnlSetting.Controls.Add(this.btnBrowse);
            this.pnlSetting.Controls.Add(this.txtFilePath);
            this.pnlSetting.Controls.Add(this.lblFile);
            this.pnlSetting.Controls.Add(this.cbxFileFormat);
            this.pnlSetting.Controls.Add(this.lblFileFormat);
            this.pnlSetting.Controls.Add(this.txtFileStart);
            this.pnlSetting.Controls.Add(this.lblFileStart);
            this.pnlSetting.Controls.Add(this.txtFileEnd);
            this.pnlSetting.Controls.Add(this.lblFileEnd);
            this.pnlSetting.Controls.Add(this.txtBufferStart);
            this.pnlSetting.Controls.Add(this.lblBufferStart);
            this.pnlSetting.Controls.Add(this.cbxUnusedByte);
            this.pnlSetting.Controls.Add(this.lblUnusedByte);
            this.pnlSetting.Controls.Add(this.cbxSwap);
            this.pnlSetting.Controls.Add(this.lblSwap);
            this.pnlSetting.Location = new System.Drawing.Point(0, 0);
            this.pnlSetting.Name = "pnlSetting";
            this.pnlSetting.Size = new System.Drawing.Size(540, 236);
            this.pnlSetting.TabIndex = 0;
            // 
            // lblFile
            // 
            this.lblFile.AutoSize = true;
            this.lblFile.Location = new System.Drawing.Point(8, 16);
            this.lblFile.Name = "lblFile";
            this.lblFile.TabIndex = 0;
            this.lblFile.Text = "File:";
            // 
            // txtFilePath
            // 
            this.txtFilePath.ReadOnly = true;
            this.txtFilePath.Location = new System.Drawing.Point(190, 12);
            this.txtFilePath.Name = "txtFilePath";
            this.txtFilePath.Size = new System.Drawing.Size(300, 23);
            this.txtFilePath.TabIndex = 1;
            // 
            // lblFileFormat
            // 
            this.lblFileFormat.AutoSize = true;
            this.lblFileFormat.Location = new System.Drawing.Point(8, 48);
            this.lblFileFormat.Name = "lblFileFormat";
            this.lblFileFormat.TabIndex = 2;
            this.lblFileFormat.Text = "File format:";
            // 
            // cbxFileFormat
            // 
            this.cbxFileFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxFileFormat.FormattingEnabled = true;
            this.cbxFileFormat.SelectedIndexChanged += new System.EventHandler(this.cbxFileFormat_SelectedIndexChanged);
            this.cbxFileFormat.Location = new System.Drawing.Point(190, 44);
            this.cbxFileFormat.Name = "cbxFileFormat";
            this.cbxFileFormat.Size = new System.Drawing.Size(200, 23);
            this.cbxFileFormat.TabIndex = 3;
            // 
            // lblFileStart
            // 
            this.lblFileStart.AutoSize = true;
            this.lblFileStart.Location = new System.Drawing.Point(8, 80);
            this.lblFileStart.Name = "lblFileStart";
            this.lblFileStart.TabIndex = 4;
            this.lblFileStart.Text = "File start address (Hex):";
            // 
            // txtFileStart
            // 
            this.txtFileStart.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtFileStart.Location = new System.Drawing.Point(190, 76);
            this.txtFileStart.Name = "txtFileStart";
            this.txtFileStart.Size = new System.Drawing.Size(200, 23);
            this.txtFileStart.TabIndex = 5;
            // 
            // lblFileEnd
            // 
            this.lblFileEnd.AutoSize = true;
            this.lblFileEnd.Location = new System.Drawing.Point(8, 112);
            this.lblFileEnd.Name = "lblFileEnd";
            this.lblFileEnd.TabIndex = 6;
            this.lblFileEnd.Text = "File end address (Hex):";
            // 
            // txtFileEnd
            // 
            this.txtFileEnd.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtFileEnd.Location = new System.Drawing.Point(190, 108);
            this.txtFileEnd.Name = "txtFileEnd";
            this.txtFileEnd.Size = new System.Drawing.Size(200, 23);
            this.txtFileEnd.TabIndex = 7;
            // 
            // lblBufferStart
            // 
            this.lblBufferStart.AutoSize = true;
            this.lblBufferStart.Location = new System.Drawing.Point(8, 144);
            this.lblBufferStart.Name = "lblBufferStart";
            this.lblBufferStart.TabIndex = 8;
            this.lblBufferStart.Text = "Buffer start address (Hex):";
            // 
            // txtBufferStart
            // 
            this.txtBufferStart.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtBufferStart.Location = new System.Drawing.Point(190, 140);
            this.txtBufferStart.Name = "txtBufferStart";
            this.txtBufferStart.Size = new System.Drawing.Size(200, 23);
            this.txtBufferStart.TabIndex = 9;
            // 
            // lblUnusedByte
            // 
            this.lblUnusedByte.AutoSize = true;
            this.lblUnusedByte.Location = new System.Drawing.Point(8, 176);
            this.lblUnusedByte.Name = "lblUnusedByte";
            this.lblUnusedByte.TabIndex = 10;
            this.lblUnusedByte.Text = "Unused byte:";
            // 
            // cbxUnusedByte
            // 
            this.cbxUnusedByte.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxUnusedByte.FormattingEnabled = true;
            this.cbxUnusedByte.Location = new System.Drawing.Point(190, 172);
            this.cbxUnusedByte.Name = "cbxUnusedByte";
            this.cbxUnusedByte.Size = new System.Drawing.Size(200, 23);
            this.cbxUnusedByte.TabIndex = 11;
            // 
            // lblSwap
            // 
            this.lblSwap.AutoSize = true;
            this.lblSwap.Location = new System.Drawing.Point(8, 208);
            this.lblSwap.Name = "lblSwap";
            this.lblSwap.TabIndex = 12;
            this.lblSwap.Text = "Swap:";
            // 
            // cbxSwap
            // 
            this.cbxSwap.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxSwap.FormattingEnabled = true;
            this.cbxSwap.Location = new System.Drawing.Point(190, 204);
            this.cbxSwap.Name = "cbxSwap";
            this.cbxSwap.Size = new System.Drawing.Size(200, 23);
            this.cbxSwap.TabIndex = 13;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(496, 11);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(36, 25);
            this.btnBrowse.TabIndex = 14;
            this.btnBrowse.Text = "...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // labState
            // 
            this.labState.Location = new System.Drawing.Point(8, 242);
            this.labState.Name = "labState";
            this.labState.Size = new System.Drawing.Size(524, 18);
            this.labState.TabIndex = 1;
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(8, 264);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(524, 20);
            this.progressBar.TabIndex = 2;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(326, 296);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 30);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(432, 296);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 30);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.RestoreDirectory = true;
            // 
            // UserDataConvertForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(540, 338);
            this.ControlBox = false;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.labState);
            this.Controls.Add(this.pnlSetting);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserDataConvertForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Open User Data";
            this.pnlSetting.ResumeLayout(false);
            this.pnlSetting.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel pnlSetting;
        private System.Windows.Forms.Label lblFile;
        private System.Windows.Forms.TextBox txtFilePath;
        private System.Windows.Forms.Label lblFileFormat;
        private System.Windows.Forms.ComboBox cbxFileFormat;
        private System.Windows.Forms.Label lblFileStart;
        private System.Windows.Forms.TextBox txtFileStart;
        private System.Windows.Forms.Label lblFileEnd;
        private System.Windows.Forms.TextBox txtFileEnd;
        private System.Windows.Forms.Label lblBufferStart;
        private System.Windows.Forms.TextBox txtBufferStart;
        private System.Windows.Forms.Label lblUnusedByte;
        private System.Windows.Forms.ComboBox cbxUnusedByte;
        private System.Windows.Forms.Label lblSwap;
        private System.Windows.Forms.ComboBox cbxSwap;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Label labState;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
    }
}
