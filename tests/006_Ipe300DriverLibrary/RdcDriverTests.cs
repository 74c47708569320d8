using System.Text;
using V2UsbApp;
using Xunit;

namespace Suite.Tests.DriverLibrary
{
    /// <summary>
    /// 012's RDC driver: bulk frames to and from the unit's monitor.
    /// </summary>
    public class RdcDriverTests
    {
        [Fact]
        public void MonitorAnswersABulkWrittenRequestByBulkRead()
        {
            var library = new RdcV2DriverLibrary(UsbDriverTests.connect("0"));
            // "GH" asks the monitor for its header (8 bytes: USBCommunication's trace reads 8)
            byte[] request = { (byte)'G', (byte)'H', 0, 0, 0, 0, 0, 0 };

            Assert.True(library.BulkWrite(0, request, request.Length));
            Assert.True(library.BulkRead(out byte[] answer, 12));

            Assert.Equal("ALL300Gv2MON", Encoding.ASCII.GetString(answer));
        }
    }
}
