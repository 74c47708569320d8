/*
 * Keeps one PLDUserDataManager per bank number and sends buffer work to them. createUserDataTable
 * has to run first: it rebuilds the table from WorkflowManager.BankNumberList, and every lookup
 * then asserts that its bank is present. The "master" bank is the lowest key in the hardware bank
 * table. loadUserData reads the job setting file again and, for each bank, loads every named user
 * data file into a buffer whose size comes from the job's buffer setting, stopping at the first
 * missing file. The other methods use the same job setting for checksums and total file size, or
 * check the master bank's buffers against the checked program items of a function.
 */
using DorreVex;
using Ipe300Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace Ipe300ProgrammerSystem
{
    public class PLDInternalDataManager : InternalDataManager
    {
        /// <summary>
        /// Keyed by bank number; only createUserDataTable fills it, and it clears the table first.
        /// </summary>
        private Dictionary<int, PLDUserDataManager> _userDataManagerTable = new Dictionary<int, PLDUserDataManager>();

        public PLDInternalDataManager()
        {
        }

        public override UserDataManager getUserDataManager(int bankNumber)
        {
            // A missing bank fails the assert instead of falling back to another bank or returning
            // null.
            ErrorManager.assert(_userDataManagerTable.ContainsKey(bankNumber), string.Format("PLDInternalDataManager not exist. Bank number : {0}", bankNumber));
            return _userDataManagerTable[bankNumber];
        }

        public override UserDataManager getMasterUserDataManager()
        {
            // The master is the smallest hardware bank key, e.g. banks 2, 3 and 5 give 2; Min
            // throws if the bank table is empty.
            int masterBankNumber = WorkflowManager.HardwareManager.BankTable.Keys.Min();
            ErrorManager.assert(_userDataManagerTable.ContainsKey(masterBankNumber), "Master user data manager not exist");
            return _userDataManagerTable[masterBankNumber];
        }

        public override void createUserDataTable(JobSetting jobSetting, string projectFolderPath)
        {
            // Clearing first lets the table be rebuilt, since Dictionary.Add throws on a key that
            // is already present, including a bank number listed twice.
            _userDataManagerTable.Clear();
            foreach (int bankNumber in WorkflowManager.BankNumberList)
            {
                _userDataManagerTable.Add(bankNumber, new PLDUserDataManager(
                    bankNumber,
                    jobSetting.BufferSetting,
                    jobSetting.ResouceBufferSetting,
                    projectFolderPath));
            }
        }

        /// <summary>
        /// referenceJobUserDataPath picks the stored full path; otherwise TargetProjectDirectory
        /// and the file name are joined with no separator inserted. UserDataLoaded only becomes
        /// true if every file loads.
        /// </summary>
        public override LoadUserDataResult loadUserData(bool referenceJobUserDataPath)
        {
            // if load success, it will be true
            UserDataLoaded = false;
            JobSetting js = JobSetting.load(JobSettingFilePath);

            // Banks are the outer loop, so each bank gets its own buffer for every user data
            // entry, and file existence is checked again for each bank.
            foreach (UserDataManager dataManager in _userDataManagerTable.Values)
            {
                foreach (UserDataSetting us in js.UserDataList)
                {
                    // Entries without a file name have no data to load and are skipped.
                    if (string.IsNullOrEmpty(us.UserDataFileName))
                        continue;
                    string binFilePath = string.Empty;
                    if (referenceJobUserDataPath)
                        binFilePath = us.UserDataFilePath;
                    else
                        binFilePath = TargetProjectDirectory + us.UserDataFileName;

                    if (!File.Exists(binFilePath))
                    {
                        ErrorManager.write("File not found : " + binFilePath);
                        ErrorManager.write("User data is missing in SSD");
                        LogManager.write(String.Format("{0}\tLoad User Data : {1} missing !", DateTime.Now.ToString("HH:mm:ss"), binFilePath));
                        // Returns at the first missing file; buffers created earlier in the loop
                        // are not closed here, and UserDataLoaded stays false.
                        return LoadUserDataResult.FileMissing;
                    }
                    BufferSetting bufferSetting = js.BufferSetting;
                    BufferInfo bufferInfo = bufferSetting.getBufferInfo(us.BufferName);

                    ErrorManager.write("Begin load user data to RAM : " + binFilePath);
                    // The buffer length comes from the buffer setting, not from the file's size.
                    dataManager.createBuffer(us.BufferName, bufferInfo.LengthInByte, binFilePath);
                    ErrorManager.write("Finish load user data to RAM : " + binFilePath);
                }
            }
            UserDataLoaded = true;
            LogManager.write(String.Format("{0}\tLoad User Data successful !", DateTime.Now.ToString("HH:mm:ss")));
            return LoadUserDataResult.Successful;
        }


        /// <summary>
        /// Returns null when the job setting cannot be loaded. Unlike loadUserData, entries with an
        /// empty file name are included, and two entries with the same buffer name make Add throw.
        /// </summary>
        public override Dictionary<string, ulong> getChecksumTable()
        {
            Dictionary<string, ulong> res = new Dictionary<string, ulong>();
            JobSetting js = JobSetting.load(JobSettingFilePath);
            if (js == null) { return null; }
            foreach (UserDataSetting us in js.UserDataList)
                res.Add(us.BufferName, us.Checksum);
            return res;
        }

        public override void closeBuffer()
        {
            foreach (UserDataManager dataManager in _userDataManagerTable.Values)
            {
                dataManager.closeBuffer();
            }
        }

        /// <summary>
        /// check the selected page function need user data or not
        /// </summary>
        public override bool checkUserDataExist(string functionName)
        {
            bool result = false;
            int masterBankNumber = WorkflowManager.HardwareManager.BankTable.Keys.Min();
            ErrorManager.assert(_userDataManagerTable.ContainsKey(masterBankNumber), "Master user data manager not exist");
            // Only the master bank's buffer names are checked; other banks are assumed to match.
            List<string> bufferNameList = _userDataManagerTable[masterBankNumber].getBufferNameList();

            List<string> checkedItemNameList = ProjectManager.getCheckedFunctionItemNameList(functionName);
            // A function with no checked items needs no user data, so it passes.
            if (checkedItemNameList.Count == 0)
                return true;
            else
            {
                foreach (string itemName in checkedItemNameList)
                {
                    ProgramItem activeItem = ProjectManager.getProgramItem(itemName);
                    result = false;
                    // AnyOne passes if the master bank has at least one buffer.
                    if (activeItem.BufferType == UsedBufferType.AnyOne)
                    {
                        if (bufferNameList.Count != 0)
                            result = true;
                    }
                    else if (activeItem.BufferType == UsedBufferType.Specific)
                    {
                        // Each comma-separated name must exactly match a loaded buffer, with no
                        // trimming. For example, "A,B" with buffers {A} finds A, misses B, and
                        // fails.
                        string[] useArray = activeItem.UsedBufferName.Split(',');
                        for (int i = 0; i < useArray.Length; i++)
                        {
                            result = false;
                            foreach (string configHave in bufferNameList)
                            {
                                if (configHave == useArray[i])
                                    result = true;
                            }
                            if (!result)
                                break;
                        }
                    }
                    else if (activeItem.BufferType == UsedBufferType.None)
                    {
                        result = true;
                    }

                    // Stops at the first item that fails. A BufferType outside the three handled
                    // values leaves result false.
                    if (!result)
                        break;
                }
                return result;
            }
        }

        /// <summary>
        /// Sums the sizes of the files that exist under TargetProjectDirectory; missing files add
        /// 0, and stored full paths are not used.
        /// </summary>
        public override UInt64 getUserDataTotalLength()
        {
            UInt64 length = 0;
            JobSetting js = JobSetting.load(JobSettingFilePath);
            foreach (UserDataSetting us in js.UserDataList)
            {
                string userData = TargetProjectDirectory + us.UserDataFileName;
                if (File.Exists(userData))
                    length += (UInt64)new FileInfo(userData).Length;
            }
            return length;
        }

    }
}
