namespace Ipe300Common
{
    /// <summary>
    /// Motorola S-record: S1, S2 and S3 carry data at 16, 24 and 32-bit addresses; S0 (header),
    /// S5/S6 (record count) are read and skipped; S7, S8 or S9 (start address) ends the file.
    /// </summary>
    public class MotorolaSRecord : HexFileConverter
    {
        public MotorolaSRecord(UserDataConvertInfo convertInfo)
            : base(convertInfo)
        {
        }

        protected override bool readLine(string lineData, out long address, out byte[] data, out bool isEnd)
        {
            MotorolaLine motorolaLine = new MotorolaLine();
            address = 0;
            data = null;
            isEnd = false;
            if (!motorolaLine.getData(lineData))
                return false;

            switch (motorolaLine.RecordType)
            {
                case MotorolaHeadFormatEnum.S1:
                case MotorolaHeadFormatEnum.S2:
                case MotorolaHeadFormatEnum.S3:
                    address = motorolaLine.Address;
                    data = motorolaLine.Data;
                    break;
                case MotorolaHeadFormatEnum.S7:
                case MotorolaHeadFormatEnum.S8:
                case MotorolaHeadFormatEnum.S9:
                    isEnd = true;
                    break;
            }
            return true;
        }

        public static bool getMinMaxAddress(string filePath, ref ulong fileStartAddress, ref ulong fileEndAddress)
        {
            return scanMinMaxAddress(filePath, new MotorolaSRecord(null), ref fileStartAddress, ref fileEndAddress);
        }
    }
}
