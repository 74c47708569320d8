/*
 * Holds file names with matching byte lengths, plus a separate count, as a serializable
 * SocketCommand and renders them as a multi-line log string. The two lists pair up by index, and
 * Count is kept apart from them without being checked against either.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Ipe300Communication
{
    [Serializable]
    public class AckProjectFileInfo : SocketCommand
    {
        private List<string> _fileNameList;
        private List<long> _fileLengthList;
        private int _count;

        public List<string> FileNameList
        {
            get { return _fileNameList; }
            set { _fileNameList = value; }
        }

        public List<long> FileLengthList
        {
            get { return _fileLengthList; }
            set { _fileLengthList = value; }
        }

        public int Count
        {
            get { return _count; }
            set { _count = value; }
        }

        /// <summary>
        /// Starts with empty lists, so log() works on a new instance and prints only the header.
        /// </summary>
        public AckProjectFileInfo()
        {
            _fileNameList = new List<string>();
            _fileLengthList = new List<long>();
            _count = 0;
        }

        public AckProjectFileInfo(List<string> fileNameList, List<long> fileLengthList, int count)
        {
            _fileNameList = new List<string>();
            _fileLengthList = new List<long>();
            _count = 0;
            // Keeps the caller's lists by reference in place of the empty ones just made, so later
            // changes to them show here.
            _fileNameList = fileNameList;
            _fileLengthList = fileLengthList;
            _count = count;
        }

        /// <summary>
        /// 로그 내용을 반화한다.
        /// </summary>
        public override String log()
        {
            String content = String.Empty;
            content = String.Format("{0} : Count = {1}\n", ToString(), _count);

            // Indexes the lengths with the name index, so fewer lengths than names throws;
            // one-based numbering gives "File 1 : a.prj - 120 Byte".
            for(int i=0; i<_fileNameList.Count; i++)
                content += String.Format("\t\tFile {0} : {1} - {2} Byte\n", i + 1, _fileNameList[i], _fileLengthList[i]);

            return content;
        }

        public override string ToString()
        {
            return "AckProjectFileInfo";
        }
    }
}
