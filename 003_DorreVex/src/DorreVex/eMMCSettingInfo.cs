/*
 * Holds the geometry of an eMMC device as sizes with units and as counts, and derives byte lengths
 * from them step by step. Main and spare sizes are scaled by their units and summed into a page,
 * which is then multiplied by pages per block and by blocks per device. Every derived property
 * recomputes from the fields on each read, so a changed size or unit takes effect at once.
 * getLogMessage prints the raw settings with their units, not the derived byte values.
 */
using System;
using System.Collections.Generic;

namespace DorreVex
{
    public class eMMCSettingInfo
    {
        #region Field
        private int             _mainSize           = 0;
        private int             _spareSize          = 0;
        private int             _blockPages         = 0;
        private int             _deviceBlocks       = 0;
        private DensityUnit     _mainUnit           = DensityUnit.Byte;
        private DensityUnit     _spareUnit          = DensityUnit.Byte;
        #endregion 

        #region Constructor
        public eMMCSettingInfo()
        {
        }
        #endregion 

        #region Properties
        public int MainSize
        {
            get { return _mainSize; }
            set { _mainSize = value; }
        }

        public int SpareSize
        {
            get { return _spareSize; }
            set { _spareSize = value; }
        }

        public int BlockPages
        {
            get { return _blockPages; }
            set { _blockPages = value; }
        }

        public int DeviceBlocks
        {
            get { return _deviceBlocks; }
            set { _deviceBlocks = value; }
        }

        public DensityUnit MainUnit
        {
            get { return _mainUnit; }
            set { _mainUnit = value; }
        }

        public DensityUnit SpareUnit
        {
            get { return _spareUnit; }
            set { _spareUnit = value; }
        }

        public UInt64 MainSizeInByte
        {
            get
            {
                return getLengthInByte(_mainSize, _mainUnit);
            }
        }

        public UInt64 SpareSizeInByte
        {
            get
            {
                return getLengthInByte(_spareSize, _spareUnit);
            }
        }

        public UInt64 PageSizeInByte
        {
            get
            {
                return MainSizeInByte + SpareSizeInByte;
            }
        }

        public UInt64 BlockLengthInByte
        {
            get
            {
                // Worked example: a 2 KByte main area and a 64 Byte spare area make a 2112-byte
                // page, 64 pages make 135168 bytes per block, and 1024 blocks give 138412032
                // bytes.
                return PageSizeInByte * (UInt64)_blockPages;
            }
        }

        public UInt64 DeviceLengthInByte
        {
            get
            {
                return BlockLengthInByte * (UInt64)_deviceBlocks;
            }
        }
        #endregion 

        #region Methods
        /// <summary>
        /// Scales by powers of 1024, so 4 KByte gives 4096 and 1 GByte gives 1073741824; any unit
        /// other than the four handled cases throws, and every derived length property passes that
        /// exception on.
        /// </summary>
        private UInt64 getLengthInByte(int size, DensityUnit unit)
        {
            UInt64 result = (UInt64)size;
            switch (unit)
            {
                case DensityUnit.Byte:
                    break;
                case DensityUnit.KByte:
                    result *= 0x400;
                    break;
                case DensityUnit.MByte:
                    result *= 0x400 * 0x400;
                    break;
                case DensityUnit.GByte:
                    result *= 0x400 * 0x400 * 0x400;
                    break;
                default:
                    throw new Exception("Density unit not defined !");
            }
            return result;
        }

        public List<string> getLogMessage()
        {
            List <string> logs = new List<string>();
            // The unit name follows the number with no space, as in MainSize:2KByte.
            logs.Add(string.Format("\tMainSize:{0}{1}",_mainSize.ToString(), _mainUnit.ToString()));
            logs.Add(string.Format("\tSpareSize:{0}{1}", _spareSize.ToString(), _spareUnit.ToString()));
            logs.Add("\tBlockPages:" + _blockPages.ToString());
            logs.Add("\tDeviceBlocks:" + _deviceBlocks.ToString());

            return logs;
        }
        #endregion 
    }
}
