using System.IO;

namespace CynoDex
{
    /// <summary>
    /// One user data file of a module buffer that is combined from several files, and the
    /// address range (both ends included) it takes in the buffer.
    /// </summary>
    public class ModuleUserDataSetting
    {
        private string _filePath;
        private ulong _startAddress;
        private ulong _endAddress;

        public string FilePath
        {
            get { return _filePath; }
            set { _filePath = value; }
        }

        public string FileName
        {
            get { return Path.GetFileName(_filePath); }
        }

        public ulong StartAddress
        {
            get { return _startAddress; }
            set { _startAddress = value; }
        }

        public ulong EndAddress
        {
            get { return _endAddress; }
            set { _endAddress = value; }
        }
    }
}
