/*
 * Checks the NAND bad-block bitmap rules and how module and PLD buffer densities turn into byte
 * lengths.
 */
using System;
using System.Collections.Generic;
using DorreVex;
using Xunit;

namespace Suite.Tests.DorreVex
{
    public class BufferRuleTests
    {
        [Fact]
        public void BadBlockBitmapGivesBlockNumbers()
        {
            var info = new NANDBadBlockInfo();

            // Bit i of byte k marks block 8k+i, lowest bit first: 0x01 gives block 0, and 0x84
            // sets bits 2 and 7 of the second byte, giving blocks 10 and 15.
            Assert.Equal(new List<int> { 0, 10, 15 }, info.getBadBlockNumber(new List<byte> { 0x01, 0x84 }));
        }

        [Fact]
        public void BadBlockCountAddsBothMaps()
        {
            var info = new NANDBadBlockInfo();
            info.OriginalBadBlock.Add(2, new List<byte> { 0x05 });
            info.HiLoBadBlock.Add(2, new List<byte> { 0x01, 0x80 });

            // 0x05 has two set bits and 0x01, 0x80 add two more, so site 2 counts 4. Site 3 has no
            // entry in either map and counts 0.
            Assert.Equal(4, info.getTotalBadBlockCount(2));
            Assert.Equal(0, info.getTotalBadBlockCount(3));
        }

        [Theory]
        [InlineData(DensityUnit.Byte, 3UL)]
        [InlineData(DensityUnit.KByte, 3UL * 1024)]
        [InlineData(DensityUnit.GByte, 3UL * 1024 * 1024 * 1024)]
        public void ModuleBufferLengthFollowsItsUnit(DensityUnit unit, ulong expected)
        {
            Assert.Equal(expected, new ModuleBufferInfo("Main", 3, unit).LengthInByte);
        }

        [Fact]
        public void ModuleBufferInFusesHasNoLength()
        {
            var info = new ModuleBufferInfo("Main", 3, DensityUnit.Fuse);

            // A module buffer measured in fuses cannot be turned into bytes, unlike the PLD buffer
            // below.
            var error = Assert.Throws<Exception>(() => info.LengthInByte);
            Assert.Equal("Density unit not defined !", error.Message);
        }

        [Fact]
        public void PldFuseBufferLengthRoundsUpToBytes()
        {
            var info = new PLDBufferInfo("Fuse", 20, DensityUnit.Fuse, 0, ChecksumAlgorithm.Normal, new List<FileFormatInfo>(), new List<string>());

            // 20 fuses are 2.5 bytes, rounded up to 3.
            Assert.Equal(3UL, info.LengthInByte);
        }

    }
}
