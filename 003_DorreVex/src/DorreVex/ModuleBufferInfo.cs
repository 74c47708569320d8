/*
 * Describes one named buffer by a density and a unit, and turns them into a byte length for
 * BufferInfo callers. It also carries lists of IC checksums, file format entries and filter
 * strings. All of these lists are created empty, so callers can add to them at once. It also gives
 * a one-line log entry for the buffer.
 */
using System;
using System.Collections.Generic;

namespace DorreVex
{
    public class ModuleBufferInfo : BufferInfo
    {
        private int _density;
        private DensityUnit _unit;
        private List<ulong> _icChecksumList;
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
        public List<ulong> ICChecksumList
        {
            get { return _icChecksumList; }
            set { _icChecksumList = value; }
        }
        public override List<FileFormatInfo> FileFormatInfoList
        {
            get { return _fileFormatInfoList; }
            set { _fileFormatInfoList = value; }
        }
        public override List<String> FilterList
        {
            get { return _filterList;}
            set { _filterList = value;}
        }

        /// <summary>
        /// XmlSerializer needs this parameterless constructor when it reads saved settings back
        /// into ModuleBufferInfo items.
        /// </summary>
        public ModuleBufferInfo()
        {
            _density = 0;
            _unit = DensityUnit.Byte;
            _icChecksumList = new List<ulong>();
            _fileFormatInfoList = new List<FileFormatInfo>();
            _filterList = new List<String>();
        }

        /// <summary>
        /// Sets the same defaults as the parameterless constructor first, then overwrites name,
        /// density and unit; _name is the field inherited from BufferInfo.
        /// </summary>
        public ModuleBufferInfo(String name, int density, DensityUnit unit)
        {
            _density = 0;
            _unit = DensityUnit.Byte;
            _icChecksumList = new List<ulong>();
            _fileFormatInfoList = new List<FileFormatInfo>();
            _filterList = new List<String>();

            _name = name;
            _density = density;
            _unit = unit;
        }

        /// <summary>
        /// Scales density by powers of 1024 in ulong; for example, Density 4 with MByte gives 4 *
        /// 1024 * 1024 = 4194304 bytes. A unit outside the four cases throws.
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

        /// <summary>
        /// Returns a single line that starts with a tab; for example, a buffer named BOOT of 4
        /// MByte logs "BOOT, Density:4 MByte" after the tab.
        /// </summary>
        public override List<String> getLogMessage()
        {
            List<String> messageList = new List<string>();
            messageList.Add(String.Format("\t{0}, Density:{1} {2}",_name,_density.ToString(),_unit.ToString()));

            return messageList;
        }
    }
}
