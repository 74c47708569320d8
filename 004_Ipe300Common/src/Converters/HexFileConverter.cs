using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Ipe300Common.Properties;

namespace Ipe300Common
{
    /// <summary>
    /// Common run of the text record formats (Intel HEX, Motorola S-record, Extended Tektronix,
    /// Straight HEX, TI TXT): the image is first filled with the unused byte, then every data
    /// record is written at (record address - FileStartAddress + BufferStartAddress). Bytes below
    /// FileStartAddress, above FileEndAddress (when it is set above the start) or outside the
    /// buffer are not written. A line that does not read is offered for skipping. The image is built
    /// beside the buffer file and takes its place only when the conversion goes on.
    /// </summary>
    public abstract class HexFileConverter : IUserDataConverter
    {
        protected UserDataConvertInfo _convertInfo;
        protected volatile bool _cancelConverter = false;

        public event Action<int> OnConvertProgressChanged;
        public event Action<bool> OnConvertEnd;
        public event Action<string> OnMessageBoxShowed;
        public event Func<string, DialogResult> OnMessageBoxYesNoShowed;

        protected HexFileConverter(UserDataConvertInfo convertInfo)
        {
            _convertInfo = convertInfo;
        }

        /// <summary>
        /// Reads one non-blank line. address is the byte address of data (null for a record
        /// without data); isEnd stops the conversion after this line. Returns false when the line
        /// is not a valid record of the format.
        /// </summary>
        protected abstract bool readLine(string lineData, out long address, out byte[] data, out bool isEnd);

        private string ImagePath { get { return _convertInfo.DestinationPath + ".tmp"; } }

        public void convert()
        {
            bool retVal = false;
            if (createDefautBinFile())
            {
                if (startConvert())
                {
                    File.Delete(_convertInfo.DestinationPath);
                    File.Move(ImagePath, _convertInfo.DestinationPath);
                    _convertInfo.SourcePath = _convertInfo.DestinationPath;
                    retVal = true;
                }
            }
            File.Delete(ImagePath);
            if (OnConvertEnd != null) OnConvertEnd(retVal);
        }

        public void cancelConvert()
        {
            _cancelConverter = true;
        }

        protected void showMessage(string message)
        {
            if (OnMessageBoxShowed != null) OnMessageBoxShowed(message);
        }

        protected virtual bool createDefautBinFile()
        {
            FileStream fileStream = new FileStream(ImagePath, FileMode.Create, FileAccess.Write);
            bool retVal = false;
            ulong byteCount = _convertInfo.BufferInfo.LengthInByte;
            try
            {
                ulong blockSize = 1024 * 1024;
                byte[] buffer = new byte[blockSize];
                for (int i = 0; i < buffer.Length; i++)
                    buffer[i] = _convertInfo.UnusedByteValue;

                for (ulong written = 0; written < byteCount && !_cancelConverter; written += blockSize)
                {
                    fileStream.Write(buffer, 0, (int)Math.Min(blockSize, byteCount - written));
                    if (OnConvertProgressChanged != null)
                        OnConvertProgressChanged((int)(written * 100 / byteCount));
                }
                if (!_cancelConverter)
                    retVal = true;
            }
            catch (Exception ex)
            {
                if (OnMessageBoxShowed != null)
                    OnMessageBoxShowed(Resources.ConvertFileError + ex.ToString());
                Debug.Write(ex.ToString());
            }
            finally
            {
                fileStream.Close();
            }
            return retVal;
        }

        private bool startConvert()
        {
            bool retVal = false;
            StreamReader reader = null;
            FileStream fileStream = null;
            long lineNo = 0;
            long outOfBuffer = 0;
            try
            {
                reader = new StreamReader(_convertInfo.SourcePath);
                fileStream = new FileStream(ImagePath, FileMode.Open, FileAccess.ReadWrite);
                long sourceLength = Math.Max(1, reader.BaseStream.Length);

                while (!reader.EndOfStream && !_cancelConverter)
                {
                    string lineData = reader.ReadLine();
                    lineNo++;
                    if (lineData.Trim() == string.Empty)
                        continue;

                    long address;
                    byte[] data;
                    bool isEnd;
                    if (!readLine(lineData, out address, out data, out isEnd))
                    {
                        // Without a handler the answer stays None and the line is skipped.
                        DialogResult result = DialogResult.None;
                        if (OnMessageBoxYesNoShowed != null)
                            result = OnMessageBoxYesNoShowed(string.Format(Resources.LineFormatError + "\n" + Resources.ContinueWithThisFile, lineNo, lineData));
                        if (result == DialogResult.No || result == DialogResult.Cancel)
                        {
                            _cancelConverter = true;
                            break;
                        }
                        LogManager.write(string.Format("\n\t\tFormat Incorrect: Line[{0}]:[{1}]\n\t\tUser Pressed Yes, chose to continue using the file.", lineNo, lineData));
                        continue;
                    }

                    if (data != null && data.Length != 0)
                        outOfBuffer += writeData(fileStream, address, data);

                    if (isEnd)
                        break;

                    if (OnConvertProgressChanged != null && lineNo % 1000 == 0)
                        OnConvertProgressChanged((int)(reader.BaseStream.Position * 100 / sourceLength));
                }

                if (outOfBuffer != 0)
                    LogManager.write(string.Format("\n\t\t{0} byte(s) of {1} lie outside the buffer and were not written.", outOfBuffer, Path.GetFileName(_convertInfo.SourcePath)));

                if (!_cancelConverter)
                    retVal = true;
            }
            catch (Exception ex)
            {
                if (OnMessageBoxShowed != null)
                    OnMessageBoxShowed(string.Format("Line[{0}]:", lineNo) + Resources.CreateFileError + ex.ToString());
                Debug.WriteLine(ex.ToString());
            }
            finally
            {
                if (reader != null) reader.Close();
                if (fileStream != null) fileStream.Close();
            }
            return retVal;
        }

        /// <summary>
        /// Writes the part of data that lies in the file window and in the buffer; returns the
        /// number of window bytes that fell outside the buffer.
        /// </summary>
        private long writeData(FileStream fileStream, long address, byte[] data)
        {
            long fileStart = (long)_convertInfo.FileStartAddress;
            long fileEnd = (long)_convertInfo.FileEndAddress;
            long shift = (long)_convertInfo.BufferStartAddress - fileStart;
            long bufferLength = (long)_convertInfo.BufferInfo.LengthInByte;

            // Indexes into data of the bytes inside the file window.
            long first = Math.Max(0, fileStart - address);
            long last = data.Length;
            if (fileEnd > fileStart)
                last = Math.Min(last, fileEnd - address + 1);
            if (last <= first)
                return 0;

            // Then of those inside the buffer.
            long writeFirst = Math.Max(first, -(address + shift));
            long writeLast = Math.Min(last, bufferLength - (address + shift));
            if (writeLast <= writeFirst)
                return last - first;

            fileStream.Position = address + shift + writeFirst;
            fileStream.Write(data, (int)writeFirst, (int)(writeLast - writeFirst));
            return (last - first) - (writeLast - writeFirst);
        }

        /// <summary>
        /// True when the first maxLines non-blank lines of the file all read and one holds data.
        /// </summary>
        protected static bool checkLines(string filePath, HexFileConverter reader, int maxLines)
        {
            int checkedLines = 0;
            bool dataFound = false;
            try
            {
                foreach (string lineData in File.ReadLines(filePath))
                {
                    if (checkedLines == maxLines)
                        break;
                    if (lineData.Trim() == string.Empty)
                        continue;
                    long address;
                    byte[] data;
                    bool isEnd;
                    if (!lineData.IsAsciiString() || !reader.readLine(lineData, out address, out data, out isEnd))
                        return false;
                    dataFound |= data != null;
                    checkedLines++;
                    if (isEnd)
                        break;
                }
            }
            catch (Exception ex)
            {
                ErrorManager.write(ex);
                return false;
            }
            return dataFound;
        }

        /// <summary>
        /// Reads a hex number with an optional "0x" prefix.
        /// </summary>
        protected static bool tryParseHex(string text, out long value)
        {
            text = text.Trim();
            if (text.StartsWith("0x") || text.StartsWith("0X"))
                text = text.Substring(2);
            value = 0;
            return StraightLine.isHexText(text) && text.Length <= 15
                && long.TryParse(text, System.Globalization.NumberStyles.AllowHexSpecifier, System.Globalization.CultureInfo.InvariantCulture, out value);
        }

        /// <summary>
        /// Reads hex bytes, high byte first, with an optional "0x" prefix; an odd digit count
        /// gets a leading 0.
        /// </summary>
        protected static bool tryParseHexBytes(string text, out byte[] data)
        {
            text = text.Trim();
            if (text.StartsWith("0x") || text.StartsWith("0X"))
                text = text.Substring(2);
            if (text.Length % 2 != 0)
                text = "0" + text;
            data = null;
            if (!StraightLine.isHexText(text))
                return false;
            data = text.HexStringToByteArray();
            return true;
        }

        /// <summary>
        /// Lowest and highest data byte address of the file as reader reads it; false when the
        /// file has a line that does not read or holds no data.
        /// </summary>
        protected static bool scanMinMaxAddress(string filePath, HexFileConverter reader, ref ulong fileStartAddress, ref ulong fileEndAddress)
        {
            long min = long.MaxValue;
            long max = -1;
            foreach (string lineData in File.ReadLines(filePath))
            {
                if (lineData.Trim() == string.Empty)
                    continue;
                long address;
                byte[] data;
                bool isEnd;
                if (!reader.readLine(lineData, out address, out data, out isEnd))
                    return false;
                if (data != null && data.Length != 0)
                {
                    min = Math.Min(min, address);
                    max = Math.Max(max, address + data.Length - 1);
                }
                if (isEnd)
                    break;
            }
            if (max < 0)
                return false;
            fileStartAddress = (ulong)min;
            fileEndAddress = (ulong)max;
            return true;
        }
    }
}
