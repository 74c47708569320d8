/*
 * Builds a read-only status dialog from the programmer controller. On load it fills the detection
 * result, the bank interface and one row per bank from the hardware manager, once. Only the pass
 * and fail labels are re-read later, after a reset.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DorreVex;
using Ipe300ProgrammerSystem;

namespace DraviTia
{
    /// <summary>
    /// The programmer as detected: how detection ended, each bank with its link, and the pass and
    /// fail totals, which can be reset here.
    /// </summary>
    internal partial class ProgrammerStatusForm : Form
    {
        /// <summary>
        /// Given by the constructor; every value the form shows is read through it.
        /// </summary>
        private TorvoNiaProgrammerController _controller;

        internal ProgrammerStatusForm(TorvoNiaProgrammerController controller)
        {
            InitializeComponent();
            _controller = controller;
        }

        private void ProgrammerStatusForm_Load(object sender, EventArgs e)
        {
            labDetectResult.Text = _controller.HardwareManager.DetectResult.ToString();
            labBankInterface.Text = _controller.HardwareManager.BankInterface.ToString();

            // The keys are copied and sorted so rows come out in ascending bank number whatever
            // order the table enumerates; keys 3, 1, 2 give rows 1, 2, 3.
            List<int> bankNumberList = new List<int>(_controller.HardwareManager.BankTable.Keys);
            bankNumberList.Sort();
            lvBank.BeginUpdate();
            foreach (int bankNumber in bankNumberList)
            {
                BankCommunication bank = _controller.HardwareManager.BankTable[bankNumber];
                ListViewItem item = new ListViewItem(bankNumber.ToString());
                // A null table entry still gets a row: it shows as failed, and its USB column is
                // blank because `is` is false for null.
                bool connected = bank != null && bank.IsConnected();
                item.SubItems.Add(connected ? Ipe300Common.Properties.Resources.OK : Ipe300Common.Properties.Resources.Fail);
                item.SubItems.Add(bank is USBCommunication ? EnumDescriptionTypeConverter<UsbSpeed>.GetDescription(((USBCommunication)bank).UsbSpeed) : string.Empty);
                lvBank.Items.Add(item);
            }
            lvBank.EndUpdate();

            showCount();
        }

        private void showCount()
        {
            labPassCount.Text = _controller.CounterManager.TotalPassCount.ToString();
            labFailCount.Text = _controller.CounterManager.TotalFailCount.ToString();
        }

        private void btnResetCount_Click(object sender, EventArgs e)
        {
            // The labels are re-read after the reset so they show what the counter manager now
            // holds.
            _controller.resetCounter();
            showCount();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
