using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace DorreVex
{
    /// <summary>
    /// User data of one bank. Each buffer's data is a file: for programming it is streamed to the
    /// driver in chunks (createBuffer, initialize, getChunk); while a master chip is read it is
    /// written to &lt;projectFolder&gt;\&lt;bufferName&gt;.bin (startReadMaster, setData,
    /// endReadMaster). Resource buffers of the project are streamed like user data from
    /// ResourcesFolderPath.
    /// </summary>
    public abstract class UserDataManager
    {
        protected readonly int _bankNumber;
        protected readonly string _projectFolderPath;
        protected readonly BufferSetting _userBufferSetting;
        protected readonly ResourceBufferSetting _resourceBufferSetting;
        protected readonly int _chunkLength = 65536;
        // How long setData waits for the checksum worker to take a block before going on
        protected readonly int _calculateChecksumTimeout = 100;

        protected Dictionary<string, GeneralUserDataItem> _userDataTable = new Dictionary<string, GeneralUserDataItem>();
        protected Dictionary<string, CopyMasterDataWriter> _dataWriterTable = new Dictionary<string, CopyMasterDataWriter>();
        protected volatile bool _masterReading = false;

        private string _resourcesFolderPath;
        private readonly AutoResetEvent _waitCalculateChecksum = new AutoResetEvent(false);

        /// <summary>
        /// Raised when a block read from the master cannot be written because the disk is full.
        /// </summary>
        public event Action OnDiskFull;

        /// <summary>
        /// Raised for each block read from the master: buffer name, data and its file position.
        /// </summary>
        public event Action<string, byte[], long> OnSetData;

        public int BankNumber { get { return _bankNumber; } }

        public bool MasterReading { get { return _masterReading; } }

        public string ResourcesFolderPath
        {
            get { return _resourcesFolderPath; }
            set { _resourcesFolderPath = value; }
        }

        /// <summary>
        /// Set by a checksum worker each time it has taken a block handed on by OnSetData.
        /// </summary>
        public AutoResetEvent WaitCalculateChecksum { get { return _waitCalculateChecksum; } }

        protected UserDataManager(int bankNumber, BufferSetting bufferSetting,
            ResourceBufferSetting resourceBufferSetting, string projectFolderPath)
        {
            _bankNumber = bankNumber;
            _userBufferSetting = bufferSetting;
            _resourceBufferSetting = resourceBufferSetting;
            _projectFolderPath = projectFolderPath;
        }

        public virtual void createBuffer(string bufferName, UInt64 bufferLength, string filePath)
        {
            if (_masterReading)
                throw new Exception("Calling createBuffer while read master");
            if (_userDataTable.ContainsKey(bufferName))
                throw new Exception("UserDataTable alreadly contained buffer : " + bufferName);

            _userDataTable.Add(bufferName,
                new GeneralUserDataItem(_bankNumber, bufferName, bufferLength, filePath, _chunkLength));
        }

        public void closeBuffer()
        {
            foreach (GeneralUserDataItem item in _userDataTable.Values)
                item.close();
            _userDataTable.Clear();
        }

        public bool containsBuffer(string bufferName)
        {
            if (_masterReading)
                return _dataWriterTable.ContainsKey(bufferName);
            return _userDataTable.ContainsKey(bufferName);
        }

        public List<string> getBufferNameList()
        {
            return new List<string>(_userDataTable.Keys);
        }

        /// <summary>
        /// The length the buffer has in the chip: while reading the master, that of the buffer
        /// being written.
        /// </summary>
        public UInt64 getBufferLength(string bufferName)
        {
            if (_masterReading)
                return getDataWriter(bufferName).BufferLength;
            return getUserDataItem(bufferName).BufferLength;
        }

        /// <summary>
        /// How many bytes of data the buffer has to send.
        /// </summary>
        public UInt64 getDataLength(string bufferName)
        {
            return getUserDataItem(bufferName).getDataLength();
        }

        /// <summary>
        /// The next chunk of the buffer, in order; initialize must have started loading.
        /// </summary>
        public byte[] getChunk(string bufferName, int chunkIndex)
        {
            return getUserDataItem(bufferName).getChunk(chunkIndex);
        }

        /// <summary>
        /// Writes a block read from the master into its buffer's file and hands it on to the
        /// checksum workers.
        /// </summary>
        public void setData(string bufferName, byte[] data)
        {
            CopyMasterDataWriter writer = getDataWriter(bufferName);
            long position = writer.Position;
            try
            {
                writer.write(data);
            }
            catch (IOException e)
            {
                // ERROR_HANDLE_DISK_FULL and ERROR_DISK_FULL
                int errorCode = e.HResult & 0xFFFF;
                if ((errorCode == 0x27 || errorCode == 0x70) && OnDiskFull != null)
                {
                    OnDiskFull();
                    return;
                }
                throw;
            }

            Action<string, byte[], long> onSetData = OnSetData;
            if (onSetData != null)
            {
                onSetData(bufferName, data, position);
                _waitCalculateChecksum.WaitOne(_calculateChecksumTimeout);
            }
        }

        /// <summary>
        /// Starts loading every buffer from its beginning, the project's resource buffers
        /// included.
        /// </summary>
        public void initialize()
        {
            addResourceBuffers();
            foreach (GeneralUserDataItem item in _userDataTable.Values)
                item.initialize();
        }

        public void release()
        {
            foreach (GeneralUserDataItem item in _userDataTable.Values)
                item.release();
        }

        /// <summary>
        /// Opens a writer for each buffer of the setting; from here on reads of the master go to
        /// the buffer files.
        /// </summary>
        public virtual void startReadMaster()
        {
            _masterReading = true;
            foreach (string bufferName in _userBufferSetting.getBufferNameList())
            {
                BufferInfo bufferInfo = _userBufferSetting.getBufferInfo(bufferName);
                _dataWriterTable.Add(bufferName,
                    new CopyMasterDataWriter(bufferName, _projectFolderPath, 0, bufferInfo.LengthInByte, _chunkLength));
            }
        }

        public virtual void endReadMaster()
        {
            foreach (CopyMasterDataWriter writer in _dataWriterTable.Values)
                writer.close();
            _dataWriterTable.Clear();
            _masterReading = false;
        }

        private void addResourceBuffers()
        {
            if (_resourceBufferSetting == null || string.IsNullOrEmpty(_resourcesFolderPath))
                return;

            foreach (string bufferName in _resourceBufferSetting.getBufferNameList())
            {
                string filePath = string.Format(@"{0}\{1}.bin", _resourcesFolderPath, bufferName);
                if (_userDataTable.ContainsKey(bufferName) || !File.Exists(filePath))
                    continue;

                _userDataTable.Add(bufferName, new GeneralUserDataItem(_bankNumber, bufferName,
                    (UInt64)new FileInfo(filePath).Length, filePath, _chunkLength));
            }
        }

        private GeneralUserDataItem getUserDataItem(string bufferName)
        {
            GeneralUserDataItem item;
            if (!_userDataTable.TryGetValue(bufferName, out item))
                throw new Exception("UserDataTable not contained buffer : " + bufferName);
            return item;
        }

        private CopyMasterDataWriter getDataWriter(string bufferName)
        {
            CopyMasterDataWriter writer;
            if (!_dataWriterTable.TryGetValue(bufferName, out writer))
                throw new Exception("DataWriterTable not contained buffer : " + bufferName);
            return writer;
        }
    }
}
