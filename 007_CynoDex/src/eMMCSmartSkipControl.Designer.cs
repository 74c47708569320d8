namespace CynoDex
{
    partial class eMMCSmartSkipControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(eMMCSmartSkipControl));
            this.seperateLine = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.ckbSmartSkip = new System.Windows.Forms.CheckBox();
            this.ckbEnhance = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // seperateLine
            // 
            resources.ApplyResources(this.seperateLine, "seperateLine");
            this.seperateLine.BackColor = System.Drawing.Color.Gray;
            this.seperateLine.ForeColor = System.Drawing.Color.FromArgb(112, 113, 112);
            this.seperateLine.Name = "seperateLine";
            this.toolTip1.SetToolTip(this.seperateLine, resources.GetString("seperateLine.ToolTip"));
            // 
            // ckbSmartSkip
            // 
            resources.ApplyResources(this.ckbSmartSkip, "ckbSmartSkip");
            this.ckbSmartSkip.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.ckbSmartSkip.Name = "ckbSmartSkip";
            this.toolTip1.SetToolTip(this.ckbSmartSkip, resources.GetString("ckbSmartSkip.ToolTip"));
            this.ckbSmartSkip.UseVisualStyleBackColor = true;
            this.ckbSmartSkip.CheckedChanged += new System.EventHandler(this.ckbSmartSkip_CheckedChanged);
            // 
            // ckbEnhance
            // 
            this.ckbEnhance.AutoSize = true;
            this.ckbEnhance.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ckbEnhance.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.ckbEnhance.Location = new System.Drawing.Point(146, 4);
            this.ckbEnhance.Name = "ckbEnhance";
            this.ckbEnhance.Size = new System.Drawing.Size(330, 22);
            this.ckbEnhance.TabIndex = 36;
            this.ckbEnhance.Text = "Use all userdata area as Enhanced memory";
            this.ckbEnhance.UseVisualStyleBackColor = true;
            this.ckbEnhance.CheckedChanged += new System.EventHandler(this.ckbEnhance_CheckedChanged);
            // 
            // eMMCSmartSkipControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.ckbEnhance);
            this.Controls.Add(this.ckbSmartSkip);
            this.Controls.Add(this.seperateLine);
            this.Name = "eMMCSmartSkipControl";
            this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label seperateLine;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.CheckBox ckbSmartSkip;
        private System.Windows.Forms.CheckBox ckbEnhance;
    }
}
