/*
 * Describes one eMMC buffer as a BufferInfo: a byte length, a table with one byte per device
 * block, a per-block list of page values, and file format and filter lists that the base type
 * exposes through overridden properties. LengthInByte reports the same value as Length, which
 * callers set directly. getLogMessage renders the name, the length and both tables as tab-indented
 * text lines, writing every table entry in hex.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DorreVex
{
    public class eMMCBufferInfo : BufferInfo
    {
        #region Field
        private UInt64                              _length;
        private List<byte>                          _deviceBlockTable;
        private List<List<Int32>>                   _blockPageTable;
        private List<FileFormatInfo>                _fileFormatInfoList;
        private List<string>                        _filterList;
        #endregion 

        #region Constructor
        public eMMCBufferInfo()
        {
            _length             = 0;
            _deviceBlockTable   = new List<byte>();
            _blockPageTable     = new List<List<int>>();
            _fileFormatInfoList = new List<FileFormatInfo>();
            _filterList         = new List<string>();
        }
        /// <summary>
        /// Sets the inherited _name, which becomes the first log line; the parameterless
        /// constructor does not set it here.
        /// </summary>
        public eMMCBufferInfo(string name)
        {
            _name               = name;
            _length             = 0;
            _deviceBlockTable   = new List<byte>();
            _blockPageTable     = new List<List<int>>();
            _fileFormatInfoList = new List<FileFormatInfo>();
            _filterList         = new List<string>();
        }
        #endregion 

        #region Properties
        public UInt64 Length
        {
            get { return _length; }
            set { _length = value; }
        }

        /// <summary>
        /// This override is read-only, so the length can only be changed through Length.
        /// </summary>
        public override UInt64 LengthInByte
        {
            get { return _length; }
        }

        public List<byte> DeviceBlockTable
        {
            get { return _deviceBlockTable; }
            set { _deviceBlockTable = value; }
        }

        public List<List<int>> BlockPageTable
        {
            get { return _blockPageTable; }
            set { _blockPageTable = value; }
        }

        public override List<FileFormatInfo> FileFormatInfoList
        {
            get { return _fileFormatInfoList; }
            set { _fileFormatInfoList = value; }
        }

        public override List<string> FilterList
        {
            get { return _filterList; }
            set { _filterList = value; }
        }
        #endregion 

        #region Methods
        public override List<string> getLogMessage()
        {
            List<string> logs = new List<string>();
            logs.Add(string.Format("\t{0}, Length:{1}", _name, _length.ToString()));

            int count = 0;
            // Prints the block table eight entries per line, so 10 entries give one line of 8 and
            // one of 2; an empty table prints no lines at all, not even the header.
            while (count < _deviceBlockTable.Count)
            {
                if(count==0)
                    logs.Add("\t\tDeviceBlockTable:");

                int temp = 8;
                if(_deviceBlockTable.Count-count<8)
                    temp = _deviceBlockTable.Count-count;

                string s = string.Empty;
                for(int i=0; i<temp; i++, count++)
                    s+=_deviceBlockTable[count].ToString("X").PadLeft(3) +",";
                logs.Add("\t\t"+s);
            }

            for (int i = 0; i < _blockPageTable.Count; i++)
            {
                if (i == 0)
                    logs.Add("\t\tBlockPageTable:");

                string s = string.Empty;
                // Each inner list, one per block, becomes a single line, however many entries it
                // holds.
                for (int j = 0; j < _blockPageTable[i].Count; j++)
                    s += _blockPageTable[i][j].ToString("X").PadLeft(3)  + ",";
                logs.Add("\t\t"+s);
            }

            return logs;
        }
        #endregion 
    }
}
