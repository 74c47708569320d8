/*
 * Turns an XML control file into a binary image. convert first writes a destination file of
 * BufferInfo.LengthInByte bytes filled with UnusedByteValue, or keeps an existing one when
 * UnusedByte is DontCare. checkFormat then collects octet address/data pairs into _octetTable and
 * the linked xpv file paths into _xpvFilePathList. loadOctet and loadXpv patch bytes of that file
 * from the two collections in that order, so xpv data overwrites octet data at the same offset.
 * Errors, progress and the outcome are reported through events, and cancelConvert sets a flag that
 * each stage checks between steps.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DorreVex;

namespace Ipe300Common
{
    /// <summary>
    /// 组织数据文件用于XML数据解释,数据转换类型。
    /// </summary>
    public class GreenPeakXml : IUserDataConverter
    {
        #region Member Variables

        /// <summary>
        /// Element names searched for in the XML: _xmlNode must be the document's root element, and
        /// the others are found at any depth by checkFormat.
        /// </summary>
        private readonly string _xmlNode;
        private readonly string _xmlfirmwareTag;
        private readonly string _xmlIRDBTag;
        private readonly string _xmlLotNumberTag;
        private readonly string _xmlOctetAdrTag;
        private readonly string _xmlOctetDataTag;

        /// <summary>
        /// Holds source and destination paths, buffer length and fill byte; convert replaces
        /// SourcePath with DestinationPath after a successful run.
        /// </summary>
        private UserDataConvertInfo _convertInfo;

        /// <summary>
        /// Filled by checkFormat in firmware, IRDB, lot-number order and read by loadXpv in that
        /// order; _octetTable maps the raw address text of each octet pair to its raw data text.
        /// </summary>
        private List<string> _xpvFilePathList;
        private Dictionary<string, string> _octetTable;

        /// <summary>
        /// Set by cancelConvert and polled by the fill loop, startConvert and the xpv line loop;
        /// volatile so a write made from another thread is seen by a running loop.
        /// </summary>
        private volatile bool _cancelConverter;

        #endregion

        #region Events

        /// <summary>
        /// Progress values are percentages from 0 to 100, OnConvertEnd carries whether both stages
        /// succeeded, and OnMessageBoxShowed carries error text for display.
        /// </summary>
        public event Action<int> OnConvertProgressChanged;
        public event Action<bool> OnConvertEnd;
        public event Action<string> OnMessageBoxShowed;
        public event Func<string, DialogResult> OnMessageBoxYesNoShowed;

        #endregion

        #region Public Functions

        /// <summary>
        /// Leaves _convertInfo null, so an instance built this way can run checkFormat, which does
        /// not read it, but not convert.
        /// </summary>
        public GreenPeakXml()
        {
            _xmlNode = "FTS_control_data";
            _xmlfirmwareTag = "Firmware_xpv_link";
            _xmlIRDBTag = "IRDB_xpv_link";
            _xmlLotNumberTag = "Lot_number_link";
            _xmlOctetAdrTag = "Octet_adr";
            _xmlOctetDataTag = "Octet_data";

            _xpvFilePathList = new List<string>();
            _octetTable = new Dictionary<string, string>();
            _cancelConverter = false;
        }

        public GreenPeakXml(UserDataConvertInfo convertInfo)
        {
            _xmlNode = "FTS_control_data";
            _xmlfirmwareTag = "Firmware_xpv_link";
            _xmlIRDBTag = "IRDB_xpv_link";
            _xmlLotNumberTag = "Lot_number_link";
            _xmlOctetAdrTag = "Octet_adr";
            _xmlOctetDataTag = "Octet_data";

            _xpvFilePathList = new List<string>();
            _octetTable = new Dictionary<string, string>();
            _cancelConverter = false;

            _convertInfo = convertInfo;
        }

        /// <summary>
        /// The order is required: startConvert opens the destination with FileMode.Open, so it
        /// depends on createDefautBinFile having made the file. OnConvertEnd fires with false when
        /// either stage fails.
        /// </summary>
        public void convert()
        {
            bool result = false;

            if (createDefautBinFile() == true)//create default file
            {
                if (startConvert() == true)//convert
                {
                    // SourcePath now names the produced binary.
                    _convertInfo.SourcePath = _convertInfo.DestinationPath;
                    result = true;
                }
            }
            if (OnConvertEnd != null) OnConvertEnd(result);
        }

        /// <summary>
        /// Only sets the flag; the running stage stops at its next check and convert then reports
        /// false.
        /// </summary>
        public void cancelConvert()
        {
            _cancelConverter = true;
        }

        #endregion

        #region Private Functions

        #region Critical Functions

        private bool startConvert()
        {
            bool result = false;

            FileStream fsTargetFS = null;
            try
            {
                // Fills _xpvFilePathList and _octetTable from the XML source. A rejected file adds
                // nothing, so both loaders then write nothing and the run still reports success
                // unless cancelled.
                checkFormat(_convertInfo.SourcePath);

                fsTargetFS = new FileStream(_convertInfo.DestinationPath, FileMode.Open, FileAccess.Write);//用來寫入
                // Octets are written before xpv data, so an xpv byte at the same offset wins.
                if (_cancelConverter == false)
                    loadOctet(fsTargetFS);
                if (_cancelConverter == false)
                    loadXpv(fsTargetFS);

                if (_cancelConverter == false)
                    result = true;
                else
                {
                    // A cancelled run resets the progress display to 0.
                    if (OnConvertProgressChanged != null) OnConvertProgressChanged(0);
                }
            }
            catch (Exception ex)
            {
                // Any exception here, such as a repeated octet address from checkFormat or an I/O
                // error in a loader, is shown with the CreateFileError text and the run reports
                // false.
                if (OnMessageBoxShowed != null) OnMessageBoxShowed(Ipe300Common.Properties.Resources.CreateFileError + ex.ToString());
            }
            finally
            {
                if (fsTargetFS != null) fsTargetFS.Close();
            }
            return result;
        }

        private bool createDefautBinFile()
        {
            // An existing destination is kept as is when UnusedByte is DontCare; otherwise
            // FileMode.Create below truncates and refills it.
            if (File.Exists(_convertInfo.DestinationPath))
                if (_convertInfo.UnusedByte == FileUnusedByte.DontCare)//if dontcare, * not change file and go on
                    return true;

            //create default file
            FileStream fileStream = new FileStream(_convertInfo.DestinationPath, FileMode.Create, FileAccess.Write);
            // The encoding only affects char and string writes; only bytes are written here.
            BinaryWriter binaryWriter = new BinaryWriter(fileStream, Encoding.Unicode);

            bool result = false;
            ulong fileLength = _convertInfo.BufferInfo.LengthInByte;
            try
            {
                // Writes proceed in 1 MiB blocks: for LengthInByte = 2.5 MiB the loop writes two
                // full blocks, then 0.5 MiB byte by byte, reporting 0, 40 and 80 percent. With a
                // length of zero the loop never runs and the method returns true.
                ulong bufferSize = 1048576;//1M = 1024 * 1024
                byte[] buffer = new byte[bufferSize];
                ulong writedSize = 0;

                for (int i = 0; i < buffer.Length; i++)
                    buffer[i] = _convertInfo.UnusedByteValue;

                while (writedSize < fileLength && _cancelConverter == false)
                {
                    if (writedSize + bufferSize <= fileLength)  //write buffer
                    {
                        binaryWriter.Write(buffer, 0, buffer.Length);
                    }
                    else//Bin File內部資料總量不是1M的倍數時使用。
                    {
                        // The last partial block writes exactly fileLength - writedSize bytes, so
                        // the file ends at LengthInByte.
                        for (ulong i = writedSize; i < fileLength; i++)
                            binaryWriter.Write(_convertInfo.UnusedByteValue);
                    }
                    // Reported before writedSize advances, so this loop never reports 100.
                    if (OnConvertProgressChanged != null) OnConvertProgressChanged((int)(writedSize * 100 / fileLength));
                    writedSize += bufferSize;
                }

                // A cancelled fill returns false and leaves the partly written file in place.
                if (_cancelConverter == false) result = true;
            }
            catch (Exception ex)
            {
                // Errors inside the loop are shown with the ConvertFileError text; the writer and
                // stream are still closed below.
                if (OnMessageBoxShowed != null) OnMessageBoxShowed(Ipe300Common.Properties.Resources.ConvertFileError + ex.ToString());
            }
            binaryWriter.Close();
            fileStream.Close();

            return result;
        }

        /// <summary>
        /// Address and data must each be longer than two characters and start with lowercase "0x";
        /// the rest is parsed as hex, the address as a long and the data as one byte. So "0x1F"
        /// with "0xA5" writes 0xA5 at offset 31, while data "0x100" fails. The first bad pair or
        /// out-of-range address shows a message and stops the loop, and pairs already written stay
        /// in the file.
        /// </summary>
        private void loadOctet(FileStream targetFileStream)
        {
            long address = 0;
            byte dataByte = 0;

            foreach (var octetPair in _octetTable)
            {
                string key = octetPair.Key;
                string value = octetPair.Value;

                bool convertAddressSuccess = false;
                bool convertDataSuccess = false;
                if (key.Length > 2)
                {
                    if (key.Substring(0, 2) == "0x")//轉換資料為1 byte char 16進制
                    {
                        key = key.Substring(2);
                        convertAddressSuccess = long.TryParse(key, System.Globalization.NumberStyles.AllowHexSpecifier, null, out address);
                    }
                }
                if (value.Length > 2)
                {
                    if (value.Substring(0, 2) == "0x")
                    {
                        value = value.Substring(2);
                        convertDataSuccess = byte.TryParse(value, System.Globalization.NumberStyles.AllowHexSpecifier, null, out dataByte);
                    }
                }

                if (convertAddressSuccess && convertDataSuccess)
                {
                    // The bound is the current length of the file made by createDefautBinFile.
                    if (address > targetFileStream.Length)
                    {
                        if (OnMessageBoxShowed != null) OnMessageBoxShowed(Ipe300Common.Properties.Resources.OctetAddressOutOfRange);
                        break;
                    }
                    targetFileStream.Position = address;
                    targetFileStream.WriteByte(dataByte);
                }
                else
                {
                    if (OnMessageBoxShowed != null) OnMessageBoxShowed(Ipe300Common.Properties.Resources.OctetFormatError);
                    break;
                }
            }
        }

        private void loadXpv(FileStream targetFileStream)
        {
            long address = 0;
            byte dataByte = 0;
            StreamReader srSourceFS = null;

            for (int i = 0; i < _xpvFilePathList.Count; i++)
            {
                // Progress is reported per file before it is read; with three files it reports 33,
                // 66 and 100.
                if (OnConvertProgressChanged != null) OnConvertProgressChanged((i + 1) * 100 / _xpvFilePathList.Count);
                // Missing files are skipped without a message.
                if (File.Exists(_xpvFilePathList[i]) == false)
                {
                    continue;
                }

                srSourceFS = new StreamReader(_xpvFilePathList[i]);
                // Cancelling stops reading the current file; later files are still opened, but no
                // lines are read from them.
                while (srSourceFS.EndOfStream == false && _cancelConverter == false)
                {
                    string[] lineDataArray = srSourceFS.ReadLine().Split(' ');//切割每一行的資料
                    bool convertAddressSuccess = false;
                    bool convertDataSuccess = false;
                    // A first token of one character or less, such as from an empty line, leaves
                    // convertAddressSuccess false and ends in the format error below.
                    if (lineDataArray[0].Length > 1)
                    {
                        if (lineDataArray[0].Substring(0, 1) != "@")
                        {
                            if (OnMessageBoxShowed != null) OnMessageBoxShowed(Path.GetFileName(_xpvFilePathList[i]) + Ipe300Common.Properties.Resources.FileFormatError);
                            break;
                        }
                        string hexAddressStr = lineDataArray[0].Substring(1);
                        convertAddressSuccess = long.TryParse(hexAddressStr, System.Globalization.NumberStyles.AllowHexSpecifier, null, out address);//轉換16進制數字
                    }
                    // Tokens that don't parse, including empty strings from repeated spaces, are
                    // passed over; a line with no valid byte is a format error.
                    for (int j = 1; j < lineDataArray.Length; j++)
                    {
                        convertDataSuccess = byte.TryParse(lineDataArray[j], System.Globalization.NumberStyles.AllowHexSpecifier, null, out dataByte);
                        if (convertDataSuccess)
                        {
                            break;
                        }
                    }

                    if (convertAddressSuccess && convertDataSuccess)
                    {
                        // Addresses below 0x8000 cannot map into the file and are reported as out
                        // of range.
                        if (address >= 0x8000)//用來除錯判斷地址長度是否正確
                        {
                            address -= 0x8000;//base address offset
                            if (address > targetFileStream.Length)
                                convertAddressSuccess = false;
                            else
                            {
                                targetFileStream.Position = address;
                                targetFileStream.WriteByte(dataByte);
                            }
                        }
                        else
                            convertAddressSuccess = false;

                        if (convertAddressSuccess == false)
                        {
                            if (OnMessageBoxShowed != null) OnMessageBoxShowed(Path.GetFileName(_xpvFilePathList[i]) + Ipe300Common.Properties.Resources.AddressOutOfRange);
                            break;
                        }
                    }
                    else
                    {
                        if (OnMessageBoxShowed != null) OnMessageBoxShowed(Path.GetFileName(_xpvFilePathList[i]) + Ipe300Common.Properties.Resources.FileFormatError);
                        break;
                    }
                }
                if (srSourceFS != null) srSourceFS.Close();
            }
        }

        /// <summary>
        /// Accepts the file only if it loads as XML, its root element is FTS_control_data, and it
        /// has at least one Octet_adr and one Octet_data element with equal counts; xpv link
        /// elements are optional. The collections are filled only after every check passes. Address
        /// and data nodes are paired by document order, and Dictionary.Add throws on a repeated
        /// address text.
        /// </summary>
        public bool checkFormat(string filePath)
        {
            var doc = new XmlDocument();
            try
            {
                doc.Load(filePath);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception Occured during loading XML file, should be loading none-xml file.");
                ErrorManager.write(ex); //Log manager requested to add log.
                return false;
            }

            // A path without "//" is evaluated from the document node, so it matches only a root
            // element of that name.
            if (doc.SelectSingleNode(_xmlNode) == null)
                return false;

            XmlNodeList firmwareNodes = doc.SelectNodes("//" + _xmlfirmwareTag);
            XmlNodeList irdbNodes = doc.SelectNodes("//" + _xmlIRDBTag);
            XmlNodeList lotNumberNodes = doc.SelectNodes("//" + _xmlLotNumberTag);
            XmlNodeList octetAddressNodes = doc.SelectNodes("//" + _xmlOctetAdrTag);
            if (octetAddressNodes.Count == 0)
                return false;

            XmlNodeList octetDataNodes = doc.SelectNodes("//" + _xmlOctetDataTag);
            if (octetDataNodes.Count == 0)
                return false;
            if (octetAddressNodes.Count != octetDataNodes.Count)
                return false;

            // Link texts are file names resolved relative to the XML file's own folder.
            string txeFileFolderPath = Path.GetDirectoryName(filePath);//xml文件内指定的每笔xpv文件都一定是和xml文件存储在同一个文件夹内。
            for (int i = 0; i < firmwareNodes.Count; i++)
                addXpvFilePath(txeFileFolderPath, firmwareNodes[i].InnerText);
            for (int i = 0; i < irdbNodes.Count; i++)
                addXpvFilePath(txeFileFolderPath, irdbNodes[i].InnerText);
            for (int i = 0; i < lotNumberNodes.Count; i++)
                addXpvFilePath(txeFileFolderPath, lotNumberNodes[i].InnerText);//firmware、irdb、lotnumber必须分别依次写入以便存储正确的位置。

            for (int i = 0; i < octetAddressNodes.Count; i++)
                _octetTable.Add(octetAddressNodes[i].InnerText, octetDataNodes[i].InnerText);//Octet Address/Data成对存入
            return true;
        }

        /// <summary>
        /// Joins folder and name with a backslash and adds the joined string only when its resolved
        /// full path lies inside the resolved folder. For a folder F, "fw.xpv" resolves inside F
        /// and is added, while "..\fw.xpv" resolves to F's parent and is dropped. A name that
        /// Path.GetFullPath rejects is dropped too, all without a message.
        /// </summary>
        private void addXpvFilePath(string folderPath, string fileName)
        {
            string filePath = string.Format("{0}\\{1}", folderPath, fileName);
            try
            {
                // An empty folder, as when the XML path has no directory part, is taken as the
                // root of the current drive. The appended separator stops a sibling such as F2
                // from matching folder F by a plain prefix, and the comparison ignores case.
                string fullFolder = Path.GetFullPath(string.IsNullOrEmpty(folderPath) ? "\\" : folderPath)
                    .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                string fullFile = Path.GetFullPath(filePath);
                if (fullFile.StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase) == false)
                    return;
            }
            catch (Exception)
            {
                return;
            }
            // The unresolved joined path is stored, and loadXpv opens it as given.
            _xpvFilePathList.Add(filePath);
        }

        #endregion

        #endregion
    }
}
