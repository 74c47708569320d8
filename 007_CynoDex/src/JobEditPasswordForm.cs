/*
 * Small modal dialog that records on the shared JobManager whether editing a job needs a password,
 * and what that password is. Confirm copies the checkbox and text box state across and closes the
 * dialog.
 */
using System;
using System.Windows.Forms;

namespace CynoDex
{
    public partial class JobEditPasswordForm : Form
    {
        private ProductionController _controller;

        public JobEditPasswordForm(ProductionController controller)
        {
            InitializeComponent();

            _controller = controller;

            // The checkbox starts checked in the designer, so the password box is disabled to
            // match until the box is unticked.
            this.txtEditJobPassword.Enabled = false;
        }

        private void btnConfirm_Click(object sender, EventArgs e)
        {
            if (this.chkDontPassword.Checked)
            {
                _controller.JobManager.EditJob = false;
                _controller.JobManager.EditJobPassword = "";
            }
            else
            {
                _controller.JobManager.EditJob = true;
                _controller.JobManager.EditJobPassword = this.txtEditJobPassword.Text;
            }
            this.Close();
        }

        private void chkDontPassword_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chkDontPassword.Checked)
            {
                // Re-ticking the box clears any typed password, so a stale value can't be saved
                // later.
                this.txtEditJobPassword.Text = "";
                this.txtEditJobPassword.Enabled = false;
            }
            else
            {
                this.txtEditJobPassword.Enabled = true;
            }
        }
    }
}
