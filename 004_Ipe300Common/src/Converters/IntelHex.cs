namespace Ipe300Common
{
    /// <summary>
    /// Intel HEX: data records (00) at their 16-bit offset plus the base set by the last extended
    /// segment (02, base = value * 16) and extended linear (04, base = value * 65536) records;
    /// the end record (01) stops reading.
    /// </summary>
    public class IntelHex : HexFileConverter
    {
        private long _segmentBase = 0;
        private long _linearBase = 0;

        public IntelHex(UserDataConvertInfo convertInfo)
            : base(convertInfo)
        {
        }

        /// <summary>
        /// Bytes per record address unit: 1 for byte-addressed files.
        /// </summary>
        protected virtual int AddressUnit
        {
            get { return 1; }
        }

        /// <summary>
        /// Maps the full record address to the byte address in the file space.
        /// </summary>
        protected virtual long mapAddress(long address)
        {
            return address * AddressUnit;
        }

        protected override bool readLine(string lineData, out long address, out byte[] data, out bool isEnd)
        {
            IntelLine intelLine = new IntelLine();
            address = 0;
            data = null;
            isEnd = false;
            if (!intelLine.getData(lineData))
                return false;

            switch (intelLine.Recordtype)
            {
                case IntelRecordTypeEnum.Data:
                    address = mapAddress(_linearBase + _segmentBase + intelLine.Address);
                    data = intelLine.Data;
                    break;
                case IntelRecordTypeEnum.ExtendedSegmentAddressRecord:
                    if (intelLine.DataCount != 2) return false;
                    _segmentBase = ((intelLine.Data[0] << 8) | intelLine.Data[1]) << 4;
                    break;
                case IntelRecordTypeEnum.ExtendedLinearAddressRecord:
                    if (intelLine.DataCount != 2) return false;
                    _linearBase = (long)((intelLine.Data[0] << 8) | intelLine.Data[1]) << 16;
                    break;
                case IntelRecordTypeEnum.End:
                    isEnd = true;
                    break;
            }
            return true;
        }

        public static bool getMinMaxAddress(string filePath, ref ulong fileStartAddress, ref ulong fileEndAddress)
        {
            return scanMinMaxAddress(filePath, new IntelHex(null), ref fileStartAddress, ref fileEndAddress);
        }
    }

    /// <summary>
    /// Intel HEX-32: the same records, chosen when the file uses extended linear (04) records for
    /// addresses above 64 KiB; IntelHex reads both kinds of base.
    /// </summary>
    public class IntelHex32 : IntelHex
    {
        public IntelHex32(UserDataConvertInfo convertInfo)
            : base(convertInfo)
        {
        }
    }

    /// <summary>
    /// Intel HEX x 16 (TMS320 and other word-addressed parts): every record address counts 16-bit
    /// words, so the byte address is twice the record address.
    /// </summary>
    public class IntelHex16 : IntelHex
    {
        public IntelHex16(UserDataConvertInfo convertInfo)
            : base(convertInfo)
        {
        }

        protected override int AddressUnit
        {
            get { return 2; }
        }
    }

    /// <summary>
    /// Intel HEX of Renesas RH850 parts; the code flash starts at address 0, so the records are
    /// read as plain 32-bit Intel HEX.
    /// </summary>
    public class Intel_Hex_RH850 : IntelHex
    {
        public Intel_Hex_RH850(UserDataConvertInfo convertInfo)
            : base(convertInfo)
        {
        }
    }

    /// <summary>
    /// Intel HEX of Infineon SAK (TriCore) parts. The flash is seen at the cached segment 8 and at
    /// the non-cached segment A (0x80000000 / 0xA0000000), so the segment nibble is dropped and
    /// the address becomes the offset into the flash.
    /// </summary>
    public class SAK_HEX : IntelHex
    {
        public SAK_HEX(UserDataConvertInfo convertInfo)
            : base(convertInfo)
        {
        }

        protected override long mapAddress(long address)
        {
            return address & 0x0FFFFFFF;
        }
    }

    /// <summary>
    /// Intel HEX of Infineon SAK-TC3xx parts, with the TriCore segment mapping of SAK_HEX; the
    /// offsets found in the file are those flash offsets.
    /// </summary>
    public class Infineon_SAK_TC3xx_Hex : SAK_HEX
    {
        public Infineon_SAK_TC3xx_Hex(UserDataConvertInfo convertInfo)
            : base(convertInfo)
        {
        }

        public static new bool getMinMaxAddress(string filePath, ref ulong fileStartAddress, ref ulong fileEndAddress)
        {
            return scanMinMaxAddress(filePath, new Infineon_SAK_TC3xx_Hex(null), ref fileStartAddress, ref fileEndAddress);
        }
    }
}
