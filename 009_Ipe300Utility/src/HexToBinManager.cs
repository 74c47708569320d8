/*
 * Turns firmware image files into a flat byte array and can write that array out as a .bin file.
 * The supported inputs are Intel HEX, Motorola S-record, space-separated ASCII hex, plain hex
 * digits and raw binary. Each text reader first calls a range scan, which records the lowest and
 * highest data address. It sizes a scratch array from that result, or falls back to 0x2000000
 * bytes when the scan fails. It then parses the file again, putting each byte at its address, and
 * asks the user whether to go on after a bad line. openFile places the extracted slice into the
 * fixed-size _bufferData at _fileStartAddress, pads around it with _bufferDefaultValue, then
 * applies the swap that _swapModel selects.
 */
namespace Ipe300Utility
{
    using Ipe300Common.Properties;
    using System;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;

    internal class HexToBinManager
    {
		private string _bufferName = "";
        private byte[] _bufferData = null;
        /// <summary>
        /// Size of the _bufferData array that openFile builds, 0x400 = 1024 bytes. The swap methods
        /// run over the whole array and 4-byte swapping reads i+3, so the size must stay a multiple
        /// of 4.
        /// </summary>
        private int _bufferLength = 0x400;
        /// <summary>
        /// Number of _lineWidth-byte rows that cover the buffer, rounded up by openFile; 1024 / 16
        /// gives 64 rows with no remainder.
        /// </summary>
        private int _bufferLines = 0;
        private readonly int _lineWidth = 0x10;
        private string _bufferPath;
        /// <summary>
        /// Cast to FileFormatGroup in openFile to choose the reader.
        /// </summary>
        private int _bufferFormat = 0;
        /// <summary>
        /// Lower bound handed to the readers, and also the offset in _bufferData where openFile
        /// places the extracted bytes.
        /// </summary>
        private int _fileStartAddress = 0;
        private int _fileEndAddress = 0;
        /// <summary>
        /// Fill byte that openFile writes into every position of _bufferData not covered by
        /// extracted data.
        /// </summary>
        private byte _bufferDefaultValue = 0x30;
        /// <summary>
        /// Selects the swap openFile applies after a successful read: 1 swaps bytes in pairs, 2
        /// swaps nibbles, 3 reverses groups of 4 bytes, and any other value applies none.
        /// </summary>
        private int _swapModel = 0;
        /// <summary>
        /// Written by the range scans. The Motorola and ASCII-hex readers size their scratch array
        /// as this value + 1 so that every address is usable directly as an index.
        /// </summary>
        private uint _detectedMaxAddress;
        private uint _detectedMinAddress;

        /// <summary>
        /// For IntelHex, parses filePath with unByte as the gap filler and startAddr/endAddr as
        /// bounds. Unless the user aborts, it passes buffer to saveToBinary, which writes it beside
        /// the source with a .bin extension.
        /// </summary>
        public void hexConvertBinary(string filePath, FileFormatGroup fileFormat, byte unByte, int startAddr, int endAddr)
        {
            bool flag = true;
            byte[] buffer = null;
            switch (fileFormat)
            {
                case FileFormatGroup.IntelHex:
                    flag = this.openFile_Intel(filePath, ref buffer, startAddr, endAddr, unByte);
                    break;

                case FileFormatGroup.MotorolaASRecord:
                    break;
            }
            if (flag)
            {
                this.saveToBinary(buffer, filePath);
            }
        }

        public void autoDetectFileFormat(string filePath)
        {
        }

        public void openFile(string filePath)
        {
            bool flag = true;
            byte[] Tmp = null;
            // A new array is allocated on every call, so data from the previous file is discarded.
            this._bufferData = new byte[this._bufferLength];
            // Integer division plus the remainder check below gives a ceiling; a length of 0x401
            // would give 65 rows.
            this._bufferLines = this._bufferLength / this._lineWidth;
            if ((this._bufferLength % this._lineWidth) != 0)
            {
                this._bufferLines++;
            }
            this._bufferName = Path.GetFileName(filePath);
            this._bufferPath = filePath;
            switch (((FileFormatGroup) this._bufferFormat))
            {
                case FileFormatGroup.IntelHex:
                    break;

                case FileFormatGroup.MotorolaASRecord:
                    flag = this.OpenFile_Motorola(ref Tmp, this._fileStartAddress, this._fileEndAddress, this._bufferDefaultValue);
                    break;
            }
            // A failed read only shows a message. The buffer is still filled below, but the swap
            // step at the end is skipped.
            if (!flag)
            {
                MessageBox.Show(Resources.FormatError, Resources.Error);
            }
            for (int i = 0; i < this._fileStartAddress; i++)
            {
                this._bufferData[i] = this._bufferDefaultValue;
            }
            // Clips the copy to the buffer end. For example, with a start of 0x3F0 and 0x20
            // extracted bytes, only 0x400 - 0x3F0 = 0x10 bytes are copied.
            if ((Tmp.Length + this._fileStartAddress) > this._bufferLength)
            {
                Array.Copy(Tmp, 0, this._bufferData, this._fileStartAddress, this._bufferLength - this._fileStartAddress);
            }
            else
            {
                Array.Copy(Tmp, 0, this._bufferData, this._fileStartAddress, Tmp.Length);
            }
            // When the copy was clipped, j starts past _bufferLength and this loop does nothing.
            for (int j = this._fileStartAddress + Tmp.Length; j < this._bufferLength; j++)
            {
                this._bufferData[j] = this._bufferDefaultValue;
            }
            if (flag)
            {
                switch (this._swapModel)
                {
                    case 1:
                        this.method_ByteSwap(0, (uint) (this._bufferLength - 1));
                        break;

                    case 2:
                        this.method_NibbleSwap(0, this._bufferLength - 1);
                        break;

                    case 3:
                        this.method_4ByteSwap(0, this._bufferLength - 1);
                        break;
                }
            }
        }

        /// <summary>
        /// Reads bytes start through end inclusive from _bufferPath, cutting end down to the last
        /// byte of the file. For a 100-byte file with start 10 and end 200, Tmp gets 100 - 1 - 10 +
        /// 1 = 90 bytes.
        /// </summary>
        private bool openFile_Binary(ref byte[] Tmp, int start, int end)
        {
            FileStream input = new FileStream(this._bufferPath, FileMode.Open, FileAccess.Read);
            BufferedStream stream2 = new BufferedStream(input);
            if (end > (input.Length - 1L))
            {
                Tmp = new byte[((int) (input.Length - 1L)) - start + 1];
            }
            else
            {
                Tmp = new byte[(end - start) + 1];
            }
            stream2.Seek(start, SeekOrigin.Begin);
            stream2.Read(Tmp, 0, Tmp.Length);
            stream2.Close();
            input.Close();
            return true;
        }

        /// <summary>
        /// A raw binary image covers addresses 0 to length - 1. An empty file makes the unsigned
        /// subtraction wrap to uint.MaxValue under default unchecked arithmetic.
        /// </summary>
        private bool getRange_Binary(string path)
        {
            FileInfo info = new FileInfo(path);
            this._detectedMaxAddress = ((uint) info.Length) - 1;
            this._detectedMinAddress = 0;
            return true;
        }

        /// <summary>
        /// Intel HEX reader: data records are written at their absolute address into a buffer
        /// prefilled with unuse. Every line is checksum-checked, and reading goes on to the end of
        /// the stream, since only record types 00, 02 and 04 are acted on.
        /// </summary>
        private bool openFile_Intel(string filePath, ref byte[] Tmp, int start, int end, byte unuse)
        {
            byte[] buffer;
            uint num = 0;
            uint num2;
            uint num3 = 0;
            uint num4;
            uint num5;
            uint num6;
            uint num7 = 0;
            uint num8 = 0;
            byte num9 = 0;
            bool flag = true;
            // Only the bool from the scan is used here. Its address results stay inside it, so the
            // buffer size comes from the end argument.
            if (this.getRange_Intel2(filePath, (uint) end, (uint) start))
            {
                // Sized end + 1 so that an address up to end can be used directly as an index. A
                // data byte beyond that throws, and the catch below turns this into a line-error
                // prompt.
                buffer = new byte[end + 1];
            }
            else
            {
                buffer = new byte[0x2000000];
            }
            for (int i = 0; i < buffer.Length; i++)
            {
                buffer[i] = unuse;
            }
            StreamReader reader = new StreamReader(filePath, Encoding.ASCII);
            while (!reader.EndOfStream)
            {
                string str = reader.ReadLine();
                // 1-based line number, used only in the error dialogs.
                num7++;
                try
                {
                    // Sums every byte pair between the leading colon and the checksum. The two's
                    // complement of the low byte of that sum must equal the checksum; a sum of
                    // 0xF0 requires a checksum of 0x10.
                    num9 = 0;
                    for (int j = 1; j < (str.Length - 2); j += 2)
                    {
                        num9 = (byte) (num9 + Convert.ToByte(str.Substring(j, 2), 0x10));
                    }
                    if (((byte) (0 - num9)) != Convert.ToByte(str.Substring(str.Length - 2, 2), 0x10))
                    {
                        // Yes skips this line and keeps reading; No stops and makes the method
                        // return false.
                        if (MessageBox.Show(string.Format(Resources.ChecksumLineError, num7), Resources.TitleFormatError, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
                        {
                            flag = false;
                            break;
                        }
                        continue;
                    }
                    // The record type occupies characters 7 and 8, after the colon, 2 count digits
                    // and 4 offset digits.
                    string str2 = str.Substring(7, 2);
                    if (str2 != null)
                    {
                        if (!(str2 == "00"))
                        {
                            if (str2 == "02")
                            {
                                // Type 02 (extended segment address): the base is added after a
                                // shift left by 4.
                                num = Convert.ToUInt32(str.Substring(9, 4), 0x10);
                            }
                            else if (str2 == "04")
                            {
                                // Type 04 (extended linear address): these are the upper 16 bits
                                // of all following data addresses.
                                num3 = Convert.ToUInt32(str.Substring(9, 4), 0x10);
                            }
                        }
                        else
                        {
                            num5 = Convert.ToUInt32(str.Substring(1, 2), 0x10);
                            num2 = Convert.ToUInt32(str.Substring(3, 4), 0x10);
                            // For example, a type-04 value of 0x0001, no segment and a record
                            // offset of 0x2000 give 0x10000 + 0x2000 = 0x12000.
                            num6 = (uint) (((num3 << 0x10) + (num << 4)) + num2);
                            num4 = num6;
                            // Reads num5 bytes, taking two hex digits each, starting at character
                            // 9.
                            for (int k = 9; k < (((int) (num5 * 2)) + 9); k += 2)
                            {
                                if (num8 < num4)
                                {
                                    num8 = num4;
                                }
                                buffer[((int) num4)] = Convert.ToByte(str.Substring(k, 2), 0x10);
                                num4++;
                            }
                        }
                    }
                    continue;
                }
                catch (Exception)
                {
                    if (MessageBox.Show(string.Format(Resources.LineError, num7), Resources.TitleFormatError, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
                    {
                        flag = false;
                        break;
                    }
                    continue;
                }
            }
            reader.Close();
            return flag;
        }

        /// <summary>
        /// Scans an Intel HEX file for the span of its data and stores the result in
        /// _detectedMinAddress/_detectedMaxAddress. It returns false if any line cannot be parsed.
        /// </summary>
        private bool getRange_Intel(string path)
        {
            this._detectedMaxAddress = 0;
            this._detectedMinAddress = uint.MaxValue;
            uint num = 0;
            uint num2 = 0;
            string[] strArray = File.ReadAllLines(path, Encoding.ASCII);
            try
            {
                for (int i = 0; i < strArray.Length; i++)
                {
                    if (strArray[i].Substring(7, 2) == "00")
                    {
                        // Address of the record's last byte. For example, a count of 0x10 at
                        // offset 0x0100 with no bases gives 0x10F, and the minimum check below
                        // subtracts count - 1 again to get 0x100.
                        uint num3 = (((Convert.ToUInt32(strArray[i].Substring(1, 2), 0x10) - 1) + Convert.ToUInt32(strArray[i].Substring(3, 4), 0x10)) + (num << 4)) + (num2 << 0x10);
                        if (this._detectedMaxAddress < num3)
                        {
                            this._detectedMaxAddress = num3;
                        }
                        if (this._detectedMinAddress > (num3 - (Convert.ToUInt32(strArray[i].Substring(1, 2), 0x10) - 1)))
                        {
                            this._detectedMinAddress = num3 - (Convert.ToUInt32(strArray[i].Substring(1, 2), 0x10) - 1);
                        }
                        continue;
                    }
                    if (strArray[i].Substring(7, 2) == "02")
                    {
                        // Here the segment value is stored already shifted by 4 and is also
                        // counted as an address for the max/min.
                        num = Convert.ToUInt32(strArray[i].Substring(9, 4), 0x10) << 4;
                        if (this._detectedMaxAddress < num)
                        {
                            this._detectedMaxAddress = num;
                        }
                        if (this._detectedMinAddress > num)
                        {
                            this._detectedMinAddress = num;
                        }
                        continue;
                    }
                    if (strArray[i].Substring(7, 2) == "04")
                    {
                        num2 = Convert.ToUInt32(strArray[i].Substring(9, 4), 0x10);
                        continue;
                    }
                    // Stops at the first type-01 (end of file) record, so any lines after it are
                    // not scanned; other record types are passed over.
                    if (!(strArray[i].Substring(7, 2) == "01"))
                    {
                        continue;
                    }
                    break;
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Performs the same scan as getRange_Intel, but into its own parameters. Because they are
        /// passed by value, callers see only the returned bool, which is true unless a line throws,
        /// including for an empty file.
        /// </summary>
        private bool getRange_Intel2(string path, uint endAddr, uint startAddr)
        {
            endAddr = 0;
            startAddr = uint.MaxValue;
            uint num = 0;
            uint num2 = 0;
            string[] strArray = File.ReadAllLines(path, Encoding.ASCII);
            try
            {
                for (int i = 0; i < strArray.Length; i++)
                {
                    if (strArray[i].Substring(7, 2) == "00")
                    {
                        uint num3 = (((Convert.ToUInt32(strArray[i].Substring(1, 2), 0x10) - 1) + Convert.ToUInt32(strArray[i].Substring(3, 4), 0x10)) + (num << 4)) + (num2 << 0x10);
                        if (endAddr < num3)
                        {
                            endAddr = num3;
                        }
                        if (startAddr > (num3 - (Convert.ToUInt32(strArray[i].Substring(1, 2), 0x10) - 1)))
                        {
                            startAddr = num3 - (Convert.ToUInt32(strArray[i].Substring(1, 2), 0x10) - 1);
                        }
                        continue;
                    }
                    if (strArray[i].Substring(7, 2) == "02")
                    {
                        num = Convert.ToUInt32(strArray[i].Substring(9, 4), 0x10) << 4;
                        if (endAddr < num)
                        {
                            endAddr = num;
                        }
                        if (startAddr > num)
                        {
                            startAddr = num;
                        }
                        continue;
                    }
                    if (strArray[i].Substring(7, 2) == "04")
                    {
                        num2 = Convert.ToUInt32(strArray[i].Substring(9, 4), 0x10);
                        continue;
                    }
                    if (!(strArray[i].Substring(7, 2) == "01"))
                    {
                        continue;
                    }
                    break;
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Motorola S-record reader. Data from S1/S2/S3 records goes into a scratch array at
        /// absolute addresses. The slice from start to the lower of end and the highest written
        /// address is then returned in Tmp.
        /// </summary>
        private bool OpenFile_Motorola(ref byte[] Tmp, int start, int end, byte unuse)
        {
            byte[] buffer;
            uint num3 = 0;
            int num2;
            int num = 0;
            uint num6;
            uint num4 = 0;
            byte num5 = 0;
            bool flag = true;
            if (this.GetRange_Motorola(this._bufferPath))
            {
                // Unlike the other text readers, this array is not prefilled, so gaps between
                // records are 0 rather than unuse.
                buffer = new byte[this._detectedMaxAddress + 1];
            }
            else
            {
                buffer = new byte[0x2000000];
            }
            StreamReader reader = new StreamReader(this._bufferPath, Encoding.ASCII);
            while (!reader.EndOfStream)
            {
                string str = reader.ReadLine();
                num3++;
                try
                {
                    num5 = 0;
                    // Sums the count, address and data bytes, starting after the two-character
                    // "Sn" prefix. The ones' complement of the sum must match the checksum: a sum
                    // of 0x3C requires 0xC3.
                    for (int j = 2; j < (str.Length - 2); j += 2)
                    {
                        num5 = (byte) (num5 + Convert.ToByte(str.Substring(j, 2), 0x10));
                    }
                    if ((0xff - num5) != Convert.ToByte(str.Substring(str.Length - 2, 2), 0x10))
                    {
                        if (MessageBox.Show(string.Format(Resources.ChecksumLineError, num3), Resources.TitleFormatError, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
                        {
                            flag = false;
                            break;
                        }
                        continue;
                    }
                    // Only data records are stored. Header and termination records that pass the
                    // checksum are skipped, and a line shorter than two characters throws into the
                    // catch.
                    if (((str.ToUpper().Substring(0, 2) == "S1") | (str.ToUpper().Substring(0, 2) == "S2")) | (str.ToUpper().Substring(0, 2) == "S3"))
                    {
                        // Address width in bytes is the type digit + 1: S1 gives 2, S2 gives 3, S3
                        // gives 4.
                        num = Convert.ToInt32(str[1].ToString()) + 1;
                        // The count covers the address, the data and the checksum, so an S1 line
                        // with a count of 0x13 holds 0x13 - 2 - 1 = 16 data bytes.
                        num2 = (Convert.ToInt32(str.Substring(2, 2), 0x10) - num) - 1;
                        num6 = Convert.ToUInt32(str.Substring(4, num * 2), 0x10);
                        for (int i = 0; i < num2; i++)
                        {
                            if (num4 < (num6 + i))
                            {
                                num4 = (uint) (num6 + i);
                            }
                            buffer[(num6 + i)] = Convert.ToByte(str.Substring(4 + (num * 2) + (i * 2), 2), 0x10);
                        }
                    }
                    continue;
                }
                catch (Exception)
                {
                    if (MessageBox.Show(string.Format(Resources.LineError, num3), Resources.TitleFormatError, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
                    {
                        flag = false;
                        break;
                    }
                    continue;
                }
            }
            reader.Close();
            // Inclusive slice. For example, with start 0x100, end 0xFFFF and highest written byte
            // 0x17FF, Tmp gets 0x17FF - 0x100 + 1 = 0x1700 bytes.
            if (end > ((int) num4))
            {
                Tmp = new byte[(((int) num4) - start) + 1];
            }
            else
            {
                Tmp = new byte[(end - start) + 1];
            }
            Array.Copy(buffer, start, Tmp, 0, Tmp.Length);
            return flag;
        }

        /// <summary>
        /// Scans S1/S2/S3 records for the lowest start address and the highest last-byte address,
        /// storing them in the shared fields. It returns false on any malformed line.
        /// </summary>
        private bool GetRange_Motorola(string path)
        {
            this._detectedMaxAddress = 0;
            this._detectedMinAddress = uint.MaxValue;
            string[] strArray = File.ReadAllLines(path, Encoding.ASCII);
            try
            {
                for (int i = 0; i < strArray.Length; i++)
                {
                    if (((strArray[i].ToUpper().Substring(0, 2) == "S1") | (strArray[i].ToUpper().Substring(0, 2) == "S2")) | (strArray[i].ToUpper().Substring(0, 2) == "S3"))
                    {
                        // Data byte count is the count minus the address bytes (digit + 1) minus 1
                        // checksum byte. For example, an S2 line with a count of 0x14 gives 0x14 -
                        // 2 - 2 = 16.
                        uint num2 = (Convert.ToUInt32(strArray[i].Substring(2, 2), 0x10) - 2) - Convert.ToUInt32(strArray[i][1].ToString());
                        int num3 = Convert.ToInt32(strArray[i][1].ToString()) + 1;
                        uint maxValue = Convert.ToUInt32(strArray[i].Substring(4, num3 * 2), 0x10);
                        if (this._detectedMaxAddress < ((maxValue + num2) - 1))
                        {
                            this._detectedMaxAddress = (maxValue + num2) - 1;
                        }
                        if (this._detectedMinAddress > maxValue)
                        {
                            this._detectedMinAddress = maxValue;
                        }
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads space-separated hex bytes framed by a first line that starts with character code 1
        /// or 2. "$A&lt;hex&gt;," lines set the address, and a line starting with code 20 or 3 ends
        /// the data. Each byte is stored at the current base plus its position since the last
        /// address line.
        /// </summary>
        private bool OpenFile_ASCIIHex_Space(ref byte[] Tmp, int start, int end, byte Unuse)
        {
            byte[] buffer;
            uint num = 0;
            uint num2 = 0;
            uint num3 = 0;
            int num4 = 0;
            int num5 = 1;
            bool flag = true;
            string str = "";
            if (this.GetRange_ASCIIHex_Space(this._bufferPath))
            {
                buffer = new byte[this._detectedMaxAddress + 1];
            }
            else
            {
                buffer = new byte[0x2000000];
            }
            for (int i = 0; i < buffer.Length; i++)
            {
                buffer[i] = Unuse;
            }
            StreamReader reader = new StreamReader(this._bufferPath, Encoding.ASCII);
            // The first line is only checked, not parsed; an empty first line leaves flag true.
            if (!reader.EndOfStream)
            {
                str = reader.ReadLine();
                if (str != "")
                {
                    if ((str[0] == 1) | (str[0] == 2))
                    {
                        flag = true;
                    }
                    else
                    {
                        flag = false;
                    }
                }
            }
            if (flag)
            {
                while (!reader.EndOfStream)
                {
                    // Starts from 1 because the header line has already been read, so dialog line
                    // numbers match the file.
                    num5++;
                    str = reader.ReadLine();
                    if (str != "")
                    {
                        try
                        {
                            if (str[0] == '$')
                            {
                                if (str[1] == 'A')
                                {
                                    // The address is the hex text between "$A" and the first
                                    // comma. A value lower than the current base is ignored, so
                                    // the base only increases.
                                    num2 = Convert.ToUInt32(str.Substring(2, str.IndexOf(",") - 2), 0x10);
                                    if (num2 > num)
                                    {
                                        num = num2;
                                    }
                                    num4 = 0;
                                    continue;
                                }
                            }
                            else
                            {
                                if ((str[0] == 20) | (str[0] == 3))
                                {
                                    break;
                                }
                                // Repeated spaces produce empty tokens, which are skipped and do
                                // not advance the position.
                                string[] strArray = str.Split(new char[] { ' ' });
                                for (int j = 0; j < strArray.Length; j++)
                                {
                                    if (strArray[j] == "")
                                    {
                                        continue;
                                    }
                                    if (num3 < (num + num4))
                                    {
                                        num3 = (uint) (num + num4);
                                    }
                                    // For example, after "$A100," the lines "01 02" and "03" place
                                    // bytes at 0x100, 0x101 and 0x102.
                                    buffer[num + num4] = Convert.ToByte(strArray[j], 0x10);
                                    num4++;
                                }
                            }
                        }
                        catch (Exception)
                        {
                            if (MessageBox.Show(string.Format(Resources.LineError, num5), Resources.TitleFormatError, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
                            {
                                flag = false;
                                break;
                            }
                            continue;
                        }
                        continue;
                    }
                }
            }
            reader.Close();
            // Tmp is sized from start to the lower of end and the highest written address, in the
            // same way as the Motorola reader.
            if (end > ((int) num3))
            {
                Tmp = new byte[(((int) num3) - start) + 1];
            }
            else
            {
                Tmp = new byte[(end - start) + 1];
            }
            Array.Copy(buffer, start, Tmp, 0, Tmp.Length);
            return flag;
        }

        /// <summary>
        /// Finds the span of an ASCII-hex-space file. It returns false when the header is missing,
        /// when any line cannot be indexed or parsed (including an empty file or an empty line), or
        /// when no data line was seen.
        /// </summary>
        private bool GetRange_ASCIIHex_Space(string path)
        {
            this._detectedMaxAddress = 0;
            this._detectedMinAddress = uint.MaxValue;
            uint num = 0;
            bool flag = false;
            string[] strArray = File.ReadAllLines(path, Encoding.ASCII);
            try
            {
                if (!(strArray[0][0] == 1) && !(strArray[0][0] == 2))
                {
                    return false;
                }
                for (int i = 1; i < strArray.Length; i++)
                {
                    // flag marks that the next data line is the first one after an address line.
                    if (strArray[i][0] == '$')
                    {
                        if (strArray[i][1] == 'A')
                        {
                            flag = true;
                            num = Convert.ToUInt32(strArray[i].Substring(2, strArray[i].IndexOf(",") - 2), 0x10);
                        }
                    }
                    else
                    {
                        if ((strArray[i][0] == 20) | (strArray[i][0] == 3))
                        {
                            break;
                        }
                        // The minimum is taken as the running address at the start of each data
                        // line.
                        if (this._detectedMinAddress > num)
                        {
                            this._detectedMinAddress = num;
                        }
                        string[] strArray2 = strArray[i].Split(new char[] { ' ' });
                        // Moves num to the last byte of the line, using the index of the last
                        // non-empty token. After "$A1000," the line "AA BB CC" gives 0x1000 + 2 =
                        // 0x1002; a next line "DD EE" gives 0x1002 + 1 + 1 = 0x1004, the extra 1
                        // stepping past the previous line's last byte.
                        for (int j = strArray2.Length - 1; j >= 0; j--)
                        {
                            if (strArray2[j] != "")
                            {
                                num = (uint) (num + ((uint) j));
                                if (flag)
                                {
                                    flag = false;
                                }
                                else
                                {
                                    num++;
                                }
                                if (this._detectedMaxAddress < num)
                                {
                                    this._detectedMaxAddress = num;
                                }
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            if ((this._detectedMaxAddress == 0) | (this._detectedMinAddress == uint.MaxValue))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads bare hex digits with spaces removed, two per byte, placing bytes one after another
        /// from address 0; there are no address records. Files without the 1/2 header make the
        /// range scan return false, so these get the 0x2000000-byte fallback buffer.
        /// </summary>
        private bool OpenFile_Straight(ref byte[] Tmp, int start, int end, byte Unuse)
        {
            byte[] buffer;
            uint num = 0;
            int num2 = 0;
            bool flag = true;
            if (this.GetRange_ASCIIHex_Space(this._bufferPath))
            {
                buffer = new byte[this._detectedMaxAddress + 1];
            }
            else
            {
                buffer = new byte[0x2000000];
            }
            for (int i = 0; i < buffer.Length; i++)
            {
                buffer[i] = Unuse;
            }
            StreamReader reader = new StreamReader(this._bufferPath, Encoding.ASCII);
            while (!reader.EndOfStream)
            {
                string str = reader.ReadLine().Replace(" ", "");
                num2++;
                for (int j = 0; j < str.Length; j += 2)
                {
                    try
                    {
                        // A bad pair, or an odd trailing digit, throws. Answering Yes leaves that
                        // byte as Unuse, and num still advances past it.
                        buffer[((int) num)] = Convert.ToByte(str.Substring(j, 2), 0x10);
                    }
                    catch (Exception)
                    {
                        if (MessageBox.Show(string.Format(Resources.LineError, num2), Resources.TitleFormatError, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
                        {
                            flag = false;
                            break;
                        }
                    }
                    num++;
                }
                // Carries the user's No answer out of the inner loop as well.
                if (!flag)
                {
                    break;
                }
            }
            // num is the count of bytes read, which is one past the last index written.
            if (end > ((int) num))
            {
                Tmp = new byte[(((int) num) - start) + 1];
            }
            else
            {
                Tmp = new byte[(end - start) + 1];
            }
            Array.Copy(buffer, start, Tmp, 0, Tmp.Length);
            return flag;
        }

        /// <summary>
        /// Byte count is half the digits of each line after its spaces are removed, summed over all
        /// lines; an odd last digit on a line is dropped by integer division. For example, "0102
        /// 03" gives 3 bytes and a max address of 2.
        /// </summary>
        private bool GetRange_Straight(string path)
        {
            this._detectedMaxAddress = 0;
            this._detectedMinAddress = 0;
            string[] strArray = File.ReadAllLines(path, Encoding.ASCII);
            int num = 0;
            for (int i = 0; i < strArray.Length; i++)
            {
                strArray[i] = strArray[i].Replace(" ", "");
                num += strArray[i].Length / 2;
            }
            this._detectedMaxAddress = (uint) (num - 1);
            return true;
        }

        /// <summary>
        /// Swaps each pair at i and i + 1 up to End inclusive, so 12 34 becomes 34 12. The range
        /// from Start to End must hold an even number of bytes, or the last pair reads past it.
        /// </summary>
        public void method_ByteSwap(uint Start, uint End)
        {
            for (uint i = Start; i <= End; i += 2)
            {
                byte num = this._bufferData[((int) i)];
                this._bufferData[((int) i)] = this._bufferData[((int) i) + 1];
                this._bufferData[((int) i) + 1] = num;
            }
        }

        /// <summary>
        /// Swaps the high and low halves of each byte in place, so 0xAB becomes 0xBA.
        /// </summary>
        public void method_NibbleSwap(int Start, int End)
        {
            for (int i = Start; i <= End; i++)
            {
                byte num2 = (byte) ((this._bufferData[i] & 15) << 4);
                this._bufferData[i] = (byte) ((this._bufferData[i] >> 4) | num2);
            }
        }

        /// <summary>
        /// Reverses each 4-byte group, so 12 34 56 78 becomes 78 56 34 12. The range must be a
        /// whole number of groups for i + 3 to stay in bounds.
        /// </summary>
        public void method_4ByteSwap(int Start, int End)
        {
            for (int i = Start; i <= End; i += 4)
            {
                byte num = this._bufferData[i];
                this._bufferData[i] = this._bufferData[i + 3];
                this._bufferData[i + 3] = num;
                num = this._bufferData[i + 1];
                this._bufferData[i + 1] = this._bufferData[i + 2];
                this._bufferData[i + 2] = num;
            }
        }

        /// <summary>
        /// Writes buffer to the source path with its extension replaced by "bin", overwriting any
        /// existing file. "a.hex" becomes "a.bin", and a path without a dot becomes just "bin". Any
        /// exception is swallowed and reported only by returning false.
        /// </summary>
        private bool saveToBinary(byte[] buffer, string filePath)
        {
            bool flag = false;
            try
            {
                string path = filePath.Substring(0, filePath.LastIndexOf(".") + 1) + "bin";
                this._bufferName = Path.GetFileName(path);
                FileStream output = new FileStream(path, FileMode.Create);
                BinaryWriter writer = new BinaryWriter(output, Encoding.ASCII);
                writer.Write(buffer, 0, buffer.Length);
                writer.Close();
                output.Close();
                flag = true;
            }
            catch (Exception)
            {
            }
            return flag;
        }
	  }
}
