namespace CynoDex
{
    partial class JobEditPasswordForm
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
            this.chkDontPassword = new System.Windows.Forms.CheckBox();
            this.lblJobType = new System.Windows.Forms.Label();
            this.txtEditJobPassword = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // btnConfirm
            // 
            this.btnConfirm.Location = new System.Drawing.Point(178, 91);
            this.btnConfirm.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new System.Drawing.Size(100, 33);
            this.btnConfirm.TabIndex = 2;
            this.btnConfirm.Text = "Confirm";
            this.btnConfirm.UseVisualStyleBackColor = true;
            this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
            // 
            // chkDontPassword
            // 
            this.chkDontPassword.AutoSize = true;
            this.chkDontPassword.Checked = true;
            this.chkDontPassword.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDontPassword.Location = new System.Drawing.Point(13, 63);
            this.chkDontPassword.Name = "chkDontPassword";
            this.chkDontPassword.Size = new System.Drawing.Size(237, 21);
            this.chkDontPassword.TabIndex = 3;
            this.chkDontPassword.Text = "Don't creat password for edit job";
            this.chkDontPassword.UseVisualStyleBackColor = true;
            this.chkDontPassword.CheckedChanged += new System.EventHandler(this.chkDontPassword_CheckedChanged);
            // 
            // lblJobType
            // 
            this.lblJobType.AutoSize = true;
            this.lblJobType.Location = new System.Drawing.Point(10, 21);
            this.lblJobType.Name = "lblJobType";
            this.lblJobType.Size = new System.Drawing.Size(134, 17);
            this.lblJobType.TabIndex = 4;
            this.lblJobType.Text = "Job edit password :";
            // 
            // txtEditJobPassword
            // 
            this.txtEditJobPassword.Location = new System.Drawing.Point(150, 18);
            this.txtEditJobPassword.Name = "txtEditJobPassword";
            this.txtEditJobPassword.Size = new System.Drawing.Size(244, 25);
            this.txtEditJobPassword.TabIndex = 5;
            // 
            // JobEditPasswordForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(442, 138);
            this.ControlBox = false;
            this.Controls.Add(this.txtEditJobPassword);
            this.Controls.Add(this.lblJobType);
            this.Controls.Add(this.chkDontPassword);
            this.Controls.Add(this.btnConfirm);
            this.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "JobEditPasswordForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Job Password";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnConfirm;
        private System.Windows.Forms.CheckBox chkDontPassword;
        private System.Windows.Forms.Label lblJobType;
        private System.Windows.Forms.TextBox txtEditJobPassword;
    }
}
