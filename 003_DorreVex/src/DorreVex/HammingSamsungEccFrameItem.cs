/*
 * Holds the three offsets of one 3-byte ECC frame, copied from row frameIndex of a fixed table
 * chosen by main area size. Only 512 and 2048 are handled. The parameterless constructor and
 * public setters let XmlSerializer restore an item from saved offsets.
 */
using System;

namespace DorreVex
{
    [Serializable]
    public class HammingSamsungEccFrameItem : NANDEccFrameItem
    {
        private readonly int _eccLength = 3;
        private ushort _eccOffset0;
        private ushort _eccOffset1;
        private ushort _eccOffset2;

        /// <summary>
        /// One row for 512, so frameIndex must be 0.
        /// </summary>
        private readonly ushort[,] _frame0 = new ushort[,] { { 6, 7, 8 } };

        /// <summary>
        /// Four rows for 2048, spaced 16 apart; row k holds 8+16k to 10+16k, so frame 3 gives 56,
        /// 57 and 58.
        /// </summary>
        private readonly ushort[,] _frame1 = new ushort[,] { { 8, 9, 10 }, { 24, 25, 26 }, { 40, 41, 42 }, { 56, 57, 58 } };

        private int _max;

        public ushort EccOffset0
        {
            get
            {
                return _eccOffset0;
            }

            set
            {
                _eccOffset0 = value;
            }
        }

        public ushort EccOffset1
        {
            get
            {
                return _eccOffset1;
            }

            set
            {
                _eccOffset1 = value;
            }
        }

        public ushort EccOffset2
        {
            get
            {
                return _eccOffset2;
            }

            set
            {
                _eccOffset2 = value;
            }
        }

        public HammingSamsungEccFrameItem()
        {
        }

        /// <summary>
        /// An index past the table's rows throws IndexOutOfRangeException; any mainSize other than
        /// 512 or 2048 leaves the offsets at 0.
        /// </summary>
        public HammingSamsungEccFrameItem(int mainSize, int maximum, int frameIndex)
        {
            _max = maximum;
            if (mainSize == 512)
            {
                _eccOffset0 = _frame0[frameIndex, 0];
                _eccOffset1 = _frame0[frameIndex, 1];
                _eccOffset2 = _frame0[frameIndex, 2];
            }
            else if (mainSize == 2048)
            {
                _eccOffset0 = _frame1[frameIndex, 0];
                _eccOffset1 = _frame1[frameIndex, 1];
                _eccOffset2 = _frame1[frameIndex, 2];
            }
        }

        /// <summary>
        /// Always 3, matching the three offset fields.
        /// </summary>
        public override int getEccLength()
        {
            return _eccLength;
        }
    }
}
