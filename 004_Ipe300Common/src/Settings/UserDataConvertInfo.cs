using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using DorreVex;

namespace Ipe300Common
{
    /// <summary>
    /// What one user-data conversion needs: the source file and its format, the buffer it goes to
    /// (written to DestinationPath), the address window (file start and end, buffer start), the
    /// value of unused bytes and the swap. Kept in the job setting (XML) per buffer.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class UserDataConvertInfo
    {
        private string _sourcePath;
        private string _destinationPath;
        private string _userDataOriginPath;
        private FileFormat _format;
        private BufferInfo _bufferInfo;
        private long _fileStartAddress;
        private long _fileEndAddress;
        private long _bufferStartAddress;
        private FileUnusedByte _unusedByte = FileUnusedByte.DontCare;
        private byte _unusedByteValue = 0xFF;
        private bool _fillByZero;
        private SwapType _swapStatus = SwapType.None;
        private List<ChecksumZone> _swapZoneList = new List<ChecksumZone>();
        private List<FileUnusedByte> _customUnusedByteList = new List<FileUnusedByte>();
        private List<KeyValuePair<string, byte>> _customBlankValueList = new List<KeyValuePair<string, byte>>();

        public UserDataConvertInfo()
        {
        }

        /// <param name="unusedByteValue">the blank value of the buffer, written where the file has no data</param>
        public UserDataConvertInfo(byte unusedByteValue)
        {
            _unusedByteValue = unusedByteValue;
        }

        public string SourcePath { get { return _sourcePath; } set { _sourcePath = value; } }
        public string DestinationPath { get { return _destinationPath; } set { _destinationPath = value; } }
        /// <summary>
        /// The file the user picked, when SourcePath is a copy made from it.
        /// </summary>
        public string UserDataOriginPath { get { return _userDataOriginPath; } set { _userDataOriginPath = value; } }
        public FileFormat Format { get { return _format; } set { _format = value; } }
        public BufferInfo BufferInfo { get { return _bufferInfo; } set { _bufferInfo = value; } }
        public long FileStartAddress { get { return _fileStartAddress; } set { _fileStartAddress = value; } }
        public long FileEndAddress { get { return _fileEndAddress; } set { _fileEndAddress = value; } }
        public long BufferStartAddress { get { return _bufferStartAddress; } set { _bufferStartAddress = value; } }
        public FileUnusedByte UnusedByte { get { return _unusedByte; } set { _unusedByte = value; } }
        public byte UnusedByteValue { get { return _unusedByteValue; } set { _unusedByteValue = value; } }
        public bool FillByZero { get { return _fillByZero; } set { _fillByZero = value; } }
        public SwapType SwapStatus { get { return _swapStatus; } set { _swapStatus = value; } }
        public List<ChecksumZone> SwapZoneList { get { return _swapZoneList; } set { _swapZoneList = value; } }
        public List<FileUnusedByte> CustomUnusedByteList { get { return _customUnusedByteList; } set { _customUnusedByteList = value; } }
        /// <summary>
        /// Not kept in the job file (XmlSerializer cannot write KeyValuePair); the driver hands it
        /// over again on each load.
        /// </summary>
        [XmlIgnore]
        public List<KeyValuePair<string, byte>> CustomBlankValueList { get { return _customBlankValueList; } set { _customBlankValueList = value; } }

        public List<string> getLogMessage()
        {
            List<string> lines = new List<string>();
            lines.Add(string.Format("{0}\tUser Data Convert", DateTime.Now.ToString("HH:mm:ss")));
            lines.Add(string.Format("\t\tBuffer : {0}", _bufferInfo == null ? "" : _bufferInfo.Name));
            lines.Add(string.Format("\t\tFile : {0}", _userDataOriginPath ?? _sourcePath));
            lines.Add(string.Format("\t\tFormat : {0}", EnumDescriptionTypeConverter<FileFormat>.GetDescription(_format)));
            lines.Add(string.Format("\t\tFile Start : 0x{0:X}, File End : 0x{1:X}, Buffer Start : 0x{2:X}", _fileStartAddress, _fileEndAddress, _bufferStartAddress));
            lines.Add(string.Format("\t\tUnused Byte : {0} (0x{1:X2}), Swap : {2}", _unusedByte, _unusedByteValue, _swapStatus));
            return lines;
        }

        public void log()
        {
            LogManager.write(getLogMessage());
        }
    }
}
