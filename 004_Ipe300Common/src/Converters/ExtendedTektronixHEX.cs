/*
 * Turns each Extended Tektronix line into an address and data for HexFileConverter, which handles
 * the windowing and writing; getMinMaxAddress runs the same readLine over the whole file through
 * scanMinMaxAddress.
 */
namespace Ipe300Common
{
    /// <summary>
    /// Extended Tektronix HEX: data records (type 6) at their address, symbol records (3) are
    /// skipped and the termination record (8) ends the file.
    /// </summary>
    public class ExtendedTektronixHEX : HexFileConverter
    {
        public ExtendedTektronixHEX(UserDataConvertInfo convertInfo)
            : base(convertInfo)
        {
        }

        protected override bool readLine(string lineData, out long address, out byte[] data, out bool isEnd)
        {
            TektronixLine tektronixLine = new TektronixLine();
            address = 0;
            data = null;
            isEnd = false;
            // A line that TektronixLine cannot read fails, with all outputs left at their
            // defaults.
            if (!tektronixLine.getData(lineData))
                return false;

            if (tektronixLine.RecordType == 6)
            {
                address = (long)tektronixLine.Address;
                data = tektronixLine.Data;
            }
            else if (tektronixLine.RecordType == 8)
            {
                isEnd = true;
            }
            // Any other record type still counts as valid but carries no data, so the caller
            // passes over it.
            return true;
        }

        public static bool getMinMaxAddress(string filePath, ref ulong fileStartAddress, ref ulong fileEndAddress)
        {
            // A reader built with null convert info is enough here, because readLine never uses
            // it.
            return scanMinMaxAddress(filePath, new ExtendedTektronixHEX(null), ref fileStartAddress, ref fileEndAddress);
        }
    }
}
