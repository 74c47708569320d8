using System;
using System.Runtime.InteropServices;

namespace UsbHid.USB.Classes.DllWrappers
{
    /// <summary>
    /// This class is a DLL wrapper for Windows APIs in the User32.dll.
    /// There is an article at:
    /// http://msdn.microsoft.com/library/default.asp?url=/library/en-us/dllproc/base/dynamic_link_library_functions_exported_by_name.asp
    /// </summary>
    public static class User32
    {
        // Registers to receive notification when a device is attached or removed.
        // API function declaration requires using System.Runtime.InteropServices.

        // Original signature:
        // HDEVNOTIFY RegisterDeviceNotification
        //   (HANDLE hRecipient, LPVOID NotificationFilter, DWORD Flags);
        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern IntPtr RegisterDeviceNotification(
            IntPtr hRecipient,
            IntPtr notificationFilter,
            int flags
            );

        // Unregisters from receiving notification when a device is attached or removed.

        // Original signature:
        // BOOL UnregisterDeviceNotification(HDEVNOTIFY Handle);
        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool UnregisterDeviceNotification(
            IntPtr handle
            );
    }
}
