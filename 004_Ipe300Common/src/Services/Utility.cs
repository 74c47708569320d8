using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Ipe300Common
{
    /// <summary>
    /// Hex and ASCII string helpers, callable as Utility.X(s) or as extension methods s.X().
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// The value as upper-case hex of exactly length digits: padded with zeros, or cut to its
        /// low-order digits. Example: (0x12345, 4) gives "2345".
        /// </summary>
        public static string getChecksumStringbyLength(ulong value, int length)
        {
            string text = value.ToString("X").PadLeft(length, '0');
            return text.Substring(text.Length - length);
        }

        /// <summary>
        /// Two upper-case hex digits per byte, no separators: {0x0A, 0xFF} gives "0AFF".
        /// </summary>
        public static string ByteArrayToHexString(byte[] bytes)
        {
            StringBuilder sb = new StringBuilder(bytes.Length * 2);
            foreach (byte b in bytes)
                sb.Append(b.ToString("X2"));
            return sb.ToString();
        }

        /// <summary>
        /// Two hex digits (either case) per byte: "0aFF" gives {0x0A, 0xFF}. An odd length or a
        /// non-hex character throws FormatException.
        /// </summary>
        public static byte[] HexStringToByteArray(this string hex)
        {
            if (hex.Length % 2 != 0)
                throw new FormatException(string.Format("Hex string has an odd number of digits: {0}", hex));

            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            return bytes;
        }

        /// <summary>
        /// True when every character is 7-bit ASCII (0x00 to 0x7F).
        /// </summary>
        public static bool IsAsciiString(this string text)
        {
            foreach (char c in text)
                if (c > 0x7F) return false;
            return true;
        }

        /// <summary>
        /// Pads on the left with padChar to an even length: "ABC" gives "0ABC"; even text is kept.
        /// </summary>
        public static string PadLeftEven(string text, char padChar)
        {
            return text.Length % 2 == 0 ? text : padChar + text;
        }

        /// <summary>
        /// Every character that is not allowed in a file name becomes '_'.
        /// </summary>
        public static string getValidFileName(string fileName)
        {
            foreach (char c in Path.GetInvalidFileNameChars())
                fileName = fileName.Replace(c, '_');
            return fileName;
        }

        /// <summary>
        /// CellPaint handler body: draws each cell's border as a gray dashed line.
        /// </summary>
        public static void Paint_Gray_dash_TableLayoutCellsBorder(object sender, TableLayoutCellPaintEventArgs e, TableLayoutPanel panel)
        {
            using (Pen pen = new Pen(Color.Gray))
            {
                pen.DashStyle = DashStyle.Dash;
                Rectangle r = e.CellBounds;
                e.Graphics.DrawRectangle(pen, r.X, r.Y, r.Width - 1, r.Height - 1);
            }
        }
    }
}
