/*
 * Pages a NAND dump by device block, using the block size as the page size so each page shows one
 * block. It calls the base constructor without a device size, so the file opens without write
 * access.
 */
using System;
using Ipe300Common;
using System.Windows.Forms;


namespace CynoDex
{
    /// <summary>
    /// Derived device class for NAND
    /// </summary>
    class NANDDumpManager : BaseDumpManager
    {
        private byte[] _deviceBlockTable;

        public NANDDumpManager(string userDataFilePath, long deviceBlockSize, byte[] deviceBlockTable)
            : base(userDataFilePath)
        {
            this._userDataFilePath = userDataFilePath;
            try
            {
                // A block size beyond int range keeps the default 8192 and is reported to the
                // console, the log and a message box.
                this._pageSize =  Convert.ToInt32(deviceBlockSize);
            }
            catch (OverflowException)
            {
                string msg = "[Dump]: Nand BlockSize Display Error";
                string inner = "The input \"deviceBlockSize\" value " + deviceBlockSize.ToString() +
                                    " is outside the range\r\n" +
                                                            "\r\nSet Blocksize(for display) = " + this._pageSize + " (Default)\r\n";
                Console.WriteLine("\r\n" + msg + ":\r\n" + inner);
                LogManager.write("\r\n" + msg + ":\r\n" + inner);
                MessageBox.Show(inner, msg);
            }
            this._deviceBlockTable = deviceBlockTable;
        }

        public int BlockCount
        {
            get
            {
                // Like PageCount, this is the last block index after connect, not a count.
                return this._pageCount;
            }
        }

        internal void setCurrentBlock(int blockIndex)
        {
            this.setCurrentPage(blockIndex);
        }

        /// <summary>
        /// Hides the base int PageSize with a long; callers holding a BaseDumpManager reference
        /// still get the base property.
        /// </summary>
        public long PageSize
        {
            get
            {
                return this._pageSize;
            }
        }

    }
}
