using System.Drawing;
using System.Windows.Forms;

namespace CynoDex.Dump.Binary
{
    /// <summary>
    /// Byte dump of a binary buffer file. Bytes equal to the unused byte value are shown grey.
    /// </summary>
    public class BinaryDumpForm : DumpForm
    {
        private byte _unusedByteValue;

        public BinaryDumpForm(string bufferName, string userDataFilePath, byte unusedByteValue, ulong lengthInByte, bool disableEdit)
        {
            _unusedByteValue = unusedByteValue;
            dgvDump.CellFormatting += dgvDump_CellFormatting;

            initialize(bufferName, new BinaryDumpManager(userDataFilePath, lengthInByte), disableEdit, true);
        }

        private void dgvDump_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex > 0 && e.ColumnIndex <= DumpManager.RowLength && (string)e.Value == _unusedByteValue.ToString("X2"))
                e.CellStyle.ForeColor = Color.Gray;
        }
    }
}
