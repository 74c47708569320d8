/*
 * Runs the programmer system's function-mode workflow end to end on simulated units, with
 * TestWorkflow taking the place of a project's workflow class. Bench builds a project with one
 * read function and one buffer, saves a job setting into a temporary folder, detects the units
 * through HardwareTests.detect and joins the managers to a ProgrammerController. startProgramming
 * reaches TestWorkflow.Run, which blocks on the shared Hold event on another thread. A test can
 * therefore look at a bank while it is Running and release it when it chooses. waitWhileRunning
 * brings the test thread back in step after the release.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using DorreVex;
using Ipe300Common;
using Ipe300ProgrammerSystem;
using Xunit;

namespace Suite.Tests.ProgrammerSystem
{
    /// <summary>
    /// Test double of a project's workflow (the Ipe300WorkFlow.&lt;Project&gt; class of the
    /// project's dll): Run waits until Hold is released, then passes every DUT.
    /// </summary>
    public class TestWorkflow
    {
        /// <summary>
        /// Shared by every instance. Run throws NullReferenceException while it is null, so a test
        /// assigns it before starting a bank and clears it afterwards. A ManualResetEvent stays
        /// signalled once Set, so later runs pass straight through.
        /// </summary>
        internal static ManualResetEvent Hold;

        private readonly Ipe300DriverLibrary.DriverLibrary _driverLibrary;

        public event Action<int, Dictionary<int, ProgramResult>> OnWorkFlowEnd;

        public TestWorkflow(Ipe300DriverLibrary.DriverLibrary driverLibrary)
        {
            _driverLibrary = driverLibrary;
        }

        public void Run(List<string> executeItemList, List<int> dutList)
        {
            Hold.WaitOne();
            // Every DUT in dutList gets a passing result keyed by its number, reported under this
            // library's bank number; a handler has to be attached to OnWorkFlowEnd before Run.
            OnWorkFlowEnd(_driverLibrary.BankNumber, dutList.ToDictionary(dut => dut, dut => new ProgramResult(dut, true, 0)));
        }
    }

    /// <summary>
    /// A project with one 100 KB buffer "Main" in a temporary folder, the units detected, and the
    /// managers joined as DraviTia joins them (ProgrammerController.initializeModel).
    /// </summary>
    internal class Bench : IDisposable
    {
        internal const int BufferLength = 100 * 1024;

        /// <summary>
        /// Ends with a slash because file names are appended to it by plain concatenation.
        /// </summary>
        internal readonly string Folder = Path.Combine(Path.GetTempPath(), "ProgrammerWf" + Guid.NewGuid().ToString("N")) + "/";
        internal readonly ProjectManager ProjectManager = new ProjectManager();
        internal readonly HardwareManager HardwareManager;
        internal readonly FunctionModeWorkflowManager WorkflowManager = new FunctionModeWorkflowManager();
        internal readonly ReadManager ReadManager = new ReadManager();
        internal readonly ProgrammerController Controller = new ProgrammerController();

        internal Bench(string units)
        {
            Directory.CreateDirectory(Folder);

            var bufferSetting = new BinaryBufferSetting();
            bufferSetting.BufferInfoList.Add(new BinaryBufferInfo { Name = "Main", Density = BufferLength, Unit = DensityUnit.Byte });
            var project = new ProjectSetting
            {
                ProjectTable = new ProjectTable { DutCount = DutCountPerBank.DUT8, DutEnable = DutEnable.All, DutRead = 1, BufferGroup = BufferGroup.General, Timeout = 30 },
                ProgramItemTable = new ProgramItemTable(),
                ProgramFunctionTable = new ProgramFunctionTable(),
                ContactTable = new ContactTable(),
                ConfigSetting = new ConfigSetting(),
                BlockGridCollectionSetting = new BlockGridCollectionSetting(),
                BufferSetting = bufferSetting,
                ResourceBufferSetting = new ResourceBufferSetting(),
            };
            // This Read function, with its ReadMain program item, is the one the tests pick with
            // setSelectedFunction("Read").
            var read = new ProgramFunction("Read");
            read.FunctionItemList.Add(new FunctionItem("Read", true, false, true));
            project.ProgramFunctionTable.ProgramFunctionList.Add(read);
            project.ProgramItemTable.ProgramItemList.Add(new ProgramItem("Read", "ReadMain", ItemType.None, "", UsedBufferType.AnyOne, "", ""));
            typeof(ProjectManager).GetField("_currentProject", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ProjectManager, project);

            var jobSetting = new JobSetting { BufferSetting = bufferSetting, ResouceBufferSetting = project.ResourceBufferSetting };
            // The job setting is saved under the configured file name in the same folder that
            // InternalDataManager is given below.
            JobSetting.save(jobSetting, Folder + global::Ipe300Common.Properties.Settings.Default.JobSettingFileName);

            HardwareManager = HardwareTests.detect(units, out HardwareDetectResult result);
            Assert.Equal(HardwareDetectResult.Successful, result);

            var currentDriverManager = new CurrentDriverManager();
            currentDriverManager.CurrnetDriver.PartNumberInfo = new PartNumberInfo("Mfr", "Device", "Package", "Head", "1F", "");
            WorkflowManager.HardwareManager = HardwareManager;
            WorkflowManager.CounterManager = new CounterManager();
            WorkflowManager.ProjectManager = ProjectManager;
            WorkflowManager.CurrentDriverManager = currentDriverManager;
            WorkflowManager.BlockGridManager = new BlockGridManager();
            ReadManager.ProjectManager = ProjectManager;
            ReadManager.WorkflowManager = WorkflowManager;

            Controller.ProjectManager = ProjectManager;
            Controller.CurrentDriverManager = currentDriverManager;
            Controller.HardwareManager = HardwareManager;
            Controller.CounterManager = WorkflowManager.CounterManager;
            Controller.LcuManager = new LcuManager { ID = HardwareManager.LcuID, ProjectManager = ProjectManager };
            Controller.WorkflowManager = WorkflowManager;
            Controller.ReadManager = ReadManager;
            // Controller.InternalDataManager is used only after initializeModel, and every manager
            // is assigned to the controller before that call.
            Controller.initializeModel();
            Controller.InternalDataManager.TargetDirectory = Folder;
            Controller.InternalDataManager.TargetProjectDirectory = Folder;
            Controller.InternalDataManager.createUserDataTable(jobSetting, Folder);

            // WorkflowType is static, so it has to be set before createWorkflowControllerTable
            // builds the workflow controllers, and it stays set for later tests in the process.
            FunctionModeWorkflowController.WorkflowType = typeof(TestWorkflow);
            Assert.True(WorkflowManager.createWorkflowControllerTable());
        }

        internal void waitWhileRunning(int bankNumber)
        {
            // Polls every 10 ms until the bank leaves Running, with no time limit.
            while (WorkflowManager.getBankState(bankNumber) == BankState.Running)
                Thread.Sleep(10);
        }

        public void Dispose()
        {
            // The buffer is closed before the folder is deleted; on Windows, Directory.Delete
            // fails with IOException while a file inside is still open.
            Controller.InternalDataManager.closeBuffer();
            Directory.Delete(Folder, true);
        }
    }

    public class WorkflowTests
    {
        [Fact]
        public void WorkflowStateFollowsTheBanks()
        {
            using (var bench = new Bench("52,53"))
            {
                FunctionModeWorkflowManager manager = bench.WorkflowManager;
                bench.Controller.setSelectedFunction("Read");
                Assert.Equal(WorkflowState.Ready, manager.getState());

                // Left unsignalled, so bank 52 stays Running until Set below.
                TestWorkflow.Hold = new ManualResetEvent(false);
                try
                {
                    // One bank running makes the system busy (the handler names the DUTs to count)
                    manager.setHandlerDutList(52, new List<int> { 1 });
                    // Bank 53 gets its handler DUT list now for its start further down.
                    manager.setHandlerDutList(53, new List<int> { 1 });
                    bench.Controller.startProgramming(52, new List<int> { 1 });
                    Assert.Equal(BankState.Running, manager.getBankState(52));
                    Assert.Equal(WorkflowState.Busy, manager.getState());

                    // One bank finished and one ready is no state of the system
                    TestWorkflow.Hold.Set();
                    bench.waitWhileRunning(52);
                    Assert.Equal(BankState.Finish, manager.getBankState(52));
                    // xUnit's Assert.Throws matches the exact type, so getState has to throw
                    // System.Exception itself, not a subclass.
                    Assert.Throws<Exception>(() => manager.getState());

                    // Hold is still signalled, so this run ends without waiting.
                    bench.Controller.startProgramming(53, new List<int> { 1 });
                    bench.waitWhileRunning(53);
                    Assert.Equal(WorkflowState.Finish, manager.getState());
                    // One DUT on each of two banks, each passed by TestWorkflow, gives 2.
                    Assert.Equal(2, bench.WorkflowManager.CounterManager.TotalPassCount);

                    bench.Controller.resetWorkflow(52);
                    bench.Controller.resetWorkflow(53);
                    Assert.Equal(WorkflowState.Ready, manager.getState());
                }
                finally
                {
                    TestWorkflow.Hold = null;
                }
            }
        }

        [Fact]
        public void HeadsThatDoNotAnswerTheChallengeAreRefused()
        {
            using (var bench = new Bench("54"))
            {
                bench.Controller.resetWorkflow(54);
                bench.Controller.startCheckHeadID(54, new List<int> { 1, 2 }, 0x1F);
                bench.waitWhileRunning(54);

                BankObserver observer = bench.WorkflowManager.getBankObserver(54);
                // No head on the simulated unit answers, so both requested DUTs fail, and DUT 1's
                // software bin holds HeadHWIDError.
                Assert.Equal(new Dictionary<int, bool> { { 1, false }, { 2, false } }, observer.CheckHeadIDResultTable);
                Assert.Equal((int)SystemErrorCode.HeadHWIDError, observer.SWBinTable[1]);
                // No head is there for the handler's TOP request either
                Assert.Equal(0, bench.Controller.detectTop(54));
            }
        }

        [Fact]
        public void LoadDriverRefusesAProjectWithoutSecurityFile()
        {
            string folder = Path.Combine(Path.GetTempPath(), "ProgrammerLd" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(folder);
            try
            {
                // A driver and a job setting are there; only the security file is missing
                File.WriteAllBytes(folder + "Device.750", new byte[16]);
                JobSetting.save(new JobSetting(), folder + global::Ipe300Common.Properties.Settings.Default.JobSettingFileName);
                InternalDataManager internalDataManager = InternalDataManager.getInternalDataManager(BufferGroup.General);
                internalDataManager.ProjectManager = new ProjectManager();
                internalDataManager.TargetDirectory = folder;
                internalDataManager.TargetProjectDirectory = folder;

                // loadDriver reports the missing file as a result value rather than by throwing,
                // and DriverLoaded stays false.
                Assert.Equal(LoadProjectResult.FAIL_SYSTEM, internalDataManager.loadDriver());
                Assert.False(internalDataManager.DriverLoaded);
            }
            finally
            {
                // Deleted in finally, so a failed assert still removes the folder.
                Directory.Delete(folder, true);
            }
        }
    }
}
