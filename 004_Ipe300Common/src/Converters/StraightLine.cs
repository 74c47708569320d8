using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace Ipe300Common
{
    /// <summary>
    /// One line of Straight HEX: hex digit pairs with no address or checksum, optionally separated
    /// by white space; the bytes of consecutive lines follow each other from address 0. STX (02h)
    /// and ETX (03h) framing characters are ignored.
    /// </summary>
    public class StraightLine
    {
        private byte[] _data = new byte[0];

        public byte[] Data
        {
            get { return _data; }
        }

        public bool getData(string lineData)
        {
            if (lineData == null)
                return false;
            StringBuilder digits = new StringBuilder(lineData.Length);
            foreach (char c in lineData)
            {
                if (char.IsWhiteSpace(c) || c == '\x02' || c == '\x03')
                    continue;
                if (!Uri.IsHexDigit(c))
                    return false;
                digits.Append(c);
            }
            if (digits.Length % 2 != 0)
                return false;

            byte[] data = new byte[digits.Length / 2];
            for (int i = 0; i < data.Length; i++)
                data[i] = byte.Parse(digits.ToString(i * 2, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture);
            _data = data;
            return true;
        }

        /// <summary>
        /// True for a non-empty text of hex digits only.
        /// </summary>
        internal static bool isHexText(string text)
        {
            if (string.IsNullOrEmpty(text))
                return false;
            foreach (char c in text)
            {
                if (!Uri.IsHexDigit(c))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// True when the first 20 non-blank lines (at least one) all read as Straight HEX.
        /// </summary>
        public bool checkFormat(string filePath)
        {
            int checkedLines = 0;
            try
            {
                using (StreamReader reader = new StreamReader(filePath))
                {
                    while (!reader.EndOfStream && checkedLines < 20)
                    {
                        string lineData = reader.ReadLine();
                        if (lineData.Trim() == string.Empty)
                            continue;
                        if (!getData(lineData))
                            return false;
                        checkedLines++;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorManager.write(ex);
                return false;
            }
            return checkedLines > 0;
        }
    }
}
