using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

using Ipe300Common;
using DorreVex;

namespace CynoDex
{
    /// <summary>
    /// Common part of the eMMC partition, user data and boot area managers. Each area's data is
    /// cut into 1 MiB blocks, and a scan table marks the blocks that differ from the skip data
    /// (bit j of byte n is block 8n+j). Once processed, the file holds only the marked blocks
    /// back to back.
    /// </summary>
    public abstract class eMMCBufferManager : BufferManager
    {
        private const int BlockSize = 1048576;

        protected eMMCBufferSetting _bufferSetting;
        private eMMCCalculateCheckCode _checkCode;

        public override event Action OnCalculateCheckCodeStart;
        public override event Action<int> OnCalculateCheckCodeProgressChanged;
        public override event Action<CalculateCheckCodeResult> OnCalculateCheckCodeEnd;

        protected eMMCBufferManager(eMMCBufferSetting bufferSetting)
        {
            _bufferSetting = bufferSetting;
            _checkCode = new eMMCCalculateCheckCode();
            _checkCode.OnCalculateCheckCodeStart += checkCode_OnCalculateCheckCodeStart;
            _checkCode.OnCalculateCheckCodeProgressChanged += checkCode_OnCalculateCheckCodeProgressChanged;
            _checkCode.OnCalculateCheckCodeEnd += checkCode_OnCalculateCheckCodeEnd;
        }

        public override CalculateCheckCode CheckCode
        {
            get { return _checkCode; }
        }

        public eMMCCalculateCheckCode eMMCCheckCode
        {
            get { return _checkCode; }
        }

        /// <summary>
        /// Write protect group size in MByte; the area sizes are set in multiples of it.
        /// </summary>
        public int WPGrp
        {
            get { return _bufferSetting.getWriteProtectGroupSize(); }
        }

        /// <summary>
        /// The scan table and original length kept in the area's buffer info.
        /// </summary>
        internal abstract List<byte> ScanTable { get; set; }
        internal abstract long OriginalDataLength { get; set; }

        /// <summary>
        /// Smart skip takes effect only when the driver offers it and the operator left it
        /// checked.
        /// </summary>
        public override void calculateChecksum()
        {
            if (!string.IsNullOrEmpty(_userDataFilePath))
            {
                bool enableSmartSkipMode = _bufferSetting.getEnableSmartSkipMode() && _bufferSetting.getCheckedSmartSkip();
                _checkCode.startCalculateChecksum(_userDataFilePath, enableSmartSkipMode, _bufferSetting.getSkipData(), BufferInfo);
            }
        }

        internal override void cancelImportUserData()
        {
            _userDataFilePath = null;
            _checkCode.cancelCalculateChecksum();
        }

        internal override void setCustomCheckCode(CustomCheckCode customCheckCode, CalculateCheckCodeResult result)
        {
            _checkCode.Checksum = customCheckCode.Checksum;
            _checkCode.CRC16 = (ushort)customCheckCode.CRC16;
            _checkCode.CRC32 = customCheckCode.CRC32;
            _checkCode.CalculatedResult = result;

            checkCode_OnCalculateCheckCodeEnd(result);
        }

        /// <summary>
        /// Bytes of the user data file that lie in blocks marked by the scan table, i.e. the size
        /// of the processed file. Without a scan table the whole file counts.
        /// </summary>
        public long getWithoutSkipDataLength()
        {
            long fileLength = new FileInfo(_userDataFilePath).Length;
            List<byte> scanTable = ScanTable;
            if (scanTable == null)
                return fileLength;

            long length = 0;
            for (long position = 0, block = 0; position < fileLength; position += BlockSize, block++)
            {
                if ((scanTable[(int)(block / 8)] & (1 << (int)(block % 8))) != 0)
                    length += Math.Min(BlockSize, fileLength - position);
            }
            return length;
        }

        public void startSaveBufferByScanTable(string targetFilePath)
        {
            _cancelSaveBuffer = false;
            Thread thr = new Thread(new ParameterizedThreadStart(saveBufferByScanTable));
            thr.Name = "Save Buffer By ScanTable Thread";
            thr.IsBackground = true;
            thr.Start(targetFilePath);
        }

        /// <summary>
        /// Rebuilds the full image from a processed file: a marked block is read from the file,
        /// an unmarked one is written as skip data, up to the original data length.
        /// </summary>
        private void saveBufferByScanTable(object arg)
        {
            string targetFilePath = (string)arg;
            FormatReassembleResult result = FormatReassembleResult.Successful;
            List<byte> scanTable = ScanTable;
            long originalDataLength = OriginalDataLength;

            bufferManager_OnSaveBufferStart();
            try
            {
                DriveInfo drive = new DriveInfo(targetFilePath);
                if (drive.AvailableFreeSpace <= originalDataLength)
                {
                    bufferManager_OnSaveBufferEnd(FormatReassembleResult.HardDriveSpaceNotEnough);
                    return;
                }

                byte[] skipBuffer = new byte[BlockSize];
                for (int i = 0; i < skipBuffer.Length; i++)
                    skipBuffer[i] = _bufferSetting.getSkipData();
                byte[] buffer = new byte[BlockSize];

                long blockCount = originalDataLength / BlockSize;
                if (originalDataLength % BlockSize != 0) blockCount++;

                using (FileStream sourceStream = new FileStream(_userDataFilePath, FileMode.Open, FileAccess.Read))
                using (FileStream outputStream = new FileStream(targetFilePath, FileMode.Create))
                {
                    for (long block = 0; block < blockCount; block++)
                    {
                        int length = (int)Math.Min(BlockSize, originalDataLength - block * BlockSize);
                        if ((scanTable[(int)(block / 8)] & (1 << (int)(block % 8))) != 0)
                        {
                            sourceStream.Read(buffer, 0, length);
                            outputStream.Write(buffer, 0, length);
                        }
                        else
                            outputStream.Write(skipBuffer, 0, length);

                        bufferManager_OnSaveBufferProcessChanged("Buffer saving...", (int)(block * 100 / blockCount));
                        if (_cancelSaveBuffer)
                        {
                            result = FormatReassembleResult.Cancel;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                result = FormatReassembleResult.Cancel;
                ErrorManager.write(ex);
            }
            bufferManager_OnSaveBufferEnd(result);
        }

        private void checkCode_OnCalculateCheckCodeStart()
        {
            if (OnCalculateCheckCodeStart != null)
                OnCalculateCheckCodeStart();
        }

        private void checkCode_OnCalculateCheckCodeProgressChanged(int progress)
        {
            if (OnCalculateCheckCodeProgressChanged != null)
                OnCalculateCheckCodeProgressChanged(progress);
        }

        private void checkCode_OnCalculateCheckCodeEnd(CalculateCheckCodeResult result)
        {
            if (OnCalculateCheckCodeEnd != null)
            {
                RunTimeInfo.addCheckCode(BufferInfo.Name, new CustomCheckCode(_checkCode.Checksum, _checkCode.CRC16, _checkCode.CRC32));
                OnCalculateCheckCodeEnd(result);
            }
        }
    }
}
