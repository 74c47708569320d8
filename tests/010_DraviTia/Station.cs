using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DraviTia;
using Ipe300Common;
using Ipe300ProgrammerSystem;
using Xunit;

namespace Suite.Tests.DraviTia
{
    /// <summary>
    /// DraviTia started as Program.Main and MainController.enter start it, on the sample driver
    /// of samples/300G2Drivers and the CyUSB stand-in's units, from behind the driver black list
    /// (which needs the maker's database): MainController.initialize, the driver entered, the
    /// programmer initialized (bank detection, handler mode) and InitializeManager run over the
    /// banks with its events recorded.
    /// </summary>
    internal class Station : IDisposable
    {
        internal const string Driver = "STANDIN@SPI128K.300G";
        internal const string NandDriver = "STANDIN@NAND2M.300G";

        internal readonly MainController Controller = new MainController();
        internal readonly HardwareDetectResult DetectResult;
        internal readonly bool Initialized;
        internal readonly List<string> Events = new List<string>();
        /// <summary>
        /// A folder for the test's own files, removed with the station.
        /// </summary>
        internal readonly string DataFolder = Path.Combine(Path.GetTempPath(), "DraviTia" + Guid.NewGuid().ToString("N"));
        internal bool InitializeFinished;

        private readonly string _zipLibraryPath = Path.Combine(Application.StartupPath, "Ionic.Zip.dll");
        private readonly bool _zipLibraryCopied;

        internal TorvoNiaProgrammerController Programmer { get { return Controller.ProgrammerController; } }

        internal Station(string units, string driver = Driver)
        {
            // MainController.initialize looks for the zip library beside the program, here the
            // test runner.
            Directory.CreateDirectory(DataFolder);
            if (!File.Exists(_zipLibraryPath))
            {
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Ionic.Zip.dll"), _zipLibraryPath);
                _zipLibraryCopied = true;
            }
            try
            {
                Initialized = Controller.initialize();
                IniFile.ReadINI();
                GetSoftwareSettings.getReg_ProgrammerFunctionSetting();
                DetectResult = enter(units, driver);
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        private HardwareDetectResult enter(string units, string driver)
        {
            string driverPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "samples", "300G2Drivers", driver);
            Assert.Equal(LoadProjectResult.Successful, Controller.ProductionController.enter(driverPath));
            Controller.CurrentDriverManager.CurrnetDriver.PartNumberInfo = Controller.ProjectManager.CurrentProject.PartNumberTable.PartNumberInfoList[0];
            Programmer.initializeModel();
            Controller.ProductionController.saveJobSetting(Programmer.InternalDataManager.JobSettingFilePath);

            string saved = Environment.GetEnvironmentVariable("CYUSB_UNITS");
            Environment.SetEnvironmentVariable("CYUSB_UNITS", units);
            try
            {
                return Programmer.initialize();
            }
            finally
            {
                Environment.SetEnvironmentVariable("CYUSB_UNITS", saved);
            }
        }

        /// <summary>
        /// Runs InitializeManager over the connected banks and waits for its finish event.
        /// </summary>
        internal bool initializeBanks()
        {
            InitializeManager initializeManager = Programmer.InitializeManager;
            ManualResetEvent finished = new ManualResetEvent(false);
            initializeManager.OnInitializeStart += bank => record("start " + bank);
            initializeManager.OnInitializeStateChanged += (bank, state) => record(string.Format("state {0} {1}", bank, state));
            initializeManager.OnInitializeEnd += (bank, successful) => record(string.Format("end {0} {1}", bank, successful));
            initializeManager.OnInitializeFinish += successful => { InitializeFinished = successful; finished.Set(); };
            initializeManager.startInitialization();
            Assert.True(finished.WaitOne(60000));
            return initializeManager.Successful;
        }

        /// <summary>
        /// Runs a function on every DUT of a bank as FunctionExecuteForm runs it without head
        /// control and returns the bank's result string ("O" pass, "X" fail).
        /// </summary>
        internal string run(int bank, string functionName)
        {
            Programmer.setSelectedFunction(functionName);
            Programmer.resetWorkflow(bank);
            Programmer.initialDriver(bank);
            Programmer.startProgramming(bank, Enumerable.Range(1, Programmer.WorkflowManager.DUTCount).ToList());
            while (Programmer.WorkflowManager.getBankState(bank) == BankState.Running)
                Thread.Sleep(10);
            return Programmer.WorkflowManager.getFunctionResultString(bank);
        }

        /// <summary>
        /// The user data of buffer "Main" (a file of the test, as the job setting names it) and the
        /// project's workflow loaded, as MainController.initializing does.
        /// </summary>
        internal void loadUserDataAndDriver(byte[] data)
        {
            string source = Path.Combine(DataFolder, "source.bin");
            File.WriteAllBytes(source, data);
            JobSetting jobSetting = JobSetting.load(Programmer.InternalDataManager.JobSettingFilePath);
            UserDataSetting userData = jobSetting.UserDataList.Find(setting => setting.BufferName == "Main");
            userData.UserDataFileName = "source.bin";
            userData.UserDataFilePath = source;
            JobSetting.save(jobSetting, Programmer.InternalDataManager.JobSettingFilePath);
            Assert.Equal(LoadUserDataResult.Successful, Programmer.loadUserData(true));
            Assert.Equal(LoadDriverResult.Successful, Programmer.loadProgramDriver());
        }

        private void record(string text)
        {
            lock (Events)
                Events.Add(text);
        }

        public void Dispose()
        {
            if (Programmer.InternalDataManager != null)
                Programmer.InternalDataManager.closeBuffer();
            Directory.Delete(DataFolder, true);
            if (_zipLibraryCopied)
                File.Delete(_zipLibraryPath);
            if (Directory.Exists(IpeInfo.CurrentProjectFolderPath))
                Directory.Delete(IpeInfo.CurrentProjectFolderPath, true);
        }
    }
}
