/*
 * Runs the production window of a device programmer. On load it fills in the device and project
 * details, builds one toolbar button and one Functions menu item for each allowed function, and
 * puts the buffer option panel that matches the project's buffer group into pnlBufferControl.
 * Every function click goes through functionExecute_Click. That method checks the hardware and
 * user data, saves buffer settings, reloads user data, opens ReadForm or FunctionExecuteForm, and
 * then closes the buffer again. Before a non-Read run it writes BasicInfo.txt and
 * ProgramSetting.ini. Shared state is _fastKey for shortcut keys, _wmc and _jobName for the
 * joblite auto-switch, and RunTimeInfo's flags.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using System.Reflection;
using System.Diagnostics;

using Ipe300Common;
using DorreVex;
using CynoDex;
using Ipe300ProgrammerSystem;

namespace DraviTia
{
    internal partial class ProductionForm : Form
    {
        /// <summary>
        /// Top-level controller; the two fields below are taken from it in the constructor, so all
        /// three refer to the same session.
        /// </summary>
        private MainController _controller;
        private TorvoNiaProductionController _productionController;
        private TorvoNiaProgrammerController _programmerController;

        /// <summary>
        /// Head name that turns head control off: ProductionForm_Load sets _headControl to false
        /// when the part's head equals this text.
        /// </summary>
        private readonly string _qcHead = "HD-POD-LED";  //AST-SP8826-A3 HD-POD-LED
        /// <summary>
        /// Driver method name probed in ProductionForm_Load; the Option menu with the top-LED
        /// auto-off item is shown only when the driver has it.
        /// </summary>
        private readonly string _checkICFunctionName = "CheckIC";
        /// <summary>
        /// Written into the executable folder by createBasicInfoFile, one value per line.
        /// </summary>
        private readonly string _basicInfoFileName = "BasicInfo.txt";
        private readonly string _socketCountFileName = "SocketCount.txt";
        /// <summary>
        /// INI file written by createProgramBasicInfoFile and ChecksumCRC, all under the BasicInfo
        /// section.
        /// </summary>
        private readonly string _programSettingFileName = "ProgramSetting.ini";

        /// <summary>
        /// When true, FormClosing cancels the close, but only after its cleanup has already run.
        /// </summary>
        private bool _isClosing = false;
        /// <summary>
        /// Passed to ReadForm and FunctionExecuteForm; it is recomputed on every load from the
        /// part's head.
        /// </summary>
        private bool _headControl = true;  //AST-SP8826-A3 HeadLed Disconnected
        /// <summary>
        /// Maps an upper-case letter to the toolbar button it triggers; ProductionForm_KeyDown
        /// looks keys up here. Keys are unique, so each letter triggers at most one button.
        /// </summary>
        private Dictionary<char, ToolStripButton> _fastKey = new Dictionary<char, ToolStripButton>();

        /// <summary>
        /// Created only in ProductionForm_OnShown when a job file or program-data INI is loaded, so
        /// it stays null in plain project mode and the joblite auto-switch never runs.
        /// </summary>
        private WindowsMessageCustom _wmc;
        /// <summary>
        /// Job file path. It is matched against the joblite path in functionExecute_Click and used
        /// to build joblite names in saveAsJobliteFileToolStripMenuItem_Click.
        /// </summary>
        private string _jobName;

        /// <summary>
        /// Only caches the controllers; all UI filling waits for the Load event, which the designer
        /// wires up.
        /// </summary>
        internal ProductionForm(MainController controller)
        {
            InitializeComponent();
            _controller = controller;
            _productionController = _controller.ProductionController;
            _programmerController = _controller.ProgrammerController;
        }

        /// <summary>
        /// Load steps in order: window title, part and version labels, menu visibility by mode,
        /// function buttons with their shortcut letters, the buffer panel, the option menu, then
        /// handler idle, buffer close and screensaver/sleep suppression.
        /// </summary>
        private void ProductionForm_Load(object sender, EventArgs e)
        {
            // The title gets the driver model name and exe version, plus a tag when symbol
            // debugging is on; in job mode the job file path is appended after it.
            if (RunTimeInfo.DriverSymbolDebug)
                this.Text = string.Format("{0} - v{1} [Symbol Debug]", _productionController.CurrentDriverManager.CurrnetDriver.ModelName, IpeInfo.ExeVerison);
            else
                this.Text = string.Format("{0} - v{1}", _productionController.CurrentDriverManager.CurrnetDriver.ModelName, IpeInfo.ExeVerison);

            if (_productionController.IsLoadJobFile)
            {
                this.Text = this.Text + " - " + _productionController.CurrentDriverManager.CurrnetDriver.JobFilePath;
            }

            // The labels may clip long text, so each value is also set as a tooltip below.
            labManufacturer.Text = _productionController.CurrentDriverManager.CurrnetDriver.PartNumberInfo.Manufacturer;
            labDeviceName.Text = _productionController.CurrentDriverManager.CurrnetDriver.PartNumberInfo.PartNumber;
            labHead.Text = _productionController.CurrentDriverManager.CurrnetDriver.PartNumberInfo.Head;

            ToolTip showAllMessage = new ToolTip(this.components);
            showAllMessage.SetToolTip(labManufacturer, _productionController.CurrentDriverManager.CurrnetDriver.PartNumberInfo.Manufacturer);
            showAllMessage.SetToolTip(labDeviceName, _productionController.CurrentDriverManager.CurrnetDriver.PartNumberInfo.PartNumber);
            showAllMessage.SetToolTip(labHead, _productionController.CurrentDriverManager.CurrnetDriver.PartNumberInfo.Head);

            Version projectVersion = _productionController.ProjectManager.CurrentProject.ProjectTable.ProjectVersion;
            labVersion1.Text = projectVersion.Major.ToString();
            labVersion2.Text = projectVersion.Minor.ToString();
            labVersion3.Text = projectVersion.Build.ToString();
            labVersion4.Text = projectVersion.Revision.ToString();

            // In job mode with editing allowed, the save and finish items stay visible but
            // disabled until editJobToolStripMenuItem_Click unlocks them. In job mode without
            // editing, the edit items are hidden entirely. In project mode the job-only items are
            // hidden and joblite saving waits for a job file to be saved.
            if (_productionController.IsLoadJobFile)
            {
                if (_productionController.JobManager.EditJob)
                {
                    this.saveJobFileToolStripMenuItem.Enabled = false;
                    finishEditJobToolStripMenuItem.Enabled = false;
                    saveAsJobliteFileToolStripMenuItem.Enabled = false;
                }
                else
                {
                    this.editJobToolStripMenuItem.Visible = false;
                    finishEditJobToolStripMenuItem.Visible = false;
                    saveAsJobliteFileToolStripMenuItem.Visible = false;
                }
            }
            else
            {
                this.editJobToolStripMenuItem.Visible = false;
                finishEditJobToolStripMenuItem.Visible = false;
                switchJobliteFileToolStripMenuItem.Visible = false;
                saveAsJobliteFileToolStripMenuItem.Enabled = false;
            }

            //AST-SP8826-A3 HeadLed Disconnected (S)----------
            if (_productionController.CurrentDriverManager.CurrnetDriver.PartNumberInfo.Head == _qcHead)
                _headControl = false;
            else
                _headControl = true;
            //AST-SP8826-A3 HeadLed Disconnected (E)----------

            System.Resources.ResourceManager rm = new System.Resources.ResourceManager("Ipe300Common.Properties.Resources", typeof(Ipe300Common.Properties.Resources).Assembly);

            // Loads the function name list from the project; the loop below reads it back through
            // FunctionNamelist.
            _productionController.setFunctionNamelist = _productionController.ProjectManager.getProgramFunctionNameList();
            // setAutoButtonList holds the upper-case names whose buttons are suppressed by the INI
            // or registry switches; setAutoFunctionList is an allow-list that only applies when
            // setAutoArea is true.
            List<string> setAutoButtonList = new List<string>();
            List<string> setAutoFunctionList = new List<string>();
            bool setAutoArea = false;

            if (GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_ON_OFF[(int)GConstants.SETTING_INI_INDEX.AUTO_Button] == true)
                setAutoButtonList.Add("AUTO");

            // PROGRAM is hidden when either the INI switch or the registry switch is on.
            if (GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_ON_OFF[(int)GConstants.SETTING_INI_INDEX.PROGRAM_Button] == true ||
                GConstants.PROGRAMMER_GENERAL_SETTINGS_REG_ON_OFF[(uint)GConstants.REG_SETTING_PROGRAMMER.Enable_Program] == true)
                setAutoButtonList.Add("PROGRAM");

            if (GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_ON_OFF[(int)GConstants.SETTING_INI_INDEX.VERIFY_Button] == true)
                setAutoButtonList.Add("VERIFY");

            if (GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_ON_OFF[(int)GConstants.SETTING_INI_INDEX.READ_Button] == true)
                setAutoButtonList.Add("READ");

            if (GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_ON_OFF[(int)GConstants.SETTING_INI_INDEX.BLANK_Button] == true)
                setAutoButtonList.Add("BLANK");

            if (GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_ON_OFF[(int)GConstants.SETTING_INI_INDEX.ERASE_Button] == true)
                setAutoButtonList.Add("ERASE");

            // Filter: setting Auto function list
            if (GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_ON_OFF[(int)GConstants.SETTING_INI_INDEX.SetAuto_ON] == true)
            {
                // With SetAuto on, only AUTO, VERIFY and READ survive, minus any of them already
                // in the hidden list. For example, with the READ button switch on, only VERIFY and
                // AUTO remain, and AUTO goes too if the AUTO switch is on.
                setAutoArea = true;
                setAutoFunctionList.Add("AUTO");
                setAutoFunctionList.Add("VERIFY");
                setAutoFunctionList.Add("READ");
            }

            // Each surviving name gets a menu item and a toolbar button. Both carry the raw
            // function name in Name, and functionExecute_Click reads that name to decide what to
            // run.
            foreach (string functionName in _productionController.FunctionNamelist)
            {
                // PS-3815 filter out AUTO button, FUNCTION_ITEM_AUTO.Contains test@170623
                if (setAutoButtonList.Contains(functionName.ToUpper()))
                    continue;

                // user setting filter start
                if (setAutoArea && !setAutoFunctionList.Contains(functionName.ToUpper()))
                        continue;
                // user setting filter end

                // --ex: Source:"BLANK CHECK" Target:"BLANKCHECK" --
                string rmFormat = functionName.Replace(" ", "");
                // A slash is not kept in a resource key, so a name such as "Read/Verify" is looked
                // up as "Read_Verify"; the lookup ignores case.
                rmFormat = rmFormat.Replace("/", "_");
                rm.IgnoreCase = true;
                // If no localized string exists for the key, the raw function name is shown.
                String buttonText = String.IsNullOrEmpty(rm.GetString(rmFormat)) ? functionName : rm.GetString(rmFormat);
                Char buttonOnMnemonic = '\0';

                // The menu item is added before the shortcut mark is applied, so its text never
                // carries the underline or the "(X)" suffix.
                ToolStripMenuItem functionItem = new ToolStripMenuItem(buttonText);
                functionItem.Name = functionName;
                functionItem.Click += new EventHandler(functionExecute_Click);
                functionsToolStripMenuItem.DropDownItems.Add(functionItem);

                // Shortcut letter: the first letter of the raw name not already in _fastKey,
                // upper-cased. In en-US a combining underline is inserted right after that
                // character in the shown text. IndexOf is case-sensitive, and when it returns -1
                // the mark goes at position 0.
                if (Thread.CurrentThread.CurrentUICulture.ToString() == "en-US")
                {
                    foreach (char cc in functionName.ToCharArray())
                    {
                        if (!_fastKey.ContainsKey(char.ToUpper(cc)) && char.IsLetter(cc))
                        {
                            buttonOnMnemonic = char.ToUpper(cc);
                            buttonText = buttonText.Insert(buttonText.IndexOf(cc) + 1, "̲");
                            break;
                        }
                    }
                }
                else
                {
                    // Outside en-US the text may not contain the letter, so the letter is appended
                    // instead. For example, a localized Read button gets "(R)" with R underlined,
                    // and functionExecute_Click cuts at '(' to drop it again.
                    foreach (char cc in functionName.ToCharArray())
                    {
                        if (!_fastKey.ContainsKey(char.ToUpper(cc)) && char.IsLetter(cc))
                        {
                            buttonOnMnemonic = char.ToUpper(cc);
                            buttonText = buttonText + "(" + buttonOnMnemonic.ToString() + "̲)";
                            break;
                        }
                    }
                }

                // The button is styled with the green background and function icon, as btnContact
                // is in the designer.
                ToolStripButton button = new ToolStripButton(buttonText);
                button.Margin = new Padding(3);
                button.Image = global::DraviTia.Properties.Resources.Button_Function;
                button.ImageScaling = ToolStripItemImageScaling.None;
                button.BackgroundImageLayout = ImageLayout.Stretch;
                button.BackgroundImage = global::DraviTia.Properties.Resources.Button_Green;
                button.ToolTipText = buttonText;
                button.Name = functionName;
                functionsToolStrip.Items.Add(button);
                button.Click += new EventHandler(functionExecute_Click);
                // Names with no free letter get no shortcut; for example, a second function
                // starting only with letters already taken stays mouse-only.
                if (buttonOnMnemonic != '\0')
                    _fastKey.Add(buttonOnMnemonic, button);
            }

            // Builds the buffer option panel; it throws for a buffer group it does not handle,
            // which aborts the rest of Load.
            createBufferControls();

            labDeviceDescription.Text = _productionController.ProjectManager.CurrentProject.ProjectTable.DeviceDescription;

            // The Option menu is only offered when the driver has the CheckIC method; its check
            // state starts from the programmer's current top-LED auto-off value.
            if (_controller.ProgrammerController.getDriverMethod(_checkICFunctionName))
            {
                optionToolStripMenuItem.Visible = true;
                autoRemoveToolStripMenuItem.Checked = _programmerController.getTopLEDAutoOff();
            }
            else
                optionToolStripMenuItem.Visible = false;

            // The handler is set to idle and any open buffer is closed before the operator starts,
            // so no earlier state carries into the first function run.
            _controller.ProgrammerController.setHandlerState(HandlerModeState.Idle);

            labHeadDescriptoin.Text = _productionController.CurrentDriverManager.CurrnetDriver.PartNumberInfo.HeadDescription;

            _controller.ProgrammerController.InternalDataManager.closeBuffer();
            OSControlManager.DisableScreensaver();
            OSControlManager.PreventSleep();

            // PS-2047 Remember the Applications Settings@20170301
            RunTimeInfo.Setup_FormUI_data(new Point(this.Location.X, this.Location.Y));
            // Form open clearProgramSetting
            List<string> inputMethodNameList = new List<string>() { "DataInfo", "BasicInfo", "HDCP" };
            // These three sections of the runtime program settings are cleared on every form open;
            // FormClosing clears only BasicInfo.
            RunTimeInfo.clearProgramSetting(inputMethodNameList);
        }

        /// <summary>
        /// Auto-start: in job or program-data INI mode it runs the first function whose trimmed,
        /// lower-cased name is "auto", as if its button were clicked. Nothing runs if there is no
        /// such function.
        /// </summary>
        private void ProductionForm_OnShown(object sender, EventArgs e)
        {
            if (_productionController.IsLoadJobFile || RunTimeInfo.CONDITION_FLAGS.IsLoadProgDataINI)
            {
                _wmc = new WindowsMessageCustom();
                _jobName = _productionController.CurrentDriverManager.CurrnetDriver.JobFilePath;
                foreach (string functionName in _productionController.FunctionNamelist)
                {
                    if (functionName.Trim().ToLower() == "auto")
                    {
                        // A bare button only carries the function name; its text is empty, so the
                        // dialogs opened for it get an empty title.
                        ToolStripButton functionButton = new ToolStripButton();
                        functionButton.Name = functionName;

                        functionExecute_Click(functionButton, e);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Undoes what Load set up: clears the BasicInfo program settings, closes the buffer and
        /// the serial-number manager, and restores the screensaver and sleep. All of this runs
        /// before the _isClosing check.
        /// </summary>
        private void ProductionForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            List<string> inputMethodNameList = new List<string>() { "BasicInfo" };
            RunTimeInfo.clearProgramSetting(inputMethodNameList);

            _controller.ProgrammerController.InternalDataManager.closeBuffer();
            _controller.ProgrammerController.SNManager.close();
            OSControlManager.EnableScreensaver();
            OSControlManager.RestoreSleep();
            if (_isClosing)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Central function runner for toolbar buttons, menu items, the auto-start and the joblite
        /// switch. Each precondition that fails ends it early and shows a message. The Read branch
        /// ends in ReadForm; every other name ends in FunctionExecuteForm. The buffer is closed on
        /// both paths.
        /// </summary>
        private void functionExecute_Click(object sender, EventArgs e)
        {
            string functionName = string.Empty;
            string functionShowText = string.Empty;

            if (sender is ToolStripButton)
            {
                // The toolbar text may carry the en-US underline or the "(X)" suffix; only the
                // menu item text is free of them.
                functionName = ((ToolStripButton)sender).Name;
                // A bare button's unset text is empty (Mono gives null for it).
                functionShowText = ((ToolStripButton)sender).Text ?? string.Empty;

                // Mnemonic function name remove (e)
                // ex: Read(R) >> Read
                string[] splitString = functionShowText.Split(new char[] { '(' });
                // Only the part before the first '(' is kept, so a localized name that itself
                // contains '(' is cut there as well.
                functionShowText = splitString[0];
            }
            else if (sender is ToolStripMenuItem)
            {
                functionName = ((ToolStripMenuItem)sender).Name;
                functionShowText = ((ToolStripMenuItem)sender).Text;
            }

            // If no programmer bank was detected, the operator can still go on by answering Yes;
            // No cancels the run.
            if (_programmerController.HardwareManager.DetectResult == HardwareDetectResult.BankUnableToDetect)
            {
                DialogResult result = DialogResult.Yes;
                string message = Ipe300Common.Properties.Resources.UnableToDetectProgrammer;
                result = MessageBox.Show(message, functionShowText, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (result != DialogResult.Yes)
                    return;
            }

            // Check user data can used
            if (_productionController.BufferManagerCollection.checkUserDataExist() == false)
            {
                string Message = Ipe300Common.Properties.Resources.FileNotFound;
                MessageBox.Show(Message, functionName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            else
            {
                // Check Setting is correct
                if (_productionController.checkBufferSetting() == false)
                    return;
            }

            // Buffer settings are saved to the job setting file before user data is processed and
            // loaded, so the processor and the load read the current panel values.
            string jobSettingPath = IpeInfo.CurrentProjectFolderPath + Ipe300Common.Properties.Settings.Default.JobSettingFileName;
            _productionController.saveBufferSetting(jobSettingPath);
            _productionController.UserDataProcessor = UserDataProcessor.getUserDataProcessor(_productionController);
            // Only some buffer setups need preprocessing; cancelling that dialog cancels the whole
            // function run.
            if (_productionController.UserDataProcessor.checkUserDataProcess())
            {
                UserDataProcessForm form = new UserDataProcessForm(_productionController);
                if (form.ShowDialog() == DialogResult.Cancel)
                {
                    return;
                }
            }

            // The buffer is closed first so that loadUserData(true) reopens it with the user data
            // just prepared.
            _controller.ProgrammerController.InternalDataManager.closeBuffer();
            _controller.ProgrammerController.loadUserData(true);

            // In job mode the original user-data path is recorded under DataInfo/UserDataPath. For
            // non-NAND groups this is the third newline-separated part of the first entry, which
            // needs at least three parts. For NAND it is the first image file, if any.
            if (RunTimeInfo.CONDITION_FLAGS.IsLoadJobFile == true &&
                RunTimeInfo.ChecksumResults.SourceFile.UserDataOriginalPath.Count > 0)
            {
                // SP-7292 NAND Original Data path is xxx1\nFfff2\nxxx3
                // Other Original Data path is Path1\Path2\Path3
                if (RunTimeInfo.BufferGroup != BufferGroup.NANDFLASH)
                {
                    string[] original_path = RunTimeInfo.ChecksumResults.SourceFile.UserDataOriginalPath[0].Split(new char[] { '\n' });
                    RunTimeInfo.writeProgramSetting("DataInfo", "UserDataPath", original_path[2]);
                }
                else
                {
                    // The cast assumes a NANDFLASH project always holds a NANDBufferSetting.
                    var fileList = ((NANDBufferSetting)_productionController.ProjectManager.CurrentProject.BufferSetting).ReassembleInfo.ImageFileInfoList;
                    if (fileList != null && fileList.Count > 0)
                        RunTimeInfo.writeProgramSetting("DataInfo", "UserDataPath", fileList[0].FullPath);
                }
            }

            // The comparison is exact and case-sensitive; any other name, including "read", takes
            // the FunctionExecuteForm path.
            if (functionName == "Read")
            {
                _productionController.saveConfigSetting(jobSettingPath);  //AST-SP8745
                // The result is preset to CopySuccessful. A ReadForm that never sets it leaves the run
                // counted as passed.
                _controller.ProgrammerController.ReadManager.ReadMasterResult = ReadResult.CopySuccessful;
                // The dialog runs modal; the checksum choice made in it is copied back and saved
                // right after it closes.
                ReadForm form = new ReadForm(_controller, _headControl); //AST-SP8826-A3
                form.ShowDialog();

                // Restore ReadMaster calculated checksum setting after ReadForm opened.
                _productionController.ProjectManager.CurrentProject.BufferSetting.CopyMasterCalculateChecksum = form.calculateChecskum;
                _productionController.saveBufferSetting(jobSettingPath);

                // ReadResult.None means nothing was read, so the buffer panel is kept as it is. On
                // success the job settings are reloaded and the new data marked processed.
                // Otherwise every buffer's imported user data is cancelled and the panel is
                // rebuilt empty.
                if (form.ReadResult != ReadResult.None)
                {
                    if (_controller.ProgrammerController.ReadManager.ReadMasterResult == ReadResult.CopySuccessful)
                    {
                        // Reloading here is what picks up the read master data;
                        // createBufferControls then shows it.
                        _productionController.LoadCurrentProjectJobSettings(jobSettingPath);  // Keep overwrite setting
                        setUserDataProcessStatus();
                        createBufferControls();
                    }
                    else
                    {
                        // Clear Buffer Setting Source FileName
                        foreach (string bufferName in _controller.ProductionController.BufferManagerCollection.BufferManagerTable.Keys)
                            _controller.ProductionController.BufferManagerCollection.cancelImportUserData(bufferName);

                        _controller.ProgrammerController.InternalDataManager.closeBuffer();
                        createBufferControls();
                    }
                }
            }
            else
            {
                // Config, serial-number and conversion settings are reloaded right before the run,
                // so changes saved since the last run take effect.
                _controller.loadConfigSetting();
                _controller.loadSerialNumberSetting();
                _controller.loadUserDataConvertInfo(_productionController.ProjectManager.CurrentProject.ProjectTable.BufferGroup);

                // Both info files are written before the run form opens, using the job settings
                // saved above.
                createBasicInfoFile();
                createProgramBasicInfoFile();  // PS-2991 Imporve workflow to servo programmer@20170418
                FunctionExecuteForm form = new FunctionExecuteForm(_controller, functionName, _headControl, _wmc); //AST-SP8826-A3
                // When a window message arrives, JobliteClose is called on the run form; the
                // handler is added after the form is built and before it is shown.
                if (_wmc != null)
                    _wmc.OnCommandReceived += form.JobliteClose;
                form.ShowDialog();

                // Keep overwrite setting
                createBufferControls();
                // Handler state and function-form name go back to idle and "None", and the config
                // is saved, so the next run starts from a clean state.
                _controller.ProgrammerController.setHandlerState(HandlerModeState.Idle);
                _controller.ProgrammerController.HandlerModeStateManager.setFunctionForm("None");
                _productionController.saveConfigSetting(jobSettingPath);  //AST-SP8745
            }

            _controller.ProgrammerController.InternalDataManager.closeBuffer();
            // Waits 1000 ms after closing the buffer before a possible joblite switch or return.
            Procedure.Sleep(1000);

            // PS-2368 porject file and joblite file mode switch auto run function@20170612
            if (_productionController.IsLoadJobFile &&
                File.Exists(Application.StartupPath + "\\LANDABEXNet.ini") &&
                _wmc != null && _wmc.WindowMessage)
            {
                // The flag is cleared before the switch, so one window message triggers at most
                // one switch.
                _wmc.WindowMessage = false;
                string jobliteFilePath = IniFileHandler.read("Job_files", "joblite", Application.StartupPath + "\\LANDABEXNet.ini");
                // The joblite path must contain the job path without ".job2". For example, job
                // "A.job2" gives "A", which matches "A_line1.joblite2"; otherwise the method
                // returns here.
                if (!jobliteFilePath.Contains(_jobName.Replace(".job2", "")))
                    return;

                _productionController.JobManager.loadJobliteFile(jobliteFilePath);
                if (_productionController.JobManager.switchJobliteForm())
                {
                    _programmerController.WorkflowManager.reloadDriverSetting();
                    LogManager.write(string.Format("{0} Switch Job Setting successful !", DateTime.Now.ToString("HH:mm:ss")));

                    ToolStripButton functionButton = new ToolStripButton();
                    functionButton.Name = _productionController.JobManager.PopupFuntionForm;

                    // Re-enters this method with the joblite's chosen function, so the whole
                    // check, load and run sequence repeats for the new settings.
                    functionExecute_Click(functionButton, e);
                }
            }
        }

        private void programmerStatusMenuItem_Click(object sender, EventArgs e)
        {
            ProgrammerStatusForm form = new ProgrammerStatusForm(_controller.ProgrammerController);
            form.ShowDialog();
        }

        private void exitMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void saveJobFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The default file name is Manufacturer_PartNumber, passed through getValidFileName.
            saveJobFileDialog.FileName = Utility.getValidFileName(_productionController.CurrentDriverManager.CurrnetDriver.PartNumberInfo.Manufacturer + "_" + _productionController.CurrentDriverManager.CurrnetDriver.PartNumberInfo.PartNumber);
            if (saveJobFileDialog.ShowDialog() == DialogResult.OK)
            {
                JobEditPasswordForm passwordForm = new JobEditPasswordForm(_productionController);
                passwordForm.ShowDialog();
                SaveJobFileForm saveJobform = new SaveJobFileForm(_productionController);
                // The job file is written before the progress form is shown, so that form appears
                // only after saving has finished.
                _productionController.saveJobFile(saveJobFileDialog.FileName);
                saveJobform.ShowDialog();
                saveJobform.Close();

                saveAsJobliteFileToolStripMenuItem.Enabled = true;
                // Saving joblites is enabled only after a job file exists; its menu text names the
                // file it is based on.
                saveAsJobliteFileToolStripMenuItem.Text += " base on (" + saveJobFileDialog.FileName + ")";

                // PS-2368 porject file and joblite file mode switch auto run function@20170612
                _jobName = saveJobFileDialog.FileName;
            }
        }

        /// <summary>
        /// Replaces the buffer option panel with a new one for the project's buffer group; each
        /// control gets both controllers and fills the panel. Called on load and after every
        /// function run so the panel shows current data.
        /// </summary>
        private void createBufferControls()
        {
            for (int i = 0; i < pnlBufferControl.Controls.Count; i++)
            {
                Control control = pnlBufferControl.Controls[i];
                control.Dispose();
            }
            pnlBufferControl.ResumeLayout();

            switch (_productionController.ProjectManager.CurrentProject.ProjectTable.BufferGroup)
            {
                case BufferGroup.General:
                    BinaryBufferOptionControl binaryControl = new BinaryBufferOptionControl(_productionController, _programmerController);
                    binaryControl.Parent = pnlBufferControl;
                    binaryControl.Dock = DockStyle.Fill;
                    break;

                case BufferGroup.eMMC:
                    eMMCBufferOptionControl eMMCControl = new eMMCBufferOptionControl(_productionController, _programmerController);
                    eMMCControl.Parent = pnlBufferControl;
                    eMMCControl.Dock = DockStyle.Fill;
                    break;

                case BufferGroup.GenericNAND:
                    GenericNANDBufferOptionControl NANDControl = new GenericNANDBufferOptionControl(_productionController, _programmerController);
                    NANDControl.Parent = pnlBufferControl;
                    NANDControl.Dock = DockStyle.Fill;
                    break;

                case BufferGroup.NANDFLASH:
                    NANDBufferOptionControl nandControl = new NANDBufferOptionControl(_productionController, _programmerController);
                    nandControl.Parent = pnlBufferControl;
                    nandControl.Dock = DockStyle.Fill;
                    break;

                case BufferGroup.Module:
                    ModuleBufferOptionControl moduleControl = new ModuleBufferOptionControl(_productionController, _programmerController);
                    moduleControl.Parent = pnlBufferControl;
                    moduleControl.Dock = DockStyle.Fill;
                    break;

                case BufferGroup.MultiSubBuffer:
                    MultiSubBufferOptionControl multiSubControl = new MultiSubBufferOptionControl(_productionController, _programmerController);
                    multiSubControl.Parent = pnlBufferControl;
                    multiSubControl.Dock = DockStyle.Fill;
                    break;

                case BufferGroup.PLD:
                    PLDBufferOptionControl pldControl = new PLDBufferOptionControl(_productionController, _programmerController);
                    pldControl.Parent = pnlBufferControl;
                    pldControl.Dock = DockStyle.Fill;
                    break;

                default:
                    // Buffer groups without a matching panel control stop with an exception.
                    throw new Exception("Buffer group not supported");
            }
        }

        /// <summary>
        /// Recursively disables every control under the given one except the dump and save-buffer
        /// buttons. Labels and scrollable containers are left as they are, but their children are
        /// still visited. The greyed-out btnBufferForm image is created once and passed back
        /// through image, so later calls reuse it.
        /// </summary>
        public void setItemDisable(Control control, ref Bitmap image)
        {
            foreach (Control childControl in control.Controls)
            {
                if (!(childControl is ScrollableControl) && !(childControl is Label))
                {
                    // PS-1180 (S)
                    if (childControl.Name == "btnBufferForm")
                    {
                        childControl.Enabled = false;
                        if (image == null)
                        {
                            // The image is copied before greying, so the button's original
                            // background image is not changed in place.
                            image = new Bitmap(childControl.BackgroundImage);
                            image = (Bitmap)ToolStripRenderer.CreateDisabledImage(image);
                        }
                        childControl.BackgroundImage = image;
                    }
                    // PS-1180 (E)
                    else if (childControl.Name != "btnDumpForm" && childControl.Name != "btnSaveBuffer")
                        childControl.Enabled = false;
                    else
                        childControl.Enabled = true;
                }

                // Recursion goes into any control that has children, whether or not it was
                // disabled above.
                if (childControl.Controls.Count != 0)
                    setItemDisable(childControl, ref image);
            }
        }

        /// <summary>
        /// General and MultiSubBuffer are left as they are. For the other groups, only buffers that have a
        /// user-data file are marked processed, and this never sets an entry back to false.
        /// </summary>
        private void setUserDataProcessStatus()
        {
            switch (_productionController.ProjectManager.CurrentProject.ProjectTable.BufferGroup)
            {

                case BufferGroup.General:
                case BufferGroup.MultiSubBuffer:
                    break;

                case BufferGroup.eMMC:
                case BufferGroup.NANDFLASH:
                case BufferGroup.Module:
                case BufferGroup.GenericNAND:
                case BufferGroup.PLD:
                    foreach (BufferManager bufferManager in _productionController.BufferManagerCollection.BufferManagerTable.Values)
                    {
                        string bufferName = bufferManager.BufferInfo.Name;
                        // A null file path means no user data was imported for that buffer, so its
                        // entry is not touched.
                        if (bufferManager.UserDataFilePath != null)
                            _productionController.BufferManagerCollection.UserDataProcessTable[bufferName] = true;
                    }
                    break;

                default:
                    throw new Exception("Buffer group not supported");
            }
        }

        /// <summary>
        /// Flips the check mark and stores the new value both in the job's programmer setting and
        /// on the programmer, so saved jobs and the live hardware stay in sync.
        /// </summary>
        private void autoRemoveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            autoRemoveToolStripMenuItem.Checked = !autoRemoveToolStripMenuItem.Checked;
            _productionController.JobManager.ProgrammerSetting.TopLedAutoOff = autoRemoveToolStripMenuItem.Checked;
            _programmerController.setTopLEDAutoOff(autoRemoveToolStripMenuItem.Checked);
        }

        private void ProductionForm_KeyDown(object sender, KeyEventArgs e)
        {
            // Key codes for A–Z match the upper-case character codes, so a letter key finds its
            // button in _fastKey. The designer sets KeyPreview, so this fires even when a child
            // control has focus.
            char c = (char)e.KeyCode;
            if (_fastKey.ContainsKey(c))
                _fastKey[c].PerformClick();

            if (e.KeyCode == Keys.F3)
            {
                OpenLogFile();
            }

            // F6 runs a buffer content analysis for NANDFLASH projects only. It repeats the save,
            // process and load steps of functionExecute_Click, then opens AnalisysForm on all
            // buffers.
            if (e.KeyCode == Keys.F6)
            {
                if (_productionController.ProjectManager.CurrentProject.ProjectTable.BufferGroup != BufferGroup.NANDFLASH) return;
                string jobSettingPath = IpeInfo.CurrentProjectFolderPath + Ipe300Common.Properties.Settings.Default.JobSettingFileName;
                _productionController.saveBufferSetting(jobSettingPath);
                _productionController.UserDataProcessor = UserDataProcessor.getUserDataProcessor(_productionController);
                if (_productionController.UserDataProcessor.checkUserDataProcess())
                {
                    UserDataProcessForm form = new UserDataProcessForm(_productionController);
                    if (form.ShowDialog() == DialogResult.Cancel)
                    {
                        return;
                    }
                }

                _controller.ProgrammerController.InternalDataManager.closeBuffer();
                _controller.ProgrammerController.loadUserData(true);

                // Both checks can be true at once: the message reports buffers left unprocessed,
                // and the analysis still opens if at least one buffer was processed.
                if (_productionController.UserDataProcessor.UserDataProcessTable.ContainsValue(false))
                    MessageBox.Show("Buffer is none!...",
                        "Buffer Test", MessageBoxButtons.OK, MessageBoxIcon.Information);
                if (_productionController.UserDataProcessor.UserDataProcessTable.ContainsValue(true))
                {
                    List<string> bufferList = new List<string>(_productionController.BufferManagerCollection.BufferManagerTable.Keys);

                    // Check Work flow ScanBadBlock method is exist or not
                    Type WorkFlowType = RunTimeInfo.WorkFlowType;
                    // The "Bad Block" mode is offered only when the workflow type has a
                    // ScanBadBlock method, found by reflection.
                    var isExist = WorkFlowType.GetMethod("ScanBadBlock");
                    List<string> modeList;

                    if (isExist != null)
                        modeList = new List<string>() { "0x00", "0xFF", "non-FF", "Bad Block" };
                    else
                        modeList = new List<string>() { "0x00", "0xFF", "non-FF" };

                    AnalisysForm form = new AnalisysForm(bufferList, modeList, _controller);
                    form.ShowDialog();
                }

                // The buffer is closed again whether or not the analysis ran.
                _controller.ProgrammerController.InternalDataManager.closeBuffer();
            }
        }

        private void saveAsJobliteFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SwitchJoblitePasswordForm password = new SwitchJoblitePasswordForm(_productionController, _jobName);
            password.ShowDialog();
            if (password.CreatJoblite)
            {
                // The joblite name is the job path with ".job2" replaced. For example, "A.job2"
                // with the name "line1" becomes "A_line1.joblite2".
                string jobliteName = _jobName.Replace(".job2", "_" + password.getJobliteName() + ".joblite2");
                _productionController.saveJobliteFile(jobliteName);
            }
        }

        /// <summary>
        /// Switching joblites is disabled while editing. The other items change only if the
        /// password form sets ReleaseFunction, which is also copied into RunTimeInfo.
        /// </summary>
        private void editJobToolStripMenuItem_Click(object sender, EventArgs e)
        {
            switchJobliteFileToolStripMenuItem.Enabled = false;
            JobEnterPasswordForm passwordForm = new JobEnterPasswordForm(_productionController, false);
            passwordForm.ShowDialog();

            if (_productionController.JobManager.ReleaseFunction)
            {
                LogManager.write(string.Format("{0} Start Edit Job !", System.DateTime.Now.ToString("HH:mm:ss")));
                finishEditJobToolStripMenuItem.Enabled = true;
                saveAsJobliteFileToolStripMenuItem.Enabled = true;
                saveJobFileToolStripMenuItem.Enabled = false;

                // PS-2368 porject file and joblite file mode switch auto run function@20170612
                editJobToolStripMenuItem.Enabled = false;
                RunTimeInfo.CONDITION_FLAGS.ReleaseFunction = true;
            }
        }

        /// <summary>
        /// Undoes editJobToolStripMenuItem_Click. Saving the job file comes back only when the
        /// Engineer_Control setting is on.
        /// </summary>
        private void finishEditJobToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LogManager.write(string.Format("{0} Finish Edit Job !", System.DateTime.Now.ToString("HH:mm:ss")));
            switchJobliteFileToolStripMenuItem.Enabled = true;

            _productionController.JobManager.ReleaseFunction = false;
            RunTimeInfo.CONDITION_FLAGS.ReleaseFunction = false;
            finishEditJobToolStripMenuItem.Enabled = false;
            saveAsJobliteFileToolStripMenuItem.Enabled = false;

            // follow environment setting.
            if (GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_ON_OFF[(int)GConstants.SETTING_INI_INDEX.Engineer_Control] == true)
                saveJobFileToolStripMenuItem.Enabled = true;

            // PS-2368 porject file and joblite file mode switch auto run function@20170612
            editJobToolStripMenuItem.Enabled = true;
        }

        private void switchJobliteFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SwitchJobliteForm buttonArray = new SwitchJobliteForm(_productionController);
            buttonArray.ShowDialog();
            // The switch runs only if the operator chose a joblite in SwitchJobliteForm and
            // switchJobliteForm succeeds. After the driver setting is reloaded, the joblite's
            // function is run through functionExecute_Click.
            if (_productionController.JobManager.SwitchFunctionForm)
            {
                if (_productionController.JobManager.switchJobliteForm())
                {
                    _programmerController.WorkflowManager.reloadDriverSetting();
                    LogManager.write(string.Format("{0} Switch Job Setting successful !", DateTime.Now.ToString("HH:mm:ss")));

                    // Everything after the first "  :  " is removed, so repeated switches replace
                    // the joblite suffix instead of stacking it.
                    this.Text = this.Text.Split(new string[] { "  :  " }, StringSplitOptions.RemoveEmptyEntries)[0];
                    string jobliteName = _productionController.JobManager.CurrentJobTitle;

                    if (jobliteName != string.Empty)
                    {
                        // The first character of the title is dropped and the text is cut at the
                        // last ".joblite2". A title with no ".joblite2" makes LastIndexOf return
                        // -1 and Substring throw.
                        jobliteName = jobliteName.Substring(1, jobliteName.Length - 1);
                        this.Text = this.Text + "  :  " + jobliteName.Substring(0, jobliteName.LastIndexOf(".joblite2"));
                    }


                    ToolStripButton functionButton = new ToolStripButton();
                    functionButton.Name = _productionController.JobManager.PopupFuntionForm;

                    functionExecute_Click(functionButton, e);
                }
            }
        }

        /// <summary>
        /// Opens the current log file in Notepad (F3). A missing file is reported as a warning, and
        /// a failure to start Notepad is shown as an error without crashing the form.
        /// </summary>
        private void OpenLogFile()
        {
            try
            {
                if (File.Exists(LogManager.LogFileName))
                {
                    Process.Start("notepad.exe", LogManager.LogFileName);
                }
                else
                {
                    MessageBox.Show(Ipe300Common.Properties.Resources.CanNotBeFound + "\n" + LogManager.LogFileName,
                        Ipe300Common.Properties.Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format(Ipe300Common.Properties.Resources.FileCanNotOpen, "") + "\n" + ex.Message,
                    Ipe300Common.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void createBasicInfoFile()
        {
            // The file is overwritten on each run. Reading the lines back depends on this exact
            // order: model, exe version, manufacturer, part number, head, checksum, project name,
            // project version, timeout, socket count, USB2 banks.
            string filePath = string.Format("{0}\\{1}", IpeInfo.ExePath, _basicInfoFileName);
            // The job setting file reloaded here is the one saveBufferSetting wrote in
            // functionExecute_Click.
            JobSetting jobSetting = JobSetting.load(_programmerController.InternalDataManager.JobSettingFilePath);
            PartNumberInfo partNumberInfo = jobSetting.PartNumberInfo;

            StreamWriter create_file = new StreamWriter(filePath, false);
            create_file.WriteLine(_programmerController.CurrentDriverManager.CurrnetDriver.ModelName);
            create_file.WriteLine(IpeInfo.ExeVerison);
            create_file.WriteLine(partNumberInfo.Manufacturer);
            create_file.WriteLine(partNumberInfo.PartNumber);
            create_file.WriteLine(partNumberInfo.Head);

            //CRC Checksum
            if (jobSetting.ChecksumOnlySourceFile)
                create_file.WriteLine(RunTimeInfo.ChecksumResults.IC.TotalChecksum);
            else
                create_file.WriteLine(_programmerController.InternalDataManager.getTotalChecksum().ToString("X8"));

            create_file.WriteLine(_programmerController.ProjectManager.CurrentProject.ProjectName);
            create_file.WriteLine(_programmerController.ProjectManager.CurrentProject.ProjectTable.ProjectVersion);
            // The timeout is written with 300 added, so 60 becomes 360; createProgramBasicInfoFile
            // writes the same value.
            create_file.WriteLine(_programmerController.ProjectManager.CurrentProject.ProjectTable.Timeout + 300);
            create_file.WriteLine((int)_programmerController.ProjectManager.CurrentProject.ProjectTable.DutCount);

            // SUB32 USB2 Bank No. (for DRV.ExecuteInstruction cmd=0x43 arg = "DisableUSB2BankNumber bank")
            if (_programmerController.HardwareManager.BankInterface == BankInterface.USB)
            {
                string bankNumberList = string.Empty;

                // Lists the bank numbers of USB2-speed banks with a trailing comma, for example
                // banks 1 and 3 give "1,3,". With no USB2 bank, or a non-USB interface, "N/A" is
                // written.
                foreach (BankCommunication bankCommunication in (_programmerController.HardwareManager.BankTable.Values.Select(k => k as USBCommunication).Where(w => w.UsbSpeed == UsbSpeed.USB2)))
                {
                    bankNumberList += bankCommunication.BankNumber + ",";
                }

                if (string.IsNullOrEmpty(bankNumberList))
                    create_file.WriteLine("N/A");
                else
                    create_file.WriteLine(bankNumberList);
            }
            else
            {
                create_file.WriteLine("N/A");
            }
            create_file.Close();

            // PS-1083: Create BasicInfo.txt for GUI Customized
            if (Directory.Exists("D:\\"))
            {
                string XMLPath = System.IO.Path.GetDirectoryName(string.Format("D:\\Hi-Lo\\{0}", _basicInfoFileName));
                if (!Directory.Exists(XMLPath))
                    Directory.CreateDirectory(XMLPath);

                string filePath2 = string.Format("D:\\Hi-Lo\\{0}", _basicInfoFileName);
                File.Copy(filePath, filePath2, true);
            }
        }

        /// <summary>
        /// Writes the same facts as createBasicInfoFile as BasicInfo keys in ProgramSetting.ini,
        /// adding the source-file MD5, the CRCs and, for dummy ID devices, the partition MD5.
        /// Unlike BasicInfo.txt, the file is updated key by key and not recreated.
        /// </summary>
        private void createProgramBasicInfoFile()
        {
            string programItemFilePath = string.Format("{0}\\{1}", IpeInfo.ExePath, _programSettingFileName);
            List<string> changeMethodNameList = new List<string>();
            JobSetting jobSetting = JobSetting.load(_programmerController.InternalDataManager.JobSettingFilePath);
            PartNumberInfo partNumberInfo = jobSetting.PartNumberInfo;

            IniFileHandler.write("BasicInfo", "Type", _controller.CurrentDriverManager.CurrnetDriver.ModelName, programItemFilePath);
            IniFileHandler.write("BasicInfo", "Version", Convert.ToString(IpeInfo.ExeVerison), programItemFilePath);
            IniFileHandler.write("BasicInfo", "MfrName", partNumberInfo.Manufacturer, programItemFilePath);
            IniFileHandler.write("BasicInfo", "TypeName", partNumberInfo.PartNumber, programItemFilePath);
            IniFileHandler.write("BasicInfo", "TopName", partNumberInfo.Head, programItemFilePath);

            //CRC Checksum
            ChecksumCRC(jobSetting, programItemFilePath);

            IniFileHandler.write("BasicInfo", "MD5", RunTimeInfo.ChecksumResults.SourceFile.MD5, programItemFilePath);
            IniFileHandler.write("BasicInfo", "DriverName", _programmerController.ProjectManager.CurrentProject.ProjectName, programItemFilePath);
            IniFileHandler.write("BasicInfo", "DriverVersion", Convert.ToString(_programmerController.ProjectManager.CurrentProject.ProjectTable.ProjectVersion), programItemFilePath);
            IniFileHandler.write("BasicInfo", "TimeoutTime", Convert.ToString(_programmerController.ProjectManager.CurrentProject.ProjectTable.Timeout + 300), programItemFilePath);
            IniFileHandler.write("BasicInfo", "EnableSocket", Convert.ToString((int)_programmerController.ProjectManager.CurrentProject.ProjectTable.DutCount), programItemFilePath);

            // SUB32 USB2 Bank No. (for DRV.ExecuteInstruction cmd=0x43 arg = "DisableUSB2BankNumber bank")
            if (_programmerController.HardwareManager.BankInterface == BankInterface.USB)
            {
                string bankNumberList = string.Empty;

                foreach (BankCommunication bankCommunication in (_programmerController.HardwareManager.BankTable.Values.Select(k => k as USBCommunication).Where(w => w.UsbSpeed == UsbSpeed.USB2)))
                {
                    bankNumberList += bankCommunication.BankNumber + ",";
                }

                if (string.IsNullOrEmpty(bankNumberList))
                    IniFileHandler.write("BasicInfo", "USB2BankNumber", "N/A", programItemFilePath);
                else
                    IniFileHandler.write("BasicInfo", "USB2BankNumber", bankNumberList, programItemFilePath);
            }
            else
            {
                IniFileHandler.write("BasicInfo", "USB2BankNumber", "N/A", programItemFilePath);
            }

            // The PartitionMD5 key is written only when the ID device name contains the dummy
            // marker; otherwise any earlier value in the file stays.
            if (RunTimeInfo.IDDeviceName.Contains(GConstants.IDDEVICE_DUMMY))
            {
                IniFileHandler.write("BasicInfo", "PartitionMD5", RunTimeInfo.ChecksumResults.NANDPartitionFile.MD5, programItemFilePath);
            }

            // PS-1083: Create ProgramSetting.ini for GUI Customized
            if (Directory.Exists("D:\\"))
            {
                string XMLPath = System.IO.Path.GetDirectoryName(string.Format("D:\\Hi-Lo\\{0}", _programSettingFileName));
                if (!Directory.Exists(XMLPath))
                    Directory.CreateDirectory(XMLPath);

                string filePath2 = string.Format("D:\\Hi-Lo\\{0}", _programSettingFileName);
                File.Copy(programItemFilePath, filePath2, true);
            }
        }

        /// <summary>
        /// Picks the checksum values for the current buffer group and writes them to
        /// ProgramSetting.ini. The buffer checksum follows the same rule as createBasicInfoFile.
        /// CRCs default to the IC values: NANDFLASH switches to the main-area CRCs and adds
        /// spare-area ones, and eMMC uses the source file CRCs.
        /// </summary>
        private void ChecksumCRC(JobSetting jobSetting, string programItemFilePath)
        {
            #region Checksum
            string bufferChecksum = "";
            string CRC16Checksum = "";
            string CRC32Checksum = "";
            string spareCRC16Checksum = "";
            string spareCRC32Checksum = "";

            #region bufferChecksum
            if (jobSetting.ChecksumOnlySourceFile)
                bufferChecksum = RunTimeInfo.ChecksumResults.IC.TotalChecksum;
            else
                bufferChecksum = _programmerController.InternalDataManager.getTotalChecksum().ToString("X8");
            #endregion

            #region CRC
            //IC
            CRC16Checksum = RunTimeInfo.ChecksumResults.IC.CRC16;
            CRC32Checksum = RunTimeInfo.ChecksumResults.IC.CRC32;
            // For NANDFLASH the IC CRCs read above are replaced; the eMMC block below can't also
            // apply, since the groups differ.
            if (RunTimeInfo.BufferGroup == BufferGroup.NANDFLASH)
            {
                //main
                CRC16Checksum = RunTimeInfo.ChecksumResults.IC.Main_CRC16;
                CRC32Checksum = RunTimeInfo.ChecksumResults.IC.Main_CRC32;
                //spare
                spareCRC16Checksum = RunTimeInfo.ChecksumResults.IC.Spare_CRC16;
                spareCRC32Checksum =RunTimeInfo.ChecksumResults.IC.Spare_CRC32;
            }

            //SourceFile
            if (RunTimeInfo.BufferGroup == BufferGroup.eMMC)
            {
                CRC16Checksum = RunTimeInfo.ChecksumResults.SourceFile.CRC16;
                CRC32Checksum = RunTimeInfo.ChecksumResults.SourceFile.CRC32;
            }
            #endregion

            //Put in ProgramSetting.ini
            IniFileHandler.write("BasicInfo", "bufferChecksum", bufferChecksum, programItemFilePath);
            IniFileHandler.write("BasicInfo", "CRC16Checksum", CRC16Checksum, programItemFilePath);
            IniFileHandler.write("BasicInfo", "CRC32Checksum", CRC32Checksum, programItemFilePath);
            //if NAND Device put Spare checksum
            if (RunTimeInfo.BufferGroup == BufferGroup.NANDFLASH)
            {
                IniFileHandler.write("BasicInfo", "SpareCRC16Checksum", spareCRC16Checksum, programItemFilePath);
                IniFileHandler.write("BasicInfo", "SpareCRC32Checksum", spareCRC32Checksum, programItemFilePath);
            }
            #endregion
        }
    }
}
