/*
 * Checks the rules the buffer jobs rest on. Each BufferGroup maps to its collection class, and UFS
 * raises a plain Exception. NANDBinaryReassemble.checkFormatSetting is run on a device with no
 * blocks, on a missing image, and against the size limits with and without spare.
 * BinaryDumpManager is paged through a file of 8192-byte pages with 16-byte rows. checkBlackList
 * is called with no driver database present. Image and dump files are written to a temporary
 * folder of each test instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DorreVex;
using Ipe300Common;
using CynoDex;
using Xunit;

namespace Suite.Tests.CynoDex
{
    /// <summary>
    /// The rules the buffer jobs rest on: which collection serves a buffer group, when a NAND
    /// reassembly is refused, and how a dump pages through a buffer file.
    /// </summary>
    public class BufferRuleTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "cynodex-rules-" + Guid.NewGuid().ToString("N"));

        public BufferRuleTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        [Theory]
        [InlineData(BufferGroup.General, typeof(BinaryBufferManagerCollection))]
        [InlineData(BufferGroup.eMMC, typeof(eMMCBufferManagerCollection))]
        [InlineData(BufferGroup.NANDFLASH, typeof(NANDBufferManagerCollection))]
        [InlineData(BufferGroup.Module, typeof(ModuleBufferManagerCollection))]
        [InlineData(BufferGroup.GenericNAND, typeof(GenericNANDBufferManagerCollection))]
        [InlineData(BufferGroup.MultiSubBuffer, typeof(MultiSubBufferManagerCollection))]
        [InlineData(BufferGroup.PLD, typeof(PLDBufferManagerCollection))]
        public void EachBufferGroupGetsItsCollection(BufferGroup group, Type collectionType)
        {
            Assert.IsType(collectionType, BufferManagerCollection.getBufferManagerCollection(group));
        }

        [Fact]
        public void UnsupportedBufferGroupThrows()
        {
            // Assert.Throws requires exactly Exception, so a subclass thrown here would fail the
            // test.
            Exception ex = Assert.Throws<Exception>(() => BufferManagerCollection.getBufferManagerCollection(BufferGroup.UFS));
            Assert.Equal("Device group not supported", ex.Message);
        }

        /// <summary>
        /// 2 blocks of 4 pages, each page 512 bytes of main and 16 of spare: 4224 bytes with
        /// spare, 4096 without.
        /// </summary>
        private NANDBinaryReassemble reassemblerFor(int deviceBlocks)
        {
            NANDBufferSetting bufferSetting = new NANDBufferSetting();
            bufferSetting.SettingInfo.MainSize = 512;
            bufferSetting.SettingInfo.SpareSize = 16;
            bufferSetting.SettingInfo.BlockPages = 4;
            bufferSetting.SettingInfo.DeviceBlocks = deviceBlocks;
            // The cast throws if SkipBadBlock ever returns a different reassembler class.
            NANDBinaryReassemble reassembler = (NANDBinaryReassemble)NANDReassemble.getFormatManager(NANDFormat.SkipBadBlock);
            reassembler.BufferSetting = bufferSetting;
            return reassembler;
        }

        private NANDReassembleInfo reassembleInfoFor(bool includeSpare, params int[] fileLengths)
        {
            NANDReassembleInfo reassembleInfo = new NANDReassembleInfo();
            reassembleInfo.IncludeSpareArea = includeSpare;
            for (int i = 0; i < fileLengths.Length; i++)
            {
                string path = Path.Combine(_dir, "image" + i + ".bin");
                // Zero-filled files of the given lengths; checkFormatSetting looks at their
                // presence and lengths, not at their content.
                File.WriteAllBytes(path, new byte[fileLengths[i]]);
                NANDImageFileInfo fileInfo = new NANDImageFileInfo();
                // The folder and the name are kept apart; FullPath joins them, as used by the
                // missing-image test.
                fileInfo.Path = _dir;
                fileInfo.FileName = "image" + i + ".bin";
                fileInfo.Length = fileLengths[i];
                reassembleInfo.ImageFileInfoList.Add(fileInfo);
            }
            return reassembleInfo;
        }

        [Fact]
        public void ReassemblyOfAnEmptyDeviceDoesNotComply()
        {
            // With 0 blocks the device holds 0 bytes, so even a 16-byte image does not comply.
            Assert.Equal(FormatReassembleResult.FileAndDeviceNotComply,
                reassemblerFor(0).checkFormatSetting("NAND", reassembleInfoFor(true, 16)));
        }

        [Fact]
        public void ReassemblyWithAMissingImageLostItsUserData()
        {
            NANDReassembleInfo reassembleInfo = reassembleInfoFor(true, 16);
            // The file is deleted after its length is recorded, so only its absence differs.
            File.Delete(reassembleInfo.ImageFileInfoList[0].FullPath);
            Assert.Equal(FormatReassembleResult.UserDataFileLost, reassemblerFor(2).checkFormatSetting("NAND", reassembleInfo));
        }

        [Fact]
        public void ImagesTogetherMustFitTheDeviceOrItsMainArea()
        {
            // Two images of 4200 bytes together fit the device with spare (4224) but not its main
            // area (4096).
            Assert.Equal(FormatReassembleResult.Successful,
                reassemblerFor(2).checkFormatSetting("NAND", reassembleInfoFor(true, 2112, 2088)));
            // 2112 + 2088 = 4200 bytes exceeds the 4096-byte main area.
            Assert.Equal(FormatReassembleResult.OverBufferSize,
                reassemblerFor(2).checkFormatSetting("NAND", reassembleInfoFor(false, 2112, 2088)));
        }

        [Fact]
        public void DumpPagesThroughTheBufferFile()
        {
            // Two full 8192-byte pages and one byte on a third page.
            string path = Path.Combine(_dir, "dump.bin");
            byte[] data = new byte[2 * 8192 + 1];
            for (int i = 0; i < data.Length; i++)
                data[i] = (byte)i;
            File.WriteAllBytes(path, data);

            BinaryDumpManager dumpManager = new BinaryDumpManager(path, (ulong)data.Length);
            dumpManager.connect();
            try
            {
                // 16385 / 8192 is 2 with 1 byte left, so PageCount counts only the full pages. A
                // page holds 8192 / 16 = 512 rows, and 16385 % 16 = 1 cell is left over for the
                // last row.
                Assert.Equal(2, dumpManager.PageCount);
                Assert.Equal(512, dumpManager.PageRowCount);
                Assert.Equal(1UL, dumpManager.RemCells_of_a_Row);

                dumpManager.setCurrentPage(0);
                // 9000 / 8192 = 1, so page 1, which starts at 8192.
                Assert.True(dumpManager.goToPage(9000));
                Assert.Equal(1, dumpManager.CurrentPage.Index);
                Assert.Equal(8192, dumpManager.CurrentPage.FirstAddress);
                int rowIndex, shift;
                Assert.True(dumpManager.findAddressInPage(9000, out rowIndex, out shift));
                // 808 / 16 gives row 50, and 9000 % 16 gives shift 8.
                Assert.Equal((9000 - 8192) / 16, rowIndex);
                Assert.Equal(9000 % 16, shift);
                Assert.Equal(data[9000], dumpManager.CurrentPage.DumpRowTable[rowIndex].Data[shift]);

                // 16384 falls on the partial third page, whose only row holds the last byte.
                Assert.True(dumpManager.goToPage(16384));
                Assert.Single(dumpManager.CurrentPage.DumpRowTable);
                // 24576 lies beyond the 16385-byte file, so there is no page to go to.
                Assert.False(dumpManager.goToPage(3 * 8192));
                // Address 0 is not on the current page, so the result is false and rowIndex is -1.
                Assert.False(dumpManager.findAddressInPage(0, out rowIndex, out shift));
                Assert.Equal(-1, rowIndex);
            }
            finally
            {
                // Disconnect runs in the finally block, so a failed assertion does not leave the
                // file open.
                dumpManager.disconnect();
            }
        }

        [Fact]
        public void DriverBlackListWithoutItsDatabaseTakesItsOwnErrorPath()
        {
            ProductionController controller = new ProductionController(null);
            controller.JobManager = new ProductionJobManager();
            controller.JobManager.DriverManager = new DriverManager();
            // A precondition of the test: the driver database must be absent from the driver
            // folder.
            Assert.False(File.Exists(controller.JobManager.DriverManager.DriverFolderPath + "300G2DriverDatabase.dat"));

            Assert.Equal(LoadProjectResult.OTHER_ERROR, controller.checkBlackList());
        }
    }
}
