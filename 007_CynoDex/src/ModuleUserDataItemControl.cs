/*
 * Edits one ModuleUserDataSetting: a file picked from an open-file dialog, and a start and end
 * address typed into two hex boxes. Each box holds 12 hex digits shown as three groups of four
 * with spaces at positions 4 and 9, 14 characters in all, and works in overwrite mode. The key
 * handlers mark every key as handled and change the text themselves: KeyDown does caret moves,
 * Backspace and Delete, and KeyPress writes a digit over the one at the caret. The caret is kept
 * on digit positions and steps over the spaces. After each key the text with spaces removed is
 * parsed as hex and stored in the setting's StartAddress or EndAddress.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CynoDex
{
    public class ModuleUserDataItemControl : UserControl
    {
        ModuleUserDataSetting _userDataItemSetting;
        protected System.Windows.Forms.Button btnOpenFile;
        private System.Windows.Forms.Label labFileName;
        private System.Windows.Forms.ToolTip ToolTipFilePath;
        private System.Windows.Forms.TextBox txbStartAddress;
        private System.Windows.Forms.TextBox txbEndAddress;
        public ModuleUserDataSetting UserDataItemSetting
        {
            get { return _userDataItemSetting; }
        }
        /// <summary>
        /// Lower-case letters are accepted here and written in upper case by address_KeyPress.
        /// </summary>
        readonly string HEX_Allowed = "1234567890abcdefABCDEF";
        private System.ComponentModel.IContainer components = null;

        public ModuleUserDataItemControl(ModuleUserDataSetting userDataItemSetting)
        {
            InitializeComponent();
            _userDataItemSetting = userDataItemSetting;
            txbStartAddress.Text = getAddressString(userDataItemSetting.StartAddress);
            txbEndAddress.Text = getAddressString(userDataItemSetting.EndAddress);
        }

        private string getAddressString(UInt64 address)
        {
            // Example: 0x12345 gives 000000012345, then 0000 00012345, then 0000 0001 2345.
            string strAddress = address.ToString("X12");
            strAddress = strAddress.Insert(4, " ");
            strAddress = strAddress.Insert(9, " ");
            return strAddress;
        }

        private void btnOpenFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "Binary files (*.bin)|*.bin";
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                _userDataItemSetting.FilePath = openFileDialog.FileName;
                // FileName is read back from the setting just after FilePath is set, and the
                // tooltip shows the full path.
                labFileName.Text = _userDataItemSetting.FileName;
                ToolTipFilePath.SetToolTip(labFileName, _userDataItemSetting.FilePath);
            }
        }

        private void txbAddress_Click(object sender, EventArgs e)
        {
            TextBox txbAddress = (TextBox)sender;
            // A click on a space or past the end moves the caret to the neighbouring digit: 14
            // goes to 13, 4 to 5 and 9 to 10.
            if (txbAddress.SelectionStart == 14)
                txbAddress.SelectionStart = 13;
            else if (txbAddress.SelectionStart == 4)
                txbAddress.SelectionStart = 5;
            else if (txbAddress.SelectionStart == 9)
                txbAddress.SelectionStart = 10;
        }

        private void txbAddress_MouseCaptureChanged(object sender, EventArgs e)
        {
            TextBox txbAddress = (TextBox)sender;
            // Clears a drag selection, because both key handlers make no change while a selection
            // exists.
            txbAddress.SelectionLength = 0;
        }

        private void tbxStartAddress_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Set before any check, so the TextBox never inserts the character itself, even when
            // the key is rejected.
            e.Handled = true;
            TextBox txbaddress = (TextBox)sender;
            if (HEX_Allowed.IndexOf(e.KeyChar) != -1)
            {
                if (txbaddress.SelectionLength == 0)
                {
                    address_KeyPress(sender, e);
                    // With spaces removed the text is 12 hex digits, which always fits a UInt64.
                    _userDataItemSetting.StartAddress = Convert.ToUInt64(txbaddress.Text.Replace(" ", ""), 16);
                }
            }
        }

        private void txbEndAddress_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
            TextBox txbaddress = (TextBox)sender;
            if (HEX_Allowed.IndexOf(e.KeyChar) != -1)
            {
                if (txbaddress.SelectionLength == 0)
                {
                    address_KeyPress(sender, e);
                    _userDataItemSetting.EndAddress= Convert.ToUInt64(txbaddress.Text.Replace(" ", ""), 16);
                }
            }
        }
        private void address_KeyPress(object sender, KeyPressEventArgs e)
        {
            TextBox txbaddress = (TextBox)sender;
            int index = txbaddress.SelectionStart;
            // This relies on KeyDown having already moved a caret that sat on 4, 9 or 14 onto a
            // digit.
            txbaddress.Text = txbaddress.Text.Remove(index, 1);
            txbaddress.Text = txbaddress.Text.Insert(index, Char.ToUpper(e.KeyChar).ToString());
            // Example: the caret at 3 moves to 4 and then over the space to 5; at the last digit,
            // 13, it stays put, so the next digit overwrites it again.
            if (index != txbaddress.Text.Length - 1)
            {
                index++;
                if (index == 4 | index == 9)
                    index++;
            }
            txbaddress.SelectionStart = index;
        }

        private void tbxStartAddress_KeyDown(object sender, KeyEventArgs e)
        {
            address_KeyDown(sender, e);
            TextBox txbaddress = (TextBox)sender;
            // The address is parsed again after every KeyDown, including plain caret moves.
            _userDataItemSetting.StartAddress = Convert.ToUInt64(txbaddress.Text.Replace(" ", ""), 16);
        }
        private void tbxEndAddress_KeyDown(object sender, KeyEventArgs e)
        {
            address_KeyDown(sender, e);
            TextBox txbaddress = (TextBox)sender;
            _userDataItemSetting.EndAddress = Convert.ToUInt64(txbaddress.Text.Replace(" ", ""), 16);
        }
        private void address_KeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = true;
            TextBox txbaddress = (TextBox)sender;
            int index = txbaddress.SelectionStart;
            if (txbaddress.SelectionLength != 0)
                return;
            if (e.KeyCode == Keys.Back)
            {
                // Backspace just after a space, at 5 or 10, steps back first so that it clears the
                // digit before the space.
                if (index == 5 | index == 10)
                    index--;
            }
            else if (e.KeyCode == Keys.Delete)
            {
                // Delete on a space acts on the next digit, and at the end of the text it does
                // nothing.
                if (index == 4 | index == 9)
                    index++;
                else if (index == 14)
                    return;
            }
            else
            {
                // Any other key, including a digit whose KeyPress comes next, only moves a caret
                // that sits on a space or at the end onto a digit.
                if (index == 4 | index == 9 | index == 14)
                {
                    if (txbaddress.SelectionStart == 14)
                        txbaddress.SelectionStart = 13;
                    else if (txbaddress.SelectionStart == 4)
                        txbaddress.SelectionStart = 5;
                    else if (txbaddress.SelectionStart == 9)
                        txbaddress.SelectionStart = 10;
                    return;
                }
            }
            if (e.KeyCode == Keys.Right)
            {
                if (index != txbaddress.Text.Length - 1)
                    index++;
                if (index == 4 | index == 9)
                    index++;
            }
            else if (e.KeyCode == Keys.Left)
            {
                if (index != 0)
                    index--;
                if (index == 4 | index == 9)
                    index--;
            }
            else if (e.KeyCode == Keys.Back)
            {
                if (index != 0)
                {
                    // The digit is replaced with 0, so the length stays 14. Example: the caret at
                    // 10 becomes 9 above, then digit 8 is zeroed and the caret lands on 8.
                    txbaddress.Text = txbaddress.Text.Remove(index - 1, 1);
                    txbaddress.Text = txbaddress.Text.Insert(index - 1, "0");
                    index--;
                    if (index == 4 | index == 9)
                        index--;
                }
            }
            else if (e.KeyCode == Keys.Delete)
            {
                // Delete zeroes the digit under the caret and then advances like a typed digit.
                txbaddress.Text = txbaddress.Text.Remove(index, 1);
                txbaddress.Text = txbaddress.Text.Insert(index, "0");
                if (index != txbaddress.Text.Length - 1)
                {
                    index++;
                    if (index == 4 | index == 9)
                        index++;
                }
            }
            // Setting Text resets the caret in a TextBox, so the computed position is put back
            // here.
            txbaddress.SelectionStart = index;
        }

        private void labFileName_Click(object sender, EventArgs e)
        {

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
            this.components = new System.ComponentModel.Container();
            this.btnOpenFile = new System.Windows.Forms.Button();
            this.labFileName = new System.Windows.Forms.Label();
            this.ToolTipFilePath = new System.Windows.Forms.ToolTip(this.components);
            this.txbStartAddress = new System.Windows.Forms.TextBox();
            this.txbEndAddress = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // btnOpenFile
            // 
            this.btnOpenFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOpenFile.BackColor = System.Drawing.Color.Transparent;
            this.btnOpenFile.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnOpenFile.FlatAppearance.BorderSize = 0;
            this.btnOpenFile.Location = new System.Drawing.Point(516, 4);
            this.btnOpenFile.Margin = new System.Windows.Forms.Padding(4);
            this.btnOpenFile.Name = "btnOpenFile";
            this.btnOpenFile.Size = new System.Drawing.Size(30, 30);
            this.btnOpenFile.TabIndex = 34;
            this.btnOpenFile.Text = "...";
            this.btnOpenFile.UseVisualStyleBackColor = false;
            this.btnOpenFile.Click += new System.EventHandler(this.btnOpenFile_Click);
            // 
            // labFileName
            // 
            this.labFileName.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labFileName.Font = new System.Drawing.Font("Arial", 11.25F);
            this.labFileName.Location = new System.Drawing.Point(3, 6);
            this.labFileName.Name = "labFileName";
            this.labFileName.Size = new System.Drawing.Size(234, 25);
            this.labFileName.TabIndex = 15;
            this.labFileName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labFileName.Click += new System.EventHandler(this.labFileName_Click);
            // 
            // txbStartAddress
            // 
            this.txbStartAddress.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txbStartAddress.Font = new System.Drawing.Font("Consolas", 11.25F, System.Drawing.FontStyle.Bold);
            this.txbStartAddress.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(110)))), ((int)(((byte)(183)))));
            this.txbStartAddress.Location = new System.Drawing.Point(243, 7);
            this.txbStartAddress.MaxLength = 14;
            this.txbStartAddress.Name = "txbStartAddress";
            this.txbStartAddress.Size = new System.Drawing.Size(130, 25);
            this.txbStartAddress.TabIndex = 39;
            this.txbStartAddress.Text = "0000 0000 0000";
            this.txbStartAddress.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txbStartAddress.Click += new System.EventHandler(this.txbAddress_Click);
            this.txbStartAddress.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbxStartAddress_KeyDown);
            this.txbStartAddress.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbxStartAddress_KeyPress);
            this.txbStartAddress.MouseCaptureChanged += new System.EventHandler(this.txbAddress_MouseCaptureChanged);
            // 
            // txbEndAddress
            // 
            this.txbEndAddress.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txbEndAddress.Font = new System.Drawing.Font("Consolas", 11.25F, System.Drawing.FontStyle.Bold);
            this.txbEndAddress.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(110)))), ((int)(((byte)(183)))));
            this.txbEndAddress.Location = new System.Drawing.Point(379, 7);
            this.txbEndAddress.MaxLength = 14;
            this.txbEndAddress.Name = "txbEndAddress";
            this.txbEndAddress.Size = new System.Drawing.Size(130, 25);
            this.txbEndAddress.TabIndex = 40;
            this.txbEndAddress.Text = "0000 0000 0000";
            this.txbEndAddress.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txbEndAddress.Click += new System.EventHandler(this.txbAddress_Click);
            this.txbEndAddress.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbxEndAddress_KeyDown);
            this.txbEndAddress.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txbEndAddress_KeyPress);
            this.txbEndAddress.MouseCaptureChanged += new System.EventHandler(this.txbAddress_MouseCaptureChanged);
            // 
            // ModuleUserDataItemControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.txbEndAddress);
            this.Controls.Add(this.txbStartAddress);
            this.Controls.Add(this.labFileName);
            this.Controls.Add(this.btnOpenFile);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ModuleUserDataItemControl";
            this.Size = new System.Drawing.Size(550, 40);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
