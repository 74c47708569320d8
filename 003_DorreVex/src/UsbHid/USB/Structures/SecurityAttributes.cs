/*
 * Declares three int fields, so this managed layout is 12 bytes, which is the value nLength
 * expects.
 */
using System.Runtime.InteropServices;

namespace UsbHid.USB.Structures
{
    [StructLayout(LayoutKind.Sequential)]
    public struct SecurityAttributes
    {
        public int nLength;
        public int lpSecurityDescriptor;
        public int bInheritHandle;
    }
}
