/*
 * Holds the three offsets of one 3-byte ECC frame. The indexed constructor picks a fixed table by
 * main area size (512, 2048 or 4096) and copies row frameIndex of it into EccOffset0, EccOffset1
 * and EccOffset2. The parameterless constructor and public setters let XmlSerializer rebuild an
 * item from saved offsets, through the XmlInclude on NANDEccFrameItem.
 */
using System;

namespace DorreVex
{
    [Serializable]
    public class HammingLinuxMdtEccFrameItem : NANDEccFrameItem
    {
        private readonly int _eccLength = 3;
        private ushort _eccOffset0;
        private ushort _eccOffset1;
        private ushort _eccOffset2;

        /// <summary>
        /// Two rows for a 512 main size; frame 1 gives offsets 3, 6 and 7.
        /// </summary>
        private readonly ushort[,] _frame0 = new ushort[,] { { 0, 1, 2 }, { 3, 6, 7 } };

        /// <summary>
        /// Eight rows for 2048; row k holds 40+3k to 42+3k, so frame 2 gives 46, 47 and 48.
        /// </summary>
        private readonly ushort[,] _frame1 = new ushort[,]{{40,41,42},{43,44,45},{46,47,48},{49,50,51},
												{52,53,54},{55,56,57},{58,59,60},{61,62,63}};

        /// <summary>
        /// Sixteen rows for 4096; row k starts at 80+3k, so frame 15 gives 125, 126 and 127.
        /// </summary>
        private readonly ushort[,] _frame2 = new ushort[,]{{80,81,82},{83,84,85},{86,87,88},{89,90,91},
												{92,93,94},{95,96,97},{98,99,100},{101,102,103}, {104,105,106},{107,108,109},{110,111,112},{113,114,115},
												{116,117,118},{119,120,121},{122,123,124},{125,126,127}};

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

        public HammingLinuxMdtEccFrameItem()
        {
        }

        /// <summary>
        /// frameIndex must be below the chosen table's row count (2, 8 or 16), or the array read
        /// throws IndexOutOfRangeException; any other mainSize leaves all three offsets at 0.
        /// </summary>
        public HammingLinuxMdtEccFrameItem(int mainSize, int maximum, int frameIndex)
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
            else if (mainSize == 4096)
            {
                _eccOffset0 = _frame2[frameIndex, 0];
                _eccOffset1 = _frame2[frameIndex, 1];
                _eccOffset2 = _frame2[frameIndex, 2];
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
