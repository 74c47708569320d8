/*
 * Serves a file to a consumer as fixed-size chunks, using a background loader thread that reads
 * ahead into a concurrent queue. initialize resets the state and starts the loader, which keeps at
 * most 32 chunks queued. getChunk takes chunks from the queue in file order. The two threads
 * signal each other with two events: the loader sets _getWaitHandle after each enqueue, and
 * getChunk sets _loadWaitHandle after each dequeue. initialize must run before getChunk, because
 * it creates the queue; close stops the loader and disposes the stream.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.Collections.Concurrent;

namespace DorreVex {
    public class GeneralUserDataItem {

        internal readonly int _chunkLength;
        internal readonly int _preloadChunkCount = 32;
        internal readonly int _bankNumber;

        internal int _ioBufferSize = (1024 * 1024 * 8);
        internal int _ioBufferOffset = 0;
        internal byte[] _ioBuffer = null;
        internal ulong _bufferLength = 0;
        internal int _chunkCount = 0;
        internal int _getChunkCount = 0;
        internal FileStream _dataStream = null;
        object _using_dataStream = new object();
        internal string _bufferName = null;
        internal string _filePath = null;
        internal int _loadChunkIndex = 0;
        internal Thread _loadThread;
        internal ManualResetEvent _loadWaitHandle = new ManualResetEvent(false);
        internal AutoResetEvent _getWaitHandle = new AutoResetEvent(false);
        internal ConcurrentQueue<byte[]> _dataQueue;
        internal volatile bool _loadingUserData = false;

        Stopwatch _getChunkTimer = new Stopwatch();
        int _getChunkTimeout = 30 * 1000; // 30 seconds

        public string FilePath { get { return _filePath; } }

        public string BufferName {  get { return _bufferName; } }

        public int ChunkLength { get { return _chunkLength; } }

        public ulong BufferLength { get { return _bufferLength; } }

        internal int ChunkCount { get { return _chunkCount; } }

        public int IoBufferSize {
            get { return _ioBufferSize; }
            set { _ioBufferSize = value; }
        }

        internal GeneralUserDataItem(int bankNumber, string bufferName, ulong bufferLength,
            string filePath, int chunkLength) {
            _bankNumber = bankNumber;
            _bufferName = bufferName;
            _bufferLength = bufferLength;
            _filePath = filePath;
            _chunkLength = chunkLength;
            _getChunkCount = 0;

            // Rounds up so a trailing partial chunk still counts, e.g. 10 bytes with 4-byte chunks
            // gives 2 + 1 = 3 chunks.
            _chunkCount = (int)(bufferLength / (ulong)_chunkLength);
            if ( (bufferLength % (ulong)_chunkLength) != 0)
                _chunkCount++;

            // The stream's buffer size is fixed here, so a later change to IoBufferSize only
            // changes the loader's own read buffer.
            _dataStream = new FileStream(filePath, System.IO.FileMode.Open,
                System.IO.FileAccess.Read, System.IO.FileShare.Read, _ioBufferSize);
        }

        internal virtual void initialize() {
            // Stops any earlier loader before the shared offsets and queue are reset under it.
            release();

            _ioBufferOffset = 0;
            _loadingUserData = true;
            _dataStream.Position = 0;
            _loadChunkIndex = 0;
            _getChunkCount = 0;
            _dataQueue = new ConcurrentQueue<byte[]>();

            _loadWaitHandle.Reset();

            _loadThread = new Thread(loadUserData);
            _loadThread.Name = string.Format( "Load data thread, Bank number : {0}, buffer name : {1}", _bankNumber, _bufferName);
            _loadThread.IsBackground = true;
            _loadThread.Start();
        }

        /// <summary>
        /// Runs on the loader thread until every chunk is queued or release clears
        /// _loadingUserData.
        /// </summary>
        void loadUserData() {
            byte[] ioBuffer = new byte[_ioBufferSize];

            while(_loadingUserData) {
                if (_loadChunkIndex >= _chunkCount)
                    break;

                if (_dataQueue.Count < _preloadChunkCount) {
                    // Load chunck
                    byte[] chunk = new byte[_chunkLength];

                    // Each chunk is read straight from the stream; a short read leaves the rest of
                    // the new array zero.
                    if (_ioBufferSize <= _chunkLength) {
                        _dataStream.Read(chunk, 0, _chunkLength);
                    }
                    else {
                        // Refills the I/O buffer only when it has been fully used, e.g. an 8 MiB
                        // buffer with 1 MiB chunks means one file read per 8 chunks. Clearing the
                        // tail zero-pads the last partial chunk.
                        if (_ioBufferOffset == 0) {
                            int count = _dataStream.Read(ioBuffer, 0, _ioBufferSize);
                            if (count < _ioBufferSize)              // data is not enough
                                Array.Clear(ioBuffer, count, _ioBufferSize - count);
                        }
                        Array.Copy(ioBuffer, _ioBufferOffset, chunk, 0, _chunkLength);
                    }

                    // put chunk to queue
                    _dataQueue.Enqueue(chunk);
                    _getWaitHandle.Set();

                    _ioBufferOffset += _chunkLength;
                    if (_ioBufferOffset >= _ioBufferSize)
                        _ioBufferOffset = 0;

                    _loadChunkIndex++;
                }
                else {
                    // Blocks while the queue is full until getChunk or release sets the event; the
                    // event is manual-reset, so it is cleared again here.
                    _loadWaitHandle.WaitOne();
                    _loadWaitHandle.Reset();
                }

            }
        }

        /// <summary>
        /// Waits up to 3 seconds for the loader to exit and throws if it has not.
        /// </summary>
        internal void release() {
            if (_loadThread != null && _loadThread.ThreadState != System.Threading.ThreadState.Stopped) {
                _loadingUserData = false;

                _loadWaitHandle.Set();
                bool result = _loadThread.Join(3000);
                if (!result)
                    throw (new System.Exception(string.Format("User data load thread can not join. Buffer name = {0}", _bufferName)));
            }
        }

        /// <summary>
        /// Reads the current size from disk, independent of the length given to the constructor.
        /// </summary>
        internal virtual ulong getDataLength() {
            FileInfo fi = new FileInfo(_filePath);
            return Convert.ToUInt64(fi.Length);
        }

        /// <summary>
        /// chunkIndex is ignored; chunks come back in queue order. The queue is polled in 5 ms
        /// waits, and the stopwatch limits the total wait to 30 seconds. Once _chunkCount chunks
        /// have been taken, the call throws.
        /// </summary>
        internal byte[] getChunk(int chunkIndex) {
            if (_getChunkCount < _chunkCount) {
                _getChunkTimer.Start();
                byte[] chunk;
                while (!_dataQueue.TryDequeue(out chunk)) {
                    _getWaitHandle.WaitOne(5);
                    if (_getChunkTimer.ElapsedMilliseconds > _getChunkTimeout)
                        throw (new Exception("No chunk available in data queue"));
                }
                // Tells the loader that queue space has freed up.
                _loadWaitHandle.Set();
                _getChunkTimer.Stop();
                _getChunkTimer.Reset();

                _getChunkCount++;

                return chunk;
            }
            throw (new Exception("No chunk available in data queue"));
        }

        /// <summary>
        /// Seeks to the chunk's offset and reads it directly. If all chunks were already taken
        /// through getChunk, it returns a zero-filled array.
        /// </summary>
        internal byte[] getSpecificChunk(int chunkIndex) {
            byte[] chunk = new byte[_chunkLength];
            if (_getChunkCount < _chunkCount) {
                lock(_using_dataStream) {
                    // The long cast avoids int overflow, e.g. index 3000 with 1 MiB chunks passes
                    // int.MaxValue.
                    long position = (long)chunkIndex * _chunkLength;
                    _dataStream.Position = position;
                    _dataStream.Read(chunk, 0, _chunkLength);
                }
            }
            return chunk;
        }

        public void close() {
            release();
            if (_dataStream != null) {
                _dataStream.Close();
                _dataStream.Dispose();
                _dataStream = null;
            }
        }

    }
}
