namespace Ipe300Utility
{
    partial class Splitter2WayForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Splitter2WayForm));
            this.btnOpenFilePath = new System.Windows.Forms.Button();
            this.labInputFile = new System.Windows.Forms.Label();
            this.txtOpenFilePath = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.grp = new System.Windows.Forms.GroupBox();
            this.txtOutFile1 = new System.Windows.Forms.TextBox();
            this.txtOutFile2 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnStart = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.stripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.stripStatusLabPercent = new System.Windows.Forms.ToolStripStatusLabel();
            this.btnClose = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.grp.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOpenFilePath
            // 
            resources.ApplyResources(this.btnOpenFilePath, "btnOpenFilePath");
            this.btnOpenFilePath.BackgroundImage = global::Ipe300Utility.Properties.Resources.ItemIcon_Buffer;
            this.btnOpenFilePath.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.btnOpenFilePath.Name = "btnOpenFilePath";
            this.btnOpenFilePath.UseVisualStyleBackColor = true;
            this.btnOpenFilePath.Click += new System.EventHandler(this.btnOpenFilePath_Click);
            // 
            // labInputFile
            // 
            resources.ApplyResources(this.labInputFile, "labInputFile");
            this.labInputFile.BackColor = System.Drawing.Color.Transparent;
            this.labInputFile.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.labInputFile.Name = "labInputFile";
            // 
            // txtOpenFilePath
            // 
            resources.ApplyResources(this.txtOpenFilePath, "txtOpenFilePath");
            this.txtOpenFilePath.ForeColor = System.Drawing.Color.FromArgb(3, 110, 183);
            this.txtOpenFilePath.Name = "txtOpenFilePath";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Controls.Add(this.radioButton2);
            this.groupBox1.Controls.Add(this.radioButton1);
            this.groupBox1.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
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
            // grp
            // 
            resources.ApplyResources(this.grp, "grp");
            this.grp.BackColor = System.Drawing.Color.Transparent;
            this.grp.Controls.Add(this.txtOutFile1);
            this.grp.Controls.Add(this.txtOutFile2);
            this.grp.Controls.Add(this.label1);
            this.grp.Controls.Add(this.label2);
            this.grp.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.grp.Name = "grp";
            this.grp.TabStop = false;
            // 
            // txtOutFile1
            // 
            resources.ApplyResources(this.txtOutFile1, "txtOutFile1");
            this.txtOutFile1.ForeColor = System.Drawing.Color.FromArgb(3, 110, 183);
            this.txtOutFile1.Name = "txtOutFile1";
            // 
            // txtOutFile2
            // 
            resources.ApplyResources(this.txtOutFile2, "txtOutFile2");
            this.txtOutFile2.ForeColor = System.Drawing.Color.FromArgb(3, 110, 183);
            this.txtOutFile2.Name = "txtOutFile2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.label2.Name = "label2";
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
            // Splitter2WayForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BackgroundImage = global::Ipe300Utility.Properties.Resources.Utility_Background;
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.grp);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.txtOpenFilePath);
            this.Controls.Add(this.labInputFile);
            this.Controls.Add(this.btnOpenFilePath);
            this.ForeColor = System.Drawing.Color.FromArgb(3, 110, 183);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Splitter2WayForm";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Splitter2WayForm_KeyDown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.grp.ResumeLayout(false);
            this.grp.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnOpenFilePath;
        private System.Windows.Forms.Label labInputFile;
        private System.Windows.Forms.TextBox txtOpenFilePath;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.GroupBox grp;
        private System.Windows.Forms.TextBox txtOutFile1;
        private System.Windows.Forms.TextBox txtOutFile2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripProgressBar stripProgressBar;
        private System.Windows.Forms.ToolStripStatusLabel stripStatusLabPercent;
        private System.Windows.Forms.Button btnClose;
    }
}
