/*
 * Shows one binary buffer as a WinForms item: its name, the checksum and origin path of its user
 * data file, and buttons that ask to open or dump it. The constructor subscribes to the buffer
 * manager's check-code completion event and then calls the handler once with the last result, so
 * the labels start filled. The handler hands itself to the UI thread before it touches any label,
 * and Dispose unsubscribes.
 */
using Ipe300Common;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CynoDex
{
    internal class BinaryBufferItemControl : UserControl
    {
        private BinaryBufferManager _bufferManager;

        private Label labBufferName;
        private Label seperateLine;
        protected Button btnBufferForm;
        protected Button btnDumpForm;
        private Label label3;
        private ToolTip ToolTipFilePath;
        private TableLayoutPanel pnlBufferInfoWithoutCRC;
        private Label label4;
        private Label labFileName;
        private Label labChecksum;
        private Label label8;

        private IContainer components = null;

        internal event Action<string> OnBufferOpenFileClick;
        internal event Action<string> OnDumpFormClick;

        internal BinaryBufferItemControl(BinaryBufferManager bufferManager)
        {
            InitializeComponent();

            _bufferManager = bufferManager;
            labBufferName.Text = _bufferManager.BufferInfo.Name;

            _bufferManager.OnCalculateCheckCodeEnd += BufferManager_OnCalculateChecksumEnd;
            // Replays the stored result so the item is correct before any new calculation ends.
            BufferManager_OnCalculateChecksumEnd(_bufferManager.CheckCode.CalculatedResult);
        }

        private void BufferManager_OnCalculateChecksumEnd(CalculateCheckCodeResult result)
        {
            // Invoke re-enters this handler on the control's thread and blocks the raising thread
            // until the labels are updated.
            if (InvokeRequired)
                Invoke(new Action<CalculateCheckCodeResult>(BufferManager_OnCalculateChecksumEnd), result);
            else
            {
                // Values are shown only when a user data file is set and the calculation
                // succeeded; any other result shows placeholders and drops the tooltips.
                if (_bufferManager.UserDataFilePath != null && result == CalculateCheckCodeResult.Successful)
                {
                    labChecksum.Text = ChecksumCalculator.getChecksumStr(_bufferManager.GeneralCheckCode.Checksum, _bufferManager.GeneralCheckCode.ChecksumLength);
                    // Spaces become no-break spaces so the label does not wrap the path at them;
                    // the tooltip keeps the plain path.
                    labFileName.Text = _bufferManager.UserDataOriginPath.Replace(" ", "\u00A0");
                    ToolTipFilePath.SetToolTip(labFileName, _bufferManager.UserDataOriginPath);
                    // Only this branch sets the height; the placeholder branch leaves it as it
                    // was.
                    this.Height = pnlBufferInfoWithoutCRC.Height;
                }
                else
                {
                    labChecksum.Text = "---";
                    labFileName.Text = "N/A";
                    ToolTipFilePath.RemoveAll();
                }
            }
        }

        /// <summary>
        /// Only the buffer button is disabled; the dump button stays usable.
        /// </summary>
        internal void setDisable()
        {
            btnBufferForm.Enabled = false;
        }

        private void btnBufferForm_Click(object sender, EventArgs e)
        {
            // Subscribers get the buffer name, not the manager; with no subscriber a click does
            // nothing.
            if (OnBufferOpenFileClick != null)
                OnBufferOpenFileClick(_bufferManager.BufferInfo.Name);
        }

        private void btnDumpForm_Click(object sender, EventArgs e)
        {
            if (OnDumpFormClick != null)
                OnDumpFormClick(_bufferManager.BufferInfo.Name);
        }

        protected override void Dispose(bool disposing)
        {
            // The buffer manager outlives this control: a disposed control takes no more of its results.
            if (_bufferManager != null)
                _bufferManager.OnCalculateCheckCodeEnd -= BufferManager_OnCalculateChecksumEnd;
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(BinaryBufferItemControl));
            labBufferName = new Label();
            seperateLine = new Label();
            label3 = new Label();
            ToolTipFilePath = new ToolTip(components);
            pnlBufferInfoWithoutCRC = new TableLayoutPanel();
            label4 = new Label();
            labFileName = new Label();
            labChecksum = new Label();
            label8 = new Label();
            btnDumpForm = new Button();
            btnBufferForm = new Button();
            pnlBufferInfoWithoutCRC.SuspendLayout();
            SuspendLayout();

            // labBufferName
            resources.ApplyResources(labBufferName, "labBufferName");
            labBufferName.ForeColor = Color.FromArgb(64, 64, 64);
            labBufferName.Name = "labBufferName";
            ToolTipFilePath.SetToolTip(labBufferName, resources.GetString("labBufferName.ToolTip"));

            // seperateLine
            resources.ApplyResources(seperateLine, "seperateLine");
            seperateLine.BackColor = Color.Gray;
            seperateLine.ForeColor = Color.FromArgb(112, 113, 112);
            seperateLine.Name = "seperateLine";
            ToolTipFilePath.SetToolTip(seperateLine, resources.GetString("seperateLine.ToolTip"));

            // label3
            resources.ApplyResources(label3, "label3");
            label3.BackColor = Color.Gray;
            label3.ForeColor = Color.FromArgb(112, 113, 112);
            label3.Name = "label3";
            ToolTipFilePath.SetToolTip(label3, resources.GetString("label3.ToolTip"));

            // pnlBufferInfoWithoutCRC
            resources.ApplyResources(pnlBufferInfoWithoutCRC, "pnlBufferInfoWithoutCRC");
            pnlBufferInfoWithoutCRC.Controls.Add(label4, 0, 1);
            pnlBufferInfoWithoutCRC.Controls.Add(labFileName, 1, 1);
            pnlBufferInfoWithoutCRC.Controls.Add(labChecksum, 1, 0);
            pnlBufferInfoWithoutCRC.Controls.Add(label8, 0, 0);
            pnlBufferInfoWithoutCRC.Name = "pnlBufferInfoWithoutCRC";
            ToolTipFilePath.SetToolTip(pnlBufferInfoWithoutCRC, resources.GetString("pnlBufferInfoWithoutCRC.ToolTip"));

            // label4
            resources.ApplyResources(label4, "label4");
            label4.ForeColor = Color.FromArgb(113, 112, 113);
            label4.Name = "label4";
            ToolTipFilePath.SetToolTip(label4, resources.GetString("label4.ToolTip"));

            // labFileName
            resources.ApplyResources(labFileName, "labFileName");
            labFileName.ForeColor = Color.FromArgb(113, 112, 113);
            labFileName.Name = "labFileName";
            ToolTipFilePath.SetToolTip(labFileName, resources.GetString("labFileName.ToolTip"));

            // labChecksum
            resources.ApplyResources(labChecksum, "labChecksum");
            labChecksum.ForeColor = Color.FromArgb(113, 112, 113);
            labChecksum.Name = "labChecksum";
            ToolTipFilePath.SetToolTip(labChecksum, resources.GetString("labChecksum.ToolTip"));

            // label8
            resources.ApplyResources(label8, "label8");
            label8.ForeColor = Color.FromArgb(113, 112, 113);
            label8.Name = "label8";
            ToolTipFilePath.SetToolTip(label8, resources.GetString("label8.ToolTip"));

            // btnDumpForm
            resources.ApplyResources(btnDumpForm, "btnDumpForm");
            btnDumpForm.BackColor = Color.Transparent;
            btnDumpForm.BackgroundImage = Properties.Resources.ItemIcon_Dump;
            btnDumpForm.FlatAppearance.BorderSize = 0;
            btnDumpForm.Name = "btnDumpForm";
            ToolTipFilePath.SetToolTip(btnDumpForm, resources.GetString("btnDumpForm.ToolTip"));
            btnDumpForm.UseVisualStyleBackColor = false;
            btnDumpForm.Click += btnDumpForm_Click;

            // btnBufferForm
            resources.ApplyResources(btnBufferForm, "btnBufferForm");
            btnBufferForm.BackColor = Color.Transparent;
            btnBufferForm.BackgroundImage = Properties.Resources.ItemIcon_Buffer;
            btnBufferForm.FlatAppearance.BorderSize = 0;
            btnBufferForm.Name = "btnBufferForm";
            ToolTipFilePath.SetToolTip(btnBufferForm, resources.GetString("btnBufferForm.ToolTip"));
            btnBufferForm.UseVisualStyleBackColor = false;
            btnBufferForm.Click += btnBufferForm_Click;

            // BinaryBufferItemControl
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Dpi;
            BackColor = Color.Transparent;
            Controls.Add(pnlBufferInfoWithoutCRC);
            Controls.Add(label3);
            Controls.Add(btnDumpForm);
            Controls.Add(btnBufferForm);
            Controls.Add(seperateLine);
            Controls.Add(labBufferName);
            Name = "BinaryBufferItemControl";
            ToolTipFilePath.SetToolTip(this, resources.GetString("$this.ToolTip"));
            pnlBufferInfoWithoutCRC.ResumeLayout(false);
            pnlBufferInfoWithoutCRC.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
