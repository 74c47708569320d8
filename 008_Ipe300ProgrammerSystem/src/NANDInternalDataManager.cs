/*
 * Holds a NANDUserDataManager per bank, loads the job's user data files into their RAM buffers,
 * and can scan a buffer file block by block. createUserDataTable fills the per-bank table, and
 * loadUserData walks every bank and every listed file, stopping at the first missing one. The
 * master bank, the lowest key of HardwareManager.BankTable, is used both by checkUserDataExist and
 * by scanBlock. scanBlock takes the page and block geometry from the master's NAND buffer setting
 * and reads the first buffer's .bin file in block-sized chunks. It returns the indices of blocks
 * that match a filter, then calls initialize on the master manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorreVex;
using Ipe300Common;
using Ipe300DriverLibrary;
using System.ComponentModel;
using System.IO;

namespace Ipe300ProgrammerSystem
{
    public class NANDInternalDataManager : InternalDataManager
    {
        /// <summary>
        /// Maps a bank number to its NAND manager. scanBlock relies on every value being a
        /// NANDUserDataManager.
        /// </summary>
        private Dictionary<Int32, NANDUserDataManager> _userDataManagerTable = new Dictionary<Int32,NANDUserDataManager>();

        public NANDInternalDataManager()
        { }


        public override UserDataManager getUserDataManager(Int32 bankNumber)
        {
            // Catches an unknown bank before the indexer throws.
            ErrorManager.assert
            (
                _userDataManagerTable.ContainsKey(bankNumber),
                String.Format("NANDUserDataManager not exist. Bank number : {0}", bankNumber)
            );

            return _userDataManagerTable[bankNumber];
        }


        public override UserDataManager getMasterUserDataManager()
        {
            // The master is the minimum bank key: {2, 5} gives 2. An empty BankTable makes Min
            // throw.
            Int32 masterBn = this.WorkflowManager.HardwareManager.BankTable.Keys.Min();

            ErrorManager.assert
            (
                _userDataManagerTable.ContainsKey(masterBn),
                "Master user data manager not exist"
            );
            return _userDataManagerTable[masterBn];
        }


        public override void createUserDataTable(JobSetting jobSetting, String projectFolderPath)
        {
            // Replaces all managers for the new job. Each one receives the job's buffer settings
            // and project folder.
            _userDataManagerTable.Clear();
            foreach (Int32 bn in this.WorkflowManager.BankNumberList)
                _userDataManagerTable.Add
                (
                    bn,
                    new NANDUserDataManager
                    (
                        bn,
                        jobSetting.BufferSetting,
                        jobSetting.ResouceBufferSetting,
                        projectFolderPath
                    )
                );
        }

        public override LoadUserDataResult loadUserData(Boolean referenceJobUserDataPath)
        {
            // Reset so that the flag only reads true after a complete load.
            UserDataLoaded = false;

            JobSetting jobSetting = JobSetting.load(JobSettingFilePath);

            // With 2 banks and 4 files, createBuffer runs 8 times, once for each bank and file
            // pair.
            foreach (UserDataManager udManager in _userDataManagerTable.Values)
            {
                foreach (UserDataSetting udSetting in jobSetting.UserDataList)
                {
                    // Skips entries that have no file name.
                    if (String.IsNullOrEmpty(udSetting.UserDataFileName))
                    {
                        continue;
                    }

                    String filePath = String.Empty;
                    // Stored full path when true, otherwise TargetProjectDirectory with the file
                    // name appended directly.
                    if (referenceJobUserDataPath)
                        filePath = udSetting.UserDataFilePath;
                    else
                        filePath = TargetProjectDirectory + udSetting.UserDataFileName;
                    
                    // Returns FileMissing at the first absent file, leaving earlier buffers in
                    // place and UserDataLoaded false.
                    if (File.Exists(filePath) == false)
                    {
                        ErrorManager.write("File not found : " + filePath);
                        ErrorManager.write("User data is missing in SSD");
                        LogManager.write
                        (String.Format(
                            "{0}" + "\t" + "Load User Data : {1} missing !",
                            DateTime.Now.ToString("HH:mm:ss"),
                            filePath
                        ));
                        return LoadUserDataResult.FileMissing;
                    }
                    BufferSetting bufferSetting = jobSetting.BufferSetting;
                    // The buffer size comes from the matching buffer setting entry.
                    BufferInfo bufferInfo = bufferSetting.getBufferInfo(udSetting.BufferName);
                    
                    ErrorManager.write("Begin load user data to RAM : " + filePath);
                    udManager.createBuffer(udSetting.BufferName, bufferInfo.LengthInByte, filePath);
                    ErrorManager.write("Finish load user data to RAM : " + filePath);
                }
            }

            UserDataLoaded = true;
            LogManager.write
            (String.Format(
                "{0}" + "\t" + "Load User Data successful !",
                DateTime.Now.ToString("HH:mm:ss")
            ));
            return LoadUserDataResult.Successful;
        }

        public override Dictionary<String, UInt64> getChecksumTable()
        {
            // Buffer name to checksum. A duplicate buffer name makes Add throw.
            Dictionary<String, UInt64> tempTable = new Dictionary<String, UInt64>();

            JobSetting tempJobSetting = JobSetting.load(JobSettingFilePath);

            // A null job setting gives a null result.
            if (tempJobSetting == null)
                return null;
                
            foreach (UserDataSetting tempSetting in tempJobSetting.UserDataList)
                tempTable.Add(tempSetting.BufferName, tempSetting.Checksum);

            return tempTable;
        }

        public override void closeBuffer()
        {
            foreach (UserDataManager udManager in _userDataManagerTable.Values)
            {
                udManager.closeBuffer();
            }
        }

        /// <summary>
        /// Checks each checked item of functionName against the master bank's buffer names. It
        /// returns true for no items and stops at the first failure.
        /// </summary>
        public override Boolean checkUserDataExist(String functionName)
        {
            Boolean checkResult = false;
            Int32 masterBn = this.WorkflowManager.HardwareManager.BankTable.Keys.Min();

            ErrorManager.assert
            (
                _userDataManagerTable.ContainsKey(masterBn),
                "Master user data manager not exist"
            );

            List<String> bufferNameList = _userDataManagerTable[masterBn].getBufferNameList();
            List<String> itemNameList = ProjectManager.getCheckedFunctionItemNameList(functionName);

            if (itemNameList.Count == 0)
                return true;

            foreach (String itemName in itemNameList)
            {
                ProgramItem pi = ProjectManager.getProgramItem(itemName);
                checkResult = false;

                // AnyOne requires a non-empty buffer list. None always passes. Any other type
                // fails.
                if (pi.BufferType == UsedBufferType.AnyOne)
                {
                    if (0 != bufferNameList.Count)
                        checkResult = true;
                }
                else if (pi.BufferType == UsedBufferType.Specific)
                {
                    // Every comma-separated name needs an exact match. "P,Q" against {P, Q}
                    // passes; against {P} it fails.
                    String[] usedBufferList = pi.UsedBufferName.Split(new Char[] { ',' });
                    for (Int32 i = 0; i < usedBufferList.Length; i++)
                    {
                        checkResult = false;
                        foreach (String bufferName in bufferNameList)
                        {
                            if (bufferName == usedBufferList[i])
                                checkResult = true;
                        }
                        if (checkResult == false)
                            break;
                    }
                }
                else if (pi.BufferType == UsedBufferType.None)
                    checkResult = true;

                if (checkResult == false)
                    break;
            }

            return checkResult;
        }

        /// <summary>
        /// Adds up the sizes of the listed files that exist under TargetProjectDirectory.
        /// </summary>
        public override UInt64 getUserDataTotalLength()
        {
            UInt64 totalLength = 0;

            JobSetting jobSetting = JobSetting.load(JobSettingFilePath);

            foreach (UserDataSetting udSetting in jobSetting.UserDataList)
            {
                String filePath = TargetProjectDirectory + udSetting.UserDataFileName;
                if (File.Exists(filePath))
                    totalLength += (UInt64)(new FileInfo(filePath).Length);
            }

            return totalLength;
        }

        /// <summary>
        /// Returns the zero-based indices of blocks in the first buffer's file that match
        /// AnalisysFilter, reporting progress through worker. A filter other than "0x00", "0xFF" or
        /// "non-FF" adds nothing, so the list comes back empty.
        /// </summary>
        public List<Int32> scanBlock(String AnalisysFilter, BackgroundWorker worker)
        {
            // The cast holds because createUserDataTable puts only NANDUserDataManager values in
            // the table. The master's buffer setting must also be a NANDBufferSetting.
            NANDUserDataManager udManager = (NANDUserDataManager)getMasterUserDataManager();

            BufferSetting bufferSetting = udManager.BufferSetting;
            NANDBufferSetting NANDbufferSetting = (NANDBufferSetting)bufferSetting;

            UInt64 uiPageSizeInByte = NANDbufferSetting.SettingInfo.PageSizeInByte;
            Int32 BlockPageCount = NANDbufferSetting.SettingInfo.BlockPages;
            Int32 BlockNumber = NANDbufferSetting.SettingInfo.DeviceBlocks;
            // One block is page size times pages per block. For example, 2048 bytes times 64 pages
            // gives 131072 bytes, which is the size of each read.
            UInt64 BlockSizeInByte = (UInt64)(uiPageSizeInByte * (UInt32)BlockPageCount);

            // Only the first buffer in the setting is scanned.
            BufferInfo bufferInfo = NANDbufferSetting.BufferInfoList[0];

            // The file is TargetProjectDirectory, a backslash, the buffer name and ".bin". Unlike
            // the other methods, this one inserts a separator.
            String bufferFullPath = String.Format("{0}\\{1}.bin", TargetProjectDirectory, bufferInfo.Name);

            // The file is opened before the try block, so a failure to open it goes to the caller
            // rather than being logged below.
            FileStream fs = new FileStream(bufferFullPath, FileMode.Open, FileAccess.Read);
            List<Int32> retList;
            Byte[] readDataBlock;

            retList = new List<Int32>();

            readDataBlock = new Byte[BlockSizeInByte];

            try
            {
                for (Int32 i = 0; i < BlockNumber; i++)
                {
                    // Reads the next block, so loop index i is also the block number added to the
                    // list.
                    fs.Read(readDataBlock, 0, readDataBlock.Length);
                    if(AnalisysFilter == "0x00")
                    {
                        if (SmartScan.checkSkipData(readDataBlock, (Byte)0x00))
                            retList.Add(i);
                    }
                    else if(AnalisysFilter == "0xFF")
                    {
                        if (SmartScan.checkSkipData(readDataBlock, (Byte)0xFF))
                            retList.Add(i);
                    }
                    else if(AnalisysFilter == "non-FF")
                    {
                        // non-FF is the inverse of the 0xFF test, selecting blocks for which
                        // checkSkipData reports false.
                        if (!SmartScan.checkSkipData(readDataBlock, (Byte)0xFF))
                            retList.Add(i);
                    }
                    // The percentage is taken before counting the current block. With 1024 blocks,
                    // i = 512 reports 50, and the last block reports 99, so 100 is never sent from
                    // here.
                    worker.ReportProgress((Int32)(((float)i / (float)BlockNumber) * 100), " Analisysing Buffer");
                }
            }
            catch (Exception Ex)
            {   
                // Any exception during the scan is logged, and the blocks found up to that point
                // are still returned.
                ErrorManager.write(Ex);
            }
            finally
            {
                if (fs != null)
                    fs.Close();
            }

            // Runs after the file has been closed, on the master manager only.
            udManager.initialize();
            return retList;
        }
    }
}
