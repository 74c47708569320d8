/*
 * Builds a read-only view of one bank's last run from its BankObserver. The constructor only
 * stores the controller, the bank number and the DUT count, and the Load handler fills the title,
 * item name, elapsed time and one row per DUT from 1 to totalDut. Each row combines the head check
 * for the DUT's head, the pass or fail result, the software bin and, for a known system error
 * code, its description.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DorreVex;
using Ipe300Common;
using Ipe300ProgrammerSystem;

namespace DraviTia
{
    /// <summary>
    /// The last result of one bank, socket by socket: head check, pass or fail, the software bin
    /// and what that bin means, and how long the run took.
    /// </summary>
    internal partial class ProgramResultForm : Form
    {
        private TorvoNiaProgrammerController _controller;
        private int _bankNumber;
        private int _totalDut;

        internal ProgramResultForm(TorvoNiaProgrammerController controller, int bankNumber, int totalDut)
        {
            InitializeComponent();
            _controller = controller;
            _bankNumber = bankNumber;
            _totalDut = totalDut;
        }

        private void ProgramResultForm_Load(object sender, EventArgs e)
        {
            this.Text = string.Format("Bank #{0}", _bankNumber);

            BankObserver observer = _controller.WorkflowManager.getBankObserver(_bankNumber);
            labItem.Text = observer.CurrentItemName;
            // The hh format is the hours part of the TimeSpan, 0 to 23, so any whole days of
            // elapsed time do not appear.
            labElapsedTime.Text = observer.ElapsedTime.ToString(@"hh\:mm\:ss");

            // With one DUT per head, the head position is the DUT number itself. With two, DUT 3
            // gives 3/2 + 3%2 = 2 and DUT 4 gives 2 + 0 = 2.
            bool twoDutPerHead = _controller.ProjectManager.CurrentProject.ProjectTable.DutCount == DutCountPerBank.TwoDUT;
            lvResult.BeginUpdate();
            for (int dut = 1; dut <= _totalDut; dut++)
            {
                ListViewItem item = new ListViewItem(dut.ToString());

                // With two DUTs per head, DUTs 2k-1 and 2k sit on head k.
                int headPosition = twoDutPerHead ? (dut / 2) + (dut % 2) : dut;
                string head = string.Empty;
                // A head with no recorded check leaves the Head column blank.
                if (observer.CheckHeadIDResultTable.ContainsKey(headPosition))
                    head = observer.CheckHeadIDResultTable[headPosition] ? Ipe300Common.Properties.Resources.OK : Ipe300Common.Properties.Resources.Fail;
                item.SubItems.Add(head);

                string result = string.Empty;
                int swBin = 0;
                // A DUT with no entry in BankResultTable keeps an empty result and bin 0 unless
                // the bin table sets them below.
                if (observer.BankResultTable.ContainsKey(dut))
                {
                    result = observer.BankResultTable[dut].Result ? Ipe300Common.Properties.Resources.OK : Ipe300Common.Properties.Resources.Fail;
                    swBin = observer.BankResultTable[dut].SWBin;
                }
                // A bin in the bank's bin table overrides the result, as the handler is told.
                if (observer.SWBinTable.ContainsKey(dut))
                {
                    result = Ipe300Common.Properties.Resources.Fail;
                    swBin = observer.SWBinTable[dut];
                }
                item.SubItems.Add(result);
                // Bin 0 counts as no bin, so both the bin and error columns stay blank for it.
                item.SubItems.Add(swBin == 0 ? string.Empty : swBin.ToString());
                item.SubItems.Add(swBin == 0 ? string.Empty : getErrorDescription(swBin));
                lvResult.Items.Add(item);
            }
            lvResult.EndUpdate();
        }

        private static string getErrorDescription(int swBin)
        {
            // A bin that is not a defined SystemErrorCode value gets an empty description instead
            // of being cast to an undefined member.
            if (!Enum.IsDefined(typeof(SystemErrorCode), swBin))
                return string.Empty;
            return EnumDescriptionTypeConverter<SystemErrorCode>.GetDescription((SystemErrorCode)swBin);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
