/*
 * Builds one NAND buffer manager for each buffer defined in the current project's NAND buffer
 * setting and keeps them in a table keyed by buffer name. Requests for one buffer's user data,
 * check codes and source-file check values are routed to the matching manager. initialize must run
 * first: it takes the controllers and the project manager, fills the table, and marks each buffer
 * in UserDataProcessTable with whether a job file is being loaded. Most methods look a buffer up
 * by key. The partition, size and table-update methods instead scan every manager and compare each
 * buffer info's name.
 */
using System.IO;
using Ipe300Common;
using DorreVex;
using Ipe300ProgrammerSystem;
using System.Collections.Generic;

namespace CynoDex
{
    public class NANDBufferManagerCollection : BufferManagerCollection, INANDBufferManagerCollection
    {
        NANDBufferSetting _bufferSetting;
        /// <summary>
        /// Keys are buffer names from the NAND buffer setting. initialize adds only
        /// NANDBufferManager instances, and the scanning methods below rely on that when they cast
        /// each value.
        /// </summary>
        Dictionary<string, BufferManager> _bufferManagerTable = new Dictionary<string, BufferManager>();

        public override Dictionary<string, BufferManager> BufferManagerTable
        {
            get { return _bufferManagerTable; }
        }


        /// <summary>
        /// Returns false as soon as any manager has a path set whose file is missing. Managers with
        /// a null or empty path are skipped, so an empty table, or one with no user data loaded,
        /// returns true.
        /// </summary>
        public override bool checkUserDataExist() 
        {
            foreach (BufferManager bufferManager in _bufferManagerTable.Values)
            {
                if (!string.IsNullOrEmpty(bufferManager.UserDataFilePath))
                {
                    if (!File.Exists(bufferManager.UserDataFilePath))
                        return false;                   
                }
            }
            return true;
        }

        #region Constructor
        public NANDBufferManagerCollection()
        {
        }
        #endregion

        #region Implement method
        public override void initialize(ProductionController productionController, ProgrammerController programmerController)
        {
            this.ProductionController = productionController;
            ProgrammerController = programmerController;
            ProjectManager = productionController.ProjectManager;
            _bufferSetting = ProjectManager.CurrentProject.BufferSetting as NANDBufferSetting;

            // Cleared before the null check, so a project without a NAND setting leaves
            // UserDataProcessTable empty.
            UserDataProcessTable.Clear();

            // The as-cast above gives null when the project's buffer setting is not a NAND
            // setting.
            if (_bufferSetting == null)
            {
                ErrorManager.fail("Buffer type not support (only suport Binary)");
            }
            else
            {
                foreach (NANDBufferInfo bufferInfo in _bufferSetting.BufferInfoList)
                {
                    NANDBufferManager bufferManager = new NANDBufferManager(bufferInfo, _bufferSetting);
                    // Each calculator takes the production controller's checksum length, so all
                    // buffers share one length.
                    bufferManager.NANDCheckCode.ChecksumLength = productionController.CheckCode.ChecksumLength;
                    // Dictionary.Add throws if two buffer infos share a name.
                    _bufferManagerTable.Add(bufferInfo.Name, bufferManager);

                    UserDataProcessTable.Add(bufferInfo.Name, productionController.IsLoadJobFile);
                }
            }
        }

        /// <summary>
        /// This and the other keyed lookups throw KeyNotFoundException for a name that is not in
        /// the table.
        /// </summary>
        public override bool downloadUserData(string bufferNamer, string userDataFilePath) 
        {
            return _bufferManagerTable[bufferNamer].downloadUserData(userDataFilePath);
        }

        public override void deleteUserData(string bufferName)
        {
            _bufferManagerTable[bufferName].deleteUserData();
        }

        public override void setUserData(string bufferName, string userDataFilePath, bool enableCalculateChecksum)
        {
            _bufferManagerTable[bufferName].setUserData(userDataFilePath);

            // A checksum run starts on the named buffer only when asked; otherwise only
            // setUserData is called.
            if (enableCalculateChecksum)
                _bufferManagerTable[bufferName].calculateChecksum();
        }

        public override void setUserData(string bufferName, string userDataFilePath, bool enableCalculateChecksum, bool doSwap)
        {
            if (!doSwap)
            {
                setUserData(bufferName, userDataFilePath, enableCalculateChecksum);
            }
        }

        public override void cancelImportUserData(string bufferName)
        {
            _bufferManagerTable[bufferName].cancelImportUserData();
        }

        public override bool checkUserDataSize(string bufferName, string filePath)
        {
            return true;
        }

        public override bool checkBufferSetting()
        {
            return true;
        }

        /// <summary>
        /// Holds one entry per manager, in dictionary enumeration order; entries can be null or
        /// empty for buffers with no user data.
        /// </summary>
        public override string[] getUserDataPath()
        {
            List<string> result = new List<string>();
            foreach (BufferManager bufferManager in _bufferManagerTable.Values)
                result.Add(bufferManager.UserDataFilePath);
            string[] strArray = result.ToArray();
            return strArray;
        }

        public override BufferManager getBufferManager(string bufferName)
        {
            return _bufferManagerTable[bufferName];
        }

        public override void setcustomCheckCode(string bufferName, CustomCheckCode customCheckCode, CalculateCheckCodeResult result)
        {
            _bufferManagerTable[bufferName].setCustomCheckCode(customCheckCode, result);
        }

        /// <summary>
        /// Unlike the keyed methods, an unknown name matches nothing and the method returns
        /// silently. The given list is assigned to the buffer info, replacing any earlier list.
        /// </summary>
        public void setPartition(string bufferName, List<PartitionSetting> partitionList)
        {
            foreach (NANDBufferManager buffer in _bufferManagerTable.Values)
            {
                if (buffer.BufferInfo.Name == bufferName)
                {
                    NANDBufferInfo info = buffer.NANDBufferInfo;
                    info.PartitionList = partitionList;
                }
            }
        }

        public void setBufferSize(string bufferName, string userDataPath)
        {
            foreach (NANDBufferManager buffer in _bufferManagerTable.Values)
            {
                if (buffer.BufferInfo.Name == bufferName)
                {
                    NANDBufferInfo info = buffer.NANDBufferInfo;
                    // The buffer length comes from the file's size on disk. FileInfo.Length throws
                    // if the file does not exist, and its long value is cast to ulong.
                    FileInfo fileInfo = new FileInfo(userDataPath);
                    info.Length = (ulong)fileInfo.Length;
                }
            }
        }

        /// <summary>
        /// Copies the named manager's calculator table into its buffer info, with the same scan and
        /// no-match behaviour as setPartition.
        /// </summary>
        public void updateDeviceBlockTable(string bufferName)
        {
            foreach (NANDBufferManager bufferManager in _bufferManagerTable.Values)
            {
                if (bufferManager.BufferInfo.Name == bufferName)
                    bufferManager.updateDeviceBlockTable();
            }
        }

        public void updateBlockPageTable(string bufferName)
        {
            foreach (NANDBufferManager bufferManager in _bufferManagerTable.Values)
            {
                if (bufferManager.BufferInfo.Name == bufferName)
                    bufferManager.updateBlockPageTable();
            }
        }

        public override void setUserDataOriginPath(string bufferName, string userDataFileSource)
        {
            _bufferManagerTable[bufferName].setUserDataOriginPath(userDataFileSource);
        }

        /// <summary>
        /// These setters pass a source-file check value to the named buffer's calculator through
        /// the base CheckCode property.
        /// </summary>
        public override void setSourceFile_TotalSum(string bufferName, string sourcefile_totalsum)
        {
            _bufferManagerTable[bufferName].CheckCode.setSourceFile_Totalsum = sourcefile_totalsum;
        }
        public override void setSourceFile_CRC16(string bufferName, string sourcefile_crc16)
        {
            _bufferManagerTable[bufferName].CheckCode.setSourceFile_CRC16 = sourcefile_crc16;
        }
        public override void setSourceFile_CRC32(string bufferName, string sourcefile_crc32)
        {
            _bufferManagerTable[bufferName].CheckCode.setSourceFile_CRC32 = sourcefile_crc32;
        }
        public override void setSourceFile_CRC16_32(string bufferName, string sourcefile_crc16_32)
        {
            _bufferManagerTable[bufferName].CheckCode.setSourceFile_CRC16_32 = sourcefile_crc16_32;
        }
        public override void setSourceFile_MD5(string bufferName, string sourcefile_md5)
        {
            _bufferManagerTable[bufferName].CheckCode.setSourceFile_MD5 = sourcefile_md5;
        }
        public override void setSourceFile_SHA256(string bufferName, string sourcefile_sha256)
        {
            _bufferManagerTable[bufferName].CheckCode.setSourceFile_SHA256 = sourcefile_sha256;
        }
        #endregion
    }
}
