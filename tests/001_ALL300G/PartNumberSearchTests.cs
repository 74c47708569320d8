/*
 * Builds two driver packages for the QQTEST maker in the launcher's driver folder and checks that
 * MainController finds their parts in two ways: by case-insensitive substring search, and by
 * narrowing from maker to device group to parts. TestDrivers is an xUnit class fixture, so its
 * files exist before each test constructs its MainController, and they are deleted after the
 * class's last test. Results are filtered to "QQ" part numbers because other drivers may sit in
 * the same folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ALL300G;
using Ionic.Zip;
using Ipe300Common;
using Xunit;

namespace Suite.Tests.Launcher
{
    /// <summary>
    /// Two program drivers of a test maker in the driver folder beside the exes, as the launcher
    /// finds them at start.
    /// </summary>
    public class TestDrivers : IDisposable
    {
        /// <summary>
        /// Paths of every driver file written, so Dispose removes exactly these and leaves the
        /// folder itself in place.
        /// </summary>
        readonly List<string> _files = new List<string>();

        public TestDrivers()
        {
            // Each part entry is "PartNumber/HEAD". The first device gets two parts in the serial
            // EEPROM group and the second one part in the flash group, which gives the two groups
            // the maker test expects.
            write("QQTEST", "QQ24C16", DeviceGroup.SerialE_EEPROM, "QQ24C16/HEAD-A", "QQ24C16W/HEAD-B");
            write("QQTEST", "QQ29F400", DeviceGroup.EEPROM_FLASH, "QQ29F400T/HEAD-C");
        }

        /// <summary>
        /// A driver is a zip of its project file, named after the driver without the "@", in
        /// upper case, with the extension ".pgm".
        /// </summary>
        void write(string mfr, string device, DeviceGroup group, params string[] partHeads)
        {
            StringBuilder xml = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?><ProjectSetting version=\"1.0\"><ProjectTable>");
            xml.AppendFormat("<ProjectVersion>1.0.0.1</ProjectVersion><DeviceGroup>{0}</DeviceGroup><Mfr>{1}</Mfr><Device>{2}</Device></ProjectTable><PartNumberTable>", group, mfr, device);
            foreach (string partHead in partHeads)
            {
                // ph[0] is the part number and ph[1] the head; an entry without '/' would throw
                // here.
                string[] ph = partHead.Split('/');
                xml.AppendFormat("<PartNumberItem><Manufacturer>{0}</Manufacturer><PartNumber>{1}</PartNumber><Package>SOP8</Package><HEAD>{2}</HEAD><HEADDescription /></PartNumberItem>", mfr, ph[0], ph[1]);
            }
            xml.Append("</PartNumberTable></ProjectSetting>");

            string folder = Path.Combine(IpeInfo.ExePath, "300G2Drivers");
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, string.Format("{0}@{1}.300G", mfr, device));
            using (ZipFile zip = new ZipFile())
            {
                zip.AddEntry((mfr + device).ToUpper() + ".pgm", xml.ToString());
                zip.Save(file);
            }
            _files.Add(file);
        }

        public void Dispose()
        {
            foreach (string file in _files) File.Delete(file);
        }
    }

    public class PartNumberSearchTests : IClassFixture<TestDrivers>
    {
        readonly MainController _controller = new MainController();

        static List<string> partNumbers(List<PartNumberInfo> list)
        {
            // Keeps only this fixture's parts and sorts them, so the comparisons don't depend on
            // the order the controller returns.
            return list.Select(info => info.PartNumber).Where(p => p.StartsWith("QQ")).OrderBy(p => p).ToList();
        }

        [Fact]
        public void SearchFindsThePartsWhosePartNumberContainsTheTextIgnoringCase()
        {
            Assert.Equal(new[] { "QQ24C16", "QQ24C16W" }, partNumbers(_controller.getPartNumberList("qq24c")));
            Assert.Equal(new[] { "QQ29F400T" }, partNumbers(_controller.getPartNumberList("Q29f4")));
            // An empty search text matches every part.
            Assert.Equal(new[] { "QQ24C16", "QQ24C16W", "QQ29F400T" }, partNumbers(_controller.getPartNumberList(string.Empty)));
            Assert.Empty(partNumbers(_controller.getPartNumberList("QQ93")));
        }

        [Fact]
        public void MakerListsNarrowFromMakerToGroupToParts()
        {
            Assert.Contains("QQTEST", _controller.getMfrList());
            Assert.Equal(new[] { DeviceGroup.EEPROM_FLASH, DeviceGroup.SerialE_EEPROM }, _controller.getDeviceGroupList("QQTEST").OrderBy(g => g).ToArray());

            List<PartNumberInfo> parts = _controller.getDriverList("QQTEST", DeviceGroup.SerialE_EEPROM);
            Assert.Equal(new[] { "QQ24C16", "QQ24C16W" }, partNumbers(parts));
            // The head comes from the HEAD element written for that part number.
            Assert.Equal("HEAD-B", parts.Single(p => p.PartNumber == "QQ24C16W").Head);
        }
    }
}
