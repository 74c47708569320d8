/*
 * Coordinates device programming across hardware banks by keeping one
 * FunctionModeWorkflowController per bank number and sending each request to the right controller.
 * initialize imports the driver type, shares it with RunTimeInfo and the controller class, loads
 * project settings and subscribes to progress events. createWorkflowControllerTable must run after
 * that to build a controller for each driver library the hardware manager holds. Per-bank
 * operations assert that the bank number is in the table and forward the call, whole-system
 * operations loop over every controller, and buffer, checksum, script and driver-info queries go
 * to the controller at the hardware manager's master bank index.
 */
using System;
using System.Collections.Generic;
using DorreVex;
using Ipe300Common;
using Ipe300DriverLibrary;

namespace Ipe300ProgrammerSystem
{
    /// <summary>
    /// Relies on base-class state: _driverLoaded for the load guard, _hardwareManager for the
    /// driver libraries and the master bank index, _internalDataManager for per-bank user data, and
    /// _selectFunctionName for the function whose items are programmed.
    /// </summary>
    public class FunctionModeWorkflowManager : WorkflowManager, IDisposable
    {
        /// <summary>
        /// Keyed by bank number, taken from each DriverLibrary's BankNumber when the table is
        /// built. Every bank-specific method looks its controller up here, so a bank with no driver
        /// library has no entry and fails the ContainsKey asserts.
        /// </summary>
        private Dictionary<int, FunctionModeWorkflowController> _workflowControllerTable = new Dictionary<int, FunctionModeWorkflowController>();

        /// <summary>
        /// Returns ImportDriverFail and changes nothing when importDriver yields null.
        /// _driverLoaded is set only on the final step, so after a failed import a later call can
        /// try again without tripping the reload guard.
        /// </summary>
        public override LoadDriverResult initialize()
        {
            // The guard depends on _driverLoaded, which is set only after a successful load, so
            // the message is raised on a call made after a load has already succeeded.
            if (_driverLoaded)
            {
                ErrorManager.fail("Try to load driver.dll again!");
            }

            Type workflow = importDriver();
            if (workflow == null)
                return LoadDriverResult.ImportDriverFail;

            // The imported type goes to two places: RunTimeInfo, and the static WorkflowType
            // shared by all controllers. The static is assigned before
            // createWorkflowControllerTable constructs any controller, so it is already set
            // whenever a controller is created after initialize.
            RunTimeInfo.WorkFlowType = workflow;

            FunctionModeWorkflowController.WorkflowType = workflow;

            loadProjectSetting();

            // Both handlers only assert that the reporting bank number has a controller in the
            // table.
            Progress.OnItemStart += new Action<int, string>(Progress_OnItemStart);
            Progress.OnItemProgressChanged += new Action<int, int>(Progress_OnItemProgressChanged);

            _driverLoaded = true;

            return LoadDriverResult.Successful;
        }

        /// <summary>
        /// Returns false after writing the exception through ErrorManager if any step throws. For
        /// example, Dictionary.Add throws ArgumentException when two driver libraries report the
        /// same BankNumber. In that case the table keeps only the controllers added before the
        /// failure.
        /// </summary>
        public override bool createWorkflowControllerTable()
        {
            try
            {
                // Each old controller's command-timeout event is removed for its own bank before
                // the table is emptied. After Clear, the old controllers can no longer be reached
                // from here to do this.
                foreach (FunctionModeWorkflowController controller in _workflowControllerTable.Values)
                    controller.removeCommandTimeoutEvent(controller.BankNumber);
                _workflowControllerTable.Clear();

                foreach (DriverLibrary driver in _hardwareManager.DriverLibraryTable.Values)
                {
                    int bankNumber = driver.BankNumber;
                    // The bank number read from the driver is used twice: it picks this bank's
                    // user data manager and becomes the table key.
                    UserDataManager userDataManager = _internalDataManager.getUserDataManager(bankNumber);

                    // The resources folder path is set before the user data manager is handed to
                    // the new controller, so the controller receives a manager that already has
                    // it.
                    userDataManager.ResourcesFolderPath = IpeInfo.ExeResourcesFolderPath;

                    // Each controller gets a back-reference to this manager plus its bank's driver
                    // library and user data manager.
                    FunctionModeWorkflowController controller = new FunctionModeWorkflowController(this, driver, userDataManager);
                    _workflowControllerTable.Add(bankNumber, controller);
                }

                return true;
            }
            catch (Exception e)
            {
                ErrorManager.write(e);
                return false;
            }
        }

        /// <summary>
        /// Hands each bank's controller the bank's user data manager of the current table.
        /// </summary>
        public override void setUserDataManager()
        {
            // The lookup uses the controller's own BankNumber, not the dictionary key. Because the
            // table was built from those same bank numbers, both give the same manager.
            foreach (FunctionModeWorkflowController controller in _workflowControllerTable.Values)
                controller.setUserDataManager(_internalDataManager.getUserDataManager(controller.BankNumber));
        }

        /// <summary>
        /// Folds the per-bank states into one state, checked in priority order: any Running bank
        /// makes the whole system Busy, even if other banks are Ready or Finish.
        /// </summary>
        public override WorkflowState getState()
        {
            foreach (FunctionModeWorkflowController controller in _workflowControllerTable.Values)
            {
                if (controller.State == BankState.Running)
                    return WorkflowState.Busy;
            }

            // Every controller is checked, so a single bank that is not Ready stops the system from
            // being reported as Ready.
            bool isIdle = true;
            foreach (FunctionModeWorkflowController controller in _workflowControllerTable.Values)
            {
                if (controller.State != BankState.Ready)
                    isIdle = false;
            }
            // With an empty controller table every bank is vacuously Ready, so the system reports
            // Ready before the Finish check is reached.
            if (isIdle)
                return WorkflowState.Ready;

            // Reached only when no bank is Running and at least one bank is not Ready. For
            // example, three banks all in Finish return Finish here.
            bool isFinish = true;
            foreach (FunctionModeWorkflowController controller in _workflowControllerTable.Values)
            {
                if (controller.State != BankState.Finish)
                    isFinish = false;
            }
            if (isFinish)
                return WorkflowState.Finish;

            // Reached when banks are in a mix of states with none Running, for example one Ready
            // and one Finish; only all-Ready or all-Finish are reported.
            throw new Exception("WorkflowState in conflict state");
        }

        /// <summary>
        /// Returns the controller's State as is. Use getState for the combined view of all banks.
        /// </summary>
        public override BankState getBankState(int bankNumber)
        {
            ErrorManager.assert(_workflowControllerTable.ContainsKey(bankNumber), string.Format("Bank number {0} error when start programming", bankNumber));
            return _workflowControllerTable[bankNumber].State;
        }

        /// <summary>
        /// Only the given bank is started. Every call rebuilds the program list from the selected
        /// function, so changes to item enablement take effect on the next start.
        /// </summary>
        public override void start(int bankNumber, List<int> programdutList)
        {
            ErrorManager.assert(_workflowControllerTable.ContainsKey(bankNumber), string.Format("Bank number {0} error when start programming", bankNumber));
            List<string> selectProgramItemList = new List<string>();

            // The function is looked up by the base class's _selectFunctionName. The program list
            // follows the order of its FunctionItemList.
            ProgramFunction programFunction = ProjectManager.getProgramFunction(_selectFunctionName);
            foreach (FunctionItem functionItem in programFunction.FunctionItemList)
            {
                // Disabled items are skipped. For example, items A enabled, B disabled and C
                // enabled produce [program name of A, program name of C].
                if (functionItem.Enable)
                {
                    ProgramItem programItem = ProjectManager.getProgramItem(functionItem.Name);
                    selectProgramItemList.Add(programItem.ProgramName);
                }
            }

            _workflowControllerTable[bankNumber].start(selectProgramItemList, programdutList);
        }

        /// <summary>
        /// Stops every bank. No single-bank stop exists in this class.
        /// </summary>
        public override void stop()
        {
            foreach (FunctionModeWorkflowController controller in _workflowControllerTable.Values)
                controller.stop();
        }

        /// <summary>
        /// The parameterless reset calls resetBank on every controller, while the overload below
        /// resets one asserted bank.
        /// </summary>
        public override void reset()
        {
            foreach (FunctionModeWorkflowController controller in _workflowControllerTable.Values)
                controller.resetBank();
        }

        public override void reset(int bankNumber)
        {
            ErrorManager.assert(_workflowControllerTable.ContainsKey(bankNumber), string.Format("Bank number {0} error when resetBank", bankNumber));
            _workflowControllerTable[bankNumber].resetBank();
        }

        /// <summary>
        /// LED reset, function-result LEDs and workflow initialization each come in two forms: one
        /// loops over the whole table, and the other asserts a single bank first.
        /// </summary>
        public override void resetLED()
        {
            foreach (FunctionModeWorkflowController controller in _workflowControllerTable.Values)
                controller.resetLED();
        }

        public override void resetLED(int bankNumber)
        {
            ErrorManager.assert(_workflowControllerTable.ContainsKey(bankNumber), string.Format("Bank number {0} error when resetLED", bankNumber));
            _workflowControllerTable[bankNumber].resetLED();
        }

        /// <summary>
        /// Applies the function-result LED to every bank in table order.
        /// </summary>
        public override void setFunctionResultLED()
        {
            foreach (FunctionModeWorkflowController controller in _workflowControllerTable.Values)
                controller.setFunctionResultLED();
        }

        public override void setFunctionResultLED(int bankNumber)
        {
            ErrorManager.assert(_workflowControllerTable.ContainsKey(bankNumber), string.Format("Bank number {0} error when set Workflow LED", bankNumber));
            _workflowControllerTable[bankNumber].setFunctionResultLED();
        }

        /// <summary>
        /// Runs initialWorkflow on every controller. The bank-number overload that follows limits
        /// it to one bank.
        /// </summary>
        public override void initialWorkflow()
        {
            foreach (FunctionModeWorkflowController controller in _workflowControllerTable.Values)
                controller.initialWorkflow();
        }

        public override void initialWorkflow(int bankNumber)
        {
            ErrorManager.assert(_workflowControllerTable.ContainsKey(bankNumber), string.Format("Bank number {0} error when initialWorkflow", bankNumber));
            _workflowControllerTable[bankNumber].initialWorkflow();
        }

        /// <summary>
        /// Every controller receives the same SNManager instance, so all banks share one
        /// serial-number manager object.
        /// </summary>
        public override void setSNManager(SNManager snManager)
        {
            foreach (FunctionModeWorkflowController controller in _workflowControllerTable.Values)
                controller.setSNManager(snManager);
        }

        /// <summary>
        /// Contact without a list is handled entirely by the controller. The overload below passes
        /// an explicit list of DUTs to test.
        /// </summary>
        public override void contact(int bankNumber)
        {
            ErrorManager.assert(_workflowControllerTable.ContainsKey(bankNumber), string.Format("Bank number {0} error when contact", bankNumber));
            _workflowControllerTable[bankNumber].contact();
        }

        public override void contact(int bankNumber, List<int> testDutList)
        {
            ErrorManager.assert(_workflowControllerTable.ContainsKey(bankNumber), string.Format("Bank number {0} error when contact", bankNumber));
            _workflowControllerTable[bankNumber].contact(testDutList);
        }

        /// <summary>
        /// Chip removal is split into chipRemove (all DUTs or a chosen pick list), stopChipRemove
        /// and endChipRemove. Chip addition mirrors this with chipAdd, stopChipAdd and endChipAdd.
        /// </summary>
        public override void chipRemove(int bankNumber)
        {
            ErrorManager.assert(_workflowControllerTable.ContainsKey(bankNumber), string.Format("Bank number {0} error when chip remove", bankNumber));
            _workflowControllerTable[bankNumber].chipRemove();
        }

        public override void chipRemove(int bankNumber, List<int> pickDutList)
        {
            ErrorManager.assert(_workflowControllerTable.ContainsKey(bankNumber), string.Format("Bank number {0} error when chip remove", bankNumber));
            _workflowControllerTable[bankNumber].chipRemove(pickDutList);
        }

        public override void stopChipRemove(int bankNumber)
        {
            ErrorManager.assert(_workflowControllerTable.ContainsKey(bankNumber), string.Format("Bank number {0} error when stop chip remove", bankNumber));
            _workflowControllerTable[bankNumber].stopChipRemove();
        }

        public override void stopChipAdd(int bankNumber)
        {
            ErrorManager.assert(_workflowControllerTable.ContainsKey(bankNumber), string.Format("Bank number {0} error when stop chip add", bankNumber));
            _workflowControllerTable[bankNumber].stopChipAdd();
        }

        /// <summary>
        /// Passes the controller's bool result back to the caller unchanged. endChipAdd does the
        /// same.
        /// </summary>
        public override bool endChipRemove(int bankNumber)
        {
            ErrorManager.assert(_workflowControllerTable.ContainsKey(bankNumber), string.Format("Bank number {0} error when end chip remove", bankNumber));
            return _workflowControllerTable[bankNumber].endChipRemove();
        }

        public override void chipAdd(int bankNumber)
        {
            ErrorManager.assert(_workflowControllerTable.ContainsKey(bankNumber), string.Format("Bank number {0} error when chip remove", bankNumber));
            _workflowControllerTable[bankNumber].chipAdd();
        }

        public override bool endChipAdd(int bankNumber)
        {
            ErrorManager.assert(_workflowControllerTable.ContainsKey(bankNumber), string.Format("Bank number {0} error when end chip add", bankNumber));
            return _workflowControllerTable[bankNumber].endChipAdd();
        }

        /// <summary>
        /// The four checkHeadID overloads differ only in an optional list of selected heads and an
        /// optional compareSubID. Each one forwards its arguments unchanged to the bank's
        /// controller.
        /// </summary>
        public override void checkHeadID(int bankNumber, byte compareID, uint lcuID)
        {
            ErrorManager.assert(_workflowControllerTable.ContainsKey(bankNumber), string.Format("Bank number {0} error when check Head ID", bankNumber));
            _workflowControllerTable[bankNumber].checkHeadID(compareID, lcuID);

        }

        public override void checkHeadID(int bankNumber, List<int> selectHeadList, byte compareID, uint lcuID)
        {
            ErrorManager.assert(_workflowControllerTable.ContainsKey(bankNumber), string.Format("Bank number {0} error when check Head ID", bankNumber));
            _workflowControllerTable[bankNumber].checkHeadID(selectHeadList, compareID, lcuID);
        }

        public override void checkHeadID(int bankNumber, byte compareID, byte compareSubID, uint lcuID)
        {
            ErrorManager.assert(_workflowControllerTable.ContainsKey(bankNumber), string.Format("Bank number {0} error when check Head ID", bankNumber));
            _workflowControllerTable[bankNumber].checkHeadID(compareID, compareSubID, lcuID);
        }

        public override void checkHeadID(int bankNumber, List<int> selectHeadList, byte compareID, byte compareSubID, uint lcuID)
        {
            ErrorManager.assert(_workflowControllerTable.ContainsKey(bankNumber), string.Format("Bank number {0} error when check Head ID", bankNumber));
            _workflowControllerTable[bankNumber].checkHeadID(selectHeadList, compareID, compareSubID, lcuID);
        }

        /// <summary>
        /// A separate head-ID check variant that takes only compareID and lcuID. Like the others,
        /// it is forwarded to the bank's controller.
        /// </summary>
        public override void checkHeadID_forTopStatus(int bankNumber, byte compareID, uint lcuID)
        {
            ErrorManager.assert(_workflowControllerTable.ContainsKey(bankNumber), string.Format("Bank number {0} error when check Head ID", bankNumber));
            _workflowControllerTable[bankNumber].checkHeadID_forTopStatus(compareID, lcuID);
        }

        /// <summary>
        /// Forwards to the bank's controller and returns nothing to the caller. The overload below
        /// restricts the call to the selected heads.
        /// </summary>
        public override void getHeadCount(int bankNumber)
        {
            ErrorManager.assert(_workflowControllerTable.ContainsKey(bankNumber), string.Format("Bank number {0} error when get Head Count", bankNumber));
            _workflowControllerTable[bankNumber].getHeadCount();
        }

        public override void getHeadCount(int bankNumber, List<int> selectHeadList)
        {
            ErrorManager.assert(_workflowControllerTable.ContainsKey(bankNumber), string.Format("Bank number {0} error when get Head Count", bankNumber));
            _workflowControllerTable[bankNumber].getHeadCount(selectHeadList);
        }

        /// <summary>
        /// Check-code work is done only on the master bank's controller. getCustomCheckCode later
        /// reads that same controller's CustomCheckCodeList by buffer name.
        /// </summary>
        public override void calculateCustomCheckCode(string bufferName, string filePath)
        {
            int bankNumber = _hardwareManager.MasterBankIndex;
            ErrorManager.assert(_workflowControllerTable.ContainsKey(bankNumber), string.Format("Bank number {0} error when calculateCustomCheckCode", bankNumber));
            _workflowControllerTable[bankNumber].calculateCustomCheckCode(bufferName, filePath);
        }

        /// <summary>
        /// Same as the overload above, with an explicit checksum selection passed through.
        /// </summary>
        public override void calculateCustomCheckCode(string bufferName, string filePath, ChecksumSelect checksumSelect)
        {
            int bankNumber = _hardwareManager.MasterBankIndex;
            ErrorManager.assert(_workflowControllerTable.ContainsKey(bankNumber), string.Format("Bank number {0} error when calculateCustomCheckCode", bankNumber));
            _workflowControllerTable[bankNumber].calculateCustomCheckCode(bufferName, filePath, checksumSelect);
        }

        /// <summary>
        /// There are two asserts: the master bank must have a controller, and bufferName must be a
        /// key in its CustomCheckCodeList. Only then is the entry indexed and returned.
        /// </summary>
        public override CustomCheckCode getCustomCheckCode(string bufferName)
        {
            int bankNumber = _hardwareManager.MasterBankIndex;
            ErrorManager.assert(_workflowControllerTable.ContainsKey(bankNumber), string.Format("Bank number {0} error when getCustomCheckCode", bankNumber));
            ErrorManager.assert(_workflowControllerTable[bankNumber].CustomCheckCodeList.ContainsKey(bufferName), string.Format("Buffer name {0} error when get getCustomCheckCode", bufferName));
            return _workflowControllerTable[bankNumber].CustomCheckCodeList[bufferName];
        }

        /// <summary>
        /// Script binding runs on the master bank's controller only. getScriptBindingSourceResult
        /// reads the ScriptBindingSourceResult dictionary from that same controller.
        /// </summary>
        public override void scriptBindingSource(string scriptName, Dictionary<string, string> bufferList)
        {
            int bankNumber = _hardwareManager.MasterBankIndex;
            ErrorManager.assert(_workflowControllerTable.ContainsKey(bankNumber), string.Format("Bank number {0} error when scriptBindingBuffer", bankNumber));
            _workflowControllerTable[bankNumber].scriptBindingSource(scriptName, bufferList);
        }

        /// <summary>
        /// Returns the controller's dictionary of per-name bool results as the controller holds it.
        /// </summary>
        public override Dictionary<string, bool> getScriptBindingSourceResult()
        {
            int bankNumber = _hardwareManager.MasterBankIndex;
            ErrorManager.assert(_workflowControllerTable.ContainsKey(bankNumber), string.Format("Bank number {0} error when getScriptBindingBufferResult", bankNumber));
            return _workflowControllerTable[bankNumber].ScriptBindingSourceResult;
        }

        /// <summary>
        /// Buffer binding also goes to the master bank's controller.
        /// </summary>
        public override void bufferBindingSource(string bufferName, string filePath)
        {
            int bankNumber = _hardwareManager.MasterBankIndex;
            ErrorManager.assert(_workflowControllerTable.ContainsKey(bankNumber), string.Format("Bank number {0} error when getScriptBindingBufferResult", bankNumber));
            _workflowControllerTable[bankNumber].bufferBindingSource(bufferName, filePath);
        }

        /// <summary>
        /// Returns the result string produced by getFunctionResult on the chosen bank's controller.
        /// </summary>
        public override string getFunctionResultString(int bankNumber)
        {
            ErrorManager.assert(_workflowControllerTable.ContainsKey(bankNumber), string.Format("Bank number {0} error when get Function result String", bankNumber));
            return _workflowControllerTable[bankNumber].getFunctionResult();
        }

        public override BankObserver getBankObserver(int bankNumber)
        {
            ErrorManager.assert(_workflowControllerTable.ContainsKey(bankNumber), string.Format("Bank number {0} error when get Bank Observer", bankNumber));
            return _workflowControllerTable[bankNumber].getBankObserver();
        }

        /// <summary>
        /// Unlike getBankObserver, this method has no ContainsKey assert, so a missing master bank
        /// surfaces as a KeyNotFoundException from the dictionary indexer.
        /// </summary>
        public override BankObserver getReadObserver()
        {
            return _workflowControllerTable[_hardwareManager.MasterBankIndex].getBankObserver();
        }

        /// <summary>
        /// Returns null in two cases: when the master controller has no ProgramDriverInfo, or when
        /// the buffer has no entry in BufferChecksumZoneList. Callers must treat null as having no
        /// zones.
        /// </summary>
        public override List<ChecksumZone> getChecksumZoneList(string bufferName)
        {
            int bankNumber = _hardwareManager.MasterBankIndex;
            ErrorManager.assert(_workflowControllerTable.ContainsKey(bankNumber), string.Format("Bank number {0} error when get ProgramDriverInfo", bankNumber));
            if (_workflowControllerTable[bankNumber].ProgramDriverInfo == null)
                return null;
            else if (_workflowControllerTable[bankNumber].ProgramDriverInfo.BufferChecksumZoneList.ContainsKey(bufferName))
                return _workflowControllerTable[bankNumber].ProgramDriverInfo.BufferChecksumZoneList[bufferName];
            else
                return null;
        }

        /// <summary>
        /// Same null rules as the checksum-zone lookup, but reads BufferSwapZoneList.
        /// </summary>
        public override List<ChecksumZone> getSwapZoneList(string bufferName)
        {
            int bankNumber = _hardwareManager.MasterBankIndex;
            ErrorManager.assert(_workflowControllerTable.ContainsKey(bankNumber), string.Format("Bank number {0} error when get ProgramDriverInfo", bankNumber));
            if (_workflowControllerTable[bankNumber].ProgramDriverInfo == null)
                return null;
            else if (_workflowControllerTable[bankNumber].ProgramDriverInfo.BufferSwapZoneList.ContainsKey(bufferName))
                return _workflowControllerTable[bankNumber].ProgramDriverInfo.BufferSwapZoneList[bufferName];
            else
                return null;
        }

        //This is inner function, do not expose this function to public
        internal override void startReadMaster(int bankNumber, List<int> readDutList)
        {
            // Builds the program list the same way start does, from the enabled items of the
            // selected function. This method has no bank assert, so an unknown bank number fails
            // at the dictionary indexer.
            List<string> selectProgramItemList = new List<string>();

            ProgramFunction programFunction = ProjectManager.getProgramFunction(_selectFunctionName);
            foreach (FunctionItem functionItem in programFunction.FunctionItemList)
            {
                if (functionItem.Enable)
                {
                    ProgramItem programItem = ProjectManager.getProgramItem(functionItem.Name);
                    selectProgramItemList.Add(programItem.ProgramName);
                }
            }

            _workflowControllerTable[bankNumber].startReadMaster(selectProgramItemList, readDutList);
        }

        //This is inner function, do not expose this function to public
        internal override ReadResult endReadMaster(List<int> readDutList)
        {
            // The read always ends on the master bank's controller, whatever bank number was
            // passed to startReadMaster.
            return _workflowControllerTable[_hardwareManager.MasterBankIndex].endReadMaster(readDutList);
        }

        /// <summary>
        /// Forwards a forced hard reset to a single asserted bank.
        /// </summary>
        internal override void forceHardReset(int bankNumber)
        {
            ErrorManager.assert(_workflowControllerTable.ContainsKey(bankNumber), string.Format("Bank number {0} error when force hard reset", bankNumber));
            _workflowControllerTable[bankNumber].forceHardReset();
        }

        /// <summary>
        /// Returns the bool result of getDriverMethod from the master bank's controller.
        /// </summary>
        public override bool getDriverMethod(string functionName)
        {
            int bankNumber = _hardwareManager.MasterBankIndex;
            ErrorManager.assert(_workflowControllerTable.ContainsKey(bankNumber), string.Format("Bank number {0} error when getDriverMethod", bankNumber));
            return _workflowControllerTable[bankNumber].getDriverMethod(functionName);
        }

        /// <summary>
        /// Driver-defined forms, reloading driver settings and custom file conversion all go to the
        /// master bank's controller.
        /// </summary>
        public override void getCustomFormMethod(string itemName, string functionName, bool readOnly)
        {
            int bankNumber = _hardwareManager.MasterBankIndex;
            ErrorManager.assert(_workflowControllerTable.ContainsKey(bankNumber), string.Format("Bank number {0} error when getNewFormMethod", bankNumber));
            _workflowControllerTable[bankNumber].getCustomFormMethod(itemName, functionName, readOnly);
        }

        public override void reloadDriverSetting()
        {
            int bankNumber = _hardwareManager.MasterBankIndex;
            ErrorManager.assert(_workflowControllerTable.ContainsKey(bankNumber), string.Format("Bank number {0} error when getNewFormMethod", bankNumber));
            _workflowControllerTable[bankNumber].reloadDriverSetting();
        }

        public override void customizeFileConvert(UserDataConvertInfo userDataConvertInfo)
        {
            int bankNumber = _hardwareManager.MasterBankIndex;
            ErrorManager.assert(_workflowControllerTable.ContainsKey(bankNumber), string.Format("Bank number {0} error when getDriverMethod", bankNumber));
            _workflowControllerTable[bankNumber].customizeFileConvert(userDataConvertInfo);
        }

        /// <summary>
        /// Sets the handler's DUT list on one bank's controller only.
        /// </summary>
        public override void setHandlerDutList(int bankNumber, List<int> dutList)
        {
            ErrorManager.assert(_workflowControllerTable.ContainsKey(bankNumber), string.Format("Bank number {0} error when set handler dutList", bankNumber));
            _workflowControllerTable[bankNumber].setHandlerDutList(dutList);
        }

        /// <summary>
        /// Returns the buffer setting held by the chosen bank's controller.
        /// </summary>
        public override BufferSetting getBufferSetting(int bankNumber)
        {
            ErrorManager.assert(_workflowControllerTable.ContainsKey(bankNumber), string.Format("Bank number {0} error when force hard reset", bankNumber));
            return _workflowControllerTable[bankNumber].getBufferSetting();
        }

        /// <summary>
        /// No ContainsKey assert here, so a bank number missing from the table throws
        /// KeyNotFoundException. getMessageMethod behaves the same way.
        /// </summary>
        public override void customDriverSetting(int bankNumber)
        {
            FunctionModeWorkflowController controller = _workflowControllerTable[bankNumber];
            controller.customDriverSetting();
        }

        public override string getMessageMethod(string message, int bankNumber)
        {
            FunctionModeWorkflowController controller = _workflowControllerTable[bankNumber];
            return controller.getMessageMethod(message);
        }

        /// <summary>
        /// Release resource
        /// </summary>
        public override void Dispose()
        {
        }

        /// <summary>
        /// Subscribed in initialize. This handler only checks that the reporting bank number is in
        /// the controller table.
        /// </summary>
        private void Progress_OnItemStart(int bankNumber, String itemName)
        {
            ErrorManager.assert(_workflowControllerTable.ContainsKey(bankNumber), "Bank number not exist (Progress_OnItemStart)");
        }

        /// <summary>
        /// Same bank-existence check for progress updates.
        /// </summary>
        private void Progress_OnItemProgressChanged(int bankNumber, int progress)
        {
            ErrorManager.assert(_workflowControllerTable.ContainsKey(bankNumber), "Bank number not exist (Progress_OnItemProgressChanged)");
        }

        /// <summary>
        /// Bad-block scanning runs on the master bank's controller. The local variable holds the
        /// master bank index despite its name, and there is no ContainsKey assert.
        /// </summary>
        public override List<int> scanBadBlock(string bufferName)
        {
            int mask = _hardwareManager.MasterBankIndex;
            return _workflowControllerTable[mask].scanBadBlock(bufferName);
        }

        public override void saveUserDataConvertInfoList(Dictionary<string, UserDataConvertInfo> userDataConvertInfoTable)
        {
            // The same conversion-info table is passed to every controller.
            foreach (int bankNumber in _workflowControllerTable.Keys)
                _workflowControllerTable[bankNumber].saveUserDataConvertInfo(userDataConvertInfoTable);
        }

        /// <summary>
        /// Returns null when the master controller has no ProgramDriverInfo or the buffer has no
        /// entry in CustomUnusedByteList.
        /// </summary>
        public override List<FileUnusedByte> getCustomUnusedByteList(string bufferName)
        {
            int bankNumber = _hardwareManager.MasterBankIndex;
            ErrorManager.assert(_workflowControllerTable.ContainsKey(bankNumber), string.Format("Bank number {0} error when get CustomUnusedByteList", bankNumber));

            if (_workflowControllerTable[bankNumber].ProgramDriverInfo == null)
                return null;

            else if (!_workflowControllerTable[bankNumber].ProgramDriverInfo.CustomUnusedByteList.ContainsKey(bufferName))
                return null;

            else
                return _workflowControllerTable[bankNumber].ProgramDriverInfo.CustomUnusedByteList[bufferName];
        }

        /// <summary>
        /// Returns false in two cases: when ProgramDriverInfo is absent, or when the buffer is not
        /// listed in CustomDumpFormList. Otherwise it returns the stored flag.
        /// </summary>
        public override bool getDisableDumpForm(string bufferName)
        {
            int bankNumber = _hardwareManager.MasterBankIndex;
            ErrorManager.assert(_workflowControllerTable.ContainsKey(bankNumber), string.Format("Bank number {0} error when get DisableDumpForm", bankNumber));

            if (_workflowControllerTable[bankNumber].ProgramDriverInfo == null)
                return false;

            else if (!_workflowControllerTable[bankNumber].ProgramDriverInfo.CustomDumpFormList.ContainsKey(bufferName))
                return false;

            else
                return _workflowControllerTable[bankNumber].ProgramDriverInfo.CustomDumpFormList[bufferName];
        }

        /// <summary>
        /// Same false-by-default rules as getDisableDumpForm, but reads CustomEditDumpFormList.
        /// </summary>
        public override bool getDisableEditDumpForm(string bufferName)
        {
            int bankNumber = _hardwareManager.MasterBankIndex;
            ErrorManager.assert(_workflowControllerTable.ContainsKey(bankNumber), string.Format("Bank number {0} error when get DisableEditDumpForm", bankNumber));

            if (_workflowControllerTable[bankNumber].ProgramDriverInfo == null)
                return false;

            else if (!_workflowControllerTable[bankNumber].ProgramDriverInfo.CustomEditDumpFormList.ContainsKey(bufferName))
                return false;

            else
                return _workflowControllerTable[bankNumber].ProgramDriverInfo.CustomEditDumpFormList[bufferName];
        }

        /// <summary>
        /// Returns null when ProgramDriverInfo is absent or the buffer has no entry in
        /// CustomBlankValueList. Otherwise it returns that buffer's list of name and byte pairs.
        /// </summary>
        public override List<KeyValuePair<string, byte>> getCustomBlankValueList(string bufferName)
        {
            int bankNumber = _hardwareManager.MasterBankIndex;
            ErrorManager.assert(_workflowControllerTable.ContainsKey(bankNumber), string.Format("Bank number {0} error when get CustomBlankValueDictionary", bankNumber));

            if (_workflowControllerTable[bankNumber].ProgramDriverInfo == null)
                return null;

            else if (!_workflowControllerTable[bankNumber].ProgramDriverInfo.CustomBlankValueList.ContainsKey(bufferName))
                return null;

            else
                return _workflowControllerTable[bankNumber].ProgramDriverInfo.CustomBlankValueList[bufferName];
        }

        /// <summary>
        /// Reads the temperature from one asserted bank's controller.
        /// </summary>
        public override double getTemperature(int bankNumber)
        {
            ErrorManager.assert(_workflowControllerTable.ContainsKey(bankNumber), string.Format("Bank number {0} error when get Temperature", bankNumber));
            return _workflowControllerTable[bankNumber].getTemperature();
        }

        /// <summary>
        /// The parameterless form reads the temperature from the master bank's controller.
        /// </summary>
        public override double getTemperature()
        {
            int bankMask = _hardwareManager.MasterBankIndex;
            ErrorManager.assert(_workflowControllerTable.ContainsKey(bankMask), string.Format("Bank number {0} error when get Temperature", bankMask));
            return _workflowControllerTable[bankMask].getTemperature();
        }

    }
}
