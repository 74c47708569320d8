/*
 * Converts small user-data files into a buffer image through HexConvertManager, which runs the
 * conversion on its own thread and reports back by events. The run helper answers every yes/no
 * question with a fixed answer, records the question texts, and blocks until the end event or ten
 * seconds. convertInfo, also used by RecordRulesTests, writes the source text to source.txt and
 * targets buffer.bin with a byte-sized buffer of the given length. The cases cover Intel HEX with
 * a bad line accepted or refused, Motorola S-records of all three address sizes, and format
 * detection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DorreVex;
using Ipe300Common;
using Xunit;

namespace Suite.Tests.Ipe300Common.Converters
{
    /// <summary>
    /// A user-data file converted into the buffer image through HexConvertManager, as the
    /// buffer pages start it: the converter runs on its own thread and reports through events.
    /// </summary>
    public class UserDataConversionTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "C004conv_" + Guid.NewGuid().ToString("N"));

        public UserDataConversionTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        internal static UserDataConvertInfo convertInfo(string folder, string sourceText, FileFormat format, int bufferLength)
        {
            string sourcePath = Path.Combine(folder, "source.txt");
            File.WriteAllText(sourcePath, sourceText);
            // The constructor takes 0xFF as the unused-byte value, the fill the expected images
            // are built from.
            UserDataConvertInfo info = new UserDataConvertInfo(0xFF);
            info.SourcePath = sourcePath;
            info.DestinationPath = Path.Combine(folder, "buffer.bin");
            info.Format = format;
            info.UnusedByte = FileUnusedByte.FF;
            // Density is counted in bytes, so bufferLength is also the length of the converted
            // image.
            info.BufferInfo = new BinaryBufferInfo { Name = "Buffer", Density = bufferLength, Unit = DensityUnit.Byte };
            return info;
        }

        private static bool run(UserDataConvertInfo info, DialogResult answer, List<string> questions)
        {
            HexConvertManager manager = new HexConvertManager();
            // The end event comes from the converter's thread, so the test waits on this event
            // rather than on run returning.
            ManualResetEvent ended = new ManualResetEvent(false);
            bool result = false;
            // Answers in place of the user with the fixed answer and keeps the message for later
            // checks.
            manager.OnMessageBoxYesNoShowed += message => { questions.Add(message); return answer; };
            manager.OnConvertEnd += success => { result = success; ended.Set(); };
            manager.run(info, null);
            Assert.True(ended.WaitOne(10000), "conversion did not end");
            return result;
        }

        private static byte[] blank(int length)
        {
            return Enumerable.Repeat((byte)0xFF, length).ToArray();
        }

        [Fact]
        public void IntelHexFile_IsWrittenIntoTheBuffer_AndABadChecksumLineIsSkippedWhenTheUserGoesOn()
        {
            UserDataConvertInfo info = convertInfo(_folder,
                ":0300040011223393\n" +
                ":01002000CC14\n" +          // checksum should be 13
                ":02001000AABB89\n" +
                ":00000001FF\n", FileFormat.IntelHex, 48);
            List<string> questions = new List<string>();

            Assert.True(run(info, DialogResult.Yes, questions));

            // Bytes 4 to 6 come from the first record and 0x10 to 0x11 from the third. The skipped
            // line would have written CC at 0x20, which stays FF.
            byte[] expected = blank(48);
            expected[4] = 0x11; expected[5] = 0x22; expected[6] = 0x33;
            expected[0x10] = 0xAA; expected[0x11] = 0xBB;
            Assert.Equal(expected, File.ReadAllBytes(info.DestinationPath));
            // Only the bad line raises a question, and the question's text quotes that line.
            Assert.Single(questions);
            Assert.Contains(":01002000CC14", questions[0]);
            // Later steps read the converted image.
            Assert.Equal(info.DestinationPath, info.SourcePath);
        }

        [Fact]
        public void IntelHexFile_WithABadChecksumLine_FailsAndLeavesTheBufferFileAsItWasWhenTheUserStops()
        {
            UserDataConvertInfo info = convertInfo(_folder, ":0300040011223393\n:01002000CC14\n:02001000AABB89\n", FileFormat.IntelHex, 48);
            string sourcePath = info.SourcePath;
            byte[] loaded = Enumerable.Range(0, 48).Select(i => (byte)i).ToArray();
            File.WriteAllBytes(info.DestinationPath, loaded);

            // Answering No stops the conversion and reports failure.
            Assert.False(run(info, DialogResult.No, new List<string>()));
            Assert.Equal(sourcePath, info.SourcePath);
            // The prefilled 0 to 47 pattern survives, so a failed conversion leaves the buffer
            // file unwritten.
            Assert.Equal(loaded, File.ReadAllBytes(info.DestinationPath));
        }

        [Fact]
        public void MotorolaSRecordFile_IsWrittenIntoTheBuffer()
        {
            UserDataConvertInfo info = convertInfo(_folder,
                "S00600004844521B\n" +      // header "HDR"
                "S1060010010203E3\n" +      // 16-bit address 0x10
                "S206000040DEAD2E\n" +      // 24-bit address 0x40
                "S30700000048BEEF03\n" +    // 32-bit address 0x48
                "S9030000FC\n", FileFormat.MotorolaASRecord, 0x50);

            // Every record here is valid, so the answer passed in would matter only if a question
            // came up.
            Assert.True(run(info, DialogResult.No, new List<string>()));

            byte[] expected = blank(0x50);
            // The S0 header and S9 end records write nothing. Each data record's address, whether
            // 16, 24 or 32 bits, is used directly as the buffer offset.
            expected[0x10] = 1; expected[0x11] = 2; expected[0x12] = 3;
            expected[0x40] = 0xDE; expected[0x41] = 0xAD;
            expected[0x48] = 0xBE; expected[0x49] = 0xEF;
            Assert.Equal(expected, File.ReadAllBytes(info.DestinationPath));
        }

        [Theory]
        [InlineData(":0300040011223393\n:00000001FF\n", "AT28C256", FileFormat.IntelHex)]
        [InlineData(":0300040011223393\n:00000001FF\n", "TMS320F28035", FileFormat.IntelHex16)]
        [InlineData("S1060010010203E3\nS9030000FC\n", "AT28C256", FileFormat.MotorolaASRecord)]
        [InlineData("%0C62E41200AB\n", "AT28C256", FileFormat.ExtendedTektronixHEX)]
        [InlineData("@0004\n01 02 03\nq\n", "MSP430F149", FileFormat.TI_TXT)]
        [InlineData("000102030405060708090A0B0C0D0E0F\n", "AT28C256", FileFormat.StraightHEX)]
        public void AutoGetFileFormat_TellsTheFormatOfAFileWhenThePartEnablesNone(string text, string partNumber, FileFormat expected)
        {
            // The info names Binary, yet different formats come back, so the result comes from the
            // file content and the part rather than from info.Format.
            UserDataConvertInfo info = convertInfo(_folder, text, FileFormat.Binary, 16);
            HexConvertManager manager = new HexConvertManager();
            manager.UserDataConvertInfo = info;
            CurrentDriverSetting driver = new CurrentDriverSetting();
            driver.PartNumberInfo = new PartNumberInfo("Maker", partNumber, "DIP", "Head", "0", "");

            // The same Intel text gives IntelHex for AT28C256 and IntelHex16 for TMS320F28035, so
            // the part number enters the choice.
            Assert.Equal(expected, manager.autoGetFileFormat(info.SourcePath, driver, null));
        }
    }
}
