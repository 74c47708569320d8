namespace CynoDex
{
    partial class NANDFormatControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NANDFormatControl));
            this.label1 = new System.Windows.Forms.Label();
            this.ToolTipFilePath = new System.Windows.Forms.ToolTip(this.components);
            this.cbbNANDFormat = new System.Windows.Forms.ComboBox();
            this.pnlFormat = new System.Windows.Forms.TableLayoutPanel();
            this.pnlFormat.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.label1.Name = "label1";
            // 
            // cbbNANDFormat
            // 
            resources.ApplyResources(this.cbbNANDFormat, "cbbNANDFormat");
            this.cbbNANDFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbNANDFormat.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.cbbNANDFormat.FormattingEnabled = true;
            this.cbbNANDFormat.Name = "cbbNANDFormat";
            this.cbbNANDFormat.SelectedIndexChanged += new System.EventHandler(this.cbbNANDFormat_SelectedIndexChanged);
            // 
            // pnlFormat
            // 
            resources.ApplyResources(this.pnlFormat, "pnlFormat");
            this.pnlFormat.Controls.Add(this.cbbNANDFormat, 1, 0);
            this.pnlFormat.Controls.Add(this.label1, 0, 0);
            this.pnlFormat.Name = "pnlFormat";
            // 
            // NANDFormatControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pnlFormat);
            this.Name = "NANDFormatControl";
            this.pnlFormat.ResumeLayout(false);
            this.pnlFormat.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
