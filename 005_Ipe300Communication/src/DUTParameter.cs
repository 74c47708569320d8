/*
 * A serializable pair of a DUT number and an unsigned 64-bit serial value.
 */
using System;

namespace Ipe300Communication
{
    [Serializable]
    public class DUTParameter
    {
        private int _dutNumber;
        private ulong _sn;

        public int DutNumber
        {
            get { return _dutNumber; }
            set { _dutNumber = value; }
        }

        public ulong SN
        {
            get { return _sn; }
            set { _sn = value; }
        }

        public DUTParameter()
        { }

        /// <summary>
        /// Sets only the DUT number, so SN stays 0 unless it is set later.
        /// </summary>
        public DUTParameter(int dutNumber)
        {
            _dutNumber = dutNumber;
        }

        public DUTParameter(int dutNumber, ulong sn)
        {
            _dutNumber = dutNumber;
            _sn = sn;
        }
    }
}
