/*
 * Holds one named buffer of a NAND image: a byte length, a partition list, a per-block byte table,
 * a per-block page table, file format entries and filter strings. Both constructors start every
 * list empty and the length at zero, and the named one also sets the inherited _name.
 * getLogMessage turns this state into tab-indented lines: a header line, one line per partition,
 * the device block table in rows of 64, and the block page table only when the first debug flag is
 * on.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DorreVex
{
   public class NANDBufferInfo : BufferInfo
    {
        private ulong _length = 0;
        private List<PartitionSetting> _partitionList = new List<PartitionSetting>();
        /// <summary>
        /// One byte per entry. NANDBufferSetting returns this table to callers as a byte[] copy and
        /// replaces it from one.
        /// </summary>
        private List<byte> _deviceBlockTable = new List<byte>();
        //double layer of list
        //size (device blocks)(block pages)
        private List<List<Int32>> _blockPageTable = new List<List<int>>();

        private List<FileFormatInfo> _fileFormatInfoList = new List<FileFormatInfo>();
        private List<string> _filterList = new List<string>();

        public NANDBufferInfo()
        {
            _length = 0;
            _partitionList = new List<PartitionSetting>();
            _deviceBlockTable = new List<byte>();
            _blockPageTable = new List<List<Int32>>();
            _fileFormatInfoList = new List<FileFormatInfo>();
            _filterList = new List<string>();
        }

        /// <summary>
        /// NANDBufferSetting.addBuffer calls this after checking that no existing buffer has the
        /// same name.
        /// </summary>
        public NANDBufferInfo(string name)
        {
            _length = 0;
            _partitionList = new List<PartitionSetting>();
            _deviceBlockTable = new List<byte>();
            _blockPageTable = new List<List<Int32>>();
            _fileFormatInfoList = new List<FileFormatInfo>();
            _filterList = new List<string>();
            _name = name;
        }

        #region Custom Method
        public ulong Length
        {
            get
            {
                return _length;
            }
            set
            {
                _length = value;
            }
        }
        /// <summary>
        /// Returns the same _length that Length exposes, so setting Length changes both values.
        /// </summary>
        public override ulong LengthInByte
        {
            get
            {
                return _length;
            }
        }
        /// <summary>
        /// The setters swap the whole list reference, so code still holding the old list will not
        /// see later changes.
        /// </summary>
        public List<PartitionSetting> PartitionList
        {
            get
            {
                return _partitionList;
            }
            set
            {
                _partitionList = value;
            }
        }
        
        public List<Byte> DeviceBlockTable
        {
            get
            {
                return _deviceBlockTable;
            }
            set
            {
                _deviceBlockTable = value;
            }
        }
        
        /// <summary>
        /// The outer list has one entry per block and each inner list one int per page.
        /// NANDBufferSetting.getBlockPageTable narrows each int to a byte.
        /// </summary>
        public List<List<Int32>> BlockPageTable
        {
            get
            {
                return _blockPageTable;
            }
            set
            {
                _blockPageTable = value;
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
        public override List<String> FilterList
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
        #endregion

        public override List<string> getLogMessage()
        {
            List<string> msgList = new List<string>();
            // "X2" pads the hex form to at least two digits, so a length of 5 logs as "5(0x05)"
            // and 4096 logs as "4096(0x1000)".
            msgList.Add(string.Format("\t{0}, Length:{1}(0x{2})",_name, _length.ToString(), _length.ToString("X2")));
            if (_partitionList.Count > 0)
            {
                msgList.Add("\t\tPartitionSetting:");
                foreach (PartitionSetting psetting in _partitionList)
                {
                    msgList.AddRange(psetting.getLogMessage());
                }
            }

            int index = 0;
            // Writes rows of at most 64 entries, each as hex right-aligned to width 3 and followed
            // by a comma. For example, 150 entries give rows of 64, 64 and 22. An empty table adds
            // nothing, not even the header.
            while (index < _deviceBlockTable.Count)
        {
            if (index == 0) msgList.Add("\t\tDeviceBlockTable:");
				int i = 64;
                // On the last pass fewer than 64 entries remain, so the row is shortened to what
                // is left.
                if (_deviceBlockTable.Count - index < 64) i = _deviceBlockTable.Count - index;
				String msg = string.Empty;
				for (int t = 0; t < i; t++, index++) {
					msg += _deviceBlockTable[index].ToString("X").PadLeft(3) + ",";
				}
				msgList.Add("\t\t" + msg);
            }

            // The page table can be large, and it is logged only while GConstants.DEBUG_ON_OFF[0]
            // is true.
            if (GConstants.DEBUG_ON_OFF[0])
            {
                string msg = string.Empty;
                for (int i = 0; i < _blockPageTable.Count; i++)
                {
                    if (i == 0)
                        msgList.Add("\t\tBlockPageTable:");

                    for (int j = 0; j < _blockPageTable[i].Count; j++)
                    {
                        msg += _blockPageTable[i][j].ToString("X").PadLeft(3) + ",";
                    }

                    // The pages of eight blocks share one line. With 20 blocks, lines are flushed
                    // after blocks 8 and 16, and the remaining 4 blocks go out after the loop.
                    int index2 = i + 1;
                    if (index2 % 8 == 0)
                    {
                        msgList.Add("\t\t" + msg);
                        msg = string.Empty;
                    }
                }
                // Added whenever the debug flag is on. If the block count is zero or a multiple of
                // eight, this line holds only the two tabs.
                msgList.Add("\t\t" + msg);
            }
            return msgList;
        }
    }
}
