/*
 * Runs per-bank automatic chip handling around a programming function, keeping one stop flag per
 * bank number. executeBeforeFunction hands a bank to the YesKeyManager. executeAfterFunction
 * clears the bank's flag and starts a background thread that runs chip removal and then chip add
 * through the WorkflowManager, raising OnBankAllChipAdded after the add. The stop overloads set
 * the flags and stop the workflow and YesKeyManager work, and the thread checks the flag before
 * each step.
 */
using System;
using System.Collections.Generic;
using Ipe300ProgrammerSystem;
using System.Threading;
using DorreVex;
namespace DraviTia
{
    class AutoExecuteManager
    {
        private WorkflowManager _workflowManager;
        private YesKeyManager _yeskeyManager;

        /// <summary>
        /// Keyed by bank number; true means the bank's automatic steps must not start any further
        /// workflow call.
        /// </summary>
        private Dictionary<int, bool> _bankStopExecution = new Dictionary<int, bool>();
        private bool _enableChipRemove = false;
        private bool _enableChipAdd = false;

        public event Action<int> OnBankAllChipAdded;
        public YesKeyManager YesKeyManager
        {
            get { return _yeskeyManager; }
            set { _yeskeyManager = value; }
        }

        public WorkflowManager WorkflowManager
        {
            get { return _workflowManager; }
            set { _workflowManager = value; }
        }



        internal void initial()
        {
            _bankStopExecution.Clear();
            foreach (BankCommunication bank in _workflowManager.HardwareManager.BankTable.Values)
            {
                // Each entry starts as false. Dictionary.Add throws ArgumentException if two banks
                // in BankTable share a BankNumber.
                _bankStopExecution.Add(bank.BankNumber, false);
            }

        }

        internal void executeBeforeFunction(int bankNumber)
        {
            _yeskeyManager.startByFX3(bankNumber,true);
        }

        void startBeforeFunction(object arg)
        {
            int bankNumber= (int)arg;
            // Calls startByFX3 with false every 200 ms until a stop call sets this bank's flag.
            while (!_bankStopExecution[bankNumber])
            {
                if (!_bankStopExecution[bankNumber])
                    _yeskeyManager.startByFX3(bankNumber, false);
                Procedure.Sleep(200);
            }
        }

        internal void executeAfterFunction(int bankNumber, bool enableChipRemove)
        {
            _bankStopExecution[bankNumber] = false;
            _enableChipRemove = enableChipRemove;
            // The single argument turns on both removal and add, so the thread either runs both
            // steps or neither.
            _enableChipAdd= enableChipRemove;
            Thread t = new Thread(startAfterFunction);
            // The worker copies the caller's UI culture. As a background thread it does not keep
            // the process alive.
            t.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
            t.Name = "Auto execute after functoin #" + bankNumber;
            t.IsBackground = true;
            t.Start(bankNumber);
        }

        void startAfterFunction(object arg)
        {
            int bankNumber = (int)arg;
            if (!_bankStopExecution[bankNumber])
                if (_enableChipRemove)
                    _workflowManager.chipRemove(bankNumber);
            // The flag is read again after chipRemove returns, so a stop during removal skips
            // chipAdd and the OnBankAllChipAdded event.
            if (!_bankStopExecution[bankNumber])
                if (_enableChipAdd)
                {
                    _workflowManager.chipAdd(bankNumber);
                    // Raised only after chipAdd has returned for this bank.
                    ChipPutBackReady(bankNumber);
                }
        }

        private void ChipPutBackReady(int bankNumber)
        {
            if (OnBankAllChipAdded != null)
                OnBankAllChipAdded(bankNumber);
        }

        internal void stop()
        {
            foreach (BankCommunication bank in _workflowManager.HardwareManager.BankTable.Values)
            {
                // Only connected banks get their flag set and their remove/add stopped; the
                // YesKeyManager stop below runs regardless.
                if (bank.IsConnected())
                {
                    _bankStopExecution[bank.BankNumber] = true;
                    _workflowManager.stopChipRemove(bank.BankNumber);
                    _workflowManager.stopChipAdd(bank.BankNumber);
                }
            }
            _yeskeyManager.stop();
        }

        internal void stop(int bankNumber)
        {
            // The indexer assignment also adds the bank if initial did not list it.
            _bankStopExecution[bankNumber] = true;
            _workflowManager.stopChipRemove(bankNumber);
            _workflowManager.stopChipAdd(bankNumber);
            _yeskeyManager.stop(bankNumber);
        }
    }

}
