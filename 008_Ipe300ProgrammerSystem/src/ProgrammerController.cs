/*
 * Hands calls from the production forms on to the workflow, read and counter managers, adding what
 * a call needs from another manager, such as the LCU ID for head checks. All managers arrive
 * through the properties; initializeModel then builds a fresh internal data manager from the
 * current project's buffer group and shares it with the workflow and read managers, so it has to
 * run after a project is current. detectTop blocks the caller while a head check runs and turns
 * its per-head results into a bit mask, and logDeviceInfo records the loaded driver and project.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using DorreVex;
using Ipe300Common;

namespace Ipe300ProgrammerSystem
{
    /// <summary>
    /// Front of the programmer system: holds the managers and hands the calls of the production
    /// forms on to the workflow, read and internal data managers.
    /// </summary>
    public class ProgrammerController
    {
        /// <summary>
        /// Poll interval while waiting for a bank to leave Running ( ms )
        /// </summary>
        private readonly int _waitInterval = 10;

        /// <summary>
        /// Nothing here creates these; each stays null until its property is set, and any call that
        /// goes through an unset one throws NullReferenceException.
        /// </summary>
        private ProjectManager _projectManager;
        private CurrentDriverManager _currentDriverManager;
        private CounterManager _counterManager;
        private HardwareManager _hardwareManager;
        private FirmwareManager _firmwareManager;
        private LcuManager _lcuManager;
        private WorkflowManager _workflowManager;
        private ReadManager _readManager;
        private InternalDataManager _internalDataManager;
        private SNManager _snManager;

        #region Property
        public ProjectManager ProjectManager
        {
            get { return _projectManager; }
            set { _projectManager = value; }
        }

        public CurrentDriverManager CurrentDriverManager
        {
            get { return _currentDriverManager; }
            set { _currentDriverManager = value; }
        }

        public CounterManager CounterManager
        {
            get { return _counterManager; }
            set { _counterManager = value; }
        }

        public HardwareManager HardwareManager
        {
            get { return _hardwareManager; }
            set { _hardwareManager = value; }
        }

        public FirmwareManager FirmwareManager
        {
            get { return _firmwareManager; }
            set { _firmwareManager = value; }
        }

        public LcuManager LcuManager
        {
            get { return _lcuManager; }
            set { _lcuManager = value; }
        }

        public WorkflowManager WorkflowManager
        {
            get { return _workflowManager; }
            set { _workflowManager = value; }
        }

        public ReadManager ReadManager
        {
            get { return _readManager; }
            set { _readManager = value; }
        }

        public InternalDataManager InternalDataManager
        {
            get { return _internalDataManager; }
            set { _internalDataManager = value; }
        }

        public SNManager SNManager
        {
            get { return _snManager; }
            set { _snManager = value; }
        }
        #endregion

        /// <summary>
        /// Builds the internal data manager for the buffer group of the loaded project and hands
        /// it to the workflow and read managers. Runs after a project is entered.
        /// </summary>
        public void initializeModel()
        {
            // Read from the current project, so CurrentProject must be set; the new manager
            // replaces whatever the field held, including one set through the property.
            _internalDataManager = InternalDataManager.getInternalDataManager(_projectManager.CurrentProject.ProjectTable.BufferGroup);
            // Given the project and workflow managers as they are now; setting either controller
            // property later does not reach this instance.
            _internalDataManager.ProjectManager = _projectManager;
            _internalDataManager.WorkflowManager = _workflowManager;
            // Both the target directory and the target project directory are the current project
            // folder, read when initializeModel runs.
            _internalDataManager.TargetDirectory = IpeInfo.CurrentProjectFolderPath;
            _internalDataManager.TargetProjectDirectory = IpeInfo.CurrentProjectFolderPath;

            // Without these two lines the workflow and read managers keep the internal data
            // manager they had before.
            _workflowManager.InternalDataManager = _internalDataManager;
            _readManager.InternalDataManager = _internalDataManager;
        }

        #region Workflow
        public void resetWorkflow(int bankNumber)
        {
            _workflowManager.reset(bankNumber);
        }

        public void setSelectedFunction(string functionName)
        {
            _workflowManager.SelectFunctionName = functionName;
        }

        public void startCheckHeadID(int bankNumber, List<int> selectHeadList, byte compareID)
        {
            // The LCU manager's ID is read at each call, so it must be set before a head check
            // starts.
            _workflowManager.checkHeadID(bankNumber, selectHeadList, compareID, _lcuManager.ID);
        }

        public void startCheckHeadID(int bankNumber, List<int> selectHeadList, byte compareID, byte compareSubID)
        {
            _workflowManager.checkHeadID(bankNumber, selectHeadList, compareID, compareSubID, _lcuManager.ID);
        }

        public void startGetHeadCount(int bankNumber, List<int> selectHeadList)
        {
            _workflowManager.getHeadCount(bankNumber, selectHeadList);
        }

        public void startContact(int bankNumber, List<int> testDutList)
        {
            _workflowManager.contact(bankNumber, testDutList);
        }

        public void startProgramming(int bankNumber, List<int> programDutList)
        {
            _workflowManager.start(bankNumber, programDutList);
        }

        public void setFunctionResultLED(int bankNumber)
        {
            _workflowManager.setFunctionResultLED(bankNumber);
        }

        public void forceDeviceHardReset(int bankNumber)
        {
            _workflowManager.forceHardReset(bankNumber);
        }

        /// <summary>
        /// Heads present on the bank, found by the head check that neither reads nor advances the
        /// head counter. Bit i is head i + 1, e.g. heads 1 and 3 give 0x05.
        /// </summary>
        public byte detectTop(int bankNumber)
        {
            // The head ID of the chosen part is hex text without prefix, e.g. "3A" gives 0x3A;
            // text that is not one hex byte makes byte.Parse throw.
            byte headID = byte.Parse(_currentDriverManager.CurrnetDriver.PartNumberInfo.HeadID, NumberStyles.AllowHexSpecifier);

            _workflowManager.reset(bankNumber);
            _workflowManager.checkHeadID_forTopStatus(bankNumber, headID, _lcuManager.ID);
            // Blocks the caller, polling the bank state every 10 ms; the loop has no limit of its
            // own and ends only when the state leaves Running.
            while (_workflowManager.getBankState(bankNumber) == BankState.Running)
                Procedure.Sleep(_waitInterval);

            // Starts with no heads, so a bank that reports no true result gives 0.
            byte topValue = 0;
            foreach (KeyValuePair<int, bool> pair in _workflowManager.getBankObserver(bankNumber).CheckHeadIDResultTable)
            {
                if (pair.Value)
                    topValue |= (byte)(1 << (pair.Key - 1));
            }
            return topValue;
        }

        public void resetCounter()
        {
            // Clears every bank's counts in the shared CounterManager; the bank entries stay.
            _counterManager.reset();
        }
        #endregion

        #region Read master
        public void startReadMaster()
        {
            _readManager.startReadMaster();
        }

        public ReadResult endReadMaster()
        {
            return _readManager.endReadMaster();
        }

        public void saveReadResult()
        {
            _readManager.saveReadResult();
        }
        #endregion

        #region Driver
        public void calulateCustomCheckCode(string bufferName, string filePath)
        {
            _workflowManager.calculateCustomCheckCode(bufferName, filePath);
        }

        public void calulateCustomCheckCode(string bufferName, string filePath, ChecksumSelect checksumSelect)
        {
            _workflowManager.calculateCustomCheckCode(bufferName, filePath, checksumSelect);
        }

        public void bufferBindingSource(string bufferName, string filePath)
        {
            _workflowManager.bufferBindingSource(bufferName, filePath);
        }

        public void saveUserDataConvertInfo(Dictionary<string, UserDataConvertInfo> userDataConvertInfoTable)
        {
            _workflowManager.saveUserDataConvertInfoList(userDataConvertInfoTable);
        }

        public void customizeFileConvert(UserDataConvertInfo userDataConvertInfo)
        {
            _workflowManager.customizeFileConvert(userDataConvertInfo);
        }

        public bool getDriverMethod(string functionName)
        {
            return _workflowManager.getDriverMethod(functionName);
        }

        public void getCustomFormMethod(string itemName, string functionName, bool readOnly)
        {
            _workflowManager.getCustomFormMethod(itemName, functionName, readOnly);
        }
        #endregion

        /// <summary>
        /// Writes the device and project of the loaded driver to the log and to the driver header
        /// of the log file.
        /// </summary>
        public void logDeviceInfo()
        {
            // Needs a current project and a loaded driver setting; the same lines are written to
            // the log and kept as the DriverInfo header.
            ProjectSetting project = _projectManager.CurrentProject;
            List<string> logMessage = new List<string>();

            logMessage.Add(String.Format("{0}\tDevice Info", DateTime.Now.ToString("HH:mm:ss")));
            logMessage.Add(String.Format("\t\tModel : {0}", _currentDriverManager.CurrnetDriver.ModelName));
            logMessage.Add(String.Format("\t\tProject : {0} v{1}", project.ProjectName, project.ProjectTable.ProjectVersion));
            logMessage.Add(String.Format("\t\tLibrary : v{0}", project.ProjectTable.LibraryVersion));
            // Only the LCU version is printed as 8 hex digits; the project and library versions
            // print in their own default form.
            logMessage.Add(String.Format("\t\tLCU : {0} v{1:X8}", project.ProjectTable.LCU, project.ProjectTable.LCUVersion));
            logMessage.Add(String.Format("\t\tBuffer group : {0}", project.ProjectTable.BufferGroup));

            LogManager.write(logMessage);

            // The header keeps the lines as built, so it carries the time stamp of this call.
            LogManager.setHeader(HeaderType.DriverInfo, logMessage);
        }
    }
}
