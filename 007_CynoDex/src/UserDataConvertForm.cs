/*
 * Lets the user pick a user data file for a buffer, fills in its format and file range from the
 * file, checks the entered hex values and hands them to HexConvertManager to convert. The
 * constructor loads the buffer's formats and the info's current choices into the combo boxes and
 * subscribes to the manager's events. btnOK_Click writes the inputs into the shared
 * UserDataConvertInfo and calls run. From then on the manager's events drive the state:
 * OnConvertBegin marks a conversion as running, progress and message events are moved to the UI
 * thread when needed, and OnConvertEnd either closes the dialog with OK or unlocks the inputs for
 * another try.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using DorreVex;
using Ipe300Common;

namespace CynoDex
{
    /// <summary>
    /// Opens a user data file for a buffer: the file, its format (detected when the file is
    /// picked), the file range and buffer start address in hex, the unused byte and the swap. OK
    /// writes these into the UserDataConvertInfo and converts the file to its DestinationPath; the
    /// dialog closes with OK once the conversion succeeded.
    /// </summary>
    public partial class UserDataConvertForm : Form
    {
        /// <summary>
        /// The info that supplies the dialog's defaults and receives the user's choices; it is also
        /// the manager's UserDataConvertInfo.
        /// </summary>
        private UserDataConvertInfo _convertInfo;
        /// <summary>
        /// Passed to the manager for format detection and conversion.
        /// </summary>
        private CurrentDriverSetting _currentDriver;
        private ProjectSetting _currentProject;
        private HexConvertManager _hexConvertManager = new HexConvertManager();

        /// <summary>
        /// Stays null until OK passes every check.
        /// </summary>
        private string _fileSource;
        /// <summary>
        /// Set by OnConvertBegin and cleared by OnConvertEnd. btnOK_Click reads it right after run
        /// to learn whether a conversion started, and btnCancel_Click reads it to choose between
        /// cancelling and closing.
        /// </summary>
        private volatile bool _converting = false;

        public UserDataConvertForm(UserDataConvertInfo convertInfo, CurrentDriverSetting currentDriver, ProjectSetting currentProject)
        {
            InitializeComponent();

            _convertInfo = convertInfo;
            _currentDriver = currentDriver;
            _currentProject = currentProject;
            // autoGetFileFormat reads the buffer's format list from this info.
            _hexConvertManager.UserDataConvertInfo = convertInfo;

            Text = Text + string.Format(" - {0}", convertInfo.BufferInfo.Name);

            foreach (FileFormat format in getFileFormatList())
                cbxFileFormat.Items.Add(format);
            // If the info's format is not among those offered, the first one is selected instead;
            // with no items, nothing is selected.
            cbxFileFormat.SelectedItem = convertInfo.Format;
            if (cbxFileFormat.SelectedIndex < 0 && cbxFileFormat.Items.Count != 0)
                cbxFileFormat.SelectedIndex = 0;

            // Every value of each enum is offered, and the info's current value is selected
            // because it equals the boxed enum item.
            foreach (FileUnusedByte unusedByte in Enum.GetValues(typeof(FileUnusedByte)))
                cbxUnusedByte.Items.Add(unusedByte);
            cbxUnusedByte.SelectedItem = convertInfo.UnusedByte;

            foreach (SwapType swapType in Enum.GetValues(typeof(SwapType)))
                cbxSwap.Items.Add(swapType);
            cbxSwap.SelectedItem = convertInfo.SwapStatus;

            // The buffer start always opens at 0 rather than taking a value from the info.
            txtBufferStart.Text = "0";

            // The progress, end and message handlers check InvokeRequired, so the manager may
            // raise those events off the UI thread.
            _hexConvertManager.OnConvertBegin += hexConvertManager_OnConvertBegin;
            _hexConvertManager.OnConvertProgressChanged += hexConvertManager_OnConvertProgressChanged;
            _hexConvertManager.OnConvertEnd += hexConvertManager_OnConvertEnd;
            _hexConvertManager.OnMessageBoxShowed += hexConvertManager_OnMessageBoxShowed;
            _hexConvertManager.OnMessageBoxYesNoShowed += hexConvertManager_OnMessageBoxYesNoShowed;
        }

        /// <summary>
        /// Path of the file the user picked, recorded as the buffer's origin.
        /// </summary>
        public string GetFileSource()
        {
            return _fileSource;
        }

        /// <summary>
        /// The formats the buffer enables, mapped as HexConvertManager.autoGetFileFormat maps
        /// them (list index = FileFormat value, a Custom entry = FileFormat.Custom); every format
        /// when the buffer enables none.
        /// </summary>
        private List<FileFormat> getFileFormatList()
        {
            List<FileFormat> formats = new List<FileFormat>();
            List<FileFormatInfo> fileFormatInfoList = _convertInfo.BufferInfo.FileFormatInfoList;
            if (fileFormatInfoList != null)
            {
                for (int i = 0; i < fileFormatInfoList.Count; i++)
                {
                    if (!fileFormatInfoList[i].EnableFileFormat)
                        continue;
                    // A Custom entry maps to FileFormat.Custom whatever its index, and any other
                    // enabled entry maps by its index. For example, enabled entries at 1 and 3,
                    // with 3 marked Custom, give (FileFormat)1 and Custom.
                    if (fileFormatInfoList[i].FileFormat != null && fileFormatInfoList[i].FileFormat.Contains(FileFormat.Custom.ToString()))
                        formats.Add(FileFormat.Custom);
                    else
                        formats.Add((FileFormat)i);
                }
            }

            // An empty result, whether from no list or from none enabled, falls back to every
            // format except None.
            if (formats.Count == 0)
            {
                foreach (FileFormat format in Enum.GetValues(typeof(FileFormat)))
                {
                    if (format != FileFormat.None)
                        formats.Add(format);
                }
            }
            return formats;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // Reset first so the default applies when FilterList has no usable entry.
            openFileDialog.Filter = "All Files (*.*)|*.*";
            List<string> filterList = _convertInfo.BufferInfo.FilterList;
            // Entry 0 of FilterList is the open filter; a blank entry keeps the default.
            if (filterList != null && filterList.Count != 0 && !string.IsNullOrWhiteSpace(filterList[0]))
                openFileDialog.Filter = filterList[0];

            if (openFileDialog.ShowDialog() != DialogResult.OK)
                return;

            txtFilePath.Text = openFileDialog.FileName;

            // A detected format that the combo does not offer is ignored, and the current
            // selection stays.
            FileFormat format = _hexConvertManager.autoGetFileFormat(openFileDialog.FileName, _currentDriver, _currentProject);
            if (cbxFileFormat.Items.Contains(format))
                cbxFileFormat.SelectedItem = format;
            // Called directly because selecting the format raises SelectedIndexChanged only when
            // the selection actually changes, and a new file with the same format still needs its
            // range.
            setFileOffset();
        }

        private void cbxFileFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            setFileOffset();
        }

        /// <summary>
        /// Fills the file range from the picked file for the selected format.
        /// </summary>
        private void setFileOffset()
        {
            // Nothing happens until a file exists and a format is selected, so the constructor's
            // first selection, made before any file is picked, fills nothing.
            if (!File.Exists(txtFilePath.Text) || cbxFileFormat.SelectedItem == null)
                return;

            ulong fileStart = 0, fileEnd = 0;
            // When autoGetFileOffset returns false, the previous range stays in the boxes.
            if (_hexConvertManager.autoGetFileOffset(txtFilePath.Text, cbxFileFormat.SelectedItem.ToString(), ref fileStart, ref fileEnd))
            {
                // Written as uppercase hex with no prefix, the form that parseHex reads back; for
                // example, 4095 gives FFF.
                txtFileStart.Text = fileStart.ToString("X");
                txtFileEnd.Text = fileEnd.ToString("X");
            }
        }

        private static bool parseHex(TextBox textBox, out ulong value)
        {
            // Leading and trailing spaces are trimmed. HexNumber rejects a 0x prefix, a sign and
            // an empty box, so those fail, while 1F00 gives 7936.
            return ulong.TryParse(textBox.Text.Trim(), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The checks run in order: file, hex syntax, range order, then buffer bounds. The
            // first failing check shows its message and leaves the dialog open.
            if (!File.Exists(txtFilePath.Text))
            {
                MessageBox.Show(string.Format(Ipe300Common.Properties.Resources.NotFound, txtFilePath.Text), Ipe300Common.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            ulong fileStart, fileEnd, bufferStart;
            if (!parseHex(txtFileStart, out fileStart) || !parseHex(txtFileEnd, out fileEnd) || !parseHex(txtBufferStart, out bufferStart))
            {
                MessageBox.Show(Ipe300Common.Properties.Resources.ValueNotNumeric, Ipe300Common.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // A start equal to the end is a one-byte range and passes.
            if (fileStart > fileEnd)
            {
                MessageBox.Show(Path.GetFileName(txtFilePath.Text) + Ipe300Common.Properties.Resources.StartAddressOverEndAddress, Ipe300Common.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The buffer start must be a byte inside the buffer; for example, a 0x1000-byte buffer
            // accepts 0 to FFF.
            if (bufferStart >= _convertInfo.BufferInfo.LengthInByte)
            {
                MessageBox.Show(Ipe300Common.Properties.Resources.BufferStartOutOfRange, Ipe300Common.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The inputs reach the shared info only after every check has passed, so a rejected OK
            // leaves it untouched.
            _fileSource = txtFilePath.Text;
            _convertInfo.SourcePath = _fileSource;
            _convertInfo.UserDataOriginPath = _fileSource;
            _convertInfo.Format = (FileFormat)cbxFileFormat.SelectedItem;
            _convertInfo.FileStartAddress = (long)fileStart;
            _convertInfo.FileEndAddress = (long)fileEnd;
            _convertInfo.BufferStartAddress = (long)bufferStart;
            _convertInfo.UnusedByte = (FileUnusedByte)cbxUnusedByte.SelectedItem;
            _convertInfo.SwapStatus = (SwapType)cbxSwap.SelectedItem;

            // The inputs are locked before run. _converting is cleared so that, once run returns,
            // it is true only if OnConvertBegin fired.
            pnlSetting.Enabled = false;
            btnOK.Enabled = false;
            _converting = false;
            _hexConvertManager.run(_convertInfo, _currentDriver);
            // run shows its own message and starts nothing when it refuses the file.
            if (!_converting)
            {
                // The inputs are unlocked here so the user can correct them and try again.
                pnlSetting.Enabled = true;
                btnOK.Enabled = true;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // While converting, Cancel asks the converter to stop and keeps the dialog open;
            // otherwise it closes the dialog with Cancel.
            if (_converting && _hexConvertManager.IUserDataConverter != null)
                _hexConvertManager.IUserDataConverter.cancelConvert();
            else
                DialogResult = DialogResult.Cancel;
        }

        private void hexConvertManager_OnConvertBegin()
        {
            // Lets btnOK_Click see that run started a conversion.
            _converting = true;
            labState.Text = Ipe300Common.Properties.Resources.DataProcessing;
        }

        private void hexConvertManager_OnConvertProgressChanged(int progress)
        {
            // BeginInvoke posts the update without waiting, and the value is clamped to the bar's
            // 0-100 range.
            if (InvokeRequired)
                BeginInvoke(new Action<int>(hexConvertManager_OnConvertProgressChanged), progress);
            else
                progressBar.Value = Math.Max(0, Math.Min(100, progress));
        }

        private void hexConvertManager_OnConvertEnd(bool isSuccess)
        {
            if (InvokeRequired)
            {
                // Re-runs this handler on the UI thread, because the steps below change controls
                // and DialogResult.
                BeginInvoke(new Action<bool>(hexConvertManager_OnConvertEnd), isSuccess);
                return;
            }

            _converting = false;
            // Success closes the modal dialog with OK. Failure resets the bar and unlocks the
            // inputs so the user can change them and press OK again.
            if (isSuccess)
            {
                labState.Text = Ipe300Common.Properties.Resources.FileConvertedSuccessful;
                DialogResult = DialogResult.OK;
            }
            else
            {
                labState.Text = Ipe300Common.Properties.Resources.ConvertFileError;
                progressBar.Value = 0;
                pnlSetting.Enabled = true;
                btnOK.Enabled = true;
            }
        }

        private void hexConvertManager_OnMessageBoxShowed(string message)
        {
            // Invoke, unlike BeginInvoke, waits, so the raising thread blocks until the user
            // dismisses the box, which is owned by this form.
            if (InvokeRequired)
                Invoke(new Action<string>(hexConvertManager_OnMessageBoxShowed), message);
            else
                MessageBox.Show(this, message, Ipe300Common.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private DialogResult hexConvertManager_OnMessageBoxYesNoShowed(string message)
        {
            if (InvokeRequired)
                return (DialogResult)Invoke(new Func<string, DialogResult>(hexConvertManager_OnMessageBoxYesNoShowed), message);
            return MessageBox.Show(this, message, Ipe300Common.Properties.Resources.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
        }
    }
}
