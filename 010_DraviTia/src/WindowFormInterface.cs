using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DraviTia
{
    /// <summary>
    /// Acts on another program's window (the launcher's main form) by its handle: checks it,
    /// takes its icon, hides, shows and brings it to the front.
    /// </summary>
    internal static class WindowFormInterface
    {
        private const int WM_GETICON = 0x007F;
        private const int ICON_SMALL = 0;
        private const int ICON_BIG = 1;

        [DllImport("User32.dll")]
        private static extern bool IsWindow(IntPtr hWnd);

        [DllImport("User32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("User32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, ShowWindowCommands nCmdShow);

        [DllImport("User32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        internal static bool IsWindowValid(IntPtr handle)
        {
            return IsWindow(handle);
        }

        /// <summary>
        /// The large icon of the window, else its small one; IntPtr.Zero when it has none.
        /// </summary>
        internal static IntPtr GetWindowIcon(IntPtr handle)
        {
            IntPtr icon = SendMessage(handle, WM_GETICON, (IntPtr)ICON_BIG, IntPtr.Zero);
            if (icon == IntPtr.Zero)
                icon = SendMessage(handle, WM_GETICON, (IntPtr)ICON_SMALL, IntPtr.Zero);
            return icon;
        }

        internal static void ShowWindow(IntPtr handle)
        {
            ShowWindow(handle, ShowWindowCommands.Show);
        }

        internal static void HideWindow(IntPtr handle)
        {
            ShowWindow(handle, ShowWindowCommands.Hide);
        }

        internal static void ForegroundWindow(IntPtr handle)
        {
            SetForegroundWindow(handle);
        }
    }

    /// <summary>
    /// Lets a window of another program, known only by its handle, own this program's dialogs.
    /// </summary>
    internal class WindowWrapper : IWin32Window
    {
        private IntPtr _handle;

        public WindowWrapper(IntPtr handle)
        {
            _handle = handle;
        }

        public IntPtr Handle
        {
            get { return _handle; }
        }
    }
}
