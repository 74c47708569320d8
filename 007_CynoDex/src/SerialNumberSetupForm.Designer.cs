namespace CynoDex
{
    partial class SerialNumberSetupForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblSerialType = new System.Windows.Forms.Label();
            this.cbxSerialType = new System.Windows.Forms.ComboBox();
            this.pnlNumber = new System.Windows.Forms.Panel();
            this.lblAddress = new System.Windows.Forms.Label();
            this.nudAddress = new System.Windows.Forms.NumericUpDown();
            this.lblLength = new System.Windows.Forms.Label();
            this.nudLength = new System.Windows.Forms.NumericUpDown();
            this.lblDisplayFormat = new System.Windows.Forms.Label();
            this.cbxDisplayFormat = new System.Windows.Forms.ComboBox();
            this.lblMSBIn = new System.Windows.Forms.Label();
            this.cbxMSBIn = new System.Windows.Forms.ComboBox();
            this.pnlIncremental = new System.Windows.Forms.Panel();
            this.lblStart = new System.Windows.Forms.Label();
            this.nudStart = new System.Windows.Forms.NumericUpDown();
            this.lblAmount = new System.Windows.Forms.Label();
            this.nudAmount = new System.Windows.Forms.NumericUpDown();
            this.pnlFileAsSN = new System.Windows.Forms.Panel();
            this.dgvSNFiles = new System.Windows.Forms.DataGridView();
            this.chbMoveUsedFiles = new System.Windows.Forms.CheckBox();
            this.btnAddRow = new System.Windows.Forms.Button();
            this.btnRemoveRow = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlNumber.SuspendLayout();
            this.pnlIncremental.SuspendLayout();
            this.pnlFileAsSN.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudAddress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudLength)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudAmount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSNFiles)).BeginInit();
            this.SuspendLayout();
            // 
            // lblSerialType
            // 
            this.lblSerialType.AutoSize = true;
            this.lblSerialType.Location = new System.Drawing.Point(12, 15);
            this.lblSerialType.Name = "lblSerialType";
            this.lblSerialType.Text = "Serial number type";
            // 
            // cbxSerialType
            // 
            this.cbxSerialType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxSerialType.Location = new System.Drawing.Point(160, 12);
            this.cbxSerialType.Name = "cbxSerialType";
            this.cbxSerialType.Size = new System.Drawing.Size(288, 21);
            this.cbxSerialType.TabIndex = 0;
            this.cbxSerialType.SelectedIndexChanged += new System.EventHandler(this.cbxSerialType_SelectedIndexChanged);
            // 
            // pnlNumber
            // 
            this.pnlNumber.Controls.Add(this.lblAddress);
            this.pnlNumber.Controls.Add(this.nudAddress);
            this.pnlNumber.Controls.Add(this.lblLength);
            this.pnlNumber.Controls.Add(this.nudLength);
            this.pnlNumber.Controls.Add(this.lblDisplayFormat);
            this.pnlNumber.Controls.Add(this.cbxDisplayFormat);
            this.pnlNumber.Controls.Add(this.lblMSBIn);
            this.pnlNumber.Controls.Add(this.cbxMSBIn);
            this.pnlNumber.Location = new System.Drawing.Point(12, 45);
            this.pnlNumber.Name = "pnlNumber";
            this.pnlNumber.Size = new System.Drawing.Size(436, 122);
            this.pnlNumber.TabIndex = 1;
            // 
            // lblAddress
            // 
            this.lblAddress.AutoSize = true;
            this.lblAddress.Location = new System.Drawing.Point(0, 5);
            this.lblAddress.Name = "lblAddress";
            this.lblAddress.Text = "Address (hex)";
            // 
            // nudAddress
            // 
            this.nudAddress.Hexadecimal = true;
            this.nudAddress.Location = new System.Drawing.Point(148, 3);
            this.nudAddress.Maximum = new decimal(new int[] { -1, 0, 0, 0 });
            this.nudAddress.Name = "nudAddress";
            this.nudAddress.Size = new System.Drawing.Size(140, 20);
            this.nudAddress.TabIndex = 2;
            // 
            // lblLength
            // 
            this.lblLength.AutoSize = true;
            this.lblLength.Location = new System.Drawing.Point(0, 35);
            this.lblLength.Name = "lblLength";
            this.lblLength.Text = "Length (bytes)";
            // 
            // nudLength
            // 
            this.nudLength.Location = new System.Drawing.Point(148, 33);
            this.nudLength.Maximum = new decimal(65535);
            this.nudLength.Minimum = new decimal(1);
            this.nudLength.Name = "nudLength";
            this.nudLength.Size = new System.Drawing.Size(140, 20);
            this.nudLength.TabIndex = 3;
            // 
            // lblDisplayFormat
            // 
            this.lblDisplayFormat.AutoSize = true;
            this.lblDisplayFormat.Location = new System.Drawing.Point(0, 65);
            this.lblDisplayFormat.Name = "lblDisplayFormat";
            this.lblDisplayFormat.Text = "Display format";
            // 
            // cbxDisplayFormat
            // 
            this.cbxDisplayFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxDisplayFormat.Location = new System.Drawing.Point(148, 62);
            this.cbxDisplayFormat.Name = "cbxDisplayFormat";
            this.cbxDisplayFormat.Size = new System.Drawing.Size(140, 21);
            this.cbxDisplayFormat.TabIndex = 4;
            // 
            // lblMSBIn
            // 
            this.lblMSBIn.AutoSize = true;
            this.lblMSBIn.Location = new System.Drawing.Point(0, 95);
            this.lblMSBIn.Name = "lblMSBIn";
            this.lblMSBIn.Text = "MSB in";
            // 
            // cbxMSBIn
            // 
            this.cbxMSBIn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxMSBIn.Location = new System.Drawing.Point(148, 92);
            this.cbxMSBIn.Name = "cbxMSBIn";
            this.cbxMSBIn.Size = new System.Drawing.Size(140, 21);
            this.cbxMSBIn.TabIndex = 5;
            // 
            // pnlIncremental
            // 
            this.pnlIncremental.Controls.Add(this.lblStart);
            this.pnlIncremental.Controls.Add(this.nudStart);
            this.pnlIncremental.Controls.Add(this.lblAmount);
            this.pnlIncremental.Controls.Add(this.nudAmount);
            this.pnlIncremental.Location = new System.Drawing.Point(12, 170);
            this.pnlIncremental.Name = "pnlIncremental";
            this.pnlIncremental.Size = new System.Drawing.Size(436, 62);
            this.pnlIncremental.TabIndex = 6;
            // 
            // lblStart
            // 
            this.lblStart.AutoSize = true;
            this.lblStart.Location = new System.Drawing.Point(0, 5);
            this.lblStart.Name = "lblStart";
            this.lblStart.Text = "Start number";
            // 
            // nudStart
            // 
            this.nudStart.Location = new System.Drawing.Point(148, 3);
            this.nudStart.Maximum = new decimal(new int[] { -1, -1, 0, 0 });
            this.nudStart.Name = "nudStart";
            this.nudStart.Size = new System.Drawing.Size(200, 20);
            this.nudStart.TabIndex = 7;
            // 
            // lblAmount
            // 
            this.lblAmount.AutoSize = true;
            this.lblAmount.Location = new System.Drawing.Point(0, 35);
            this.lblAmount.Name = "lblAmount";
            this.lblAmount.Text = "Amount";
            // 
            // nudAmount
            // 
            this.nudAmount.Location = new System.Drawing.Point(148, 33);
            this.nudAmount.Maximum = new decimal(new int[] { int.MaxValue, 0, 0, 0 });
            this.nudAmount.Name = "nudAmount";
            this.nudAmount.Size = new System.Drawing.Size(140, 20);
            this.nudAmount.TabIndex = 8;
            // 
            // pnlFileAsSN
            // 
            this.pnlFileAsSN.Controls.Add(this.dgvSNFiles);
            this.pnlFileAsSN.Controls.Add(this.chbMoveUsedFiles);
            this.pnlFileAsSN.Controls.Add(this.btnAddRow);
            this.pnlFileAsSN.Controls.Add(this.btnRemoveRow);
            this.pnlFileAsSN.Location = new System.Drawing.Point(12, 45);
            this.pnlFileAsSN.Name = "pnlFileAsSN";
            this.pnlFileAsSN.Size = new System.Drawing.Size(436, 187);
            this.pnlFileAsSN.TabIndex = 9;
            // 
            // dgvSNFiles
            // 
            this.dgvSNFiles.AllowUserToAddRows = false;
            this.dgvSNFiles.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSNFiles.Location = new System.Drawing.Point(0, 0);
            this.dgvSNFiles.Name = "dgvSNFiles";
            this.dgvSNFiles.Size = new System.Drawing.Size(436, 126);
            this.dgvSNFiles.TabIndex = 10;
            // 
            // chbMoveUsedFiles
            // 
            this.chbMoveUsedFiles.AutoSize = true;
            this.chbMoveUsedFiles.Location = new System.Drawing.Point(0, 165);
            this.chbMoveUsedFiles.Name = "chbMoveUsedFiles";
            this.chbMoveUsedFiles.TabIndex = 11;
            this.chbMoveUsedFiles.Text = "Move used files to their used-files folder (else delete them)";
            this.chbMoveUsedFiles.UseVisualStyleBackColor = true;
            // 
            // btnAddRow
            // 
            this.btnAddRow.Location = new System.Drawing.Point(0, 132);
            this.btnAddRow.Name = "btnAddRow";
            this.btnAddRow.Size = new System.Drawing.Size(80, 26);
            this.btnAddRow.TabIndex = 14;
            this.btnAddRow.Text = "Add";
            this.btnAddRow.UseVisualStyleBackColor = true;
            this.btnAddRow.Click += new System.EventHandler(this.btnAddRow_Click);
            // 
            // btnRemoveRow
            // 
            this.btnRemoveRow.Location = new System.Drawing.Point(86, 132);
            this.btnRemoveRow.Name = "btnRemoveRow";
            this.btnRemoveRow.Size = new System.Drawing.Size(80, 26);
            this.btnRemoveRow.TabIndex = 15;
            this.btnRemoveRow.Text = "Remove";
            this.btnRemoveRow.UseVisualStyleBackColor = true;
            this.btnRemoveRow.Click += new System.EventHandler(this.btnRemoveRow_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(240, 244);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 30);
            this.btnOK.TabIndex = 12;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(348, 244);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 30);
            this.btnCancel.TabIndex = 13;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // SerialNumberSetupForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(460, 286);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.pnlFileAsSN);
            this.Controls.Add(this.pnlIncremental);
            this.Controls.Add(this.pnlNumber);
            this.Controls.Add(this.cbxSerialType);
            this.Controls.Add(this.lblSerialType);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SerialNumberSetupForm";
            this.ShowInTaskbar = false;
            this.Text = "Serial Number";
            this.Shown += new System.EventHandler(this.SerialNumberSetupForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.nudAddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudLength)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudAmount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSNFiles)).EndInit();
            this.pnlNumber.ResumeLayout(false);
            this.pnlNumber.PerformLayout();
            this.pnlIncremental.ResumeLayout(false);
            this.pnlIncremental.PerformLayout();
            this.pnlFileAsSN.ResumeLayout(false);
            this.pnlFileAsSN.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblSerialType;
        private System.Windows.Forms.ComboBox cbxSerialType;
        private System.Windows.Forms.Panel pnlNumber;
        private System.Windows.Forms.Label lblAddress;
        private System.Windows.Forms.NumericUpDown nudAddress;
        private System.Windows.Forms.Label lblLength;
        private System.Windows.Forms.NumericUpDown nudLength;
        private System.Windows.Forms.Label lblDisplayFormat;
        private System.Windows.Forms.ComboBox cbxDisplayFormat;
        private System.Windows.Forms.Label lblMSBIn;
        private System.Windows.Forms.ComboBox cbxMSBIn;
        private System.Windows.Forms.Panel pnlIncremental;
        private System.Windows.Forms.Label lblStart;
        private System.Windows.Forms.NumericUpDown nudStart;
        private System.Windows.Forms.Label lblAmount;
        private System.Windows.Forms.NumericUpDown nudAmount;
        private System.Windows.Forms.Panel pnlFileAsSN;
        private System.Windows.Forms.DataGridView dgvSNFiles;
        private System.Windows.Forms.CheckBox chbMoveUsedFiles;
        private System.Windows.Forms.Button btnAddRow;
        private System.Windows.Forms.Button btnRemoveRow;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
