/*
 * Round-trips buffer settings through XML files in a temporary folder that the constructor creates
 * and Dispose deletes with its contents. The cases cover a module setting saved and loaded back, a
 * load from a path with no file, and a load from truncated XML.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DorreVex;
using Xunit;

namespace Suite.Tests.DorreVex
{
    public class BufferSettingXmlTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "DorreVexXml" + Guid.NewGuid().ToString("N"));

        public BufferSettingXmlTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void ModuleSettingSavedThenLoadedKeepsItsBuffers()
        {
            var saved = new ModuleBufferSetting { FilePath = Path.Combine(_folder, "BufferSetting.xml"), CombineFromMultipleFiles = false };
            saved.addBuffer("Main", 3, DensityUnit.KByte);
            saved.addBuffer("Boot", 2, DensityUnit.MByte);
            Assert.True(saved.save());

            var loaded = new ModuleBufferSetting { FilePath = saved.FilePath };
            Assert.True(loaded.load());

            // Buffer order survives the file, and the lengths show the density units are stored as
            // well: 3 KByte comes back as 3072 bytes.
            Assert.Equal(new List<string> { "Main", "Boot" }, loaded.getBufferNameList());
            Assert.Equal(3072UL, loaded.getBufferInfo("Main").LengthInByte);
            Assert.Equal(2UL * 1024 * 1024, loaded.getBufferInfo("Boot").LengthInByte);
            Assert.False(loaded.CombineFromMultipleFiles);
        }

        [Fact]
        public void LoadingAMissingFileSucceedsAndKeepsTheBuffers()
        {
            var setting = new ModuleBufferSetting { FilePath = Path.Combine(_folder, "none.xml") };
            setting.addBuffer("Main", 1, DensityUnit.Byte);

            // A missing file counts as success and leaves buffers added before the load in place.
            Assert.True(setting.load());
            Assert.Equal(new List<string> { "Main" }, setting.getBufferNameList());
        }

        [Fact]
        public void LoadingABrokenFileFails()
        {
            string path = Path.Combine(_folder, "broken.xml");
            // The XML stops before its closing tags, so parsing it fails.
            File.WriteAllText(path, "<ModuleBufferSetting><BufferInfoList>");

            Assert.False(new NANDBufferSetting { FilePath = path }.load());
        }
    }
}
