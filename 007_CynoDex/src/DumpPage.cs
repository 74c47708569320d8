/*
 * Holds one loaded page: its index and its rows keyed by position, from which it derives the
 * page's first and last absolute addresses.
 */
using System;
using System.Collections.Generic;

namespace CynoDex
{
    class DumpPage
    {
        private int _index;

        private Dictionary<int, DumpRow> _dumpRowTable = new Dictionary<int, DumpRow>();

        internal Dictionary<int, DumpRow> DumpRowTable
        {
            get { return _dumpRowTable; }
        }

        public int Index
        {
            get
            {
                return this._index;
            }
        }

        public long FirstAddress
        {
            get
            {
                // Needs a row at key 0; on an empty table the dictionary indexer throws
                // KeyNotFoundException.
                return this._dumpRowTable[0].Address;
            }
        }

        public long LastAddress
        {
            get
            {
                // Uses the last key plus that row's data length: a final row at 8176 holding 16
                // bytes ends at 8191.
                DumpRow row = this._dumpRowTable[this._dumpRowTable.Count - 1];
                long addr = row.Address;
                long len = row.Data.Length;
                long lastAddr = addr + len - 1;
                return lastAddr;
            }
        }

        public DumpPage(int index, Dictionary<int, DumpRow> rowTable)
        {
            this._index = index;
            this._dumpRowTable = rowTable;

        }
    }
}
