/*
 * Converts the [CNFG] / [Image NN] text layout also read by Infineon_MIC into a binary image with
 * a different arrangement. convert first calls createDefautBinFile to fill the destination with
 * UnusedByteValue, then startConvert reopens that file and patches it. It writes the configuration
 * record plus four 0x01 bytes at 0x800, and each image's checksum 0x400 into its 4 KiB block. Each
 * data line is written with sixteen 0x01 bytes 0x800 after it, and at [End] the image count goes
 * to offset 0xF. Problems are reported through check_length and show_message_box_convert_error,
 * whose true results land in _cancelConverter and stop either stage.
 */
namespace Ipe300Common
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;
    using Ipe300Common.Properties;

    public class Infineon_MIC3 : IUserDataConverter
    {
        /// <summary>
        /// Compared with StartsWith against upper-cased lines, so it has to stay upper case.
        /// </summary>
        private static string Format_Check_string = "MIC FILE VERSION";
        /// <summary>
        /// Shared by cancelConvert and every validation failure; volatile so a cancel from another
        /// thread is seen by the running loops.
        /// </summary>
        private volatile bool _cancelConverter = false;
        private UserDataConvertInfo _convertInfo;

        public event Action<int> OnConvertProgressChanged;
        public event Action<bool> OnConvertEnd;
        public event Action<string> OnMessageBoxShowed;
        public event Func<string, DialogResult> OnMessageBoxYesNoShowed;

        /// <summary>
        /// Leaves _convertInfo null, so convert needs an instance made with the other constructor.
        /// </summary>
        public Infineon_MIC3()
        {

        }

        public Infineon_MIC3(UserDataConvertInfo convertInfo)
        {
            this._convertInfo = convertInfo;
        }

        /// <summary>
        /// Same test as Infineon_MIC.checkFormat but over the first 30 lines: all lines ASCII, a
        /// [CNFG] line, a MIC FILE VERSION line, and a 17-token line after each [Image header read.
        /// The reader opens before the try, so a missing file throws to the caller.
        /// </summary>
        public static bool checkFormat(string filePath)
        {
            StreamReader reader = new StreamReader(filePath);
            int lineNo = 0;
            // Starts at 30, past the last index read, so the token test waits for an [Image line.
            int newstartLine = 30;
            bool formatCheck_OK = false;
            bool headCheck_OK = false;
            bool hasCONFIG = false;
            try
            {
                while (!reader.EndOfStream && (lineNo < 30))
                {
                    string str = reader.ReadLine();
                    if (!str.IsAsciiString())
                    {
                        return false;
                    }
                    if (str.ToUpper().StartsWith("[CNFG]"))
                    {
                        hasCONFIG = true;
                    }
                    if (str.ToUpper().StartsWith(Format_Check_string))
                    {
                        formatCheck_OK = true;
                    }
                    if (str.StartsWith("[Image"))
                    {
                        newstartLine = lineNo;
                    }
                    if (lineNo == (newstartLine + 1))
                    {
                        string[] strArray = str.Split(new char[] { ' ' });
                        if (strArray.Length != 0x11)
                        {
                            return false;
                        }
                        headCheck_OK = true;
                    }
                    lineNo++;
                }
            }
            catch (Exception ex)
            {
                ErrorManager.write("Exception: " + ex.ToString());
                return false;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
            return (headCheck_OK & formatCheck_OK && hasCONFIG);
        } 

        /// <summary>
        /// Fill first, then parse. OnConvertEnd fires once with the result, and on success
        /// SourcePath points at the written binary.
        /// </summary>
        public void convert()
        {
            bool success = false;
            if (this.createDefautBinFile())
            {
                if (this.startConvert())
                {
                    this._convertInfo.SourcePath = this._convertInfo.DestinationPath;
                    success = true;
                }
            }
            if (this.OnConvertEnd != null)
            {
                this.OnConvertEnd(success);
            }
        }

        /// <summary>
        /// Sets the flag polled between fill chunks and between parsed lines; the running stage
        /// stops at its next check and reports failure.
        /// </summary>
        public void cancelConvert()
        {
            this._cancelConverter = true;
        }

        /// <summary>
        /// Opens the destination with FileMode.Open, so createDefautBinFile must have created it.
        /// Returns true straight from the [End] line when the number of [Image headers equals IMAGE
        /// COUNT. Any other way out of the loop reports an error and returns false, and exceptions
        /// are reported by the catch. The finally block closes both streams in every case.
        /// </summary>
        private bool startConvert()
        {
            bool success = false;
            StreamReader sr = null;
            FileStream fs = null;
            string line;
            int icount = 0;
            int imageskip = 0;
            int start = 0;
            // Sixteen bytes of 0x01, written after every data line at 0x800 past that line's own
            // position.
            byte[] customizedChecksum_byte = new byte[] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
            ulong lineNo = 0;
            // Holds the 1-based number of the [CNFG] line; the configuration branch acts on the
            // line right after it.
            ulong startLine = 0x3e8;
            // Passed by value and never reassigned here, so check_length always receives Cancel.
            // With no Yes/No handler attached, any wrong-length token therefore stops the
            // conversion.
            DialogResult MboxResult = DialogResult.Cancel;
            bool isEND = false;
            bool isCONFIGAT = false;
            try
            {
                sr = new StreamReader(this._convertInfo.SourcePath);
                fs = new FileStream(this._convertInfo.DestinationPath, FileMode.Open, FileAccess.ReadWrite);
                fs.Position = 0L;
                if (!this._cancelConverter)
                {
                    while (!sr.EndOfStream)
                    {
                        line = sr.ReadLine();
                        string[] strArray = line.Split(new char[] { ' ' });
                        lineNo += 1L;
                        if (!line.IsAsciiString())
                        {
                            if (this.OnMessageBoxShowed != null)
                            {
                                this.OnMessageBoxShowed("File format error!");
                            }
                            this._cancelConverter = true;
                            break;
                        }
                        int index;
                        byte[] b;
                        if (line.ToUpper().StartsWith("IMAGE COUNT"))
                        {
                            index = line.IndexOf(": ");
                            // The text after ': ' is read as a decimal number; anything else
                            // throws into the catch.
                            icount = Convert.ToInt32(line.Substring(index + 2));
                        }
                        if (line.ToUpper().StartsWith("[CNFG]"))
                        {
                            startLine = lineNo;
                            isCONFIGAT = true;
                        }
                        if (lineNo == (startLine + ((ulong)1L)))
                        {
                            // Configuration record: the first token is a hex file offset, and each
                            // later token must decode to one byte, written in sequence from there.
                            fs.Position = Convert.ToInt64(strArray[0], 0x10);
                            index = 1;
                            while (index < strArray.Length)
                            {
                                byte[] bytesToWrite = strArray[index].HexStringToByteArray();
                                this._cancelConverter = check_length(bytesToWrite, lineNo, line, strArray[index], 1, MboxResult);
                                if (this._cancelConverter)
                                {
                                    break;
                                }
                                fs.Write(bytesToWrite.ToArray<byte>(), 0, bytesToWrite.Length);
                                index++;
                            }
                            // Written even when the token loop above broke on a bad token, since
                            // nothing between the two checks the flag.
                            b = new byte[] { 1, 1, 1, 1 };
                            fs.Position = (long)0x800;
                            fs.Write(b.ToArray<byte>(), 0, b.Length);
                            // Address plus four byte tokens is the only accepted shape; a wrong
                            // count is flagged after the bytes are already in the file.
                            if (strArray.Length != 5)
                            {
                                this._cancelConverter = show_message_box_convert_error(string.Format(Resources.DataContentError, lineNo, "[CNFG] Column Error"), this.OnMessageBoxShowed);
                            }
                        }
                        if (line.StartsWith("[Image"))
                        {
                            imageskip++;
                            int index3 = line.IndexOf("] ");
                            // The image number is the two characters just before '] ', read as
                            // decimal; for example [Image 02] gives 2.
                            start = Convert.ToInt32(line.Substring(index3 - 2, 2));
                            index3 = line.IndexOf(": ");
                            // Starts four characters after ': ', skipping the two that follow the
                            // separator; the result must decode to exactly four bytes.
                            string imageCRC = line.Substring(index3 + 4);
                            byte[] imageCRCbytes = imageCRC.HexStringToByteArray();
                            this._cancelConverter = check_length(imageCRCbytes, lineNo, line, imageCRC, 4, MboxResult);
                            if (this._cancelConverter)
                            {
                                break;
                            }
                            // Image N's block starts at 0x1000 * N and the checksum sits 0x400
                            // into it, so image 2 puts it at 0x2400. Image 0's checksum at 0x400
                            // shares the first block with the configuration marker at 0x800.
                            fs.Position = (long)(0x400 + (0x1000 * start));
                            fs.Write(imageCRCbytes.ToArray<byte>(), 0, imageCRCbytes.Length);
                        }
                        if (strArray.Length == 0x11)
                        {
                            // The address is relative to the current image's block: address 0x20
                            // in image 2 goes to 0x2020, and its marker to 0x2820. A 17-token line
                            // before any [Image header uses block 0.
                            fs.Position = Convert.ToInt64(strArray[0], 0x10) + (0x1000 * (start));
                            for (int iR = 1; iR < strArray.Length; iR++)
                            {
                                byte[] Bytes = strArray[iR].HexStringToByteArray();
                                // A true result leaves only the token loop; the marker below is
                                // still written, and the flag check at the bottom then ends the
                                // read loop.
                                this._cancelConverter = this.check_length(Bytes, lineNo, line, strArray[iR], 1, MboxResult);
                                if (this._cancelConverter)
                                {
                                    break;
                                }
                                fs.Write(Bytes.ToArray<byte>(), 0, Bytes.Length);
                            }
                            // Recomputed from the address rather than the stream position, so the
                            // marker lands 0x800 past the line's start even if the token loop
                            // stopped early.
                            fs.Position = Convert.ToInt64(strArray[0], 0x10) + (0x1000 * (start)) + 0x800L;
                            fs.Write(customizedChecksum_byte, 0, customizedChecksum_byte.Length);

                        }
                        if (line.StartsWith("[End]"))
                        {
                            isEND = true;
                            fs.Position = (long)0xf;
                            // Written as a single byte at 0xF; the cast keeps only the low eight
                            // bits in the default unchecked context, so 300 headers would store
                            // 44.
                            fs.WriteByte((byte)imageskip);
                            // Returning here skips the checks after the loop; the finally block
                            // still closes both streams.
                            if (imageskip == icount)
                            {
                                return true;
                            }
                            this._cancelConverter = show_message_box_convert_error(string.Format(Resources.DataContentError, lineNo, "Image Count Error"), this.OnMessageBoxShowed);
                            return false;
                        }
                        if (this._cancelConverter)
                        {
                            break;
                        }
                    }
                    // Reached only when no [End] line ended the method, so a file stopped by an
                    // earlier error also shows this message.
                    if (!isEND)
                    {
                        if (this.OnMessageBoxShowed != null)
                        {
                            this.OnMessageBoxShowed("End format Error");
                        }
                        this._cancelConverter = true;
                    }
                    else if (!isCONFIGAT)
                    {
                        if (this.OnMessageBoxShowed != null)
                        {
                            this.OnMessageBoxShowed("Config format Error");
                        }
                        this._cancelConverter = true;
                    }
                }
                if (!this._cancelConverter)
                {
                    success = true;
                }
            }
            catch (Exception exception)
            {
                if (this.OnMessageBoxShowed != null)
                {
                    this.OnMessageBoxShowed(Resources.CreateFileError + exception.ToString());
                }
                Debug.WriteLine("lineNo={0}", new object[] { lineNo });
                Debug.WriteLine(exception.ToString());
            }
            finally
            {
                if (sr != null)
                {
                    sr.Close();
                }
                if (fs != null)
                {
                    fs.Close();
                }
            }
            return success;
        }

        /// <summary>
        /// Creates or truncates the destination and fills LengthInByte bytes with UnusedByteValue
        /// in 1 MiB chunks; the BinaryWriter's encoding applies only to strings and chars, so the
        /// bytes go out unchanged. An open failure happens before the try and throws to convert's
        /// caller.
        /// </summary>
        private bool createDefautBinFile()
        {
            FileStream output = new FileStream(this._convertInfo.DestinationPath, FileMode.Create, FileAccess.Write);
            BinaryWriter bwEEPROM = new BinaryWriter(output, Encoding.Unicode);
            bool success = false;
            ulong lengthInByte = this._convertInfo.BufferInfo.LengthInByte;
            try
            {
                ulong bufferSizePerHandle = 0x100000L;
                byte[] bytesToWrite = new byte[bufferSizePerHandle];
                for (int i = 0; i < bytesToWrite.Length; i++)
                {
                    bytesToWrite[i] = this._convertInfo.UnusedByteValue;
                }
                for (ulong sizeWrited = 0L; (sizeWrited < lengthInByte) & !this._cancelConverter; sizeWrited += bufferSizePerHandle)
                {
                    // The final partial chunk is written byte by byte, so the file is exactly
                    // LengthInByte long.
                    if ((sizeWrited + bufferSizePerHandle) > lengthInByte)
                    {
                        for (ulong leftBytes = sizeWrited; leftBytes < lengthInByte; leftBytes++)
                        {
                            bwEEPROM.Write(this._convertInfo.UnusedByteValue);
                        }
                    }
                    else
                    {
                        bwEEPROM.Write(bytesToWrite, 0, bytesToWrite.Length);
                    }
                    if (this.OnConvertProgressChanged != null)
                    {
                        // Reports the share written before this chunk, so 100 is never sent: for
                        // 2.5 MiB the values are 0, 40 and 80. A zero length skips the loop and
                        // the division, leaving an empty file counted as success.
                        this.OnConvertProgressChanged((int)((sizeWrited * 100L) / lengthInByte));
                    }
                }
                // A cancel between chunks leaves a short file and returns false.
                if (!this._cancelConverter)
                {
                    success = true;
                }
            }
            catch (Exception exception)
            {
                if (this.OnMessageBoxShowed != null)
                {
                    this.OnMessageBoxShowed(Resources.ConvertFileError + exception.ToString());
                }
                Debug.Write(exception.ToString());
            }
            if (bwEEPROM != null)
            {
                bwEEPROM.Close();
            }
            if (output != null)
            {
                output.Close();
            }
            return success;
        }

        /// <summary>
        /// Always returns true so callers can assign the result straight to _cancelConverter; the
        /// message appears only if a handler is attached.
        /// </summary>
        private bool show_message_box_convert_error(string error_Message, Action<string> OnMessageBoxShowed)
        {
            if (OnMessageBoxShowed != null)
            {
                OnMessageBoxShowed(error_Message);
            }
            return true;
        }

        /// <summary>
        /// Returns true, meaning stop, when the decoded byte count differs from length and the
        /// Yes/No answer is No or Cancel, or when no handler is attached and MboxResult keeps the
        /// value passed in. Any other answer logs the line and returns false, so the caller goes on
        /// and writes the bytes as decoded. For example, a checksum decoding to three bytes against
        /// length 4 triggers the prompt. MboxResult is a value parameter, so the answer never
        /// reaches the caller.
        /// </summary>
        private bool check_length(byte[] bytesToWrite, ulong lineNo, string str, string data, int length, DialogResult MboxResult)
        {
            if (bytesToWrite.Length != length)
            {
                if (OnMessageBoxYesNoShowed != null)
                    MboxResult = this.OnMessageBoxYesNoShowed(string.Format("Line[{0}]: Data = {1}, not a WORD(2bytes), which is invalid. Will pass this line.\nContinue with Next Line?", lineNo, data));
                if (((MboxResult == DialogResult.No) || (MboxResult == DialogResult.Cancel)))
                {
                    return true;
                }
                else
                {
                    string errorMessage = string.Format("\n\t\t Format Incorrect(Invalid Data): Line[{0}]:[{1}]\n\t\tUser Pressed Yes, chose to continue using the file.", lineNo, str);
                    LogManager.write(errorMessage);
                    return false;
                }
            }
            return false;
        }
    }
}
