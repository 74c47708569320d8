/*
 * Runs the controller's user data processor over the current project's buffer setting and mirrors
 * its start, progress and end events on screen. The processor may raise events off the UI thread,
 * so each handler first re-invokes itself on the form's thread. Shown subscribes and then starts
 * the run. The end handler clears the busy flag and sets DialogResult. FormClosing refuses to
 * close while busy and unsubscribes once it does close.
 */
using System;
using System.Windows.Forms;
using DorreVex;

namespace DraviTia
{
    /// <summary>
    /// Runs the production controller's user data processor over the project's buffers and shows
    /// which buffer it is on and how far it got. Closes with OK when the processing succeeded and
    /// with Cancel when it failed or was cancelled.
    /// </summary>
    internal partial class UserDataProcessForm : Form
    {
        private TorvoNiaProductionController _controller;
        private UserDataProcessor _userDataProcessor;
        /// <summary>
        /// True from the start of the run until the end event is handled; while it is set,
        /// FormClosing cancels every close, so Cancel can only request a stop.
        /// </summary>
        private volatile bool _processing = false;

        internal UserDataProcessForm(TorvoNiaProductionController controller)
        {
            InitializeComponent();
            _controller = controller;
            _userDataProcessor = _controller.UserDataProcessor;
            this.Text = Ipe300Common.Properties.Resources.DataProcess;
        }

        private void UserDataProcessForm_Shown(object sender, EventArgs e)
        {
            // Subscribing comes before startProcess so the first start event is not missed.
            _userDataProcessor.OnProcessStart += UserDataProcessor_OnProcessStart;
            _userDataProcessor.OnProcessProgressChanged += UserDataProcessor_OnProcessProgressChanged;
            _userDataProcessor.OnProcessEnd += UserDataProcessor_OnProcessEnd;

            _processing = true;
            labStatus.Text = Ipe300Common.Properties.Resources.DataProcessing;
            _userDataProcessor.startProcess(_controller.ProjectManager.CurrentProject.BufferSetting);
        }

        private void UserDataProcessor_OnProcessStart(string bufferName)
        {
            if (this.InvokeRequired)
            {
                // Invoke blocks the raising thread until the UI update has run; on the UI thread
                // InvokeRequired is false and the body executes.
                this.Invoke(new Action<string>(UserDataProcessor_OnProcessStart), bufferName);
                return;
            }
            labBufferName.Text = bufferName;
            progressBar.Value = 0;
        }

        private void UserDataProcessor_OnProcessProgressChanged(string status, int progress)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<string, int>(UserDataProcessor_OnProcessProgressChanged), status, progress);
                return;
            }
            labStatus.Text = status;
            // Designer leaves the bar at its default 0..100 range, and Value throws outside it; a
            // report of 120 shows 100, and -5 shows 0.
            progressBar.Value = Math.Max(progressBar.Minimum, Math.Min(progressBar.Maximum, progress));
        }

        private void UserDataProcessor_OnProcessEnd(UserDataProcessResult result)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<UserDataProcessResult>(UserDataProcessor_OnProcessEnd), result);
                return;
            }
            // Cleared before DialogResult is set, so the close that DialogResult triggers under
            // ShowDialog is not refused by FormClosing.
            _processing = false;

            // A run that reports success after cancel was requested still ends as Cancel.
            if (result == UserDataProcessResult.Successful && !_userDataProcessor.CancelProcess)
            {
                labStatus.Text = Ipe300Common.Properties.Resources.FinishDataProcessing;
                progressBar.Value = progressBar.Maximum;
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                // A cancelled run closes silently; only a real failure shows the result's
                // description.
                if (!_userDataProcessor.CancelProcess)
                    MessageBox.Show(EnumDescriptionTypeConverter<UserDataProcessResult>.GetDescription(result), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.DialogResult = DialogResult.Cancel;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The processor stops at its next check and then reports the end, which closes the form.
            labStatus.Text = Ipe300Common.Properties.Resources.CancelDataProcessing;
            btnCancel.Enabled = false;
            _userDataProcessor.cancelProcess();
        }

        private void UserDataProcessForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_processing)
            {
                e.Cancel = true;
                return;
            }
            // Removing the handlers keeps later runs of the same processor from calling into this
            // closed form.
            _userDataProcessor.OnProcessStart -= UserDataProcessor_OnProcessStart;
            _userDataProcessor.OnProcessProgressChanged -= UserDataProcessor_OnProcessProgressChanged;
            _userDataProcessor.OnProcessEnd -= UserDataProcessor_OnProcessEnd;
        }
    }
}
