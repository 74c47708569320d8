/*
 * Runs a read of the master bank from a dialog, started by the Run button, the Enter key or a yes
 * key press on that bank, and shows item settings, bank status and the resulting checksum.
 * readMaster checks the connection, logs settings and starts two background threads. One runs
 * startReadMaster, which may check head IDs before reading and then ends in
 * waitReadMasterFinished. The other runs updateBankStatus, which polls progress until
 * _readFinished turns true. That flag is the state the threads share, and it also blocks closing
 * and the result dialog during a read. UI changes made from the read thread go through
 * OnControlEnable and OnChecksumChanged, which use Invoke.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DorreVex;
using Ipe300Common;
using Ipe300DriverLibrary;
using CynoDex;
using Ipe300ProgrammerSystem;

namespace DraviTia {
	public partial class ReadForm : Form {
		TorvoNiaProductionController _productionController;
		TorvoNiaProgrammerController _programmerController;
		YesKeyManager _yeskeyManager;
		BankStatusControl _bankStatusControl;
		Thread _updateThread;
		/// <summary>
		/// Index of the bank being read, set once in the constructor and used as the key into
		/// BankTable, DriverLibraryTable and the workflow calls.
		/// </summary>
		int _copyMasterBankNumber;
		string _functionName;
		/// <summary>
		/// When true, devices get a head ID check before the read, and a head count and result LED
		/// after it.
		/// </summary>
		bool _headControl;
		/// <summary>
		/// Reset to None at the start of each read and filled from endReadMaster; callers read it
		/// through the ReadResult property.
		/// </summary>
		ReadResult _readResult;

		public ReadResult ReadResult {
			get {
				return _readResult;
			}
		}

		/// <summary>
		/// Reads the checkbox directly; Load sets the box from the project's
		/// CopyMasterCalculateChecksum setting.
		/// </summary>
		public bool calculateChecskum {
			get { return chbCalculateChecksum.Checked; }
		}

		/// <summary>
		/// Milliseconds between progress refreshes in updateBankStatus, so the status text changes
		/// about three times a second.
		/// </summary>
		readonly int _updateInterval = 300;

		volatile int _progress = 0;

		/// <summary>
		/// True when no read is running. readMaster clears it, and it is set back by
		/// waitReadMasterFinished, by a failed head ID check or by the not-connected exit;
		/// updateBankStatus loops while it is false, and FormClosing and the result dialog check
		/// it.
		/// </summary>
		bool _readFinished = true;

		/// <summary>
		/// Takes both controllers from MainController and subscribes to yes key presses; FormClosed
		/// removes the subscription. It also makes Read the selected function and titles the form
		/// with the localized function name, using the description itself when the lookup gives
		/// null or empty.
		/// </summary>
		public ReadForm(MainController controller, bool headControl) {
			InitializeComponent();
			_productionController = controller.ProductionController;
			_programmerController = controller.ProgrammerController;
			_headControl = headControl;

			// Unless the units were detected, the bank number stays at its default of 0.
			if (_programmerController.HardwareManager.DetectResult == HardwareDetectResult.Successful) _copyMasterBankNumber = _programmerController.HardwareManager.MasterBankIndex;
			_yeskeyManager = _programmerController.YesKeyManager;
			_yeskeyManager.OnYeskeyClick += OnYeskeyClick;
			_functionName = EnumDescriptionTypeConverter<FunctionSet>.GetDescription(FunctionSet.Read);
			_programmerController.setSelectedFunction(_functionName);
			System.Resources.ResourceManager rm = new System.Resources.ResourceManager(typeof(Ipe300Common.Properties.Resources));
			this.Text = string.IsNullOrEmpty(rm.GetString(_functionName)) ? _functionName : rm.GetString(_functionName);
		}

		/// <summary>
		/// When units were detected, builds the workflow controller table and resets the master
		/// bank's workflow before any read can start. Then it sets up the checkbox, one
		/// FunctionItemControl per Read item, the bank status control and the yes key.
		/// </summary>
		private void ReadMasterForm_Load(object sender, EventArgs e) {
			if (_programmerController.HardwareManager.DetectResult == HardwareDetectResult.Successful) {
				_programmerController.WorkflowManager.createWorkflowControllerTable();
				_programmerController.resetWorkflow(_copyMasterBankNumber);
			}
			// The checkbox starts from the project setting and is shown only for MultiSubBuffer and
			// General.
			chbCalculateChecksum.Checked = _productionController.ProjectManager.CurrentProject.BufferSetting.CopyMasterCalculateChecksum;
			BufferGroup bufferGroup = _productionController.ProjectManager.CurrentProject.ProjectTable.BufferGroup;
			if (bufferGroup == BufferGroup.MultiSubBuffer || bufferGroup == BufferGroup.General) {
				chbCalculateChecksum.Visible = true;
			}
			else chbCalculateChecksum.Visible = false;
			ProgramFunction pf = _productionController.ProjectManager.getProgramFunction(_functionName);
			// Each item control saves its enable state on check changes and runs the item script
			// on button clicks through the handlers below.
			foreach (FunctionItem fi in pf.FunctionItemList) {
				ProgramItem pi = _productionController.ProjectManager.getProgramItem(fi.Name);
				FunctionItemControl fic = new FunctionItemControl(pi, fi);
				fic.OnItemCheckedChanged += functionItemControl_OnItemCheckedChanged;
				fic.OnItemScriptButtonClick += functionItemControl_OnItemScriptButtonClick;
				fic.Parent = pnlItems;
			}
			// construct bank status control
			_bankStatusControl = new BankStatusControl(_copyMasterBankNumber);
			_bankStatusControl.Dock  = DockStyle.Top;
			_bankStatusControl.Parent = pnlBankStatus;
			// With no unit detected the status control is always disabled. Otherwise it is enabled
			// only if the bank is present in BankTable.
			if (_programmerController.HardwareManager.DetectResult == HardwareDetectResult.BankUnableToDetect) _bankStatusControl.Enabled = false;
			else _bankStatusControl.Enabled = _programmerController.HardwareManager.BankTable.ContainsKey(_copyMasterBankNumber);
			_bankStatusControl.OnProgramResultFormClick += bankStatusControl_OnProgramResultFormClick;

			// The yes key is started only when the units were detected; closing mirrors this.
			if (_programmerController.HardwareManager.DetectResult == HardwareDetectResult.Successful) _yeskeyManager.startByFX3(_copyMasterBankNumber, true);
			// A non-blank head description from the part number info is shown once, as a message
			// box, while the form loads.
			string headDescription = _productionController.CurrentDriverManager.CurrnetDriver.PartNumberInfo.HeadDescription;
			if (!string.IsNullOrWhiteSpace(headDescription)) MessageBox.Show(headDescription, Ipe300Common.Properties.Resources.HEADDescription, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			// The bank's contact manager gets the same DUT list that the read and the head ID
			// check use.
			_programmerController.HardwareManager.DriverLibraryTable[_copyMasterBankNumber].ContactManager.ProgramDutList = _programmerController.ReadManager.ReadDutList;
		}

		private void btnRun_Click(object sender, EventArgs e) {
            // With no unit detected the Run button does nothing.
            if (_programmerController.HardwareManager.DetectResult == HardwareDetectResult.BankUnableToDetect) return;
			readMaster();
		}

		/// <summary>
		/// Presses from other banks are ignored; a press on the master bank starts a read just like
		/// Run.
		/// </summary>
		void OnYeskeyClick(int bankNumber) {
			if (bankNumber == _copyMasterBankNumber)
				readMaster();
		}

		/// <summary>
		/// The result dialog opens only while no read runs, with the project's DutRead count passed
		/// as the total number of devices.
		/// </summary>
		void bankStatusControl_OnProgramResultFormClick(int bankNumber) {
			if (_readFinished) {
				int totalDut = _programmerController.ProjectManager.CurrentProject.ProjectTable.DutRead;

				ProgramResultForm programResultForm = new ProgramResultForm(_programmerController, bankNumber, totalDut);
				programResultForm.ShowDialog();
			}
		}

		/// <summary>
		/// Returns right after starting both threads. It clears the previous result and checksum
		/// text first. If the bank is not connected, it shows a message, disables both buttons and
		/// sets _readFinished back to true, so FormClosing no longer cancels.
		/// </summary>
		private void readMaster() {
			_readFinished = false;
			_readResult = ReadResult.None;
			labChecksum.Text = string.Empty;
			if (!_programmerController.HardwareManager.BankTable[_copyMasterBankNumber].IsConnected()) {
				MessageBox.Show(Ipe300Common.Properties.Resources.UnableToDetectProgrammer, Ipe300Common.Properties.Resources.Read, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				btnRun.Enabled = false;
				btnClose.Enabled = false;
				_readFinished = true;
				return;
			}
			// The time, function, variable and block grid settings are logged before the read
			// begins.
			LogManager.write(DateTime.Now.ToString("HH:mm:ss"));
			_programmerController.logFunctionSetting(_functionName);
			_programmerController.logVariableSetting(_copyMasterBankNumber);
			_programmerController.logBlockGridSetting();

			// Both threads copy the UI culture so the resource strings they format match the form,
			// and IsBackground lets the process exit without waiting for them.
			Thread thread = new Thread(startReadMaster);
			thread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
			thread.Name = string.Format("Read Master thread #{0}", _copyMasterBankNumber);
			thread.IsBackground = true;
			thread.Start();

			// Kept in a field because waitReadMasterFinished joins it after setting _readFinished.
			_updateThread = new Thread(updateBankStatus);
			_updateThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
			_updateThread.Name = "Read Master Bank Update Thread";
			_updateThread.IsBackground = true;
			_updateThread.Start();
		}

		/// <summary>
		/// Runs on the read thread. It resets the workflow and driver, marks progress as started,
		/// disables the controls, sets the programming LED and stops the yes key, so the key cannot
		/// start a second read. With head control, any device whose head ID entry is false aborts
		/// the read; devices with no entry in the table do not count as failures.
		/// </summary>
		private void startReadMaster() {
			bool headIDCheck = true;
			_programmerController.resetWorkflow(_copyMasterBankNumber);
			_programmerController.initialDriver(_copyMasterBankNumber);
			_bankStatusControl.OnProgressStart();
			OnControlEnable(false);
			_yeskeyManager.setLEDProgramming(_copyMasterBankNumber);
			_yeskeyManager.stop(_copyMasterBankNumber);
			if (_headControl) {
				List<int> headDeviceList = _programmerController.ReadManager.ReadDutList;
				if (string.IsNullOrEmpty(_productionController.ProjectManager.CurrentProject.ProjectTable.HeadSubID)) {
					// HeadID is parsed as hex, so "1F" gives 31. With no HeadSubID in the project
					// only the head ID is sent; otherwise the sub ID is parsed the same way and
					// sent too.
					byte headID = byte.Parse(_productionController.CurrentDriverManager.CurrnetDriver.PartNumberInfo.HeadID, System.Globalization.NumberStyles.AllowHexSpecifier);
					_programmerController.startCheckHeadID(_copyMasterBankNumber, headDeviceList, headID);
				}
				else {
					byte headID = byte.Parse(_productionController.CurrentDriverManager.CurrnetDriver.PartNumberInfo.HeadID, System.Globalization.NumberStyles.AllowHexSpecifier);
					byte subID = byte.Parse(_productionController.ProjectManager.CurrentProject.ProjectTable.HeadSubID, System.Globalization.NumberStyles.AllowHexSpecifier);
					_programmerController.startCheckHeadID(_copyMasterBankNumber, headDeviceList, headID, subID);
				}
                // Spins on the calling thread until the head ID check leaves Running. The results in
                // CheckHeadIDResultTable are read only after that.
                while(_programmerController.WorkflowManager.getBankState(_copyMasterBankNumber) == BankState.Running) { }
				BankObserver programmerObserver = _programmerController.WorkflowManager.getBankObserver(_copyMasterBankNumber);
				for (int i = 0; i < headDeviceList.Count; i++) {
					int device = headDeviceList[i];
					if (programmerObserver.CheckHeadIDResultTable.ContainsKey(device)) {
						if (!programmerObserver.CheckHeadIDResultTable[device]) headIDCheck = false;
					}
				}
				// waitReadMasterFinished is skipped on this path, so the LED, controls and yes key
				// are restored here, and setting _readFinished ends the update thread.
				if (!headIDCheck) {
					_bankStatusControl.OnProgressChanged(programmerObserver.CurrentItemName + Ipe300Common.Properties.Resources.Fail + "!");
					_readFinished = true;
					_yeskeyManager.setLEDIdle(_copyMasterBankNumber);
					OnControlEnable(true);
					_yeskeyManager.start(_copyMasterBankNumber, true);
					return;
				}
				else {
					_programmerController.startReadMaster();
					waitReadMasterFinished();
				}
			}
			else {
				_programmerController.startReadMaster();
				waitReadMasterFinished();
			}
		}

		private bool contactTest() {
			List<int> deviceList = _programmerController.ReadManager.ReadDutList;
			_programmerController.startContact(_copyMasterBankNumber, deviceList);
            while (_programmerController.WorkflowManager.getBankState(_copyMasterBankNumber) == BankState.Running) { }
			bool isOk = true;
			BankObserver programmerObserver = _programmerController.WorkflowManager.getBankObserver(_copyMasterBankNumber);
			for (int i = 0; i < deviceList.Count; i++) {
				int device = deviceList[i];
				if (programmerObserver.CheckHeadIDResultTable.ContainsKey(device)) {
					if (!programmerObserver.CheckHeadIDResultTable[device]) isOk = false;
				}
			}
			return isOk;
		}

		/// <summary>
		/// Stores the read result, then sets _readFinished and joins the update thread, so no late
		/// progress text can overwrite the final status written further down.
		/// </summary>
		private void waitReadMasterFinished() {
			_readResult = _programmerController.endReadMaster();
			_readFinished = true;
			_updateThread.Join();
			string result;
			// Checksums are computed and the result saved only after a successful copy; a failed
			// read still goes through the head count, status, logging and LED steps.
			if (_readResult == ReadResult.CopySuccessful) {
				#region calculate buffer manager checksum
                // For MultiSubBuffer and PLD projects each named buffer must exist as <name>.bin
                // in the project folder; a missing file makes ErrorManager.assert receive false
                // along with the path.
                if (_productionController.ProjectManager.CurrentProject.ProjectTable.BufferGroup == BufferGroup.MultiSubBuffer) {
                    List<string> nameList = _programmerController.ProjectManager.CurrentProject.BufferSetting.getBufferNameList();
                    foreach (string name in nameList) {
                        string filePath = string.Format(@"{0}\{1}.bin", IpeInfo.CurrentProjectFolderPath, name);
                        ErrorManager.assert(File.Exists(filePath), string.Format("File {0} not found !", filePath));
                        // For buffers using Ipe100CheckCode, the custom check code is computed
                        // while a modal form is shown. The code is then fetched from the workflow
                        // manager and stored in ReadManager before the total checksum is read
                        // below.
                        if (_productionController.BufferManagerCollection.BufferManagerTable[name].BufferInfo.ChecksumAlgoType == ChecksumAlgorithm.Ipe100CheckCode) {
                            CalculateCustomCheckCodeForm calculateCustomCheckCodeForm = new CalculateCustomCheckCodeForm(_programmerController, name);
                            _programmerController.calulateCustomCheckCode(name, filePath);
                            calculateCustomCheckCodeForm.ShowDialog();
                            calculateCustomCheckCodeForm.Close();
                            CustomCheckCode customCheckCode = _programmerController.WorkflowManager.getCustomCheckCode(name);
                            _programmerController.ReadManager.setCustomChecksum(name, customCheckCode);
                        }
                        // The cast assumes this group's BufferSetting is a MultiSubBufferSetting.
                        // With script data binding on, each buffer file is passed to
                        // bufferBindingSource before the next one.
                        MultiSubBufferSetting bufferSetting = (MultiSubBufferSetting)_productionController.ProjectManager.CurrentProject.BufferSetting;
                        if (bufferSetting.ScriptDataBinding) {
                            _programmerController.bufferBindingSource(name, filePath);
                            // Waits until the master bank is Ready again before the next buffer is
                            // bound.
                            while (_programmerController.WorkflowManager.getBankState(_programmerController.HardwareManager.MasterBankIndex) != BankState.Ready) { }
                        }
                    }
                }
                else if (_productionController.ProjectManager.CurrentProject.ProjectTable.BufferGroup == BufferGroup.PLD) {
                    List<string> nameList = _programmerController.ProjectManager.CurrentProject.BufferSetting.getBufferNameList();
                    foreach (string name in nameList) {
                        string filePath = string.Format(@"{0}\{1}.bin", IpeInfo.CurrentProjectFolderPath, name);
                        ErrorManager.assert(File.Exists(filePath), string.Format("File {0} not found !", filePath));
                        if (_productionController.BufferManagerCollection.BufferManagerTable[name].BufferInfo.ChecksumAlgoType == ChecksumAlgorithm.Ipe100CheckCode) {
                            CalculateCustomCheckCodeForm calculateCustomCheckCodeForm = new CalculateCustomCheckCodeForm(_programmerController, name);
                            _programmerController.calulateCustomCheckCode(name, filePath);
                            calculateCustomCheckCodeForm.ShowDialog();
                            calculateCustomCheckCodeForm.Close();
                            CustomCheckCode customCheckCode = _programmerController.WorkflowManager.getCustomCheckCode(name);
                            _programmerController.ReadManager.setCustomChecksum(name, customCheckCode);
                        }
                        // Same steps as the MultiSubBuffer branch, with the setting cast to
                        // PLDBufferSetting; the loop below waits for the master bank to be Ready
                        // again.
                        PLDBufferSetting bufferSetting = (PLDBufferSetting)_productionController.ProjectManager.CurrentProject.BufferSetting;
                        if (bufferSetting.ScriptDataBinding) {
                            _programmerController.bufferBindingSource(name, filePath);
                            while (_programmerController.WorkflowManager.getBankState(_programmerController.HardwareManager.MasterBankIndex) != BankState.Ready) { }
                        }
                    }
                }

				// The total is formatted to the check code's ChecksumLength and shown through
				// OnChecksumChanged; the result is saved only after this.
				ulong totalChecksum = _programmerController.ReadManager.getTotalChecksum();
				string checksumStr = ChecksumCalculator.getChecksumStr(totalChecksum, _productionController.CheckCode.ChecksumLength);
				OnChecksumChanged(checksumStr);
                #endregion
                _programmerController.saveReadResult();
			}
			// start check head count
			if (_headControl) {
				// Head counts are requested only for heads whose ID check passed. If none passed
				// the step is skipped; otherwise the loop waits until the bank leaves Running.
				BankObserver bankObserver = _programmerController.WorkflowManager.getBankObserver(_copyMasterBankNumber);
				List<int> headList = new List<int>();
				foreach (var item in bankObserver.CheckHeadIDResultTable) {
					if (item.Value) headList.Add(item.Key);
				}
				if (headList.Count != 0) {
					_programmerController.startGetHeadCount(_copyMasterBankNumber, headList);
                    while (_programmerController.WorkflowManager.getBankState(_copyMasterBankNumber) == BankState.Running) {}
				}
			}
			// The final status reads as the Read text followed by Finish or Fail.
			result = _readResult == ReadResult.CopySuccessful ? Ipe300Common.Properties.Resources.Finish : Ipe300Common.Properties.Resources.Fail;
			_bankStatusControl.OnProgressChanged(string.Format("{0} {1}", Ipe300Common.Properties.Resources.Read, result));
			// save job setting
            _programmerController.logJobSetting();
			_programmerController.logVariableSetting(_copyMasterBankNumber);
			// pass fail led
			if (_headControl) _programmerController.setFunctionResultLED(_copyMasterBankNumber);
			_yeskeyManager.setLEDIdle(_copyMasterBankNumber);
			_programmerController.forceDeviceHardReset(_copyMasterBankNumber);
			OnControlEnable(true);
			_yeskeyManager.start(_copyMasterBankNumber, true);
		}

		/// <summary>
		/// Runs on _updateThread. It shows the read observer's item name and percent, so Progress
		/// 45 gives "&lt;item&gt;   45%", once every _updateInterval ms until _readFinished is
		/// true.
		/// </summary>
		private void updateBankStatus() {
			while (!_readFinished) {
                BankObserver programObserver = _programmerController.WorkflowManager.getReadObserver();
				_bankStatusControl.OnProgressChanged(string.Format("{0}   {1}%", programObserver.CurrentItemName, programObserver.Progress));
				Procedure.Sleep(_updateInterval);
			}
		}

		/// <summary>
		/// Called from the read thread, so it calls itself again on the UI thread through Invoke,
		/// which waits until the controls are updated. Disabling pnlFunction stops item changes
		/// during a read.
		/// </summary>
		private void OnControlEnable(bool enable) {
			if (this.InvokeRequired) {
				this.Invoke(new Action<bool>(OnControlEnable), enable);
				return;
			}
			btnRun.Enabled = enable;       
			btnClose.Enabled = enable;
			pnlFunction.Enabled = enable;
		}

		/// <summary>
		/// Marshals to the UI thread the same way, because waitReadMasterFinished runs on the read
		/// thread.
		/// </summary>
		private void OnChecksumChanged(string checksumStr) {
			if (this.InvokeRequired) {
				this.Invoke(new Action<string>(OnChecksumChanged), checksumStr);
				return;
			}
			labChecksum.Text = checksumStr;
			
		}

		private void InternalDataManager_OnSaveUserDataProgressChanged(int progress) {
			_progress = progress;
		}

		/// <summary>
		/// Each change updates the Read function's item enable state, then writes the function item
		/// settings to the job setting file in the project folder.
		/// </summary>
		private void functionItemControl_OnItemCheckedChanged(string itemName, bool isChecked) {
			_productionController.setFunctionItemEnable(_functionName, itemName, isChecked);
			string filePath = IpeInfo.CurrentProjectFolderPath + Ipe300Common.Properties.Settings.Default.JobSettingFileName;
			_productionController.saveFunctionItemSetting(filePath);
		}

		/// <summary>
		/// The production controller runs the script first; the switch runs afterwards, so an
		/// unknown item type throws only after its script was handled.
		/// </summary>
		private void functionItemControl_OnItemScriptButtonClick(string itemName, ItemType itemType, string script) {         
			_productionController.ScriptButtonClick(itemName, itemType, script, _functionName, _programmerController);
			switch (itemType) {
				case ItemType.Config:
				case ItemType.Buffer:
				case ItemType.Custom:
				case ItemType.SN:
					break;
				default:
					throw new Exception("ItemType not defined !");
			}
		}

		/// <summary>
		/// Unsubscribing keeps later yes key presses from calling readMaster on a closed form.
		/// </summary>
		private void CopyMasterForm_FormClosed(object sender, FormClosedEventArgs e) {
			_yeskeyManager.OnYeskeyClick -= OnYeskeyClick;
		}

		/// <summary>
		/// Closing is cancelled while a read runs. Otherwise, when units were detected, the yes key
		/// started in Load is stopped and the bank LED reset.
		/// </summary>
		private void CopyMasterForm_FormClosing(object sender, FormClosingEventArgs e) {
			if (!_readFinished) {
				e.Cancel = true;
			}
			else {
				if (_programmerController.HardwareManager.DetectResult == HardwareDetectResult.Successful) {
					_yeskeyManager.stop(_copyMasterBankNumber);
					_programmerController.WorkflowManager.resetLED(_copyMasterBankNumber);
				}
			}
		}

		private void btnClose_Click(object sender, EventArgs e) {
			this.Close();
		}

		private void OnCalculateChecksum_CheckedChanged(object sender, EventArgs e) {
			bool ischecked = ((CheckBox)sender).Checked;
		}

		/// <summary>
		/// Escape closes and Enter runs only while the matching button is enabled, so keys cannot
		/// get past the disabled state during a read; KeyPreview in the designer lets the form see
		/// keys before its child controls.
		/// </summary>
		private void ReadForm_KeyDown(object sender, KeyEventArgs e) {
			if (e.KeyCode == Keys.Escape && btnClose.Enabled) Close();
            if (e.KeyCode == Keys.Enter && btnRun.Enabled) btnRun.PerformClick();
		}

	}

}
