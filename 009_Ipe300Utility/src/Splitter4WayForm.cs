/*
 * Splits one binary file into four output files by dealing out fixed-size units in turn: unit 0
 * goes to the first file, unit 1 to the second, unit 2 to the third, unit 3 to the fourth, then
 * the cycle repeats. The radio buttons set the unit size (1, 2 or 4 bytes) in splitForm. The
 * browse button fills in the input path and derives the four output paths from it. The start
 * button checks that all five paths are filled in before it runs Splitter4. Splitter4 reads the
 * source in 1024-byte chunks, splits each chunk into four buffers, appends those buffers to the
 * outputs and updates the status strip.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Ipe300Common.Properties;

namespace Ipe300Utility
{
    public partial class Splitter4WayForm : Form
    {
        /// <summary>
        /// Unit size in bytes, always 1, 2 or 4 as set by the radio handlers. Splitter4 uses it
        /// both as the stride and as the divisor in 512 / splitForm.
        /// </summary>
        private int splitForm;    // 4開きの状態に応じて追加するモード
        /// <summary>
        /// Total source length in bytes, set in Splitter4 and used only as the divisor for the
        /// progress percentage.
        /// </summary>
        int barMax = 0;
        /// <summary>
        /// コンストラクラ
        /// </summary>
        public Splitter4WayForm()
        {
            InitializeComponent();
            splitForm = 1;
            // Checking the first button matches the splitForm default of 1, so the UI and the
            // field agree before any user input.
            radioButton1.Checked = true;
            // 起動時にバーの表示を初期化する
            stripStatusLabPercent.Text = stripProgressBar.Value.ToString() + "%";
        }

        #region Event
        /// <summary>
        /// 「1 : 1 : 1 : 1」ラジオボタン
        /// のイベント処理を行う
        /// </summary>
        /// <param name="sender">
        /// イベント発生元
        /// </param>
        /// <param name="e">
        /// イベントの引数を含む EventArgs
        /// </param>
        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            // None of the handlers reads Checked. Each one simply writes its own unit size into
            // splitForm.
            splitForm = 1;
        }

        /// <summary>
        /// 「2 : 2 : 2 : 2」ラジオボタン
        /// のイベント処理を行う
        /// </summary>
        /// <param name="sender">
        /// イベント発生元
        /// </param>
        /// <param name="e">
        /// イベントの引数を含む EventArgs
        /// </param>
        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            splitForm = 2;
        }

        /// <summary>
        /// 「4 : 4 : 4 : 4」ラジオボタン
        /// のイベント処理を行う
        /// </summary>
        /// <param name="sender">
        /// イベント発生元
        /// </param>
        /// <param name="e">
        /// イベントの引数を含む EventArgs
        /// </param>
        private void radioButton3_CheckedChanged(object sender, EventArgs e)
        {
            splitForm = 4;
        }

        /// <summary>
        /// 「分割実行」ボタン
        /// のイベント処理を行う
        /// </summary>
        /// <param name="sender">
        /// イベント発生元
        /// </param>
        /// <param name="e">
        /// イベントの引数を含む EventArgs
        /// </param>
        private void btnStart_Click(object sender, EventArgs e)
        {
            // Disabled while the split runs, because Application.DoEvents inside Splitter4
            // processes clicks, and another click could otherwise start a second split.
            btnStart.Enabled = false;

            // If any of the five paths is empty, nothing happens and no message is shown.
            if ((txtOpenFilePath.Text != "" && 
                 txtOutFile1.Text != "" &&
                 txtOutFile2.Text != "" &&
                txtOutFile3.Text != "" &&
                txtOutFile4.Text != ""))
            {
                Splitter4();
                // Shown only after Splitter4 returns, which means all four outputs have been
                // closed.
                MessageBox.Show(Resources.FourWaySplitterSuccessful);
            }

            btnStart.Enabled = true;
        }

        /// <summary>
        /// 「参照」ボタン
        /// のイベント処理を行う
        /// </summary>
        /// <param name="sender">
        /// イベント発生元
        /// </param>
        /// <param name="e">
        /// イベントの引数を含む EventArgs
        /// </param>
        private void btnOpenFilePath_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFile = new OpenFileDialog();
            if (openFile.ShowDialog() == DialogResult.OK)
            {
                txtOpenFilePath.Text = openFile.FileName;
                // Replaces the text after the last dot with a suffix. For example, C:\data\rom.bin
                // becomes C:\data\rom.1st. If the name has no dot, LastIndexOf returns -1,
                // Substring(0, 0) is empty, and the path is just "1st", relative to the current
                // directory.
                txtOutFile1.Text = openFile.FileName.Substring(0, openFile.FileName.LastIndexOf(".") + 1) + "1st";
                txtOutFile2.Text = openFile.FileName.Substring(0, openFile.FileName.LastIndexOf(".") + 1) + "2nd";
                txtOutFile3.Text = openFile.FileName.Substring(0, openFile.FileName.LastIndexOf(".") + 1) + "3rd";
                txtOutFile4.Text = openFile.FileName.Substring(0, openFile.FileName.LastIndexOf(".") + 1) + "4th";
            }
        }

        /// <summary>
        /// 「4WAY分割」処理を行う
        /// </summary>
        private void Splitter4()
        {
            // Holds one chunk of at most 1024 bytes. The 2048-byte array is used only for a file
            // shorter than 1024 bytes, because the first full-chunk read replaces it with the
            // array returned by ReadBytes.
            byte[] srcBuff = new byte[2048];    //バッファ
            // One 1024-byte chunk puts at most 256 bytes into each output, so 512 bytes is enough
            // for any unit size.
            byte[] dstBuff1 = new byte[512];    //分割後のファイル１用バッファ
            byte[] dstBuff2 = new byte[512];    //分割後のファイル２用バッファ
            byte[] dstBuff3 = new byte[512];    //分割後のファイル３用バッファ
            byte[] dstBuff4 = new byte[512];    //分割後のファイル４用バッファ

            int data1;    //ファイル１
            int data2;    //ファイル２
            int data3;    //ファイル３
            int data4;    //ファイル４
            long readLength;    //ファイルから読み込んだサイズ
            long fileSize;
            string tmpString;

            float baro;
            float bard;
            float barn;

            // Open File
            FileStream srcFileStrm = new FileStream(txtOpenFilePath.Text, FileMode.Open, FileAccess.Read);
            BinaryReader srcBinary = new BinaryReader(srcFileStrm, System.Text.Encoding.Unicode);
            // Starts reading at byte 0. The loop counter z tracks how far the reader has advanced
            // from here.
            srcBinary.BaseStream.Seek(0, SeekOrigin.Begin);

            tmpString = txtOutFile1.Text;
            // An output path that is not an existing directory gets its parent folder created.
            // CreateDirectory does nothing if that folder already exists.
            if (!Directory.Exists(tmpString))
            {
                tmpString = Path.GetDirectoryName(Path.GetFullPath(tmpString));
                Directory.CreateDirectory(tmpString);
            }

            // FileMode.Create truncates any existing file, so each run starts every output empty.
            FileStream dstFileStrm1 = new FileStream(txtOutFile1.Text, FileMode.Create, FileAccess.Write);
            BinaryWriter dstBinary1 = new BinaryWriter(dstFileStrm1, System.Text.Encoding.Unicode);
            // After truncation, the end is position 0. Writes go straight to BaseStream, so the
            // Unicode encoding passed to the writer has no effect on the bytes written.
            dstBinary1.BaseStream.Seek(0, SeekOrigin.End);

            tmpString = txtOutFile2.Text;
            if (!Directory.Exists(tmpString))
            {
                tmpString = Path.GetDirectoryName(Path.GetFullPath(tmpString));
                Directory.CreateDirectory(tmpString);
            }

            FileStream dstFileStrm2 = new FileStream(txtOutFile2.Text, FileMode.Create, FileAccess.Write);
            BinaryWriter dstBinary2 = new BinaryWriter(dstFileStrm2, System.Text.Encoding.Unicode);
            dstBinary2.BaseStream.Seek(0, SeekOrigin.End);

            tmpString = txtOutFile3.Text;
            if (!Directory.Exists(tmpString))
            {
                tmpString = Path.GetDirectoryName(Path.GetFullPath(tmpString));
                Directory.CreateDirectory(tmpString);
            }

            FileStream dstFileStrm3 = new FileStream(txtOutFile3.Text, FileMode.Create, FileAccess.Write);
            BinaryWriter dstBinary3 = new BinaryWriter(dstFileStrm3, System.Text.Encoding.Unicode);
            dstBinary3.BaseStream.Seek(0, SeekOrigin.End);

            tmpString = txtOutFile4.Text;
            if (!Directory.Exists(tmpString))
            {
                tmpString = Path.GetDirectoryName(Path.GetFullPath(tmpString));
                Directory.CreateDirectory(tmpString);
            }

            FileStream dstFileStrm4 = new FileStream(txtOutFile4.Text, FileMode.Create, FileAccess.Write);
            BinaryWriter dstBinary4 = new BinaryWriter(dstFileStrm4, System.Text.Encoding.Unicode);
            dstBinary4.BaseStream.Seek(0, SeekOrigin.End);

            // Progress runs from 0 to 100 for each run, on the progress bar's default scale.
            stripProgressBar.Value = 0;


            barMax = (int)srcBinary.BaseStream.Length;
            // The number of complete 1024-byte chunks. Any remainder, Length % 1024, is read
            // separately at the end.
            fileSize = srcBinary.BaseStream.Length / 1024;

            // z counts the bytes consumed so far and is advanced inside the loop body, not in the
            // for header.
            for (long z = 0; z < srcBinary.BaseStream.Length; )
            {
                baro = (float)z;
                bard = (float)barMax;
                barn = baro / bard;
                // For example, z = 1024 and barMax = 2500 gives 0.4096, shown as 40%.
                stripProgressBar.Value = (int)(100 * barn);
                stripStatusLabPercent.Text = stripProgressBar.Value.ToString() + "%";

                // Lets the form repaint the progress bar between chunks, because the whole split
                // runs on the UI thread.
                Application.DoEvents();

                readLength = 0;
                // Clears the buffer so stale bytes from the previous chunk cannot be read past
                // readLength.
                Array.Clear(srcBuff, 0, srcBuff.Length);

                // For a 2500-byte file, fileSize is 2. Chunks start at z = 0 and z = 1024, and at
                // z = 2048 the else branch reads the remaining 452 bytes one at a time.
                if ((z / 1024) < fileSize)
                {
                    srcBuff = srcBinary.ReadBytes(1024);
                    readLength += 1024;
                    z += 1024;
                }
                else
                {
                    for (int ii = 0; ii < (srcBinary.BaseStream.Length % 1024); ii++)
                    {
                        srcBuff[ii] = srcBinary.ReadByte();
                        readLength++;
                        z++;
                    }
                }
                // Split File
                data1 = 0;
                data2 = 0;
                data3 = 0;
                data4 = 0;
                // Each pass of ii covers one block of 4 * splitForm source bytes and hands
                // splitForm of them to each output. data1 to data4 count how many bytes each
                // buffer received, and only that many are written out.
                for (int ii = 0; ii < (512 / splitForm); ii++)
                {
                    for (int jj = 0; jj < splitForm; jj++)
                    {
                        // Source offset of unit 1 in block ii. With splitForm = 2, bytes 0-1 go to
                        // file 1, 2-3 to file 2, 4-5 to file 3, 6-7 to file 4, then 8-9 go to file
                        // 1 again. The break stops at the end of a short last chunk.
                        if (((ii * splitForm * 4) + jj) < readLength)
                        {
                            // Destination index splitForm * ii + jj packs this output's units
                            // contiguously.
                            dstBuff1[(splitForm * ii) + jj] = srcBuff[(ii * splitForm * 4) + jj];
                            data1++;
                        }
                        else
                        {
                            break;
                        }
                    }

                    for (int kk = 0; kk < splitForm; kk++)
                    {
                        if (((ii * splitForm * 4) + splitForm + kk) < readLength)
                        {
                            dstBuff2[(splitForm * ii) + kk] = srcBuff[((ii * splitForm * 4) + splitForm) + kk];
                            data2++;
                        }
                        else
                        {
                            break;
                        }
                    }

                    for (int ll = 0; ll < splitForm; ll++)
                    {
                        if (((ii * splitForm * 4) + (2 * splitForm) + ll) < readLength)
                        {
                            dstBuff3[(splitForm * ii) + ll] = srcBuff[((ii * splitForm * 4) + (2 * splitForm)) + ll];
                            data3++;
                        }
                        else
                        {
                            break;
                        }
                    }

                    for (int mm = 0; mm < splitForm; mm++)
                    {
                        if (((ii * splitForm * 4) + (3 * splitForm) + mm) < readLength)
                        {
                            dstBuff4[(splitForm * ii) + mm] = srcBuff[((ii * splitForm * 4) + (3 * splitForm)) + mm];
                            data4++;
                        }
                        else
                        {
                            break;
                        }
                    }
                    // Stops after the last block that touches readLength. For 452 bytes with
                    // splitForm = 4, the block at ii = 28 gives file 1 four bytes (448-451) and
                    // the others none, so file 1 gets 116 bytes and each of the others gets 112.
                    if (((ii + 1) * (4 * splitForm)) > readLength)
                    {
                        break;
                    }
                }

                //write file
                dstBinary1.BaseStream.Write(dstBuff1, 0, data1);
                dstBinary2.BaseStream.Write(dstBuff2, 0, data2);
                dstBinary3.BaseStream.Write(dstBuff3, 0, data3);
                dstBinary4.BaseStream.Write(dstBuff4, 0, data4);

                // A full chunk fills srcBuff exactly, so a shorter read means the remainder has
                // just been processed. If the file length is an exact multiple of 1024, the loop
                // instead ends when z reaches the length.
                if (readLength != srcBuff.Length)
                {
                    break;    // End of File
                }
            }
            // Forced to 100%, because the in-loop value is computed before each chunk and so never
            // reaches 100.
            stripProgressBar.Value = 100;
            stripStatusLabPercent.Text = stripProgressBar.Maximum.ToString() + "%";

            // Close File
            srcBinary.Close();
            // The reader and writers are closed first, then each underlying FileStream is closed
            // explicitly.
            dstBinary1.Close();
            dstBinary2.Close();
            dstBinary3.Close();
            dstBinary4.Close();
            srcFileStrm.Close();
            dstFileStrm1.Close();
            dstFileStrm2.Close();
            dstFileStrm3.Close();
            dstFileStrm4.Close();
        }

        /// <summary>
        /// 「閉じる」ボタン
        /// のイベント処理を行う
        /// </summary>
        /// <param name="sender">
        /// イベント発生元
        /// </param>
        /// <param name="e">
        /// イベントの引数を含む EventArgs
        /// </param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            // Close is shared with the Escape key handler below. KeyPreview set in the designer
            // lets the form see key presses before the focused control does.
            Close();
        }

        #region Event KeyDown

        /// <summary>
        /// 「Escape」押下
        /// のイベント処理を行う
        /// </summary>
        /// <param name="sender">
        /// イベント発生元
        /// </param>
        /// <param name="e">
        /// イベントの引数を含む EventArgs
        /// </param>
        private void Splitter4WayForm_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Escape is handled. Every other key passes through to the focused control.
            if (e.KeyCode == Keys.Escape)  Close();
        }

        #endregion // Event KeyDown

        #endregion
    }
}
