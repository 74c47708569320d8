/*
 * Describes one device interface for the SetupApi calls. Because Reserved is an IntPtr, the struct
 * size, and so cbSize, differs between 32-bit and 64-bit processes.
 */
using System;
using System.Runtime.InteropServices;

namespace UsbHid.USB.Structures
{
    [StructLayout(LayoutKind.Sequential)]
    public struct SpDeviceInterfaceData
    {
        public int cbSize;
        public Guid InterfaceClassGuid;
        public int Flags;
        public IntPtr Reserved;
    }
}
