using System;
using System.Collections.Generic;

namespace DorreVex
{
    /// <summary>
    /// One named buffer of a buffer setting. Each kind says how long it is in bytes and which
    /// file formats and file dialog filters its user data takes.
    /// </summary>
    public abstract class BufferInfo
    {
        protected String _name;
        protected ChecksumAlgorithm _checksumAlgoType = ChecksumAlgorithm.Normal;
        protected bool _disableDumpForm = false;
        protected bool _disableEditDumpForm = false;

        public String Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public ChecksumAlgorithm ChecksumAlgoType
        {
            get { return _checksumAlgoType; }
            set { _checksumAlgoType = value; }
        }

        /// <summary>
        /// Set from the project's workflow when the buffer panel is shown; true hides the dump
        /// window of this buffer.
        /// </summary>
        public bool DisableDumpForm
        {
            get { return _disableDumpForm; }
            set { _disableDumpForm = value; }
        }

        /// <summary>
        /// True opens the dump window read-only.
        /// </summary>
        public bool DisableEditDumpForm
        {
            get { return _disableEditDumpForm; }
            set { _disableEditDumpForm = value; }
        }

        public abstract List<FileFormatInfo> FileFormatInfoList { get; set; }

        /// <summary>
        /// File dialog filters: index 0 for opening, index 1 for saving.
        /// </summary>
        public abstract List<String> FilterList { get; set; }

        public abstract UInt64 LengthInByte { get; }

        public abstract List<String> getLogMessage();
    }
}
