/*
 * Describes a buffer for a device whose size is a density in some unit, plus a blank byte value
 * and two optional fuse sub-buffers. LengthInByte turns the density into a byte count, rounding
 * fuse counts up to whole bytes. MainLength subtracts the lengths of any attached fuse sub-buffers
 * from the raw density. getLogMessage reports the name and the density.
 */
using System;
using System.Collections.Generic;

namespace DorreVex
{
    public class PLDBufferInfo : BufferInfo
    {
        #region Member & Property

        private long _density;
        public long Density
        {
            get { return _density; }
            set { _density = value; }
        }

        private DensityUnit _unit;
        public DensityUnit Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }

        private long _mainLength;
        public long MainLength
        {
            // This is recomputed on every read, and the field only keeps the last result. A
            // sub-buffer that is null takes nothing off. For example, density 1000 with an
            // electrical fuse buffer of Length 64 and no user fuse buffer gives 936.
            get
            {
                _mainLength = _density;
                if (ElecticalFuseBuffer != null) _mainLength -= (ElecticalFuseBuffer.Length);
                if (UserFuseBuffer != null) _mainLength -= (UserFuseBuffer.Length);

                return _mainLength;
            }
        }

        private byte _blankValue;
        public byte BlankValue
        {
            get { return _blankValue; }
            set { _blankValue = value; }
        }

        private PLDElecticalFuseBufferInfo _electialFuseBufferInfo;
        public PLDElecticalFuseBufferInfo ElecticalFuseBuffer
        {
            get { return _electialFuseBufferInfo; }
            set { _electialFuseBufferInfo = value; }
        }

        private PLDUserFuseBufferInfo _userFuseBufferInfo;
        public PLDUserFuseBufferInfo UserFuseBuffer
        {
            get { return _userFuseBufferInfo; }
            set { _userFuseBufferInfo = value; }
        }

        private List<FileFormatInfo> _fileFormatInfoList;
        public override List<FileFormatInfo> FileFormatInfoList
        {
            get { return _fileFormatInfoList; }
            set { _fileFormatInfoList = value; }
        }

        private List<string> _filterList;
        public override List<string> FilterList
        {
            get { return _filterList; }
            set { _filterList = value; }
        }

        #endregion
        
        /// <summary>
        /// Defaults are zero density counted in fuses, blank value 0, no fuse sub-buffers, and
        /// empty format and filter lists.
        /// </summary>
        public PLDBufferInfo()
            : base()
        {
            _density = 0;
            _unit = DensityUnit.Fuse;
            _blankValue = 0;
            _electialFuseBufferInfo = null;
            _userFuseBufferInfo = null;
            _fileFormatInfoList = new List<FileFormatInfo>();
            _filterList = new List<string>();
        }

        /// <summary>
        /// This constructor first applies the same defaults as the parameterless one, then
        /// overwrites them with the arguments. The fuse sub-buffers stay null until they are set
        /// through their properties.
        /// </summary>
        public PLDBufferInfo(String name, long density, DensityUnit unit, byte blankValue, ChecksumAlgorithm checksumAlgo,
            List<FileFormatInfo> fileFormatInfoList, List<String> filterList)
            : base()
        {
            _density = 0;
            _unit = DensityUnit.Fuse;
            _blankValue = 0;
            _electialFuseBufferInfo = null;
            _userFuseBufferInfo = null;
            _fileFormatInfoList = new List<FileFormatInfo>();
            _filterList = new List<string>();

            // _name and _checksumAlgoType are fields of BufferInfo and are set here directly.
            this._name = name;
            this._density = density;
            this._unit = unit;
            this._blankValue = blankValue;
            this._checksumAlgoType = checksumAlgo;
            // The caller's list objects are stored by reference, so later changes the caller makes
            // to them show through FileFormatInfoList and FilterList.
            this._fileFormatInfoList = fileFormatInfoList;
            this._filterList = filterList;
        }

        public override ulong LengthInByte
        {
            get
            {
                ulong result = (ulong)_density;
                switch (_unit)
                {
                    case DensityUnit.Byte:
                        break;
                    // The byte units scale by powers of 1024. For example, a density of 2 in MByte
                    // gives 2 × 1024 × 1024 = 2097152 bytes.
                    case DensityUnit.KByte:
                        result = result * 1024;
                        break;
                    case DensityUnit.MByte:
                        result = result * 1024 * 1024;
                        break;
                    case DensityUnit.GByte:
                        result = result * 1024 * 1024 * 1024;
                        break;
                    // Fuses are packed eight to a byte, and a partial byte is rounded up. For
                    // example, 20 fuses gives 20 / 8 = 2 with 4 fuses left over, so the result is
                    // 3 bytes.
                    case DensityUnit.Fuse:
                        result = result / 8;
                        if (_density % 8 != 0)
                            result++;
                        break;
                    // Any unit not listed above throws, rather than returning a length in the
                    // wrong unit.
                    default:
                        throw new Exception("Density unit not defined !");
                }
                return result;
            }
        }

        /// <summary>
        /// Returns a single line with the buffer name, the density in decimal, the unit name, and
        /// the density again in hex.
        /// </summary>
        public override List<String> getLogMessage()
        {
            List<String> messageList = new List<string>();

            messageList.Add(String.Format("	{0}, Density: {1} {2} (0x{3})", _name, _density.ToString(), _unit.ToString(), _density.ToString("X2")));

            return messageList;
        }
    }
}
