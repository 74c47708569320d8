using System.Collections.Generic;
using DorreVex;

namespace CynoDex
{
    /// <summary>
    /// What NANDBufferOptionControl uses of its buffer collection. NANDBufferManagerCollection and
    /// GenericNANDBufferManagerCollection both provide it, so one control serves both groups.
    /// </summary>
    public interface INANDBufferManagerCollection
    {
        Dictionary<string, BufferManager> BufferManagerTable { get; }
        Dictionary<string, bool> UserDataProcessTable { get; }
        ulong TotalChecksum { get; }

        void setPartition(string bufferName, List<PartitionSetting> partitionList);
        void setBufferSize(string bufferName, string userDataPath);
        void updateDeviceBlockTable(string bufferName);
        void updateBlockPageTable(string bufferName);
    }
}
