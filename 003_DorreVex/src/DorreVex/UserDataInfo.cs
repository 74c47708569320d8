/*
 * Holds the settings of one eMMC user data buffer: its total size in MByte, an enhanced region
 * given by a size and a start address, a scan table, the original data length, and lists of file
 * formats and filters. The enhanced size and the start address are each kept twice, as a count of
 * write-protect groups and in MByte. eMMCBufferSetting fills each pair together, multiplying the
 * group count by its write-protect group size. LengthInByte and EnhancedSizeInByte convert the
 * MByte values to bytes. getLogMessage writes the MByte values and the original length, then the
 * scan table in lines of sixteen bytes.
 */
using System;
using System.Collections.Generic;

namespace DorreVex
{
    public class UserDataInfo : BufferInfo
    {
        private int _sizeInMByte;
        private int _enhancedSizeMultiplesInWRGrp;
        private int _startAddressMultiplesInWRGrp;
        private int _enhancedSizeInMByte;
        private int _startAddressInMByte;
        private List<byte> _scanTable;
        private Int64 _originalDataLength;
        private List<FileFormatInfo> _fileFormatInfoList;
        private List<string> _filterList;

        public override UInt64 LengthInByte
        {
            get
            {
                // The cast to UInt64 comes before the multiply so the product cannot overflow int.
                // For example, 2048 MByte gives 2147483648 bytes.
                return (UInt64)_sizeInMByte * 1024 * 1024;
            }
        }

        public int SizeInMByte
        {
            get
            {
                return _sizeInMByte;
            }
            set
            {
                _sizeInMByte = value;
            }
        }

        public int EnhancedSizeMultiplesInWRGrp
        {
            get
            {
                return _enhancedSizeMultiplesInWRGrp;
            }
            set
            {
                _enhancedSizeMultiplesInWRGrp = value;
            }
        }

        public int StartAddressMultiplesInWRGrp
        {
            get
            {
                return _startAddressMultiplesInWRGrp;
            }
            set
            {
                _startAddressMultiplesInWRGrp = value;
            }
        }

        public int EnhancedSizeInMByte
        {
            get
            {
                return _enhancedSizeInMByte;
            }
            set
            {
                _enhancedSizeInMByte = value;
            }
        }

        /// <summary>
        /// Derived from EnhancedSizeInMByte, which setUserDataEnhancedSize sets to the group count
        /// times the write-protect group size. For example, 3 groups of 8 give 24 MByte, which is
        /// 25165824 bytes. The property has only a getter, so XmlSerializer does not write it.
        /// </summary>
        public UInt64 EnhancedSizeInByte
        {
            get
            {
                return (UInt64)_enhancedSizeInMByte * 1024 * 1024;
            }
        }

        public int StartAddressInMByte
        {
            get
            {
                return _startAddressInMByte;
            }
            set
            {
                _startAddressInMByte = value;
            }
        }

        public List<byte> ScanTable
        {
            get
            {
                return _scanTable;
            }
            set
            {
                _scanTable = value;
            }
        }

        public Int64 OriginalDataLength
        {
            get
            {
                return _originalDataLength;
            }
            set
            {
                _originalDataLength = value;
            }
        }

        public override List<FileFormatInfo> FileFormatInfoList
        {
            get
            {
                return _fileFormatInfoList;
            }
            set
            {
                _fileFormatInfoList = value;
            }
        }

        public override List<string> FilterList
        {
            get
            {
                return _filterList;
            }
            set
            {
                _filterList = value;
            }
        }

        /// <summary>
        /// All sizes and addresses start at 0 and the lists start empty. ScanTable stays null until
        /// it is assigned.
        /// </summary>
        public UserDataInfo()
        {
            _sizeInMByte = 0;
            _enhancedSizeMultiplesInWRGrp = 0;
            _startAddressMultiplesInWRGrp = 0;
            _enhancedSizeInMByte = 0;
            _startAddressInMByte = 0;
            _fileFormatInfoList = new List<FileFormatInfo>();
            _filterList = new List<string>();
        }

        /// <summary>
        /// The given file format list replaces the empty one and is stored by reference, so later
        /// changes the caller makes to that list show up here.
        /// </summary>
        public UserDataInfo(string name, List<FileFormatInfo> fileFormatInfoList)
        {
            _sizeInMByte = 0;
            _enhancedSizeMultiplesInWRGrp = 0;
            _startAddressMultiplesInWRGrp = 0;
            _enhancedSizeInMByte = 0;
            _startAddressInMByte = 0;
            _fileFormatInfoList = new List<FileFormatInfo>();
            _filterList = new List<string>();
            _name = name;
            _fileFormatInfoList = fileFormatInfoList;
        }

        public override List<string> getLogMessage()
        {
            List<string> xmlMsg = new List<string>();
            // Each value is shown in decimal and in hex padded to at least two digits, for example
            // 24(0x18).
            xmlMsg.Add(string.Format("\t{0}: SizeInMByte:{1}(0x{2}), EnhancedSizeInMByte:{3}(0x{4}), StartAddressInMByte:{5}(0x{6}), OriginalDataLength:{7}(0x{8})", this.Name, this.SizeInMByte, this.SizeInMByte.ToString("X2"), this.EnhancedSizeInMByte, this.EnhancedSizeInMByte.ToString("X2"), this.StartAddressInMByte, this.StartAddressInMByte.ToString("X2"), this.OriginalDataLength, this.OriginalDataLength.ToString("X2")));
            // Uses the same sixteen-per-line layout as the partition log: 33 bytes make 3 lines of
            // 16, 16 and 1. ScanTable must be set before this is called.
            int lines = _scanTable.Count / 0x10;
            if (_scanTable.Count % 0x10 != 0) lines++;
            for (int i = 0; i < lines; i++)
            {
                if (i == 0) xmlMsg.Add("\t\tScanTable:");
                int count = 0;
                // A full line takes 16 entries and the last line takes what remains.
                if (_scanTable.Count - i * 0x10 > 0x10) 
                    count = 0x10;
                else
                    count = _scanTable.Count - i * 0x10;
                string msgLine = string.Empty;
                for (int j = 0; j < count; j++)
                    msgLine += _scanTable[i * 0x10 + j].ToString("X").PadLeft(3) + ",";
                xmlMsg.Add("\t\t" + msgLine);
            }
            return xmlMsg;
        }
    }

}
