/*
 * Holds an eMMCUserDataManager for each bank and loads the job's user data files into their RAM
 * buffers. createUserDataTable must run first to build the table from
 * WorkflowManager.BankNumberList. loadUserData reads the job setting file and, for every bank,
 * creates one buffer per named user data file, failing fast when a file is absent. The lowest key
 * of HardwareManager.BankTable selects the master bank, whose buffers alone decide
 * checkUserDataExist. Checksums and the total user data size come from the job setting file and
 * the disk on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorreVex;
using Ipe300Common;
using System.IO;

namespace Ipe300ProgrammerSystem
{
    public class eMMCInternalDataManager : InternalDataManager
    {
        /// <summary>
        /// Maps a bank number to its eMMC manager. Only createUserDataTable populates it.
        /// </summary>
        private Dictionary<Int32, eMMCUserDataManager> _userDataManagerTable = new Dictionary<Int32,eMMCUserDataManager>();

        public eMMCInternalDataManager()
        { }


        public override UserDataManager getUserDataManager(Int32 bankNumber)
        {
            // Gives a readable report for a bank the table lacks, ahead of the indexer's
            // KeyNotFoundException.
            ErrorManager.assert
            (
                _userDataManagerTable.ContainsKey(bankNumber),
                String.Format("eMMCUserDataManager not exist. Bank number : {0}", bankNumber)
            );

            return _userDataManagerTable[bankNumber];
        }


        public override UserDataManager getMasterUserDataManager()
        {
            // The master bank is the minimum key: {7, 3, 9} gives 3. Min throws if BankTable is
            // empty.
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
            // Discards any previous managers so that the table reflects only the current job and
            // bank list.
            _userDataManagerTable.Clear();
            foreach (Int32 bn in this.WorkflowManager.BankNumberList)
                _userDataManagerTable.Add
                (
                    bn,
                    new eMMCUserDataManager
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
            // Held false during the load and left false if the load returns early.
            UserDataLoaded = false;

            JobSetting jobSetting = JobSetting.load(JobSettingFilePath);

            // Every bank receives its own buffer for every named file. With 2 banks and 2 files,
            // that makes 4 buffers.
            foreach (UserDataManager udManager in _userDataManagerTable.Values)
            {
                foreach (UserDataSetting udSetting in jobSetting.UserDataList)
                {
                    // An entry without a file name is not loaded and does not count as missing.
                    if (String.IsNullOrEmpty(udSetting.UserDataFileName))
                    {
                        continue;
                    }

                    String filePath = String.Empty;
                    // Uses the full path from the job setting, or TargetProjectDirectory directly
                    // followed by the file name.
                    if (referenceJobUserDataPath)
                        filePath = udSetting.UserDataFilePath;
                    else
                        filePath = TargetProjectDirectory + udSetting.UserDataFileName;
                    
                    // The first absent file stops loading for all remaining banks and files and
                    // returns FileMissing.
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
                    // LengthInByte of the buffer setting entry with the same name sets the
                    // buffer's size.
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
            // Buffer name to checksum from the job setting. Two entries with the same buffer name
            // make Add throw.
            Dictionary<String, UInt64> tempTable = new Dictionary<String, UInt64>();

            JobSetting tempJobSetting = JobSetting.load(JobSettingFilePath);

            // Null job setting, null result.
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
        /// Passes only if every checked item of functionName is satisfied by the master bank's
        /// buffers. An empty item list passes, and the first failing item ends the check.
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

                // AnyOne needs at least one buffer on the master bank. None is always satisfied.
                // Any other type fails the item.
                if (pi.BufferType == UsedBufferType.AnyOne)
                {
                    if (0 != bufferNameList.Count)
                        checkResult = true;
                }
                else if (pi.BufferType == UsedBufferType.Specific)
                {
                    // Each comma-separated name must match a buffer name exactly. "R,S" with
                    // buffers {S} fails on R.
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
        /// Sums the sizes of the listed files present under TargetProjectDirectory. Absent files
        /// count as zero bytes.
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
    }
}
