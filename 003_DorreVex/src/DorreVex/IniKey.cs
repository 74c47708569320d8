/*
 * Names INI keys. Each Description holds the key text in upper snake case, which differs from the
 * member name.
 */
using System.ComponentModel;

namespace DorreVex
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter<IniKey>))]
    public enum IniKey
    {
        [Description("FLASH_OTP")]
        FlashOtp = 0,
        [Description("DRIVER_SYMBOL_DEBUG")]
        DriverSymbolDebug = 1,
    }
}
