/*
 * Dialog that gathers what is needed to create a joblite from a job: its name, an optional switch
 * password and the function to pop up. Load fills the function list. Confirm validates and cleans
 * the name, writes the password and function choice to the shared JobManager, and sets
 * CreatJoblite, which stays false when Cancel is used. The caller then reads the cleaned name
 * through getJobliteName.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace CynoDex
{
    public partial class SwitchJoblitePasswordForm : Form
    {
        private ProductionController _controller;
        /// <summary>
        /// This flag lets a caller tell Confirm from Cancel after the dialog closes.
        /// </summary>
        private bool _creatJoblite = false;
        public bool CreatJoblite
        {
            get { return _creatJoblite; }
        }

        public SwitchJoblitePasswordForm(ProductionController controller, string JobName)
        {
            InitializeComponent();

            _controller = controller;

            // Only the file name is appended to the designer text, so "Base on Job :" plus
            // C:\jobs\A.job2 shows A.job2.
            lblBaseJob.Text += Path.GetFileName(JobName);
        }

        private void SwitchJoblitePasswordForm_Load(object sender, EventArgs e)
        {

            foreach (Ipe300Common.ProgramFunction ptf in _controller.ProjectManager.CurrentProject.ProgramFunctionTable.ProgramFunctionList)
            {
                cbxPopupFunc.Items.Add(ptf.Name);

                // A function named auto in any letter case is preselected. If several match, the
                // last one wins; if none does, the list starts with no selection.
                if (ptf.Name.ToLower() == "auto")
                    cbxPopupFunc.SelectedItem = ptf.Name;
            }


        }

        private void btnConfirm_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtJobliteName.Text))
            {
                MessageBox.Show("Please enter your joblite name!");
                return;
            }
            // The length limit is checked before cleaning, and the cleaning steps below never make
            // the name longer.
            if (txtJobliteName.Text.Length > 245)
            {
                MessageBox.Show("Your joblite name is too long!");
                return;
            }

            // Trailing dots are trimmed, so "line A.." becomes "line A".
            if (txtJobliteName.Text.EndsWith("."))
                txtJobliteName.Text = Regex.Replace(txtJobliteName.Text, @"\.+$", "");

            //Eliminated invalid characters
            foreach (char invalidFileNameChar in Path.GetInvalidFileNameChars())
            {
                // Each invalid file name character becomes an underscore, so "a/b" gives "a_b".
                // Writing the result back to the box makes getJobliteName return the cleaned name.
                txtJobliteName.Text = txtJobliteName.Text.Replace(invalidFileNameChar, '_');
            }

            if (chkDontPassword.Checked)
            {
                _controller.JobManager.SwtichJoblite = false;
                _controller.JobManager.SwtichJoblitePassword = "";
            }
            else
            {
                _controller.JobManager.SwtichJoblite = true;
                _controller.JobManager.SwtichJoblitePassword = txtSwitchPassword.Text;
            }

            // This takes the selected text, which is empty when no function was preselected or
            // chosen.
            _controller.JobManager.PopupFuntionForm = cbxPopupFunc.Text;


            _creatJoblite = true;

            this.Close();
        }

        public string getJobliteName()
        {
            return txtJobliteName.Text;
        }

        private void chkDontPassword_CheckedChanged(object sender, EventArgs e)
        {
            if (chkDontPassword.Checked)
            {
                txtSwitchPassword.Text = "";
                txtSwitchPassword.Enabled = false;
            }
            else
            {
                txtSwitchPassword.Enabled = true;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
