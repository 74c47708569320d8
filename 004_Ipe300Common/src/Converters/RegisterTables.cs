using System;

namespace Ipe300Common
{
    /// <summary>
    /// XSF setting file: rows of a hex register address and a hex byte value ("0x" optional),
    /// separated by spaces, tabs or a comma; the value is written at the address. Comment lines
    /// ("//", "#", ";") are skipped.
    /// </summary>
    public class XSF : HexFileConverter
    {
        public XSF(UserDataConvertInfo convertInfo)
            : base(convertInfo)
        {
        }

        protected override bool readLine(string lineData, out long address, out byte[] data, out bool isEnd)
        {
            return readColumns(lineData, 2, out address, out data, out isEnd);
        }

        /// <summary>
        /// Reads a row of columnCount hex columns: [page] address value. The value must fit in a
        /// byte; a page counts 256 addresses.
        /// </summary>
        internal static bool readColumns(string lineData, int columnCount, out long address, out byte[] data, out bool isEnd)
        {
            address = 0;
            data = null;
            isEnd = false;
            string trimmed = lineData.Trim();
            if (trimmed.StartsWith("//") || trimmed.StartsWith("#") || trimmed.StartsWith(";"))
                return true;

            string[] fields = trimmed.Split(new char[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (fields.Length != columnCount)
                return false;
            long[] values = new long[columnCount];
            for (int i = 0; i < columnCount; i++)
            {
                if (!tryParseHex(fields[i], out values[i]))
                    return false;
            }
            if (values[columnCount - 1] > 0xFF || (columnCount == 3 && values[1] > 0xFF))
                return false;

            address = columnCount == 3 ? values[0] * 256 + values[1] : values[0];
            data = new byte[] { (byte)values[columnCount - 1] };
            return true;
        }

        public static bool checkFormat(string filePath)
        {
            return checkLines(filePath, new XSF(null), 30);
        }
    }

    /// <summary>
    /// IR configuration file with three hex columns: page, register and byte value; the value is
    /// written at page * 256 + register.
    /// </summary>
    public class IR_TXT_3COL : HexFileConverter
    {
        public IR_TXT_3COL(UserDataConvertInfo convertInfo)
            : base(convertInfo)
        {
        }

        protected override bool readLine(string lineData, out long address, out byte[] data, out bool isEnd)
        {
            return XSF.readColumns(lineData, 3, out address, out data, out isEnd);
        }

        public static bool checkFormat(string filePath)
        {
            return checkLines(filePath, new IR_TXT_3COL(null), 30);
        }
    }

    /// <summary>
    /// Infineon TXT of the 16-phase controllers: rows of a hex byte address and one or more 32-bit
    /// words of 8 hex digits; the words follow each other from the address, each stored low byte
    /// first.
    /// </summary>
    public class Infineon_TXT_16_phase : HexFileConverter
    {
        public Infineon_TXT_16_phase(UserDataConvertInfo convertInfo)
            : base(convertInfo)
        {
        }

        protected override bool readLine(string lineData, out long address, out byte[] data, out bool isEnd)
        {
            address = 0;
            data = null;
            isEnd = false;
            string trimmed = lineData.Trim();
            if (trimmed.StartsWith("//") || trimmed.StartsWith("#") || trimmed.StartsWith(";"))
                return true;

            string[] fields = trimmed.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (fields.Length < 2 || !tryParseHex(fields[0], out address))
                return false;
            data = new byte[(fields.Length - 1) * 4];
            for (int i = 1; i < fields.Length; i++)
            {
                long word;
                if (fields[i].Length != 8 || !tryParseHex(fields[i], out word))
                    return false;
                BitConverter.GetBytes((uint)word).CopyTo(data, (i - 1) * 4);
            }
            return true;
        }

        public static bool checkFormat(string filePath)
        {
            return checkLines(filePath, new Infineon_TXT_16_phase(null), 30);
        }
    }

    /// <summary>
    /// ON Semiconductor CSV: a header row naming the "Address" and "Data" columns, then rows of a hex
    /// address and hex data; the data bytes are written from the address in the order written.
    /// </summary>
    public class On_Semiconductor_CSV : HexFileConverter
    {
        private int _addressColumn = -1;
        private int _dataColumn = -1;

        public On_Semiconductor_CSV(UserDataConvertInfo convertInfo)
            : base(convertInfo)
        {
        }

        protected override bool readLine(string lineData, out long address, out byte[] data, out bool isEnd)
        {
            address = 0;
            data = null;
            isEnd = false;
            string[] fields = lineData.Split(',');
            if (_addressColumn < 0)
            {
                // The header row comes first.
                for (int i = 0; i < fields.Length; i++)
                {
                    string name = fields[i].Trim().ToUpper();
                    if (name == "ADDRESS") _addressColumn = i;
                    else if (name == "DATA") _dataColumn = i;
                }
                return _addressColumn >= 0 && _dataColumn >= 0;
            }

            if (fields.Length <= Math.Max(_addressColumn, _dataColumn) || !tryParseHex(fields[_addressColumn], out address))
                return false;
            return tryParseHexBytes(fields[_dataColumn], out data);
        }

        public static bool checkFormat(string filePath)
        {
            return checkLines(filePath, new On_Semiconductor_CSV(null), 20);
        }
    }

    /// <summary>
    /// SmartSens INI: "[section]" lines and "register = value" lines in hex ("0x" optional); the
    /// value bytes (as many as its digits give, high byte first) are written at the register
    /// address. ";" and "#" start comments.
    /// </summary>
    public class SmartSens_INI : HexFileConverter
    {
        private bool _sectionFound = false;

        public SmartSens_INI(UserDataConvertInfo convertInfo)
            : base(convertInfo)
        {
        }

        protected override bool readLine(string lineData, out long address, out byte[] data, out bool isEnd)
        {
            address = 0;
            data = null;
            isEnd = false;
            string trimmed = lineData.Trim();
            if (trimmed.StartsWith(";") || trimmed.StartsWith("#"))
                return true;
            if (trimmed.StartsWith("[") && trimmed.EndsWith("]"))
            {
                _sectionFound = true;
                return true;
            }

            string[] fields = trimmed.Split('=');
            if (!_sectionFound || fields.Length != 2 || !tryParseHex(fields[0], out address))
                return false;
            return tryParseHexBytes(fields[1], out data);
        }

        public static bool checkFormat(string filePath)
        {
            return checkLines(filePath, new SmartSens_INI(null), 50);
        }
    }
}
