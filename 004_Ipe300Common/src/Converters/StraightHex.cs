/*
 * Turns Straight HEX lines into consecutive data for HexFileConverter: StraightLine parses each
 * line, and its bytes are placed right after those of the previous line.
 */
namespace Ipe300Common
{
    /// <summary>
    /// Straight HEX: the bytes of all lines follow each other from address 0.
    /// </summary>
    public class StraightHex : HexFileConverter
    {
        /// <summary>
        /// Per instance, so each converter or scan starts at address 0; lines must arrive in file
        /// order.
        /// </summary>
        private long _nextAddress = 0;

        public StraightHex(UserDataConvertInfo convertInfo)
            : base(convertInfo)
        {
        }

        protected override bool readLine(string lineData, out long address, out byte[] data, out bool isEnd)
        {
            StraightLine straightLine = new StraightLine();
            // E.g. lines of 3 and 4 bytes get addresses 0 and 3, leaving 7 for the next line.
            address = _nextAddress;
            data = null;
            isEnd = false;
            // A failed line leaves _nextAddress unchanged.
            if (!straightLine.getData(lineData))
                return false;
            data = straightLine.Data;
            _nextAddress += data.Length;
            return true;
        }

        public static bool getMinMaxAddress(string filePath, ref ulong fileStartAddress, ref ulong fileEndAddress)
        {
            return scanMinMaxAddress(filePath, new StraightHex(null), ref fileStartAddress, ref fileEndAddress);
        }
    }
}
