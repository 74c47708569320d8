/*
 * Drives the utility's splitter and shuffler forms through reflection. Each test writes a source
 * file into a fresh temporary folder, ticks a mode radio button, fills the path text boxes and
 * invokes the private work method. It then compares the output bytes. The first two tests pin the
 * exact dealing pattern on short inputs, and the last two split seeded random data and shuffle it
 * back, expecting the original.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Ipe300Utility;
using Xunit;

namespace Suite.Tests.Utility
{
    /// <summary>
    /// The splitters and shufflers as their Start buttons run them (the work methods behind the
    /// success message), on files in a temporary folder.
    /// </summary>
    public class SplitShuffleTests : IDisposable
    {
        /// <summary>
        /// A random name under the temp path gives each test instance its own folder, which Dispose
        /// deletes with everything in it.
        /// </summary>
        readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public SplitShuffleTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        string path(string name)
        {
            return Path.Combine(_folder, name);
        }

        static T get<T>(object form, string name)
        {
            // Reads a private instance field by name; a misspelt name makes GetField return null,
            // so the test fails with a NullReferenceException.
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        static void run(Form form, string method, string mode, string[] textBoxes, string[] paths)
        {
            // The mode is ticked and the paths set before the work method runs; text boxes and
            // paths are paired by index.
            get<RadioButton>(form, mode).Checked = true;
            for (int i = 0; i < textBoxes.Length; i++) get<TextBox>(form, textBoxes[i]).Text = paths[i];
            // Exceptions from the work method arrive wrapped in a TargetInvocationException.
            form.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
            form.Dispose();
        }

        static byte[] pattern(int length)
        {
            byte[] data = new byte[length];
            // Seeding with the length makes the data repeatable per size: 3001 is odd and 5123
            // leaves 3 over a multiple of 4, so both round trips carry a short tail.
            new Random(length).NextBytes(data);
            return data;
        }

        [Fact]
        public void TwoWaySplitterDealsEvenAndOddBytesOrWords()
        {
            File.WriteAllBytes(path("rom.bin"), new byte[] { 0, 1, 2, 3, 4, 5, 6 });

            // radioButton1 deals single bytes: even offsets to the first file, odd offsets to the
            // second.
            run(new Splitter2WayForm(), "Splitter2", "radioButton1", new[] { "txtOpenFilePath", "txtOutFile1", "txtOutFile2" }, new[] { path("rom.bin"), path("b.1st"), path("b.2nd") });
            Assert.Equal(new byte[] { 0, 2, 4, 6 }, File.ReadAllBytes(path("b.1st")));
            Assert.Equal(new byte[] { 1, 3, 5 }, File.ReadAllBytes(path("b.2nd")));

            // radioButton2 deals two-byte words in turn: (0,1), (2,3), (4,5), then the lone 6 goes
            // to the second file.
            run(new Splitter2WayForm(), "Splitter2", "radioButton2", new[] { "txtOpenFilePath", "txtOutFile1", "txtOutFile2" }, new[] { path("rom.bin"), path("w.1st"), path("w.2nd") });
            Assert.Equal(new byte[] { 0, 1, 4, 5 }, File.ReadAllBytes(path("w.1st")));
            Assert.Equal(new byte[] { 2, 3, 6 }, File.ReadAllBytes(path("w.2nd")));
        }

        [Fact]
        public void FourWaySplitterDealsBlocksInTurnAndAShortTailToTheFirstFiles()
        {
            File.WriteAllBytes(path("rom.bin"), new byte[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 });

            // The "out" subfolder is not created here, so Splitter4 must create it.
            run(new Splitter4WayForm(), "Splitter4", "radioButton1", new[] { "txtOpenFilePath", "txtOutFile1", "txtOutFile2", "txtOutFile3", "txtOutFile4" },
                new[] { path("rom.bin"), path("out/rom.1st"), path("out/rom.2nd"), path("out/rom.3rd"), path("out/rom.4th") });

            // Byte i goes to file i mod 4, so ten bytes split 3, 3, 2, 2.
            Assert.Equal(new byte[] { 0, 4, 8 }, File.ReadAllBytes(path("out/rom.1st")));
            Assert.Equal(new byte[] { 1, 5, 9 }, File.ReadAllBytes(path("out/rom.2nd")));
            Assert.Equal(new byte[] { 2, 6 }, File.ReadAllBytes(path("out/rom.3rd")));
            Assert.Equal(new byte[] { 3, 7 }, File.ReadAllBytes(path("out/rom.4th")));
        }

        [Fact]
        public void TwoWaySplitAndShuffleGiveBackTheSameBytes()
        {
            byte[] original = pattern(3001);
            File.WriteAllBytes(path("rom.bin"), original);

            run(new Splitter2WayForm(), "Splitter2", "radioButton2", new[] { "txtOpenFilePath", "txtOutFile1", "txtOutFile2" }, new[] { path("rom.bin"), path("rom.1st"), path("rom.2nd") });
            run(new Shuffler2WayForm(), "Shuffler2", "radioButton2", new[] { "txtInFile1", "txtInFile2", "txtSaveFile" }, new[] { path("rom.1st"), path("rom.2nd"), path("back.bin") });

            Assert.Equal(original, File.ReadAllBytes(path("back.bin")));
        }

        [Fact]
        public void FourWaySplitAndShuffleGiveBackTheSameBytes()
        {
            // The same radio button name is ticked on both forms so that split and shuffle use
            // matching modes.
            string mode = "radioButton3";
            byte[] original = pattern(5123);
            File.WriteAllBytes(path("rom.bin"), original);
            string[] parts = { path("rom.1st"), path("rom.2nd"), path("rom.3rd"), path("rom.4th") };

            run(new Splitter4WayForm(), "Splitter4", mode, new[] { "txtOpenFilePath", "txtOutFile1", "txtOutFile2", "txtOutFile3", "txtOutFile4" },
                new[] { path("rom.bin"), parts[0], parts[1], parts[2], parts[3] });
            run(new Shuffler4WayForm(), "Shuffler4", mode, new[] { "txtInFile1", "txtInFile2", "txtInFile3", "txtInFile4", "txtSaveFile" },
                new[] { parts[0], parts[1], parts[2], parts[3], path("back.bin") });

            Assert.Equal(original, File.ReadAllBytes(path("back.bin")));
        }
    }
}
