/*
 * Carries one AckState value, given to the constructor or set through the property. log() prints
 * it after the fixed class name.
 */
using System;

namespace Ipe300Communication
{
    [Serializable]
    public class AckTargetFileInfo : SocketCommand
    {
        private AckState _ackState;

        public AckState AckState
        {
            get { return _ackState; }
            set { _ackState = value; }
        }

        public AckTargetFileInfo()
        {

        }

        public AckTargetFileInfo(AckState ackState)
        {
            _ackState = ackState;
        }

        public override string log()
        {
            return string.Format("{0} : AckState = {1}", ToString(), _ackState);
        }

        public override string ToString()
        {
            return "AckTargetFileInfo";
        }
    }
}
