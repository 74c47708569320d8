/*
 * Holds one PLDBufferManager per PLD buffer of the current project, keyed by buffer name, and
 * routes each buffer operation to the matching manager. initialize must run first: it builds the
 * managers from the project's PLD buffer setting and marks each buffer as not yet processed in
 * UserDataProcessTable. Every per-buffer method looks the name up with the dictionary indexer, so
 * a name not in the table throws KeyNotFoundException. The remaining methods check user data files
 * on disk or pass source-file check values on to a manager's check code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Ipe300ProgrammerSystem;
using DorreVex;
using Ipe300Common;

namespace CynoDex
{
    public class PLDBufferManagerCollection : BufferManagerCollection
    {
        /// <summary>
        /// Keyed by buffer name; the name lookups in every per-buffer method depend on it.
        /// </summary>
        private Dictionary<string, PLDBufferManager> _bufferManagerTable = new Dictionary<string, PLDBufferManager>();

        public PLDBufferManagerCollection()
        {
        }

        /// <summary>
        /// Builds a new dictionary on each read, typed with the base manager class, so adding or
        /// removing entries in it leaves the internal table unchanged.
        /// </summary>
        public override Dictionary<string, BufferManager> BufferManagerTable
        {
            get
            {
                Dictionary<string, BufferManager> bufferManagerTable = new Dictionary<string, BufferManager>();

                foreach (KeyValuePair<string, PLDBufferManager> item in this._bufferManagerTable)
                    bufferManagerTable.Add(item.Key, item.Value);

                return bufferManagerTable;
            }
        }

        public override void initialize(ProductionController productionController, ProgrammerController programmerController)
        {
            this.ProductionController = productionController;
            this.ProgrammerController = programmerController;
            this.ProjectManager = productionController.ProjectManager;

            PLDBufferSetting bufferSetting = this.ProjectManager.CurrentProject.BufferSetting as PLDBufferSetting;

            // The process table is cleared before the setting is checked, so an unsupported
            // setting leaves it empty.
            this.UserDataProcessTable.Clear();

            if (bufferSetting == null)
            {
                ErrorManager.fail("Buffer type not support (only support Binary)");
                return;
            }

            // Buffer names must be unique, as Dictionary.Add throws on a duplicate key. The
            // manager table itself is not cleared here, so names added by an earlier initialize
            // stay in it.
            foreach (PLDBufferInfo item in bufferSetting.BufferInfoList)
            {
                PLDBufferManager bufferMngr = new PLDBufferManager(item);

                // Each buffer's calculator takes its checksum length from the production
                // controller's check code.
                bufferMngr.PLDCheckCode.ChecksumLength = productionController.CheckCode.ChecksumLength;

                this._bufferManagerTable.Add(item.Name, bufferMngr);

                this.UserDataProcessTable.Add(item.Name, false);
            }
        }

        #region Public Methods

        public override bool downloadUserData(string bufferNamer, string userDataFilePath)
        {
            return this._bufferManagerTable[bufferNamer].downloadUserData(userDataFilePath);
        }

        public override void deleteUserData(string bufferName)
        {
            this._bufferManagerTable[bufferName].deleteUserData();
        }

        public override void setUserData(string bufferName, string userDataFilePath, bool enableCalculateChecksum)
        {
            this._bufferManagerTable[bufferName].setUserData(userDataFilePath);

            // The checksum is started only after setUserData has run, since the manager's
            // calculateChecksum does nothing while its user data path is empty.
            if (enableCalculateChecksum)
                this._bufferManagerTable[bufferName].calculateChecksum();
        }

        public override void setUserData(string bufferName, string userDataFilePath, bool enableCalculateChecksum, bool doSwap)
        {
            // Only the no-swap case is handled; with doSwap true the call does nothing.
            if (!doSwap)
            {
                this.setUserData(bufferName, userDataFilePath, enableCalculateChecksum);
            }
        }

        public override void cancelImportUserData(string bufferName)
        {
            this._bufferManagerTable[bufferName].cancelImportUserData();
        }

        /// <summary>
        /// Returns true when the file is larger than the buffer, for example a 2049-byte file
        /// against a 2048-byte buffer. A file of equal or smaller size returns false.
        /// </summary>
        public override bool checkUserDataSize(string bufferName, string filePath)
        {
            FileInfo fileInfo = new FileInfo(filePath);

            ulong sourceFileSize = (ulong)fileInfo.Length;

            ulong compareFileSize = this._bufferManagerTable[bufferName].PLDBufferInfo.LengthInByte;

            if (sourceFileSize > compareFileSize)
            {
                return true;
            }

            return false;
        }

        public override bool checkBufferSetting()
        {
            return true;
        }

        #endregion

        #region Internal Properties
        /// <summary>
        /// Buffers with no user data path are skipped, and false is returned as soon as any set
        /// path points to a missing file.
        /// </summary>
        public override bool checkUserDataExist()
        {
            foreach (PLDBufferManager item in this._bufferManagerTable.Values)
            {
                if (!string.IsNullOrEmpty(item.UserDataFilePath))
                {
                    if (!File.Exists(item.UserDataFilePath))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Holds one entry per buffer in dictionary order, including the null or empty paths of
        /// buffers without user data.
        /// </summary>
        public override string[] getUserDataPath()
        {
            List<string> userDataPath = new List<string>();

            foreach (PLDBufferManager item in this._bufferManagerTable.Values)
            {
                userDataPath.Add(item.UserDataFilePath);
            }

            string[] result = userDataPath.ToArray();

            return result;
        }
        #endregion

        public override BufferManager getBufferManager(string bufferName)
        {
            return this._bufferManagerTable[bufferName];
        }

        public override void setcustomCheckCode(string bufferName, CustomCheckCode customCheckCode, CalculateCheckCodeResult result)
        {
            this._bufferManagerTable[bufferName].setCustomCheckCode(customCheckCode, result);
        }

        public override void setUserDataOriginPath(string bufferName, string userDataFileSource)
        {
            this._bufferManagerTable[bufferName].setUserDataOriginPath(userDataFileSource);
        }

        /// <summary>
        /// These setters pass the source file's check value, as a string, straight to the buffer
        /// manager's check code.
        /// </summary>
        public override void setSourceFile_TotalSum(string bufferName, string sourcefile_totalsum)
        {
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
