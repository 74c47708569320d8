/*
 * Manages the user data check-code calculation for one binary buffer. It holds the buffer
 * description, builds the conversion settings when first needed, and hands the work to one
 * GeneralCalculateCheckCode instance. That calculator's start, progress and end events pass
 * through private handlers to this class's own events. On completion, the resulting checksum,
 * CRC16 and CRC32 are recorded against the buffer name in RunTimeInfo. A caller can instead inject
 * precomputed values with setCustomCheckCode, which takes the same completion path. Cancelling
 * clears the user data path, so later calculation requests do nothing while it stays empty.
 */
using System;
using System.Collections.Generic;

using Ipe300Common;
using DorreVex;

namespace CynoDex
{
    public class BinaryBufferManager : BufferManager
    {
        #region Data member
        /// <summary>
        /// Created in the constructor and shared by every calculation this manager starts;
        /// CheckCode and GeneralCheckCode both expose this same instance.
        /// </summary>
        private GeneralCalculateCheckCode _generalCheckCode;

        private BinaryBufferInfo _bufferInfo;

        /// <summary>
        /// Null until set through ConvertInfo or built by the first calculateChecksum call; once
        /// non-null it is reused unchanged by every later calculation.
        /// </summary>
        private UserDataConvertInfo _convertInfo;
        #endregion

        #region Event
        public override event Action OnCalculateCheckCodeStart;
        public override event Action<int> OnCalculateCheckCodeProgressChanged;
        public override event Action<CalculateCheckCodeResult> OnCalculateCheckCodeEnd;
        #endregion

        #region Constructor
        /// <summary>
        /// The calculator's events are subscribed here once per manager, and the shown code never
        /// detaches them.
        /// </summary>
        public BinaryBufferManager(BinaryBufferInfo binaryBufferInfo)
        {
            _bufferInfo = binaryBufferInfo;

            _generalCheckCode = new GeneralCalculateCheckCode();
            _generalCheckCode.OnCalculateCheckCodeStart += ChecksumCalculator_OnCalculateChecksumStart;
            _generalCheckCode.OnCalculateCheckCodeProgressChanged += ChecksumCalculator_OnCalculateChecksumProgressChanged;
            _generalCheckCode.OnCalculateCheckCodeEnd += ChecksumCalculator_OnCalculateChecksumEnd;
        }
        #endregion

        #region Property
        public override BufferInfo BufferInfo
        {
            get
            {
                return _bufferInfo;
            }
        }

        public BinaryBufferInfo BinaryBufferInfo
        {
            get
            {
                return _bufferInfo;
            }
        }

        public override CalculateCheckCode CheckCode
        {
            get
            {
                return _generalCheckCode;
            }
        }

        public GeneralCalculateCheckCode GeneralCheckCode
        {
            get
            {
                return _generalCheckCode;
            }
        }

        public UserDataConvertInfo ConvertInfo
        {
            get
            {
                return _convertInfo;
            }
            set
            {
                _convertInfo = value;
            }
        }
        #endregion

        /// <summary>
        /// Runs over the whole buffer; when no user data file path is set it returns at once and
        /// raises no events.
        /// </summary>
        public override void calculateChecksum()
        {
            if (!string.IsNullOrEmpty(_userDataFilePath))
            {
                // Default settings are fill byte 0xFF, the user data file as both source and
                // destination, this buffer's info and no byte swap.
                if (_convertInfo == null)
                {
                    byte fillData = 0xFF;
                    _convertInfo = new UserDataConvertInfo(fillData);
                    _convertInfo.SourcePath = this._userDataFilePath;
                    _convertInfo.DestinationPath = this._userDataFilePath;
                    _convertInfo.BufferInfo = this._bufferInfo;
                    _convertInfo.SwapStatus = SwapType.None;
                }
                _generalCheckCode.startCalculateChecksum(_convertInfo, _bufferInfo);
            }
        }

        /// <summary>
        /// Same flow as the override, but the zone list is handed to the calculator;
        /// BinaryBufferManagerCollection.setUserData calls this with a null list.
        /// </summary>
        public void calculateChecksum(List<ChecksumZone> checksumZoneList)
        {
            if (!string.IsNullOrEmpty(_userDataFilePath))
            {
                if (_convertInfo == null)
                {
                    byte fillData = 0xFF;
                    _convertInfo = new UserDataConvertInfo(fillData);
                    _convertInfo.SourcePath = this._userDataFilePath;
                    _convertInfo.DestinationPath = this._userDataFilePath;
                    _convertInfo.BufferInfo = this._bufferInfo;
                    _convertInfo.SwapStatus = SwapType.None;
                }
                _generalCheckCode.startCalculateChecksum(_convertInfo, _bufferInfo, checksumZoneList);
            }
        }

        internal override void cancelImportUserData()
        {
            // Clearing the path before cancelling means any later calculateChecksum call returns
            // at once instead of starting the work again.
            _userDataFilePath = null;
            _generalCheckCode.cancelCalculateChecksum();
        }
        
        /// <summary>
        /// Loads supplied values in place of a calculation, with the skip variants getting the same
        /// values as the plain ones. It then runs the end handler, so subscribers and RunTimeInfo
        /// see them as a finished result.
        /// </summary>
        internal override void setCustomCheckCode(CustomCheckCode customCheckCode, CalculateCheckCodeResult result)
        {
            _generalCheckCode.Checksum = customCheckCode.Checksum;
            _generalCheckCode.ChecksumOfSkip = customCheckCode.Checksum;
            _generalCheckCode.CRC16 = (ushort)customCheckCode.CRC16;
            _generalCheckCode.CRC16OfSkip = (ushort)customCheckCode.CRC16;
            _generalCheckCode.CRC32 = customCheckCode.CRC32;
            _generalCheckCode.CRC32OfSkip = customCheckCode.CRC32;
            _generalCheckCode.CalculatedResult = result;

            ChecksumCalculator_OnCalculateChecksumEnd(result);
        }

        #region Private function
        private void ChecksumCalculator_OnCalculateChecksumStart()
        {
            if (OnCalculateCheckCodeStart != null)
                OnCalculateCheckCodeStart();
        }

        private void ChecksumCalculator_OnCalculateChecksumProgressChanged(int progress)
        {
            if (OnCalculateCheckCodeProgressChanged != null)
                OnCalculateCheckCodeProgressChanged(progress);
        }

        /// <summary>
        /// Builds a CustomCheckCode from the calculator's current values and records it under the
        /// buffer name before forwarding the result. Both steps are skipped when
        /// OnCalculateCheckCodeEnd has no subscriber.
        /// </summary>
        private void ChecksumCalculator_OnCalculateChecksumEnd(CalculateCheckCodeResult result)
        {
            if (OnCalculateCheckCodeEnd != null)
            {
                CustomCheckCode customChecksum = new CustomCheckCode(_generalCheckCode.Checksum, _generalCheckCode.CRC16,
                    _generalCheckCode.CRC32);
                RunTimeInfo.addCheckCode(_bufferInfo.Name, customChecksum);

                OnCalculateCheckCodeEnd(result);
            }
        }
        #endregion
    }
}
