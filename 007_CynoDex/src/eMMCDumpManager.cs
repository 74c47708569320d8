/*
 * Pages an eMMC dump whose file may hold only some pages, using a scan table that marks which
 * pages were captured. The constructor expands that table into one 0/1 entry per page, and connect
 * sizes paging from the original data length instead of the file. loadPage reads marked pages from
 * the file and shows unmarked ones as zeros.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Ipe300Common;

namespace CynoDex
{
    class eMMCDumpManager : BaseDumpManager
    {
        private readonly int _expandcount = 128;

        private byte[] _scanValue;

        private long _originalDataLength;

        private bool _userDataProcess;

        public long OriginalDataLength
        {
            get { return this._originalDataLength; }
        }

        public eMMCDumpManager(string userDataFilePath, bool userDataProcess, List<byte> scanTable, long originalDataLength)
            : base(userDataFilePath)
        {
            this._userDataFilePath = userDataFilePath;
            this._userDataProcess = userDataProcess;
            this._originalDataLength = originalDataLength;
            // Each scan bit covers 128 pages, least significant bit first: a first entry of 0x05
            // marks pages 0 to 127 and 256 to 383 and clears 128 to 255.
            this._scanValue = new byte[scanTable.Count * 8 * _expandcount];

            for (int i = 0; i < scanTable.Count; i++)
            {
                for(int k = 0; k < 8; k++)
                {
                    if((scanTable[i] & (1 <<k))!= 0)
                    {
                        for (int j = 0; j < _expandcount; j++)
                            _scanValue[(i * 8 + k)*_expandcount + j] = 1;
                    }
                    else
                    {
                        for (int j = 0; j < _expandcount; j++)
                            _scanValue[(i * 8 + k) * _expandcount + j] = 0;
                    }
                }

            }
        }

        protected override void loadPage(int pageIndex)
        {
            byte[] buffer = new byte[this._pageSize];
            long tmpDumpPageIndex = 0;
            long pageStartAdddress = (long)pageIndex * this._pageSize;
            long realAddr, offset;


            // Counting the marked pages before this one gives its slot in a file that stores only
            // marked pages back to back: if pages 0 and 2 are marked, page 2 sits at slot 1.
            for (int i = 0; i < pageIndex; i++)
            {
                if (_scanValue[i] != 0)
                    tmpDumpPageIndex++;
            }

            realAddr = (long)pageIndex * (long)_pageSize;
            offset = tmpDumpPageIndex * this._pageSize;


            if (_userDataProcess)
                this._fileStream.Position = offset;
            else
                this._fileStream.Position = realAddr;

            int readlen;
            // An unmarked page is not read; its buffer stays zeroed and counts as a full page, so
            // all its rows appear.
            if (_scanValue[pageIndex] != 0)
                readlen = this._fileStream.Read(buffer, 0, buffer.Length);
            else
                readlen = buffer.Length;


            int actualLength = readlen / _rowLength;

            if (readlen % _rowLength != 0)
                actualLength++;

            Dictionary<int, DumpRow> rowTable = new Dictionary<int, DumpRow>();

            for (int i = 0; i < actualLength; i++)
            {
                int loc = (int)(i * _rowLength);
                long address = pageStartAdddress + loc;
                byte[] rowData = new byte[16];
                Array.Copy(buffer, loc, rowData, 0, _rowLength);
                DumpRow row = new DumpRow(address, rowData);
                rowTable.Add(i, row);
            }

            this._currentPage = new DumpPage(pageIndex, rowTable);
        }

        public override void connect()
        {
            this._fileStream = new FileStream(this._userDataFilePath, FileMode.Open, _bufferFileAccess, FileShare.Read);
            // The last page index comes from the original length, so unmarked pages that are
            // absent from the file can still be reached.
            this._pageCount = (int)(this.OriginalDataLength / _pageSize) - 1;

            if (this.OriginalDataLength % _pageSize != 0)
            {
                this._pageCount++;
            }
        }

    }



}
