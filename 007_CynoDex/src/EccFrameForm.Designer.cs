namespace CynoDex
{
    partial class EccFrameForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.dgvEccFrame = new System.Windows.Forms.DataGridView();
            this.frameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.offset0Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.offset1Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.offset2Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvEccFrame)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvEccFrame
            // 
            this.dgvEccFrame.AllowUserToAddRows = false;
            this.dgvEccFrame.AllowUserToDeleteRows = false;
            this.dgvEccFrame.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvEccFrame.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvEccFrame.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.frameColumn,
            this.offset0Column,
            this.offset1Column,
            this.offset2Column});
            this.dgvEccFrame.Location = new System.Drawing.Point(12, 12);
            this.dgvEccFrame.Name = "dgvEccFrame";
            this.dgvEccFrame.RowHeadersVisible = false;
            this.dgvEccFrame.Size = new System.Drawing.Size(380, 300);
            this.dgvEccFrame.TabIndex = 0;
            // 
            // frameColumn
            // 
            this.frameColumn.HeaderText = "Frame";
            this.frameColumn.Name = "frameColumn";
            this.frameColumn.ReadOnly = true;
            this.frameColumn.Width = 80;
            // 
            // offset0Column
            // 
            this.offset0Column.HeaderText = "ECC Offset 0";
            this.offset0Column.Name = "offset0Column";
            // 
            // offset1Column
            // 
            this.offset1Column.HeaderText = "ECC Offset 1";
            this.offset1Column.Name = "offset1Column";
            // 
            // offset2Column
            // 
            this.offset2Column.HeaderText = "ECC Offset 2";
            this.offset2Column.Name = "offset2Column";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(186, 322);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 30);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(292, 322);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 30);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // EccFrameForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(404, 364);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.dgvEccFrame);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EccFrameForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ECC Frame";
            ((System.ComponentModel.ISupportInitialize)(this.dgvEccFrame)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DataGridView dgvEccFrame;
        private System.Windows.Forms.DataGridViewTextBoxColumn frameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn offset0Column;
        private System.Windows.Forms.DataGridViewTextBoxColumn offset1Column;
        private System.Windows.Forms.DataGridViewTextBoxColumn offset2Column;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
