/*
 * Carries one AckState value. The parameterless constructor leaves it at its default and the other
 * constructor sets it. log() prints it after the fixed class name.
 */
using System;

namespace Ipe300Communication
{
    [Serializable]
    public class AckControlProgrammer : SocketCommand
    {
        private AckState _ackState;

        public AckState AckState
        {
            get { return _ackState; }
            set { _ackState = value; }
        }

        public AckControlProgrammer()
        {
        }

        public AckControlProgrammer(AckState ackState)
        {
            _ackState = ackState;
        }

        public override string log()
        {
            return string.Format("{0} :　AckState = {1}", ToString(), _ackState.ToString());
        }

        public override string ToString()
        {
            return "AckControlProgrammer";
        }
    }
}
