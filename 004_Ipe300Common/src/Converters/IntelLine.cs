using System;
using System.Globalization;

namespace Ipe300Common
{
    /// <summary>
    /// One Intel HEX record ":LLAAAATT[DD..]CC". getData fills the fields and returns false for a
    /// line that is not a record, has the wrong length, a non-hex digit, an unknown record type or
    /// a wrong checksum (two's complement of the byte sum).
    /// </summary>
    public class IntelLine
    {
        private int _dataCount;
        private uint _address;
        private IntelRecordTypeEnum _recordtype = IntelRecordTypeEnum.Undefine;
        private byte[] _data = new byte[0];
        private byte _checksum;

        public int DataCount
        {
            get { return _dataCount; }
        }

        /// <summary>
        /// The 16-bit load offset of the record; the extended address records set the upper part.
        /// </summary>
        public uint Address
        {
            get { return _address; }
        }

        internal IntelRecordTypeEnum Recordtype
        {
            get { return _recordtype; }
        }

        public byte[] Data
        {
            get { return _data; }
        }

        public byte Checksum
        {
            get { return _checksum; }
        }

        public bool getData(string lineData)
        {
            if (lineData == null)
                return false;
            lineData = lineData.Trim();
            // The shortest record is ":" + count + address + type + checksum = 11 characters.
            if (lineData.Length < 11 || lineData[0] != ':' || (lineData.Length - 1) % 2 != 0)
                return false;

            byte[] bytes = new byte[(lineData.Length - 1) / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                if (!byte.TryParse(lineData.Substring(1 + i * 2, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out bytes[i]))
                    return false;
            }

            // count + 4 header bytes + checksum
            if (bytes[0] + 5 != bytes.Length)
                return false;

            byte sum = 0;
            for (int i = 0; i < bytes.Length - 1; i++)
                sum += bytes[i];
            if ((byte)(0 - sum) != bytes[bytes.Length - 1])
                return false;

            switch (bytes[3])
            {
                case 0x00: _recordtype = IntelRecordTypeEnum.Data; break;
                case 0x01: _recordtype = IntelRecordTypeEnum.End; break;
                case 0x02: _recordtype = IntelRecordTypeEnum.ExtendedSegmentAddressRecord; break;
                case 0x03: _recordtype = IntelRecordTypeEnum.StartSegmentAddressRecord; break;
                case 0x04: _recordtype = IntelRecordTypeEnum.ExtendedLinearAddressRecord; break;
                case 0x05: _recordtype = IntelRecordTypeEnum.StartLinearAddressRecord; break;
                default: return false;
            }

            _dataCount = bytes[0];
            _address = (uint)((bytes[1] << 8) | bytes[2]);
            _data = new byte[_dataCount];
            Array.Copy(bytes, 4, _data, 0, _dataCount);
            _checksum = bytes[bytes.Length - 1];
            return true;
        }
    }
}
