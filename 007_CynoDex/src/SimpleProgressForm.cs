using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace CynoDex
{
    /// <summary>
    /// Runs the onProgressDoingWork handler on a background worker once the form is shown and
    /// closes when it returns: OK when the work ended normally, Abort when it threw.
    /// </summary>
    public partial class SimpleProgressForm : Form
    {
        public event Action<BackgroundWorker> onProgressDoingWork;

        private string _message;

        public SimpleProgressForm(string title, string message)
        {
            InitializeComponent();

            _message = message;
            Text = title;
            lblMessage.Text = message;
        }

        private void SimpleProgressForm_Shown(object sender, EventArgs e)
        {
            backgroundWorker.RunWorkerAsync();
        }

        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (onProgressDoingWork != null)
                onProgressDoingWork((BackgroundWorker)sender);
        }

        /// <summary>
        /// The work reports 0-100 and may pass a text, which is shown after the message.
        /// </summary>
        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressBar.Value = Math.Max(progressBar.Minimum, Math.Min(progressBar.Maximum, e.ProgressPercentage));
            if (e.UserState != null)
                lblMessage.Text = _message + e.UserState.ToString();
        }

        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Ipe300Common.ErrorManager.write(e.Error);
                DialogResult = DialogResult.Abort;
            }
            else
            {
                progressBar.Value = progressBar.Maximum;
                DialogResult = DialogResult.OK;
            }
        }
    }
}
