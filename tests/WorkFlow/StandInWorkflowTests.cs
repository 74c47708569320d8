/*
 * Runs a packaged sample driver end to end through the programmer's managers. DriverBench loads
 * the driver into the project folder and saves a job setting that points at its user data. It then
 * detects one bank, wires the hardware, project, driver, workflow and read managers into the
 * controller, loads the buffer and imports the project's workflow. The tests run named functions
 * on DUTs through run, then check the per-DUT result string, bin tables, counters, read-back file
 * and bad block scan. Each test uses its own bank number, 61 to 64, and disposes its bench.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using DorreVex;
using Ipe300Common;
using Ipe300ProgrammerSystem;
using Xunit;

namespace Suite.Tests.WorkFlow
{
    /// <summary>
    /// A sample driver of samples/300G2Drivers entered and joined as DraviTia joins it, from behind
    /// the security file and the head checks: the driver unpacked into the project folder
    /// (ProjectManager.loadDriver), a unit detected, the user data loaded into the bank's buffer
    /// from the job setting, and the project's workflow (the stand-in, in the driver's
    /// &lt;Project&gt;.dll) imported by the workflow manager.
    /// </summary>
    internal class DriverBench : IDisposable
    {
        internal const string BinaryDriver = "STANDIN@SPI128K.300G";
        internal const string NANDDriver = "STANDIN@NAND2M.300G";

        /// <summary>
        /// The same number is handed to detection through CYUSB_UNITS and keys every workflow call
        /// below.
        /// </summary>
        internal readonly int Bank;
        internal readonly byte[] Data;
        /// <summary>
        /// A fresh folder per bench, so parallel or repeated benches never share a source file.
        /// </summary>
        internal readonly string DataFolder = Path.Combine(Path.GetTempPath(), "WorkFlowData" + Guid.NewGuid().ToString("N"));
        internal readonly ProjectManager ProjectManager = new ProjectManager();
        internal readonly FunctionModeWorkflowManager WorkflowManager = new FunctionModeWorkflowManager();
        internal readonly ProgrammerController Controller = new ProgrammerController();

        /// <summary>
        /// Default data is 128 * 1024 bytes of (i * 31 + i / 1024) truncated to a byte; for example
        /// i = 1025 gives 31775 + 1 = 31776, which is 0x20.
        /// </summary>
        internal DriverBench(int bank)
            : this(bank, BinaryDriver, "Main", Enumerable.Range(0, 128 * 1024).Select(i => (byte)(i * 31 + i / 1024)).ToArray())
        {
        }

        /// <summary>
        /// The order matters: the project must be loaded before the job setting is saved into its
        /// folder, and every manager must be assigned before initializeModel.
        /// </summary>
        internal DriverBench(int bank, string driverFileName, string bufferName, byte[] data)
        {
            Bank = bank;
            Data = data;
            Directory.CreateDirectory(DataFolder);
            string source = Path.Combine(DataFolder, "source.bin");
            File.WriteAllBytes(source, Data);

            // Resolved from the test binary folder one level up, so the run depends on that folder
            // layout.
            string driver = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "samples", "300G2Drivers", driverFileName);
            Assert.Equal(LoadProjectResult.Successful, ProjectManager.loadDriver(driver));
            ProjectSetting project = ProjectManager.CurrentProject;

            // The job setting of the project with the user data file of buffer "Main"
            var jobSetting = new JobSetting { BufferSetting = project.BufferSetting, ResouceBufferSetting = project.ResourceBufferSetting };
            // bufferName has to be the buffer name the driver's project uses; the NAND test passes
            // "NAND" instead of "Main".
            jobSetting.UserDataList.Add(new UserDataSetting { BufferName = bufferName, UserDataFileName = "source.bin", UserDataFilePath = source });
            JobSetting.save(jobSetting, IpeInfo.CurrentProjectFolderPath + global::Ipe300Common.Properties.Settings.Default.JobSettingFileName);

            // The variable is set only around detectBank and restored in finally, so other tests
            // see the previous value.
            string saved = Environment.GetEnvironmentVariable("CYUSB_UNITS");
            Environment.SetEnvironmentVariable("CYUSB_UNITS", bank.ToString());
            var hardwareManager = new HardwareManager();
            try
            {
                Assert.Equal(HardwareDetectResult.Successful, hardwareManager.detectBank());
            }
            finally
            {
                Environment.SetEnvironmentVariable("CYUSB_UNITS", saved);
            }

            var currentDriverManager = new CurrentDriverManager();
            // The bench always drives the first entry of the project's part number table.
            currentDriverManager.CurrnetDriver.PartNumberInfo = project.PartNumberTable.PartNumberInfoList[0];
            var readManager = new ReadManager { ProjectManager = ProjectManager, WorkflowManager = WorkflowManager };
            WorkflowManager.HardwareManager = hardwareManager;
            WorkflowManager.CounterManager = new CounterManager();
            WorkflowManager.ProjectManager = ProjectManager;
            WorkflowManager.CurrentDriverManager = currentDriverManager;
            Controller.ProjectManager = ProjectManager;
            Controller.CurrentDriverManager = currentDriverManager;
            Controller.HardwareManager = hardwareManager;
            Controller.WorkflowManager = WorkflowManager;
            Controller.ReadManager = readManager;
            Controller.initializeModel();

            // The user data table is built from the job setting read back from the data manager's
            // own path, which proves the save above landed there.
            Controller.InternalDataManager.createUserDataTable(JobSetting.load(Controller.InternalDataManager.JobSettingFilePath), IpeInfo.CurrentProjectFolderPath);
            Assert.Equal(LoadUserDataResult.Successful, Controller.InternalDataManager.loadUserData(true));
            Assert.Equal(LoadDriverResult.Successful, WorkflowManager.initialize());
            // The workflow type is named after the loaded project, so a wrong driver or project
            // fails here rather than inside a run.
            Assert.Equal("Ipe300WorkFlow." + project.ProjectName, RunTimeInfo.WorkFlowType.FullName);
            Assert.True(WorkflowManager.createWorkflowControllerTable());
        }

        /// <summary>
        /// Runs a function on the DUTs as the handler's program task does and returns the result
        /// string of the bank ("O" pass, "X" fail, "_" not run).
        /// </summary>
        internal string run(string functionName, params int[] duts)
        {
            // Select, reset, initialise, set the handler's DUT list, then start: the same sequence
            // for every function.
            Controller.setSelectedFunction(functionName);
            Controller.resetWorkflow(Bank);
            WorkflowManager.initialWorkflow(Bank);
            WorkflowManager.setHandlerDutList(Bank, duts.ToList());
            Controller.startProgramming(Bank, duts.ToList());
            // Polls with no timeout, so a bank stuck in Running hangs the test.
            while (WorkflowManager.getBankState(Bank) == BankState.Running)
                Thread.Sleep(10);
            // One character per DUT position: "OO______" means DUTs 1 and 2 passed and positions 3
            // to 8 did not run.
            return WorkflowManager.getFunctionResultString(Bank);
        }

        public void Dispose()
        {
            // The buffer is closed before the data folder and project folder are deleted.
            Controller.InternalDataManager.closeBuffer();
            Directory.Delete(DataFolder, true);
            if (Directory.Exists(IpeInfo.CurrentProjectFolderPath))
                Directory.Delete(IpeInfo.CurrentProjectFolderPath, true);
        }
    }

    public class StandInWorkflowTests
    {
        [Fact]
        public void AutoProgramsAndVerifiesTwoDuts()
        {
            using (var bench = new DriverBench(61))
            {
                Assert.Equal("OO______", bench.run("Auto", 1, 2));

                BankObserver observer = bench.WorkflowManager.getBankObserver(bench.Bank);
                Assert.True(observer.BankResultTable[1].Result);
                Assert.True(observer.BankResultTable[2].Result);
                // One Auto over two passing DUTs leaves the pass counter at 2.
                Assert.Equal(2, bench.WorkflowManager.CounterManager.TotalPassCount);

                // Programmed, the DUTs are no longer blank
                Assert.Equal("XX______", bench.run("Blank", 1, 2));
                // A failing DUT's bin is stored in SWBinTable under its DUT number.
                Assert.Equal((int)BuiltInBinItem.BIN_BlankError, bench.WorkflowManager.getBankObserver(bench.Bank).SWBinTable[2]);
            }
        }

        [Fact]
        public void VerifyFailsTheDutWhoseMemoryDiffers()
        {
            using (var bench = new DriverBench(62))
            {
                Assert.Equal("OO______", bench.run("Program", 1, 2));
                // DUT 2 erased: the unit's memory of DUT 2 no longer holds the user data
                Assert.Equal("_O______", bench.run("Erase", 2));

                // DUT 1 still verifies, while DUT 2 differs after its erase.
                Assert.Equal("OX______", bench.run("Verify", 1, 2));
                BankObserver observer = bench.WorkflowManager.getBankObserver(bench.Bank);
                Assert.Equal((int)BuiltInBinItem.BIN_VerifyError, observer.BankResultTable[2].SWBin);
                Assert.Equal((int)BuiltInBinItem.BIN_VerifyError, observer.SWBinTable[2]);
                // A passing DUT gets no SWBinTable entry at all.
                Assert.False(observer.SWBinTable.ContainsKey(1));
            }
        }

        [Fact]
        public void ReadMasterGivesBackTheProgrammedData()
        {
            using (var bench = new DriverBench(63))
            {
                // Only DUT 1 runs, so only the first position shows a result.
                Assert.Equal("O_______", bench.run("Program", 1));

                // Read master without head control, as the read form runs it
                bench.Controller.setSelectedFunction("Read");
                bench.Controller.resetWorkflow(bench.Bank);
                bench.WorkflowManager.initialWorkflow(bench.Bank);
                // Read master runs as a start and end pair rather than through run, and
                // endReadMaster returns the copy result.
                bench.Controller.startReadMaster();
                Assert.Equal(ReadResult.CopySuccessful, bench.Controller.endReadMaster());

                // The read copy is written as Main.bin in the project folder and must equal the
                // programmed data byte for byte.
                Assert.Equal(bench.Data, File.ReadAllBytes(IpeInfo.CurrentProjectFolderPath + "Main.bin"));
                // The checksum is the plain sum of all bytes.
                ulong checksum = (ulong)bench.Data.Sum(b => (long)b);
                Assert.Equal(checksum, bench.Controller.ReadManager.getTotalChecksum());
                UserDataSetting saved = JobSetting.load(bench.Controller.InternalDataManager.JobSettingFilePath).UserDataList.Single();
                Assert.Equal("Main", saved.BufferName);
                Assert.Equal("Main.bin", saved.UserDataFileName);
                // Reading also rewrites the job setting to name the read copy, with that checksum.
                Assert.Equal(checksum, saved.Checksum);
            }
        }

        [Fact]
        public void NANDDeviceRunsAndItsImageIsScannedForBadBlocks()
        {
            // 16 blocks of 64 pages of 2048 + 64 bytes; block 3 carries a bad block mark
            const int pageSize = 2048 + 64, blockSize = pageSize * 64;
            // Byte 2048 of each page, the first spare byte, is 0xFF; every other byte is (i * 7 +
            // i / pageSize) truncated. For example i = 2112, page 1 offset 0, gives 14784 + 1 =
            // 14785, which is 0xC1.
            byte[] data = Enumerable.Range(0, blockSize * 16).Select(i => (byte)(i % pageSize == 2048 ? 0xFF : i * 7 + i / pageSize)).ToArray();
            // Clearing that spare byte on block 3's first page is the only change, so scanBadBlock
            // must report exactly block 3.
            data[3 * blockSize + 2048] = 0x00;

            using (var bench = new DriverBench(64, DriverBench.NANDDriver, "NAND", data))
            {
                Assert.IsType<NANDInternalDataManager>(bench.Controller.InternalDataManager);
                Assert.Equal("OO______", bench.run("Auto", 1, 2));
                Assert.Equal(new List<int> { 3 }, bench.WorkflowManager.scanBadBlock("NAND"));
            }
        }
    }
}
