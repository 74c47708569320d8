namespace Ipe300Utility
{
    partial class HexToBinaryForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HexToBinaryForm));
            this.btnStart = new System.Windows.Forms.Button();
            this.gbxUnuseByate = new System.Windows.Forms.GroupBox();
            this.rbtnFF = new System.Windows.Forms.RadioButton();
            this.rbtn00 = new System.Windows.Forms.RadioButton();
            this.labEndAddr = new System.Windows.Forms.Label();
            this.labStartAddr = new System.Windows.Forms.Label();
            this.tbxFileEnd = new System.Windows.Forms.TextBox();
            this.tbxFileStart = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnOpenFilePath = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.txtSaveFile = new System.Windows.Forms.TextBox();
            this.txtOpenFilePath = new System.Windows.Forms.TextBox();
            this.statusStripProgress = new System.Windows.Forms.StatusStrip();
            this.stripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.stripStatuslabPercent = new System.Windows.Forms.ToolStripStatusLabel();
            this.btnClose = new System.Windows.Forms.Button();
            this.lbxFormat = new System.Windows.Forms.ListBox();
            this.label3 = new System.Windows.Forms.Label();
            this.gbxUnuseByate.SuspendLayout();
            this.statusStripProgress.SuspendLayout();
            this.SuspendLayout();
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
            // gbxUnuseByate
            // 
            resources.ApplyResources(this.gbxUnuseByate, "gbxUnuseByate");
            this.gbxUnuseByate.BackColor = System.Drawing.Color.Transparent;
            this.gbxUnuseByate.Controls.Add(this.rbtnFF);
            this.gbxUnuseByate.Controls.Add(this.rbtn00);
            this.gbxUnuseByate.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.gbxUnuseByate.Name = "gbxUnuseByate";
            this.gbxUnuseByate.TabStop = false;
            // 
            // rbtnFF
            // 
            resources.ApplyResources(this.rbtnFF, "rbtnFF");
            this.rbtnFF.ForeColor = System.Drawing.Color.FromArgb(3, 110, 183);
            this.rbtnFF.Name = "rbtnFF";
            this.rbtnFF.UseVisualStyleBackColor = true;
            this.rbtnFF.CheckedChanged += new System.EventHandler(this.rbtnFF_CheckedChanged);
            // 
            // rbtn00
            // 
            resources.ApplyResources(this.rbtn00, "rbtn00");
            this.rbtn00.Checked = true;
            this.rbtn00.ForeColor = System.Drawing.Color.FromArgb(3, 110, 183);
            this.rbtn00.Name = "rbtn00";
            this.rbtn00.TabStop = true;
            this.rbtn00.UseVisualStyleBackColor = true;
            this.rbtn00.CheckedChanged += new System.EventHandler(this.rbtn00_CheckedChanged);
            // 
            // labEndAddr
            // 
            resources.ApplyResources(this.labEndAddr, "labEndAddr");
            this.labEndAddr.BackColor = System.Drawing.Color.Transparent;
            this.labEndAddr.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.labEndAddr.Name = "labEndAddr";
            // 
            // labStartAddr
            // 
            resources.ApplyResources(this.labStartAddr, "labStartAddr");
            this.labStartAddr.BackColor = System.Drawing.Color.Transparent;
            this.labStartAddr.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.labStartAddr.Name = "labStartAddr";
            // 
            // tbxFileEnd
            // 
            resources.ApplyResources(this.tbxFileEnd, "tbxFileEnd");
            this.tbxFileEnd.ForeColor = System.Drawing.Color.FromArgb(3, 110, 183);
            this.tbxFileEnd.Name = "tbxFileEnd";
            // 
            // tbxFileStart
            // 
            resources.ApplyResources(this.tbxFileStart, "tbxFileStart");
            this.tbxFileStart.ForeColor = System.Drawing.Color.FromArgb(3, 110, 183);
            this.tbxFileStart.Name = "tbxFileStart";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.label1.Name = "label1";
            // 
            // btnOpenFilePath
            // 
            resources.ApplyResources(this.btnOpenFilePath, "btnOpenFilePath");
            this.btnOpenFilePath.BackgroundImage = global::Ipe300Utility.Properties.Resources.ItemIcon_Buffer;
            this.btnOpenFilePath.Name = "btnOpenFilePath";
            this.btnOpenFilePath.UseVisualStyleBackColor = true;
            this.btnOpenFilePath.Click += new System.EventHandler(this.btnOpenFilePath_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.label2.Name = "label2";
            // 
            // txtSaveFile
            // 
            resources.ApplyResources(this.txtSaveFile, "txtSaveFile");
            this.txtSaveFile.ForeColor = System.Drawing.Color.FromArgb(3, 110, 183);
            this.txtSaveFile.Name = "txtSaveFile";
            // 
            // txtOpenFilePath
            // 
            resources.ApplyResources(this.txtOpenFilePath, "txtOpenFilePath");
            this.txtOpenFilePath.ForeColor = System.Drawing.Color.FromArgb(3, 110, 183);
            this.txtOpenFilePath.Name = "txtOpenFilePath";
            // 
            // statusStripProgress
            // 
            resources.ApplyResources(this.statusStripProgress, "statusStripProgress");
            this.statusStripProgress.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.stripProgressBar,
            this.stripStatuslabPercent});
            this.statusStripProgress.Name = "statusStripProgress";
            this.statusStripProgress.SizingGrip = false;
            // 
            // stripProgressBar
            // 
            resources.ApplyResources(this.stripProgressBar, "stripProgressBar");
            this.stripProgressBar.Name = "stripProgressBar";
            this.stripProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // 
            // stripStatuslabPercent
            // 
            resources.ApplyResources(this.stripStatuslabPercent, "stripStatuslabPercent");
            this.stripStatuslabPercent.Name = "stripStatuslabPercent";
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
            // lbxFormat
            // 
            resources.ApplyResources(this.lbxFormat, "lbxFormat");
            this.lbxFormat.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbxFormat.ForeColor = System.Drawing.Color.FromArgb(3, 110, 183);
            this.lbxFormat.FormattingEnabled = true;
            this.lbxFormat.Name = "lbxFormat";
            this.lbxFormat.SelectedIndexChanged += new System.EventHandler(this.lbxFormat_SelectedIndexChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.label3.Name = "label3";
            // 
            // HexToBinaryForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BackgroundImage = global::Ipe300Utility.Properties.Resources.Utility_Background;
            this.Controls.Add(this.labEndAddr);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.labStartAddr);
            this.Controls.Add(this.lbxFormat);
            this.Controls.Add(this.tbxFileEnd);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.tbxFileStart);
            this.Controls.Add(this.statusStripProgress);
            this.Controls.Add(this.txtOpenFilePath);
            this.Controls.Add(this.txtSaveFile);
            this.Controls.Add(this.btnOpenFilePath);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.gbxUnuseByate);
            this.Controls.Add(this.btnStart);
            this.ForeColor = System.Drawing.Color.FromArgb(3, 110, 183);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HexToBinaryForm";
            this.Load += new System.EventHandler(this.HexToBinaryForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.HexToBinaryForm_KeyDown);
            this.gbxUnuseByate.ResumeLayout(false);
            this.gbxUnuseByate.PerformLayout();
            this.statusStripProgress.ResumeLayout(false);
            this.statusStripProgress.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.GroupBox gbxUnuseByate;
        private System.Windows.Forms.RadioButton rbtnFF;
        private System.Windows.Forms.RadioButton rbtn00;
        private System.Windows.Forms.TextBox tbxFileEnd;
        private System.Windows.Forms.TextBox tbxFileStart;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnOpenFilePath;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtSaveFile;
        private System.Windows.Forms.TextBox txtOpenFilePath;
        private System.Windows.Forms.Label labEndAddr;
        private System.Windows.Forms.Label labStartAddr;
        private System.Windows.Forms.ToolStripProgressBar stripProgressBar;
        private System.Windows.Forms.ToolStripStatusLabel stripStatuslabPercent;
        private System.Windows.Forms.StatusStrip statusStripProgress;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.ListBox lbxFormat;
        private System.Windows.Forms.Label label3;
    }
}
