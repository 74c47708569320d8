/*
 * Parses one Motorola S-record line into its record type, address and data bytes, checking length,
 * hex digits, byte count and checksum. `getData` assigns the fields only after every check passes,
 * so a failed parse leaves the earlier values in place. Before any successful parse the type is
 * `Undefine` and the data is empty.
 */
using System;
using System.Globalization;

namespace Ipe300Common
{
    /// <summary>
    /// One Motorola S-record "Stccaaaa..dd..ss": the record digit, a byte count covering address,
    /// data and checksum, an address of 2 (S0, S1, S5, S9), 3 (S2, S6, S8) or 4 (S3, S7) bytes, the
    /// data and a checksum that is the ones' complement of the byte sum from the count on.
    /// </summary>
    public class MotorolaLine
    {
        private MotorolaHeadFormatEnum _recordType = MotorolaHeadFormatEnum.Undefine;
        private uint _address;
        /// <summary>
        /// Starts as an empty array so that `DataCount` is 0 before a parse.
        /// </summary>
        private byte[] _data = new byte[0];

        internal MotorolaHeadFormatEnum RecordType
        {
            get { return _recordType; }
        }

        public uint Address
        {
            get { return _address; }
        }

        public byte[] Data
        {
            get { return _data; }
        }

        public int DataCount
        {
            get { return _data.Length; }
        }

        public bool getData(string lineData)
        {
            if (lineData == null)
                return false;
            lineData = lineData.Trim();
            // The minimum of 10 characters is the "S" and type digit plus count, two address bytes
            // and checksum; the length must be even because hex pairs follow the 2-character
            // prefix. A lowercase 's' is accepted.
            if (lineData.Length < 10 || (lineData[0] != 'S' && lineData[0] != 's') || lineData.Length % 2 != 0)
                return false;

            MotorolaHeadFormatEnum recordType;
            int addressLength;
            // S4 and any other digit are rejected.
            switch (lineData[1])
            {
                case '0': recordType = MotorolaHeadFormatEnum.S0; addressLength = 2; break;
                case '1': recordType = MotorolaHeadFormatEnum.S1; addressLength = 2; break;
                case '2': recordType = MotorolaHeadFormatEnum.S2; addressLength = 3; break;
                case '3': recordType = MotorolaHeadFormatEnum.S3; addressLength = 4; break;
                case '5': recordType = MotorolaHeadFormatEnum.S5; addressLength = 2; break;
                case '6': recordType = MotorolaHeadFormatEnum.S6; addressLength = 3; break;
                case '7': recordType = MotorolaHeadFormatEnum.S7; addressLength = 4; break;
                case '8': recordType = MotorolaHeadFormatEnum.S8; addressLength = 3; break;
                case '9': recordType = MotorolaHeadFormatEnum.S9; addressLength = 2; break;
                default: return false;
            }

            // Example: "S1050000AABB95" gives 6 bytes: 05 00 00 AA BB 95.
            byte[] bytes = new byte[(lineData.Length - 2) / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                // Fails on any non-hex pair.
                if (!byte.TryParse(lineData.Substring(2 + i * 2, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out bytes[i]))
                    return false;
            }
            // The count byte counts everything after itself.
            if (bytes[0] != bytes.Length - 1 || bytes[0] < addressLength + 1)
                return false;

            // The byte sum wraps modulo 256 in the default unchecked context; for the example,
            // 05+00+00+AA+BB = 0x16A, which becomes 0x6A.
            byte sum = 0;
            for (int i = 0; i < bytes.Length - 1; i++)
                sum += bytes[i];
            // The cast is needed because `~` yields an int; `~0x6A` as a byte is 0x95, matching
            // the example's checksum.
            if ((byte)~sum != bytes[bytes.Length - 1])
                return false;

            // The address bytes are big-endian, which gives 0x0000 in the example.
            uint address = 0;
            for (int i = 0; i < addressLength; i++)
                address = (address << 8) | bytes[1 + i];

            _recordType = recordType;
            _address = address;
            // Data is the total minus the count byte, the checksum and the address; for the
            // example that is 6 − 2 − 2 = 2 bytes, AA and BB.
            _data = new byte[bytes.Length - 2 - addressLength];
            Array.Copy(bytes, 1 + addressLength, _data, 0, _data.Length);
            return true;
        }
    }
}
