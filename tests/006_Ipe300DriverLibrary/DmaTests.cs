/*
 * Writes 100 KB to one DUT with the write-DMA command and reads it back with the read-DMA command.
 * A MultiSubBufferUserDataManager supplies the data from source.bin and collects what is read into
 * a file named after the buffer. The order matters: the buffer is added to the setting, created
 * from the file and initialised before the driver library is given it. SetMaxiumOfDut and
 * SelectDUT run before any DMA command. closeBuffer ends the write, and startReadMaster and
 * endReadMaster bracket the read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DorreVex;
using Ipe300DriverLibrary;
using Xunit;

namespace Suite.Tests.DriverLibrary
{
    /// <summary>
    /// A DUT programmed by a write-DMA command and read back by a read-DMA command, the data
    /// streamed from and into the bank's user data manager.
    /// </summary>
    public class DmaTests : IDisposable
    {
        /// <summary>
        /// A unique temporary folder that holds the source file and the user data manager's buffer
        /// files.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "DriverDma" + Guid.NewGuid().ToString("N"));

        public DmaTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void DutDataWrittenByDmaIsReadBackEqual()
        {
            // 100 KB: two 64 KB chunks into the SDRAM, four 32 KB RAM blocks back
            byte[] data = Enumerable.Range(0, 100 * 1024).Select(i => (byte)(i * 7 + i / 256)).ToArray();
            string source = Path.Combine(_folder, "source.bin");
            File.WriteAllBytes(source, data);

            var setting = new MultiSubBufferSetting();
            setting.addBuffer("Main", 100, DensityUnit.KByte, 0xFF, ChecksumAlgorithm.Normal, new List<SubBufferInfo>(), new List<FileFormatInfo>(), new List<string>());
            var userData = new MultiSubBufferUserDataManager(0, setting, new ResourceBufferSetting(), _folder);
            userData.createBuffer("Main", (ulong)data.Length, source);
            userData.initialize();

            // DutStatus 0x0001 selects only the first site of the 8 on the bank.
            var library = new USBV2DriverLibrary(UsbDriverTests.connect("0"))
            {
                BankDutCount = 8,
                DutStatus = 0x0001,
                UserDataManager = userData,
                CurrentBufferName = "Main",
            };
            Assert.True(library.SetMaxiumOfDut());
            Assert.True(library.SelectDUT(library.DutStatus));

            Assert.True(library.DoCommand(library.CommandWriteDmaStart, 10));
            userData.closeBuffer();

            userData.startReadMaster();
            Assert.True(library.DoCommand(library.CommandReadDmaStart, 10));
            userData.endReadMaster();

            // The read-back lands in Main.bin, named after the "Main" buffer, inside the folder
            // given to the user data manager.
            Assert.Equal(data, File.ReadAllBytes(Path.Combine(_folder, "Main.bin")));
        }
    }
}
