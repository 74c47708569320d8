/*
 * Carries one byte-sized bank number, 0 to 255, given to the constructor or set through the
 * property. log() prints it in decimal.
 */
using System;

namespace Ipe300Communication
{
    [Serializable]
    public class AckTaskResult : SocketCommand
    {
        private byte _bankNumber;

        public byte BankNumber
        {
            get { return _bankNumber; }
            set { _bankNumber = value; }
        }

        public AckTaskResult()
        { }

        public AckTaskResult(byte bankNumber)
        {
            _bankNumber = bankNumber;
        }

        public override string log()
        {
            return string.Format("{0} : Bank = {1}", ToString(), _bankNumber);
        }

        public override string ToString()
        {
            return "AckTaskResult";
        }
    }
}
