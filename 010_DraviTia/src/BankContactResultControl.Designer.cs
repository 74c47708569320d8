namespace DraviTia
{
    partial class BankContactResultControl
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
            this.components = new System.ComponentModel.Container();
            this.ToolTipFilePath = new System.Windows.Forms.ToolTip(this.components);
            this.labBankStatus = new System.Windows.Forms.Label();
            this.btnBankNumber = new System.Windows.Forms.Button();
            this.labDUT1 = new System.Windows.Forms.Label();
            this.labDUT2 = new System.Windows.Forms.Label();
            this.labDUT3 = new System.Windows.Forms.Label();
            this.labDUT4 = new System.Windows.Forms.Label();
            this.labDUT5 = new System.Windows.Forms.Label();
            this.labDUT6 = new System.Windows.Forms.Label();
            this.labDUT7 = new System.Windows.Forms.Label();
            this.labDUT8 = new System.Windows.Forms.Label();
            this.labDUT9 = new System.Windows.Forms.Label();
            this.labDUT10 = new System.Windows.Forms.Label();
            this.labDUT11 = new System.Windows.Forms.Label();
            this.labDUT12 = new System.Windows.Forms.Label();
            this.labDUT13 = new System.Windows.Forms.Label();
            this.labDUT14 = new System.Windows.Forms.Label();
            this.labDUT15 = new System.Windows.Forms.Label();
            this.labDUT16 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labBankStatus
            // 
            this.labBankStatus.BackColor = System.Drawing.Color.Transparent;
            this.labBankStatus.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labBankStatus.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labBankStatus.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(110)))), ((int)(((byte)(183)))));
            this.labBankStatus.Location = new System.Drawing.Point(46, 3);
            this.labBankStatus.Name = "labBankStatus";
            this.labBankStatus.Size = new System.Drawing.Size(170, 25);
            this.labBankStatus.TabIndex = 1277;
            this.labBankStatus.Tag = "0";
            this.labBankStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnBankNumber
            // 
            this.btnBankNumber.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(110)))), ((int)(((byte)(183)))));
            this.btnBankNumber.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBankNumber.ForeColor = System.Drawing.Color.White;
            this.btnBankNumber.ImageKey = "no00.jpg";
            this.btnBankNumber.Location = new System.Drawing.Point(3, 3);
            this.btnBankNumber.Name = "btnBankNumber";
            this.btnBankNumber.Size = new System.Drawing.Size(32, 25);
            this.btnBankNumber.TabIndex = 1276;
            this.btnBankNumber.TabStop = false;
            this.btnBankNumber.Tag = "0";
            this.btnBankNumber.Text = "0";
            this.btnBankNumber.UseVisualStyleBackColor = false;
            this.btnBankNumber.Click += new System.EventHandler(this.btnBankNumber_Click);
            // 
            // labDUT1
            // 
            this.labDUT1.BackColor = System.Drawing.Color.Transparent;
            this.labDUT1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labDUT1.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labDUT1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(110)))), ((int)(((byte)(183)))));
            this.labDUT1.Location = new System.Drawing.Point(220, 3);
            this.labDUT1.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.labDUT1.Name = "labDUT1";
            this.labDUT1.Size = new System.Drawing.Size(25, 25);
            this.labDUT1.TabIndex = 1280;
            this.labDUT1.Tag = "0";
            this.labDUT1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labDUT2
            // 
            this.labDUT2.BackColor = System.Drawing.Color.Transparent;
            this.labDUT2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labDUT2.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labDUT2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(110)))), ((int)(((byte)(183)))));
            this.labDUT2.Location = new System.Drawing.Point(249, 3);
            this.labDUT2.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.labDUT2.Name = "labDUT2";
            this.labDUT2.Size = new System.Drawing.Size(25, 25);
            this.labDUT2.TabIndex = 1281;
            this.labDUT2.Tag = "0";
            this.labDUT2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labDUT3
            // 
            this.labDUT3.BackColor = System.Drawing.Color.Transparent;
            this.labDUT3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labDUT3.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labDUT3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(110)))), ((int)(((byte)(183)))));
            this.labDUT3.Location = new System.Drawing.Point(278, 3);
            this.labDUT3.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.labDUT3.Name = "labDUT3";
            this.labDUT3.Size = new System.Drawing.Size(25, 25);
            this.labDUT3.TabIndex = 1282;
            this.labDUT3.Tag = "0";
            this.labDUT3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labDUT4
            // 
            this.labDUT4.BackColor = System.Drawing.Color.Transparent;
            this.labDUT4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labDUT4.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labDUT4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(110)))), ((int)(((byte)(183)))));
            this.labDUT4.Location = new System.Drawing.Point(305, 3);
            this.labDUT4.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.labDUT4.Name = "labDUT4";
            this.labDUT4.Size = new System.Drawing.Size(25, 25);
            this.labDUT4.TabIndex = 1283;
            this.labDUT4.Tag = "0";
            this.labDUT4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labDUT5
            // 
            this.labDUT5.BackColor = System.Drawing.Color.Transparent;
            this.labDUT5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labDUT5.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labDUT5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(110)))), ((int)(((byte)(183)))));
            this.labDUT5.Location = new System.Drawing.Point(332, 3);
            this.labDUT5.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.labDUT5.Name = "labDUT5";
            this.labDUT5.Size = new System.Drawing.Size(25, 25);
            this.labDUT5.TabIndex = 1284;
            this.labDUT5.Tag = "0";
            this.labDUT5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labDUT6
            // 
            this.labDUT6.BackColor = System.Drawing.Color.Transparent;
            this.labDUT6.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labDUT6.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labDUT6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(110)))), ((int)(((byte)(183)))));
            this.labDUT6.Location = new System.Drawing.Point(359, 3);
            this.labDUT6.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.labDUT6.Name = "labDUT6";
            this.labDUT6.Size = new System.Drawing.Size(25, 25);
            this.labDUT6.TabIndex = 1285;
            this.labDUT6.Tag = "0";
            this.labDUT6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labDUT7
            // 
            this.labDUT7.BackColor = System.Drawing.Color.Transparent;
            this.labDUT7.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labDUT7.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labDUT7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(110)))), ((int)(((byte)(183)))));
            this.labDUT7.Location = new System.Drawing.Point(386, 3);
            this.labDUT7.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.labDUT7.Name = "labDUT7";
            this.labDUT7.Size = new System.Drawing.Size(25, 25);
            this.labDUT7.TabIndex = 1286;
            this.labDUT7.Tag = "0";
            this.labDUT7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labDUT8
            // 
            this.labDUT8.BackColor = System.Drawing.Color.Transparent;
            this.labDUT8.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labDUT8.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labDUT8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(110)))), ((int)(((byte)(183)))));
            this.labDUT8.Location = new System.Drawing.Point(413, 3);
            this.labDUT8.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.labDUT8.Name = "labDUT8";
            this.labDUT8.Size = new System.Drawing.Size(25, 25);
            this.labDUT8.TabIndex = 1287;
            this.labDUT8.Tag = "0";
            this.labDUT8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labDUT9
            // 
            this.labDUT9.BackColor = System.Drawing.Color.Transparent;
            this.labDUT9.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labDUT9.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labDUT9.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(110)))), ((int)(((byte)(183)))));
            this.labDUT9.Location = new System.Drawing.Point(440, 3);
            this.labDUT9.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.labDUT9.Name = "labDUT9";
            this.labDUT9.Size = new System.Drawing.Size(25, 25);
            this.labDUT9.TabIndex = 1288;
            this.labDUT9.Tag = "0";
            this.labDUT9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labDUT10
            // 
            this.labDUT10.BackColor = System.Drawing.Color.Transparent;
            this.labDUT10.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labDUT10.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labDUT10.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(110)))), ((int)(((byte)(183)))));
            this.labDUT10.Location = new System.Drawing.Point(467, 3);
            this.labDUT10.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.labDUT10.Name = "labDUT10";
            this.labDUT10.Size = new System.Drawing.Size(25, 25);
            this.labDUT10.TabIndex = 1289;
            this.labDUT10.Tag = "0";
            this.labDUT10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labDUT11
            // 
            this.labDUT11.BackColor = System.Drawing.Color.Transparent;
            this.labDUT11.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labDUT11.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labDUT11.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(110)))), ((int)(((byte)(183)))));
            this.labDUT11.Location = new System.Drawing.Point(494, 3);
            this.labDUT11.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.labDUT11.Name = "labDUT11";
            this.labDUT11.Size = new System.Drawing.Size(25, 25);
            this.labDUT11.TabIndex = 1290;
            this.labDUT11.Tag = "0";
            this.labDUT11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labDUT12
            // 
            this.labDUT12.BackColor = System.Drawing.Color.Transparent;
            this.labDUT12.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labDUT12.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labDUT12.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(110)))), ((int)(((byte)(183)))));
            this.labDUT12.Location = new System.Drawing.Point(521, 3);
            this.labDUT12.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.labDUT12.Name = "labDUT12";
            this.labDUT12.Size = new System.Drawing.Size(25, 25);
            this.labDUT12.TabIndex = 1291;
            this.labDUT12.Tag = "0";
            this.labDUT12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labDUT13
            // 
            this.labDUT13.BackColor = System.Drawing.Color.Transparent;
            this.labDUT13.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labDUT13.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labDUT13.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(110)))), ((int)(((byte)(183)))));
            this.labDUT13.Location = new System.Drawing.Point(548, 3);
            this.labDUT13.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.labDUT13.Name = "labDUT13";
            this.labDUT13.Size = new System.Drawing.Size(25, 25);
            this.labDUT13.TabIndex = 1292;
            this.labDUT13.Tag = "0";
            this.labDUT13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labDUT14
            // 
            this.labDUT14.BackColor = System.Drawing.Color.Transparent;
            this.labDUT14.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labDUT14.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labDUT14.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(110)))), ((int)(((byte)(183)))));
            this.labDUT14.Location = new System.Drawing.Point(575, 3);
            this.labDUT14.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.labDUT14.Name = "labDUT14";
            this.labDUT14.Size = new System.Drawing.Size(25, 25);
            this.labDUT14.TabIndex = 1293;
            this.labDUT14.Tag = "0";
            this.labDUT14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labDUT15
            // 
            this.labDUT15.BackColor = System.Drawing.Color.Transparent;
            this.labDUT15.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labDUT15.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labDUT15.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(110)))), ((int)(((byte)(183)))));
            this.labDUT15.Location = new System.Drawing.Point(602, 3);
            this.labDUT15.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.labDUT15.Name = "labDUT15";
            this.labDUT15.Size = new System.Drawing.Size(25, 25);
            this.labDUT15.TabIndex = 1294;
            this.labDUT15.Tag = "0";
            this.labDUT15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labDUT16
            // 
            this.labDUT16.BackColor = System.Drawing.Color.Transparent;
            this.labDUT16.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labDUT16.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labDUT16.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(110)))), ((int)(((byte)(183)))));
            this.labDUT16.Location = new System.Drawing.Point(629, 3);
            this.labDUT16.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.labDUT16.Name = "labDUT16";
            this.labDUT16.Size = new System.Drawing.Size(25, 25);
            this.labDUT16.TabIndex = 1295;
            this.labDUT16.Tag = "0";
            this.labDUT16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // BankContactResultControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.labDUT16);
            this.Controls.Add(this.labDUT15);
            this.Controls.Add(this.labDUT14);
            this.Controls.Add(this.labDUT13);
            this.Controls.Add(this.labDUT12);
            this.Controls.Add(this.labDUT11);
            this.Controls.Add(this.labDUT10);
            this.Controls.Add(this.labDUT9);
            this.Controls.Add(this.labDUT8);
            this.Controls.Add(this.labDUT7);
            this.Controls.Add(this.labDUT6);
            this.Controls.Add(this.labDUT5);
            this.Controls.Add(this.labDUT4);
            this.Controls.Add(this.labDUT3);
            this.Controls.Add(this.labDUT2);
            this.Controls.Add(this.labDUT1);
            this.Controls.Add(this.labBankStatus);
            this.Controls.Add(this.btnBankNumber);
            this.Font = new System.Drawing.Font("Arial", 11.25F);
            this.Margin = new System.Windows.Forms.Padding(1);
            this.Name = "BankContactResultControl";
            this.Size = new System.Drawing.Size(660, 30);
            this.Load += new System.EventHandler(this.BankStatusControl_Load);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ToolTip ToolTipFilePath;
        private System.Windows.Forms.Label labBankStatus;
        public System.Windows.Forms.Button btnBankNumber;
        private System.Windows.Forms.Label labDUT1;
        private System.Windows.Forms.Label labDUT2;
        private System.Windows.Forms.Label labDUT3;
        private System.Windows.Forms.Label labDUT4;
        private System.Windows.Forms.Label labDUT5;
        private System.Windows.Forms.Label labDUT6;
        private System.Windows.Forms.Label labDUT7;
        private System.Windows.Forms.Label labDUT8;
        private System.Windows.Forms.Label labDUT9;
        private System.Windows.Forms.Label labDUT10;
        private System.Windows.Forms.Label labDUT11;
        private System.Windows.Forms.Label labDUT12;
        private System.Windows.Forms.Label labDUT13;
        private System.Windows.Forms.Label labDUT14;
        private System.Windows.Forms.Label labDUT15;
        private System.Windows.Forms.Label labDUT16;
    }
}
