/*
 * Converts a second text layout, recognised by a //XV marker and a [CONFIGURATION DATA] section,
 * into a binary image. convert first calls createDefautBinFile, which writes the destination at
 * its full length filled with UnusedByteValue. startConvert then reopens that file and writes each
 * data line's bytes, reversed per token, into 0x400-byte image slots, plus the configuration
 * checksum at 0x28000. cancelConvert and every validation failure set the same _cancelConverter
 * flag, which stops both stages, and the outcome is raised through OnConvertEnd.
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

    internal class Infineon_MIC2 : IUserDataConverter
    {
        /// <summary>
        /// Matched with Contains against upper-cased lines, so it has to stay upper case.
        /// </summary>
        private static string Format_Check_string = "//XV";
        private volatile bool _cancelConverter = false;
        private UserDataConvertInfo _convertInfo;

        public event Action<int> OnConvertProgressChanged;
        public event Action<bool> OnConvertEnd;
        public event Action<string> OnMessageBoxShowed;
        public event Func<string, DialogResult> OnMessageBoxYesNoShowed;

        /// <summary>
        /// Leaves _convertInfo null, so convert needs an instance made with the other constructor;
        /// checkFormat is static and needs neither.
        /// </summary>
        public Infineon_MIC2()
        {

        }

        public Infineon_MIC2(UserDataConvertInfo convertInfo)
        {

            this._convertInfo = convertInfo;
        }

        /// <summary>
        /// True only if, within the first 20 lines, every line is ASCII and the texts
        /// [CONFIGURATION DATA] and //XV each appear anywhere in some line, ignoring case. The
        /// reader opens before the try, so a missing file throws to the caller instead of returning
        /// false.
        /// </summary>
        public static bool checkFormat(string filePath)
        {
            StreamReader reader = new StreamReader(filePath);
            int lineNo = 0;
            bool formatCheck_OK = false;
            bool hasCONFIG = false;
            try
            {
                while (!reader.EndOfStream && (lineNo < 20))
                {
                    string str = reader.ReadLine();
                    if (!str.IsAsciiString())
                    {
                        return false;
                    }
                    if (str.ToUpper().Contains("[CONFIGURATION DATA]"))
                    {
                        hasCONFIG = true;
                    }
                    if (str.ToUpper().Contains(Format_Check_string))
                    {
                        formatCheck_OK = true;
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
            return (formatCheck_OK && hasCONFIG); 
        }


        /// <summary>
        /// Fill first, then parse. OnConvertEnd is raised once with the result, and on success
        /// SourcePath is switched to the binary just written.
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
        /// Sets the flag that is polled between fill chunks and between parsed lines; the running
        /// stage stops at its next check and reports failure.
        /// </summary>
        public void cancelConvert()
        {
            this._cancelConverter = true;
        }

        /// <summary>
        /// Requires the destination to exist, since it is opened with FileMode.Open. Reaching [End]
        /// does not stop reading: the rest of the file is still processed, and the end and checksum
        /// checks run after the loop.
        /// </summary>
        private bool startConvert()
        {
            bool success = false;
            StreamReader sr = null;
            FileStream fs = null;
            string line;
            string CONFcsData = "";
            // Counts lines starting with '000 ', each taken as the start of the next image; image
            // n (counting from 1) is written at 0x400 * (n - 1).
            int imageskipCount = 0;
            ulong lineNo = 0;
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
                        lineNo += 1;
                        if (!line.IsAsciiString())
                        {
                            if (this.OnMessageBoxShowed != null)
                            {
                                this.OnMessageBoxShowed("File format error!");
                            }
                            this._cancelConverter = true;
                            break;
                        }
                        if (line.ToUpper().StartsWith("CONFIGURATION CHECKSUM :"))
                        {
                            int index = line.IndexOf(": ");
                            // The checksum text starts four characters after ': ', skipping the
                            // two characters that follow the separator, and goes to the fixed
                            // offset 0x28000 whatever its length.
                            CONFcsData = line.Substring(index + 4);
                            byte[] CONFcsList = CONFcsData.HexStringToByteArray();
                            fs.Position = (long)0x28000;
                            fs.Write(CONFcsList.ToArray<byte>(), 0, CONFcsList.Length);
                            isCONFIGAT = true;
                        }
                        // Checked before the data branch, so an image's first line already uses
                        // the new slot: the first '000 ' line makes the count 1 and the offset 0.
                        if (line.StartsWith("000 "))
                        {
                            imageskipCount++;
                        }
                        // A data line is any line whose first token parses as hex in the range 0
                        // to 0x3F0.
                        if (isHeadFormat(strArray[0]))
                        {
                            // Too many columns only sets the flag; this line's bytes are still
                            // written before the loop stops at the bottom.
                            if (strArray.Length > 5)
                            {
                                if (OnMessageBoxShowed != null)
                                {
                                    OnMessageBoxShowed("Data Column format Error");
                                }
                                _cancelConverter = true;
                            }
                            // For example, address 0x010 in the second image goes to 0x10 + 0x400
                            // = 0x410. A data line before any '000 ' line gives a negative
                            // position, which FileStream rejects with an exception handled by the
                            // catch.
                            fs.Position = Convert.ToInt64(strArray[0], 16) + (0x400 * (imageskipCount - 1));
                            for (int iR = 1; iR < strArray.Length; iR++)
                            {
                                byte[] Bytes = strArray[iR].HexStringToByteArray();
                                // Each token's decoded bytes are written in reverse order; token
                                // lengths are not checked here.
                                fs.Write(Bytes.Reverse().ToArray(), 0, Bytes.Length);
                            }
                        }
                        if (line.StartsWith("[End]"))
                        {
                            // Only marks that the end was seen; the loop keeps reading to the end
                            // of the file.
                            isEND = true;
                        }
                        if (this._cancelConverter)
                        {
                            break;
                        }
                    }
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
        /// in 1 MiB chunks. The BinaryWriter's encoding applies only to strings and chars, so these
        /// bytes go out unchanged. Opening happens before the try, so an open failure throws to
        /// convert's caller.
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
                    // The last, shorter chunk is written one byte at a time, so the file ends
                    // exactly at LengthInByte.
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
                        // 2.5 MiB the values are 0, 40 and 80. With LengthInByte zero the loop
                        // never runs, no division happens, and the empty file counts as success.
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
        /// Base 16 parsing also accepts a 0x prefix, and values with the top bit set come out
        /// negative, so FFFFFFFF is -1 and rejected. Text that fails to parse returns false.
        /// </summary>
        private bool isHeadFormat(string str)
        {
            try
            {
                int num = Convert.ToInt32(str, 0x10);
                if ((num >= 0) && (num <= 0x3f0))
                {
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }
    }
}
