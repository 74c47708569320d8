/*
 * Copies each block's IsChecked into a private bool array, then reuses one fixed set of 64 check
 * boxes, relabelled for each page. Edits stay in the array while the user pages and are written
 * back to the BlockGridSetting only on OK. showPage sets the page index before it changes check
 * states, because blockCheckBox_CheckedChanged maps each box to a block through that index and the
 * box's Tag. Read-only mode disables the grid and the pre blank panel but leaves paging and OK
 * enabled.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DorreVex;
using Ipe300Common;

namespace CynoDex
{
    /// <summary>
    /// Shows the memory blocks (sectors) of a block grid as check boxes, a page at a time, with
    /// the pre blank check option when the grid offers it. OK stores the checks in the setting;
    /// Cancel leaves it as it was.
    /// </summary>
    public partial class BlockGridForm : Form
    {
        /// <summary>
        /// Blocks shown on one page.
        /// </summary>
        private const int PageBlockCount = 64;

        private BlockGridSetting _setting;
        /// <summary>
        /// Working copy with one entry per MemBlockList item, matched by index.
        /// </summary>
        private bool[] _checkedList;
        private int _pageIndex = 0;
        /// <summary>
        /// Always holds PageBlockCount boxes, and box i shows block pageIndex * 64 + i.
        /// </summary>
        private List<CheckBox> _blockCheckBoxList = new List<CheckBox>();

        public BlockGridForm(BlockGridSetting setting, bool readOnly)
        {
            InitializeComponent();

            _setting = setting;
            _checkedList = new bool[setting.MemBlockList.Count];
            for (int i = 0; i < _checkedList.Length; i++)
                _checkedList[i] = setting.MemBlockList[i].IsChecked;

            chkPreBlankCheck.Checked = setting.PreCheckItemInfo.Checked;
            pnlPreBlankCheck.Visible = setting.PreCheckItemInfo.Enabled;

            for (int i = 0; i < PageBlockCount; i++)
            {
                CheckBox checkBox = new CheckBox();
                checkBox.AutoSize = false;
                checkBox.Width = 150;
                // Tag holds the slot on the page, not the block index, so the same box can serve
                // every page.
                checkBox.Tag = i;
                checkBox.CheckedChanged += blockCheckBox_CheckedChanged;
                checkBox.Parent = pnlBlockGrid;
                _blockCheckBoxList.Add(checkBox);
            }

            if (readOnly)
            {
                pnlPreBlankCheck.Enabled = false;
                pnlBlockGrid.Enabled = false;
            }

            showPage(0);
        }

        private int PageCount
        {
            // Ceiling division with a floor of one page: 0 blocks gives 1 page, 64 gives 1, and 65
            // gives 2.
            get { return Math.Max(1, (_checkedList.Length + PageBlockCount - 1) / PageBlockCount); }
        }

        private void showPage(int pageIndex)
        {
            // Must be set before the Checked changes below, because each change raises
            // CheckedChanged and the handler uses _pageIndex to find the block.
            _pageIndex = pageIndex;
            for (int i = 0; i < PageBlockCount; i++)
            {
                int blockIndex = pageIndex * PageBlockCount + i;
                CheckBox checkBox = _blockCheckBoxList[i];
                // On the last page, slots past the block count are hidden; with 100 blocks, page 2
                // shows 36 boxes and hides 28.
                bool used = blockIndex < _checkedList.Length;
                checkBox.Visible = used;
                if (used)
                {
                    checkBox.Text = string.Format("{0} (0x{1:X8})", _setting.MemBlockList[blockIndex].Name, _setting.MemBlockList[blockIndex].ValueStart);
                    checkBox.Checked = _checkedList[blockIndex];
                }
            }

            lblPage.Text = string.Format("{0} / {1}", pageIndex + 1, PageCount);
            btnPrevious.Enabled = pageIndex > 0;
            btnNext.Enabled = pageIndex < PageCount - 1;
        }

        private void blockCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox checkBox = (CheckBox)sender;
            int blockIndex = _pageIndex * PageBlockCount + (int)checkBox.Tag;
            // Hidden slots have no block, so this bound skips them.
            if (blockIndex < _checkedList.Length)
                _checkedList[blockIndex] = checkBox.Checked;
        }

        private void btnPrevious_Click(object sender, EventArgs e)
        {
            if (_pageIndex > 0)
                showPage(_pageIndex - 1);
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            if (_pageIndex < PageCount - 1)
                showPage(_pageIndex + 1);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < _checkedList.Length; i++)
                _setting.MemBlockList[i].IsChecked = _checkedList[i];
            // The option is stored only when the grid offers it, which is also when its panel is
            // visible.
            if (_setting.PreCheckItemInfo.Enabled)
                _setting.PreCheckItemInfo.Checked = chkPreBlankCheck.Checked;

            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
