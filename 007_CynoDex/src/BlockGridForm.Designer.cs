namespace CynoDex
{
    partial class BlockGridForm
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
            this.pnlPreBlankCheck = new System.Windows.Forms.Panel();
            this.chkPreBlankCheck = new System.Windows.Forms.CheckBox();
            this.pnlBlockGrid = new System.Windows.Forms.FlowLayoutPanel();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.btnPrevious = new System.Windows.Forms.Button();
            this.lblPage = new System.Windows.Forms.Label();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlPreBlankCheck.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlPreBlankCheck
            // 
            this.pnlPreBlankCheck.Controls.Add(this.chkPreBlankCheck);
            this.pnlPreBlankCheck.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlPreBlankCheck.Location = new System.Drawing.Point(0, 0);
            this.pnlPreBlankCheck.Name = "pnlPreBlankCheck";
            this.pnlPreBlankCheck.Size = new System.Drawing.Size(644, 34);
            this.pnlPreBlankCheck.TabIndex = 0;
            // 
            // chkPreBlankCheck
            // 
            this.chkPreBlankCheck.AutoSize = true;
            this.chkPreBlankCheck.Location = new System.Drawing.Point(10, 9);
            this.chkPreBlankCheck.Name = "chkPreBlankCheck";
            this.chkPreBlankCheck.Size = new System.Drawing.Size(120, 19);
            this.chkPreBlankCheck.TabIndex = 0;
            this.chkPreBlankCheck.Text = "Pre Blank Check";
            this.chkPreBlankCheck.UseVisualStyleBackColor = true;
            // 
            // pnlBlockGrid
            // 
            this.pnlBlockGrid.AutoScroll = true;
            this.pnlBlockGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBlockGrid.Location = new System.Drawing.Point(0, 34);
            this.pnlBlockGrid.Name = "pnlBlockGrid";
            this.pnlBlockGrid.Padding = new System.Windows.Forms.Padding(6);
            this.pnlBlockGrid.Size = new System.Drawing.Size(644, 400);
            this.pnlBlockGrid.TabIndex = 1;
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.btnPrevious);
            this.pnlBottom.Controls.Add(this.lblPage);
            this.pnlBottom.Controls.Add(this.btnNext);
            this.pnlBottom.Controls.Add(this.btnOK);
            this.pnlBottom.Controls.Add(this.btnCancel);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 434);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(644, 44);
            this.pnlBottom.TabIndex = 2;
            // 
            // btnPrevious
            // 
            this.btnPrevious.Location = new System.Drawing.Point(8, 8);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new System.Drawing.Size(40, 28);
            this.btnPrevious.TabIndex = 2;
            this.btnPrevious.Text = "<";
            this.btnPrevious.UseVisualStyleBackColor = true;
            this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
            // 
            // lblPage
            // 
            this.lblPage.Location = new System.Drawing.Point(52, 14);
            this.lblPage.Name = "lblPage";
            this.lblPage.Size = new System.Drawing.Size(80, 15);
            this.lblPage.TabIndex = 3;
            this.lblPage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(136, 8);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(40, 28);
            this.btnNext.TabIndex = 4;
            this.btnNext.Text = ">";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(468, 8);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 28);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(554, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 28);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // BlockGridForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(644, 478);
            this.Controls.Add(this.pnlBlockGrid);
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.pnlPreBlankCheck);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BlockGridForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Block Grid";
            this.pnlPreBlankCheck.ResumeLayout(false);
            this.pnlPreBlankCheck.PerformLayout();
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel pnlPreBlankCheck;
        private System.Windows.Forms.CheckBox chkPreBlankCheck;
        private System.Windows.Forms.FlowLayoutPanel pnlBlockGrid;
        private System.Windows.Forms.Panel pnlBottom;
        private System.Windows.Forms.Button btnPrevious;
        private System.Windows.Forms.Label lblPage;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
