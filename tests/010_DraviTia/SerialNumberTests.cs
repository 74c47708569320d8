/*
 * Runs a station with unit "13" through a serial-number job. It loads data and driver, adds an
 * incremental BCD setting to the stored job setting and loads and sets it up through
 * MainController. It then enables SerialNo in Auto and runs Auto twice. The chip is finally read
 * back to check that only the four serial bytes differ from the source.
 */
using System.IO;
using System.Linq;
using System.Threading;
using DraviTia;
using Ipe300Common;
using Ipe300ProgrammerSystem;
using Xunit;

namespace Suite.Tests.DraviTia
{
    /// <summary>
    /// Serial numbers per device: the setting stored in the job setting, loaded back and set up as
    /// entering a job does (MainController.loadSerialNumberSetting, setupSNManager), the manager in
    /// the sample driver's workflow, which writes each DUT its number.
    /// </summary>
    public class SerialNumberTests
    {
        private static string run(TorvoNiaProgrammerController programmer, int bank, string functionName, params int[] duts)
        {
            programmer.setSelectedFunction(functionName);
            programmer.resetWorkflow(bank);
            programmer.WorkflowManager.initialWorkflow(bank);
            programmer.WorkflowManager.setHandlerDutList(bank, duts.ToList());
            programmer.startProgramming(bank, duts.ToList());
            // Polls without a timeout until the bank leaves Running.
            while (programmer.WorkflowManager.getBankState(bank) == BankState.Running)
                Thread.Sleep(10);
            return programmer.WorkflowManager.getFunctionResultString(bank);
        }

        /// <summary>
        /// Read master of the first DUT, as the read form runs it: the chip's content.
        /// </summary>
        private static byte[] readMaster(TorvoNiaProgrammerController programmer, int bank)
        {
            programmer.setSelectedFunction("Read");
            programmer.resetWorkflow(bank);
            programmer.WorkflowManager.initialWorkflow(bank);
            programmer.startReadMaster();
            Assert.Equal(ReadResult.CopySuccessful, programmer.endReadMaster());
            // The project folder path is joined by plain concatenation, so it must end with a
            // separator.
            return File.ReadAllBytes(IpeInfo.CurrentProjectFolderPath + "Main.bin");
        }

        [Fact]
        public void IncrementalNumbersOfTheStoredSettingGoIntoEachDut()
        {
            using (Station station = new Station("13"))
            {
                TorvoNiaProgrammerController programmer = station.Programmer;
                Assert.True(station.initializeBanks());
                byte[] data = Enumerable.Range(0, 128 * 1024).Select(i => (byte)(i * 7)).ToArray();
                station.loadUserDataAndDriver(data);

                JobSetting jobSetting = JobSetting.load(programmer.InternalDataManager.JobSettingFilePath);
                jobSetting.SerialNumberSettingList.Add(new SerialNumberSetting
                {
                    SerialType = SN_TYPE.Incremental_SN,
                    SerialNumberAddress = 0x7F00,
                    SerialNumberLength_bytes = 4,
                    DisplayFormat = DISPLAY_FORMAT.BCD_MODE,
                    MSBIn = MSB_IN.LOW_BYTE,
                    IncrementalStart = 1998,
                    IncrementalAmount = 100,
                });
                // The setting is saved first because loadSerialNumberSetting reads it back from
                // the stored job setting; setupSNManager then builds the manager from it.
                JobSetting.save(jobSetting, programmer.InternalDataManager.JobSettingFilePath);
                station.Controller.loadSerialNumberSetting();
                station.Controller.setupSNManager();
                Assert.True(programmer.SNManager.snSetuped());
                station.Controller.ProjectManager.setFunctionItemEnable("Auto", "SerialNo", true);

                // DUT 1 gets 1998 and DUT 2 1999; the next run counts on: DUT 1 gets 2000
                Assert.Equal("OO______", run(programmer, 13, "Auto", 1, 2));
                // Result strings hold one character per DUT of eight; "_" marks DUTs not run.
                Assert.Equal("O_______", run(programmer, 13, "Auto", 1));
                byte[] chip = readMaster(programmer, 13);
                // 2000 in BCD is 0x2000, stored at 0x7F00 as the four bytes 00 00 20 00.
                Assert.Equal(new byte[] { 0x00, 0x00, 0x20, 0x00 }, chip.Skip(0x7F00).Take(4));
                // Bytes before 0x7F00 and from 0x7F04 on must match the source data unchanged.
                Assert.Equal(data.Take(0x7F00), chip.Take(0x7F00));
                Assert.Equal(data.Skip(0x7F04), chip.Skip(0x7F04));
            }
        }
    }
}
