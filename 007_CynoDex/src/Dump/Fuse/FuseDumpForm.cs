using System.IO;

namespace CynoDex.Dump.Fuse
{
    /// <summary>
    /// Fuse map of a PLD buffer: one cell per fuse bit (0 or 1), a row per column count, and
    /// addresses counted in fuses. Bit n of the file is bit (n % 8) of byte n / 8.
    /// A page holds 256 rows, so it always starts on a whole byte.
    /// </summary>
    public class FuseDumpForm : DumpForm
    {
        /// <summary>
        /// Rows of fuses on one page.
        /// </summary>
        private const int PageRowCount = 256;

        private long _totalFuse;

        public FuseDumpForm(string bufferName, string userDataFilePath, long density, int columnCount, ulong lengthInByte, bool disableEdit)
        {
            _totalFuse = density;
            initialize(bufferName, new FuseDumpManager(userDataFilePath, density, columnCount, PageRowCount, lengthInByte), disableEdit, false);
        }

        internal override long LastAddress
        {
            get { return _totalFuse - 1; }
        }

        internal override string getCellText(DumpRow row, int index)
        {
            return row.Data[index].ToString();
        }

        internal override bool parseCellText(string text, out byte value)
        {
            text = text.Trim();
            value = (byte)(text == "1" ? 1 : 0);
            return text == "0" || text == "1";
        }

        /// <summary>
        /// Sets or clears the fuse bit in its byte and writes that byte back.
        /// </summary>
        internal override bool writeCell(DumpRow row, int index, byte value)
        {
            long fuseAddress = row.Address + index;
            long byteAddress = fuseAddress / 8;
            int bitMask = 1 << (int)(fuseAddress % 8);

            int data;
            using (FileStream reader = new FileStream(DumpManager.UserDataFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                reader.Position = byteAddress;
                data = reader.ReadByte();
            }
            if (data < 0)
                return false;

            // Bits already edited may not be flushed to the file yet, so the bits shown on the
            // page (a byte never spans two pages) win over the bits just read.
            for (int bit = 0; bit < 8; bit++)
            {
                int rowIndex, shift;
                long address = byteAddress * 8 + bit;
                if (address < _totalFuse && DumpManager.findAddressInPage(address, out rowIndex, out shift))
                {
                    if (DumpManager.CurrentPage.DumpRowTable[rowIndex].Data[shift] != 0)
                        data |= 1 << bit;
                    else
                        data &= ~(1 << bit);
                }
            }

            data = value == 1 ? (data | bitMask) : (data & ~bitMask);
            return DumpManager.write_byte_toAddr(byteAddress, (byte)data);
        }
    }
}
