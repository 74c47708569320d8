/*
 * Shows a byte buffer as a read-only hex dump. Setting writes one line per 16 bytes: the offset,
 * the sixteen bytes in hex split into groups of four, and a character column. The constructor
 * works out how many lines fit in the box and uses that as the scroll bar's page size.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace UHD_700G_TEST_QC
{
	public class DMAReadForm : System.Windows.Forms.Form
	{

		protected byte[] hpbuff;
		protected int Length;
		uint DumpSize;
		private System.Windows.Forms.TextBox AddrDispLabel;
		private RichTextBox EditDump;
		private VScrollBar ScrollBar;
        private System.ComponentModel.IContainer components = null;

        public DMAReadForm()
		{
			InitializeComponent();
			// Integer division, so a 433-pixel box with 16-pixel lines gives 27 - 1 = 26 rows.
			DumpSize = (uint)(EditDump.Height / EditDump.Font.Height - 1);
			ScrollBar.Value = 0;
        }

        public void Setting(byte[] hpbuff, int Length)
		{
			this.hpbuff = hpbuff;
			this.Length = Length;
            this.Cursor = Cursors.WaitCursor;
            EditDump.Clear();
			ScrollBar.Maximum = (int)(Length / 16); //scroll 16조각
			ScrollBar.LargeChange = (int)DumpSize;

			string buf = string.Empty;
			// Each row reads a full 16 bytes, so hpbuff must hold Length rounded up to a multiple
			// of 16.
			for(int x = 0; x < Length; x += 16)
			{
				// For example, x = 32 writes "0x000020   ".
				buf += "0x" + string.Format("{0:X6}   ", x);
				for(int i = x; i < x + 16; i++)
				{
					// A dash goes before columns 4, 8 and 12, giving groups of four.
					if((i%16 == 4) || (i%16 == 8) || (i%16 == 12)) buf += "- ";
					buf += string.Format("{0:X2} ", hpbuff[i]);
				}
			
				buf += "  ";
				for(int i = x; i < x + 16; i++)
				{
					if(hpbuff[i] >= 32 && hpbuff[i] <= 127)
						buf += (System.Convert.ToChar(hpbuff[i])).ToString();
					else
						buf += ".";
				}
				buf += "\n";
            }

			EditDump.Text = buf;
            this.Cursor = Cursors.Default;
        }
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
            this.AddrDispLabel = new System.Windows.Forms.TextBox();
            this.EditDump = new System.Windows.Forms.RichTextBox();
            this.ScrollBar = new System.Windows.Forms.VScrollBar();
            this.SuspendLayout();
            // 
            // AddrDispLabel
            // 
            this.AddrDispLabel.BackColor = System.Drawing.SystemColors.Window;
            this.AddrDispLabel.Cursor = System.Windows.Forms.Cursors.Default;
            this.AddrDispLabel.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AddrDispLabel.ForeColor = System.Drawing.Color.Black;
            this.AddrDispLabel.Location = new System.Drawing.Point(0, 0);
            this.AddrDispLabel.Margin = new System.Windows.Forms.Padding(2);
            this.AddrDispLabel.Name = "AddrDispLabel";
            this.AddrDispLabel.ReadOnly = true;
            this.AddrDispLabel.Size = new System.Drawing.Size(734, 21);
            this.AddrDispLabel.TabIndex = 4;
            this.AddrDispLabel.TabStop = false;
            this.AddrDispLabel.Text = "Address   0 0 01  02  03  - 04  05  06  07  - 08  09  0A  0B  - 0C  0D  0E  0F  " +
                "  0123456789ABCDEF";
            // 
            // EditDump
            // 
            this.EditDump.BackColor = System.Drawing.SystemColors.Window;
            this.EditDump.Font = new System.Drawing.Font("Courier New", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.EditDump.Location = new System.Drawing.Point(0, 26);
            this.EditDump.Margin = new System.Windows.Forms.Padding(2);
            this.EditDump.MaxLength = 32768;
            this.EditDump.Name = "EditDump";
            this.EditDump.ReadOnly = true;
            this.EditDump.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.EditDump.Size = new System.Drawing.Size(714, 433);
            this.EditDump.TabIndex = 11;
            this.EditDump.Text = "";
            // 
            // ScrollBar
            // 
            this.ScrollBar.Location = new System.Drawing.Point(716, 23);
            this.ScrollBar.Name = "ScrollBar";
            this.ScrollBar.Size = new System.Drawing.Size(18, 437);
            this.ScrollBar.TabIndex = 12;
            this.ScrollBar.Visible = false;
            // 
            // DMAReadForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(737, 465);
            this.Controls.Add(this.ScrollBar);
            this.Controls.Add(this.EditDump);
            this.Controls.Add(this.AddrDispLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "DMAReadForm";
            this.Text = "DMA Read Data";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
	}

}
