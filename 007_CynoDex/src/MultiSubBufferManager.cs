/*
 * Pairs one MultiSubBufferInfo with a MultiSubBufferCalculateCheckCode that is created and
 * subscribed to in the constructor, so the calculator's start, progress and end events reach this
 * manager's own events. calculateChecksum starts a run: on first use it builds a default convert
 * info from the imported file path, then hands that to the calculator together with the optional
 * zone list. setCustomCheckCode takes values from outside instead of calculating them and then
 * runs the same end handler. Both paths therefore record the check code in RunTimeInfo and raise
 * OnCalculateCheckCodeEnd in the same way.
 */
using System;
using System.Collections.Generic;

using Ipe300Common;
using DorreVex;

namespace CynoDex
{
    /// <summary>
    /// Buffer manager of one multi sub-buffer. Like the binary buffer manager it forwards the
    /// calculator's events and records the final check code under the buffer's name; the
    /// calculation walks the sub-buffers and may swap the data.
    /// </summary>
    public class MultiSubBufferManager : BufferManager
    {
        #region Data member
        /// <summary>
        /// One object exposed as both CheckCode and GeneralCheckCode; the end handler reads its
        /// results back from here.
        /// </summary>
        private MultiSubBufferCalculateCheckCode _generalCheckCode;

        private MultiSubBufferInfo _bufferInfo;

        /// <summary>
        /// Once set, by the caller or by calculateChecksum, it is reused by every later
        /// calculation; cancelImportUserData leaves it as it is.
        /// </summary>
        private UserDataConvertInfo _convertInfo;
        #endregion

        #region Event
        public override event Action OnCalculateCheckCodeStart;
        public override event Action<int> OnCalculateCheckCodeProgressChanged;
        public override event Action<CalculateCheckCodeResult> OnCalculateCheckCodeEnd;
        #endregion

        #region Constructor
        public MultiSubBufferManager(MultiSubBufferInfo multiSubBufferInfo)
        {
            _bufferInfo = multiSubBufferInfo;

            _generalCheckCode = new MultiSubBufferCalculateCheckCode();
            _generalCheckCode.OnCalculateCheckCodeStart += ChecksumCalculator_OnCalculateChecksumStart;
            _generalCheckCode.OnCalculateCheckCodeProgressChanged += ChecksumCalculator_OnCalculateChecksumProgressChanged;
            _generalCheckCode.OnCalculateCheckCodeEnd += ChecksumCalculator_OnCalculateChecksumEnd;
        }
        #endregion

        #region Property
        public override BufferInfo BufferInfo
        {
            get { return _bufferInfo; }
        }

        public MultiSubBufferInfo MultiSubBufferInfo
        {
            get { return _bufferInfo; }
        }

        public override CalculateCheckCode CheckCode
        {
            get { return _generalCheckCode; }
        }

        public MultiSubBufferCalculateCheckCode GeneralCheckCode
        {
            get { return _generalCheckCode; }
        }

        public UserDataConvertInfo ConvertInfo
        {
            get { return _convertInfo; }
            set { _convertInfo = value; }
        }
        #endregion

        public override void calculateChecksum()
        {
            // Whole buffer, with swapping allowed.
            calculateChecksum(null, true);
        }

        /// <summary>
        /// Without a convert info the file is checked in place, filled with the buffer's blank
        /// value. A null zone list means the whole buffer. The data is swapped only when doSwap is
        /// set and the convert info asks for a swap.
        /// </summary>
        public void calculateChecksum(List<ChecksumZone> checksumZoneList, bool doSwap)
        {
            // With no imported file path, nothing is started and no event is raised.
            if (!string.IsNullOrEmpty(_userDataFilePath))
            {
                // Built only on the first call; later calls reuse it even if the file path has
                // changed since then.
                if (_convertInfo == null)
                {
                    _convertInfo = new UserDataConvertInfo(_bufferInfo.BlankValue);
                    _convertInfo.SourcePath = this._userDataFilePath;
                    _convertInfo.DestinationPath = this._userDataFilePath;
                    _convertInfo.BufferInfo = this._bufferInfo;
                    // With SwapStatus None, this default never asks for a swap, whatever doSwap
                    // is.
                    _convertInfo.SwapStatus = SwapType.None;
                }
                _generalCheckCode.startCalculateChecksum(_convertInfo, _bufferInfo, checksumZoneList, doSwap);
            }
        }

        internal override void cancelImportUserData()
        {
            // Because the path is cleared, a later calculateChecksum does nothing until new data
            // is set.
            _userDataFilePath = null;
            _generalCheckCode.cancelCalculateChecksum();
        }

        internal override void setCustomCheckCode(CustomCheckCode customCheckCode, CalculateCheckCodeResult result)
        {
            // Each custom value is written as both the plain and the OfSkip result, so either
            // reading gives the same numbers; the ushort cast keeps only the low 16 bits of CRC16.
            _generalCheckCode.Checksum = customCheckCode.Checksum;
            _generalCheckCode.ChecksumOfSkip = customCheckCode.Checksum;
            _generalCheckCode.CRC16 = (ushort)customCheckCode.CRC16;
            _generalCheckCode.CRC16OfSkip = (ushort)customCheckCode.CRC16;
            _generalCheckCode.CRC32 = customCheckCode.CRC32;
            _generalCheckCode.CRC32OfSkip = customCheckCode.CRC32;
            _generalCheckCode.CalculatedResult = result;

            // Routed through the end handler, so the check code is recorded and
            // OnCalculateCheckCodeEnd is raised just as after a real calculation.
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

        private void ChecksumCalculator_OnCalculateChecksumEnd(CalculateCheckCodeResult result)
        {
            // With no subscriber the check code is not recorded in RunTimeInfo either, because the
            // recording sits inside this test.
            if (OnCalculateCheckCodeEnd != null)
            {
                CustomCheckCode customChecksum = new CustomCheckCode(_generalCheckCode.Checksum, _generalCheckCode.CRC16,
                    _generalCheckCode.CRC32);
                // Keyed by buffer name, and built from the calculator's current main Checksum,
                // CRC16 and CRC32, not from the OfSkip values.
                RunTimeInfo.addCheckCode(_bufferInfo.Name, customChecksum);

                OnCalculateCheckCodeEnd(result);
            }
        }
        #endregion
    }
}
