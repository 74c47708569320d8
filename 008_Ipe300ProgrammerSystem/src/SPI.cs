using System.Security;

namespace Ipe300ProgrammerSystem
{
    // http://www.pinvoke.net/default.aspx/user32.SystemParametersInfo
    internal enum SPI : uint
    {
        /// <summary>
        /// Action codes for the SystemParametersInfo uiAction argument.
        /// </summary>
        GetScreenSaverActive = 0x0010,
        SetScreenSaverActive = 0x0011,
    }

    // http://www.pinvoke.net/default.aspx/user32.SystemParametersInfo
    internal enum SPIF : uint
    {
        /// <summary>
        /// Flags for the fWinIni argument; they can be combined with bitwise OR.
        /// </summary>
        None = 0x00,
        /// <summary>Writes the new system-wide parameter setting to the user profile.</summary>
        UpdateInifile = 0x01,
        /// <summary>Broadcasts the WM_SETTINGCHANGE message after updating the user profile.</summary>
        SenfChange = 0x02,
        /// <summary>
        /// Same value as SenfChange; both names refer to one flag, so a value of 2 converts back to
        /// a name ambiguously.
        /// </summary>
        SendWininiChange = 0x02
    }
}
