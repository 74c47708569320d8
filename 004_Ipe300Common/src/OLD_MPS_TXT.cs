/*
 * Converts an older tab-separated MPS text format, with six fields per line, into a bin image.
 * convert calls createDefautBinFile to fill DestinationPath with the unused byte value, then
 * startConvert reopens that file. startConvert writes each line's data at byte addr*2, spreading
 * 8-bit, 16-bit and 48-bit values over 16-bit words in reversed byte order. Bad data prompts the
 * user to skip the line or stop. checkFormat is a separate static test that samples the start of a
 * file to decide whether it is in this format.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using Ipe300Common.Properties;
using System.Globalization;

namespace Ipe300Common
{
    public class OLD_MPS_TXT : IUserDataConverter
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
        public event Action<int> OnConvertProgressChanged;

        /// <summary>
        /// 轉檔結束事件
        /// </summary>
        public event Action<bool> OnConvertEnd;

        /// <summary>
        /// 轉檔錯誤訊息
        /// </summary>
        public event Action<string> OnMessageBoxShowed;

        /// <summary>
        /// A No or Cancel answer, or having no subscriber, stops the conversion at bad data.
        /// </summary>
        public event Func<string, DialogResult> OnMessageBoxYesNoShowed;

        #endregion // Events

        /// <summary>
        /// 建構函式
        /// </summary>
        /// <param name="convertInfo">轉換器資訊</param>
        public OLD_MPS_TXT(UserDataConvertInfo convertInfo)
        {
            _convertInfo = convertInfo;
        }

        /// <summary>
        /// 開始轉換
        /// </summary>
        public void convert()
        {
            bool retVal = false;

            if (createDefautBinFile() == true)
            {
                if (startConvert() == true)
                {
                    // On success the bin becomes the source path for later steps.
                    _convertInfo.SourcePath = _convertInfo.DestinationPath;
                    retVal = true;
                }
            }

            if (OnConvertEnd != null)
            {
                OnConvertEnd(retVal);
            }
        }

        /// <summary>
        /// 取消轉換
        /// </summary>
        public void cancelConvert()
        {
            _cancelConverter = true;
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
            // Remains Cancel without a YesNo subscriber, so bad data then stops the conversion.
            DialogResult messageBoxBtnChosen = DialogResult.Cancel;

            try
            {
                streamReader = new StreamReader(_convertInfo.SourcePath);																					
                fileStream = new FileStream(_convertInfo.DestinationPath, FileMode.Open, FileAccess.ReadWrite);

                fileStream.Position = 0;

                if (_cancelConverter == false)
                {
                    while (!streamReader.EndOfStream)
                    {
                        lineData = streamReader.ReadLine();
                        lineNumber++;

                        //判斷行資料是否為ASCII Code
                        if (!Utility.IsAsciiString(lineData))
                        {
                            if (OnMessageBoxShowed != null)
                            {
                                OnMessageBoxShowed(Resources.FileFormatError);
                            }
                            _cancelConverter = true;
                            break;
                        }

                        lineData = lineData.Trim();
                        string[] words = lineData.Split('\t');

                        // The field count is checked before the first line is skipped, so the
                        // first line must also have six fields. Any other count returns false with
                        // no message.
                        if (words.Length != 6)
                        {
                            return false;
                        }

                        if (lineNumber == 1)// skip 1st line 
                        {
                            continue;
                        }

                        // The second field is the word address, parsed as hex; it is doubled into
                        // a byte position at the write below.
                        long addr = Convert.ToInt64(words[1].Trim(), 16);
                        string dataStr = "";
                        byte[] data;
                        List<byte> writingData = new List<byte>();

                        // Upper-casing and then removing 0X strips a 0x or 0X prefix, and any
                        // other occurrence of it, from the data.
                        dataStr = words[5].ToUpper().Replace("0X", "");
                        data = Utility.HexStringToByteArray(dataStr);

                        // A single byte fills one 16-bit word: AB becomes AB 00.
                        if (dataStr.Length == 2)
                        {
                            writingData.Add(data[0]);
                            writingData.Add(0);
                            
                        }
                        else if (dataStr.Length == 4)//work for 16bit
                        {
                            // 16-bit data is written with its bytes swapped: the array {0x12,
                            // 0x34} becomes 34 12.
                            writingData.Add(data[1]);
                            writingData.Add(data[0]);
                        }
                        else if (dataStr.Length == 12)//work for 48bit
                        {
                            // Six bytes become six words, last byte first, each followed by 0.
                            // That is 12 bytes in all, covering word addresses addr to addr+5.
                            for (int i = 0; i < 6; i++)
                            {
                                writingData.Add(data[5 - i]);
                                writingData.Add(0);
                            }

                        }
                        else
                        {
                            // Any other length prompts the user; a Yes answer skips the line and
                            // logs it in both English and Chinese.
                            if (OnMessageBoxYesNoShowed != null)
                            {
                                messageBoxBtnChosen = OnMessageBoxYesNoShowed(string.Format(
                                    "Line[{0}]: Data = {1}, not a byte, which is invalid. Will pass this line.\nContinue with Next Line?",
                                    lineNumber, dataStr));
                            }

                            if (messageBoxBtnChosen == DialogResult.No || messageBoxBtnChosen == DialogResult.Cancel)
                            {
                                _cancelConverter = true;
                                break;
                            }

                            string log = String.Format("\n\t\tMPS Format Incorrect(Invalid Data): Line[{0}]:[{1}]\n\t\tUser Pressed Yes, chose to continue using the file.\n\t\t資料超出支援範圍 (僅支援 1, 2 或 6 Byte 資料)",
                              lineNumber, lineData);
                            LogManager.write(log);
                            continue;
                        }
                        // Word address to byte offset: addr 0x10 goes to byte 32.
                        fileStream.Position = addr * 2;
                        address_toWrite_list.Add(Convert.ToInt32(addr * 2));
                        fileStream.Write(writingData.ToArray(), 0, writingData.Count);
                    }
                }

                address_toWrite_list.Sort();

                if (_cancelConverter == false)
                {
                    retVal = true;
                }
            }
            catch (Exception ex)
            {
                // Exceptions, such as non-hex text, report the line number and give false.
                if (OnMessageBoxShowed != null)
                {
                    OnMessageBoxShowed(string.Format("Line[{0}]:", lineNumber) + Resources.CreateFileError);
                }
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
        /// 判斷檔案是否為MPS.TXT格式
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static bool checkFormat(string filePath)
        {
            // The reader is opened before the try block, so a missing file throws to the caller
            // rather than returning false.
            StreamReader fileStream = new StreamReader(filePath);
            int iLine = 0;
            bool retVal = false;

            string lineData = " ";

            try
            {
                // Reads until ten data lines have passed or the file ends; an empty file skips the
                // loop and returns true.
                while (!fileStream.EndOfStream && lineData != null && iLine < 10)
                {
                    ///讀取行資料
                    lineData = fileStream.ReadLine();

                    ///判斷行資料是否為ASCII Code
                    if (!Utility.IsAsciiString(lineData)) return false;

                    ///移除行頭行尾空白符號
                    lineData = lineData.Trim();

                    string[] words = lineData.Split('\t');

                    // A header whose first field is Device Address, in any case, is accepted only
                    // before any data line, and it is not counted.
                    if (words[0].ToLower() == "device address" && iLine == 0)
                    {
                    }
                    else if (words.Length == 6)
                    {
                        UInt32 resultOut = 0;

                        // Fields 0, 1 and 5 must be hex after their first two characters are
                        // dropped (a two-character prefix such as 0x), and field 3 must be a
                        // decimal number; fields 2 and 4 are not checked.
                        if (!(UInt32.TryParse(words[0].Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture,
                            out resultOut)
                            && UInt32.TryParse(words[1].Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture,
                            out resultOut)
                            && UInt32.TryParse(words[3], NumberStyles.Integer, CultureInfo.InvariantCulture,
                            out resultOut))
                            || !UInt32.TryParse(words[5].Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture,
                            out resultOut)) return false;
                        iLine++;
                    }
                    else
                        return false;
                }
            }
            catch (Exception ex)
            {
                // Exceptions, such as Substring on a field shorter than two characters, are logged
                // and give false.
                ErrorManager.write("Exception: " + ex.ToString());
                return false;
            }
            finally
            {
                if (fileStream != null) fileStream.Close();
            }

            retVal = true;

            return retVal;
        }

        /// <summary>
        /// 建立檔案
        /// </summary>
        /// <returns>是否成功，True: 成功，False: 失敗</returns>
        private bool createDefautBinFile()
        {
            // FileMode.Create makes a new destination or truncates an existing one before it is
            // filled.
            FileStream fileStream = new FileStream(_convertInfo.DestinationPath, FileMode.Create, FileAccess.Write);
                                                                           
            BinaryWriter writer = new BinaryWriter(fileStream, System.Text.Encoding.Unicode);

            bool retVal = false;



            ulong byteCount = _convertInfo.BufferInfo.LengthInByte;
            try
            {
                ulong unitIndex = 1024 * 1024;// 1MB
                byte[] buf = new byte[unitIndex];
                ulong writeByteValue = 0;
                for (int i = 0; i < buf.Length; i++)
                    buf[i] = _convertInfo.UnusedByteValue;

                // Writes whole 1 MiB blocks while one fits, then the remainder byte by byte; a
                // zero length returns true with an empty file.
                while (writeByteValue < byteCount & !_cancelConverter)
                {
                    if (writeByteValue + unitIndex <= byteCount)
                    {
                        writer.Write(buf, 0, buf.Length);
                    }
                    else
                    {
                        for (ulong k = writeByteValue; k < byteCount; k++)
                            writer.Write(_convertInfo.UnusedByteValue);
                    }
                    if (OnConvertProgressChanged != null)
                    {
                        // Reported before the count advances, so for 3 MiB the values are 0, 33
                        // and 66.
                        OnConvertProgressChanged((int)(writeByteValue * 100 / byteCount));
                    }
                    writeByteValue += unitIndex;
                }

                // A cancel between blocks leaves a partial file and returns false.
                if (_cancelConverter == false)
                {
                    retVal = true;
                }
            }
            catch (Exception ex)
            {
                if (OnMessageBoxShowed != null)
                {
                    OnMessageBoxShowed(Resources.ConvertFileError + ex.ToString());
                }
                Debug.Write(ex.ToString());
            }

            if (writer != null) writer.Close();
            if (fileStream != null) fileStream.Close();
            return retVal;
        }

        #endregion // Methods private
    }
}
