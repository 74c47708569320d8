using System;
using System.IO;
using System.Windows.Forms;
using Ipe300Utility.Properties;

namespace Ipe300Utility
{
    /// <summary>
    /// The reverse of the 4-way splitter: merges four files into one, taking 1, 2 or 4 bytes
    /// from each file in turn.
    /// </summary>
    public partial class Shuffler4WayForm : Form
    {
        /// <summary>
        /// Block size in bytes taken from each input in turn: 1, 2 or 4.
        /// </summary>
        private int shuffleForm;

        public Shuffler4WayForm()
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

        private void radioButton3_CheckedChanged(object sender, EventArgs e)
        {
            shuffleForm = 4;
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            btnStart.Enabled = false;

            // Nothing runs unless the four inputs and the output path are filled in.
            if (txtInFile1.Text != "" &&
                txtInFile2.Text != "" &&
                txtInFile3.Text != "" &&
                txtInFile4.Text != "" &&
                txtSaveFile.Text != "")
            {
                Shuffler4();
                MessageBox.Show(Resources.FourWayShufflerSuccessful);
            }

            btnStart.Enabled = true;
        }

        /// <summary>
        /// Choosing the first file fills in the other three and the output after the splitter's
        /// names: "rom.1st" gives "rom.2nd", "rom.3rd", "rom.4th" and "rom.bin".
        /// </summary>
        private void btnInFile1_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFile = new OpenFileDialog();
            if (openFile.ShowDialog() == DialogResult.OK)
            {
                txtInFile1.Text = openFile.FileName;
                txtInFile2.Text = Path.ChangeExtension(openFile.FileName, "2nd");
                txtInFile3.Text = Path.ChangeExtension(openFile.FileName, "3rd");
                txtInFile4.Text = Path.ChangeExtension(openFile.FileName, "4th");
                txtSaveFile.Text = Path.ChangeExtension(openFile.FileName, "bin");
            }
        }

        private void btnInFile2_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFile = new OpenFileDialog();
            if (openFile.ShowDialog() == DialogResult.OK) txtInFile2.Text = openFile.FileName;
        }

        private void btnInFile3_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFile = new OpenFileDialog();
            if (openFile.ShowDialog() == DialogResult.OK) txtInFile3.Text = openFile.FileName;
        }

        private void btnInFile4_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFile = new OpenFileDialog();
            if (openFile.ShowDialog() == DialogResult.OK) txtInFile4.Text = openFile.FileName;
        }

        /// <summary>
        /// 「4WAY結合」: merges the input files into the output file.
        /// </summary>
        private void Shuffler4()
        {
            Shuffler.shuffle(new string[] { txtInFile1.Text, txtInFile2.Text, txtInFile3.Text, txtInFile4.Text }, txtSaveFile.Text, shuffleForm, stripProgressBar, stripStatusLabPercent);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        #region Event KeyDown

        private void Shuffler4WayForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) Close();
        }

        #endregion // Event KeyDown

        #endregion
    }
}
