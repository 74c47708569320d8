/*
 * Keeps two sets of bad-block bitmaps, original and HiLo, each keyed by a dut number and stored as
 * a byte list in which every set bit marks one bad block. The count methods add up the set bits
 * for one key, and getBadBlockNumber turns a bitmap into block numbers.
 */
using System.Collections.Generic;

namespace DorreVex
{
    public class NANDBadBlockInfo
    {
        private Dictionary<int, List<byte>> _originalBadBlock;
        private Dictionary<int, List<byte>> _hiloBadBlock;

        public Dictionary<int, List<byte>> OriginalBadBlock
        {
            get { return _originalBadBlock; }
            set { _originalBadBlock = value; }
        }

        public Dictionary<int, List<byte>> HiLoBadBlock
        {
            get { return _hiloBadBlock; }
            set { _hiloBadBlock = value; }
        }

        /// <summary>
        /// Adds the original and HiLo counts, so a block flagged in both maps is counted twice.
        /// </summary>
        public int getTotalBadBlockCount(int dutNumber)
        {
            int badBlockCount = 0;

            badBlockCount += getOriginalBadBlockCount(dutNumber);

            badBlockCount += getHiLoBadBlockCount(dutNumber);

            return badBlockCount;
        }

        /// <summary>
        /// Counts the set bits across the key's bytes; for example, bytes 0x05 and 0x80 give 3. A
        /// key that is not present gives 0.
        /// </summary>
        public int getOriginalBadBlockCount(int dutNumber)
        {
            int originalBadBlockCount = 0;
            if (_originalBadBlock.ContainsKey(dutNumber))
            {
                List<byte> originalBadBlockList = _originalBadBlock[dutNumber];
                for (int i = 0; i < originalBadBlockList.Count; i++)
                {
                    for (int j = 0; j < 8; j++)
                    {
                        if ((originalBadBlockList[i] & (1 << j)) != 0)
                        {
                            originalBadBlockCount++;
                        }
                    }
                }
            }

            return originalBadBlockCount;
        }

        /// <summary>
        /// Counts the same way as getOriginalBadBlockCount, but over the HiLo bitmap.
        /// </summary>
        public int getHiLoBadBlockCount(int dutNumber)
        {
            int hiLoBadBlockCount = 0;
            if (_hiloBadBlock.ContainsKey(dutNumber))
            {
                List<byte> hiLoBadBlockList = _hiloBadBlock[dutNumber];
                for (int i = 0; i < hiLoBadBlockList.Count; i++)
                {
                    for (int j = 0; j < 8; j++)
                    {
                        if ((hiLoBadBlockList[i] & (1 << j)) != 0)
                        {
                            hiLoBadBlockCount++;
                        }
                    }
                }
            }

            return hiLoBadBlockCount;
        }

        /// <summary>
        /// Bit j of byte i stands for block 8*i + j, least significant bit first, so bytes 0x05 and
        /// 0x80 give blocks 0, 2 and 15.
        /// </summary>
        public List<int> getBadBlockNumber(List<byte> badBlockList)
    {
        List<int> badBlockNumber = new List<int>();
        int number = 0;
        for (int i = 0; i < badBlockList.Count; i++)
        {
            for (int j = 0; j < 8; j++)
            {
                if ((badBlockList[i] & (1 << j)) != 0) badBlockNumber.Add(number);
                number++;
            }
        }
        return badBlockNumber;
    }

        /// <summary>
        /// Constructor
        /// </summary>
        public NANDBadBlockInfo()
        {
            // Both maps start empty, so the counts return 0 before any data is added.
            _originalBadBlock = new Dictionary<int, List<byte>>();
            _hiloBadBlock = new Dictionary<int, List<byte>>();
        }
    }
}
