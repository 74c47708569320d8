using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace CynoDex.Dump
{
    /// <summary>
    /// Shows a buffer file through a dump manager one page at a time: each grid row is one dump
    /// row with its address, one cell per byte and the printable text. An edited cell is written
    /// straight back to the file, unless editing is disabled or the file is open read-only.
    /// </summary>
    public partial class DumpForm : Form
    {
        private BaseDumpManager _dumpManager;

        private bool _connected = false;

        private bool _editable = false;

        private bool _modified = false;

        private bool _showText = true;

        /// <summary>
        /// True once any cell was written back to the file, so callers know to recalculate the
        /// check code.
        /// </summary>
        public bool Modified
        {
            get { return _modified; }
        }

        public DumpForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Opens the file through the manager and shows its first page.
        /// </summary>
        internal void initialize(string bufferName, BaseDumpManager dumpManager, bool disableEdit, bool showText)
        {
            _dumpManager = dumpManager;
            _showText = showText;

            Text = Text + string.Format(" - {0}", bufferName);
            lblFileName.Text = _dumpManager.UserDataFileName;

            _dumpManager.connect();
            _connected = true;

            // A manager opened read-only (UI locked, or a view that never writes) cannot take
            // edits either.
            _editable = !disableEdit && _dumpManager.BufferFileAccess == FileAccess.ReadWrite;
            dgvDump.ReadOnly = !_editable;

            createColumns();

            // An empty file has no page (PageCount is -1).
            if (_dumpManager.PageCount >= 0)
                showPage(0);
            else
                lblPage.Text = string.Format("{0} 0 / 0", PageName);
        }

        /// <summary>
        /// Name of one page in the page label, e.g. "Block" for NAND.
        /// </summary>
        internal virtual string PageName
        {
            get { return "Page"; }
        }

        /// <summary>
        /// Highest address that holds data; cells past it stay blank.
        /// </summary>
        internal virtual long LastAddress
        {
            get { return new FileInfo(_dumpManager.UserDataFilePath).Length - 1; }
        }

        internal BaseDumpManager DumpManager
        {
            get { return _dumpManager; }
        }

        /// <summary>
        /// Text of one cell; a byte in two hex digits by default.
        /// </summary>
        internal virtual string getCellText(DumpRow row, int index)
        {
            return row.Data[index].ToString("X2");
        }

        /// <summary>
        /// Parses an edited cell, giving false for text that is not a valid cell value.
        /// </summary>
        internal virtual bool parseCellText(string text, out byte value)
        {
            return byte.TryParse(text.Trim(), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value);
        }

        /// <summary>
        /// Writes one edited cell to the file; the byte at the cell's address by default.
        /// </summary>
        internal virtual bool writeCell(DumpRow row, int index, byte value)
        {
            return _dumpManager.write_byte_toAddr(row.Address + index, value);
        }

        private void createColumns()
        {
            dgvDump.Columns.Clear();

            DataGridViewTextBoxColumn addressColumn = new DataGridViewTextBoxColumn();
            addressColumn.HeaderText = "Address";
            addressColumn.ReadOnly = true;
            addressColumn.Width = 150;
            addressColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvDump.Columns.Add(addressColumn);

            for (int i = 0; i < _dumpManager.RowLength; i++)
            {
                DataGridViewTextBoxColumn cellColumn = new DataGridViewTextBoxColumn();
                cellColumn.HeaderText = _showText ? i.ToString("X2") : i.ToString();
                cellColumn.Width = _showText ? 28 : 22;
                cellColumn.MaxInputLength = 2;
                cellColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                dgvDump.Columns.Add(cellColumn);
            }

            if (_showText)
            {
                DataGridViewTextBoxColumn textColumn = new DataGridViewTextBoxColumn();
                textColumn.HeaderText = "ASCII";
                textColumn.ReadOnly = true;
                textColumn.Width = 150;
                textColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                dgvDump.Columns.Add(textColumn);
            }
        }

        private void showPage(int pageIndex)
        {
            _dumpManager.setCurrentPage(pageIndex);
            refreshPage();
        }

        private void refreshPage()
        {
            DumpPage page = _dumpManager.CurrentPage;

            dgvDump.RowCount = 0;
            dgvDump.RowCount = page.DumpRowTable.Count;
            dgvDump.Invalidate();

            lblPage.Text = string.Format("{0} {1} / {2}", PageName, page.Index + 1, _dumpManager.PageCount + 1);
            btnPrevious.Enabled = page.Index > 0;
            btnNext.Enabled = page.Index < _dumpManager.PageCount;
        }

        /// <summary>
        /// Gives the row and cell index of a grid cell, or false for the address and text columns
        /// and for cells past the last address.
        /// </summary>
        private bool getDataCell(int rowIndex, int columnIndex, out DumpRow row, out int index)
        {
            row = null;
            index = columnIndex - 1;

            DumpPage page = _dumpManager.CurrentPage;
            if (page == null || !page.DumpRowTable.ContainsKey(rowIndex))
                return false;

            row = page.DumpRowTable[rowIndex];
            if (index < 0 || index >= row.Data.Length)
                return false;

            return row.Address + index <= LastAddress;
        }

        private void dgvDump_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            DumpPage page = _dumpManager == null ? null : _dumpManager.CurrentPage;
            if (page == null || !page.DumpRowTable.ContainsKey(e.RowIndex))
                return;

            DumpRow row = page.DumpRowTable[e.RowIndex];
            if (e.ColumnIndex == 0)
            {
                e.Value = row.AddressHex;
            }
            else if (_showText && e.ColumnIndex == dgvDump.ColumnCount - 1)
            {
                // Text past the last address is cut off like the hex cells.
                long shown = LastAddress - row.Address + 1;
                e.Value = shown < row.Ascii.Length ? row.Ascii.Substring(0, (int)Math.Max(0, shown)) : row.Ascii;
            }
            else
            {
                DumpRow dataRow;
                int index;
                e.Value = getDataCell(e.RowIndex, e.ColumnIndex, out dataRow, out index) ? getCellText(dataRow, index) : "";
            }
        }

        private void dgvDump_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            DumpRow row;
            int index;
            if (!_editable || !getDataCell(e.RowIndex, e.ColumnIndex, out row, out index))
                e.Cancel = true;
        }

        private void dgvDump_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (!dgvDump.IsCurrentCellInEditMode)
                return;

            byte value;
            if (!parseCellText(Convert.ToString(e.FormattedValue), out value))
            {
                MessageBox.Show(string.Format("\"{0}\" is not a valid value.", e.FormattedValue), Ipe300Common.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Writes an edited cell back to the file, then shows the row again from the new data.
        /// </summary>
        private void dgvDump_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            DumpRow row;
            int index;
            byte value;
            if (!_editable || !getDataCell(e.RowIndex, e.ColumnIndex, out row, out index))
                return;
            if (!parseCellText(Convert.ToString(e.Value), out value))
                return;
            if (row.Data[index] == value)
                return;

            if (writeCell(row, index, value))
            {
                byte[] data = row.Data;
                data[index] = value;
                // A new row rebuilds the ASCII text from the changed data.
                _dumpManager.CurrentPage.DumpRowTable[e.RowIndex] = new DumpRow(row.Address, data);
                _modified = true;
                dgvDump.InvalidateRow(e.RowIndex);
            }
            else
            {
                MessageBox.Show(string.Format("Write to address 0x{0:X} failed.", row.Address + index), Ipe300Common.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnPrevious_Click(object sender, EventArgs e)
        {
            if (_dumpManager.CurrentPage != null && _dumpManager.CurrentPage.Index > 0)
                showPage(_dumpManager.CurrentPage.Index - 1);
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            if (_dumpManager.CurrentPage != null && _dumpManager.CurrentPage.Index < _dumpManager.PageCount)
                showPage(_dumpManager.CurrentPage.Index + 1);
        }

        private void txtAddress_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                btnGoTo.PerformClick();
                e.SuppressKeyPress = true;
            }
        }

        private void btnGoTo_Click(object sender, EventArgs e)
        {
            goToAddress(txtAddress.Text);
        }

        /// <summary>
        /// Shows the page holding a hex address and selects its cell; an address outside the data
        /// is refused with a message.
        /// </summary>
        internal bool goToAddress(string hexAddress)
        {
            long address;
            if (!long.TryParse(hexAddress.Trim(), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out address)
                || address < 0 || address > LastAddress || _dumpManager.CurrentPage == null
                || !_dumpManager.goToPage(address))
            {
                MessageBox.Show(string.Format("Address \"{0}\" is out of range.", hexAddress), Ipe300Common.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            refreshPage();

            int rowIndex, shift;
            if (_dumpManager.findAddressInPage(address, out rowIndex, out shift))
            {
                dgvDump.CurrentCell = dgvDump[shift + 1, rowIndex];
                dgvDump.FirstDisplayedScrollingRowIndex = rowIndex;
            }
            return true;
        }

        private void closeDump()
        {
            // Closing the stream also flushes the bytes written by edits.
            if (_connected)
            {
                _connected = false;
                _dumpManager.disconnect();
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            closeDump();
            base.OnFormClosed(e);
        }
    }
}
