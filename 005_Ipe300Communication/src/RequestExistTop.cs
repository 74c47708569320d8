/*
 * Carries one byte-sized bank number, given to the constructor or set through the property.
 */
using System;

namespace Ipe300Communication
{
    [Serializable]
    public class RequestExistTop : SocketCommand
    {
        private byte _bankNumber;

        public byte BankNumber
        {
            get { return _bankNumber; }
            set { _bankNumber = value; }
        }

        public RequestExistTop()
        {
        }

        public RequestExistTop(byte bankNumber)
        {
            _bankNumber = bankNumber;
        }

        public override string log()
        {
            // The bank prints in decimal, so bank 3 gives "Bank = 3".
            return string.Format("{0} : Bank = {1}", ToString(), _bankNumber);
        }

        public override string ToString()
        {
            return "RequestExistBank";
        }
    }
}
