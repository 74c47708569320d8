namespace CynoDex
{
    partial class SwitchJoblitePasswordForm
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
            this.txtSwitchPassword = new System.Windows.Forms.TextBox();
            this.txtJobliteName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lblBaseJob = new System.Windows.Forms.Label();
            this.cbxPopupFunc = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnConfirm
            // 
            this.btnConfirm.Location = new System.Drawing.Point(69, 213);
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
            this.chkDontPassword.Location = new System.Drawing.Point(13, 136);
            this.chkDontPassword.Name = "chkDontPassword";
            this.chkDontPassword.Size = new System.Drawing.Size(274, 21);
            this.chkDontPassword.TabIndex = 3;
            this.chkDontPassword.Text = "Don't creat password for switch joblite";
            this.chkDontPassword.UseVisualStyleBackColor = true;
            this.chkDontPassword.CheckedChanged += new System.EventHandler(this.chkDontPassword_CheckedChanged);
            // 
            // lblJobType
            // 
            this.lblJobType.AutoSize = true;
            this.lblJobType.Location = new System.Drawing.Point(10, 95);
            this.lblJobType.Name = "lblJobType";
            this.lblJobType.Size = new System.Drawing.Size(169, 17);
            this.lblJobType.TabIndex = 4;
            this.lblJobType.Text = "Switch joblite password :";
            // 
            // txtSwitchPassword
            // 
            this.txtSwitchPassword.Enabled = false;
            this.txtSwitchPassword.Location = new System.Drawing.Point(183, 92);
            this.txtSwitchPassword.Name = "txtSwitchPassword";
            this.txtSwitchPassword.Size = new System.Drawing.Size(244, 25);
            this.txtSwitchPassword.TabIndex = 5;
            // 
            // txtJobliteName
            // 
            this.txtJobliteName.Location = new System.Drawing.Point(115, 51);
            this.txtJobliteName.Name = "txtJobliteName";
            this.txtJobliteName.Size = new System.Drawing.Size(244, 25);
            this.txtJobliteName.TabIndex = 7;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 54);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(98, 17);
            this.label1.TabIndex = 6;
            this.label1.Text = "Joblite name :";
            // 
            // lblBaseJob
            // 
            this.lblBaseJob.AutoSize = true;
            this.lblBaseJob.Location = new System.Drawing.Point(11, 19);
            this.lblBaseJob.Name = "lblBaseJob";
            this.lblBaseJob.Size = new System.Drawing.Size(97, 17);
            this.lblBaseJob.TabIndex = 8;
            this.lblBaseJob.Text = "Base on Job :";
            // 
            // cbxPopupFunc
            // 
            this.cbxPopupFunc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxPopupFunc.FormattingEnabled = true;
            this.cbxPopupFunc.Location = new System.Drawing.Point(135, 174);
            this.cbxPopupFunc.Name = "cbxPopupFunc";
            this.cbxPopupFunc.Size = new System.Drawing.Size(121, 25);
            this.cbxPopupFunc.TabIndex = 9;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 177);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(117, 17);
            this.label3.TabIndex = 10;
            this.label3.Text = "Pop up function :";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(269, 213);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 33);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // SwitchJoblitePasswordForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(442, 260);
            this.ControlBox = false;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cbxPopupFunc);
            this.Controls.Add(this.lblBaseJob);
            this.Controls.Add(this.txtJobliteName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtSwitchPassword);
            this.Controls.Add(this.lblJobType);
            this.Controls.Add(this.chkDontPassword);
            this.Controls.Add(this.btnConfirm);
            this.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SwitchJoblitePasswordForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Creat Joblite ";
            this.Load += new System.EventHandler(this.SwitchJoblitePasswordForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnConfirm;
        private System.Windows.Forms.CheckBox chkDontPassword;
        private System.Windows.Forms.Label lblJobType;
        private System.Windows.Forms.TextBox txtSwitchPassword;
        private System.Windows.Forms.TextBox txtJobliteName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblBaseJob;
        private System.Windows.Forms.ComboBox cbxPopupFunc;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnCancel;
    }
}
