using System;
using System.IO;
using System.Windows.Forms;
using Ipe300Utility.Properties;

namespace Ipe300Utility
{
    /// <summary>
    /// Splits a binary into two files for a 16-bit bus of two 8-bit devices (or a 32-bit bus of
    /// two 16-bit devices): the even bytes (or words) go to the first file, the odd ones to the
    /// second.
    /// </summary>
    public partial class Splitter2WayForm : Form
    {
        /// <summary>
        /// Block size in bytes dealt to each output in turn: 1 (bytes) or 2 (words).
        /// </summary>
        private int splitForm;

        public Splitter2WayForm()
        {
            InitializeComponent();
            splitForm = 1;
            radioButton1.Checked = true;
            stripStatusLabPercent.Text = stripProgressBar.Value.ToString() + "%";
        }

        #region Event
        /// <summary>
        /// 「1 : 1」: bytes.
        /// </summary>
        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            splitForm = 1;
        }

        /// <summary>
        /// 「2 : 2」: words.
        /// </summary>
        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            splitForm = 2;
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            btnStart.Enabled = false;

            // Nothing runs unless the input and both output paths are filled in.
            if (txtOpenFilePath.Text != "" &&
                txtOutFile1.Text != "" &&
                txtOutFile2.Text != "")
            {
                Splitter2();
                MessageBox.Show(Resources.TwoWaySplitterSuccessful);
            }

            btnStart.Enabled = true;
        }

        private void btnOpenFilePath_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFile = new OpenFileDialog();
            if (openFile.ShowDialog() == DialogResult.OK)
            {
                txtOpenFilePath.Text = openFile.FileName;
                // "rom.bin" gives "rom.1st" and "rom.2nd", as the 4-way splitter names them.
                txtOutFile1.Text = Path.ChangeExtension(openFile.FileName, "1st");
                txtOutFile2.Text = Path.ChangeExtension(openFile.FileName, "2nd");
            }
        }

        /// <summary>
        /// 「2WAY分割」: block i of splitForm bytes goes to file 1 when i is even and to file 2
        /// when it is odd. A short last block goes where its turn falls.
        /// </summary>
        private void Splitter2()
        {
            byte[] srcBuff = new byte[1024];
            byte[] dstBuff1 = new byte[512];
            byte[] dstBuff2 = new byte[512];

            FileStream srcFileStrm = new FileStream(txtOpenFilePath.Text, FileMode.Open, FileAccess.Read);
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(txtOutFile1.Text)));
            FileStream dstFileStrm1 = new FileStream(txtOutFile1.Text, FileMode.Create, FileAccess.Write);
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(txtOutFile2.Text)));
            FileStream dstFileStrm2 = new FileStream(txtOutFile2.Text, FileMode.Create, FileAccess.Write);

            stripProgressBar.Value = 0;
            long fileLength = srcFileStrm.Length;
            long done = 0;
            int readLength;
            // 1024 is a whole number of rounds (2 × splitForm), so every block starts at the
            // first file.
            while ((readLength = srcFileStrm.Read(srcBuff, 0, srcBuff.Length)) > 0)
            {
                int data1 = 0;
                int data2 = 0;
                for (int round = 0; round * 2 * splitForm < readLength; round++)
                {
                    for (int jj = 0; jj < splitForm; jj++)
                    {
                        int index = (round * 2 * splitForm) + jj;
                        if (index < readLength) dstBuff1[data1++] = srcBuff[index];
                    }
                    for (int kk = 0; kk < splitForm; kk++)
                    {
                        int index = (round * 2 * splitForm) + splitForm + kk;
                        if (index < readLength) dstBuff2[data2++] = srcBuff[index];
                    }
                }
                dstFileStrm1.Write(dstBuff1, 0, data1);
                dstFileStrm2.Write(dstBuff2, 0, data2);

                done += readLength;
                stripProgressBar.Value = (int)(100 * done / fileLength);
                stripStatusLabPercent.Text = stripProgressBar.Value.ToString() + "%";
                Application.DoEvents();
            }
            stripProgressBar.Value = 100;
            stripStatusLabPercent.Text = stripProgressBar.Maximum.ToString() + "%";

            srcFileStrm.Close();
            dstFileStrm1.Close();
            dstFileStrm2.Close();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        #region Event KeyDown

        private void Splitter2WayForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) Close();
        }

        #endregion // Event KeyDown

        #endregion
    }
}
