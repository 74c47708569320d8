/*
 * Keeps a project's internal data state and creates the data manager that matches a device buffer
 * group. loadDriver checks that the security file, project folder, single .750 driver and job
 * setting file exist, then loads the driver and applies the job settings to the current project
 * before the subclass builds its user data table. The modify and delete methods each load the job
 * setting file, change one part and save it back. Subclasses own the user data storage behind the
 * abstract members, and the totals and deletions here work through them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DorreVex;
using Ipe300Common;

namespace Ipe300ProgrammerSystem
{

    /// <summary>
    /// 該類別管理軟體的內部資料
    /// </summary>
    public abstract class InternalDataManager
    {
        /// <summary>
        /// Set to false when loadDriver starts and to true only after every step of it succeeds, so
        /// a failed load leaves it false.
        /// </summary>
        private bool _driverLoaded = false;
        private bool _userDataLoaded = false;
        private string _targetDirectory;
        private string _targetProjectDirectory;
        private ProjectManager _projectManager;
        private WorkflowManager _workflowManager;

        /// <summary>
        /// Each member below is implemented per buffer group by the subclass that
        /// getInternalDataManager returns.
        /// </summary>
        public abstract UserDataManager getUserDataManager(int bankNumber);
        public abstract UserDataManager getMasterUserDataManager();
        public abstract void createUserDataTable(JobSetting jobSetting, String projectFolderPath);
        public abstract LoadUserDataResult loadUserData(bool referenceJobUserDataPath);
        public abstract Dictionary<string, ulong> getChecksumTable();
        public abstract void closeBuffer();
        public abstract bool checkUserDataExist(string functionName);
        public abstract ulong getUserDataTotalLength();

        public ProjectManager ProjectManager
        {
            get { return _projectManager; }
            set { _projectManager = value; }
        }

        public WorkflowManager WorkflowManager
        {
            get { return _workflowManager; }
            set { _workflowManager = value; }
        }

        public String TargetDirectory
        {
            get { return _targetDirectory; }
            set { _targetDirectory = value; }
        }

        public String TargetProjectDirectory
        {
            get { return _targetProjectDirectory; }
            set { _targetProjectDirectory = value; }
        }

        public String JobSettingFilePath
        {
            // The path is built by plain string joining, so TargetProjectDirectory must already
            // end with a path separator.
            get { return TargetProjectDirectory + Ipe300Common.Properties.Settings.Default.JobSettingFileName; }
        }

        public bool DriverLoaded
        {
            get { return _driverLoaded; }
            set { _driverLoaded = value; }
        }

        public bool UserDataLoaded
        {
            get { return _userDataLoaded; }
            set { _userDataLoaded = value; }
        }


        ////////////////////////////////////////////////////////////////////////

        public static InternalDataManager getInternalDataManager(BufferGroup bufferGroup)
        {
            InternalDataManager internalDataManager = null;
            // NANDFLASH and GenericNAND share one manager type. Any group without a case throws,
            // so callers never get null back.
            switch (bufferGroup)
            {
                case BufferGroup.General:
                    internalDataManager = new GeneralInternalDataManager();
                    break;
                case BufferGroup.eMMC:
                    internalDataManager = new eMMCInternalDataManager();
                    break;
                case BufferGroup.NANDFLASH:
                case BufferGroup.GenericNAND:
                    internalDataManager = new NANDInternalDataManager();
                    break;
                case BufferGroup.Module:
                    internalDataManager = new ModuleInternalDataManager();
                    break;
                case BufferGroup.MultiSubBuffer: // define in Project delivery file
                    internalDataManager = new MultiSubBufferInternalDataManager();
                    break;
                case BufferGroup.PLD:
                    internalDataManager = new PLDInternalDataManager();
                    break;
                default:
                    throw new Exception("Device group not supported");
            }
            return internalDataManager;
        }

        /// <summary>
        /// 根據工作檔的設定，配置韌體資料buffer
        /// </summary>
        /// <returns></returns>
        public LoadProjectResult loadDriver()
        {
            _driverLoaded = false;
            ErrorManager.write("Begin load project...");
            ErrorManager.write("Checking files...");
            String projectFolerPath = TargetProjectDirectory; //e.g. project/
            // The security file is looked up under the target directory, not under the project
            // folder.
            String securityFilePath = _targetDirectory + Ipe300Common.Properties.Settings.Default.SecurityFileName; //e.g. project/security.dat
            if (!File.Exists(securityFilePath))
            {
                ErrorManager.write("File not found : Authorization.dat");
                return LoadProjectResult.FAIL_SYSTEM;
            }
            if (!Directory.Exists(projectFolerPath))
            {
                ErrorManager.write("Project not exist : project folder not exist");
                return LoadProjectResult.FAIL_SYSTEM;
            }
            // Only the top level of the project folder is searched. More than one match trips the
            // assert, and no match returns FAIL_LOAD_IPE.
            string[] driverPaths = Directory.GetFiles(projectFolerPath, "*.750");
            ErrorManager.assert(driverPaths.Length <= 1, "Multiple driver file found !!!");
            string driverPath = null;
            if (driverPaths.Length == 1) driverPath = driverPaths[0];
            else
            {
                ErrorManager.write("File not found : driver.750");
                return LoadProjectResult.FAIL_LOAD_IPE;
            }
            // The checks run in a fixed order before the driver is loaded: security file, project
            // folder, driver file, then job setting file. The first one missing decides the
            // result.
            if (!File.Exists(JobSettingFilePath))
            {
                ErrorManager.write("File not found : JobSetting.xml");
                return LoadProjectResult.FAIL_SYSTEM;
            }
            ErrorManager.write("Load driver...");
            LoadProjectResult loadDriverResult = _projectManager.loadDriver(driverPath);
            // A driver load that does not succeed hands its own result straight back to the
            // caller, and the job settings are not applied.
            if (loadDriverResult != LoadProjectResult.Successful) return loadDriverResult;
            JobSetting jobSetting = JobSetting.load(JobSettingFilePath);
            if (jobSetting == null)
            {
                ErrorManager.write("Load JobSetting.xml fail...");
                return LoadProjectResult.FAIL_LOAD_IPE;
            }
            // Each function item's enable flag from the job file is passed to the project manager,
            // keyed by function name and item name.
            foreach (JobFunctionItemSetting jobFunctionItemSetting in jobSetting.FunctionItemSettingList)
            {
                _projectManager.setFunctionItemEnable(jobFunctionItemSetting.FunctionName, jobFunctionItemSetting.ItemName, jobFunctionItemSetting.Enable);
            }
            _projectManager.CurrentProject.BlockGridCollectionSetting.BlockGridSettingList = jobSetting.SectorSetting;
            Dictionary<string, int> variableSettingTable = new Dictionary<string, int>();
            // Dictionary.Add throws ArgumentException if two variable settings share a name, which
            // ends the load before _driverLoaded is set.
            foreach (VariableSetting variableSetting in jobSetting.VariableSettingList) variableSettingTable.Add(variableSetting.VariableName, variableSetting.Value);
            // The subclass builds its user data from the job setting and the project folder. This
            // call runs before the variable table is assigned to the project's config.
            createUserDataTable(jobSetting, projectFolerPath);
            _projectManager.CurrentProject.ConfigSetting.VariableSettingTable = variableSettingTable;
            _driverLoaded = true;
            return LoadProjectResult.Successful;
        }

        /// <summary>
        /// 取得User Data區總和檢查碼
        /// </summary>
        /// <returns></returns>
        public ulong getTotalChecksum()
        {
            // The checksums are added in a ulong, and in C#'s default unchecked context the sum
            // wraps at 2^64. For example, values 10 and 20 give 30, and an empty table gives 0.
            ulong checksum = 0;
            foreach (ulong userDataChecksum in getChecksumTable().Values)
            {
                checksum += userDataChecksum;
            }
            return checksum;
        }

        /// <summary>
        /// 新增User data設定
        /// </summary>
        /// <param name="newUserDataSettingList">要加入的User data設定</param>
        public void modifyUserDataSetting(List<UserDataSetting> newUserDataSettingList)
        {
            // Replaces the whole user data list rather than merging into it, then writes the job
            // file back to the same path.
            JobSetting jobSetting = JobSetting.load(JobSettingFilePath);
            ErrorManager.assert(jobSetting != null, "Job file not found!");
            jobSetting.UserDataList = newUserDataSettingList;
            JobSetting.save(jobSetting, JobSettingFilePath);
        }

        public void addUserDataSetting(UserDataSetting userDataSetting)
        {
            JobSetting jobSetting = JobSetting.load(JobSettingFilePath);
        }

        public void modifyBufferSetting(BufferSetting newBufferSetting)
        {
            // Replaces the whole buffer setting with the one passed in and saves the job file to
            // the same path.
            JobSetting jobSetting = JobSetting.load(JobSettingFilePath);
            ErrorManager.assert(jobSetting != null, "Job file not found!");
            jobSetting.BufferSetting = newBufferSetting;
            JobSetting.save(jobSetting, JobSettingFilePath);
        }

        public void modifyNeedToReassemble(bool result)
        {
            // Stores the flag in the job file through the same load, change and save steps.
            JobSetting jobSetting = JobSetting.load(JobSettingFilePath);
            ErrorManager.assert(jobSetting != null, "Job file not found!");
            jobSetting.NeedToReassemble = result;
            JobSetting.save(jobSetting, JobSettingFilePath);
        }


        /// <summary>
        /// 刪除現有專案
        /// </summary>
        internal void deleteProject()
        {
            // The security file and the download project folder both sit under the target
            // directory. The folder is deleted recursively and only if it exists.
            String securityFilePath = _targetDirectory + Ipe300Common.Properties.Settings.Default.SecurityFileName; //e.g. ../project/security.dat
            String projectFolderPath = _targetDirectory + Ipe300Common.Properties.Settings.Default.DownloadProjectFolder;
            // File.Delete does not throw when the file is absent, so a missing security file does
            // not stop the folder from being removed.
            File.Delete(securityFilePath);
            if (Directory.Exists(projectFolderPath)) Directory.Delete(projectFolderPath, true);
        }

        /// <summary>
        /// 刪除User Data
        /// </summary>
        /// <returns></returns>
        public void deleteUserData()
        {
            JobSetting jobSetting = JobSetting.load(JobSettingFilePath);
            // For each user data entry, the file on disk is deleted if it is there, and then the
            // entry's name and checksum are cleared either way.
            foreach (UserDataSetting userDataSetting in jobSetting.UserDataList)
            {
                String userDataFilePath = TargetProjectDirectory + userDataSetting.UserDataFileName;
                if (File.Exists(userDataFilePath))
                {
                    //清除檔案
                    File.Delete(userDataFilePath);
                }
                userDataSetting.UserDataFileName = null;
                userDataSetting.Checksum = 0;
            }
            // Saving the job file afterwards means the cleared names and checksums persist, so
            // later loads no longer point at the deleted files.
            JobSetting.save(jobSetting, JobSettingFilePath);
        }

        public override String ToString()
        {
            // Returns the same fixed text for every subclass.
            return "InternalDataManager";
        }
    }
}
