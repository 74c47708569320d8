using System;
using System.Globalization;
using System.IO;

namespace Ipe300Common
{
    /// <summary>
    /// TI TXT (MSP430): "@ADDR" sets the address in hex, the following lines hold data bytes as
    /// hex pairs separated by spaces at rising addresses, and "q" ends the file.
    /// </summary>
    public class TI_TXT : HexFileConverter
    {
        private long _nextAddress = 0;

        public TI_TXT(UserDataConvertInfo convertInfo)
            : base(convertInfo)
        {
        }

        protected override bool readLine(string lineData, out long address, out byte[] data, out bool isEnd)
        {
            address = _nextAddress;
            data = null;
            isEnd = false;
            lineData = lineData.Trim();

            if (lineData.StartsWith("@"))
            {
                return long.TryParse(lineData.Substring(1), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out _nextAddress);
            }
            if (lineData == "q" || lineData == "Q")
            {
                isEnd = true;
                return true;
            }

            string[] words = lineData.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            data = new byte[words.Length];
            for (int i = 0; i < words.Length; i++)
            {
                if (words[i].Length != 2 || !byte.TryParse(words[i], NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out data[i]))
                    return false;
            }
            _nextAddress += data.Length;
            return true;
        }

        /// <summary>
        /// The first non-blank line must be an "@ADDR" line and the next one a data line.
        /// </summary>
        public static bool checkFormat(string filePath)
        {
            TI_TXT reader = new TI_TXT(null);
            int checkedLines = 0;
            try
            {
                foreach (string lineData in File.ReadLines(filePath))
                {
                    if (lineData.Trim() == string.Empty)
                        continue;
                    long address;
                    byte[] data;
                    bool isEnd;
                    if ((checkedLines == 0 && !lineData.TrimStart().StartsWith("@"))
                        || !reader.readLine(lineData, out address, out data, out isEnd))
                        return false;
                    if (++checkedLines == 2)
                        return data != null;
                }
            }
            catch (Exception ex)
            {
                ErrorManager.write(ex);
            }
            return false;
        }
    }
}
