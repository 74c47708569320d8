/*
 * Six dictionaries, each keyed by buffer name, start empty and are exposed through plain get/set
 * properties. A caller can add entries to the live dictionary or replace a table whole, and the
 * setters accept null because they do no checks. The swap-zone, unused-byte and blank-value tables
 * use the same list types as UserDataConvertInfo's SwapZoneList, CustomUnusedByteList and
 * CustomBlankValueList, one list per buffer, but nothing here links the two.
 */
using System;
using System.Collections.Generic;
using Ipe300Common;

namespace Ipe300DriverLibrary
{
    /// <summary>
    /// Per-buffer settings a program driver hands to the programmer system through
    /// DriverLibrary.ProgramDriverInfo, each table keyed by buffer name.
    /// </summary>
    public class ProgramDriverInfo
    {
        /// <summary>
        /// Same element type as the swap table below; only the dictionary a zone is stored in tells
        /// checksum zones from swap zones.
        /// </summary>
        private Dictionary<string, List<ChecksumZone>> _bufferChecksumZoneList = new Dictionary<string, List<ChecksumZone>>();
        private Dictionary<string, List<ChecksumZone>> _bufferSwapZoneList = new Dictionary<string, List<ChecksumZone>>();
        private Dictionary<string, List<FileUnusedByte>> _customUnusedByteList = new Dictionary<string, List<FileUnusedByte>>();
        private Dictionary<string, bool> _customDumpFormList = new Dictionary<string, bool>();
        private Dictionary<string, bool> _customEditDumpFormList = new Dictionary<string, bool>();
        /// <summary>
        /// A buffer with no key has no list at all; reading it through the indexer throws
        /// KeyNotFoundException, so lookups by buffer name should use TryGetValue.
        /// </summary>
        private Dictionary<string, List<KeyValuePair<string, byte>>> _customBlankValueList = new Dictionary<string, List<KeyValuePair<string, byte>>>();

        public Dictionary<string, List<ChecksumZone>> BufferChecksumZoneList { get { return _bufferChecksumZoneList; } set { _bufferChecksumZoneList = value; } }

        public Dictionary<string, List<ChecksumZone>> BufferSwapZoneList { get { return _bufferSwapZoneList; } set { _bufferSwapZoneList = value; } }

        public Dictionary<string, List<FileUnusedByte>> CustomUnusedByteList { get { return _customUnusedByteList; } set { _customUnusedByteList = value; } }

        // true disables the dump form of that buffer
        public Dictionary<string, bool> CustomDumpFormList { get { return _customDumpFormList; } set { _customDumpFormList = value; } }

        // true disables the edit dump form of that buffer
        public Dictionary<string, bool> CustomEditDumpFormList { get { return _customEditDumpFormList; } set { _customEditDumpFormList = value; } }

        public Dictionary<string, List<KeyValuePair<string, byte>>> CustomBlankValueList { get { return _customBlankValueList; } set { _customBlankValueList = value; } }
    }
}
