/*
 * Splits one module buffer into up to four equal address ranges, each tied to a user data file,
 * and writes the result into the buffer manager's UserDataSettingTable. The constructor and the
 * file-count combo box both recompute the range size and call refreshUserDataSetting, which
 * rebuilds the item controls and rewrites every range in the shared table. The OK button runs
 * checkItemSetting and closes with DialogResult.OK only if all of its checks pass. The unused-byte
 * radio buttons write straight into the manager's ConvertInfo.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Ipe300Common;
using Ipe300Common.Properties;
using System.IO;
using System.Drawing;
using Ipe300ProgrammerSystem;

namespace CynoDex
{
    public class ModuleUserDataSettingForm : Form
    {
        #region Fields
        #region ReadOnly Fields
        /// <summary>
        /// Upper bound of the rebuild loop; settings with keys from _fileCount up to this value
        /// minus one are removed on each rebuild.
        /// </summary>
        private readonly int _maximumFileCount = 4;
        #endregion ReadOnly Fields
        /// <summary>
        /// Its settings table is edited in place by refreshUserDataSetting, so address and count
        /// changes reach the manager whether or not OK is pressed.
        /// </summary>
        private ModuleBufferManager _bufferManager;
        /// <summary>
        /// Item controls keyed by the same index as the settings table; checkItemSetting reads file
        /// paths through it and bounds its overlap loop by its count.
        /// </summary>
        private Dictionary<int, ModuleUserDataItemControl> _userDataControlTable = new Dictionary<int, ModuleUserDataItemControl>();
        private int _fileCount;
        /// <summary>
        /// Bytes per range: buffer length divided by _fileCount, with any remainder left unassigned
        /// at the end of the buffer.
        /// </summary>
        private UInt64 _bufferItemSize;

        private Label labFileName;
        private Label label1;
        private Label label2;
        private FlowLayoutPanel flpnlBufferItem;
        private RadioButton rbnUnuseFF;
        private RadioButton rbnUnuse00;
        private Label labelUnuseByte;
        private Button btnOK;
        private Panel pnlBottom;
        private Label label3;
        private ComboBox cbbFileCount;
        private FlowLayoutPanel flowLayoutPanel1;
        private System.ComponentModel.IContainer components = null;
        #endregion Fields

        #region Properties

        public ModuleBufferManager BufferManager
        {
            get { return _bufferManager; }
        }
        #endregion Properties


        public ModuleUserDataSettingForm(ModuleBufferManager bufferManager)
        {
            InitializeComponent();
            _bufferManager = bufferManager;
            // A buffer with no saved settings starts with one file, which also keeps the division
            // from being by zero. Example: LengthInByte 1000 and three files give 333 per item,
            // ranges 0–332, 333–665 and 666–998, and byte 999 belongs to no range.
            _fileCount = _bufferManager.UserDataSettingTable.Count == 0 ? 1 :
                _bufferManager.UserDataSettingTable.Count;
            _bufferItemSize = bufferManager.BufferInfo.LengthInByte / (UInt64)_fileCount;
            // In a DropDownList combo box, setting Text selects the matching item, which can raise
            // SelectedIndexChanged and rebuild once already; the second rebuild gives the same
            // result because refreshUserDataSetting clears and recreates everything.
            cbbFileCount.Text = _fileCount.ToString();
            refreshUserDataSetting();
        }

        /// <summary>
        /// For each index below _fileCount, reuses the stored setting (keeping its file) or creates
        /// one, overwrites its addresses with that index's slice, wraps it in an item control and
        /// stores it back. Lower indexes are kept and higher ones up to three are dropped, so keys
        /// 0 to 3 end up exactly 0 to _fileCount minus 1, which checkItemSetting relies on when it
        /// indexes by position.
        /// </summary>
        private void refreshUserDataSetting()
        {
            _userDataControlTable.Clear();
            flpnlBufferItem.Controls.Clear();

            // tableIndex is reset to countIndex on every step, so both always hold the same value.
            for (int countIndex = 0, tableIndex = 0; countIndex < _maximumFileCount; countIndex++, tableIndex = countIndex)
            {
                if (countIndex < _fileCount)
                {
                    ModuleUserDataSetting userDataSetting = null;

                    UInt64 startAddress = (UInt64)countIndex * _bufferItemSize;
                    UInt64 endAddress = (UInt64)(countIndex + 1) * _bufferItemSize - 1;
                    if (!_bufferManager.UserDataSettingTable.ContainsKey(countIndex))
                        userDataSetting = new ModuleUserDataSetting();
                    else
                        userDataSetting = _bufferManager.UserDataSettingTable[tableIndex];

                    // Any address a reused setting held before is discarded; ranges are always the
                    // even split.
                    userDataSetting.StartAddress = startAddress;
                    userDataSetting.EndAddress = endAddress;
                    ModuleUserDataItemControl userDataItemControl = new ModuleUserDataItemControl(userDataSetting);
                    userDataItemControl.Parent = flpnlBufferItem;
                    if (!_bufferManager.UserDataSettingTable.ContainsKey(countIndex))
                        _bufferManager.UserDataSettingTable.Add(countIndex, userDataSetting);
                    else
                        _bufferManager.UserDataSettingTable[tableIndex] = userDataSetting;
                    _userDataControlTable.Add(countIndex, userDataItemControl);
                }
                else
                {
                    if (_bufferManager.UserDataSettingTable.ContainsKey(countIndex))
                        _bufferManager.UserDataSettingTable.Remove(countIndex);
                }
            }
        }

        /// <summary>
        /// On failure the message has already been shown and the dialog stays open.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            bool isSettingCorrect = false;

            isSettingCorrect = checkItemSetting();
            if (!isSettingCorrect)
                return;

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure with a message box and false:
        /// missing or absent file, end past the buffer, file larger than its range, start after
        /// end, overlapping ranges, total file size over the buffer, and free disk space at the
        /// conversion destination.
        /// </summary>
        private bool checkItemSetting()
        {
            Dictionary<int, ModuleUserDataSetting> userDataSettingTable = _bufferManager.UserDataSettingTable;
            //check file name not null
            for (int tableIndex = 0; tableIndex < userDataSettingTable.Count; tableIndex++)
            {
                if (string.IsNullOrEmpty(userDataSettingTable[tableIndex].FilePath))
                {
                    MessageBox.Show(
                        Resources.NoUserData,
                        Resources.Warning,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning
                        );
                    return false;
                }
                if (!File.Exists(userDataSettingTable[tableIndex].FilePath))
                {
                    MessageBox.Show(
                        String.Format(Resources.FileNotFound1, userDataSettingTable[tableIndex].FileName),
                        Resources.Error,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error
                        );
                    return false;
                }
            }

            //check end address must less than buffer size
            for (int tableIndex = 0; tableIndex < userDataSettingTable.Count; tableIndex++)
            {
                // With the even split the last end is _fileCount times the item size minus one,
                // which never exceeds LengthInByte minus one.
                if (userDataSettingTable[tableIndex].EndAddress > _bufferManager.BufferInfo.LengthInByte - 1)
                {
                    MessageBox.Show(
                        userDataSettingTable[tableIndex].FileName + Resources.AddressLengthLargerBufferSize,
                        Resources.Error,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error
                        );
                    return false;
                }
            }

            //check the length of file not larger then address length
            for (int tableIndex = 0; tableIndex < userDataSettingTable.Count; tableIndex++)
            {
                // The length counts both ends: start 333 and end 665 allow a file of up to 333
                // bytes.
                UInt64 addressSpace = userDataSettingTable[tableIndex].EndAddress
                                - userDataSettingTable[tableIndex].StartAddress + 1;

                if ((UInt64)new FileInfo(userDataSettingTable[tableIndex].FilePath).Length > addressSpace)
                {
                    MessageBox.Show(
                        userDataSettingTable[tableIndex].FileName + Resources.FilesizelargerAddressLength,
                        Resources.Error,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error
                        );
                    return false;
                }
            }

            //check start address must small end address
            for (int tableIndex = 0; tableIndex < userDataSettingTable.Count; tableIndex++)
            {
                if (userDataSettingTable[tableIndex].StartAddress > userDataSettingTable[tableIndex].EndAddress)
                {
                    MessageBox.Show(
                        userDataSettingTable[tableIndex].FileName + Resources.StartAddressOverEndAddress,
                        Resources.Error,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error
                        );
                    return false;
                }
            }

            //check whether overlap or not
            for (int tableIndex = 0; tableIndex < userDataSettingTable.Count; tableIndex++)
            {
                // Each pair is tested once, the later index against the earlier; a conflict is
                // when the later range's start or end lies inside the earlier range. The
                // non-short-circuit & gives the ordinary logical result for bools.
                for (int checkIndex = tableIndex + 1; checkIndex < _userDataControlTable.Count; checkIndex++)
                {
                    if (userDataSettingTable[checkIndex].StartAddress >= userDataSettingTable[tableIndex].StartAddress &
                        userDataSettingTable[checkIndex].StartAddress <= userDataSettingTable[tableIndex].EndAddress)
                    {
                        MessageBox.Show(
                            userDataSettingTable[checkIndex].FileName + Resources.StartAddressUsed,
                            Resources.Error,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error
                            );
                        return false;
                    }
                    if (userDataSettingTable[checkIndex].EndAddress >= userDataSettingTable[tableIndex].StartAddress &
                        userDataSettingTable[checkIndex].EndAddress <= userDataSettingTable[tableIndex].EndAddress)
                    {
                        MessageBox.Show(userDataSettingTable[checkIndex].FileName + Resources.EndAddressUsed,
                            Resources.Error,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error
                            );
                        return false;
                    }
                }
            }

            //check sum of files length not larger buffer length(just a warning : need enough space)
            Int64 totalLengthInByte = 0;
            for (int tableIndex = 0; tableIndex < userDataSettingTable.Count; tableIndex++)
            {
                // Paths here come through the item controls, not from the table used by the checks
                // above.
                string filePath = _userDataControlTable[tableIndex].UserDataItemSetting.FilePath;
                FileInfo fileInfo = new FileInfo(filePath);
                totalLengthInByte += fileInfo.Length;
            }
            if (totalLengthInByte > (Int64)_bufferManager.BufferInfo.LengthInByte)
            {
                MessageBox.Show(Resources.FileSizeLargerBufferSize1,
                    Resources.Error,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                    );
                return false;
            }
            else
            {
                // Shown as a warning but still blocks OK; free space must be strictly greater than
                // the whole buffer length, not just the files' total.
                DriveInfo hardDisk = new DriveInfo(_bufferManager.ConvertInfo.DestinationPath);
                if ((UInt64)hardDisk.AvailableFreeSpace <= _bufferManager.BufferInfo.LengthInByte)
                {
                    MessageBox.Show(
                        Resources.HardDeviceSpaceNotEnough,
                        Resources.Warning,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning
                        );
                    return false;
                }
            }


            return true;
        }//end of check item setting

        private void cbbFileCount_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Convert.ToInt32 throws if the selected text is not an integer. The new count applies
            // at once: item size recomputed, table rebuilt.
            _fileCount = Convert.ToInt32(cbbFileCount.Text);
            _bufferItemSize = _bufferManager.BufferInfo.LengthInByte / (UInt64)_fileCount;
            refreshUserDataSetting();
        }

        /// <summary>
        /// Only rbnUnuse00 has this handler, but it fires whenever its checked state flips, so
        /// selecting either button updates UnusedByte.
        /// </summary>
        private void rbnUnuse_CheckedChanged(object sender, EventArgs e)
        {
            if (rbnUnuse00.Checked)
                _bufferManager.ConvertInfo.UnusedByte = FileUnusedByte.Zero;
            else
                _bufferManager.ConvertInfo.UnusedByte = FileUnusedByte.FF;
        }

        #region designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// rbnUnuseFF starts checked, yet ConvertInfo.UnusedByte is written only when the selection
        /// changes; the combo box items and control texts come from resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModuleUserDataSettingForm));
            this.labFileName = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.flpnlBufferItem = new System.Windows.Forms.FlowLayoutPanel();
            this.rbnUnuseFF = new System.Windows.Forms.RadioButton();
            this.rbnUnuse00 = new System.Windows.Forms.RadioButton();
            this.labelUnuseByte = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.cbbFileCount = new System.Windows.Forms.ComboBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.pnlBottom.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // labFileName
            // 
            resources.ApplyResources(this.labFileName, "labFileName");
            this.labFileName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.labFileName.Name = "labFileName";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.label2.Name = "label2";
            // 
            // flpnlBufferItem
            // 
            resources.ApplyResources(this.flpnlBufferItem, "flpnlBufferItem");
            this.flpnlBufferItem.Name = "flpnlBufferItem";
            // 
            // rbnUnuseFF
            // 
            resources.ApplyResources(this.rbnUnuseFF, "rbnUnuseFF");
            this.rbnUnuseFF.Checked = true;
            this.rbnUnuseFF.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.rbnUnuseFF.Name = "rbnUnuseFF";
            this.rbnUnuseFF.TabStop = true;
            this.rbnUnuseFF.UseVisualStyleBackColor = true;
            // 
            // rbnUnuse00
            // 
            resources.ApplyResources(this.rbnUnuse00, "rbnUnuse00");
            this.rbnUnuse00.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.rbnUnuse00.Name = "rbnUnuse00";
            this.rbnUnuse00.UseVisualStyleBackColor = true;
            this.rbnUnuse00.CheckedChanged += new System.EventHandler(this.rbnUnuse_CheckedChanged);
            // 
            // labelUnuseByte
            // 
            resources.ApplyResources(this.labelUnuseByte, "labelUnuseByte");
            this.labelUnuseByte.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.labelUnuseByte.Name = "labelUnuseByte";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // pnlBottom
            // 
            resources.ApplyResources(this.pnlBottom, "pnlBottom");
            this.pnlBottom.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlBottom.Controls.Add(this.rbnUnuseFF);
            this.pnlBottom.Controls.Add(this.label3);
            this.pnlBottom.Controls.Add(this.labelUnuseByte);
            this.pnlBottom.Controls.Add(this.rbnUnuse00);
            this.pnlBottom.Controls.Add(this.cbbFileCount);
            this.pnlBottom.Name = "pnlBottom";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.label3.Name = "label3";
            // 
            // cbbFileCount
            // 
            resources.ApplyResources(this.cbbFileCount, "cbbFileCount");
            this.cbbFileCount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbFileCount.FormattingEnabled = true;
            this.cbbFileCount.Items.AddRange(new object[] {
            resources.GetString("cbbFileCount.Items"),
            resources.GetString("cbbFileCount.Items1"),
            resources.GetString("cbbFileCount.Items2")});
            this.cbbFileCount.Name = "cbbFileCount";
            this.cbbFileCount.SelectedIndexChanged += new System.EventHandler(this.cbbFileCount_SelectedIndexChanged);
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.flowLayoutPanel1.Controls.Add(this.labFileName);
            this.flowLayoutPanel1.Controls.Add(this.label1);
            this.flowLayoutPanel1.Controls.Add(this.label2);
            this.flowLayoutPanel1.Controls.Add(this.flpnlBufferItem);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // ModuleUserDataSettingForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.pnlBottom);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ModuleUserDataSettingForm";
            this.ShowInTaskbar = false;
            this.pnlBottom.ResumeLayout(false);
            this.pnlBottom.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion designer
    }
}
