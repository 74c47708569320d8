namespace DraviTia {
	partial class ReadForm {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReadForm));
			this.pnlFunction = new System.Windows.Forms.Panel();
			this.pnlItems = new System.Windows.Forms.FlowLayoutPanel();
			this.labFunction = new System.Windows.Forms.Label();
			this.pnlBankStatus = new System.Windows.Forms.Panel();
			this.btnRun = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.labChecksum = new System.Windows.Forms.Label();
			this.btnClose = new System.Windows.Forms.Button();
			this.chbCalculateChecksum = new System.Windows.Forms.CheckBox();
			this.pnlFunction.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlFunction
			// 
			resources.ApplyResources(this.pnlFunction, "pnlFunction");
			this.pnlFunction.BackColor = System.Drawing.Color.Transparent;
			this.pnlFunction.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pnlFunction.Controls.Add(this.pnlItems);
			this.pnlFunction.Controls.Add(this.labFunction);
			this.pnlFunction.Name = "pnlFunction";
			// 
			// pnlItems
			// 
			resources.ApplyResources(this.pnlItems, "pnlItems");
			this.pnlItems.Name = "pnlItems";
			// 
			// labFunction
			// 
			resources.ApplyResources(this.labFunction, "labFunction");
			this.labFunction.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(71)))), ((int)(((byte)(165)))), ((int)(((byte)(160)))));
			this.labFunction.ForeColor = System.Drawing.Color.White;
			this.labFunction.Name = "labFunction";
			// 
			// pnlBankStatus
			// 
			resources.ApplyResources(this.pnlBankStatus, "pnlBankStatus");
			this.pnlBankStatus.BackColor = System.Drawing.Color.Transparent;
			this.pnlBankStatus.Name = "pnlBankStatus";
			// 
			// btnRun
			// 
			resources.ApplyResources(this.btnRun, "btnRun");
			this.btnRun.BackgroundImage = global::DraviTia.Properties.Resources.Button_Green;
			this.btnRun.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
			this.btnRun.Name = "btnRun";
			this.btnRun.UseVisualStyleBackColor = true;
			this.btnRun.Click += new System.EventHandler(this.btnRun_Click);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
			this.label1.Name = "label1";
			// 
			// labChecksum
			// 
			resources.ApplyResources(this.labChecksum, "labChecksum");
			this.labChecksum.BackColor = System.Drawing.Color.Transparent;
			this.labChecksum.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
			this.labChecksum.Name = "labChecksum";
			// 
			// btnClose
			// 
			resources.ApplyResources(this.btnClose, "btnClose");
			this.btnClose.BackgroundImage = global::DraviTia.Properties.Resources.Button_Green;
			this.btnClose.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
			this.btnClose.Name = "btnClose";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// chbCalculateChecksum
			// 
			resources.ApplyResources(this.chbCalculateChecksum, "chbCalculateChecksum");
			this.chbCalculateChecksum.BackColor = System.Drawing.Color.Transparent;
			this.chbCalculateChecksum.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
			this.chbCalculateChecksum.Name = "chbCalculateChecksum";
			this.chbCalculateChecksum.UseVisualStyleBackColor = false;
			// 
			// ReadForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackgroundImage = global::DraviTia.Properties.Resources.Background_Production;
			this.Controls.Add(this.chbCalculateChecksum);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.labChecksum);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnRun);
			this.Controls.Add(this.pnlFunction);
			this.Controls.Add(this.pnlBankStatus);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ReadForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CopyMasterForm_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CopyMasterForm_FormClosed);
			this.Load += new System.EventHandler(this.ReadMasterForm_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ReadForm_KeyDown);
			this.pnlFunction.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Panel pnlFunction;
		private System.Windows.Forms.FlowLayoutPanel pnlItems;
		private System.Windows.Forms.Label labFunction;
		private System.Windows.Forms.Panel pnlBankStatus;
		private System.Windows.Forms.Button btnRun;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label labChecksum;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.CheckBox chbCalculateChecksum;
	}
}
