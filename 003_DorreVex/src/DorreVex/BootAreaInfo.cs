/*
 * Describes one eMMC boot area whose size is kept as a count and a unit and turned into bytes by
 * LengthInByte. The lists start empty in the parameterless constructor, which the named
 * constructor also runs. getLogMessage gives a single line for the setting's log.
 */
using System;
using System.Collections.Generic;

namespace DorreVex
{
    /// <summary>
    /// One eMMC boot area. Its size is a count and a unit; the scan table and original data length
    /// are kept as for a partition.
    /// </summary>
    public class BootAreaInfo : BufferInfo
    {
        private int _size;
        private DensityUnit _unit;
        private List<byte> _scanTable;
        private Int64 _originalDataLength;
        private List<FileFormatInfo> _fileFormatInfoList;
        private List<string> _filterList;

        public int Size
        {
            get { return _size; }
            set { _size = value; }
        }

        public DensityUnit Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }

        public List<byte> ScanTable
        {
            get { return _scanTable; }
            set { _scanTable = value; }
        }

        public Int64 OriginalDataLength
        {
            get { return _originalDataLength; }
            set { _originalDataLength = value; }
        }

        public override List<FileFormatInfo> FileFormatInfoList
        {
            get { return _fileFormatInfoList; }
            set { _fileFormatInfoList = value; }
        }

        public override List<string> FilterList
        {
            get { return _filterList; }
            set { _filterList = value; }
        }

        /// <summary>
        /// Binary multiples: 2 MByte gives 2097152.
        /// </summary>
        public override UInt64 LengthInByte
        {
            get
            {
                UInt64 length = (UInt64)_size;
                switch (_unit)
                {
                    case DensityUnit.Byte:
                        break;
                    case DensityUnit.KByte:
                        length = length * 1024;
                        break;
                    case DensityUnit.MByte:
                        length = length * 1024 * 1024;
                        break;
                    case DensityUnit.GByte:
                        // The product is computed in UInt64, so 4 GByte gives 4294967296, past the
                        // int range of _size.
                        length = length * 1024 * 1024 * 1024;
                        break;
                    // Fuse has no case here, so reading the length of a boot area set to Fuse
                    // throws, as any undefined value does.
                    default: throw new Exception("Density unit not defined !");
                }
                return length;
            }
        }

        /// <summary>
        /// Parameterless constructor for XmlSerializer.
        /// </summary>
        public BootAreaInfo()
        {
            _size = 0;
            // A freshly created area has size 0 in MByte, so its length is 0 until Size is set.
            _unit = DensityUnit.MByte;
            // Both lists start empty, so their getters return a list rather than null until a
            // setter replaces them.
            _fileFormatInfoList = new List<FileFormatInfo>();
            _filterList = new List<string>();
        }

        public BootAreaInfo(string name, int size, DensityUnit unit)
            : this()
        {
            _name = name;
            _size = size;
            _unit = unit;
        }

        public override List<string> getLogMessage()
        {
            List<string> xmlMsg = new List<string>();
            // X2 pads the hex form to at least two digits: size 4 prints 04 and 300 prints 12C.
            xmlMsg.Add(string.Format("\t{0}: Size:{1}{2}(0x{3}), OriginalDataLength:{4}(0x{5})", _name, _size, _unit, _size.ToString("X2"), _originalDataLength, _originalDataLength.ToString("X2")));
            return xmlMsg;
        }
    }
}
