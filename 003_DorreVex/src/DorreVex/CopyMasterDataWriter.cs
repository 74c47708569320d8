using System;
using System.IO;

namespace DorreVex
{
    /// <summary>
    /// Writes the data of one buffer read from a master chip into &lt;projectFolder&gt;\&lt;bufferName&gt;.bin,
    /// from bufferStart on. Several writers may share one file (the sub-buffers of a multi-sub
    /// buffer write into their parent's file at their own offsets).
    /// </summary>
    public class CopyMasterDataWriter
    {
        private readonly string _bufferName;
        private readonly string _filePath;
        private readonly Int64 _bufferStart;
        private readonly UInt64 _bufferLength;
        private FileStream _dataStream;

        public string BufferName { get { return _bufferName; } }

        public string FilePath { get { return _filePath; } }

        public UInt64 BufferLength { get { return _bufferLength; } }

        /// <summary>
        /// Where the next write lands in the file.
        /// </summary>
        public Int64 Position { get { return _dataStream.Position; } }

        public CopyMasterDataWriter(string bufferName, string projectFolderPath, Int64 bufferStart,
            UInt64 bufferLength, int chunkLength)
        {
            _bufferName = bufferName;
            _filePath = string.Format(@"{0}\{1}.bin", projectFolderPath, bufferName);
            _bufferStart = bufferStart;
            _bufferLength = bufferLength;

            _dataStream = new FileStream(_filePath, FileMode.OpenOrCreate, FileAccess.Write, FileShare.ReadWrite, chunkLength);
            _dataStream.Position = _bufferStart;
        }

        public void write(byte[] data)
        {
            _dataStream.Write(data, 0, data.Length);
        }

        public void close()
        {
            if (_dataStream != null)
            {
                _dataStream.Flush();
                _dataStream.Close();
                _dataStream = null;
            }
        }
    }
}
