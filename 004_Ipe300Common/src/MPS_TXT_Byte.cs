/*
 * Builds a binary image from a tab-separated MPS text file in which each line sets one byte.
 * convert calls createDefautBinFile and, only if that returns true, startConvert. startConvert
 * opens the existing destination and writes each data byte at page*256 + address until an END line
 * or the end of input. Invalid addresses or data prompt the user to skip the line or stop, while a
 * line whose field count is not seven fails the conversion. A sorted list of written offsets is
 * left in Address_toWrite_list.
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
    /// <summary>
    /// Convert *.MPS to *.bin
    ///<remarks>
    /// Line1
    ///Device Address   Page         Word                                 Word Length  Data
    ///H0000                                                                                                    // 1st line of the mps file
    /// Line2
    ///H0002                  dN_StartupFlag*1024       H0                        2           H0000000
    /// Line3
    ///H0002                  dN_Restore*1024                H0                        1              H0
    /// Line4
    ///H0002                  dN_Restore*1024                 H1                        2           H0000000
    /// Line5
    ///H0000
    ///<example>
    ///eg:
    ///123	124	125	126	127	128	129	130
    ///Device Address	Page	Word	Word length	Data	        0	0	0                                              // 2nd line of the mps file
    ///H0000	          H0	         H9D	       2	  H0xA55A00  1
    ///H0000	          H0	         H9E	       2	H0xFFEF01    1
    ///H0002	          H400	 H0	       2	H0x00000000       1
    ///H0002	          H400	 H1	       2	H0x00000000       1
    ///H0002	          H400	 H2	       2	H0x00000000       1
    ///H0002	          H400	 H3	       2	H0x00000000       1
    ///END
    ///</example>
    /// </remarks>
    /// </summary>
    public class MPS_TXT_Byte : MPS_TXT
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
        /// A No or Cancel answer, or having no subscriber, stops the conversion at an invalid line.
        /// </summary>
        public override event Func<string, DialogResult> OnMessageBoxYesNoShowed;

        #endregion // Events

        /// <summary>
        /// 建構函式
        /// </summary>
        /// <param name="convertInfo">轉換器資訊</param>
        public MPS_TXT_Byte(UserDataConvertInfo convertInfo)
            : base(convertInfo)
        {
            _convertInfo = convertInfo;
            // MaxAddress takes the buffer length in bytes.
            MaxAddress = _convertInfo.BufferInfo.LengthInByte;
        }

        /// <summary>
        /// 開始轉換
        /// </summary>
        public override void convert()
        {
            bool retVal = false;

            if (createDefautBinFile() == true)
            {
                if (startConvert() == true)
                {
                    // On success the generated bin becomes the source path for later steps.
                    _convertInfo.SourcePath = _convertInfo.DestinationPath;
                    retVal = true;
                }
            }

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
            List<int> address_toWrite_list = new List<int>();
            ulong lineNumber = 0;
            // Stays Cancel when there is no YesNo subscriber, so an invalid line then aborts the
            // run.
            DialogResult messageBoxBtnChosen = DialogResult.Cancel;
            try
            {
                streamReader = new StreamReader(_convertInfo.SourcePath);
                // FileMode.Open requires the file that createDefautBinFile made; bytes not named
                // by any line are left as they were.
                fileStream = new FileStream(_convertInfo.DestinationPath, FileMode.Open, FileAccess.ReadWrite);
                fileStream.Position = 0;

                if (_cancelConverter == false)
                {
                    while (!streamReader.EndOfStream)
                    {
                        lineData = streamReader.ReadLine();
                        lineNumber++;

                        ///判斷行資料是否為ASCII Code
                        if (!Utility.IsAsciiString(lineData))
                        {
                            // A non-ASCII line ends the run with FileFormatError and a false
                            // result.
                            if (OnMessageBoxShowed != null)
                            {
                                OnMessageBoxShowed(Resources.FileFormatError);
                            }
                            _cancelConverter = true;
                            break;
                        }

                        lineData = lineData.Trim();
                        string[] words = lineData.Split('\t');
                        // END in the first field, in any case, ends reading; any later lines are
                        // ignored.
                        if (words[0].ToUpper().Equals("END"))
                        {
                            break;
                        }
                        // Format : 'Device Address' 'Page' 'Word' 'Word length' 'Data'
                        if (words.Length != 7)
                        {
                            // Any other field count returns false at once, without raising
                            // OnMessageBoxShowed.
                            return false;
                        }

                        #region Validate Address 

                        // Addresses are limited to two hex digits (0xFF), since each page spans
                        // 256 bytes in the offset below.
                        if (words[2].Length > 2)
                        {
                            if (OnMessageBoxYesNoShowed != null)
                            {
                                messageBoxBtnChosen = OnMessageBoxYesNoShowed(string.Format(
                                    "Line[{0}]: Address = {1}, more than 0xFF, which is invalid. Will pass this line.\nContinue with Next Line?",
                                    lineNumber, words[2]));
                            }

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

                        string word2 = Utility.PadLeftEven(words[2], '0');
                        string word1 = Utility.PadLeftEven(words[1], '0');

                        // Only element [0] of each converted array is used, and offs = address +
                        // page*256. Page 1 with address 9D (157) gives 413. For a page that
                        // converts to more than one byte, only the first byte of its array counts.
                        long offset = Convert.ToInt64(Utility.HexStringToByteArray(word2)[0]); //address hex
                        long offi = Convert.ToInt64(Utility.HexStringToByteArray(word1)[0]) * 256;   //page hex
                        long offs = offset + offi;
                        
                        string usefulportion = words[5];
                        // Data is cut to its first two characters; shorter data is converted as it
                        // is.
                        if (usefulportion.Length > 2)
                        {
                            usefulportion = words[5].Substring(0, 2);
                        }

                        byte[] wordnow = Utility.HexStringToByteArray(usefulportion);
                        // The data must give exactly one byte; otherwise the user may skip the
                        // line, which is then logged, or stop.
                        if (wordnow.Length != 1)
                        {
                            if (OnMessageBoxYesNoShowed != null)
                            {
                                messageBoxBtnChosen = OnMessageBoxYesNoShowed(string.Format(
                                    "Line[{0}]: Data = {1}, not a byte, which is invalid. Will pass this line.\nContinue with Next Line?",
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
                        }

                        // Reversing a one-byte array leaves it unchanged, so the byte goes
                        // straight to offs.
                        fileStream.Position = offs;
                        address_toWrite_list.Add(Convert.ToInt32(offs));
                        fileStream.Write(wordnow.Reverse().ToArray(), 0, wordnow.Length);
                    }
                }
                // The list is published sorted even after a user stop; an early return or an
                // exception skips this assignment.
                address_toWrite_list.Sort();
                Address_toWrite_list = address_toWrite_list;

                if (_cancelConverter == false)
                {
                    retVal = true;
                }
            }
            catch (Exception ex)
            {
                // Exceptions, such as non-hex text, are reported with the line number and give
                // false.
                if (OnMessageBoxShowed != null)
                {
                    OnMessageBoxShowed(string.Format("Line[{0}]:", lineNumber) + Resources.CreateFileError);
                }
                Debug.WriteLine("LineNo={0}", lineNumber);
                Debug.WriteLine(ex.ToString());
            }
            finally
            {
                // Closing in finally also covers the early return.
                if (streamReader != null) streamReader.Close();
                if (fileStream != null) fileStream.Close();
            }
            return retVal;
        }

        #endregion // Methods private

    }
}
