namespace DraviTia
{
    partial class ProgramResultForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lvResult = new System.Windows.Forms.ListView();
            this.colDut = new System.Windows.Forms.ColumnHeader();
            this.colHead = new System.Windows.Forms.ColumnHeader();
            this.colResult = new System.Windows.Forms.ColumnHeader();
            this.colSWBin = new System.Windows.Forms.ColumnHeader();
            this.colError = new System.Windows.Forms.ColumnHeader();
            this.label1 = new System.Windows.Forms.Label();
            this.labItem = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.labElapsedTime = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lvResult
            // 
            this.lvResult.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colDut,
            this.colHead,
            this.colResult,
            this.colSWBin,
            this.colError});
            this.lvResult.FullRowSelect = true;
            this.lvResult.GridLines = true;
            this.lvResult.Location = new System.Drawing.Point(12, 70);
            this.lvResult.MultiSelect = false;
            this.lvResult.Name = "lvResult";
            this.lvResult.Size = new System.Drawing.Size(520, 300);
            this.lvResult.TabIndex = 0;
            this.lvResult.UseCompatibleStateImageBehavior = false;
            this.lvResult.View = System.Windows.Forms.View.Details;
            // 
            // colDut
            // 
            this.colDut.Text = "DUT";
            this.colDut.Width = 50;
            // 
            // colHead
            // 
            this.colHead.Text = "Head";
            this.colHead.Width = 70;
            // 
            // colResult
            // 
            this.colResult.Text = "Result";
            this.colResult.Width = 70;
            // 
            // colSWBin
            // 
            this.colSWBin.Text = "SW Bin";
            this.colSWBin.Width = 70;
            // 
            // colError
            // 
            this.colError.Text = "Error";
            this.colError.Width = 250;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(110, 22);
            this.label1.TabIndex = 1;
            this.label1.Text = "Item :";
            // 
            // labItem
            // 
            this.labItem.BackColor = System.Drawing.Color.Transparent;
            this.labItem.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labItem.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.labItem.Location = new System.Drawing.Point(128, 10);
            this.labItem.Name = "labItem";
            this.labItem.Size = new System.Drawing.Size(404, 22);
            this.labItem.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.label2.Location = new System.Drawing.Point(12, 40);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(110, 22);
            this.label2.TabIndex = 3;
            this.label2.Text = "Elapsed time :";
            // 
            // labElapsedTime
            // 
            this.labElapsedTime.BackColor = System.Drawing.Color.Transparent;
            this.labElapsedTime.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labElapsedTime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.labElapsedTime.Location = new System.Drawing.Point(128, 38);
            this.labElapsedTime.Name = "labElapsedTime";
            this.labElapsedTime.Size = new System.Drawing.Size(120, 22);
            this.labElapsedTime.TabIndex = 4;
            // 
            // btnClose
            // 
            this.btnClose.BackgroundImage = global::DraviTia.Properties.Resources.Button_Green;
            this.btnClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.btnClose.Location = new System.Drawing.Point(432, 380);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 34);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // ProgramResultForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackgroundImage = global::DraviTia.Properties.Resources.Background_Production;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(544, 426);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.labElapsedTime);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.labItem);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lvResult);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgramResultForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ProgramResultForm";
            this.Load += new System.EventHandler(this.ProgramResultForm_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView lvResult;
        private System.Windows.Forms.ColumnHeader colDut;
        private System.Windows.Forms.ColumnHeader colHead;
        private System.Windows.Forms.ColumnHeader colResult;
        private System.Windows.Forms.ColumnHeader colSWBin;
        private System.Windows.Forms.ColumnHeader colError;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labItem;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labElapsedTime;
        private System.Windows.Forms.Button btnClose;
    }
}
