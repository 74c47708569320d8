/*
 * Keeps one NANDBufferManager per NAND buffer in the current project's buffer setting, keyed by
 * buffer name, and passes each per-buffer user-data, checksum and geometry call on to the matching
 * manager. initialize must run first: it stores the controllers, reads the project's buffer
 * setting, fills the table and seeds UserDataProcessTable. Methods that index the table by name
 * throw KeyNotFoundException for an unknown name. The partition, size and table-update methods
 * instead scan every manager and do nothing when no name matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorreVex;
using Ipe300Common;

namespace CynoDex
{
    public class GenericNANDBufferManagerCollection : BufferManagerCollection, INANDBufferManagerCollection
    {
        /// <summary>
        /// Set by initialize, and only non-null when the current project's setting is a
        /// NANDBufferSetting; checkBufferSetting reads it directly, so it needs a successful
        /// initialize first.
        /// </summary>
        private NANDBufferSetting _bufferSetting;
        private Dictionary<string, BufferManager> _bufferManagerTable = new Dictionary<string, BufferManager>();
        public override Dictionary<string, BufferManager> BufferManagerTable
        {
            get { return _bufferManagerTable; }
        }

        /// <summary>
        /// Returns false at the first manager whose non-empty path names a missing file; managers
        /// with a null or empty path are skipped, so an empty table or one with no paths gives
        /// true.
        /// </summary>
        public override bool checkUserDataExist()
        {
            foreach (BufferManager bufferManager in _bufferManagerTable.Values)
            {
                if (!string.IsNullOrEmpty(bufferManager.UserDataFilePath))
                {
                    if (!System.IO.File.Exists(bufferManager.UserDataFilePath))
                        return false;
                }
            }
            return true;
        }

        public GenericNANDBufferManagerCollection()
            : base()
        {
        }

        /// <summary>
        /// Only UserDataProcessTable is cleared here, not _bufferManagerTable, so a repeated buffer
        /// name, from the list or from an earlier call, makes Add throw ArgumentException.
        /// </summary>
        public override void initialize(ProductionController productionController, Ipe300ProgrammerSystem.ProgrammerController programmerController)
        {
            ProductionController = productionController;
            ProgrammerController = programmerController;
            ProjectManager = productionController.ProjectManager;
            _bufferSetting = ProjectManager.CurrentProject.BufferSetting as NANDBufferSetting;
            UserDataProcessTable.Clear();
            if (_bufferSetting == null)
            {
                // In this branch no managers are created, so the table stays as it was.
                ErrorManager.fail("Buffer type not support (only suport Binary)");
            }
            else
            {
                foreach (NANDBufferInfo nandBufferInfo in _bufferSetting.BufferInfoList)
                {
                    NANDBufferManager nandBufferManager = new NANDBufferManager(nandBufferInfo, _bufferSetting);
                    // Each manager's NAND check code takes its checksum length from the production
                    // controller, so all buffers share one length.
                    nandBufferManager.NANDCheckCode.ChecksumLength = productionController.CheckCode.ChecksumLength;
                    _bufferManagerTable.Add(nandBufferInfo.Name, nandBufferManager);
                    // Every buffer starts with the production controller's IsLoadJobFile flag as
                    // its user-data process state.
                    UserDataProcessTable.Add(nandBufferInfo.Name, productionController.IsLoadJobFile);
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
           
            // The checksum is computed only after setUserData has attached the file, so it covers
            // the new data.
            if (enableCalculateChecksum)
                _bufferManagerTable[bufferName].calculateChecksum();
        }

        public override void setUserData(string bufferName, string userDataFilePath, bool enableCalculateChecksum, bool doSwap)
        {
            // Only the unswapped path is handled; with doSwap true the call returns without
            // changing anything.
            if (!doSwap)
            {
                this.setUserData(bufferName, userDataFilePath, enableCalculateChecksum);
            }
        }

        public override void cancelImportUserData(string bufferName)
        {
            _bufferManagerTable[bufferName].cancelImportUserData();
        }

        public override bool checkUserDataSize(string bufferName, string filePath)
        {
            // Accepts every file for every buffer name, without reading either argument.
            return true;
        }

        public override bool checkBufferSetting()
        {
            // Checks run in the order Main, Spare, Block Pages, Device Blocks; the first zero
            // shows one error dialog and returns false, so later fields are not checked in that
            // call.
            if (_bufferSetting.getMainLength() == 0)
            {
                System.Windows.Forms.MessageBox.Show("Please select Main size !", Ipe300Common.Properties.Resources.BufferSetting, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return false;
            }
            if (_bufferSetting.getSpareLength() == 0)
            {
                System.Windows.Forms.MessageBox.Show("Please select Spare size !", Ipe300Common.Properties.Resources.BufferSetting, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return false;
            }
            if (_bufferSetting.getBlockPages() == 0)
            {
                System.Windows.Forms.MessageBox.Show("Please select Block Pages !", Ipe300Common.Properties.Resources.BufferSetting, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return false;
            }
            if (_bufferSetting.getDeviceBlocks() == 0)
            {
                System.Windows.Forms.MessageBox.Show("Please select Device Blocks !", Ipe300Common.Properties.Resources.BufferSetting, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        public override string[] getUserDataPath()
        {
            // One entry per manager in dictionary enumeration order; a buffer without user data
            // adds its null or empty path as it stands.
            List<string> userDataPathList = new List<string>();
            foreach (BufferManager bufferManager in _bufferManagerTable.Values)
                userDataPathList.Add(bufferManager.UserDataFilePath);
            return userDataPathList.ToArray();
        }

        public override BufferManager getBufferManager(string bufferName)
        {
            return _bufferManagerTable[bufferName];
        }

        public override void setcustomCheckCode(string bufferName, CustomCheckCode customCheckCode, CalculateCheckCodeResult result)
        {
            _bufferManagerTable[bufferName].setCustomCheckCode(customCheckCode, result);
        }

        public void setPartition(string bufferName, List<PartitionSetting> partitionList)
        {
            // The foreach casts each value to NANDBufferManager, which holds because initialize
            // adds only that type.
            foreach (NANDBufferManager nandBufferManager in _bufferManagerTable.Values)
            {
                if (nandBufferManager.BufferInfo.Name == bufferName)
                {
                    NANDBufferInfo nandBufferInfo = nandBufferManager.NANDBufferInfo;
                    // The caller's list is assigned by reference, so later changes to it reach
                    // this buffer's info.
                    nandBufferInfo.PartitionList = partitionList;
                }
            }
        }

        public void setBufferSize(string bufferName, string userDataPath)
        {
            foreach (NANDBufferManager nandBufferManager in _bufferManagerTable.Values)
            {
                if (nandBufferManager.BufferInfo.Name == bufferName)
                {
                    NANDBufferInfo nandBufferInfo = nandBufferManager.NANDBufferInfo;
                    // FileInfo.Length throws FileNotFoundException if the file is missing; for
                    // example, a 2112-byte file sets Length to 2112.
                    System.IO.FileInfo fileInfo = new System.IO.FileInfo(userDataPath);
                    nandBufferInfo.Length = (ulong)fileInfo.Length;
                }
            }
        }

        public void updateDeviceBlockTable(string bufferName)
        {
            foreach (NANDBufferManager nandBufferManager in _bufferManagerTable.Values)
            {
                // The named manager rebuilds its device block table; call after the block settings
                // change.
                if (nandBufferManager.BufferInfo.Name == bufferName)
                    nandBufferManager.updateDeviceBlockTable();
            }
        }

        public void updateBlockPageTable(string bufferName)
        {
            foreach (NANDBufferManager nandBufferManager in _bufferManagerTable.Values)
            {
                // Same name scan as updateDeviceBlockTable, rebuilding the page table of each
                // block instead.
                if (nandBufferManager.BufferInfo.Name == bufferName)
                    nandBufferManager.updateBlockPageTable();
            }
        }

        public override void setUserDataOriginPath(string bufferName, string userDataFileSource)
        {
            _bufferManagerTable[bufferName].setUserDataOriginPath(userDataFileSource);
        }

        public override void setSourceFile_TotalSum(string bufferName, string sourcefile_totalsum)
        {
            // Each of these setters stores a source-file check value string on the named buffer's
            // CheckCode, one property per algorithm.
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
