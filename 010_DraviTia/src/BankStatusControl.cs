using System;
using System.Windows.Forms;

namespace DraviTia
{
    /// <summary>
    /// One bank's row: its number, which opens the bank's results, and the text of what the bank
    /// is doing.
    /// </summary>
    public partial class BankStatusControl : UserControl
    {
        private int _bankNumber;

        private String _progress_previous = " ";

        internal event Action<int> OnProgramResultFormClick;

        public BankStatusControl(int bankNumber)
        {
            InitializeComponent();
            _bankNumber = bankNumber;
        }

        private void BankStatusControl_Load(object sender, EventArgs e)
        {
            btnBankNumber.Text = _bankNumber.ToString();
        }

        public void OnProgressStart()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(OnProgressStart));
            }
            else
            {
                labBankStatus.Text = string.Empty;
                _progress_previous = string.Empty;
            }
        }

        public void OnProgressChanged(string progress)
        {
            // Repeated text returns before marshalling, so a worker polling the same progress
            // does not block on Invoke.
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

        private void btnBankNumber_Click(object sender, EventArgs e)
        {
            OnProgramResultFormClick?.Invoke(_bankNumber);
        }
    }
}
