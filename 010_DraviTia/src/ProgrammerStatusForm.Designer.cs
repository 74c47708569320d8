namespace DraviTia
{
    partial class ProgrammerStatusForm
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
            this.lvBank = new System.Windows.Forms.ListView();
            this.colBank = new System.Windows.Forms.ColumnHeader();
            this.colConnected = new System.Windows.Forms.ColumnHeader();
            this.colUsbSpeed = new System.Windows.Forms.ColumnHeader();
            this.label1 = new System.Windows.Forms.Label();
            this.labDetectResult = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.labBankInterface = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.labPassCount = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.labFailCount = new System.Windows.Forms.Label();
            this.btnResetCount = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lvBank
            // 
            this.lvBank.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colBank,
            this.colConnected,
            this.colUsbSpeed});
            this.lvBank.FullRowSelect = true;
            this.lvBank.GridLines = true;
            this.lvBank.Location = new System.Drawing.Point(12, 70);
            this.lvBank.Name = "lvBank";
            this.lvBank.Size = new System.Drawing.Size(346, 210);
            this.lvBank.TabIndex = 0;
            this.lvBank.UseCompatibleStateImageBehavior = false;
            this.lvBank.View = System.Windows.Forms.View.Details;
            // 
            // colBank
            // 
            this.colBank.Text = "Bank";
            this.colBank.Width = 60;
            // 
            // colConnected
            // 
            this.colConnected.Text = "Connected";
            this.colConnected.Width = 120;
            // 
            // colUsbSpeed
            // 
            this.colUsbSpeed.Text = "USB";
            this.colUsbSpeed.Width = 120;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(110, 22);
            this.label1.TabIndex = 1;
            this.label1.Text = "Detect :";
            // 
            // labDetectResult
            // 
            this.labDetectResult.BackColor = System.Drawing.Color.Transparent;
            this.labDetectResult.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labDetectResult.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.labDetectResult.Location = new System.Drawing.Point(128, 10);
            this.labDetectResult.Name = "labDetectResult";
            this.labDetectResult.Size = new System.Drawing.Size(230, 22);
            this.labDetectResult.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.label2.Location = new System.Drawing.Point(12, 40);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(110, 22);
            this.label2.TabIndex = 3;
            this.label2.Text = "Interface :";
            // 
            // labBankInterface
            // 
            this.labBankInterface.BackColor = System.Drawing.Color.Transparent;
            this.labBankInterface.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labBankInterface.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.labBankInterface.Location = new System.Drawing.Point(128, 38);
            this.labBankInterface.Name = "labBankInterface";
            this.labBankInterface.Size = new System.Drawing.Size(230, 22);
            this.labBankInterface.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.label3.Location = new System.Drawing.Point(12, 292);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(110, 22);
            this.label3.TabIndex = 5;
            this.label3.Text = "Pass :";
            // 
            // labPassCount
            // 
            this.labPassCount.BackColor = System.Drawing.Color.Transparent;
            this.labPassCount.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labPassCount.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.labPassCount.Location = new System.Drawing.Point(128, 290);
            this.labPassCount.Name = "labPassCount";
            this.labPassCount.Size = new System.Drawing.Size(100, 22);
            this.labPassCount.TabIndex = 6;
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.label4.Location = new System.Drawing.Point(12, 320);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(110, 22);
            this.label4.TabIndex = 7;
            this.label4.Text = "Fail :";
            // 
            // labFailCount
            // 
            this.labFailCount.BackColor = System.Drawing.Color.Transparent;
            this.labFailCount.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labFailCount.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.labFailCount.Location = new System.Drawing.Point(128, 318);
            this.labFailCount.Name = "labFailCount";
            this.labFailCount.Size = new System.Drawing.Size(100, 22);
            this.labFailCount.TabIndex = 8;
            // 
            // btnResetCount
            // 
            this.btnResetCount.BackgroundImage = global::DraviTia.Properties.Resources.Button_Green;
            this.btnResetCount.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnResetCount.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.btnResetCount.Location = new System.Drawing.Point(148, 352);
            this.btnResetCount.Name = "btnResetCount";
            this.btnResetCount.Size = new System.Drawing.Size(100, 34);
            this.btnResetCount.TabIndex = 9;
            this.btnResetCount.Text = "Reset";
            this.btnResetCount.UseVisualStyleBackColor = true;
            this.btnResetCount.Click += new System.EventHandler(this.btnResetCount_Click);
            // 
            // btnClose
            // 
            this.btnClose.BackgroundImage = global::DraviTia.Properties.Resources.Button_Green;
            this.btnClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.btnClose.Location = new System.Drawing.Point(258, 352);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 34);
            this.btnClose.TabIndex = 10;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // ProgrammerStatusForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackgroundImage = global::DraviTia.Properties.Resources.Background_ProgrammerStatus;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(370, 398);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnResetCount);
            this.Controls.Add(this.labFailCount);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.labPassCount);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.labBankInterface);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.labDetectResult);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lvBank);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgrammerStatusForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Programmer Status";
            this.Load += new System.EventHandler(this.ProgrammerStatusForm_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView lvBank;
        private System.Windows.Forms.ColumnHeader colBank;
        private System.Windows.Forms.ColumnHeader colConnected;
        private System.Windows.Forms.ColumnHeader colUsbSpeed;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labDetectResult;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labBankInterface;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label labPassCount;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label labFailCount;
        private System.Windows.Forms.Button btnResetCount;
        private System.Windows.Forms.Button btnClose;
    }
}
