namespace CynoDex
{
    partial class SwitchJobliteForm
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
            this.btnConfirm = new System.Windows.Forms.Button();
            this.lblJobType = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cbxJobliteList = new System.Windows.Forms.ComboBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblJobName = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnConfirm
            // 
            this.btnConfirm.Location = new System.Drawing.Point(65, 94);
            this.btnConfirm.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new System.Drawing.Size(100, 33);
            this.btnConfirm.TabIndex = 2;
            this.btnConfirm.Text = "Confirm";
            this.btnConfirm.UseVisualStyleBackColor = true;
            this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
            // 
            // lblJobType
            // 
            this.lblJobType.AutoSize = true;
            this.lblJobType.Location = new System.Drawing.Point(10, 58);
            this.lblJobType.Name = "lblJobType";
            this.lblJobType.Size = new System.Drawing.Size(84, 17);
            this.lblJobType.TabIndex = 4;
            this.lblJobType.Text = "Joblite List :";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 17);
            this.label1.TabIndex = 6;
            this.label1.Text = "Job name :";
            // 
            // cbxJobliteList
            // 
            this.cbxJobliteList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxJobliteList.FormattingEnabled = true;
            this.cbxJobliteList.Location = new System.Drawing.Point(100, 55);
            this.cbxJobliteList.Name = "cbxJobliteList";
            this.cbxJobliteList.Size = new System.Drawing.Size(286, 25);
            this.cbxJobliteList.TabIndex = 7;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(260, 94);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 33);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblJobName
            // 
            this.lblJobName.AutoSize = true;
            this.lblJobName.Location = new System.Drawing.Point(97, 17);
            this.lblJobName.Name = "lblJobName";
            this.lblJobName.Size = new System.Drawing.Size(0, 17);
            this.lblJobName.TabIndex = 11;
            // 
            // SwitchJobliteForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(442, 139);
            this.ControlBox = false;
            this.Controls.Add(this.lblJobName);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.cbxJobliteList);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblJobType);
            this.Controls.Add(this.btnConfirm);
            this.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SwitchJobliteForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Switch Joblite";
            this.Load += new System.EventHandler(this.SwitchJobliteForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnConfirm;
        private System.Windows.Forms.Label lblJobType;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbxJobliteList;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblJobName;
    }
}
