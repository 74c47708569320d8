/*
 * Opens the binary and fuse dump forms on a temporary buffer file, edits cells of their dgvDump
 * grid as a user would, and reads the file back after Close to see which bytes changed.
 * createBufferFile fills each byte with its own offset, so any untouched byte can be checked
 * against its index.
 */
using System.IO;
using System.Windows.Forms;
using CynoDex.Dump.Binary;
using CynoDex.Dump.Fuse;
using Xunit;

namespace Suite.Tests.CynoDex.Windows
{
    /// <summary>
    /// The dump views as the buffer panels open them: an edited cell goes into the buffer file.
    /// </summary>
    public class DumpFormTests
    {
        /// <summary>
        /// (byte)i wraps past 255; the lengths used here stay below that, so data[n] equals n.
        /// </summary>
        private static string createBufferFile(int length)
        {
            string path = Path.GetTempFileName();
            byte[] data = new byte[length];
            for (int i = 0; i < length; i++)
                data[i] = (byte)i;
            File.WriteAllBytes(path, data);
            return path;
        }

        private static DataGridView grid(Form form)
        {
            return (DataGridView)form.Controls.Find("dgvDump", true)[0];
        }

        [Fact]
        public void BinaryDumpEditIsWrittenToBufferFile()
        {
            string path = createBufferFile(64);
            try
            {
                // The last argument false leaves the grid editable; the next test passes true for
                // the same edit.
                BinaryDumpForm form = new BinaryDumpForm("Buffer", path, 0xFF, 64, false);
                // Row 1, byte 3 is address 0x13.
                grid(form)[1 + 3, 1].Value = "AB";
                // The assertions read the file only after Close, so the edit has reached the file
                // by then.
                form.Close();

                Assert.True(form.Modified);
                byte[] data = File.ReadAllBytes(path);
                Assert.Equal(0xAB, data[0x13]);
                // The neighbouring byte still equal to its offset shows that only the edited byte
                // was written.
                Assert.Equal(0x12, data[0x12]);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void BinaryDumpWithEditDisabledLeavesFile()
        {
            string path = createBufferFile(64);
            try
            {
                BinaryDumpForm form = new BinaryDumpForm("Buffer", path, 0xFF, 64, true);
                grid(form)[1 + 3, 1].Value = "AB";
                form.Close();

                Assert.False(form.Modified);
                Assert.Equal(0x13, File.ReadAllBytes(path)[0x13]);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void FuseDumpEditSetsOneBitOfItsByte()
        {
            string path = createBufferFile(4);
            try
            {
                // 32 fuses in rows of 8: fuse 10 is row 1, cell 2, bit 2 of byte 1 (0x01).
                FuseDumpForm form = new FuseDumpForm("Fuse", path, 32, 8, 4, false);
                grid(form)[1 + 2, 1].Value = "1";
                // Cell 0 of row 1 is fuse 8, bit 0 of byte 1. Clearing it takes 0x01 to 0x00, and
                // the fuse-10 edit sets bit 2, so the byte ends as 0x04.
                grid(form)[1 + 0, 1].Value = "0";
                form.Close();

                Assert.True(form.Modified);
                Assert.Equal(0x04, File.ReadAllBytes(path)[1]);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
