/*
 * Builds the NAND buffer options panel by stacking a total checksum display, a format selector, an
 * optional skip-empty-page box and one item control per buffer manager into pnlBufferItem. Events
 * from the item controls drive three flows: loading and reassembling image files into a buffer,
 * opening a dump viewer, and saving a block range of a buffer to disk. The reassembler in
 * _reassemble is shared state that is rebuilt on each format change, so a reassembly uses the
 * format selected at that moment. After a successful reassembly the buffer size, user data paths,
 * check code, displayed total checksum and block tables are all refreshed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Ipe300Common;
using DorreVex;
using Ipe300ProgrammerSystem;
using CynoDex.Dump;
using CynoDex.Dump.NAND;

namespace CynoDex
{
    public partial class NANDBufferOptionControl : UserControl
    {
        /// <summary>
        /// _productionController supplies the current project, user data and check code length;
        /// _programmerController is handed to each item control and runs the file conversion after
        /// a reassembly.
        /// </summary>
        private ProductionController _productionController;
        private ProgrammerController _programmerController;

        /// <summary>
        /// The project's NAND buffer setting object; this control writes the chosen format and the
        /// setup dialog's options straight into it, and the skip-empty-page control shares the same
        /// instance.
        /// </summary>
        private NANDBufferSetting _bufferSetting;
        private INANDBufferManagerCollection _bufferManagerCollection;
        /// <summary>
        /// Replaced whenever the format changes, so a reference kept from before a change would
        /// still use the old format.
        /// </summary>
        private NANDReassemble _reassemble;
        private TotalChecksumControl _totalChecksumControl;

        private Dictionary<string, UserControl> _bufferItemControlTable = new Dictionary<string, UserControl>();

        /// <summary>
        /// Casts the production controller's collection to NANDBufferManagerCollection, so a
        /// collection of any other type throws InvalidCastException here.
        /// </summary>
        public NANDBufferOptionControl(ProductionController productionController, ProgrammerController programmerController)
            : this(productionController, programmerController, (NANDBufferManagerCollection)productionController.BufferManagerCollection)
        {
        }

        // GenericNANDBufferOptionControl comes in here with its GenericNANDBufferManagerCollection.
        protected NANDBufferOptionControl(ProductionController productionController, ProgrammerController programmerController, INANDBufferManagerCollection bufferManagerCollection)
        {
            // Must run first so pnlBufferItem exists before the child controls below are parented
            // to it.
            InitializeComponent();

            _productionController = productionController;
            _programmerController = programmerController;

            // The cast requires the current project's buffer setting to be a NANDBufferSetting.
            _bufferSetting = (NANDBufferSetting)_productionController.ProjectManager.CurrentProject.BufferSetting;
            _bufferManagerCollection = bufferManagerCollection;
            // A reassembler for the stored format gets the setting before anything can start a
            // reassembly.
            _reassemble = NANDReassemble.getFormatManager(_bufferSetting.Format);
            _reassemble.BufferSetting = _bufferSetting;

            // Setting Parent adds the control to the flow panel, so the order of these Parent
            // assignments is the order in which the panel lays the controls out.
            _totalChecksumControl = new TotalChecksumControl();
            _totalChecksumControl.Parent = this.pnlBufferItem;

            // The format control reports the combo box index through OnFormatChanged; the handler
            // is attached here, before the index is set at the end of the constructor.
            NANDFormatControl _formatControl = new NANDFormatControl();
            _formatControl.OnFormatChanged += formatControl_OnFormatChanged;
            _formatControl.Parent = this.pnlBufferItem;

            // The skip-empty-page control is added only when the setting enables skip mode.
            if (_bufferSetting.EnableSkipMode)
            {
                NANDSkipEmptyPageControl _checkSkipPageControl = new NANDSkipEmptyPageControl(_bufferSetting);
                _checkSkipPageControl.Parent = this.pnlBufferItem;
            }

            // One item control per entry in the buffer table, each wired to the three handlers
            // below, which receive the buffer name; the cast requires every manager to be a
            // NANDBufferManager.
            foreach (KeyValuePair<string, BufferManager> _bufferItem in _bufferManagerCollection.BufferManagerTable)
            {
                string _bufferName = _bufferItem.Key;
                NANDBufferManager _bufferManager = (NANDBufferManager)_bufferItem.Value;

                NANDBufferItemControl _bufferItemControl = new NANDBufferItemControl(_bufferManager, _productionController, _programmerController);
                _bufferItemControl.OnBufferOpenFileClick += bufferControl_OnBufferOpenFileClick;
                _bufferItemControl.OnDumpFormClick += bufferControl_OnDumpFormClick;
                _bufferItemControl.OnSaveBufferClick += bufferControl_OnSaveBufferClick;
                _bufferItemControl.Parent = this.pnlBufferItem;
            }

            // The format handler is already attached, so this assignment fires it, writes the
            // same format back and picks its reassembler again. Index and enum value match only
            // while NANDFormat values run 0, 1, 2, … without gaps.
            _formatControl.cbbNANDFormat.SelectedIndex = (int)_bufferSetting.Format;
            // Shows the initial total checksum once all child controls exist.
            OnTotalChecksumChanged();
        }

        /// <summary>
        /// Turns the combo index into a NANDFormat and builds a new reassembler for it, so the next
        /// reassembly uses the new format.
        /// </summary>
        private void formatControl_OnFormatChanged(int index)
        {
            _bufferSetting.Format = (NANDFormat)index;
            _reassemble = NANDReassemble.getFormatManager(_bufferSetting.Format);
            _reassemble.BufferSetting = _bufferSetting;
        }

        /// <summary>
        /// Opens the setup dialog; on OK it copies every option the dialog returns into the shared
        /// ReassembleInfo, while Cancel leaves the setting untouched.
        /// </summary>
        private void bufferControl_OnBufferOpenFileClick(string bufferName)
        {
            NANDSetupFilesForm setupForm = new NANDSetupFilesForm(_bufferSetting, _productionController.IsLoadJobFile);
            if (setupForm.ShowDialog() == DialogResult.OK)
            {
                _bufferSetting.ReassembleInfo.IncludeSpareArea = setupForm.IncludeSpareArea;
                _bufferSetting.ReassembleInfo.SkipLastEmptyBlock = setupForm.SkipLastEmptyBlock;

                _bufferSetting.ReassembleInfo.EccBuilder = setupForm.EccBuilder;
                _bufferSetting.ReassembleInfo.SwapType = setupForm.DataSwap;
                _bufferSetting.ReassembleInfo.ImageFileInfoList = setupForm.ImageFileInfoList;
                _bufferSetting.ReassembleInfo.PartitionSettingList = setupForm.PartitionSettingList;
                _bufferSetting.ReassembleInfo.EccFrameItemList = setupForm.EccFrameItemList;
                
                // With both lists empty the options are kept but no reassembly runs and the buffer
                // keeps its current data.
                if (_bufferSetting.ReassembleInfo.ImageFileInfoList.Count != 0 || _bufferSetting.ReassembleInfo.PartitionSettingList.Count != 0)
                    reassembleFile(bufferName, _bufferSetting.ReassembleInfo);
            }
        }

        /// <summary>
        /// Checks the settings, clears the buffer's old user data, runs the reassembly behind a
        /// modal form, and on success converts the result, registers it as the buffer's user data
        /// and refreshes sizes, checksum and block tables.
        /// </summary>
        private void reassembleFile(string bufferName, NANDReassembleInfo reassembleInfo)
        {
            // Entry 1 of the programmer INI on/off table gates the lost-user-data handling below.
            bool enableFileDoesNotExisting = GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_ON_OFF[1];

            FormatReassembleResult _checkResult = _reassemble.checkFormatSetting(bufferName, reassembleInfo);

            if (_checkResult != FormatReassembleResult.Successful)
            {
                // With the flag on, UserDataFileLost still applies the partition list to the
                // buffer, then reaches the else branch below, which shows the warning and returns
                // without reassembling.
                if (_checkResult == FormatReassembleResult.UserDataFileLost &&
                    enableFileDoesNotExisting == true) // the setting switches the user data file lost check on the programmer
                {
                    List<PartitionSetting> _partitionSettingList = _reassemble.getPartitionList(reassembleInfo);
                    _bufferManagerCollection.setPartition(bufferName, _partitionSettingList);
                }

                // OverBufferSize is the only failed check the user can override: OK goes on with
                // the reassembly, Cancel stops it; every other failed result shows its enum
                // description and stops.
                if (_checkResult == FormatReassembleResult.OverBufferSize)
                {
                    string _errortext = EnumDescriptionTypeConverter<FormatReassembleResult>.GetDescription(_checkResult);
                    if (MessageBox.Show(_errortext, Ipe300Common.Properties.Resources.Warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                        return;
                }
                else
                {
                    string _errortext = EnumDescriptionTypeConverter<FormatReassembleResult>.GetDescription(_checkResult);
                    MessageBox.Show(_errortext, Ipe300Common.Properties.Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            // Old user data is deleted only after the check passed or was overridden, so a
            // rejected setup keeps the previous buffer contents.
            _productionController.deleteUserData(bufferName);

            // log NAND setting info
            List<string> _myLogMessage = new List<string>();
            // A timestamped header line followed by the info's own log lines, written as one
            // batch.
            _myLogMessage.Add(string.Format("{0}\tNAND Reassemble Info", DateTime.Now.ToString("HH:mm:ss")));
            _myLogMessage.AddRange(reassembleInfo.getLogMessage());
            LogManager.write(_myLogMessage);

            // Partitions are applied to the buffer before the reassembly starts.
            List<PartitionSetting> _partitionSettingList2 = _reassemble.getPartitionList(reassembleInfo);
            _bufferManagerCollection.setPartition(bufferName, _partitionSettingList2);

            // The form is built around the reassembler before startReassemble is called and is
            // then shown modally; ReassembleResult is read only after the dialog closes.
            ReassembleForm _reassembleForm = new ReassembleForm(_reassemble);
            _reassemble.startReassemble(bufferName, reassembleInfo);
            _reassembleForm.ShowDialog();
            _reassembleForm.Close();

            // The reassembled file at ReassembleFilePath is passed, with the buffer's info and
            // skip data, to customizeFileConvert before it is registered as user data below.
            if (_reassemble.ReassembleResult == FormatReassembleResult.Successful)
            {
                UserDataConvertInfo userDataConvertInfo = new UserDataConvertInfo(_bufferSetting.SkipData);
                userDataConvertInfo.BufferInfo = _bufferSetting.getBufferInfo(bufferName);
                userDataConvertInfo.DestinationPath = _reassemble.ReassembleFilePath;

                _programmerController.customizeFileConvert(userDataConvertInfo);
            }

            if (_reassemble.ReassembleResult == FormatReassembleResult.Successful)
            {
                // The buffer size is taken from the reassembled file; the check code form is
                // created here but shown only after the user data and origin path are set, and the
                // origin path is the buffer name plus .bin, not a source image path.
                string _reassembleFilePath = _reassemble.ReassembleFilePath;
                _bufferManagerCollection.setBufferSize(bufferName, _reassembleFilePath);
                CalculateCheckCodeForm _calculateCheckCodeForm = new CalculateCheckCodeForm(_productionController, bufferName);
                _productionController.setUserData(bufferName, _reassembleFilePath);
                _productionController.setUserDataOriginPath(bufferName, bufferName + ".bin");

                _calculateCheckCodeForm.ShowDialog();
                _calculateCheckCodeForm.Close();
                // Refreshes the displayed total after the check code form has run.
                OnTotalChecksumChanged();

                // Both block tables are rebuilt from the new data before the buffer is marked as
                // processed in UserDataProcessTable.
                _bufferManagerCollection.updateDeviceBlockTable(bufferName);

                _bufferManagerCollection.updateBlockPageTable(bufferName);

                _bufferManagerCollection.UserDataProcessTable[bufferName] = true;
            }
            else if (_reassemble.ReassembleResult != FormatReassembleResult.Cancel)
            {
                // Cancel ends silently; any other failed result shows its description.
                string _errortext = EnumDescriptionTypeConverter<FormatReassembleResult>.GetDescription(_reassemble.ReassembleResult);
                MessageBox.Show(_errortext, Ipe300Common.Properties.Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Opens the dump viewer for a buffer only when it has a user data file name and that file
        /// exists, otherwise it shows NoUserData or NotFound; DisableEditDumpForm from the buffer
        /// info is passed to the form.
        /// </summary>
        private void bufferControl_OnDumpFormClick(string bufferName)
        {
            BufferManager _bufferManager = _bufferManagerCollection.BufferManagerTable[bufferName];
            if (_bufferManager.UserDataFileName != null)
            {
                if (File.Exists(_bufferManager.UserDataFilePath))
                {
                    NANDDumpForm _dumpForm = new NANDDumpForm(bufferName, _bufferManager.UserDataFilePath, _bufferSetting, _bufferManager.BufferInfo.DisableEditDumpForm);
                    _dumpForm.ShowDialog();
                    _dumpForm.Close();
                }
                else
                    MessageBox.Show(string.Format(Ipe300Common.Properties.Resources.NotFound, _bufferManager.UserDataFilePath), Ipe300Common.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else MessageBox.Show(Ipe300Common.Properties.Resources.NoUserData, Ipe300Common.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        /// <summary>
        /// Reads TotalChecksum from the collection, formats it to the check code's ChecksumLength
        /// and hands the string to the checksum control; it runs at construction and after each
        /// successful reassembly.
        /// </summary>
        private void OnTotalChecksumChanged()
        {
            UInt64 _checksum = _bufferManagerCollection.TotalChecksum;
            string _checksumString = ChecksumCalculator.getChecksumStr(_checksum, _productionController.CheckCode.ChecksumLength); // get total checksum in the configured length to display on UI
            _totalChecksumControl.OnTotalchecksumChanged(_checksumString);
        }

        /// <summary>
        /// Saves a block range of a buffer after the same file checks as the dump handler, through
        /// a save dialog, a range form and a progress form.
        /// </summary>
        private void bufferControl_OnSaveBufferClick(string bufferName)
        {
            BufferManager _bufferManager = _bufferManagerCollection.BufferManagerTable[bufferName];
            if (_bufferManager.UserDataFileName != null)
            {
                if (File.Exists(_bufferManager.UserDataFilePath))
                {
                    SaveFileDialog _saveFileDialog1 = new SaveFileDialog();
                    _saveFileDialog1.Title = "Save file (spare area included)";
                    // FilterIndex is 1-based, so entry 1 is the .bin filter and entry 2 the .img
                    // filter in this string.
                    _saveFileDialog1.Filter = "Binary file|*.bin|Image & Spare files (*.img)|*.img";

                    if (_saveFileDialog1.ShowDialog() == DialogResult.OK)
                    {
                        // The progress form is created before the range form is shown but is
                        // displayed only after a save has been started.
                        SaveBufferForm _saveBufferForm = new SaveBufferForm(_bufferManager);
                        SaveFileForm _saveFileForm = new SaveFileForm();

                        _saveFileForm.LabelFileMsg = Path.GetFileName(_saveFileDialog1.FileName);
                        _saveFileForm.LabelPathMsg = Path.GetDirectoryName(_saveFileDialog1.FileName) + "\\";
                        // The end block defaults to the last device block, DeviceBlocks - 1; for a
                        // 1024-block device that is 1023.
                        _saveFileForm.TextBoxEndMsg = Convert.ToString(_bufferSetting.SettingInfo.DeviceBlocks - 1);

                        switch (_saveFileDialog1.FilterIndex)
                        {
                            case 1:
                                _saveFileForm.LabelFormatMsg = "*.bin";
                                _saveFileForm.ShowDialog();
                                // The start and end text of the range form is parsed as int and
                                // passed with the setting to the binary save; leaving the range
                                // form any other way than OK returns without saving.
                                if (_saveFileForm.DialogResult == DialogResult.OK)
                                    _bufferManager.startSaveBufferNANDBinary(_saveFileDialog1.FileName, int.Parse(_saveFileForm.TextBoxStartMsg), int.Parse(_saveFileForm.TextBoxEndMsg), _bufferSetting);
                                else
                                    return;
                                break;

                            case 2:
                                _saveFileForm.LabelFormatMsg = "*.img && *.spr";
                                _saveFileForm.ShowDialog();
                                // Same range handling as the binary case, but the save goes
                                // through the image-and-spare path.
                                if (_saveFileForm.DialogResult == DialogResult.OK)
                                    _bufferManager.startSaveBufferImageSpare(_saveFileDialog1.FileName, int.Parse(_saveFileForm.TextBoxStartMsg), int.Parse(_saveFileForm.TextBoxEndMsg), _bufferSetting);
                                else
                                    return;
                                break;

                            default:
                                MessageBox.Show("not support this file format", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                return;
                        }

                        // Shown modally while the save runs, then the save is logged using the
                        // dialog's choices.
                        _saveBufferForm.ShowDialog();
                        RunTimeInfo.saveBufferLog(_saveFileDialog1);
                        _saveBufferForm.Close();
                    }
                }
                else
                    MessageBox.Show(string.Format(Ipe300Common.Properties.Resources.NotFound, _bufferManager.UserDataFilePath), Ipe300Common.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else MessageBox.Show(Ipe300Common.Properties.Resources.NoUserData, Ipe300Common.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
    }
}
