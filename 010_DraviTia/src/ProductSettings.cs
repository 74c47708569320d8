/*
 * Declares the enums for handler mode states, initialization outcomes, window show commands,
 * user-data processing results with display texts, and the state and LED colours of a Yes key.
 */
namespace DraviTia
{
    using System.ComponentModel;
    using DorreVex;
    using Ipe300Common;
    using Ipe300Communication;
    using System.Security.Principal;
    using DraviTia.Properties;

    public enum HandlerModeState
    {
        Initialize = 0,
        Idle = 1,
        Standby = 2,
        Programming = 3,
        SystemFail = 4
    }

    public enum InitializeResult
    {
        None,
        Successful,
        Error,
        WarningUSB20
    }   

    /// <summary>
    /// Maximize and ShowMaximized share value 3, so converting 3 back to a name yields only one of
    /// them.
    /// </summary>
    internal enum  ShowWindowCommands : int
    {
        Hide = 0,
        Normal = 1,
        ShowMinimized = 2,
        Maximize = 3,
        ShowMaximized = 3,
        ShowNoActivate = 4,
        Show = 5,
        Minimize = 6,
        ShowMinNoActive = 7,
        ShowNA = 8,
        Restore = 9,
        ShowDefault = 10,
        ForceMinimize = 11
    }

    [TypeConverter(typeof(EnumDescriptionTypeConverter<UserDataProcessResult>))]
    internal enum UserDataProcessResult
    {
        [Description("File not exist !")]
        DataNotExist,
        [Description("Hard drive free space not enough !")]
        DriveSpaceNotEnough,
        [Description("Process fail !")]
        Fail,
        [Description("Process successful !")] 
        Successful
    }


    internal enum YesKeyStatus
    {
        KeyUp,
        KeyDown
    }

    /// <summary>
    /// Each colour maps to one cleared bit: 0x01 is clear in every value naming red, 0x02 in every
    /// value naming green, 0x04 in every value naming yellow; RedYellowLight 0x02 clears 0x01 and
    /// 0x04.
    /// </summary>
    public enum YesKeyLEDStatus : byte
    {
        RedLight = 0x06,
        GreenLight = 0x05,
        YellowLight = 0x03,
        RedGreenLight = 0x04,
        RedYellowLight = 0x02,
        GreenYellowLight = 0x01,
        RedGreenYellowLight = 0x00
    }
}
