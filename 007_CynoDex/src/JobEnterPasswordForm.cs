using System;
using System.Windows.Forms;

namespace CynoDex
{
    /// <summary>
    /// Asks for the password set with JobEditPasswordForm (edit job) or SwitchJoblitePasswordForm
    /// (switch joblite). A right password sets ReleaseFunction (edit) or SwitchFunctionForm
    /// (joblite) on the job manager; a wrong one leaves both as they were.
    /// </summary>
    public partial class JobEnterPasswordForm : Form
    {
        private ProductionController _controller;
        private bool _joblite;

        public JobEnterPasswordForm(ProductionController controller, bool joblite)
        {
            InitializeComponent();

            _controller = controller;
            _joblite = joblite;

            if (_joblite)
            {
                Text = "Switch Joblite Password";
                lblJobType.Text = "Joblite password :";
            }
        }

        /// <summary>
        /// A job saved without an edit password opens for editing with any entry.
        /// </summary>
        private bool checkPassword(string password)
        {
            if (_joblite)
                return password == (_controller.JobManager.SwtichJoblitePassword ?? "");

            return !_controller.JobManager.EditJob || password == (_controller.JobManager.EditJobPassword ?? "");
        }

        private void btnConfirm_Click(object sender, EventArgs e)
        {
            if (!checkPassword(txtPassword.Text))
            {
                lblMessage.Text = "Password is incorrect!";
                txtPassword.SelectAll();
                txtPassword.Focus();
                return;
            }

            if (_joblite)
                _controller.JobManager.SwitchFunctionForm = true;
            else
                _controller.JobManager.ReleaseFunction = true;

            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
