/*
 * Wraps a NAND check-code calculator for one buffer. It starts a checksum run over the buffer's
 * user data file and passes the calculator's start, progress and end events on to its own
 * subscribers. At the end, it records the checksum, CRC16 and CRC32 under the buffer's name. A
 * custom check code can be injected instead: it fills the calculator's values and then takes the
 * same end path as a real run. On request, the calculator's device block and block page tables are
 * copied into the buffer info.
 */
using System;
using Ipe300Common;
using DorreVex;

namespace CynoDex
{
    public class NANDBufferManager : BufferManager
    {
        NANDBufferInfo _bufferInfo;
        NANDBufferSetting _bufferSetting;
        /// <summary>
        /// Created in the constructor and kept for this manager's lifetime; CheckCode and
        /// NANDCheckCode both return this same instance.
        /// </summary>
        NANDCalculateCheckCode _nandCheckCode;

        public override event Action OnCalculateCheckCodeStart;
        public override event Action<int> OnCalculateCheckCodeProgressChanged;
        public override event Action<CalculateCheckCodeResult> OnCalculateCheckCodeEnd;

        public override BufferInfo BufferInfo
        {
            get { return _bufferInfo; }
        }

        public NANDBufferInfo NANDBufferInfo
        {
            get { return _bufferInfo; }
        }

        public override CalculateCheckCode CheckCode
        {
            get { return _nandCheckCode;}
        }

        public NANDCalculateCheckCode NANDCheckCode
        {
            get { return _nandCheckCode; }
        }

        /// <summary>
        /// The handlers are wired once here, so every run started through calculateChecksum reports
        /// through this manager's events.
        /// </summary>
        public NANDBufferManager(NANDBufferInfo bufferInfo, NANDBufferSetting bufferSetting)
        {
            _bufferInfo = bufferInfo;
            _bufferSetting = bufferSetting;

            _nandCheckCode = new NANDCalculateCheckCode();
            _nandCheckCode.OnCalculateCheckCodeStart += new Action(ChecksumCalculator_OnCalculateChecksumStart);
            _nandCheckCode.OnCalculateCheckCodeProgressChanged += new Action<int>(ChecksumCalculator_OnCalculateChecksumProgressChanged);
            _nandCheckCode.OnCalculateCheckCodeEnd += new Action<CalculateCheckCodeResult>(ChecksumCalculator_OnCalculateChecksumEnd);
        }

        public override void calculateChecksum()
        {
            // With no user data path set, no run starts and no start or end event is raised.
            if (!String.IsNullOrEmpty(_userDataFilePath))
                _nandCheckCode.startCalculateChecksum(_bufferInfo.Name, _userDataFilePath, _bufferSetting);
        }

        internal override void cancelImportUserData()
        {
            // Clearing the path first means a later calculateChecksum call does nothing until new
            // user data is set.
            _userDataFilePath = null;
            _nandCheckCode.cancelCalculateChecksum();
        }

        internal override void setCustomCheckCode(CustomCheckCode customCheckCode, CalculateCheckCodeResult result)
        {
            // The plain and skip variants receive the same custom values, and CRC16 is narrowed to
            // ushort.
            _nandCheckCode.Checksum = customCheckCode.Checksum;
            _nandCheckCode.ChecksumOfSkip = customCheckCode.Checksum;
            _nandCheckCode.CRC16 = (ushort)customCheckCode.CRC16;
            _nandCheckCode.CRC16OfSkip = (ushort)customCheckCode.CRC16;
            _nandCheckCode.CRC32 = customCheckCode.CRC32;
            _nandCheckCode.CRC32OfSkip = customCheckCode.CRC32;
            _nandCheckCode.CalculatedResult = result;
            // Calling the end handler directly makes an injected check code look like a finished
            // calculation to listeners.
            ChecksumCalculator_OnCalculateChecksumEnd(result);
    }

        public void updateDeviceBlockTable()
        {
            // Takes whatever table the calculator holds at the time of the call.
            _bufferInfo.DeviceBlockTable = _nandCheckCode.DeviceBlockTable;
        }

        public void updateBlockPageTable()
        {
            _bufferInfo.BlockPageTable = _nandCheckCode.BlockPageTable;
        }

        void ChecksumCalculator_OnCalculateChecksumStart()
        {
            if (OnCalculateCheckCodeStart != null)
                OnCalculateCheckCodeStart();
        }

        void ChecksumCalculator_OnCalculateChecksumProgressChanged(int progress)
        {
            if (OnCalculateCheckCodeProgressChanged != null)
                OnCalculateCheckCodeProgressChanged(progress);
        }

        void ChecksumCalculator_OnCalculateChecksumEnd(CalculateCheckCodeResult result)
        {
            // The check code is stored in RunTimeInfo only when a listener is attached to
            // OnCalculateCheckCodeEnd; with none, the result is neither stored nor reported.
            if (OnCalculateCheckCodeEnd != null)
            {
                CustomCheckCode c = new CustomCheckCode(_nandCheckCode.Checksum,
                    _nandCheckCode.CRC16, _nandCheckCode.CRC32);
                RunTimeInfo.addCheckCode(_bufferInfo.Name, c);

                OnCalculateCheckCodeEnd(result);
            }

        }
    }
}
