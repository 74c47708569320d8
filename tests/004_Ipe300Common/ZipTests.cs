/*
 * Round-trips files through IonicZip, which zips a list of files into one archive and unzips an
 * archive into a folder, returning null on success and, in the refusal case, a ZipException. xUnit
 * builds a new instance for each test, so each test gets its own temporary folder, which the
 * constructor creates and Dispose deletes. The first test zips a text file and a binary file,
 * checks that CheckIfFileIsZip tells the archive from a plain file, and unzips both unchanged. The
 * second test writes an archive with DotNetZip's ZipFile directly, so that it can hold an entry
 * that climbs out of the target folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Ionic.Zip;
using Ipe300Common;
using Xunit;

namespace Suite.Tests.Ipe300Common
{
    public class ZipTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits with no hyphens, so each run's folder name is unique.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "IonicZip_" + Guid.NewGuid().ToString("N"));

        public ZipTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            // The delete is recursive, so it also removes the archives and the "out" folder made
            // inside.
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void ZippedFilesComeBackUnchanged()
        {
            string first = Path.Combine(_folder, "JobSetting.xml");
            string second = Path.Combine(_folder, "buffer.bin");
            File.WriteAllText(first, "<JobSetting />");
            File.WriteAllBytes(second, new byte[] { 0x00, 0xFF, 0x55, 0xAA });
            string archive = Path.Combine(_folder, "job.job2");
            IonicZip zip = new IonicZip();

            Assert.Null(zip.zipFiles(archive, new List<string> { first, second }));
            Assert.True(IonicZip.CheckIfFileIsZip(archive));
            Assert.False(IonicZip.CheckIfFileIsZip(first));

            // A trailing separator is added here, while the refusal test passes its folder without
            // one.
            string target = Path.Combine(_folder, "out") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(target);
            Assert.Null(zip.unZipFiles(archive, target));

            Assert.Equal("<JobSetting />", File.ReadAllText(Path.Combine(target, "JobSetting.xml")));
            Assert.Equal(new byte[] { 0x00, 0xFF, 0x55, 0xAA }, File.ReadAllBytes(Path.Combine(target, "buffer.bin")));
        }

        [Fact]
        public void EntryOutsideTheTargetFolderIsRefused()
        {
            string archive = Path.Combine(_folder, "evil.zip");
            using (ZipFile zip = new ZipFile())
            {
                // Extracted as named, this entry would land in _folder itself as escaped.txt,
                // which the last assertion checks was not written.
                zip.AddEntry("../escaped.txt", "outside");
                zip.Save(archive);
            }
            string target = Path.Combine(_folder, "out");
            Directory.CreateDirectory(target);

            Exception error = new IonicZip().unZipFiles(archive, target);

            Assert.IsType<ZipException>(error);
            Assert.False(File.Exists(Path.Combine(_folder, "escaped.txt")));
        }
    }
}
