using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Ipe300Common.Properties;

namespace Ipe300Common
{
    /// <summary>
    /// TI CSV exported by the Fusion Digital Power tools (a "Comment" row with FORMAT=CSV and the
    /// "do not remove this line" signature). Every byte or word write (WriteByte, WriteWord,
    /// I2CWrite, BlockWrite of one or two data bytes) goes into the two-byte slot of its command
    /// code at code * 2, in the order sent, so a word lands low byte first and a byte is followed
    /// by 00. Other rows (reads, comments, pauses) are skipped.
    /// </summary>
    public class TI_CSV_Fusion : HexFileConverter
    {
        public TI_CSV_Fusion(UserDataConvertInfo convertInfo)
            : base(convertInfo)
        {
        }

        public static bool checkFormat(string filePath)
        {
            int lineNo = 0;
            try
            {
                foreach (string currentLine in File.ReadLines(filePath))
                {
                    if (lineNo++ == 20 || !Utility.IsAsciiString(currentLine))
                        break;
                    string upper = currentLine.Trim().ToUpper();
                    if (upper.StartsWith("COMMENT") && upper.Contains("FORMAT=CSV")
                        && upper.Contains("DO NOT REMOVE THIS LINE IF YOU WANT TO IMPORT USING A FUSION TOOL"))
                        return true;
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine("Exception:{0}", ex.ToString());
            }
            return false;
        }

        protected override bool readLine(string lineData, out long address, out byte[] data, out bool isEnd)
        {
            address = 0;
            data = null;
            isEnd = false;
            string command = lineData.Split(',')[0].Trim().ToUpper();
            if (command != "WRITEBYTE" && command != "WRITEWORD" && command != "I2CWRITE" && command != "BLOCKWRITE")
                return true;

            TI_CSV_line line = TI_CSV_line.parse(lineData);
            if (line == null || line.Data.Length == 0 || line.Data.Length > 2)
                return false;
            address = line.CommandCode * 2;
            data = new byte[] { line.Data[0], line.Data.Length == 2 ? line.Data[1] : (byte)0x00 };
            return true;
        }
    }
}
