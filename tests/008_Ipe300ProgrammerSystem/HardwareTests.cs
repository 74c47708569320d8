/*
 * Runs unit detection, self-test and LCU update against simulated units chosen through the
 * CYUSB_UNITS environment variable. detect sets that variable only while one HardwareManager is
 * constructed and detectBank runs; Bench in the workflow tests uses it as well. The LCU tests
 * build a small project whose LCU folder holds a code file. They then hand the LcuManager the same
 * bank table, driver table and interface that detection filled, so the update runs on the detected
 * units.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using DorreVex;
using Ipe300Common;
using Ipe300ProgrammerSystem;
using Xunit;

namespace Suite.Tests.ProgrammerSystem
{
    /// <summary>
    /// Detection, self-test and LCU update of the units, through the CyUSB stand-in's simulated
    /// units (each test uses its own site numbers, as a unit keeps its state in the process).
    /// </summary>
    public class HardwareTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets a fresh folder from the
        /// constructor and loses it in Dispose.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "ProgrammerHw" + Guid.NewGuid().ToString("N"));

        public HardwareTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        internal static HardwareManager detect(string units, out HardwareDetectResult result)
        {
            // The variable is process-wide; the saved value is put back in finally even when
            // detection throws, and a null saved value removes the variable again.
            string saved = Environment.GetEnvironmentVariable("CYUSB_UNITS");
            Environment.SetEnvironmentVariable("CYUSB_UNITS", units);
            try
            {
                var hardwareManager = new HardwareManager();
                result = hardwareManager.detectBank();
                return hardwareManager;
            }
            finally
            {
                Environment.SetEnvironmentVariable("CYUSB_UNITS", saved);
            }
        }

        [Fact]
        public void DetectedUnitsPassTheSelfTestOnceThe200GUnitIsReloaded()
        {
            // Sites are comma separated, and the :200G suffix has site 42 found in the 200G mode,
            // which the assertions below follow.
            HardwareManager hardwareManager = detect("41,42:200G", out HardwareDetectResult result);

            Assert.Equal(HardwareDetectResult.Successful, result);
            Assert.Equal(new[] { 41, 42 }, hardwareManager.BankTable.Keys.OrderBy(k => k));
            Assert.Equal(41, hardwareManager.MasterBankIndex);
            // The unit found in the 200G mode was switched to the programmer mode
            Assert.True(hardwareManager.DriverLibraryTable[42].GetProgramMode(out uint mode));
            Assert.Equal(0xA300A300u, mode);
            Assert.True(hardwareManager.CheckSYSFPGA300GProgrammerMode(hardwareManager.BankTable[42]));

            Assert.Equal(SelfTestResult.Successful, hardwareManager.selfTestByUSB(42));
            Assert.True(hardwareManager.SelfTest());
        }

        [Fact]
        public void TwoUnitsOnOneSiteAreRefused()
        {
            detect("43,43", out HardwareDetectResult result);

            Assert.Equal(HardwareDetectResult.BankNumberDuplicate, result);
        }

        [Fact]
        public void NoUnitLeavesTheDemoBank()
        {
            HardwareManager hardwareManager = detect("none", out HardwareDetectResult result);

            Assert.Equal(HardwareDetectResult.BankUnableToDetect, result);
            // With no unit, the bank table still holds one entry, under key 0.
            Assert.Equal(new[] { 0 }, hardwareManager.BankTable.Keys);
            Assert.Equal(BankInterface.None, hardwareManager.BankInterface);
        }

        private LcuManager lcuManager(HardwareManager hardwareManager, uint lcuVersion)
        {
            var project = new ProjectSetting { ProjectTable = new ProjectTable() };
            project.ProjectFilePath = _folder + @"\Device.pgm";
            var projectManager = new ProjectManager();
            typeof(ProjectManager).GetField("_currentProject", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(projectManager, project);
            projectManager.setLcuModel("TestLcu");
            projectManager.setLcuVersion(lcuVersion);
            // Created here because File.WriteAllBytes does not create missing directories.
            Directory.CreateDirectory(project.LcuFolder);
            // 70000 bytes: two 64 KB blocks to the unit's SDRAM
            File.WriteAllBytes(project.LcuFolder + @"\TestLcu.rcn", Enumerable.Range(0, 70000).Select(i => (byte)i).ToArray());

            var lcuManager = new LcuManager();
            // The LcuManager shares the tables detection filled, so its updates reach the units
            // found by detect.
            lcuManager.ID = hardwareManager.LcuID;
            lcuManager.ProjectManager = projectManager;
            lcuManager.BankInterface = hardwareManager.BankInterface;
            lcuManager.BankTable = hardwareManager.BankTable;
            lcuManager.DriverLibraryTable = hardwareManager.DriverLibraryTable;
            return lcuManager;
        }

        [Fact]
        public void LcuUpdateSucceedsWhenTheLcusReportTheProjectVersion()
        {
            HardwareManager hardwareManager = detect("44", out HardwareDetectResult result);
            LcuManager lcuManager = this.lcuManager(hardwareManager, 0);

            Assert.NotNull(lcuManager.getLcuCode());
            Assert.Equal(LcuUploadResult.Successful, lcuManager.update(hardwareManager.BankTable[44]));
        }

        [Fact]
        public void LcuUpdateFailsOnAnotherVersionOrWithoutCode()
        {
            HardwareManager hardwareManager = detect("45", out HardwareDetectResult result);
            LcuManager lcuManager = this.lcuManager(hardwareManager, 0x01020304);

            // update is called before getLcuCode has loaded any code, and reports SystemFail
            // rather than the version failure seen below.
            Assert.Equal(LcuUploadResult.SystemFail, lcuManager.update(hardwareManager.BankTable[45]));

            lcuManager.getLcuCode();
            // With the code loaded, version 0x01020304 is refused, while version 0 in the previous
            // test is accepted.
            Assert.Equal(LcuUploadResult.LeftVersionFail, lcuManager.update(hardwareManager.BankTable[45]));
        }
    }
}
