/*
 * Drives one selected function across the banks: the constructor selects it in the programmer
 * controller and Load builds a row per bank, then subscribes to handler and yes-key events. Run or
 * a yes key calls startFunction, which claims the bank in _runningBankList, disables the controls
 * and hands the bank to runFunction on its own thread. runFunction optionally checks heads,
 * programs the passing sockets, tallies the results into the bank's ResultCount and ends in
 * endFunction. endFunction releases the bank and re-enables the controls once no bank is left
 * running. Closing is refused while any bank runs, and FormClosed detaches every event handler.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using DorreVex;
using Ipe300Common;
using CynoDex;
using Ipe300ProgrammerSystem;

namespace DraviTia
{
    /// <summary>
    /// Runs one function (Auto, Program, Verify, Erase, Blank …) on the banks: Run, or a bank's
    /// yes key, starts it on every connected bank (or that bank), each on its own thread, with the
    /// head check first when the head is controlled. Each bank's row shows its progress, the
    /// result of each socket and the pass and fail counts. While the form is open the handler may
    /// start the function too (handler mode Standby); its runs show in the same rows.
    /// </summary>
    internal partial class FunctionExecuteForm : Form
    {
        private MainController _controller;
        private TorvoNiaProductionController _productionController;
        private TorvoNiaProgrammerController _programmerController;
        private YesKeyManager _yeskeyManager;
        private WindowsMessageCustom _wmc;
        private string _functionName;
        /// <summary>
        /// When true, runFunction checks the head IDs before programming, reads the head counts
        /// afterwards and sets the result LED.
        /// </summary>
        private bool _headControl;
        /// <summary>
        /// The numeric value of the project's DutCount setting; sockets are numbered 1 to
        /// _dutCount.
        /// </summary>
        private int _dutCount;

        /// <summary>
        /// Filled only in Load, once for every bank in BankTable whether connected or not;
        /// afterwards it is only read, including from worker threads.
        /// </summary>
        private Dictionary<int, BankFunctionResultControl> _bankResultTable = new Dictionary<int, BankFunctionResultControl>();
        /// <summary>
        /// Holds the same ResultCount instance that was passed to the bank's row control when it
        /// was built.
        /// </summary>
        private Dictionary<int, ResultCount> _resultCountTable = new Dictionary<int, ResultCount>();
        /// <summary>
        /// Banks with a run in progress; guarded by itself.
        /// </summary>
        private List<int> _runningBankList = new List<int>();

        /// <summary>
        /// 300 ms gives about three progress refreshes per second.
        /// </summary>
        private readonly int _updateInterval = 300;

        internal FunctionExecuteForm(MainController controller, string functionName, bool headControl, WindowsMessageCustom wmc)
        {
            InitializeComponent();
            _controller = controller;
            _productionController = controller.ProductionController;
            _programmerController = controller.ProgrammerController;
            _yeskeyManager = _programmerController.YesKeyManager;
            _functionName = functionName;
            _headControl = headControl;
            _wmc = wmc;
            _dutCount = (int)_productionController.ProjectManager.CurrentProject.ProjectTable.DutCount;

            // The function is selected in the programmer controller before any run or handler
            // request can use it.
            _programmerController.setSelectedFunction(_functionName);
            System.Resources.ResourceManager rm = new System.Resources.ResourceManager(typeof(Ipe300Common.Properties.Resources));
            rm.IgnoreCase = true;
            // The resource key drops spaces and turns "/" into "_". For example, "Blank Check"
            // looks up "BlankCheck" regardless of case, and a missing key falls back to the raw
            // function name.
            string functionText = rm.GetString(_functionName.Replace(" ", "").Replace("/", "_"));
            this.Text = string.IsNullOrEmpty(functionText) ? _functionName : functionText;
            labFunction.Text = this.Text;
        }

        private void FunctionExecuteForm_Load(object sender, EventArgs e)
        {
            ProgramFunction pf = _productionController.ProjectManager.getProgramFunction(_functionName);
            foreach (FunctionItem fi in pf.FunctionItemList)
            {
                ProgramItem pi = _productionController.ProjectManager.getProgramItem(fi.Name);
                FunctionItemControl fic = new FunctionItemControl(pi, fi);
                fic.OnItemCheckedChanged += functionItemControl_OnItemCheckedChanged;
                fic.OnItemScriptButtonClick += functionItemControl_OnItemScriptButtonClick;
                fic.Parent = pnlItems;
            }

            // Sorted because Dictionary key order is not defined, and the rows should appear in
            // bank-number order.
            List<int> bankNumberList = new List<int>(_programmerController.HardwareManager.BankTable.Keys);
            bankNumberList.Sort();
            foreach (int bankNumber in bankNumberList)
            {
                BankCommunication bank = _programmerController.HardwareManager.BankTable[bankNumber];
                ResultCount resultCount = new ResultCount();
                BankFunctionResultControl bankResultControl = new BankFunctionResultControl(bankNumber, _dutCount, resultCount);
                bankResultControl.Parent = pnlBankStatus;
                // A bank entry that is null or not connected gets a disabled row, which
                // btnRun_Click then skips.
                bankResultControl.Enabled = bank != null && bank.IsConnected();
                bankResultControl.OnProgramResultFormClick += bankResultControl_OnProgramResultFormClick;
                _bankResultTable.Add(bankNumber, bankResultControl);
                _resultCountTable.Add(bankNumber, resultCount);
            }

            // The handler may start this function while the form is open.
            _programmerController.HandlerModeStateManager.OnFunctionStart += HandlerModeStateManager_OnFunctionStart;
            _programmerController.HandlerModeStateManager.OnProgressChanged += HandlerModeStateManager_OnProgressChanged;
            _programmerController.HandlerModeStateManager.OnFunctionEnd += HandlerModeStateManager_OnFunctionEnd;
            // The handler's state manager is told which function form is open before the state
            // switches to Standby.
            _programmerController.HandlerModeStateManager.setFunctionForm(_functionName);
            _programmerController.setHandlerState(HandlerModeState.Standby);

            _yeskeyManager.OnYeskeyClick += OnYeskeyClick;
            _yeskeyManager.startByFX3(true);
        }

        private void FunctionExecuteForm_Shown(object sender, EventArgs e)
        {
            // Tells the program watching the "HLPRG" channel that a function form is up; its
            // answer arrives through JobliteClose.
            if (_wmc != null)
                _wmc.Broadcast();
        }

        private void btnRun_Click(object sender, EventArgs e)
        {
            // Every enabled row is started; startFunction itself skips banks that are already
            // running.
            foreach (int bankNumber in _bankResultTable.Keys)
            {
                if (_bankResultTable[bankNumber].Enabled)
                    startFunction(bankNumber);
            }
        }

        private void OnYeskeyClick(int bankNumber)
        {
            // A press for a bank with no row is ignored.
            if (_bankResultTable.ContainsKey(bankNumber))
                startFunction(bankNumber);
        }

        private void startFunction(int bankNumber)
        {
            // The check and the add happen under one lock, so Run and a yes key arriving together
            // cannot both start the same bank.
            lock (_runningBankList)
            {
                // A bank that is already running is not started again.
                if (_runningBankList.Contains(bankNumber))
                    return;
                _runningBankList.Add(bankNumber);
            }
            // The first bank to start disables the controls, and they stay disabled until
            // endFunction removes the last running bank.
            OnControlEnable(false);

            Thread thread = new Thread(runFunction);
            // Worker threads copy the UI culture so resource strings they use match the form's
            // language.
            thread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
            thread.Name = string.Format("Function {0} thread #{1}", _functionName, bankNumber);
            // Background threads do not keep the process alive after the main window exits.
            thread.IsBackground = true;
            thread.Start(bankNumber);
        }

        private void runFunction(object arg)
        {
            // The bank number arrives boxed as the thread start argument.
            int bankNumber = (int)arg;
            BankFunctionResultControl bankResultControl = _bankResultTable[bankNumber];
            ResultCount resultCount = _resultCountTable[bankNumber];

            // The workflow is reset and the driver initialised before anything else touches the
            // bank in this run.
            _programmerController.resetWorkflow(bankNumber);
            _programmerController.initialDriver(bankNumber);
            bankResultControl.OnFunctionStart();
            _yeskeyManager.setLEDProgramming(bankNumber);
            // The yes key is stopped for the whole run so a press cannot start a second run.
            _yeskeyManager.stop(bankNumber);

            LogManager.write(string.Format("{0}\t{1} Bank #{2}", DateTime.Now.ToString("HH:mm:ss"), _functionName, bankNumber));
            _programmerController.logFunctionSetting(_functionName);
            _programmerController.logVariableSetting(bankNumber);
            _programmerController.logBlockGridSetting();

            // DutEnable picks the sockets: Even keeps even numbers, Odd keeps odd numbers.
            DutEnable dutEnable = _productionController.ProjectManager.CurrentProject.ProjectTable.DutEnable;
            List<int> programDutList = new List<int>();
            // Example: with _dutCount 8 and DutEnable.Odd, programDutList becomes 1, 3, 5, 7.
            for (int dut = 1; dut <= _dutCount; dut++)
            {
                if (dutEnable == DutEnable.All ||
                    (dutEnable == DutEnable.Even && dut % 2 == 0) ||
                    (dutEnable == DutEnable.Odd && dut % 2 == 1))
                    programDutList.Add(dut);
            }

            bool twoDutPerHead = _productionController.ProjectManager.CurrentProject.ProjectTable.DutCount == DutCountPerBank.TwoDUT;
            List<int> actProgramDutList = programDutList;
            BankObserver observer;
            if (_headControl)
            {
                // With two DUTs per head, DUTs 2k-1 and 2k share head k.
                List<int> headList = new List<int>();
                foreach (int dut in programDutList)
                {
                    // Example with two DUTs per head: DUT 3 gives 3/2 + 1 = 2 and DUT 4 gives 4/2
                    // + 0 = 2, so both map to head 2.
                    int headPosition = twoDutPerHead ? (dut / 2) + (dut % 2) : dut;
                    // Each head is listed only once, even when two DUTs share it.
                    if (!headList.Contains(headPosition)) headList.Add(headPosition);
                }

                // The driver's HeadID text is read as hex, so "3A" becomes 0x3A; text that is not
                // hex or exceeds a byte throws.
                byte headID = byte.Parse(_productionController.CurrentDriverManager.CurrnetDriver.PartNumberInfo.HeadID, System.Globalization.NumberStyles.AllowHexSpecifier);
                // An empty HeadSubID means no sub ID is checked, so the overload without it is
                // used.
                if (string.IsNullOrEmpty(_productionController.ProjectManager.CurrentProject.ProjectTable.HeadSubID))
                    _programmerController.startCheckHeadID(bankNumber, headList, headID);
                else
                {
                    byte subID = byte.Parse(_productionController.ProjectManager.CurrentProject.ProjectTable.HeadSubID, System.Globalization.NumberStyles.AllowHexSpecifier);
                    _programmerController.startCheckHeadID(bankNumber, headList, headID, subID);
                }
                // Blocks this worker until the head check leaves the Running state.
                waitBankRunning(bankNumber);

                // Only DUTs whose head passed the check are programmed.
                observer = _programmerController.WorkflowManager.getBankObserver(bankNumber);
                actProgramDutList = new List<int>();
                foreach (int dut in programDutList)
                {
                    int headPosition = twoDutPerHead ? (dut / 2) + (dut % 2) : dut;
                    // A head missing from the result table counts the same as a failed head.
                    if (observer.CheckHeadIDResultTable.ContainsKey(headPosition) && observer.CheckHeadIDResultTable[headPosition])
                        actProgramDutList.Add(dut);
                }

                if (actProgramDutList.Count == 0)
                {
                    // No head passed: nothing is programmed, and every requested DUT counts as failed.
                    resultCount.set(0, programDutList.Count);
                    bankResultControl.OnFunctionEnd(observer, resultCount);
                    bankResultControl.OnProgressChanged(observer.CurrentItemName + Ipe300Common.Properties.Resources.Fail + "!");
                    // endFunction still runs on this early exit, so the bank is released and its
                    // yes key restarted.
                    endFunction(bankNumber);
                    return;
                }
            }

            // Without head control, actProgramDutList is the same list as programDutList.
            _programmerController.startProgramming(bankNumber, actProgramDutList);
            waitBankRunning(bankNumber);

            observer = _programmerController.WorkflowManager.getBankObserver(bankNumber);
            int passCount = 0;
            int failCount = 0;
            // Counting runs over the requested list, so DUTs dropped by the head check count as
            // failures. A pass needs a true result and no SWBinTable entry. Example: four DUTs
            // with head 2 failing (two per head) leaves DUTs 3 and 4 failed.
            foreach (int dut in programDutList)
            {
                bool passed = actProgramDutList.Contains(dut) &&
                              observer.BankResultTable.ContainsKey(dut) && observer.BankResultTable[dut].Result &&
                              !observer.SWBinTable.ContainsKey(dut);
                if (passed) passCount++;
                else failCount++;
            }
            resultCount.set(passCount, failCount);

            if (_headControl)
            {
                // Head counts are read only for heads whose check passed.
                List<int> headOkList = new List<int>();
                // The observer is fetched again after programming, and the head check results are
                // read from it.
                foreach (KeyValuePair<int, bool> pair in observer.CheckHeadIDResultTable)
                {
                    if (pair.Value) headOkList.Add(pair.Key);
                }
                // The head count request is skipped when no head passed.
                if (headOkList.Count != 0)
                {
                    _programmerController.startGetHeadCount(bankNumber, headOkList);
                    waitBankRunning(bankNumber);
                }
                _programmerController.setFunctionResultLED(bankNumber);
            }

            bankResultControl.OnFunctionEnd(observer, resultCount);
            // The row shows Finish only when failCount is zero; any failed socket shows Fail.
            bankResultControl.OnProgressChanged(string.Format("{0} {1}", this.Text, failCount == 0 ? Ipe300Common.Properties.Resources.Finish : Ipe300Common.Properties.Resources.Fail));
            endFunction(bankNumber);
        }

        /// <summary>
        /// Waits while the bank is running, showing its current item and progress.
        /// </summary>
        private void waitBankRunning(int bankNumber)
        {
            // The state is tested before each refresh, so the method returns the first time it
            // reads anything other than Running.
            while (_programmerController.WorkflowManager.getBankState(bankNumber) == BankState.Running)
            {
                BankObserver observer = _programmerController.WorkflowManager.getBankObserver(bankNumber);
                // The progress text is the item name, three spaces and the percentage, for example
                // "Erase   45%".
                _bankResultTable[bankNumber].OnProgressChanged(string.Format("{0}   {1}%", observer.CurrentItemName, observer.Progress));
                Procedure.Sleep(_updateInterval);
            }
        }

        private void endFunction(int bankNumber)
        {
            // The LED goes idle and the device is hard reset before the bank is released from the
            // running list.
            _yeskeyManager.setLEDIdle(bankNumber);
            _programmerController.forceDeviceHardReset(bankNumber);

            bool allFinished;
            lock (_runningBankList)
            {
                _runningBankList.Remove(bankNumber);
                allFinished = _runningBankList.Count == 0;
            }
            // Only the last bank to finish turns the controls back on; earlier ones leave them
            // disabled.
            if (allFinished)
                OnControlEnable(true);
            // The yes key is re-armed last, after the bank has left the running list, so a press
            // now starts a fresh run instead of being refused.
            _yeskeyManager.start(bankNumber, true);
        }

        private bool isRunning()
        {
            lock (_runningBankList)
            {
                return _runningBankList.Count != 0;
            }
        }

        private void OnControlEnable(bool enable)
        {
            // Workers reach this through Invoke, which is synchronous, so a worker waits until the
            // controls have changed.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<bool>(OnControlEnable), enable);
                return;
            }
            btnRun.Enabled = enable;
            btnClose.Enabled = enable;
            // Disabling pnlFunction keeps the item check boxes from changing while a run is in
            // progress.
            pnlFunction.Enabled = enable;
        }

        private void HandlerModeStateManager_OnFunctionStart(int bankNumber)
        {
            // Handler events for banks without a row are ignored.
            if (_bankResultTable.ContainsKey(bankNumber))
                _bankResultTable[bankNumber].OnFunctionStart();
        }

        private void HandlerModeStateManager_OnProgressChanged(int bankNumber, string progress)
        {
            if (_bankResultTable.ContainsKey(bankNumber))
                _bankResultTable[bankNumber].OnProgressChanged(progress);
        }

        private void HandlerModeStateManager_OnFunctionEnd(int bankNumber)
        {
            if (!_bankResultTable.ContainsKey(bankNumber))
                return;
            BankObserver observer = _programmerController.WorkflowManager.getBankObserver(bankNumber);
            int passCount = 0;
            int failCount = 0;
            // Unlike runFunction, this tally covers every entry in BankResultTable, so a socket
            // with no result entry is counted as neither passed nor failed.
            foreach (ProgramResult programResult in observer.BankResultTable.Values)
            {
                if (programResult.Result && !observer.SWBinTable.ContainsKey(programResult.Dut)) passCount++;
                else failCount++;
            }
            _resultCountTable[bankNumber].set(passCount, failCount);
            _bankResultTable[bankNumber].OnFunctionEnd(observer, _resultCountTable[bankNumber]);
        }

        private void bankResultControl_OnProgramResultFormClick(int bankNumber)
        {
            // The result form opens only when no run is in progress.
            if (isRunning())
                return;
            ProgramResultForm programResultForm = new ProgramResultForm(_programmerController, bankNumber, _dutCount);
            programResultForm.ShowDialog();
        }

        private void functionItemControl_OnItemCheckedChanged(string itemName, bool isChecked)
        {
            _productionController.setFunctionItemEnable(_functionName, itemName, isChecked);
            // The folder path and file name are joined directly, with no separator added.
            string filePath = IpeInfo.CurrentProjectFolderPath + Ipe300Common.Properties.Settings.Default.JobSettingFileName;
            // Each tick or untick is saved to the job setting file at once.
            _productionController.saveFunctionItemSetting(filePath);
        }

        private void functionItemControl_OnItemScriptButtonClick(string itemName, ItemType itemType, string script)
        {
            // The current function name and programmer controller are passed along so the script
            // runs in this function's context.
            _productionController.ScriptButtonClick(itemName, itemType, script, _functionName, _programmerController);
        }

        /// <summary>
        /// Called when the program on the "HLPRG" channel asks for the form to go (to switch the
        /// joblite); the message arrives on the window's thread or any other. A running function
        /// is finished first: the request is then left to the user's close.
        /// </summary>
        internal void JobliteClose()
        {
            // A message that arrives after the form is gone is dropped.
            if (this.IsDisposed)
                return;
            if (this.InvokeRequired)
            {
                // BeginInvoke queues the call, so the sender's thread does not wait for the window
                // thread.
                this.BeginInvoke(new Action(JobliteClose));
                return;
            }
            // While a bank runs, nothing happens, and the request is not retried later.
            if (!isRunning())
                this.Close();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void FunctionExecuteForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is refused while a bank is running.
            if (isRunning())
                e.Cancel = true;
        }

        private void FunctionExecuteForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Detaching every handler stops the longer-lived managers from calling into a closed
            // form.
            _yeskeyManager.OnYeskeyClick -= OnYeskeyClick;
            _yeskeyManager.stop();
            _programmerController.HandlerModeStateManager.OnFunctionStart -= HandlerModeStateManager_OnFunctionStart;
            _programmerController.HandlerModeStateManager.OnProgressChanged -= HandlerModeStateManager_OnProgressChanged;
            _programmerController.HandlerModeStateManager.OnFunctionEnd -= HandlerModeStateManager_OnFunctionEnd;
            if (_wmc != null)
                _wmc.OnCommandReceived -= JobliteClose;
        }

        private void FunctionExecuteForm_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape and Enter act only while their buttons are enabled, which means never during
            // a run.
            if (e.KeyCode == Keys.Escape && btnClose.Enabled) Close();
            if (e.KeyCode == Keys.Enter && btnRun.Enabled) btnRun.PerformClick();
        }
    }
}
