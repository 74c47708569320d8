/*
 * Shows a dialog that follows a job-file load reported by the controller's JobManager. Its begin,
 * progress and end events update a label and a progress bar, and each handler first moves itself
 * onto the UI thread. The end event closes the dialog: a modal dialog returns OK, and a modeless
 * one is hidden. The Shown handler reads the same finished flag, so the dialog also closes when
 * loading ended before it appeared. Cancel passes straight to the controller.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace CynoDex
{
    internal class LoadJobFileForm : Form
    {
        ProductionController _controller;
        private Label labState;
        private Button btnCancel;
        private ProgressBar progressBar;
        /// <summary>
        /// Set only by the end handler. It lets the Shown handler close a dialog that appears after
        /// loading has already ended.
        /// </summary>
        private volatile bool _loadJobFinished = false;
        private IContainer components = null;

        public LoadJobFileForm(ProductionController controller)
        {
            InitializeComponent();
            _controller = controller;

            // These handlers are removed in Dispose. Events raised before construction are never
            // seen by this form.
            _controller.JobManager.OnLoadJobBegin += jobManager_OnLoadJobBegin;
            _controller.JobManager.OnLoadJobProgressChanged += jobManager_OnLoadJobProgressChanged;
            _controller.JobManager.OnLoadJobEnd += jobManager_OnLoadJobEnd;
        }

        private void LoadJobFileForm_Shown(object sender, EventArgs e)
        {
            // A modal dialog closes by setting DialogResult to OK, and a modeless one by hiding.
            if (_loadJobFinished)
                if (Modal) DialogResult = DialogResult.OK; else Hide();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            _controller.cancelExtractJobFile();
        }

        private void jobManager_OnLoadJobBegin()
        {
            // Invoke runs this same method again on the UI thread and blocks the raising thread
            // until it returns.
            if (InvokeRequired)
                Invoke(new Action(jobManager_OnLoadJobBegin));
            else
            {
                labState.Text = Ipe300Common.Properties.Resources.JobFileLoading;
            }
        }

        private void jobManager_OnLoadJobProgressChanged(string state, int progress)
        {
            if (InvokeRequired)
                Invoke(new Action<string, int>(jobManager_OnLoadJobProgressChanged), state, progress);
            else
            {
                labState.Text = state;
                // progress must lie within the bar's Minimum and Maximum, or ProgressBar throws
                // ArgumentOutOfRangeException.
                progressBar.Value = progress;
            }
        }

        private void jobManager_OnLoadJobEnd()
        {
            if (InvokeRequired)
                Invoke(new Action(jobManager_OnLoadJobEnd));
            else
            {
                labState.Text = Ipe300Common.Properties.Resources.LoadingJobFilefinished;
                _loadJobFinished = true;
                if (Modal) DialogResult = DialogResult.OK; else Hide();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Removes the handlers added in the constructor, so later JobManager events no longer
            // reach this form.
            _controller.JobManager.OnLoadJobBegin -= jobManager_OnLoadJobBegin;
            _controller.JobManager.OnLoadJobProgressChanged -= jobManager_OnLoadJobProgressChanged;
            _controller.JobManager.OnLoadJobEnd -= jobManager_OnLoadJobEnd;

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LoadJobFileForm));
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
            // LoadJobFileForm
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
            this.Name = "LoadJobFileForm";
            this.ShowInTaskbar = false;
            this.Shown += new EventHandler(this.LoadJobFileForm_Shown);
            this.ResumeLayout(false);
        }
    }
}
