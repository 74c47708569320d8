/*
 * Tests MultiSubBufferUserDataManager on one 1 KByte "Main" buffer with a sub-buffer "Otp" at
 * 0x100 to 0x1FF, in a temporary folder that each test gets fresh. One test streams a user-data
 * file back in chunks. Another sets data between startReadMaster and endReadMaster, and the
 * sub-buffer's data lands in the parent's file at the sub-buffer's offset. The last shows that
 * creating a buffer is refused during a master read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DorreVex;
using Xunit;

namespace Suite.Tests.DorreVex
{
    /// <summary>
    /// The multi-sub-buffer user data manager of the project, on its UserDataManager base.
    /// </summary>
    public class UserDataManagerTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "DorreVexUd" + Guid.NewGuid().ToString("N"));

        public UserDataManagerTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        private MultiSubBufferUserDataManager manager()
        {
            var setting = new MultiSubBufferSetting();
            // BufferEnd is inclusive: 0x100 to 0x1FF gives the sub-buffer the length 0x100
            // asserted later.
            var subBuffers = new List<SubBufferInfo> { new SubBufferInfo { Name = "Otp", BufferStart = 0x100, BufferEnd = 0x1FF } };
            setting.addBuffer("Main", 1, DensityUnit.KByte, 0xFF, ChecksumAlgorithm.Normal, subBuffers, new List<FileFormatInfo>(), new List<string>());
            // The manager is built for site 1 and writes its buffer files into the test folder.
            return new MultiSubBufferUserDataManager(1, setting, new ResourceBufferSetting(), _folder);
        }

        [Fact]
        public void UserDataIsStreamedInChunksFromItsFile()
        {
            // 100000 bytes need two 65536-byte chunks.
            byte[] data = Enumerable.Range(0, 100000).Select(i => (byte)i).ToArray();
            string path = Path.Combine(_folder, "user.bin");
            File.WriteAllBytes(path, data);
            var udManager = manager();

            udManager.createBuffer("Main", (ulong)data.Length, path);
            udManager.initialize();

            Assert.True(udManager.containsBuffer("Main"));
            Assert.Equal((ulong)data.Length, udManager.getDataLength("Main"));
            byte[] first = udManager.getChunk("Main", 0);
            byte[] second = udManager.getChunk("Main", 1);
            // Chunk 0 holds the first 65536 bytes and chunk 1 the remaining 34464. Only that many
            // bytes of chunk 1 are compared, since the chunk may be longer.
            Assert.Equal(data.Take(65536), first);
            Assert.Equal(data.Skip(65536), second.Take(data.Length - 65536));
            // 100000 bytes have no chunk 2.
            Assert.Throws<Exception>(() => udManager.getChunk("Main", 2));
            udManager.closeBuffer();
            Assert.False(udManager.containsBuffer("Main"));
        }

        [Fact]
        public void ReadMasterWritesEachSubBufferAtItsPlaceInTheParentFile()
        {
            var udManager = manager();
            var handedOn = new List<Tuple<string, long>>();
            // Records the buffer name and position of each block handed on; the block itself is
            // ignored.
            udManager.OnSetData += (name, block, position) => handedOn.Add(Tuple.Create(name, position));

            udManager.startReadMaster();
            Assert.True(udManager.MasterReading);
            Assert.Equal(0x100UL, udManager.getBufferLength("Otp"));
            udManager.setData("Main", Enumerable.Repeat((byte)0x11, 0x100).ToArray());
            udManager.setData("Otp", Enumerable.Repeat((byte)0x22, 0x100).ToArray());
            udManager.endReadMaster();

            byte[] file = File.ReadAllBytes(Path.Combine(_folder, "Main.bin"));
            // The file ends after the last written byte at 0x200, not at the 1 KByte buffer size.
            Assert.Equal(0x200, file.Length);
            Assert.All(file.Take(0x100), b => Assert.Equal(0x11, b));
            Assert.All(file.Skip(0x100), b => Assert.Equal(0x22, b));
            // The sub-buffer's data is reported under its own name but at its position inside the
            // parent, 0x100.
            Assert.Equal(new[] { Tuple.Create("Main", 0L), Tuple.Create("Otp", 0x100L) }, handedOn);
            Assert.False(udManager.MasterReading);
        }

        [Fact]
        public void BufferCannotBeCreatedWhileReadingTheMaster()
        {
            var udManager = manager();
            udManager.startReadMaster();

            Assert.Throws<Exception>(() => udManager.createBuffer("Main", 1, Path.Combine(_folder, "x.bin")));
            // Ends the master read so the manager is not left in that state.
            udManager.endReadMaster();
        }
    }
}
