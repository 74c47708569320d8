/*
 * Converts a text fuse file into a bit-packed binary image. checkFormat recognizes the format by a
 * DEVICE NAME line and a DATA: line. convert prefills the destination with UnusedByteValue and
 * then runs startConvert. startConvert finds the line starting with DATA and hands every following
 * line to setFuseData, which sets or clears one bit for each '1' or '0' character. On success
 * SourcePath is pointed at the image, and OnConvertEnd reports the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using DorreVex;

namespace Ipe300Common
{
    public class FEA:IUserDataConverter
    {
        private UserDataConvertInfo _convertInfo;
        /// <summary>
        /// Volatile so a write from another thread is seen by the loops without locking; a
        /// non-ASCII line in startConvert also sets it.
        /// </summary>
        private volatile bool _cancelConverter = false;
        
        public event Action<int> OnConvertProgressChanged;
        public event Action<bool> OnConvertEnd;
        public event Action<string> OnMessageBoxShowed;
        public event Func<string, DialogResult> OnMessageBoxYesNoShowed;

        public FEA(UserDataConvertInfo convertInfo)
        {
            this._convertInfo = convertInfo;
        }

        /// <summary>
        /// Scanning stops at the first non-ASCII line. Matches ignore case, and a line containing
        /// both markers counts only as the device name. Exceptions are swallowed, and the result
        /// reflects whatever was found before them.
        /// </summary>
        public static bool checkFormat(string filePath)
        {
            StreamReader objReader = new StreamReader(filePath);
            bool hasDeviceName = false;
            bool hasData = false;

            try
            {
                while (!objReader.EndOfStream)
                {
                    string str1 = objReader.ReadLine();
                    if (!Utility.IsAsciiString(str1))
                    {
                        break;
                    }
                    else if (str1.ToUpper().Contains("DEVICE NAME"))
                        hasDeviceName = true;
                    else if (str1.ToUpper().Contains("DATA:"))
                        hasData = true;                   
                }
                objReader.Close();
            }
            catch (Exception)
            {
            }
            finally
            {
                if (objReader != null) objReader.Close();
            }
            return hasDeviceName && hasData;
        }

        public void convert()
        {
            bool retVal = false;

            if (createDefautBinFile())
            {
                if (startConvert())
                {
                    // Later users of _convertInfo read the bit image instead of the text file.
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


        /// <summary>
        /// Non-ASCII content ends the run with FileFormatError and a false result; with no DATA
        /// line, only the prefilled image remains and the result is true.
        /// </summary>
        private bool startConvert()
        {
            bool retVal = false;
            StreamReader sourceReader = null;
            FileStream targetStream = null;



            try
            {
                sourceReader = new System.IO.StreamReader(_convertInfo.SourcePath);
                // Opened ReadWrite because setFuseData reads each byte before changing one bit in
                // it.
                targetStream = new System.IO.FileStream(_convertInfo.DestinationPath, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite);



                if (!_cancelConverter)
                {
                    string sourceLine;
                    List<char[]> entireDataList = new List<char[]>();

                    while (!sourceReader.EndOfStream)
                    {
                        sourceLine = sourceReader.ReadLine();


                        if (!Utility.IsAsciiString(sourceLine))
                        {
                            if (OnMessageBoxShowed != null)
                                OnMessageBoxShowed(Properties.Resources.FileFormatError);

                            _cancelConverter = true;
                            break;
                        }
                        //為了閱讀Record Data，去掉Record type同於判斷Data的開始
                        if (sourceLine.ToUpper().StartsWith("DATA", StringComparison.Ordinal))
                        {
                            // All remaining lines are read here, so the outer loop ends right
                            // after this call; bit numbering starts at 0 for the first data line.
                            entireDataList.Clear();

                            while ((sourceLine = sourceReader.ReadLine()) != null)
                            {
                                entireDataList.Add(sourceLine.ToCharArray());
                            }

                            setFuseData(targetStream, 0, entireDataList);
                        }
                        else//不是Data的開始跳過此行
                        {
                            continue;
                        }
                    }
                }

                if (!_cancelConverter)
                    retVal = true;
            }
            catch (Exception error)
            {
                if (OnMessageBoxShowed != null)
                    OnMessageBoxShowed(Properties.Resources.CreateFileError + error.ToString());
            }

            finally
            {
                if (sourceReader != null) sourceReader.Close();
                if (targetStream != null) targetStream.Close();
            }

            return retVal;
        }

        /// <summary>
        /// Prefills the destination with UnusedByteValue: 1 MiB chunks while one fits, then single
        /// bytes for the remainder, stopping early with false on cancel. Progress reaches at most
        /// the last chunk's starting percentage.
        /// </summary>
        private bool createDefautBinFile()
        {
            FileStream targetFileStream = new System.IO.FileStream(_convertInfo.DestinationPath, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);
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


                while (index < totalSize && !_cancelConverter)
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


            if (writer != null) writer.Close();
            if (targetFileStream != null) targetFileStream.Close();

            return retVal;
        }

        /// <summary>
        /// address is a bit index that keeps counting across lines, so each line continues where
        /// the previous one ended. Writing stops at MainLength bits or once the byte index exceeds
        /// LengthInByte.
        /// </summary>
        private void setFuseData(FileStream targetFileStream, long address, List<char[]> dataList)
        {
            PLDBufferInfo bufferInfo = (PLDBufferInfo)_convertInfo.BufferInfo;
            
            // A single data line longer than 96 characters is split into its first 96 characters
            // and the rest, and each part is reversed separately below.
            if (dataList.Count == 1 && dataList[0].Length > 96)
            {
                char[] buff_1 = dataList[0].Take(96).ToArray();
                char[] buff_2 = dataList[0].Skip(96).ToArray();

                dataList[0] = buff_1;
                dataList.Add(buff_2);
            }
           
            //在FEA檔案中是有分方向的，反轉後讀取
            foreach (char[] charArray in dataList)
            {
                // Reversal is done in place on the list's arrays. For example, "1100" becomes
                // "0011", so at address 0 bits 2 and 3 of byte 0 are set and bits 0 and 1 are
                // cleared.
                Array.Reverse(charArray);

                for (int index = 0; index < charArray.Length; index++, address++)
                {
                    if (address >= bufferInfo.MainLength)
                        return;
                    if (address / 8 > (long)_convertInfo.BufferInfo.LengthInByte)
                        return;

                    // Bits are numbered least significant first: address 10 is byte 1 with mask 1
                    // << 2 = 0x04. The position is set again before writing because ReadByte
                    // advances it.
                    targetFileStream.Position = address / 8;
                    int nData = (int)targetFileStream.ReadByte();

                    // A character other than '0' or '1' leaves the byte unchanged but still uses
                    // up a bit address.
                    if (charArray[index] == '1')
                    {
                        byte temp = (byte)(1 << (int)(address % 8));
                        nData = nData | temp;
                    }
                    else if (charArray[index] == '0')
                    {
                        byte temp = (byte)~(1 << (int)(address % 8));
                        nData = nData & temp;
                    }
                    else
                        continue;

                    targetFileStream.Position = address / 8;
                    targetFileStream.WriteByte((byte)nData);
                }
            }
        }
    }
}
