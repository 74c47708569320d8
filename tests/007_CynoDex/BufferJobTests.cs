/*
 * Drives CynoDex buffer managers through a ProductionController built without the installed
 * programmer. controllerFor fills a ProjectSetting, sets it into ProjectManager's private
 * _currentProject field by reflection, and builds the buffer collection for the group. Loading and
 * saving run asynchronously and report through events. loadUserData and save therefore subscribe
 * to the event, start the operation, wait up to 10 s on a ManualResetEvent and then unsubscribe.
 * The tests check check codes, binary, POF and JEDEC output, NAND block and main/spare splits,
 * eMMC skip-data handling, and a job file saved and loaded again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using DorreVex;
using Ipe300Common;
using Ipe300ProgrammerSystem;
using CynoDex;
using Xunit;

namespace Suite.Tests.CynoDex
{
    /// <summary>
    /// One test a buffer job: a file loaded into a buffer and its check codes, the buffer saved as
    /// binary, POF and JEDEC, a NAND block range and an image with its spare file, and a job file
    /// saved and loaded again.
    /// </summary>
    public class BufferJobTests : IDisposable
    {
        /// <summary>
        /// "123456789": byte sum 0x1DD, CRC-16/ARC 0xBB3D, CRC-32 0xCBF43926.
        /// </summary>
        private static readonly byte[] CheckData = Encoding.ASCII.GetBytes("123456789");

        /// <summary>
        /// A unique temporary folder for each test instance, removed by Dispose.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "cynodex-jobs-" + Guid.NewGuid().ToString("N"));

        public BufferJobTests()
        {
            Directory.CreateDirectory(_dir);
            // The programmer's general switches, read at start-up; with no INI file all are off.
            IniFile.ReadINI();
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// Writes the bytes into the test folder and returns the full path, ready to load into a
        /// buffer.
        /// </summary>
        private string file(string name, byte[] data)
        {
            string path = Path.Combine(_dir, name);
            File.WriteAllBytes(path, data);
            return path;
        }

        /// <summary>
        /// A new project holding the given buffer setting, and the production controller's
        /// buffer collection for it, built as initializeModel builds it.
        /// </summary>
        private ProductionController controllerFor(BufferGroup bufferGroup, BufferSetting bufferSetting)
        {
            // A project as a loaded driver leaves it (creating one needs the installed programmer).
            ProjectSetting project = new ProjectSetting();
            project.ProjectTable = new ProjectTable();
            project.ProjectTable.Mfr = "Mfr";
            project.ProjectTable.Device = "Device";
            project.ProjectTable.BufferGroup = bufferGroup;
            project.ProgramItemTable = new ProgramItemTable();
            project.ProgramFunctionTable = new ProgramFunctionTable();
            project.ConfigSetting = new ConfigSetting();
            project.BlockGridCollectionSetting = new BlockGridCollectionSetting();
            project.BufferSetting = bufferSetting;
            project.ProjectFilePath = Path.Combine(_dir, "MfrDevice.pgm");
            ProjectManager projectManager = new ProjectManager();
            // GetField returns null if the field is renamed, and SetValue then throws, so this
            // line depends on that exact private field name.
            typeof(ProjectManager).GetField("_currentProject", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(projectManager, project);

            ProductionController controller = new ProductionController(null);
            controller.ProjectManager = projectManager;
            controller.CheckCode = new CalculateCheckCode();
            // getBufferManagerCollection picks the collection class from the group
            // (BufferRuleTests checks the mapping), and initialize then binds it to this
            // controller.
            controller.BufferManagerCollection = BufferManagerCollection.getBufferManagerCollection(bufferGroup);
            controller.BufferManagerCollection.initialize(controller, null);
            return controller;
        }

        private ProductionController binaryController()
        {
            BinaryBufferInfo bufferInfo = new BinaryBufferInfo();
            bufferInfo.Name = "Flash";
            // A 16-byte buffer, so the 9-byte check data fits with room to spare.
            bufferInfo.Density = 16;
            bufferInfo.Unit = DensityUnit.Byte;
            BinaryBufferSetting bufferSetting = new BinaryBufferSetting();
            bufferSetting.BufferInfoList.Add(bufferInfo);
            return controllerFor(BufferGroup.General, bufferSetting);
        }

        private static CalculateCheckCodeResult loadUserData(ProductionController controller, string bufferName, string filePath)
        {
            BufferManager bufferManager = controller.BufferManagerCollection.getBufferManager(bufferName);
            // The value stays Idle only if the end event never fires, in which case the wait
            // assertion has already failed.
            CalculateCheckCodeResult result = CalculateCheckCodeResult.Idle;
            ManualResetEvent ended = new ManualResetEvent(false);
            Action<CalculateCheckCodeResult> onEnd = r => { result = r; ended.Set(); };
            // The handler is subscribed before setUserData starts, so an end event that fires
            // quickly is still caught.
            bufferManager.OnCalculateCheckCodeEnd += onEnd;
            controller.setUserData(bufferName, filePath);
            Assert.True(ended.WaitOne(10000), "check code calculation did not end");
            // Unsubscribing keeps later loads on the same buffer manager from touching this
            // closure and its event.
            bufferManager.OnCalculateCheckCodeEnd -= onEnd;
            return result;
        }

        private static FormatReassembleResult save(BufferManager bufferManager, Action start)
        {
            // The value stays Cancel unless OnSaveBufferEnd reports a result.
            FormatReassembleResult result = FormatReassembleResult.Cancel;
            ManualResetEvent ended = new ManualResetEvent(false);
            Action<FormatReassembleResult> onEnd = r => { result = r; ended.Set(); };
            bufferManager.OnSaveBufferEnd += onEnd;
            start();
            Assert.True(ended.WaitOne(10000), "save did not end");
            bufferManager.OnSaveBufferEnd -= onEnd;
            return result;
        }

        private static CurrentDriverSetting driverSetting()
        {
            CurrentDriverSetting setting = new CurrentDriverSetting();
            // The part number "PN-1" and the package "PLCC44" appear in the POF text and as the
            // JEDEC header "PN-1(PLCC44)".
            setting.PartNumberInfo = new PartNumberInfo("Mfr", "PN-1", "PLCC44", "Head", "01", "Head 1");
            return setting;
        }

        /// <summary>
        /// CRC-16/ARC, as the POF trailer carries it.
        /// </summary>
        private static ushort crc16(byte[] data, int length)
        {
            // Starts at 0, shifts right with the polynomial 0xA001 (0x8005 bit-reversed), with no
            // final XOR; over "123456789" this gives 0xBB3D.
            ushort crc = 0;
            for (int i = 0; i < length; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                    crc = (ushort)((crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1);
            }
            return crc;
        }

        [Fact]
        public void FileLoadedIntoBinaryBufferGivesChecksumAndCrcs()
        {
            ProductionController controller = binaryController();

            Assert.Equal(CalculateCheckCodeResult.Successful, loadUserData(controller, "Flash", file("data.bin", CheckData)));

            CalculateCheckCode checkCode = controller.BufferManagerCollection.getBufferManager("Flash").CheckCode;
            // The ASCII digits '1' to '9' are 49 to 57, and their sum is 477 = 0x1DD.
            Assert.Equal(0x1DDUL, checkCode.Checksum);
            Assert.Equal((ushort)0xBB3D, checkCode.CRC16);
            Assert.Equal(0xCBF43926u, checkCode.CRC32);
            // With a single buffer, the collection's total equals that buffer's checksum.
            Assert.Equal(0x1DDUL, controller.BufferManagerCollection.TotalChecksum);
        }

        [Fact]
        public void BufferSavedAsBinaryIsACopy()
        {
            ProductionController controller = binaryController();
            // setUserDataOnly loads the file, and this test does not wait for a check-code event.
            controller.setUserDataOnly("Flash", file("data.bin", CheckData));
            BufferManager bufferManager = controller.BufferManagerCollection.getBufferManager("Flash");
            string target = Path.Combine(_dir, "saved.bin");

            Assert.Equal(FormatReassembleResult.Successful, save(bufferManager, () => bufferManager.startSaveBuffer(target)));
            // The saved file holds only the 9 loaded bytes, not the 16-byte buffer density.
            Assert.Equal(CheckData, File.ReadAllBytes(target));
        }

        [Fact]
        public void BufferSavedAsPofCarriesPartNumberDataAndCrc()
        {
            ProductionController controller = binaryController();
            controller.setUserDataOnly("Flash", file("data.bin", CheckData));
            BufferManager bufferManager = controller.BufferManagerCollection.getBufferManager("Flash");
            string target = Path.Combine(_dir, "saved.pof");

            Assert.Equal(FormatReassembleResult.Successful, save(bufferManager, () => bufferManager.startSaveBufferPOF(target, driverSetting())));

            byte[] pof = File.ReadAllBytes(target);
            string text = Encoding.ASCII.GetString(pof);
            Assert.StartsWith("POF\0", text);
            Assert.Contains("PN-1", text);
            Assert.Contains("123456789", text);
            // Trailer: record type 8, length 2, then the CRC16 of everything before it.
            ushort crc = crc16(pof, pof.Length - 2);
            // The trailer reads: type 8 as two bytes low first, length 2 as four bytes low first,
            // then the CRC low byte followed by the high byte.
            Assert.Equal(new byte[] { 0x08, 0x00, 0x02, 0x00, 0x00, 0x00, (byte)crc, (byte)(crc >> 8) }, pof.Skip(pof.Length - 8).ToArray());
        }

        [Fact]
        public void BufferSavedAsJedecListsFusesAndChecksum()
        {
            ProductionController controller = binaryController();
            // 0x05 and 0x80 make 16 fuses, hence "QF16".
            controller.setUserDataOnly("Flash", file("data.bin", new byte[] { 0x05, 0x80 }));
            BufferManager bufferManager = controller.BufferManagerCollection.getBufferManager("Flash");
            string target = Path.Combine(_dir, "saved.jed");

            Assert.Equal(FormatReassembleResult.Successful,
                save(bufferManager, () => bufferManager.startSaveBufferJEDEC(target, driverSetting(), 0x12ABCDUL)));

            string[] lines = File.ReadAllLines(target);
            // Each byte is written low bit first: 0x05 (00000101) gives 10100000 and 0x80 gives
            // 00000001. The fuse checksum 0x12ABCD appears as its low 16 bits, "CABCD".
            Assert.Equal(new[] { "PN-1(PLCC44)", "Fuse map produced by ALL-300G device programmer*", "QF16*",
                                 "L00000000 1010000000000001*", "CABCD*" }, lines);
        }

        private ProductionController nandController(out NANDBufferSetting bufferSetting)
        {
            // Pages of 16 main and 4 spare bytes, 2 pages a block, 3 blocks.
            bufferSetting = new NANDBufferSetting();
            bufferSetting.SettingInfo.MainSize = 16;
            bufferSetting.SettingInfo.SpareSize = 4;
            bufferSetting.SettingInfo.BlockPages = 2;
            bufferSetting.SettingInfo.DeviceBlocks = 3;
            bufferSetting.addBuffer("NAND");
            return controllerFor(BufferGroup.NANDFLASH, bufferSetting);
        }

        private static byte[] nandImage()
        {
            // 3 blocks of 2 pages of 20 bytes make 120 bytes. Each byte holds its own offset, so
            // any slice can be checked by position.
            byte[] image = new byte[3 * 2 * 20];
            for (int i = 0; i < image.Length; i++)
                image[i] = (byte)i;
            return image;
        }

        [Fact]
        public void NandBlockRangeIsSavedWithItsSpare()
        {
            NANDBufferSetting bufferSetting;
            ProductionController controller = nandController(out bufferSetting);
            byte[] image = nandImage();
            controller.setUserDataOnly("NAND", file("nand.bin", image));
            BufferManager bufferManager = controller.BufferManagerCollection.getBufferManager("NAND");
            string target = Path.Combine(_dir, "block1.bin");

            Assert.Equal(FormatReassembleResult.Successful,
                save(bufferManager, () => bufferManager.startSaveBufferNANDBinary(target, 1, 1, bufferSetting)));
            // Block 1 starts at 1 × 2 × 20 = 40 and runs for 40 bytes, spare included.
            Assert.Equal(image.Skip(40).Take(40).ToArray(), File.ReadAllBytes(target));
        }

        [Fact]
        public void NandImageIsSplitIntoMainAndSpareFiles()
        {
            NANDBufferSetting bufferSetting;
            ProductionController controller = nandController(out bufferSetting);
            byte[] image = nandImage();
            controller.setUserDataOnly("NAND", file("nand.bin", image));
            BufferManager bufferManager = controller.BufferManagerCollection.getBufferManager("NAND");
            string target = Path.Combine(_dir, "image.img");

            Assert.Equal(FormatReassembleResult.Successful,
                save(bufferManager, () => bufferManager.startSaveBufferImageSpare(target, 1, 2, bufferSetting)));

            List<byte> main = new List<byte>(), spare = new List<byte>();
            // Each 20-byte page splits into its first 16 bytes (main) and last 4 bytes (spare).
            for (int page = 2; page < 6; page++)
            {
                main.AddRange(image.Skip(page * 20).Take(16));
                spare.AddRange(image.Skip(page * 20 + 16).Take(4));
            }
            Assert.Equal(main.ToArray(), File.ReadAllBytes(target));
            Assert.Equal(spare.ToArray(), File.ReadAllBytes(Path.Combine(_dir, "image.Spr")));
        }

        [Fact]
        public void EmmcPartitionKeepsOnlyItsDataBlocksAndIsSavedWhole()
        {
            // 2.5 MiB in 1 MiB blocks: data, skip data (0xFF), then a half block of data.
            eMMCBufferSetting bufferSetting = new eMMCBufferSetting();
            bufferSetting.DeviceDensity = 8;
            bufferSetting.DeviceDensityUnit = DensityUnit.MByte;
            bufferSetting.EnableSmartSkipMode = true;
            bufferSetting.CheckedSmartSkip = true;
            bufferSetting.SkipData = 0xFF;
            bufferSetting.addBuffer(eMMCBufferType.Partition, "P1", 0, DensityUnit.MByte);
            // The partition is set to 4 MiB, large enough for the 2.5 MiB image loaded below.
            bufferSetting.setPartitionSize("P1", 4);
            ProductionController controller = controllerFor(BufferGroup.eMMC, bufferSetting);
            eMMCBufferManagerCollection collection = (eMMCBufferManagerCollection)controller.BufferManagerCollection;
            Assert.True(collection.setUserDataBufferSize());

            const int block = 1048576;
            // 2.5 MiB: blocks 0 and 1 are whole, and block 2 is half a block.
            byte[] image = new byte[block * 5 / 2];
            for (int i = 0; i < image.Length; i++)
                image[i] = (i >= block && i < 2 * block) ? (byte)0xFF : (byte)(i % 251);
            string source = file("p1.bin", image);

            Assert.Equal(CalculateCheckCodeResult.Successful, loadUserData(controller, "P1", source));
            // The scan table and the original length are derived after the load has finished.
            collection.setScanTable("P1");
            collection.setOriginalDataLength("P1");
            eMMCPartitionManager partition = (eMMCPartitionManager)collection.getBufferManager("P1");
            // 0x05 is binary 101, so blocks 0 and 2 are marked as data and block 1, all 0xFF, is
            // skipped.
            Assert.Equal(new List<byte> { 0x05 }, collection.getScanTable("P1"));
            Assert.Equal((long)image.Length, partition.PartitionInfo.OriginalDataLength);
            // Without the skipped block, 1 MiB + 0.5 MiB = 1.5 MiB remain.
            Assert.Equal((long)block * 3 / 2, partition.getWithoutSkipDataLength());

            // Processed as a job saves it: only the marked blocks are kept.
            string processed = Path.Combine(_dir, "p1.processed");
            // Only the blocks marked in the scan table are copied into the processed file, giving
            // 1.5 MiB.
            new eMMCUploadPCManager().uploadeMMCUserData("", processed, source, partition.PartitionInfo.ScanTable);
            Assert.Equal((long)block * 3 / 2, new FileInfo(processed).Length);
            controller.setUserDataOnly("P1", processed);
            controller.setUserDataProcess("P1", true);

            string target = Path.Combine(_dir, "p1.saved");
            Assert.Equal(FormatReassembleResult.Successful, save(partition, () => partition.startSaveBufferByScanTable(target)));
            // Saving by the scan table puts the 0xFF block back, so the saved file equals the
            // whole 2.5 MiB image.
            Assert.Equal(image, File.ReadAllBytes(target));
        }

        [Fact]
        public void JobFileIsSavedAndLoadedAgain()
        {
            // The folder a loaded driver is unpacked to; the job setting is written there.
            string projectFolder = IpeInfo.CurrentProjectFolderPath.Replace('\\', '/');
            Directory.CreateDirectory(projectFolder);
            try
            {
                ProductionController controller = binaryController();
                Assert.Equal(CalculateCheckCodeResult.Successful, loadUserData(controller, "Flash", file("data.bin", CheckData)));
                ProjectSetting project = controller.ProjectManager.CurrentProject;
                Directory.CreateDirectory(project.ProjectFolder);
                // The job save runs with a driver setting file and a driver file present in the
                // project folder.
                File.WriteAllText(project.ProjectFolder + "/DriverSetting.xml", "<DriverSetting />");
                File.WriteAllText(project.DriverFilePath.Replace('\\', '/'), "driver");

                ProductionJobManager jobManager = new ProductionJobManager();
                jobManager.ProjectManager = controller.ProjectManager;
                jobManager.BufferManagerCollection = controller.BufferManagerCollection;
                jobManager.CurrentDriverManager = new CurrentDriverManager();
                jobManager.ProgrammerSetting = new ProgrammerSetting();
                controller.JobManager = jobManager;

                string jobFilePath = Path.Combine(_dir, "test.job");
                // The value stays UserDataNotExist unless the save's end event reports a result.
                SaveJobResult saveResult = SaveJobResult.UserDataNotExist;
                ManualResetEvent saved = new ManualResetEvent(false);
                jobManager.OnSaveJobEnd += r => { saveResult = r; saved.Set(); };
                controller.saveJobFile(jobFilePath);
                Assert.True(saved.WaitOne(20000), "job save did not end");
                Assert.Equal(SaveJobResult.Successful, saveResult);

                // The project folder is deleted before loading, so the job setting and data.bin
                // read afterwards must come from the job file.
                Directory.Delete(projectFolder, true);
                ManualResetEvent loaded = new ManualResetEvent(false);
                jobManager.OnLoadJobEnd += () => loaded.Set();
                jobManager.loadJobFile(jobFilePath);
                Assert.True(loaded.WaitOne(20000), "job load did not end");
                Assert.False(jobManager.Cancelled);

                JobSetting jobSetting = JobSetting.load(IpeInfo.CurrentProjectFolderPath + global::Ipe300Common.Properties.Settings.Default.JobSettingFileName);
                UserDataSetting userData = jobSetting.UserDataList.Single();
                Assert.Equal("Flash", userData.BufferName);
                Assert.Equal("data.bin", userData.UserDataFileName);
                Assert.Equal(0x1DDUL, userData.Checksum);
                Assert.Equal(jobManager.JobGuid, jobSetting.JobGuid);
                // The loaded user data sits in the project folder under its original file name.
                Assert.Equal(CheckData, File.ReadAllBytes(projectFolder + "data.bin"));
            }
            finally
            {
                // The project folder lies outside _dir, so Dispose would not remove it.
                if (Directory.Exists(projectFolder))
                    Directory.Delete(projectFolder, true);
            }
        }
    }
}
