/*
 * Copies a binary NSP object file into a fixed-size bin image. convert first fills DestinationPath
 * with the unused byte value via createDefautBinFile, then calls startConvert. startConvert reads
 * a 256-byte header, picks out a device name starting with NSP, and checks it against the part
 * number in the current job settings. It then copies the payload to offset 0 and the next four
 * bytes to offset 2097152. cancelConvert sets a volatile flag that both steps check. Errors are
 * reported through OnMessageBoxShowed, except a part-number mismatch, which shows a MessageBox
 * directly.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Ipe300Common.Properties;
using System.Text;


namespace Ipe300Common
{
    public class NSP_OBJ : IUserDataConverter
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
        /// 轉檔錯誤訊息
        /// </summary>
        public event Action<string> OnMessageBoxShowed;

        /// <summary>
        /// 轉檔進度變更事件
        /// </summary>
        public event Action<int> OnConvertProgressChanged;

        /// <summary>
        /// 轉檔結束事件
        /// </summary>
        public event Action<bool> OnConvertEnd;

        public event Func<string, DialogResult> OnMessageBoxYesNoShowed;

        #endregion // Events

        /// <summary>
        /// 建構函式
        /// </summary>
        /// <param name="convertInfo">轉換器資訊</param>
        public NSP_OBJ(UserDataConvertInfo convertInfo)
        {
            _convertInfo = convertInfo;
        }

       /// <summary>
       /// Returns true only for lines whose first four characters are NF followed by two spaces; a
       /// line shorter than four characters returns false.
       /// </summary>
       public static bool getData(string lineData)
        {
            if (lineData.Length < 4)
            {
                return false;
            }

            string str1 = "";

            str1 = lineData.Substring(0, 4);

            //起始行
            if (str1 == "NF  ")
            {
                return true;
            }
            else
            {
                return false;
            }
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
            // Checked between 1 MiB blocks in createDefautBinFile, and before the copy in
            // startConvert.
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


            byte[] a = new byte[16];
            int ir;

            FileStream fileIn = null;
            FileStream fileOut = null;
            string img = " ";



            try
            {
                fileIn = new FileStream(_convertInfo.SourcePath, FileMode.Open, FileAccess.Read);

                fileOut = new FileStream(_convertInfo.DestinationPath, FileMode.Open, FileAccess.ReadWrite);

                // Scans the header as sixteen 16-byte chunks (256 bytes). Each chunk is decoded on
                // its own, so a name split across two chunks is not found, and a later match
                // replaces an earlier one. If NSP starts within the last five bytes of a chunk,
                // Substring throws and the catch reports the error.
                for (int i = 0; i < 16; i++)
                {
                    ir = fileIn.Read(a, 0, a.Length);

                    string data1;

                    data1 = Encoding.Default.GetString(a);

                    if (data1.Contains("NSP"))
                    {
                        img = data1.Substring(data1.IndexOf("NSP"), 6);
                    }


                }

                JobSetting js = JobSetting.load(IpeInfo.CurrentProjectFolderPath + Settings.Default.JobSettingFileName);
                string js1 = "";
                js1 = js.PartNumberInfo.PartNumber;

                // A mismatch shows a MessageBox directly rather than raising OnMessageBoxShowed,
                // and cancels the copy.
                if (!js1.Contains(img))
                {
                    System.Windows.Forms.MessageBox.Show(Resources.PartNumberError, Resources.FileFormatError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    _cancelConverter = true;
                }
                 
                if (_cancelConverter == false)
                {

                    // Payload size by device: 131072 bytes (128 KiB) for NSP080/081, 196608 (192
                    // KiB) for NSP170/171, and 393216 (384 KiB) for NSP340.
                    switch (img)
                    {
                        case "NSP080":
                            a = new byte[131072];
                            break;
                        case "NSP081":
                            a = new byte[131072];
                            break;
                        case "NSP170":
                            a = new byte[196608];
                            break;
                        case "NSP171":
                            a = new byte[196608];
                            break;
                        case "NSP340":
                            a = new byte[393216];
                            break;
                        default:
                            break;
                    }
                    // Reading continues right after the 256-byte header; only the ir bytes
                    // actually read are written, starting at offset 0.
                    ir = fileIn.Read(a, 0, a.Length);
                    fileOut.Position = 0;
                    fileOut.Write(a, 0, ir);

                    // The four bytes that follow the payload go to offset 2097152 (2 MiB).
                    a = new byte[4];
                    ir = fileIn.Read(a, 0, a.Length);
                    fileOut.Position = 2097152;
                    fileOut.Write(a, 0, ir);



                }

                if (_cancelConverter == false)
                {
                    retVal = true;
                }



            }
            catch (Exception ex)
            {
                if (OnMessageBoxShowed != null)
                {
                    OnMessageBoxShowed(Resources.CreateFileError + ex.ToString());
                }
            }
            finally
            {
                if (fileIn != null) fileIn.Close();
                if (fileOut != null) fileOut.Close();
            }
            return retVal;


        }

        private bool createDefautBinFile()
        {
            // FileMode.Create makes a new destination or truncates an existing one before it is
            // filled.
            FileStream fileStream = new FileStream(_convertInfo.DestinationPath, FileMode.Create, FileAccess.Write);

            // The Unicode encoding affects only string and char writes; byte writes go out
            // unchanged.
            BinaryWriter writer = new BinaryWriter(fileStream, Encoding.Unicode);

            bool retVal = false;

            ulong byteCount = _convertInfo.BufferInfo.LengthInByte;
            try
            {
                ulong unitIndex = 1024 * 1024;// 1MB
                byte[] buf = new byte[unitIndex];
                ulong writeByteValue = 0;
                for (int i = 0; i < buf.Length; i++)
                    buf[i] = _convertInfo.UnusedByteValue;

                // Writes whole 1 MiB blocks while one fits, then the remainder one byte at a time.
                // A zero length skips the loop and returns true with an empty file.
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
                        // Progress is computed before the count advances, so for 3 MiB it reports
                        // 0, 33 and 66.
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
