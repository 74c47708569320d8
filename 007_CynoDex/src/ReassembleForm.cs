/*
 * Shows the progress of one NANDReassemble run, hooking its start, progress and end events in the
 * constructor and unhooking them in Dispose. Each handler calls itself again through Invoke when
 * raised off the UI thread, then updates the label and progress bar. On the end event the form
 * closes with OK if shown modally, or hides otherwise. A volatile flag records that the end came,
 * so the Shown handler can close a form whose run finished before it appeared.
 */
using System;
using System.Windows.Forms;
using Ipe300Common;
using Ipe300Common.Forms;
using DorreVex;

namespace CynoDex
{
    internal partial class ReassembleForm : Form
    {
        private NANDReassemble _nandReassemble;
        /// <summary>
        /// Written only in the UI-thread branch of the end handler and read by
        /// ReassembleForm_Shown.
        /// </summary>
        private volatile bool _reassembleFinished = false;

        public ReassembleForm(NANDReassemble nandReassemble)
        {
            InitializeComponent();
            // The window is made before the reassembly starts, so its events always come to the
            // UI thread through Invoke and end the dialog in its own loop.
            CreateHandle();
            _nandReassemble = nandReassemble;
            _nandReassemble.OnReassembleStart += new Action(this.formatManager_OnReassembleStart);
            _nandReassemble.OnReassembleProgressChanged += new Action<string, int>(this.formatManager_OnReassembleProgressChanged);
            _nandReassemble.OnReassembleEnd += new Action<FormatReassembleResult>(this.formatManager_OnReassembleEnd);
        }

        private void ReassembleForm_Shown(object sender, EventArgs e)
        {
            // Handles an end event that arrived before the window was shown, so the dialog does
            // not wait for an end that has already happened.
            if (_reassembleFinished)
                if (Modal) DialogResult = DialogResult.OK; else Hide();
        }

        private void formatManager_OnReassembleStart()
        {
            // Invoke blocks the worker until the update is done, so start and progress updates
            // reach the controls in the order they were raised.
            if (this.InvokeRequired)
                this.Invoke(new Action(this.formatManager_OnReassembleStart));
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
                // ProgressBar.Value throws ArgumentOutOfRangeException if progress is outside the
                // bar's Minimum to Maximum range.
                progressBar.Value = progress;
            }
        }

        private void formatManager_OnReassembleEnd(FormatReassembleResult result)
        {
            if (this.InvokeRequired)
                this.Invoke(new Action<FormatReassembleResult>(formatManager_OnReassembleEnd), result);
            else
            {
                labState.Text = Ipe300Common.Properties.Resources.ReassembleSuccessful;
                _reassembleFinished = true;
                if (Modal) DialogResult = DialogResult.OK; else Hide();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Only sets the cancel state on the reassembler; this handler does not close the form
            // itself.
            if (_nandReassemble != null)
                _nandReassemble.cancelImportUserData();
        }

        protected override void Dispose(bool disposing)
        {
            // Removing freshly built delegates works because removal matches on target and method,
            // which stops a reassembler, possibly the cached custom one, from keeping this form
            // alive.
            _nandReassemble.OnReassembleStart -= new Action(this.formatManager_OnReassembleStart);
            _nandReassemble.OnReassembleProgressChanged -= new Action<string, int>(this.formatManager_OnReassembleProgressChanged);
            _nandReassemble.OnReassembleEnd -= new Action<FormatReassembleResult>(this.formatManager_OnReassembleEnd);
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
