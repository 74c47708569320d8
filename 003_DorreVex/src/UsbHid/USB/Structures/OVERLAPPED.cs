using System.Runtime.InteropServices;

namespace UsbHid.USB.Structures
{
    /// <summary>
    /// Used with WriteFile and ReadFile.
    /// Contains information used in asynchronous (overlapped I/O)
    /// input and output (I/O).
    /// 
    /// Declaration for Windows API structure OVERLAPPED.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct Overlapped
    {
        /// <summary>
        /// Must stay at a fixed address until the overlapped ReadFile or WriteFile completes.
        /// </summary>
        public int Internal;
        public int InternalHigh;
        public int Offset;
        public int OffsetHigh;
        public int hEvent;
    }
}
