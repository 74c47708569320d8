/*
 * Carries a success flag that only the constructor can set, because Successful has no setter and
 * there is no parameterless constructor. log() prints the flag as True or False.
 */
using System;

namespace Ipe300Communication
{
    [Serializable]
    public class AckCopyEnd : SocketCommand
    {
        public bool Successful
        {
            get { return _successful; }
        }

        private bool _successful = false;

        public AckCopyEnd(bool successful)
        {
            _successful = successful;
        }

        public override string log()
        {
            return string.Format("{0} : Successful = {1}", ToString(), _successful);
        }

        public override string ToString()
        {
            return "AckCopyEnd";
        }
    }
}
