/*
 * Loads a saved job-setting file into the current project and keeps that file in step with later
 * edits. LoadCurrentProjectJobSettings applies buffer, function-item, user-data, sector and
 * variable settings from a given path and builds the buffer managers first. loadUserData reloads
 * each buffer's user data from the project folder, shows the checksum dialogs and compares the
 * stored CRC32 with the runtime result. It relies on BufferManagerCollection having been built
 * already, by initializeModel or by the job load. The save methods and ScriptButtonClick hand the
 * job file path to JobManager so that it writes the matching part of the settings.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Ipe300ProgrammerSystem;
using CynoDex;
using Ipe300Communication;
using System.IO;
using DorreVex;
using Ipe300Common;

namespace DraviTia
{
    /// <summary>
    /// Production controller that adds job-file loading and saving on top of ProductionController.
    /// </summary>
    class TorvoNiaProductionController : ProductionController
    {
        private UserDataProcessor _userDataProcessor;

        public TorvoNiaProductionController(ProgrammerController programmerController)
            : base(programmerController)
        {
        }

        public UserDataProcessor UserDataProcessor
        {
            get
            {
                return _userDataProcessor;
            }
            set
            {
                _userDataProcessor = value;
            }
        }

        internal bool LoadCurrentProjectJobSettings(string jobSettingFilePath)
        {
            JobSetting setting = JobSetting.load(jobSettingFilePath);

            // The buffer setting must be applied before the user-data loop, because that loop
            // reads CopyMasterCalculateChecksum from it.
            this.ProjectManager.CurrentProject.BufferSetting = setting.BufferSetting;
            foreach (JobFunctionItemSetting jfss in setting.FunctionItemSettingList)
            {
                this.ProjectManager.setFunctionItemEnable(jfss.FunctionName, jfss.ItemName, jfss.Enable);
            }

            // The buffer managers are rebuilt from the project's buffer group before user data is
            // loaded, since the loop below only accepts buffers found in this table; JobManager is
            // then pointed at the same collection.
            this.BufferManagerCollection = BufferManagerCollection.getBufferManagerCollection(this.ProjectManager.CurrentProject.ProjectTable.BufferGroup);
            this.BufferManagerCollection.initialize(this, base.ProgrammerController);
            this.JobManager.BufferManagerCollection = base.BufferManagerCollection;
            foreach (UserDataSetting uds in setting.UserDataList)
            {
                // Entries with no file path are skipped, and so are buffers that have no manager,
                // with no message.
                if (string.IsNullOrEmpty(uds.UserDataFilePath))
                {
                    continue;
                }
                if (this.BufferManagerCollection.BufferManagerTable.ContainsKey(uds.BufferName))
                {
                    FileInfo fif = new FileInfo(uds.UserDataFilePath);

                    // A zero-length file is skipped, while a missing file makes FileInfo.Length
                    // throw.
                    if (fif.Length == 0)
                    {
                        continue;
                    }
                    if (this.ProjectManager.CurrentProject.BufferSetting.CopyMasterCalculateChecksum == true )
                    {
                        // The data and its origin are set before the modal dialog opens, and
                        // Cancel is hidden so the user cannot abort the calculation.
                        CalculateCheckCodeForm calculateForm = new CalculateCheckCodeForm(this, uds.BufferName);

                        this.setUserData(uds.BufferName, uds.UserDataFilePath);
                        this.setUserDataOriginPath(uds.BufferName, uds.UserDataFileSource);
                        calculateForm.btnCancel.Visible = false;

                        calculateForm.ShowDialog();
                        calculateForm.Close();
                        // For a Customized buffer, the workflow's custom check code is recorded as
                        // Successful whatever the dialog did.
                        if (this.BufferManagerCollection.BufferManagerTable[uds.BufferName].BufferInfo.ChecksumAlgoType == ChecksumAlgorithm.Customized)
                        {
                            CustomCheckCode customCheckCode = this.ProgrammerController.WorkflowManager.getCustomCheckCode(uds.BufferName);
                            this.setCustomCheckCode(uds.BufferName, customCheckCode, CalculateCheckCodeResult.Successful);
                        }
                    }
                    else
                    {
                        // When calculation is off, only the data is loaded, and an empty custom
                        // check code is recorded as CopyOnly.
                        this.setUserDataOnly(uds.BufferName, uds.UserDataFilePath);
                        CustomCheckCode customCheckCode = new CustomCheckCode();
                        this.setCustomCheckCode(uds.BufferName, customCheckCode, CalculateCheckCodeResult.CopyOnly);
                    }
                }
            }
            this.ProjectManager.CurrentProject.BlockGridCollectionSetting.BlockGridSettingList = setting.SectorSetting;
            // Clearing the table first means that only duplicates inside this file trip the assert
            // below.
            this.ProjectManager.CurrentProject.ConfigSetting.VariableSettingTable.Clear();
            foreach (VariableSetting vs in setting.VariableSettingList)
            {
                ErrorManager.assert(!this.ProjectManager.CurrentProject.ConfigSetting.VariableSettingTable.ContainsKey(vs.VariableName), "Duplicated variable name when load job setting");
                this.ProjectManager.CurrentProject.ConfigSetting.VariableSettingTable.Add(vs.VariableName, vs.Value);
                // Each variable goes both into the project's config table and into the production
                // script manager.
                this.ProductionScriptManager.setVariable(vs.VariableName, vs.Value);
            }
            // Every path that reaches the end returns true.
            return true;

        }

        internal bool loadUserData()
        {
            // The folder path and the file name are joined with no separator, so the folder path
            // is expected to end with one; the same holds for each user data file below.
            JobSetting setting = JobSetting.load(Ipe300Common.IpeInfo.CurrentProjectFolderPath + Ipe300Common.Properties.Settings.Default.JobSettingFileName);
            foreach (UserDataSetting uds in setting.UserDataList)
            {
                if (!string.IsNullOrEmpty(uds.UserDataFileName))
                {
                    CalculateCheckCodeForm calculateForm = new CalculateCheckCodeForm(this, uds.BufferName);
                    string userDataFilePath = Ipe300Common.IpeInfo.CurrentProjectFolderPath + uds.UserDataFileName;
                    FileInfo fif = new FileInfo(userDataFilePath);

                    if (fif.Length == 0)
                    {
                        continue;
                    }
                    this.setUserData(uds.BufferName, userDataFilePath);

                    if (!string.IsNullOrEmpty(uds.UserDataFileSource))
                    {
                        // The origin text has three lines: the PC name, the date in month/day/year
                        // form and the stored source, and it is also added to the runtime list of
                        // original paths.
                        string universalSource = "PC: " + uds.PcName + "\nDate: " + uds.Date.ToString("MM/dd/yyyy") + "\n" + uds.UserDataFileSource;
                        this.setUserDataOriginPath(uds.BufferName, universalSource);
                        Ipe300Common.RunTimeInfo.ChecksumResults.SourceFile.UserDataOriginalPath.Add(universalSource);
                    }
                    else
                        this.setUserDataOriginPath(uds.BufferName, uds.UserDataFileName);
                    // The source-file checksums come straight from the job file and are not
                    // recomputed here.
                    this.setSourceFile_Checksums(uds.BufferName, uds.SourceFile_TotalSum, uds.SourceFile_CRC16, uds.SourceFile_CRC32, uds.SourceFile_CRC16_32, uds.SourceFile_MD5, uds.SourceFile_SHA256);
                    calculateForm.TopMost = true;
                    calculateForm.btnCancel.Visible = false;
                    calculateForm.ShowDialog();
                    calculateForm.Close();

                    if (this.BufferManagerCollection.BufferManagerTable[uds.BufferName].BufferInfo.ChecksumAlgoType == ChecksumAlgorithm.Customized)
                    {
                        foreach (UserDataConvertInfo udcci in setting.UserDataConvertInfoList)
                        {
                            // Each convert entry is saved on its own, in a one-entry table keyed
                            // by its buffer's name.
                            Dictionary<string, UserDataConvertInfo> userDataConvertInfoTable = new Dictionary<string, UserDataConvertInfo>();
                            userDataConvertInfoTable.Add(udcci.BufferInfo.Name, udcci);
                            this.ProgrammerController.saveUserDataConvertInfo(userDataConvertInfoTable);
                        }
                        CalculateCustomCheckCodeForm calculateForm1 = new CalculateCustomCheckCodeForm(this.ProgrammerController, uds.BufferName);
                        // The custom check code is calculated before its form is shown, and the
                        // form's OK only decides which result gets recorded.
                        this.ProgrammerController.calulateCustomCheckCode(uds.BufferName, userDataFilePath);
                        // The result stays Cancel unless the custom form closes with OK.
                        Ipe300Common.CalculateCheckCodeResult result = Ipe300Common.CalculateCheckCodeResult.Cancel;
                        if (calculateForm1.ShowDialog() == DialogResult.OK)
                            result = Ipe300Common.CalculateCheckCodeResult.Successful;

                        calculateForm1.Close();
                        DorreVex.CustomCheckCode customCheckCode = this.ProgrammerController.WorkflowManager.getCustomCheckCode(uds.BufferName);
                        this.setCustomCheckCode(uds.BufferName, customCheckCode, result);
                        // The values are written as uppercase hex with fixed width, e.g. a
                        // checksum of 0x3F2 becomes "000003F2" with X8, and CRC16_32 joins both
                        // codes, such as "1A2B / 0000FFFF".
                        RunTimeInfo.ChecksumResults.IC.TotalChecksum = customCheckCode.Checksum.ToString("X8");
                        RunTimeInfo.ChecksumResults.IC.CRC16 = customCheckCode.CRC16.ToString("X4");
                        RunTimeInfo.ChecksumResults.IC.CRC32 = customCheckCode.CRC32.ToString("X8");
                        RunTimeInfo.ChecksumResults.IC.CRC16_32 = customCheckCode.CRC16.ToString("X4") + " / " + customCheckCode.CRC32.ToString("X8");
                    }

                    //CRC32 Check
                    if (uds.CRC32.ToString("X8") != Ipe300Common.RunTimeInfo.ChecksumResults.IC.CRC32)
                    {
                        // The runtime flag is taken from the general settings table before it is
                        // tested.
                        RunTimeInfo.CONDITION_FLAGS.ChecksumOnlySourceFile = GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_ON_OFF[2];

                        // If either the runtime flag or the job's own flag is set, a CRC32
                        // mismatch is ignored and the next buffer is handled.
                        if (RunTimeInfo.CONDITION_FLAGS.ChecksumOnlySourceFile || setting.ChecksumOnlySourceFile)
                            continue;

                        // Otherwise the user is warned, the mismatch is logged and false is
                        // returned, so the remaining buffers are not loaded.
                        MessageBox.Show(Ipe300Common.Properties.Resources.JobFileBufferBinCRC32Different, Ipe300Common.Properties.Resources.Initialization, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                        Ipe300Common.LogManager.write("***** JobFile seems corrupted/modified: Data's CRC32 is not as expected !");
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Runs the same three steps that the job load uses to build the buffer managers; call it
        /// before loadUserData when no job setting has been loaded.
        /// </summary>
        internal void initializeModel()
        {
            this.BufferManagerCollection = BufferManagerCollection.getBufferManagerCollection(this.ProjectManager.CurrentProject.ProjectTable.BufferGroup);
            this.BufferManagerCollection.initialize(this, base.ProgrammerController);
            this.JobManager.BufferManagerCollection = base.BufferManagerCollection;
        }

        /// <summary>
        /// Each save method here forwards the same job file path to JobManager, which writes only
        /// its own part of the settings.
        /// </summary>
        internal void saveJobSetting(string jobSettingFilePath)
        {
            this.JobManager.saveJobSetting(jobSettingFilePath);
        }

        internal void saveConfigSetting(string jobSettingFilePath)
        {
            this.JobManager.saveConfigSetting(jobSettingFilePath);
        }

        internal void saveBufferSetting(string jobSettingFilePath)
        {
            this.JobManager.saveBufferSetting(jobSettingFilePath);
        }

        internal void saveUserDataSetting(string jobSettingFilePath)
        {
            this.JobManager.saveUserDataSetting(jobSettingFilePath);
        }

        internal void saveFunctionItemSetting(string jobSettingFilePath)
        {
            this.JobManager.saveFunctionItemSetting(jobSettingFilePath);
        }

        internal void saveBlockGridSetting(string jobSettingFilePath)
        {
            this.JobManager.saveBlockGridSetting(jobSettingFilePath);
        }

        internal void saveSerialNumberSetting(string jobSettingFilePath)
        {
            this.JobManager.saveSerialNumberSetting(jobSettingFilePath);
        }

        /// <summary>
        /// After the base script runs, the setting that a Config item, a BlockGrid item or an SN item
        /// can change is written back to the job file; an SN item's manager, set up anew on OK, goes
        /// to the workflow again. Other item types save nothing.
        /// </summary>
        internal void ScriptButtonClick(string itemName, ItemType itemType, string script, string _functionName, ProgrammerController _programmerController)
        {
            // The base script runs first, so the setting saved below already holds any changes the
            // script made.
            base.scriptButtonClick(itemName, itemType, script, _functionName, _programmerController);
            string jobSettingFilePath = Ipe300Common.IpeInfo.CurrentProjectFolderPath + Ipe300Common.Properties.Settings.Default.JobSettingFileName;
            // Config and BlockGrid items always save their part of the file, whereas an SN item
            // saves only when the SerialNumber_TreatingV2_1 flag is on.
            if (itemType == ItemType.Config)
                saveConfigSetting(jobSettingFilePath);
            else if (itemType == ItemType.BlockGrid)
                saveBlockGridSetting(jobSettingFilePath);
            else if (itemType == ItemType.SN && RunTimeInfo.CONDITION_FLAGS.SerialNumber_TreatingV2_1)
            {
                // The cast on the next line throws InvalidCastException unless the controller
                // passed in is a TorvoNiaProgrammerController.
                saveSerialNumberSetting(jobSettingFilePath);
                ((TorvoNiaProgrammerController)_programmerController).setSNManager();
            }
        }
    }
}
