/*
 * A serializable result record holding a DUT number, a pass/fail flag and two unsigned bin values.
 */
using System;

namespace Ipe300Communication
{
    [Serializable]
    public class DUTResult
    {
        private int _dutNumber;
        private bool _result;
        private uint _swBin;
        private uint _hwBin;

        public int DutNumber
        {
            get { return _dutNumber; }
            set { _dutNumber = value; }
        }

        public bool Result
        {
            get { return _result; }
            set { _result = value; }
        }

        public uint SWBin
        {
            get { return _swBin; }
            set { _swBin = value; }
        }

        public uint HWBin
        {
            get { return _hwBin; }
            set { _hwBin = value; }
        }

        public DUTResult()
        {
        }

        /// <summary>
        /// The arguments come as result, dutNumber, swBin, hwBin, which is not the order of the
        /// fields. Callers have to follow this order.
        /// </summary>
        public DUTResult(bool result, int dutNumber, uint swBin, uint hwBin)
        {
            _result = result;
            _dutNumber = dutNumber;
            _swBin = swBin;
            _hwBin = hwBin;
        }
    }
}
