using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DorreVex;
using Ipe300ProgrammerSystem;

namespace DraviTia
{
    /// <summary>
    /// Shows InitializeManager at work: one row per connected bank with the step it is on (self
    /// test, program driver update) and its result. Once every bank is done the form closes itself
    /// on success, and stays until the user closes it on a failure; MainController then reads
    /// InitializeManager.Successful.
    /// </summary>
    internal partial class InitializeForm : Form
    {
        private TorvoNiaProgrammerController _controller;
        private InitializeManager _initializeManager;
        private Dictionary<int, BankStatusControl> _bankStatusTable = new Dictionary<int, BankStatusControl>();

        /// <summary>
        /// Set by the finish event, which may arrive before the form is shown.
        /// </summary>
        private volatile bool _finished = false;

        internal InitializeForm(TorvoNiaProgrammerController controller)
        {
            InitializeComponent();
            _controller = controller;
            _initializeManager = _controller.InitializeManager;
            this.Text = Ipe300Common.Properties.Resources.Initialization;

            // Rows are built before startInitialization raises its first event.
            List<int> bankNumberList = new List<int>();
            foreach (BankCommunication bank in _controller.HardwareManager.BankTable.Values)
            {
                if (bank.IsConnected())
                    bankNumberList.Add(bank.BankNumber);
            }
            bankNumberList.Sort();
            foreach (int bankNumber in bankNumberList)
            {
                BankStatusControl bankStatusControl = new BankStatusControl(bankNumber);
                bankStatusControl.Parent = pnlBankStatus;
                _bankStatusTable.Add(bankNumber, bankStatusControl);
            }

            _initializeManager.OnInitializeStart += InitializeManager_OnInitializeStart;
            _initializeManager.OnInitializeStateChanged += InitializeManager_OnInitializeStateChanged;
            _initializeManager.OnInitializeEnd += InitializeManager_OnInitializeEnd;
            _initializeManager.OnInitializeFinish += InitializeManager_OnInitializeFinish;
        }

        private void InitializeManager_OnInitializeStart(int bankNumber)
        {
            if (_bankStatusTable.ContainsKey(bankNumber))
                _bankStatusTable[bankNumber].OnProgressStart();
        }

        private void InitializeManager_OnInitializeStateChanged(int bankNumber, string state)
        {
            if (_bankStatusTable.ContainsKey(bankNumber))
                _bankStatusTable[bankNumber].OnProgressChanged(state);
        }

        private void InitializeManager_OnInitializeEnd(int bankNumber, bool successful)
        {
            if (_bankStatusTable.ContainsKey(bankNumber))
                _bankStatusTable[bankNumber].OnProgressChanged(successful ? Ipe300Common.Properties.Resources.Finish : Ipe300Common.Properties.Resources.Fail);
        }

        /// <summary>
        /// Raised on the manager's waiting thread.
        /// </summary>
        private void InitializeManager_OnInitializeFinish(bool successful)
        {
            _finished = true;
            if (successful && this.IsHandleCreated)
                this.BeginInvoke(new Action(this.Close));
        }

        private void InitializeForm_Shown(object sender, EventArgs e)
        {
            if (_finished && _initializeManager.Successful)
                this.Close();
        }

        private void InitializeForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The form stays until every bank is done.
            if (!_finished)
                e.Cancel = true;
        }

        private void InitializeForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            _initializeManager.OnInitializeStart -= InitializeManager_OnInitializeStart;
            _initializeManager.OnInitializeStateChanged -= InitializeManager_OnInitializeStateChanged;
            _initializeManager.OnInitializeEnd -= InitializeManager_OnInitializeEnd;
            _initializeManager.OnInitializeFinish -= InitializeManager_OnInitializeFinish;
        }
    }
}
