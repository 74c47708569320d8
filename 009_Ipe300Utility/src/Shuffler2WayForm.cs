using System;
using System.IO;
using System.Windows.Forms;
using Ipe300Utility.Properties;

namespace Ipe300Utility
{
    /// <summary>
    /// The reverse of the 2-way splitter: merges two files into one, taking bytes (or words) from
    /// the first and the second file in turn.
    /// </summary>
    public partial class Shuffler2WayForm : Form
    {
        /// <summary>
        /// Block size in bytes taken from each input in turn: 1 (bytes) or 2 (words).
        /// </summary>
        private int shuffleForm;

        public Shuffler2WayForm()
        {
            InitializeComponent();
            shuffleForm = 1;
            radioButton1.Checked = true;
            stripStatusLabPercent.Text = stripProgressBar.Value.ToString() + "%";
        }

        #region Event
        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            shuffleForm = 1;
        }

        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            shuffleForm = 2;
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            btnStart.Enabled = false;

            // Nothing runs unless both inputs and the output path are filled in.
            if (txtInFile1.Text != "" &&
                txtInFile2.Text != "" &&
                txtSaveFile.Text != "")
            {
                Shuffler2();
                MessageBox.Show(Resources.TwoWayShufflerSuccessful);
            }

            btnStart.Enabled = true;
        }

        private void btnInFile1_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFile = new OpenFileDialog();
            if (openFile.ShowDialog() == DialogResult.OK)
            {
                txtInFile1.Text = openFile.FileName;
                // "rom.1st" gives "rom.2nd" and "rom.bin", after the splitter's names.
                txtInFile2.Text = Path.ChangeExtension(openFile.FileName, "2nd");
                txtSaveFile.Text = Path.ChangeExtension(openFile.FileName, "bin");
            }
        }

        private void btnInFile2_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFile = new OpenFileDialog();
            if (openFile.ShowDialog() == DialogResult.OK) txtInFile2.Text = openFile.FileName;
        }

        /// <summary>
        /// 「2WAY結合」: merges the input files into the output file.
        /// </summary>
        private void Shuffler2()
        {
            Shuffler.shuffle(new string[] { txtInFile1.Text, txtInFile2.Text }, txtSaveFile.Text, shuffleForm, stripProgressBar, stripStatusLabPercent);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        #region Event KeyDown

        private void Shuffler2WayForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) Close();
        }

        #endregion // Event KeyDown

        #endregion
    }
}
