/*
 * Saves a JobSetting to XML and loads it back, checking that function items, variables, sector
 * grids, programmer options, part number, conversion settings, edit password and job GUID all
 * survive. Loading returns null for a missing or truncated file. A block grid collection saved to
 * its own file is found by grid name after loading. Each test works in a fresh temporary folder,
 * deleted with its contents.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DorreVex;
using Ipe300Common;
using Xunit;

namespace Suite.Tests.Ipe300Common
{
    public class JobSettingStoreTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "JobSettingStore_" + Guid.NewGuid().ToString("N"));

        public JobSettingStoreTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void JobSettingIsSavedAndLoaded()
        {
            JobSetting job = new JobSetting();
            // Each item holds a function name, item name and enable flag, compared below as
            // "Function/Item/Enable".
            job.FunctionItemSettingList.Add(new JobFunctionItemSetting("Auto", "Erase", true));
            job.FunctionItemSettingList.Add(new JobFunctionItemSetting("Auto", "Verify", false));
            job.VariableSettingList.Add(new VariableSetting("VoltageLevel", 3));
            BlockGridSetting grid = new BlockGridSetting { Name = "Sectors" };
            grid.MemBlockList.Add(new MemBlockItem { ValueStart = 0x1000, IsChecked = true });
            grid.PreCheckItemInfo.Enabled = true;
            job.SectorSetting.Add(grid);
            job.ProgrammerSetting = new ProgrammerSetting { TopLedAutoOff = true };
            job.PartNumberInfo = new PartNumberInfo("MFR", "PART-01", "SOP8", "HEAD-8", "1A", "eight pins");
            // FileEndAddress and SwapStatus are set here, while UnusedByteValue comes only from
            // the constructor's 0xFF; all three are checked after loading.
            job.UserDataConvertInfoList.Add(new UserDataConvertInfo(0xFF) { SourcePath = @"C:\data\image.hex", Format = FileFormat.IntelHex, FileEndAddress = 0x7FFF, SwapStatus = SwapType.Byte });
            job.EditJob = true;
            job.EditJobPassword = "secret";
            job.JobGuid = Guid.NewGuid();
            string path = Path.Combine(_folder, "JobSetting.xml");

            JobSetting.save(job, path);
            JobSetting loaded = JobSetting.load(path);

            Assert.Equal(new[] { "Auto/Erase/True", "Auto/Verify/False" },
                loaded.FunctionItemSettingList.ConvertAll(i => i.FunctionName + "/" + i.ItemName + "/" + i.Enable));
            // A variable's text form is "Name = Value".
            Assert.Equal("VoltageLevel = 3", loaded.VariableSettingList[0].ToString());
            Assert.Equal(0x1000UL, loaded.SectorSetting[0].MemBlockList[0].ValueStart);
            Assert.True(loaded.SectorSetting[0].MemBlockList[0].IsChecked);
            Assert.True(loaded.SectorSetting[0].PreCheckItemInfo.Enabled);
            Assert.True(loaded.ProgrammerSetting.TopLedAutoOff);
            Assert.Equal("PART-01", loaded.PartNumberInfo.PartNumber);
            UserDataConvertInfo info = loaded.UserDataConvertInfoList[0];
            Assert.Equal(FileFormat.IntelHex, info.Format);
            Assert.Equal(0x7FFFL, info.FileEndAddress);
            Assert.Equal(SwapType.Byte, info.SwapStatus);
            Assert.Equal(0xFF, info.UnusedByteValue);
            Assert.Equal("secret", loaded.EditJobPassword);
            // A new GUID each run shows the value is read back from the file rather than
            // defaulted.
            Assert.Equal(job.JobGuid, loaded.JobGuid);
        }

        [Fact]
        public void LoadGivesNullForMissingOrBrokenFile()
        {
            string path = Path.Combine(_folder, "JobSetting.xml");
            // Nothing exists at the path yet, so load gives null rather than throwing.
            Assert.Null(JobSetting.load(path));

            File.WriteAllText(path, "<JobSetting><FunctionItemSettingList>");
            // Truncated XML also yields null.
            Assert.Null(JobSetting.load(path));
        }

        [Fact]
        public void BlockGridCollectionFindsGridByNameAndKeepsItsFile()
        {
            BlockGridCollectionSetting collection = new BlockGridCollectionSetting { FilePath = Path.Combine(_folder, "BlockGridSetting.xml") };
            collection.BlockGridSettingList.Add(new BlockGridSetting { Name = "Boot" });
            collection.BlockGridSettingList.Add(new BlockGridSetting { Name = "Main" });
            Assert.True(collection.save());

            BlockGridCollectionSetting loaded = new BlockGridCollectionSetting { FilePath = collection.FilePath };
            Assert.True(loaded.load());

            Assert.True(loaded.contains("Main"));
            Assert.Equal("Main", loaded["Main"].Name);
            // The indexer gives null for a name not in the collection.
            Assert.Null(loaded["Other"]);
        }
    }
}
