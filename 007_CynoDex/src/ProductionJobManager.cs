/*
 * Packages the current project into job archives and unpacks them again. The save path builds a
 * JobSetting from the project, buffer managers, driver and programmer settings with
 * saveJobSetting. It then writes that setting into IpeInfo.CurrentProjectFolderPath and zips it
 * with the driver files and user data on a background thread, reporting through the OnSaveJob
 * events. The joblite path saves a reduced setting plus a DriverliteSetting.xml copy, and
 * switchJobliteForm later applies it back to the project. The smaller save* methods load the
 * existing job setting file, replace one section and write it back, so the file must already
 * exist. Loading unzips into the project folder on a worker thread and deletes that folder if the
 * unzip fails or is cancelled.
 */
using System;
using System.Collections.Generic;
using Ipe300Common;
using DorreVex;
using System.Threading;
using System.Windows.Forms;
using System.IO;

namespace CynoDex
{
	public class ProductionJobManager
	{
        /// <summary>
        /// Buffer managers keyed by buffer name. They supply the user data paths and check codes,
        /// and UserDataProcessTable records which eMMC buffers have already been converted into the
        /// project folder.
        /// </summary>
        private BufferManagerCollection _bufferManagerCollection;
        private Ipe300Common.DriverManager _driverManager;
        private ProjectManager _projectManager;
        private ProgrammerSetting _programmerSetting;
        private CurrentDriverManager _currentDriverManager;
        /// <summary>
        /// The zip helper of the running zip or unzip, so the cancel methods can reach it. The save
        /// paths reset it to null when zipFiles returns, which makes cancelSaveFileJob do nothing
        /// between saves; the unzip paths leave it set.
        /// </summary>
        private IonicZip _ionicZip = null;

        /// <summary>
        /// Volatile because cancelLoadJobFile writes it from the calling thread while the load
        /// thread reads it after unZipFiles returns. loadJobFile(string) clears it before each
        /// load, and loadJobliteFile sets it on an unzip error.
        /// </summary>
        private volatile bool _cancelled = false;
        public bool Cancelled
        {
            get { return _cancelled; }
        }

        /// <summary>
        /// Edit-job flag and password copied into the full JobSetting by saveJobSetting.
        /// </summary>
        private bool _editJob;
        private string _editJobPassword;
        /// <summary>
        /// Joblite switch flag and password; saveJobliteSetting writes them and loadJobliteFile
        /// reads them back from a joblite archive.
        /// </summary>
        private bool _switchJoblite;
        private string _switchJoblitePassword;
        private string _currentJobTitle;

        private bool _releaseFunctionForm = false;
        public bool ReleaseFunction
        {
            get { return _releaseFunctionForm; }
            set { _releaseFunctionForm = value; }
        }

		private bool _switchFunctionForm = false;
		public bool SwitchFunctionForm
		{
			get { return _switchFunctionForm; }
			set { _switchFunctionForm = value; }
		}

		/// <summary>
		/// Popup mode for the function form, "Auto" by default. It is written into the joblite
		/// setting and restored from it by switchJobliteForm.
		/// </summary>
		private string _popupFuntionForm = "Auto";
		public string PopupFuntionForm
		{
			get { return _popupFuntionForm; }
			set { _popupFuntionForm = value; }
		}



        /// <summary>
        /// Replaced with a fresh GUID on every saveJobSetting, and stamped into the joblite
        /// setting, which ties a joblite file to the last full job saved by this instance.
        /// </summary>
        private Guid _jobGuid;
        public Guid JobGuid
        {
            get { return _jobGuid; }
            set { _jobGuid = value; }
        }

        /// <summary>
        /// GUID read from the last joblite archive opened by loadJobliteFile.
        /// </summary>
        private Guid _jobliteGuid;
        public Guid JobliteGuid
        {
            get { return _jobliteGuid; }
            set { _jobliteGuid = value; }
        }

        /// <summary>
        /// The save events are raised on the save worker thread, so handlers that touch UI controls
        /// must marshal back themselves. If an exception escapes the worker, OnSaveJobEnd is not
        /// raised.
        /// </summary>
        public event Action OnSaveJobBegin;
        public event Action<string, int> OnSaveJobProgressChanged;
        public event Action<SaveJobResult> OnSaveJobEnd;

        /// <summary>
        /// The load events are raised on the load worker thread. OnLoadJobEnd fires for success,
        /// failure and cancel alike, so handlers must read Cancelled to tell them apart.
        /// </summary>
        public event Action OnLoadJobBegin;
        public event Action<string, int> OnLoadJobProgressChanged;
        public event Action OnLoadJobEnd;



        #region Properties

        public BufferManagerCollection BufferManagerCollection
        {
            get { return _bufferManagerCollection; }
            set { _bufferManagerCollection = value; }
        }

        public CurrentDriverManager CurrentDriverManager
        {
            get { return _currentDriverManager; }
            set { _currentDriverManager = value; }
        }

        public Ipe300Common.DriverManager DriverManager
        {
            get { return _driverManager; }
            set { _driverManager = value; }
        }

        public ProgrammerSetting ProgrammerSetting
        {
            get { return _programmerSetting; }
            set { _programmerSetting = value; }
        }

        public ProjectManager ProjectManager
        {
            get { return _projectManager; }
            set { _projectManager = value; }
        }

        public bool EditJob
        {
            get { return _editJob; }
            set { _editJob = value; }
        }

        public string EditJobPassword
        {
            get { return _editJobPassword; }
            set { _editJobPassword = value; }
        }

        public bool SwtichJoblite
        {
            get { return _switchJoblite; }
            set { _switchJoblite = value; }
        }

        public string SwtichJoblitePassword
        {
            get { return _switchJoblitePassword; }
            set { _switchJoblitePassword = value; }
        }

        public string CurrentJobTitle
        {
            get { return _currentJobTitle; }
            set { _currentJobTitle = value; }
        }

        #endregion

        /// <summary>
        /// Builds a complete JobSetting from scratch and overwrites the file at the given path.
        /// Side effects: _jobGuid gets a new GUID, and the global ChecksumOnlySourceFile flag is
        /// refreshed before it is copied.
        /// </summary>
        public void saveJobSetting(string jobSettingsFilePath)
        {
        	JobSetting jobSetting = new JobSetting ();

        	jobSetting.BufferSetting = _projectManager.CurrentProject.BufferSetting;
        	jobSetting.ResouceBufferSetting = _projectManager.CurrentProject.ResourceBufferSetting;

			// One entry per function item of every program function, keeping the item's enable
			// state under the function name.
			foreach (string programFunctionName in _projectManager.getProgramFunctionNameList ())
			{
				ProgramFunction programFunction = _projectManager.getProgramFunction (programFunctionName);

				foreach (FunctionItem item in programFunction.FunctionItemList)
				{
					jobSetting.FunctionItemSettingList.Add (new JobFunctionItemSetting (programFunctionName, item.Name, item.Enable));
				}
			}

			// Collects the convert info per buffer name across all buffer managers. Add throws if
			// two managers share a BufferInfo.Name.
			Dictionary<string, UserDataConvertInfo> tempUserDataConvertTable = new Dictionary<string, UserDataConvertInfo> ();

			foreach (KeyValuePair<string, BufferManager> pair in _bufferManagerCollection.BufferManagerTable)
			{
				string key = pair.Key;
				BufferManager bufferManager = pair.Value;

				#region UserDataSetting

				// Only the bare file name is kept here; the full path goes in separately.
				string userDataFileName = Path.GetFileName (bufferManager.UserDataFilePath);
				string userDataOriginPath = bufferManager.UserDataOriginPath;

				string hostName = "";           // If user data file origin path is empty, hostName will be empty.
				DateTime loadTime = new DateTime (); // If user data file origin path is empty, loadTime will be DateTime.MinValue

				// Case 1: Load file from IPE
				//         user data file origin path is empty
				//         user data file name has folder path
				// Case 2: Load file from Tengine or Converter
				//         user data file origin path is not empty
				//         user data file name not has folder path
				if (!string.IsNullOrEmpty (userDataOriginPath))
				{
					// Keeps the text after the last newline, so "a\nb\nC:\\d.hex" becomes
					// "C:\\d.hex". With no newline, LastIndexOf gives -1 and Substring(0) keeps
					// the whole string.
					userDataOriginPath = userDataOriginPath.Substring (userDataOriginPath.LastIndexOf ('\n') + 1);
					// Host name and time are those of this save, not of when the user data was
					// loaded.
					hostName = Environment.MachineName;
					loadTime = DateTime.Now;
				}

				ulong checksum = bufferManager.CheckCode.Checksum;
				ulong checksumOfSkip = bufferManager.CheckCode.ChecksumOfSkip;

				uint crc16 = bufferManager.CheckCode.CRC16;
				uint crc16OfSkip = bufferManager.CheckCode.CRC16OfSkip;

				uint crc32 = bufferManager.CheckCode.CRC32;
				uint crc32OfSkip = bufferManager.CheckCode.CRC32OfSkip;
                FileHash md5 = bufferManager.UserDataHash;

                // The constructor takes crc32 values before md5 and the crc16 values last; keep
                // this order when adding fields.
                UserDataSetting userDataSetting = new UserDataSetting(key, userDataFileName, bufferManager.UserDataFilePath, userDataOriginPath, hostName, loadTime, checksum, checksumOfSkip, crc32, crc32OfSkip, md5, crc16, crc16OfSkip);
                userDataSetting.SourceFile_TotalSum = bufferManager.CheckCode.SourceFile_TotalSum;
                userDataSetting.SourceFile_CRC16 = bufferManager.CheckCode.SourceFile_CRC16;
                userDataSetting.SourceFile_CRC32 = bufferManager.CheckCode.SourceFile_CRC32;
                userDataSetting.SourceFile_CRC16_32 = bufferManager.CheckCode.SourceFile_CRC16_32;
                userDataSetting.SourceFile_MD5 = bufferManager.CheckCode.SourceFile_MD5;
                userDataSetting.SourceFile_SHA256 = bufferManager.CheckCode.SourceFile_SHA256;


				jobSetting.UserDataList.Add (userDataSetting);
				#endregion
				#region UserDataConvertInfo 
				// Picks the concrete manager type from the project's buffer group. The casts throw
				// InvalidCastException if a manager is of another type. For eMMC, only user code
				// managers add convert info, and other groups add none.
				switch (_projectManager.CurrentProject.ProjectTable.BufferGroup)
				{					
					case BufferGroup.General:
						BinaryBufferManager binaryBufferManager = (BinaryBufferManager) bufferManager;
						tempUserDataConvertTable.Add (bufferManager.BufferInfo.Name, 
							                          binaryBufferManager.ConvertInfo);
						break;	

					case BufferGroup.MultiSubBuffer:
                        MultiSubBufferManager multiSubBufferManager = (MultiSubBufferManager)bufferManager;
						tempUserDataConvertTable.Add (bufferManager.BufferInfo.Name, 
							                          multiSubBufferManager.ConvertInfo);
						break;

                    case BufferGroup.PLD:
                        PLDBufferManager pldBufferManager = (PLDBufferManager)bufferManager;
                        tempUserDataConvertTable.Add(bufferManager.BufferInfo.Name,
                                                      pldBufferManager.ConvertInfo);
                        break;

					case BufferGroup.eMMC:
						if (bufferManager is eMMCUserCodeManager) {
							eMMCUserCodeManager eMMCUserCodeManager = (eMMCUserCodeManager) bufferManager;
							tempUserDataConvertTable.Add (bufferManager.BufferInfo.Name, 
							                              eMMCUserCodeManager.ConvertInfo);
						}
						break;
				
				} // End of switch

				// Rebuilt on every pass of the loop, so after the last buffer the list holds the
				// convert info of all buffers. If none was added, the list keeps the value the
				// JobSetting constructor gave it.
				if (tempUserDataConvertTable.Count != 0) {
					jobSetting.UserDataConvertInfoList = new List<UserDataConvertInfo> (tempUserDataConvertTable.Values);
				}

				#endregion
				}

				jobSetting.SectorSetting = _projectManager.CurrentProject.BlockGridCollectionSetting.BlockGridSettingList;

				List<VariableSetting> tmpVariableSettingList = new List<VariableSetting> ();

				// Flattens the variable table into name/value pairs, since the job setting stores
				// a list.
				foreach (KeyValuePair<string, int> pair in _projectManager.CurrentProject.ConfigSetting.VariableSettingTable)
				{
					tmpVariableSettingList.Add (new VariableSetting (pair.Key, pair.Value));
				}

                jobSetting.VariableSettingList = tmpVariableSettingList;

				jobSetting.SerialNumberSettingList = _projectManager.CurrentProject.SerialNumberSettingList;
				jobSetting.PartNumberInfo = _currentDriverManager.CurrnetDriver.PartNumberInfo;
				// True when the project names a reassembler; e.g. "" or null gives false.
				jobSetting.NeedToReassemble = !string.IsNullOrEmpty (_projectManager.CurrentProject.ProjectTable.ReassemblerName);

				jobSetting.ProgrammerSetting = _programmerSetting;

				jobSetting.EditJob = _editJob;
				jobSetting.EditJobPassword = _editJobPassword;

				// A new GUID on every full save, so two saves of the same project get different
				// GUIDs.
				jobSetting.JobGuid = Guid.NewGuid ();
                _jobGuid = jobSetting.JobGuid;  //export to jobliteSetting
                // The global flag is refreshed from the general settings table first, so the job
                // records the setting as it stands at save time.
                RunTimeInfo.CONDITION_FLAGS.ChecksumOnlySourceFile = GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_ON_OFF[2];
                jobSetting.ChecksumOnlySourceFile = RunTimeInfo.CONDITION_FLAGS.ChecksumOnlySourceFile;
                JobSetting.save (jobSetting, jobSettingsFilePath);
			}

        /// <summary>
        /// Writes the reduced joblite setting: function item enables, variables, switch flag and
        /// password, popup mode and the current _jobGuid. Call saveJobSetting first so the GUID
        /// matches the job just saved; otherwise whatever JobGuid holds is written.
        /// </summary>
        public void saveJobliteSetting(string jobliteSettingsFilePath)
        {
            JobliteSetting jobliteSetting = new JobliteSetting();
            foreach (string programFunctionName in _projectManager.getProgramFunctionNameList())
            {
                ProgramFunction programFunction = _projectManager.getProgramFunction(programFunctionName);

                foreach (FunctionItem item in programFunction.FunctionItemList)
                {
                	jobliteSetting.FunctionItemSettingList.Add(new JobFunctionItemSetting(programFunctionName, item.Name, item.Enable));
                }
            }

			List<VariableSetting> tmpVariableSettingList = new List<VariableSetting> ();

			foreach (KeyValuePair<string, int> pair in _projectManager.CurrentProject.ConfigSetting.VariableSettingTable)
			{
				tmpVariableSettingList.Add (new VariableSetting (pair.Key, pair.Value));
			}

            jobliteSetting.VariableSettingList = tmpVariableSettingList;

			jobliteSetting.SwtichJoblite = _switchJoblite;
			jobliteSetting.SwtichJoblitePassword = _switchJoblitePassword;

			jobliteSetting.PopupFuntionForm = _popupFuntionForm;

            jobliteSetting.JobGuid = _jobGuid;
            JobliteSetting.save(jobliteSetting, jobliteSettingsFilePath);


        }

        /// <summary>
        /// Reloads the saved job setting and replaces only function items, sectors, variables, part
        /// number and the reassemble flag. Buffer, user data, serial number, programmer setting and
        /// GUID stay as they were in the file.
        /// </summary>
        public void saveConfigSetting(string jobSettingsFilePath)
        {
        	JobSetting jobSetting = JobSetting.load(jobSettingsFilePath);
        	// Cleared before refilling, so items no longer in the project do not remain in the
        	// file.
        	jobSetting.FunctionItemSettingList.Clear();


        	foreach (string programFunctionName in _projectManager.getProgramFunctionNameList ())
        	{
				ProgramFunction programFunction = _projectManager.getProgramFunction (programFunctionName);

				foreach (FunctionItem item in programFunction.FunctionItemList)
				{
					jobSetting.FunctionItemSettingList.Add (new JobFunctionItemSetting (programFunctionName, item.Name, item.Enable));
				}
        	}

        	jobSetting.SectorSetting = _projectManager.CurrentProject.BlockGridCollectionSetting.BlockGridSettingList;

			List<VariableSetting> tmpVariableSettingList = new List<VariableSetting> ();

			foreach (KeyValuePair<string, int> pair in _projectManager.CurrentProject.ConfigSetting.VariableSettingTable)
			{
				tmpVariableSettingList.Add (new VariableSetting (pair.Key, pair.Value));
			}

            jobSetting.VariableSettingList = tmpVariableSettingList;

			jobSetting.PartNumberInfo = _currentDriverManager.CurrnetDriver.PartNumberInfo;
			jobSetting.NeedToReassemble = !string.IsNullOrEmpty (_projectManager.CurrentProject.ProjectTable.ReassemblerName);

			JobSetting.save (jobSetting, jobSettingsFilePath);
        }

        /// <summary>
        /// Reloads the file and replaces only the buffer setting.
        /// </summary>
        public void saveBufferSetting(string jobSettingsFilePath)
        {
        	JobSetting jobSetting = JobSetting.load(jobSettingsFilePath);
        	jobSetting.BufferSetting = _projectManager.CurrentProject.BufferSetting;
            JobSetting.save(jobSetting, jobSettingsFilePath);
        }

        /// <summary>
        /// Rewrites only the user data list. Unlike saveJobSetting, each path is rebuilt to point
        /// into the current project folder, and convert info is left as saved.
        /// </summary>
        public void saveUserDataSetting(string jobSettingsFilePath)
        {
        	JobSetting jobSetting = JobSetting.load(jobSettingsFilePath);
        	jobSetting.UserDataList.Clear();

        	foreach (KeyValuePair<string, BufferManager> pair in _bufferManagerCollection.BufferManagerTable)
        	{
        		string key = pair.Key;
        		BufferManager bufferManager = pair.Value;

				#region UserDataSetting

				string userDataFileName = Path.GetFileName (bufferManager.UserDataFilePath);
				// Plain concatenation, as elsewhere in this class, so CurrentProjectFolderPath is
				// expected to end with a directory separator.
				string userDataFilePath = IpeInfo.CurrentProjectFolderPath + userDataFileName;
				string userDataOriginPath = bufferManager.UserDataOriginPath;

				string hostName = "";           // If user data file origin path is empty, hostName will be empty.
				DateTime loadTime = new DateTime (); // If user data file origin path is empty, loadTime will be DateTime.MinValue

				// Case 1: Load file from IPE
				//         user data file origin path is empty
				//         user data file name has folder path
				// Case 2: Load file from Tengine or Converter
				//         user data file origin path is not empty
				//         user data file name not has folder path
				if (!string.IsNullOrEmpty (userDataOriginPath))
				{
					// Same trimming as in saveJobSetting: only the text after the last newline is
					// kept.
					userDataOriginPath = userDataOriginPath.Substring (userDataOriginPath.LastIndexOf ('\n') + 1);
					hostName = Environment.MachineName;
					loadTime = DateTime.Now;
				}

				ulong checksum = bufferManager.CheckCode.Checksum;
				ulong checksumOfSkip = bufferManager.CheckCode.ChecksumOfSkip;

				uint crc16 = bufferManager.CheckCode.CRC16;
				uint crc16OfSkip = bufferManager.CheckCode.CRC16OfSkip;

				uint crc32 = bufferManager.CheckCode.CRC32;
				uint crc32OfSkip = bufferManager.CheckCode.CRC32OfSkip;
				FileHash md5 = bufferManager.UserDataHash;

                UserDataSetting userDataSetting = new UserDataSetting(key, userDataFileName, userDataFilePath, userDataOriginPath, hostName, loadTime, checksum, checksumOfSkip, crc32, crc32OfSkip, md5, crc16, crc16OfSkip);
                userDataSetting.SourceFile_TotalSum = bufferManager.CheckCode.SourceFile_TotalSum;
                userDataSetting.SourceFile_CRC16 = bufferManager.CheckCode.SourceFile_CRC16;
                userDataSetting.SourceFile_CRC32 = bufferManager.CheckCode.SourceFile_CRC32;
                userDataSetting.SourceFile_CRC16_32 = bufferManager.CheckCode.SourceFile_CRC16_32;
                userDataSetting.SourceFile_MD5 = bufferManager.CheckCode.SourceFile_MD5;
                userDataSetting.SourceFile_SHA256 = bufferManager.CheckCode.SourceFile_SHA256;



				jobSetting.UserDataList.Add (userDataSetting);
				#endregion		
			}         
            JobSetting.save(jobSetting, jobSettingsFilePath);
        }

        /// <summary>
        /// Reloads the file and replaces only the serial number settings.
        /// </summary>
        public void saveSerialNumberSetting(string jobSettingsFilePath)
        {
        	JobSetting jobSetting = JobSetting.load(jobSettingsFilePath);
        	jobSetting.SerialNumberSettingList = _projectManager.CurrentProject.SerialNumberSettingList;
            JobSetting.save(jobSetting, jobSettingsFilePath);
        }

        /// <summary>
        /// Reloads the file and rebuilds the function item list from the project's current enables.
        /// switchJobliteForm calls it once per joblite item.
        /// </summary>
        public void saveFunctionItemSetting(string jobSettingsFilePath)
        {
        	JobSetting jobSetting = JobSetting.load(jobSettingsFilePath);
            jobSetting.FunctionItemSettingList.Clear();

			foreach (string programFunctionName in _projectManager.getProgramFunctionNameList ())
			{
				ProgramFunction programFunction = _projectManager.getProgramFunction (programFunctionName);
				foreach (FunctionItem item in programFunction.FunctionItemList)
				{
					jobSetting.FunctionItemSettingList.Add (new JobFunctionItemSetting (programFunctionName, item.Name, item.Enable));
				}
			}
            
            JobSetting.save(jobSetting, jobSettingsFilePath);
        }

        /// <summary>
        /// Reloads the file and replaces the sector setting with the project's block grid settings.
        /// </summary>
        public void saveBlockGridSetting(string jobSettingsFilePath)
        {
        	JobSetting jobSetting = JobSetting.load(jobSettingsFilePath);
            jobSetting.SectorSetting.Clear();
            jobSetting.SectorSetting = _projectManager.CurrentProject.BlockGridCollectionSetting.BlockGridSettingList;
            JobSetting.save(jobSetting, jobSettingsFilePath);
        }

        /// <summary>
        /// Starts the save on a background thread and returns at once; the result arrives through
        /// OnSaveJobEnd. The method group binds to the object overload, and a background thread
        /// does not keep the process alive.
        /// </summary>
        internal void saveJobFile(string jobFilePath)
        {
            Thread thread = new Thread(saveJobFile);
            thread.Name = "Save Job Thread";
            thread.IsBackground = true;
            thread.Start(jobFilePath);
        }

        /// <summary>
        /// Background joblite save. Only zip progress is reported through OnSaveJobProgressChanged;
        /// no begin or end event is raised.
        /// </summary>
        internal void saveJobliteFile(string jobliteFilePath)
        {
            Thread thread = new Thread(saveJobliteFile);
            thread.Name = "Save Job Thread";
            thread.IsBackground = true;
            thread.Start(jobliteFilePath);
        }


        /// <summary>
        /// Both arguments travel in one object array, which the private overload unpacks in this
        /// order.
        /// </summary>
        internal void saveJobFileFrom(string sourceDirectory, string targetJobFilePath)
        {
            Thread thread = new Thread(saveJobFileFrom);
            thread.Name = "Save Job From Directory Thread";
            thread.IsBackground = true;
            thread.Start(new object[] { sourceDirectory, targetJobFilePath });
        }

        /// <summary>
        /// Cancels only while a zip is running; it does not set _cancelled, so the save worker
        /// still reports its usual end.
        /// </summary>
        internal void cancelSaveFileJob()
        {
            if (_ionicZip != null)
                _ionicZip.cancel();
        }

        /// <summary>
        /// Writes the joblite setting into the project folder and makes DriverliteSetting.xml a
        /// fresh copy of DriverSetting.xml, then zips the two. Any exception here escapes on the
        /// worker thread.
        /// </summary>
        private void saveJobliteFile(object jobliteFilePathParam)
        {
            List<string> jobliteFileList = new List<string>();
            string jobliteSettingFilePath = IpeInfo.CurrentProjectFolderPath + Ipe300Common.Properties.Settings.Default.JobliteSettingFileName;

            saveJobliteSetting(jobliteSettingFilePath);
            jobliteFileList.Add(jobliteSettingFilePath);

            // Deleted first because File.Copy without overwrite throws if the target exists.
            if (File.Exists(IpeInfo.CurrentProjectFolderPath + "DriverliteSetting.xml"))
            {

                File.Delete(IpeInfo.CurrentProjectFolderPath + "DriverliteSetting.xml");
            }

            File.Copy(IpeInfo.CurrentProjectFolderPath + "DriverSetting.xml", IpeInfo.CurrentProjectFolderPath + "DriverliteSetting.xml");
            string[] DriverFiles = Directory.GetFiles(IpeInfo.CurrentProjectFolderPath, "DriverSetting.*");

            // The copy is packed only when exactly one DriverSetting.* file is present. Two or
            // more, e.g. DriverSetting.xml and DriverSetting.bak, throw before zipping, after the
            // setting and copy are already written.
            if (DriverFiles.Length == 1)
                jobliteFileList.Add(IpeInfo.CurrentProjectFolderPath + "DriverliteSetting.xml");
            else if (DriverFiles.Length > 1)
                throw new Exception("More than one DriverSetting file in Current Project folder! ");


            string fileFullPath = (string)jobliteFilePathParam;
            _ionicZip = new IonicZip();
            _ionicZip.OnZipProgressChanged += ionicZip_OnZipProgressChanged;
            _ionicZip.zipFiles(fileFullPath, jobliteFileList);
            _ionicZip = null;
        }

        /// <summary>
        /// Order of work: check that user data exists, convert eMMC user data into the project
        /// folder, write the job setting, make sure DriverSetting.xml exists, gather the files, and
        /// zip. OnSaveJobEnd reports the outcome.
        /// </summary>
        private void saveJobFile(object jobFilePathParam)
        {
            if (OnSaveJobBegin != null)
                OnSaveJobBegin();

            List<string> jobFileList = new List<string>();

            // Stops early with UserDataNotExist after OnSaveJobBegin has already fired, so
            // listeners always see a begin before this end.
            if (_bufferManagerCollection.checkUserDataExist() == false)
            {
                if (OnSaveJobEnd != null)
                    OnSaveJobEnd(SaveJobResult.UserDataNotExist);
                return;
            }

            // Copy user data file to current project folder path.
            foreach (BufferManager bufferManager in _bufferManagerCollection.BufferManagerTable.Values)
            {
                // Buffers without user data and buffers already converted in an earlier save are
                // skipped.
                if (bufferManager.UserDataFilePath == null)
                    continue;

                string bufferName = bufferManager.BufferInfo.Name;
                if (_bufferManagerCollection.UserDataProcessTable[bufferName])
                    continue;

                // eMMC user code, partition and boot area managers all convert the same way. They
                // differ only in which BufferInfo type supplies the scan table, and each cast
                // throws if the info is of another type.
                if (bufferManager is eMMCUserCodeManager)
                {
                    UserDataInfo userDataInfo = (UserDataInfo)bufferManager.BufferInfo;

                    // file/userdata
                    string originalUserDataFilePath = IpeInfo.CurrentProjectFolderPath + bufferManager.UserDataFileName;

                    // if user data file in IPE folder, file path become user data file name.
                    string hexFilePath = bufferManager.UserDataFilePath;
                    string formatString = string.Format("Data processing...\n({0})", Path.GetFileName(hexFilePath));

                    // Already pointing at the project folder copy, so there is nothing to convert.
                    // The buffer is not marked as processed in this case.
                    if (hexFilePath == originalUserDataFilePath)
                        continue;
                    eMMCUploadPCManager eMMCUploadPCManager = new eMMCUploadPCManager();
                    // Adds the handlers subscribed at this moment, so upload progress shows up as
                    // save progress. Handlers added to OnSaveJobProgressChanged later are not
                    // passed on.
                    eMMCUploadPCManager.OnUploadProgressChanged += OnSaveJobProgressChanged;
                    eMMCUploadPCManager.uploadeMMCUserData(formatString, originalUserDataFilePath, hexFilePath, userDataInfo.ScanTable);

                    // modify path
                    _bufferManagerCollection.BufferManagerTable[bufferName].setUserData(originalUserDataFilePath);
                    _bufferManagerCollection.UserDataProcessTable[bufferName] = true;
                }
                else if (bufferManager is eMMCPartitionManager)
                {
                    PartitionInfo partitionInfo = (PartitionInfo)bufferManager.BufferInfo;

                    string originalUserDataFilePath = IpeInfo.CurrentProjectFolderPath + bufferManager.UserDataFileName;
                    string hexFilePath = bufferManager.UserDataFilePath;
                    string formatString = string.Format("Data processing...\n({0})", Path.GetFileName(hexFilePath));

                    if (hexFilePath == originalUserDataFilePath)
                        continue;

                    eMMCUploadPCManager eMMCUploadPCManager = new eMMCUploadPCManager();
                    eMMCUploadPCManager.OnUploadProgressChanged += OnSaveJobProgressChanged;
                    eMMCUploadPCManager.uploadeMMCUserData(formatString, originalUserDataFilePath, hexFilePath, partitionInfo.ScanTable);

                    // modify path
                    _bufferManagerCollection.BufferManagerTable[bufferName].setUserData(originalUserDataFilePath);
                    _bufferManagerCollection.UserDataProcessTable[bufferName] = true;
                }
                else if (bufferManager is eMMCBootAreaManager)
                {
                    BootAreaInfo bootAreaInfo = (BootAreaInfo)bufferManager.BufferInfo;
                    // file/userdata
                     string originalUserDataFilePath = IpeInfo.CurrentProjectFolderPath + bufferManager.UserDataFileName;

                    // if user data file in IPE folder, file path become user data file name.
                    string hexFilePath = bufferManager.UserDataFilePath;
                    string formatString = string.Format("Data processing...\n({0})", Path.GetFileName(hexFilePath));

                    if (hexFilePath == originalUserDataFilePath)
                        continue;

                    eMMCUploadPCManager eMMCUploadPCManager = new eMMCUploadPCManager();
                    eMMCUploadPCManager.OnUploadProgressChanged += OnSaveJobProgressChanged;
                    eMMCUploadPCManager.uploadeMMCUserData(formatString, originalUserDataFilePath, hexFilePath, bootAreaInfo.ScanTable);

                    // modify path
                    _bufferManagerCollection.BufferManagerTable[bufferName].setUserData(originalUserDataFilePath);
                    _bufferManagerCollection.UserDataProcessTable[bufferName] = true;
                }
            }

            // The job setting is written into the project folder before zipping so that it can go
            // into the archive.
            string jobSettingFilePath = IpeInfo.CurrentProjectFolderPath + Ipe300Common.Properties.Settings.Default.JobSettingFileName;
            saveJobSetting(jobSettingFilePath);

            jobFileList.Add(jobSettingFilePath);

            // if not exist, exit TCS or Load project from Converter
            // must save driver file 
            if (!File.Exists(_projectManager.CurrentProject.ProjectFolder + @"\DriverSetting.xml"))
            {
                bool res =DriverAssemblyControl.saveDriverSetting();
                if (!res)
                    throw new Exception("No DriverSetting file in Current Project folder! ");
            }

            // Exactly one match is packed; more than one throws; with none, the archive has no
            // driver setting.
            string[] DriverFiles = Directory.GetFiles(IpeInfo.CurrentProjectFolderPath, "DriverSetting.*");

            if (DriverFiles.Length == 1)
                jobFileList.Add(DriverFiles[0]);
            else if (DriverFiles.Length > 1)
                throw new Exception("More than one DriverSetting file in Current Project folder! ");

            // The driver file is always added, even if an earlier entry has the same path.
            jobFileList.Add(_projectManager.CurrentProject.DriverFilePath);

            // Null paths are skipped, and paths already in the list are added only once.
            List<string> tmpUserDataPathList = new List<string>(_bufferManagerCollection.getUserDataPath());

            foreach (string userDataPath in tmpUserDataPathList)
            {
                if (userDataPath != null && !jobFileList.Contains(userDataPath))
                    jobFileList.Add(userDataPath);
            }

            string fileFullPath = (string)jobFilePathParam;
            _ionicZip = new IonicZip();
            _ionicZip.OnZipProgressChanged += ionicZip_OnZipProgressChanged;
            // OnSaveJobEnd reports Successful whenever zipFiles returns without throwing.
            _ionicZip.zipFiles(fileFullPath, jobFileList);
            _ionicZip = null;

            if (OnSaveJobEnd != null)
                OnSaveJobEnd(SaveJobResult.Successful);
        }
        /// <summary>
        /// Zips every file directly inside the download folder under sourceDirectory, without
        /// subfolders, into the target. No job setting is written.
        /// </summary>
        private void saveJobFileFrom(object arg)
        {
            object[] args = (object[])arg;
            string sourceDirectory = (string)args[0];
            string targetJobFilePath = (string)args[1];

            if (OnSaveJobBegin != null)
                OnSaveJobBegin();

            // Joins with a backslash, so "D:\\out" and a folder named X give "D:\\out\\X".
            string userDataDirectory = string.Format("{0}\\{1}", sourceDirectory, Ipe300Common.Properties.Settings.Default.DownloadProjectFolder);

            // A missing folder ends the save with UserDataNotExist. An existing but empty folder
            // still goes to zipFiles with an empty list.
            if (Directory.Exists(userDataDirectory) == false)
            {
                if (OnSaveJobEnd != null)
                    OnSaveJobEnd(SaveJobResult.UserDataNotExist);
                return;
            }

            List<string> jobFileList = new List<string>();
            string[] userDataFiles = Directory.GetFiles(userDataDirectory);

            for (int i = 0; i < userDataFiles.Length; i++)
                jobFileList.Add(userDataFiles[i]);

            _ionicZip = new IonicZip();
            _ionicZip.OnZipProgressChanged += ionicZip_OnZipProgressChanged;
            _ionicZip.zipFiles(targetJobFilePath, jobFileList);
            _ionicZip = null;

            if (OnSaveJobEnd != null)
                OnSaveJobEnd(SaveJobResult.Successful);
        }

        /// <summary>
        /// Applies a joblite setting found in the project folder to the current project, then
        /// deletes the joblite files so the same setting is not applied twice. Returns false only
        /// when the setting loads as null.
        /// </summary>
        public bool switchJobliteForm()
        {
            JobliteSetting jobliteSetting = JobliteSetting.load(IpeInfo.CurrentProjectFolderPath + Ipe300Common.Properties.Settings.Default.JobliteSettingFileName);
            if (jobliteSetting == null)
                return false;

            foreach (JobFunctionItemSetting jobFunctionItemSetting in jobliteSetting.FunctionItemSettingList)
            {
                // The job setting file is rewritten after every item, so it matches the project
                // even if a later step throws.
                _projectManager.setFunctionItemEnable(jobFunctionItemSetting.FunctionName, jobFunctionItemSetting.ItemName, jobFunctionItemSetting.Enable);                
                saveFunctionItemSetting(IpeInfo.CurrentProjectFolderPath + Ipe300Common.Properties.Settings.Default.JobSettingFileName);
            }

			List<VariableSetting> tmpVariableSettingList = jobliteSetting.VariableSettingList;

			foreach (VariableSetting variableSetting in tmpVariableSettingList)
			{
				// Each variable name must already be in the project's table; ErrorManager.assert
				// checks this before the value is overwritten.
				ErrorManager.assert (_projectManager.CurrentProject.ConfigSetting.VariableSettingTable.ContainsKey (variableSetting.VariableName), "Joblite setting amount different as previous setting. File maybe corrupted");
				_projectManager.CurrentProject.ConfigSetting.VariableSettingTable[variableSetting.VariableName] = variableSetting.Value;
			}

            if (File.Exists(IpeInfo.CurrentProjectFolderPath + "DriverliteSetting.xml"))
            {
                // DriverSetting.xml is deleted first because File.Copy without overwrite throws if
                // the target exists.
                File.Delete(IpeInfo.CurrentProjectFolderPath + "DriverSetting.xml");
                File.Copy(IpeInfo.CurrentProjectFolderPath + "DriverliteSetting.xml", IpeInfo.CurrentProjectFolderPath + "DriverSetting.xml");
            }

            _popupFuntionForm = jobliteSetting.PopupFuntionForm;


            // Both joblite files are removed only after all of their content has been applied.
            if (File.Exists(IpeInfo.CurrentProjectFolderPath + Ipe300Common.Properties.Settings.Default.JobliteSettingFileName))
                File.Delete(IpeInfo.CurrentProjectFolderPath + Ipe300Common.Properties.Settings.Default.JobliteSettingFileName);
            if (File.Exists(IpeInfo.CurrentProjectFolderPath + "DriverliteSetting.xml"))
                File.Delete(IpeInfo.CurrentProjectFolderPath + "DriverliteSetting.xml");

            return true;
        }

        /// <summary>
        /// Runs synchronously on the caller's thread with no progress events. An unzip error is
        /// signalled only through Cancelled; otherwise the switch flags and the GUID are read from
        /// the unpacked joblite setting.
        /// </summary>
        public void loadJobliteFile(string jobliteFilePath)
        {
            _ionicZip = new IonicZip();
            Exception ex = _ionicZip.unZipFiles(jobliteFilePath, IpeInfo.CurrentProjectFolderPath);
            if (ex != null)
            {
                _cancelled = true;
                return;
            }
            else
            {
                JobliteSetting jobliteSetting = JobliteSetting.load(IpeInfo.CurrentProjectFolderPath + Ipe300Common.Properties.Settings.Default.JobliteSettingFileName);
                _switchJoblite = jobliteSetting.SwtichJoblite;
                _switchJoblitePassword = jobliteSetting.SwtichJoblitePassword;
                _jobliteGuid = jobliteSetting.JobGuid;
            }
        }

        /// <summary>
        /// Logs the request, clears _cancelled so an earlier cancel does not carry over, and starts
        /// the unzip on a background thread.
        /// </summary>
        internal void loadJobFile(string jobFilePath)
        {
            LogManager.write(string.Format("Load Job File {0}", jobFilePath));
            _cancelled = false;
            Thread thread = new Thread(loadJobFile);
            thread.Name = "Load Job Thread";
            thread.IsBackground = true;
            thread.Start(jobFilePath);
        }

        /// <summary>
        /// Unpacks the archive into the project folder. An unzip error or a cancel deletes the
        /// whole project folder recursively, and OnLoadJobEnd still fires afterwards.
        /// </summary>
        private void loadJobFile(object jobFilePathParam)
        {
            if (OnLoadJobBegin != null)
                OnLoadJobBegin();

            string loadedFilePath = (string)jobFilePathParam;
            _ionicZip = new IonicZip();
            _ionicZip.OnUnZipProgressChanged += ionicZip_OnUnZipProgressChanged;
            Exception ex = _ionicZip.unZipFiles(loadedFilePath, IpeInfo.CurrentProjectFolderPath);
            // An unzip error is handled the same as a user cancel from here on.
            if (ex != null)
                _cancelled = true;

            if (_cancelled)
            {
                if (Directory.Exists(IpeInfo.CurrentProjectFolderPath))
                    Directory.Delete(IpeInfo.CurrentProjectFolderPath, true);
            }

            if (OnLoadJobEnd != null)
                OnLoadJobEnd();
        }

        /// <summary>
        /// Sets the flag before cancelling the zip so that, when unZipFiles returns, the worker
        /// sees the cancel and removes the partly unpacked folder. It needs _ionicZip to have been
        /// created by a load.
        /// </summary>
        internal void cancelLoadJobFile()
        {
            _cancelled = true;
            _ionicZip.cancel();
        }

        /// <summary>
        /// Forwards zip progress from both the job and joblite saves to OnSaveJobProgressChanged.
        /// </summary>
        private void ionicZip_OnZipProgressChanged(string state, int progress)
        {
            if (OnSaveJobProgressChanged != null)
                OnSaveJobProgressChanged(state, progress);
        }

        /// <summary>
        /// Forwards unzip progress; only the threaded loadJobFile subscribes to it.
        /// </summary>
        private void ionicZip_OnUnZipProgressChanged(string state, int progress)
        {
            if (OnLoadJobProgressChanged != null)
                OnLoadJobProgressChanged(state, progress);
        }

	}
}
