/*
 * Holds one ModuleBufferManager per buffer of the current project, keyed by buffer name, and
 * forwards per-buffer requests to the matching manager. initialize must run first: it reads the
 * project's buffer setting, creates the managers with the project's multi-file and fill-size flags
 * and the controller's checksum length, and marks each buffer as not yet processed in
 * UserDataProcessTable. Each by-name method indexes the dictionary directly, so an unknown name
 * throws KeyNotFoundException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorreVex;
using Ipe300Common;
using Ipe300ProgrammerSystem;
using System.IO;

namespace CynoDex
{
    public class ModuleBufferManagerCollection : BufferManagerCollection
    {
        /// <summary>
        /// Keyed by ModuleBufferInfo.Name and filled only by initialize.
        /// </summary>
        Dictionary<string, ModuleBufferManager> _bufferManagerTable = new Dictionary<string, ModuleBufferManager>();
        ModuleBufferSetting _bufferSetting;

        public override Dictionary<string, BufferManager> BufferManagerTable
        {
            get
            {
                // Builds a fresh dictionary typed to the base class on each read, so adding or
                // removing entries in the result leaves the internal table unchanged.
                Dictionary<string, BufferManager> BufferManagerTable = new Dictionary<string, BufferManager>();
                foreach (KeyValuePair<string, ModuleBufferManager> pair in this._bufferManagerTable)
                    BufferManagerTable.Add(pair.Key, pair.Value);
                return BufferManagerTable;
            }
        }

        /// <summary>
        /// check if all buffer contains user data
        /// </summary>
        /// <returns></returns>
        public override bool checkUserDataExist()
        {
            // Buffers without a path are skipped, so an empty table or one with no user data
            // returns true. False means that some path that was set no longer exists on disk.
            foreach (ModuleBufferManager manager in this._bufferManagerTable.Values)
            {
                if (!string.IsNullOrEmpty(manager.UserDataFilePath))
                {
                    if (!File.Exists(manager.UserDataFilePath))
                        return false;
                }
            }
            return true;
        }
        /////////////////////////////////////////////////////////////////////////////
        #region public methods
        /// <summary>
        /// initialize all module buffer managers
        /// if you want to process user data of buffer(e.g. calculate checksum/...),
        /// call start() when user data are needed to download
        /// when download is finished, call setUserData(userdataPath)
        /// </summary>
        public override void initialize(ProductionController productionController, ProgrammerController programmerController)
        {
            // load current project
            this.ProductionController = productionController;
            this.ProgrammerController = programmerController;
            this.ProjectManager = productionController.ProjectManager;
            // load buffer infos
            this._bufferSetting = this.ProjectManager.CurrentProject.BufferSetting as ModuleBufferSetting;
            this.UserDataProcessTable.Clear();
            if (this._bufferSetting == null)
            {
                ErrorManager.fail("Buffer type not support (only suport Binary)");
            }
            else
            {
                foreach (ModuleBufferInfo info in this._bufferSetting.BufferInfoList)
                {
                    ModuleBufferManager manager = new ModuleBufferManager(info,
                                                                          this._bufferSetting.CombineFromMultipleFiles,
                                                                          this._bufferSetting.UserDataFillBufferSize);
                    // Each manager's checksum length is copied from the production controller's
                    // check code when the manager is created.
                    manager.ModuleCheckCode.ChecksumLength = productionController.CheckCode.ChecksumLength;
                    // Add throws ArgumentException if two buffer infos share a name.
                    this._bufferManagerTable.Add(info.Name, manager);
                    this.UserDataProcessTable.Add(info.Name, false);
                }
            }

        }
        /// <summary>
        /// download user data of the given buffer
        /// </summary>
        /// <returns> return false if something went wrong </returns>
        public override bool downloadUserData(string bufferNamer, string userDataFilePath)
        {
            return this._bufferManagerTable[bufferNamer].downloadUserData(userDataFilePath);
        }

        /// <summary>
        /// delete user data of the given buffer
        /// </summary>
        public override void deleteUserData(string bufferName)
        {
            this._bufferManagerTable[bufferName].deleteUserData();
        }

        /// <summary>
        /// set user data path to buffer and call ModuleBufferManager.calculateChecksum() to calculate user data check code
        /// </summary>
        public override void setUserData(string bufferName, string userDataFilePath, bool enableCalculateChecksum)
        {
            // The path is set before the checksum starts, because calculateChecksum returns early
            // when there is no path.
            this._bufferManagerTable[bufferName].setUserData(userDataFilePath);
            if (enableCalculateChecksum)
                this._bufferManagerTable[bufferName].calculateChecksum();
        }

        public override void setUserData(string bufferName, string userDataFilePath, bool enableCalculateChecksum, bool doSwap)
        {
            if (!doSwap)
            {
                this.setUserData(bufferName, userDataFilePath, enableCalculateChecksum);
            }
            else
            {
                // Swapping is not supported for module buffers; only doSwap false is handled.
                throw new NotSupportedException();
            }
            
        }

        public override void cancelImportUserData(string bufferName)
        {
            this._bufferManagerTable[bufferName].cancelImportUserData();
        }

        #endregion
        /// <summary>
        /// check user data (exceed flash buffer size or not)
        /// </summary>
        /// <param name="bufferName"></param>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public override bool checkUserDataSize(string bufferName, string filePath)
        {
            // Returns true when the file is larger than LengthInByte. A 0x20000-byte file against
            // a 0x10000 limit gives true, and an exact fit gives false.
            FileInfo info = new FileInfo(filePath);
            ulong size = (ulong)info.Length;
            ulong limit = this._bufferManagerTable[bufferName].ModuleBufferInfo.LengthInByte;
            return (size > limit);
        }

        public override bool checkBufferSetting()
        {
            // No checks are made for module buffers, so the setting is always accepted.
            return true;
        }

        public override string[] getUserDataPath()
        {
            // One entry per buffer in dictionary order; a buffer with no user data contributes its
            // null or empty path.
            List<string> pathlist = new List<string>();
            foreach (var info in this._bufferManagerTable.Values)
            {
                pathlist.Add(info.UserDataFilePath);
            }
            return pathlist.ToArray();
        }

        public override BufferManager getBufferManager(string bufferName)
        {
            return _bufferManagerTable[bufferName];
        }

        public override void setcustomCheckCode(string bufferName, DorreVex.CustomCheckCode customCheckCode, Ipe300Common.CalculateCheckCodeResult result)
        {
            _bufferManagerTable[bufferName].setCustomCheckCode(customCheckCode, result);
        }

        public override void setUserDataOriginPath(string bufferName, string userDataFileSource)
        {
            this._bufferManagerTable[bufferName].setUserDataOriginPath(userDataFileSource);
        }

        public override void setSourceFile_TotalSum(string bufferName, string sourcefile_totalsum)
        {
            // Each setSourceFile_ method stores the given string on the named buffer's check code
            // object, one property per algorithm.
            this._bufferManagerTable[bufferName].CheckCode.setSourceFile_Totalsum = sourcefile_totalsum;
        }

        public override void setSourceFile_CRC16(string bufferName, string sourcefile_crc16)
        {
            this._bufferManagerTable[bufferName].CheckCode.setSourceFile_CRC16 = sourcefile_crc16;
        }

        public override void setSourceFile_CRC32(string bufferName, string sourcefile_crc32)
        {
            this._bufferManagerTable[bufferName].CheckCode.setSourceFile_CRC32 = sourcefile_crc32;
        }

        public override void setSourceFile_CRC16_32(string bufferName, string sourcefile_crc16_32)
        {
            this._bufferManagerTable[bufferName].CheckCode.setSourceFile_CRC16_32 = sourcefile_crc16_32;
        }

        public override void setSourceFile_MD5(string bufferName, string sourcefile_md5)
        {
            this._bufferManagerTable[bufferName].CheckCode.setSourceFile_MD5 = sourcefile_md5;
        }

        public override void setSourceFile_SHA256(string bufferName, string sourcefile_sha256)
        {
            this._bufferManagerTable[bufferName].CheckCode.setSourceFile_SHA256 = sourcefile_sha256;
        }
    }

}
