/*
 * Builds one manager per eMMC area from the current project's buffer setting, and passes each
 * per-buffer call to the manager stored under that buffer name. initialize must run before any
 * other method, since it fills both _bufferManagerTable and UserDataProcessTable under the same
 * names. The scan table and original length helpers copy results from a manager's check code or
 * user data file into the area's buffer info, where saveBufferByScanTable later reads them.
 * setUserDataBufferSize works only on the setting's info lists and gives the user data areas what
 * the partitions leave.
 */
using System;
using System.Collections.Generic;
using System.IO;

using DorreVex;
using Ipe300Common;

namespace CynoDex
{
    /// <summary>
    /// The managers of one eMMC image: one per partition, user data area and boot area, in that
    /// order, keyed by buffer name.
    /// </summary>
    public class eMMCBufferManagerCollection : BufferManagerCollection
    {
        private eMMCBufferSetting _bufferSetting;
        private Dictionary<string, BufferManager> _bufferManagerTable = new Dictionary<string, BufferManager>();

        public override Dictionary<string, BufferManager> BufferManagerTable
        {
            get { return _bufferManagerTable; }
        }

        public override void initialize(ProductionController productionController, Ipe300ProgrammerSystem.ProgrammerController programmerController)
        {
            ProductionController = productionController;
            ProgrammerController = programmerController;
            ProjectManager = productionController.ProjectManager;
            // The as cast yields null for a setting that is not an eMMC one; the method then
            // reports it and returns with the manager table left empty.
            _bufferSetting = ProjectManager.CurrentProject.BufferSetting as eMMCBufferSetting;
            UserDataProcessTable.Clear();
            if (_bufferSetting == null)
            {
                ErrorManager.fail("Buffer type not support (only suport eMMC)");
                return;
            }

            // Gathering all three kinds in one list lets a single loop give each the same checksum
            // length and table entries.
            List<eMMCBufferManager> managerList = new List<eMMCBufferManager>();
            foreach (PartitionInfo partitionInfo in _bufferSetting.PartitionInfoList)
                managerList.Add(new eMMCPartitionManager(partitionInfo, _bufferSetting));
            foreach (UserDataInfo userDataInfo in _bufferSetting.UserDataInfoList)
                managerList.Add(new eMMCUserCodeManager(userDataInfo, _bufferSetting));
            foreach (BootAreaInfo bootAreaInfo in _bufferSetting.BootAreaInfoList)
                managerList.Add(new eMMCBootAreaManager(bootAreaInfo, _bufferSetting));

            foreach (eMMCBufferManager bufferManager in managerList)
            {
                // Every area's check code gets the production controller's checksum length, so all
                // areas use the same one.
                bufferManager.eMMCCheckCode.ChecksumLength = productionController.CheckCode.ChecksumLength;
                // Buffer names must be unique across partitions, user data and boot areas, because
                // Dictionary.Add throws ArgumentException on a duplicate key.
                _bufferManagerTable.Add(bufferManager.BufferInfo.Name, bufferManager);
                // Data of a job file is stored processed (only the blocks of its scan table).
                UserDataProcessTable.Add(bufferManager.BufferInfo.Name, productionController.IsLoadJobFile);
            }
        }

        public override bool downloadUserData(string bufferNamer, string userDataFilePath)
        {
            // Like the other by-name methods here, the indexer throws KeyNotFoundException for a
            // name initialize did not add.
            return _bufferManagerTable[bufferNamer].downloadUserData(userDataFilePath);
        }

        public override void deleteUserData(string bufferName)
        {
            _bufferManagerTable[bufferName].deleteUserData();
        }

        /// <summary>
        /// The path must be set first: calculateChecksum reads it and does nothing when it is null
        /// or empty.
        /// </summary>
        public override void setUserData(string bufferName, string userDataFilePath, bool enableCalculateChecksum)
        {
            _bufferManagerTable[bufferName].setUserData(userDataFilePath);
            if (enableCalculateChecksum)
                _bufferManagerTable[bufferName].calculateChecksum();
        }

        /// <summary>
        /// When doSwap is true, this call does nothing.
        /// </summary>
        public override void setUserData(string bufferName, string userDataFilePath, bool enableCalculateChecksum, bool doSwap)
        {
            if (!doSwap)
                setUserData(bufferName, userDataFilePath, enableCalculateChecksum);
        }

        public override void cancelImportUserData(string bufferName)
        {
            // The manager clears its user data path and cancels any running checksum calculation.
            _bufferManagerTable[bufferName].cancelImportUserData();
        }

        /// <summary>
        /// Returns true when the file is larger than the area.
        /// </summary>
        public override bool checkUserDataSize(string bufferName, string filePath)
        {
            FileInfo fileInfo = new FileInfo(filePath);
            // FileInfo.Length throws when the file is missing. A file of exactly the area's size
            // returns false; for example, a 5 MiB file for a 4 MiB area returns true.
            return ((ulong)fileInfo.Length > _bufferManagerTable[bufferName].BufferInfo.LengthInByte);
        }

        public override bool checkUserDataExist()
        {
            // Areas with no path set are skipped. The result is false as soon as a set path has no
            // file, and true for an empty table.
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

        public override bool checkBufferSetting()
        {
            return true;
        }

        /// <summary>
        /// Areas with no data add a null or empty entry, so the array has one entry per manager.
        /// </summary>
        public override string[] getUserDataPath()
        {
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
            // The manager takes the given values as its checksums and raises its end event as if a
            // calculation had finished.
            _bufferManagerTable[bufferName].setCustomCheckCode(customCheckCode, result);
        }

        public List<byte> getScanTable(string bufferName)
        {
            // The cast holds for every entry, since initialize adds only eMMC managers. This
            // returns the list kept in the buffer info itself, possibly null, not a copy.
            return ((eMMCBufferManager)_bufferManagerTable[bufferName]).ScanTable;
        }

        /// <summary>
        /// Without a scan table the next calculation scans the new file in full.
        /// </summary>
        public void clearScanTable(string bufferName)
        {
            ((eMMCBufferManager)_bufferManagerTable[bufferName]).ScanTable = null;
        }

        /// <summary>
        /// Keeps the scan table of the last calculation in the area's buffer info.
        /// </summary>
        public void setScanTable(string bufferName)
        {
            eMMCBufferManager bufferManager = (eMMCBufferManager)_bufferManagerTable[bufferName];
            // The List constructor copies the check code's table, so a later calculation cannot
            // change the saved one; it throws ArgumentNullException if no table was calculated.
            bufferManager.ScanTable = new List<byte>(bufferManager.eMMCCheckCode.ScanTable);
        }

        public void setOriginalDataLength(string bufferName)
        {
            eMMCBufferManager bufferManager = (eMMCBufferManager)_bufferManagerTable[bufferName];
            // With no path set, the stored length is left as it was. saveBufferByScanTable
            // rebuilds this many bytes, so the length must be taken from the full, unprocessed
            // file.
            if (!string.IsNullOrEmpty(bufferManager.UserDataFilePath))
                bufferManager.OriginalDataLength = new FileInfo(bufferManager.UserDataFilePath).Length;
        }

        /// <summary>
        /// The user data area takes what the partitions leave of the device. The layout is
        /// refused (and nothing changed) when the partitions do not fit, when an enhanced area
        /// lies outside its user data area, or when the enhanced areas together exceed the
        /// device's enhanced size.
        /// </summary>
        public bool setUserDataBufferSize()
        {
            // Works in MiB and drops any partial MiB. For example, 8192 MiB of density with
            // partitions of 1024 and 512 MiB (the latter enhanced) leaves userDataSize 6656 and
            // enhancedSize 512.
            long userDataSize = (long)(_bufferSetting.DensityInByte / (1024 * 1024));
            int enhancedSize = 0;
            foreach (PartitionInfo partitionInfo in _bufferSetting.PartitionInfoList)
            {
                userDataSize -= partitionInfo.SizeInMByte;
                if (partitionInfo.Enhanced)
                    enhancedSize += partitionInfo.SizeInMByte;
            }
            if (userDataSize < 0)
                return false;

            foreach (UserDataInfo userDataInfo in _bufferSetting.UserDataInfoList)
            {
                // Each enhanced area must end inside the user data area. With 6656 left, a start
                // of 6000 plus an enhanced size of 700 gives 6700 and is refused.
                if (userDataInfo.StartAddressInMByte + userDataInfo.EnhancedSizeInMByte > userDataSize)
                    return false;
                enhancedSize += userDataInfo.EnhancedSizeInMByte;
            }
            // The device limit is checked only in enhanced mode, and covers both enhanced
            // partitions and enhanced user data areas.
            if (_bufferSetting.getEnableEnhancedMode() && enhancedSize > _bufferSetting.getTotalEnhancedSizeInMbyte())
                return false;

            foreach (UserDataInfo userDataInfo in _bufferSetting.UserDataInfoList)
                userDataInfo.SizeInMByte = (int)userDataSize;
            return true;
        }

        public override void setUserDataOriginPath(string bufferName, string userDataFileSource)
        {
            _bufferManagerTable[bufferName].setUserDataOriginPath(userDataFileSource);
        }

        public override void setSourceFile_TotalSum(string bufferName, string sourcefile_totalsum)
        {
            // Like the setters below, this stores the given source file string on the named area's
            // check code.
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
    }
}
