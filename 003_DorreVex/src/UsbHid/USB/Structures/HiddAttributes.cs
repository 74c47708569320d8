using System.Runtime.InteropServices;

namespace UsbHid.USB.Structures
{
    /// <summary>
    /// Used with HidD_GetAttributes.
    /// Contains information about a device's Vendor ID, Product ID, and Product Version Number.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct HiddAttributes
    {
        /// <summary>
        /// Must hold Marshal.SizeOf of this struct before HidD_GetAttributes is called.
        /// </summary>
        public int  Size;
        public ushort VendorID;
        public ushort ProductID;
        public ushort VersionNumber;
    }
}
