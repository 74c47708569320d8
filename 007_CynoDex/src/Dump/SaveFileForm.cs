using System;
using System.Windows.Forms;

namespace CynoDex.Dump
{
    /// <summary>
    /// Asks for the block range of a NAND buffer to save, showing the chosen file, folder and
    /// format. The range is given in decimal block numbers.
    /// </summary>
    public partial class SaveFileForm : Form
    {
        public string LabelFileMsg
        {
            get { return lblFileMsg.Text; }
            set { lblFileMsg.Text = value; }
        }

        public string LabelPathMsg
        {
            get { return lblPathMsg.Text; }
            set { lblPathMsg.Text = value; }
        }

        public string LabelFormatMsg
        {
            get { return lblFormatMsg.Text; }
            set { lblFormatMsg.Text = value; }
        }

        public string TextBoxStartMsg
        {
            get { return txtStart.Text; }
            set { txtStart.Text = value; }
        }

        /// <summary>
        /// Set by the caller to the last block, which is also the highest end accepted.
        /// </summary>
        public string TextBoxEndMsg
        {
            get { return txtEnd.Text; }
            set
            {
                txtEnd.Text = value;
                _lastBlock = int.Parse(value);
            }
        }

        private int _lastBlock = int.MaxValue;

        public SaveFileForm()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            int start, end;
            if (!int.TryParse(txtStart.Text, out start) || !int.TryParse(txtEnd.Text, out end)
                || start < 0 || end < start || end > _lastBlock)
            {
                MessageBox.Show(string.Format("Please enter a block range from 0 to {0}.", _lastBlock), Ipe300Common.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
