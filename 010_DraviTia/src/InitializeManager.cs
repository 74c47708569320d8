/*
 * Initializes every connected bank in parallel, one background thread per bank, then has another
 * background thread wait for all of them and report whether every bank succeeded.
 * startInitialization resets the shared state, logs the LCU code and firmware version, and starts
 * the threads. initialization runs the self test and LCU update for one bank and writes the
 * outcome into _bankResultTable. waitInitializeFinish joins the bank threads, sets Successful and
 * raises OnInitializeFinish. All events are raised on worker threads, not on the caller's thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using DorreVex;
using Ipe300ProgrammerSystem;

namespace DraviTia
{
    /// <summary>
    /// 初始化控制项，目前配合LCU Manager
    /// </summary>
    internal class InitializeManager
    {
        internal event Action<int> OnInitializeStart;
        internal event Action<int, string> OnInitializeStateChanged;
        internal event Action<int, bool> OnInitializeEnd;
        internal event Action<bool> OnInitializeFinish;
        /// <summary>
        /// Stays false until waitInitializeFinish has joined every bank thread, and is reset to
        /// false on each new start.
        /// </summary>
        public bool Successful
        {
            get
            {
                return _successful;
            }
        }private bool _successful = false; // true代表所有Bankd init成功
        private TorvoNiaProgrammerController _controller;
        private List<Thread> _threadList = new List<Thread>();
        private Dictionary<int, bool> _bankResultTable = new Dictionary<int, bool>();
        private Dictionary<int, BankContactResultControl> _bankStatusTable = new Dictionary<int, BankContactResultControl>();
        internal InitializeManager(TorvoNiaProgrammerController controller)
        {
            _controller = controller;
        }

        internal void startInitialization()
        {
            _successful = false;
            _threadList.Clear();
            _bankResultTable.Clear();
            _controller.LcuManager.getLcuCode();
            _controller.FirmwareManager.logFirmwareVersion();
            foreach (BankCommunication bank in _controller.HardwareManager.BankTable.Values)
            {
                if (bank.IsConnected())
                {
                    Thread th_bank = new Thread(new ParameterizedThreadStart(initialization));
                    th_bank.Name = "Bank#" + bank.BankNumber + "Initialization Thread";
                    th_bank.IsBackground = true;
                    // Copying the caller's UI culture makes the localized resource strings passed
                    // to OnInitializeStateChanged match the caller's language.
                    th_bank.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
                    th_bank.Start(bank);
                    _threadList.Add(th_bank);
                    // _successful was reset to false above, so each bank starts out counted as
                    // failed until its own thread records a result.
                    _bankResultTable.Add(bank.BankNumber, _successful);
                }
            }
            // Started only after the loop has filled _threadList, so its Join loop covers every
            // bank thread.
            Thread th_checkLCUInit = new Thread(new ThreadStart(waitInitializeFinish));
            th_checkLCUInit.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
            th_checkLCUInit.Name = "Wait all bank initialize thread";
            th_checkLCUInit.IsBackground = true;
            th_checkLCUInit.Start();
        }

        internal void initialization(object device)
        {
            BankCommunication bank = (BankCommunication)device;
            if (OnInitializeStart != null) OnInitializeStart(bank.BankNumber);
            bool bankInitializeSuccessful = false;
            //先判斷SYSFPGA，程式是否在ProrgrammerMode
            bankInitializeSuccessful = _controller.HardwareManager.CheckSYSFPGA300GProgrammerMode(bank);
            if (OnInitializeStateChanged != null) OnInitializeStateChanged(bank.BankNumber, Ipe300Common.Properties.Resources.SelfTest);
            bool selfTestSuccessful = _controller.HardwareManager.SelfTest(bank);
            // The bank's result is taken from the self test alone, replacing the programmer-mode
            // check result.
            bankInitializeSuccessful = selfTestSuccessful;
            _bankResultTable[bank.BankNumber] = selfTestSuccessful;

            // The LCU update runs only after a passing self test; a failed self test leaves the
            // bank recorded as false.
            if (bankInitializeSuccessful)
            {
                if (OnInitializeStateChanged != null) OnInitializeStateChanged(bank.BankNumber, Ipe300Common.Properties.Resources.UpdateProgramDriver);
                LcuUploadResult wResult = _controller.LcuManager.update(bank);
                bankInitializeSuccessful = (wResult == LcuUploadResult.Successful);//如果（wResult == LcuUploadResult.Already）就算是false;
                _bankResultTable[bank.BankNumber] = bankInitializeSuccessful;
            }

            // Raised for every bank, pass or fail, on that bank's own thread.
            if (OnInitializeEnd != null) OnInitializeEnd(bank.BankNumber, bankInitializeSuccessful);
        }

        private void waitInitializeFinish()
        {
            //等待所有Bank初始化完成
            for (int i = 0; i < _threadList.Count; i++)
            {
                _threadList[i].Join();
            }
            // Example: results {1: true, 2: false} contain false, so Successful is false. With no
            // connected banks the table is empty, so Successful becomes true.
            _successful = !_bankResultTable.ContainsValue(false);
            if (OnInitializeFinish != null) OnInitializeFinish(_successful);
        }
    }
}
