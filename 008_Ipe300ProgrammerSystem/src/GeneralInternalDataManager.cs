/*
 * Keeps one GeneralUserDataManager per bank and feeds them from the job setting file.
 * createUserDataTable builds a fresh manager for every bank in WorkflowManager.BankNumberList, and
 * loadUserData then reads each listed user data file into a RAM buffer on every one of those
 * managers. The master bank is the lowest key in HardwareManager.BankTable. Its manager alone
 * answers checkUserDataExist, which compares the buffers that a function's checked program items
 * need against that bank's buffer names. getChecksumTable and getUserDataTotalLength reread the
 * job setting file on each call rather than using the table. createUserDataTable must run before
 * the other calls, because they read or assert on the table it fills.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DorreVex;
using Ipe300Common;
using Ipe300DriverLibrary;

namespace Ipe300ProgrammerSystem
{
    public class GeneralInternalDataManager : InternalDataManager
    {
        /// <summary>
        /// Maps a bank number to its manager. Only createUserDataTable clears and refills it, so
        /// the table stays empty until that method runs.
        /// </summary>
        private Dictionary<Int32, GeneralUserDataManager> _userDataManagerTable = new Dictionary<Int32, GeneralUserDataManager>();

        public GeneralInternalDataManager()
        { }


        public override UserDataManager getUserDataManager(Int32 bankNumber)
        {
            // The indexer below would throw KeyNotFoundException for an unknown bank, so the
            // assert reports the missing bank number first.
            ErrorManager.assert
            (
                _userDataManagerTable.ContainsKey(bankNumber),
                String.Format("GeneralUserDataManager not exist. Bank number : {0}", bankNumber)
            );

            return _userDataManagerTable[bankNumber];
        }


        public override UserDataManager getMasterUserDataManager()
        {
            // The master is the smallest bank key: keys {3, 1, 2} give 1. Min throws
            // InvalidOperationException if BankTable has no keys. BankTable is a different source
            // from the BankNumberList that filled the table, so the assert checks that the master
            // actually got a manager.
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
            // Clearing first lets a new job replace every manager. Add throws if BankNumberList
            // repeats a bank number.
            _userDataManagerTable.Clear();
            foreach (Int32 bn in this.WorkflowManager.BankNumberList)
                _userDataManagerTable.Add
                (
                    bn,
                    new GeneralUserDataManager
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
            // The flag is reset so that a failed load leaves it false. It becomes true only after
            // every bank and every file has been processed.
            UserDataLoaded = false;

            JobSetting jobSetting = JobSetting.load(JobSettingFilePath);

            // Banks form the outer loop and files the inner loop. With 2 banks and 3 files,
            // createBuffer runs 6 times, and each bank gets its own buffer built from the same
            // file.
            foreach (UserDataManager udManager in _userDataManagerTable.Values)
            {
                foreach (UserDataSetting udSetting in jobSetting.UserDataList)
                {
                    // An entry with no file name is skipped rather than reported as missing.
                    if (String.IsNullOrEmpty(udSetting.UserDataFileName))
                    {
                        continue;
                    }

                    String filePath = String.Empty;
                    // When true, the full path stored in the job setting is used. When false,
                    // TargetProjectDirectory and the bare file name are joined by plain
                    // concatenation, with no separator added.
                    if (referenceJobUserDataPath)
                        filePath = udSetting.UserDataFilePath;
                    else
                        filePath = TargetProjectDirectory + udSetting.UserDataFileName;
                    
                    // The first missing file ends the whole load with FileMissing. Buffers already
                    // created for earlier files or banks are left in place.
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
                    // The buffer length comes from the buffer setting entry named by the user data
                    // setting, not from the size of the file.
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
            // The table is built fresh from the job file and keyed by buffer name, so two entries
            // naming the same buffer make Add throw.
            Dictionary<String, UInt64> tempTable = new Dictionary<String, UInt64>();

            JobSetting tempJobSetting = JobSetting.load(JobSettingFilePath);

            // If loading the job setting yields null, the method returns null rather than an empty
            // table.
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
        /// Returns true when every checked item of functionName can be served by buffers on the
        /// master bank. An empty item list passes at once. Items are checked in order, and the
        /// first item that fails ends the loop with false.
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

                // AnyOne passes if the master bank has at least one buffer. None always passes.
                // Any other buffer type leaves the result false.
                if (pi.BufferType == UsedBufferType.AnyOne)
                {
                    if (0 != bufferNameList.Count)
                        checkResult = true;
                }
                else if (pi.BufferType == UsedBufferType.Specific)
                {
                    // Specific items list buffer names separated by commas, and each name needs an
                    // exact match. For example, "A,B" checked against buffers {A} finds A, misses
                    // B and fails. Split does not trim spaces, so "A, B" looks for " B".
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
        /// Adds up the on-disk sizes of the listed files under TargetProjectDirectory. A file that
        /// is absent adds nothing, and UserDataFilePath is never consulted here.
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
