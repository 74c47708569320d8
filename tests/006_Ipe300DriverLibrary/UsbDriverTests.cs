/*
 * Drives USBV2DriverLibrary against the unit picked by the CYUSB_UNITS environment variable. The
 * tests cover the command frame layout, VCC1 voltage codes and ramp fields, the LED masks and
 * their cache, the log file, and a command timeout. connect sets the variable only while
 * USBDeviceList is built and then restores it; DmaTests and RdcDriverTests use connect as well.
 * driver gives a library with 8 DUTs on a bank.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using CyUSB;
using DorreVex;
using Ipe300DriverLibrary;
using Xunit;

namespace Suite.Tests.DriverLibrary
{
    /// <summary>
    /// The USB command layer of the unit, through the CyUSB stand-in's simulated unit.
    /// </summary>
    public class UsbDriverTests
    {
        internal static USBCommunication connect(string units)
        {
            // The previous value is put back in the finally block, even if building the device
            // list throws; a previous value of null removes the variable again.
            string saved = Environment.GetEnvironmentVariable("CYUSB_UNITS");
            Environment.SetEnvironmentVariable("CYUSB_UNITS", units);
            try
            {
                // The device list is built while the variable holds the requested units ("0" here,
                // "6:hung" in the timeout test).
                var devices = new USBDeviceList(CyConst.DEVICES_CYUSB);
                var communication = new USBCommunication();
                communication.SetCyUsbDevice((CyUSBDevice)devices[0]);
                return communication;
            }
            finally
            {
                Environment.SetEnvironmentVariable("CYUSB_UNITS", saved);
            }
        }

        private static USBV2DriverLibrary driver()
        {
            return new USBV2DriverLibrary(connect("0")) { BankDutCount = 8 };
        }

        [Fact]
        public void CommandTablePutsEachRegisterInItsSlot()
        {
            var library = driver();

            // Seven values give an 8-byte frame whose last byte is 0.
            byte[] shortFrame = library.GetCommandTable(1, 2, 3, 4, 5, 6, 0xFE);
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 0xFE, 0 }, shortFrame);

            // 0x00012000 bytes, little-endian in bytes 8-11
            byte[] longFrame = library.GetCommandTable(1, 2, 3, 4, 5, 0, 0xCA, 0, 0x00, 0x20, 0x01, 0x00);
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 0, 0xCA, 0, 0x00, 0x20, 0x01, 0x00 }, longFrame);
            Assert.Equal(longFrame, library.CommandTable);
            // The CommandTable property equals the returned frame but is a different array
            // instance.
            Assert.NotSame(longFrame, library.CommandTable);
        }

        [Theory]
        [InlineData(3.3, 113)]      // 3.3 / 7.5 * 256 = 112.64, rounded up
        [InlineData(3.34, 113)]     // rounded to 0.1 V first
        [InlineData(8.0, 255)]      // 7.5 V and above pinned to 255
        public void SetVCC1SendsTheVoltageCode(double volts, uint code)
        {
            var library = driver();

            Assert.True(library.SetVCC1(volts));
            // Reads back the code the unit received, which the theory compares with the expected
            // code.
            Assert.True(library.GetVCC1Value(out uint value));

            Assert.Equal(code, value);
        }

        [Fact]
        public void SetVCC1WithRiseTimeSendsTheRampFields()
        {
            var library = driver();

            Assert.True(library.SetVCC1(3.3, 1000));

            // code 113 over 1000: 1000/113 = 8.8 < 15, so step time 1, code 113/66.7 = 1.7 -> 1, tenths 7
            Assert.Equal(new byte[] { 8, 113, 1, 1, 7 }, library.GetResultTable().Take(5));
        }

        [Fact]
        public void ControlLedBuildsTheMasksFromTheResults()
        {
            var library = driver();
            // Both masks start with every bit set, so every LED is off.
            library.LEDGreenStatus = 0xFFFF;
            library.LEDRedStatus = 0xFFFF;

            // LedOn lights the sites set in the result (a bit of 0 is lit)
            Assert.True(library.ControlLED(0x0005, library.LedOn));
            Assert.True(library.GetTopLedStatus(out uint red, out uint green));
            // Sites 1 and 3 are bits 0 and 2 of 0x0005, so each mask becomes 0xFFFF with those
            // bits cleared: 0xFFFA.
            Assert.Equal(0xFFFAu, red);
            Assert.Equal(0xFFFAu, green);

            // Function result: site 1 (bit set) turns its red off, site 3 its green
            Assert.True(library.ControlLED(0x0001, library.LedFunctionResult));
            Assert.True(library.GetTopLedStatus(out red, out green));
            // Red moves from 0xFFFA to 0xFFFB (bit 0 set again) and green from 0xFFFA to 0xFFFE
            // (bit 2 set again).
            Assert.Equal(0xFFFBu, red);
            Assert.Equal(0xFFFEu, green);
        }

        [Fact]
        public void ControlLedSendsNothingWhenTheMasksAreUnchanged()
        {
            var library = driver();
            library.LEDGreenStatus = 0xFFFF;
            library.LEDRedStatus = 0xFFFF;
            Assert.True(library.ControlLED(0x0003, library.LedOn));

            // Set the unit's LEDs behind the cache; the same request is then not sent again
            Assert.True(library.ControlLED(0x11, 0x22, 0x33, 0x44));
            Assert.True(library.ControlLED(0x0003, library.LedOn));

            Assert.True(library.GetTopLedStatus(out uint red, out uint green));
            // The four bytes are read back low byte first, so 0x11 and 0x22 give 0x2211; had the
            // repeated LedOn request been sent, this would read 0xFFFC.
            Assert.Equal(0x2211u, red);
            Assert.Equal(0x4433u, green);
        }

        [Fact]
        public void LoggedEightByteFrameIsWritten()
        {
            string folder = Path.Combine(Path.GetTempPath(), "DriverLog" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string current = Environment.CurrentDirectory;
            // The log file is written in the current directory, so a fresh empty folder lets
            // Single() find exactly this run's log. The directory is restored in the finally
            // block.
            Environment.CurrentDirectory = folder;
            try
            {
                var library = driver();
                library.LogFileEnable = true;

                Assert.True(library.ResetLCU());

                string[] lines = File.ReadAllLines(Directory.GetFiles(folder).Single());
                Assert.StartsWith("Reset LCU   03,00,00,00,00,00,FF ----- ", lines[0]);
                Assert.StartsWith("Output   03,", lines[1]);
            }
            finally
            {
                Environment.CurrentDirectory = current;
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void CommandTimesOutWhenTheUnitDoesNotAnswer()
        {
            // DutStatus 0x0005 marks sites 1 and 3, the two DUTs the timeout handler is expected
            // to report.
            var library = new USBV2DriverLibrary(connect("6:hung")) { BankDutCount = 8, DutStatus = 0x0005 };
            library.commTimeout = 2;
            List<int> failedDuts = null;
            ushort timedOutCommand = 0;
            // The handler captures the failed DUT list and the command number for the assertions
            // that follow.
            library.OnCommandTimeout += (duts, command) => { failedDuts = duts; timedOutCommand = command; };

            // The command timer (1 s) fires while the unit's reply is awaited (2 s)
            Assert.False(library.DoCommand(0x0010, 1));

            Assert.Equal(new List<int> { 1, 3 }, failedDuts);
            Assert.Equal(0x0010, timedOutCommand);
            // SystemStatus turns false after the timeout and stays so, which is why the next
            // SetVCC1 fails.
            Assert.False(library.SystemStatus);
            // Once failed, later commands are not sent
            Assert.False(library.SetVCC1(3.3));
        }
    }
}
