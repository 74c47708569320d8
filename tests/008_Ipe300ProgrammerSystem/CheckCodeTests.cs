using System.Text;
using Ipe300Common;
using Xunit;

namespace Suite.Tests.ProgrammerSystem
{
    /// <summary>
    /// The checksum and CRC the read master (and CynoDex's buffer panels) record for a buffer.
    /// </summary>
    public class CheckCodeTests
    {
        private static readonly byte[] _check = Encoding.ASCII.GetBytes("123456789");

        [Fact]
        public void CheckCodesOfTheStandardCheckString()
        {
            var checksumCalculator = new ChecksumCalculator();
            var crcCalculator = new CRCCalculator();

            // Given in two blocks, as the data arrives from the unit
            checksumCalculator.calculateChecksum(_check, 0, 4);
            checksumCalculator.calculateChecksum(_check, 4, 5);
            crcCalculator.calculateCRC(new byte[] { 0x31, 0x32, 0x33, 0x34 }, int.MaxValue);
            crcCalculator.calculateCRC(_check, 4L, 5L);

            Assert.Equal(0x1DDUL, checksumCalculator.Checksum);
            Assert.Equal((ushort)0xBB3D, crcCalculator.CRC16);
            Assert.Equal(0xCBF43926u, crcCalculator.CRC32);
        }

        [Fact]
        public void OnlyTheBytesInsideTheZoneCountAndTheLengthCutsTheText()
        {
            var checksumCalculator = new ChecksumCalculator();
            var crcCalculator = new CRCCalculator();

            // The block lies at 0x100..0x108; the zone 0x104..0x1FF takes "56789"
            checksumCalculator.calculateChecksum(_check, 0x100, new ChecksumZone(0x104, 0x1FF));
            crcCalculator.calculateCRC(_check, 0x100, new ChecksumZone(0x104, 0x1FF));
            var expected = new CRCCalculator();
            expected.calculateCRC(Encoding.ASCII.GetBytes("56789"));

            Assert.Equal((ulong)(0x35 + 0x36 + 0x37 + 0x38 + 0x39), checksumCalculator.Checksum);
            Assert.Equal(expected.CRC32, crcCalculator.CRC32);
            Assert.Equal("3456", ChecksumCalculator.getChecksumStr(0x123456, 2));
            Assert.Equal("00123456", ChecksumCalculator.getChecksumStr(0x123456, 4));
        }
    }
}
