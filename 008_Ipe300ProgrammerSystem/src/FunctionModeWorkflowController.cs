using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Diagnostics;
using DorreVex;
using Ipe300Common;
using Ipe300DriverLibrary;

using Properties = Ipe300Common.Properties;

namespace Ipe300ProgrammerSystem
{
    /// <summary>
    /// Function Mode Driver
    /// </summary>
    public class FunctionModeWorkflowController
    {
        /// <summary>
        /// Shared by every controller and read by every reflection lookup here, including the
        /// Activator.CreateInstance call in the constructor. It must therefore hold the workflow
        /// type before any controller is built. That type needs a public constructor taking a
        /// DriverLibrary and a public OnWorkFlowEnd event. Its other members are looked up by name;
        /// most are optional, but a few calls throw when the method is missing.
        /// </summary>
        public static Type WorkflowType;
        #region Field
        /// <summary>
        /// Static map from bank number to the command-timeout delegate currently attached for that
        /// bank. It lets a new controller for the same bank detach the previous handler before
        /// attaching its own, so only one handler per bank is registered through this map. Access
        /// to the map is not locked.
        /// </summary>
        private static Dictionary<int, Action<List<int>, ushort>> _libraryCommandTimeoutList = new Dictionary<int, Action<List<int>, ushort>>();

        /// <summary>
        /// bank number
        /// </summary>
        private readonly int _bankNumber = 0;

        /// <summary>
        /// dut count
        /// </summary>
        private readonly int _dutCount = 0;

        /// <summary>
        /// interval to auto contact in chip remove ( ms )
        /// </summary>
        private readonly int _autoContactIntervalms = 1000;

        /// <summary>
        /// Function workflow manager
        /// </summary>
        private FunctionModeWorkflowManager _workflowManager;

        /// <summary>
        /// User data manager ( memory copy )
        /// </summary>
        private UserDataManager _userDataManager;

        /// <summary>
        /// Head manager ( get count and ID )
        /// </summary>
        private HeadManager _headManager;

        /// <summary>
        /// Driver library
        /// </summary>
        private DriverLibrary _driverLibrary;

        /// <summary>
        /// Program driver info
        /// </summary>
        private ProgramDriverInfo _programDriverInfo;

        /// <summary>
        /// workflow in driver library
        /// </summary>
        private object _workflow;
        #endregion

        #region Thread
        /// <summary>
        /// One slot reused by every threaded operation (workflow run, contact, head ID, top status,
        /// head count, checksum and binding scripts). Starting a new operation overwrites the
        /// reference, so one operation per bank is expected at a time. stop and the timeout
        /// handlers join or abort whatever thread it holds at that moment.
        /// </summary>
        private Thread _workflowThread;
        /// <summary>
        /// One-shot workflow timeout created by start. It is disposed by Workflow_OnWorkflowEnd
        /// outside master reads, by WorkflowTimer_Elapsed itself, and by the command-timeout
        /// handler. Master reads never create it and rely on the join timeout in endReadMaster
        /// instead.
        /// </summary>
        private Timer _workflowTimer;
        #endregion

        #region Observer variable
        /// <summary>
        /// Lifecycle flag that worker threads write and the UI reads through State and
        /// getBankObserver. Workflow, contact and chip-remove runs end in Finish. Diagnostics, head
        /// count, scripts and chip add return straight to Ready. Only resetBank takes Finish back
        /// to Ready.
        /// </summary>
        private volatile BankState _state = BankState.Ready;
        private volatile string _currentItemName;
        private volatile int _currentProgress = 0;
        private volatile bool _currentItemResult;
        private volatile ushort _currentCommand;
        /// <summary>
        /// Head ID check result keyed by head number. Each diagnostic run replaces it with the
        /// dictionary returned by HeadManager. volatile covers only the reference, not the
        /// dictionary's contents.
        /// </summary>
        private volatile Dictionary<int, bool> _checkHeadIDResult = new Dictionary<int, bool>();
        private volatile Dictionary<int, bool> _contactResult;
        /// <summary>
        /// Per-DUT results keyed by 1-based DUT number. A missing key means the DUT produced no
        /// result, and the LED, result-string and counter methods treat that case separately. It is
        /// replaced wholesale by the contact thread, the workflow-end event and the timeout
        /// handlers.
        /// </summary>
        private volatile Dictionary<int, ProgramResult> _bankResult = new Dictionary<int, ProgramResult>();
        /// <summary>
        /// Per-DUT error or SW bin codes keyed by DUT number. The diagnostic threads fill it with
        /// Add, which throws on an existing key, so the DUTs they touch must be absent first
        /// (resetBank clears the table). Workflow end and the timeout paths overwrite existing
        /// entries instead.
        /// </summary>
        private volatile Dictionary<int, int> _errorCodeTable = new Dictionary<int, int>();
        /// <summary>
        /// Head numbers, not DUT numbers, whose head-count check failed over or under the limit. In
        /// 16-DUT mode head h covers DUTs 2h-1 and 2h. It is consulted by setFunctionResultLED,
        /// added to the head-count query and passed to the total result log.
        /// </summary>
        private volatile List<int> _headCountLimitTable = new List<int>();
        private volatile Dictionary<string, CustomCheckCode> _customCheckCodeList = new Dictionary<string, CustomCheckCode>();
        private volatile Dictionary<string, bool> _scriptBindingSourceResult = new Dictionary<string, bool>();
        /// <summary>
        /// DUTs reported by the handler, set through setHandlerDutList. An empty list means every
        /// DUT takes part. The LED, error-code mapping and counter code all use the test "empty or
        /// contains".
        /// </summary>
        private volatile List<int> _handlerDutList = new List<int>();

        /// <summary>
        /// Bank number
        /// </summary>
        internal int BankNumber
        {
            get { return _bankNumber; }
        }

        /// <summary>
        /// Bank state
        /// </summary>
        internal BankState State
        {
            // Polled by the caller to learn when a threaded operation has ended, either Finish or
            // back to Ready depending on the operation.
            get { return _state; }
        }

        /// <summary>
        /// Program driver information
        /// </summary>
        internal ProgramDriverInfo ProgramDriverInfo
        {
            get { return _programDriverInfo; }
        }

        /// <summary>
        /// Custom check codt list
        /// </summary>
        internal Dictionary<string, CustomCheckCode> CustomCheckCodeList
        {
            // Returns the live dictionary, which startCalculateCustomCheckCode updates in place
            // per buffer name.
            get { return _customCheckCodeList; }
        }

        /// <summary>
        /// Script binding source result
        /// </summary>
        internal Dictionary<string, bool> ScriptBindingSourceResult
        {
            // Returns the current dictionary reference. startScriptBindingSource clears that
            // dictionary first and then replaces the reference, so a reference obtained earlier
            // becomes empty and stale.
            get { return _scriptBindingSourceResult; }
        }
        #endregion
        #region Read Master Thread
        /// <summary>
        /// Read master thread
        /// </summary>
        private Thread _readThread;

        /// <summary>
        /// Read master result
        /// </summary>
        private ReadResult _readMasterResult = ReadResult.None;
        #endregion
        #region Chip quick remove and add
        /// <summary>
        /// Set by stopChipRemove and checked on every pass of the chip-remove polling loop to end
        /// it early.
        /// </summary>
        private bool _chipRemoveFinish = false;
        /// <summary>
        /// True only when the remove loop ends with no DUT still marked as needing removal. Read
        /// back through endChipRemove.
        /// </summary>
        private bool _chipRemoveResult = false;
        private bool _chipAddFinish = false;
        /// <summary>
        /// Set when the chip-add loop sees every existing head report a chip. chipAdd does not
        /// clear it, so it keeps a true value from an earlier add.
        /// </summary>
        private bool _chipAddResult = false;
        /// <summary>
        /// One event shared by the remove and add loops. Set wakes the current 380 ms wait at once.
        /// Because it is an AutoResetEvent, a Set with no waiter stays signaled and shortens the
        /// next wait of either loop.
        /// </summary>
        internal AutoResetEvent _stopChipRemove = new AutoResetEvent(false);
        #endregion
        #region Diagnostic
        /// <summary>
        /// Started at the beginning of workflow, diagnostic and head-count runs and stopped when
        /// they end. Start on a stopped watch resumes it, so elapsed time accumulates across
        /// operations until resetBank calls Reset.
        /// </summary>
        private volatile Stopwatch _elapsedTimeStopwatch = new Stopwatch();
        /// <summary>
        /// Snapshot copied from the stopwatch when an operation ends. It is passed to the observer
        /// and by ref to the total result log.
        /// </summary>
        private TimeSpan _elapsedTime = new TimeSpan();
        #endregion
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="workflowManager">Function mode workflow manager</param>
        /// <param name="driverLibrary">Driver library</param>
        /// <param name="userDataManager">User data manager</param>
        internal FunctionModeWorkflowController(FunctionModeWorkflowManager workflowManager, DriverLibrary driverLibrary, UserDataManager userDataManager)
        {
            // Initial
            _workflowManager = workflowManager;
            // The bank number comes from the driver library, not from the manager. Every
            // bank-filtered event and the timeout map use this value.
            _bankNumber = driverLibrary.BankNumber;
            if (userDataManager != null)
                _userDataManager = userDataManager;
            _dutCount = workflowManager.DUTCount;

            _checkHeadIDResult = new Dictionary<int, bool>();
            _bankResult = new Dictionary<int, ProgramResult>();
            _errorCodeTable = new Dictionary<int, int>();
            _headCountLimitTable = new List<int>();

            // 將project middleware內容塞充driverLibrary ( blockgrid, block, file resources )
            _driverLibrary = driverLibrary;
            // The part number info comes from the current driver (CurrnetDriver as named) so that
            // library calls see the selected device.
            _driverLibrary.CurrentPartNumberInfo = _workflowManager.CurrentDriverManager.CurrnetDriver.PartNumberInfo;
            if (userDataManager != null)
            {
                _driverLibrary.UserDataManager = userDataManager;
                // Points the user data manager at the current project folder so buffer resources
                // resolve from there. Skipped when no user data manager is given.
                _driverLibrary.UserDataManager.ResourcesFolderPath = IpeInfo.CurrentProjectFolderPath;
            }
            _driverLibrary.ProjectManager = _workflowManager.ProjectManager;
            _driverLibrary.BlockGridManager = _workflowManager.BlockGridManager;

            // The bank DUT count given to the driver library comes from the project table, while
            // the contact manager and the loops below use the manager's DUTCount.
            ushort bankDutCount = (ushort)((int)_workflowManager.ProjectManager.CurrentProject.ProjectTable.DutCount);
            _driverLibrary.BankDutCount = bankDutCount;
            // Each controller gets a new contact manager for its bank, with IO assignments taken
            // from the project.
            _driverLibrary.ContactManager = new ContactManager(_bankNumber, (int)_workflowManager.DUTCount, IpeInfo.ExePath);
            _driverLibrary.ContactManager.IOList = _workflowManager.ProjectManager.getContactIOList();
            _driverLibrary.ContactManager.DutNumberList = new List<int[]>();
            // In 16-DUT mode the DUTs are split into two groups of eight: odd DUTs in group 0 and
            // even DUTs in group 1. For i = 3 the code stores 7 in group 0 and 8 in group 1. Any
            // other count gives one group numbered 1 to N.
            if (_workflowManager.DUTCount == 16)
            {
                _driverLibrary.ContactManager.DutNumberList.Add(new int[8]);
                _driverLibrary.ContactManager.DutNumberList.Add(new int[8]);
                for (int i = 0; i < 8; i++)
                {
                    _driverLibrary.ContactManager.DutNumberList[0][i] = i * 2 + 1;
                    _driverLibrary.ContactManager.DutNumberList[1][i] = i * 2 + 2;
                }
            }
            else
            {
                int[] dutNumberList = new int[_workflowManager.DUTCount];
                for (int i = 0; i < _workflowManager.DUTCount; i++)
                    dutNumberList[i] = i + 1;
                _driverLibrary.ContactManager.DutNumberList.Add(dutNumberList);
            }

            // The head manager wraps the same driver library and supplies head existence, head
            // IDs, head counts and their error codes for the diagnostic methods.
            _headManager = new HeadManager(_driverLibrary, _workflowManager.CurrentDriverManager.CurrnetDriver);

            // The workflow is built with the driver library as its only constructor argument, so
            // it and this controller share the same library state: DutStatus, SWBinTable,
            // SystemStatus and the rest.
            _workflow = Activator.CreateInstance(WorkflowType, new object[] { _driverLibrary });
            // Copies each project variable onto the workflow property of the same name. SetValue
            // receives an int, so a property of another type throws. A missing property is logged
            // and skipped.
            foreach (KeyValuePair<string, int> item in _workflowManager.ProjectManager.CurrentProject.ConfigSetting.VariableSettingTable)
            {
                string name = item.Key;
                int value = item.Value;
                PropertyInfo propertyInfo = WorkflowType.GetProperty(name);
                if (propertyInfo != null)
                    propertyInfo.SetValue(_workflow, value, null);
                else
                    ErrorManager.write(string.Format("Cannot find property while set worklfow variable. variable : {0}", name));
            }

            // Captured once here, so a later change to the library's ProgramDriverInfo is not
            // reflected in this field.
            _programDriverInfo = _driverLibrary.ProgramDriverInfo;

            // 註冊訊息轉送事件
            EventInfo onInsertionGetResultEvent = WorkflowType.GetEvent("OnInsertionGetResult");
            // GetEvent returns null when the workflow type has no OnWorkFlowEnd event, and
            // AddEventHandler on null then throws. The event's delegate type must match
            // Action<int, Dictionary<int, ProgramResult>>.
            EventInfo onWorkFlowEndEvent = WorkflowType.GetEvent("OnWorkFlowEnd");
            onWorkFlowEndEvent.AddEventHandler(_workflow, new Action<int, Dictionary<int, ProgramResult>>(Workflow_OnWorkflowEnd));

            // Detaches from this driver library the handler that an earlier controller registered
            // for the same bank number, so only one handler per bank is kept in the map.
            if (_libraryCommandTimeoutList.ContainsKey(_bankNumber))
            {
                _driverLibrary.OnCommandTimeout -= _libraryCommandTimeoutList[_bankNumber];
                _libraryCommandTimeoutList.Remove(_bankNumber);
            }
            // Holds the delegate in a variable so the same instance can be stored and later
            // removed with -=, which needs an equal delegate.
            Action<List<int>, ushort> dutyLibrary_OnCommandTimeout = DiverLibrary_OnCommandTimeout;
            _driverLibrary.OnCommandTimeout += dutyLibrary_OnCommandTimeout;
            _libraryCommandTimeoutList.Add(_bankNumber, dutyLibrary_OnCommandTimeout);
            // The disk-full handler is attached only when a user data manager was passed to the
            // constructor.
            if (_userDataManager != null)
                _userDataManager.OnDiskFull += new Action(UserDataManager_OnDiskFull);
            // Progress events are static and shared by every bank. Each controller subscribes, and
            // the handlers ignore events for other bank numbers.
            Ipe300DriverLibrary.Progress.OnItemStart += new Action<int, string>(Progress_OnItemStart);
            Ipe300DriverLibrary.Progress.OnItemProgressChanged += new Action<int, int>(Progress_OnItemProgressChanged);
            Ipe300DriverLibrary.Progress.OnItemEnd += new Action<int, bool>(Progress_OnItemEnd);
        }
        #endregion
        #region Public method
        /// <summary>
        /// Remove command timeout event
        /// </summary>
        internal void removeCommandTimeoutEvent(int bankNumber)
        {
            // Detaches the handler stored for the given bank from this controller's driver library
            // and forgets it, which is needed before another controller for that bank is created
            // or this one is dropped.
            if (_libraryCommandTimeoutList.ContainsKey(bankNumber))
            {
                _driverLibrary.OnCommandTimeout -= _libraryCommandTimeoutList[bankNumber];
                _libraryCommandTimeoutList.Remove(bankNumber);
            }
        }

        #region Workflow method

        /// <summary>
        /// Start workflow
        /// </summary>
        /// <param name="executeItemList">Execute item list</param>
        /// <param name="dutList">Program DUT list</param>
        public void start(List<string> executeItemList, List<int> dutList)
        {
            // Only a bank in Ready may start. After a run ends in Finish, resetBank must be called
            // before the next start.
            ErrorManager.assert(_state == BankState.Ready, "Start workflow while bank state is not Ready");
            // Keeps only the DUTs allowed by the project's parity setting. For example, Odd turns
            // {1,2,3,4} into {2,4}.
            List<int> programDutList = refreshProgramDutList(dutList);

            _state = BankState.Running;
            // Requires a user data manager, set by the constructor or by setUserDataManager;
            // otherwise this call throws NullReferenceException.
            _userDataManager.initialize();
            _driverLibrary.SelectFunctionName = _workflowManager.SelectFunctionName;
            _driverLibrary.ExecuteProgramNameList = executeItemList;

            // Set a alarm for workflow
            int timeoutms = _workflowManager.ProjectManager.CurrentProject.ProjectTable.Timeout * 1000;
            // One-shot timer: a period of -1 means no repeat. Its delay is the project timeout in
            // seconds times 1000, so 60 gives 60000 ms. The filtered DUT list becomes the callback
            // state so the timeout handler can fail exactly those DUTs. It is armed before the
            // thread starts, so thread start-up counts toward the limit.
            _workflowTimer = new Timer(new TimerCallback(WorkflowTimer_Elapsed), programDutList, timeoutms, -1);

            _workflowThread = new Thread(startWorkflow);
            _workflowThread.Priority = ThreadPriority.AboveNormal;
            _workflowThread.Name = string.Format("Workflow thread #{0}", _bankNumber);
            _workflowThread.IsBackground = true;
            // Both lists travel in one object array because a ParameterizedThreadStart takes a
            // single argument.
            _workflowThread.Start(new object[] { executeItemList, programDutList });
        }

        /// <summary>
        /// Start work flow
        /// </summary>
        private void startWorkflow(object arg)
        {
            // Get arguments
            object[] args = (object[])arg;
            List<string> executeItemList = (List<string>)args[0];
            List<int> programDutList = (List<int>)args[1];

            // The item label starts as Ready. The progress events then replace it with each item's
            // name, and the end handler sets it to Finish.
            _currentItemName = Properties.Resources.Ready;

            _elapsedTimeStopwatch.Start();
            // Run returns no result that is used here; results arrive through the OnWorkFlowEnd
            // event raised from inside Run. Without a Run method the thread goes straight to
            // Finish with no results.
            MethodInfo runMethod = WorkflowType.GetMethod("Run");
            if (runMethod != null)
                runMethod.Invoke(_workflow, new object[] { executeItemList, programDutList });

            // Reached only when Run returns normally. When a timeout handler aborts the thread,
            // that handler sets Finish itself.
            _state = BankState.Finish;
        }

        /// <summary>
        /// Stop work flow
        /// </summary>
        public void stop()
        {
            // Asks the workflow to stop on its own, if it has setStopRunning, then waits up to 3 s
            // for the thread. This does not change _state or dispose the workflow timer.
            MethodInfo setStopRunning = WorkflowType.GetMethod("setStopRunning");
            if (setStopRunning != null)
                setStopRunning.Invoke(_workflow, null);

            bool andThreadAlive = _workflowThread.Join(3000);
            ErrorManager.assert(andThreadAlive, "Workflow thread is still running after stop");

            // Clearing the reference means a later timeout callback or stop has no thread to join.
            _workflowThread = null;
        }

        /// <summary>
        /// Reset Function mode LED
        /// </summary>
        internal void resetLED()
        {
            // 0xff in all four bytes lights both red and green for every DUT. setFunctionResultLED
            // uses the same both-on pattern for a DUT without a result.
            byte redLEDStatus = 0xff;
            _driverLibrary.ControlLED(redLEDStatus, redLEDStatus, redLEDStatus, redLEDStatus);
        }

        /// <summary>
        /// Set LED
        /// </summary>
        /// <param name="redLEDStatus">Red LED status</param>
        /// <param name="greemLEDStatus">Green LED status</param>
        private void setLED(ushort redLEDStatus, ushort greemLEDStatus)
        {
            // Splits each 16-bit mask into low and high bytes, in the order red low, red high,
            // green low, green high. Bit i belongs to DUT i+1. For example red 0x0105 becomes 0x05
            // and 0x01, so DUTs 1, 3 and 9 are red.
            _driverLibrary.ControlLED(
                (byte)(redLEDStatus),
                (byte)(redLEDStatus >> 8),
                (byte)(greemLEDStatus),
                (byte)(greemLEDStatus >> 8)
                );
        }

        /// <summary>
        /// Set function mode result LED
        /// </summary>
        internal void setFunctionResultLED()
        {
            ushort redLEDStatus = 0;
            ushort greenLEDStatus = 0;

            // Builds one red and one green bit per DUT, then sends both masks in one setLED call.
            // For example, with 8 DUTs and no limited heads, results {1:true, 3:false} and DUT 2
            // absent: red = 0x03 (DUTs 1, 2) and green = 0x06 (DUTs 2, 3).
            for (int i = 0; i < _workflowManager.DUTCount; i++)
            {
                int dut = i + 1;
                // _headCountLimitTable holds head numbers, so in 16-DUT mode a DUT maps to its
                // head by (dut+1)/2: DUTs 5 and 6 both map to head 3. Otherwise DUT and head
                // numbers are equal.
                bool dutHeadCountLimit = _headCountLimitTable.Contains(
                    _workflowManager.DUTCount == 16 ? (dut + 1) / 2 : dut);

                // No result and no head-count limit: both colours on, the same pattern resetLED
                // uses.
                if (!_bankResult.ContainsKey(dut) && !dutHeadCountLimit)
                {
                    redLEDStatus |= (ushort)(1 << i);
                    greenLEDStatus |= (ushort)(1 << i);
                }
                else if (dutHeadCountLimit)
                {
                    // A limited head's DUT shows green only when the handler list is empty or
                    // names this DUT. Otherwise it gets both colours, like a DUT with no result.
                    if (_handlerDutList.Count == 0 || _handlerDutList.Contains(dut))
                    {
                        greenLEDStatus |= (ushort)(1 << i);
                    }
                    else
                    {
                        redLEDStatus |= (ushort)(1 << i);
                        greenLEDStatus |= (ushort)(1 << i);
                    }
                }
                else
                {
                    // A result whose Result is true sets only the red bit, and a false one only
                    // the green bit.
                    if (_bankResult[dut].Result)
                        redLEDStatus |= (ushort)(1 << i);
                    else
                        greenLEDStatus |= (ushort)(1 << i);
                }
            }
            setLED(redLEDStatus, greenLEDStatus);
        }

        /// <summary>
        /// For each progrem inital
        /// </summary>
        internal void initialWorkflow()
        {
            // 將使用者暫時修改的變數寫入driver
            foreach (KeyValuePair<string, int> item in _workflowManager.ProjectManager.CurrentProject.ConfigSetting.VariableSettingTable)
            {
                // Pushes the current project variables into the workflow again before each run, so
                // values changed since construction take effect. Unknown names are logged, not
                // thrown.
                string name = item.Key;
                int value = item.Value;
                PropertyInfo propertyInfo = WorkflowType.GetProperty(name);
                if (propertyInfo != null)
                    propertyInfo.SetValue(_workflow, value, null);
                else
                    ErrorManager.write(string.Format("Cannot find property while set worklfow variable. variable : {0}", name));
            }

            // 將blockgrid變數寫入driverLibrary
            foreach (BlockGridSetting setting in _workflowManager.ProjectManager.CurrentProject.BlockGridCollectionSetting.BlockGridSettingList)
            {
                // Each block grid becomes two parallel arrays indexed by memory block: enable
                // flags from IsChecked and start addresses from ValueStart.
                int sectorCount = setting.MemBlockList.Count;
                bool[] enableFlag = new bool[sectorCount];
                ulong[] sectorList = new ulong[sectorCount];

                for (int i = 0; i < sectorCount; i++)
                {
                    enableFlag[i] = setting.MemBlockList[i].IsChecked;
                    sectorList[i] = setting.MemBlockList[i].ValueStart;
                }

                // Precheck is passed only when the precheck item is enabled. A checked but
                // disabled precheck still sends false.
                bool precheck = false;
                if (setting.PreCheckItemInfo.Enabled)
                    precheck = setting.PreCheckItemInfo.Checked;

                _driverLibrary.BlockGridManager.importBlockGrid(setting.Name, enableFlag, sectorList, precheck);
            }

            // 將target zone list寫入driverLibrary
            if (_workflowManager.ProjectManager.CurrentProject.TargetZoneList!=null)
                _driverLibrary.TargetZoneList = _workflowManager.ProjectManager.CurrentProject.TargetZoneList;

            // Initial runs last, after variables, block grids and target zones are in place, so
            // the workflow sees the updated settings. It is optional.
            MethodInfo initial = WorkflowType.GetMethod("Initial");
            if (initial != null)
                initial.Invoke(_workflow, null);
        }

        internal void setSNManager(SNManager snManager)
        {
            _driverLibrary.snManager = snManager;
        }

        private void resetFirmware()
        {
            // Optional workflow call: a missing ResetFirmware method is skipped silently. contact,
            // resetBank and every timeout path rely on this.
            MethodInfo resetFirmware = WorkflowType.GetMethod("ResetFirmware");
            if (resetFirmware != null)
                resetFirmware.Invoke(_workflow, null);
        }

        private void closeVoltage()
        {
            // Optional like resetFirmware. It is called right after it on every path that shuts a
            // bank down.
            MethodInfo closeVoltage = WorkflowType.GetMethod("CloseVoltage");
            if (closeVoltage != null)
                closeVoltage.Invoke(_workflow, null);
        }

        private void setLEDFail(List<int> dutList)
        {
            // Optional workflow call that passes the DUT list as the method's single argument.
            MethodInfo closeVoltage = WorkflowType.GetMethod("setLEDFail");
            if (closeVoltage != null)
                closeVoltage.Invoke(_workflow, new object[] { dutList });
        }
        #endregion
        #region Contact test
        /// <summary>
        /// TTL Contact
        /// </summary>
        internal void contact()
        {
            // Builds DUTs 1 to DUTCount and hands them to the list overload, which filters them by
            // parity.
            List<int> dutList = new List<int>();
            int dutCount = _workflowManager.DUTCount;
            for (int i = 0; i < dutCount; i++)
                dutList.Add(i + 1);
            contact(dutList);
        }

        /// <summary>
        /// TTL Contact
        /// </summary>
        /// <param name="dutList">Contact test DUT list</param>
        internal void contact(List<int> dutList)
        {
            // Same Ready requirement as start. The contact result replaces _bankResult, so it also
            // feeds later LED and chip-remove steps.
            ErrorManager.assert(_state == BankState.Ready, "Start workflow while bank state is not Ready");

            _currentItemName = Properties.Resources.ContactTest;
            LogManager.functionLog(_currentItemName, _bankNumber);
            List<int> programDutList = refreshProgramDutList(dutList);

            _state = BankState.Running;
            _workflowThread = new Thread(startContact);
            _workflowThread.Priority = ThreadPriority.AboveNormal;
            _workflowThread.Name = string.Format("Contact thread #{0}", _bankNumber);
            _workflowThread.IsBackground = true;
            // The filtered DUT list is the thread argument. No workflow timer is armed for a
            // contact test.
            _workflowThread.Start(programDutList);
        }

        /// <summary>
        /// Start chip remove contact test
        /// </summary>
        private void startContact(object arg)
        {
            List<int> dutList = (List<int>)arg;

            // Without a TTL_Contact method nothing is sent to the device and the bank goes to
            // Finish with the previous _bankResult kept.
            MethodInfo contact = WorkflowType.GetMethod("TTL_Contact");
            if (contact != null)
            {
                // Builds the DUT mask with bit dut-1 per DUT. For example {1,3,4} gives 0x0D. The
                // mask is used to select DUTs and is read back after the test.
                _driverLibrary.SystemStatus = true;
                _driverLibrary.DutStatus = 0;
                for (int i = 0; i < dutList.Count; i++)
                    _driverLibrary.DutStatus = (ushort)(_driverLibrary.DutStatus | (1 << (dutList[i] - 1)));

                // The FPGA and LCU are reset and the DUT maximum and selection are set before the
                // contact call, so the test starts from a known device state.
                _driverLibrary.ResetSystemFPGA();
                _driverLibrary.ResetLCU();
                _driverLibrary.SetMaxiumOfDut();
                _driverLibrary.SelectDUT(_driverLibrary.DutStatus);

                contact.Invoke(_workflow, null);

                // Firmware reset and voltage off follow the contact test whether or not it passed.
                resetFirmware();
                closeVoltage();

                Dictionary<int, ProgramResult> contactResult = new Dictionary<int, ProgramResult>();

                for (int i = 0; i < dutList.Count; i++)
                {
                    int dut = dutList[i];
                    // A DUT counts as contacted only if its bit is still set in DutStatus after
                    // TTL_Contact. For DUT 3 the test is (DutStatus & 0x04) == 0x04.
                    bool result = (_driverLibrary.DutStatus & (1 << (dut - 1))) == (1 << (dut - 1));
                    int swBin = 0;
                    // The SW bin defaults to 0 when the workflow stored nothing for the DUT.
                    if (_driverLibrary.SWBinTable.ContainsKey(dut))
                        swBin = _driverLibrary.SWBinTable[dut];
                    ProgramResult item = new ProgramResult(dut, result, swBin);
                    contactResult.Add(dut, item);
                }

                // The whole result dictionary is replaced, so DUTs outside the filtered list lose
                // any earlier result.
                _bankResult = contactResult;
                LogManager.resultLog(
                    _bankNumber,
                    _workflowManager.SelectFunctionName,
                    _bankResult,
                    _workflowManager.ProjectManager);
            }
            
            _state = BankState.Finish;
        }
        #endregion
        #region Chip quick remove and add
        /// <summary>
        /// Start chip remove
        /// </summary>
        internal void chipRemove()
        {
            // Lists every DUT 1 to DUTCount. The list is not filtered by parity here.
            List<int> dutList = new List<int>();
            int dutCount = _workflowManager.DUTCount;
            for (int i = 0; i < dutCount; i++)
                dutList.Add(i + 1);
            chipRemove(dutList);
        }

        /// <summary>
        /// Start chip remove
        /// </summary>
        /// <param name="pickDutList">Pick chip dut list</param>
        internal void chipRemove(List<int> pickDutList)
        {
            // Runs startChipRemove directly, so the caller blocks until the polling loop ends.
            // stopChipRemove has to be called from another thread to end it early.
            _chipRemoveResult = false;
            _chipRemoveFinish = false;
            _state = BankState.Running;
            startChipRemove(pickDutList);
        }

        /// <summary>
        /// Start chip remove
        /// </summary>
        internal void startChipRemove(object arg)
        {
            List<int> dutList = (List<int>)arg;
            ushort redLEDStatus = 0;
            ushort greenLEDStatus = 0;
            ushort needToRemoveDut = 0;

            // Seeds the LED masks from the last results. A DUT without a result lights both
            // colours at once. A DUT with a result is marked in needToRemoveDut and shows the same
            // red or green choice as setFunctionResultLED.
            for (int i = 0; i < _workflowManager.DUTCount; i++)
            {
                int dut = i + 1;
                if (!_bankResult.ContainsKey(dut))
                {
                    redLEDStatus |= (ushort)(1 << i);
                    greenLEDStatus |= (ushort)(1 << i);
                }
                else
                {
                    needToRemoveDut |= (ushort)(1 << i);
                    if (_bankResult[dut].Result)
                        redLEDStatus |= (ushort)(1 << i);
                    else
                        greenLEDStatus |= (ushort)(1 << i);
                }
            }
            // The library DUT mask is seeded with the DUTs that still hold a chip, before the
            // first CheckIC.
            _driverLibrary.DutStatus = needToRemoveDut;

            ushort dutResult;
            // Target mask for "every DUT shows both colours": 16 DUTs give 0xffff, 4 give 0x0f,
            // and any other count gives 0xff. The loop exits once both masks reach it.
            if (_workflowManager.DUTCount == 16)
                dutResult = 0xffff;
            else if (_workflowManager.DUTCount == 4)
                dutResult = 0x0f;
            else
                dutResult = 0xff;
            // auto contact
            
            MethodInfo checkIC = WorkflowType.GetMethod("CheckIC");
            if (checkIC != null)
            {
                // 1000 - 500 - 120 = 380 ms. This first pause precedes the first poll.
                Procedure.Sleep(_autoContactIntervalms-500-120);
                do
                {
                    // Waits 380 ms, or less if stopChipRemove signals. The following 120 ms sleep
                    // makes each pass about 500 ms.
                    _stopChipRemove.WaitOne(_autoContactIntervalms - 500 - 120);
                    checkIC.Invoke(_workflow, new object[0] { });
                    // A bit that differs between DutStatus and needToRemoveDut marks a changed
                    // DUT, and that DUT's LED becomes both colours. For example, needToRemoveDut
                    // 0x05 and DutStatus 0x04 give 0x01, so DUT 1 is shown as removed.
                    redLEDStatus |= (ushort)(_driverLibrary.DutStatus ^ needToRemoveDut);
                    greenLEDStatus |= (ushort)(_driverLibrary.DutStatus ^ needToRemoveDut);
                    Procedure.Sleep(120);
                    _driverLibrary.ControlLED(
                    (byte)(redLEDStatus & 0xff), (byte)((redLEDStatus >> 8) & 0xff),
                    (byte)(greenLEDStatus & 0xff), (byte)((greenLEDStatus >> 8) & 0xff));
                    // Keeps only DUTs still reported present. In the example 0x05 & 0x04 = 0x04,
                    // so only DUT 3 is still waited on.
                    needToRemoveDut &= _driverLibrary.DutStatus;

                    if (greenLEDStatus == dutResult && redLEDStatus == dutResult)
                    { break; }
                } while (!_chipRemoveFinish && needToRemoveDut != 0x00);

                // Success only when no DUT is left to remove. A stop before that leaves the result
                // false.
                if (needToRemoveDut == 0x00)
                    _chipRemoveResult = true;
            }

            _state = BankState.Finish;
            ErrorManager.write(string.Format("Chip Remove Thread #{0} End : _chipPickFinishi {1}, DutStatus {2}",
                _bankNumber, _chipRemoveFinish, _driverLibrary.DutStatus.ToString("X")));
        }

        /// <summary>
        /// Stop chip remove
        /// </summary>
        internal void stopChipRemove()
        {

            _chipRemoveFinish = true;
            _stopChipRemove.Set();
        }

        /// <summary>
        /// End chip remove
        /// </summary>
        internal bool endChipRemove()
        {
            return _chipRemoveResult;
        }

        /// <summary>
        /// Start chip add
        /// </summary>
        internal void chipAdd()
        {
            // Runs startChipAdd on the calling thread. stopChipAdd must come from another thread
            // to end the loop early.
            _chipAddFinish = false;
            _state = BankState.Running;
            startChipAdd();
        }

        /// <summary>
        /// Start chip add
        /// </summary>
        /// <param name="placeDutList">Place chip dut list</param>
        internal void chipAdd(List<int> placeDutList)
        {

        }

        /// <summary>
        /// Start chip add
        /// </summary>
        internal void startChipAdd()
        {
            // Mask of heads that exist. The loop waits until CheckIC reports a chip on every one
            // of them.
            ushort headExist = _headManager.getExistHeads();
            ushort newPlaceDut = 0;
            MethodInfo checkIC = WorkflowType.GetMethod("CheckIC");
            if (checkIC != null)
            {
                _chipAddFinish = false;
                do
                {
                    _stopChipRemove.WaitOne(_autoContactIntervalms - 500 - 120);
                    // DutStatus is reset to the full head mask before every CheckIC, so each pass
                    // tests all heads again rather than only those still missing.
                    _driverLibrary.DutStatus = headExist;
                    checkIC.Invoke(_workflow, new object[0] { });
                    Procedure.Sleep(120);
                    int bankNumber = _driverLibrary.BankNumber;
                    newPlaceDut = _driverLibrary.DutStatus;
                } while (!_chipAddFinish && newPlaceDut != headExist);

                if (newPlaceDut == headExist)
                    _chipAddResult = true;
            }
            // Chip add ends in Ready, not Finish, so no resetBank is needed before the next
            // operation.
            _state = BankState.Ready;
        }

        /// <summary>
        /// Stop chip add
        /// </summary>
        internal void stopChipAdd()
        {
            // Same pattern as stopChipRemove: the flag ends the loop and the shared event cuts the
            // current 380 ms wait short.
            _chipAddFinish = true;
            _stopChipRemove.Set();
        }

        /// <summary>
        /// End chip add
        /// </summary>
        internal bool endChipAdd()
        {
            return _chipAddResult;
        }
        #endregion
        #region Diagnostic
        /// <summary>
        /// Picks heads by parity. Odd selects heads 2, 4, … and Even selects 1, 3, …, matching
        /// refreshProgramDutList. With 8 heads and Odd the list is {2,4,6,8}. Other enum values
        /// select nothing.
        /// </summary>
        internal void checkHeadID(byte compareHeadID, uint lcuID)
        {
            List<int> selectHeadList = new List<int>();
            DutEnable dutEnable = _workflowManager.ProjectManager.CurrentProject.ProjectTable.DutEnable;
            int maxheadPerBank = _headManager.MaxHeadCountPerBank;

            for (int i = 0; i < maxheadPerBank; i++)
            {
                if (dutEnable == DutEnable.Odd && (i + 1) % 2 == 0)
                    selectHeadList.Add(i + 1);
                else if (dutEnable == DutEnable.Even && (i + 1) % 2 == 1)
                    selectHeadList.Add(i + 1);
                else if (dutEnable == DutEnable.All)
                    selectHeadList.Add(i + 1);
            }
            checkHeadID(selectHeadList, compareHeadID, lcuID);
        }
        /// <summary>
        /// Same Ready requirement as start. Diagnostics return to Ready themselves, so no resetBank
        /// is needed in between.
        /// </summary>
        internal void checkHeadID(List<int> selectHeadList, byte compareHeadID, uint lcuID)
        {
            ErrorManager.assert(_state == BankState.Ready, "Start checkHeadID while bank state is not Ready");
            _currentItemName = Properties.Resources.CheckHeadID;

            _state = BankState.Running;
            // Head h sets bit h-1. Only heads 1 to 8 fit: a head 9 shifts to bit 8, which the byte
            // cast drops.
            byte selectHead = 0x00;
            for (int i = 0; i < selectHeadList.Count; i++)
                selectHead |= (byte)(1 << (selectHeadList[i] - 1));


            _workflowThread = new Thread(startDiagnostic);
            _workflowThread.Priority = ThreadPriority.AboveNormal;
            _workflowThread.Name = string.Format("Check Head ID thread #{0}", _bankNumber);
            _workflowThread.IsBackground = true;
            // Three arguments, so startDiagnostic calls HeadManager without a sub ID.
            _workflowThread.Start(new object[] { selectHead, compareHeadID, lcuID });
        }

        private void startDiagnostic(object arg)
        {
            object[] args = (object[])arg;
            byte selectHead = (byte)args[0];
            byte compareHeadID = (byte)args[1];
            uint lcuID = (uint)args[2];

            _elapsedTimeStopwatch.Start();

            // A fourth argument exists only when the compareSubID overload started the thread.
            if (args.Length > 3)
            {
                byte compareSubID = (byte)args[3];
                _checkHeadIDResult = _headManager.checkHeadID(selectHead, compareHeadID, compareSubID);
            }
            else
                _checkHeadIDResult = _headManager.checkHeadID(selectHead, compareHeadID, null);

            // For failed heads, HeadCountOverUpperLimit is rewritten to
            // HeadCountNotMatchExpectWithLCUID and the head is recorded as limited.
            // HeadCountLessThanExpect is recorded as limited without rewriting. The indexer throws
            // if a failed head has no code in the head manager table.
            foreach (KeyValuePair<int, bool> pair in _checkHeadIDResult)
            {
                if (!pair.Value)
                {
                    if (_headManager.errorCodeTable[pair.Key] == (int)SystemErrorCode.HeadCountOverUpperLimit)
                    {
                        _headManager.errorCodeTable[pair.Key] = (int)SystemErrorCode.HeadCountNotMatchExpectWithLCUID;
                        _headCountLimitTable.Add(pair.Key);
                    }
                    if (_headManager.errorCodeTable[pair.Key] == (int)SystemErrorCode.HeadCountLessThanExpect)
                    {
                        _headCountLimitTable.Add(pair.Key);
                    }
                }
            }

            // Copies head codes into the DUT-keyed table. In 16-DUT mode head h fills DUTs 2h-1
            // and 2h, so head 3 fills 5 and 6, each only if the handler list is empty or names it.
            // Add throws if a DUT already has a code, so the table must be cleared between
            // diagnostic runs.
            foreach (KeyValuePair<int, int> pair in _headManager.errorCodeTable)
            {
                if (_workflowManager.DUTCount == 16)
                {
                    // 16 BLU單插頭號/ 雙插頭號對應DUT號
                    if (_handlerDutList.Contains(pair.Key * 2 - 1) || _handlerDutList.Count == 0)
                        _errorCodeTable.Add(pair.Key * 2 - 1, pair.Value);
                    if (_handlerDutList.Contains(pair.Key * 2) || _handlerDutList.Count == 0)
                        _errorCodeTable.Add(pair.Key * 2, pair.Value);
                }
                else
                    _errorCodeTable.Add(pair.Key, pair.Value);
            }

            _elapsedTimeStopwatch.Stop();
            _elapsedTime = _elapsedTimeStopwatch.Elapsed;
            // Diagnostics leave the bank in Ready, not Finish.
            _state = BankState.Ready;
        }

        /// <summary>
        /// Same parity-based head selection as checkHeadID.
        /// </summary>
        internal void checkHeadID_forTopStatus(byte compareHeadID, uint lcuID)
        {
            List<int> selectHeadList = new List<int>();
            DutEnable dutEnable = _workflowManager.ProjectManager.CurrentProject.ProjectTable.DutEnable;
            int maxheadPerBank = _headManager.MaxHeadCountPerBank;

            for (int i = 0; i < maxheadPerBank; i++)
            {
                if (dutEnable == DutEnable.Odd && (i + 1) % 2 == 0)
                    selectHeadList.Add(i + 1);
                else if (dutEnable == DutEnable.Even && (i + 1) % 2 == 1)
                    selectHeadList.Add(i + 1);
                else if (dutEnable == DutEnable.All)
                    selectHeadList.Add(i + 1);
            }
            checkHeadID_forTopStatus(selectHeadList, compareHeadID, lcuID);
        }

        internal void checkHeadID_forTopStatus(List<int> selectHeadList, byte compareHeadID, uint lcuID)
        {
            ErrorManager.assert(_state == BankState.Ready, "Start checkTopStatus while bank state is not Ready");
            // Uses a fixed label instead of a resource string.
            _currentItemName = "Check checkTopStatus";

            _state = BankState.Running;
            byte selectHead = 0x00;
            for (int i = 0; i < selectHeadList.Count; i++)
                selectHead |= (byte)(1 << (selectHeadList[i] - 1));

            _workflowThread = new Thread(checkTopStatus);
            _workflowThread.Priority = ThreadPriority.AboveNormal;
            _workflowThread.Name = string.Format("Check checkTopStatus thread #{0}", _bankNumber);
            _workflowThread.IsBackground = true;
            _workflowThread.Start(new object[] { selectHead, compareHeadID, lcuID });
        }

        /// <summary>
        /// Same flow as startDiagnostic, but through HeadManager.check_HeadID_forTopStatus and
        /// without rewriting codes or filling _headCountLimitTable.
        /// </summary>
        private void checkTopStatus(object arg)
        {
            object[] args = (object[])arg;
            byte selectHead = (byte)args[0];
            byte compareHeadID = (byte)args[1];
            uint lcuID = (uint)args[2];

            _elapsedTimeStopwatch.Start();

            if (args.Length > 3)
            {
                byte compareSubID = (byte)args[3];
                _checkHeadIDResult = _headManager.check_HeadID_forTopStatus(selectHead, compareHeadID, compareSubID);
            }
            else
                _checkHeadIDResult = _headManager.check_HeadID_forTopStatus(selectHead, compareHeadID, null);

            // Same head-to-DUT mapping and Add rule as in startDiagnostic.
            foreach (KeyValuePair<int, int> pair in _headManager.errorCodeTable)
            {
                if (_workflowManager.DUTCount == 16)
                {
                    // 16 BLU單插頭號/ 雙插頭號對應DUT號
                    if (_handlerDutList.Contains(pair.Key * 2 - 1) || _handlerDutList.Count == 0)
                        _errorCodeTable.Add(pair.Key * 2 - 1, pair.Value);
                    if (_handlerDutList.Contains(pair.Key * 2) || _handlerDutList.Count == 0)
                        _errorCodeTable.Add(pair.Key * 2, pair.Value);
                }
                else
                    _errorCodeTable.Add(pair.Key, pair.Value);
            }

            _elapsedTimeStopwatch.Stop();
            _elapsedTime = _elapsedTimeStopwatch.Elapsed;
            _state = BankState.Ready;
        }

        /// <summary>
        /// Compares the expected LCU ID with the one read from the left LCU and then the right LCU.
        /// Heads 1–4 (bits 0–3) belong to the left and 5–8 (bits 4–7) to the right. On a mismatch
        /// the side's bits are cleared from selectHead through ref, and its originally selected
        /// heads are marked false.
        /// </summary>
        private Dictionary<int, bool> checkLcuID(uint lcuID, ref byte selectHead)
        {
            byte oriSelectHead = selectHead;
            Dictionary<int, bool> result = new Dictionary<int, bool>();
            Dictionary<int, int> errorCodeTable = new Dictionary<int, int>();

            // check LCU left
            uint lcuIDFromMachine = 0;
            _driverLibrary.SelectLCU(_driverLibrary.LcuLeft);
            _driverLibrary.GetLcuID(out lcuIDFromMachine);
            if (lcuIDFromMachine != lcuID)
            {
                // Keeps only the right-side heads. For example, selectHead 0x3C (heads 3–6) with a
                // left mismatch becomes 0x30, and heads 3 and 4 are reported false.
                selectHead &= (byte)0xF0;
                for (int i = 0; i < 4; i++)
                {
                    int headID = i + 1;
                    if ((oriSelectHead & (1 << i)) != 0)
                    {
                        result.Add(headID, false);
                        // The local table is used only for the LCU log and is keyed by head.
                        // _errorCodeTable below is keyed by DUT with the usual 16-DUT mapping.
                        errorCodeTable.Add(headID, (int)SystemErrorCode.LcuIDNotMatchWithMachine);
                        if (_workflowManager.DUTCount == 16)
                        {
                            // 16 BLU單插頭號/ 雙插頭號對應DUT號
                            if (_handlerDutList.Contains(headID * 2 - 1) || _handlerDutList.Count == 0)
                                _errorCodeTable.Add(headID * 2 - 1, (int)SystemErrorCode.LcuIDNotMatchWithMachine);
                            if (_handlerDutList.Contains(headID * 2) || _handlerDutList.Count == 0)
                                _errorCodeTable.Add(headID * 2, (int)SystemErrorCode.LcuIDNotMatchWithMachine);
                        }
                        else
                            _errorCodeTable.Add(headID, (int)SystemErrorCode.LcuIDNotMatchWithMachine);
                    }
                }
            }

            // check LCU right
            uint lcuIDFromMachine2 = 0;
            _driverLibrary.SelectLCU(_driverLibrary.LcuRight);
            _driverLibrary.GetLcuID(out lcuIDFromMachine2);
            if (lcuIDFromMachine2 != lcuID)
            {
                // Keeps only the left-side heads. Combined with a left mismatch, this leaves
                // selectHead at 0.
                selectHead &= (byte)0x0F;
                for (int i = 4; i < 8; i++)
                {
                    int headID = i + 1;
                    if ((oriSelectHead & (1 << i)) != 0)
                    {
                        result.Add(headID, false);
                        errorCodeTable.Add(headID, (int)SystemErrorCode.LcuIDNotMatchWithMachine);
                        if (_workflowManager.DUTCount == 16)
                        {
                            // 16 BLU單插頭號/ 雙插頭號對應DUT號
                            if (_handlerDutList.Contains(headID * 2 - 1) || _handlerDutList.Count == 0)
                                _errorCodeTable.Add(headID * 2 - 1, (int)SystemErrorCode.LcuIDNotMatchWithMachine2);
                            if (_handlerDutList.Contains(headID * 2) || _handlerDutList.Count == 0)
                                _errorCodeTable.Add(headID * 2, (int)SystemErrorCode.LcuIDNotMatchWithMachine2);
                        }
                        else
                            _errorCodeTable.Add(headID, (int)SystemErrorCode.LcuIDNotMatchWithMachine2);
                    }
                }
            }
            // Both LCUs are selected again so later commands reach the whole bank.
            _driverLibrary.SelectLCU(_driverLibrary.LcuBoth);

            // Logs only when at least one head failed the ID match.
            if (result.Count != 0)
                LogManager.checkLcuIDResultLog(_bankNumber, _currentItemName, result, errorCodeTable);
            return result;
        }

        internal void checkHeadID(byte compareHeadID, byte compareSubID, uint lcuID)
        {
            List<int> selectHeadList = new List<int>();
            DutEnable dutEnable = _workflowManager.ProjectManager.CurrentProject.ProjectTable.DutEnable;
            int maxheadPerBank = _headManager.MaxHeadCountPerBank;


            // Same parity-based head selection as the other checkHeadID overloads.
            for (int i = 0; i < maxheadPerBank; i++)
            {
                if (dutEnable == DutEnable.Odd && (i + 1) % 2 == 0)
                    selectHeadList.Add(i + 1);
                else if (dutEnable == DutEnable.Even && (i + 1) % 2 == 1)
                    selectHeadList.Add(i + 1);
                else if (dutEnable == DutEnable.All)
                    selectHeadList.Add(i + 1);
            }
            checkHeadID(selectHeadList, compareHeadID,compareSubID, lcuID);

        }

        internal void checkHeadID(List<int> selectHeadList, byte compareHeadID,byte compareSubID, uint lcuID)
        {
            ErrorManager.assert(_state == BankState.Ready, "Start checkHeadID while bank state is not Ready");
            _currentItemName = Properties.Resources.CheckHeadID;

            _state = BankState.Running;
            byte selectHead = 0x00;
            for (int i = 0; i < selectHeadList.Count; i++)
                selectHead |= (byte)(1 << (selectHeadList[i] - 1));


            _workflowThread = new Thread(startDiagnostic);
            _workflowThread.Priority = ThreadPriority.AboveNormal;
            _workflowThread.Name = string.Format("Check Head ID thread #{0}", _bankNumber);
            _workflowThread.IsBackground = true;
            // The fourth element makes startDiagnostic pass compareSubID to HeadManager.
            _workflowThread.Start(new object[] { selectHead, compareHeadID, lcuID,compareSubID });
        }

        /// <summary>
        /// Queries every head and passes isAll = true, which writes the head-count log instead of
        /// the total result log.
        /// </summary>
        internal void getHeadCount()
        {
            List<int> selectHeadList = new List<int>();
            bool isAll = true;
            int maxheadPerBank = _headManager.MaxHeadCountPerBank;
            for (int i = 0; i < maxheadPerBank; i++)
            {
                selectHeadList.Add(i + 1);
            }

            // Skips the query when the head manager reports zero heads per bank.
            if (selectHeadList.Count != 0)
            {
                getHeadCountThread(new object[] { selectHeadList, isAll });
            }

        }

        internal void getHeadCount(List<int> selectHeadList)
        {
            // A one-element argument array leaves getAllCount false, so this path writes the total
            // result log.
            getHeadCountThread(new object[] { selectHeadList });
        }

        private void startGetHeadCount(object arg)
        {
            object[] args = (object[])arg;
            byte selectHead = (byte)args[0];
            bool getAllCount = (bool)args[1];

            Dictionary<int, uint> count = null;
            // Queries hardware when any head is selected or some heads hit a count limit. Limited
            // heads are always added to the mask. Otherwise count stays null and the log receives
            // null.
            if (selectHead != 0 || _headCountLimitTable.Count != 0)
            {
                _elapsedTimeStopwatch.Start();
                foreach (int headID in _headCountLimitTable)
                    selectHead |= (byte)(1 << (headID - 1));

                // Copies each returned count into the matching HeadInfo so getBankObserver reports
                // it. Heads missing from the reply keep their old count.
                Dictionary<int, uint> temp = _headManager.getHeadCount(selectHead);
                Dictionary<int, HeadInfo> headInfoList = _headManager.headInfoList;
                foreach (int headID in headInfoList.Keys)
                    if (temp.ContainsKey(headID))
                        headInfoList[headID].Count = temp[headID];

                _elapsedTimeStopwatch.Stop();
                _elapsedTime = _elapsedTimeStopwatch.Elapsed;
                count = temp;
            }

            // Builds a bitmask over visible items only: itemNo advances just for visible ones. For
            // example, items A (visible, enabled), B (hidden), C (visible, disabled) and D
            // (visible, enabled) give bits 0 and 2, so 0x5 is logged as "5".
            ProgramFunction programFunction = _workflowManager.ProjectManager.getProgramFunction(_workflowManager.SelectFunctionName);
            int itemNo = 0;
            int enableItem = 0;
            List<string> functionItemList = new List<string>();
            foreach (FunctionItem item in programFunction.FunctionItemList)
            {
                if (!item.Visible)
                    continue;
                if (item.Enable)
                {
                    enableItem |= (1 << itemNo);
                    functionItemList.Add(item.Name);
                }
                itemNo++;
            }

            if (!getAllCount)
            {
                LogManager.totalResultLog(
                _bankNumber,
                _workflowManager.SelectFunctionName,
                _bankResult,
                _errorCodeTable,
                _workflowManager.ProjectManager,
                _workflowManager.CounterManager.TotalPassCount,
                _workflowManager.CounterManager.TotalFailCount,
                count,
                ref _elapsedTime,
                enableItem.ToString("X"),
                _headCountLimitTable,
                _workflowManager.getTemperature(_bankNumber),
                functionItemList);
            }
            else
            {
                // Save counter log
                LogManager.headCountLog(
                    _bankNumber,
                    _workflowManager.SelectFunctionName,
                    count);
            }
            // Head count ends in Ready, not Finish.
            _state = BankState.Ready;
        }

        /// <summary>
        /// Runs on the caller's thread. It sets Running, builds the head mask, and then starts the
        /// real worker startGetHeadCount.
        /// </summary>
        private void getHeadCountThread(object arg)
        {
            object[] args = (object[])arg;
            List<int> selectHeadList = (List<int>)args[0];
            bool getAllCount = false;
            if (args.Length > 1)
                getAllCount = (bool)args[1];

            // State becomes Running before the worker starts, so a caller polling State does not
            // see Ready in between.
            _state = BankState.Running;
            byte selectHead = 0x00;
            for (int i = 0; i < selectHeadList.Count; i++)
                selectHead |= (byte)(1 << (selectHeadList[i] - 1));

            _workflowThread = new Thread(startGetHeadCount);
            _workflowThread.Priority = ThreadPriority.AboveNormal;
            _workflowThread.Name = string.Format("Get Head Count thread #{0}", _bankNumber);
            _workflowThread.IsBackground = true;
            _workflowThread.Start(new object[] { selectHead, getAllCount });
        }
        #endregion
        #region Script Method
        internal void calculateCustomCheckCode(string bufferName, string filePath)
        {
            // The thread shares the "Contact thread" name pattern, but runs the checksum
            // calculation.
            _currentItemName = Properties.Resources.CalculateChecksum;
            _state = BankState.Running;
            _workflowThread = new Thread(startCalculateCustomCheckCode);
            _workflowThread.Priority = ThreadPriority.AboveNormal;
            _workflowThread.Name = string.Format("Contact thread #{0}", _bankNumber);
            _workflowThread.IsBackground = true;
            // Two arguments, so the worker falls back to ByteAdd.
            _workflowThread.Start(new object[] { bufferName, filePath });
        }

        internal void calculateCustomCheckCode(string bufferName, string filePath, ChecksumSelect checksumSelect)
        {
            _currentItemName = "Calculate Checksum";
            _state = BankState.Running;
            _workflowThread = new Thread(startCalculateCustomCheckCode);
            _workflowThread.Priority = ThreadPriority.AboveNormal;
            _workflowThread.Name = string.Format("Contact thread #{0}", _bankNumber);
            _workflowThread.IsBackground = true;
            // The third element carries the chosen checksum method.
            _workflowThread.Start(new object[] { bufferName, filePath, checksumSelect });
        }

        private void startCalculateCustomCheckCode(object arg)
        {
            object[] args = (object[])arg;
            string bufferName = (string)args[0];
            string filePath = (string)args[1];
            // ByteAdd is the default whenever no third argument was passed.
            ChecksumSelect checksumSelect = args.Length == 3 ? (ChecksumSelect)args[2] : ChecksumSelect.ByteAdd;

            MethodInfo calculateCustomCheckCode = WorkflowType.GetMethod("CalculateCustomCheckCode");
            ParameterInfo[] parameterInfo = calculateCustomCheckCode != null ? calculateCustomCheckCode.GetParameters() : null;
            if (calculateCustomCheckCode != null)
            {
                CustomCheckCode result;
                // A two-parameter workflow method cannot take checksumSelect, so it is left out.
                // Any other parameter count gets all three arguments.
                if (parameterInfo.Length == 2)
                    result = (CustomCheckCode)calculateCustomCheckCode.Invoke(_workflow, new object[] { bufferName, filePath });
                else
                    result = (CustomCheckCode)calculateCustomCheckCode.Invoke(_workflow, new object[] { bufferName, filePath, checksumSelect });
                // Adds or replaces the result per buffer name, so a recalculation overwrites the
                // old value.
                if (_customCheckCodeList.ContainsKey(bufferName))
                    _customCheckCodeList[bufferName] = result;
                else
                    _customCheckCodeList.Add(bufferName, result);
            }
            _state = BankState.Ready;
        }

        internal void scriptBindingSource(string scriptName, Dictionary<string, string> bufferList)
        {
            _currentItemName = Properties.Resources.ScriptBindingSource;
            _state = BankState.Running;
            _workflowThread = new Thread(startScriptBindingSource);
            _workflowThread.Priority = ThreadPriority.AboveNormal;
            _workflowThread.Name = string.Format("Contact thread #{0}", _bankNumber);
            _workflowThread.IsBackground = true;
            _workflowThread.Start(new object[] { scriptName, bufferList });
        }

        private void startScriptBindingSource(object arg)
        {
            object[] args = (object[])arg;
            string scriptName = (string)args[0];
            Dictionary<string, string> bufferList = (Dictionary<string, string>)args[1];

            // Empties the previous result dictionary before the run. A workflow without
            // ScriptBindingSource leaves it empty.
            _scriptBindingSourceResult.Clear();
            MethodInfo scriptBindingSource = WorkflowType.GetMethod("ScriptBindingSource");
            if (scriptBindingSource != null)
            {
                // Pushes current project variables into the workflow first, so the script runs
                // with the latest values.
                foreach (KeyValuePair<string, int> item in _workflowManager.ProjectManager.CurrentProject.ConfigSetting.VariableSettingTable)
                {
                    string name = item.Key;
                    int value = item.Value;
                    PropertyInfo propertyInfo = WorkflowType.GetProperty(name);
                    if (propertyInfo != null)
                        propertyInfo.SetValue(_workflow, value, null);
                    else
                        ErrorManager.write(string.Format("Cannot find property while set worklfow variable. variable : {0}", name));
                }
                // Replaces the dictionary with whatever the script returns. A null return leaves
                // the property null.
                _scriptBindingSourceResult = (Dictionary<string, bool>)scriptBindingSource.Invoke(_workflow, new object[] { scriptName, bufferList });
            }
            _state = BankState.Ready;
        }

        internal void bufferBindingSource(string bufferName, string filePath)
        {
            _currentItemName = Properties.Resources.BufferBindingSource;
            _state = BankState.Running;
            _workflowThread = new Thread(startBufferBindingSource);
            _workflowThread.Priority = ThreadPriority.AboveNormal;
            _workflowThread.Name = string.Format("Contact thread #{0}", _bankNumber);
            _workflowThread.IsBackground = true;
            _workflowThread.Start(new object[] { bufferName, filePath });
        }

        private void startBufferBindingSource(object arg)
        {
            object[] args = (object[])arg;
            string bufferName = (string)args[0];
            string filePath = (string)args[1];

            MethodInfo bufferBindingSource = WorkflowType.GetMethod("BufferBindingSource");
            if (bufferBindingSource != null)
            {
                // On success the workflow's variable values are written back to the project and
                // job setting file.
                bool result = (bool)bufferBindingSource.Invoke(_workflow, new object[] { bufferName, filePath });
                if (result)
                    saveVariableSettingToJobSetting();
            }
            _state = BankState.Ready;
        }

        internal void resetBank()
        {
            // Forces Ready unconditionally, even if a worker thread is still running.
            _state = BankState.Ready;
            _currentItemName = Properties.Resources.Ready;
            _currentProgress = 0;

            _driverLibrary.clearTimeout();

            // Empties every result table, so the diagnostic Add calls can run again without
            // duplicate keys.
            _checkHeadIDResult.Clear();
            _bankResult.Clear();
            _errorCodeTable.Clear();
            _headCountLimitTable.Clear();
            _driverLibrary.SWBinTable.Clear();
            // This clears the same list object the caller passed to setHandlerDutList, because
            // only the reference was stored.
            _handlerDutList.Clear();

            // Resets the stopwatch so the next operation's elapsed time starts at zero.
            _elapsedTimeStopwatch.Reset();

            _elapsedTime = TimeSpan.Zero;
            // Ends with both LEDs lit for all DUTs, firmware reset and voltage off.
            resetLED();
            resetFirmware();
            closeVoltage();
        }

        #endregion
        #endregion
        #region Private method

        #region Call driver script method
        /// <summary>
        /// Function result per DUT
        /// </summary>
        /// <returns>result string</returns>
        internal string getFunctionResult()
        {
            // One character per DUT: "_" for no result, "O" for a true Result and "X" for a false
            // one. For example, 4 DUTs with {1:true, 3:false} give "O_X_".
            string result = string.Empty;

            for (int i = 0; i < _dutCount; i++)
            {
                int dut = i + 1;
                if (!_bankResult.ContainsKey(dut))
                    result += "_";
                else
                    result += _bankResult[dut].Result ? "O" : "X";
            }

            return result;
        }

        internal BankObserver getBankObserver()
        {
            // Scalar fields are read once at this call. The dictionaries and headInfoList are
            // passed as the references held at this moment.
            BankObserver observer = new BankObserver(
                _bankNumber,
                _state,
                _currentItemName,
                _currentProgress,
                _currentItemResult,
                _checkHeadIDResult,
                _bankResult,
                _errorCodeTable,
                _headManager.headInfoList,
                _elapsedTime);

            return observer;
        }
        #endregion

        /// <summary>
        /// Add to counter manager
        /// </summary>
        /// <param name="bankResult">Bank result</param>
        private void addToCounterManager(Dictionary<int, ProgramResult> bankResult)
        {
            int passCount = 0;
            int failCount = 0;
            // With no handler list, DUTs are walked with the same parity as refreshProgramDutList.
            if (_handlerDutList.Count == 0)
            {
                int count = 0;
                int step = 1;
                int temp = 1;
                // With Even, DUTs 1, 3, 5, … are counted, and with Odd, DUTs 2, 4, 6, …. All
                // counts every DUT. This matches the parity kept by refreshProgramDutList.
                switch (_workflowManager.ProjectManager.CurrentProject.ProjectTable.DutEnable)
                {
                    case DutEnable.Even:
                        temp = 1;
                        step = 2;
                        break;
                    case DutEnable.Odd:
                        temp = 2;
                        step = 2;
                        break;
                    case DutEnable.All:
                    default:
                        temp = 1;
                        step = 1;
                        break;
                }
                count = temp;
                // Steps through the chosen parity. With 8 DUTs and Odd, i takes 2, 4, 6, 8.
                for (int i = count; i <= _workflowManager.DUTCount; i += step)
                {
                    // A DUT with a result counts as pass or fail. Without a result, a DriverError
                    // code is skipped and any other nonzero code counts as fail. A code of 0 adds
                    // nothing, and a DUT missing from _errorCodeTable makes the indexer throw.
                    if (bankResult.ContainsKey(i))
                    {
                        if (bankResult[i].Result)
                            passCount++;
                        else
                            failCount++;
                    }
                    else if (_errorCodeTable[i] == (int)SystemErrorCode.DriverError)
                    {
                        continue;
                    }
                    else if (_errorCodeTable[i] != 0)
                        failCount++;
                }
            }
            else
            {
                // With a handler list, only the listed DUTs are counted, with the same result and
                // error-code rules.
                for (int i = 0; i < _handlerDutList.Count; i++)
                {
                    if (bankResult.ContainsKey(_handlerDutList[i]))
                    {
                        if (bankResult[_handlerDutList[i]].Result)
                            passCount++;
                        else
                            failCount++;
                    }
                    else if (_errorCodeTable[_handlerDutList[i]] == (int)SystemErrorCode.DriverError)
                    {
                        continue;
                    }
                    else if (_errorCodeTable[_handlerDutList[i]] != 0)
                        failCount++;
                }
            }
            // Passes one pass/fail total per bank to the counter manager.
            _workflowManager.CounterManager.addResult(_bankNumber, passCount, failCount);
        }

        /// <summary>
        /// Refresh program dut list
        /// </summary>
        /// <param name="programDutList">Program DUT list</param>
        /// <returns>Program DUT list</returns>
        private List<int> refreshProgramDutList(List<int> programDutList)
        {
            // Odd keeps even-numbered DUTs and Even keeps odd-numbered ones. Order and duplicates
            // are preserved, and any other enum value returns an empty list.
            DutEnable dutEnable = _workflowManager.ProjectManager.CurrentProject.ProjectTable.DutEnable;
            List<int> returnDutList = new List<int>();
            for (int i = 0; i < programDutList.Count; i++)
            {
                if (dutEnable == DutEnable.Odd && programDutList[i] % 2 == 0)
                    returnDutList.Add(programDutList[i]);
                else if (dutEnable == DutEnable.Even && programDutList[i] % 2 == 1)
                    returnDutList.Add(programDutList[i]);
                else if (dutEnable == DutEnable.All)
                    returnDutList.Add(programDutList[i]);
            }

            return returnDutList;
        }
        /// <summary>
        /// Get Program Driver Info
        /// </summary>
        private ProgramDriverInfo getProgramDriverInfo()
        {
            ProgramDriverInfo programDriverInfo;
            // Returns null when the workflow type has no ProgramDriverInfo property.
            PropertyInfo propertyInfo = WorkflowType.GetProperty("ProgramDriverInfo");
            if (propertyInfo != null)
                programDriverInfo = (ProgramDriverInfo)propertyInfo.GetValue(_workflow, null);
            else
                programDriverInfo = null;

            return programDriverInfo;
        }
        #endregion

        #region UserDataManager
        /// <summary>
        /// Set user data manager
        /// </summary>
        /// <param name="userDataManager">User data manager</param>
        internal void setUserDataManager(UserDataManager userDataManager)
        {
            // Unlike the optional workflow calls, there is no null check here: a missing
            // setUserDataManager method makes Invoke throw NullReferenceException.
            _userDataManager = userDataManager;
            MethodInfo setUserDataManager = WorkflowType.GetMethod("setUserDataManager");
            setUserDataManager.Invoke(_workflow, new object[] { userDataManager });
        }

        /// <summary>
        /// Close buffer
        /// </summary>
        internal void closeBuffer()
        {
            _userDataManager.closeBuffer();
        }
        #endregion

        #region Read master

        /// <summary>
        /// Start read master.
        /// </summary>
        /// <param name="executeItemList">Execute item list</param>
        /// <param name="dutList">Select DUT list</param>
        internal void startReadMaster(List<string> executeItemList, List<int> dutList)
        {
            ErrorManager.write(this, "Start read master");
            // Same Ready requirement as start.
            ErrorManager.assert(_state == BankState.Ready, "Start workflow while bank state is not Ready. Bank #{0}", _bankNumber);
            LogManager.functionLog(_workflowManager.SelectFunctionName, _bankNumber);

            // Cleared before starting so endReadMaster can tell whether a handler set a result
            // while the read ran.
            _readMasterResult = ReadResult.None;

            _state = BankState.Running;
            _userDataManager.startReadMaster();
            _driverLibrary.SelectFunctionName = _workflowManager.SelectFunctionName;
            _driverLibrary.ExecuteProgramNameList = executeItemList;

            // Uses startWorkflow on a separate _readThread. No workflow timer is armed, because
            // endReadMaster enforces the timeout by joining.
            _readThread = new Thread(startWorkflow);
            _readThread.Priority = ThreadPriority.AboveNormal;
            _readThread.Name = string.Format("Workflow thread #{0}", _bankNumber);
            _readThread.IsBackground = true;
            // The DUT list is passed as given, without parity filtering.
            _readThread.Start(new object[] { executeItemList, dutList });
        }

        /// <summary>
        /// End read master.
        /// </summary>
        /// <returns>Read result</returns>
        internal ReadResult endReadMaster(List<int> readDutList)
        {
            ErrorManager.write(this, "End read master");

            // Waits up to the project timeout in seconds times 1000; a value of 30 gives 30000 ms.
            // The caller blocks for that time at most.
            int timeoutms = _workflowManager.ProjectManager.CurrentProject.ProjectTable.Timeout * 1000;
            bool andThreadAlive = _readThread.Join(timeoutms);
            if (!andThreadAlive)
            {
                _readMasterResult = ReadResult.CopyTimeout;
                // On timeout the read thread is aborted, given up to 10 s to end, and the device
                // is hard-reset.
                _readThread.Abort();
                _readThread.Join(10000);
                _driverLibrary.ForceDeviceHardReset();
            }
            else
            {
                // If no handler set a result, success means every listed DUT that has a result
                // returned true. DUTs without a result are ignored, so an empty list counts as
                // success.
                if (_readMasterResult == ReadResult.None)
                {
                    bool result = true;
                    for (int i = 0; i < readDutList.Count; i++)
                    {
                        if (_bankResult.ContainsKey(readDutList[i]))
                        {
                            if (!_bankResult[readDutList[i]].Result)
                                result = false;
                        }
                    }
                    _readMasterResult = result ? ReadResult.CopySuccessful : ReadResult.CopyFail;
                }
            }

            _userDataManager.endReadMaster();
            _driverLibrary.stopTimer();
            // The error results fail every listed DUT through readExceptionResult. Success saves
            // variables, buffer and block grid settings to the job setting. CopyFail needs no
            // extra step.
            switch (_readMasterResult)
            {
                case ReadResult.CommandTimeout:
                    readExceptionResult(readDutList, SystemErrorCode.CommandTimeout);
                    break;
                case ReadResult.CopyTimeout:
                    readExceptionResult(readDutList, SystemErrorCode.CopyTimeout);
                    break;
                case ReadResult.OutOfDiskSpace:
                    readExceptionResult(readDutList, SystemErrorCode.OutOfDiskSpace);
                    break;
                case ReadResult.CopySuccessful:
                    saveVariableSettingToJobSetting();
                    saveBufferSettingToJobSetting();
                    saveBlockGridToJobSetting();
                    _workflowManager.InternalDataManager.modifyNeedToReassemble(false);
                    break;
            }
            return _readMasterResult;
        }

        /// <summary>
        /// Save variable setting to job setting
        /// </summary>
        private void saveVariableSettingToJobSetting()
        {
            // 將變數暫存器中變數寫回job setting
            JobSetting jobSetting = JobSetting.load(_workflowManager.InternalDataManager.JobSettingFilePath);
            // Reads values back from the workflow, which may have changed them during the run.
            // Names without a matching property are left out of the new table. The (int) cast
            // throws if a property holds another type.
            Dictionary<string, int> newDictionary = new Dictionary<string, int>();
            foreach (KeyValuePair<string, int> item in _workflowManager.ProjectManager.CurrentProject.ConfigSetting.VariableSettingTable)
            {
                string name = item.Key;
                object value;
                PropertyInfo propertyInfo = WorkflowType.GetProperty(name);
                if (propertyInfo != null)
                {
                    value = propertyInfo.GetValue(_workflow, null);
                    newDictionary.Add(name, (int)value);
                }
                else
                    ErrorManager.write(string.Format("Cannot find property while set worklfow variable. variable : {0}", name));
            }
            // The project table is replaced by the rebuilt one before the job setting entries are
            // matched by name.
            _workflowManager.ProjectManager.CurrentProject.ConfigSetting.VariableSettingTable = newDictionary;
            // Only job setting entries whose name matches are updated, at most one per variable.
            // Other entries keep their old values.
            foreach (KeyValuePair<string, int> item in _workflowManager.ProjectManager.CurrentProject.ConfigSetting.VariableSettingTable)
            {
                foreach (VariableSetting setting in jobSetting.VariableSettingList)
                {
                    if (setting.VariableName == item.Key)
                    {
                        setting.Value = item.Value;
                        break;
                    }
                }
            }
            // The job setting file is loaded, changed and saved within this method.
            JobSetting.save(jobSetting, _workflowManager.InternalDataManager.JobSettingFilePath);
        }

        /// <summary>
        /// Save block grid to job setting
        /// </summary>
        private void saveBlockGridToJobSetting()
        {
            // 將sector資訊寫回project setting
            JobSetting jobSetting = JobSetting.load(_workflowManager.InternalDataManager.JobSettingFilePath);
            // Copies each grid's enable flags from the driver library back into the project. The
            // exported array must have at least as many entries as MemBlockList.
            List<BlockGridSetting> settings = _workflowManager.ProjectManager.CurrentProject.BlockGridCollectionSetting.BlockGridSettingList;
            for (int i = 0; i < settings.Count; i++)
            {
                BlockGridSetting setting = settings[i];
                bool[] flags = _driverLibrary.BlockGridManager.exportBlockGridEnableFlags(setting.Name);
                for (int j = 0; j < setting.MemBlockList.Count; j++)
                    setting.MemBlockList[j].IsChecked = flags[j];
            }

            // The job setting's sector setting receives the same list object the project holds.
            jobSetting.SectorSetting = _workflowManager.ProjectManager.CurrentProject.BlockGridCollectionSetting.BlockGridSettingList;
            JobSetting.save(jobSetting, _workflowManager.InternalDataManager.JobSettingFilePath);
        }

        /// <summary>
        /// Save buffer setting to job setting
        /// </summary>
        private void saveBufferSettingToJobSetting()
        {
            // Loaded fresh, so changes saved by the variable and block grid methods in the same
            // success path are kept.
            JobSetting jobSetting = JobSetting.load(_workflowManager.InternalDataManager.JobSettingFilePath);
            object userDataManager = _userDataManager;
            // The cast follows the buffer group, so _userDataManager must be the matching manager
            // type, or the cast throws. NANDFLASH and GenericNAND share one manager type, and any other group
            // throws.
            switch (_workflowManager.ProjectManager.CurrentProject.ProjectTable.BufferGroup)
            {
                case BufferGroup.General:
                    _workflowManager.ProjectManager.CurrentProject.BufferSetting = (BufferSetting)((GeneralUserDataManager)userDataManager).BufferSetting;
                    break;
                case BufferGroup.NANDFLASH:
                case BufferGroup.GenericNAND:
                    _workflowManager.ProjectManager.CurrentProject.BufferSetting = (BufferSetting)((NANDUserDataManager)userDataManager).BufferSetting;
                    break;
                case BufferGroup.eMMC:
                    _workflowManager.ProjectManager.CurrentProject.BufferSetting = (BufferSetting)((eMMCUserDataManager)userDataManager).BufferSetting;
                    break;
                case BufferGroup.Module:
                    _workflowManager.ProjectManager.CurrentProject.BufferSetting = (BufferSetting)((ModuleUserDataManager)userDataManager).BufferSetting;
                    break;
                case BufferGroup.MultiSubBuffer:
                    _workflowManager.ProjectManager.CurrentProject.BufferSetting = (BufferSetting)((MultiSubBufferUserDataManager)userDataManager).BufferSetting;
                    break;
                case BufferGroup.PLD:
                    _workflowManager.ProjectManager.CurrentProject.BufferSetting = (BufferSetting)((PLDUserDataManager)userDataManager).BufferSetting;
                    break;
                default:
                    throw new Exception("Buffer group not supported");
            }
            // The job setting receives the buffer setting just copied into the project.
            jobSetting.BufferSetting = _workflowManager.ProjectManager.CurrentProject.BufferSetting;
            JobSetting.save(jobSetting, _workflowManager.InternalDataManager.JobSettingFilePath);
        }

        /// <summary>
        /// Get buffer setting
        /// </summary>
        /// <returns>Buffer setting</returns>
        internal BufferSetting getBufferSetting()
        {
            // Uses the same group-to-manager cast as saveBufferSettingToJobSetting, but only reads
            // the setting without saving.
            object userDataManager = _userDataManager;
            BufferSetting bufferSetting = null;
            switch (_workflowManager.ProjectManager.CurrentProject.ProjectTable.BufferGroup)
            {
                case BufferGroup.General:
                    bufferSetting = ((GeneralUserDataManager)userDataManager).BufferSetting;
                    break;
                case BufferGroup.NANDFLASH:
                case BufferGroup.GenericNAND:
                    bufferSetting = ((NANDUserDataManager)userDataManager).BufferSetting;
                    break;
                case BufferGroup.eMMC:
                    bufferSetting = ((eMMCUserDataManager)userDataManager).BufferSetting;
                    break;
                case BufferGroup.Module:
                    bufferSetting = ((ModuleUserDataManager)userDataManager).BufferSetting;
                    break;
                case BufferGroup.MultiSubBuffer:
                    bufferSetting = ((MultiSubBufferUserDataManager)userDataManager).BufferSetting;
                    break;
                case BufferGroup.PLD:
                    bufferSetting = ((PLDUserDataManager)userDataManager).BufferSetting;
                    break;
                default:
                    throw new Exception("Buffer group not supported");
            }
            return bufferSetting;
        }
        #endregion

        #region Driver timeout event
        /// <summary>
        /// Driver OnWorkflowEnd event handler
        /// Write "End" and bank result in buffer
        /// Memory copy if necessary
        /// </summary>
        /// <param name="bankNumber">Bank number</param>
        /// <param name="resultTable">Bank result</param>
        private void Workflow_OnWorkflowEnd(int bankNumber, Dictionary<int, ProgramResult> resultTable)
        {
            // Raised by the workflow from inside Run. The assert expects the event to carry this
            // controller's bank number.
            ErrorManager.assert(bankNumber == _bankNumber, "Bank number not match in event OnWorkflowEnd");
            // When SystemStatus is false, the machine-stop error is logged with hex dumps of the
            // last command and result tables, and every result's SW bin becomes MachineStop.
            if (!_driverLibrary.SystemStatus)
            {
                List<string> writeData = new List<string>();
                string errorMessage = EnumDescriptionTypeConverter<SystemErrorCode>.GetDescription(SystemErrorCode.MachineStop);
                string commandStr = "";
                byte[] command = _driverLibrary.CommandTable;
                foreach (byte data in command)
                    commandStr += data.ToString("X2") + " ";
                string resultStr = "";
                byte[] result = _driverLibrary.GetResultTable();
                foreach (byte data in result)
                    resultStr += data.ToString("X2") + " ";
                writeData.Add(string.Format("M{0} : {1} / {2}", _driverLibrary.BankNumber, commandStr, resultStr));
                LogManager.systemErrorLog(errorMessage, writeData);
                foreach (ProgramResult result2 in resultTable.Values)
                {
                    result2.SWBin = (int)SystemErrorCode.MachineStop;
                    if (_driverLibrary.SWBinTable.ContainsKey(result2.Dut))
                        _driverLibrary.SWBinTable[result2.Dut] = (int)SystemErrorCode.MachineStop;
                }
            }

            foreach (ProgramResult item in resultTable.Values)
            {
                // A failed result without a SW bin is given 999 in both the result and SWBinTable,
                // so every failure carries a nonzero code.
                if (!item.Result && item.SWBin == 0)
                {
                    _driverLibrary.SWBinTable[item.Dut] = 999;
                    item.SWBin = 999;
                }
            }
            _bankResult = resultTable;
            // Copies every SW bin into _errorCodeTable, overwriting codes from earlier diagnostics
            // for the same DUT.
            foreach (KeyValuePair<int, int> item in _driverLibrary.SWBinTable)
            {
                if (!_errorCodeTable.ContainsKey(item.Key))
                    _errorCodeTable.Add(item.Key, item.Value);
                else
                    _errorCodeTable[item.Key] = item.Value;
            }



            // Outside a master read, this ends the run: timer disposed, user data released,
            // counters updated and label set to Finish. During a master read endReadMaster does
            // this work.
            if (!_userDataManager.MasterReading)
            {
                _workflowTimer.Dispose();
                _userDataManager.release();
                addToCounterManager(resultTable);
                _currentItemName = Properties.Resources.Finish;
            }
            // Stops timing here; Finish itself is set by startWorkflow when Run returns.
            _elapsedTimeStopwatch.Stop();
            _elapsedTime = _elapsedTimeStopwatch.Elapsed;
        }

        /// <summary>
        /// Workflow timeout timer A thread error
        /// </summary>
        private void WorkflowTimer_Elapsed(object state)
        {
            // Runs on a thread-pool thread when the one-shot timer fires.
            ErrorManager.write(string.Format("Timeout in Workflow.Run. Bank #{0}", _bankNumber));
            _workflowTimer.Dispose();

            // Order: stop the driver timer, abort the workflow thread and wait up to 10 s for it,
            // then hard-reset the device.
            _driverLibrary.stopTimer();
            _workflowThread.Abort();
            _workflowThread.Join(10000);
            _driverLibrary.ForceDeviceHardReset();

            // The state is the filtered DUT list passed in by start. Each DUT gets a failed result
            // with CopyTimeout as SW bin, and its error code is overwritten with CopyTimeout.
            List<int> programDutList = (List<int>)state;
            Dictionary<int, ProgramResult> bankResult = new Dictionary<int, ProgramResult>();
            foreach (int dut in programDutList)
            {
                bankResult.Add(dut, new ProgramResult(dut, false, (int)SystemErrorCode.CopyTimeout));
                if (!_errorCodeTable.ContainsKey(dut))
                    _errorCodeTable.Add(dut, (int)SystemErrorCode.CopyTimeout);
                else
                    _errorCodeTable[dut] = (int)SystemErrorCode.CopyTimeout;
            }

            #region Add exception/time out into systemerror log
            // Pads the function name to 30 characters so the tab-separated log columns line up.
            string functionname = _workflowManager.SelectFunctionName.PadRight(30);
            string errorcode = EnumDescriptionTypeConverter<SystemErrorCode>.GetDescription(SystemErrorCode.CopyTimeout);
            LogManager.systemErrorLog(string.Format("{0}\tM{1}\t{2}", functionname, _bankNumber, errorcode));
            #endregion
            // Outside a master read, user data is released and counters are updated from the
            // failed results before they become the bank result.
            if (!_userDataManager.MasterReading)
            {
                _userDataManager.release();
                addToCounterManager(bankResult);
                _currentItemName = Properties.Resources.Finish;
            }

            _bankResult = bankResult;
            // Firmware reset, voltage off and a 500 ms pause come before Finish, so a poller sees
            // Finish only after shutdown.
            resetFirmware();
            closeVoltage();
            Procedure.Sleep(500);
            _elapsedTimeStopwatch.Stop();
            _elapsedTime = _elapsedTimeStopwatch.Elapsed;
            _state = BankState.Finish;
        }

        /// <summary>
        /// Attached to this controller's driver library through _libraryCommandTimeoutList. The
        /// library passes the DUT list and the command that timed out.
        /// </summary>
        private void DiverLibrary_OnCommandTimeout(List<int> programDutList, ushort command)
        {
            try
            {
                ErrorManager.write(string.Format("Command Timeout in Workflow.Run. Bank #{0}", _bankNumber));

                #region Add exception/time out into systemerror log
                string functionname = _workflowManager.SelectFunctionName.PadRight(30);
                string errorcode = EnumDescriptionTypeConverter<SystemErrorCode>.GetDescription(SystemErrorCode.CommandTimeout);
                // The command is logged as four hex digits; for example 0x1A becomes "DoCmd:
                // 0x001A".
                string humanErrorCode = string.Format("DoCmd: 0x{0}", command.ToString("X4"));
                LogManager.systemErrorLog(string.Format("{0}\tM{1}\t{2}\t{3}", functionname, _bankNumber, errorcode, humanErrorCode));
                #endregion
                _driverLibrary.stopTimer();
                // During a master read, only the result is recorded and the read thread is
                // aborted. endReadMaster later turns CommandTimeout into failed DUT results.
                if (_userDataManager.MasterReading)
                {
                    _readMasterResult = ReadResult.CommandTimeout;
                    _readThread.Abort();
                    _readThread.Join(10000);
                    _driverLibrary.ForceDeviceHardReset();
                }
                else
                {
                    // In a normal run the workflow timer is disposed first so it cannot fire
                    // during this abort.
                    _workflowTimer.Dispose();
                    _workflowThread.Abort();
                    _workflowThread.Join(10000);
                    _driverLibrary.ForceDeviceHardReset();

                    List<int> dutList = programDutList;
                    Dictionary<int, ProgramResult> bankResult = new Dictionary<int, ProgramResult>();
                    foreach (int dut in dutList)
                    {
                        // Every DUT the library reported gets a failed result with CommandTimeout
                        // as SW bin and error code.
                        bankResult.Add(dut, new ProgramResult(dut, false, (int)SystemErrorCode.CommandTimeout));
                        // add to errorcodetable 
                        if (!_errorCodeTable.ContainsKey(dut))
                            _errorCodeTable.Add(dut, (int)SystemErrorCode.CommandTimeout);
                        else
                            _errorCodeTable[dut] = (int)SystemErrorCode.CommandTimeout;
                    }


                    if (!_userDataManager.MasterReading)
                    {
                        _userDataManager.release();
                        addToCounterManager(bankResult);
                        _currentItemName = Properties.Resources.Finish;
                    }
                    _bankResult = bankResult;
                }
            }
            catch (Exception ex)
            {
                // Any failure while handling the timeout is only logged, so the finally block
                // still runs.
                LogManager.write(ex.Message);
                ErrorManager.write(ex.Source);
                ErrorManager.write(ex.Message);
                ErrorManager.write(ex.StackTrace);
                ErrorManager.write(ex.TargetSite.ToString());
            }
            finally
            {
                // Runs on success and on failure: firmware reset, voltage off, a 500 ms pause,
                // then Finish.
                resetFirmware();
                closeVoltage();
                Procedure.Sleep(500);
                _elapsedTimeStopwatch.Stop();
                _elapsedTime = _elapsedTimeStopwatch.Elapsed;
                _state = BankState.Finish;
            }
        }

        private void UserDataManager_OnDiskFull()
        {
            ErrorManager.write(string.Format("Disk Full in ReadMaster.Run. Bank #{0}", _bankNumber));

            // Records the disk-full result and aborts the read thread. endReadMaster later turns
            // OutOfDiskSpace into failed results.
            _readMasterResult = ReadResult.OutOfDiskSpace;
            _readThread.Abort();
            _readThread.Join(10000);
            _driverLibrary.ForceDeviceHardReset();
        }

        private void readExceptionResult(List<int> programDutList, SystemErrorCode systemErrorCode)
        {
            // Each listed DUT gets a failed result and an overwritten error code with the given
            // system code.
            Dictionary<int, ProgramResult> bankResult = new Dictionary<int, ProgramResult>();
            foreach (int dut in programDutList)
            {
                int systemErrorCodeNumber = (int)systemErrorCode;
                bankResult.Add(dut, new ProgramResult(dut, false, systemErrorCodeNumber));
                if (!_errorCodeTable.ContainsKey(dut))
                    _errorCodeTable.Add(dut, systemErrorCodeNumber);
                else
                    _errorCodeTable[dut] = systemErrorCodeNumber;
            }

            #region Add exception/time out into systemerror log
            // CommandTimeout is not logged here because DiverLibrary_OnCommandTimeout already
            // wrote it to the system error log.
            if (systemErrorCode != SystemErrorCode.CommandTimeout)
            {
                string functionname = _workflowManager.SelectFunctionName.PadRight(30);
                string errorcode = EnumDescriptionTypeConverter<SystemErrorCode>.GetDescription(systemErrorCode);
                LogManager.systemErrorLog(string.Format("{0}\tM{1}\t{2}", functionname, _bankNumber, errorcode));

            }
            #endregion
            // Replaces the bank result, then does the same shutdown sequence as the timeout
            // handlers, ending in Finish.
            _bankResult = bankResult;
            resetFirmware();
            closeVoltage();
            Procedure.Sleep(500);
            _elapsedTimeStopwatch.Stop();
            _elapsedTime = _elapsedTimeStopwatch.Elapsed;
            _state = BankState.Finish;
        }
        #endregion
        #region Driver observer event
        private void Progress_OnItemStart(int bankNumber, string itemName)
        {
            // The progress events come from one static source for every bank, so each handler
            // checks the bank number.
            if (bankNumber == _bankNumber)
            {
                _currentItemName = itemName;
            }

        }

        private void Progress_OnItemEnd(int bankNumber, bool result)
        {
            if (bankNumber == _bankNumber)
            {
                _currentItemResult = result;
                // After each item outside a master read, the user data manager is initialized
                // again for the next item.
                if (_userDataManager != null && !_userDataManager.MasterReading)
                {
                    _userDataManager.initialize();
                }
            }
        }

        private void Progress_OnItemProgressChanged(int bankNumber, int progress)
        {
            if (bankNumber == _bankNumber)
            {
                // Progress is kept as the value the event gives; it is not rescaled here.
                _currentProgress = progress;
            }
        }
        #endregion

        public override string ToString()
        {
            return "FunctionModeWorkflowController";
        }

        internal void forceHardReset()
        {
            // Acts only when SystemStatus is false. It hard-resets the device and logs the last
            // command and result tables in the same hex format as the workflow-end handler.
            if (!_driverLibrary.SystemStatus)
            {
                _driverLibrary.ForceDeviceHardReset();
                List<string> writeData = new List<string>();

                string commandStr = "";
                byte[] command = _driverLibrary.CommandTable;
                foreach (byte data in command)
                    commandStr += data.ToString("X2") + " ";
                string resultStr = "";
                byte[] result = _driverLibrary.GetResultTable();
                foreach (byte data in result)
                    resultStr += data.ToString("X2") + " ";
                writeData.Add(string.Format("\t\tM{0} : {1} / {2}",_driverLibrary.BankNumber, commandStr, resultStr));

                // The log line starts with the current time as HH:mm:ss.
                LogManager.write(string.Format("{0}\tHard Reset Device", DateTime.Now.ToString("HH:mm:ss")));
                LogManager.write(writeData);
            }
        }

        internal bool getDriverMethod(string functionName)
        {
            // True when the workflow type has a public method with this name. GetMethod throws
            // AmbiguousMatchException if the name is overloaded.
            MethodInfo methodInfo = WorkflowType.GetMethod(functionName);
            if (methodInfo != null)
                return true;
            return false;
        }

        internal void customizeFileConvert(UserDataConvertInfo userDataConvertInfo)
        {
            MethodInfo method = WorkflowType.GetMethod("FileConverter");
            // Optional: without FileConverter nothing happens.
            if (method != null)
                method.Invoke(_workflow, new object[] { userDataConvertInfo });
        }

        internal void setHandlerDutList(List<int> dutList)
        {
            // Stores the caller's list by reference, so later changes to it, including resetBank's
            // Clear, are shared.
            _handlerDutList = dutList;
        }

        internal void getCustomFormMethod(string itemName,string functionName, bool readOnly)
        {
            // Unlike the optional workflow calls, this throws when CustomForm is missing.
            MethodInfo method = WorkflowType.GetMethod("CustomForm");
            if (method != null)
                method.Invoke(_workflow,new object[] { itemName,functionName, readOnly});
            else
                throw new Exception("Cannot find NewForm Method on driver");
        }

        internal void customDriverSetting()
        {
            // Throws when the workflow type has no LogSetting method.
            MethodInfo method = WorkflowType.GetMethod("LogSetting");
            if (method != null)
                method.Invoke(_workflow, new object[] { });
            else
                throw new Exception("Cannot find Log Method on driver");
        }

        internal string getMessageMethod(string message)
        {
            MethodInfo method = WorkflowType.GetMethod("GetMessage");
            // ToString on the return value throws NullReferenceException if GetMessage returns
            // null.
            if (method != null)
                return method.Invoke(_workflow, new object[] { message }).ToString();
            else
                throw new Exception("Cannot find NewForm Method on driver");
        }

        internal void reloadDriverSetting()
        {
            // Without ReloadDriverSetting on the workflow, the driver assembly is reloaded
            // instead, and only a failed load throws.
            MethodInfo method = WorkflowType.GetMethod("ReloadDriverSetting");
            if (method != null)
                method.Invoke(_workflow, new object[] { });
            else
            {
                bool result = DriverAssemblyControl.load();
                if (!result)
                    throw new Exception("Cannot find NewForm Method on driver");
            }
        }

        internal List<int> scanBadBlock(string bufferName)
        {
            // Returns null when the workflow has no ScanBadBlock method.
            List<int> result = null;
            MethodInfo method = WorkflowType.GetMethod("ScanBadBlock");
            if (method != null)
                result = (List<int>)method.Invoke(_workflow, new object[] { bufferName });
            return result;
        }

        internal void saveUserDataConvertInfo(Dictionary<string, UserDataConvertInfo> userDataConvertInfoTable)
        {
            // Replaces the library's whole conversion table with the given one.
            _driverLibrary.UserDataConvertInfoList = userDataConvertInfoTable;
        }

        internal double getTemperature()
        {
            // Register selectors for the sensor accesses below, each tagged by its comment.
            byte reg0 = 8; // Status
            byte reg1 = 4; // MSB
            byte reg2 = 2; // LSB
            byte reg3 = 1; // Config

            // Every TMP175Action and GetTMP175Data call is followed by checkStatus, so each step
            // waits for the FPGA before the next one is sent.
            _driverLibrary.TMP175Action(0x00, reg0);
            checkStatus();
            _driverLibrary.TMP175Action(0x90, reg2);
            checkStatus();
            _driverLibrary.TMP175Action(0x00, reg2);
            checkStatus();

            _driverLibrary.TMP175Action(0x00, reg0);
            checkStatus();
            _driverLibrary.TMP175Action(0x91, reg2);
            checkStatus();
            _driverLibrary.TMP175Action(0x00, reg1);
            checkStatus();

            byte lsb, msb;
            // The high byte is read first and the low byte after a further register access. The
            // two are combined below.
            _driverLibrary.GetTMP175Data(out msb);
            checkStatus();

            _driverLibrary.TMP175Action(0x00, reg1);
            checkStatus();
            _driverLibrary.GetTMP175Data(out lsb);
            checkStatus();

            _driverLibrary.TMP175Action(0x00, reg3);
            checkStatus();

            double result = 0;
            // Joins MSB and LSB, drops the low 4 bits and scales by 0.0625 per step. For example,
            // msb 0x19 and lsb 0x40 give 0x1940 >> 4 = 404, and 404 × 0.0625 = 25.25.
            result = ((msb << 8 | lsb) >> 4) * 0.0625;
            return result;
        }

        private bool checkStatus()
        {
            // Polls the FPGA status until bit 3 (value 8) of cmdProcessState is set, waiting
            // Delay(1) between polls. If SystemStatus is false it returns at once. Both exits
            // return true, and there is no retry limit while SystemStatus stays true and the bit
            // stays clear.
            while (true)
            {
                if (!_driverLibrary.SystemStatus)
                {
                    return true;
                }
                byte machineState, cmdProcessState, drFifoStatus, drFifoSubCnt;
                _driverLibrary.GetSystemFPGAStatus(out machineState, out cmdProcessState,
                    out drFifoStatus, out drFifoSubCnt);
                if ((cmdProcessState & 8) == 8)
                {
                    break;
                }
                _driverLibrary.Delay(1);
            }
            return true;
        }
    }
}
