/*
 * Shows a dialog that follows a job-file save driven by the controller's JobManager, mirroring the
 * load dialog. The begin, progress and end events update a label and a progress bar, and each
 * handler first marshals itself onto the UI thread. The end event carries a SaveJobResult. Success
 * changes the label, the two user-data failures show an error box, and any other value throws. The
 * dialog then closes, as modal OK or by hiding. A finished flag read in Shown covers a save that
 * ended before the form was displayed.
 */
using Ipe300Common.BLL.Logger;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace CynoDex
{
    public class SaveJobFileForm : Form
    {
        ProductionController _controller;
        private Label labState;
        private Button btnCancel;
        private ProgressBar progressBar;
        /// <summary>
        /// Set only after the end event has handled a known result. Shown checks it to close a
        /// dialog that appears too late.
        /// </summary>
        private volatile bool _saveJobFinished = false;
        private IContainer components = null;

        public SaveJobFileForm(ProductionController controller)
        {
            InitializeComponent();
            _controller = controller;

            // Handlers are removed in Dispose. Events raised before construction are missed.
            _controller.JobManager.OnSaveJobBegin += jobManager_OnSaveJobBegin;
            _controller.JobManager.OnSaveJobProgressChanged += jobManager_OnSaveJobProgressChanged;
            _controller.JobManager.OnSaveJobEnd += jobManager_OnSaveJobEnd;
        }

        private void SaveJobFileForm_Shown(object sender, EventArgs e)
        {
            // Same close path as the end handler: OK for a modal dialog, Hide otherwise.
            if (_saveJobFinished)
                if (Modal) DialogResult = DialogResult.OK; else Hide();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            _controller.cancelSaveJobFile();
        }

        private void jobManager_OnSaveJobBegin()
        {
            // Invoke blocks the raising thread while this method runs again on the UI thread.
            if (InvokeRequired)
                Invoke(new Action(jobManager_OnSaveJobBegin));
            else
            {
                labState.Text = "Job file is saving...";
            }
        }

        private void jobManager_OnSaveJobProgressChanged(string state, int progress)
        {
            if (InvokeRequired)
                Invoke(new Action<string, int>(jobManager_OnSaveJobProgressChanged), state, progress);
            else
            {
                labState.Text = state;
                // Throws ArgumentOutOfRangeException if progress falls outside the bar's range.
                progressBar.Value = progress;
            }
        }

        private void jobManager_OnSaveJobEnd(SaveJobResult result)
        {
            if (InvokeRequired)
                Invoke(new Action<SaveJobResult>(jobManager_OnSaveJobEnd), result);
            else
            {
                // MessageBox.Show blocks here until the user dismisses it, so the dialog stays
                // open until then.
                switch (result)
                {
                    case SaveJobResult.Successful: labState.Text = "Saving job file is finished !"; break;
                    case SaveJobResult.UserDataNotSelect: MessageBox.Show("User data not select !", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand); break;
                    case SaveJobResult.UserDataNotExist: MessageBox.Show("User data not exist !", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand); break;
                    // An unlisted result throws on the UI thread before the flag is set and before
                    // the dialog closes.
                    default: throw new Exception("SaveJobResult not defined");
                }

                // Reached for all three listed results, failures included, so a modal dialog
                // returns OK either way.
                _saveJobFinished = true;
                if (Modal) DialogResult = DialogResult.OK; else Hide();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Detaches the handlers so JobManager stops calling into this form.
            _controller.JobManager.OnSaveJobBegin -= jobManager_OnSaveJobBegin;
            _controller.JobManager.OnSaveJobProgressChanged -= jobManager_OnSaveJobProgressChanged;
            _controller.JobManager.OnSaveJobEnd -= jobManager_OnSaveJobEnd;

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SaveJobFileForm));
            this.labState = new Label();
            this.btnCancel = new Button();
            this.progressBar = new ProgressBar();
            this.SuspendLayout();
            // 
            // labState
            // 
            resources.ApplyResources(this.labState, "labState");
            this.labState.Name = "labState";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // progressBar
            // 
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.Name = "progressBar";
            // 
            // SaveJobFileForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ControlBox = false;
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.labState);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SaveJobFileForm";
            this.ShowInTaskbar = false;
            this.Shown += new EventHandler(this.SaveJobFileForm_Shown);
            this.ResumeLayout(false);
        }
    }
}
