/*
 * Turns three kinds of text configuration file into a fixed-size binary image. Each converter
 * class follows the same sequence: a static checkFormat inspects the file, then convert() fills
 * the destination with UnusedByteValue up to BufferInfo.LengthInByte and startConvert reopens that
 * file and patches bytes at offsets worked out from each parsed line. OnConvertEnd reports the
 * combined result, and on success SourcePath is replaced by DestinationPath. cancelConvert sets a
 * volatile flag that both phases poll. The TPS544C26 converter needs checkFormat to run first,
 * because it sets the static _BreakOutByte mode that startConvert reads.
 */
using System;
using System.IO;
using System.Globalization;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Diagnostics;
using Ipe300Common.Properties;

namespace Ipe300Common
{
    /// <summary>
    /// Implements IUserDataConverter for TPS544C26 CSV config files.
    /// </summary>
    public class TI_CSV_TPS544C26 : IUserDataConverter
    {
        /// <summary>
        /// Oldest creator version checkFormat accepts; a file whose creator version compares lower
        /// than this fails the check.
        /// </summary>
        private static readonly System.Version
        _Version_workable_FusionTool = new Version("7.0.0.0");
        /// <summary>
        /// Static, so every instance shares it, and the most recently constructed converter's
        /// buffer length is the value seen.
        /// </summary>
        public static ulong MaxAddress = 0;
        private UserDataConvertInfo _convertInfo;
        private List<TI_CSV_line> _blockWriteLines;

        /// <summary>
        /// Static state set by checkFormat and read by startConvert. It keeps its last value until
        /// a later checkFormat call finds a BreakOutBytes entry, so results depend on which file
        /// was checked last.
        /// </summary>
        private static bool _BreakOutByte = false;

        public event Action<int> OnConvertProgressChanged;
        public event Action<bool> OnConvertEnd;
        public event Action<string> OnMessageBoxShowed;
        public event Func<string, DialogResult> OnMessageBoxYesNoShowed;

        /// <summary>
        /// Set by checkFormat to the text between the first pair of parentheses on a device-ID
        /// comment line, e.g. "VERIFYING IC_DEVICE_ID (XYZ)" gives "XYZ".
        /// </summary>
        private static string _ModelAcquired = "";

        public List<TI_CSV_line> BlockWriteLines
        {
            get { return _blockWriteLines; }
        }

        static string[]
        _Family_TPS544C26 = new[]
        {
            "TPS544C26",
        };

        public TI_CSV_TPS544C26(UserDataConvertInfo convertInfo)
        {
            _convertInfo = convertInfo;

            MaxAddress = _convertInfo.BufferInfo.LengthInByte;
            var _usCultureTi = CultureInfo.InvariantCulture;
        }

        /// <summary>
        /// Check if the file is TI_CSV_TPS544C26 config file.
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static bool checkFormat(string filePath)
        {
            // The reader is opened before the try, so a missing or locked file throws straight to
            // the caller instead of returning false.
            StreamReader fileReader = new StreamReader(filePath);
            string currentLine;
            int maxCheckLineNo = 0;
            bool sig_format_csv = false;
            bool WorkableFusionSW = false;

            try
            {
                // The post-increment compares 0 through 19, so at most 20 lines are read.
                while (maxCheckLineNo++ < 20)
                {
                    currentLine = fileReader.ReadLine();
                    if (!Utility.IsAsciiString(currentLine))
                        continue;
                    if (currentLine == string.Empty || currentLine.Length == 0)
                        continue;
                    if (currentLine.StartsWith("Comment"))
                    {
                        string currentLineTrim = currentLine.Trim();
                        // Splitting on commas, semicolons and brackets with empty entries removed
                        // means "Comment,Format=CSV" yields ["Comment", "Format=CSV"]. A Comment
                        // line with only one field throws on splited[1], and the outer catch then
                        // ends the scan with whatever flags were already set.
                        string[] splited = currentLineTrim.Split(new string[] { ",", ";", "[", "]" }, StringSplitOptions.RemoveEmptyEntries);
                        // Upper-cased here, so every later comparison uses upper-case literals.
                        string ComSplitPrimary = splited[1].Trim().ToUpper();

                        if (ComSplitPrimary == "FORMAT=CSV")
                        {
                            // Fields are visited last to first. If a line holds several
                            // BreakOutBytes entries, the leftmost one is handled last and decides
                            // _BreakOutByte.
                            foreach (string splitElement
                                in splited.Reverse())
                            {
                                string splitElementTrim = splitElement.Trim().ToUpper();
                                if (splitElementTrim.Contains("DO NOT REMOVE THIS LINE IF YOU WANT TO IMPORT USING A FUSION TOOL"))
                                {
                                    sig_format_csv = true;
                                }
                                else if (splitElementTrim.StartsWith("BreakOutBytes".ToUpper()))
                                {
                                    // Any BreakOutBytes entry not ending in TRUE clears the flag,
                                    // so "BREAKOUTBYTES=FALSE" and a bare "BREAKOUTBYTES" both
                                    // select the normal parsing path.
                                    if (splitElementTrim.EndsWith("TRUE")) _BreakOutByte = true;
                                    else _BreakOutByte = false;
                                }
                            }
                        }
                        if (ComSplitPrimary.StartsWith("CREATOR:"))
                        {
                            if (ComSplitPrimary.Contains("Texas Instruments Fusion Digital Power Designer".ToUpper()))
                            {
                                string[] split = ComSplitPrimary.Split(new string[] { " ", "V" }, StringSplitOptions.RemoveEmptyEntries);
                                try
                                {
                                    System.Version version
                                        = new System.Version(split[split.Length - 1]);
                                    if (version >= _Version_workable_FusionTool)
                                    {
                                        WorkableFusionSW = true;
                                    }
                                    else if (sig_format_csv)
                                    {
                                        MessageBox.Show("File Generated from Version v" + version.ToString() + " of Fusion tool,\nwhich is too low, please generate from version above v" + _Version_workable_FusionTool.ToString());
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A creator version that cannot be parsed is logged and leaves
                                    // WorkableFusionSW false, so the file is rejected.
                                    ErrorManager.write(ex);
                                }

                            }

                        }
                        if (ComSplitPrimary.StartsWith("Verifying IC_DEVICE_ID".ToUpper()))
                        {
                            string[] split = ComSplitPrimary.Split(new String[] { "(", ")" }, StringSplitOptions.RemoveEmptyEntries);
                            if (split.Length > 1)
                            {
                                _ModelAcquired = split[1];
                            }
                        }


                    }
                }
                fileReader.Close();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("Exception:{0}", ex.ToString());
            }
            finally
            {
                if (fileReader != null)
                    fileReader.Close();
            }
            // Both the signature and an accepted creator version must have been seen within the
            // first 20 lines; the device ID does not affect the result.
            if (sig_format_csv == true
                && WorkableFusionSW == true
                )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Convert the config file to binary file, the source path must be existing config file.
        /// </summary>
        public void convert()
        {
            // The && short-circuits, so startConvert runs only after the blank image was fully
            // written. OnConvertEnd fires on both success and failure.
            bool convertResult = false;
            if (createDefautBinFile() == true
                && startConvert() == true)
            {
                // After a successful conversion the info object points at the binary, so later
                // steps read the image rather than the text file.
                _convertInfo.SourcePath = _convertInfo.DestinationPath;
                convertResult = true;
            }
            if (OnConvertEnd != null)
                OnConvertEnd(convertResult);
        }

        /// <summary>
        /// Volatile so a cancel from another thread is seen by the running loops. The flag is never
        /// cleared, so after one cancel every later convert on the same instance returns false.
        /// </summary>
        private volatile bool _cancelConverter = false;
        /// <summary>
        /// Cancel the converter.
        /// </summary>
        public void cancelConvert()
        {
            _cancelConverter = true;
        }

        /// <summary>
        /// Writes the register values of the source file into the destination binary file.
        /// </summary>
        /// <returns></returns>
        private bool startConvert()
        {
            // Applies each supported write command in the source file to the image that
            // createDefautBinFile already sized and filled.
            bool convertResult = false;
            StreamReader fileReader = null;
            FileStream fileStream = null;
            string currentLine;
            ulong lineNo = 0;
            DialogResult result = DialogResult.None;
            try
            {
                fileReader = new StreamReader(_convertInfo.SourcePath);
                // FileMode.Open needs the file to exist already, which is why convert calls
                // createDefautBinFile first.
                fileStream = new FileStream(_convertInfo.DestinationPath, FileMode.Open, FileAccess.ReadWrite);
                fileStream.Position = 0;

                // Replaced with a new empty list on every run, so BlockWriteLines never carries
                // lines over from an earlier conversion.
                _blockWriteLines = new List<TI_CSV_line>();

                if (_cancelConverter != true)
                {
                    while (fileReader.EndOfStream == false && _cancelConverter != true)
                    {
                        currentLine = fileReader.ReadLine();
                        lineNo++;
                        // The whole line is upper-cased before splitting, so all case labels must
                        // be upper-case. An empty line yields no fields, indexing splited[0]
                        // throws, and the catch fails the whole conversion.
                        string[] splited = currentLine.ToUpper().Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

                        if (_BreakOutByte != true)
                        {
                            switch (splited[0].Trim())
                            {
                                case @"BLOCKWRITE":
                                case @"I2CWRITE":
                                    {
                                        string tempSplit = "";
                                        // If the field has no 0X prefix, tempSplit stays empty.
                                        // Its length 0 passes the even-length test but fails the
                                        // six-digit test, so such a line goes to the skip prompt.
                                        if (splited[1].StartsWith("0X"))
                                        {
                                            tempSplit = splited[1].Substring(2);
                                        }
                                        // An odd digit count throws instead of prompting, so the
                                        // catch below ends the conversion with an error message.
                                        if (tempSplit.Length % 2 != 0)
                                        {
                                            throw new ArgumentException("WRITE Hex string length must be even.");
                                        }
                                        // Exactly six hex digits (three bytes) are expected. Any
                                        // other even length prompts the user to skip the line or
                                        // stop.
                                        if (tempSplit.Length != 6)
                                        {
                                            // Ask the user whether to continue after a "Line Format Error".
                                            if (OnMessageBoxYesNoShowed != null)
                                                result = OnMessageBoxYesNoShowed(String.Format(Resources.LineFormatError + "\n" + "Data count incorrect. This Line will be skipped." + "\n" + Resources.ContinueWithThisFile, lineNo, currentLine));

                                            // When nobody handles the prompt, result stays None
                                            // and the line is skipped as if Yes were chosen.
                                            if (result == DialogResult.No || result == DialogResult.Cancel)
                                            {
                                                _cancelConverter = true;
                                                // This break leaves only the switch. The loop stops
                                                // because _cancelConverter is now set, and
                                                // startConvert then returns false.
                                                break;
                                            }
                                            else
                                            {
                                                string LogFormatError3 = string.Format("\n\t\tTI_CSV(Fusion Digital Power Software) Format Incorrect:\n\t\tData corrupted(data count not even) at Line[{0}]:[{1}]\n\t\tUser Pressed Yes, chose to continue using the file.", lineNo, currentLine);
                                                LogManager.write(LogFormatError3);
                                            }
                                            break;
                                        }
                                        // For "0X123456" the bytes are [0x12, 0x34, 0x56]. The
                                        // first byte is ignored, 0x34 is the register and 0x56 the
                                        // value, so {0x56, 0x00} is written at offset 0x68 and the
                                        // marker 1 at 0x434.
                                        byte[] addressPart = Utility.HexStringToByteArray(tempSplit);
                                        byte addressStart = addressPart[1];
                                        byte[] writeContendCorrected = { addressPart[2], 0x00 };
                                        /*
                                         * Each written register is also marked with 1 at
                                         * its address + 0x400, so the flashing tools can
                                         * tell which registers were set.
                                         */
                                        byte[] LepingWeitingStart = { 1 };
                                        // Each register takes two bytes: the value then 0x00.
                                        // Register numbers 0x00–0xFF therefore map to offsets
                                        // 0x000–0x1FE, and the markers land in 0x400–0x4FF.
                                        setData(fileStream, addressStart * 2, writeContendCorrected);
                                        setData(fileStream, addressStart + 0x400, LepingWeitingStart);
                                    }
                                    break;
                                // These commands, and any command not listed, are accepted and
                                // leave the image unchanged.
                                case "COMMENT":
                                    break;

                                case "WRITEWORD":
                                    break;
                                case "BLOCKREAD":
                                    break;
                                case "READBYTE":
                                    break;
                                case "READWORD":
                                    break;
                                case "BLOCKPROCESSCALL":
                                    break;
                                case "RESET":
                                    break;
                                case "PAUSE":
                                    break;
                                case "WRITEBYTE":
                                    break;
                            }
                        }
                        else
                        {
                            // BreakOutBytes mode handles only I2CWRITE. It has no length check, no
                            // prompt and no 0x400 marker, but uses the same two-byte slot layout.
                            switch (splited[0].Trim())
                            {
                                case @"I2CWRITE":
                                    string tempSplit = "";
                                    if (splited[1].StartsWith("0X"))
                                    {
                                        tempSplit = splited[1].Substring(2);
                                    }

                                    byte[] addressPart = Utility.HexStringToByteArray(tempSplit);
                                    byte addressStart = addressPart[1];
                                    byte[] writeContendCorrected = { addressPart[2], 0x00 };
                                    setData(fileStream, Convert.ToInt64(addressStart * 2), writeContendCorrected);

                                    break;
                                case @"Comment":
                                    break;
                                case @"I2CREAD":
                                    break;
                            }
                        }
                    }
                }

                // A user "No" or a cancelConvert call during the loop makes this return false even
                // though some bytes were already written.
                if (_cancelConverter != true)
                    convertResult = true;
            }
            catch (Exception ex)
            {
                // Any parse or I/O failure is reported through the message event and returns false
                // rather than propagating.
                if (OnMessageBoxShowed != null)
                    OnMessageBoxShowed(Resources.CreateFileError + ex.ToString());
                System.Diagnostics.Debug.WriteLine("lineNo={0}",
                    lineNo);
                System.Diagnostics.Debug.WriteLine(ex.ToString());
            }
            finally
            {
                if (fileReader != null)
                    fileReader.Close();
                if (fileStream != null)
                    fileStream.Close();
            }
            return convertResult;
        }

        /// <summary>
        /// Create the default bin file that is fill with specific unused byte.
        /// </summary>
        /// <returns></returns>
        private bool createDefautBinFile()
        {
            // FileMode.Create truncates an existing file, so every conversion starts from a fresh
            // image. The Unicode encoding only affects character writes, and none happen here.
            FileStream targetFileStream = new FileStream(_convertInfo.DestinationPath, FileMode.Create, FileAccess.Write);
            BinaryWriter fileCreator = new BinaryWriter(targetFileStream, Encoding.Unicode);
            bool convertResult = false;
            ulong bufferSize_bytes = _convertInfo.BufferInfo.LengthInByte;
            try
            {
                // Fills in 1 MiB chunks, with a byte-by-byte tail. For LengthInByte 0x180000, the
                // first pass writes 1 MiB and reports 0%, the second writes the remaining 0x80000
                // bytes and reports 66%, and writeCount 2 MiB ends the loop.
                ulong incStep = (ulong)(1024 * 1024);
                byte[] buffer = new byte[incStep];
                ulong writeCount = 0;
                for (int i = 0; i < buffer.Length; i++)
                    buffer[i] = _convertInfo.UnusedByteValue;
                while (writeCount < bufferSize_bytes
                    && _cancelConverter != true)
                {
                    if (writeCount + incStep <= bufferSize_bytes)
                    {
                        fileCreator.Write(buffer, 0, buffer.Length);
                    }
                    else
                    {
                        for (ulong i = writeCount; i < bufferSize_bytes; i++)
                            fileCreator.Write(_convertInfo.UnusedByteValue);
                    }

                    if (OnConvertProgressChanged != null)
                        OnConvertProgressChanged((int)((writeCount * 100) / bufferSize_bytes));
                    writeCount += incStep;
                }
                if (_cancelConverter != true)
                    convertResult = true;
            }
            catch (Exception ex)
            {
                if (OnMessageBoxShowed != null)
                    OnMessageBoxShowed(Resources.ConvertFileError + ex.ToString());
                Debug.Write(ex.ToString());
            }

            // Cleanup runs after the try rather than in a finally. An exception while opening the
            // stream before the try leaves this method without returning false.
            if (fileCreator != null)
                fileCreator.Close();
            if (targetFileStream != null)
                targetFileStream.Close();

            return convertResult;
        }

        /// <summary>
        /// Seeks to the absolute offset and writes. An offset beyond the current length grows the
        /// file, with FileStream filling the gap with zeros.
        /// </summary>
        private void setData(FileStream targetFileStream, long address, byte[] data)
        {
            targetFileStream.Position = address;
            targetFileStream.Write(data, 0, data.Length);
        }
    }


    /// <summary>
    /// Implements IUserDataConverter for verify code CSV files.
    /// </summary>
    public class TI_CSV_Verify_Code : IUserDataConverter
    {
        private UserDataConvertInfo _convertInfo;

        public event Action<int> OnConvertProgressChanged;
        public event Action<bool> OnConvertEnd;
        public event Action<string> OnMessageBoxShowed;
        public event Func<String, DialogResult> OnMessageBoxYesNoShowed;


        public TI_CSV_Verify_Code(UserDataConvertInfo convertInfo)
        {
            _convertInfo = convertInfo;
        }

        /// <summary>
        /// Check if the file is config file.
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static bool checkFormat(string filePath)
        {
            // Accepts the file only if its first line, trimmed, equals the header exactly. The
            // comparison is case-sensitive and ignores all later lines.
            StreamReader fileReader = new StreamReader(filePath);
            try
            {
                string currentLine;
                currentLine = fileReader.ReadLine();
                if (!Utility.IsAsciiString(currentLine))
                    return false;
                string formatCheck = "Offset,Register Name,ASCII Value";
                if (currentLine.Trim() == formatCheck)
                {
                    fileReader.Close();
                    return true;
                }
                fileReader.Close();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("Exception:{0}", ex.ToString());
            }
            finally
            {
                if (fileReader != null)
                    fileReader.Close();
            }
            return false;
        }

        /// <summary>
        /// Convert the config file to binary file, the source path must be existing config file.
        /// </summary>
        public void convert()
        {
            bool convertResult = false;
            if (createDefautBinFile() == true
                && startConvert() == true)
            {
                _convertInfo.SourcePath = _convertInfo.DestinationPath;
                convertResult = true;
            }
            if (OnConvertEnd != null)
                OnConvertEnd(convertResult);
        }

        private volatile bool _cancelConverter = false;
        /// <summary>
        /// Cancel the converter.
        /// </summary>
        public void cancelConvert()
        {
            _cancelConverter = true;
        }

        /// <summary>
        /// Writes one 4-byte value per data row into consecutive slots that start at a fixed offset
        /// in the image.
        /// </summary>
        private bool startConvert()
        {
            bool convertResult = false;
            StreamReader fileReader = null;
            FileStream writer = null;
            string currentLine;
            long lineNo = 0;
            long startLineAddress = 184288;
            try
            {
                fileReader = new StreamReader(_convertInfo.SourcePath);
                writer = new FileStream(_convertInfo.DestinationPath, FileMode.Open, FileAccess.ReadWrite);
                // Re-checks the header by opening the source a second time while fileReader is
                // still open. On failure it reports Line[0] and returns false.
                if (checkFormat(_convertInfo.SourcePath) == false)
                {
                    if (OnMessageBoxShowed != null)
                        OnMessageBoxShowed(Resources.FileFormatError + "Line[" + lineNo + "]");
                    return false;
                }

                if (_cancelConverter != true)
                {
                    while (fileReader.EndOfStream == false && _cancelConverter != true)
                    {
                        currentLine = fileReader.ReadLine();
                        writer.Position = startLineAddress + (lineNo - 1) * 4;
                        lineNo++;
                        if (lineNo <= 1)
                        {
                            continue;
                        }
                        // Splitting on commas without dropping empty entries means a row must have
                        // exactly three fields. A blank row, or a name that contains a comma,
                        // stops the conversion with a format error.
                        string[] splited = currentLine.ToUpper().Split(',');
                        string tempSplit = "";
                        if (splited.Length == 3)
                        {
                            // Every "0X" is stripped after upper-casing. The bytes are written in
                            // reverse order, so "0x12345678" is stored as 78 56 34 12.
                            tempSplit = splited[2].Trim().Replace("0X", "");
                            byte[] arryFourBytes = Utility.HexStringToByteArray(tempSplit);
                            writer.Write(arryFourBytes.Reverse().ToArray(), 0, arryFourBytes.Length);
                        }
                        else
                        {
                            if (OnMessageBoxShowed != null)
                                OnMessageBoxShowed(Resources.FileFormatError + "Line[" + lineNo + "]");
                            return false;
                        }
                    }
                }

                if (_cancelConverter != true)
                    convertResult = true;
            }
            catch (Exception ex)
            {
                if (OnMessageBoxShowed != null)
                    OnMessageBoxShowed("lineNo={0} " + lineNo + Resources.CreateFileError + ex.ToString());
                System.Diagnostics.Debug.WriteLine("lineNo={0}",
                    lineNo);
                System.Diagnostics.Debug.WriteLine(ex.ToString());
            }
            finally
            {
                if (fileReader != null)
                    fileReader.Close();
                if (writer != null)
                    writer.Close();
            }
            return convertResult;
        }



        /// <summary>
        /// Create the default bin file that is fill with specific unused byte.
        /// </summary>
        /// <returns></returns>
        private bool createDefautBinFile()
        {
            // When the destination already exists and the unused byte is DontCare, the existing
            // content is kept, the fill is skipped and no progress events fire.
            if (File.Exists(_convertInfo.DestinationPath))
                if (_convertInfo.UnusedByte == FileUnusedByte.DontCare)
                    return true;
            FileStream targetFileStream = new FileStream(_convertInfo.DestinationPath, FileMode.Create, FileAccess.Write);
            BinaryWriter fileCreator = new BinaryWriter(targetFileStream, Encoding.Unicode);
            bool convertResult = false;
            ulong bufferSize_bytes = _convertInfo.BufferInfo.LengthInByte;
            try
            {
                // Same 1 MiB chunked fill and progress reporting as the other converters' image
                // creation.
                ulong incStep = (ulong)(1024 * 1024);
                byte[] buffer = new byte[incStep];
                ulong writeCount = 0;
                for (int i = 0; i < buffer.Length; i++)
                    buffer[i] = _convertInfo.UnusedByteValue;
                while (writeCount < bufferSize_bytes
                    && _cancelConverter != true)
                {
                    if (writeCount + incStep <= bufferSize_bytes)
                    {
                        fileCreator.Write(buffer, 0, buffer.Length);
                    }
                    else
                    {
                        for (ulong i = writeCount; i < bufferSize_bytes; i++)
                            fileCreator.Write(_convertInfo.UnusedByteValue);
                    }

                    if (OnConvertProgressChanged != null)
                        OnConvertProgressChanged((int)((writeCount * 100) / bufferSize_bytes));
                    writeCount += incStep;
                }
                if (_cancelConverter != true)
                    convertResult = true;
            }
            catch (Exception ex)
            {
                if (OnMessageBoxShowed != null)
                    OnMessageBoxShowed(Resources.ConvertFileError + ex.ToString());
                Debug.Write(ex.ToString());
            }

            if (fileCreator != null)
                fileCreator.Close();
            if (targetFileStream != null)
                targetFileStream.Close();

            return convertResult;
        }

    }


    /// <summary>
    /// Settings and constants for TI Fusion type 01 devices.
    /// </summary>
    public static class TI_FUSION_TYPE01
    {
        public class Settings
        {
            /// <summary>
            /// Created empty by the Settings constructor, so callers can add entries without null
            /// checks.
            /// </summary>
            public Dictionary<int, Tuple<int, byte[]>> USER_DATA;
            public Dictionary<int, byte[]> VOUT_MAX;

            public Settings()
            {
                USER_DATA = new Dictionary<int, Tuple<int, byte[]>>();
                VOUT_MAX = new Dictionary<int, byte[]>();
            }
        }

        /// <summary>
        /// Null until something assigns TI_fusion_T01. The property only gets and sets this field
        /// and creates no default.
        /// </summary>
        static internal Settings _TI_fusion_type01;

        public static Settings TI_fusion_T01
        {
            get { return _TI_fusion_type01; }

            set { _TI_fusion_type01 = value; }
        }

        //用户关心的内容 (二进制)       
        public static readonly int USER_DATA_TOTAL = 13;
        /// <summary>
        /// USER_DATA_TOTAL, USER_DATA_BYTES, VOUT_MAX_TOTAL and VOUT_MAX_BYTES are readonly, so
        /// they can only be set at type initialisation.
        /// </summary>
        public static readonly int USER_DATA_BYTES = 6;
        public static readonly int VOUT_MAX_TOTAL = 2;
        public static readonly int VOUT_MAX_BYTES = 2;
        //额外区分的条件设置
        public static readonly string[] TI_TPS_TYPE01_compliance_device = new[] { "SN1701022RSBR", "SN1701021RSLT", "SN1701022RSBT" };
        /// <summary>
        /// Not readonly, so both the array reference and its elements can be replaced at run time.
        /// </summary>
        public static string[] TYPE01_PartIDs = new[] {
                 "TPS53679"
                ,"TPS53659"
                ,"TPS53622"
                ,"TPS53678"
                ,"TPS53658"
                ,"TPS53655"
                ,"TPS53681"
                };
        //在搜索完hex文件后应当有的固定值
        public static readonly int USER_DATA_00_offset = 0xB0;
        public static readonly int VOUT_MAX_ADDRESS = 36;
    }

    /// <summary>
    /// Implements IUserDataConverter for TPS695X address=value files.
    /// </summary>
    public class TI_TPS695X_Binary : IUserDataConverter
    {
        private UserDataConvertInfo _convertInfo;

        public event Action<int> OnConvertProgressChanged;
        public event Action<bool> OnConvertEnd;
        public event Action<string> OnMessageBoxShowed;
        public event Func<String, DialogResult> OnMessageBoxYesNoShowed;


        public TI_TPS695X_Binary(UserDataConvertInfo convertInfo)
        {
            _convertInfo = convertInfo;
        }

        /// <summary>
        /// Check if the file is config file.
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static bool checkFormat(string filePath)
        {
            // Reads at most 20 lines. Any non-ASCII line rejects the file. A line without '='
            // makes splited[1] throw, which the catch turns into false.
            StreamReader fileReader = new StreamReader(filePath);
            int maxTestLine = 20;
            int i = 0;
            bool splitFlag = false;
            bool headCheck = false;

            // Matches a whole string that is hex digits with an optional 0x/0X prefix, so both
            // "0x3000" and "3000" pass, while "30 00" and "G1" fail.
            string regString = @"\A\b(0[xX])?[0-9a-fA-F]+\b\Z";
            try
            {
                while (fileReader.EndOfStream == false && i < maxTestLine)
                {
                    string currentLine = fileReader.ReadLine();
                    if (!Utility.IsAsciiString(currentLine))
                        return false;
                    if (currentLine.Contains("="))
                        splitFlag = true;
                    string[] splited = currentLine.Split('=');
                    if (Regex.IsMatch(splited[0].Trim(), regString)
                        && Regex.IsMatch(splited[1].Trim(), regString))
                        headCheck = true;
                    i++;
                }
            }
            catch (Exception ex)
            {
                ErrorManager.write("Exception: " + ex.ToString());
                return false;
            }
            finally
            {
                if (fileReader != null)
                    fileReader.Close();
            }
            // Both flags are set by the same lines, so in practice this is true once any checked
            // line has a hex key and a hex value on either side of '='.
            return splitFlag && headCheck;
        }

        /// <summary>
        /// Convert the config file to binary file, the source path must be existing config file.
        /// </summary>
        public void convert()
        {
            bool convertResult = false;
            if (createDefautBinFile() == true
                && startConvert() == true)
            {
                _convertInfo.SourcePath = _convertInfo.DestinationPath;
                convertResult = true;
            }
            if (OnConvertEnd != null)
                OnConvertEnd(convertResult);
        }

        private volatile bool _cancelConverter = false;
        /// <summary>
        /// Cancel the converter.
        /// </summary>
        public void cancelConvert()
        {
            _cancelConverter = true;
        }

        /// <summary>
        /// Applies each address=value line to the image, remapping some address ranges into low
        /// offsets first.
        /// </summary>
        private bool startConvert()
        {
            bool convertResult = false;
            StreamReader fileReader = null;
            FileStream fileStream = null;
            string currentLine;
            ulong lineNo = 0;
            long hexAddress = 0;
            try
            {
                fileReader = new StreamReader(_convertInfo.SourcePath);
                fileStream = new FileStream(_convertInfo.DestinationPath, FileMode.Open, FileAccess.ReadWrite);
                if (_cancelConverter != true)
                {
                    // The loop condition does not test cancellation. The check at the bottom of
                    // each pass stops the loop, so a cancel takes effect after the current line.
                    while (fileReader.EndOfStream == false)
                    {
                        currentLine = fileReader.ReadLine();
                        string[] splited = currentLine.Split('=');
                        lineNo++;

                        if (!Utility.IsAsciiString(currentLine))
                        {
                            if (OnMessageBoxShowed != null)
                                OnMessageBoxShowed(Resources.FileFormatError);
                            _cancelConverter = true;
                            break;
                        }

                        // Lines without exactly one '=' are ignored silently.
                        if (splited.Length == 2)
                        {
                            // Convert.ToInt64 with base 16 accepts an optional 0x prefix, so
                            // "0x3010" and "3010" both parse to 0x3010.
                            hexAddress = Convert.ToInt64(splited[0].Trim(), 16);
                            // 0x3000–0x32FF shifts down by 0x2D00 (11520) to 0x300–0x5FF, e.g.
                            // 0x3010 becomes 0x310.
                            if (hexAddress >= 0x3000 && hexAddress < 0x3300)
                            {
                                //parse for TPS695X
                                hexAddress = hexAddress - 11520;
                            }
                            else if (hexAddress >= 0x400 && hexAddress < 0x4FF)
                            {
                                //parse for TPS1689
                                hexAddress = hexAddress - 0x200;
                            }
                            else if (hexAddress >= 0x200)
                            {
                                // Other addresses at or above 0x200 set the cancel flag. That line
                                // is still written at its raw address before the check below ends
                                // the loop, and startConvert returns false.
                                if (OnMessageBoxShowed != null)
                                    OnMessageBoxShowed("Line[" + lineNo + "]" + Resources.FileFormatError);
                                _cancelConverter = true;
                            }

                            fileStream.Position = hexAddress;
                            // The value is parsed as a number and reformatted as at least two hex
                            // digits, then written big-endian. "0x5" becomes [0x05] and "0x1A2B"
                            // becomes [0x1A, 0x2B].
                            long writeContent = Convert.ToInt64(splited[1].Trim(), 16);
                            byte[] writeContentBytes = Utility.HexStringToByteArray(writeContent.ToString("X2"));
                            fileStream.Write(writeContentBytes, 0, writeContentBytes.Length);
                        }
                        if (_cancelConverter)
                        {
                            break;
                        }
                    }
                }

                if (_cancelConverter != true)
                    convertResult = true;
            }
            catch (Exception ex)
            {
                // A parse failure reports the line number and returns false, which leaves any
                // bytes already written in the image.
                if (OnMessageBoxShowed != null)
                    OnMessageBoxShowed("Line[" + lineNo + "]" + Resources.FileFormatError + ex.ToString());
                System.Diagnostics.Debug.WriteLine("lineNo={0}",
                    lineNo);
                System.Diagnostics.Debug.WriteLine(ex.ToString());
            }
            finally
            {
                if (fileReader != null)
                    fileReader.Close();
                if (fileStream != null)
                    fileStream.Close();
            }
            return convertResult;
        }

        /// <summary>
        /// Create the default bin file that is fill with specific unused byte.
        /// </summary>
        /// <returns></returns>
        private bool createDefautBinFile()
        {
            // Same truncate-and-fill as the other converters, so the image always starts at the
            // full buffer length filled with UnusedByteValue.
            FileStream targetFileStream = new FileStream(_convertInfo.DestinationPath, FileMode.Create, FileAccess.Write);
            BinaryWriter fileCreator = new BinaryWriter(targetFileStream, Encoding.Unicode);
            bool convertResult = false;
            ulong bufferSize_bytes = _convertInfo.BufferInfo.LengthInByte;
            try
            {
                ulong incStep = (ulong)(1024 * 1024);
                byte[] buffer = new byte[incStep];
                ulong writeCount = 0;
                for (int i = 0; i < buffer.Length; i++)
                    buffer[i] = _convertInfo.UnusedByteValue;
                while (writeCount < bufferSize_bytes
                    && _cancelConverter != true)
                {
                    if (writeCount + incStep <= bufferSize_bytes)
                    {
                        fileCreator.Write(buffer, 0, buffer.Length);
                    }
                    else
                    {
                        for (ulong i = writeCount; i < bufferSize_bytes; i++)
                            fileCreator.Write(_convertInfo.UnusedByteValue);
                    }

                    if (OnConvertProgressChanged != null)
                        OnConvertProgressChanged((int)((writeCount * 100) / bufferSize_bytes));
                    writeCount += incStep;
                }
                if (_cancelConverter != true)
                    convertResult = true;
            }
            catch (Exception ex)
            {
                if (OnMessageBoxShowed != null)
                    OnMessageBoxShowed(Resources.ConvertFileError + ex.ToString());
                Debug.Write(ex.ToString());
            }

            if (fileCreator != null)
                fileCreator.Close();
            if (targetFileStream != null)
                targetFileStream.Close();

            return convertResult;
        }
    }
}
