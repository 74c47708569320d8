/*
 * Dialog that lets the user pick a joblite stored beside the current job, or go back to the
 * original job, and applies that choice to the shared JobManager. On load it scans the job's
 * folder and lists each joblite by the part of its file name after the job's base name, then adds
 * an "original job" entry. Confirm either restores the original setting files in the project
 * folder or loads the chosen joblite, checks its GUID against the job and, when a switch password
 * is set, hands over to JobEnterPasswordForm. Cancel only removes the joblite setting file.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.IO;

namespace CynoDex
{ 
    public partial class SwitchJobliteForm : Form
    {
        private ProductionController _controller;

        public SwitchJobliteForm(ProductionController controller)
        {
            InitializeComponent();

            _controller = controller;
        }

        private void btnConfirm_Click(object sender, EventArgs e)
        {
            // This matches the entry that Load appends after the scanned joblites.
            if (cbxJobliteList.Text == "original job")
            {
                _controller.JobManager.SwitchFunctionForm = true;

                _controller.JobManager.CurrentJobTitle = string.Empty;

                // Both target files are deleted first because File.Copy without overwrite throws
                // when the destination already exists.
                if (File.Exists(Ipe300Common.IpeInfo.CurrentProjectFolderPath + Ipe300Common.Properties.Settings.Default.JobliteSettingFileName))
                    File.Delete(Ipe300Common.IpeInfo.CurrentProjectFolderPath + Ipe300Common.Properties.Settings.Default.JobliteSettingFileName);
                if (File.Exists(Ipe300Common.IpeInfo.CurrentProjectFolderPath + "DriverliteSetting.xml"))
                    File.Delete(Ipe300Common.IpeInfo.CurrentProjectFolderPath + "DriverliteSetting.xml");

                File.Copy(Ipe300Common.IpeInfo.CurrentProjectFolderPath + "JobSetting_original.xml", Ipe300Common.IpeInfo.CurrentProjectFolderPath + Ipe300Common.Properties.Settings.Default.JobliteSettingFileName);
                // The driver file is restored only when its original copy exists; otherwise
                // DriverliteSetting.xml stays deleted.
                if (File.Exists(Ipe300Common.IpeInfo.CurrentProjectFolderPath + "DriverSetting_original.xml"))
                   File.Copy(Ipe300Common.IpeInfo.CurrentProjectFolderPath + "DriverSetting_original.xml", Ipe300Common.IpeInfo.CurrentProjectFolderPath + "DriverliteSetting.xml");

                this.Close();
                Ipe300Common.LogManager.write(string.Format("{0}  Switch job setting base on original job.", DateTime.Now.ToString("HH:mm:ss")));
                return;
            }

            // List items hold only the suffix after the job's base name, so swapping the extension
            // for the item rebuilds the full path: job C:\jobs\A.job2 with item _x.joblite2 gives
            // C:\jobs\A_x.joblite2.
            string jobliteFileName = _controller.CurrentDriverManager.CurrnetDriver.JobFilePath.Replace(".job2", cbxJobliteList.Text);

            _controller.JobManager.loadJobliteFile(jobliteFileName);

            // The title is set before the GUID check, so it stays set even when the joblite is
            // rejected.
            _controller.JobManager.CurrentJobTitle = cbxJobliteList.Text;

            // On a mismatch the dialog stays open, so another joblite can be picked.
            if (_controller.JobManager.JobGuid != _controller.JobManager.JobliteGuid)
            {
                MessageBox.Show("Your joblite is not compatible with job!");
                Ipe300Common.LogManager.write(string.Format("{0}  Guid between job and joblite is different.", DateTime.Now.ToString("HH:mm:ss")));
            }
            else
            {
                // With a switch password set, the password dialog runs modally, and this form
                // closes only after that dialog returns.
                if (_controller.JobManager.SwtichJoblite)
                {
                    JobEnterPasswordForm jobEditForm = new JobEnterPasswordForm(_controller, true);
                    jobEditForm.ShowDialog();
                    this.Close();
                    Ipe300Common.LogManager.write(string.Format("{0}  Switch job setting base {1} joblite.", DateTime.Now.ToString("HH:mm:ss"), cbxJobliteList.Text));
                }
                else
                {
                    _controller.JobManager.SwitchFunctionForm = true;

                    this.Close();
                    Ipe300Common.LogManager.write(string.Format("{0}  Switch job setting base {1} joblite.", DateTime.Now.ToString("HH:mm:ss"), cbxJobliteList.Text));
                }
            }
        }

        private void SwitchJobliteForm_Load(object sender, EventArgs e)
        {
            string sJobFilePath = _controller.CurrentDriverManager.CurrnetDriver.JobFilePath;
            string sPath = Path.GetDirectoryName(sJobFilePath);

            lblJobName.Text = Path.GetFileName(sJobFilePath);
            List<string> sJobliteFileName = new List<string>();

            // Directory.GetFiles returns full paths, so the containment test below also looks at
            // the folder part of each path.
            foreach (string jobName in Directory.GetFiles(sPath))
            {
                if (jobName.Contains(".joblite2") && jobName.Contains(Path.GetFileNameWithoutExtension(sJobFilePath)))
                {
                    sJobliteFileName.Add(jobName);
                    string baseName = Path.GetFileNameWithoutExtension(sJobFilePath);
                    string fileName = Path.GetFileName(jobName);
                    // The index is taken in the bare file name. A base name that appears only in
                    // the folder path gives -1, so that file is counted but not listed.
                    int index = fileName.IndexOf(baseName);

                    if (index >= 0)
                        cbxJobliteList.Items.Add(fileName.Substring(index + baseName.Length));
                }
            }

            // Closing from Load ends the dialog at once when the folder holds no joblite.
            if (sJobliteFileName.Count == 0)
            {
                MessageBox.Show("There is no joblite in the job folder");
                this.Close();
            }
            else
            {
                // SelectedIndex is set before "original job" is added, so the first scanned
                // joblite is preselected and the original entry is always last.
                cbxJobliteList.SelectedIndex = 0;
                cbxJobliteList.Items.Add("original job");
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Only the joblite setting file is removed here; DriverliteSetting.xml is left in
            // place.
            if (File.Exists(Ipe300Common.IpeInfo.CurrentProjectFolderPath + Ipe300Common.Properties.Settings.Default.JobliteSettingFileName))
                File.Delete(Ipe300Common.IpeInfo.CurrentProjectFolderPath + Ipe300Common.Properties.Settings.Default.JobliteSettingFileName);

            this.Close();
        }
    }
}
