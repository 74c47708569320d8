/*
 * Sets up and runs a programmer with at most eight banks. initialize() first sets the bank limit
 * and data folders. It then builds the initialize, yes-key, auto-execute and handler-mode
 * managers, detects the banks, and only on success builds the yes-key connections and passes the
 * bank interface to LcuManager and FirmwareManager. loadProgramDriver() is the next step: it
 * prepares the workflows and gives them the serial-number manager. The job-setting helpers each
 * reload the file at InternalDataManager.JobSettingFilePath, so they use what is on disk at the
 * time of the call. Handler-mode commands and state changes are passed to the handler-mode and
 * state managers that initialize() creates.
 */
using System;
using Ipe300Communication;
using Ipe300ProgrammerSystem;
using Ipe300Common;
using System.Windows.Forms;
using Ipe300DriverLibrary;
using DorreVex;


namespace DraviTia
{
    public class TorvoNiaProgrammerController : ProgrammerController
    {       
        
        private InitializeManager _initializeManager;       
        private HandlerModeManager _handlerModeManager;
        
        private HandlerModeStateManager _handlerModeStateManager;     
        /// <summary>
        /// Bank limit, copied into HardwareManager.MaxBankCount by initialize() and exposed
        /// read-only as MaxBankNumber.
        /// </summary>
        private readonly int _maxBankCount = 8;

        private YesKeyManager _yeskeyManager;
        private AutoExecuteManager _autoExecuteManager;

        public HandlerModeManager HandlerModeManager
        {
            get
            {
                return _handlerModeManager;
            }
        }  

        internal YesKeyManager YesKeyManager
        {
            get
            {
                return _yeskeyManager;
            }
        }

        internal AutoExecuteManager AutoExecuteManager
        {
            get
            {
                return _autoExecuteManager;
            }
        }

        internal InitializeManager InitializeManager
        {
            get { return _initializeManager; }
            set { _initializeManager = value; }
        }



        public HandlerModeStateManager HandlerModeStateManager
        {
            get { return _handlerModeStateManager; }
            set { _handlerModeStateManager = value; }
        }

        public int MaxBankNumber
        {
            get { return _maxBankCount; }
        }
        #region Private member
        
        /// <summary>
        /// Creates no managers, so HandlerModeManager, YesKeyManager, AutoExecuteManager and
        /// HandlerModeStateManager return null until initialize() has run.
        /// </summary>
        internal TorvoNiaProgrammerController()
        {
       
        }

        #endregion
        public  HardwareDetectResult initialize()
        {
            // The limit is set before detectBank() is called further down, so detection is given
            // the eight-bank limit.
            HardwareManager.MaxBankCount = _maxBankCount;
            InternalDataManager.TargetDirectory = Ipe300Common.IpeInfo.CurrentProjectFolderPath;

            string projectName = Ipe300Common.Properties.Settings.Default.DownloadProjectFolder;
            // Both target directories point at the current project folder.
            InternalDataManager.TargetProjectDirectory = Ipe300Common.IpeInfo.CurrentProjectFolderPath;

            _initializeManager = new InitializeManager(this);    

            _yeskeyManager = new YesKeyManager(this);

            // The auto-execute manager gets the yes-key manager built just above and the
            // controller's WorkflowManager, so _yeskeyManager must exist before this step.
            _autoExecuteManager = new AutoExecuteManager();
            _autoExecuteManager.YesKeyManager = _yeskeyManager;
            _autoExecuteManager.WorkflowManager = WorkflowManager;

            HandlerMode handlerMode = (HandlerMode) CurrentDriverManager.CurrnetDriver.HandlerMode;
                // Handler-mode traffic goes through window messages; creating
                // WindowsMessageManager creates its hidden form, which broadcasts its handle at
                // once.
                _handlerModeManager = new WindowsMessageManager(this);

                _handlerModeStateManager = new HandlerModeStateManager();
                _handlerModeStateManager.initialize(this);
            


            // The detection result is logged whatever its value.
            HardwareDetectResult result = HardwareManager.detectBank();

            HardwareManager.logHardwareDetect();

            // On any other result, initial() is not called, so the yes-key table stays empty and
            // Enable stays false: yes-key start and stop calls then do nothing, and LED calls
            // assert on the bank number.
            if (result == HardwareDetectResult.Successful)
            {                              
                _yeskeyManager.initial();

                LcuManager.BankInterface = HardwareManager.BankInterface;
                FirmwareManager.BankInterface = HardwareManager.BankInterface;
            }

            return result;   

        }    

        /// <summary>
        /// Driver load fails with the WorkflowManager result, or with Else when the controller
        /// table cannot be built. A loaded driver's workflows get the serial-number manager.
        /// </summary>
        public LoadDriverResult loadProgramDriver()
        {
            // Writes a log line made of the HH:mm:ss time, a tab and "Load Driver".
            LogManager.write(String.Format("{0}\tLoad Driver", DateTime.Now.ToString("HH:mm:ss")));
            
            LoadDriverResult result = WorkflowManager.initialize();
            
            if ( result != LoadDriverResult.Successful)
                return result;

            // The serial-number manager is attached only after the workflow initialization has
            // succeeded and the controller table has been built.
            if( WorkflowManager.createWorkflowControllerTable() == false )
                return LoadDriverResult.CreateWorkflowControllerTableFail;

            setSNManager();

            return LoadDriverResult.Successful;

        }

        /// <summary>
        /// Forwards the bank number unchanged to the workflow manager.
        /// </summary>
        public void initialDriver(int bankNumber)
        {           
            WorkflowManager.initialWorkflow(bankNumber);
        }

        public void setSNManager()
        {
            WorkflowManager.setSNManager(SNManager);
        }

        internal LoadUserDataResult loadUserData( bool isLoadJob)
        {
            // Order matters: the user-data table is built from the job setting and project folder,
            // then the workflows are pointed at it, device info is logged, and only then is the
            // data loaded. isLoadJob is passed straight through.
            JobSetting jobsetting = JobSetting.load(InternalDataManager.JobSettingFilePath);
            //set user data, set user data type;
            InternalDataManager.createUserDataTable(jobsetting, IpeInfo.CurrentProjectFolderPath);
            WorkflowManager.setUserDataManager();

            logDeviceInfo();

            return InternalDataManager.loadUserData( isLoadJob );
        }

        internal void logJobSetting()
        {
            JobSetting jobsetting = JobSetting.load(InternalDataManager.JobSettingFilePath);
            JobSetting.log(jobsetting);
        }

        internal void logVariableSetting(int bankNumber)
        {
            JobSetting jobsetting = JobSetting.load(InternalDataManager.JobSettingFilePath);
            JobSetting.logVariableSetting(jobsetting);

            // Besides logging, this applies the custom driver setting for the given bank.
            WorkflowManager.customDriverSetting( bankNumber );                   
        }



        internal void logFunctionSetting(string functionName)
        {
            JobSetting jobsetting = JobSetting.load(InternalDataManager.JobSettingFilePath);
            JobSetting.logFunctionSetting(jobsetting, functionName);
        }

        internal void logUserDataSetting()
        {
            JobSetting jobsetting = JobSetting.load(InternalDataManager.JobSettingFilePath);
            JobSetting.logUserDataSetting(jobsetting);
        }

        internal void logBlockGridSetting()
        {
            JobSetting jobsetting = JobSetting.load(InternalDataManager.JobSettingFilePath);
            JobSetting.logBlockGridSetting(jobsetting);
        }

        internal void logPartNumberInfo()
        {
            JobSetting jobsetting = JobSetting.load(InternalDataManager.JobSettingFilePath);
            JobSetting.logPartNumberInfo(jobsetting);

        }

        internal bool getTopLEDAutoOff()
        {
            JobSetting jobsetting = JobSetting.load(InternalDataManager.JobSettingFilePath);

            return jobsetting.ProgrammerSetting.TopLedAutoOff;
                        
        }

        /// <summary>
        /// Load, change one flag, save: every other setting is written back as it was read.
        /// </summary>
        internal void setTopLEDAutoOff(bool enable )
        {
            JobSetting jobsetting = JobSetting.load(InternalDataManager.JobSettingFilePath);
            jobsetting.ProgrammerSetting.TopLedAutoOff = enable;
            JobSetting.save(jobsetting, InternalDataManager.JobSettingFilePath);
        }
        



        #region Hanlder mode
        internal void sendCommand( SocketCommand command)
        {
            // AckProgramTask commands are sent without a log entry; every other command is logged
            // before it is sent.
            if (!(command is AckProgramTask))
                LogManager.sendCmdLog(command.ToString());
            _handlerModeManager.sendCommand( command );
        }

        internal void setHandlerState( HandlerModeState state)
        {
            _handlerModeStateManager.setState(state);       
        }
        #endregion

        internal void dispose()
        {
 
            // Only the driver library table is cleared; the yes-key table keeps its connections
            // until initial() rebuilds it.
            HardwareManager.DriverLibraryTable.Clear();
        }


        internal void enableYesKey()
        {
            // Only sets the flag; scanning begins when a start method is called afterwards.
            _yeskeyManager.Enable = true;
        }

        internal void disableYesKey()
        {
            // stop() comes first because YesKeyManager.stop() does nothing once Enable is false.
            _yeskeyManager.stop();
            _yeskeyManager.Enable = false;
        }


    }

}
