/*
 * Converts a text image file into a binary image on disk. The static checkFormat scans the first
 * 80 lines to decide whether a file fits this layout. convert first calls createDefautBinFile.
 * startConvert then opens the destination with FileMode.Open, so that file must already exist, and
 * patches it line by line. It writes one configuration record after [CNFG], a four-byte checksum
 * for each [Image NN] header and sixteen bytes for each 17-token data line, then at [End] a
 * bitmask of the image numbers seen. Problems are reported through OnMessageBoxShowed and recorded
 * in _cancelConverter, which ends the work early.
 */
namespace Ipe300Common
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using Ipe300Common.Properties;

    public class Infineon_MIC : XCF
    {
        /// <summary>
        /// Compared with StartsWith against upper-cased lines, so it has to stay in upper case for
        /// any line to match.
        /// </summary>
        private static string Format_Check_string = "MIC FILE VERSION";
        /// <summary>
        /// Doubles as the error flag: each validation failure in startConvert sets it, and once it
        /// is set the read loop stops and no success is reported. Being volatile, a write from
        /// another thread is seen by the running loop.
        /// </summary>
        private volatile bool _cancelConverter = false;
        private UserDataConvertInfo _convertInfo;

        public override event Action<int> OnConvertProgressChanged;
        public override event Action<bool> OnConvertEnd;
        public override event Action<string> OnMessageBoxShowed;

        public Infineon_MIC(UserDataConvertInfo convertInfo) : base(convertInfo)
        {
            this._convertInfo = convertInfo;
            // MaxAddress is static on XCF, so each new instance overwrites the value shared with
            // all others; here it becomes the output buffer length in bytes.
            XCF.MaxAddress = this._convertInfo.BufferInfo.LengthInByte;
        }

        /// <summary>
        /// True only if, within the first 80 lines, every line is ASCII, some line starts with
        /// [CNFG] and some with MIC FILE VERSION (both ignoring case), and the line after each
        /// [Image header read (case-sensitive) splits into exactly 17 tokens, with at least one
        /// such line inside the 80. The reader opens before the try, so a missing file throws to
        /// the caller instead of returning false.
        /// </summary>
        public static bool checkFormat(string filePath)
        {
            StreamReader reader = new StreamReader(filePath);
            int lineNo = 0;
            // Starts past the last index read (0 to 79), so the token test below cannot fire until
            // an [Image line is seen.
            int newstartLine = 80;
            bool formatCheck_OK = false;
            bool headCheck_OK = false;
            bool hasCONFIG = false;
            try
            {
                while (!reader.EndOfStream && (lineNo < 80))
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
                        // One address plus sixteen data tokens, one space apart; a double space
                        // adds an empty token and fails this test.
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
        /// Runs the two stages in order and raises OnConvertEnd once with the outcome, whichever
        /// stage fails.
        /// </summary>
        public override void convert()
        {
            bool success = false;
            if (this.createDefautBinFile())
            {
                if (this.startConvert())
                {
                    // From here on the converted binary, not the text file, is treated as the
                    // source.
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
        /// Returns true straight from the [End] line when the number of [Image headers equals the
        /// declared IMAGE COUNT. Every other way out reports a problem and returns false, and any
        /// exception is reported by the catch. Both streams are closed by the finally block in
        /// every case.
        /// </summary>
        private bool startConvert()
        {
            bool success = false;
            StreamReader sr = null;
            FileStream fs = null;
            string line;
            int icount = 0;
            // imageTempCount counts [Image headers for the final comparison, imageCount collects
            // one bit per image number, and start is the current image number that picks the 4 KiB
            // block for data lines.
            int imageTempCount = 0;
            int start = 0;
            int imageCount = 0;
            ulong lineNo = 0;
            // Holds the 1-based number of the [CNFG] line; the configuration branch acts on the
            // line right after it.
            ulong startLine = 0x3e8;
            // Never reassigned in this method, so each check_length call receives Cancel.
            DialogResult MboxResult = DialogResult.Cancel;
            bool isEND = false;
            bool isCONFIGAT = false;
            try
            {
                sr = new StreamReader(this._convertInfo.SourcePath);
                fs = new FileStream(this._convertInfo.DestinationPath, FileMode.Open, FileAccess.ReadWrite);
                fs.Position = 0L;
                // If cancellation was already requested, nothing is read and false is returned
                // because the flag is still set.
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
                        if (line.ToUpper().StartsWith("IMAGE COUNT"))
                        {
                            index = line.IndexOf(": ");
                            // The text after ': ' is read as a decimal number; anything else
                            // throws and ends the conversion through the catch.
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
                            // later token must decode to one byte, written one after another from
                            // there.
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
                            // A valid record is an address plus four byte tokens. The bytes are
                            // already written when this check flags a wrong count, and the loop
                            // stops at the bottom.
                            if (strArray.Length != 5)
                            {
                                this._cancelConverter = show_message_box_convert_error(string.Format(Resources.DataContentError, lineNo, "[CNFG] Column Error"), this.OnMessageBoxShowed);
                            }
                        }
                        if (line.StartsWith("[Image"))
                        {
                            imageTempCount++;
                            int index3 = line.IndexOf("] ");
                            // The image number is the two characters just before '] ', read as
                            // decimal; for example [Image 03] gives 3.
                            start = Convert.ToInt32(line.Substring(index3 - 2, 2));
                            index3 = line.IndexOf(": ");
                            // The checksum text starts four characters after ': ', skipping the
                            // two characters that follow the separator, and must decode to exactly
                            // four bytes.
                            string imageCRC = line.Substring(index3 + 4);
                            byte[] imageCRCbytes = imageCRC.HexStringToByteArray();
                            this._cancelConverter = check_length(imageCRCbytes, lineNo, line, imageCRC, 4, MboxResult);
                            if (this._cancelConverter)
                            {
                                break;
                            }
                            // Image N's block starts at 0x1000 * (N + 1), so block 0 holds no
                            // image data; the checksum sits 0x800 into the block, so image 3 puts
                            // it at 0x800 + 0x4000 = 0x4800.
                            fs.Position = (long)(0x800 + (0x1000 * (start + 1)));
                            fs.Write(imageCRCbytes.ToArray<byte>(), 0, imageCRCbytes.Length);
                            // Adds 2^start, which sets one bit per distinct image number: images 0
                            // and 3 give 1 + 8 = 9. A repeated number is added twice and carries
                            // into the next bit.
                            imageCount = (imageCount + ((int)Math.Pow(2.0, (double)start)));
                        }
                        // Any 17-token line is image data, including one before any [Image header,
                        // which then goes to image 0's block.
                        if (strArray.Length == 0x11)
                        {
                            // The hex address is relative to the current image's block: address
                            // 0x10 in image 2 is written at 0x10 + 0x3000 = 0x3010.
                            fs.Position = Convert.ToInt64(strArray[0], 0x10) + (0x1000 * (start + 1));
                            for (int iR = 1; iR < strArray.Length; iR++)
                            {
                                byte[] Bytes = strArray[iR].HexStringToByteArray();
                                this._cancelConverter = this.check_length(Bytes, lineNo, line, strArray[iR], 1, MboxResult);
                                if (this._cancelConverter)
                                {
                                    // This break leaves only the token loop; the flag check at the
                                    // bottom then ends the read loop.
                                    break;
                                }
                                fs.Write(Bytes.ToArray<byte>(), 0, Bytes.Length);
                            }
                        }
                        if (line.StartsWith("[End]"))
                        {
                            isEND = true;
                            // The bitmask is formatted as four hex digits (9 becomes 0009),
                            // decoded, and written at 0x800, ahead of image 0's block at 0x1000.
                            byte[] imageCountBytes = imageCount.ToString("X4").HexStringToByteArray();
                            fs.Position = (long)0x800;
                            fs.Write(imageCountBytes.ToArray<byte>(), 0, imageCountBytes.Length);
                            // Returning here skips the checks after the loop; the finally block
                            // still closes both streams.
                            if (imageTempCount == icount)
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
                // Catches failures such as a token that is not hex, an [Image line without '] ',
                // or an offset the stream rejects; success stays false.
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


    }
}
