/*
 * Bundles a CyUSB device with two bulk IN and two bulk OUT endpoints; all start null, so callers
 * must assign them before any transfer.
 */
using CyUSB;

namespace UHD_700G_TEST_QC
{
    public class USBDevice
    {
        public  CyUSBDevice      CyUSBDevice { get; set; } = null;
        public  CyBulkEndPoint   inEndpoint_R { get; set; } = null;
        public  CyBulkEndPoint   outEndpoint_C { get; set; } = null;
        public  CyBulkEndPoint   inEndpoint_F { get; set; }  = null;
        public  CyBulkEndPoint   outEndpoint_F { get; set; } = null;
    }
}
