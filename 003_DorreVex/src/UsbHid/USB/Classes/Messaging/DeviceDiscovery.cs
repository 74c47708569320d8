namespace UsbHid.USB.Classes.Messaging
{
    /// <summary>
    /// Report sizes of the HID device in use (HidpCaps.OutputReportByteLength). Nothing in the
    /// suite opens a HID device, so nothing sets them.
    /// </summary>
    public static class DeviceDiscovery
    {
        /// <summary>
        /// Bytes in one output report, report ID included.
        /// </summary>
        public static int OutputReportByteLength { get; set; }
    }
}
