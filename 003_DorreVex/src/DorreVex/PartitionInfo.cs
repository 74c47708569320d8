/*
 * Holds the settings of one eMMC partition buffer: its size, kept both as a count of write-protect
 * groups and in MByte, an enhanced flag, a scan table of bytes, the original data length, and
 * lists of file formats and filters. The MByte size alone drives LengthInByte.
 * eMMCBufferSetting.setPartitionSize writes both size fields together. getLogMessage turns the
 * values into indented log lines and prints the scan table sixteen bytes per line.
 */
using System;
using System.Collections.Generic;

namespace DorreVex
{
    public class PartitionInfo : BufferInfo
    {
        /// <summary>
        /// Both constructors set this to MByte, and it is readonly, so it matches the unit of
        /// SizeInMByte.
        /// </summary>
        private readonly DensityUnit _unit;
        private int _sizeInMByte;
        private int _sizeMultiplesInWRGrp;
        private bool _enhanced;
        private List<byte> _scanTable;
        private Int64 _originalDataLength;
        private List<FileFormatInfo> _fileFormatInfoList;
        private List<string> _filterList;

        public DensityUnit Unit
        {
            get
            {
                return _unit;
            }
        }

        /// <summary>
        /// The cast to UInt64 comes before the multiply so that large sizes cannot overflow int.
        /// For example, 4096 MByte gives 4294967296 bytes.
        /// </summary>
        public override UInt64 LengthInByte
        {
            get
            {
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

        public int SizeMultiplesInWRGrp
        {
            get
            {
                return _sizeMultiplesInWRGrp;
            }
            set
            {
                _sizeMultiplesInWRGrp = value;
            }
        }

        public bool Enhanced
        {
            get
            {
                return _enhanced;
            }
            set
            {
                _enhanced = value;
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
        /// Starts with size 0 and with empty format and filter lists. ScanTable stays null until it
        /// is assigned.
        /// </summary>
        public PartitionInfo()
        {
            _unit = DensityUnit.MByte;
            _sizeInMByte = 0;
            _enhanced = false;
            _fileFormatInfoList = new List<FileFormatInfo>();
            _filterList = new List<string>();
        }

        /// <summary>
        /// Same defaults as the parameterless constructor, plus the inherited _name.
        /// </summary>
        public PartitionInfo(string name)
        {
            _unit = DensityUnit.MByte;
            _sizeInMByte = 0;
            _enhanced = false;
            _fileFormatInfoList = new List<FileFormatInfo>();
            _filterList = new List<string>();
            _name = name;
        }

        /// <summary>
        /// get partition info xml string
        /// </summary>
        /// <returns>xml string</returns>
        public override List<string> getLogMessage()
        {
            List<string> xmlMsg = new List<string>();
            // X2 pads the hex form to at least two digits, so a size of 5 prints as 5(0x05) and a
            // size of 32 prints as 32(0x20).
            xmlMsg.Add(string.Format("\t{0}: SizeInMByte:{1}(0x{2}), Enhanced:{3}, OriginalDataLength:{4}(0x{5})", _name, SizeInMByte, SizeInMByte.ToString("X2"), _enhanced, _originalDataLength, _originalDataLength.ToString("X2")));
            // Rounds up to whole lines of 16 bytes, so 20 bytes give 2 lines. _scanTable is read
            // directly, so ScanTable must be set before logging.
            int lines = _scanTable.Count / 0x10;
            if (_scanTable.Count % 0x10 != 0) lines++;
            for (int i = 0; i < lines; i++)
            {
                // The header is added only when there is at least one line, so an empty table logs
                // just the summary line.
                if (i == 0) xmlMsg.Add("\t\tScanTable:");
                int count = 0;
                // A full line takes 16 entries and the last line takes the remainder. With 20
                // bytes, the second line gets 20 - 16 = 4 entries.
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
