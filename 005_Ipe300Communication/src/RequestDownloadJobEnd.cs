/*
 * Carries one Terminated flag, which defaults to false and is set through the constructor or the
 * property. log() prints it as "Terminated = True" or "Terminated = False".
 */
using System;

namespace Ipe300Communication
{
    [Serializable]
    public class RequestDownloadJobEnd : SocketCommand
    {
        private bool _terminated = false;

        public bool Terminated
        {
            get { return _terminated; }
            set { _terminated = value; }
        }

        public RequestDownloadJobEnd()
        {

        }

        public RequestDownloadJobEnd(bool terminated)
        {
            _terminated = terminated;
        }

        public override string log()
        {
            return string.Format("{0} : Terminated = {1}", ToString(), _terminated);
        }

        public override string ToString()
        {
            return "RequestDownloadJobEnd";
        }
    }
}
