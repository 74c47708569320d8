namespace DraviTia
{
    partial class AnalisysForm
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
            this.label1 = new System.Windows.Forms.Label();
            this.cbBuffer = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cbMode = new System.Windows.Forms.ComboBox();
            this.btnAnalyse = new System.Windows.Forms.Button();
            this.lvResult = new System.Windows.Forms.ListView();
            this.colFrom = new System.Windows.Forms.ColumnHeader();
            this.colTo = new System.Windows.Forms.ColumnHeader();
            this.colPages = new System.Windows.Forms.ColumnHeader();
            this.labResult = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 22);
            this.label1.TabIndex = 0;
            this.label1.Text = "Buffer :";
            // 
            // cbBuffer
            // 
            this.cbBuffer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBuffer.Location = new System.Drawing.Point(78, 12);
            this.cbBuffer.Name = "cbBuffer";
            this.cbBuffer.Size = new System.Drawing.Size(160, 24);
            this.cbBuffer.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.label2.Location = new System.Drawing.Point(250, 15);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(60, 22);
            this.label2.TabIndex = 2;
            this.label2.Text = "Mode :";
            // 
            // cbMode
            // 
            this.cbMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMode.Location = new System.Drawing.Point(316, 12);
            this.cbMode.Name = "cbMode";
            this.cbMode.Size = new System.Drawing.Size(110, 24);
            this.cbMode.TabIndex = 3;
            // 
            // btnAnalyse
            // 
            this.btnAnalyse.BackgroundImage = global::DraviTia.Properties.Resources.Button_Green;
            this.btnAnalyse.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnAnalyse.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.btnAnalyse.Location = new System.Drawing.Point(436, 8);
            this.btnAnalyse.Name = "btnAnalyse";
            this.btnAnalyse.Size = new System.Drawing.Size(96, 32);
            this.btnAnalyse.TabIndex = 4;
            this.btnAnalyse.Text = "Analyse";
            this.btnAnalyse.UseVisualStyleBackColor = true;
            this.btnAnalyse.Click += new System.EventHandler(this.btnAnalyse_Click);
            // 
            // lvResult
            // 
            this.lvResult.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colFrom,
            this.colTo,
            this.colPages});
            this.lvResult.FullRowSelect = true;
            this.lvResult.GridLines = true;
            this.lvResult.Location = new System.Drawing.Point(12, 48);
            this.lvResult.Name = "lvResult";
            this.lvResult.Size = new System.Drawing.Size(520, 300);
            this.lvResult.TabIndex = 5;
            this.lvResult.UseCompatibleStateImageBehavior = false;
            this.lvResult.View = System.Windows.Forms.View.Details;
            // 
            // colFrom
            // 
            this.colFrom.Text = "From (block / page)";
            this.colFrom.Width = 180;
            // 
            // colTo
            // 
            this.colTo.Text = "To (block / page)";
            this.colTo.Width = 180;
            // 
            // colPages
            // 
            this.colPages.Text = "Pages";
            this.colPages.Width = 120;
            // 
            // labResult
            // 
            this.labResult.BackColor = System.Drawing.Color.Transparent;
            this.labResult.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.labResult.Location = new System.Drawing.Point(12, 362);
            this.labResult.Name = "labResult";
            this.labResult.Size = new System.Drawing.Size(300, 22);
            this.labResult.TabIndex = 6;
            // 
            // btnClose
            // 
            this.btnClose.BackgroundImage = global::DraviTia.Properties.Resources.Button_Green;
            this.btnClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnClose.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.btnClose.Location = new System.Drawing.Point(436, 356);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(96, 32);
            this.btnClose.TabIndex = 7;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // AnalisysForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackgroundImage = global::DraviTia.Properties.Resources.Background_Production;
            this.ClientSize = new System.Drawing.Size(544, 400);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.labResult);
            this.Controls.Add(this.lvResult);
            this.Controls.Add(this.btnAnalyse);
            this.Controls.Add(this.cbMode);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cbBuffer);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AnalisysForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Buffer Test";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AnalisysForm_FormClosing);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbBuffer;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cbMode;
        private System.Windows.Forms.Button btnAnalyse;
        private System.Windows.Forms.ListView lvResult;
        private System.Windows.Forms.ColumnHeader colFrom;
        private System.Windows.Forms.ColumnHeader colTo;
        private System.Windows.Forms.ColumnHeader colPages;
        private System.Windows.Forms.Label labResult;
        private System.Windows.Forms.Button btnClose;
    }
}
