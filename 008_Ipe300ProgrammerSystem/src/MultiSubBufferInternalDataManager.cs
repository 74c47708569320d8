/*
 * Holds a MultiSubBufferUserDataManager per bank and loads the user data files into whole buffers
 * plus their sub-buffers. createUserDataTable builds the per-bank table from
 * WorkflowManager.BankNumberList. loadUserData then creates, for every bank and every listed file,
 * one buffer for the whole entry and one sub-buffer per SubBufferInfo at its start offset in the
 * same file. The master bank, the lowest key of HardwareManager.BankTable, is the only one that
 * checkUserDataExist looks at. Checksums and the total length are read from the job setting file
 * on demand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorreVex;
using Ipe300Common;
using Ipe300DriverLibrary;
using System.IO;

namespace Ipe300ProgrammerSystem
{
    public class MultiSubBufferInternalDataManager : InternalDataManager
    {
        /// <summary>
        /// Maps a bank number to its manager. createUserDataTable fills it, and every other method
        /// expects that to have happened.
        /// </summary>
        private Dictionary<Int32, MultiSubBufferUserDataManager> _userDataManagerTable = new Dictionary<Int32, MultiSubBufferUserDataManager>();

        public MultiSubBufferInternalDataManager()
        { }


        public override UserDataManager getUserDataManager(Int32 bankNumber)
        {
            // Reports an unknown bank before the indexer can throw KeyNotFoundException.
            ErrorManager.assert
            (
                _userDataManagerTable.ContainsKey(bankNumber),
                String.Format("MultiSubBufferInternalDataManager not exist. Bank number : {0}", bankNumber)
            );

            return _userDataManagerTable[bankNumber];
        }


        public override UserDataManager getMasterUserDataManager()
        {
            // The smallest BankTable key is the master: keys {1, 0} give 0. Min throws if
            // BankTable has no keys.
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
            // Rebuilt from scratch for each job. Add throws on a bank number listed twice.
            _userDataManagerTable.Clear();
            foreach (Int32 bn in this.WorkflowManager.BankNumberList)
                _userDataManagerTable.Add
                (
                    bn,
                    new MultiSubBufferUserDataManager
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
            // Stays false unless the loop finishes for every bank and file.
            UserDataLoaded = false;

            JobSetting jobSetting = JobSetting.load(JobSettingFilePath);

            // Loops over banks, then over every user data entry, so each bank ends up with its own
            // copy of every buffer and sub-buffer.
            foreach (MultiSubBufferUserDataManager udManager in _userDataManagerTable.Values)
            {
                foreach (UserDataSetting udSetting in jobSetting.UserDataList)
                {
                    // Entries that name no file are skipped.
                    if (String.IsNullOrEmpty(udSetting.UserDataFileName))
                    {
                        continue;
                    }

                    String filePath = String.Empty;
                    // Either the stored full path or TargetProjectDirectory concatenated directly
                    // with the file name.
                    if (referenceJobUserDataPath)
                        filePath = udSetting.UserDataFilePath;
                    else
                        filePath = TargetProjectDirectory + udSetting.UserDataFileName;
                    
                    // The first missing file returns FileMissing for the whole load. Work already
                    // done on earlier banks is kept.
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
                    // The cast requires this buffer's setting entry to be a MultiSubBufferInfo;
                    // any other BufferInfo type makes it throw InvalidCastException.
                    MultiSubBufferInfo bufferInfo = (MultiSubBufferInfo)bufferSetting.getBufferInfo(udSetting.BufferName);
                    
                    List<SubBufferInfo> SubBufferInfoList = bufferInfo.SubBufferInfoList;

                    ErrorManager.write("Begin load user data to RAM : " + filePath);
                    // The whole buffer is registered under bufferInfo.Name, the name found in the
                    // buffer setting, and not under the user data entry's BufferName.
                    udManager.createBuffer(bufferInfo.Name, bufferInfo.LengthInByte, filePath);
                    foreach (SubBufferInfo subBufferInfo in SubBufferInfoList)
                    {
                        // BufferEnd is inclusive, hence the +1. For example, start 0x100 and end
                        // 0x1FF give 0x100, which is 256 bytes.
                        UInt64 SubBufferSize = (UInt64)(subBufferInfo.BufferEnd - subBufferInfo.BufferStart + 1);
                        // Each sub-buffer reads from the same file, beginning at its own
                        // BufferStart offset.
                        udManager.creatSubBuffer(subBufferInfo.Name, SubBufferSize, filePath, subBufferInfo.BufferStart);
                    }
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
            // Maps buffer name to the checksum stored in the job setting. A duplicate buffer name
            // makes Add throw.
            Dictionary<String, UInt64> tempTable = new Dictionary<String, UInt64>();

            JobSetting tempJobSetting = JobSetting.load(JobSettingFilePath);

            // A null job setting gives a null table, not an empty one.
            if (tempJobSetting == null)
                return null;

            foreach (UserDataSetting tempSetting in tempJobSetting.UserDataList)
                tempTable.Add(tempSetting.BufferName, tempSetting.Checksum);

            return tempTable;
        }

        public override void closeBuffer()
        {
            // Closes each bank's buffers in turn. An empty table does nothing.
            foreach (MultiSubBufferUserDataManager udManager in _userDataManagerTable.Values)
            {
                udManager.closeBuffer();
            }
        }

        /// <summary>
        /// True when every checked item of functionName is served by master bank buffers, and also
        /// when there are no checked items. The loop stops at the first item that fails.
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

                // AnyOne passes when at least one buffer exists. None always passes. Other types
                // fail.
                if (pi.BufferType == UsedBufferType.AnyOne)
                {
                    if (0 != bufferNameList.Count)
                        checkResult = true;
                }
                else if (pi.BufferType == UsedBufferType.Specific)
                {
                    // Needs an exact match for every comma-separated name. With "M,N" and buffers
                    // {M}, N is missing and the item fails. Spaces are not trimmed.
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
        /// Total size in bytes of the listed files that exist under TargetProjectDirectory. Missing
        /// files add zero.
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
