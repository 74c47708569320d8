/*
 * Builds a binary image from HEX record text parsed by IntelLine. convert first calls
 * createDefautBinFile, which writes LengthInByte bytes of UnusedByteValue to the destination. It
 * then calls startConvert, which reopens that file and overwrites the positions named by data
 * records. On success SourcePath is pointed at the finished image, and OnConvertEnd is raised
 * either way. cancelConvert sets a flag that both steps poll, making them return false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using DorreVex;

namespace Ipe300Common
{
    public class ELMOS_E522_HEX: IUserDataConverter
    {
        private UserDataConvertInfo _convertInfo;
        /// <summary>
        /// Volatile so a write from another thread is seen by the converting loops without locking;
        /// a parse failure in startConvert also sets it.
        /// </summary>
        private volatile bool _cancelConverter = false;

        public event Action<int> OnConvertProgressChanged;
        public event Action<bool> OnConvertEnd;
        public event Action<string> OnMessageBoxShowed;
        public event Func<string, DialogResult> OnMessageBoxYesNoShowed;

        public ELMOS_E522_HEX(UserDataConvertInfo convertInfo)
        {
            this._convertInfo = convertInfo;
        }

        /// <summary>
        /// Parses one line with a fresh IntelLine and returns only whether it parsed, discarding
        /// the record.
        /// </summary>
        public static bool getData(string lineData)
        {
            IntelLine objLine = new IntelLine();
            return objLine.getData(lineData);
        }

        public void convert()
        {
            bool retVal = false;

            if (createDefautBinFile())
            {
                if (startConvert())
                {
                    // Later users of _convertInfo read the generated image instead of the HEX
                    // text.
                    _convertInfo.SourcePath = _convertInfo.DestinationPath;
                    retVal = true;
                }
            }

            if (OnConvertEnd != null)
                OnConvertEnd(retVal);
        }

        public void cancelConvert()
        {
            _cancelConverter = true; 
        }




        private bool startConvert()
        {
            int nowLineIndex = 0;
            int temp = 0;
            #region 檔案讀寫轉換
            bool bolRetVal = false;
            List<byte> bitArrayList = new List<byte>();
            // Opened rather than created, because the file must already hold the prefilled image
            // from createDefautBinFile.
            FileStream targetFileStream = new System.IO.FileStream(_convertInfo.DestinationPath, System.IO.FileMode.Open, System.IO.FileAccess.Write);
            BinaryWriter writer = new System.IO.BinaryWriter(targetFileStream, Encoding.Unicode);
            // ReadLines reads the file lazily, one line per loop iteration.
            IEnumerable<string> totalList = File.ReadLines(_convertInfo.SourcePath);

            try
            {
                foreach (string line in totalList)
                {
                    if (_cancelConverter)
                    {
                        break;
                    }
                    IntelLine objLine = new IntelLine();
                    nowLineIndex++;

                    if (line.Trim() == string.Empty)
                    {
                        continue;
                    }

                    //讀取一行資料
                    if (!objLine.getData(line))
                    {
                        // An unparseable line is treated like a cancel, so the method returns
                        // false.
                        _cancelConverter = true;
                        break;
                    }

                    //若Line內的RecordType是StartSegmentAddressRecord，則存其Block位址
                    if (objLine.Recordtype == IntelRecordTypeEnum.StartSegmentAddressRecord)
                    {
                        // The record's fourth data byte becomes the block number used for every
                        // later data record.
                        temp = (int)objLine.Data[3];
                    }
                    else if (objLine.Recordtype == IntelRecordTypeEnum.Data)
                    {
                        long position = 0;

                        // The target offset is Address * 2 + block * 512; for example, block 1 and
                        // Address 0x10 give 0x20 + 0x200 = 0x220. An address of 256 or more leaves
                        // the position at 0.
                        if (objLine.Address < 256)
                            position = (objLine.Address * 2 + temp * 256 * 2);

                        writer.BaseStream.Position = position;
                        // Record bytes are written in reverse order, so data A,B is stored as B,A.
                        writer.Write(objLine.Data.Reverse().ToArray(), 0, (int)objLine.Data.Length);
                    }
                    else if (objLine.Recordtype == IntelRecordTypeEnum.End)//若為檔尾則跳出
                    {
                        break;
                    }
                }

                if (!_cancelConverter)
                    bolRetVal = true;
            }
            catch (Exception error)
            {
                if (OnMessageBoxShowed != null)
                    OnMessageBoxShowed(Properties.Resources.CreateFileError + error.ToString());
            }
            finally
            {
                writer.Flush();
                writer.Close();
                targetFileStream.Close();
            }
            #endregion

            return bolRetVal;
        }

        /// <summary>
        /// Create truncates any existing file. Whole 1 MiB chunks are written while one fits, then
        /// the remainder one byte at a time. Progress is reported before the index advances, so a
        /// 2.5 MiB image reports 0, 40 and 80 and never 100 from here.
        /// </summary>
        private bool createDefautBinFile()
        {
            FileStream targetFileStream = new System.IO.FileStream(_convertInfo.DestinationPath, System.IO.FileMode.Create, System.IO.FileAccess.Write);
            BinaryWriter writer = new System.IO.BinaryWriter(targetFileStream, Encoding.Unicode);
            bool retVal = false;

            ulong totalSize = _convertInfo.BufferInfo.LengthInByte;

            try
            {
                ulong BufferSize = 1024 * 1024;
                byte[] unusedBuff = new byte[BufferSize];
                ulong index = 0;

                for (int i = 0; i < unusedBuff.Length; i++)
                    unusedBuff[i] = _convertInfo.UnusedByteValue;


                while (index < totalSize && ! _cancelConverter)
                {
                    if (index + BufferSize <= totalSize)
                    {
                        writer.Write(unusedBuff, 0, unusedBuff.Length);
                    }
                    else
                    {
                        for (ulong i = index; i < totalSize; i++)
                            writer.Write(_convertInfo.UnusedByteValue);
                    }

                    if (OnConvertProgressChanged != null)
                        OnConvertProgressChanged((int)((index * 100) / totalSize));

                    index += BufferSize;
                }

                if (!_cancelConverter)
                    retVal = true;
            }
            catch (Exception ex)
            {
                if (OnMessageBoxShowed != null)
                    OnMessageBoxShowed(Properties.Resources.ConvertFileError + ex.ToString());

                System.Diagnostics.Debug.Write(ex.ToString());
            }


            // Closed after the try block, both on success and after a caught exception.
            if (writer != null) writer.Close();
            if (targetFileStream != null) targetFileStream.Close();

            return retVal;
        }

    }
}
