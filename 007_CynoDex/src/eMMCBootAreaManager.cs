/*
 * Ties the shared eMMC buffer handling to one boot area. The buffer info, scan table and original
 * data length are all read from and written to the given BootAreaInfo, so they stay with that
 * area's settings.
 */
using System.Collections.Generic;

using Ipe300Common;
using DorreVex;

namespace CynoDex
{
    /// <summary>
    /// Manager of one eMMC boot area.
    /// </summary>
    public class eMMCBootAreaManager : eMMCBufferManager
    {
        /// <summary>
        /// Set once by the constructor and never replaced.
        /// </summary>
        private BootAreaInfo _bootAreaInfo;

        public eMMCBootAreaManager(BootAreaInfo bootAreaInfo, eMMCBufferSetting bufferSetting)
            : base(bufferSetting)
        {
            _bootAreaInfo = bootAreaInfo;
        }

        public override BufferInfo BufferInfo
        {
            get { return _bootAreaInfo; }
        }

        internal override List<byte> ScanTable
        {
            get { return _bootAreaInfo.ScanTable; }
            set { _bootAreaInfo.ScanTable = value; }
        }

        internal override long OriginalDataLength
        {
            get { return _bootAreaInfo.OriginalDataLength; }
            set { _bootAreaInfo.OriginalDataLength = value; }
        }
    }
}
