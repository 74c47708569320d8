using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CynoDex;
using DorreVex;
using Ipe300Common;
using Xunit;

namespace Suite.Tests.WorkFlow
{
    /// <summary>
    /// A NAND buffer of the Custom Reassemble format joined as DraviTia joins it: the converter
    /// is in the workflow assembly (the stand-in Ipe300WorkFlow.dll), the driver assembly that 007
    /// looks Ipe300WorkFlow.CustomNandConvert up in, loaded as WorkflowManager.importDriver loads a
    /// driver; the setup form's readIniFile lists the images, and the reassembly puts them
    /// into the NAND image.
    /// </summary>
    public class CustomNandConvertTests
    {
        [Fact]
        public void CustomFormatReassemblesTheImagesItsListNames()
        {
            string dataFolder = Path.Combine(Path.GetTempPath(), "CustomNand" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dataFolder);
            bool createdProjectFolder = !Directory.Exists(IpeInfo.CurrentProjectFolderPath);
            Directory.CreateDirectory(IpeInfo.CurrentProjectFolderPath);
            Assembly driverAssembly = RunTimeInfo.DriverAssembly;
            string output = null;
            try
            {
                RunTimeInfo.DriverAssembly = Assembly.Load(File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Ipe300WorkFlow.dll")));

                // 4 blocks of 4 pages of 512 + 16 bytes; images of main data only
                NANDBufferSetting bufferSetting = new NANDBufferSetting();
                bufferSetting.SettingInfo.MainSize = 512;
                bufferSetting.SettingInfo.SpareSize = 16;
                bufferSetting.SettingInfo.BlockPages = 4;
                bufferSetting.SettingInfo.DeviceBlocks = 4;
                byte[] boot = Enumerable.Range(0, 2048).Select(i => (byte)i).ToArray();
                byte[] app = Enumerable.Range(0, 2500).Select(i => (byte)(i * 7 + 1)).ToArray();
                File.WriteAllBytes(Path.Combine(dataFolder, "boot.bin"), boot);
                File.WriteAllBytes(Path.Combine(dataFolder, "app.bin"), app);
                string list = Path.Combine(dataFolder, "images.ini");
                File.WriteAllLines(list, new[] { "[Image1]", "File=boot.bin", "StartBlock=0", "EndBlock=0",
                    "[Image2]", "File=app.bin", "StartBlock=2", "EndBlock=3" });

                // NANDBufferOptionControl picks the reassembler of the buffer's format
                NANDReassemble reassembler = NANDReassemble.getFormatManager(NANDFormat.CustomReAssemble);
                reassembler.BufferSetting = bufferSetting;
                Assert.True(NANDReassemble.UsingCustomNandConvert);

                // NANDSetupFilesForm hands the list file to the converter's readIniFile
                NANDReassembleInfo reassembleInfo = new NANDReassembleInfo();
                object filled = NANDReassemble.CustomNandConvertDLLType.GetMethod("readIniFile").Invoke(NANDReassemble.CustomNandConvertDLLInstance,
                    new object[] { list, 2048L, bufferSetting, reassembleInfo.ImageFileInfoList, reassembleInfo.PartitionSettingList,
                        new DataGridView(), new DataGridView(), new NumericUpDown { Maximum = 64 } });
                Assert.True((bool)filled);
                Assert.Equal(new uint[] { 1, 2 }, reassembleInfo.PartitionSettingList.Select(p => p.UsedBlock));
                Assert.Equal(new uint[] { 0, 3 }, reassembleInfo.PartitionSettingList.Select(p => p.EndBlock));
                Assert.Equal(FormatReassembleResult.Successful, reassembler.checkFormatSetting("CustomNAND", reassembleInfo));

                FormatReassembleResult result = FormatReassembleResult.Cancel;
                ManualResetEventSlim ended = new ManualResetEventSlim();
                reassembler.OnReassembleEnd += r => { result = r; ended.Set(); };
                reassembler.startReassemble("CustomNAND", reassembleInfo);
                Assert.True(ended.Wait(10000));
                Assert.Equal(FormatReassembleResult.Successful, result);
                output = reassembler.ReassembleFilePath;

                // Each image page by page from its start block, spare and unused pages and blocks
                // left at the filler byte
                byte[] expected = Enumerable.Repeat(bufferSetting.SkipData, 4 * 4 * 528).ToArray();
                for (int page = 0; page * 512 < boot.Length; page++)
                    Array.Copy(boot, page * 512, expected, page * 528, Math.Min(512, boot.Length - page * 512));
                for (int page = 0; page * 512 < app.Length; page++)
                    Array.Copy(app, page * 512, expected, (2 * 4 + page) * 528, Math.Min(512, app.Length - page * 512));
                Assert.Equal(expected, File.ReadAllBytes(output));
            }
            finally
            {
                RunTimeInfo.DriverAssembly = driverAssembly;
                NANDReassemble.CustomNandConvertDLLInstance = null;
                NANDReassemble.CustomNandConvertDLLType = null;
                NANDReassemble.UsingCustomNandConvert = false;
                Directory.Delete(dataFolder, true);
                if (output != null)
                    File.Delete(output);
                if (createdProjectFolder)
                    Directory.Delete(IpeInfo.CurrentProjectFolderPath, true);
            }
        }
    }
}
