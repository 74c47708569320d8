/*
 * Request carrying a Version, which must be supplied through its only constructor.
 */
using System;

namespace Ipe300Communication
{
    [Serializable]
    public class RequestUploaderVersion : SocketCommand
    {
        private Version _version;
        public Version Version
        {
            get { return _version; }
            set { _version = value; }
        }

        public RequestUploaderVersion(Version version)
        {
            _version = version;
        }
        public override string log()
        {
            // Version.ToString prints only the components that are set, so version 1.2 logs as
            // "RequestUploaderVersion : Version = 1.2".
            return string.Format("{0} : Version = {1}", ToString(), _version.ToString());
        }

        public override string ToString()
        {
            return "RequestUploaderVersion";
        }
    }
}
