/*
 * Builds the list of image ranges for a buffer from its reassemble settings, lets the user add and
 * remove files, and on OK checks the ranges and writes them into one target file. The grid edits
 * _imageFileInfoList through the binding source. checkImageFiles validates a copy of that list
 * sorted by position, and assemble then walks the list in its own order on a SimpleProgressForm
 * background worker. An exception from assemble makes that form close with Abort, which
 * btnOK_Click reports as a file creation error; a normal return closes this dialog with OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using DorreVex;
using Ipe300Common;

namespace CynoDex
{
    /// <summary>
    /// Lists the image files of an eMMC area, each with the hex range of the file to take (Start to
    /// End) and the hex position in the area it goes to. OK assembles them into one file; gaps
    /// between images are filled with the skip data byte.
    /// </summary>
    public partial class SetupFilesForm : Form
    {
        /// <summary>
        /// Kind of area the files are set up for.
        /// </summary>
        public enum CONDITION
        {
            PARTITION,
        }

        /// <summary>
        /// Supplies the skip data byte that assemble writes into gaps between images.
        /// </summary>
        private eMMCBufferSetting _bufferSetting;
        /// <summary>
        /// The file that assemble creates, or overwrites if it exists.
        /// </summary>
        private string _targetFilePath;
        /// <summary>
        /// A new list filled from the buffer's reassemble list, so adding or removing rows here
        /// leaves that list's membership unchanged; the grid is bound to it.
        /// </summary>
        private BindingList<ImageFileInfo> _imageFileInfoList = new BindingList<ImageFileInfo>();

        /// <summary>
        /// Lets the caller read the edited list after the dialog closes.
        /// </summary>
        public BindingList<ImageFileInfo> ImageFileInfoList
        {
            get { return _imageFileInfoList; }
        }

        public SetupFilesForm(eMMCBufferSetting bufferSetting, bool isLoadJobFile, CurrentDriverSetting currentDriver, ProjectSetting currentProject,
            string bufferName, string targetFilePath, byte bufferNo, CONDITION condition)
        {
            InitializeComponent();

            _bufferSetting = bufferSetting;
            _targetFilePath = targetFilePath;
            Text = Text + string.Format(" - {0}", bufferName);

            foreach (ImageFileInfo item in bufferSetting.ReassembleInfo.ImageFileInfoList)
                _imageFileInfoList.Add(item);

            // Binding after the list is filled shows the loaded items at once, and later Add and
            // RemoveAt calls on the BindingList update the grid too.
            imageFileInfoBindingSource.DataSource = _imageFileInfoList;

            // As in NANDSetupFilesForm, a loaded job keeps its files unless editing was released.
            if (isLoadJobFile && !RunTimeInfo.CONDITION_FLAGS.ReleaseFunction)
            {
                btnAdd.Enabled = false;
                btnRemove.Enabled = false;
                dgvImageFileList.ReadOnly = true;
            }
        }

        /// <summary>
        /// Each new file is taken whole and placed right after the last image.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (openImageFileDialog.ShowDialog() != DialogResult.OK)
                return;

            foreach (string filePath in openImageFileDialog.FileNames)
            {
                // The first file goes to position 0, and each later one starts one byte past the
                // last row's range. For example, a last row at 0x1000 that takes 0x000-0x7FF
                // (0x800 bytes) puts the new file at 0x1800.
                long position = 0;
                if (_imageFileInfoList.Count != 0)
                {
                    ImageFileInfo last = _imageFileInfoList[_imageFileInfoList.Count - 1];
                    position = last.PositionDec + (last.EndDec - last.StartDec + 1);
                }

                ImageFileInfo info = new ImageFileInfo();
                info.Path = Path.GetDirectoryName(filePath);
                info.FileName = Path.GetFileName(filePath);
                info.Length = new FileInfo(filePath).Length;
                // Number is the row index; btnRemove_Click renumbers the rows so this stays true.
                info.Number = _imageFileInfoList.Count;
                info.StartDec = 0;
                // A whole file takes 0 to Length-1; an empty file gets End 0 instead of -1.
                info.EndDec = Math.Max(0, info.Length - 1);
                info.PositionDec = position;
                info.Format = "Binary";
                _imageFileInfoList.Add(info);
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (dgvImageFileList.CurrentRow == null)
                return;

            // Rows after the removed one shift down, so every Number is rewritten to 0..Count-1.
            _imageFileInfoList.RemoveAt(dgvImageFileList.CurrentRow.Index);
            for (int i = 0; i < _imageFileInfoList.Count; i++)
                _imageFileInfoList[i].Number = i;
        }

        /// <summary>
        /// Ranges must be hex, inside their file, and may not overlap in the area.
        /// </summary>
        private bool checkImageFiles()
        {
            try
            {
                // Sorting a copy by position means each image only needs to be checked against the
                // one before it, and the grid keeps its order.
                List<ImageFileInfo> sorted = new List<ImageFileInfo>(_imageFileInfoList);
                sorted.Sort((a, b) => a.PositionDec.CompareTo(b.PositionDec));

                // nextFree is one past the last byte used so far. An image may start exactly there
                // but not before. For example, an image at 0 with 0x100 bytes makes a next image
                // at 0xF0 fail and one at 0x100 pass.
                long nextFree = 0;
                foreach (ImageFileInfo info in sorted)
                {
                    if (!File.Exists(info.FullPath))
                    {
                        MessageBox.Show(string.Format(Ipe300Common.Properties.Resources.NotFound, info.FullPath), Ipe300Common.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    // Start must be at least 0 and not past End, and End must lie inside the file,
                    // so a one-byte range with Start equal to End is allowed.
                    if (info.StartDec < 0 || info.StartDec > info.EndDec || info.EndDec >= info.Length || info.PositionDec < nextFree)
                    {
                        MessageBox.Show(info.FileName + Ipe300Common.Properties.Resources.AddressOutOfRange, Ipe300Common.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    nextFree = info.PositionDec + (info.EndDec - info.StartDec + 1);
                }
            }
            catch (FormatException)
            {
                // A FormatException raised while the ranges are read is reported as a non-numeric
                // value.
                MessageBox.Show(Ipe300Common.Properties.Resources.ValueNotNumeric, Ipe300Common.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes every image range to its position in the target file, reporting progress by
        /// bytes written.
        /// </summary>
        private void assemble(BackgroundWorker worker)
        {
            // 1 MiB chunks limit the memory used for both copying and gap filling.
            const int bufferSize = 1024 * 1024;
            byte skipData = _bufferSetting.getSkipData();

            // The total counts image bytes only, not gap bytes, so progress follows the data
            // copied.
            long total = 0;
            foreach (ImageFileInfo info in _imageFileInfoList)
                total += info.EndDec - info.StartDec + 1;

            long done = 0;
            using (FileStream target = new FileStream(_targetFilePath, FileMode.Create, FileAccess.Write))
            {
                byte[] buffer = new byte[bufferSize];
                foreach (ImageFileInfo info in _imageFileInfoList)
                {
                    // A gap before this image holds the skip data byte.
                    if (target.Length < info.PositionDec)
                    {
                        // Writing from the current end of the target fills every byte up to the
                        // image's position. For example, a target 0x100 bytes long and an image at
                        // 0x300 get 0x200 skip bytes.
                        target.Position = target.Length;
                        // The buffer is refilled each time because copying the previous image
                        // overwrote it.
                        for (int i = 0; i < buffer.Length; i++)
                            buffer[i] = skipData;
                        long gap = info.PositionDec - target.Length;
                        while (gap > 0)
                        {
                            int count = (int)Math.Min(gap, buffer.Length);
                            target.Write(buffer, 0, count);
                            gap -= count;
                        }
                    }

                    // Seeking here also covers the case with no gap, where the target already ends
                    // at the position.
                    target.Position = info.PositionDec;
                    using (FileStream source = new FileStream(info.FullPath, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        source.Position = info.StartDec;
                        long left = info.EndDec - info.StartDec + 1;
                        while (left > 0)
                        {
                            int read = source.Read(buffer, 0, (int)Math.Min(left, buffer.Length));
                            // A zero read means the source ended before End, so the loop stops
                            // with fewer bytes copied.
                            if (read == 0)
                                break;
                            target.Write(buffer, 0, read);
                            left -= read;
                            done += read;
                            // Reports the percentage of image bytes copied so far and appends the
                            // file name to the progress message; a total of 0 reports 100 instead
                            // of dividing by zero.
                            worker.ReportProgress(total == 0 ? 100 : (int)(done * 100 / total), " " + info.FileName);
                        }
                    }
                }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Commits a cell that is still being edited, so validation sees its value.
            dgvImageFileList.EndEdit();
            // An empty list returns without any message.
            if (_imageFileInfoList.Count == 0 || !checkImageFiles())
                return;

            SimpleProgressForm progressForm = new SimpleProgressForm(Ipe300Common.Properties.Resources.SetupFiles, Ipe300Common.Properties.Resources.Reassembling);
            // assemble runs on the progress form's background worker once that form is shown.
            progressForm.onProgressDoingWork += assemble;
            if (progressForm.ShowDialog() == DialogResult.OK)
                DialogResult = DialogResult.OK;
            else
                MessageBox.Show(Ipe300Common.Properties.Resources.CreateFileError + _targetFilePath, Ipe300Common.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            progressForm.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes the modal dialog without assembling anything.
            DialogResult = DialogResult.Cancel;
        }
    }
}
