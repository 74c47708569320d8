/*
 * Carries one AckEndState value. It keeps its default when the parameterless constructor is used
 * and the property is never set. log() prints it after the fixed class name.
 */
using System;

namespace Ipe300Communication
{
    [Serializable]
    public class AckDownloadJobEnd : SocketCommand
    {
        private AckEndState _ackEndState;

        public AckEndState AckEndState
        {
            get { return _ackEndState; }
            set { _ackEndState = value; }
        }

        public AckDownloadJobEnd()
        {

        }

        public AckDownloadJobEnd(AckEndState ackEndState)
        {
            _ackEndState = ackEndState;
        }

        public override string log()
        {
            return string.Format("{0} : AckEndState = {1}", ToString(), _ackEndState.ToString());
        }

        public override string ToString()
        {
            return "AckDownloadJobEnd";
        }
    }
}
