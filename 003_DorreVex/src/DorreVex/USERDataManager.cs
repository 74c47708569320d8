/*
 * Handles buffers that are split into sub-buffers. MultiSubBufferUserDataItem streams a user data
 * file from a start offset on a background thread. That thread fills a queue of fixed-size chunks
 * ahead of the consumer, with two wait handles pacing the producer and the consumer.
 * MultiSubBufferUserDataManager registers such items and sets up writers for each master buffer
 * and its sub-buffers when master reading starts. It can also merge sub-buffer files into one
 * master image padded with the blank value.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;

namespace DorreVex
{
    public class MultiSubBufferUserDataItem : GeneralUserDataItem
    {
        private Int64 _bufferStart;

        internal MultiSubBufferUserDataItem(int bankNumber, string bufferName, UInt64 bufferLength, string filePath, int chunkLength, Int64 bufferStart)
            : base(bankNumber, bufferName, bufferLength, filePath, chunkLength)
        {
            _bufferStart = bufferStart;
            // Positions the stream at the sub-buffer's start, so reading begins there rather than
            // at file offset zero.
            _dataStream.Position = _bufferStart;
        }

        internal override void initialize()
        {
            // Stops and clears any earlier load before the state below is reset for a new pass
            // from _bufferStart.
            release();

            _ioBufferOffset = 0;

            _loadingUserData = true;
            _dataStream.Position = _bufferStart;
            _loadChunkIndex = 0;
            _getChunkCount = 0;
            _dataQueue = new ConcurrentQueue<Byte[]>();
            _loadWaitHandle.Reset();

            // The loader runs as a background thread, so it does not keep the process alive.
            _loadThread = new Thread(new ThreadStart(loadUserData));
            _loadThread.Name = string.Format("Load data thread, Bank number : {0}, buffer name : {1}", _bankNumber, _bufferName);
            _loadThread.IsBackground = true;
            _loadThread.Start();
        }

        private void loadUserData()
        {
            byte[] ioBuffer = new byte[_ioBufferSize];

            // Runs until _loadingUserData is cleared or all _chunkCount chunks have been queued.
            // At most _preloadChunkCount chunks wait in the queue at a time.
            while (_loadingUserData && _loadChunkIndex < _chunkCount)
            {
                if (_dataQueue.Count < _preloadChunkCount)
                {
                    byte[] buff = new byte[_chunkLength];
                    int readBytes;
                    // With an I/O buffer larger than a chunk, one Read fills the whole I/O buffer
                    // and later chunks are sliced from it; an I/O buffer four chunks long serves
                    // four chunks per Read. A short read zero-fills the rest, so stale bytes never
                    // reach a chunk.
                    if (_ioBufferSize > _chunkLength)
                    {
                        if (_ioBufferOffset == 0)
                        {
                            readBytes = _dataStream.Read(ioBuffer, 0, _ioBufferSize);
                            if (readBytes < _ioBufferSize)
                                Array.Clear(ioBuffer, readBytes, _ioBufferSize - readBytes);
                        }
                        Array.Copy(ioBuffer, _ioBufferOffset, buff, 0, _chunkLength);
                    }
                    else
                    {
                        // Chunk-sized reads go straight into the new array, which starts zeroed,
                        // so a short read leaves zeros at its end.
                        _dataStream.Read(buff, 0, _chunkLength);
                    }

                    _dataQueue.Enqueue(buff);
                    // Signals the consumer that a chunk is available.
                    _getWaitHandle.Set();

                    _ioBufferOffset += _chunkLength;

                    // The offset wraps at _ioBufferSize, which triggers a fresh Read for the next
                    // chunk. The slices line up only when _ioBufferSize is a multiple of
                    // _chunkLength.
                    if (_ioBufferOffset >= _ioBufferSize)
                        _ioBufferOffset = 0;
                    _loadChunkIndex++;
                }
                else
                {
                    // The queue is full: waits until _loadWaitHandle is signalled, then resets it
                    // so the next wait blocks again.
                    _loadWaitHandle.WaitOne();
                    _loadWaitHandle.Reset();
                }
            }
        }

        internal override UInt64 getDataLength()
        { return BufferLength; }
    }
    public class MultiSubBufferUserDataManager : UserDataManager
    {
        private MultiSubBufferSetting _bufferSetting;
        public MultiSubBufferSetting BufferSetting { get { return _bufferSetting; } }
        private readonly int _defaultChunkLength = 65536;

        public MultiSubBufferUserDataManager(int bankNumber, BufferSetting bufferSetting,
            ResourceBufferSetting resourceBufferSetting, string projectFolderPath)
            : base(bankNumber, bufferSetting, resourceBufferSetting, projectFolderPath)
        {
            // Only a MultiSubBufferSetting is accepted, because the sub-buffer layout is read from
            // it.
            if (!(bufferSetting is MultiSubBufferSetting))
                throw new Exception("Cannot convert bufferSetting to MultiSubBufferUserDataManager");

            _bufferSetting = (MultiSubBufferSetting)bufferSetting;
        }

        public override void startReadMaster()
        {
            _masterReading = true;
            // Each master buffer gets one writer under its own name, covering offsets 0 to its
            // length.
            foreach (string bufferName in _bufferSetting.getBufferNameList())
            {
                MultiSubBufferInfo masterBufferInfo = (MultiSubBufferInfo)_bufferSetting.getBufferInfo(bufferName);
                UInt64 masterBufferLength = masterBufferInfo.LengthInByte;
                CopyMasterDataWriter masterDataWriter = new CopyMasterDataWriter(bufferName, _projectFolderPath, 0,
                    masterBufferLength, _defaultChunkLength);
                _dataWriterTable.Add(bufferName, masterDataWriter);

                foreach (SubBufferInfo subBufferInfo in masterBufferInfo.SubBufferInfoList)
                {
                    string bufferName1 = subBufferInfo.Name;
                    // BufferEnd is inclusive: start 0x100 and end 0x1FF give 0x100, which is 256
                    // bytes.
                    UInt64 bufferLength = (UInt64)(subBufferInfo.BufferEnd - subBufferInfo.BufferStart + 1);
                    // Built with the master buffer's name and the sub-buffer's start offset, but
                    // stored under the sub-buffer's own name. Add throws if any name repeats
                    // across masters and sub-buffers.
                    CopyMasterDataWriter subBufferWriter = new CopyMasterDataWriter(bufferName, _projectFolderPath,
                        subBufferInfo.BufferStart, bufferLength, _defaultChunkLength);
                    _dataWriterTable.Add(bufferName1, subBufferWriter);
                }
            }
        }

        public void creatSubBuffer(string bufferName, UInt64 bufferLength, String filePath, Int64 bufferStart)
        {
            // Items cannot be added once master reading has begun, and each name may be registered
            // only once.
            if (_masterReading)
            {
                throw new Exception("Calling createBuffer while read master");
            }
            if (_userDataTable.ContainsKey((bufferName)))
                throw new Exception("UserDataTable alreadly contained buffer : " + bufferName);

            _userDataTable.Add(bufferName,
                new MultiSubBufferUserDataItem(_bankNumber, bufferName, bufferLength, filePath, _defaultChunkLength, bufferStart));
        }

        private void combineBuffer(MultiSubBufferInfo bufferInfo)
        {
            // Writes <project>\<master name>.bin, replacing any existing file, by walking offsets
            // from 0 up to LengthInByte.
            string fileName = string.Format(@"{0}\{1}.bin", _projectFolderPath, bufferInfo.Name);
            FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write);
            Byte[] blankValueByteArray = new Byte[] { bufferInfo.BlankValue };
            try
            {
                long offset = 0;
                while (offset < (long)bufferInfo.LengthInByte)
                {
                    SubBufferInfo subBufferInfo = null;
                    // If several sub-buffers start at the same offset, the last one in the list is
                    // used.
                    foreach (SubBufferInfo subBufferInfo1 in bufferInfo.SubBufferInfoList)
                    {
                        if (subBufferInfo1.BufferStart == offset)
                            subBufferInfo = subBufferInfo1;
                    }

                    if (subBufferInfo != null)
                    {
                        string subBufferFileName = string.Format(@"{0}\{1}.bin", _projectFolderPath, subBufferInfo.Name);
                        FileStream subFilestream = new FileStream(subBufferFileName, FileMode.Open, FileAccess.Read);
                        int bufferSize = 1024 * 1024;
                        byte[] buffer = new byte[bufferSize];
                        // The file is copied in 1 MiB blocks, and count is its length rounded up,
                        // so 2.5 MiB takes three blocks.
                        long count = subFilestream.Length / bufferSize;
                        if (subFilestream.Length % bufferSize != 0)
                            count++;

                        for (long i = 0; i < count; i++)
                        {
                            long length = subFilestream.Length - subFilestream.Position;
                            if (length >= bufferSize)
                                subFilestream.Read(buffer, 0, buffer.Length);
                            else
                            {
                                // The final partial block gets an array of exactly the remaining
                                // size, so only the remaining bytes are written.
                                buffer = new byte[length];
                                subFilestream.Read(buffer, 0, buffer.Length);
                            }
                            fs.Write(buffer, 0, buffer.Length);
                        }
                        long totalLength = subBufferInfo.BufferEnd - subBufferInfo.BufferStart + 1;
                        // A file shorter than its inclusive range is padded with BlankValue: a
                        // 2-byte file for range 4..7 gets 2 blank bytes.
                        long blankLength = totalLength - subFilestream.Length;
                        if (blankLength > 0)
                        {
                            buffer = new byte[blankLength];
                            for (int i = 0; i < buffer.Length; i++)
                                buffer[i] = bufferInfo.BlankValue;
                            fs.Write(buffer, 0, buffer.Length);
                        }
                        if (subFilestream != null)
                            subFilestream.Close();

                        offset += totalLength;
                    }
                    else
                    {
                        // Offsets not covered by any sub-buffer get one blank byte each. A 16-byte
                        // master with only a 4..7 sub-buffer gets blanks for 0..3 and 8..15.
                        fs.Write(blankValueByteArray, 0, blankValueByteArray.Length);
                        offset++;
                    }
                }
                if (fs != null)
                    fs.Close();
            }
            catch (Exception)
            {
            }
        }
    }
}
