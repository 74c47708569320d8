/*
 * Ties the shared eMMC buffer handling to the user data area. BufferInfo, the scan table and the
 * original data length are all kept in the given UserDataInfo. The manager also holds a convert
 * info that it never reads itself.
 */
using System.Collections.Generic;

using Ipe300Common;
using DorreVex;

namespace CynoDex
{
    /// <summary>
    /// Manager of the eMMC user data area. Its data is assembled from image files through a
    /// convert info.
    /// </summary>
    public class eMMCUserCodeManager : eMMCBufferManager
    {
        private UserDataInfo _userDataInfo;
        /// <summary>
        /// Stays null until assigned through ConvertInfo, since the constructor leaves it unset.
        /// </summary>
        private UserDataConvertInfo _convertInfo;

        public eMMCUserCodeManager(UserDataInfo userDataInfo, eMMCBufferSetting bufferSetting)
            : base(bufferSetting)
        {
            _userDataInfo = userDataInfo;
        }

        public override BufferInfo BufferInfo
        {
            get { return _userDataInfo; }
        }

        /// <summary>
        /// Returns the same object as BufferInfo, typed as a UserDataInfo.
        /// </summary>
        public UserDataInfo UserDataInfo
        {
            get { return _userDataInfo; }
        }

        public UserDataConvertInfo ConvertInfo
        {
            get { return _convertInfo; }
            set { _convertInfo = value; }
        }

        internal override List<byte> ScanTable
        {
            get { return _userDataInfo.ScanTable; }
            set { _userDataInfo.ScanTable = value; }
        }

        internal override long OriginalDataLength
        {
            get { return _userDataInfo.OriginalDataLength; }
            set { _userDataInfo.OriginalDataLength = value; }
        }
    }
}
