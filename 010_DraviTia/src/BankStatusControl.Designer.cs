namespace DraviTia
{
    partial class BankStatusControl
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
            this.labBankStatus = new System.Windows.Forms.Label();
            this.btnBankNumber = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labBankStatus
            // 
            this.labBankStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labBankStatus.BackColor = System.Drawing.Color.Transparent;
            this.labBankStatus.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labBankStatus.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labBankStatus.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(110)))), ((int)(((byte)(183)))));
            this.labBankStatus.Location = new System.Drawing.Point(41, 3);
            this.labBankStatus.Name = "labBankStatus";
            this.labBankStatus.Size = new System.Drawing.Size(446, 25);
            this.labBankStatus.TabIndex = 1;
            this.labBankStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnBankNumber
            // 
            this.btnBankNumber.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(110)))), ((int)(((byte)(183)))));
            this.btnBankNumber.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBankNumber.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBankNumber.ForeColor = System.Drawing.Color.White;
            this.btnBankNumber.Location = new System.Drawing.Point(3, 0);
            this.btnBankNumber.Name = "btnBankNumber";
            this.btnBankNumber.Size = new System.Drawing.Size(32, 30);
            this.btnBankNumber.TabIndex = 0;
            this.btnBankNumber.TabStop = false;
            this.btnBankNumber.Text = "0";
            this.btnBankNumber.UseVisualStyleBackColor = false;
            this.btnBankNumber.Click += new System.EventHandler(this.btnBankNumber_Click);
            // 
            // BankStatusControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.labBankStatus);
            this.Controls.Add(this.btnBankNumber);
            this.Font = new System.Drawing.Font("Arial", 11.25F);
            this.Margin = new System.Windows.Forms.Padding(1);
            this.Name = "BankStatusControl";
            this.Size = new System.Drawing.Size(490, 32);
            this.Load += new System.EventHandler(this.BankStatusControl_Load);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Label labBankStatus;
        public System.Windows.Forms.Button btnBankNumber;
    }
}
