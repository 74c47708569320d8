namespace UsbHid.USB.Classes.Messaging
{
    /// <summary>
    /// Report sizes of the HID device in use, taken from its HidpCaps when it is opened.
    /// </summary>
    public static class DeviceDiscovery
    {
        /// <summary>
        /// Bytes in one output report, report ID included.
        /// </summary>
        public static int OutputReportByteLength { get; set; }
    }
}
