/*
 * Carries one TransferMode value, given to the constructor or set through the property. log()
 * prints it after the fixed class name.
 */
using System;

namespace Ipe300Communication
{
    [Serializable]
    public class AckTransferMode : SocketCommand
    {
        private TransferMode _transferMode;

        public TransferMode TransferMode
        {
            get { return _transferMode; }
            set { _transferMode = value; }
        }

        public AckTransferMode()
        { }

        public AckTransferMode(TransferMode transferMode)
        {
            _transferMode = transferMode;
        }

        public override string log()
        {
            return string.Format("{0} : TransferMode = {1}", ToString(), _transferMode);
        }

        public override string ToString()
        {
            return "AckTransferMode";
        }
    }
}
