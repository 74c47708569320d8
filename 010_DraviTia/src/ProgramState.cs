/*
 * Handles handler requests while the programmer is in its programming state. entryAction starts
 * the last received program task, and each later programTask runs startProgram on its own thread.
 * startProgram checks user data and serial-number setup, filters the requested DUTs, optionally
 * checks head IDs, starts programming, then polls the bank until it finishes and reports the
 * result. The _executeBank map marks busy banks and is shared by these threads; several request
 * handlers return without a reply while it is not empty. Contact tests take a separate path that
 * turns PSN checking off for the bank and restores it after the result is sent.
 */
using System; 
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using DorreVex;
using Ipe300Common;
using Ipe300Communication;
using Ipe300DriverLibrary;
using CynoDex;

using Ipe300ProgrammerSystem;

namespace DraviTia
{
    internal class ProgramState : IHandlerModeState
    {
        /// <summary>
        /// Cast from the controller's workflow manager; the cast throws if the manager is another
        /// type.
        /// </summary>
        FunctionModeWorkflowManager _workflowManager;
        /// <summary>
        /// Bank list captured in entryAction; request_psn_check reads it.
        /// </summary>
        private int[] _bankNumberList;
        private readonly string _socketCountFileName = "SocketCount.txt";
        /// <summary>
        /// A driver whose part-number Head equals this string runs without head-ID checks (see
        /// entryAction).
        /// </summary>
        private readonly string _qcHead = "HD-POD-LED";

        /// <summary>
        /// Maps bank number to action for every bank with a task in progress. Entries are added in
        /// startProgram and getExistTop and removed when the task ends.
        /// </summary>
        private Dictionary<int, FunctionAction> _executeBank = new Dictionary<int, FunctionAction>();
        /// <summary>
        /// Polling period in milliseconds for updateFunctionContinuous and updateState.
        /// </summary>
        private int _updateInterval = 500;

        /// <summary>
        /// Decides whether startProgram checks head IDs and whether updateFunctionContinuous reads
        /// head counts.
        /// </summary>
        private bool _headControl = true;

        public ProgramState(TorvoNiaProgrammerController controller) : base(controller)
        {
            _workflowManager = (FunctionModeWorkflowManager)_controller.WorkflowManager;
        }

        public override void entryAction()
        {
            _bankNumberList = _workflowManager.BankNumberList;

            // _headControl is recomputed on every entry from the current driver's part number.
            if(_controller.CurrentDriverManager.CurrnetDriver.PartNumberInfo.Head == _qcHead)
            {
                _headControl = false;
            }
            else
            {
                _headControl = true;
            }


            // Runs the request that caused the switch into this state, synchronously on the
            // calling thread. For Run or RunVerify, entryAction therefore returns only after the
            // bank has finished and its result has been sent.
            startProgram(_handlerModeStateManager.LastReceivedCmd);

            // Started only after startProgram returns. The thread ends once _executeBank is empty,
            // checking every _updateInterval ms.
            Thread thread = new Thread(updateState);
            thread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
            thread.Name = "Handler mode update state thread";
            thread.IsBackground = true;
            thread.Start();
        }

        public override void exitAction()
        {}

        public override void requestProgrammerStatus()
        {
            AckProgrammerStatus cmd = new AckProgrammerStatus();
            cmd.ProgrammerStatus = ProgrammerStatus.Programming;

            _controller.sendCommand(cmd);
        }

        /// <summary>
        /// Each request gets its own background thread, so several banks can run at once; the
        /// thread inherits the caller's UI culture.
        /// </summary>
        public override void programTask(RequestProgramTask cmd)
        {
            Thread startProgramThread = new Thread(startProgram);
            startProgramThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
            startProgramThread.Name = "Program state Thread";
            startProgramThread.IsBackground = true;
            startProgramThread.Start(cmd);
        }

        public override void requestProgramItem()
        {
            // While any bank is busy, the request gets no reply.
            if (_executeBank.Count != 0) { return; }
            //計算RequestItem的值
            int order = 0;
            int program_item = 0;
            AckProgramItem ackProgramItem = new AckProgramItem();
            ProgramFunction programFunction = _controller.ProjectManager.getProgramFunction(_controller.WorkflowManager.SelectFunctionName);
            // Visible items are numbered in list order, and each enabled one sets its bit; hidden
            // items take no number. For example, visible A (enabled), hidden B, visible C
            // (disabled), visible D (enabled) give bits 0 and 2, so 5.
            foreach (FunctionItem Functionitem in programFunction.FunctionItemList)
            {
                if (!(Functionitem.Visible)) continue;

                if (Functionitem.Enable) program_item |= 1 << order;

                order++;
            }
            ackProgramItem.ProgramItem = program_item;
            _controller.sendCommand(ackProgramItem);
        }

        public override void getCount()
        {
            //不用
        }

        public override void getProgramTaskResult()
        {
            //不用
        }

        public override void controlProgrammer(RequestControlProgrammer requestCommand)
        {
            //不用
        }

        public override void getExistTop(RequestExistTop requestCommand)
        {
            // No reply is sent while a bank is busy.
            if (_executeBank.Count != 0) { return; }

            byte oriTOPValue = 0;
            // A bank unknown to the hardware skips detection, so the reply carries an empty
            // TOPState.
            if (_controller.HardwareManager.getBankNumber().Contains(requestCommand.BankNumber))
            {
                if (!(_executeBank.ContainsKey(requestCommand.BankNumber)))//暫時修正,2017/07/30
                {
                    // The bank is marked busy only while detectTop runs, which makes other request
                    // handlers return early meanwhile.
                    _executeBank.Add(requestCommand.BankNumber, FunctionAction.Run);
                    oriTOPValue = _controller.detectTop(requestCommand.BankNumber);
                    _executeBank.Remove(requestCommand.BankNumber);
                }
            }

            AckExistTop cmd = new AckExistTop();
            cmd.BankNumber = requestCommand.BankNumber;
            cmd.TOPState = new List<int>();
            // Bit i of the detected byte means TOP i + 1; for example, 0x05 gives TOPs 1 and 3.
            for (int i = 0; i < _controller.HardwareManager.MaxHeadCountPerBank; i++)
            {
                if ((oriTOPValue & (1 << i)) == (1 << i))
                    cmd.TOPState.Add(i + 1);
            }
            _controller.sendCommand(cmd);
        }

        /// <summary>
        /// Answered even while banks are busy, with one entry for each bank the workflow manager
        /// lists.
        /// </summary>
        public override void requestTaskProgress()
        {
            AckTaskProgress cmd = new AckTaskProgress();
            cmd.ProgressList = new List<BankProgress>();
            int[] bankNumberList = _workflowManager.BankNumberList;
            for (int i = 0; i < bankNumberList.Length; i++)
            {
                BankObserver observer = _workflowManager.getBankObserver(bankNumberList[i]);
                BankProgress progress = new BankProgress();
                progress.BankNumber = observer.BankNumber;
                progress.ItemName = observer.CurrentItemName;
                progress.Progress = observer.Progress;
                cmd.ProgressList.Add(progress);
            }
            _controller.sendCommand(cmd);
        }

        /// <summary>
        /// Runs on a worker thread, or on the caller's thread when called from entryAction; the
        /// argument must be a RequestProgramTask.
        /// </summary>
        private void startProgram(object arg)
        {
            RequestProgramTask requestCommand = (RequestProgramTask)arg;
            // Every action except Contact needs the user data of the function it runs (Verify for
            // RunVerify, Auto otherwise); without it the bank is refused with AckState.No and
            // nothing starts.
            if (requestCommand.FunctionAction != FunctionAction.Contact)
            {
                if (!(_controller.InternalDataManager.checkUserDataExist(EnumDescriptionTypeConverter<FunctionSet>.GetDescription(requestCommand.FunctionAction == FunctionAction.RunVerify ? FunctionSet.Verify : FunctionSet.Auto))))
                {
                    AckProgramTask ackCommand = new AckProgramTask();
                    ackCommand.BankNumber = requestCommand.BankNumber;
                    ackCommand.AckState = AckState.No;
                    _controller.sendCommand(ackCommand);
                    return;
                }
            }

            //檢查serial no if setted, two case
            AckProgramTask reply = new AckProgramTask();
            reply.BankNumber = requestCommand.BankNumber;
            // Replies No when the bank is already in _executeBank, but execution continues; the
            // ContainsKey guard further down keeps a second task off that bank.
            reply.AckState = _executeBank.ContainsKey(requestCommand.BankNumber) ? AckState.No : AckState.OK;//暫時修正,2017/07/30
            _controller.sendCommand(reply);

            // This check runs after the reply above has been sent, so a refusal here arrives as a
            // second AckProgramTask for the bank, and startFunction is not called.
            if ((RunTimeInfo.CONDITION_FLAGS.SerialNumber_TreatingV1) || 
                (RunTimeInfo.CONDITION_FLAGS.SerialNumber_TreatingV2) ||
                (RunTimeInfo.CONDITION_FLAGS.SerialNumber_TreatingV2_1))
            {
                ProgramFunction autoFunction = _controller.ProjectManager.getProgramFunction("Auto");
                foreach (FunctionItem fi in autoFunction.FunctionItemList)
                {
                    // An item counts as a serial number if its name is "serialno" in any case, or
                    // if its program item type is SN. It blocks the start only when it is enabled
                    // and the SN manager is not set up.
                    if (fi.Name.ToLower() == "serialno" || 
                        _controller.ProjectManager.getProgramItem(fi.Name).Type == ItemType.SN)
                    {
                        if ((fi.Enable) && !(_controller.SNManager.snSetuped()))
                        {
                            AckProgramTask ackCmd = new AckProgramTask();
                            ackCmd.BankNumber = requestCommand.BankNumber;
                            ackCmd.AckState = AckState.No;
                            _controller.sendCommand(ackCmd);
                            return;
                        }
                    }
                }
            }

            // startFunction is called for the bank even when the bank is already in _executeBank.
            _handlerModeStateManager.startFunction(requestCommand.BankNumber);
            if (!(_executeBank.ContainsKey(requestCommand.BankNumber)))//暫時修正,2017/07/30
            {
                _executeBank.Add(requestCommand.BankNumber, requestCommand.FunctionAction);

                DutEnable dutEnableSetting = _workflowManager.ProjectManager.CurrentProject.ProjectTable.DutEnable;
                List<int> programDutList;
                List<int> programDutList_temp = new List<int>();
                programDutList = programDutList_temp;

                foreach (DUTParameter dp in requestCommand.ProgramDut)
                {
                    // DutEnable filters the requested DUTs: Even keeps even numbers, Odd keeps
                    // odd numbers, All keeps every DUT, and any other setting keeps none.
                    if (dutEnableSetting == DutEnable.Even && dp.DutNumber % 2 == 0) { programDutList.Add(dp.DutNumber); }
                    else if (dutEnableSetting == DutEnable.Odd && dp.DutNumber % 2 == 1) { programDutList.Add(dp.DutNumber); }
                    else if (dutEnableSetting == DutEnable.All) { programDutList.Add(dp.DutNumber); }
                }

                // Auto execution is stopped and the loop busy-waits, without sleeping, until the
                // bank leaves Running, so two workflows never run on one bank.
                _controller.AutoExecuteManager.stop(requestCommand.BankNumber);
                while (_controller.WorkflowManager.getBankState(requestCommand.BankNumber) == BankState.Running)
                { }

                // For Contact, PSN_Check for this bank is switched off while the test runs. The
                // original value is handed to updateContactContinous, which restores it.
                if (requestCommand.FunctionAction == FunctionAction.Contact)
                {
                    System.Console.WriteLine("CONTACT: Origin PSN_Check[" + requestCommand.BankNumber + "]=" +
                            _controller.HardwareManager.DriverLibraryTable[requestCommand.BankNumber].PSN_Check);
                    bool psn_origin = _controller.HardwareManager.DriverLibraryTable[requestCommand.BankNumber].PSN_Check;
                    _controller.HardwareManager.DriverLibraryTable[requestCommand.BankNumber].PSN_Check = false;
                    System.Console.WriteLine("CONTACT: Temp PSN_Check[" + requestCommand.BankNumber + "]=" +
                            _controller.HardwareManager.DriverLibraryTable[requestCommand.BankNumber].PSN_Check);

                    _controller.resetWorkflow(requestCommand.BankNumber);
                    _controller.startContact(requestCommand.BankNumber, programDutList);
                    // Contact results are collected on a separate thread, so this worker returns
                    // right after starting it.
                    Thread updateContactContinousThread = new Thread(()=>updateContactContinous(requestCommand, psn_origin));
                    updateContactContinousThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
                    updateContactContinousThread.Name = "Update Bank Contact Thread #" + requestCommand.BankNumber;
                    updateContactContinousThread.IsBackground = true;
                    updateContactContinousThread.Start();
                }
                else if (requestCommand.FunctionAction == FunctionAction.Run ||
                requestCommand.FunctionAction == FunctionAction.RunVerify)
                {
                    string selectedFunctionName = "";
                    if (requestCommand.FunctionAction == FunctionAction.Run)
                    {
                        System.Console.WriteLine("AUTO: PSN_Check[" + requestCommand.BankNumber + "]=" +
                                _controller.HardwareManager.DriverLibraryTable[requestCommand.BankNumber].PSN_Check);
                        // The selected function is set to the description of Auto or Verify before
                        // the workflow is reset and the driver initialised.
                        selectedFunctionName = EnumDescriptionTypeConverter<FunctionSet>.GetDescription(FunctionSet.Auto);
                        _controller.setSelectedFunction(selectedFunctionName);

                    }
                    else if (requestCommand.FunctionAction == FunctionAction.RunVerify)
                    {
                        System.Console.WriteLine("VERIFY: PSN_Check[" + requestCommand.BankNumber + "]=" +
                                _controller.HardwareManager.DriverLibraryTable[requestCommand.BankNumber].PSN_Check);
                        selectedFunctionName = EnumDescriptionTypeConverter<FunctionSet>.GetDescription(FunctionSet.Verify);
                        _controller.setSelectedFunction(selectedFunctionName);
                    }

                    List<int> headIDProgrammingDUT = new List<int>();
                    // In two-DUT mode each head serves two DUTs, found as head = n/2 + n%2. So
                    // DUTs 1 and 2 map to head 1, DUTs 3 and 4 to head 2, and each head is listed
                    // once.
                    if (_controller.ProjectManager.CurrentProject.ProjectTable.DutCount == DutCountPerBank.TwoDUT)
                    {
                        foreach (int programDUT in programDutList)
                        {
                            int headPosition = (programDUT / 2) + (programDUT % 2);
                            if (!(headIDProgrammingDUT.Contains(headPosition))) headIDProgrammingDUT.Add(headPosition);
                        }
                    }
                    else
                    {
                        // Otherwise heads and DUTs share numbers, and this is the same list object
                        // as programDutList.
                        headIDProgrammingDUT = programDutList;
                    }

                    _controller.resetWorkflow(requestCommand.BankNumber);
                    _controller.initialDriver(requestCommand.BankNumber);


                    // Function, variable and grid settings are logged only once, by whichever bank
                    // first reaches this point.
                    if (!_handlerModeStateManager.IsLogSetting)
                    {
                        _handlerModeStateManager.IsLogSetting = true;
                        _controller.logFunctionSetting(selectedFunctionName);
                        _controller.logVariableSetting(requestCommand.BankNumber);
                        _controller.logBlockGridSetting();
                    }

                    // The handler DUT list records the DUTs filtered by DutEnable, before head-ID
                    // checks remove any.
                    _workflowManager.setHandlerDutList(requestCommand.BankNumber, programDutList);

                    //Get the program DUT list
                    List<int> actProgramDutList = new List<int>();
                    if (_headControl)
                    {
                        if (string.IsNullOrEmpty(_controller.ProjectManager.CurrentProject.ProjectTable.HeadSubID))
                        {
                            // HeadID strings are parsed as hexadecimal bytes; a value that is not
                            // valid hex or exceeds a byte throws.
                            byte headID = byte.Parse(_controller.CurrentDriverManager.CurrnetDriver.PartNumberInfo.HeadID, System.Globalization.NumberStyles.AllowHexSpecifier);
                            _controller.startCheckHeadID(requestCommand.BankNumber, headIDProgrammingDUT, headID);
                        }
                        else
                        {
                            byte headID = byte.Parse(_controller.CurrentDriverManager.CurrnetDriver.PartNumberInfo.HeadID, System.Globalization.NumberStyles.AllowHexSpecifier);
                            byte headSubID = byte.Parse(_controller.ProjectManager.CurrentProject.ProjectTable.HeadSubID, System.Globalization.NumberStyles.AllowHexSpecifier);
                            _controller.startCheckHeadID(requestCommand.BankNumber, headIDProgrammingDUT, headID, headSubID);
                        }
                        // Busy-waits for the head-ID check without sleeping, reporting the current
                        // item name as progress.
                        while (_controller.WorkflowManager.getBankState(requestCommand.BankNumber) == BankState.Running)
                        {
                            BankObserver observer = _controller.WorkflowManager.getBankObserver(requestCommand.BankNumber);
                            string remainTime = string.Format("{0}   {1}%", observer.CurrentItemName, observer.Progress);
                            _handlerModeStateManager.changeProgress(requestCommand.BankNumber, observer.CurrentItemName);
                        }

                        //通過CheckHeadID的DUT
                        BankObserver observer2 = _controller.WorkflowManager.getBankObserver(requestCommand.BankNumber);
                        // Heads that passed map back to requested DUTs: in two-DUT mode head k
                        // covers DUTs 2k-1 and 2k. For example, head 2 passing with requested [3,
                        // 4] keeps both DUTs, while failed heads drop theirs.
                        foreach (KeyValuePair<int, bool> pair in observer2.CheckHeadIDResultTable)
                        {
                            if (_controller.ProjectManager.CurrentProject.ProjectTable.DutCount == DutCountPerBank.TwoDUT)
                            {
                                if (pair.Value && programDutList.Contains((pair.Key * 2) - 1)) actProgramDutList.Add((pair.Key * 2) - 1);
                                if (pair.Value && programDutList.Contains(pair.Key * 2)) actProgramDutList.Add(pair.Key * 2);
                            }
                            else
                            {
                                if (pair.Value && programDutList.Contains(pair.Key)) actProgramDutList.Add(pair.Key);
                            }
                        }
                    }
                    else
                    {
                        // Without head control, every filtered DUT is programmed.
                        actProgramDutList = programDutList;
                    }

                    //Real programming
                    _controller.startProgramming(requestCommand.BankNumber, actProgramDutList);
                    // Called directly, so this thread stays busy until the bank finishes and the
                    // result is sent.
                    updateFunctionContinuous(requestCommand);
                }
            }
        }

        /// <summary>
        /// Runs on its own thread after startContact, spinning until the bank leaves Running.
        /// </summary>
        private void updateContactContinous(Object arg, bool psn_origin)
        {
            RequestProgramTask requestCommand = (RequestProgramTask)arg;

            // Busy-waits until the contact test leaves Running.
            while (_workflowManager.getBankState(requestCommand.BankNumber) == BankState.Running)
            { }

            List<DUTResult> taskResultList = new List<DUTResult>();
            BankObserver observer;
            observer = _workflowManager.getBankObserver(requestCommand.BankNumber);
            // Builds one result for each DUT the bank recorded. A SW bin is added only when
            // SWBinTable has one for that DUT; otherwise it keeps its default.
            foreach (KeyValuePair<int, ProgramResult> pair in observer.BankResultTable)
            {
                DUTResult taskResult = new DUTResult();
                taskResult.DutNumber = pair.Key;
                taskResult.Result = pair.Value.Result;
                if (observer.SWBinTable.ContainsKey(pair.Key)) taskResult.SWBin = (uint)observer.SWBinTable[pair.Key];
                taskResultList.Add(taskResult);
            }
            // The bank is freed and endFunction is called before the result is sent; PSN_Check is
            // restored only after sending.
            _executeBank.Remove(observer.BankNumber);
            _handlerModeStateManager.endFunction(observer.BankNumber);
            RequestTaskResult ackTapskResult = new RequestTaskResult((byte)observer.BankNumber, FunctionAction.Contact, taskResultList);
            _controller.sendCommand(ackTapskResult);

            //Verion: PSN_Check[i] -> psn_origin
            _controller.HardwareManager.DriverLibraryTable[requestCommand.BankNumber].PSN_Check = psn_origin;
            System.Console.WriteLine("CONTACT: Restore PSN_Check[" + requestCommand.BankNumber + "]=" +
                            _controller.HardwareManager.DriverLibraryTable[requestCommand.BankNumber].PSN_Check);
       }

        /// <summary>
        /// Polls the bank until it reaches Finish. With head control it then runs the head-count
        /// step, and finally it reports one result per originally requested DUT.
        /// </summary>
        private void updateFunctionContinuous(Object arg)
        {
            BankObserver observer;
            RequestProgramTask requestCommand = (RequestProgramTask)arg;
            int bankNumber = requestCommand.BankNumber;
            // Polls every _updateInterval ms until the bank's workflow has finished. A bank reset
            // to Ready calls startFunction again, and an unknown state throws.
            while (_workflowManager.getBankState(bankNumber) != BankState.Finish)
            {
                observer = _workflowManager.getBankObserver(bankNumber);
                switch (observer.State)
                {
                    case BankState.Finish:
                        break;
                    case BankState.Running:
                        string remainTime = string.Format("{0}   {1}%", observer.CurrentItemName, observer.Progress);
                        _handlerModeStateManager.changeProgress(bankNumber, remainTime);
                        break;
                    case BankState.Ready:
                        _handlerModeStateManager.startFunction(bankNumber);
                        break;
                    default:
                        throw (new Exception("BankState not defined"));
                }
                DorreVex.Procedure.Sleep(_updateInterval);
            }

            // Only heads whose ID check passed get a head count. The loop then busy-waits, without
            // sleeping, until that step stops Running.
            if (_headControl)
            {
                observer = _workflowManager.getBankObserver(bankNumber);
                List<int> headOkDUT;
                List<int> headOkDUT_temp = new List<int>();
                headOkDUT = headOkDUT_temp;
                foreach (KeyValuePair<int, bool> pair in observer.CheckHeadIDResultTable)
                {
                    if (pair.Value) headOkDUT.Add(pair.Key);
                }
                _controller.startGetHeadCount(bankNumber, headOkDUT);

                while (_workflowManager.getBankState(requestCommand.BankNumber) == BankState.Running)
                {}
            }

            RequestTaskResult ackTapskResult = null;
            if (_executeBank[bankNumber] == FunctionAction.Run ||
                _executeBank[bankNumber] == FunctionAction.RunVerify)
            {
                observer = _workflowManager.getBankObserver(bankNumber);
                List<DUTResult> taskResultList = new List<DUTResult>();
                // Results follow requestCommand.ProgramDut, not the filtered list, so a DUT
                // dropped by DutEnable or the head check still appears. With no bank entry, its
                // DUTResult keeps default values.
                foreach (DUTParameter dp in requestCommand.ProgramDut)
                {
                    int dutNo = dp.DutNumber;
                    DUTResult taskResult = new DUTResult();
                    taskResult.DutNumber = dutNo;
                    if (observer.BankResultTable.ContainsKey(dutNo))
                    {
                        taskResult.Result = observer.BankResultTable[dutNo].Result;
                        taskResult.SWBin = (uint)observer.BankResultTable[dutNo].SWBin;
                    }
                    // An SWBinTable entry overrides the bank result and marks the DUT failed with
                    // that bin.
                    if (observer.SWBinTable.ContainsKey(dutNo))
                    {
                        taskResult.Result = false;
                        taskResult.SWBin = (uint)observer.SWBinTable[dutNo];
                    }
                    taskResultList.Add(taskResult);
                }
                // Both Run and RunVerify are reported with FunctionAction.Run.
                if (_executeBank[bankNumber] == FunctionAction.Run ||
                _executeBank[bankNumber] == FunctionAction.RunVerify)
                    ackTapskResult = new RequestTaskResult((byte)bankNumber, FunctionAction.Run, taskResultList);
                
            }
            // The bank is freed and endFunction is called before the result is sent. If the action
            // was neither Run nor RunVerify, nothing is sent.
            _executeBank.Remove(bankNumber);
            _handlerModeStateManager.endFunction(bankNumber);
            if(ackTapskResult != null)
                _controller.sendCommand(ackTapskResult);
        }

        /// <summary>
        /// Does nothing but wait: it returns as soon as _executeBank is empty, checking every
        /// _updateInterval ms.
        /// </summary>
        private void updateState()
        {
            while (true)
            {
                if (_executeBank.Count == 0) { return; }
                Procedure.Sleep(_updateInterval);
            }
        }

        /// <summary>
        /// Answers OK when the handler asked for the form already open and No otherwise, echoing
        /// the function value.
        /// </summary>
        public override void requestFunctionFormStatus(bool requested_same_form, int function)
        {
            if (requested_same_form)
                _controller.sendCommand(new AckFunctionFormStatus(AckState.OK, function));
            else
                _controller.sendCommand(new AckFunctionFormStatus(AckState.No, function));
        }

        public override void requestSocketCount()
        {
            // Ignored, with no reply, while any bank is busy.
            if (_executeBank.Count != 0) { return; }
            createSocketCountFile();
            AckSocketCount cmdack = new AckSocketCount();
            _controller.sendCommand(cmdack);
        }

        public override void request_psn_check(bool PSN_Check)
        {
            // If any bank in the list captured at entry is Running, the request is dropped without
            // a reply. Otherwise the flag is set on every driver library in the table, not only on
            // those banks.
            foreach (int BankNum in _bankNumberList)
            {
                BankState bankState = _workflowManager.getBankState(BankNum);
                if (bankState == BankState.Running)
                {
                    return;
                } 
            }

            foreach(DriverLibrary dl in _controller.HardwareManager.DriverLibraryTable.Values)
            {
                dl.PSN_Check = PSN_Check;
            }
        }
    }
}
