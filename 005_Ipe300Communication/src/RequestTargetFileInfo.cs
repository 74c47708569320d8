/*
 * Serializable command that carries a file's name, byte length and FileMode, either set all at
 * once by the constructor or filled afterwards through the properties, and formats them into one
 * log line.
 */
using System;
using System.IO;

namespace Ipe300Communication
{
    [Serializable]
    public class RequestTargetFileInfo : SocketCommand
    {
        private string _fileName;
        private long _fileLength;
        private FileMode _fileMode;

        public string FileName { get { return _fileName; } set { _fileName = value; } }

        public long FileLength { get { return _fileLength; } set { _fileLength = value; } }

        public FileMode FileMode { get { return _fileMode; } set { _fileMode = value; } }

        /// <summary>
        /// Leaves the fields at their defaults (null name, zero length, FileMode value 0) until the
        /// properties are set.
        /// </summary>
        public RequestTargetFileInfo() { }

        public RequestTargetFileInfo(string fileName, long fileLength, FileMode fileMode)
        {
            _fileName = fileName;
            _fileLength = fileLength;
            _fileMode = fileMode;
        }

        public override string log()
        {
            // For "a.txt", 1024 and Open this gives "RequestTargetFileInfo : Name = a.txt - 1024
            // Bytes, Mode = Open".
            return String.Format("{0} : Name = {1} - {2} Bytes, Mode = {3}", this.ToString(), _fileName, _fileLength, _fileMode.ToString());
        }

        public override string ToString()
        {
            return "RequestTargetFileInfo";
        }
    }
}
