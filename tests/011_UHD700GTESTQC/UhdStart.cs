using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CyUSB;
using UHD_700G_TEST_QC;
using Xunit;
using USBDevice = UHD_700G_TEST_QC.USBDevice;

namespace Suite.Tests.UhdTool
{
    /// <summary>
    /// START on the UHD QC tab, on a unit of the CyUSB stand-in (site 14) whose UHD test boards
    /// (CYUSB_UHD) answer but measure 0 V.
    /// </summary>
    public class UhdStart
    {
        private static readonly BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Instance;

        private static T Field<T>(Form1 form, string name)
        {
            return (T)typeof(Form1).GetField(name, Any).GetValue(form);
        }

        /// <summary>
        /// The form as Form1_Shown leaves it for one unit: the unit in Bank with its endpoints, the
        /// control arrays filled, the UHD QC tab (page 0) selected.
        /// </summary>
        private static Form1 FormWithUnit()
        {
            string before = Environment.GetEnvironmentVariable("CYUSB_UNITS");
            Environment.SetEnvironmentVariable("CYUSB_UNITS", "14");
            CyUSBDevice unit = (CyUSBDevice)new USBDeviceList(CyConst.DEVICES_CYUSB)[0];
            Environment.SetEnvironmentVariable("CYUSB_UNITS", before);

            USBDevice usb = new USBDevice();
            usb.CyUSBDevice = unit;
            usb.outEndpoint_C = (CyBulkEndPoint)unit.EndPointOf(0x01);
            usb.inEndpoint_R = (CyBulkEndPoint)unit.EndPointOf(0x81);
            usb.outEndpoint_F = (CyBulkEndPoint)unit.EndPointOf(0x02);
            usb.inEndpoint_F = (CyBulkEndPoint)unit.EndPointOf(0x82);

            Form1 form = new Form1();
            Field<List<USBDevice>>(form, "Bank").Add(usb);
            for (int i = 0; i < 4; i++)
                Field<ListBox[]>(form, "display")[i] = Field<ListBox>(form, "listBox" + (i + 1));
            for (int i = 0; i < 8; i++)
                Field<RadioButton[]>(form, "SiteNo_radioButton")[i] = Field<RadioButton>(form, "SiteNo_radioButton" + i);
            return form;
        }

        /// <summary>
        /// Runs START in a scratch folder with the given UHD boards fitted; the form lives on its own
        /// thread so a modal message box fails the test instead of stopping the run.
        /// </summary>
        private static void Start(string uhd, Action<Form1, string> check)
        {
            string folder = Path.Combine(Path.GetTempPath(), "uhd-start-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string cwd = Environment.CurrentDirectory;
            string uhdBefore = Environment.GetEnvironmentVariable("CYUSB_UHD");
            Exception failure = null;
            Thread thread = new Thread(() =>
            {
                try
                {
                    Form1 form = FormWithUnit();
                    typeof(Form1).GetMethod("btn_START_Click", Any).Invoke(form, new object[] { null, EventArgs.Empty });
                    check(form, Path.Combine(folder, "POD_UHD_G2.csv"));
                    form.Dispose();
                }
                catch (Exception e)
                {
                    failure = e;
                }
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            try
            {
                Environment.CurrentDirectory = folder;
                Environment.SetEnvironmentVariable("CYUSB_UHD", uhd);
                thread.Start();
                Assert.True(thread.Join(TimeSpan.FromMinutes(4)), "START did not finish");
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
                Environment.SetEnvironmentVariable("CYUSB_UHD", uhdBefore);
            }
            if (failure != null)
                throw new Exception("START failed", failure);
            Directory.Delete(folder, true);
        }

        private static string[] Texts(Form1 form, string panel)
        {
            return Field<FlowLayoutPanel>(form, panel).Controls.Cast<Control>().Select(c => c.Text).ToArray();
        }

        [Fact]
        public void StartTestsTheFittedBoardsAndLogsTheirResults()
        {
            Start("01", (form, csv) =>
            {
                // Board 1 answers: every check runs; with 0 V everywhere the rails fail, the off
                // checks pass, and the panel turns pink
                string[] board1 = Texts(form, "flowLayoutPanel1");
                Assert.Contains("VCP1 Fail", board1);
                Assert.Contains("GNDA Fail", board1);
                Assert.Equal(Color.LightPink, Field<FlowLayoutPanel>(form, "flowLayoutPanel1").BackColor);
                Assert.Equal(new[] { "UHD not found" }, Texts(form, "flowLayoutPanel2"));
                Assert.Equal("START", Field<Button>(form, "btn_START").Text);

                string[] log = File.ReadAllLines(csv);
                Assert.Contains("<<SiteNo 0>>", log);
                Assert.Contains("Temperature : 25\"C", log);
                Assert.Contains(",UHD1,UHD2,UHD3,UHD4,UHD5,UHD6,UHD7,UHD8", log);
                Assert.Contains("Exist,O,X,X,X,X,X,X,X,", log);
                Assert.Contains("<<UHD1>>", log);
                Assert.DoesNotContain("<<UHD2>>", log);
                Assert.Contains("SVCP1 LOW Fail = 0V", log);
                Assert.Contains("SVCP1 OFF Pass", log);
            });
        }

        [Fact]
        public void StartWithoutBoardsMarksEveryPanelAndWritesNoLog()
        {
            Start(null, (form, csv) =>
            {
                for (int i = 1; i <= 8; i++)
                    Assert.Equal(new[] { "UHD not found" }, Texts(form, "flowLayoutPanel" + i));
                Assert.False(File.Exists(csv));
            });
        }
    }
}
