/*
 * Converts an Intel HEX text file into a fixed-size binary image at the destination path. convert
 * first fills the whole destination with the unused byte value, then reopens it and writes each
 * data record at a position derived from the record address. On success it points SourcePath at
 * the destination. Both stages poll a shared volatile cancel flag that cancelConvert sets, and
 * OnConvertEnd reports the combined result. Exceptions are caught and shown through
 * OnMessageBoxShowed rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Ipe300Common.Properties;

namespace Ipe300Common
{
    public class ADP_1051_HEX : IUserDataConverter
    {
        private UserDataConvertInfo _convertInfo;

        public event Action<int> OnConvertProgressChanged;
        public event Action<bool> OnConvertEnd;
        public event Action<string> OnMessageBoxShowed;
        public event Func<string, DialogResult> OnMessageBoxYesNoShowed;


        /// <summary>
        /// Volatile so a cancel request made while convert is running is seen by the loops in both
        /// stages. Nothing in the class sets it back to false, so once it is set, later convert
        /// calls on the same instance also report failure.
        /// </summary>
        private volatile bool _cancelConverter = false;



        public ADP_1051_HEX(UserDataConvertInfo convertInfo)
        {
            _convertInfo = convertInfo;
        }


        /// <summary>
        /// Parses the line with a throwaway IntelLine and returns only whether parsing succeeded;
        /// the parsed record is discarded.
        /// </summary>
        public static bool getData(string lineData)
        {
            IntelLine intelLine = new IntelLine();
            return intelLine.getData(lineData);
        }

        #region

        /// <summary>
        /// The padding stage must run first because startConvert opens the destination with
        /// FileMode.Open and only overwrites positions, so it needs the file to already exist at
        /// full length. If either stage fails or is cancelled, OnConvertEnd fires once with false.
        /// </summary>
        public void convert()
        {
            bool resultFlag = false;

            if (createDefautBinFile())//用途:Defaultファイルを作る　
            {
                if (startConvert())//用途:(.hex)=> (.bin) コンバート
                {
                    // Later readers of this shared info then see the binary image rather than the
                    // hex text.
                    _convertInfo.SourcePath = _convertInfo.DestinationPath;
                    resultFlag = true;
                }
            }
            if (OnConvertEnd != null) OnConvertEnd(resultFlag);
        }

        public void cancelConvert()
        {
            _cancelConverter = true;
        }

        private bool startConvert()
        {
            int lineCount = 0;
            bool convertFlag = false;
            List<byte> bindata = new List<byte>();
            // The file is opened without truncation, so every byte that no record touches keeps
            // the padding value.
            FileStream fsWrite = new FileStream(_convertInfo.DestinationPath, FileMode.Open, FileAccess.Write); //デフォルトの書き込みファイルbinを開く
            BinaryWriter hexFileWrite = new BinaryWriter(fsWrite, System.Text.Encoding.Unicode);
            IEnumerable<string> intelHexLines = File.ReadLines(_convertInfo.SourcePath);

            try
            {
                foreach (string lineData in intelHexLines)
                {
                    if (_cancelConverter)
                    {
                        break;
                    }
                    IntelLine intelLine = new IntelLine();
                    lineCount++;
                    // Blank or whitespace-only lines are skipped, but they are still counted in
                    // lineCount.
                    if (lineData.Trim() == String.Empty) // ""か調べる //
                        continue;
                    // A line that fails to parse sets the cancel flag, so the method returns false
                    // exactly as it does for a user cancel.
                    if (!intelLine.getData(lineData))
                    {
                        _cancelConverter = true;
                        break;
                    }
                    if (intelLine.Recordtype == IntelRecordTypeEnum.Data)
                    {
                        long dataWriteAddress = 0;
                        bindata = intelLine.Data.ToList<byte>();
                        // Each address below 0x100 takes two bytes starting at 0x200. For example,
                        // address 0x10 lands at 0x10*2+0x200 = 0x220. A one-byte record is padded
                        // with 0xFF so it still fills both bytes.
                        if (intelLine.Address < 0x100)//用途:各種アドレー割合
                        {
                            dataWriteAddress = (intelLine.Address * 2) + 0x200;
                            if (intelLine.DataCount == 1) //用途:最終行取る場合
                                bindata.Add(0xff);
                        }
                        else if (intelLine.Address >= 0xFE00 && intelLine.Address < 0xFF00)
                        {
                            // Addresses 0xFE00 to 0xFEFF take two bytes each starting at 0x400, so
                            // 0xFE05 lands at 5*2+0x400 = 0x40A. One-byte records here are padded
                            // with 0x00. Addresses in no range keep position 0 unless the next
                            // check applies.
                            dataWriteAddress = ((intelLine.Address - 0xFE00) * 2) + 0x400;
                            if (intelLine.DataCount == 1)//用途:最終行取る場合
                                bindata.Add(0x00);
                        }
                        // This is checked after the ranges above, so decimal addresses 178 to 191
                        // override the below-0x100 mapping. Each gets a 512-byte slot from 0x600;
                        // for example, 180 maps to (180-178)*512+0x600 = 0xA00.
                        if (intelLine.Address >= 178 && intelLine.Address <= 191)
                        {
                            dataWriteAddress = (intelLine.Address - 178) * 512 + 0x600;
                        }
                        hexFileWrite.BaseStream.Position = dataWriteAddress;
                        // One-byte records and the 178–191 block are written in record order.
                        // Two-byte records are reversed first so their second byte is stored
                        // first. Records with any other count outside 178–191 are not written.
                        if (intelLine.DataCount == 1 || (intelLine.Address >= 178 && intelLine.Address <= 191))
                            hexFileWrite.Write(bindata.ToArray(), 0, bindata.Count);
                        else if (intelLine.DataCount == 2)
                        {
                            bindata.Reverse();
                            hexFileWrite.Write(bindata.ToArray(), 0, bindata.Count);
                        }

                    }
                    else if (intelLine.Recordtype == IntelRecordTypeEnum.End)
                    {
                        // An End record stops reading, and any lines after it are ignored.
                        break;
                    }
                }
                // Success requires that there was no cancel, no parse failure and no exception,
                // because a caught exception skips this line.
                if (!_cancelConverter)
                    convertFlag = true;
            }
            catch (Exception ex)
            {
                if (OnMessageBoxShowed != null) OnMessageBoxShowed(Resources.CreateFileError + ex.ToString());
            }
            // The writer and stream are closed on both the normal path and the caught-exception
            // path.
            hexFileWrite.Flush();
            hexFileWrite.Close();
            fsWrite.Close();
            return convertFlag;
        }

        /// <summary>
        /// Creates or truncates the destination and fills it with UnusedByteValue up to
        /// BufferInfo.LengthInByte, writing whole 1 MiB blocks and then the remainder byte by byte.
        /// For a 2.5 MiB length, two blocks are written, followed by 0.5 MiB of single bytes. A
        /// zero length writes nothing and returns true. Progress is reported as the percentage at
        /// each block's start, so it stays below 100.
        /// </summary>
        private bool createDefautBinFile() //用途:Defaultファイルを作る
        {

            FileStream fs = new FileStream(_convertInfo.DestinationPath, FileMode.Create, FileAccess.Write);
            

            byte[] data = null;
            BinaryWriter writer = new BinaryWriter(fs, System.Text.Encoding.Unicode);

            bool createSuccessFlag = false;

            ulong endAddress = _convertInfo.BufferInfo.LengthInByte;

            try
            {
                ulong blockSize = 1048576; //1048576 = 1024 * 1024
                data = new byte[blockSize];
                for (int i = 0; i < data.Length; i++) data[i] = _convertInfo.UnusedByteValue;

                // The non-short-circuit & evaluates both sides, and the loop ends when either the
                // end is reached or a cancel is seen.
                for (ulong address = 0; address < endAddress & !_cancelConverter; address += blockSize)
                {
                    if ((address + blockSize) <= endAddress)
                    {
                        writer.Write(data, 0, data.Length);
                    }
                    else
                    {
                        for (ulong i = address; i < endAddress; i++) writer.Write(_convertInfo.UnusedByteValue);
                    }

                    if (OnConvertProgressChanged != null) OnConvertProgressChanged((int)(address * 100 / endAddress));
                }

                if (!_cancelConverter) createSuccessFlag = true;
            }
            catch (Exception ex)
            {

                if (OnMessageBoxShowed != null) OnMessageBoxShowed(Resources.ConvertFileError + ex.ToString());

                Debug.Write(ex.ToString());
            }

            if (writer != null) writer.Close();
            if (fs != null) fs.Close();


            return createSuccessFlag;
        }

        /// <summary>
        /// Sums the hex byte pairs after the leading character, stopping before the final two
        /// characters, then negates the sum modulo 256. For example, bytes summing to 0x1F give
        /// 0xE1, which must equal defineSum.
        /// </summary>
        private static bool clacChecksum(string lineData, byte defineSum)
        {
            byte sumCheck = 0;
            for (int counter = 0; counter < (lineData.Length - 3) / 2; counter++)
                sumCheck += Convert.ToByte(lineData.Substring(1 + (counter * 2), 2), 16);

            sumCheck = (byte)(0 - sumCheck);
            if (sumCheck != defineSum)
                return false;
            return true;
        }
        #endregion
    }
}
