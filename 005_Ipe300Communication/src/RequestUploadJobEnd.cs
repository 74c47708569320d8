/*
 * Request marking the end of an upload job, with one flag saying whether the job was terminated.
 */
using System;

namespace Ipe300Communication
{
    [Serializable]
    public class RequestUploadJobEnd : SocketCommand
    {
        private Boolean _terminated;

        public Boolean Terminated
        {
            get { return _terminated; }
            set { _terminated = value; }
        }

        public RequestUploadJobEnd()
        {
        }

        public RequestUploadJobEnd(bool terminated)
        {
            _terminated = terminated;
        }

        public override string log()
        {
            // The flag is appended to the name, so true logs as "RequestUploadJobEnd : Terminated
            // = True"; ToString gives only the name.
            return string.Format("{0} : Terminated = {1}", ToString(), _terminated);
        }

        public override string ToString()
        {
            return "RequestUploadJobEnd";
        }
    }
}
