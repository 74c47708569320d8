using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text;
using DorreVex;

namespace Ipe300Common
{
    public class JEDEC : IUserDataConverter
    {
        #region Member Variables

        private UserDataConvertInfo _convertInfo;

        /// <summary>
        /// Set by cancelConvert, or when the user refuses a non-ASCII line; volatile so a write
        /// from another thread is seen by the running loops.
        /// </summary>
        private volatile bool _cancelConverter = false;

        #endregion

        #region Events

        /// <summary>
        /// OnMessageBoxYesNoShowed is the only event whose answer is read; without a handler, a
        /// non-ASCII line cancels the run.
        /// </summary>
        public event Action<int> OnConvertProgressChanged;
        public event Action<bool> OnConvertEnd;
        public event Action<string> OnMessageBoxShowed;
        public event Func<string, DialogResult> OnMessageBoxYesNoShowed;

        #endregion

        #region Public Functions

        public JEDEC(UserDataConvertInfo convertInfo)
        {
            _convertInfo = convertInfo;
        }

        /// <summary>
        /// Scans lines up to the end or the first non-ASCII line, and accepts the file when some
        /// line contains "L00" and some six-character line starts with 'C' and ends with '*'. A
        /// read error is swallowed, and the flags found so far decide. The reader is created
        /// outside the try, so a missing file throws to the caller.
        /// </summary>
        public static bool checkFormat(string filePath)
        {
            var sr = new StreamReader(filePath);
            bool F0 = true, L00 = false, C680048 = false;

            try
            {
                while (sr.EndOfStream == false)
                {
                    string sendData = sr.ReadLine();
                    if (Utility.IsAsciiString(sendData) == false)
                    {
                        break;
                    }
                    if (sendData.Contains("L00")) L00 = true;
                    else if (sendData == "F0*") F0 = true;
                    else if (sendData == "F1*") F0 = true;
                    else if (sendData.Length == 6)
                    {
                        if (sendData.Substring(0, 1) == "C" && sendData.Substring(5, 1) == "*") C680048 = true;
                    }
                }
                sr.Close();
            }
            catch (Exception)
            {
            }
            finally
            {
                if (sr != null) sr.Close();
            }
            return (F0 && L00 && C680048);
        }

        /// <summary>
        /// createDefautBinFile always recreates the destination with FileMode.Create and
        /// startConvert opens it with FileMode.Open, so this order is required; OnConvertEnd fires
        /// with false when either stage fails.
        /// </summary>
        public void convert()
        {
            bool result = false;

            if (createDefautBinFile() == true)//create default file
            {
                if (startConvert() == true)
                {
                    // SourcePath now names the produced binary.
                    _convertInfo.SourcePath = _convertInfo.DestinationPath;
                    result = true;
                }
            }
            if (OnConvertEnd != null) OnConvertEnd.Invoke(result);
        }

        public void cancelConvert()
        {
            _cancelConverter = true;
        }

        #endregion

        #region Private Functions

        #region Critical Functions

        /// <summary>
        /// Dispatches each source line by its leading characters; lines matching no record, such as
        /// F, N, C or Q lines, are ignored. The target is opened ReadWrite because every fuse bit
        /// is set by reading its byte, changing one bit and writing the byte back. A record
        /// spanning lines consumes them through getFuseData, so the outer loop resumes after the
        /// record's closing '*'. An exception, such as a non-hex digit in an H record or a record
        /// left open at end of file, is shown with the CreateFileError text and returns false.
        /// </summary>
        private bool startConvert()
        {
            bool result = false;
            // Stays Cancel when no yes/no handler is attached, which the check below treats as a
            // refusal.
            DialogResult dr=DialogResult.Cancel;

            StreamReader srSourceFS = null;
            FileStream fsTargetFS = null;

            try
            {
                srSourceFS = new StreamReader(_convertInfo.SourcePath);//I use it to read
                fsTargetFS = new FileStream(_convertInfo.DestinationPath, FileMode.Open, FileAccess.ReadWrite);//I use it control L xxxxxxx address and write data to these address

                if (_cancelConverter == false)
                {
                    string sendData = "";
                    long address = 0;
                    ulong currentLineNumber = 0;
                    List<char[]> dataArrayList = new List<char[]>(); dataArrayList.Clear();
                    // Only the first non-ASCII line prompts; after a Yes, later ones pass
                    // silently, and this line is still processed below.
                    bool isShowedMessageBox = false;//對話框出現了不顯示兩次
                    while (srSourceFS.EndOfStream == false)//檢查檔案格式
                    {
                        sendData = srSourceFS.ReadLine();
                        currentLineNumber++;
                        if (Utility.IsAsciiString(sendData) == false && isShowedMessageBox == false)
                        {
                            if (OnMessageBoxYesNoShowed != null) dr = OnMessageBoxYesNoShowed(
                                string.Format(Ipe300Common.Properties.Resources.LineFormatError + "\n" + Ipe300Common.Properties.Resources.ContinueWithThisFile, currentLineNumber, sendData));
                            if (dr == DialogResult.No || dr == DialogResult.Cancel)
                            {
                                _cancelConverter = true;
                                break;
                            }
                            else
                            {
                                isShowedMessageBox = true;//對話框出現過了
                                string logMsg = string.Format("\n\t\tJEDEC Format Incorrect: getData format error at Line[{0}]:[{1}]", currentLineNumber, sendData) + "\n\t\tUser Pressed Yes, chose to continue using the file.";
                                LogManager.write(logMsg); //Log manager requested to add log.
                            }
                        }
                        // Empty lines are skipped; the later length checks keep each Substring
                        // call in range.
                        if (sendData.Length < 1) continue;
                        // An L record gives a decimal fuse number, parsed with long.TryParse's
                        // default style, so "L00128 0110*" sets fuses 128 to 131 to 0, 1, 1, 0. A
                        // number that doesn't parse skips the line.
                        if (sendData.Substring(0, 1) == "L")//找位址
                        {
                            //connect the potential data to be send together
                            int index = sendData.IndexOf(" ");
                            if (index != -1)
                            {
                                if (long.TryParse(sendData.Substring(1, index - 1), out address) == false) continue;
                                // Takes the data after the first space with '*' removed; without a
                                // closing '*', the following lines are appended until one ends
                                // with '*'.
                                string startData = sendData.Substring(index + 1).TrimEnd('*');
                                dataArrayList.Clear(); dataArrayList.Add(startData.ToCharArray());
                                if (sendData.EndsWith("*") == false)
                                    getFuseData(srSourceFS, dataArrayList);
                                setFuseData(fsTargetFS, address, dataArrayList);
                            }
                            else//沒有空白鍵就去抓下一行
                            {
                                // With no space the number runs to the end of the line, and all
                                // data comes from the following lines.
                                if (long.TryParse(sendData.Substring(1, sendData.Length - 1), out address) == false) continue;
                                dataArrayList.Clear(); getFuseData(srSourceFS, dataArrayList);
                                setFuseData(fsTargetFS, address, dataArrayList);
                            }
                        }
                        else if (sendData.Length > 2)
                        {
                            // For E0/E1 only the leading 'E' is dropped, so the 0 or 1 is the
                            // first electrical fuse bit: "E0110*" writes 0, 1, 1, 0 from
                            // ElecticalFuseBuffer.DeviceStart.
                            if (sendData.Substring(0, 2) == "E0" || sendData.Substring(0, 2) == "E1")
                            {
                                // A BufferInfo that is not a PLDBufferInfo ends the whole read
                                // loop, not just this line.
                                if ((_convertInfo.BufferInfo is PLDBufferInfo) == false)
                                {
                                    break;
                                }
                                PLDBufferInfo oPLDBufferInfo = (PLDBufferInfo)_convertInfo.BufferInfo;
                                // A device without an electrical fuse region skips this record.
                                if (oPLDBufferInfo.ElecticalFuseBuffer == null)
                                    continue;

                                string startData = sendData.Substring(1).TrimEnd('*');
                                dataArrayList.Clear(); dataArrayList.Add(startData.ToCharArray());
                                if (sendData.EndsWith("*") == false)
                                    getFuseData(srSourceFS, dataArrayList);
                                setElecticalFuseData(fsTargetFS, dataArrayList);
                            }
                            else if (sendData.Substring(0, 2) == "EH" && sendData.Substring(sendData.Length - 1) == "*")
                            {
                                if ((_convertInfo.BufferInfo is PLDBufferInfo) == false)
                                {
                                    break;
                                }
                                PLDBufferInfo oPLDBufferInfo = (PLDBufferInfo)_convertInfo.BufferInfo;
                                if (oPLDBufferInfo.ElecticalFuseBuffer == null)
                                    continue;
                                //convert binary data to 4-bit char array
                                string eHexStr = sendData.Substring(2).TrimEnd('*');
                                // EH carries hex digits, each expanded by hexCon into four bits,
                                // most significant first, so "EHA*" writes 1, 0, 1, 0.
                                dataArrayList.Clear(); hexCon(eHexStr, dataArrayList); setElecticalFuseData(fsTargetFS, dataArrayList);
                            }
                        }
                        // Shorter lines end here; an L line also reaches the checks below, but
                        // none of them match a leading 'L'.
                        if (sendData.Length < 2) continue;
                        // U0/U1 work like E0/E1 but write from UserFuseBuffer.DeviceStart.
                        if (sendData.Substring(0, 2) == "U0" || sendData.Substring(0, 2) == "U1")//有U代表是對user fuse做操作
                        {
                            if ((_convertInfo.BufferInfo is PLDBufferInfo) == false)
                            {
                                break;
                            }
                            PLDBufferInfo oPLDBufferInfo = (PLDBufferInfo)_convertInfo.BufferInfo;
                            if (oPLDBufferInfo.UserFuseBuffer == null)
                                continue;

                            string startData = sendData.Substring(1).TrimEnd('*');
                            dataArrayList.Clear(); dataArrayList.Add(startData.ToCharArray());
                            if (sendData.EndsWith("*") == false)
                                getFuseData(srSourceFS, dataArrayList);
                            setUserFuseData(fsTargetFS, dataArrayList);
                        }
                        else if (sendData.Substring(0, 2) == "UH" && sendData.Substring(sendData.Length - 1) == "*")
                        {
                            if ((_convertInfo.BufferInfo is PLDBufferInfo) == false)
                            {
                                break;
                            }
                            PLDBufferInfo oPLDBufferInfo = (PLDBufferInfo)_convertInfo.BufferInfo;
                            if (oPLDBufferInfo.UserFuseBuffer == null)
                                continue;

                            // UH works like EH for the user fuse region.
                            string uHexStr = sendData.Substring(2).TrimEnd('*');
                            dataArrayList.Clear(); hexCon(uHexStr, dataArrayList);
                            setUserFuseData(fsTargetFS, dataArrayList);
                        }
                        else if (sendData.Substring(0, 2) == "UA" && sendData.Substring(sendData.Length - 1) == "*")
                        {
                            if ((_convertInfo.BufferInfo is PLDBufferInfo) == false)
                            {
                                break;
                            }
                            PLDBufferInfo oPLDBufferInfo = (PLDBufferInfo)_convertInfo.BufferInfo;
                            if (oPLDBufferInfo.UserFuseBuffer == null)
                                continue;

                            // UA carries ASCII text, eight bits per character via asciiCon, so
                            // "UAA*" writes 0, 1, 0, 0, 0, 0, 0, 1.
                            string uAsciiStr = sendData.Substring(2).TrimEnd('*');
                            dataArrayList.Clear(); asciiCon(uAsciiStr, dataArrayList);
                            setUserFuseData(fsTargetFS, dataArrayList);
                        }
                        if (sendData.Length < 3) continue;
                        // The "U 0" form drops "U ", so the data starts with the digit after the
                        // space.
                        if (sendData.Substring(0, 3) == "U 0" || sendData.Substring(0, 3) == "U 1")
                        {
                            if ((_convertInfo.BufferInfo is PLDBufferInfo) == false)
                            {
                                break;
                            }
                            PLDBufferInfo oPLDBufferInfo = (PLDBufferInfo)_convertInfo.BufferInfo;
                            if (oPLDBufferInfo.UserFuseBuffer == null)
                                continue;

                            string startData = sendData.Substring(2).TrimEnd('*');
                            dataArrayList.Clear(); dataArrayList.Add(startData.ToCharArray());
                            if (sendData.EndsWith("*") == false)
                                getFuseData(srSourceFS, dataArrayList);
                            setUserFuseData(fsTargetFS, dataArrayList);
                        }
                        else
                        {//probe or qualibe format, not supported.
                        }
                    }
                    // Leaving the loop through a break on a non-PLD buffer still gives true; only
                    // cancellation or an exception makes the result false.
                    if (_cancelConverter == false) result = true;
                }
            }
            catch (Exception ex)
            {
                if (OnMessageBoxShowed != null) OnMessageBoxShowed(Ipe300Common.Properties.Resources.CreateFileError + ex.ToString());
            }
            finally
            {
                if (srSourceFS != null) srSourceFS.Close();
                if (fsTargetFS != null) fsTargetFS.Close();
            }
            return result;
        }

        /// <summary>
        /// use to get default fuse state, and store to 'defaultFuse' above, other var:
        /// return value of bool type, 'success' or not.
        /// </summary>
        /// <param name="defaultFuse"></param>
        /// <returns></returns>
        private bool getDefaultFuseState(out byte defaultFuse)
        {
            bool success = false;
            string sendData;
            StreamReader srSourceFS = new StreamReader(_convertInfo.SourcePath);
            defaultFuse = 0;
            try
            {
                while (srSourceFS.EndOfStream == false)
                {
                    sendData = srSourceFS.ReadLine();
                    if (sendData == "F0*")
                    {
                        defaultFuse = 0;
                        success = true;
                        break;
                    }
                    else if (sendData == "F1*")
                    {
                        defaultFuse = 1;
                        success = true;
                        break;
                    }
                }
                srSourceFS.Close();
            }
            catch (Exception)
            {
            }
            finally
            {
                if (srSourceFS != null) srSourceFS.Close();
            }
            return success;
        }

        /// <summary>
        /// Always recreates the destination. The fill byte comes from getDefaultFuseState, falling
        /// back to UnusedByteValue, and any value other than 0 selects 0xFF: F1* gives 0xFF, no F
        /// line with UnusedByteValue 0x00 gives 0x00, and with 0x5A it gives 0xFF. After the fill,
        /// every bit of the electrical and user fuse regions is set when UnusedByteValue is
        /// non-zero and cleared when it is zero. A BufferInfo that is not a PLDBufferInfo makes the
        /// cast throw after the fill; the error is shown with ConvertFileError and the method
        /// returns false.
        /// </summary>
        private bool createDefautBinFile()
        {
            FileStream fs = new FileStream(_convertInfo.DestinationPath, FileMode.Create, FileAccess.ReadWrite);
            BinaryWriter bw = new BinaryWriter(fs, Encoding.Unicode);

            bool result = false;
            ulong fileLength = _convertInfo.BufferInfo.LengthInByte;
            try
            {
                // The file is written in 1 MiB blocks with a byte-by-byte tail; for 2.5 MiB that
                // is two full blocks, then 0.5 MiB singly, with progress reported at 0, 40 and 80.
                ulong bufferSize = 1048576;//1M = 1024 * 1024
                byte[] buffer = new byte[bufferSize];
                ulong writedSize = 0;

                byte defaultFuse;
                if (getDefaultFuseState(out defaultFuse) == false) defaultFuse = _convertInfo.UnusedByteValue;
                byte unusedByteValue = 0xff;
                if (defaultFuse == 0) unusedByteValue = 0x00;

                for (int i = 0; i < buffer.Length; i++)
                    buffer[i] = unusedByteValue;

                while (writedSize < fileLength && _cancelConverter == false)
                {

                    if (writedSize + bufferSize <= fileLength)  //write buffer
                    {
                        bw.Write(buffer, 0, buffer.Length);
                    }
                    else//Bin File內部資料總量不是1M的倍數時使用。
                    {
                        for (ulong i = writedSize; i < fileLength; i++)
                            bw.Write(unusedByteValue);
                    }
                    if (OnConvertProgressChanged != null) OnConvertProgressChanged((int)(writedSize * 100 / fileLength));
                    writedSize += bufferSize;
                }

                //reconfirm: protection fuse and user fuse should be as default file said
                var bufferInfo = (PLDBufferInfo)_convertInfo.BufferInfo;
                long address;

                if (bufferInfo.ElecticalFuseBuffer != null)
                {
                    address = bufferInfo.ElecticalFuseBuffer.DeviceStart;
                    // Bit i of the region is fuse DeviceStart + i, stored in byte address/8 at bit
                    // address%8; fuse 13 is byte 1, mask 0x20.
                    for (int i = 0; i < bufferInfo.ElecticalFuseBuffer.Length; i++, ++address)
                    {
                        fs.Position = address / 8;
                        int oneByteInt = fs.ReadByte();
                        if ((byte)_convertInfo.UnusedByteValue != 0)
                        {
                            byte bitValue = (byte)(0x01 << (int)(address % 8));
                            oneByteInt |= bitValue;
                        }
                        else
                        {
                            byte bitValue = (byte)~(0x01 << (int)(address % 8));
                            oneByteInt &= bitValue;
                        }
                        fs.Position = address / 8;
                        fs.WriteByte((byte)oneByteInt);
                    }
                }

                if (bufferInfo.UserFuseBuffer != null)
                {
                    address = bufferInfo.UserFuseBuffer.DeviceStart;
                    for (int i = 0; i < bufferInfo.UserFuseBuffer.Length; i++, ++address)
                    {
                        fs.Position = address / 8;
                        int oneByteInt = fs.ReadByte();
                        if ((byte)_convertInfo.UnusedByteValue != 0)
                        {
                            byte bitValue = (byte)(0x01 << (int)(address % 8));
                            oneByteInt |= bitValue;
                        }
                        else
                        {
                            byte bitValue = (byte)~(0x01 << (int)(address % 8));
                            oneByteInt &= bitValue;
                        }
                        fs.Position = address / 8;
                        fs.WriteByte((byte)oneByteInt);
                    }
                }

                if (_cancelConverter == false) result = true;
            }
            catch (Exception ex)
            {
                if (OnMessageBoxShowed != null) OnMessageBoxShowed(Ipe300Common.Properties.Resources.ConvertFileError + ex.ToString());
            }
            // Closed after the catch, so the file is released on failure too.
            if (bw != null) bw.Close();
            if (fs != null) fs.Close();

            return result;
        }

        /// <summary>
        /// Appends each following line, with '*' stripped, as its own char array until a line ends
        /// with '*'. At end of file ReadLine returns null and TrimEnd throws, which startConvert
        /// reports as an error.
        /// </summary>
        private void getFuseData(StreamReader sourceFileStream, List<char[]> dataList)
        {
            while (true)
            {
                string readData = sourceFileStream.ReadLine();
                string readPureData = readData.TrimEnd('*');
                dataList.Add(readPureData.ToCharArray());
                if (readData.EndsWith("*") == true)//資料行結束了
                    return;
            }
        }

        /// <summary>
        /// Walks all arrays as one bit sequence starting at address, so continuation lines carry on
        /// where the previous line ended. '1' sets and '0' clears bit address%8 of byte address/8;
        /// any other character, such as a space, is skipped but still uses up an address. For
        /// address 10 the mask is 0x04 in byte 1.
        /// </summary>
        private void setFuseData(FileStream targetFileStream, long address, List<char[]> dataList)
        {
            PLDBufferInfo oPLDBufferInfo = (PLDBufferInfo)_convertInfo.BufferInfo;

            foreach (var dataArray in dataList)
            {
                for (int i = 0; i < dataArray.Length; i++, ++address)
                {
                    // Main fuses occupy addresses below MainLength; data past it is dropped along
                    // with the rest of the record.
                    if (address >= oPLDBufferInfo.MainLength)
                        return;
                    if (address / 8 > (long)_convertInfo.BufferInfo.LengthInByte)
                        return;

                    // Each bit is read, changed and written back on its own, so other fuses in the
                    // same byte keep their values.
                    targetFileStream.Position = (address / 8);
                    int oneByteInt = targetFileStream.ReadByte();
                    if (dataArray[i] == '1')
                    {
                        byte uMaskbyte = (byte)(0x01 << (int)(address % 8));
                        oneByteInt |= uMaskbyte;
                    }
                    else if (dataArray[i] == '0')
                    {
                        byte uMaskbyte = (byte)~(0x01 << (int)(address % 8));
                        oneByteInt &= uMaskbyte;
                    }
                    else
                        continue;
                    targetFileStream.Position = (address / 8);
                    targetFileStream.WriteByte((byte)oneByteInt);

                }
            }
        }

        /// <summary>
        /// Writes bits the same way as setFuseData, but every call restarts at
        /// ElecticalFuseBuffer.DeviceStart and stops at DeviceStart + Length, so each E or EH
        /// record writes the region from its beginning.
        /// </summary>
        private void setElecticalFuseData(FileStream targetFileStream, List<char[]> dataList)
        {
            if ((_convertInfo.BufferInfo is PLDBufferInfo) == false) return;
            PLDBufferInfo oPLDBufferInfo = (PLDBufferInfo)_convertInfo.BufferInfo;
            long address = oPLDBufferInfo.ElecticalFuseBuffer.DeviceStart;
            foreach (var dataArray in dataList)
            {
                for (int i = 0; i < dataArray.Length; i++, ++address)
                {
                    if (address >= oPLDBufferInfo.ElecticalFuseBuffer.DeviceStart + oPLDBufferInfo.ElecticalFuseBuffer.Length)
                        return;
                    if (address / 8 > (long)_convertInfo.BufferInfo.LengthInByte)
                        return;

                    targetFileStream.Position = (address / 8);
                    int oneByteInt = targetFileStream.ReadByte();
                    if (dataArray[i] == '1')
                    {
                        byte uMaskbyte = (byte)(0x01 << (int)(address % 8));
                        oneByteInt |= uMaskbyte;
                    }
                    else if (dataArray[i] == '0')
                    {
                        byte uMaskbyte = (byte)~(0x01 << (int)(address % 8));
                        oneByteInt &= uMaskbyte;
                    }
                    else
                        continue;
                    targetFileStream.Position = (address / 8);
                    targetFileStream.WriteByte((byte)oneByteInt);

                }
            }
        }

        /// <summary>
        /// Works like setElecticalFuseData for UserFuseBuffer; each U, UH, UA or "U 0" record
        /// starts again at its DeviceStart.
        /// </summary>
        private void setUserFuseData(FileStream targetFileStream, List<char[]> dataList)
        {
            if ((_convertInfo.BufferInfo is PLDBufferInfo) == false) return;
            PLDBufferInfo oPLDBufferInfo = (PLDBufferInfo)_convertInfo.BufferInfo;
            long address = oPLDBufferInfo.UserFuseBuffer.DeviceStart;
            foreach (var dataArray in dataList)
            {
                for (int i = 0; i < dataArray.Length; i++, ++address)
                {
                    if (address >= oPLDBufferInfo.UserFuseBuffer.DeviceStart + oPLDBufferInfo.UserFuseBuffer.Length)
                        return;
                    if (address / 8 > (long)_convertInfo.BufferInfo.LengthInByte)
                        return;

                    targetFileStream.Position = (address / 8);
                    int oneByteInt = targetFileStream.ReadByte();
                    if (dataArray[i] == '1')
                    {
                        byte uMaskbyte = (byte)(0x01 << (int)(address % 8));
                        oneByteInt |= uMaskbyte;
                    }
                    else if (dataArray[i] == '0')
                    {
                        byte uMaskbyte = (byte)~(0x01 << (int)(address % 8));
                        oneByteInt &= uMaskbyte;
                    }
                    else
                        continue;
                    targetFileStream.Position = (address / 8);
                    targetFileStream.WriteByte((byte)oneByteInt);

                }
            }
        }

        /// <summary>
        /// Expands each hex digit into four '0'/'1' characters, most significant bit first, so "C"
        /// gives 1, 1, 0, 0. byte.Parse throws on any non-hex character, which ends the conversion
        /// through startConvert's catch.
        /// </summary>
        private void hexCon(string dataStr, List<char[]> dataList)
        {
            for (int i = 0; i < dataStr.Length; i++)
            {
                byte intCon = byte.Parse(dataStr.Substring(i, 1), System.Globalization.NumberStyles.HexNumber);
                var charCon = new char[4];
                for (int j = 0; j < charCon.Length; j++)
                {
                    if ((intCon & (0x08 >> j)) == 0)
                        charCon[j] = '0';
                    else
                        charCon[j] = '1';
                }
                dataList.Add(charCon);
            }
        }

        /// <summary>
        /// Expands each character into eight '0'/'1' characters, testing masks from 0x80 down to
        /// 0x01, so 'A' (0x41) gives 01000001; bits above the low eight of a character are not
        /// examined.
        /// </summary>
        private void asciiCon(string dataStr, List<char[]> dataList)
        {
            for (int i = 0; i < dataStr.Length; i++)
            {
                var oneStr = dataStr.ToCharArray(i, 1);
                var charCon = new char[8];
                for (int j = 0; j < charCon.Length; j++)
                {
                    if ((oneStr[0] & (0x80 >> j)) == 0)
                        charCon[j] = '0';
                    else
                        charCon[j] = '1';
                }
                dataList.Add(charCon);
            }
        }


        #endregion

        #endregion
    }
}
