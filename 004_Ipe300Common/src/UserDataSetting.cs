/*
 * Holds one buffer's user-data record: the file and path it came from, the PC name and date, a
 * FileHash, checksum and CRC values over the whole data and over the data with skipped areas left
 * out, and checksum strings for the last loaded source file. Values arrive through the constructor
 * or the properties, and the class computes none of them itself. Log and the two getLogMessage
 * overloads only format these values into indented text lines. Which values they show depends on
 * shared RunTimeInfo state: the buffer group, the condition flags and the checksum results.
 */
namespace Ipe300Common
{
    using System;

    #region "UserDataSetting"
    /// <summary>
    /// The ExpandableObjectConverter lets a property grid open this object and show its nested
    /// properties.
    /// </summary>
    [Serializable]
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class UserDataSetting
    {
        #region "Accessors"
        /// <summary>
        /// Each SourceFile_* string starts as "N/A", and both log methods read "N/A" in
        /// SourceFile_TotalSum as meaning no source-file checksum has been loaded.
        /// </summary>
        public string SourceFile_TotalSum { get { return _sourcefile_totlsum; } set { _sourcefile_totlsum = value; } }
        public string SourceFile_CRC16 { get { return _sourcefile_crc16; } set { _sourcefile_crc16 = value; } }
        public string SourceFile_CRC32 { get { return _sourcefile_crc32; } set { _sourcefile_crc32 = value; } }
        /// <summary>
        /// This combined string is the one printed after "CRC16/CRC32:" in the summary line, while
        /// SourceFile_CRC16 and SourceFile_CRC32 are used only when just source-file checksums are
        /// reported.
        /// </summary>
        public string SourceFile_CRC16_32 { get { return _sourcefile_crc16_32; } set { _sourcefile_crc16_32 = value; } }
        public string SourceFile_MD5 { get { return _sourcefile_md5; } set { _sourcefile_md5 = value; } }
        public string SourceFile_SHA256 { get { return _sourcefile_sha256; } set { _sourcefile_sha256 = value; } }
        public string UserDataFileName { get { return _userDataFileName; } set { _userDataFileName = value; } }
        public string BufferName { get { return _bufferName; } set { _bufferName = value; } }
        public string UserDataFilePath { get { return _userDataFilePath; } set { _userDataFilePath = value; } }
        public string UserDataFileSource { get { return _userDataFileSource; } set { _userDataFileSource = value; } }
        public string PcName { get { return _pcName; } set { _pcName = value; } }
        public DateTime Date { get { return _date; } set { _date = value; } }
        public ulong Checksum { get { return _checksum; } set { _checksum = value; } }
        /// <summary>
        /// MainChecksum and SpareChecksum are not set by the constructor and are not written by
        /// either log method in this class.
        /// </summary>
        public ulong MainChecksum { get { return _mainChecksum; } set { _mainChecksum = value; } }
        public ulong SpareChecksum { get { return _spareChecksum; } set { _spareChecksum = value; } }
        public uint CRC16 { get { return _crc16; } set { _crc16 = value; } }
        public uint CRC32 { get { return _crc32; } set { _crc32 = value; } }
        public ulong ChecksumOfSkip { get { return _checksumOfSkip; } set { _checksumOfSkip = value; } }
        public uint CRC16OfSkip { get { return _crc16OfSkip; } set { _crc16OfSkip = value; } }
        public uint CRC32OfSkip { get { return _crc32OfSkip; } set { _crc32OfSkip = value; } }
        public FileHash FileHash { get { return _userDataHash; } set { _userDataHash = value; } }
        #endregion
        #region "Variables"
        private string _bufferName = "";
        private string _userDataFileName = null; //---- 用空白UserData時，值為 Null
        private string _userDataFilePath = "";
        private string _userDataFileSource = "";    //---- 紀錄userdata原始載入Path, 供作 XmlScript & HexConfigrationFile_Merge() 時的功能
        private string _pcName = "";
        private ulong _checksum = 0;
        private ulong _checksumOfSkip = 0;
        private ulong _mainChecksum = 0;            //---- Main Checksum
        private ulong _spareChecksum = 0;           //---- Spare Checksum
        private uint _crc16 = 0;
        private uint _crc16OfSkip = 0;
        private uint _crc32 = 0;
        private uint _crc32OfSkip = 0;
        FileHash _userDataHash = new FileHash();
        private DateTime _date = new DateTime();
        /// <summary>
        /// The "N/A" text here is the value getLogMessage compares against before adding the
        /// source-file summary line.
        /// </summary>
        private string _sourcefile_totlsum = "N/A";
        private string _sourcefile_crc16 = "N/A";
        private string _sourcefile_crc32 = "N/A";
        private string _sourcefile_crc16_32 = "N/A";
        private string _sourcefile_md5 = "N/A";
        private string _sourcefile_sha256 = "N/A";
        #endregion
        #region "Contructors"
        /// <summary>
        /// Leaves every field at its initial value: empty strings, zero sums, a new FileHash, "N/A"
        /// source strings and a null file name.
        /// </summary>
        public UserDataSetting() { }
        /// <summary>
        /// Takes crc32 and crc32OfSkip before crc16 and crc16OfSkip, so callers must keep that
        /// order. MainChecksum, SpareChecksum and the SourceFile_* strings keep their defaults
        /// until set through properties.
        /// </summary>
        public UserDataSetting(string bufferName, string userDataFileName, string userDataFilePath, string userDataFileSource, string pcName,
                        DateTime date, ulong checksum, ulong checksumOfSkip, uint crc32, uint crc32OfSkip, FileHash userDataHash, uint crc16, uint crc16OfSkip)
        {
            _bufferName = bufferName;
            _userDataFileName = userDataFileName;
            _userDataFilePath = userDataFilePath;
            _userDataFileSource = userDataFileSource; //---- 紀錄userdata原始載入Path, 供作XmlScript & HexConfigrationFile_Merge() 時的功能
            _pcName = pcName;
            _date = date;
            _checksum = checksum;
            _checksumOfSkip = checksumOfSkip;
            _crc32 = crc32;
            _crc32OfSkip = crc32OfSkip;
            _userDataHash = userDataHash;
            _crc16 = crc16;
            _crc16OfSkip = crc16OfSkip;
        }
        #endregion
        #region "Methods"
        /// <summary>
        /// Writes the lines built by the parameterless getLogMessage overload.
        /// </summary>
        public void Log()
        {
            LogManager.write(getLogMessage());
        }

        /// <summary>
        /// Uses ToString("X"), which gives uppercase hex with no padding. For example, a checksum
        /// of 0x00001A2B prints as "1A2B", unlike the fixed-width output of the counter overload.
        /// </summary>
        public System.Collections.Generic.List<string> getLogMessage()
        {
            System.Collections.Generic.List<string> lines = new System.Collections.Generic.List<string>();
            lines.Add("\t" + this._bufferName);
            lines.Add("\t\tUserdata Original Path:\n------\n" + this._userDataFileSource + "\n------");
            lines.Add("\t\tFile:" + this._userDataFileName);
            lines.Add("\t\tChecksum(Hex):" + this._checksum.ToString("X"));
            lines.Add("\t\tCRC16:" + this._crc16.ToString("X"));
            lines.Add("\t\tCRC32:" + this._crc32.ToString("X"));
            lines.Add("\t\tChecksum Of Skip(Hex):" + this._checksumOfSkip.ToString("X"));
            lines.Add("\t\tCRC16 of Skip:" + this._crc16OfSkip.ToString("X"));
            lines.Add("\t\tCRC32 of Skip:" + this._crc32OfSkip.ToString("X"));
            //---- 所有Buffer Group - Source File - IsUserdata - Checksum相關
            if (_sourcefile_totlsum != "N/A" && RunTimeInfo.BufferGroup != BufferGroup.NANDFLASH)
                lines.Add(string.Format("\t\tLast loaded Source File Checksum: {0},\t\tCRC16/CRC32: {1},\t\tMD5: {2},\t\tSHA256: {3}", _sourcefile_totlsum, _sourcefile_crc16_32, _sourcefile_md5, _sourcefile_sha256));

            return lines;
        }

        /// <summary>
        /// Here counter indexes RunTimeInfo.ChecksumResults.SourceFile.UserDataOriginalPath. That
        /// list is read only when the buffer group is not General, MultiSubBuffer or PLD and the
        /// list is not empty, so counter must then be a valid index into it.
        /// </summary>
        public System.Collections.Generic.List<string> getLogMessage(int counter)
        {
            System.Collections.Generic.List<string> lines = new System.Collections.Generic.List<string>();
            lines.Add("\t" + this._bufferName);

            // For General, MultiSubBuffer and PLD groups, or when no original paths were recorded,
            // this object's own source path is printed instead of the shared list entry.
            if ((RunTimeInfo.BufferGroup == BufferGroup.General || RunTimeInfo.BufferGroup == BufferGroup.MultiSubBuffer || RunTimeInfo.BufferGroup == BufferGroup.PLD)
                || RunTimeInfo.ChecksumResults.SourceFile.UserDataOriginalPath.Count == 0)
                lines.Add("\t\tUserdata Original Path:\n------\n" + this._userDataFileSource + "\n------");
            else
                lines.Add("\t\tUserdata Original Path:\n------\n" + RunTimeInfo.ChecksumResults.SourceFile.UserDataOriginalPath[counter] + "\n------");

            // A null _userDataFileName concatenates as an empty string, so a blank user data
            // prints "File:" with nothing after it.
            lines.Add("\t\tFile:" + this._userDataFileName);

            // With ChecksumOnlySourceFile set, the stored source-file strings replace the computed
            // values. The "of Skip" lines then repeat those same strings, since no separate skip
            // values exist for the source file.
            if (!RunTimeInfo.CONDITION_FLAGS.ChecksumOnlySourceFile)
            {
                // Passes a length of 8 for the checksum and CRC32 values and 4 for the CRC16
                // values.
                lines.Add("\t\tChecksum(Hex):" + Utility.getChecksumStringbyLength(_checksum, 8));
                lines.Add("\t\tCRC16:" + Utility.getChecksumStringbyLength(_crc16, 4));
                lines.Add("\t\tCRC32:" + Utility.getChecksumStringbyLength(_crc32, 8));
                lines.Add("\t\tChecksum Of Skip(Hex):" + Utility.getChecksumStringbyLength(_checksumOfSkip, 8));
                lines.Add("\t\tCRC16 of Skip:" + Utility.getChecksumStringbyLength(_crc16OfSkip, 4));
                lines.Add("\t\tCRC32 of Skip:" + Utility.getChecksumStringbyLength(_crc32OfSkip, 8));
            }
            else
            {
                lines.Add("\t\tChecksum(Hex):" + SourceFile_TotalSum);
                lines.Add("\t\tCRC16:" + SourceFile_CRC16);
                lines.Add("\t\tCRC32:" + SourceFile_CRC32);
                lines.Add("\t\tChecksum Of Skip(Hex):" + SourceFile_TotalSum);
                lines.Add("\t\tCRC16 of Skip:" + SourceFile_CRC16);
                lines.Add("\t\tCRC32 of Skip:" + SourceFile_CRC32);
            }

            //---- 所有Buffer Group - Source File - IsUserdata - Checksum相關
            if (_sourcefile_totlsum != "N/A" && (RunTimeInfo.BufferGroup == BufferGroup.General || RunTimeInfo.BufferGroup == BufferGroup.MultiSubBuffer))
                lines.Add(string.Format("\t\tLast loaded Source File Checksum: {0},\t\tCRC16/CRC32: {1},\t\tMD5: {2},\t\tSHA256: {3}", _sourcefile_totlsum, _sourcefile_crc16_32, _sourcefile_md5, _sourcefile_sha256));

            return lines;
        }
        #endregion
    }
    #endregion
}
