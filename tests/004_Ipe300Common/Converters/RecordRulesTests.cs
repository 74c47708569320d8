/*
 * Checks single-record parsing for Intel HEX, Motorola S-record and Tektronix lines, and how Intel
 * HEX addresses are placed in the buffer image. It also checks the automatic file offset search
 * and PatternCalculator.CRC16. Conversions reuse UserDataConversionTests.convertInfo for the
 * source file and buffer setup, but run the converter directly rather than through
 * HexConvertManager. Each test gets a fresh folder, deleted afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using DorreVex;
using Ipe300Common;
using Xunit;

namespace Suite.Tests.Ipe300Common.Converters
{
    /// <summary>
    /// The record and address rules the conversions rest on.
    /// </summary>
    public class RecordRulesTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "C004conv_" + Guid.NewGuid().ToString("N"));

        public RecordRulesTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        [Theory]
        [InlineData(":0300040011223393", true)]
        [InlineData(":0300040011223394", false)]   // checksum
        [InlineData(":04000400112233FF", false)]   // count says 4, the line holds 3
        [InlineData(":0300040611223393", false)]   // record type 06 does not exist
        [InlineData("0300040011223393", false)]    // no colon
        [InlineData(":03000400112G3393", false)]   // not hex
        public void IntelLine_AcceptsOnlyWholeRecordsWithTheirChecksum(string line, bool valid)
        {
            // In the valid record, count 03, address 0004, type 00 and data 11 22 33 sum to 0x6D,
            // whose two's complement is the final 0x93.
            Assert.Equal(valid, new IntelLine().getData(line));
        }

        [Theory]
        [InlineData("S206000040DEAD2E", true)]
        [InlineData("S206000040DEAD2F", false)]   // checksum
        [InlineData("S207000040DEAD2E", false)]   // count says 7 bytes, 6 follow
        [InlineData("S406000040DEAD2E", false)]   // S4 is not a record type
        public void MotorolaLine_AcceptsOnlyRecordsWithTheirChecksum(string line, bool valid)
        {
            // In the valid S2 record, count 06, the 24-bit address 000040 and data DE AD sum to
            // 0x1D1; the ones' complement of its low byte D1 is the final 2E.
            Assert.Equal(valid, new MotorolaLine().getData(line));
        }

        [Theory]
        [InlineData("%0C62E41200AB", true)]    // 12 characters, sum 2E, 4-digit address 1200, data AB
        [InlineData("%0C62F41200AB", false)]   // checksum
        [InlineData("%0D62E41200AB", false)]   // length
        public void TektronixLine_AcceptsOnlyRecordsWithTheirLengthAndChecksum(string line, bool valid)
        {
            TektronixLine tektronixLine = new TektronixLine();
            Assert.Equal(valid, tektronixLine.getData(line));
            if (valid)
            {
                Assert.Equal(0x1200UL, tektronixLine.Address);
                // The address is read from the four digits after the address-length digit, and the
                // remaining pair is the single data byte.
                Assert.Equal(new byte[] { 0xAB }, tektronixLine.Data);
            }
        }

        private byte[] convert(IUserDataConverter converter, UserDataConvertInfo info)
        {
            // The assertion below relies on the end event having fired by the time convert()
            // returns.
            bool result = false;
            converter.OnConvertEnd += success => result = success;
            converter.convert();
            Assert.True(result);
            return File.ReadAllBytes(info.DestinationPath);
        }

        [Fact]
        public void IntelHex_ExtendedAddressRecords_AndTheFileWindow_PlaceTheData()
        {
            // 04 0001 and 02 1000 both make 0x10000 the base of the following records; the file
            // window starting at 0x10000 is placed at buffer address 8.
            foreach (string baseRecord in new[] { ":020000040001F9", ":020000021000EC" })
            {
                // The data record puts AA BB at offset 0x0010 from the 0x10000 base, which is file
                // address 0x10010.
                UserDataConvertInfo info = UserDataConversionTests.convertInfo(_folder, baseRecord + "\n:02001000AABB89\n:00000001FF\n", FileFormat.IntelHex, 0x20);
                info.FileStartAddress = 0x10000;
                info.BufferStartAddress = 8;

                byte[] image = convert(new IntelHex(info), info);

                Assert.Equal(0x20, image.Length);
                // File address 0x10010, minus the window start 0x10000, plus the buffer start 8,
                // gives 0x18.
                Assert.Equal(new byte[] { 0xAA, 0xBB }, image.Skip(0x18).Take(2).ToArray());
                // Every other byte keeps the FF unused value.
                Assert.Equal(0x20 - 2, image.Count(b => b == 0xFF));
            }
        }

        [Fact]
        public void IntelHex16_CountsAddressesInWords()
        {
            UserDataConvertInfo info = UserDataConversionTests.convertInfo(_folder, ":0300040011223393\n", FileFormat.IntelHex16, 16);

            byte[] image = convert(new IntelHex16(info), info);

            // The record's address 4 counts words, so the data starts at byte 8.
            Assert.Equal(new byte[] { 0x11, 0x22, 0x33 }, image.Skip(8).Take(3).ToArray());
        }

        [Fact]
        public void DataBeyondTheBuffer_IsNotWritten()
        {
            UserDataConvertInfo info = UserDataConversionTests.convertInfo(_folder, ":0300040011223393\n:02001000AABB89\n", FileFormat.IntelHex, 0x11);

            byte[] image = convert(new IntelHex(info), info);

            Assert.Equal(0x11, image.Length);
            // AA lands at 0x10, the buffer's last byte. BB at 0x11 falls outside the 0x11-byte
            // buffer and is dropped, while the earlier bytes are still written.
            Assert.Equal(0xAA, image[0x10]);
        }

        [Fact]
        public void AutoGetFileOffset_GivesTheFirstAndLastDataAddressOfTheFile()
        {
            string path = Path.Combine(_folder, "offset.hex");
            File.WriteAllText(path, ":0300040011223393\n:02001000AABB89\n:00000001FF\n");
            ulong start = 0, end = 0;

            Assert.True(new HexConvertManager().autoGetFileOffset(path, "IntelHex", ref start, ref end));

            Assert.Equal(4UL, start);
            // The first record starts at 4 and the last data byte, BB, sits at 0x11; the end
            // record adds no data.
            Assert.Equal(0x11UL, end);
        }

        [Fact]
        public void PatternCalculatorCRC16_IsCrcCcittOverLittleEndianWords()
        {
            // Poly 0x1021, start 0, over the words 0x3231, 0x3433, ...: the XMODEM CRC of the
            // pair-swapped text "21436587".
            byte[] data = Encoding.ASCII.GetBytes("12345678");
            Assert.Equal(0x0C2A, PatternCalculator.CRC16(data));

            // Chained over two halves it gives the same value, and the file form agrees.
            ushort firstHalf = PatternCalculator.CRC16(0, data, 4);
            Assert.Equal(0x0C2A, PatternCalculator.CRC16(firstHalf, data.Skip(4).ToArray(), 4));
            string path = Path.Combine(_folder, "crc.bin");
            File.WriteAllBytes(path, data);
            Assert.Equal(0x0C2A, PatternCalculator.CRC16(path));

            // A length of 3 is not a whole number of words and is refused with an exception.
            Assert.Throws<Exception>(() => PatternCalculator.CRC16(new byte[] { 1, 2, 3 }));
        }
    }
}
