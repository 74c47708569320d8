/*
 * Builds a binary image from a tab-separated MPS text file in which each data line gives a page, a
 * word address and a hex data word. convert calls createDefautBinFile and, only if that returns
 * true, startConvert. startConvert reopens DestinationPath and writes each word at byte page*512 +
 * address*2, with the converted byte array reversed. Lines between CRC_CHECK_START and
 * CRC_CHECK_STOP are stored apart from the data, as a count at byte 4096 and a list of words from
 * byte 4098. A run of lines for word 9D is packed contiguously from byte 314. Problems are
 * reported through the message events, and a sorted list of written offsets is left in
 * Address_toWrite_list.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Linq;
using Ipe300Common.Properties;
using System.Collections.Generic;

namespace Ipe300Common
{
    public class MPS_TXT_9Dh : MPS_TXT
    {
        #region Fields & Propertys

        /// <summary>
        /// 轉換器資訊
        /// </summary>
        private UserDataConvertInfo _convertInfo;

        /// <summary>
        /// 轉換器取消狀態
        /// </summary>
        private volatile bool _cancelConverter = false;

        #endregion // Fields & Propertys

        #region Events

        /// <summary>
        /// 轉檔進度變更事件
        /// </summary>
        public override event Action<int> OnConvertProgressChanged;

        /// <summary>
        /// 轉檔結束事件
        /// </summary>
        public override event Action<bool> OnConvertEnd;

        /// <summary>
        /// 轉檔錯誤訊息
        /// </summary>
        public override event Action<string> OnMessageBoxShowed;

        /// <summary>
        /// Asks whether to skip an invalid line; a No or Cancel answer, or having no subscriber at
        /// all, ends the conversion.
        /// </summary>
        public override event Func<string, DialogResult> OnMessageBoxYesNoShowed;

        #endregion // Events

        /// <summary>
        /// 建構函式
        /// </summary>
        /// <param name="convertInfo">轉換器資訊</param>
        public MPS_TXT_9Dh(UserDataConvertInfo convertInfo)
            : base(convertInfo)
        {
            _convertInfo = convertInfo;
            // MaxAddress takes the buffer length in bytes, so it counts bytes, not words.
            MaxAddress = _convertInfo.BufferInfo.LengthInByte;
        }

        /// <summary>
        /// 開始轉換
        /// </summary>
        public override void convert()
        {
            bool retVal = false;

            // startConvert opens DestinationPath with FileMode.Open, so it runs only after
            // createDefautBinFile has returned true.
            if (createDefautBinFile() == true)
            {
                if (startConvert() == true)
                {
                    // After success the converted bin replaces the text file as the source, so
                    // later steps read the image rather than the MPS text.
                    _convertInfo.SourcePath = _convertInfo.DestinationPath;
                    retVal = true;
                }
            }

            // Raised on both outcomes, carrying the result.
            if (OnConvertEnd != null)
            {
                OnConvertEnd(retVal);
            }
        }

        #region Methods private

        /// <summary>
        /// 開始轉換
        /// </summary>
        /// <returns>是否成功，True: 成功，False: 失敗</returns>
        private bool startConvert()
        {
            ///回傳值
            bool retVal = false;

            StreamReader streamReader = null;
            FileStream fileStream = null;
            string lineData;
            // Collects the byte offset of every word written by the general data branch; it is
            // sorted and published after the loop.
            List<int> address_toWrite_list = new List<int>();
            ulong lineNumber = 0;
            // Starts as Cancel so that, with no YesNo subscriber, any invalid address or data line
            // aborts the conversion.
            DialogResult messageBoxBtnChosen = DialogResult.Cancel;

            // Counts the CRC words read so far; it places each word and is written as the count at
            // byte 4096.
            byte crcIndex = 0;
            // True between the CRC start and stop markers; lines in that span are taken as CRC
            // words, not as data.
            bool inCRCReadStart = false;

            // Set by an END line. It does not stop the loop; it only lets a later line with the
            // wrong field count end reading quietly instead of failing.
            bool IsEndFound = false;

            try
            {
                streamReader = new StreamReader(_convertInfo.SourcePath);
                // FileMode.Open: the destination must already exist, and only the positions named
                // below are overwritten.
                fileStream = new FileStream(_convertInfo.DestinationPath, FileMode.Open, FileAccess.ReadWrite);
                fileStream.Position = 0;

                if (_cancelConverter == false)
                {
                    // These two let the 9D run hand back a line it read but did not consume: while
                    // fileReaderNotMovedNext is false, the next pass uses lineData_Alt instead of
                    // reading, and lineNumber is not advanced again.
                    bool fileReaderNotMovedNext = true;
                    string lineData_Alt = String.Empty;
                    while (!streamReader.EndOfStream)
                    {
                        #region reading a line 

                        {
                            if (fileReaderNotMovedNext)
                            {
                                lineData = streamReader.ReadLine();
                                lineNumber++;
                            }
                            else
                            {
                                lineData = lineData_Alt;
                                fileReaderNotMovedNext = true;
                            }
                        }
                        #endregion // reading a line 

                        ///判斷行資料是否為ASCII Code
                        if (!Utility.IsAsciiString(lineData))
                        {
                            // A non-ASCII line ends the run with FileFormatError, and the cancel
                            // flag then makes the result false.
                            if (OnMessageBoxShowed != null)
                            {
                                OnMessageBoxShowed(Resources.FileFormatError);
                            }
                            _cancelConverter = true;
                            break;
                        }

                        lineData = lineData.Trim();
                        // Fields are tab separated: words[1] is the page, words[2] the word
                        // address, words[5] the data and an optional words[7] a length marker.
                        string[] words = lineData.Split('\t');

                        #region 1. END portion of the mps file 

                        // END is matched in the first field only, ignoring case.
                        if (words[0].ToUpper().Equals("END"))
                        {
                            IsEndFound = true;
                        }
                        #endregion // 1. END portion of the mps file 

                        #region 2. Swap Start for CRC check 

                        else if (lineData.ToUpper().Contains("CRC_CHECK_START"))
                        {
                            // The marker may appear anywhere in the line, in any case.
                            inCRCReadStart = true;
                        }
                        #endregion // 2. Swap Start for CRC check 

                        #region 3. Swap Stop for CRC check 

                        else if (lineData.ToUpper().Contains("CRC_CHECK_STOP"))
                        {
                            inCRCReadStart = false;

                            // The CRC count goes at byte 4096 as a 16-bit value, low byte crcIndex
                            // and high byte 0, directly before the words written from 4098.
                            fileStream.Position = 4096;

                            fileStream.WriteByte(crcIndex);
                            fileStream.WriteByte(0);
                        }
                        #endregion // 3. Swap Stop for CRC check 

                        #region 4. BYTE_order_check  CRCINDEX_9C  9 9C 2 9D 10 22AB
                        else
                        {

                            if (inCRCReadStart == true)
                            {
                                #region Act upon CRC line "9C" 

                                {
                                    // The CRC value is the sixth field, cut to its first four
                                    // characters or passed to prefixZeroStringToWord when shorter.
                                    // A line with fewer than six fields throws, and the run ends
                                    // in the catch block.
                                    string usefulnumbers = words[5];
                                    if (usefulnumbers.Length > 4)
                                    {
                                        usefulnumbers = words[5].Substring(0, 4);
                                    }
                                    else if (usefulnumbers.Length < 4)
                                    {
                                        usefulnumbers = prefixZeroStringToWord(usefulnumbers);
                                    }
                                    byte[] crcword = Utility.HexStringToByteArray(usefulnumbers);
                                    // CRC word n (counting from 0) lands at 4098 + 2n, so the
                                    // third goes to 4102. Reversing the array writes its last byte
                                    // first: {0x12, 0x34} is stored as 34 12.
                                    fileStream.Position = 4098 + (crcIndex * 2);
                                    fileStream.Write(crcword.Reverse().ToArray(), 0, crcword.Length);
                                    crcIndex++;
                                }
                                #endregion // Act upon CRC line "9C" 

                            }
                            else
                            {
                                // A data line must have 7 or 8 fields. After END, a line with any
                                // other count ends reading quietly. Before END, it fails the whole
                                // conversion and reports the line number.
                                if (words.Length != 7 && !(words.Length == 8))
                                {
                                    if (IsEndFound == true && inCRCReadStart == false)
                                    {
                                        break;
                                    }

                                    if (OnMessageBoxShowed != null)
                                    {
                                        OnMessageBoxShowed(Resources.FileFormatError + "Line[" + lineNumber.ToString() + "]");
                                    }
                                    return false;
                                }

                                #region Validate that the last element is accurately 1, 2 or 3 

                                // With an eighth field, B1 requires two data characters and B2
                                // four, while B3 passes at any length. Any other marker is read as
                                // a decimal byte count, so 3 requires six characters. A
                                // non-numeric marker throws and ends in the catch block.
                                if (words.Length == 8)
                                {
                                    if (words[7] == "B1" || words[7] == "B2" || words[7] == "B3")
                                    {// 1, 2 or 3
                                        if ((words[7] == "B2" && words[5].Length != 4) || (words[7] == "B1" && words[5].Length != 2))
                                        {
                                            if (OnMessageBoxShowed != null)
                                            {
                                                OnMessageBoxShowed(Resources.FileFormatError + "Line[" + lineNumber.ToString() + "]");
                                            }
                                            return false;
                                        }
                                    }
                                    else
                                    {
                                        if (words[5].Length != Convert.ToInt32(words[7]) * 2)
                                        {
                                            if (OnMessageBoxShowed != null)
                                            {
                                                OnMessageBoxShowed(Resources.FileFormatError + "Line[" + lineNumber.ToString() + "]");
                                            }
                                            return false;
                                        }
                                    }
                                }

                                #endregion // Validate that the last element is accurately 1, 2 or 3 

                                #region Validate Address 

                                // Word addresses longer than three hex digits (above 0xFFF) are
                                // rejected; the user may skip the line, which is then logged, or
                                // stop.
                                if (words[2].Length > 3)
                                {
                                    if (OnMessageBoxYesNoShowed != null)
                                    {
                                        messageBoxBtnChosen = OnMessageBoxYesNoShowed(string.Format(
                                            "Line[{0}]: Address = {1}, more than 0xFFF, which is invalid. Will pass this line.\nContinue with Next Line?",
                                            lineNumber, words[2]));
                                    }

                                    // Any answer other than No or Cancel skips this line and goes
                                    // on to the next.
                                    if (messageBoxBtnChosen == DialogResult.No || messageBoxBtnChosen == DialogResult.Cancel)
                                    {
                                        _cancelConverter = true;
                                        break;
                                    }

                                    string log = String.Format("\n\t\tMPS Format Incorrect(Invalid Address): Line[{0}]:[{1}]\n\t\tUser Pressed Yes, chose to continue using the file.",
                                      lineNumber, lineData);
                                    LogManager.write(log);
                                    continue;
                                }
                                #endregion // Validate Address 

                                #region Validate Data

                                string word2 = Utility.PadLeftEven(words[2], '0');
                                string word1 = Utility.PadLeftEven(words[1], '0');

                                // Byte offset = address*2 + page*512. Page 0, address 9D gives
                                // 157*2 = 314; page 1, address 0 gives 512.
                                long offset = Convert.ToInt64(word2, 16) * 2; //address hex
                                long offi = Convert.ToInt64(word1, 16) * 512;   //page hex
                                long offs = offset + offi;

                                string usefulportion = words[5];
                                // Data longer than four characters is cut to its first four;
                                // shorter data goes through prefixZeroStringToWord.
                                if (usefulportion.Length > 4)
                                {
                                    usefulportion = words[5].Substring(0, 4);
                                }
                                else if (usefulportion.Length < 4)
                                {
                                    usefulportion = prefixZeroStringToWord(usefulportion);
                                }
                                byte[] wordnow = Utility.HexStringToByteArray(usefulportion);
                                // The data must convert to exactly two bytes; otherwise the same
                                // skip-or-stop prompt as for addresses applies.
                                if (wordnow.Length != 2)
                                {
                                    if (OnMessageBoxYesNoShowed != null)
                                    {
                                        messageBoxBtnChosen = OnMessageBoxYesNoShowed(string.Format(
                                            "Line[{0}]: Data = {1}, not a WORD(2bytes), which is invalid. Will pass this line.\nContinue with Next Line?",
                                            lineNumber, usefulportion));
                                    }

                                    if (messageBoxBtnChosen == DialogResult.No || messageBoxBtnChosen == DialogResult.Cancel)
                                    {
                                        _cancelConverter = true;
                                        break;
                                    }

                                    string log = String.Format("\n\t\tMPS Format Incorrect(Invalid Data): Line[{0}]:[{1}]\n\t\tUser Pressed Yes, chose to continue using the file.",
                                      lineNumber, lineData);
                                    LogManager.write(log);
                                    continue;
                                } // 如果是第 314 byte, (LSB is the 0x9Dth word in sram(copy of FRAM, or image))//
                                else if (offs == 314)
                                {
                                    if (fileStream.Position != offs) fileStream.Position = offs;
                                    byte[] byteString = Utility.HexStringToByteArray(prefixZeroStringToWord(usefulportion));
                                    fileStream.Write(byteString.Reverse().ToArray(), 0, byteString.Length);

                                    while (!streamReader.EndOfStream)
                                    {
                                        lineData = streamReader.ReadLine();
                                        lineNumber++;

                                        lineData = lineData.Trim();
                                        words = lineData.Split('\t');

                                        if (words.Length > 5 && words[2] == "9D")
                                        {
                                            byteString = Utility.HexStringToByteArray(prefixZeroStringToWord(words[5]));

                                            // The stream position advances with each two-byte
                                            // write, so consecutive 9D lines fill 316, 318 and
                                            // onward.
                                            fileStream.Write(byteString.Reverse().ToArray(), 0, byteString.Length);
                                            offs = offs + 2;
                                        }
                                        else
                                        {
                                            ///存下本來將要讀取，但這次沒有讀取的資料
                                            lineData_Alt = lineData;

                                            ///不讀新行
                                            fileReaderNotMovedNext = false;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    // General case: seek to the computed offset, record it, and
                                    // write the two bytes with the last one first.
                                    fileStream.Position = offs;
                                    address_toWrite_list.Add(Convert.ToInt32(offs));
                                    fileStream.Write(wordnow.Reverse().ToArray(), 0, wordnow.Length);
                                }

                                #endregion // Validate Data
                            }
                        }
                        #endregion // 4. BYTE_order_check  CRCINDEX_9C  9 9C 2 9D 10 22AB

                    }
                }
                // The sorted offsets are published even when the user stopped the run; early
                // returns and exceptions skip this assignment.
                address_toWrite_list.Sort();
                Address_toWrite_list = address_toWrite_list;

                // Success requires that neither the ASCII check nor a prompt set the cancel flag.
                if (_cancelConverter == false)
                {
                    retVal = true;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including non-hex text in a field, is reported with the current
                // line number and leaves the result false.
                if (OnMessageBoxShowed != null)
                {
                    OnMessageBoxShowed(string.Format("Line[{0}]:", lineNumber) + Resources.CreateFileError);
                }
                Debug.WriteLine("LineNo={0}", lineNumber);
                Debug.WriteLine(ex.ToString());
            }
            finally
            {
                // Both files are closed on every path, including the early returns.
                if (streamReader != null) streamReader.Close();
                if (fileStream != null) fileStream.Close();
            }
            return retVal;
        }

        #endregion // Methods private

    }
}
