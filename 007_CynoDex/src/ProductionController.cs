/*
 * Loads a production setup for a device programmer, either from a single driver file (enter) or
 * from an extracted job archive (enterJobFile), and then exposes editing and user-data operations
 * on the loaded project. Both load paths ask the project manager to load the driver, then call
 * initializeModel to rebuild the buffer-manager collection and share it with the job manager, and
 * then have the script manager build the script. The job path also restores buffer, function-item,
 * sector, variable, part-number and programmer settings from the job's settings file, and can
 * import user data into buffers. Most other public methods forward to the job manager or to the
 * buffer-manager collection. The load mode is also mirrored into a global runtime flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorreVex;
using Ipe300Common;
using Ipe300Common.SerialNumber;
using Ipe300ProgrammerSystem;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;
using System.Data.SQLite;

namespace CynoDex
{
    /// <summary>
    /// Only the programmer controller comes in through the constructor; the project, job, script
    /// and current-driver managers are assigned through properties and are used without null
    /// checks, so they must be set before enter or enterJobFile runs.
    /// </summary>
    public class ProductionController
    {
        private ProgrammerController _programmerController;
        private ProjectManager _projectManager;
        private CalculateCheckCode _checkCode;
        private BufferManagerCollection _bufferManagerCollection;
        private ProductionScriptManager _productionScriptManger;
        private ProductionJobManager _jobManager;
        private CurrentDriverManager _currentDriverManager;
        /// <summary>
        /// Exposed through a read-only property and a separate write-only property; nothing else in
        /// this class reads or changes it.
        /// </summary>
        private BindingList<string> _functionNamelist;

        public BindingList<string> FunctionNamelist
        {
            get { return _functionNamelist; }
        }
        /// <summary>
        /// Write-only counterpart of FunctionNamelist, under its own name so the getter property
        /// has no setter.
        /// </summary>
        public BindingList<string> setFunctionNamelist
        {
            set { _functionNamelist = value; }
        }

        public ProgrammerController ProgrammerController
        {
            get { return _programmerController; }
            set { _programmerController = value; }
        }

        public ProductionJobManager JobManager
        {
            get { return _jobManager; }
            set { _jobManager = value; }
        }
        public ProjectManager ProjectManager
        {
            get { return _projectManager; }
            set { _projectManager = value; }
        }
        public CalculateCheckCode CheckCode
        {
            get { return _checkCode; }
            set { _checkCode = value; }
        }
        public BufferManagerCollection BufferManagerCollection
        {
            get { return _bufferManagerCollection; }
            set { _bufferManagerCollection = value; }
        }
        public ProductionScriptManager ProductionScriptManager
        {
            get { return _productionScriptManger; }
            set { _productionScriptManger = value; }
        }

        public CurrentDriverManager CurrentDriverManager
        {
            get { return _currentDriverManager; }
            set { _currentDriverManager = value; }
        }

        /// <summary>
        /// The setter keeps the local field and the global runtime flag in step; enter and
        /// enterJobFile write both directly rather than going through this setter.
        /// </summary>
        public bool IsLoadJobFile
        {
            get
            {
                return _isLoadJobFile;
            }
            set
            {
                _isLoadJobFile = value;
                RunTimeInfo.CONDITION_FLAGS.IsLoadJobFile = value;
            }
        }

        private bool _isLoadJobFile = false;

        public ProductionController(ProgrammerController programmerController)
        {
            _programmerController = programmerController;
        }

        /// <summary>
        /// Clears job mode in both places before loading, so anything reading the global flag
        /// during the load sees driver mode. A non-successful load result is returned as is and the
        /// model is left untouched.
        /// </summary>
        public LoadProjectResult enter(string driverFullPath)
        {
            _isLoadJobFile = false;
            RunTimeInfo.CONDITION_FLAGS.IsLoadJobFile = _isLoadJobFile;

            LoadProjectResult _loadProjectResult = _projectManager.loadDriver(driverFullPath);
            if (_loadProjectResult == LoadProjectResult.Successful)
            {
                initializeModel();
                // Runs after initializeModel, so the script is built once the buffer collection
                // has already been replaced. A build failure changes the result to
                // BUILD_SCRIPT_ERROR, but the programmer setting below is still reset.
                if (!_productionScriptManger.buildScript())
                    _loadProjectResult = LoadProjectResult.BUILD_SCRIPT_ERROR;
                // A fresh default ProgrammerSetting replaces any setting left over from a job
                // loaded earlier.
                _jobManager.ProgrammerSetting = new ProgrammerSetting();
            }
            return _loadProjectResult;
        }

        /// <summary>
        /// Returns true only when all of these hold: extraction was not cancelled, the project
        /// folder exists and holds at least one driver file, the driver loads, the user accepts any
        /// version warning, the job setting loads and the script builds. isSetUserData decides
        /// whether the user-data files listed in the job are imported into their buffers.
        /// </summary>
        public bool enterJobFile(string jobFilePath, bool isSetUserData)
        {
            _isLoadJobFile = true;
            RunTimeInfo.CONDITION_FLAGS.IsLoadJobFile = _isLoadJobFile;

            // The progress form is created before extraction starts and is shown modally only
            // after loadJobFile returns. Cancelled is read only once that dialog has closed.
            LoadJobFileForm progressIndicator = new LoadJobFileForm(this);

            _jobManager.loadJobFile(jobFilePath); // extract jobFile

            progressIndicator.ShowDialog();
            progressIndicator.Close();

            // On either early return the job flag stays set to true even though nothing was
            // loaded.
            if (_jobManager.Cancelled)
                return false;
            else if (!(Directory.Exists(IpeInfo.CurrentProjectFolderPath)))
                return false;

            // Matches files by the extension from the application settings. For example, an
            // extension ".x" gives the pattern "*.x".
            string[] _driverFiles = 
                Directory.GetFiles(IpeInfo.CurrentProjectFolderPath, "*" + Ipe300Common.Properties.Settings.Default.ProgramDriverExtension);
                      
            if (_driverFiles.Length == 0)
                return false;
            else
            {
                // With more than one match the assertion fires, and the first entry returned by
                // GetFiles is the one loaded.
                ErrorManager.assert(_driverFiles.Length == 1, "Multiple driver file in JobFile !!!");

                string driverPath = _driverFiles[0]; 
                LoadProjectResult _loadProjectResult = _projectManager.loadDriver(driverPath, false);

                if (_loadProjectResult != LoadProjectResult.Successful)
                    return false;
                else
                {
                    // Builds a separate DriverManager over the installed driver folder, used only
                    // to compare the installed version of this driver with the version recorded in
                    // the job.
                    DriverManager dm = new DriverManager();
                    dm.setDriverFolderPath(true);
                    dm.initialize();
                    BindingList<DriverInfo> lstDriver = dm.BindingDriverList;
                    foreach (DriverInfo _driver in lstDriver)
                    {
                        if (_driver.FileName == Path.GetFileName(_projectManager.CurrentProject.DriverFilePath))
                        {
                            Version _loadVersion = _driver.CurrentVersion;
                            Version _jobVersion = _projectManager.CurrentProject.ProjectTable.ProjectVersion;
                            // A prompt appears only when the installed version is newer than the
                            // job's version; equal or older versions pass without a prompt. For
                            // example, installed 1.2 against job 1.1 prompts, while 1.1 against
                            // 1.2 does not.
                            if (_loadVersion > _jobVersion)
                            {
                                string _msg = "Jobfile's Driver version is lower than Driver you've Installed !!!\n";
                                _msg += "\n";
                                _msg += "ALL-300G Installed Driver Version = " + _loadVersion.ToString() + "\n";
                                _msg += "Jobfile:[ " + Path.GetFileName(jobFilePath) + " ]'s Driver Version = " + _jobVersion.ToString() + "\n";
                                _msg += "\n";
                                _msg += "Do you still want to continue?";
                                DialogResult _result = MessageBox.Show(_msg,"Driver Version Warning !!!",
                                                                     MessageBoxButtons.YesNo,MessageBoxIcon.Exclamation);
                                if (_result == DialogResult.Yes)
                                {
                                    // Yes ends the scan and the load continues; No aborts the load
                                    // with false.
                                    break;
                                }
                                else if (_result == DialogResult.No)
                                {
                                    return false;
                                }
                            }
                        }
                    }
                    // load job setting
                    JobSetting _jobSetting = JobSetting.load(IpeInfo.CurrentProjectFolderPath + Ipe300Common.Properties.Settings.Default.JobSettingFileName);
                    // A settings file that is missing or fails to load ends the load with false.
                    if (_jobSetting == null)
                        return false;
                    // These values are copied before initializeModel rebuilds the buffer managers
                    // and before the function items are enabled.
                    _projectManager.CurrentProject.BufferSetting = _jobSetting.BufferSetting;
                    _jobManager.EditJob = _jobSetting.EditJob;
                    _jobManager.EditJobPassword = _jobSetting.EditJobPassword;

                    initializeModel();

                    // Restores each saved enabled or disabled state, addressed by function name
                    // and item name.
                    foreach (JobFunctionItemSetting _jobFunctionItemSetting in _jobSetting.FunctionItemSettingList)
                    {
                        _projectManager.setFunctionItemEnable(_jobFunctionItemSetting.FunctionName,
                                                            _jobFunctionItemSetting.ItemName,
                                                            _jobFunctionItemSetting.Enable);
                    }

                    if (isSetUserData)
                    {
                        foreach (UserDataSetting _userDataSetting in _jobSetting.UserDataList)
                        {
                            // Entries without a file name are skipped. Files of zero length are
                            // also skipped at the Length check, before setUserData runs, so no
                            // check-code dialog is shown for them.
                            if (!String.IsNullOrEmpty(_userDataSetting.UserDataFileName))
                            {
                                // The form is constructed before the zero-length check; for a
                                // skipped file it is never shown.
                                CalculateCheckCodeForm _progressIdentify = new CalculateCheckCodeForm(this, _userDataSetting.BufferName);
                                string _userDataFilePath = IpeInfo.CurrentProjectFolderPath + _userDataSetting.UserDataFileName;
                                
                                FileInfo _fiUserData = new FileInfo(_userDataFilePath);
                                if (_fiUserData.Length == 0) continue;
                                
                                // Imports the data through the overload that passes true for the
                                // third flag. The check-code dialog is then shown modally with
                                // Cancel hidden, so this step cannot be abandoned from the dialog.
                                setUserData(_userDataSetting.BufferName, _userDataFilePath);
                                _progressIdentify.btnCancel.Visible = false;
                                _progressIdentify.ShowDialog();
                                _progressIdentify.Close();

                            }
                        }
                    }

                    // load Sector tree node
                    _projectManager.CurrentProject.BlockGridCollectionSetting.BlockGridSettingList = _jobSetting.SectorSetting;

                    // load pre-blank Item's variable
                    foreach (VariableSetting _variableSetting in _jobSetting.VariableSettingList)
                    {
                        // Job variables are added to the table, not merged into it; a name that is
                        // already present trips the assertion before Add runs.
                        ErrorManager.assert(!_projectManager.CurrentProject.ConfigSetting.VariableSettingTable.ContainsKey(_variableSetting.VariableName),
                            "Duplicated variable name when load job setting");
                        _projectManager.CurrentProject.ConfigSetting.VariableSettingTable.Add(_variableSetting.VariableName, _variableSetting.Value);
                    }

                    _currentDriverManager.CurrnetDriver.PartNumberInfo = _jobSetting.PartNumberInfo;

                    // The script is built only after every setting above has been restored.
                    if (!_productionScriptManger.buildScript())
                        return false;

                    _jobManager.JobGuid = _jobSetting.JobGuid;

                    // Writes "_original" baseline copies of the job setting and, when it exists,
                    // of DriverSetting.xml into the project folder, alongside the working files.
                    _jobManager.saveJobliteSetting(IpeInfo.CurrentProjectFolderPath + "JobSetting_original.xml");
                    if (File.Exists(IpeInfo.CurrentProjectFolderPath + "DriverSetting.xml"))
                        File.Copy(IpeInfo.CurrentProjectFolderPath + "DriverSetting.xml", IpeInfo.CurrentProjectFolderPath + "DriverSetting_original.xml");

                    RunTimeInfo.CONDITION_FLAGS.ChecksumOnlySourceFile = _jobSetting.ChecksumOnlySourceFile;

                    // Jobs without a stored programmer setting fall back to a default one, as in
                    // enter.
                    if (_jobSetting.ProgrammerSetting != null)
                        _jobManager.ProgrammerSetting = _jobSetting.ProgrammerSetting;
                    else
                        _jobManager.ProgrammerSetting = new ProgrammerSetting();

                    // Cancelled is checked again at the end, so a cancel raised during the later
                    // steps also makes the load fail.
                    if (_jobManager.Cancelled)
                        return false;
                    
                    return true;
                }
            }
        }
        /// <summary>
        /// Replaces the buffer-manager collection with one built for the current project's buffer
        /// group and initializes it with this controller and the programmer controller. The same
        /// instance is then given to the job manager, so both work on the same buffers. A project
        /// must already be loaded.
        /// </summary>
        private void initializeModel()
        {
            // Build Buffer Manager by buffer group
            _bufferManagerCollection = BufferManagerCollection.getBufferManagerCollection(_projectManager.CurrentProject.ProjectTable.BufferGroup);
            _bufferManagerCollection.initialize(this, ProgrammerController);

            _jobManager.BufferManagerCollection = _bufferManagerCollection;
        }

        /// <summary>
        /// Looks up the driver database file in the job manager's driver folder. A missing file
        /// gives OTHER_ERROR. Any exception while opening, querying or parsing a version gives
        /// DATABASE_ERROR and writes the query and the exception message to the error log.
        /// </summary>
        public LoadProjectResult checkBlackList()
        {
            string _blackListName = "300G2DriverDatabase.dat";
            string _filePath = _jobManager.DriverManager.DriverFolderPath + _blackListName;
            string query = "SELECT TA002, TA003, TA005 FROM HLDVTA";
            LoadProjectResult _result = LoadProjectResult.Successful;
            if (!File.Exists(_filePath))
            {
                _result = LoadProjectResult.OTHER_ERROR;
                return _result;
            }
            using (SQLiteConnection _databaseConnection = new SQLiteConnection(("Data source=" + _filePath)))
            {
                using (SQLiteCommand _databaseCommand = _databaseConnection.CreateCommand())
                {
                    try
                    {
                        _databaseConnection.SetPassword("<DATABASE_PASSWORD>");
                        _databaseConnection.Open();
                        _databaseCommand.CommandText = query;
                        using (SQLiteDataReader reader = _databaseCommand.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                if (Path.GetFileName(_projectManager.CurrentProject.DriverFilePath) == (string.Format("{0}@{1}.300G", reader["TA002"].ToString(), reader["TA003"].ToString())))
                                {
                                    Version _blackDriverVersion = new Version(reader["TA005"].ToString());
                                    Version _currentVersion = _projectManager.CurrentProject.ProjectTable.ProjectVersion;
                                    // A matching row blocks the driver only when the project
                                    // version is below TA005. For example, with TA005 "2.0.0",
                                    // project version 1.5.0 gives BLACK_LIST, while 2.0.0 stays
                                    // Successful.
                                    if (_currentVersion < _blackDriverVersion)
                                    {
                                        _result = LoadProjectResult.BLACK_LIST;                                       
                                        // The first blocking row ends the scan; rows that match
                                        // but do not block are passed over.
                                        break;
                                    }                                                        
                                }
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        _result = LoadProjectResult.DATABASE_ERROR;
                        ErrorManager.write("Database Query Error...");
                        ErrorManager.write(query);
                        ErrorManager.write(exception.Message);
                    }
                }
            }
            return _result;
        }

        /// <summary>
        /// Opens the editor for an item according to its type. An SN item opens only when the V2_1
        /// serial-number flag is set; SN without that flag, and other types, do nothing.
        /// </summary>
        public void scriptButtonClick(string itemName, 
            ItemType itemType, string script, string _functionName, ProgrammerController _programmerController)
        {
            List<string> activeItemNameList = ProjectManager.getCheckedFunctionItemNameList(_functionName);
            bool disableItem = RunTimeInfo.CONDITION_FLAGS.LockUI;
            // The item opens read-only when the UI is locked globally or when the item is not
            // checked in its function. For example, LockUI false with an unchecked item gives
            // disableItem true.
            if (!disableItem) disableItem = !activeItemNameList.Contains(itemName);
            if (itemType == ItemType.Config)
            {
                // For a config item, the script string is the name of a registered form. Every
                // control on it is then either force-disabled or force-enabled.
                ErrorManager.assert(ProductionScriptManager.containForm(script), "Config form not found");
                SdForm configform = ProductionScriptManager.getForm(script);
                if (disableItem)
                    RunTimeInfo.setControlLock(configform, null, new List<string>() { "***ForceDisableALL***" }, null);
                else
                    RunTimeInfo.setControlLock(configform, new List<string>() { "***ForceEnableALL***" }, null, null);

                configform.StartPosition = FormStartPosition.CenterScreen;
                configform.ShowDialog();
            }
            else if (itemType == ItemType.BlockGrid)
            {
                ErrorManager.assert(ProjectManager.CurrentProject.BlockGridCollectionSetting.contains(script), "Block grid not found");
                BlockGridSetting bgconfig = ProjectManager.CurrentProject.BlockGridCollectionSetting[script];
                BlockGridForm bgform = new BlockGridForm(bgconfig, false);
                if (disableItem)
                {
                    // When read-only, the Previous and Next buttons stay usable so the user can
                    // still page through, while the pre-blank and grid panels are locked.
                    RunTimeInfo.setControlLock(bgform, new List<string>() { "btnPrevious", "btnNext" }, new List<string>() { "pnlPreBlankCheck", "pnlBlockGrid" }, null);
                }
                bgform.Text = bgconfig.Name;
                bgform.StartPosition = FormStartPosition.CenterScreen;
                bgform.ShowDialog();
                bgform.Close();
            }
            else if (itemType == ItemType.Custom)
            {
                // This uses the _programmerController parameter, which hides the field of the same
                // name inside this method; the same holds for the SNManager lines below.
                _programmerController.getCustomFormMethod(itemName, "", disableItem);
            }
            else if (itemType == ItemType.SN && RunTimeInfo.CONDITION_FLAGS.SerialNumber_TreatingV2_1)
            {
                // The project keeps one serial-number setting; OK stores it and sets the
                // programmer's manager up from it.
                List<SerialNumberSetting> settingList = ProjectManager.CurrentProject.SerialNumberSettingList;
                // The project keeps at most one serial-number setting; a null or empty list starts
                // from a default setting.
                SerialNumberSetting setting = (settingList != null && settingList.Count > 0) ? settingList[0] : new SerialNumberSetting();
                // The last argument is true when a custom serial-number DLL is selected, that is,
                // anything other than DEFAULT.
                SerialNumberSetupForm snform = new SerialNumberSetupForm(setting, ProjectManager.CurrentProject.ProjectTable, SNManager_selector.CheckDLL_Load() != SNManager_selector.CustomSNDLL.DEFAULT);
                if (disableItem)
                    RunTimeInfo.setControlLock(snform, new List<string>() { "btnCancel" }, null, null);
                snform.Text = itemName;
                snform.StartPosition = FormStartPosition.CenterScreen;
                // On Cancel, both the stored setting and the programmer's manager stay as they
                // were.
                if (snform.ShowDialog() == DialogResult.OK)
                {
                    ProjectManager.CurrentProject.SerialNumberSettingList = new List<SerialNumberSetting>() { snform.Setting };
                    _programmerController.SNManager = SNManager_selector.Setup_SNManager(_programmerController.SNManager, snform.Setting);
                }
                snform.Close();
            }
        }

        /// <summary>
        /// Disposes the script manager first and then closes the programmer's internal data buffer.
        /// </summary>
        public void exit()
        {
            _productionScriptManger.Dispose();
            _programmerController.InternalDataManager.closeBuffer();
        }

        /// <summary>
        /// Cancel requests are forwarded to the job manager, which owns the extraction and save
        /// work.
        /// </summary>
        internal void cancelExtractJobFile()
        {
            _jobManager.cancelLoadJobFile();
        }

        public void saveJobFile(string jobPath)
        {
            _jobManager.saveJobFile(jobPath);
        }
        public void saveJobliteFile(string joblitePath)
        {
            _jobManager.saveJobliteFile(joblitePath);
        }
        public void saveJobFileFrom(string sourceDirectory, string targetJobFilePath)
        {
            _jobManager.saveJobFileFrom(sourceDirectory, targetJobFilePath);
        }

        internal void cancelSaveJobFile()
        {
            _jobManager.cancelSaveFileJob();
        }

        public void setFunctionItemEnable(string functionName, string itemName, bool isChecked)
        {
            _projectManager.setFunctionItemEnable(functionName, itemName, isChecked);
        }

        public bool downloadUserDataToHost(string bufferName, string userDataFilePath)
        {
            return _bufferManagerCollection.downloadUserData(bufferName, userDataFilePath);
        }

        public void deleteUserData(string bufferName)
        {
            _bufferManagerCollection.deleteUserData(bufferName);
        }

        /// <summary>
        /// Both setUserData overloads pass true as the third argument; this one leaves out the swap
        /// option.
        /// </summary>
        public void setUserData(string bufferName, string userDataFilePath)
        {
            _bufferManagerCollection.setUserData(bufferName, userDataFilePath, true);
        }
        public void setUserData(string bufferName, string userDataFilePath, bool doSwap)
        {
            _bufferManagerCollection.setUserData(bufferName, userDataFilePath, true, doSwap);
        }

        public void setUserDataOriginPath(string bufferName, string userDataFileSource)
        {
            _bufferManagerCollection.setUserDataOriginPath(bufferName, userDataFileSource);
        }

        /// <summary>
        /// Stores the six source-file checksum strings for one buffer, with one collection call per
        /// algorithm.
        /// </summary>
        public void setSourceFile_Checksums(string bufferName,
                                            string sourcefile_totalsum,
                                            string sourcefile_crc16,
                                            string sourcefile_crc32,
                                            string sourcefile_crc16_32,
                                            string sourcefile_md5,
                                            string sourcefile_sha256)
        {
            _bufferManagerCollection.setSourceFile_TotalSum(bufferName, sourcefile_totalsum);
            _bufferManagerCollection.setSourceFile_CRC16(bufferName, sourcefile_crc16);
            _bufferManagerCollection.setSourceFile_CRC32(bufferName, sourcefile_crc32);
            _bufferManagerCollection.setSourceFile_CRC16_32(bufferName, sourcefile_crc16_32);
            _bufferManagerCollection.setSourceFile_MD5(bufferName, sourcefile_md5);
            _bufferManagerCollection.setSourceFile_SHA256(bufferName, sourcefile_sha256);
        }
        
        /// <summary>
        /// Differs from setUserData only by passing false where the setUserData overloads pass
        /// true.
        /// </summary>
        public void setUserDataOnly(string bufferName, string userDataFilePath)
        {
            _bufferManagerCollection.setUserData(bufferName, userDataFilePath, false);
        }

        internal void cancelImportUserData(string bufferName)
        {
            _bufferManagerCollection.cancelImportUserData(bufferName);
        }

        internal bool checkUserDataSize(string bufferName, string filePath)
        {
            return _bufferManagerCollection.checkUserDataSize(bufferName, filePath);
        }

        /// <summary>
        /// Records a per-buffer process flag in the collection's table, keyed by buffer name.
        /// </summary>
        public void setUserDataProcess(string bufferName, bool process)
        {
            _bufferManagerCollection.UserDataProcessTable[bufferName] = process;
        }

        public bool checkBufferSetting()
        {
            return _bufferManagerCollection.checkBufferSetting();
        }

        public void setCustomCheckCode(string bufferName, CustomCheckCode customCheckCode, CalculateCheckCodeResult result)
        {
            _bufferManagerCollection.setcustomCheckCode(bufferName, customCheckCode, result);
        }

        /// <summary>
        /// Replaces the project's whole target-zone map with the given dictionary reference rather
        /// than merging into the existing map.
        /// </summary>
        public void setTargetZone(Dictionary<string,List<TargetZone>> targetZoneList)
        {
            _projectManager.CurrentProject.TargetZoneList = targetZoneList;
        }
    }
}
