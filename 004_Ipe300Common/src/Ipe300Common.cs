/*
 * Holds process-wide runtime state in static members and supplies a set of WinForms controls whose
 * design-time settings are applied at run time. RunTimeInfo keeps the production form position and
 * its screen width, the driver and buffer references, condition flags, checksum result strings and
 * a table of check codes keyed by buffer name. It also has helpers that log a saved file,
 * recursively lock a control tree, and write program settings to an INI file that is mirrored to
 * drive D. Each Sd control keeps its own Enabled/Visible values, and initialize() pushes them onto
 * the real properties; the group box, panel and tab control forward initialize() to children that
 * implement INeedInitialize. Variable controls map their state to integers, raise OnValueChanged
 * with a VariableSetting and accept values back through setValue, while the picture box stores its
 * image as a hex string of PNG bytes for designer save and load.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DorreVex;

namespace Ipe300Common
{
    /// <summary>
    /// Everything here is static, so every reader in the process sees whatever value any caller
    /// wrote last; nothing is per-instance.
    /// </summary>
    public class RunTimeInfo
    {

        #region Producion UI Use
        /// <summary>
        /// Stays Point.Empty, and the screen width stays 0, until Setup_FormUI_data is called.
        /// </summary>
        private static Point _productionForm_PointTopLeft;
        private static int _screenWidth;

        /// <summary>
        /// Must run before ScreenWidth is read. Screen.FromPoint picks the monitor that contains
        /// the point, or the nearest one. With two 1920-wide monitors side by side, a form at
        /// (2000, 100) gets the width of the second monitor.
        /// </summary>
        public static void Setup_FormUI_data(Point FormTopLeft)
        {
            RunTimeInfo._productionForm_PointTopLeft = FormTopLeft;
            RunTimeInfo._screenWidth = Screen.FromPoint(RunTimeInfo._productionForm_PointTopLeft).Bounds.Width;
        }

        public static Point ProductionForm_PointTopLeft
        {
            get { return RunTimeInfo._productionForm_PointTopLeft; }
        }
        public static int ScreenWidth
        {
            get { return RunTimeInfo._screenWidth; }
        }
        #endregion

        public static Version Driver_Using_LibraryVersion;

        public static string DriverDLLPath;
        public static Type WorkFlowType;
        public static System.Reflection.Assembly DriverAssembly;

        public static SNManager staticSNManager;

        public static BufferGroup BufferGroup;
        /// <summary>
        /// Starts at NONE_DETECTED until other code assigns a detected pack.
        /// </summary>
        public static Pack PackID = Pack.NONE_DETECTED;

        /// <summary>
        /// Only this assembly can change it; outside code reads it through FileFormatLoaded.
        /// </summary>
        internal static FileFormat _FileFormatLoaded = FileFormat.None;
        public static FileFormat FileFormatLoaded
        {
            get { return RunTimeInfo._FileFormatLoaded; }
        }

        public static int Customer_HeadMaxCount = 0;

        /// <summary>
        /// Head name to limit lookup with the default case-sensitive comparer, so keys must match
        /// exactly. The HeadLimits getter hands out this live dictionary, so an entry added by one
        /// caller is seen by all.
        /// </summary>
        private static Dictionary<string, int> _headlimits = new Dictionary<string, int>()
        {
            { "UHD-SEEP-SO8", 90000 },
            { "UHD-SEEP-SO8A", 90000 }
        };
        public static Dictionary<string, int> HeadLimits
        {
            get { return _headlimits; }
        }



        /// <summary>
        /// One check code per buffer name; a later registration for the same name replaces the
        /// earlier one.
        /// </summary>
        private static Dictionary<string, CustomCheckCode> _checkCodeTable = new Dictionary<string, CustomCheckCode>();

        /// <summary>
        /// Add Custom Check Code to RunTimeInfo class memory.
        /// </summary>
        /// <param name="bufferName">Must same with Driver's BufferGroup.DeclareBuffer's first parameter.</param>
        public static void addCheckCode(string bufferName, CustomCheckCode checkCode)
        {
            // Assigning through the indexer, not Add, keeps a repeat registration from throwing
            // ArgumentException; the last code registered wins.
            if (RunTimeInfo._checkCodeTable.ContainsKey(bufferName))
                RunTimeInfo._checkCodeTable[bufferName] = checkCode;
            else
                RunTimeInfo._checkCodeTable.Add(bufferName, checkCode);
        }

        /// <summary>
        /// Deleting a name that was never registered does nothing.
        /// </summary>
        public static void deleteCheckCode(string bufferName)
        {
            if (RunTimeInfo._checkCodeTable.ContainsKey(bufferName))
                RunTimeInfo._checkCodeTable.Remove(bufferName);
        }


        /// <summary>
        /// Returns null when no code is registered for the name, so callers must handle null.
        /// </summary>
        public static CustomCheckCode getCheckCode(string bufferName)
        {
            CustomCheckCode checkCode = null;

            if (RunTimeInfo._checkCodeTable.ContainsKey(bufferName))
                checkCode = RunTimeInfo._checkCodeTable[bufferName];

            return checkCode;
        }


        #region Condition Flags
        public static class CONDITION_FLAGS
        {
            /// <summary>
            /// Computed on each read. The UI is locked only while a job file is loaded and both the
            /// programmer-setting-enable entry of the constants array and ReleaseFunction are off.
            /// Example: IsLoadJobFile true, setting off, ReleaseFunction false gives true; turning
            /// either of those two on gives false; no job file always gives false.
            /// </summary>
            public static bool LockUI
            {
                get
                {
                    //* Programmer_Setting_Enable
                    if (IsLoadJobFile == true)
                    {
                        if (GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_ON_OFF[(int)SEP_Setting.Programmer_Setting_Enable]
                            || RunTimeInfo.CONDITION_FLAGS.ReleaseFunction)
                            return false;
                        else
                            return true;
                    }
                    else
                        return false;
                }
            }

            public static bool LOG_SELECT_LCU                   = false;
            public static bool UsingSingleSocketPack            = false;
            public static bool UsingSingleSocketUFSPack         = false;
            public static bool SerialNumber_TreatingV1          = false;
            public static bool SerialNumber_TreatingV2          = false;
            public static bool SerialNumber_TreatingV2_1        = false;
            public static bool UI_PREPARING_CONFIGSETTINGS      = false;
            /// <summary>
            /// Read by LockUI; while false the UI is never locked.
            /// </summary>
            public static bool IsLoadJobFile                    = false;
            /// <summary>
            /// Set true by checkProgDataINIFile when the file exists; nothing in this class sets it
            /// back to false.
            /// </summary>
            public static bool IsLoadProgDataINI                = false;
            /// <summary>
            /// When true, LockUI returns false even with a job file loaded.
            /// </summary>
            public static bool ReleaseFunction                  = false;    //* For use special function.            
            public static bool IsJobP                           = false;
            public static bool Can_Access_JobP                  = false;
            public static bool Use_MultisubBuffer_Checksum_Select = false;
            public static bool ChecksumOnlySourceFile           = false;
        }
        #endregion

        #region Checksum Results
        /// <summary>
        /// Every result string starts as NORESULT, so displays show dashes until a calculation
        /// stores a value. Reassigning NORESULT later does not change fields that were already
        /// initialized from it.
        /// </summary>
        public static class ChecksumResults
        {
            public static string NORESULT = "----";
            
            public static class IC
            {
                public static string TotalAllChecksum   = NORESULT;
                public static string TotalChecksum      = NORESULT;
                public static string Main_Checksum      = NORESULT;
                public static string ChecksumOfSkip     = NORESULT;
                public static string CRC16              = NORESULT;
                public static string CRC32              = NORESULT;
                public static string CRC16_32           = NORESULT;
                public static string CRC16OfSkip        = NORESULT;
                public static string CRC32OfSkip        = NORESULT;

                public static string Main_CRC16         = NORESULT;
                public static string Main_CRC32         = NORESULT;
                public static string Main_CRC16_32      = NORESULT;

                public static string Spare_Checksum     = NORESULT;
                public static string Spare_CRC16        = NORESULT;
                public static string Spare_CRC32        = NORESULT;
                public static string Spare_CRC16_32     = NORESULT;
            }

            public static class SourceFile
            {
                public static string Checksum = NORESULT;
                public static string CRC16 = NORESULT;
                public static string CRC32 = NORESULT;
                public static string CRC16_32 = NORESULT;
                public static string MD5 = NORESULT;
                public static string SHA256 = NORESULT;


                /// <summary>
                /// Starts empty; nothing in this class clears or fills it.
                /// </summary>
                public static List<string> UserDataOriginalPath = new List<string>();
            }
            public static class NANDPartitionFile
            {
                public static string MD5 = NORESULT;
            }
        }
        #endregion

        public static bool DriverSymbolDebug   = false;

        public static bool CheckFlashOnly   = false;
        /// <summary>
        /// Name of the ID device of the loaded driver; empty when the driver has none.
        /// </summary>
        public static string IDDeviceName = string.Empty;
        public static bool TESTVERSION = false;

        public static bool ManualMode = false;
        /// <summary>
        /// readonly fixes only the list reference; its contents, which start as the single bin 28,
        /// can still be changed.
        /// </summary>
        public static readonly List<int> ManualDontCountBin = new List<int>() {28};

        #region Other Functions
        /// <summary>
        /// Logs the path and size of the file chosen in the dialog. FileName must name an existing
        /// file, because FileInfo.Length throws FileNotFoundException otherwise.
        /// </summary>
        public static void saveBufferLog(SaveFileDialog saveBufferDialog)
        {
            List<string> listLog = new List<string>();

            string filePath = saveBufferDialog.FileName;

            // Only the time of day is logged, not the date.
            listLog.Add(string.Format("{0}\tSave File Info", DateTime.Now.ToString("HH:mm:ss")));
            // The size is written in decimal and hex; a 4096-byte file gives "Length :
            // 4096(0x1000)".
            listLog.Add(string.Format("\t\tFile : {0}\t\tLength : {1}(0x{2})"
                                        , filePath
                                        , new System.IO.FileInfo(filePath).Length.ToString()
                                        , new System.IO.FileInfo(filePath).Length.ToString("X")));

            LogManager.write(listLog);
        }

        /// <summary>
        /// Walks the whole control tree under the given control, matching control names exactly
        /// against the lists. The disable list is applied first. For ordinary controls the enable
        /// list then sets the final state, so a name in both lists ends up enabled. Containers and
        /// labels are disabled only through the disable list.
        /// </summary>
        public static void setControlLock(Control controls, List<string> enableControls, List<string> disableControls = null, List<string> grayImageContorls = null)
        {
            // Null lists are replaced with empty ones so the Contains calls cannot throw, and the
            // recursion passes these same non-null lists down.
            if (enableControls == null)
                enableControls = new List<string>();

            if (disableControls == null)
                disableControls = new List<string>();

            if (grayImageContorls == null)
                grayImageContorls = new List<string>();

            foreach (Control ctrl in controls.Controls)
            {
                // The "***ForceDisableALL***" entry disables every control the walk reaches.
                if (disableControls.Contains(ctrl.Name) || disableControls.Contains("***ForceDisableALL***"))
                {
                    ctrl.Enabled = false;
                }

                // Controls deriving from ScrollableControl (such as panels and tab pages) and
                // labels ignore the enable list. Their children are still visited below.
                if (ctrl is ScrollableControl || ctrl is Label)
                {

                }
                else if (ctrl is DataGridView)
                {
                    DataGridView grid = ctrl as DataGridView;
                    // A grid becomes read-only; its Enabled changes only when it appears in the
                    // disable list.
                    grid.ReadOnly = true;
                }
                else
                {
                    // CreateDisabledImage makes a grayed copy that replaces the background image;
                    // this method never restores the original.
                    if (grayImageContorls.Contains(ctrl.Name))
                    {
                        if (ctrl.BackgroundImage != null)
                        {
                            Bitmap bmp = new Bitmap(ctrl.BackgroundImage);
                            bmp = (Bitmap)ToolStripRenderer.CreateDisabledImage(bmp);
                            ctrl.BackgroundImage = bmp;
                        }
                    }

                    // Anything not named, and without the "***ForceEnableALL***" entry, is
                    // disabled. An empty enable list therefore disables every ordinary control.
                    // Example: enable {"btnStart"} leaves btnStart enabled and a text box named
                    // "txtLot" disabled.
                    if (enableControls.Contains(ctrl.Name) || enableControls.Contains("***ForceEnableALL***"))
                        ctrl.Enabled = true;
                    else
                        ctrl.Enabled = false;
                }

                // Recursing with the same lists lets a name match at any depth of the tree.
                if (ctrl.Controls.Count != 0)
                    RunTimeInfo.setControlLock(ctrl, enableControls, disableControls, grayImageContorls);

            }
        }

        /// <summary>
        /// An explicit static constructor, even an empty one, makes the static field initializers
        /// run when the class is first used rather than at an earlier point the runtime chooses.
        /// </summary>
        static RunTimeInfo()
        {
        }

        /// <summary>
        /// Writes one key to the INI file in the executable folder, then copies the whole file to a
        /// backup folder on drive D. Each write overwrites the earlier backup copy.
        /// </summary>
        public static void writeProgramSetting(string section, string key, string value)
        {
            string iniPath = IpeInfo.ExePath + @"\ProgramSetting.ini";

            IniFileHandler.write(section, key, value, iniPath);
            
            // The backup happens only when the D: root exists; without that drive only the local
            // file changes.
            if (System.IO.Directory.Exists(@"D:\"))
            {
                // GetDirectoryName strips the file name to give the backup folder, which is
                // created if missing so that File.Copy does not throw DirectoryNotFoundException.
                string filePath = System.IO.Path.GetDirectoryName(string.Format(@"D:\LandaBex\{0}", "ProgramSetting.ini"));

                if (System.IO.Directory.Exists(filePath) == false)
                    System.IO.Directory.CreateDirectory(filePath);

                string destFilePath = string.Format(@"D:\LandaBex\{0}", "ProgramSetting.ini");
                System.IO.File.Copy(iniPath, destFilePath, true);
            }
        }

        /// <summary>
        /// Calls IniFileHandler.write with a null key and value for each listed section, then
        /// mirrors the file to drive D in the same way as writeProgramSetting. An empty list writes
        /// nothing but still copies the file.
        /// </summary>
        public static void clearProgramSetting(List<string> section)
        {
            string iniPath = IpeInfo.ExePath + @"\ProgramSetting.ini";

            foreach (string element in section)
                IniFileHandler.write(element, null, null, iniPath);

            if (System.IO.Directory.Exists(@"D:\"))
            {
                string filePath = System.IO.Path.GetDirectoryName(string.Format(@"D:\LandaBex\{0}", "ProgramSetting.ini"));

                if (System.IO.Directory.Exists(filePath) == false)
                    System.IO.Directory.CreateDirectory(filePath);

                string destFilePath = string.Format(@"D:\LandaBex\{0}", "ProgramSetting.ini");
                System.IO.File.Copy(iniPath, destFilePath, true);
            }
        }

        /// <summary>
        /// Checks for the data file at a fixed path under Program Files. Returns true and sets
        /// IsLoadProgDataINI when the file exists, and false otherwise without clearing the flag.
        /// </summary>
        public static bool checkProgDataINIFile()
        {
            string filePath = @"C:\Program Files\LandaBex\ProgData.ini";
            if (System.IO.File.Exists(filePath))
            {
                CONDITION_FLAGS.IsLoadProgDataINI = true;
                return true;
            }
            {
                return false;
            }
        }
        #endregion
    }
    #region UI COMPONET


    /// <summary>
    /// DisplayName sets the name the designer shows for this control.
    /// </summary>
    [DisplayName("CheckBox")]
    public class SdCheckBox : CheckBox, INeedInitialize, IVariableControl
    {
        /// <summary>
        /// Ties the control to a variable; setValue ignores any setting that carries a different
        /// name.
        /// </summary>
        private string _variableName = "";
        public string VariableName
        {
            get { return _variableName; }
            set { _variableName = value; }
        }

        /// <summary>
        /// Holds the designer's choice. It reaches the real Enabled only when initialize() runs, so
        /// changing it later has no effect until the next initialize.
        /// </summary>
        private bool _sdEnabled = true;


        [DisplayName("Enabled")]
        public bool SdEnabled
        {
            get { return _sdEnabled; }
            set { _sdEnabled = value; }
        }

        private bool _sdVisible = true;

        [DisplayName("Visible")]
        public bool SdVisible
        {
            get { return _sdVisible; }
            set { _sdVisible = value; }
        }

        public SdCheckBox()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SdCheckBox
            // 
            this.Font = new System.Drawing.Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The base handlers run first, then subscribers get 1 for checked and 0 for unchecked.
        /// Changes made in code, including through setValue, raise the event too.
        /// </summary>
        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);

            if (this.OnValueChanged != null)
            {
                VariableSetting vs;

                if (this.Checked)
                    vs = new VariableSetting(this._variableName, 1);
                else
                    vs = new VariableSetting(this._variableName, 0);

                this.OnValueChanged(vs);
            }


        }

        public void initialize()
        {
            this.Enabled = _sdEnabled;
            this.Visible = _sdVisible;
        }


        public event Action<VariableSetting> OnValueChanged;

        public int getValue()
        {
            if (this.Checked)
                return 1;
            else
                return 0;
        }

        /// <summary>
        /// Settings for other variables return silently, so one setting can be offered to every
        /// control. Only 0 and 1 are accepted; a value of 2 throws.
        /// </summary>
        public void setValue(VariableSetting args)
        {
            if (args.VariableName != this._variableName)
                return;

            switch (args.Value)
            {
                case 0:
                    this.Checked = false;
                    break;
                case 1:
                    this.Checked = true;
                    break;
                default:
                    throw new Exception("Try to set illegal value to SdCheckBox");                    
            }

        }

        /// <summary>
        /// Returns a fresh name-to-value table matching getValue: "Checked" is 1 and "UnChecked" is
        /// 0.
        /// </summary>
        public Dictionary<string, int> getMemValueTable()
        {
            Dictionary<string, int> dict = new Dictionary<string, int>();

            dict.Add("Checked", 1);
            dict.Add("UnChecked", 0);

            return dict;
        }

    }


    [DisplayName("ComboBox")]
    public class SdComboBox : ComboBox, INeedInitialize, IVariableControl
    {
        private string _variableName = "";
        public string VariableName
        {
            get { return _variableName; }
            set { _variableName = value; }
        }

        /// <summary>
        /// The designer serializes the list contents; initialize() copies them into Items.
        /// </summary>
        private List<SdComboBoxItem> _dataCollection = new List<SdComboBoxItem>();

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public List<SdComboBoxItem> Values
        {
            get
            {
                return _dataCollection;
            }

            set
            {
                _dataCollection = value;
            }
        }

        private bool _sdEnabled = true;

        [DisplayName("Enabled")]
        public bool SdEnabled
        {
            get { return _sdEnabled; }
            set { _sdEnabled = value; }
        }

        private bool _sdVisible = true;

        [DisplayName("Visible")]
        public bool SdVisible
        {
            get { return _sdVisible; }
            set { _sdVisible = value; }
        }

        /// <summary>
        /// Applied in initialize() after the items are loaded. It must index into Values (0 to 2
        /// with three items) or be -1 for no selection, because any other value makes SelectedIndex
        /// throw ArgumentOutOfRangeException.
        /// </summary>
        private int _sdSelectedIndex = 0;

        [DisplayName("SelectedIndex")]
        public int SdSelectedIndex
        {
            get { return _sdSelectedIndex; }
            set { _sdSelectedIndex = value; }
        }

        public SdComboBox()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// DropDownList blocks typed text, so the selection is always one of Items or nothing.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.DropDownStyle = ComboBoxStyle.DropDownList;
            this.Font = new System.Drawing.Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            this.ResumeLayout(false);

        }

        /// <summary>
        /// Order matters: items must be loaded before SelectedIndex is set. Setting the index can
        /// raise OnSelectedIndexChanged, so subscribers may already receive a value during
        /// initialize.
        /// </summary>
        public void initialize()
        {
            this.Enabled = _sdEnabled;
            this.Visible = _sdVisible;
            this.addDataCollectionToItems();
            this.SelectedIndex = _sdSelectedIndex;
        }

        /// <summary>
        /// Clears Items and fills it with copies, so the list Items holds is separate from the
        /// designer list. Equality by Key still matches the copies against the designer items.
        /// </summary>
        private void addDataCollectionToItems()
        {
            this.Items.Clear();

            foreach (SdComboBoxItem item in _dataCollection)
            {
                SdComboBoxItem addItem = new SdComboBoxItem();
                addItem.Key = item.Key;
                addItem.Value = item.Value;

                this.Items.Add(addItem);
            }
        }

        /// <summary>
        /// Sends the Value of the newly selected item to subscribers.
        /// </summary>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);

            SdComboBoxItem item = (SdComboBoxItem)this.SelectedItem;

            if (this.OnValueChanged != null)
                this.OnValueChanged(new VariableSetting(_variableName, item.Value));
        }

        public event Action<VariableSetting> OnValueChanged;

        /// <summary>
        /// Reads Value from the selected item, so a selection must exist.
        /// </summary>
        public int getValue()
        {
            SdComboBoxItem item = (SdComboBoxItem)this.SelectedItem;
            return item.Value;
        }

        /// <summary>
        /// Ignores settings with another variable name. Matching is by Value, not Key, and the
        /// first item with that value wins when several share it. No match throws. Changing
        /// SelectedItem raises OnSelectedIndexChanged, so subscribers are notified.
        /// </summary>
        public void setValue(VariableSetting args)
        {
            if (args.VariableName != _variableName)
                return;

            SdComboBoxItem item = null;
            foreach (SdComboBoxItem cbItem in this.Items)
            {
                if (cbItem.Value == args.Value)
                {
                    item = cbItem;
                    break;
                }
            }

            if (item != null)
                this.SelectedItem = item;
            else
                throw new Exception("Try to set illegal value to SdComboBox");
        }

        /// <summary>
        /// Built from the designer list, not Items. Two items with the same Key make Dictionary.Add
        /// throw ArgumentException.
        /// </summary>
        public Dictionary<string, int> getMemValueTable()
        {
            Dictionary<string, int> dict = new Dictionary<string, int>();

            foreach (SdComboBoxItem item in _dataCollection)
            {
                dict.Add(item.Key, item.Value);
            }

            return dict;
        }
    }



    [Serializable()]
    public class SdComboBoxItem
    {
        private string _key = "";
        private int _value;

        public string Key
        {
            get { return _key; }
            set { _key = value; }
        }

        public int Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// Equality and the hash code use only Key, so items with the same key but different values
        /// compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            SdComboBoxItem item = obj as SdComboBoxItem;

            if (item == null)
                return false;
            else
                return _key.Equals(item.Key);
        }

        public override int GetHashCode()
        {
            return _key.GetHashCode();
        }

        /// <summary>
        /// The ComboBox shows the Key as the item text.
        /// </summary>
        public override string ToString()
        {
            return _key;
        }
    }




    public class SdForm : Form, INeedInitialize
    {
        private bool _autoPopup = false;
        public bool AutoPopup
        {
            get { return _autoPopup; }
            set { _autoPopup = value; }
        }

        public SdForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// KeyPreview lets the form see Escape before the focused child control does.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SdForm
            // 
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Font = new System.Drawing.Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.KeyPreview = true;

            this.FormClosing += new FormClosingEventHandler(SdForm_FormClosing);
            this.KeyDown += new KeyEventHandler(SdForm_KeyDown);

            this.ResumeLayout(false);
        }


        /// <summary>
        /// Turns the form into a fixed, centered dialog with no box buttons, taskbar entry or icon.
        /// StartPosition affects only how the form is placed when shown, so call this before
        /// showing it.
        /// </summary>
        public void initialize()
        {
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// Runs the children's Validating handlers before the form closes; the result is not
        /// checked, so the close goes ahead.
        /// </summary>
        private void SdForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            ValidateChildren();
        }

        private void SdForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                this.Close();
        }
    }


    [DisplayName("GroupBox")]
    public class SdGroupBox : GroupBox, INeedInitialize
    {
        private bool _sdEnabled = true;

        [DisplayName("Enabled")]
        public bool SdEnabled
        {
            get { return _sdEnabled; }
            set { _sdEnabled = value; }
        }

        private bool _sdVisible = true;

        [DisplayName("Visible")]
        public bool SdVisible
        {
            get { return _sdVisible; }
            set { _sdVisible = value; }
        }

        public SdGroupBox()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();

            // 
            // SdGroupBox
            // 
            this.Font = new System.Drawing.Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            this.ResumeLayout(false);
        }

        /// <summary>
        /// Reaches only direct children. Deeper controls are initialized only through a child that
        /// itself forwards the call, such as a nested SdPanel; a plain Panel in between stops it.
        /// </summary>
        public void initialize()
        {
            this.Enabled = _sdEnabled;
            this.Visible = _sdVisible;

            foreach (Control childCtrl in this.Controls)
            {
                INeedInitialize control = childCtrl as INeedInitialize;
                if (control != null)
                    control.initialize();
            }
        }
    }


    [DisplayName("Label")]
    public class SdLabel : Label, INeedInitialize
    {
        private bool _sdEnabled = true;

        [DisplayName("Enabled")]
        public bool SdEnabled
        {
            get { return _sdEnabled; }
            set { _sdEnabled = value; }
        }

        private bool _sdVisible = true;

        [DisplayName("Visible")]
        public bool SdVisible
        {
            get { return _sdVisible; }
            set { _sdVisible = value; }
        }

        public SdLabel()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SdLabel
            // 
            this.Font = new System.Drawing.Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ResumeLayout(false);
        }
        public void initialize()
        {
            this.Enabled = _sdEnabled;
            this.Visible = _sdVisible;
        }
    }


    [DisplayName("Panel")]
    public class SdPanel : Panel, INeedInitialize
    {
        private bool _sdEnabled = true;

        [DisplayName("Enabled")]
        public bool SdEnabled
        {
            get { return _sdEnabled; }
            set { _sdEnabled = value; }
        }

        private bool _sdVisible = true;

        [DisplayName("Visible")]
        public bool SdVisible
        {
            get { return _sdVisible; }
            set { _sdVisible = value; }
        }

        public SdPanel()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();

            // 
            // SdPanel
            // 
            this.Font = new System.Drawing.Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            this.ResumeLayout(false);
        }

        public void initialize()
        {
            this.Enabled = _sdEnabled;
            this.Visible = _sdVisible;

            foreach (Control childCtrl in this.Controls)
            {
                INeedInitialize control = childCtrl as INeedInitialize;
                if (control != null)
                    control.initialize();
            }
        }
    }


    [DisplayName("PictureBox")]
    public class SdPictureBox : PictureBox, INeedInitialize, INotifyDesignerSave, INotifyDesignerLoad
    {
        /// <summary>
        /// Holds the picture as hex text so it can be serialized in place of the Image.
        /// </summary>
        private ImageWrapper _imageMemory = new ImageWrapper();

        [Browsable(false)]
        public ImageWrapper ImageMemory
        {
            get { return _imageMemory; }
            set { _imageMemory = value; }
        }


        private Image _tempImage = null;

        /// <summary>
        /// Before a designer save, encodes the current image into ImageMemory and clears Image so
        /// only the string is stored. saveEnd puts the image back, so the two calls must be paired.
        /// </summary>
        public void saveBegin()
        {
            if (this.Image != null)
            {
                _imageMemory.setImage(this.Image);
                this._tempImage = this.Image;
                this.Image = null;
            }
        }

        /// <summary>
        /// If saveBegin found no image, _tempImage is null and Image stays null.
        /// </summary>
        public void saveEnd()
        {
            this.Image = this._tempImage;
            this._tempImage = null;
        }

        /// <summary>
        /// Rebuilds the image from the stored hex; an empty string gives a null Image.
        /// </summary>
        public void loadEnd()
        {
            this.Image = this._imageMemory.getImage();
        }
        public void loadBegin()
        {
        }


        /// <summary>
        /// Run-time loading takes the same path as the designer's loadEnd.
        /// </summary>
        public void initialize()
        {
            this.loadEnd();
        }

    }

    [Serializable()]
    public class ImageWrapper
    {
        private string _imageString = "";

        public string ImageString
        {
            get { return _imageString; }
            set { _imageString = value; }
        }


        /// <summary>
        /// Saves the image as PNG and writes each byte as two uppercase hex characters; byte 10
        /// becomes "0A", so the string is twice the byte count. The builder's capacity is the byte
        /// count, so it grows while filling.
        /// </summary>
        public void setImage(Image sourceImage)
        {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            sourceImage.Save(stream, System.Drawing.Imaging.ImageFormat.Png);

            byte[] imageBytes = stream.ToArray();

            StringBuilder tempStr = new StringBuilder(imageBytes.Length);

            for (int i = 0; i < imageBytes.Length; i++)
            {
                string tempStrElement = imageBytes[i].ToString("X2");
                tempStr.Append(tempStrElement);
            }

            this._imageString = tempStr.ToString();

            stream.Close();
        }

        /// <summary>
        /// Reverses setImage by parsing each two-character pair in base 16. An odd trailing
        /// character is dropped by the integer division, and an empty string returns null without
        /// creating a stream.
        /// </summary>
        public Image getImage()
        {
            int length = this._imageString.Length / 2;
            byte[] imageBytes = new byte[length];

            for (int i = 0; i < length; i++)
            {
                string element = _imageString.Substring(i * 2, 2);
                imageBytes[i] = Convert.ToByte(element, 16);
            }

            if (imageBytes.Length != 0)
            {
                System.IO.MemoryStream meStream = new System.IO.MemoryStream(imageBytes);
                Image image = Image.FromStream(meStream);

                meStream.Close();

                return image;
            }
            else
                return null;
        }
    }

    [DisplayName("Radio Button")]
    public class SdRadioButton : RadioButton, INeedInitialize, IVariableControl
    {
        private string _variableName = "";
        public string VariableName
        {
            get { return _variableName; }
            set { _variableName = value; }
        }

        private bool _sdEnabled = true;

        [DisplayName("Enabled")]
        public bool SdEnabled
        {
            get { return _sdEnabled; }
            set { _sdEnabled = value; }
        }

        private bool _sdVisible = true;

        [DisplayName("Visible")]
        public bool SdVisible
        {
            get { return _sdVisible; }
            set { _sdVisible = value; }
        }

        public SdRadioButton()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SdRadioButton
            // 
            this.Font = new System.Drawing.Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Moving the selection within a group changes Checked on two buttons, so subscribers get 0
        /// from the old button and 1 from the new one.
        /// </summary>
        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);

            if (this.OnValueChanged != null)
            {
                VariableSetting vs;

                if (this.Checked)
                    vs = new VariableSetting(this._variableName, 1);
                else
                    vs = new VariableSetting(this._variableName, 0);

                this.OnValueChanged(vs);
            }
        }

        public void initialize()
        {
            this.Enabled = _sdEnabled;
            this.Visible = _sdVisible;
        }

        public event Action<VariableSetting> OnValueChanged;

        public int getValue()
        {
            if (this.Checked)
                return 1;
            else
                return 0;
        }

        /// <summary>
        /// Same rules as the check box: other names are ignored, 0 and 1 are applied, any other
        /// value throws.
        /// </summary>
        public void setValue(VariableSetting args)
        {
            if (args.VariableName != this._variableName)
                return;

            switch (args.Value)
            {
                case 0:
                    this.Checked = false;
                    break;
                case 1:
                    this.Checked = true;
                    break;
                default:
                    throw new Exception("Try to set illegal value to SdRadioButton");
            }

        }

        public Dictionary<string, int> getMemValueTable()
        {
            Dictionary<string, int> dict = new Dictionary<string, int>();

            dict.Add("Checked", 1);
            dict.Add("UnChecked", 0);

            return dict;
        }
    }

    [DisplayName("Sub Form Button")]
    public class SdSubFormButton : Button, INeedInitialize, IClickable
    {

        public event EventHandler OnControlClick;

        /// <summary>
        /// Only stored here; the name is not looked up in this class.
        /// </summary>
        private string _subForm;

        [Browsable(true)]
        public string SubForm
        {
            get { return _subForm; }
            set { _subForm = value; }
        }

        private bool _sdEnabled = true;

        [DisplayName("Enabled")]
        public bool SdEnabled
        {
            get { return _sdEnabled; }
            set { _sdEnabled = value; }
        }

        private bool _sdVisible = true;

        [DisplayName("Visible")]
        public bool SdVisible
        {
            get { return _sdVisible; }
            set { _sdVisible = value; }
        }

        public SdSubFormButton()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SdSubFormButton
            // 
            this.Font = new System.Drawing.Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ResumeLayout(false);
        }

        public void initialize()
        {
            this.Enabled = _sdEnabled;
            this.Visible = _sdVisible;
        }

        protected override void SetVisibleCore(bool value)
        {
            base.SetVisibleCore(value);
        }

        /// <summary>
        /// The base Click handlers run before OnControlClick subscribers, who receive this button
        /// as the sender.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (this.OnControlClick != null)
                this.OnControlClick(this, e);
        }

    }


    [DisplayName("TabControl")]
    public class SdTabControl : TabControl, INeedInitialize
    {
        private bool _sdEnabled = true;

        [DisplayName("Enabled")]
        public bool SdEnabled
        {
            get { return _sdEnabled; }
            set { _sdEnabled = value; }
        }

        private bool _sdVisible = true;

        [DisplayName("Visible")]
        public bool SdVisible
        {
            get { return _sdVisible; }
            set { _sdVisible = value; }
        }

        public SdTabControl()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SdTabControl
            // 
            this.Font = new System.Drawing.Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            this.ResumeLayout(false);

            this.SelectedIndex = 0;
        }


        /// <summary>
        /// Sets its own state, then initializes the direct controls of every tab page; the pages
        /// themselves are not initialized.
        /// </summary>
        public void initialize()
        {
            this.Enabled = _sdEnabled;
            this.Visible = _sdVisible;

            foreach (TabPage childCtrl in this.TabPages)
            {
                foreach (Control item in childCtrl.Controls)
                {
                    INeedInitialize control = item as INeedInitialize;
                    if (control != null)
                        control.initialize();
                }
            }
        }
    }

    #endregion
}
