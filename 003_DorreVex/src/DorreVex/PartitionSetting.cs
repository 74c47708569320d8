/*
 * Plain holder for one partition's number, start and end block, used and good block counts, and
 * two more block values. NANDBufferSetting reads StartBlock, EndBlock, UsedBlock and GoodBlock for
 * a given buffer and partition index, and adds up UsedBlock for byte totals. getLogMessage turns
 * one partition into a single indented line.
 */
using System;
using System.Collections.Generic;

namespace DorreVex
{
    public class PartitionSetting
    {
        private int _number;
        private UInt32 _startBlcok;
        private UInt32 _endBlock;
        private UInt32 _usedBlock;
        private UInt32 _goodBlock;
        private UInt32 _remarkBlock;
        private UInt32 _typeBlock;

        public int Number
        {
            get
            {
                return _number;
            }
            set
            {
                _number = value;
            }
        }

        public UInt32 StartBlock
        {
            get
            {
                return _startBlcok;
            }
            set
            {
                _startBlcok = value;
            }
        }

        public UInt32 EndBlock
        {
            get
            {
                return _endBlock;
            }
            set
            {
                _endBlock = value;
            }
        }

        /// <summary>
        /// getTotalUsedBlockCount casts this to int when adding it up.
        /// </summary>
        public UInt32 UsedBlock
        {
            get
            {
                return _usedBlock;
            }
            set
            {
                _usedBlock = value;
            }
        }

        public UInt32 GoodBlock
        {
            get
            {
                return _goodBlock;
            }
            set
            {
                _goodBlock = value;
            }
        }

        /// <summary>
        /// RemarkBlock and TypeBlock are stored, but the log line does not print them.
        /// </summary>
        public UInt32 RemarkBlock
        {
            get
            {
                return _remarkBlock;
            }
            set
            {
                _remarkBlock = value;
            }
        }

        public UInt32 TypeBlock
        {
            get
            {
                return _typeBlock;
            }
            set
            {
                _typeBlock = value;
            }
        }
        public List<String> getLogMessage()
        {
            List<string> msgList = new List<string>();
            // All values print in decimal. For example, partition 1 with blocks 0 to 99, 90 used
            // and 95 good logs as "1 : 0 - 99 Use:90 Good:95".
            msgList.Add(string.Format("\t\t{0} : {1} - {2} Use:{3} Good:{4}",_number,_startBlcok,_endBlock,_usedBlock,_goodBlock));
            return msgList;
        }
    }
}
