/*
 * Checks DataSwap's byte-swap rules, swapping limited to a checksum zone, and SmartScan's test for
 * runs of the blank value.
 */
using Ipe300Common;
using Xunit;

namespace Suite.Tests.Ipe300Common
{
    public class DataRuleTests
    {
        [Fact]
        public void SwapTypesReorderBytesAndLeaveAnIncompleteTail()
        {
            byte[] nibble = { 0xA5, 0x10 };
            DataSwap.convert(nibble, SwapType.Nibble);
            // Nibble swaps the two halves of each byte: 0xA5 becomes 0x5A.
            Assert.Equal(new byte[] { 0x5A, 0x01 }, nibble);

            byte[] pairs = { 1, 2, 3, 4, 5 };
            DataSwap.convert(pairs, SwapType.Byte);
            // Byte swaps each pair; the odd fifth byte has no partner and stays.
            Assert.Equal(new byte[] { 2, 1, 4, 3, 5 }, pairs);

            byte[] words = { 1, 2, 3, 4, 5, 6 };
            DataSwap.convert(words, SwapType.DWord);
            // DWord reverses each 4-byte group; the two leftover bytes stay in place.
            Assert.Equal(new byte[] { 4, 3, 2, 1, 5, 6 }, words);

            byte[] none = { 1, 2 };
            DataSwap.convert(none, SwapType.None);
            Assert.Equal(new byte[] { 1, 2 }, none);
        }

        [Fact]
        public void ZoneSwapTouchesOnlyGroupsStartingInsideTheZone()
        {
            // The buffer starts at address 0x100; the zone covers 0x102 to 0x104.
            byte[] data = { 1, 2, 3, 4, 5, 6, 7, 8 };
            DataSwap.convert(data, 0x100, SwapType.Byte, new ChecksumZone(0x102, 0x104));
            // Pairs start at 0x100, 0x102, 0x104 and 0x106, and only those at 0x102 and 0x104
            // start in the zone. The pair at 0x104 is swapped even though its second byte, 0x105,
            // lies past the zone end.
            Assert.Equal(new byte[] { 1, 2, 4, 3, 6, 5, 7, 8 }, data);

            byte[] outside = { 1, 2 };
            DataSwap.convert(outside, 0x100, SwapType.Byte, new ChecksumZone(0x200, 0x300));
            Assert.Equal(new byte[] { 1, 2 }, outside);
        }

        [Fact]
        public void SmartScanFindsBlankRuns()
        {
            Assert.True(SmartScan.checkSkipData(new byte[] { 0xFF, 0xFF }, 0xFF));
            Assert.False(SmartScan.checkSkipData(new byte[] { 0xFF, 0x00 }, 0xFF));
            // An empty array counts as blank.
            Assert.True(SmartScan.checkSkipData(new byte[0], 0xFF));

            byte[] page = { 0x00, 0xFF, 0xFF, 0x12 };
            Assert.True(SmartScan.checkSkipData(page, 1, 2, 0xFF));
            // From index 1, the two FF bytes count as blank; widening the range to reach 0x12 does
            // not.
            Assert.False(SmartScan.checkSkipData(page, 1, 3, 0xFF));
        }
    }
}
