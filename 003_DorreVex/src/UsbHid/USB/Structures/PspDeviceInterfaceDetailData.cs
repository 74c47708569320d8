/*
 * Holds the interface detail that SetupDiGetDeviceInterfaceDetail writes. DevicePath is marshalled
 * inline as 256 characters, so a path of up to 255 characters plus its terminator fits.
 */
using System;
using System.Runtime.InteropServices;

namespace UsbHid.USB.Structures
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct PspDeviceInterfaceDetailData
    {
        public int cbSize;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public String DevicePath;
    }
}
