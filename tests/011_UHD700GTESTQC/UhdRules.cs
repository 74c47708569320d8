using System;
using System.Reflection;
using CyUSB;
using UHD_700G_TEST_QC;
using Xunit;
using USBDevice = UHD_700G_TEST_QC.USBDevice;

namespace Suite.Tests.UhdTool
{
    /// <summary>
    /// The rules under START: the LCU select code per socket pair, the ±5% window, the DAC and ADC
    /// codes, and which endpoints USB_Transfer sends a frame on.
    /// </summary>
    public class UhdRules
    {
        private static readonly BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

        private static object Call(object target, string name, Type[] types, params object[] args)
        {
            MethodInfo method = typeof(Form1).GetMethod(name, Any, null, types, null);
            return method.Invoke(target, args);
        }

        [Theory]
        [InlineData(0x01, 135)]
        [InlineData(0x02, 135)]
        [InlineData(0x0C, 136)]
        [InlineData(0x20, 137)]
        [InlineData(0x80, 138)]
        [InlineData(0x84, 136)]     // the lowest pair wins
        [InlineData(0x00, 15)]      // no socket: the PIC command itself
        public void LcuCommandSelectsThePairOfTheLowestSocket(int sockets, int command)
        {
            Assert.Equal((byte)command, (byte)Call(null, "LcuCommand", new[] { typeof(byte) }, (byte)sockets));
        }

        [Theory]
        [InlineData(3.6f, 3.6f, false)]
        [InlineData(3.7f, 3.6f, false)]
        [InlineData(3.3f, 3.6f, true)]
        [InlineData(3.8f, 3.6f, true)]
        [InlineData(4.8f, 5f, false)]
        [InlineData(5.3f, 5f, true)]
        [InlineData(0f, 5f, true)]
        public void OutOfRangeIsAFivePercentWindow(float volts, float target, bool outside)
        {
            Assert.Equal(outside, (bool)Call(null, "OutOfRange", new[] { typeof(float), typeof(float) }, volts, target));
        }

        [Fact]
        public void DacCodesFollowTheRangeOfTheDac()
        {
            Form1 form = new Form1();
            Type[] typed = { typeof(bool), typeof(float) };
            Type[] single = { typeof(float) };

            // +10 V type: 5 V full scale, plus one; 5 V and above clamp; 0 V is 0
            Assert.Equal((ushort)8193, Call(form, "Calculate_DAC_Value", typed, true, 2.5f));
            Assert.Equal((ushort)0x3FFF, Call(form, "Calculate_DAC_Value", typed, true, 5f));
            Assert.Equal((ushort)0, Call(form, "Calculate_DAC_Value", typed, true, 0f));
            // -20 V type: 1250.687 counts per volt, clamped from 13.1 V
            Assert.Equal((ushort)5003, Call(form, "Calculate_DAC_Value", typed, false, 4f));
            Assert.Equal((ushort)0x3FFF, Call(form, "Calculate_DAC_Value", typed, false, 13.1f));
            // single range: 6.1 V full scale
            Assert.Equal((ushort)8058, Call(form, "Calculate_DAC_Value", single, 3f));
            Assert.Equal((ushort)0x3FFF, Call(form, "Calculate_DAC_Value", single, 6.1f));
            Assert.Equal((ushort)0, Call(form, "Calculate_DAC_Value", single, 0f));
            form.Dispose();
        }

        [Theory]
        [InlineData(0f, 0)]
        [InlineData(2.5f, 2049)]    // up to 4 V: 5 V full scale
        [InlineData(4f, 3277)]
        [InlineData(4.5f, 1521)]    // above 4 V: 3.3/40 scale
        [InlineData(10f, 3380)]
        [InlineData(13f, 4056)]     // above 12 V: clamped
        public void AdcLimitCodesUseThreeBands(float volts, int code)
        {
            Form1 form = new Form1();
            Assert.Equal((ushort)code, Call(form, "Calculate_ADC_Value", new[] { typeof(float) }, volts));
            form.Dispose();
        }

        /// <summary>
        /// A bank whose F endpoints (0x02/0x82) reach unit 13 and whose C/R endpoints (0x01/0x81)
        /// reach unit 12, which takes frames but never answers.
        /// </summary>
        private static Form1 SplitBank()
        {
            string before = Environment.GetEnvironmentVariable("CYUSB_UNITS");
            Environment.SetEnvironmentVariable("CYUSB_UNITS", "12:hung,13");
            USBDeviceList list = new USBDeviceList(CyConst.DEVICES_CYUSB);
            Environment.SetEnvironmentVariable("CYUSB_UNITS", before);
            CyUSBDevice quiet = (CyUSBDevice)list[0];
            CyUSBDevice answering = (CyUSBDevice)list[1];

            USBDevice usb = new USBDevice();
            usb.CyUSBDevice = answering;
            usb.outEndpoint_C = (CyBulkEndPoint)quiet.EndPointOf(0x01);
            usb.inEndpoint_R = (CyBulkEndPoint)quiet.EndPointOf(0x81);
            usb.outEndpoint_F = (CyBulkEndPoint)answering.EndPointOf(0x02);
            usb.inEndpoint_F = (CyBulkEndPoint)answering.EndPointOf(0x82);
            usb.inEndpoint_R.TimeOut = 300;
            usb.inEndpoint_F.TimeOut = 300;

            Form1 form = new Form1();
            form.GetType().GetField("page", Any).SetValue(form, 1);
            ((System.Collections.Generic.List<USBDevice>)form.GetType().GetField("Bank", Any).GetValue(form)).Add(usb);
            return form;
        }

        private static byte[] Frame(byte code, byte group, int length = 12)
        {
            byte[] frame = new byte[length];
            frame[0] = code;
            frame[6] = group;
            return frame;
        }

        [Fact]
        public void FramesOfTheFx3GroupsGoOverTheFEndpointsAndTheRestOverTheCommandPipe()
        {
            Form1 form = SplitBank();
            Type[] plain = { typeof(int), typeof(byte[]), typeof(byte[]).MakeByRefType() };

            // 0xFB (FX3): GetSiteNumber is answered by unit 13
            object[] args = { 0, Frame(0x80, 0xFB), new byte[12] };
            Assert.Equal(0, Call(form, "USB_Transfer", plain, args));
            Assert.Equal(13, ((byte[])args[2])[1]);
            // 0xFA (FX3 to the system FPGA) also reaches unit 13
            args = new object[] { 0, Frame(0xFF, 0xFA), new byte[12] };
            Assert.Equal(0, Call(form, "USB_Transfer", plain, args));
            // 0xFE (system) goes to unit 12, whose reply never comes: read failure
            args = new object[] { 0, Frame(0xFE, 0xFE), new byte[12] };
            Assert.Equal(2, Call(form, "USB_Transfer", plain, args));
            form.Dispose();
        }

        [Fact]
        public void PayloadFramesAreWrittenWithoutWaitingForAReply()
        {
            Form1 form = SplitBank();
            Type[] withData = { typeof(int), typeof(byte[]), typeof(byte[]), typeof(byte[]).MakeByRefType(), typeof(int) };
            Type[] fx3Data = { typeof(int), typeof(byte[]), typeof(byte[]).MakeByRefType(), typeof(int) };

            // 0xCA (DMA write): header then payload on the command pipe, no read
            object[] args = { 0, Frame(0x00, 0xCA), new byte[64], new byte[12], 64 };
            Assert.Equal(0, Call(form, "USB_Transfer", withData, args));
            // any other group reads Size bytes back on 0x81: unit 12 never answers
            args = new object[] { 0, Frame(0x00, 0xC9), new byte[64], new byte[64], 64 };
            Assert.Equal(2, Call(form, "USB_Transfer", withData, args));

            // 0xDA (FX3 SPI data): the 12 header bytes and the payload go out as one frame to
            // unit 13, and no reply is read; a 0xD9 read of the same address gives it back
            byte[] write = Frame(0x02, 0xDA, 12 + 4);
            write[1] = 0x34; write[2] = 0x12;
            write[12] = 0xA5; write[13] = 0x5A; write[14] = 0x01; write[15] = 0x02;
            args = new object[] { 0, write, new byte[12], 4 };
            Assert.Equal(0, Call(form, "USB_Transfer", fx3Data, args));
            byte[] read = Frame(0x03, 0xD9);
            read[1] = 0x34; read[2] = 0x12; read[8] = 4;
            args = new object[] { 0, read, new byte[4], 4 };
            Assert.Equal(0, Call(form, "USB_Transfer", fx3Data, args));
            Assert.Equal(new byte[] { 0xA5, 0x5A, 0x01, 0x02 }, (byte[])args[2]);
            form.Dispose();
        }
    }
}
