namespace DraviTia
{
    partial class InitializeForm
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
            this.pnlBankStatus = new System.Windows.Forms.FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // pnlBankStatus
            // 
            this.pnlBankStatus.AutoScroll = true;
            this.pnlBankStatus.BackColor = System.Drawing.Color.Transparent;
            this.pnlBankStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBankStatus.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.pnlBankStatus.Location = new System.Drawing.Point(0, 0);
            this.pnlBankStatus.Name = "pnlBankStatus";
            this.pnlBankStatus.Padding = new System.Windows.Forms.Padding(6);
            this.pnlBankStatus.Size = new System.Drawing.Size(514, 284);
            this.pnlBankStatus.TabIndex = 0;
            this.pnlBankStatus.WrapContents = false;
            // 
            // InitializeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackgroundImage = global::DraviTia.Properties.Resources.Background_Production;
            this.ClientSize = new System.Drawing.Size(514, 284);
            this.ControlBox = true;
            this.Controls.Add(this.pnlBankStatus);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InitializeForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Initialization";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.InitializeForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.InitializeForm_FormClosed);
            this.Shown += new System.EventHandler(this.InitializeForm_Shown);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel pnlBankStatus;
    }
}
