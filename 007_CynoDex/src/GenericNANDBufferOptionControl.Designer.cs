namespace CynoDex
{
    partial class GenericNANDBufferOptionControl
    {
        private System.Windows.Forms.FlowLayoutPanel pnlBufferItem;
        private System.Windows.Forms.OpenFileDialog openUserDataDialog;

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
            this.pnlBufferItem = new System.Windows.Forms.FlowLayoutPanel();
            this.openUserDataDialog = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // pnlBufferItem
            // 
            this.pnlBufferItem.AutoScroll = true;
            this.pnlBufferItem.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBufferItem.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlBufferItem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.pnlBufferItem.Location = new System.Drawing.Point(0, 0);
            this.pnlBufferItem.Margin = new System.Windows.Forms.Padding(0);
            this.pnlBufferItem.Name = "pnlBufferItem";
            this.pnlBufferItem.Size = new System.Drawing.Size(500, 268);
            this.pnlBufferItem.TabIndex = 1173;
            // 
            // openUserDataDialog
            // 
            this.openUserDataDialog.DefaultExt = "\"*.bin\"";
            this.openUserDataDialog.Filter = "Binary files (*.bin)|*.bin";
            this.openUserDataDialog.InitialDirectory = "C:\\\\";
            this.openUserDataDialog.RestoreDirectory = true;
            // 
            // GenericNANDBufferOptionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pnlBufferItem);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "GenericNANDBufferOptionControl";
            this.Size = new System.Drawing.Size(500, 268);
            this.ResumeLayout(false);
        }
    }
}
