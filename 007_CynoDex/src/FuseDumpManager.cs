/*
 * Presents a fuse map stored one fuse per bit as pages of columns-by-rows cells, where every
 * address is a fuse index rather than a byte offset. The constructor sets row length to the column
 * count and page size to columns * rows, and connect counts pages in bits. loadPage unpacks the
 * needed bytes into rows of 0/1 values that the base class and DumpPage handle like byte rows.
 * TotalFuse caps the last page so bits past the final fuse are not shown.
 */
using System.IO;
using System.Collections.Generic;
using Ipe300Common;

namespace CynoDex
{
	/// <summary>
	///  Fuse Device class
	/// </summary>
	class FuseDumpManager : BaseDumpManager
	{

        // Properties

		private long _totalFuse;
		private int _columnCount;
		private int _rowCount;

		public long TotalFuse
		{
			get {return this._totalFuse;}
		}

		public int PageColumnCount
		{
			get {return this._columnCount;}
		}

		public override int PageRowCount
		{
			get {return this._rowCount;}
		}

		public override int PageSize
		{
			get {return this._pageSize;}
		}

        // Methods 

        public FuseDumpManager(string userDataFilePath, long totalFuse, int column, int row, ulong device_size_in_bytes) : base(userDataFilePath, device_size_in_bytes)
        {
            this._userDataFilePath = userDataFilePath;
            this._totalFuse = totalFuse;
            this._columnCount = column;
            this._rowCount = row;
            this._rowLength = column;
            this._pageSize = _columnCount * _rowCount;
            
            if (RunTimeInfo.CONDITION_FLAGS.LockUI)
                _bufferFileAccess = FileAccess.Read;
            else
                _bufferFileAccess = FileAccess.ReadWrite;

            this._device_size_in_bytes = device_size_in_bytes;
            this._HAS_DEVICE_SIZE = true;
            // Leftover cells are counted in bits: a 100-byte device with 30 columns gives 800 % 30
            // = 20.
            this._rem_cells_of_a_Row = (this._device_size_in_bytes * 8) % (ulong)_rowLength;
        }


		public override void connect()
		{
			this._fileStream = new FileStream(this._userDataFilePath, FileMode.Open, _bufferFileAccess, FileShare.Read);
			// Same last-index rule as the base class, but over file length * 8 fuses.
			this._pageCount = (int)(((long)(this._fileStream.Length *8))/ _pageSize) - 1;

            if ((this._fileStream.Length * 8) % _pageSize != 0)
			{
				this._pageCount++;
			}	
		}



        public override bool findAddressInPage(long address, out int rowIndex, out int shift)
        {
            if (address < this._currentPage.FirstAddress || address > this._currentPage.LastAddress)
            {
                rowIndex = -1; shift = -1; return false;
            }

            long io = address - this._currentPage.FirstAddress;

            shift = (int)(io % this._columnCount);
            rowIndex = (int)(io / this._columnCount);

            return true;
        }


		protected override void loadPage(int pageIndex)
		{

			long base_addr = (long)pageIndex * this._pageSize;


			// With 32 columns and 16 rows a page is 512 fuses, so page 1 starts at fuse 512, which
			// is byte 64, and 64 bytes are read.
			this._fileStream.Position = base_addr/8;

			int readLen = this._pageSize/8;
			

			if(this._pageSize%8!=0)
			{
				readLen++;
			}

			byte[] buffer = new byte[readLen];

			int readlen = this._fileStream.Read(buffer, 0, buffer.Length);

			// Rows actually shown: with 1000 fuses and 32 columns, page 0 needs 31 full rows plus
			// one partial row, 32 in all, capped to the 16 rows a page holds.
			long actualRowLength  = (this._totalFuse - base_addr)/this._columnCount;

			if((this._totalFuse-base_addr)%this._columnCount!=0)
			{
				actualRowLength ++;
			}

			if(actualRowLength>this._rowCount)
				actualRowLength = this._rowCount;


			Dictionary<int, DumpRow> rowTable = new Dictionary<int, DumpRow>();

			int buffer_indx = 0;

			for(int nRow=0;nRow<actualRowLength;nRow++)
			{
				int colCount = this._columnCount;
				long rowStartAddress = base_addr;
				byte[] rowData = new byte[colCount];


                long leftFuseCount = (this._totalFuse - base_addr);
				// The final row is sized to the remaining fuses; the loop stops when base_addr
				// reaches _totalFuse, which happens as i reaches that shorter length.
				if(leftFuseCount<this._columnCount)
					rowData = new byte[leftFuseCount];


				for(int i =0;i<colCount;)
				{
					if(base_addr == this._totalFuse)
					{
						break;
					}
					int byteBits = 8;
					if(colCount-i<8)
					{
						byteBits = colCount-i;
					}
					
					int startIndex= (int)(base_addr%8);
					// Bits are unpacked from least significant to most significant; taking bit 7
					// ends a byte and moves buffer_indx to the next one.
					for(int j=startIndex;j<byteBits;j++,i++,base_addr++)
					{
						if(base_addr == this._totalFuse)
						{
							break;
						}
						byte tmp = buffer[buffer_indx];

						int decisionBit = 1 <<j;
	
						if((tmp & decisionBit) != 0)
							rowData[i] = 1; 
	
						if(decisionBit ==0x80)
							buffer_indx++;
					}
					
				}
				DumpRow row = new DumpRow(rowStartAddress, rowData);
				rowTable.Add(nRow,row);

			}

			this._currentPage = new DumpPage(pageIndex, rowTable);
		}
	}

}
