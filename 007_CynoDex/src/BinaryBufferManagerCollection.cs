/*
 * Keeps one BinaryBufferManager per buffer name from the current project's binary buffer setting
 * and routes each per-buffer request to the matching manager. initialize must run first. It stores
 * the controllers, reads the buffer list from the project, creates the managers with the
 * production controller's checksum length, and marks each buffer as unprocessed in
 * UserDataProcessTable. Other methods then look up a manager by name and delegate either to its
 * user data operations or to its check code object. A few methods scan every manager to report on
 * their user data files.
 */
using System;
using System.Collections.Generic;
using System.IO;

using DorreVex;
using Ipe300Common;


namespace CynoDex
{
    public class BinaryBufferManagerCollection : BufferManagerCollection
    {
        #region Data member
        /// <summary>
        /// Keyed by buffer name; every lookup in this class uses the indexer, so an unknown name
        /// throws KeyNotFoundException.
        /// </summary>
        private Dictionary<string, BinaryBufferManager> _bufferManagerTable 
            = new Dictionary<string, BinaryBufferManager>();
        #endregion

        #region Constructor
        public BinaryBufferManagerCollection()
        {

        }
        #endregion

        #region Property
        /// <summary>
        /// Builds a new dictionary on each read, because a Dictionary of BinaryBufferManager cannot
        /// be returned as a Dictionary of BufferManager. Changes to the returned copy never reach
        /// the internal table.
        /// </summary>
        public override Dictionary<string, BufferManager> BufferManagerTable
        {
            get 
            {
                Dictionary<string, BufferManager> bufferManagerTable = new Dictionary<string,BufferManager>();
                
                foreach (KeyValuePair<string, BinaryBufferManager> item in _bufferManagerTable)
                    bufferManagerTable.Add(item.Key, item.Value);

                return bufferManagerTable;
            }
        }
        #endregion

        #region Public function
        public override void initialize(ProductionController productionController, 
            Ipe300ProgrammerSystem.ProgrammerController programmerController)
        {
            ProductionController = productionController;
            ProgrammerController = programmerController;
            ProjectManager = productionController.ProjectManager;
            
            // The as cast yields null for any non-binary setting, which takes the failure branch
            // instead of throwing.
            BinaryBufferSetting bufferSetting = ProjectManager.CurrentProject.BufferSetting as BinaryBufferSetting;
            UserDataProcessTable.Clear();
            if (bufferSetting == null)
                ErrorManager.fail("Buffer type not support (only suport Binary)");
            else
            {
                // foreach casts each element to BinaryBufferInfo, so a list item of another type
                // throws InvalidCastException.
                foreach (BinaryBufferInfo item in bufferSetting.BufferInfoList)
                {
                    BinaryBufferManager bufferManager = new BinaryBufferManager(item);
                    bufferManager.GeneralCheckCode.ChecksumLength = productionController.CheckCode.ChecksumLength;
                    // Add throws ArgumentException on a repeated buffer name, including one added
                    // by an earlier initialize call, since this table is not cleared here.
                    _bufferManagerTable.Add(item.Name, bufferManager);
                    UserDataProcessTable.Add(item.Name, false);
                }
            }
        }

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
            if (enableCalculateChecksum)
            {
                // The null list goes through the zone-list overload rather than the parameterless
                // override, and the calculator receives it as null.
                List<ChecksumZone> checksumZoneList = null;
                _bufferManagerTable[bufferName].calculateChecksum(checksumZoneList);
            }
        }


        public override void setUserData(string bufferName, string userDataFilePath, bool enableCalculateChecksum, bool doSwap)
        {
            if (!doSwap)
                setUserData(bufferName, userDataFilePath, enableCalculateChecksum);
        }

        public override void cancelImportUserData(string bufferName)
        {
            _bufferManagerTable[bufferName].cancelImportUserData();
        }

        /// <summary>
        /// Returns true when the file is larger than the buffer. A 1025-byte file against a
        /// 1024-byte buffer gives true, and an exactly 1024-byte file gives false. FileInfo.Length
        /// throws FileNotFoundException if the file is missing.
        /// </summary>
        public override bool checkUserDataSize(string bufferName, string filePath)
        {
            FileInfo fileInfo = new FileInfo(filePath);
            UInt64 fileLength = (UInt64)fileInfo.Length;
            UInt64 length = _bufferManagerTable[bufferName].BinaryBufferInfo.LengthInByte;
            
            return (fileLength > length);
        }

        /// <summary>
        /// Buffers with no path are skipped, so an empty table, or one without user data, gives
        /// true. The result is false only when some set path names no existing file.
        /// </summary>
        public override bool checkUserDataExist()
        {
            foreach (BinaryBufferManager item in _bufferManagerTable.Values)
            {
                if (!string.IsNullOrEmpty(item.UserDataFilePath))
                {
                    if (!File.Exists(item.UserDataFilePath))
                        return false;
                }
            }
            return true;
        }

        public override bool checkBufferSetting()
        {
            return true;
        }

        /// <summary>
        /// Holds one entry per manager in dictionary enumeration order, including null or empty
        /// paths for buffers without user data.
        /// </summary>
        public override string[] getUserDataPath()
        {
            List<string> filePathList = new List<string>();
            string[] filePaths;
            foreach (BinaryBufferManager item in _bufferManagerTable.Values)
            {
                filePathList.Add(item.UserDataFilePath);
            }
            filePaths = filePathList.ToArray();
            return filePaths;
        }

        public override BufferManager getBufferManager(string bufferName)
        {
            return _bufferManagerTable[bufferName];
        }

        /// <summary>
        /// The manager stores the values and then raises its end event with this result.
        /// </summary>
        public override void setcustomCheckCode(string bufferName, CustomCheckCode customCheckCode, CalculateCheckCodeResult result)
        {
            _bufferManagerTable[bufferName].setCustomCheckCode(customCheckCode, result);
        }

        public override void setUserDataOriginPath(string bufferName, string userDataFileSource)
        {
            _bufferManagerTable[bufferName].setUserDataOriginPath(userDataFileSource);
        }

        /// <summary>
        /// These setters pass the given strings directly to the named buffer's check code object
        /// without parsing them.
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
