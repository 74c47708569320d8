/*
 * Presents a dump file as fixed-size pages of fixed-length rows for a hex view. A constructor
 * records the path and an optional device size. connect opens the file and derives the last page
 * index, and setCurrentPage or goToPage loads one page into a DumpPage of DumpRow objects.
 * findAddressInPage then maps an absolute address to a row and column within that page. Subclasses
 * change the paging by overriding connect, loadPage and the size properties. Page access needs
 * connect first, and goToPage and findAddressInPage also need a page already loaded, since they
 * read _currentPage.
 */
using System.IO;
using System;
using System.Collections.Generic;
using Ipe300Common;
using System.Diagnostics;

namespace CynoDex
{



    class BaseDumpManager
    {

        // Dump Property---------------------------------------------------------------------------------------------


        public FileAccess BufferFileAccess
        {
            get { return this._bufferFileAccess; }
        }

        public ulong RemCells_of_a_Row
        {
            get { return this._rem_cells_of_a_Row; }
        }

        public ulong DeviceSizeBytes
        {
            get { return _device_size_in_bytes; }
        }

        public bool HAS_DEVICE_SIZE
        {
            get { return _HAS_DEVICE_SIZE; }
        }

        // buffer size per row

        public int RowLength
        {
            get { return this._rowLength; }
        }

        // buffer size per page

        public virtual int PageRowCount
        {
            // Rows per page: with the defaults, 8192 / 16 gives 512.
            get
            {
                ErrorManager.assert((this._pageSize % this._rowLength) == 0, "Page size should be multiple of row length");
                return this._pageSize/this._rowLength;
            }
        }

        public DumpPage CurrentPage
        {
            get
            {
                return this._currentPage;
            }
        }

        public int PageCount
        {
            get
            {
                return this._pageCount;
            }
        }

        public virtual int PageSize
        {
            get
            {
                return this._pageSize;
            }
        }

        public string UserDataFilePath
        {
            get
            {
                return _userDataFilePath;
            }
        }

        public string UserDataFileName
        {
            get
            {
                return Path.GetFileName(this._userDataFilePath);
            }
        }

        // Dump Property ends---------------------------------------------------------------------------------------------


        protected ulong _device_size_in_bytes;

        /// <summary>
        /// Bytes per row, and the divisor that splits a page offset into row and column in
        /// findAddressInPage.
        /// </summary>
        protected int _rowLength = 16;

        protected int _pageSize = 8192;

        protected bool _HAS_DEVICE_SIZE = false;

        /// <summary>
        /// Cells left over in a partial final row; it is set only by constructors that are given a
        /// device size.
        /// </summary>
        protected ulong _rem_cells_of_a_Row = 0;

        protected string _userDataFilePath = null;

        protected bool _disableEditDumpForm = false;

        public bool DisableEditDumpForm
        {
            get { return _disableEditDumpForm; }
            set { _disableEditDumpForm = value; }
        }

        protected int _pageCount = 0;

        protected FileStream _fileStream;

        protected DumpPage _currentPage;

        /// <summary>
        /// Stays read-only unless a constructor taking a device size switches it to ReadWrite,
        /// which write_byte_toAddr needs.
        /// </summary>
        protected FileAccess _bufferFileAccess = FileAccess.Read;



        public BaseDumpManager(string userDataFilePath)
        {
            this._userDataFilePath = userDataFilePath;
        }

        public BaseDumpManager(string userDataFilePath, ulong device_size_in_bytes)
        {
            this._userDataFilePath = userDataFilePath;
            this._device_size_in_bytes = device_size_in_bytes;
            this._HAS_DEVICE_SIZE = true;
            // For example, a 1000-byte device with 16-byte rows leaves 1000 % 16 = 8 bytes in its
            // last row.
            this._rem_cells_of_a_Row = this._device_size_in_bytes % (ulong)_rowLength;

            // The stream may be opened for writing only while the LockUI flag is off; connect uses
            // this access mode.
            if (RunTimeInfo.CONDITION_FLAGS.LockUI)
                _bufferFileAccess = FileAccess.Read;
            else
                _bufferFileAccess = FileAccess.ReadWrite;
        }


        public void setUserData(string filePath)
        {
            this._userDataFilePath = filePath;
        }

        public virtual void connect()
        {
            // FileShare.Read lets other readers open the file but blocks other writers while
            // connected.
            this._fileStream = new FileStream(this._userDataFilePath, FileMode.Open, _bufferFileAccess, FileShare.Read);

            // _pageCount holds the last valid page index, not a count. A 20000-byte file with
            // 8192-byte pages gives 20000 / 8192 - 1 = 1, and the remainder bumps it to 2, so
            // pages 0 to 2 exist; an empty file gives -1.
            _pageCount = (int) (this._fileStream.Length / _pageSize) - 1;

            if (this._fileStream.Length % _pageSize != 0)
            {
                _pageCount++;
            }
           
        }

        public void disconnect()
        {
            // Needs a prior connect, since the stream is closed without a check.
            this._pageCount = 0;
            this._currentPage = null;

            this._fileStream.Close();
            this._fileStream = null;
        }


        public virtual void setCurrentPage(int pageIndex)
        {
            // The upper bound is inclusive because PageCount is the last page index.
            ErrorManager.assert(pageIndex <= this.PageCount && pageIndex >= 0, "Buffer page index out of range");
            loadPage(pageIndex);
        }

        public bool goToPage(long address)
        {
            // Address 20480 with 8192-byte pages maps to page 2. The page is reloaded only if it
            // differs from the one shown, so _currentPage must already be set.
            long pageIndex = address / this._pageSize;

            if (pageIndex > this._pageCount)
            {
                return false;
            }

            if (pageIndex != this._currentPage.Index) this.setCurrentPage((int)pageIndex);

            return true;
        }


        public virtual bool findAddressInPage(long address, out int rowIndex, out int shift)
        {
            if (address < this._currentPage.FirstAddress || address > this._currentPage.LastAddress)
            {
                rowIndex = -1; shift = -1; return false;
            }

            // The offset within the page splits into row and column: with page 1 starting at 8192
            // and 16-byte rows, address 8200 gives offset 8, row 0, column 8.
            long io = address - this._currentPage.FirstAddress;

            shift = (int)(io % this._rowLength);
            rowIndex = (int) (io / this._rowLength);

            return true;
        }

        public virtual bool write_byte_toAddr(long addr, byte data)
        {
            bool retVal = true;

            try
            {
                
                // Writes straight to the file at an absolute byte offset without reloading
                // _currentPage. An exception, such as from a read-only stream, is caught and
                // reported as false.
                this._fileStream.Position = addr;
                _fileStream.WriteByte(data);
            }
            catch (Exception e)
            {
                retVal = false;
                Debug.WriteLine("BaseDumpManager:write_byte_toAddr:Exception:[{0}]\n{1}.\n{2}", e.Source, e.Message, e.ToString());
            }


            return retVal;
        }


        protected virtual void loadPage(int pageIndex)
        {
            byte[] buffer = new byte[this._pageSize];
            // Pages are contiguous in the file, so page n starts at n * _pageSize.
            long pageStartAdddress = (long)pageIndex * this._pageSize;

            this._fileStream.Position = pageStartAdddress;


            // The final page may read fewer bytes than _pageSize. The row count is rounded up so a
            // partial last row still appears, its missing bytes left as the zeros of the new
            // buffer.
            int readlen = this._fileStream.Read(buffer, 0, buffer.Length);

            int actualLength = readlen / _rowLength;

            if (readlen % _rowLength != 0)
                actualLength++;

            // Keys run from 0 to count - 1 in order, which DumpPage.FirstAddress and LastAddress
            // rely on.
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
    }
}
