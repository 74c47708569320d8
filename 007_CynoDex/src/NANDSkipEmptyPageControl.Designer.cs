namespace CynoDex
{
    partial class NANDSkipEmptyPageControl
    {
        private System.Windows.Forms.CheckBox ckbSkipEmptyPage;
        private System.Windows.Forms.Label seperateLine;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NANDSkipEmptyPageControl));
            this.ckbSkipEmptyPage = new System.Windows.Forms.CheckBox();
            this.seperateLine = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // ckbSkipEmptyPage
            // 
            resources.ApplyResources(this.ckbSkipEmptyPage, "ckbSkipEmptyPage");
            this.ckbSkipEmptyPage.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.ckbSkipEmptyPage.Name = "ckbSkipEmptyPage";
            this.ckbSkipEmptyPage.UseVisualStyleBackColor = true;
            this.ckbSkipEmptyPage.CheckedChanged += new System.EventHandler(this.ckbSkipEmptyPage_CheckedChanged);
            // 
            // seperateLine
            // 
            this.seperateLine.BackColor = System.Drawing.Color.Gray;
            resources.ApplyResources(this.seperateLine, "seperateLine");
            this.seperateLine.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(112)))), ((int)(((byte)(113)))), ((int)(((byte)(112)))));
            this.seperateLine.Name = "seperateLine";
            // 
            // NANDSkipEmptyPageControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.seperateLine);
            this.Controls.Add(this.ckbSkipEmptyPage);
            this.Name = "NANDSkipEmptyPageControl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
