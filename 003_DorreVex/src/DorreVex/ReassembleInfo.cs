/*
 * Keeps a bindable list of ImageFileInfo entries and turns it into indented log lines: a file
 * count, then, for each entry, its path and length, followed by its checksum, CRC16/CRC32, MD5 and
 * SHA256 values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace DorreVex
{
    [Serializable]
    public class ReassembleInfo
    {
        #region Field
        private BindingList<ImageFileInfo>  _ImageFileInfoList;
        #endregion 

        #region Properties
        public BindingList<ImageFileInfo> ImageFileInfoList
        {
            get { return _ImageFileInfoList; }
            set { _ImageFileInfoList = value; }
        }        
        #endregion 

        #region Methods
        public List<string> getLogMessage()
        {
            List<string> logs = new List<string>();
            logs.Add(string.Format("\t\tFile Count : {0}", _ImageFileInfoList.Count));
            for (int i = 0; i < _ImageFileInfoList.Count; i++)
            {
                ImageFileInfo imageFileInfo = _ImageFileInfoList[i];
                // Length appears twice, in decimal and in uppercase hex padded to at least two
                // digits, so 300 is shown as 300(0x12C).
                logs.Add(string.Format("\t\t\t[{0}]: {1}\tLength: {2}(0x{3})", i, imageFileInfo.FullPath, imageFileInfo.Length.ToString(), imageFileInfo.Length.ToString("X2")));
                logs.Add(string.Format("\t\t\t\tChecksum: {0},\t\tCRC16/CRC32: {1},\t\tMD5: {2},\t\tSHA256: {3}",
                    imageFileInfo.Checksum.ToString(),
                    imageFileInfo.CRC16_32.ToString(),
                    imageFileInfo.MD5.ToString(),
                    imageFileInfo.SHA256.ToString()));
            }
            return logs;
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Starts with an empty list, so getLogMessage reports a count of 0 before any list is set.
        /// </summary>
        public ReassembleInfo()
        {
            _ImageFileInfoList = new BindingList<ImageFileInfo>();
        }
        #endregion 

    }
}
