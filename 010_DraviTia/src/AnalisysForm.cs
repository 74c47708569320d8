/*
 * Lets the user pick a buffer and a mode, then scans that buffer on a background thread and lists
 * the matching pages in the list view. In "Bad Block" mode the workflow manager supplies bad block
 * numbers and each block's pages are added whole; in the other modes the buffer's user data file
 * is read one page at a time and each page is tested by isMatched. addPage merges the pages into
 * runs, and showResult moves back to the UI thread to fill the list and re-enable the controls.
 * While a scan runs, _analysing stops the form from closing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using CynoDex;
using DorreVex;

namespace DraviTia
{
    /// <summary>
    /// Analyses a NAND buffer: which pages of its user data are all 0x00, all 0xFF or not all
    /// 0xFF, or which blocks the driver finds bad. Matching pages are listed as runs of
    /// consecutive pages, by block and page.
    /// </summary>
    internal partial class AnalisysForm : Form
    {
        private MainController _controller;
        private Thread _analyseThread;
        /// <summary>
        /// Set on the UI thread just before the worker starts and cleared by showResult on the UI
        /// thread, so the form stays open until the worker's last Invoke has run.
        /// </summary>
        private volatile bool _analysing = false;

        internal AnalisysForm(List<string> bufferList, List<string> modeList, MainController controller)
        {
            InitializeComponent();
            _controller = controller;

            cbBuffer.Items.AddRange(bufferList.ToArray());
            cbMode.Items.AddRange(modeList.ToArray());
            // Preselecting the first entry lets Analyse run at once; an empty list leaves
            // SelectedItem null and btnAnalyse_Click returns without doing anything.
            if (cbBuffer.Items.Count > 0) cbBuffer.SelectedIndex = 0;
            if (cbMode.Items.Count > 0) cbMode.SelectedIndex = 0;
        }

        private void btnAnalyse_Click(object sender, EventArgs e)
        {
            if (cbBuffer.SelectedItem == null || cbMode.SelectedItem == null)
                return;

            // The selections are read here, on the UI thread, and passed to the worker, so the
            // worker never reads the combo boxes.
            string bufferName = (string)cbBuffer.SelectedItem;
            string mode = (string)cbMode.SelectedItem;

            lvResult.Items.Clear();
            labResult.Text = string.Empty;
            setControlEnable(false);
            _analysing = true;

            _analyseThread = new Thread(() => analyse(bufferName, mode));
            _analyseThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
            _analyseThread.Name = "Buffer analysis thread";
            // A background thread does not keep the process alive after the last form closes.
            _analyseThread.IsBackground = true;
            _analyseThread.Start();
        }

        private void analyse(string bufferName, string mode)
        {
            NANDSettingInfo settingInfo = ((NANDBufferSetting)_controller.ProjectManager.CurrentProject.BufferSetting).SettingInfo;
            int blockPages = settingInfo.BlockPages;
            List<KeyValuePair<long, long>> runList = new List<KeyValuePair<long, long>>();

            if (mode == "Bad Block")
            {
                // A bad block becomes one run of blockPages pages. With 64 pages per block, block
                // 3 covers pages 192 to 255; the cast to long makes the multiplication run in
                // long.
                foreach (int block in _controller.ProgrammerController.WorkflowManager.scanBadBlock(bufferName))
                    addPage(runList, (long)block * blockPages, blockPages);
            }
            else
            {
                string filePath = _controller.ProductionController.BufferManagerCollection.BufferManagerTable[bufferName].UserDataFilePath;
                byte[] page = new byte[settingInfo.PageSizeInByte];
                using (FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    // This rounds up, so a partial last page still counts. A 5000-byte file with
                    // 2048-byte pages gives 3 pages, and the last Read returns 904 bytes.
                    long totalPages = (fileStream.Length + page.Length - 1) / page.Length;
                    for (long pageIndex = 0; pageIndex < totalPages; pageIndex++)
                    {
                        int length = fileStream.Read(page, 0, page.Length);
                        // Only the first length bytes are tested, so on a short last page the
                        // bytes left over from the previous page are ignored.
                        if (isMatched(page, length, mode))
                            addPage(runList, pageIndex, 1);
                        // Progress updates every 1024 pages, starting with 0% at page 0.
                        if (pageIndex % 1024 == 0)
                            showProgress((int)(pageIndex * 100 / totalPages));
                    }
                }
            }

            showResult(runList, blockPages);
        }

        /// <summary>
        /// Returns true for "0x00" or "0xFF" only if every byte matches, stopping at the first
        /// mismatch. Returns true for "non-FF" at the first byte that is not 0xFF. With length 0,
        /// the first two modes give true and "non-FF" gives false.
        /// </summary>
        private static bool isMatched(byte[] page, int length, string mode)
        {
            for (int i = 0; i < length; i++)
            {
                switch (mode)
                {
                    case "0x00":
                        if (page[i] != 0x00) return false;
                        break;
                    case "0xFF":
                        if (page[i] != 0xFF) return false;
                        break;
                    case "non-FF":
                        if (page[i] != 0xFF) return true;
                        break;
                }
            }
            return mode != "non-FF";
        }

        /// <summary>
        /// Pages are kept as runs (first page, page count); a page right after the last run extends it.
        /// </summary>
        private static void addPage(List<KeyValuePair<long, long>> runList, long firstPage, long count)
        {
            // Pages arrive in ascending order, so only the last run can be extended. From (10, 2),
            // page 12 gives (10, 3), while page 14 starts a new run (14, 1).
            if (runList.Count > 0)
            {
                KeyValuePair<long, long> last = runList[runList.Count - 1];
                if (last.Key + last.Value == firstPage)
                {
                    // KeyValuePair cannot be changed in place, so the last entry is replaced with
                    // a new pair.
                    runList[runList.Count - 1] = new KeyValuePair<long, long>(last.Key, last.Value + count);
                    return;
                }
            }
            runList.Add(new KeyValuePair<long, long>(firstPage, count));
        }

        private void showProgress(int progress)
        {
            if (this.InvokeRequired)
            {
                // Invoke makes the worker wait until the label has been updated.
                this.Invoke(new Action<int>(showProgress), progress);
                return;
            }
            labResult.Text = string.Format("{0}%", progress);
        }

        private void showResult(List<KeyValuePair<long, long>> runList, int blockPages)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<List<KeyValuePair<long, long>>, int>(showResult), runList, blockPages);
                return;
            }

            long totalPages = 0;
            lvResult.BeginUpdate();
            foreach (KeyValuePair<long, long> run in runList)
            {
                long lastPage = run.Key + run.Value - 1;
                // A page number becomes block / page within block: with 64 pages per block, page
                // 130 is shown as "2 / 2".
                ListViewItem item = new ListViewItem(string.Format("{0} / {1}", run.Key / blockPages, run.Key % blockPages));
                item.SubItems.Add(string.Format("{0} / {1}", lastPage / blockPages, lastPage % blockPages));
                item.SubItems.Add(run.Value.ToString());
                lvResult.Items.Add(item);
                totalPages += run.Value;
            }
            lvResult.EndUpdate();

            labResult.Text = string.Format("{0} pages", totalPages);
            // Cleared before the buttons are re-enabled, so Close is no longer cancelled.
            _analysing = false;
            setControlEnable(true);
        }

        private void setControlEnable(bool enable)
        {
            btnAnalyse.Enabled = enable;
            btnClose.Enabled = enable;
            cbBuffer.Enabled = enable;
            cbMode.Enabled = enable;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void AnalisysForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_analysing)
                e.Cancel = true;
        }
    }
}
