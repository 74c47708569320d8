namespace DraviTia
{
    partial class FunctionExecuteForm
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
            this.pnlFunction = new System.Windows.Forms.Panel();
            this.pnlItems = new System.Windows.Forms.FlowLayoutPanel();
            this.labFunction = new System.Windows.Forms.Label();
            this.pnlBankStatus = new System.Windows.Forms.FlowLayoutPanel();
            this.btnRun = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.pnlFunction.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlFunction
            // 
            this.pnlFunction.BackColor = System.Drawing.Color.Transparent;
            this.pnlFunction.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlFunction.Controls.Add(this.pnlItems);
            this.pnlFunction.Controls.Add(this.labFunction);
            this.pnlFunction.Location = new System.Drawing.Point(12, 12);
            this.pnlFunction.Name = "pnlFunction";
            this.pnlFunction.Size = new System.Drawing.Size(776, 180);
            this.pnlFunction.TabIndex = 0;
            // 
            // pnlItems
            // 
            this.pnlItems.AutoScroll = true;
            this.pnlItems.Location = new System.Drawing.Point(0, 26);
            this.pnlItems.Name = "pnlItems";
            this.pnlItems.Size = new System.Drawing.Size(772, 150);
            this.pnlItems.TabIndex = 1;
            // 
            // labFunction
            // 
            this.labFunction.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(71)))), ((int)(((byte)(165)))), ((int)(((byte)(160)))));
            this.labFunction.ForeColor = System.Drawing.Color.White;
            this.labFunction.Location = new System.Drawing.Point(0, 0);
            this.labFunction.Name = "labFunction";
            this.labFunction.Size = new System.Drawing.Size(772, 24);
            this.labFunction.TabIndex = 0;
            this.labFunction.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlBankStatus
            // 
            this.pnlBankStatus.AutoScroll = true;
            this.pnlBankStatus.BackColor = System.Drawing.Color.Transparent;
            this.pnlBankStatus.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.pnlBankStatus.Location = new System.Drawing.Point(12, 200);
            this.pnlBankStatus.Name = "pnlBankStatus";
            this.pnlBankStatus.Size = new System.Drawing.Size(776, 264);
            this.pnlBankStatus.TabIndex = 1;
            this.pnlBankStatus.WrapContents = false;
            // 
            // btnRun
            // 
            this.btnRun.BackgroundImage = global::DraviTia.Properties.Resources.Button_Green;
            this.btnRun.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnRun.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.btnRun.Location = new System.Drawing.Point(572, 474);
            this.btnRun.Name = "btnRun";
            this.btnRun.Size = new System.Drawing.Size(100, 40);
            this.btnRun.TabIndex = 2;
            this.btnRun.Text = "Run";
            this.btnRun.UseVisualStyleBackColor = true;
            this.btnRun.Click += new System.EventHandler(this.btnRun_Click);
            // 
            // btnClose
            // 
            this.btnClose.BackgroundImage = global::DraviTia.Properties.Resources.Button_Green;
            this.btnClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnClose.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.btnClose.Location = new System.Drawing.Point(688, 474);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 40);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // FunctionExecuteForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackgroundImage = global::DraviTia.Properties.Resources.Background_Production;
            this.ClientSize = new System.Drawing.Size(800, 526);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnRun);
            this.Controls.Add(this.pnlBankStatus);
            this.Controls.Add(this.pnlFunction);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FunctionExecuteForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FunctionExecuteForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FunctionExecuteForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FunctionExecuteForm_FormClosed);
            this.Load += new System.EventHandler(this.FunctionExecuteForm_Load);
            this.Shown += new System.EventHandler(this.FunctionExecuteForm_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FunctionExecuteForm_KeyDown);
            this.pnlFunction.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlFunction;
        private System.Windows.Forms.FlowLayoutPanel pnlItems;
        private System.Windows.Forms.Label labFunction;
        private System.Windows.Forms.FlowLayoutPanel pnlBankStatus;
        private System.Windows.Forms.Button btnRun;
        private System.Windows.Forms.Button btnClose;
    }
}
