/*
 * Converts a POF file into a flat binary file, reporting through events instead of showing UI
 * itself. convert calls startConvert, which checks the 12-byte file header, then reads PacketCount
 * packets in turn. Each packet is a 6-byte PacketHead followed by its payload. The code checks the
 * device-name packet against the current part number. It places address/data packets at their
 * start address in the output and appends UFM packets at the current output position.
 * _cancelConverter is shared by cancelConvert and startConvert; once it is set, startConvert
 * returns false.
 */
using Ipe300Communication;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Ipe300Common
{
    public class POF : IUserDataConverter
    {
        /// <summary>
        /// The file header holds a 4-byte type, 2 byte-order bytes, a 2-byte version and a 4-byte
        /// packet count; see POFHeader.
        /// </summary>
        private readonly int _pofHeaderLength = 12;
        /// <summary>
        /// Each packet head holds a 2-byte tag and a 4-byte length; see PacketHead.
        /// </summary>
        private readonly int _pofPacketHeadLength = 6;
        private UserDataConvertInfo _convertInfo;
        private volatile bool _cancelConverter = false;
        private CurrentDriverSetting _currentDriverSetting;
        private POFHeader _pofHeader;

        public event Action<int> OnConvertProgressChanged;

        public event Action<bool> OnConvertEnd;

        public event Action<string> OnMessageBoxShowed;

        public event Func<string, DialogResult> OnMessageBoxYesNoShowed;

        public POF(UserDataConvertInfo convertInfo, CurrentDriverSetting currentDriverSetting)
        {
            _convertInfo = convertInfo;
            _currentDriverSetting = currentDriverSetting;
        }

        /// <summary>
        /// 判断是否是pof文件
        /// </summary>
        public static bool getData(string lineData)
        {
            if (lineData.Length < 4)
                return false;
            string file_type = lineData.Substring(0, 4);
            if (file_type == "POF\0")
                return true;
            return false;
        }

        public void convert()
        {
            bool success = false;
            if (startConvert())
            {
                // On success, the converted file becomes the source for whatever reads
                // _convertInfo next. OnConvertEnd fires whether the conversion succeeded or
                // failed.
                _convertInfo.SourcePath = _convertInfo.DestinationPath;
                success = true;
            }

            if (OnConvertEnd != null)
            {
                OnConvertEnd(success);
            }
        }

        public void cancelConvert()
        {
            _cancelConverter = true;
        }

        private bool startConvert()
        {
            bool r = false;
            FileStream srcFileStream = null;
            FileStream desFileStream = null;
            DialogResult messageBoxDialogResult = DialogResult.None;
            try
            {
                srcFileStream = new FileStream(_convertInfo.SourcePath, FileMode.Open, FileAccess.Read);
                // FileMode.Create truncates or creates the destination before the header is
                // checked. A rejected file therefore still leaves an output file behind.
                desFileStream = new FileStream(_convertInfo.DestinationPath, FileMode.Create, FileAccess.Write);

                byte[] data = new byte[_pofHeaderLength]; int length = srcFileStream.Read(data, 0, data.Length);
                if (length < _pofHeaderLength)
                {
                    if (OnMessageBoxShowed != null)
                        OnMessageBoxShowed(Ipe300Common.Properties.Resources.FileFormatError);
                    _cancelConverter = true;
                }
                else
                {
                    // The header bytes are decoded with the system default encoding only to test
                    // the "POF\0" signature. POFHeader then parses the raw bytes.
                    string strData = System.Text.Encoding.Default.GetString(data);
                    if (getData(strData))
                        _pofHeader = new POFHeader(data);
                    else
                    {
                        if (OnMessageBoxShowed != null)
                            OnMessageBoxShowed(Ipe300Common.Properties.Resources.POFHeaderError);
                        _cancelConverter = true;
                    }
                }

                if (!_cancelConverter)
                {
                    byte[] packetHeadData = new byte[_pofPacketHeadLength];
                    // Packets are read strictly in sequence. The loop runs exactly PacketCount
                    // times unless a format error or a declined device-name prompt breaks out.
                    for (long i = 0; i < _pofHeader.PacketCount; i++)
                    {
                        length = srcFileStream.Read(packetHeadData, 0, packetHeadData.Length);
                        PacketHead packetHead = new PacketHead(packetHeadData, _pofHeader.ByteOrder);
                        // The declared length must fit in the bytes left in the source. For
                        // example, with 100 bytes remaining a length of 200 is rejected. A length
                        // with its top bit set arrives negative and is rejected too.
                        if (packetHead.Length < 0 || packetHead.Length > srcFileStream.Length - srcFileStream.Position)
                        {
                            if (OnMessageBoxShowed != null)
                                OnMessageBoxShowed(Ipe300Common.Properties.Resources.FileFormatError);
                            _cancelConverter = true;
                            break;
                        }
                        data = new byte[packetHead.Length];
                        length = srcFileStream.Read(data, 0, data.Length);
                        packetHead.Data = data;

                        // Packets with tags other than the three handled here are read and skipped
                        // without writing output.
                        if (packetHead.Tag == POFTagEnum.Device_Name)
                        {
                            string strPofDeviceName = System.Text.Encoding.Default.GetString(packetHead.Data);

                            string strCurrent_Partnumber = _currentDriverSetting.PartNumberInfo.PartNumber;
                            // Only the text before a parenthesis is compared. For example,
                            // "ABC(X)" becomes "ABC", which matches a device name "ABC123\0".
                            if (strCurrent_Partnumber.Contains("("))
                                strCurrent_Partnumber = strCurrent_Partnumber.Substring(0, strCurrent_Partnumber.IndexOf('('));

                            if (!strPofDeviceName.Contains(strCurrent_Partnumber))
                            {
                                if (OnMessageBoxYesNoShowed != null)
                                    messageBoxDialogResult = OnMessageBoxYesNoShowed(string.Format(Ipe300Common.Properties.Resources.POFDeviceNameError+"\n"+Ipe300Common.Properties.Resources.ContinueWithThisFile,
                                    strPofDeviceName.Trim('\0'), strCurrent_Partnumber));

                                // If no handler is attached to OnMessageBoxYesNoShowed, the result
                                // stays None. A mismatch then counts as "continue" and is only
                                // logged.
                                if ((messageBoxDialogResult == DialogResult.No) || (messageBoxDialogResult == DialogResult.Cancel))
                                {
                                    _cancelConverter = true;
                                    break;
                                }
                                else
                                {
                                    string message = string.Format("\n\t\tPOF Format Incorrect: Device Name Error! Device name record in file is [{0}], does not match" +
                                                "[{1}]\n\t\tUser Pressed Yes, chose to continue using the file.",
                                                                strPofDeviceName.Trim('\0'), strCurrent_Partnumber);
                                    LogManager.write(message);
                                }
                            }
                        }
                        else if (packetHead.Tag == POFTagEnum.Logical_Address_and_Data_32)
                        {
                            LogicalAddressAndData32 pofLogicalAddressAndData32 = new LogicalAddressAndData32(packetHead.Data, _pofHeader.ByteOrder);

                            // Seeking sets the write offset from the packet itself. Packets may
                            // therefore arrive in any address order, and writing past the current
                            // end extends the file.
                            desFileStream.Position = (long)pofLogicalAddressAndData32.StartAddress;
                            desFileStream.Write(pofLogicalAddressAndData32.pdata, 0, pofLogicalAddressAndData32.pdata.Length);
                        }
                        else if (packetHead.Tag == POFTagEnum.UFM_Data)
                        {
                            UFMData pofUFMData = new UFMData(packetHead.Data, _pofHeader.ByteOrder);

                            // UFMData.StartAddress is not used here. The bytes go wherever the
                            // previous write ended.
                            desFileStream.Write(pofUFMData.pdata, 0, pofUFMData.pdata.Length);
                        }

                        if (OnConvertProgressChanged != null)
                        {
                            // The value is the percentage of packets already done. With 4 packets
                            // it reports 0, 25, 50 and 75, and never reaches 100 inside the loop.
                            OnConvertProgressChanged((int)(i * 100L / _pofHeader.PacketCount));
                        }
                    }
                }

                if (!_cancelConverter)
                    r = true;
            }
            catch (Exception ex)
            {
                if (OnMessageBoxShowed != null)
                    OnMessageBoxShowed(Ipe300Common.Properties.Resources.CreateFileError + ex.ToString());
            }
            finally
            {
                // Both streams are closed whether the conversion succeeded or not. A stream that
                // failed to open is still null and is skipped.
                if (srcFileStream != null)
                    srcFileStream.Close();
                if (desFileStream != null)
                    desFileStream.Close();
            }

            return r;
        }
    }
}
