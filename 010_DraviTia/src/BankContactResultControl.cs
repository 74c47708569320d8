/*
 * Shows one bank's result row: a button with the bank number, a status label and sixteen DUT
 * labels, where "O" in blue marks a pass and "X" in red a fail. The constructor stores the bank
 * number and DUT count, and the Load handler sets the button text and builds the number-to-label
 * table that every result update uses. Callers clear the row with OnFunctionStart, report status
 * with OnProgressChanged and mark DUTs with either OnFunctionEnd overload; each call re-posts
 * itself to the UI thread through Invoke when needed. Clicking the number button raises
 * OnProgramResultFormClick with the bank number.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DorreVex;
using Ipe300ProgrammerSystem;

namespace DraviTia
{
    public partial class BankContactResultControl : UserControl
    {
        private readonly Color _passColor = Color.FromArgb(3, 110, 183);
        private readonly Color _failColor = Color.FromArgb(173, 3, 17);
        private readonly String _passSign = "O";
        private readonly String _failSign = "X";

        private int _bankNumber;
        private int _dutCount;
        private int _passCount = 0;
        private int _failCount = 0;

        internal event Action<int> OnProgramResultFormClick;

        private Dictionary<int, Label> _dutControlsTable = new Dictionary<int, Label>();

        /// <summary>
        /// Starts as a single space, so any other first progress string gets through the duplicate
        /// check and is shown.
        /// </summary>
        private String _progress_previous = " ";

        public int PassCount
        {
            get
            {
                return _passCount;
            }
            set
            {
                _passCount = value;
            }
        }

        public int FailCount
        {
            get
            {
                return _failCount;
            }
            set
            {
                _failCount = value;
            }
        }

        public BankContactResultControl(int bankNumber, int dutCount)
        {

            InitializeComponent();
            _bankNumber = bankNumber;
            _dutCount = dutCount;
            
        }

        private void BankStatusControl_Load(object sender, EventArgs e)
        {
            btnBankNumber.Text = _bankNumber.ToString();

            for (var i = 1; i <= 16; ++i)
            {
                // Find searches child controls recursively by name, and index 0 takes the first
                // match, so each DUT number from 1 to 16 maps to its own label.
                var resultControl = (Label)(Controls.Find("labDUT" + i, true))[0];
                _dutControlsTable.Add(i, resultControl);
            }
        }


        public void OnFunctionStart()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(OnFunctionStart));
            }
            else
            {
                labBankStatus.Text = string.Empty;

                foreach (var resultControl in _dutControlsTable.Values)
                {
                    resultControl.Text = string.Empty;
                }
            }
        }

        public void OnProgressChanged(string progress)
        {
            // A string equal to the last one shown returns at once, skipping both the Invoke and
            // the label update.
            if (progress == _progress_previous) return;

            if (InvokeRequired)
            {
                Invoke(new Action<string>(OnProgressChanged), progress);
            }
            else
            {
                labBankStatus.Text = progress;
                _progress_previous = progress;
            }
        }

        public void OnFunctionEnd(Dictionary<int, bool> contactResult, bool counting)
        {
            if(this.InvokeRequired)
            {
                this.Invoke(new Action<Dictionary<int, bool>, bool>(OnFunctionEnd), contactResult, counting);
            }
            else
            {
                foreach (var dutItem in contactResult)
                {
                    bool result = contactResult[dutItem.Key];

                    changeDutResult(dutItem.Key, result);
                }
            }

        }

        /// <summary>
        /// Unlike the dictionary overload, this one also writes the observer's current item name to
        /// the status label.
        /// </summary>
        public void OnFunctionEnd(BankObserver bankObserver)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<BankObserver>(OnFunctionEnd), bankObserver);
            }
            else
            {
                labBankStatus.Text = bankObserver.CurrentItemName;

                foreach (var resultItem in bankObserver.BankResultTable)
                {
                    var result = resultItem.Value;

                    changeDutResult(result.Dut, result.Result);
                }
            }
        }

        private void changeDutResult(int dutNumber, bool result)
        {
            // DUT numbers above _dutCount are skipped, so with a count of 8, labels 9 to 16 stay
            // blank.
            if (dutNumber <= _dutCount)
            {
                _dutControlsTable[dutNumber].Text = (result) ? _passSign : _failSign;
                _dutControlsTable[dutNumber].ForeColor = (result) ? _passColor : _failColor;
            }
        }
        private void btnBankNumber_Click(object sender, EventArgs e)
        {
            OnProgramResultFormClick?.Invoke(_bankNumber);
        }
    }
}
