/*
 * Shows the progress of a reassemble run by an eMMCFormatManager and closes when it ends. The
 * constructor subscribes to the manager's start, progress and end events, and Dispose unsubscribes
 * from them. Each handler re-invokes itself on the UI thread before it touches any control. The
 * end handler sets _reassembleFinished and closes the form: through DialogResult when it is modal,
 * otherwise by hiding it. The Shown handler repeats that close in case the end event came before
 * the form was displayed.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Ipe300Common.Properties;

namespace CynoDex
{
    internal class eMMCReassembleForm : Form
    {
        #region Data member
        /// <summary>
        /// Written on the UI thread by the end handler and read in the Shown handler; volatile so
        /// that read sees the latest write.
        /// </summary>
        private volatile bool _reassembleFinished = false;

        private eMMCFormatManager _formatManager;
        #endregion

        #region Controls
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label labState;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        #endregion

        #region Constructor
        /// <summary>
        /// The manager must not be null, since it is dereferenced here and again in Dispose.
        /// </summary>
        public eMMCReassembleForm(eMMCFormatManager formatManaager)
        {
            InitializeComponent();
            _formatManager = formatManaager;
            _formatManager.OnReassembleStart += formatManager_OnReassembleStart;
            _formatManager.OnReassembleProgressChanged += formatManager_OnReassembleProgressChanged;
            _formatManager.OnReassembleEnd += formatManager_OnReassembleEnd;
        }
        #endregion

        #region UI Event
        private void ReassembleForm_Shown(object sender, EventArgs e)
        {
            // Without this check, a run that ended before display would leave the dialog open,
            // because no further event arrives to close it.
            if (_reassembleFinished)
                if (Modal) DialogResult = DialogResult.OK; else Hide();
        }

        private void formatManager_OnReassembleStart()
        {
            // Invoke blocks the thread raising the event until the UI update runs, so start,
            // progress and end updates apply in the order they were raised.
            if (this.InvokeRequired)
                this.Invoke(new Action(formatManager_OnReassembleStart));
            else
            {
                progressBar.Visible = true;
                progressBar.Value = 0;
            }
        }

        private void formatManager_OnReassembleProgressChanged(string progressName, int progress)
        {
            if (this.InvokeRequired)
                this.Invoke(new Action<string, int>(formatManager_OnReassembleProgressChanged), progressName, progress);
            else
            {
                labState.Text = progressName;
                // ProgressBar.Value throws ArgumentOutOfRangeException when progress lies outside
                // the bar's Minimum to Maximum range.
                progressBar.Value = progress;
            }
        }

        private void formatManager_OnReassembleEnd(FormatReassembleResult result)
        {
            if (this.InvokeRequired)
                this.Invoke(new Action<FormatReassembleResult>(formatManager_OnReassembleEnd), result);
            else
            {
                labState.Text = Resources.ReassembleSuccessful;
                _reassembleFinished = true;
                // A modal form closes by setting DialogResult to OK; a modeless one is only
                // hidden, not disposed.
                if (Modal) DialogResult = DialogResult.OK; else Hide();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (_formatManager != null)
                _formatManager.cancelImportUserData();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // Unsubscribing stops the manager from keeping this form alive or calling into it
            // after disposal.
            _formatManager.OnReassembleStart -= formatManager_OnReassembleStart;
            _formatManager.OnReassembleProgressChanged -= formatManager_OnReassembleProgressChanged;
            _formatManager.OnReassembleEnd -= formatManager_OnReassembleEnd;

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(eMMCReassembleForm));
            this.labState = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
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
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // progressBar
            // 
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.Name = "progressBar";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.labState, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnCancel, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.progressBar, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // eMMCReassembleForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ControlBox = false;
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "eMMCReassembleForm";
            this.ShowInTaskbar = false;
            this.Shown += new System.EventHandler(this.ReassembleForm_Shown);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
