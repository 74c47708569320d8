/*
 * Converts small Intel HEX and Motorola S-record files to binary through HexToBinaryForm's own
 * methods, without showing the form. convert fills the form's private controls and its fileType
 * field by reflection. It runs Hex_End to size the output and check the input, then the parser for
 * the format, and returns the written .bin. The tests check where record bytes land, that gaps
 * keep the 0xFF fill byte, and that the file ends at the last data byte.
 */
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Ipe300Utility;
using Xunit;

namespace Suite.Tests.Utility
{
    /// <summary>
    /// The converter's two passes as its Start button runs them: Hex_End sizes the .bin and fills
    /// it, the format's parser writes the records into it.
    /// </summary>
    public class HexToBinaryTests
    {
        static void set(object form, string name, object value)
        {
            // GetField returns null for a wrong or renamed field name, and this call then throws
            // NullReferenceException.
            form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, value);
        }

        static T get<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        static byte[] convert(FileFormatGroup format, string[] lines)
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            try
            {
                string hexPath = Path.Combine(folder, "app.hex");
                // The out subfolder is not created here; the .bin is read from it after the form's
                // two passes.
                string binPath = Path.Combine(folder, "out", "app.bin");
                File.WriteAllLines(hexPath, lines);
                using (HexToBinaryForm form = new HexToBinaryForm())
                {
                    get<TextBox>(form, "txtOpenFilePath").Text = hexPath;
                    get<TextBox>(form, "txtSaveFile").Text = binPath;
                    get<RadioButton>(form, "rbtnFF").Checked = true;
                    set(form, "fileType", (int)format);
                    form.Hex_End(0x00000000, 0xFFFFFFFF);
                    // isFileOk comes from the Hex_End pass, and the parser runs only after it is
                    // true.
                    Assert.True(get<bool>(form, "isFileOk"));
                    if (format == FileFormatGroup.IntelHex32) form.Intel_Hex(0x00000000, 0xFFFFFFFF);
                    else form.Motorola_Hex(0x00000000, 0xFFFFFFFF);
                }
                return File.ReadAllBytes(binPath);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void IntelHexRecordsLandAtTheirAddressesAndGapsKeepTheFillByte()
        {
            byte[] bin = convert(FileFormatGroup.IntelHex32, new[] {
                ":0400100001020304E2",
                ":00000001FF" });

            // Four bytes at 0x10 to 0x13 make the file 0x14 bytes long: it ends at the last
            // written address, not at the end of the range.
            Assert.Equal(0x14, bin.Length);
            for (int i = 0; i < 0x10; i++) Assert.Equal(0xFF, bin[i]);
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, new[] { bin[0x10], bin[0x11], bin[0x12], bin[0x13] });
        }

        [Fact]
        public void IntelExtendedLinearAddressRaisesTheRecordAddress()
        {
            // The type 04 record sets the upper 16 address bits to 0x0001, so the next record's
            // address 0x0008 becomes 0x10008.
            byte[] bin = convert(FileFormatGroup.IntelHex32, new[] {
                ":020000040001F9",
                ":02000800AABB91",
                ":00000001FF" });

            Assert.Equal(0x1000A, bin.Length);
            Assert.Equal(0xAA, bin[0x10008]);
            Assert.Equal(0xBB, bin[0x10009]);
            Assert.Equal(0xFF, bin[0x08]);
        }

        [Fact]
        public void SRecordDataRecordsAreWrittenAndHeaderAndEndRecordsPassedOver()
        {
            byte[] bin = convert(FileFormatGroup.MotorolaASRecord, new[] {
                "S00600004844521B",
                "S1060008AABBCCC0",
                "S2060000101122B6",
                "S9030000FC" });

            // The S1 record puts AA BB CC at 0x08, the S2 record with its three-byte address puts
            // 11 22 at 0x10, and the bytes between keep 0xFF.
            Assert.Equal(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xAA, 0xBB, 0xCC, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0x11, 0x22 }, bin);
        }
    }
}
