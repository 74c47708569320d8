/*
 * Drives USBCommunication over the first device of a CyUSB device list, writing 8-byte command
 * frames and reading the replies on the endpoint pairs 01/81 and 02/82. Byte 0 of a frame carries
 * the command or R1 value and byte 6 its group. The second test shows that a failed read leaves
 * the link disconnected until ForceHardReset succeeds.
 */
using System;
using CyUSB;
using DorreVex;
using Xunit;

namespace Suite.Tests.DorreVex
{
    /// <summary>
    /// Through the CyUSB stand-in's default unit (site 0).
    /// </summary>
    public class UsbCommunicationTests
    {
        private static USBCommunication connect()
        {
            var devices = new USBDeviceList(CyConst.DEVICES_CYUSB);
            var communication = new USBCommunication();
            communication.SetCyUsbDevice((CyUSBDevice)devices[0]);
            return communication;
        }

        [Fact]
        public void CommandFramesAreAnsweredOnBothEndpointPairs()
        {
            var communication = connect();
            byte[] reply = new byte[8];

            // FX3 "get site number" frame on 02/82: R1 = 0x80, command group 0xFB
            Assert.True(communication.WriteEndpoint02(new byte[] { 0x80, 0, 0, 0, 0, 0, 0xFB, 0 }, 1));
            Assert.True(communication.ReadEndpoint82(ref reply, 1));
            // The reply echoes the command byte in its first position.
            Assert.Equal(0x80, reply[0]);

            // GetBufferSize (252) on 01/81, system group 0xFF
            Assert.True(communication.WriteEndpoint01(new byte[] { 252, 0, 0, 0, 0, 0, 0xFF, 0 }, 1));
            Assert.True(communication.ReadEndpoint81(ref reply, 1));
            Assert.Equal(252, reply[0]);
            // Register holds the last reply read.
            Assert.Equal(reply, communication.Register);
            Assert.Equal(UsbSpeed.USB2, communication.UsbSpeed);
        }

        [Fact]
        public void ReadWithoutReplyFailsAndBlocksLaterTransfersUntilHardReset()
        {
            var communication = connect();
            byte[] buffer = { 0xAA, 0xAA, 0xAA, 0xAA, 0xAA, 0xAA, 0xAA, 0xAA };

            // No frame was written first, so there is nothing to read; the buffer keeps its 0xAA
            // fill, showing the failed read wrote nothing into it.
            Assert.False(communication.ReadEndpoint81(ref buffer, 1));
            Assert.Equal(0xAA, buffer[0]);
            Assert.False(communication.IsConnected());
            // Once disconnected, writes fail as well.
            Assert.False(communication.WriteEndpoint01(new byte[] { 252, 0, 0, 0, 0, 0, 0xFF, 0 }, 1));

            // FX3 "reset system FPGA" (R1 = 0x01) brings the link back
            Assert.True(communication.ForceHardReset(new byte[] { 0x01, 0, 0, 0, 0, 0, 0xFB, 0 }, 1));
            Assert.True(communication.IsConnected());
        }
    }
}
