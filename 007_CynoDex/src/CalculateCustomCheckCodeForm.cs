using System;
using System.Windows.Forms;
using Ipe300ProgrammerSystem;

namespace CynoDex
{
    /// <summary>
    /// Waits while the driver's custom check code calculation, started by the caller through
    /// ProgrammerController.calulateCustomCheckCode, runs on the workflow, and closes with OK when
    /// the workflow is no longer busy. Unlike CalculateCheckCodeForm, it follows the programmer
    /// workflow instead of a buffer manager's events.
    /// </summary>
    public partial class CalculateCustomCheckCodeForm : Form
    {
        private ProgrammerController _programmerController;

        public CalculateCustomCheckCodeForm(ProgrammerController programmerController, string bufferName)
        {
            InitializeComponent();

            _programmerController = programmerController;

            Text = Text + string.Format(" - {0}", bufferName);
            labState.Text = Ipe300Common.Properties.Resources.ChecksumCalculating;
        }

        private void CalculateCustomCheckCodeForm_Shown(object sender, EventArgs e)
        {
            timerState.Start();
        }

        private void timerState_Tick(object sender, EventArgs e)
        {
            if (_programmerController.WorkflowManager.getState() != WorkflowState.Busy)
            {
                timerState.Stop();
                labState.Text = Ipe300Common.Properties.Resources.FinishChecksumCalculating;
                DialogResult = DialogResult.OK;
            }
        }
    }
}
