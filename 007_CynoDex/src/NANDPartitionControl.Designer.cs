namespace CynoDex
{
    partial class NANDPartitionControl
    {
        private System.Windows.Forms.ToolTip ToolTipFilePath;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.Label labNubmer;
        internal Ipe300Common.NumberTextBox txbUseBlock;
        internal Ipe300Common.NumberTextBox txbGoodBlock;
        internal Ipe300Common.NumberTextBox txbEndBlock;
        internal Ipe300Common.NumberTextBox txbStartBlock;
        private System.Windows.Forms.TableLayoutPanel pnlPartition;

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
            this.components = new System.ComponentModel.Container();
            this.ToolTipFilePath = new System.Windows.Forms.ToolTip(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.labNubmer = new System.Windows.Forms.Label();
            this.txbUseBlock = new Ipe300Common.NumberTextBox();
            this.txbGoodBlock = new Ipe300Common.NumberTextBox();
            this.txbEndBlock = new Ipe300Common.NumberTextBox();
            this.txbStartBlock = new Ipe300Common.NumberTextBox();
            this.pnlPartition = new System.Windows.Forms.TableLayoutPanel();
            this.pnlPartition.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(231, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(17, 18);
            this.label1.TabIndex = 4;
            this.label1.Text = "~";
            // 
            // labNubmer
            // 
            this.labNubmer.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.labNubmer.AutoSize = true;
            this.labNubmer.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labNubmer.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.labNubmer.Location = new System.Drawing.Point(54, 6);
            this.labNubmer.Name = "labNubmer";
            this.labNubmer.Size = new System.Drawing.Size(28, 18);
            this.labNubmer.TabIndex = 5;
            this.labNubmer.Text = "No";
            this.labNubmer.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txbUseBlock
            // 
            this.txbUseBlock.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.txbUseBlock.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.txbUseBlock.Location = new System.Drawing.Point(345, 3);
            this.txbUseBlock.MaxLength = 8;
            this.txbUseBlock.Name = "txbUseBlock";
            this.txbUseBlock.Size = new System.Drawing.Size(85, 25);
            this.txbUseBlock.TabIndex = 2;
            this.txbUseBlock.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txbGoodBlock
            // 
            this.txbGoodBlock.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.txbGoodBlock.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.txbGoodBlock.Location = new System.Drawing.Point(451, 3);
            this.txbGoodBlock.MaxLength = 8;
            this.txbGoodBlock.Name = "txbGoodBlock";
            this.txbGoodBlock.Size = new System.Drawing.Size(100, 25);
            this.txbGoodBlock.TabIndex = 3;
            this.txbGoodBlock.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txbEndBlock
            // 
            this.txbEndBlock.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.txbEndBlock.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.txbEndBlock.Location = new System.Drawing.Point(254, 3);
            this.txbEndBlock.MaxLength = 8;
            this.txbEndBlock.Name = "txbEndBlock";
            this.txbEndBlock.Size = new System.Drawing.Size(85, 25);
            this.txbEndBlock.TabIndex = 1;
            this.txbEndBlock.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txbStartBlock
            // 
            this.txbStartBlock.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.txbStartBlock.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.txbStartBlock.Location = new System.Drawing.Point(140, 3);
            this.txbStartBlock.MaxLength = 8;
            this.txbStartBlock.Name = "txbStartBlock";
            this.txbStartBlock.Size = new System.Drawing.Size(85, 25);
            this.txbStartBlock.TabIndex = 0;
            this.txbStartBlock.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // pnlPartition
            // 
            this.pnlPartition.ColumnCount = 6;
            this.pnlPartition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50.00002F));
            this.pnlPartition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.pnlPartition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.pnlPartition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.pnlPartition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.pnlPartition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 49.99999F));
            this.pnlPartition.Controls.Add(this.txbGoodBlock, 5, 0);
            this.pnlPartition.Controls.Add(this.labNubmer, 0, 0);
            this.pnlPartition.Controls.Add(this.txbStartBlock, 1, 0);
            this.pnlPartition.Controls.Add(this.txbUseBlock, 4, 0);
            this.pnlPartition.Controls.Add(this.txbEndBlock, 3, 0);
            this.pnlPartition.Controls.Add(this.label1, 2, 0);
            this.pnlPartition.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPartition.Location = new System.Drawing.Point(0, 0);
            this.pnlPartition.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.pnlPartition.Name = "pnlPartition";
            this.pnlPartition.RowCount = 1;
            this.pnlPartition.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.pnlPartition.Size = new System.Drawing.Size(570, 30);
            this.pnlPartition.TabIndex = 6;
            // 
            // NANDPartitionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pnlPartition);
            this.Font = new System.Drawing.Font("Arial", 11.25F);
            this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "NANDPartitionControl";
            this.Size = new System.Drawing.Size(570, 30);
            this.pnlPartition.ResumeLayout(false);
            this.pnlPartition.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
