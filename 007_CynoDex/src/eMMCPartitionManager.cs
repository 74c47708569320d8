/*
 * Ties the shared eMMC buffer handling to one general purpose partition. BufferInfo, the scan
 * table and the original data length are all kept in the given PartitionInfo.
 */
using System.Collections.Generic;

using Ipe300Common;
using DorreVex;

namespace CynoDex
{
    /// <summary>
    /// Manager of one eMMC general purpose partition.
    /// </summary>
    public class eMMCPartitionManager : eMMCBufferManager
    {
        private PartitionInfo _partitionInfo;

        public eMMCPartitionManager(PartitionInfo partitionInfo, eMMCBufferSetting bufferSetting)
            : base(bufferSetting)
        {
            _partitionInfo = partitionInfo;
        }

        public override BufferInfo BufferInfo
        {
            get { return _partitionInfo; }
        }

        /// <summary>
        /// Returns the same object as BufferInfo, typed as a PartitionInfo for callers that need
        /// its partition fields.
        /// </summary>
        public PartitionInfo PartitionInfo
        {
            get { return _partitionInfo; }
        }

        /// <summary>
        /// Forwarded so that the table saved by setScanTable stays in the partition's info.
        /// </summary>
        internal override List<byte> ScanTable
        {
            get { return _partitionInfo.ScanTable; }
            set { _partitionInfo.ScanTable = value; }
        }

        internal override long OriginalDataLength
        {
            get { return _partitionInfo.OriginalDataLength; }
            set { _partitionInfo.OriginalDataLength = value; }
        }
    }
}
