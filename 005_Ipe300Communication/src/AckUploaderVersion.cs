/*
 * Carries one System.Version. The only constructor requires it. A null version is logged as an
 * empty value by string.Format.
 */
using System;

namespace Ipe300Communication
{
    [Serializable]
    public class AckUploaderVersion : SocketCommand
    {
        private System.Version _version;

        public System.Version Version
        {
            get { return _version; }
            set { _version = value; }
        }

        public AckUploaderVersion(System.Version version)
        {
            _version = version;
        }

        public override string log()
        {
            return string.Format("{0} : UploaderVersion = {1}", ToString(), _version);
        }

        public override string ToString()
        {
            return "AckUploaderVersion";
        }
    }
}
