namespace Ipe300Utility
{
    partial class Shuffler4WayForm
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Shuffler4WayForm));
            this.grp = new System.Windows.Forms.GroupBox();
            this.labInFile1 = new System.Windows.Forms.Label();
            this.txtInFile1 = new System.Windows.Forms.TextBox();
            this.btnInFile1 = new System.Windows.Forms.Button();
            this.labInFile2 = new System.Windows.Forms.Label();
            this.txtInFile2 = new System.Windows.Forms.TextBox();
            this.btnInFile2 = new System.Windows.Forms.Button();
            this.labInFile3 = new System.Windows.Forms.Label();
            this.txtInFile3 = new System.Windows.Forms.TextBox();
            this.btnInFile3 = new System.Windows.Forms.Button();
            this.labInFile4 = new System.Windows.Forms.Label();
            this.txtInFile4 = new System.Windows.Forms.TextBox();
            this.btnInFile4 = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.labSaveFile = new System.Windows.Forms.Label();
            this.txtSaveFile = new System.Windows.Forms.TextBox();
            this.btnStart = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.stripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.stripStatusLabPercent = new System.Windows.Forms.ToolStripStatusLabel();
            this.btnClose = new System.Windows.Forms.Button();
            this.grp.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // grp
            // 
            resources.ApplyResources(this.grp, "grp");
            this.grp.BackColor = System.Drawing.Color.Transparent;
            this.grp.Controls.Add(this.labInFile1);
            this.grp.Controls.Add(this.txtInFile1);
            this.grp.Controls.Add(this.btnInFile1);
            this.grp.Controls.Add(this.labInFile2);
            this.grp.Controls.Add(this.txtInFile2);
            this.grp.Controls.Add(this.btnInFile2);
            this.grp.Controls.Add(this.labInFile3);
            this.grp.Controls.Add(this.txtInFile3);
            this.grp.Controls.Add(this.btnInFile3);
            this.grp.Controls.Add(this.labInFile4);
            this.grp.Controls.Add(this.txtInFile4);
            this.grp.Controls.Add(this.btnInFile4);
            this.grp.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.grp.Name = "grp";
            this.grp.TabStop = false;
            // 
            // labInFile1
            // 
            resources.ApplyResources(this.labInFile1, "labInFile1");
            this.labInFile1.BackColor = System.Drawing.Color.Transparent;
            this.labInFile1.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.labInFile1.Name = "labInFile1";
            // 
            // txtInFile1
            // 
            resources.ApplyResources(this.txtInFile1, "txtInFile1");
            this.txtInFile1.ForeColor = System.Drawing.Color.FromArgb(3, 110, 183);
            this.txtInFile1.Name = "txtInFile1";
            // 
            // btnInFile1
            // 
            resources.ApplyResources(this.btnInFile1, "btnInFile1");
            this.btnInFile1.BackgroundImage = global::Ipe300Utility.Properties.Resources.ItemIcon_Buffer;
            this.btnInFile1.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.btnInFile1.Name = "btnInFile1";
            this.btnInFile1.UseVisualStyleBackColor = true;
            this.btnInFile1.Click += new System.EventHandler(this.btnInFile1_Click);
            // 
            // labInFile2
            // 
            resources.ApplyResources(this.labInFile2, "labInFile2");
            this.labInFile2.BackColor = System.Drawing.Color.Transparent;
            this.labInFile2.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.labInFile2.Name = "labInFile2";
            // 
            // txtInFile2
            // 
            resources.ApplyResources(this.txtInFile2, "txtInFile2");
            this.txtInFile2.ForeColor = System.Drawing.Color.FromArgb(3, 110, 183);
            this.txtInFile2.Name = "txtInFile2";
            // 
            // btnInFile2
            // 
            resources.ApplyResources(this.btnInFile2, "btnInFile2");
            this.btnInFile2.BackgroundImage = global::Ipe300Utility.Properties.Resources.ItemIcon_Buffer;
            this.btnInFile2.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.btnInFile2.Name = "btnInFile2";
            this.btnInFile2.UseVisualStyleBackColor = true;
            this.btnInFile2.Click += new System.EventHandler(this.btnInFile2_Click);
            // 
            // labInFile3
            // 
            resources.ApplyResources(this.labInFile3, "labInFile3");
            this.labInFile3.BackColor = System.Drawing.Color.Transparent;
            this.labInFile3.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.labInFile3.Name = "labInFile3";
            // 
            // txtInFile3
            // 
            resources.ApplyResources(this.txtInFile3, "txtInFile3");
            this.txtInFile3.ForeColor = System.Drawing.Color.FromArgb(3, 110, 183);
            this.txtInFile3.Name = "txtInFile3";
            // 
            // btnInFile3
            // 
            resources.ApplyResources(this.btnInFile3, "btnInFile3");
            this.btnInFile3.BackgroundImage = global::Ipe300Utility.Properties.Resources.ItemIcon_Buffer;
            this.btnInFile3.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.btnInFile3.Name = "btnInFile3";
            this.btnInFile3.UseVisualStyleBackColor = true;
            this.btnInFile3.Click += new System.EventHandler(this.btnInFile3_Click);
            // 
            // labInFile4
            // 
            resources.ApplyResources(this.labInFile4, "labInFile4");
            this.labInFile4.BackColor = System.Drawing.Color.Transparent;
            this.labInFile4.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.labInFile4.Name = "labInFile4";
            // 
            // txtInFile4
            // 
            resources.ApplyResources(this.txtInFile4, "txtInFile4");
            this.txtInFile4.ForeColor = System.Drawing.Color.FromArgb(3, 110, 183);
            this.txtInFile4.Name = "txtInFile4";
            // 
            // btnInFile4
            // 
            resources.ApplyResources(this.btnInFile4, "btnInFile4");
            this.btnInFile4.BackgroundImage = global::Ipe300Utility.Properties.Resources.ItemIcon_Buffer;
            this.btnInFile4.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.btnInFile4.Name = "btnInFile4";
            this.btnInFile4.UseVisualStyleBackColor = true;
            this.btnInFile4.Click += new System.EventHandler(this.btnInFile4_Click);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Controls.Add(this.radioButton3);
            this.groupBox1.Controls.Add(this.radioButton2);
            this.groupBox1.Controls.Add(this.radioButton1);
            this.groupBox1.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // radioButton3
            // 
            resources.ApplyResources(this.radioButton3, "radioButton3");
            this.radioButton3.ForeColor = System.Drawing.Color.FromArgb(3, 110, 183);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.TabStop = true;
            this.radioButton3.UseVisualStyleBackColor = true;
            this.radioButton3.CheckedChanged += new System.EventHandler(this.radioButton3_CheckedChanged);
            // 
            // radioButton2
            // 
            resources.ApplyResources(this.radioButton2, "radioButton2");
            this.radioButton2.ForeColor = System.Drawing.Color.FromArgb(3, 110, 183);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.TabStop = true;
            this.radioButton2.UseVisualStyleBackColor = true;
            this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            // 
            // radioButton1
            // 
            resources.ApplyResources(this.radioButton1, "radioButton1");
            this.radioButton1.ForeColor = System.Drawing.Color.FromArgb(3, 110, 183);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.TabStop = true;
            this.radioButton1.UseVisualStyleBackColor = true;
            this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // labSaveFile
            // 
            resources.ApplyResources(this.labSaveFile, "labSaveFile");
            this.labSaveFile.BackColor = System.Drawing.Color.Transparent;
            this.labSaveFile.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.labSaveFile.Name = "labSaveFile";
            // 
            // txtSaveFile
            // 
            resources.ApplyResources(this.txtSaveFile, "txtSaveFile");
            this.txtSaveFile.ForeColor = System.Drawing.Color.FromArgb(3, 110, 183);
            this.txtSaveFile.Name = "txtSaveFile";
            // 
            // btnStart
            // 
            resources.ApplyResources(this.btnStart, "btnStart");
            this.btnStart.BackgroundImage = global::Ipe300Utility.Properties.Resources.BlueButton;
            this.btnStart.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.btnStart.Name = "btnStart";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // statusStrip1
            // 
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.stripProgressBar,
            this.stripStatusLabPercent});
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.SizingGrip = false;
            // 
            // stripProgressBar
            // 
            resources.ApplyResources(this.stripProgressBar, "stripProgressBar");
            this.stripProgressBar.Name = "stripProgressBar";
            // 
            // stripStatusLabPercent
            // 
            resources.ApplyResources(this.stripStatusLabPercent, "stripStatusLabPercent");
            this.stripStatusLabPercent.Name = "stripStatusLabPercent";
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.BackgroundImage = global::Ipe300Utility.Properties.Resources.BlueButton;
            this.btnClose.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // Shuffler4WayForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BackgroundImage = global::Ipe300Utility.Properties.Resources.Utility_Background;
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.txtSaveFile);
            this.Controls.Add(this.labSaveFile);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.grp);
            this.ForeColor = System.Drawing.Color.FromArgb(3, 110, 183);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Shuffler4WayForm";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Shuffler4WayForm_KeyDown);
            this.grp.ResumeLayout(false);
            this.grp.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox grp;
        private System.Windows.Forms.Label labInFile1;
        private System.Windows.Forms.TextBox txtInFile1;
        private System.Windows.Forms.Button btnInFile1;
        private System.Windows.Forms.Label labInFile2;
        private System.Windows.Forms.TextBox txtInFile2;
        private System.Windows.Forms.Button btnInFile2;
        private System.Windows.Forms.Label labInFile3;
        private System.Windows.Forms.TextBox txtInFile3;
        private System.Windows.Forms.Button btnInFile3;
        private System.Windows.Forms.Label labInFile4;
        private System.Windows.Forms.TextBox txtInFile4;
        private System.Windows.Forms.Button btnInFile4;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton radioButton3;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.Label labSaveFile;
        private System.Windows.Forms.TextBox txtSaveFile;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripProgressBar stripProgressBar;
        private System.Windows.Forms.ToolStripStatusLabel stripStatusLabPercent;
        private System.Windows.Forms.Button btnClose;
    }
}
