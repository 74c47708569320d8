using System;
using System.Collections.Generic;

namespace DorreVex
{
    /// <summary>
    /// One buffer of a general (binary) layout: a size given as a count and a unit.
    /// </summary>
    public class BinaryBufferInfo : BufferInfo
    {
        private int _density;
        private DensityUnit _unit;
        private List<FileFormatInfo> _fileFormatInfoList;
        private List<String> _filterList;

        public int Density
        {
            get { return _density; }
            set { _density = value; }
        }
        public DensityUnit Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }
        public override List<FileFormatInfo> FileFormatInfoList
        {
            get { return _fileFormatInfoList; }
            set { _fileFormatInfoList = value; }
        }
        public override List<String> FilterList
        {
            get { return _filterList; }
            set { _filterList = value; }
        }

        public BinaryBufferInfo()
        {
            _density = 0;
            _unit = DensityUnit.Byte;
            _fileFormatInfoList = new List<FileFormatInfo>();
            _filterList = new List<String>();
        }

        /// <summary>
        /// Worked out as in ModuleBufferInfo: 3 KByte gives 3072.
        /// </summary>
        public override ulong LengthInByte
        {
            get
            {
                ulong density = (ulong)_density;
                switch (_unit)
                {
                    case DensityUnit.Byte:
                        break;
                    case DensityUnit.KByte:
                        density = density * 1024;
                        break;
                    case DensityUnit.MByte:
                        density = density * 1024 * 1024;
                        break;
                    case DensityUnit.GByte:
                        density = density * 1024 * 1024 * 1024;
                        break;
                    default: throw new Exception("Density unit not defined !");
                }
                return density;
            }
        }

        public override List<String> getLogMessage()
        {
            List<String> messageList = new List<string>();
            messageList.Add(String.Format("\t{0}, Density:{1} {2}, CS Algo : {3}", _name, _density.ToString(), _unit.ToString(), _checksumAlgoType.ToString()));
            return messageList;
        }
    }
}
