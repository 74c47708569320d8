/*
 * Converts a tab-separated text table of page, word and data rows into a binary image. convert
 * first fills the destination with the unused byte value up to the buffer length, then
 * startConvert writes each row's 16-bit data word at its byte offset in reversed byte order and
 * publishes the sorted offsets in a static list. checkFormat is a separate static probe over the
 * first rows. Events report progress and the final result, and ask the user yes or no about bad
 * rows; cancelConvert sets a flag that every loop checks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Ipe300Common.Properties;

namespace Ipe300Common
{
    /// <summary>
    /// Converts the tab-separated MPS text table of word data: rows of 7 fields (8 with a width
    /// tag) where field 1 is the page, field 2 the word address and field 5 the data word, all in
    /// hex; the word goes to page * 512 + word * 2, low byte first. "END" ends the table. Base of
    /// the MPS variants, which reuse the blank image and the format check.
    /// </summary>
    public class MPS_TXT : IUserDataConverter
    {
        /// <summary>
        /// Image length in bytes, set by every constructor.
        /// </summary>
        public static ulong MaxAddress = 0;

        /// <summary>
        /// Sorted byte offsets written by the last conversion.
        /// </summary>
        public static List<int> Address_toWrite_list { get; set; }

        /// <summary>
        /// Holds the source and destination paths, the buffer length and the unused byte value; a
        /// successful convert repoints SourcePath to the destination, so the converted image
        /// becomes the source afterwards.
        /// </summary>
        private UserDataConvertInfo _convertInfo;
        /// <summary>
        /// Volatile so that a cancelConvert call from another thread is seen by the running loops;
        /// the shown code only ever sets it to true, so a cancelled instance stops at once on any
        /// later convert.
        /// </summary>
        private volatile bool _cancelConverter = false;

        /// <summary>
        /// Every event is optional; each raise is guarded by a null check.
        /// </summary>
        public virtual event Action<int> OnConvertProgressChanged;
        public virtual event Action<bool> OnConvertEnd;
        public virtual event Action<string> OnMessageBoxShowed;
        public virtual event Func<string, DialogResult> OnMessageBoxYesNoShowed;

        public MPS_TXT(UserDataConvertInfo convertInfo)
        {
            _convertInfo = convertInfo;
            // Because MaxAddress is static, the most recently constructed instance sets it for all
            // of them.
            MaxAddress = _convertInfo.BufferInfo.LengthInByte;
        }

        /// <summary>
        /// Word address whose consecutive rows form one block written at rising words from the
        /// first row's offset, or -1 for none.
        /// </summary>
        protected virtual int BlockWord
        {
            // The base class returns -1, which no parsed word can equal, because words are read
            // from hex text and are never negative; this turns block chaining off.
            get { return -1; }
        }

        /// <summary>
        /// Checks at most 10 rows: an optional header line ("Device Address ..."), then rows of 7
        /// or 8 tab-separated fields with hex page, word and data fields, up to "END".
        /// </summary>
        public static bool checkFormat(string filePath)
        {
            // Opened before the try block, so an error opening the file propagates to the caller
            // instead of returning false.
            StreamReader fileStream = new StreamReader(filePath);
            int iLine = 0;
            bool headerAllowed = true;
            try
            {
                // iLine counts only data rows, so blank lines and the header do not use up the
                // limit of 10.
                while (!fileStream.EndOfStream && iLine < 10)
                {
                    string lineData = fileStream.ReadLine();
                    if (!Utility.IsAsciiString(lineData))
                        return false;
                    lineData = lineData.Trim();
                    if (lineData == string.Empty)
                        continue;
                    string[] words = lineData.Split('\t');
                    // An "END" before any data row leaves iLine at 0, so the file is rejected.
                    if (words[0].ToUpper() == "END")
                        break;
                    // The header is accepted only as the first non-blank line; anywhere later it
                    // fails the field check.
                    if (headerAllowed && words[0].ToLower().StartsWith("device address"))
                    {
                        headerAllowed = false;
                        continue;
                    }
                    headerAllowed = false;
                    // The length test runs first and short-circuits, so words[5] is only read when
                    // at least 7 fields exist.
                    if ((words.Length != 7 && words.Length != 8)
                        || !StraightLine.isHexText(words[1].Trim()) || !StraightLine.isHexText(words[2].Trim())
                        || !StraightLine.isHexText(words[5].Trim()))
                        return false;
                    iLine++;
                }
            }
            catch (Exception ex)
            {
                ErrorManager.write("Exception: " + ex.ToString());
                return false;
            }
            finally
            {
                fileStream.Close();
            }
            // A file with no data rows in its first lines fails the check.
            return iLine > 0;
        }

        public virtual void convert()
        {
            bool retVal = false;
            // The blank image must exist first, because startConvert opens the destination with
            // FileMode.Open, and offsets no row writes keep the unused byte value.
            if (createDefautBinFile())
            {
                if (startConvert())
                {
                    _convertInfo.SourcePath = _convertInfo.DestinationPath;
                    retVal = true;
                }
            }
            // Raised on both success and failure, after the source path has been updated.
            if (OnConvertEnd != null) OnConvertEnd(retVal);
        }

        public void cancelConvert()
        {
            _cancelConverter = true;
        }

        private bool startConvert()
        {
            bool retVal = false;
            StreamReader streamReader = null;
            FileStream fileStream = null;
            List<int> address_toWrite_list = new List<int>();
            ulong lineNumber = 0;
            // Starts as Cancel, so when no yes/no handler is attached, any invalid row stops the
            // conversion.
            DialogResult messageBoxBtnChosen = DialogResult.Cancel;
            // -1 means the previous row was not a block row.
            long blockOffset = -1;
            bool headerAllowed = true;
            try
            {
                streamReader = new StreamReader(_convertInfo.SourcePath);
                fileStream = new FileStream(_convertInfo.DestinationPath, FileMode.Open, FileAccess.ReadWrite);
                while (!streamReader.EndOfStream && !_cancelConverter)
                {
                    string lineData = streamReader.ReadLine();
                    lineNumber++;
                    if (!Utility.IsAsciiString(lineData))
                    {
                        if (OnMessageBoxShowed != null)
                            OnMessageBoxShowed(Resources.FileFormatError);
                        // A non-ASCII line cancels the run; retVal stays false, but the offsets
                        // written so far are still published at the end.
                        _cancelConverter = true;
                        break;
                    }
                    lineData = lineData.Trim();
                    if (lineData == string.Empty)
                        continue;
                    string[] words = lineData.Split('\t');
                    // Lines after "END" are never read.
                    if (words[0].ToUpper().Equals("END"))
                        break;
                    if (headerAllowed && words[0].ToLower().StartsWith("device address"))
                    {
                        headerAllowed = false;
                        continue;
                    }
                    headerAllowed = false;

                    // A wrong field count returns at once: the finally block still closes both
                    // streams, but Address_toWrite_list keeps its previous value.
                    if (words.Length != 7 && words.Length != 8)
                    {
                        if (OnMessageBoxShowed != null)
                            OnMessageBoxShowed(Resources.FileFormatError + "Line[" + lineNumber.ToString() + "]");
                        return false;
                    }

                    // Four or more hex digits can exceed 0xFFF; if the user answers Yes, only this
                    // row is skipped.
                    if (words[2].Length > 3)
                    {
                        if (OnMessageBoxYesNoShowed != null)
                            messageBoxBtnChosen = OnMessageBoxYesNoShowed(string.Format(
                                "Line[{0}]: Address = {1}, more than 0xFFF, which is invalid. Will pass this line.\nContinue with Next Line?",
                                lineNumber, words[2]));
                        if (messageBoxBtnChosen == DialogResult.No || messageBoxBtnChosen == DialogResult.Cancel)
                        {
                            _cancelConverter = true;
                            break;
                        }
                        LogManager.write(String.Format("\n\t\tMPS Format Incorrect(Invalid Address): Line[{0}]:[{1}]\n\t\tUser Pressed Yes, chose to continue using the file.", lineNumber, lineData));
                        continue;
                    }

                    // Example: page "1" and word "A3" give word 163 and offs 1 * 512 + 163 * 2 =
                    // 838. Non-hex text throws here and is reported by the catch block below.
                    long word = Convert.ToInt64(Utility.PadLeftEven(words[2], '0'), 16);
                    long offs = Convert.ToInt64(Utility.PadLeftEven(words[1], '0'), 16) * 512 + word * 2;

                    // The data field is cut to its first four digits or zero-padded to four:
                    // "ABCDE" becomes "ABCD" and "7" becomes "0007".
                    string usefulportion = words[5];
                    if (usefulportion.Length > 4)
                        usefulportion = usefulportion.Substring(0, 4);
                    else if (usefulportion.Length < 4)
                        usefulportion = prefixZeroStringToWord(usefulportion);
                    byte[] wordnow = Utility.HexStringToByteArray(usefulportion);
                    if (wordnow.Length != 2)
                    {
                        if (OnMessageBoxYesNoShowed != null)
                            messageBoxBtnChosen = OnMessageBoxYesNoShowed(string.Format(
                                "Line[{0}]: Data = {1}, not a WORD(2bytes), which is invalid. Will pass this line.\nContinue with Next Line?",
                                lineNumber, usefulportion));
                        if (messageBoxBtnChosen == DialogResult.No || messageBoxBtnChosen == DialogResult.Cancel)
                        {
                            _cancelConverter = true;
                            break;
                        }
                        LogManager.write(String.Format("\n\t\tMPS Format Incorrect(Invalid Data): Line[{0}]:[{1}]\n\t\tUser Pressed Yes, chose to continue using the file.", lineNumber, lineData));
                        continue;
                    }

                    // Rows of the block word follow each other from the block's first offset.
                    if (word == BlockWord && blockOffset >= 0)
                        offs = blockOffset + 2;
                    blockOffset = word == BlockWord ? offs : -1;

                    fileStream.Position = offs;
                    // Converting an offset above the int range throws and is caught below; a
                    // repeated offset is listed twice, and the later row overwrites the earlier
                    // bytes.
                    address_toWrite_list.Add(Convert.ToInt32(offs));
                    fileStream.Write(wordnow.Reverse().ToArray(), 0, wordnow.Length);
                }
                // Reached on every normal loop exit, including cancellation, so partial runs also
                // publish their offsets.
                address_toWrite_list.Sort();
                Address_toWrite_list = address_toWrite_list;

                if (!_cancelConverter)
                    retVal = true;
            }
            catch (Exception ex)
            {
                // Any exception in the loop is reported with the number of the line being read.
                if (OnMessageBoxShowed != null)
                    OnMessageBoxShowed(string.Format("Line[{0}]:", lineNumber) + Resources.CreateFileError);
                Debug.WriteLine("LineNo={0}", lineNumber);
                Debug.WriteLine(ex.ToString());
            }
            finally
            {
                if (streamReader != null) streamReader.Close();
                if (fileStream != null) fileStream.Close();
            }
            return retVal;
        }

        /// <summary>
        /// Pads a hex data text with leading zeros to a full word of four digits.
        /// </summary>
        protected static string prefixZeroStringToWord(string data)
        {
            // PadLeft never shortens text; callers use this only for texts shorter than four
            // digits.
            return data.PadLeft(4, '0');
        }

        /// <summary>
        /// Creates or truncates the output and fills it to the buffer length with UnusedByteValue,
        /// in 1 MiB blocks.
        /// </summary>
        protected bool createDefautBinFile()
        {
            // FileMode.Create truncates an existing file; it is opened outside the try block, so a
            // failure here propagates out of convert.
            FileStream fileStream = new FileStream(_convertInfo.DestinationPath, FileMode.Create, FileAccess.Write);
            bool retVal = false;
            ulong byteCount = _convertInfo.BufferInfo.LengthInByte;
            try
            {
                // Example: for a length of 2.5 MiB, blocks of 1, 1 and 0.5 MiB are written, with
                // progress reports of 0, 40 and 80; this loop never reports 100.
                ulong unitIndex = 1024 * 1024;
                byte[] buf = new byte[unitIndex];
                for (int i = 0; i < buf.Length; i++)
                    buf[i] = _convertInfo.UnusedByteValue;
                for (ulong written = 0; written < byteCount && !_cancelConverter; written += unitIndex)
                {
                    // Math.Min shortens the final block to the bytes that remain.
                    fileStream.Write(buf, 0, (int)Math.Min(unitIndex, byteCount - written));
                    if (OnConvertProgressChanged != null)
                        OnConvertProgressChanged((int)(written * 100 / byteCount));
                }
                // A cancellation during the fill returns false, so convert skips startConvert.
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
    }

    /// <summary>
    /// MPS TXT whose rows of word 0x99 form one block: they are written one after another from
    /// the offset of the first 0x99 row.
    /// </summary>
    public class MPS_TXT_99h : MPS_TXT
    {
        /// <summary>
        /// Passes the convert info to the base constructor, which also sets the static MaxAddress.
        /// </summary>
        public MPS_TXT_99h(UserDataConvertInfo convertInfo)
            : base(convertInfo)
        {
        }

        protected override int BlockWord
        {
            // Consecutive rows with word 0x99 are written to rising offsets, 2 bytes apart,
            // starting at the first such row's offset.
            get { return 0x99; }
        }
    }
}
