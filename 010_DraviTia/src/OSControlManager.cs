/*
 * Turns the Windows screen saver off and on, and asks the system to stay awake or lets it sleep
 * again, through two Win32 calls. Each Disable or Prevent call has an Enable or Restore call that
 * undoes it.
 */
using System;
using System.Runtime.InteropServices;

namespace DraviTia
{
    /// <summary>
    /// Keeps the screen saver and system sleep away while production runs, and gives them back.
    /// </summary>
    internal static class OSControlManager
    {
        private const uint SPI_SETSCREENSAVEACTIVE = 0x0011;
        private const uint SPIF_SENDWININICHANGE = 0x0002;

        private const uint ES_SYSTEM_REQUIRED = 0x00000001;
        private const uint ES_DISPLAY_REQUIRED = 0x00000002;
        private const uint ES_CONTINUOUS = 0x80000000;

        [DllImport("User32.dll")]
        private static extern bool SystemParametersInfo(uint uiAction, uint uiParam, IntPtr pvParam, uint fWinIni);

        [DllImport("kernel32.dll")]
        private static extern uint SetThreadExecutionState(uint esFlags);

        internal static void DisableScreensaver()
        {
            SystemParametersInfo(SPI_SETSCREENSAVEACTIVE, 0, IntPtr.Zero, SPIF_SENDWININICHANGE);
        }

        internal static void EnableScreensaver()
        {
            SystemParametersInfo(SPI_SETSCREENSAVEACTIVE, 1, IntPtr.Zero, SPIF_SENDWININICHANGE);
        }

        internal static void PreventSleep()
        {
            // ES_CONTINUOUS keeps the system and display requirements in force until the next
            // SetThreadExecutionState call, rather than resetting the idle timer only once.
            SetThreadExecutionState(ES_CONTINUOUS | ES_SYSTEM_REQUIRED | ES_DISPLAY_REQUIRED);
        }

        internal static void RestoreSleep()
        {
            // Passing ES_CONTINUOUS alone clears the requirements that PreventSleep set.
            SetThreadExecutionState(ES_CONTINUOUS);
        }
    }
}
