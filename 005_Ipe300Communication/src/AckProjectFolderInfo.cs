/*
 * Holds a list of FileInfo objects. It has no constructor that fills the list, so FileInfoList
 * must be assigned before Filecount or log() is used.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Ipe300Communication
{
    [Serializable]
    public class AckProjectFolderInfo : SocketCommand
    {
        private List<FileInfo> _fileInfoList;

        public List<FileInfo> FileInfoList
        {
            get { return _fileInfoList; }
            set { _fileInfoList = value; }
        }

        /// <summary>
        /// Reads the list's Count directly, so there is no fallback when the list is null.
        /// </summary>
        public int Filecount
        {
            get { return _fileInfoList.Count; }
        }

        public AckProjectFolderInfo()
        {
        }

        public override string log()
        {
            string output = string.Empty;

            // Writes a header line and then one tab-indented line per file, numbered from 1. For
            // example, "AckProjectFolderInfo : Count = 1\n\t\tFile 1 : a.bin - 1024 Byte\n".
            output = string.Format("{0} : Count = {1}\n", ToString(), _fileInfoList.Count);

            for (int i = 0; i < _fileInfoList.Count; i++)
            {
                output += string.Format("\t\tFile {0} : {1} - {2} Byte\n", i + 1, _fileInfoList[i].Name, _fileInfoList[i].Length);
            }

            return output;
        }

        public override string ToString()
        {
            return "AckProjectFolderInfo";
        }
    }
}
