using CynoDex.Properties;
using System.Drawing;
namespace CynoDex
{
    partial class NANDBufferItemControl
    {
        /// <summary> 
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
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

        #region コンポーネント デザイナで生成されたコード

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NANDBufferItemControl));
            this.labBufferName = new System.Windows.Forms.Label();
            this.labMainChecksum = new System.Windows.Forms.Label();
            this.seperateLine = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lbl_vertical_separator = new System.Windows.Forms.Label();
            this.lblFileName = new System.Windows.Forms.Label();
            this.ToolTipFilePath = new System.Windows.Forms.ToolTip(this.components);
            this.pnlBufferInfo = new System.Windows.Forms.TableLayoutPanel();
            this.labSpareChecksum = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.labMainCRC32 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.labSpareCRC32 = new System.Windows.Forms.Label();
            this.btnSaveBuffer = new System.Windows.Forms.Button();
            this.btnDumpForm = new System.Windows.Forms.Button();
            this.btnBufferForm = new System.Windows.Forms.Button();
            this.pnlBufferInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // labBufferName
            // 
            resources.ApplyResources(this.labBufferName, "labBufferName");
            this.labBufferName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.labBufferName.Name = "labBufferName";
            this.ToolTipFilePath.SetToolTip(this.labBufferName, resources.GetString("labBufferName.ToolTip"));
            // 
            // labMainChecksum
            // 
            resources.ApplyResources(this.labMainChecksum, "labMainChecksum");
            this.labMainChecksum.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.labMainChecksum.Name = "labMainChecksum";
            this.ToolTipFilePath.SetToolTip(this.labMainChecksum, resources.GetString("labMainChecksum.ToolTip"));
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
            // lbl_vertical_separator
            // 
            resources.ApplyResources(this.lbl_vertical_separator, "lbl_vertical_separator");
            this.lbl_vertical_separator.BackColor = System.Drawing.Color.Gray;
            this.lbl_vertical_separator.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(112)))), ((int)(((byte)(113)))), ((int)(((byte)(112)))));
            this.lbl_vertical_separator.Name = "lbl_vertical_separator";
            this.ToolTipFilePath.SetToolTip(this.lbl_vertical_separator, resources.GetString("lbl_vertical_separator.ToolTip"));
            // 
            // lblFileName
            // 
            resources.ApplyResources(this.lblFileName, "lblFileName");
            this.lblFileName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.lblFileName.Name = "lblFileName";
            this.ToolTipFilePath.SetToolTip(this.lblFileName, resources.GetString("lblFileName.ToolTip"));
            // 
            // pnlBufferInfo
            // 
            resources.ApplyResources(this.pnlBufferInfo, "pnlBufferInfo");
            this.pnlBufferInfo.Controls.Add(this.labMainChecksum, 1, 0);
            this.pnlBufferInfo.Controls.Add(this.label2, 0, 2);
            this.pnlBufferInfo.Controls.Add(this.label1, 0, 0);
            this.pnlBufferInfo.Controls.Add(this.labSpareChecksum, 1, 2);
            this.pnlBufferInfo.Controls.Add(this.label5, 0, 1);
            this.pnlBufferInfo.Controls.Add(this.labMainCRC32, 1, 1);
            this.pnlBufferInfo.Controls.Add(this.label7, 0, 3);
            this.pnlBufferInfo.Controls.Add(this.labSpareCRC32, 1, 3);
            this.pnlBufferInfo.Name = "pnlBufferInfo";
            this.ToolTipFilePath.SetToolTip(this.pnlBufferInfo, resources.GetString("pnlBufferInfo.ToolTip"));
            this.pnlBufferInfo.CellPaint += new System.Windows.Forms.TableLayoutCellPaintEventHandler(this.Paint_pnlBufferInfo_CellsBorder);
            // 
            // labSpareChecksum
            // 
            resources.ApplyResources(this.labSpareChecksum, "labSpareChecksum");
            this.labSpareChecksum.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.labSpareChecksum.Name = "labSpareChecksum";
            this.ToolTipFilePath.SetToolTip(this.labSpareChecksum, resources.GetString("labSpareChecksum.ToolTip"));
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.label5.Name = "label5";
            this.ToolTipFilePath.SetToolTip(this.label5, resources.GetString("label5.ToolTip"));
            // 
            // labMainCRC32
            // 
            resources.ApplyResources(this.labMainCRC32, "labMainCRC32");
            this.labMainCRC32.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.labMainCRC32.Name = "labMainCRC32";
            this.ToolTipFilePath.SetToolTip(this.labMainCRC32, resources.GetString("labMainCRC32.ToolTip"));
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.label7.Name = "label7";
            this.ToolTipFilePath.SetToolTip(this.label7, resources.GetString("label7.ToolTip"));
            // 
            // labSpareCRC32
            // 
            resources.ApplyResources(this.labSpareCRC32, "labSpareCRC32");
            this.labSpareCRC32.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.labSpareCRC32.Name = "labSpareCRC32";
            this.ToolTipFilePath.SetToolTip(this.labSpareCRC32, resources.GetString("labSpareCRC32.ToolTip"));
            // 
            // btnSaveBuffer
            // 
            resources.ApplyResources(this.btnSaveBuffer, "btnSaveBuffer");
            this.btnSaveBuffer.BackColor = System.Drawing.Color.Transparent;
            this.btnSaveBuffer.BackgroundImage = global::CynoDex.Properties.Resources.Button_SaveAs;
            this.btnSaveBuffer.FlatAppearance.BorderSize = 0;
            this.btnSaveBuffer.Name = "btnSaveBuffer";
            this.ToolTipFilePath.SetToolTip(this.btnSaveBuffer, resources.GetString("btnSaveBuffer.ToolTip"));
            this.btnSaveBuffer.UseVisualStyleBackColor = false;
            this.btnSaveBuffer.Click += new System.EventHandler(this.btnSaveBuffer_Click);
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
            // NANDBufferItemControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.btnSaveBuffer);
            this.Controls.Add(this.pnlBufferInfo);
            this.Controls.Add(this.lbl_vertical_separator);
            this.Controls.Add(this.btnDumpForm);
            this.Controls.Add(this.lblFileName);
            this.Controls.Add(this.btnBufferForm);
            this.Controls.Add(this.seperateLine);
            this.Controls.Add(this.labBufferName);
            this.Name = "NANDBufferItemControl";
            this.ToolTipFilePath.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.pnlBufferInfo.ResumeLayout(false);
            this.pnlBufferInfo.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.Label labBufferName;
        private System.Windows.Forms.Label labMainChecksum;
        private System.Windows.Forms.Label seperateLine;
        private System.Windows.Forms.Label label1;
        protected System.Windows.Forms.Button btnBufferForm;
        protected System.Windows.Forms.Button btnDumpForm;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lbl_vertical_separator;
        private System.Windows.Forms.Label lblFileName;
        private System.Windows.Forms.ToolTip ToolTipFilePath;
        private System.Windows.Forms.TableLayoutPanel pnlBufferInfo;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label labSpareChecksum;
        private System.Windows.Forms.Label labMainCRC32;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label labSpareCRC32;
        protected System.Windows.Forms.Button btnSaveBuffer;
    }
}
