/*
 * Converts a text bitstream file into a bit-packed binary image. checkFormat requires two marker
 * strings among the ASCII lines read before any non-ASCII one. convert prefills the destination
 * and then runs startConvert. startConvert passes every line after the first //CREATED TIME: line
 * to setFuseData, which maps each '0' or '1' character to one bit, most significant first. On
 * success SourcePath points at the image, and OnConvertEnd reports the result.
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
    public class GOWIN_FS:IUserDataConverter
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

        public GOWIN_FS(UserDataConvertInfo convertInfo)
        {
            this._convertInfo = convertInfo;
        }

        /// <summary>
        /// Matches ignore case, and a line containing both markers counts only for the first. On an
        /// exception the error is logged and false is returned, even if both markers were already
        /// seen.
        /// </summary>
        public static bool checkFormat(string filePath)
        {
            StreamReader objReader = new StreamReader(filePath);
            bool isValid_1 = false;
            bool isValid_2 = false;

            try
            {
                while (!objReader.EndOfStream)
                {
                    string str1 = objReader.ReadLine();
                    if (!Utility.IsAsciiString(str1))
                    {
                        break;
                    }
                    else if (str1.ToUpper().Contains("DEVICE:"))
                        isValid_1 = true;
                    else if (str1.ToUpper().Contains("GOWIN VERSION"))
                        isValid_2 = true;                 
                }
                objReader.Close();
            }
            catch (Exception ex)
            {
                ErrorManager.write("Exception: " + ex.ToString());
                return false;
            }
            finally
            {
                if (objReader != null) objReader.Close();
            }
            return isValid_1 && isValid_2;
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
                        if (sourceLine.ToUpper().Contains("//CREATED TIME:"))
                        {
                            // Only lines after the marker are data; the marker line itself is not.
                            // All remaining lines are read, so the outer loop ends after this
                            // call.
                            entireDataList.Clear();

                            while ((sourceLine = sourceReader.ReadLine()) != null)
                            {
                                entireDataList.Add(sourceLine.ToCharArray());
                            }

                            setFuseData(targetStream, entireDataList);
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

                System.Diagnostics.Debug.WriteLine(error.ToString());
            }

            finally
            {
                if (sourceReader != null) sourceReader.Close();
                if (targetStream != null) targetStream.Close();
            }

            return retVal;
        }

        /// <summary>
        /// Prefills the destination in 1 MiB chunks while one fits, then single bytes for the
        /// remainder; a cancel stops the loop and returns false.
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

                byte unusedByte = _convertInfo.UnusedByteValue;

                // A configured fill of 0x01 is written as 0xFF; any other value is used unchanged.
                if (unusedByte == 0x01) unusedByte = 0xFF;

                for (int i = 0; i < unusedBuff.Length; i++)
                    unusedBuff[i] = unusedByte;


                while (index < totalSize && !_cancelConverter)
                {
                    if (index + BufferSize <= totalSize)
                    {
                        writer.Write(unusedBuff, 0, unusedBuff.Length);
                    }
                    else
                    {
                        for (ulong i = index; i < totalSize; i++)
                            writer.Write(unusedByte);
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
        /// i is a bit index running across all lines in file order, with no reversal or splitting.
        /// Writing stops at MainLength bits or once the byte index exceeds LengthInByte.
        /// </summary>
        private void setFuseData(FileStream targetFileStream, List<char[]> dataList)
        {
            PLDBufferInfo bufferInfo = (PLDBufferInfo)_convertInfo.BufferInfo;
            long i = 0;

            foreach (char[] charArray in dataList)
            {
                for (int index = 0; index < charArray.Length; index++, i++)
                {
                    if (i >= bufferInfo.MainLength)
                        return;
                    if (i / 8 > (long)_convertInfo.BufferInfo.LengthInByte)
                        return;

                    // Bits are numbered most significant first: i = 10 is byte 1 with mask 128 >>
                    // 2 = 0x20. The position is reset before writing because ReadByte advanced it.
                    targetFileStream.Position = i / 8;
                    int nData = (int)targetFileStream.ReadByte();

                    // Any character other than '0' or '1' leaves the byte unchanged but still uses
                    // up a bit index.
                    if (charArray[index] == '1')
                    {
                        byte temp = (byte)(128 >> (int)(i % 8));
                        nData = nData | temp;
                    }
                    else if (charArray[index] == '0')
                    {
                        byte temp = (byte)~(128 >> (int)(i % 8));
                        nData = nData & temp;
                    }
                    else
                        continue;

                    targetFileStream.Position = i / 8;
                    targetFileStream.WriteByte((byte)nData);
                }

                // Progress after each line is the stream position, one past the last byte touched,
                // over FileEndAddress; for example, 800 bits processed leave the position at 100,
                // and a FileEndAddress of 1000 reports 10.
                int nowProgress = (int)((targetFileStream.Position * 100) / _convertInfo.FileEndAddress);

                if (OnConvertProgressChanged != null)
                    OnConvertProgressChanged(nowProgress);
            }
        }
    }
}
