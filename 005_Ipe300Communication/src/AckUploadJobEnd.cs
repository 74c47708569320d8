/*
 * Carries one AckEndState value, given to the constructor or set through the property. log()
 * prints it after the fixed class name.
 */
using System;

namespace Ipe300Communication
{
    [Serializable]
    public class AckUploadJobEnd : SocketCommand
    {
        private AckEndState _ackEndState;

        public AckEndState AckEndState
        {
            get { return _ackEndState; }
            set { _ackEndState = value; }
        }

        public AckUploadJobEnd()
        {

        }

        public AckUploadJobEnd(AckEndState ackEndState)
        {
            _ackEndState = ackEndState;
        }

        public override string log()
        {
            return string.Format("{0} : AckEndState = {1}", ToString(), _ackEndState);
        }

        public override string ToString()
        {
            return "AckUploadJobEnd";
        }
    }
}
