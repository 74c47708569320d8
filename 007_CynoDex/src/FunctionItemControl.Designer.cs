namespace CynoDex
{
    partial class FunctionItemControl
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.btnScript = new System.Windows.Forms.Button();
            this.seperateLine = new System.Windows.Forms.Label();
            this.chbItem = new System.Windows.Forms.CheckBox();
            this.labProgramItemName = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnScript
            // 
            this.btnScript.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnScript.BackColor = System.Drawing.Color.SkyBlue;
            this.btnScript.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnScript.FlatAppearance.BorderSize = 0;
            this.btnScript.Location = new System.Drawing.Point(163, 2);
            this.btnScript.Margin = new System.Windows.Forms.Padding(4);
            this.btnScript.Name = "btnScript";
            this.btnScript.Size = new System.Drawing.Size(35, 35);
            this.btnScript.TabIndex = 2;
            this.btnScript.UseVisualStyleBackColor = false;
            this.btnScript.Click += new System.EventHandler(this.btnScript_Click);
            // 
            // seperateLine
            // 
            this.seperateLine.BackColor = System.Drawing.Color.Gray;
            this.seperateLine.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.seperateLine.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(112)))), ((int)(((byte)(113)))), ((int)(((byte)(112)))));
            this.seperateLine.Location = new System.Drawing.Point(0, 39);
            this.seperateLine.Name = "seperateLine";
            this.seperateLine.Size = new System.Drawing.Size(200, 1);
            this.seperateLine.TabIndex = 3;
            // 
            // chbItem
            // 
            this.chbItem.AutoSize = true;
            this.chbItem.Location = new System.Drawing.Point(6, 12);
            this.chbItem.Name = "chbItem";
            this.chbItem.Size = new System.Drawing.Size(15, 14);
            this.chbItem.TabIndex = 1;
            this.chbItem.UseVisualStyleBackColor = true;
            this.chbItem.CheckedChanged += new System.EventHandler(this.chbItem_CheckedChanged);
            this.chbItem.Enter += new System.EventHandler(this.chbItem_Enter);
            this.chbItem.Leave += new System.EventHandler(this.chbItem_Leave);
            // 
            // labProgramItemName
            // 
            this.labProgramItemName.AutoSize = true;
            this.labProgramItemName.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labProgramItemName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.labProgramItemName.Location = new System.Drawing.Point(27, 11);
            this.labProgramItemName.Name = "labProgramItemName";
            this.labProgramItemName.Size = new System.Drawing.Size(101, 18);
            this.labProgramItemName.TabIndex = 6;
            this.labProgramItemName.Text = "program item";
            // 
            // FunctionItemControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.labProgramItemName);
            this.Controls.Add(this.chbItem);
            this.Controls.Add(this.seperateLine);
            this.Controls.Add(this.btnScript);
            this.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(10, 1, 10, 1);
            this.Name = "FunctionItemControl";
            this.Size = new System.Drawing.Size(200, 40);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label seperateLine;
        protected System.Windows.Forms.Button btnScript;
        private System.Windows.Forms.CheckBox chbItem;
        private System.Windows.Forms.Label labProgramItemName;
    }
}
