/*
 * Parses and checks one Extended Tektronix HEX record. getData verifies the declared length, the
 * type, the checksum and the address field, and it decodes the data pairs. It stores the result in
 * the fields only after every check has passed. characterValue supplies the character values for
 * both the checksum and the address-length digit.
 */
using System;
using System.Globalization;

namespace Ipe300Common
{
    /// <summary>
    /// One Extended Tektronix HEX record "%LLTCC" + address + data: LL is the record length in
    /// characters without the '%', T the type (6 data, 3 symbol, 8 termination), CC the sum of the
    /// values of every other character after the '%' (digits 0-9, A-Z 10-35, '$' 36, '%' 37,
    /// '.' 38, '_' 39, a-z 40-65), then one digit giving the address length (0 means 16) and the
    /// address.
    /// </summary>
    public class TektronixLine
    {
        /// <summary>
        /// Written only by a successful getData, so a failed call keeps the previous record's
        /// values.
        /// </summary>
        private int _recordType;
        private ulong _address;
        private byte[] _data = new byte[0];

        /// <summary>
        /// 6 = data, 3 = symbol, 8 = termination.
        /// </summary>
        public int RecordType
        {
            get { return _recordType; }
        }

        public ulong Address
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
            // Eight characters is the least a record can have: '%', two length digits, a type
            // digit, two checksum digits, the address-length digit and one address digit.
            if (lineData.Length < 8 || lineData[0] != '%')
                return false;

            int length, checksum;
            // The length counts the characters after '%', e.g. a 12-character line must declare
            // 0B.
            if (!int.TryParse(lineData.Substring(1, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out length)
                || length != lineData.Length - 1
                || !int.TryParse(lineData.Substring(4, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out checksum))
                return false;

            // A non-digit falls outside 6, 3 and 8, e.g. 'A' gives 17, and is refused.
            int type = lineData[3] - '0';
            if (type != 6 && type != 3 && type != 8)
                return false;

            // Indexes 4 and 5 are the checksum digits themselves, so they are left out of the sum;
            // only its low 8 bits are compared, e.g. a sum of 0x1A3 must match A3.
            int sum = 0;
            for (int i = 1; i < lineData.Length; i++)
            {
                if (i == 4 || i == 5)
                    continue;
                int value = characterValue(lineData[i]);
                if (value < 0)
                    return false;
                sum += value;
            }
            if ((sum & 0xFF) != checksum)
                return false;

            if (type == 3)
            {
                // Symbol records carry names, not data.
                _recordType = type;
                _address = 0;
                _data = new byte[0];
                return true;
            }

            // The digit is read through the same table, so only 0 to 15 pass; e.g. '4' means the
            // address occupies indexes 7 to 10.
            int addressLength = characterValue(lineData[6]);
            if (addressLength < 0 || addressLength > 15)
                return false;
            if (addressLength == 0)
                addressLength = 16;
            // Keeps Substring from running past the end when the declared address is longer than
            // the line.
            if (7 + addressLength > lineData.Length)
                return false;
            ulong address;
            // At most 16 hex digits, which always fit a ulong.
            if (!ulong.TryParse(lineData.Substring(7, addressLength), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out address))
                return false;

            string dataText = lineData.Substring(7 + addressLength);
            // A termination record carries only its start address and no data bytes.
            if (dataText.Length % 2 != 0 || (type == 8 && dataText.Length != 0))
                return false;
            byte[] data = new byte[dataText.Length / 2];
            for (int i = 0; i < data.Length; i++)
            {
                if (!byte.TryParse(dataText.Substring(i * 2, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out data[i]))
                    return false;
            }

            // Committed together, only after every check above has passed.
            _recordType = type;
            _address = address;
            _data = data;
            return true;
        }

        /// <summary>
        /// Returns -1 for any character outside the table, so the caller refuses the line.
        /// </summary>
        private static int characterValue(char c)
        {
            if (c >= '0' && c <= '9') return c - '0';
            if (c >= 'A' && c <= 'Z') return c - 'A' + 10;
            if (c == '$') return 36;
            if (c == '%') return 37;
            if (c == '.') return 38;
            if (c == '_') return 39;
            if (c >= 'a' && c <= 'z') return c - 'a' + 40;
            return -1;
        }
    }
}
