using Ipe300Common;
using Ipe300Common.SerialNumber;
using CynoDex;
using Ipe300ProgrammerSystem;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;  //+v1.0.11
using System.Management;  //+v1.0.11
using System.Threading;  //+v1.0.11
using DorreVex;  //+v1.0.11

namespace DraviTia
{
    public class MainController
    {
        #region Member Variables
        private ProjectManager _projectManager;
        private DriverManager _driverManager;
        private CurrentDriverManager _currentDriverManager;
        private TorvoNiaProductionController _productionController;
        private TorvoNiaProgrammerController _programmerController;
        private IWin32Window Owner = null;
        private Icon MainFormIcon = null;
        private IntPtr _mainFormHandle = IntPtr.Zero;

        //+v1.0.10
        private static ManagementEventWatcher m_mewWatcher = null;

        #endregion

        #region Property
        public IntPtr MainFormHandle
        {
            get { return _mainFormHandle; }
            set { _mainFormHandle = value; }
        }

        public DriverManager DriverManager
        {
            get { return _driverManager; }
        }

        public CurrentDriverManager CurrentDriverManager
        {
            get { return _currentDriverManager; }
        }

        public ProjectManager ProjectManager
        {
            get { return _projectManager; }
            set { _projectManager = value; }
        }

        internal TorvoNiaProductionController ProductionController
        {
            get { return _productionController; }
        }

        internal TorvoNiaProgrammerController ProgrammerController
        {
            get
            {
                return _programmerController;
            }
        }
        #endregion

        public MainController()
        {
            _projectManager = new ProjectManager();
            _driverManager = new DriverManager();
            _driverManager.setDriverFolderPath(true);
            _currentDriverManager = new CurrentDriverManager();

            CalculateCheckCode checkCode = new CalculateCheckCode();
            checkCode.ChecksumLength = Properties.Settings.Default.ChecksumLength;

            ProductionJobManager jobManager = new ProductionJobManager();
            jobManager.ProjectManager = _projectManager;
            jobManager.DriverManager = _driverManager;
            jobManager.CurrentDriverManager = _currentDriverManager;

            CounterManager counterManager = new CounterManager();
            HardwareManager hardwareManager = new HardwareManager();

            FirmwareManager firmwareManager = new FirmwareManager();
            firmwareManager.ID = hardwareManager.FirmwareID;
            firmwareManager.BankInterface = hardwareManager.BankInterface;
            firmwareManager.BankTable = hardwareManager.BankTable;
            firmwareManager.DriverLibraryTable = hardwareManager.DriverLibraryTable;

            LcuManager lcuManager = new LcuManager();
            lcuManager.ID = hardwareManager.LcuID;
            lcuManager.ProjectManager = _projectManager;
            lcuManager.BankInterface = hardwareManager.BankInterface;
            lcuManager.BankTable = hardwareManager.BankTable;
            lcuManager.DriverLibraryTable = hardwareManager.DriverLibraryTable;

            WorkflowManager workflowManager = new FunctionModeWorkflowManager();
            workflowManager.HardwareManager = hardwareManager;
            workflowManager.CounterManager = counterManager;
            workflowManager.ProjectManager = _projectManager;
            workflowManager.CurrentDriverManager = _currentDriverManager;

            ReadManager readManager = new ReadManager();
            readManager.ProjectManager = _projectManager;
            readManager.WorkflowManager = workflowManager;

            _programmerController = new TorvoNiaProgrammerController();
            _programmerController.ProjectManager = _projectManager;
            _programmerController.CurrentDriverManager = _currentDriverManager;
            _programmerController.CounterManager = counterManager;
            _programmerController.HardwareManager = hardwareManager;
            _programmerController.FirmwareManager = firmwareManager;
            _programmerController.LcuManager = lcuManager;
            _programmerController.WorkflowManager = workflowManager;
            _programmerController.ReadManager = readManager;

            _productionController = new TorvoNiaProductionController(_programmerController);
            _productionController.ProjectManager = _projectManager;
            _productionController.ProductionScriptManager = new ProductionScriptManager(_projectManager);
            _productionController.JobManager = jobManager;
            _productionController.CurrentDriverManager = _currentDriverManager;
            _productionController.CheckCode = checkCode;


            _programmerController.SNManager = SNManager_selector.CheckDLL_Load_SNManager(); // For SN autogenerated library loading

            //+v1.0.10
            try
            {
                WqlEventQuery query = new WqlEventQuery();
                query.EventClassName = "__InstanceOperationEvent";
                query.WithinInterval = new TimeSpan(0, 0, 3);
                query.Condition = @"TargetInstance ISA 'Win32_USBControllerDevice'";
                ManagementScope scope = new ManagementScope(@"\\.\ROOT\cimv2");
                scope.Options.EnablePrivileges = true;
                m_mewWatcher = new ManagementEventWatcher(scope, query);

                m_mewWatcher.EventArrived += m_mewWatcher_EventArrived;
                m_mewWatcher.Start();
            }
            catch (Exception ex)
            {
                ErrorManager.write("USB plug event listener register fail.\n");
                ErrorManager.write(ex.Source);
                ErrorManager.write(ex.Message);
                ErrorManager.write(ex.StackTrace);
                ErrorManager.write(ex.TargetSite.ToString());
            }
        }

        //+v1.0.10
        private static void m_mewWatcher_EventArrived(object sender, EventArrivedEventArgs e)
        {
            bool found = false;

            //get the USB controller device that was plugged or unplugged
            ManagementBaseObject mbo = e.NewEvent["TargetInstance"] as ManagementBaseObject;
            if (mbo != null)
            {
                if (mbo.ClassPath.ClassName == "Win32_USBControllerDevice") //+Check USB Device DeviceId
                {
                    foreach (PropertyData pd in mbo.Properties)
                    {
                        if (pd.Name == "Dependent")
                        {
                            if (pd.Value.ToString().Contains("VID_04B4&PID_FDF9"))
                            {
                                found = true;
                                break;
                            }
                        }
                    }

                    if (found)
                    {
                        //Check Action 
                        if ((e.NewEvent.ClassPath.ClassName == "__InstanceCreationEvent") || (e.NewEvent.ClassPath.ClassName == "__InstanceDeletionEvent"))
                        {
                            SortedDictionary<int, USBCommunication> bankTable;
                            HardwareManager.detectOnly_UsbBank(BankType.Normal, out bankTable);

                            string message = "Site Now Connecting:";

                            foreach (int site in bankTable.Keys)
                                message += " [" + site + "]";

                            if (e.NewEvent.ClassPath.ClassName == "__InstanceCreationEvent")
                            {
#if DEBUG
                                Debug.WriteLine("{0}\tALL-300G2 Connected: {1}", System.DateTime.Now.ToString("HH:mm:ss"), message);
#endif
                                LogManager.write(string.Format("{0}\tALL-300G2 Connected: {1}", System.DateTime.Now.ToString("HH:mm:ss"),message));
                            }
                            else if (e.NewEvent.ClassPath.ClassName == "__InstanceDeletionEvent")
                            {
#if DEBUG
                                Debug.WriteLine("{0}\tALL-300G2 Disconnected: {1}", System.DateTime.Now.ToString("HH:mm:ss"),message);
#endif
                                LogManager.write(string.Format("{0}\tALL-300G2 Disconnected: {1}", System.DateTime.Now.ToString("HH:mm:ss"), message));
                            }
                        }
                    }
                }
            }
        }

        internal bool initialize()
        {
            if (MainFormHandle != IntPtr.Zero && WindowFormInterface.IsWindowValid(MainFormHandle))
            {
                Owner = new WindowWrapper(MainFormHandle);

                IntPtr mainFormIconHandle = WindowFormInterface.GetWindowIcon(MainFormHandle);

                if (mainFormIconHandle != IntPtr.Zero)
                {
                    Icon mainFormIcon = Icon.FromHandle(mainFormIconHandle);

                    if (mainFormIcon != null)
                    {
                        MainFormIcon = (Icon)mainFormIcon.Clone();
                        mainFormIcon.Dispose();
                    }
                }
            }

            bool bSuccessful = true;

            string dllPath = Path.Combine(Application.StartupPath, "Ionic.Zip.dll");
            if (!File.Exists(dllPath))
            {
                if (Owner != null && WindowFormInterface.IsWindowValid(MainFormHandle))
                    MessageBox.Show(Owner, Ipe300Common.Properties.Resources.ZipdllMissing, "IPE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                else
                    MessageBox.Show(Ipe300Common.Properties.Resources.ZipdllMissing, "IPE", MessageBoxButtons.OK, MessageBoxIcon.Error);

                bSuccessful = false;
            }

            return bSuccessful;
        }

        private void Log_INI_Enabled()
        {
            if (GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_ON_OFF[((int)GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_Function_ON_OFF_Arr.JOBFILE_GENERAL_UNLOCK)])
            {
                LogManager.write("***** INI FILE ENABLED JOBFILE_GENERAL_UNLOCK: User can change settings even loaded & using JobFile");
            }
            if (GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_ON_OFF[((int)GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_Function_ON_OFF_Arr.HEAD_PWROFF_DIRECTLY_IF_ERROR)])
            {
                LogManager.write("***** INI FILE ENABLED HEAD_PWROFF_DIRECTLY_IF_ERROR: ALL-300G software will turn off the power of a socket in a round if that socket met error result in any method during RUN");
            }
            if (GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_ON_OFF[((int)GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_Function_ON_OFF_Arr.CHECKSUM_SOURCEFILE_ONLY_NO_SUPERPOSITION)])
            {
                LogManager.write("***** INI FILE ENABLED CHECKSUM_SOURCEFILE_ONLY_NO_SUPERPOSITION: ALL-300G will do checksum with the file user selected. And File superposition feature is off.");
            }
            if (int.TryParse(GConstants.PROGRAMMER_GENERAL_SETTINGS_INI[((int)GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_Function_Setting_Arr.HEADMAX)], out RunTimeInfo.Customer_HeadMaxCount))
            {
                LogManager.write("***** INI FILE ENABLED Customer Requested Head Max Count = " + RunTimeInfo.Customer_HeadMaxCount);
            }
            else if (GConstants.PROGRAMMER_GENERAL_SETTINGS_INI[((int)GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_Function_Setting_Arr.HEADMAX)] != "None")
            {
                LogManager.write("***** INI FILE Config Error: Customer Requested Head Max Count = " + GConstants.PROGRAMMER_GENERAL_SETTINGS_INI[((int)GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_Function_Setting_Arr.HEADMAX)] + ", which is not a valid number.");
            }

            if (GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_ON_OFF[((int)GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_Function_ON_OFF_Arr.NAND_AUTOFORM_SHOW_FILE01SUM_INSTEAD_TOTALSUM)])
            {
                LogManager.write("***** INI FILE ENABLED NAND_AUTOFORM_SHOW_FILE01SUM_INSTEAD_TOTALSUM");
            }

            if (GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_ON_OFF[((int)GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_Function_ON_OFF_Arr.HIDE_FUNCTION_PROGRAM)])
            {
                LogManager.write("***** INI FILE ENABLED HIDE_FUNCTION_PROGRAM");
            }
            if (GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_ON_OFF[((int)GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_Function_ON_OFF_Arr.HIDE_FUNCTION_VERIFY)])
            {
                LogManager.write("***** INI FILE ENABLED HIDE_FUNCTION_VERIFY");
            }
            if (GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_ON_OFF[((int)GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_Function_ON_OFF_Arr.HIDE_FUNCTION_AUTO)])
            {
                LogManager.write("***** INI FILE ENABLED HIDE_FUNCTION_AUTO");
            }
            if (GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_ON_OFF[((int)GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_Function_ON_OFF_Arr.HIDE_FUNCTION_READ)])
            {
                LogManager.write("***** INI FILE ENABLED HIDE_FUNCTION_READ");
            }
            if (GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_ON_OFF[((int)GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_Function_ON_OFF_Arr.HIDE_FUNCTION_BLANK)])
            {
                LogManager.write("***** INI FILE ENABLED HIDE_FUNCTION_BLANK");
            }
            if (GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_ON_OFF[((int)GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_Function_ON_OFF_Arr.HIDE_FUNCTION_ERASE)])
            {
                LogManager.write("***** INI FILE ENABLED HIDE_FUNCTION_ERASE");
            }
            if (GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_ON_OFF[((int)GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_Function_ON_OFF_Arr.PROGRAM_NON_ADMIN)])
            {
                LogManager.write("***** INI FILE ENABLED PROGRAM_NON_ADMIN");
            }
            if (GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_ON_OFF[((int)GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_Function_ON_OFF_Arr.LOG_FILENAME_DATE_TIME)])
            {
                LogManager.write("***** INI FILE ENABLED LOG_FILENAME_DATE_TIME");
            }
            if (GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_ON_OFF[((int)GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_Function_ON_OFF_Arr.HIDE_JOB_FUNCTION)])
            {
                LogManager.write("***** INI FILE ENABLED HIDE_JOB_FUNCTION");
            }
            if (GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_ON_OFF[((int)GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_Function_ON_OFF_Arr.SAVE_EDITED_JOB)])
            {
                LogManager.write("***** INI FILE ENABLED SAVE_EDITED_JOB");
            }
            if (GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_ON_OFF[((int)GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_Function_ON_OFF_Arr.SKIP_EMPTY_PAGE_DISABLE)])
            {
                LogManager.write("***** INI FILE ENABLED SKIP_EMPTY_PAGE_DISABLE");
            }
            if (GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_ON_OFF[((int)GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_Function_ON_OFF_Arr.NOT_SKIP_EMPTY_PAGE)])
            {
                LogManager.write("***** INI FILE ENABLED NOT_SKIP_EMPTY_PAGE");
            }
        }
        private void Log_REG_ON_OFF_Enabled()
        {
            foreach (long item in GConstants.PROGRAMMER_GENERAL_SETTINGS_REG_ON_OFF.Keys)
            {
                if (GConstants.PROGRAMMER_GENERAL_SETTINGS_REG_ON_OFF[item])
                    LogManager.write("***** REG Config : " + EnumDescriptionTypeConverter<REG_ProgrammerFunctionSetting_ON_OFF>.GetDescription((REG_ProgrammerFunctionSetting_ON_OFF)item));
            }
        }


        internal void enter()
        {
            _currentDriverManager.load();

#if DEBUG
            LogManager.connectFile(_currentDriverManager.CurrnetDriver.ModelName, false);  //-v1.0.8.1 move upper part, so that we can log "PC ON"
#else
            LogManager.connectFile(_currentDriverManager.CurrnetDriver.ModelName);
#endif
            // Calculate PC-ON DateTime
            double timePassed = (double)Stopwatch.GetTimestamp() / (double)Stopwatch.Frequency;
            TimeSpan elapsedTime = TimeSpan.FromSeconds(timePassed);

            DateTime dateTimeNow = System.DateTime.Now;
            DateTime dateTimeStart = dateTimeNow.Subtract(elapsedTime);

            //+Add Log File Header
            System.Collections.Generic.List<string> content = new System.Collections.Generic.List<string>();
            content.Add("----------");
            content.Add(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            content.Add(string.Format("{0}  v{1}", _currentDriverManager.CurrnetDriver.ModelName, IpeInfo.ExeVerison.ToString()));
            HandlerMode handlerMode = (HandlerMode)Enum.Parse(typeof(HandlerMode), _currentDriverManager.CurrnetDriver.HandlerMode.ToString());  //+v1.0.8.1
            content.Add(string.Format("HandlerMode : {0}", handlerMode.ToString()));
            content.Add(string.Format("PC-On : {0}", dateTimeStart.ToString("yyyy-MM-dd HH:mm:ss")));
            content.Add("----------");
            LogManager.write(content);
            Log_INI_Enabled();
            Log_REG_ON_OFF_Enabled();

            // Write file header
            LogManager.setHeader(HeaderType.SoftwareInfo, content);


            RunTimeInfo.CONDITION_FLAGS.IsLoadJobFile = _currentDriverManager.IsLoadJobFile;  //+ v1.0.11 (For Interface DLL judge input paths !!!!)
            if (_currentDriverManager.IsLoadJobFile)
                enterProductionJobFile(_currentDriverManager.CurrnetDriver.JobFilePath);
            else
                enterProductionDevice(_currentDriverManager.CurrnetDriver);
        }

        private void enterProductionDevice(CurrentDriverSetting currentDriverSetting)
        {
            deleteCurrentProjectFolder();

            string driverFilePath = string.Format(@"{0}\{1}", _driverManager.DriverFolderPath, currentDriverSetting.DriverFileName);
            LoadProjectResult loadProjectResult = _productionController.enter(driverFilePath);

            if (loadProjectResult == LoadProjectResult.Successful)
            {
                getIniDriverSymbolDebug();

                RunTimeInfo.checkProgDataINIFile();

                if (RunTimeInfo.CheckFlashOnly)
                    checkFlashOnly();

                _programmerController.initializeModel();

                // save job setting file
                string jobSettingFilePath = _programmerController.InternalDataManager.JobSettingFilePath;
                _productionController.saveJobSetting(jobSettingFilePath);

                bool successful = initializing();

                if (successful)
                {
                    LoadProjectResult errorResult = _productionController.checkBlackList();

                    if (errorResult != LoadProjectResult.Successful)
                    {
                        if (Owner != null && WindowFormInterface.IsWindowValid(MainFormHandle))
                        {
                            MessageBox.Show(Owner,
                                            EnumDescriptionTypeConverter<LoadProjectResult>.GetDescription(errorResult),
                                            Ipe300Common.Properties.Resources.LoadDriver,
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Error);
                        }
                        else
                        {
                            MessageBox.Show(EnumDescriptionTypeConverter<LoadProjectResult>.GetDescription(errorResult),
                                            Ipe300Common.Properties.Resources.LoadDriver,
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Error);
                        }

                        if (_programmerController.HardwareManager.DetectResult != HardwareDetectResult.BankUnableToDetect)
                            successful = false;
                    }
                }

                if (successful)
                    showProductionForm();

                _productionController.exit();
                deleteCurrentProjectFolder();
            }
            else
                MessageBox.Show(EnumDescriptionTypeConverter<LoadProjectResult>.GetDescription(loadProjectResult),
                                Ipe300Common.Properties.Resources.LoadDriver,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
        }


        private void enterProductionJobFile(string jobFilePath)
        {
            deleteCurrentProjectFolder();

            bool bLoadJobSuccessful = _productionController.enterJobFile(jobFilePath, false);

            if (bLoadJobSuccessful)
            {

                _programmerController.initializeModel();

                bool successful = initializing();

                if (successful)
                {
                    LoadProjectResult errorResult = _productionController.checkBlackList();

                    if (errorResult != LoadProjectResult.Successful)
                    {
                        if (Owner != null && WindowFormInterface.IsWindowValid(MainFormHandle))
                        {
                            MessageBox.Show(Owner, EnumDescriptionTypeConverter<LoadProjectResult>.GetDescription(errorResult), Ipe300Common.Properties.Resources.JobFile, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            MessageBox.Show(EnumDescriptionTypeConverter<LoadProjectResult>.GetDescription(errorResult), Ipe300Common.Properties.Resources.JobFile, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }

                        if (_programmerController.HardwareManager.DetectResult != HardwareDetectResult.BankUnableToDetect)
                            successful = false;
                    }
                }

                if (successful)
                {
                    bool bLoadJobFileConfigSettingSuccessful = _productionController.loadUserData();

                    if (bLoadJobFileConfigSettingSuccessful)
                    {
                        // save to new generated job setting file
                        string jobSettingFilePath = string.Format(@"{0}{1}", IpeInfo.CurrentProjectFolderPath, Ipe300Common.Properties.Settings.Default.JobSettingFileName);
                        _productionController.saveUserDataSetting(jobSettingFilePath);

                        loadSerialNumberSetting();
                        setupSNManager();

                        showProductionForm();
                    }
                }

                _productionController.exit();
                deleteCurrentProjectFolder();
            }
            else
            {
                MessageBox.Show(string.Format(Ipe300Common.Properties.Resources.LoadFail, Path.GetFileName(jobFilePath)), Ipe300Common.Properties.Resources.JobFile, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void showProductionForm()
        {
            ProductionForm productionForm = new ProductionForm(this);

            if (MainFormHandle != IntPtr.Zero)
            {
                if (MainFormIcon != null)
                {
                    productionForm.Icon = MainFormIcon;
                    productionForm.ShowIcon = true;
                }
                WindowFormInterface.HideWindow(MainFormHandle);
                WindowFormInterface.ForegroundWindow(productionForm.Handle);
            }

            productionForm.ShowDialog();

            productionForm.Close();
        }

        private void getIniDriverSymbolDebug()
        {
            string sectionName = EnumDescriptionTypeConverter<IniSection>.GetDescription(IniSection.Debug);
            string iniKey = EnumDescriptionTypeConverter<IniKey>.GetDescription(IniKey.DriverSymbolDebug);
            string iniValue = new IniFile().Read(iniKey, sectionName).ToUpper();

            string driverDlLPath = string.Format(@"{0}\{1}.dll", IpeInfo.ExePath, _projectManager.CurrentProject.ProjectName);

            if (File.Exists(driverDlLPath) && iniValue == EnumDescriptionTypeConverter<IniValue>.GetDescription(IniValue.Enable))
            {
                RunTimeInfo.DriverSymbolDebug = true;
            }

            // Flash Only mode
            sectionName = EnumDescriptionTypeConverter<IniSection>.GetDescription(IniSection.Checksum);
            iniKey = EnumDescriptionTypeConverter<IniKey>.GetDescription(IniKey.FlashOtp);
            iniValue = new IniFile().Read(iniKey, sectionName).ToUpper();

            if (iniValue == EnumDescriptionTypeConverter<IniValue>.GetDescription(IniValue.FlashOnly))
                RunTimeInfo.CheckFlashOnly = true;
        }

        private void checkFlashOnly()
        {
            List<string> AreaList = new List<string>();

            if (_projectManager.CurrentProject != null)
            {
                if (_projectManager.CurrentProject.BufferSetting is MultiSubBufferSetting)
                {
                    MultiSubBufferSetting multiSubBufferSet = _projectManager.CurrentProject.BufferSetting as MultiSubBufferSetting;

                    foreach (MultiSubBufferInfo multiSubBufferInfo in multiSubBufferSet.BufferInfoList)
                    {
                        foreach (SubBufferInfo subbufferInfo in multiSubBufferInfo.SubBufferInfoList)
                        {
                            AreaList.Add(subbufferInfo.Name.ToLower());
                            if (!subbufferInfo.Name.ToLower().Contains("flash"))
                                subbufferInfo.CheckCodeEnable = false;
                        }

                        if (!AreaList.Contains("flash"))
                        {
                            foreach (SubBufferInfo subbufferInfo in multiSubBufferInfo.SubBufferInfoList)
                            {
                                subbufferInfo.CheckCodeEnable = true;
                            }
                        }
                    }
                }
            }
        }

        private bool initializing()
        {
            bool bLoadProgramDriver = false;

            HardwareDetectResult detectResult = _programmerController.initialize();

            if (detectResult == HardwareDetectResult.Successful)
            {
                if (_programmerController.HardwareManager.BankInterface == BankInterface.USB)
                {
                    List<int> siteNumberList = new List<int>();

                    foreach (BankCommunication bankCommunication in _programmerController.HardwareManager.BankTable.Values)
                    {
                        USBCommunication usbCommunication = (USBCommunication)bankCommunication;
                        if (usbCommunication.UsbSpeed == UsbSpeed.USB1)
                            siteNumberList.Add(usbCommunication.BankNumber);
                    }

                    if (siteNumberList.Count != 0)
                    {
                        string warningMessage = string.Empty;
                        string slotList = string.Empty;

                        siteNumberList.Sort();
                        foreach (var item in siteNumberList)
                            slotList += string.Format("#{0} ", item);

                        if (siteNumberList.Count == 1)
                            warningMessage = string.Format(Ipe300Common.Properties.Resources.warningMessage, slotList);
                        else
                            warningMessage = string.Format(Ipe300Common.Properties.Resources.warningMessages, slotList);

                        MessageBox.Show(warningMessage, Ipe300Common.Properties.Resources.Initialization, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }

                InitializeForm initializeForm = new InitializeForm(_programmerController);
                if (MainFormIcon != null)
                {
                    initializeForm.Icon = MainFormIcon;
                    initializeForm.ShowIcon = true;
                }

                _programmerController.InitializeManager.startInitialization();

                initializeForm.ShowDialog();

                if (_programmerController.InitializeManager.Successful)

                {
                    LoadUserDataResult loadUserDataResult = _programmerController.loadUserData(!_productionController.IsLoadJobFile);


                    if (loadUserDataResult == LoadUserDataResult.Successful)
                    {
                        LoadDriverResult loadDriverResult = _programmerController.loadProgramDriver();
                        bLoadProgramDriver = (loadDriverResult == LoadDriverResult.Successful);

                        if (!bLoadProgramDriver)
                        {
                            string message = Ipe300Common.Properties.Resources.InitializationErrorMessage + EnumDescriptionTypeConverter<LoadDriverResult>.GetDescription(loadDriverResult);

                            MessageBox.Show(message,
                                            Ipe300Common.Properties.Resources.Initialization,
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Error,
                                            MessageBoxDefaultButton.Button1,
                                            MessageBoxOptions.ServiceNotification);
                        }
                    }

                    if (loadUserDataResult == LoadUserDataResult.FileMissing)
                    {
                        MessageBox.Show(Ipe300Common.Properties.Resources.JobFileLostData,
                                        Ipe300Common.Properties.Resources.Initialization,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Error,
                                        MessageBoxDefaultButton.Button1,
                                        MessageBoxOptions.DefaultDesktopOnly);
                        LogManager.write("***** JobFile seems User data File Missing !");
                    }
                }

            }
            else if (detectResult == HardwareDetectResult.BankUnableToDetect)
            {
                string message = Ipe300Common.Properties.Resources.UnableToDetectProgrammer;
                DialogResult dialogResult = DialogResult.Yes;

                if (Owner != null && WindowFormInterface.IsWindowValid(MainFormHandle))
                    dialogResult = MessageBox.Show(Owner, message, Ipe300Common.Properties.Resources.Initialization, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                else
                    dialogResult = MessageBox.Show(message, Ipe300Common.Properties.Resources.Initialization, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                if (dialogResult != DialogResult.Yes)
                    return false;

                LoadUserDataResult loadUserDataResult = _programmerController.loadUserData(!_productionController.IsLoadJobFile);

                if (loadUserDataResult == LoadUserDataResult.Successful)
                {
                    LoadDriverResult loadDriverResult = _programmerController.loadProgramDriver();
                    bLoadProgramDriver = (loadDriverResult == LoadDriverResult.Successful);

                    if (!bLoadProgramDriver)
                    {
                        message = Ipe300Common.Properties.Resources.InitializationErrorMessage + EnumDescriptionTypeConverter<LoadDriverResult>.GetDescription(loadDriverResult);

                        MessageBox.Show(message,
                                        Ipe300Common.Properties.Resources.Initialization,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Error,
                                        MessageBoxDefaultButton.Button1,
                                        MessageBoxOptions.ServiceNotification);
                    }
                }

                if (loadUserDataResult == LoadUserDataResult.FileMissing)
                {
                    MessageBox.Show(Ipe300Common.Properties.Resources.JobFileLostData,
                                    Ipe300Common.Properties.Resources.Initialization,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error,
                                    MessageBoxDefaultButton.Button1,
                                    MessageBoxOptions.DefaultDesktopOnly);
                    LogManager.write("***** JobFile seems User data File Missing !");
                }
            }
            else
            {
                string message = "";

                if (detectResult == HardwareDetectResult.BankNumberDuplicate)
                {
                    message = Ipe300Common.Properties.Resources.SiteNumberDuplicates;
                }
                else if (detectResult == HardwareDetectResult.PackIDError)
                {
                    message = Ipe300Common.Properties.Resources.PackIDError;
                }
                else if (detectResult == HardwareDetectResult.SwitchFPGAFailed)
                {
                    message = Ipe300Common.Properties.Resources.SwitchFPGAFailed;
                }

                if (Owner != null && WindowFormInterface.IsWindowValid(MainFormHandle))
                    MessageBox.Show(Owner, message, Ipe300Common.Properties.Resources.Initialization, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else
                    MessageBox.Show(message, Ipe300Common.Properties.Resources.Initialization, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return bLoadProgramDriver;
        }

        internal List<PartNumberInfo> getPartNumberList(string mfr, DeviceGroup group)
        {
            return _driverManager.getPartNumberList(mfr, group);
        }

        internal List<PartNumberInfo> getFullNameList(string deviceKeyword)
        {
            return _driverManager.getPartNumberList(deviceKeyword);
        }

        internal List<string> getMfrList()
        {
            return _driverManager.getMfrList();
        }

        internal List<string> getMfrList(DeviceGroup deviceGroup)
        {
            return _driverManager.getMfrList(deviceGroup);
        }

        internal List<DeviceGroup> getDeviceGroupList(string mfr)
        {
            return _driverManager.getDeviceGroupList(mfr);
        }

        internal void deleteCurrentProjectFolder()
        {
            if (Directory.Exists(IpeInfo.CurrentProjectFolderPath))
                Directory.Delete(IpeInfo.CurrentProjectFolderPath, true);
        }

        internal void loadConfigSetting()
        {

            RunTimeInfo.CONDITION_FLAGS.UI_PREPARING_CONFIGSETTINGS = true;

            string jobSettingFilePath = IpeInfo.CurrentProjectFolderPath + Ipe300Common.Properties.Settings.Default.JobSettingFileName;
            JobSetting jobSetting = JobSetting.load(jobSettingFilePath);
            _projectManager.CurrentProject.ConfigSetting.VariableSettingTable.Clear();
            foreach (VariableSetting variableSetting in jobSetting.VariableSettingList)
            {
                ErrorManager.assert(!_projectManager.CurrentProject.ConfigSetting.VariableSettingTable.ContainsKey(variableSetting.VariableName), "Duplicated variable name when load job setting");
                _projectManager.CurrentProject.ConfigSetting.VariableSettingTable.Add(variableSetting.VariableName, variableSetting.Value);
                _productionController.ProductionScriptManager.setVariable(variableSetting.VariableName, variableSetting.Value);
            }

            RunTimeInfo.CONDITION_FLAGS.UI_PREPARING_CONFIGSETTINGS = false;
        }

        internal void loadSerialNumberSetting()
        {
            string jobSettingFilePath = IpeInfo.CurrentProjectFolderPath + Ipe300Common.Properties.Settings.Default.JobSettingFileName;
            JobSetting jobSetting = JobSetting.load(jobSettingFilePath);
            _projectManager.CurrentProject.SerialNumberSettingList = jobSetting.SerialNumberSettingList;
        }

        /// <summary>
        /// Sets the serial-number manager up from the project's setting, when it has one, and
        /// hands it to the workflows.
        /// </summary>
        internal void setupSNManager()
        {
            List<SerialNumberSetting> settingList = _projectManager.CurrentProject.SerialNumberSettingList;
            if (settingList == null || settingList.Count == 0)
                return;
            _programmerController.SNManager = SNManager_selector.Setup_SNManager(_programmerController.SNManager, settingList[0]);
            _programmerController.setSNManager();
        }

        internal void loadUserDataConvertInfo(BufferGroup BufferGroup)
        {
            string jobSettingFilePath = IpeInfo.CurrentProjectFolderPath + Ipe300Common.Properties.Settings.Default.JobSettingFileName;
            JobSetting jobSetting = JobSetting.load(jobSettingFilePath);

            for (int i = 0; i < jobSetting.UserDataConvertInfoList.Count; i++)
            {
                if (jobSetting.UserDataConvertInfoList[i] == null)
                    continue;

                switch (BufferGroup)
                {
                    case BufferGroup.MultiSubBuffer:
                        foreach (MultiSubBufferManager mBufferManagerItem in _productionController.BufferManagerCollection.BufferManagerTable.Values)
                        {
                            if (mBufferManagerItem.BufferInfo.Name == jobSetting.UserDataConvertInfoList[i].BufferInfo.Name)
                                mBufferManagerItem.ConvertInfo = jobSetting.UserDataConvertInfoList[i];
                        }
                        break;
                    case BufferGroup.General:
                        foreach (BinaryBufferManager bBufferManagerItem in _productionController.BufferManagerCollection.BufferManagerTable.Values)
                        {
                            if (bBufferManagerItem.BufferInfo.Name == jobSetting.UserDataConvertInfoList[i].BufferInfo.Name)
                                bBufferManagerItem.ConvertInfo = jobSetting.UserDataConvertInfoList[i];
                        }
                        break;
                    case BufferGroup.PLD:
                        foreach (PLDBufferManager pldBufferManagerItem in _productionController.BufferManagerCollection.BufferManagerTable.Values)
                        {
                            if (pldBufferManagerItem.BufferInfo.Name == jobSetting.UserDataConvertInfoList[i].BufferInfo.Name)
                                pldBufferManagerItem.ConvertInfo = jobSetting.UserDataConvertInfoList[i];
                        }
                        break;
                    case BufferGroup.eMMC:
                        foreach (BufferManager bufferManagerItem in _productionController.BufferManagerCollection.BufferManagerTable.Values)
                        {
                            if (bufferManagerItem is eMMCUserCodeManager)
                            {
                                eMMCUserCodeManager eMMCUserCodeManagerItem = (eMMCUserCodeManager)bufferManagerItem;
                                eMMCUserCodeManagerItem.ConvertInfo = jobSetting.UserDataConvertInfoList[i];
                            }
                        }
                        break;
                }
            }
        }
    }
}
