/*
 * Describes NAND geometry: main and spare size per page, each with its own unit, plus pages per
 * block and blocks per device. Byte sizes build on each other: main and spare go through
 * getLengthInByte, the page is their sum, a block is page times pages, and the device is block
 * times blocks. For example, 2 KByte main, 64 Byte spare, 64 pages and 1024 blocks give a page of
 * 2112, a block of 135168 and a device of 138412032 bytes. getLogMessage prints the raw numbers
 * and units, not these byte values.
 */
using System;
using System.Collections.Generic;

namespace DorreVex
{
   public class NANDSettingInfo
    {
        private Int32 _mainSize = 0;
        private Int32 _spareSize = 0;
        private Int32 _blockPages = 0;
        private Int32 _deviceBlocks = 0;
        /// <summary>
        /// Both units default to Byte, so a fresh instance reads its sizes as plain byte counts.
        /// </summary>
        private DensityUnit _mainUnit = DensityUnit.Byte;
        private DensityUnit _spareUnit = DensityUnit.Byte;
        
        public Int32 MainSize
        {
            get
            {
                return _mainSize;
            }
            set
            {
                _mainSize = value;
            }
        }
        public Int32 SpareSize
        {
            get
            {
                return _spareSize;
            }
            set
            {
                _spareSize = value;
            }
        }

        public Int32 BlockPages
        {
            get
            {
                return _blockPages;
            }
            set
            {
                _blockPages = value;
            }
        }

        public Int32 DeviceBlocks
        {
            get
            {
                return _deviceBlocks;
            }
            set
            {
                _deviceBlocks = value;
            }
        }

        public DensityUnit MainUnit
        {
            get
            {
                return _mainUnit;
            }
            set
            {
                _mainUnit = value;
            }
        }


        public DensityUnit SpareUnit
        {
            get
            {
                return _spareUnit;
            }
            set
            {
                _spareUnit = value;
            }
        }

        /// <summary>
        /// Recomputed on every read from the size and unit, so changing either one updates this
        /// value and every larger total built on it.
        /// </summary>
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

        /// <summary>
        /// NANDBufferSetting.getTotalUsedBlockInByte multiplies this value by a used-block count.
        /// </summary>
        public UInt64 BlockLengthInByte
        {
            get
            {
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
        
        /// <summary>
        /// The size becomes UInt64 before scaling, so large products fit. For example, 4 GByte is
        /// 4294967296, which is beyond Int32. An enum value not listed in the switch throws instead
        /// of returning a length.
        /// </summary>
        private UInt64 getLengthInByte(Int32 size, DensityUnit unit)
        {
            UInt64 length = (UInt64)size;
            switch (unit)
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
                    length = length * 1024 * 1024 * 1024;
                    break;
                default:
                    throw new Exception("Density unit not defined !");
            }
            return length;
        }
        /// <summary>
        /// get log message
        /// </summary>
        /// <returns>log message</returns>
        public List<String> getLogMessage()
        {
            List<string> msgList = new List<string>();
            // The hex part shows the raw size number, not the byte count. For example, 2 KByte
            // logs as "MainSize:2KByte(0x02)".
            msgList.Add(string.Format("\tMainSize:{0}{1}(0x{2})", _mainSize.ToString(), _mainUnit.ToString(), _mainSize.ToString("X2")));
            msgList.Add(string.Format("\tSpareSize:{0}{1}(0x{2})", _spareSize.ToString(), _spareUnit.ToString(), _spareSize.ToString("X2")));
            msgList.Add(string.Format("\tBlockPages: {0}(0x{1})",_blockPages.ToString(), _blockPages.ToString("X2")));
            msgList.Add(string.Format("\tDeviceBlocks: {0}(0x{1})",_deviceBlocks.ToString(), _deviceBlocks.ToString("X2")));
            return msgList;
        }
    }
}
