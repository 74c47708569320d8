/*
 * Shows one buffer's name, checksum and user-data file name as a row, and keeps the checksum and
 * file name in step with the buffer manager's check-code calculation. The constructor subscribes
 * to OnCalculateCheckCodeEnd and then runs the same handler once with the manager's current
 * result, so the row is correct from the start. That handler may be raised off the UI thread and
 * hands itself over through Invoke. Clicks on the two buttons are passed on as events that carry
 * only the buffer name. Dispose removes the subscription.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Ipe300Common;
using Ipe300ProgrammerSystem;
using DorreVex;

namespace CynoDex
{
    class ModuleBufferItemControl : UserControl
    {
        /// <summary>
        /// Supplies the name shown in the row and the name passed to both click events, along with
        /// the checksum and the file details.
        /// </summary>
        ModuleBufferManager _bufferManager;

        private System.Windows.Forms.Label labBufferName;
        private System.Windows.Forms.Label labChecksum;
        private System.Windows.Forms.Label seperateLine;
        private System.Windows.Forms.Label label1;
        protected System.Windows.Forms.Button btnBufferForm;
        protected System.Windows.Forms.Button btnDumpForm;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblFileName;
        private System.Windows.Forms.ToolTip ToolTipFilePath;

        internal event Action<string> OnBufferOpenFileClick;
        internal event Action<string> OnDumpFormClick;

        private System.ComponentModel.IContainer components = null;

        internal ModuleBufferItemControl(ModuleBufferManager bufferManager)
        {
            InitializeComponent();
            _bufferManager = bufferManager;
            labBufferName.Text = _bufferManager.BufferInfo.Name;
            _bufferManager.OnCalculateCheckCodeEnd += new Action<CalculateCheckCodeResult>(BufferManager_OnCalculateChecksumEnd);
            // This direct call covers a calculation that finished before the subscription above,
            // which would otherwise leave the labels empty.
            BufferManager_OnCalculateChecksumEnd(_bufferManager.CheckCode.CalculatedResult);
        }

        void BufferManager_OnCalculateChecksumEnd(CalculateCheckCodeResult result)
        {
            // Invoke blocks the raising thread until the UI thread has run this handler again,
            // this time with InvokeRequired false.
            if (InvokeRequired)
                Invoke(new Action<CalculateCheckCodeResult>(BufferManager_OnCalculateChecksumEnd), result);
            else
            {
                // Both tests must pass, so a successful calculation with no user-data path still
                // shows "---" and "N/A".
                if (_bufferManager.UserDataFilePath != null && result == CalculateCheckCodeResult.Successful)
                {
                    labChecksum.Text = ChecksumCalculator.getChecksumStr(_bufferManager.ModuleCheckCode.Checksum, _bufferManager.ModuleCheckCode.ChecksumLength);
                    lblFileName.Text = _bufferManager.UserDataFileName;
                    ToolTipFilePath.SetToolTip(lblFileName, _bufferManager.UserDataFilePath);
                }
                else
                {
                    labChecksum.Text = "---";
                    lblFileName.Text = "N/A";
                    // RemoveAll clears every tooltip of this component, including those set on the
                    // other labels and buttons in InitializeComponent.
                    ToolTipFilePath.RemoveAll();
                }
            }
        }

        /// <summary>
        /// Only the buffer button is disabled, and the dump button stays clickable.
        /// </summary>
        internal void setDisable()
        {
            btnBufferForm.Enabled = false;
        }

        private void btnBufferForm_Click(object sender, EventArgs e)
        {
            // Subscribers get the name and not the manager, and look the manager up again in their
            // own table.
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
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModuleBufferItemControl));
            this.labBufferName = new System.Windows.Forms.Label();
            this.labChecksum = new System.Windows.Forms.Label();
            this.seperateLine = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblFileName = new System.Windows.Forms.Label();
            this.ToolTipFilePath = new System.Windows.Forms.ToolTip(this.components);
            this.btnDumpForm = new System.Windows.Forms.Button();
            this.btnBufferForm = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labBufferName
            // 
            resources.ApplyResources(this.labBufferName, "labBufferName");
            this.labBufferName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.labBufferName.Name = "labBufferName";
            this.ToolTipFilePath.SetToolTip(this.labBufferName, resources.GetString("labBufferName.ToolTip"));
            // 
            // labChecksum
            // 
            resources.ApplyResources(this.labChecksum, "labChecksum");
            this.labChecksum.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.labChecksum.Name = "labChecksum";
            this.ToolTipFilePath.SetToolTip(this.labChecksum, resources.GetString("labChecksum.ToolTip"));
            // 
            // seperateLine
            // 
            resources.ApplyResources(this.seperateLine, "seperateLine");
            this.seperateLine.BackColor = System.Drawing.Color.Gray;
            this.seperateLine.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(112)))), ((int)(((byte)(113)))), ((int)(((byte)(112)))));
            this.seperateLine.Name = "seperateLine";
            this.ToolTipFilePath.SetToolTip(this.seperateLine, resources.GetString("seperateLine.ToolTip"));
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.label1.Name = "label1";
            this.ToolTipFilePath.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.label2.Name = "label2";
            this.ToolTipFilePath.SetToolTip(this.label2, resources.GetString("label2.ToolTip"));
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.BackColor = System.Drawing.Color.Gray;
            this.label3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(112)))), ((int)(((byte)(113)))), ((int)(((byte)(112)))));
            this.label3.Name = "label3";
            this.ToolTipFilePath.SetToolTip(this.label3, resources.GetString("label3.ToolTip"));
            // 
            // lblFileName
            // 
            resources.ApplyResources(this.lblFileName, "lblFileName");
            this.lblFileName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.lblFileName.Name = "lblFileName";
            this.ToolTipFilePath.SetToolTip(this.lblFileName, resources.GetString("lblFileName.ToolTip"));
            // 
            // btnDumpForm
            // 
            resources.ApplyResources(this.btnDumpForm, "btnDumpForm");
            this.btnDumpForm.BackColor = System.Drawing.Color.Transparent;
            this.btnDumpForm.BackgroundImage = global::CynoDex.Properties.Resources.ItemIcon_Dump;
            this.btnDumpForm.FlatAppearance.BorderSize = 0;
            this.btnDumpForm.Name = "btnDumpForm";
            this.ToolTipFilePath.SetToolTip(this.btnDumpForm, resources.GetString("btnDumpForm.ToolTip"));
            this.btnDumpForm.UseVisualStyleBackColor = false;
            this.btnDumpForm.Click += new System.EventHandler(this.btnDumpForm_Click);
            // 
            // btnBufferForm
            // 
            resources.ApplyResources(this.btnBufferForm, "btnBufferForm");
            this.btnBufferForm.BackColor = System.Drawing.Color.Transparent;
            this.btnBufferForm.BackgroundImage = global::CynoDex.Properties.Resources.ItemIcon_Buffer;
            this.btnBufferForm.FlatAppearance.BorderSize = 0;
            this.btnBufferForm.Name = "btnBufferForm";
            this.ToolTipFilePath.SetToolTip(this.btnBufferForm, resources.GetString("btnBufferForm.ToolTip"));
            this.btnBufferForm.UseVisualStyleBackColor = false;
            this.btnBufferForm.Click += new System.EventHandler(this.btnBufferForm_Click);
            // 
            // ModuleBufferItemControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lblFileName);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnDumpForm);
            this.Controls.Add(this.btnBufferForm);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.seperateLine);
            this.Controls.Add(this.labChecksum);
            this.Controls.Add(this.labBufferName);
            this.Name = "ModuleBufferItemControl";
            this.ToolTipFilePath.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
