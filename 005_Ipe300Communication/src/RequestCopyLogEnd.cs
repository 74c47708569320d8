/*
 * Carries one Terminated flag, which is false unless the constructor or the property sets it.
 * log() prints it as True or False.
 */
using System;

namespace Ipe300Communication
{
    [Serializable]
    public class RequestCopyLogEnd : SocketCommand
    {
        private bool _terminated = false;

        public bool Terminated
        {
            get { return _terminated; }
            set { _terminated = value; }
        }

        public RequestCopyLogEnd()
        {

        }

        public RequestCopyLogEnd(bool terminated)
        {
            _terminated = terminated;
        }

        public override string log()
        {
            return string.Format("{0} : Terminated = {1}", ToString(), _terminated);
        }

        public override string ToString()
        {
            return "RequestCopyLogEnd";
        }
    }
}
