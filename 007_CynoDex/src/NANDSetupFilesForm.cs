/*
 * Dialog that gathers NAND programming input: the user picks image files, the form counts how many
 * blocks each file fills and places the files one after another, and a partition table is built
 * from that layout, loaded from an MBN/BIN or DEF file, or typed into the grid, then checked when
 * OK is pressed. Block size comes from the buffer setting's main size and pages per block, with
 * spare bytes added when spare data is included. Changing the spare or skip-empty-block option
 * recomputes it, recounts every image and rebuilds the partition table. The two BindingLists feed
 * the two grids through BindingSources, so list changes show in the grids and grid edits land in
 * the list items. OK validates the partitions, runs the file checksums if they are not done yet,
 * and the caller reads the results through the public properties; an optional external converter,
 * called by reflection, can take over loading images.
 */
namespace CynoDex
{
    using DorreVex;
    using Ipe300Common;
    using System;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Security.Cryptography;
    using System.Resources;
    using System.Windows.Forms;

    public class NANDSetupFilesForm : Form
    {
        /// <summary>
        /// Column indexes in dgvPartitionSetting, following the order its columns are added in
        /// InitializeComponent: 0 Number, 1 StartBlock, 2 EndBlock, 3 UsedBlock, 4 GoodBlock, 5
        /// ReservedBadBlock. calculateReservedBadBlock and the formatting handler read cells by
        /// these numbers, so adding or reordering those columns means changing these constants too.
        /// </summary>
        private const int StartBlockColumn = 1;
        private const int EndBlockColumn = 2;
        private const int UsedBlockColumn = 3;
        private const int ReservedBadBlockColumn = 5;

        /// <summary>
        /// Reflected method of the external converter type. The constructor sets it to readIniFile,
        /// and opening a .bin file switches it to readDataBin, which it then stays for the rest of
        /// the form's life.
        /// </summary>
        private MethodInfo _CustomNandConvertReadinimethod;
        private TableLayoutPanel pnlImageFunction;
        private TableLayoutPanel pnlImageList;
        private TableLayoutPanel pnlPartitionCount;
        private TableLayoutPanel pnlEccBuilder;
        /// <summary>
        /// Working image list, bound to dgvImageFileList through imageFileInfoBindingSource, seeded
        /// from the job's reassemble info and handed out as is by ImageFileInfoList.
        /// </summary>
        private BindingList<NANDImageFileInfo> _imageFileInfoList = new BindingList<NANDImageFileInfo>();
        /// <summary>
        /// Working partition list bound to dgvPartitionSetting. createPartitionTable and
        /// loadPartitionTable clear and refill it, and the partition-count box grows or trims it.
        /// </summary>
        private BindingList<PartitionSetting> _partitionSettingList = new BindingList<PartitionSetting>();
        /// <summary>
        /// ECC frame items. The list is rebuilt when the ECC builder changes and replaced as a
        /// whole by the ECC dialog's list on OK.
        /// </summary>
        private List<NANDEccFrameItem> _eccFrameItemList = new List<NANDEccFrameItem>();
        private NANDBufferSetting _bufferSetting;
        /// <summary>
        /// Sixteen-byte DEF header, byte for byte the same as the one convert_mbn_bin_2DEF writes.
        /// loadPartitionTable compares a DEF file's first 16 bytes with it, and savePartitionTable
        /// writes it at offset 0.
        /// </summary>
        private byte[] _bDefHeader = new byte[] { 0x47, 0x52, 0x4F, 0x55, 0x50, 0x20, 0x44, 0x45, 0x46, 0x49, 0x4E, 0x45, 0x32, 0, 0, 0 };
        /// <summary>
        /// Bytes that one block takes in an image file. Every block count divides a file length by
        /// this value, so it must be refreshed before recounting, as both checkbox handlers do
        /// first.
        /// </summary>
        private long _blockLength;
        /// <summary>
        /// Tells the form it was opened for a loaded job; the constructor uses it for the partition
        /// fallback and the ECC dialog receives it.
        /// </summary>
        private bool _isLoadJobFile;
        /// <summary>
        /// Set when the checksum dialog ends with OK and cleared when new images are opened;
        /// btnOK_Click runs the checksum pass while this is false.
        /// </summary>
        private bool _FileChecksumTreated = false;
        private IContainer components = null;
        private BindingSource imageFileInfoBindingSource;
        private BindingSource partitionSettingBindingSource;
        private MenuStrip setupFileMenuStrip;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem openImageFilesToolStripMenuItem;
        private ToolStripMenuItem openPartitionDefineFilesToolStripMenuItem;
        private OpenFileDialog openFileDialog;
        /// <summary>
        /// Output path of convert_mbn_bin_2DEF inside the current project folder; a file already
        /// there is deleted before each conversion.
        /// </summary>
        private String _mbnbin2def_tempfile = IpeInfo.CurrentProjectFolderPath + "\\mbnbin2def.def";
        /// <summary>
        /// When true, checkParitionSetting warns about a partition with UsedBlock 0. It is cleared
        /// after the external converter loads images, and nothing in this form sets it back.
        /// </summary>
        private bool _CheckUsedBlockCannotBeZero = true;
        private TableLayoutPanel pnlLayout;
        private TableLayoutPanel pnlBottom;
        private Button btnOK;
        private Button btnCancel;
        private Label label3;
        private Button btnMoveDown;
        private Button btnDelete;
        private Button btnMoveUp;
        private DataGridView dgvImageFileList;
        private Label label2;

        
        private NumericUpDown nbxPartitionCount;
        private Label label4;
        private DataGridView dgvPartitionSetting;
        private Button btnEccSetting;
        private ComboBox cmbEccBuilder;
        private CheckBox chbSpareArea;
        private Label label1;
        private Button btnDeleteAll;
        private DataGridViewTextBoxColumn numberDataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn startBlockDataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn endBlockDataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn usedBlockDataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn goodBlockDataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn reservedBadBlockDataGridViewTextBoxColumn1;
        private Button btnCalculateFileChecksum;
        private Button btnOpenPartitionDefineFiles;
        private Button btnSavePartitionTable;
        private SaveFileDialog saveFileDialog;
        private Button btnOpenImageFiles;
        private ToolStripMenuItem savePartitionDefineFileToolStripMenuItem;
        /// <summary>
        /// askPartitionTable asks the user while this is true. Answering Yes to keep the setting
        /// makes it false, and from then on the stored _createPartitionTable answer is replayed
        /// without asking.
        /// </summary>
        private bool _askPartitionTable = true;
        /// <summary>
        /// Remembered answer to whether newly added images should rebuild the partition table.
        /// </summary>
        private bool _createPartitionTable = false;
        /// <summary>
        /// Re-entry guard. calculateReservedBadBlock writes a partition cell, which raises
        /// CellValueChanged again, and the handler returns at once while this is set.
        /// </summary>
        private bool _isdgvPartitionSettingHandlingCellValueChanged = false;
        private DataGridViewTextBoxColumn startBlockDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn usedBlockDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn endBlockDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn fileNameDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn lengthDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn pathDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn formatDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn numberDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn goodBlockDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn fullPathDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn ChecksumDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn CRC16_32DataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn MD5DataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn SHA256DataGridViewTextBoxColumn;
        private Label labelDataSwap;
        private CheckBox chbSkipLastEmptyBlock;
        private ComboBox cmbDataSwap;
        private Label lblPartitionMD5;

        /// <summary>
        /// Reads the checkbox live, so the caller gets the state at the moment of asking, not the
        /// state when the form opened.
        /// </summary>
        public bool IncludeSpareArea
        {
            get
            {
                return chbSpareArea.Checked;
            }
        }

        public bool SkipLastEmptyBlock
        {
            get
            {
                return chbSkipLastEmptyBlock.Checked;
            }
        }

        /// <summary>
        /// Unboxes the selected item, so an item must be selected; a null SelectedItem makes the
        /// cast throw. The constructor fills the combo with every NANDSwapType value.
        /// </summary>
        public NANDSwapType DataSwap
        {
            get
            {
                return (NANDSwapType)cmbDataSwap.SelectedItem;
            }
        }

        /// <summary>
        /// Same unboxing as DataSwap. The items come from checkEccBuilder, so only builders
        /// accepted for this page geometry can be returned.
        /// </summary>
        public NANDEccBuilder EccBuilder
        {
            get
            {
                return (NANDEccBuilder)cmbEccBuilder.SelectedItem;
            }
        }

        /// <summary>
        /// Returns the list itself rather than a copy, so edits made later in the grid are visible
        /// to the caller.
        /// </summary>
        public BindingList<NANDImageFileInfo> ImageFileInfoList
        {
            get
            {
                return _imageFileInfoList;
            }
        }

        public BindingList<PartitionSetting> PartitionSettingList
        {
            get
            {
                return _partitionSettingList;
            }
        }

        /// <summary>
        /// Returns the field's current reference. btnEccSetting_Click may replace it, so read this
        /// after the dialogs close instead of keeping an earlier reference.
        /// </summary>
        public List<NANDEccFrameItem> EccFrameItemList
        {
            get
            {
                return _eccFrameItemList;
            }
        }

        /// <summary>
        /// Raised only by savePartitionTable, with the error text, when writing the table throws.
        /// With no subscriber the error is not shown anywhere.
        /// </summary>
        public event System.Action<string> OnMessageBoxShowed;

        /// <summary>
        /// Copies the job's reassemble info into the working lists and controls; isLoadJobFile
        /// turns on the fallback to the first buffer's partition list.
        /// </summary>
        public NANDSetupFilesForm(NANDBufferSetting bufferSetting, bool isLoadJobFile)
        {
            InitializeComponent();

            // With an external converter active, its readIniFile method must exist. Otherwise the
            // error is logged and shown, and the constructor returns before any field below is
            // set, leaving the lists empty and _bufferSetting unset.
            if (NANDReassemble.UsingCustomNandConvert)
            {
                try
                {
                    _CustomNandConvertReadinimethod = NANDReassemble.CustomNandConvertDLLType.GetMethod("readIniFile");
                    if (_CustomNandConvertReadinimethod == null)
                        throw (new Exception("Error when loading custom Reassemble method!"));
                }
                catch (Exception ex)
                {
                    LogManager.write(ex);
                    LogManager.write("Error when loading custom Reassemble method!");
                    System.Windows.Forms.MessageBox.Show("Error when loading custom Reassemble method!", "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            _bufferSetting = bufferSetting;
            _isLoadJobFile = isLoadJobFile;

            // Example: 2048 main bytes and 64 pages give 131072 bytes per block; with 64 source
            // spare bytes per page it becomes (2048 + 64) × 64 = 135168. A source spare size of 0
            // uses the setting's own block length instead. This reads the job's IncludeSpareArea
            // because the checkbox is only set further down.
            _blockLength = (long)(_bufferSetting.SettingInfo.MainSizeInByte) * _bufferSetting.SettingInfo.BlockPages;
            if (bufferSetting.ReassembleInfo.IncludeSpareArea == true)
            {
                if (bufferSetting.SpareSizeOfSource == 0)
                    _blockLength = (long)_bufferSetting.SettingInfo.BlockLengthInByte;
                else
                    _blockLength = ((long)(_bufferSetting.SettingInfo.MainSizeInByte) + _bufferSetting.SpareSizeOfSource) * _bufferSetting.SettingInfo.BlockPages;
            }

            // Only the builders that checkEccBuilder accepts for the page geometry are offered.
            cmbEccBuilder.Items.Clear();
            foreach (NANDEccBuilder value in checkEccBuilder())
                cmbEccBuilder.Items.Add(value);

            cmbDataSwap.Items.Clear();
            foreach (NANDSwapType value in Enum.GetValues(typeof(NANDSwapType)))
                cmbDataSwap.Items.Add(value);

            //Load job setting
            if ((_isLoadJobFile == true) && bufferSetting.ReassembleInfo.PartitionSettingList.Count == 0 && (bufferSetting.BufferInfoList[0].PartitionList.Count != 0))
            {
                System.Windows.Forms.MessageBox.Show(Ipe300Common.Properties.Resources.NoticeMessage, Ipe300Common.Properties.Resources.Notice);
                bufferSetting.ReassembleInfo.PartitionSettingList = new BindingList<PartitionSetting>(bufferSetting.BufferInfoList[0].PartitionList);
            }
            // The lists are filled before the BindingSources are attached below, so the grids bind
            // to complete lists in one step.
            foreach (NANDImageFileInfo item in bufferSetting.ReassembleInfo.ImageFileInfoList)
                _imageFileInfoList.Add(item);
            foreach (PartitionSetting item in bufferSetting.ReassembleInfo.PartitionSettingList)
                _partitionSettingList.Add(item);
            foreach (NANDEccFrameItem item in bufferSetting.ReassembleInfo.EccFrameItemList)
                _eccFrameItemList.Add(item);

            // These assignments come before the chbSpareArea and cmbEccBuilder handlers are
            // attached below. Loading them therefore neither recounts blocks nor rebuilds the
            // job's ECC frames with default items.
            chbSpareArea.Checked = bufferSetting.ReassembleInfo.IncludeSpareArea;
            // The skip-empty-block and partition-count handlers are attached in
            // InitializeComponent, so they can run here. If this line changes the check state,
            // every image is recounted and the partition table is rebuilt from the images.
            chbSkipLastEmptyBlock.Checked = bufferSetting.ReassembleInfo.SkipLastEmptyBlock;
            cmbEccBuilder.SelectedItem = bufferSetting.ReassembleInfo.EccBuilder;
            cmbDataSwap.SelectedItem = bufferSetting.ReassembleInfo.SwapType;
            // Unless the step above rebuilt the list, it already holds this many entries, so
            // nbxPartitionCount_ValueChanged finds the counts equal and changes nothing.
            nbxPartitionCount.Value = bufferSetting.ReassembleInfo.PartitionSettingList.Count;
            // The ECC settings button can be used only when a builder other than None is selected.
            if ((NANDEccBuilder)cmbEccBuilder.SelectedItem == NANDEccBuilder.None)
                btnEccSetting.Enabled = false;
            else
                btnEccSetting.Enabled = true;

            // Replaces the types set as DataSource in InitializeComponent with the working lists;
            // from here on, grid edits write into the list items.
            imageFileInfoBindingSource.DataSource = _imageFileInfoList;
            partitionSettingBindingSource.DataSource = _partitionSettingList;

            chbSpareArea.CheckedChanged += chbSpareArea_CheckedChanged;
            cmbEccBuilder.SelectedIndexChanged += cmbEccBuilder_SelectedIndexChanged;

            // The two calls differ only in btnEccSetting, which is passed in the first list when
            // an ECC builder is selected.
            if (RunTimeInfo.CONDITION_FLAGS.LockUI == true)
            {
                if ((NANDEccBuilder)cmbEccBuilder.SelectedItem == NANDEccBuilder.None)
                    RunTimeInfo.setControlLock(this, null, new List<string>() { "setupFileMenuStrip", "nbxPartitionCount" }, null);
                else
                    RunTimeInfo.setControlLock(this, new List<string>() { "btnEccSetting" }, new List<string>() { "setupFileMenuStrip", "nbxPartitionCount" }, null);
            }

            // A loaded job outside release mode freezes the spare, ECC and swap options and the
            // menu entry for opening images.
            if ((RunTimeInfo.CONDITION_FLAGS.IsLoadJobFile == true) && (RunTimeInfo.CONDITION_FLAGS.ReleaseFunction == false))
            {
                chbSpareArea.Enabled = false;
                cmbEccBuilder.Enabled = false;
                cmbDataSwap.Enabled = false;
                openImageFilesToolStripMenuItem.Enabled = false;
            }

            // Overrides the MultiSelect = false set in InitializeComponent; btnDelete_Click still
            // acts only when exactly one row is selected.
            dgvImageFileList.AllowUserToResizeColumns = true;
            dgvImageFileList.AllowUserToOrderColumns = true;
            dgvImageFileList.MultiSelect = true;
        }

        /// <summary>
        /// Lists the builders that fit the page geometry. None is always offered. LinuxMDT needs a
        /// main size that is a multiple of 256 and a spare size that is a multiple of 16.
        /// HammingSamsung needs a main size that is a multiple of 512 and at most 2048, with spare
        /// a multiple of 16. Then every enum value the buffer setting reports through containsECC
        /// is appended, and nothing here skips values already added. Example: main 4096 with spare
        /// 224 gives None and LinuxMDT, because 4096 is over 2048.
        /// </summary>
        private List<NANDEccBuilder> checkEccBuilder()
        {
            int subPageCount = _bufferSetting.SettingInfo.MainSize / 256;

            List<NANDEccBuilder> result = new List<NANDEccBuilder>();
            result.Add(NANDEccBuilder.None);

            if (_bufferSetting.SettingInfo.MainSize % 256 == 0 &&
                _bufferSetting.SettingInfo.SpareSize % 16 == 0)
            {
                result.Add(NANDEccBuilder.LinuxMDT);
            }
            if (_bufferSetting.SettingInfo.MainSize % 512 == 0 &&
                _bufferSetting.SettingInfo.SpareSize % 16 == 0 &&
                _bufferSetting.SettingInfo.MainSize <= 2048)
            {
                result.Add(NANDEccBuilder.HammingSamsung);
            }
            foreach (NANDEccBuilder item in Enum.GetValues(typeof(NANDEccBuilder)))
            {
                if (_bufferSetting.containsECC(item))
                {
                    result.Add(item);
                }
            }
            return result;
        }

        /// <summary>
        /// Adds the image files chosen in the dialog. The external converter loads them if it is
        /// active; otherwise the form counts blocks per file, lays the files out and offers to
        /// rebuild the partition table.
        /// </summary>
        private void openImageFilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            openFileDialog.Title = "Open Image Files";
            openFileDialog.Multiselect = true;
            openFileDialog.FileName = "";
            openFileDialog.Filter = "All files (*.*)|*.*|Binary files (*.bin)|*.bin|Image files (*.img)|*.img|Image & Spare files (*.img)|*.img";

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // New images make earlier checksums stale, so OK will compute them again.
                _FileChecksumTreated = false;
                NANDFileFormat fileFormat = NANDFileFormat.Binary;
                bool alreadyAdd = false;

                // Filter 4 is the Image & Spare entry. Each .img needs a .spr beside it with the
                // same name, and one file that does not exist cancels the whole selection before
                // anything is added.
                if (openFileDialog.FilterIndex == 4)
                {
                    fileFormat = NANDFileFormat.HiLoImageSpare;
                    for (int i = 0; i < openFileDialog.FileNames.Length; i++)
                    {
                        string textFilepath = openFileDialog.FileNames[i].Replace(".img", ".spr");
                        if (File.Exists(textFilepath) == false)
                        {
                            System.Windows.Forms.MessageBox.Show(string.Format(Ipe300Common.Properties.Resources.NotFound, textFilepath), openFileDialog.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                    // Spare data is then forced on. If the box was off, setting Checked raises
                    // chbSpareArea_CheckedChanged, which recounts the images already in the list
                    // with the larger block length and rebuilds the partitions.
                    chbSpareArea.Checked = true;
                    chbSpareArea.Enabled = false;
                }
                else
                {
                    chbSpareArea.Enabled = true;
                }

                // Only the first selected file (FileName) goes to the converter, and its .bin test
                // decides whether readDataBin replaces the current method.
                if (NANDReassemble.UsingCustomNandConvert)
                {
                    if (openFileDialog.FileName.ToLower().EndsWith(".bin"))
                        _CustomNandConvertReadinimethod = NANDReassemble.CustomNandConvertDLLType.GetMethod("readDataBin");
                    if (_CustomNandConvertReadinimethod != null)
                    {
                        chbSpareArea.Checked = false;
                        chbSpareArea.Enabled = false;
                        // The converter receives the file, block length, buffer setting, both
                        // working lists, both grids and the count box, and fills them itself; its
                        // bool result is kept in alreadyAdd.
                        object result = _CustomNandConvertReadinimethod.Invoke
                            (
                                NANDReassemble.CustomNandConvertDLLInstance,
                                new object[]
                                {
                                    openFileDialog.FileName,
                                    _blockLength,
                                    _bufferSetting, 
                                     _imageFileInfoList,
                                    _partitionSettingList,
                                    dgvImageFileList, 
                                    dgvPartitionSetting,
                                    nbxPartitionCount
                                }
                            );
                        alreadyAdd = (bool)result;
                        // Images loaded by the converter may have partitions with no used blocks,
                        // so that warning is switched off.
                        _CheckUsedBlockCannotBeZero = false;
                        fileFormat = NANDFileFormat.CustomNand;
                    }

                }

                // fileFormat is CustomNand whenever the converter ran, so the normal path runs
                // only when it did not. addImageFile gives every new file StartBlock 0, and
                // relayout(0) then pushes each one past the files before it.
                if (!(alreadyAdd || (fileFormat == NANDFileFormat.CustomNand)))
                {
                    addImageFile(openFileDialog.FileNames, fileFormat);
                    relayout(0);
                    askPartitionTable();
                }
            }
        }

        /// <summary>
        /// Loads a partition table file, then shows and records its MD5. calculateMD5 runs even
        /// when loadPartitionTable returned early because the user declined the file.
        /// </summary>
        private void openPartitionDefineFilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            openFileDialog.Title = "Open Partition Table Files";
            openFileDialog.Multiselect = false;
            openFileDialog.FileName = "";
            openFileDialog.Filter = "All Supported Types|*.mbn;*.def;*.bin|Group Define file (*.def)|*.def|MBN file(*.mbn)|*.mbn|Binary file(*.bin)|*.bin";

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                loadPartitionTable(openFileDialog.FileName);
                calculateMD5(openFileDialog.FileName);
            }
        }

        /// <summary>
        /// Appends one entry per path, with StartBlock 0 and a used-block count rounded up to whole
        /// blocks; relayout must run afterwards to give each entry its own start. For a path that
        /// does not exist it shows an error and stops, keeping the entries already added for
        /// earlier paths.
        /// </summary>
        private void addImageFile(string[] fileNameList, NANDFileFormat fileFormat)
        {
            for (int i = 0; i < fileNameList.Length; i++)
            {
                if (File.Exists(fileNameList[i]) == false)
                {
                    System.Windows.Forms.MessageBox.Show(string.Format(Ipe300Common.Properties.Resources.NotFound, fileNameList[i]), Ipe300Common.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                FileInfo fileInfo = new FileInfo(fileNameList[i]);
                // Example: a 300000-byte file with 131072-byte blocks holds 2 full blocks plus a
                // remainder, so the count is 3.
                long blockCount = fileInfo.Length / _blockLength;
                if (fileInfo.Length % _blockLength != 0)
                    blockCount++;

                // The trailing-0xFF scan replaces the rounded count, leaving out empty blocks at
                // the end of the file.
                if (chbSkipLastEmptyBlock.Checked == true)
                    blockCount = checkFileEndAllFF(_blockLength, fileNameList[i]);

                NANDImageFileInfo nandImageFileInfo = new NANDImageFileInfo();
                nandImageFileInfo.StartBlock = 0;
                nandImageFileInfo.UsedBlock = (uint)blockCount;
                // A zero-length file gets UsedBlock 0, and EndBlock wraps to uint.MaxValue because
                // the cast is unchecked.
                nandImageFileInfo.EndBlock = (uint)(blockCount - 1);
                nandImageFileInfo.FileName = fileInfo.Name;
                nandImageFileInfo.Path = fileInfo.DirectoryName;
                nandImageFileInfo.Length = fileInfo.Length;
                nandImageFileInfo.Format = fileFormat;

                _imageFileInfoList.Add(nandImageFileInfo);
            }
        }

        /// <summary>
        /// Walks from index to the end of the list. Where a file overlaps the previous file's used
        /// blocks, its StartBlock is pushed just past them, and its EndBlock is stretched to cover
        /// its own used blocks. Starts never move earlier and EndBlock never shrinks. Example: a
        /// previous file at 0 with 4 used blocks covers 0–3, so a file starting at 2 moves to 4,
        /// and with 3 used blocks its EndBlock becomes at least 6. A list of one or no files is
        /// left as it is.
        /// </summary>
        private void relayout(int index)
        {
            if (_imageFileInfoList.Count <= 1)
                return;

            for (int i = index; i < _imageFileInfoList.Count; i++)
            {
                if (i - 1 >= 0)
                {
                    NANDImageFileInfo prev = _imageFileInfoList[i - 1];
                    if (prev.StartBlock + prev.UsedBlock - 1 >= _imageFileInfoList[i].StartBlock)
                    {
                        _imageFileInfoList[i].StartBlock = prev.StartBlock + prev.UsedBlock;
                    }
                }
                if (_imageFileInfoList[i].EndBlock < (_imageFileInfoList[i].StartBlock + _imageFileInfoList[i].UsedBlock - 1))
                    _imageFileInfoList[i].EndBlock = _imageFileInfoList[i].StartBlock + _imageFileInfoList[i].UsedBlock - 1;
            }
            dgvImageFileList.Refresh();
        }

        #region convert_mbnbin2DEF
        /// <summary>
        /// Writes a DEF copy of an MBN/BIN partition file to _mbnbin2def_tempfile and returns
        /// whether an end was reached. The copy holds the 16-byte header, then, for each kept
        /// 16-byte source record, the 4-byte bDefBlockCount value followed by the record's first 12
        /// bytes. Records whose first four bytes are all 0xFF are counted, and the loop stops after
        /// six of them. Records with only some leading bytes equal to 0xFF are dropped. Any
        /// exception is logged and the method returns false.
        /// </summary>
        private bool convert_mbn_bin_2DEF(string input_mbn_bin_filepath)
        {
            bool found_EOF = false;
            
            byte[] bDefBlockCount = new byte[4] { 0x01, 0x00, 0x00, 0x00 };
            //                        "GROUP DEFINE2" header
            byte[] bDefHeader = new byte[16] {  0x47, 0x52, 0x4F, 0x55, 0x50, 0x20, 0x44, 0x45, 0x46, 0x49, 0x4E, 0x45, 0x32, 0x00, 0x00, 0x00 };
            
            
            //                        [1-4], [5-8], [9-12], [13-16]
            byte[] tmp_bReadBlock = new byte[16];

            FileInfo f = new FileInfo(input_mbn_bin_filepath);
            FileInfo temp_def_file = new FileInfo(_mbnbin2def_tempfile);

            #region Delete OLD _mbnbin2def_tempfile
            // A leftover temp file is removed first. If that fails the user is told and the method
            // goes on, and the FileMode.Create open below truncates the file if it can be opened.
            if (File.Exists(_mbnbin2def_tempfile))
            {
                try {
                    File.Delete(_mbnbin2def_tempfile);
                }
                catch(Exception ex)
                {
                    //show messagebox
                    System.Windows.Forms.MessageBox.Show(Ipe300Common.Properties.Resources.CannotRemoveOldTempfile + _mbnbin2def_tempfile, Ipe300Common.Properties.Resources.Error);
                    LogManager.write(ex.Message);
                    LogManager.write("[SetupFileForm]: Conversion of [" + input_mbn_bin_filepath + "] to DEF failed: Cannot remove old temp file:" + _mbnbin2def_tempfile);
                }
            }
            #endregion

            try
            {
                if (!f.Exists)
                {
                    LogManager.write("[SetupFileForm]: Conversion of [" + input_mbn_bin_filepath + "] to DEF failed: source file path not exist.");

                    return false;
                }

                
                FileStream fs_src                   = new FileStream(input_mbn_bin_filepath, FileMode.Open);
                // The project folder is created if needed, so the DEF file can be opened in it.
                if (!Directory.Exists(temp_def_file.DirectoryName))
                    Directory.CreateDirectory(temp_def_file.DirectoryName);
               

                FileStream fs_tmp_def = new FileStream(_mbnbin2def_tempfile, FileMode.Create);

                fs_tmp_def.Write(bDefHeader, 0, bDefHeader.Length);

                int readCount = 0;
                int readCount2 = 0;
                do
                {
                    readCount = fs_src.Read(tmp_bReadBlock, 0, 16);
                    // Reads of 1 to 15 bytes match neither branch below and are dropped, without
                    // being written or counted.
                    if (readCount == 16)
                    {
                        // if [9-12] == 0 the partition block is not recognized.
                        // So skip them.
                        if (tmp_bReadBlock[8] == 0x00 &&
                            tmp_bReadBlock[9] == 0x00 &&
                            tmp_bReadBlock[10] == 0x00 &&
                            tmp_bReadBlock[11] == 0x00)
                        {
                            continue;
                        }
                        else if(tmp_bReadBlock[0] == 0xFF &&
                                tmp_bReadBlock[1] == 0xFF &&
                                tmp_bReadBlock[2] == 0xFF &&
                                tmp_bReadBlock[3] == 0xFF)
                        {
                            // found_EOF becomes true on the sixth such record, when readCount2
                            // already holds 5. The increment to 6 then ends the loop without
                            // writing a terminator.
                            if (readCount2 >= 5)
                            {
                                found_EOF = true;
                            }
                            readCount2++;
                            continue;
                        }
                        else if(  tmp_bReadBlock[0] != 0xFF &&
                                  tmp_bReadBlock[1] != 0xFF &&
                                  tmp_bReadBlock[2] != 0xFF &&
                                  tmp_bReadBlock[3] != 0xFF)
                        {
                            // The count value fills the first four bytes of each DEF record, so
                            // the source's first 12 bytes become the remaining twelve.
                            fs_tmp_def.Write(bDefBlockCount, 0, bDefBlockCount.Length);
                            fs_tmp_def.Write(tmp_bReadBlock, 0, 12);
                            continue;
                        }

                        

                    }
                    else if (readCount == 0)
                    {
                        // A read of 0 bytes means end of file. The all-0xFF record written here is
                        // the terminator at which loadPartitionTable stops.
                        for(int i=0; i < 16; i++)
                            tmp_bReadBlock[i] = 0xFF;
                        fs_tmp_def.Write(tmp_bReadBlock, 0, 16);
                        LogManager.write("[SetupFileForm]: Conversion of [" + input_mbn_bin_filepath + "] to DEF done successfully.");
                        found_EOF = true;

                        break;
                    }

                }while(readCount2 < 6);

                fs_src.Close();
                fs_tmp_def.Close();
                
            }
            catch (Exception ex)
            {
                List<string> messages = new List<string>();
                messages.Add("------------------------------");
                messages.Add("Convert [" + input_mbn_bin_filepath + "] to DEF file Failed\nException:\n");
                messages.Add(ex.Message);
                messages.Add(ex.StackTrace);
                messages.Add("------------------------------");
                LogManager.write(messages);
                found_EOF = false;
            }

            return found_EOF;
        }

        #endregion

        /// <summary>
        /// Replaces the partition list with the records of an MBN/BIN or DEF file, chosen by
        /// extension. Each record is 16 bytes holding four 32-bit values read in host byte order
        /// (little-endian on x86 and x64). A DEF file first has its 16-byte header compared with
        /// _bDefHeader, and the user may accept a mismatch. Reading stops at an all-0xFF record or
        /// at the end of the file. GoodBlock is set to 0, and the reserved-bad-block cells are
        /// recomputed afterwards.
        /// </summary>
        private void loadPartitionTable(string partitionFile)
        {
            bool isMBNBIN = false;
            if (partitionFile.ToLower().EndsWith(".mbn") ||
                partitionFile.ToLower().EndsWith(".bin"))
            {
                isMBNBIN = true;
            }

            byte[] bBlock = new byte[4];
            byte[] sBlock = new byte[4];
            byte[] sBlock2 = new byte[4];
            byte[] tBlock = new byte[4];
            byte[] mBlock = new byte[4];

            FileStream fs = new FileStream(partitionFile, FileMode.Open);

            long length = 0;

            if (isMBNBIN)
            {
                fs.Position = 0;
                length = fs.Length;
            }
            else
            {
                fs.Position = 0;

                byte[] bHeader = new byte[0x10];
                fs.Read(bHeader, 0, 0x10);
                if (bHeader.SequenceEqual(_bDefHeader) == false)
                {
                    DialogResult result = System.Windows.Forms.MessageBox.Show(Ipe300Common.Properties.Resources.DefHeaderIncorrect + "\n" + Ipe300Common.Properties.Resources.ContinueWithThisFile, "DEF File Format Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (result != DialogResult.Yes)
                    {
                        fs.Close();
                        return;
                    }
                }

                fs.Position = 16;
                length = fs.Length - 16;
            }

            //Check partition table
            if ((isMBNBIN && (length / 16 > nbxPartitionCount.Maximum)) ||
                ( !isMBNBIN && ((length - 16) / 16 > nbxPartitionCount.Maximum)))
            { 
                // For a DEF file the test above takes one more 16-byte record off before comparing
                // with the box's maximum of 64. So 65 DEF records after the header pass without a
                // warning, while 65 MBN records trigger it; answering Yes keeps the oversized
                // table.
                DialogResult result = System.Windows.Forms.MessageBox.Show(Ipe300Common.Properties.Resources.PartitionTableOverMaximum + "\n" + Ipe300Common.Properties.Resources.ContinueWithThisFile, Ipe300Common.Properties.Resources.PartitionTable, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (result != DialogResult.Yes)
                {
                    fs.Close();
                    return;
                }
            }

            int number = 1;
            _partitionSettingList.Clear();
            // Each pass consumes one 16-byte record; partition numbers run from 1 in file order.
            for (int i = 0; i < length; i += 16)
            {
                if (isMBNBIN)
                {   // mbn/bin: +0x00  PartitionStart
                    //          +0x04  PartitionEnd
                    //          +0x08  PartitionBlocks
                    //          +0x0C  Remark

                    fs.Read(bBlock, 0, bBlock.Length);
                    fs.Read(sBlock, 0, sBlock.Length);
                    fs.Read(sBlock2, 0, sBlock2.Length);
                    fs.Read(tBlock, 0, tBlock.Length);
                }
                else
                {   // def:  +0x00  TypePartition
                    //       +0x04  PartitionStart
                    //       +0x08  PartitionEnd
                    //       +0x0C  PartitionBlocks

                    fs.Read(mBlock, 0, mBlock.Length);
                    fs.Read(bBlock, 0, bBlock.Length);
                    fs.Read(sBlock, 0, sBlock.Length);
                    fs.Read(sBlock2, 0, sBlock2.Length);
                }

                // tBlock is never read for DEF files and mBlock never for MBN/BIN files, so the
                // unread one stays all zero. DEF partitions get RemarkBlock 0, and MBN/BIN
                // partitions get TypeBlock 0.
                uint start = BitConverter.ToUInt32(bBlock, 0);
                uint end = BitConverter.ToUInt32(sBlock, 0);
                uint usedBlock = BitConverter.ToUInt32(sBlock2, 0);
                uint r1Block = BitConverter.ToUInt32(tBlock, 0);
                uint typeBlock = BitConverter.ToUInt32(mBlock, 0);

                // Because the unread field is zero, this end test in effect needs all four fields
                // of the record to be 0xFFFFFFFF, in either format.
                if ((start == 0xffffffff) && (end == 0xffffffff) &&
                    (usedBlock == 0xffffffff) &&
                    ((typeBlock == 0xffffffff) || (r1Block == 0xffffffff)))
                {
                    break;
                }

                PartitionSetting partitionSetting = new PartitionSetting();
                partitionSetting.Number = number;
                partitionSetting.StartBlock = start;
                partitionSetting.EndBlock = end;
                partitionSetting.UsedBlock = usedBlock;
                partitionSetting.GoodBlock = 0;
                partitionSetting.RemarkBlock = r1Block;
                partitionSetting.TypeBlock = typeBlock;

                _partitionSettingList.Add(partitionSetting);

                number++;
            };

            fs.Close();

            // With the box set to the list's count, its ValueChanged handler does nothing. The
            // loop then fills the reserved column, passing row Number - 1 because numbers start at
            // 1.
            nbxPartitionCount.Value = _partitionSettingList.Count;
            dgvPartitionSetting.Refresh();
            foreach (PartitionSetting partitionSetting in _partitionSettingList)
            {
                dgvPartitionSetting_CellValueChanged(dgvPartitionSetting, new DataGridViewCellEventArgs(ReservedBadBlockColumn, (partitionSetting.Number - 1)));
            }
        }

        /// <summary>
        /// Rebuilds the partition list with one partition per image. Each copies its image's start
        /// and used blocks and ends just before the next image's start. The last partition ends at
        /// the device's final block. GoodBlock is 1 for a partition starting at block 0 and 0
        /// otherwise. Example: images at 0 with 3 used and at 3 with 5 used, on a 1024-block
        /// device, give 0–2 and 3–1023, with reserved bad blocks 0 and 1016. An empty image list
        /// leaves the table as it is, and more images than the box's maximum only shows an error.
        /// </summary>
        private void createPartitionTable()
        {
            if (_imageFileInfoList.Count == 0)
                return;
            if (_imageFileInfoList.Count > nbxPartitionCount.Maximum)
            {
                System.Windows.Forms.MessageBox.Show(Ipe300Common.Properties.Resources.PartitionTableOverMaximum, Ipe300Common.Properties.Resources.PartitionTable, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                _partitionSettingList.Clear();
                for (int i = 0; i < _imageFileInfoList.Count; i++)
                {
                    PartitionSetting partitionSetting = new PartitionSetting();
                    partitionSetting.Number = i + 1;
                    partitionSetting.StartBlock = _imageFileInfoList[i].StartBlock;
                    partitionSetting.UsedBlock = _imageFileInfoList[i].UsedBlock;
                    if (i != (_imageFileInfoList.Count - 1))
                        partitionSetting.EndBlock = _imageFileInfoList[i + 1].StartBlock - 1;

                    if (partitionSetting.StartBlock == 0)
                        partitionSetting.GoodBlock = 1;
                    else
                        partitionSetting.GoodBlock = 0;

                    _partitionSettingList.Add(partitionSetting);
                }
                // Set after the loop because the final partition has no following image to end
                // before.
                _partitionSettingList[_imageFileInfoList.Count - 1].EndBlock = (uint)(_bufferSetting.SettingInfo.DeviceBlocks - 1);

                nbxPartitionCount.Value = _partitionSettingList.Count;
                dgvPartitionSetting.Refresh();
                foreach (PartitionSetting partitionSetting in _partitionSettingList)
                {
                    dgvPartitionSetting_CellValueChanged(dgvPartitionSetting, new DataGridViewCellEventArgs(ReservedBadBlockColumn, (partitionSetting.Number - 1)));
                }
            }
        }

        /// <summary>
        /// After an edit, the row's EndBlock is set to start plus used minus one, or, for any row
        /// but the last, to one before the next row's start. The list is then laid out again from
        /// this row and the partitions are rebuilt. Example: rows at 0 with 4 used and at 10;
        /// changing the first start to 2 gives EndBlock 5 and then 9.
        /// </summary>
        private void dgvImageFileList_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            int rowIndex = e.RowIndex;
            _imageFileInfoList[rowIndex].EndBlock = _imageFileInfoList[rowIndex].StartBlock + _imageFileInfoList[rowIndex].UsedBlock - 1;
            if (rowIndex != (_imageFileInfoList.Count - 1))
                _imageFileInfoList[rowIndex].EndBlock = _imageFileInfoList[rowIndex + 1].StartBlock - 1;

            relayout(rowIndex);
            createPartitionTable();
        }

        /// <summary>
        /// Raised when typed text cannot be converted to the bound property's type, for example
        /// letters in the StartBlock column.
        /// </summary>
        private void dgvImageFileList_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            System.Windows.Forms.MessageBox.Show(Ipe300Common.Properties.Resources.ValueNotNumeric, Ipe300Common.Properties.Resources.ImageFile, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Does nothing; reserved-bad-block updates come from CellValueChanged instead.
        /// </summary>
        private void dgvPartitionSetting_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            int rowIndex = e.RowIndex;
        }

        /// <summary>
        /// Same handling as dgvImageFileList_DataError, shown under the partition table caption.
        /// </summary>
        private void dgvPartitionSetting_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            System.Windows.Forms.MessageBox.Show(Ipe300Common.Properties.Resources.ValueNotNumeric, Ipe300Common.Properties.Resources.PartitionTable, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Any changed cell recomputes its row's reserved-bad-block count. The bounds test matters
        /// because loadPartitionTable and createPartitionTable call this with row numbers of their
        /// own, which can exceed the grid's rows before the grid is bound.
        /// </summary>
        private void dgvPartitionSetting_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (_isdgvPartitionSettingHandlingCellValueChanged) return;
            
            if (e.RowIndex >= 0 && e.RowIndex < dgvPartitionSetting.RowCount)
            {
                calculateReservedBadBlock(e.RowIndex);
            }
        }

        /// <summary>
        /// A reserved count of 0, or an empty cell, is drawn in bold red. This happens whenever a
        /// partition's used blocks fill its whole range.
        /// </summary>
        private void dgvPartitionSetting_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // 檢查是否是 "ReservedBadBlock" 欄位 (索引為 5)
            if (e.ColumnIndex == ReservedBadBlockColumn && e.RowIndex >= 0)
            {
                // 從第六欄取得數值
                int value = Convert.ToInt32(dgvPartitionSetting.Rows[e.RowIndex].Cells[ReservedBadBlockColumn].Value ?? 0);

                // 如果數值為 0，則改變該行的字體樣式和顏色
                if (value == 0)
                {
                    e.CellStyle.Font = new Font(dgvPartitionSetting.Font, FontStyle.Bold);
                    e.CellStyle.ForeColor = Color.Red;
                }
                else
                {
                    // 恢復預設樣式
                    e.CellStyle.Font = dgvPartitionSetting.DefaultCellStyle.Font;
                    e.CellStyle.ForeColor = dgvPartitionSetting.DefaultCellStyle.ForeColor;
                }
            }
        }

        /// <summary>
        /// Recomputes the block length for the new spare choice, then recounts every image from its
        /// stored Length, keeping each start, and rebuilds the partition table.
        /// chbSkipLastEmptyBlock_CheckedChanged repeats the same sequence.
        /// </summary>
        private void chbSpareArea_CheckedChanged(object sender, EventArgs e)
        {
            if (chbSpareArea.Checked == false)
                _blockLength = (long)(_bufferSetting.SettingInfo.MainSizeInByte) * _bufferSetting.SettingInfo.BlockPages;
            else
            {
                if (_bufferSetting.SpareSizeOfSource == 0)
                    _blockLength = (long)_bufferSetting.SettingInfo.BlockLengthInByte;
                else
                    _blockLength = ((long)(_bufferSetting.SettingInfo.MainSizeInByte) + _bufferSetting.SpareSizeOfSource) * _bufferSetting.SettingInfo.BlockPages;
            }

            for (int i = 0; i < _imageFileInfoList.Count; i++)
            {
                // Example: a 270336-byte file is exactly 2 blocks of 135168 bytes with spare data,
                // but 3 blocks of 131072 bytes without it.
                uint blockCount = (uint)(_imageFileInfoList[i].Length / _blockLength);
                if ((_imageFileInfoList[i].Length % _blockLength) != 0)
                    blockCount++;

                if (chbSkipLastEmptyBlock.Checked == true)
                    blockCount = checkFileEndAllFF(_blockLength, _imageFileInfoList[i].FullPath);

                _imageFileInfoList[i].UsedBlock = blockCount;
                _imageFileInfoList[i].EndBlock = _imageFileInfoList[i].StartBlock + _imageFileInfoList[i].UsedBlock - 1;
            }
            dgvImageFileList.Refresh();
            createPartitionTable();
        }

        /// <summary>
        /// Choosing LinuxMDT or HammingSamsung rebuilds the ECC frame list, discarding frames
        /// edited earlier. Any other builder, including those added through containsECC, disables
        /// the settings button. When building fails, the button keeps its previous state.
        /// </summary>
        private void cmbEccBuilder_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch ((NANDEccBuilder)cmbEccBuilder.SelectedItem)
            {
                case NANDEccBuilder.None:
                    btnEccSetting.Enabled = false;
                    break;
                case NANDEccBuilder.LinuxMDT:
                    if (createLinuxMDTEccFraem())
                        btnEccSetting.Enabled = true;
                    break;
                case NANDEccBuilder.HammingSamsung:
                    if (createSamsungEccFrame())
                        btnEccSetting.Enabled = true;
                    break;
                default:
                    btnEccSetting.Enabled = false;
                    break;
            }
        }

        /// <summary>
        /// Adds one frame per 256-byte subpage, for example 8 frames for a 2048-byte main area. If
        /// the size does not divide by 256 it returns false without touching the list.
        /// </summary>
        private bool createLinuxMDTEccFraem()
        {
            if (_bufferSetting.SettingInfo.MainSize % 256 != 0)
                return false;
            int subPageCount = _bufferSetting.SettingInfo.MainSize / 256;

            _eccFrameItemList.Clear();
            for (int i = 0; i < subPageCount; i++)
                _eccFrameItemList.Add(new HammingLinuxMdtEccFrameItem(_bufferSetting.SettingInfo.MainSize, _bufferSetting.SettingInfo.SpareSize, i));
            return true;
        }

        /// <summary>
        /// Adds one frame per 512-byte subpage, for example 4 frames for a 2048-byte main area.
        /// Sizes that do not divide by 512, or are over 2048, return false and leave the list as it
        /// was.
        /// </summary>
        private bool createSamsungEccFrame()
        {
            if (_bufferSetting.SettingInfo.MainSize % 512 != 0)
                return false;
            if (_bufferSetting.SettingInfo.MainSize > 2048)
                return false;
            int subPageCount = _bufferSetting.SettingInfo.MainSize / 512;

            _eccFrameItemList.Clear();
            for (int i = 0; i < subPageCount; i++)
                _eccFrameItemList.Add(new HammingSamsungEccFrameItem(_bufferSetting.SettingInfo.MainSize, _bufferSetting.SettingInfo.SpareSize, i));
            return true;
        }

        /// <summary>
        /// Grows the list with blank partitions numbered on from the last one, or trims entries
        /// from the end. An unchanged count does nothing, so setting the box to the list's own
        /// count never alters the list. Example: going from 3 to 5 adds partitions 4 and 5 with
        /// default fields.
        /// </summary>
        private void nbxPartitionCount_ValueChanged(object sender, EventArgs e)
        {
            int newCount = int.Parse(nbxPartitionCount.Value.ToString());
            if (newCount == _partitionSettingList.Count)
                return;
            if (newCount > _partitionSettingList.Count)
            {
                for (int i = _partitionSettingList.Count; i < newCount; i++)
                {
                    PartitionSetting partitionSetting = new PartitionSetting();
                    partitionSetting.Number = i + 1;
                    _partitionSettingList.Add(partitionSetting);
                }
            }
            else if (newCount < _partitionSettingList.Count)
            {
                int removeCount = _partitionSettingList.Count - newCount;
                for (int i = 0; i < removeCount; i++)
                    _partitionSettingList.RemoveAt(_partitionSettingList.Count - 1);
            }
        }

        /// <summary>
        /// After confirmation, removes the single selected image, selects the row now at that index
        /// or else the new last row, and rebuilds the partitions. Removing the only image leaves
        /// the partition table unchanged, because createPartitionTable returns on an empty list.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (dgvImageFileList.RowCount == 0)
                return;
            
            if (dgvImageFileList.CurrentRow.Selected == false)
                return;
            
            if (dgvImageFileList.SelectedRows.Count != 1)
                return;

            if (System.Windows.Forms.MessageBox.Show(Ipe300Common.Properties.Resources.WantToDeleteItem, Ipe300Common.Properties.Resources.SetupFiles, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            int index = dgvImageFileList.CurrentRow.Index;
            _imageFileInfoList.RemoveAt(index);
            if (index < dgvImageFileList.RowCount)
                dgvImageFileList.Rows[index].Selected = true;
            else if (dgvImageFileList.RowCount > 0)
                dgvImageFileList.Rows[dgvImageFileList.RowCount - 1].Selected = true;
            dgvImageFileList.Refresh();
            createPartitionTable();
        }

        /// <summary>
        /// Clears both lists after confirmation; the bound grids follow through the BindingList
        /// change notifications.
        /// </summary>
        private void btnDeleteAll_Click(object sender, EventArgs e)
        {
            if (System.Windows.Forms.MessageBox.Show(Ipe300Common.Properties.Resources.WantToDeleteItem, Ipe300Common.Properties.Resources.SetupFiles, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            _imageFileInfoList.Clear();
            _partitionSettingList.Clear();
            dgvImageFileList.Refresh();
        }

        /// <summary>
        /// Moves the current image up one place and lays out again from the top. relayout only
        /// pushes starts later, so the moved file keeps its start. Example: A at 0 with 2 used and
        /// B at 2 with 3 used; after moving B up, B stays at 2–4 and A moves to 5–6.
        /// </summary>
        private void btnMoveUp_Click(object sender, EventArgs e)
        {
            if (dgvImageFileList.RowCount <= 0)
                return;
            if (dgvImageFileList.CurrentRow.Selected == false)
                return;

            int index = dgvImageFileList.CurrentRow.Index;
            if (index == 0)
                return;
            
            NANDImageFileInfo nandImageFileInfo = _imageFileInfoList[index];
            _imageFileInfoList.RemoveAt(index);
            _imageFileInfoList.Insert(index - 1, nandImageFileInfo);
            relayout(0);
            // Selecting a cell makes the moved item the current row, which is then selected as a
            // whole row.
            dgvImageFileList.Rows[index - 1].Cells[0].Selected = true;
            dgvImageFileList.CurrentRow.Selected = true;
            createPartitionTable();
        }

        /// <summary>
        /// Mirror of btnMoveUp_Click; the last row cannot move down.
        /// </summary>
        private void btnMoveDown_Click(object sender, EventArgs e)
        {
            if (dgvImageFileList.RowCount <= 0)
                return;
            if (dgvImageFileList.CurrentRow.Selected == false)
                return;

            int index = dgvImageFileList.CurrentRow.Index;
            if (index == (dgvImageFileList.RowCount - 1))
                return;

            NANDImageFileInfo nandImageFileInfo = _imageFileInfoList[index];
            _imageFileInfoList.RemoveAt(index);
            _imageFileInfoList.Insert(index + 1, nandImageFileInfo);

            relayout(0);
            dgvImageFileList.Rows[index + 1].Cells[0].Selected = true;
            dgvImageFileList.CurrentRow.Selected = true;
            createPartitionTable();
        }

        /// <summary>
        /// Opens EccFrameForm on the current frames; only on OK does the field take the dialog's
        /// EccFrameItemList.
        /// </summary>
        private void btnEccSetting_Click(object sender, EventArgs e)
        {
            EccFrameForm eccFrameForm = new EccFrameForm(EccBuilder, _eccFrameItemList, _bufferSetting.SettingInfo.SpareSize, _isLoadJobFile);
            if (eccFrameForm.ShowDialog() == DialogResult.OK)
                _eccFrameItemList = eccFrameForm.EccFrameItemList;
        }

        /// <summary>
        /// A failed validation keeps the form open. If checksums are not done yet, the pass runs
        /// modally through the checksum button's handler, and OK goes on even if that pass was
        /// cancelled. The first image's full path is stored as the user data path before the dialog
        /// closes with OK.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {

            if (checkParitionSetting() == false)
                return;

            if (_FileChecksumTreated == false)
            {                
               btnCalculateFileChecksum.PerformClick();
            }

            if (_imageFileInfoList.Count != 0)
                RunTimeInfo.writeProgramSetting("DataInfo", "UserDataPath", _imageFileInfoList[0].FullPath);

            DialogResult = DialogResult.OK; 
        }

        /// <summary>
        /// Checks the partition list in a fixed order and stops at the first failure with a
        /// warning. Starts must not decrease and must not exceed the device block count, each start
        /// must come after the previous end, and no end may come before its start. Used and good
        /// blocks must fit the range, good blocks must not exceed used blocks, and every end must
        /// be below the device block count. A used count of zero only warns, when
        /// _CheckUsedBlockCannotBeZero is set, and does not fail.
        /// </summary>
        private bool checkParitionSetting()
        {
            string message = string.Empty;

            BindingList<PartitionSetting> list = _partitionSettingList;
            PartitionSetting prevPartitionSetting = null;
            PartitionSetting partitionSetting = null;

            //Start Block (previous <= current)
            for (int i = 1; i < list.Count; i++)
            {
                prevPartitionSetting = list[i - 1];
                partitionSetting = list[i];
                if (partitionSetting.StartBlock < prevPartitionSetting.StartBlock)
                {
                    message = string.Format(Ipe300Common.Properties.Resources.Part0StartGreaterPart1Start, partitionSetting.Number, prevPartitionSetting.Number);
                    System.Windows.Forms.MessageBox.Show(message, Ipe300Common.Properties.Resources.PartitionSetting, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }
            //Start Block (less than device blocks)
            for (int i = 0; i < list.Count; i++)
            {
                // This test uses >, so a start equal to the device block count passes here; the
                // last loop still rejects any end at or past that count.
                if (list[i].StartBlock > _bufferSetting.getDeviceBlocks())
                {
                    message = string.Format(Ipe300Common.Properties.Resources.PartStartOverDeviceBlock, list[i].Number);
                    System.Windows.Forms.MessageBox.Show(message, Ipe300Common.Properties.Resources.PartitionSetting, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }

            //End Block (previous < current)
            for (int i = 1; i < list.Count; i++)
            {
                prevPartitionSetting = list[i - 1];
                partitionSetting = list[i];
                if (partitionSetting.StartBlock <= prevPartitionSetting.EndBlock)
                {
                    message = string.Format(Ipe300Common.Properties.Resources.Part0StartGreaterPart1End, partitionSetting.Number, prevPartitionSetting.Number);
                    System.Windows.Forms.MessageBox.Show(message, Ipe300Common.Properties.Resources.PartitionSetting, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }
            //End Block (End Block must greater than Start Block)
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].EndBlock < list[i].StartBlock)
                {
                    message = string.Format(Ipe300Common.Properties.Resources.PartEndGreaterStart, list[i].Number);
                    System.Windows.Forms.MessageBox.Show(message, Ipe300Common.Properties.Resources.PartitionSetting, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }

            for (int i = 0; i < list.Count; i++)
            {
                // This cannot wrap, because the loop above has already ensured EndBlock >=
                // StartBlock. Example: a range of 10–19 gives 10, so 12 used blocks fail the next
                // test.
                uint length = list[i].EndBlock - list[i].StartBlock + 1;
                if (list[i].UsedBlock > length)
                {
                    message = string.Format(Ipe300Common.Properties.Resources.PartUsedOverBlockLength, list[i].Number);
                    System.Windows.Forms.MessageBox.Show(message, Ipe300Common.Properties.Resources.PartitionSetting, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                if ((list[i].UsedBlock == 0) && _CheckUsedBlockCannotBeZero)
                {
                    message = string.Format(Ipe300Common.Properties.Resources.MinimumUsedBlock, list[i].Number);
                    System.Windows.Forms.MessageBox.Show(message, Ipe300Common.Properties.Resources.PartitionSetting, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                if (list[i].GoodBlock > length)
                {
                    message = string.Format(Ipe300Common.Properties.Resources.PartRequiredGoodOverBlockLength, list[i].Number);
                    System.Windows.Forms.MessageBox.Show(message, Ipe300Common.Properties.Resources.PartitionSetting, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                if (list[i].GoodBlock > list[i].UsedBlock)
                {
                    message = string.Format(Ipe300Common.Properties.Resources.PartRequiredGoodMoreUsedBlock, list[i].Number);
                    System.Windows.Forms.MessageBox.Show(message, Ipe300Common.Properties.Resources.PartitionSetting, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }

            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].EndBlock >= _bufferSetting.getDeviceBlocks())
                {
                    message = string.Format(Ipe300Common.Properties.Resources.PartEndOverDeviceBlock, list[i].Number);
                    System.Windows.Forms.MessageBox.Show(message, Ipe300Common.Properties.Resources.PartitionSetting, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// KeyPreview is on, so Escape closes the form from any focused control, and a modal form
        /// closed this way returns Cancel.
        /// </summary>
        private void SetupFilesForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                Close();
        }

        /// <summary>
        /// Runs calculatechecksum through SimpleProgressForm, which hands it a BackgroundWorker for
        /// progress. Only an OK result widens the hash columns and marks the checksums as done.
        /// </summary>
        private void btnCalculateFileChecksum_Click(object sender, EventArgs e)
        {
            SimpleProgressForm progressForm = new SimpleProgressForm("File Checksum", "Calculating File Checksums...");
            progressForm.onProgressDoingWork += new Action<BackgroundWorker>(calculatechecksum);
            DialogResult result = progressForm.ShowDialog();
            if (result == DialogResult.OK)
            {
                dgvImageFileList.AllowUserToResizeColumns = true;
                dgvImageFileList.AllowUserToOrderColumns = true;
                dgvImageFileList.MultiSelect = true;
                dgvImageFileList.Columns["MD5DataGridViewTextBoxColumn"].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                dgvImageFileList.Columns["SHA256DataGridViewTextBoxColumn"].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                dgvImageFileList.Update();
                dgvImageFileList.Refresh();
                _FileChecksumTreated = true;
            }
        }

        /// <summary>
        /// For each image, streams the file in 1 MiB chunks into a simple checksum, CRC16/CRC32,
        /// MD5 and SHA-256, then stores the formatted results on the image entry. If any listed
        /// file does not exist, it returns before computing anything. An exception logs its message
        /// and stops the remaining files; entries already processed keep their results.
        /// </summary>
        public void calculatechecksum(BackgroundWorker worker)
        {
            bool forceStop = false;
            try
            {
                if (_imageFileInfoList.Count > 0)
                {
                    foreach (NANDImageFileInfo item in _imageFileInfoList)
                    {
                        if (File.Exists(item.FullPath) == false)
                            return;
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.write("Exception: during checking FilePaths for doing checksums");
                ErrorManager.write(ex);
                return;
            }

            bool last_block = false;
            FileStream fs;

            ChecksumCalculator checksumCalculator = new ChecksumCalculator();
            CRCCalculator crcCalculator = new CRCCalculator();

            byte[] buffer;

            const int bufferSize = 1024 * 1024;
            int progress = 0, totalProgress = 0, currentProgress = 0;
            for (int fileIndex = 0; fileIndex < _imageFileInfoList.Count; fileIndex++)
            {
                MD5 md5 = new MD5CryptoServiceProvider();
                SHA256 sha256 = new SHA256CryptoServiceProvider();

                checksumCalculator.reset();
                crcCalculator.reset();

                // The file is opened read-only with FileShare.Read, so it can be hashed while
                // another reader has it open.
                fs = new FileStream(_imageFileInfoList[fileIndex].FullPath, FileMode.Open, FileAccess.Read, FileShare.Read);

                try
                {
                    long length = fs.Length;
                    long done = 0;
                    // forceStop is only set after this loop, so the loop ends when a read returns
                    // no bytes, one read after the last chunk.
                    while (length > 0 || (forceStop == false))
                    {
                        if (length > bufferSize)
                            last_block = false;
                        else
                            last_block = true;

                        // The remaining byte count sets the size of the final read, so that chunk
                        // is the one that completes the hashes.
                        int next_read = (false == last_block ? bufferSize : (int)(length));

                        buffer = new byte[next_read];
                        int rByte = fs.Read(buffer, 0, next_read);

                        if (rByte == 0)
                        {
                            break;
                        }

                        length -= rByte;
                        done += rByte;

                        if(last_block)
                            Console.WriteLine("last block[" + fileIndex +"]: after read: Length_Remain=" + length);

                        if (rByte != 0)
                        {
                            checksumCalculator.calculateChecksum(buffer);
                            crcCalculator.calculateCRC(buffer,  int.MaxValue );

                            // The last chunk goes through TransformFinalBlock, which must happen
                            // before Hash can be read below.
                            if (!last_block)
                            {
                                //FileIntegrityCheck
                                md5.TransformBlock(buffer, 0, rByte, buffer, 0);
                                sha256.TransformBlock(buffer, 0, rByte, buffer, 0);
                            }
                            else
                            {
                                //FileIntegrityCheck
                                md5.TransformFinalBlock(buffer, 0, next_read);
                                sha256.TransformFinalBlock(buffer, 0, next_read);
                            }
                        }


                        // Each file adds up to 100 divided by the file count percent. Example:
                        // with 2 files, halfway through the second gives 50 + 25 = 75; with 3
                        // files, integer division caps each file at 33, so the bar ends at 99.
                        currentProgress = (int)((done * 100) / fs.Length / _imageFileInfoList.Count);
                        progress = currentProgress + totalProgress;
                        worker.ReportProgress(progress, " Calculating " + Path.GetFileName(_imageFileInfoList[fileIndex].FullPath));
                    }
                    totalProgress += currentProgress;

                    // Results are written only after the whole file has been read.
                    _imageFileInfoList[fileIndex].Checksum = Utility.getChecksumStringbyLength(checksumCalculator.Checksum, 8);
                    _imageFileInfoList[fileIndex].CRC16_32 = Utility.getChecksumStringbyLength(crcCalculator.CRC16, 4) + " / " + Utility.getChecksumStringbyLength(crcCalculator.CRC32, 8);

                    //FileIntegrityCheck
                    _imageFileInfoList[fileIndex].MD5 = Utility.ByteArrayToHexString(md5.Hash);
                    _imageFileInfoList[fileIndex].SHA256 = Utility.ByteArrayToHexString(sha256.Hash);

                    fs.Close();
                }
                catch (Exception ex)
                {
                    LogManager.write(ex.Message);
                    forceStop = true;
                    
                }
                finally
                {
                    if (fs != null) fs.Close();
                }
                if(forceStop == true)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Button and menu item share one handler.
        /// </summary>
        private void btnOpenPartitionDefineFiles_Click(object sender, EventArgs e)
        {
            openPartitionDefineFilesToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// SaveFileDialog.OpenFile creates or empties the chosen file and the stream is closed at
        /// once, so savePartitionTable can open it with FileMode.Open and start from an empty file.
        /// </summary>
        private void btnSavePartitionTable_Click(object sender, EventArgs e)
        {
            saveFileDialog.Title = "Save Partition Table";

            saveFileDialog.FileName = "";
            saveFileDialog.Filter = "MBN file(*.mbn)|*.mbn|Binary file(*.bin)|*.bin|Group Define file (*.def)|*.def";
            saveFileDialog.RestoreDirectory = true;
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                Stream stream;
                if ((stream = saveFileDialog.OpenFile()) != null)
                {
                    stream.Close();
                }

                savePartitionTable(saveFileDialog.FileName);
            }
        }

        /// <summary>
        /// Writes the partition list in the format chosen by extension, with each field as a 32-bit
        /// value in host byte order. MBN/BIN records go at (Number - 1) × 16 as start, end, used
        /// and remark. DEF files get the header at offset 0, then records at Number × 16 as type,
        /// start, end and used, followed by a 16-byte 0xFF terminator. Example: three DEF
        /// partitions fill bytes 16–63 and the terminator fills 64–79. Errors go to
        /// OnMessageBoxShowed.
        /// </summary>
        private void savePartitionTable(string partitionFile)
        {
            bool isMBNBIN = false;
            if (partitionFile.ToLower().EndsWith(".mbn") ||
                partitionFile.ToLower().EndsWith(".bin"))
            {
                isMBNBIN = true;
            }
            int number = 1;

            byte[] bBlock = new byte[4];
            byte[] sBlock = new byte[4];
            byte[] sBlock2 = new byte[4];
            byte[] tBlock = new byte[4];
            byte[] mBlock = new byte[4];

            FileStream fs = new FileStream(partitionFile, FileMode.Open,FileAccess.ReadWrite);

            long length = 0;

            length = _partitionSettingList.Count;
            try
            {
                for (int i = 0; i < length; i++)
                {
                    if (isMBNBIN)
                    {   // mbn/bin: +0x00  PartitionStart
                        //          +0x04  PartitionEnd
                        //          +0x08  PartitionBlocks
                        //          +0x0C  Remark

                        number = _partitionSettingList[i].Number;
                        bBlock = BitConverter.GetBytes(_partitionSettingList[i].StartBlock);
                        sBlock = BitConverter.GetBytes(_partitionSettingList[i].EndBlock);
                        sBlock2 = BitConverter.GetBytes(_partitionSettingList[i].UsedBlock);
                        tBlock = BitConverter.GetBytes(_partitionSettingList[i].RemarkBlock);

                        fs.Position = (number - 1) * 16;
                        fs.Write(bBlock, 0, bBlock.Length);
                        fs.Write(sBlock, 0, sBlock.Length);
                        fs.Write(sBlock2, 0, sBlock2.Length);
                        fs.Write(tBlock, 0, tBlock.Length);                        
                    }
                    else
                    {   // def:  +0x00  TypePartition
                        //       +0x04  PartitionStart
                        //       +0x08  PartitionEnd
                        //       +0x0C  PartitionBlocks
                       
                        fs.Position = 0;
                        // The header is written again on every pass, always the same bytes at
                        // offset 0.
                        fs.Write(_bDefHeader, 0, _bDefHeader.Length);

                        number = _partitionSettingList[i].Number;
                        fs.Position = number * 16;
                        mBlock = BitConverter.GetBytes(_partitionSettingList[i].TypeBlock);
                        bBlock = BitConverter.GetBytes(_partitionSettingList[i].StartBlock);
                        sBlock = BitConverter.GetBytes(_partitionSettingList[i].EndBlock);
                        sBlock2 = BitConverter.GetBytes(_partitionSettingList[i].UsedBlock);

                        fs.Write(mBlock, 0, mBlock.Length);
                        fs.Write(bBlock, 0, bBlock.Length);
                        fs.Write(sBlock, 0, sBlock.Length);
                        fs.Write(sBlock2, 0, sBlock2.Length);

                    }
                }
                if(!isMBNBIN)
                {
                    // Written at the stream position right after the last record written, which
                    // follows the highest-numbered record while Numbers run from 1 to n in list
                    // order; MBN/BIN files get no terminator here.
                    byte[] mBlock3 = { 0xff ,0xff ,0xff ,0xff ,0xff ,0xff ,0xff ,0xff,0xff ,0xff ,0xff ,0xff ,0xff ,0xff ,0xff ,0xff};
                    fs.Write(mBlock3, 0, 16);
                }


            }
            catch (Exception ex)
            {
                if (OnMessageBoxShowed != null) OnMessageBoxShowed(Ipe300Common.Properties.Resources.CreateFileError + ex.ToString());
                
            }
            finally
            {
                if (fs != null) fs.Close();
            }
        }

        /// <summary>
        /// Button and menu item share one handler.
        /// </summary>
        private void btnOpenImageFiles_Click(object sender, EventArgs e)
        {
            openImageFilesToolStripMenuItem_Click(sender, e);
        }

        private void savePartitionDefineFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            btnSavePartitionTable_Click(sender, e);
        }


        /// <summary>
        /// Decides, after new images are added, whether to rebuild the partition table. It always
        /// rebuilds when the grid has no rows. Otherwise it follows the user's stored answer, or
        /// asks, with a second question that stops further asking.
        /// </summary>
        private void askPartitionTable()
        {
            if (dgvPartitionSetting.RowCount == 0)
                createPartitionTable();
            else if (_askPartitionTable == false)
            {
                if (_createPartitionTable == true)
                   createPartitionTable();
                
            }
            else
            {
                if (System.Windows.Forms.MessageBox.Show(Ipe300Common.Properties.Resources.CheckPartitionTable, Ipe300Common.Properties.Resources.PartitionTable, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                {
                    createPartitionTable();
                    _createPartitionTable = true;
                }
                else
                    _createPartitionTable = false;

                if (System.Windows.Forms.MessageBox.Show(Ipe300Common.Properties.Resources.ContinueApplyThisSetting, Ipe300Common.Properties.Resources.PartitionTable, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    _askPartitionTable = false;
            }
        }

        /// <summary>
        /// Same recount as chbSpareArea_CheckedChanged, with the trailing-empty-block scan applied
        /// when the box is checked.
        /// </summary>
        private void chbSkipLastEmptyBlock_CheckedChanged(object sender, EventArgs e)
        {   
            if (chbSpareArea.Checked == false)
                this._blockLength = (long)(_bufferSetting.SettingInfo.MainSizeInByte) * _bufferSetting.SettingInfo.BlockPages;
            else
            {
                if (this._bufferSetting.SpareSizeOfSource == 0)
                    this._blockLength = (long)this._bufferSetting.SettingInfo.BlockLengthInByte;
                else
                    this._blockLength = ((long)(this._bufferSetting.SettingInfo.MainSizeInByte) + this._bufferSetting.SpareSizeOfSource) * this._bufferSetting.SettingInfo.BlockPages;
            }

            for (int i = 0; i < _imageFileInfoList.Count; i++)
            {
                uint blockCount = (uint)(_imageFileInfoList[i].Length / _blockLength);
                if ((_imageFileInfoList[i].Length % _blockLength) != 0)
                    blockCount++;

                if (chbSkipLastEmptyBlock.Checked == true)
                    blockCount = checkFileEndAllFF(_blockLength, _imageFileInfoList[i].FullPath);

                _imageFileInfoList[i].UsedBlock = blockCount;
                _imageFileInfoList[i].EndBlock = _imageFileInfoList[i].StartBlock + _imageFileInfoList[i].UsedBlock - 1;
            }
            dgvImageFileList.Refresh();
            createPartitionTable();
        }
        
        /// <summary>
        /// Returns the file's block count, leaving out trailing blocks made only of 0xFF bytes. It
        /// scans from the last block backwards and stops at the first block holding other data.
        /// Example: five blocks whose last two are all 0xFF give 3, and a file of nothing but 0xFF
        /// bytes gives 0. A short final block is judged only by the bytes actually read. On an
        /// exception the count reached so far is returned.
        /// </summary>
        private UInt32 checkFileEndAllFF(long blockSize, String FullPath)
        {
            FileStream fs = new FileStream(FullPath, System.IO.FileMode.Open,System.IO.FileAccess.Read);
            long fileLength  = fs.Length;
            UInt32 effective_size = 0;

            bool all_FF = true;

            try
            {
                int block_count            = (int)Math.Ceiling((double)fileLength / (double)blockSize);
                effective_size             = (UInt32)block_count;
                int block_index = block_count - 1;
                while(block_index >= 0)
                {
                    long rangeToRead = block_index * blockSize;
                    fs.Seek(rangeToRead, System.IO.SeekOrigin.Begin);
                    byte[] buffer = new byte[blockSize];
                    int bytesRead = fs.Read(buffer, 0, buffer.Length);

                    all_FF = true;

                    for (int i = bytesRead - 1; i >= 0; i--)
                    {
                        if (buffer[i] != 0xff)
                        {
                            all_FF = false;
                            break;
                        }
                    }

                    if (all_FF)
                        effective_size = (uint)(block_index);
                    else
                    {
                        break;
                    }
                    block_index--;
                }
            }
            catch (Exception ex)
            {
                LogManager.write(ex.Message);
                ErrorManager.write(ex);
            }
            finally
            {
                fs.Close();
            }

            return effective_size;
        }


        /// <summary>
        /// Hashes the whole partition file with MD5, stores the lowercase hex without dashes in the
        /// shared checksum results, shows it in the label and logs it; a failure is only logged.
        /// </summary>
        private void calculateMD5(string path)
        {
            MD5 MD5 = System.Security.Cryptography.MD5.Create();
            FileStream MBNfile = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
            string textMD5 = "Partition MD5 : ";

            try
            {
                byte[] checksum = MD5.ComputeHash(MBNfile);
                string result = BitConverter.ToString(checksum).Replace("-", String.Empty).ToLower();

                RunTimeInfo.ChecksumResults.NANDPartitionFile.MD5 = result;
                lblPartitionMD5.Text = textMD5 + result;
                lblPartitionMD5.Visible = true;

                LogManager.write(string.Format("\t\t{0} : {1}", "Partition File", path));
                LogManager.write(string.Format("\t\t{0}{1}", textMD5, result));

            }
            catch (Exception e)
            {
                LogManager.write(e.Message);

            }
            finally
            {
                if (MBNfile != null)
                {
                    MBNfile.Close();
                }
            }
        }

        // 計算保留壞區塊
        private void calculateReservedBadBlock(int rowIndex)
        {
            // The reserved count is the range length minus the used blocks, read from and written
            // to grid cells by column index; the written column is bound to ReservedBadBlock.
            // Empty cells count as 0. Example: 3–1023 with 5 used blocks gives 1016.
            try
            {
                // 防止遞迴觸發 CellValueChanged 事件
                _isdgvPartitionSettingHandlingCellValueChanged = true;

                int startBlock = Convert.ToInt32(dgvPartitionSetting.Rows[rowIndex].Cells[StartBlockColumn].Value ?? 0);  // 起始區塊
                int endBlock = Convert.ToInt32(dgvPartitionSetting.Rows[rowIndex].Cells[EndBlockColumn].Value ?? 0);    // 結束區塊
                int usedBlock = Convert.ToInt32(dgvPartitionSetting.Rows[rowIndex].Cells[UsedBlockColumn].Value ?? 0);    // 使用區塊
                int reservedBadBlock = (endBlock - startBlock + 1 - usedBlock);
                // Used blocks beyond the range would give a negative count, so 0 is shown instead.
                if (reservedBadBlock < 0) reservedBadBlock = 0;

                dgvPartitionSetting.Rows[rowIndex].Cells[ReservedBadBlockColumn].Value = reservedBadBlock;
            }
            catch (Exception ex)
            {
                // Conversion errors, such as a cell value too large for int, are reported for this
                // row only and do not stop other rows.
                MessageBox.Show(string.Format("Error calculating row {0}: {1}", rowIndex + 1, ex.Message));
            }
            finally
            {
                // 恢復事件觸發
                _isdgvPartitionSettingHandlingCellValueChanged = false;
            }
            
        }

        /// <summary>
        /// Disposes the designer components, which include both BindingSources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: two grids with fixed, non-generated columns bound through
        /// BindingSources typed to PartitionSetting and NANDImageFileInfo, the partition-count box
        /// capped at 64, and the option, file and menu controls. Most event handlers are attached
        /// here, while chbSpareArea.CheckedChanged and cmbEccBuilder.SelectedIndexChanged are
        /// attached later in the constructor. In the image grid, StartBlock, Number and GoodBlock
        /// are the editable columns. In the partition grid, Number and ReservedBadBlock are
        /// read-only.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NANDSetupFilesForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.pnlLayout = new System.Windows.Forms.TableLayoutPanel();
            this.dgvPartitionSetting = new System.Windows.Forms.DataGridView();
            this.pnlPartitionCount = new System.Windows.Forms.TableLayoutPanel();
            this.btnOpenPartitionDefineFiles = new System.Windows.Forms.Button();
            this.btnSavePartitionTable = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.nbxPartitionCount = new System.Windows.Forms.NumericUpDown();
            this.lblPartitionMD5 = new System.Windows.Forms.Label();
            this.pnlBottom = new System.Windows.Forms.TableLayoutPanel();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlImageList = new System.Windows.Forms.TableLayoutPanel();
            this.pnlImageFunction = new System.Windows.Forms.TableLayoutPanel();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnDeleteAll = new System.Windows.Forms.Button();
            this.btnMoveUp = new System.Windows.Forms.Button();
            this.btnMoveDown = new System.Windows.Forms.Button();
            this.btnCalculateFileChecksum = new System.Windows.Forms.Button();
            this.dgvImageFileList = new System.Windows.Forms.DataGridView();
            this.label2 = new System.Windows.Forms.Label();
            this.pnlEccBuilder = new System.Windows.Forms.TableLayoutPanel();
            this.chbSkipLastEmptyBlock = new System.Windows.Forms.CheckBox();
            this.btnEccSetting = new System.Windows.Forms.Button();
            this.cmbEccBuilder = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.chbSpareArea = new System.Windows.Forms.CheckBox();
            this.btnOpenImageFiles = new System.Windows.Forms.Button();
            this.labelDataSwap = new System.Windows.Forms.Label();
            this.cmbDataSwap = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.setupFileMenuStrip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openImageFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openPartitionDefineFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.savePartitionDefineFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.numberDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.startBlockDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.endBlockDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.usedBlockDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.goodBlockDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.reservedBadBlockDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.partitionSettingBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.imageFileInfoBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.startBlockDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.usedBlockDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.endBlockDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.fileNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lengthDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pathDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.formatDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.numberDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.goodBlockDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.fullPathDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ChecksumDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CRC16_32DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MD5DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SHA256DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPartitionSetting)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.partitionSettingBindingSource)).BeginInit();
            this.pnlPartitionCount.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbxPartitionCount)).BeginInit();
            this.pnlBottom.SuspendLayout();
            this.pnlImageList.SuspendLayout();
            this.pnlImageFunction.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvImageFileList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageFileInfoBindingSource)).BeginInit();
            this.pnlEccBuilder.SuspendLayout();
            this.setupFileMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlLayout
            // 
            this.pnlLayout.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pnlLayout, "pnlLayout");
            this.pnlLayout.Controls.Add(this.dgvPartitionSetting, 0, 6);
            this.pnlLayout.Controls.Add(this.pnlPartitionCount, 0, 5);
            this.pnlLayout.Controls.Add(this.pnlBottom, 0, 7);
            this.pnlLayout.Controls.Add(this.pnlImageList, 0, 2);
            this.pnlLayout.Controls.Add(this.label2, 0, 0);
            this.pnlLayout.Controls.Add(this.pnlEccBuilder, 0, 1);
            this.pnlLayout.Controls.Add(this.label3, 0, 4);
            this.pnlLayout.Name = "pnlLayout";
            // 
            // dgvPartitionSetting
            // 
            this.dgvPartitionSetting.AllowUserToAddRows = false;
            this.dgvPartitionSetting.AllowUserToDeleteRows = false;
            this.dgvPartitionSetting.AllowUserToResizeColumns = false;
            this.dgvPartitionSetting.AllowUserToResizeRows = false;
            this.dgvPartitionSetting.AutoGenerateColumns = false;
            this.dgvPartitionSetting.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this.dgvPartitionSetting.BackgroundColor = System.Drawing.Color.FromArgb(242, 242, 242);
            this.dgvPartitionSetting.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Arial", 11.25F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.FromArgb(112, 113, 112);
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvPartitionSetting.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.dgvPartitionSetting, "dgvPartitionSetting");
            this.dgvPartitionSetting.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvPartitionSetting.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.numberDataGridViewTextBoxColumn1,
            this.startBlockDataGridViewTextBoxColumn1,
            this.endBlockDataGridViewTextBoxColumn1,
            this.usedBlockDataGridViewTextBoxColumn1,
            this.goodBlockDataGridViewTextBoxColumn1,
            this.reservedBadBlockDataGridViewTextBoxColumn1});
            this.dgvPartitionSetting.DataSource = this.partitionSettingBindingSource;
            this.dgvPartitionSetting.MultiSelect = false;
            this.dgvPartitionSetting.Name = "dgvPartitionSetting";
            this.dgvPartitionSetting.RowHeadersVisible = false;
            this.dgvPartitionSetting.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.dgvPartitionSetting.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvPartitionSetting.RowTemplate.Height = 24;
            this.dgvPartitionSetting.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvPartitionSetting_CellEndEdit);
            this.dgvPartitionSetting.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvPartitionSetting_CellFormatting);
            this.dgvPartitionSetting.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvPartitionSetting_CellValueChanged);
            this.dgvPartitionSetting.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgvPartitionSetting_DataError);
            // 
            // pnlPartitionCount
            // 
            resources.ApplyResources(this.pnlPartitionCount, "pnlPartitionCount");
            this.pnlPartitionCount.Controls.Add(this.btnOpenPartitionDefineFiles, 0, 0);
            this.pnlPartitionCount.Controls.Add(this.btnSavePartitionTable, 1, 0);
            this.pnlPartitionCount.Controls.Add(this.label4, 2, 0);
            this.pnlPartitionCount.Controls.Add(this.nbxPartitionCount, 3, 0);
            this.pnlPartitionCount.Controls.Add(this.lblPartitionMD5, 4, 0);
            this.pnlPartitionCount.Name = "pnlPartitionCount";
            // 
            // btnOpenPartitionDefineFiles
            // 
            resources.ApplyResources(this.btnOpenPartitionDefineFiles, "btnOpenPartitionDefineFiles");
            this.btnOpenPartitionDefineFiles.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.btnOpenPartitionDefineFiles.Name = "btnOpenPartitionDefineFiles";
            this.btnOpenPartitionDefineFiles.UseVisualStyleBackColor = true;
            this.btnOpenPartitionDefineFiles.Click += new System.EventHandler(this.btnOpenPartitionDefineFiles_Click);
            // 
            // btnSavePartitionTable
            // 
            resources.ApplyResources(this.btnSavePartitionTable, "btnSavePartitionTable");
            this.btnSavePartitionTable.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.btnSavePartitionTable.Name = "btnSavePartitionTable";
            this.btnSavePartitionTable.UseVisualStyleBackColor = true;
            this.btnSavePartitionTable.Click += new System.EventHandler(this.btnSavePartitionTable_Click);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.label4.Name = "label4";
            // 
            // nbxPartitionCount
            // 
            resources.ApplyResources(this.nbxPartitionCount, "nbxPartitionCount");
            this.nbxPartitionCount.ForeColor = System.Drawing.Color.FromArgb(3, 110, 180);
            this.nbxPartitionCount.Maximum = new decimal(new int[] { 64, 0, 0, 0 });
            this.nbxPartitionCount.Name = "nbxPartitionCount";
            this.nbxPartitionCount.ValueChanged += new System.EventHandler(this.nbxPartitionCount_ValueChanged);
            // 
            // lblPartitionMD5
            // 
            resources.ApplyResources(this.lblPartitionMD5, "lblPartitionMD5");
            this.lblPartitionMD5.ForeColor = System.Drawing.Color.Black;
            this.lblPartitionMD5.Name = "lblPartitionMD5";
            // 
            // pnlBottom
            // 
            this.pnlBottom.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pnlBottom, "pnlBottom");
            this.pnlBottom.Controls.Add(this.btnOK, 1, 0);
            this.pnlBottom.Controls.Add(this.btnCancel, 3, 0);
            this.pnlBottom.Name = "pnlBottom";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.BackgroundImage = global::CynoDex.Properties.Resources.Button_Green;
            this.btnOK.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.BackgroundImage = global::CynoDex.Properties.Resources.Button_Green;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // pnlImageList
            // 
            resources.ApplyResources(this.pnlImageList, "pnlImageList");
            this.pnlImageList.Controls.Add(this.pnlImageFunction, 1, 0);
            this.pnlImageList.Controls.Add(this.dgvImageFileList, 0, 0);
            this.pnlImageList.Name = "pnlImageList";
            // 
            // pnlImageFunction
            // 
            resources.ApplyResources(this.pnlImageFunction, "pnlImageFunction");
            this.pnlImageFunction.Controls.Add(this.btnDelete, 0, 0);
            this.pnlImageFunction.Controls.Add(this.btnDeleteAll, 0, 1);
            this.pnlImageFunction.Controls.Add(this.btnMoveUp, 0, 3);
            this.pnlImageFunction.Controls.Add(this.btnMoveDown, 0, 4);
            this.pnlImageFunction.Controls.Add(this.btnCalculateFileChecksum, 0, 6);
            this.pnlImageFunction.Name = "pnlImageFunction";
            // 
            // btnDelete
            // 
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnDeleteAll
            // 
            resources.ApplyResources(this.btnDeleteAll, "btnDeleteAll");
            this.btnDeleteAll.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.btnDeleteAll.Name = "btnDeleteAll";
            this.btnDeleteAll.UseVisualStyleBackColor = true;
            this.btnDeleteAll.Click += new System.EventHandler(this.btnDeleteAll_Click);
            // 
            // btnMoveUp
            // 
            resources.ApplyResources(this.btnMoveUp, "btnMoveUp");
            this.btnMoveUp.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.btnMoveUp.Name = "btnMoveUp";
            this.btnMoveUp.UseVisualStyleBackColor = true;
            this.btnMoveUp.Click += new System.EventHandler(this.btnMoveUp_Click);
            // 
            // btnMoveDown
            // 
            resources.ApplyResources(this.btnMoveDown, "btnMoveDown");
            this.btnMoveDown.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.btnMoveDown.Name = "btnMoveDown";
            this.btnMoveDown.UseVisualStyleBackColor = true;
            this.btnMoveDown.Click += new System.EventHandler(this.btnMoveDown_Click);
            // 
            // btnCalculateFileChecksum
            // 
            resources.ApplyResources(this.btnCalculateFileChecksum, "btnCalculateFileChecksum");
            this.btnCalculateFileChecksum.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.btnCalculateFileChecksum.Name = "btnCalculateFileChecksum";
            this.btnCalculateFileChecksum.UseVisualStyleBackColor = true;
            this.btnCalculateFileChecksum.Click += new System.EventHandler(this.btnCalculateFileChecksum_Click);
            // 
            // dgvImageFileList
            // 
            this.dgvImageFileList.AllowUserToAddRows = false;
            this.dgvImageFileList.AllowUserToDeleteRows = false;
            this.dgvImageFileList.AllowUserToOrderColumns = true;
            this.dgvImageFileList.AllowUserToResizeRows = false;
            this.dgvImageFileList.AutoGenerateColumns = false;
            this.dgvImageFileList.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this.dgvImageFileList.BackgroundColor = System.Drawing.Color.FromArgb(242, 242, 242);
            this.dgvImageFileList.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Arial", 11.25F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.FromArgb(112, 113, 112);
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvImageFileList.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvImageFileList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvImageFileList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.startBlockDataGridViewTextBoxColumn,
            this.usedBlockDataGridViewTextBoxColumn,
            this.endBlockDataGridViewTextBoxColumn,
            this.fileNameDataGridViewTextBoxColumn,
            this.lengthDataGridViewTextBoxColumn,
            this.pathDataGridViewTextBoxColumn,
            this.formatDataGridViewTextBoxColumn,
            this.numberDataGridViewTextBoxColumn,
            this.goodBlockDataGridViewTextBoxColumn,
            this.fullPathDataGridViewTextBoxColumn,
            this.ChecksumDataGridViewTextBoxColumn,
            this.CRC16_32DataGridViewTextBoxColumn,
            this.MD5DataGridViewTextBoxColumn,
            this.SHA256DataGridViewTextBoxColumn});
            this.dgvImageFileList.DataSource = this.imageFileInfoBindingSource;
            resources.ApplyResources(this.dgvImageFileList, "dgvImageFileList");
            this.dgvImageFileList.MultiSelect = false;
            this.dgvImageFileList.Name = "dgvImageFileList";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Arial", 11.25F);
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvImageFileList.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dgvImageFileList.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            this.dgvImageFileList.RowsDefaultCellStyle = dataGridViewCellStyle5;
            this.dgvImageFileList.RowTemplate.Height = 24;
            this.dgvImageFileList.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvImageFileList_CellEndEdit);
            this.dgvImageFileList.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgvImageFileList_DataError);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.FromArgb(3, 110, 183);
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Name = "label2";
            // 
            // pnlEccBuilder
            // 
            resources.ApplyResources(this.pnlEccBuilder, "pnlEccBuilder");
            this.pnlEccBuilder.Controls.Add(this.chbSkipLastEmptyBlock, 1, 1);
            this.pnlEccBuilder.Controls.Add(this.btnEccSetting, 4, 0);
            this.pnlEccBuilder.Controls.Add(this.cmbEccBuilder, 3, 0);
            this.pnlEccBuilder.Controls.Add(this.label1, 2, 0);
            this.pnlEccBuilder.Controls.Add(this.chbSpareArea, 1, 0);
            this.pnlEccBuilder.Controls.Add(this.btnOpenImageFiles, 0, 0);
            this.pnlEccBuilder.Controls.Add(this.labelDataSwap, 2, 1);
            this.pnlEccBuilder.Controls.Add(this.cmbDataSwap, 3, 1);
            this.pnlEccBuilder.Name = "pnlEccBuilder";
            // 
            // chbSkipLastEmptyBlock
            // 
            resources.ApplyResources(this.chbSkipLastEmptyBlock, "chbSkipLastEmptyBlock");
            this.chbSkipLastEmptyBlock.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.chbSkipLastEmptyBlock.Name = "chbSkipLastEmptyBlock";
            this.chbSkipLastEmptyBlock.UseVisualStyleBackColor = true;
            this.chbSkipLastEmptyBlock.CheckedChanged += new System.EventHandler(this.chbSkipLastEmptyBlock_CheckedChanged);
            // 
            // btnEccSetting
            // 
            resources.ApplyResources(this.btnEccSetting, "btnEccSetting");
            this.btnEccSetting.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.btnEccSetting.Name = "btnEccSetting";
            this.btnEccSetting.UseVisualStyleBackColor = true;
            this.btnEccSetting.Click += new System.EventHandler(this.btnEccSetting_Click);
            // 
            // cmbEccBuilder
            // 
            resources.ApplyResources(this.cmbEccBuilder, "cmbEccBuilder");
            this.cmbEccBuilder.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
            this.cmbEccBuilder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEccBuilder.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.cmbEccBuilder.FormattingEnabled = true;
            this.cmbEccBuilder.Name = "cmbEccBuilder";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.label1.Name = "label1";
            // 
            // chbSpareArea
            // 
            resources.ApplyResources(this.chbSpareArea, "chbSpareArea");
            this.chbSpareArea.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.chbSpareArea.Name = "chbSpareArea";
            this.chbSpareArea.UseVisualStyleBackColor = true;
            // 
            // btnOpenImageFiles
            // 
            resources.ApplyResources(this.btnOpenImageFiles, "btnOpenImageFiles");
            this.btnOpenImageFiles.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.btnOpenImageFiles.Name = "btnOpenImageFiles";
            this.btnOpenImageFiles.UseVisualStyleBackColor = true;
            this.btnOpenImageFiles.Click += new System.EventHandler(this.btnOpenImageFiles_Click);
            // 
            // labelDataSwap
            // 
            resources.ApplyResources(this.labelDataSwap, "labelDataSwap");
            this.labelDataSwap.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.labelDataSwap.Name = "labelDataSwap";
            // 
            // cmbDataSwap
            // 
            resources.ApplyResources(this.cmbDataSwap, "cmbDataSwap");
            this.cmbDataSwap.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
            this.cmbDataSwap.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDataSwap.ForeColor = System.Drawing.Color.FromArgb(113, 112, 113);
            this.cmbDataSwap.FormattingEnabled = true;
            this.cmbDataSwap.Name = "cmbDataSwap";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.BackColor = System.Drawing.Color.FromArgb(3, 110, 183);
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Name = "label3";
            // 
            // setupFileMenuStrip
            // 
            resources.ApplyResources(this.setupFileMenuStrip, "setupFileMenuStrip");
            this.setupFileMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem});
            this.setupFileMenuStrip.Name = "setupFileMenuStrip";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openImageFilesToolStripMenuItem,
            this.openPartitionDefineFilesToolStripMenuItem,
            this.savePartitionDefineFileToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
            // 
            // openImageFilesToolStripMenuItem
            // 
            this.openImageFilesToolStripMenuItem.Name = "openImageFilesToolStripMenuItem";
            resources.ApplyResources(this.openImageFilesToolStripMenuItem, "openImageFilesToolStripMenuItem");
            this.openImageFilesToolStripMenuItem.Click += new System.EventHandler(this.openImageFilesToolStripMenuItem_Click);
            // 
            // openPartitionDefineFilesToolStripMenuItem
            // 
            this.openPartitionDefineFilesToolStripMenuItem.Name = "openPartitionDefineFilesToolStripMenuItem";
            resources.ApplyResources(this.openPartitionDefineFilesToolStripMenuItem, "openPartitionDefineFilesToolStripMenuItem");
            this.openPartitionDefineFilesToolStripMenuItem.Click += new System.EventHandler(this.openPartitionDefineFilesToolStripMenuItem_Click);
            // 
            // savePartitionDefineFileToolStripMenuItem
            // 
            this.savePartitionDefineFileToolStripMenuItem.Name = "savePartitionDefineFileToolStripMenuItem";
            resources.ApplyResources(this.savePartitionDefineFileToolStripMenuItem, "savePartitionDefineFileToolStripMenuItem");
            this.savePartitionDefineFileToolStripMenuItem.Click += new System.EventHandler(this.savePartitionDefineFileToolStripMenuItem_Click);
            // 
            // numberDataGridViewTextBoxColumn1
            // 
            this.numberDataGridViewTextBoxColumn1.DataPropertyName = "Number";
            resources.ApplyResources(this.numberDataGridViewTextBoxColumn1, "numberDataGridViewTextBoxColumn1");
            this.numberDataGridViewTextBoxColumn1.Name = "numberDataGridViewTextBoxColumn1";
            this.numberDataGridViewTextBoxColumn1.ReadOnly = true;
            this.numberDataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // startBlockDataGridViewTextBoxColumn1
            // 
            this.startBlockDataGridViewTextBoxColumn1.DataPropertyName = "StartBlock";
            resources.ApplyResources(this.startBlockDataGridViewTextBoxColumn1, "startBlockDataGridViewTextBoxColumn1");
            this.startBlockDataGridViewTextBoxColumn1.MaxInputLength = 6;
            this.startBlockDataGridViewTextBoxColumn1.Name = "startBlockDataGridViewTextBoxColumn1";
            this.startBlockDataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // endBlockDataGridViewTextBoxColumn1
            // 
            this.endBlockDataGridViewTextBoxColumn1.DataPropertyName = "EndBlock";
            resources.ApplyResources(this.endBlockDataGridViewTextBoxColumn1, "endBlockDataGridViewTextBoxColumn1");
            this.endBlockDataGridViewTextBoxColumn1.MaxInputLength = 6;
            this.endBlockDataGridViewTextBoxColumn1.Name = "endBlockDataGridViewTextBoxColumn1";
            this.endBlockDataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // usedBlockDataGridViewTextBoxColumn1
            // 
            this.usedBlockDataGridViewTextBoxColumn1.DataPropertyName = "UsedBlock";
            resources.ApplyResources(this.usedBlockDataGridViewTextBoxColumn1, "usedBlockDataGridViewTextBoxColumn1");
            this.usedBlockDataGridViewTextBoxColumn1.MaxInputLength = 6;
            this.usedBlockDataGridViewTextBoxColumn1.Name = "usedBlockDataGridViewTextBoxColumn1";
            this.usedBlockDataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // goodBlockDataGridViewTextBoxColumn1
            // 
            this.goodBlockDataGridViewTextBoxColumn1.DataPropertyName = "GoodBlock";
            resources.ApplyResources(this.goodBlockDataGridViewTextBoxColumn1, "goodBlockDataGridViewTextBoxColumn1");
            this.goodBlockDataGridViewTextBoxColumn1.MaxInputLength = 6;
            this.goodBlockDataGridViewTextBoxColumn1.Name = "goodBlockDataGridViewTextBoxColumn1";
            this.goodBlockDataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // reservedBadBlockDataGridViewTextBoxColumn1
            // 
            this.reservedBadBlockDataGridViewTextBoxColumn1.DataPropertyName = "ReservedBadBlock";
            resources.ApplyResources(this.reservedBadBlockDataGridViewTextBoxColumn1, "reservedBadBlockDataGridViewTextBoxColumn1");
            this.reservedBadBlockDataGridViewTextBoxColumn1.MaxInputLength = 6;
            this.reservedBadBlockDataGridViewTextBoxColumn1.Name = "reservedBadBlockDataGridViewTextBoxColumn1";
            this.reservedBadBlockDataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.reservedBadBlockDataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // partitionSettingBindingSource
            // 
            this.partitionSettingBindingSource.DataSource = typeof(DorreVex.PartitionSetting);
            // 
            // imageFileInfoBindingSource
            // 
            this.imageFileInfoBindingSource.DataSource = typeof(DorreVex.NANDImageFileInfo);
            // 
            // startBlockDataGridViewTextBoxColumn
            // 
            this.startBlockDataGridViewTextBoxColumn.DataPropertyName = "StartBlock";
            resources.ApplyResources(this.startBlockDataGridViewTextBoxColumn, "startBlockDataGridViewTextBoxColumn");
            this.startBlockDataGridViewTextBoxColumn.MaxInputLength = 6;
            this.startBlockDataGridViewTextBoxColumn.Name = "startBlockDataGridViewTextBoxColumn";
            this.startBlockDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // usedBlockDataGridViewTextBoxColumn
            // 
            this.usedBlockDataGridViewTextBoxColumn.DataPropertyName = "UsedBlock";
            resources.ApplyResources(this.usedBlockDataGridViewTextBoxColumn, "usedBlockDataGridViewTextBoxColumn");
            this.usedBlockDataGridViewTextBoxColumn.Name = "usedBlockDataGridViewTextBoxColumn";
            this.usedBlockDataGridViewTextBoxColumn.ReadOnly = true;
            this.usedBlockDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // endBlockDataGridViewTextBoxColumn
            // 
            this.endBlockDataGridViewTextBoxColumn.DataPropertyName = "EndBlock";
            resources.ApplyResources(this.endBlockDataGridViewTextBoxColumn, "endBlockDataGridViewTextBoxColumn");
            this.endBlockDataGridViewTextBoxColumn.Name = "endBlockDataGridViewTextBoxColumn";
            this.endBlockDataGridViewTextBoxColumn.ReadOnly = true;
            this.endBlockDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // fileNameDataGridViewTextBoxColumn
            // 
            this.fileNameDataGridViewTextBoxColumn.DataPropertyName = "FileName";
            resources.ApplyResources(this.fileNameDataGridViewTextBoxColumn, "fileNameDataGridViewTextBoxColumn");
            this.fileNameDataGridViewTextBoxColumn.Name = "fileNameDataGridViewTextBoxColumn";
            this.fileNameDataGridViewTextBoxColumn.ReadOnly = true;
            this.fileNameDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // lengthDataGridViewTextBoxColumn
            // 
            this.lengthDataGridViewTextBoxColumn.DataPropertyName = "Length";
            resources.ApplyResources(this.lengthDataGridViewTextBoxColumn, "lengthDataGridViewTextBoxColumn");
            this.lengthDataGridViewTextBoxColumn.Name = "lengthDataGridViewTextBoxColumn";
            this.lengthDataGridViewTextBoxColumn.ReadOnly = true;
            this.lengthDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // pathDataGridViewTextBoxColumn
            // 
            this.pathDataGridViewTextBoxColumn.DataPropertyName = "Path";
            resources.ApplyResources(this.pathDataGridViewTextBoxColumn, "pathDataGridViewTextBoxColumn");
            this.pathDataGridViewTextBoxColumn.Name = "pathDataGridViewTextBoxColumn";
            this.pathDataGridViewTextBoxColumn.ReadOnly = true;
            this.pathDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // formatDataGridViewTextBoxColumn
            // 
            this.formatDataGridViewTextBoxColumn.DataPropertyName = "Format";
            resources.ApplyResources(this.formatDataGridViewTextBoxColumn, "formatDataGridViewTextBoxColumn");
            this.formatDataGridViewTextBoxColumn.Name = "formatDataGridViewTextBoxColumn";
            this.formatDataGridViewTextBoxColumn.ReadOnly = true;
            this.formatDataGridViewTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // numberDataGridViewTextBoxColumn
            // 
            this.numberDataGridViewTextBoxColumn.DataPropertyName = "Number";
            resources.ApplyResources(this.numberDataGridViewTextBoxColumn, "numberDataGridViewTextBoxColumn");
            this.numberDataGridViewTextBoxColumn.Name = "numberDataGridViewTextBoxColumn";
            // 
            // goodBlockDataGridViewTextBoxColumn
            // 
            this.goodBlockDataGridViewTextBoxColumn.DataPropertyName = "GoodBlock";
            resources.ApplyResources(this.goodBlockDataGridViewTextBoxColumn, "goodBlockDataGridViewTextBoxColumn");
            this.goodBlockDataGridViewTextBoxColumn.Name = "goodBlockDataGridViewTextBoxColumn";
            // 
            // fullPathDataGridViewTextBoxColumn
            // 
            this.fullPathDataGridViewTextBoxColumn.DataPropertyName = "FullPath";
            resources.ApplyResources(this.fullPathDataGridViewTextBoxColumn, "fullPathDataGridViewTextBoxColumn");
            this.fullPathDataGridViewTextBoxColumn.Name = "fullPathDataGridViewTextBoxColumn";
            this.fullPathDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // ChecksumDataGridViewTextBoxColumn
            // 
            this.ChecksumDataGridViewTextBoxColumn.DataPropertyName = "Checksum";
            resources.ApplyResources(this.ChecksumDataGridViewTextBoxColumn, "ChecksumDataGridViewTextBoxColumn");
            this.ChecksumDataGridViewTextBoxColumn.Name = "ChecksumDataGridViewTextBoxColumn";
            this.ChecksumDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // CRC16_32DataGridViewTextBoxColumn
            // 
            this.CRC16_32DataGridViewTextBoxColumn.DataPropertyName = "CRC16_32";
            resources.ApplyResources(this.CRC16_32DataGridViewTextBoxColumn, "CRC16_32DataGridViewTextBoxColumn");
            this.CRC16_32DataGridViewTextBoxColumn.Name = "CRC16_32DataGridViewTextBoxColumn";
            this.CRC16_32DataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // MD5DataGridViewTextBoxColumn
            // 
            this.MD5DataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.MD5DataGridViewTextBoxColumn.DataPropertyName = "MD5";
            this.MD5DataGridViewTextBoxColumn.DividerWidth = 1;
            resources.ApplyResources(this.MD5DataGridViewTextBoxColumn, "MD5DataGridViewTextBoxColumn");
            this.MD5DataGridViewTextBoxColumn.Name = "MD5DataGridViewTextBoxColumn";
            this.MD5DataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // SHA256DataGridViewTextBoxColumn
            // 
            this.SHA256DataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.SHA256DataGridViewTextBoxColumn.DataPropertyName = "SHA256";
            resources.ApplyResources(this.SHA256DataGridViewTextBoxColumn, "SHA256DataGridViewTextBoxColumn");
            this.SHA256DataGridViewTextBoxColumn.Name = "SHA256DataGridViewTextBoxColumn";
            this.SHA256DataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // NANDSetupFilesForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::CynoDex.Properties.Resources.Background_ProgrammerStatus;
            this.Controls.Add(this.pnlLayout);
            this.Controls.Add(this.setupFileMenuStrip);
            this.KeyPreview = true;
            this.MainMenuStrip = this.setupFileMenuStrip;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NANDSetupFilesForm";
            this.ShowIcon = false;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SetupFilesForm_KeyDown);
            this.pnlLayout.ResumeLayout(false);
            this.pnlLayout.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPartitionSetting)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.partitionSettingBindingSource)).EndInit();
            this.pnlPartitionCount.ResumeLayout(false);
            this.pnlPartitionCount.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbxPartitionCount)).EndInit();
            this.pnlBottom.ResumeLayout(false);
            this.pnlImageList.ResumeLayout(false);
            this.pnlImageFunction.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvImageFileList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageFileInfoBindingSource)).EndInit();
            this.pnlEccBuilder.ResumeLayout(false);
            this.pnlEccBuilder.PerformLayout();
            this.setupFileMenuStrip.ResumeLayout(false);
            this.setupFileMenuStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
