/*
 * Small bar that shows the total checksum text in a bold label above a one-pixel gray bottom line;
 * its owner pushes new text through OnTotalchecksumChanged.
 */
using Ipe300Common;
using System;
using System.Windows.Forms;

namespace CynoDex
{
    public class TotalChecksumControl : UserControl
    {
        public TotalChecksumControl()
        {
            InitializeComponent();
        }

        public void OnTotalchecksumChanged(String totalChecksum)
        {
            // The given text is inserted into the TotalChecksum resource format, replacing the
            // label's designer text on each call.
            labTotalChecksum.Text = string.Format(Ipe300Common.Properties.Resources.TotalChecksum, totalChecksum);
        }

        #region .NET Designer
        private System.Windows.Forms.Label seperateLine;
        private System.Windows.Forms.Label labTotalChecksum;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The label is auto-sized at the top left, and the separator docks to the bottom of the
        /// 30-pixel-high control.
        /// </summary>
        private void InitializeComponent()
        {
            this.seperateLine = new System.Windows.Forms.Label();
            this.labTotalChecksum = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // seperateLine
            // 
            this.seperateLine.BackColor = System.Drawing.Color.Gray;
            this.seperateLine.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.seperateLine.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(112)))), ((int)(((byte)(113)))), ((int)(((byte)(112)))));
            this.seperateLine.Location = new System.Drawing.Point(0, 29);
            this.seperateLine.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.seperateLine.Name = "seperateLine";
            this.seperateLine.Size = new System.Drawing.Size(550, 1);
            this.seperateLine.TabIndex = 32;
            // 
            // labTotalChecksum
            // 
            this.labTotalChecksum.AutoSize = true;
            this.labTotalChecksum.BackColor = System.Drawing.Color.Transparent;
            this.labTotalChecksum.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold);
            this.labTotalChecksum.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(110)))), ((int)(((byte)(183)))));
            this.labTotalChecksum.Location = new System.Drawing.Point(4, 6);
            this.labTotalChecksum.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labTotalChecksum.Name = "labTotalChecksum";
            this.labTotalChecksum.Size = new System.Drawing.Size(133, 18);
            this.labTotalChecksum.TabIndex = 635;
            this.labTotalChecksum.Text = "Total Checksum  :";
            // 
            // TotalChecksumControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.labTotalChecksum);
            this.Controls.Add(this.seperateLine);
            this.Font = new System.Drawing.Font("Arial", 11.25F);
            this.Margin = new System.Windows.Forms.Padding(5, 1, 5, 1);
            this.Name = "TotalChecksumControl";
            this.Size = new System.Drawing.Size(550, 30);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion 
    }
}
