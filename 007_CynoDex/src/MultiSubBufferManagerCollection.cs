/*
 * Keeps one MultiSubBufferManager for each buffer of the project's multi sub-buffer setting, keyed
 * by buffer name, and forwards each per-buffer call to the manager under that name. initialize
 * must run before any other call: it fills the table and marks each buffer in UserDataProcessTable
 * as not yet processed. A call with a name that is not in the table throws KeyNotFoundException
 * from the dictionary lookup. Data is imported through setUserData, which stores the path on the
 * manager and, when asked, starts its checksum over the whole buffer.
 */
using System;
using System.Collections.Generic;
using System.IO;

using DorreVex;
using Ipe300Common;

namespace CynoDex
{
    /// <summary>
    /// Serves only projects whose buffer setting is a MultiSubBufferSetting.
    /// </summary>
    public class MultiSubBufferManagerCollection : BufferManagerCollection
    {
        #region Data member
        private Dictionary<string, MultiSubBufferManager> _bufferManagerTable
            = new Dictionary<string, MultiSubBufferManager>();
        #endregion

        #region Property
        /// <summary>
        /// Returns a fresh copy each time, so changing the returned dictionary does not change
        /// this collection.
        /// </summary>
        public override Dictionary<string, BufferManager> BufferManagerTable
        {
            get
            {
                // Only the dictionary is new; its values are the same manager objects this
                // collection holds.
                Dictionary<string, BufferManager> bufferManagerTable = new Dictionary<string, BufferManager>();

                foreach (KeyValuePair<string, MultiSubBufferManager> item in _bufferManagerTable)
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
            // Taken from the production controller, so that controller's current project decides
            // which buffers are built.
            ProjectManager = productionController.ProjectManager;

            MultiSubBufferSetting bufferSetting = ProjectManager.CurrentProject.BufferSetting as MultiSubBufferSetting;
            UserDataProcessTable.Clear();
            // Any other setting type is reported through ErrorManager.fail, and no buffers are
            // added here.
            if (bufferSetting == null)
                ErrorManager.fail("Buffer type not support (only suport Multi SubBuffer)");
            else
            {
                // Each buffer gets its own manager, using the production controller's checksum
                // length. The name is the key in both tables, so a repeated name throws
                // ArgumentException at the second Add.
                foreach (MultiSubBufferInfo item in bufferSetting.BufferInfoList)
                {
                    MultiSubBufferManager bufferManager = new MultiSubBufferManager(item);
                    bufferManager.GeneralCheckCode.ChecksumLength = productionController.CheckCode.ChecksumLength;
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
            // Swapping is allowed by default.
            setUserData(bufferName, userDataFilePath, enableCalculateChecksum, true);
        }

        /// <summary>
        /// doSwap lets the calculation swap the data as the convert info's SwapStatus asks.
        /// </summary>
        public override void setUserData(string bufferName, string userDataFilePath, bool enableCalculateChecksum, bool doSwap)
        {
            _bufferManagerTable[bufferName].setUserData(userDataFilePath);
            if (enableCalculateChecksum)
            {
                // A null zone list makes the manager check the whole buffer.
                List<ChecksumZone> checksumZoneList = null;
                _bufferManagerTable[bufferName].calculateChecksum(checksumZoneList, doSwap);
            }
        }

        public override void cancelImportUserData(string bufferName)
        {
            _bufferManagerTable[bufferName].cancelImportUserData();
        }

        /// <summary>
        /// Returns true when the file is larger than the buffer.
        /// </summary>
        public override bool checkUserDataSize(string bufferName, string filePath)
        {
            // FileInfo.Length throws FileNotFoundException for a missing file. For a 0x10000-byte
            // buffer, a file of 0x10000 bytes passes and one of 0x10001 bytes is reported as too
            // large.
            FileInfo fileInfo = new FileInfo(filePath);
            UInt64 fileLength = (UInt64)fileInfo.Length;
            UInt64 length = _bufferManagerTable[bufferName].MultiSubBufferInfo.LengthInByte;
            return (fileLength > length);
        }

        public override bool checkUserDataExist()
        {
            // Buffers with no file set are skipped. The result is false as soon as a set path no
            // longer points at an existing file, and an empty table gives true.
            foreach (MultiSubBufferManager item in _bufferManagerTable.Values)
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
            // No setting check applies to this buffer type, so the result is always true.
            return true;
        }

        public override string[] getUserDataPath()
        {
            List<string> filePathList = new List<string>();
            // One entry per buffer, null or empty for buffers without data, so the array length
            // equals the number of buffers.
            foreach (MultiSubBufferManager item in _bufferManagerTable.Values)
                filePathList.Add(item.UserDataFilePath);
            return filePathList.ToArray();
        }

        public override BufferManager getBufferManager(string bufferName)
        {
            return _bufferManagerTable[bufferName];
        }

        public override void setcustomCheckCode(string bufferName, CustomCheckCode customCheckCode, CalculateCheckCodeResult result)
        {
            // The manager stores the values and raises its end event just as after a calculation.
            _bufferManagerTable[bufferName].setCustomCheckCode(customCheckCode, result);
        }

        public override void setUserDataOriginPath(string bufferName, string userDataFileSource)
        {
            _bufferManagerTable[bufferName].setUserDataOriginPath(userDataFileSource);
        }

        public override void setSourceFile_TotalSum(string bufferName, string sourcefile_totalsum)
        {
            // Each of the six setSourceFile methods only stores the given text on the buffer's
            // check code object; nothing is checked or recalculated here.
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
