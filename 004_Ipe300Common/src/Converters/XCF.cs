using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Ipe300Common.Properties;

namespace Ipe300Common
{
    /// <summary>
    /// XCF configuration file: rows of a hex byte address followed by 16 hex data bytes, separated
    /// by spaces or tabs, each written at its address; section ("["), comment ("//", "#", ";")
    /// and blank lines are skipped. Base of the converters of the same row layout (Infineon_MIC),
    /// which reuse the blank image, the column check and the error helper.
    /// </summary>
    public class XCF : IUserDataConverter
    {
        /// <summary>
        /// Highest image length a row may reach; set from the buffer by every constructor.
        /// </summary>
        public static ulong MaxAddress = 0;

        private const int BytesPerRow = 16;
        private UserDataConvertInfo _convertInfo;
        private volatile bool _cancelConverter = false;

        public virtual event Action<int> OnConvertProgressChanged;
        public virtual event Action<bool> OnConvertEnd;
        public virtual event Action<string> OnMessageBoxShowed;
        public virtual event Func<string, DialogResult> OnMessageBoxYesNoShowed;

        public XCF(UserDataConvertInfo convertInfo)
        {
            _convertInfo = convertInfo;
            MaxAddress = _convertInfo.BufferInfo.LengthInByte;
        }

        /// <summary>
        /// True when the first 30 lines are ASCII, hold at least one data row and nothing but data
        /// rows, sections and comments.
        /// </summary>
        public static bool checkFormat(string filePath)
        {
            StreamReader reader = new StreamReader(filePath);
            int lineNo = 0;
            bool rowFound = false;
            try
            {
                while (!reader.EndOfStream && lineNo < 30)
                {
                    string line = reader.ReadLine();
                    lineNo++;
                    if (!line.IsAsciiString())
                        return false;
                    if (isSkippedLine(line))
                        continue;
                    if (splitRow(line) == null)
                        return false;
                    rowFound = true;
                }
            }
            catch (Exception ex)
            {
                ErrorManager.write("Exception: " + ex.ToString());
                return false;
            }
            finally
            {
                reader.Close();
            }
            return rowFound;
        }

        private static bool isSkippedLine(string line)
        {
            string trimmed = line.Trim();
            return trimmed == string.Empty || trimmed.StartsWith("[") || trimmed.StartsWith("//") || trimmed.StartsWith("#") || trimmed.StartsWith(";");
        }

        /// <summary>
        /// The address and data fields of a data row, or null when the line is not one.
        /// </summary>
        private static string[] splitRow(string line)
        {
            string[] fields = line.Trim().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (fields.Length != BytesPerRow + 1 || !StraightLine.isHexText(fields[0]))
                return null;
            for (int i = 1; i < fields.Length; i++)
            {
                if (fields[i].Length != 2 || !StraightLine.isHexText(fields[i]))
                    return null;
            }
            return fields;
        }

        public virtual void convert()
        {
            bool success = false;
            if (createDefautBinFile())
            {
                if (startConvert())
                {
                    _convertInfo.SourcePath = _convertInfo.DestinationPath;
                    success = true;
                }
            }
            if (OnConvertEnd != null) OnConvertEnd(success);
        }

        public void cancelConvert()
        {
            _cancelConverter = true;
        }

        private bool startConvert()
        {
            bool success = false;
            StreamReader sr = null;
            FileStream fs = null;
            ulong lineNo = 0;
            DialogResult MboxResult = DialogResult.Cancel;
            try
            {
                sr = new StreamReader(_convertInfo.SourcePath);
                fs = new FileStream(_convertInfo.DestinationPath, FileMode.Open, FileAccess.ReadWrite);
                while (!sr.EndOfStream && !_cancelConverter)
                {
                    string line = sr.ReadLine();
                    lineNo++;
                    if (!line.IsAsciiString())
                    {
                        _cancelConverter = show_message_box_convert_error(Resources.FileFormatError, OnMessageBoxShowed);
                        break;
                    }
                    if (isSkippedLine(line))
                        continue;

                    string[] fields = line.Trim().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    if (fields.Length != BytesPerRow + 1)
                    {
                        _cancelConverter = show_message_box_convert_error(string.Format(Resources.DataContentError, lineNo, "Column Error"), OnMessageBoxShowed);
                        break;
                    }
                    long address = Convert.ToInt64(fields[0], 16);
                    if ((ulong)address + BytesPerRow > MaxAddress)
                    {
                        _cancelConverter = show_message_box_convert_error(string.Format(Resources.DataContentError, lineNo, "Address Overflow"), OnMessageBoxShowed);
                        break;
                    }
                    fs.Position = address;
                    for (int i = 1; i < fields.Length; i++)
                    {
                        byte[] bytes = fields[i].HexStringToByteArray();
                        _cancelConverter = check_length(bytes, lineNo, line, fields[i], 1, MboxResult);
                        if (_cancelConverter)
                            break;
                        fs.Write(bytes, 0, bytes.Length);
                    }
                }
                if (!_cancelConverter)
                    success = true;
            }
            catch (Exception exception)
            {
                if (OnMessageBoxShowed != null)
                    OnMessageBoxShowed(Resources.CreateFileError + exception.ToString());
                Debug.WriteLine("lineNo={0}", lineNo);
                Debug.WriteLine(exception.ToString());
            }
            finally
            {
                if (sr != null) sr.Close();
                if (fs != null) fs.Close();
            }
            return success;
        }

        /// <summary>
        /// Creates or truncates the output and fills it to the buffer length with UnusedByteValue,
        /// in 1 MiB chunks.
        /// </summary>
        protected bool createDefautBinFile()
        {
            FileStream output = new FileStream(_convertInfo.DestinationPath, FileMode.Create, FileAccess.Write);
            bool success = false;
            ulong lengthInByte = _convertInfo.BufferInfo.LengthInByte;
            try
            {
                ulong blockSize = 0x100000L;
                byte[] bytesToWrite = new byte[blockSize];
                for (int i = 0; i < bytesToWrite.Length; i++)
                    bytesToWrite[i] = _convertInfo.UnusedByteValue;
                for (ulong written = 0; written < lengthInByte && !_cancelConverter; written += blockSize)
                {
                    output.Write(bytesToWrite, 0, (int)Math.Min(blockSize, lengthInByte - written));
                    if (OnConvertProgressChanged != null)
                        OnConvertProgressChanged((int)((written * 100L) / lengthInByte));
                }
                if (!_cancelConverter)
                    success = true;
            }
            catch (Exception exception)
            {
                if (OnMessageBoxShowed != null)
                    OnMessageBoxShowed(Resources.ConvertFileError + exception.ToString());
                Debug.Write(exception.ToString());
            }
            finally
            {
                output.Close();
            }
            return success;
        }

        /// <summary>
        /// Shows the message and returns true, so the result can be assigned to the cancel flag.
        /// </summary>
        protected bool show_message_box_convert_error(string error_Message, Action<string> OnMessageBoxShowed)
        {
            if (OnMessageBoxShowed != null)
                OnMessageBoxShowed(error_Message);
            return true;
        }

        /// <summary>
        /// Returns true to cancel when the decoded field is not length bytes long and the user
        /// answers No or Cancel (or no Yes/No handler is attached, keeping MboxResult); Yes keeps
        /// the field and logs the choice.
        /// </summary>
        protected bool check_length(byte[] bytesToWrite, ulong lineNo, string str, string data, int length, DialogResult MboxResult)
        {
            if (bytesToWrite.Length != length)
            {
                if (OnMessageBoxYesNoShowed != null)
                    MboxResult = OnMessageBoxYesNoShowed(string.Format("Line[{0}]: Data = {1}, not {2} byte(s), which is invalid.\nContinue with Next Line?", lineNo, data, length));
                if (MboxResult == DialogResult.No || MboxResult == DialogResult.Cancel)
                    return true;
                LogManager.write(string.Format("\n\t\t Format Incorrect(Invalid Data): Line[{0}]:[{1}]\n\t\tUser Pressed Yes, chose to continue using the file.", lineNo, str));
            }
            return false;
        }
    }
}
