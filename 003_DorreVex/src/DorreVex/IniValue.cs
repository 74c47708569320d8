/*
 * Names INI value texts in two pairs, FLASH_ONLY/FLASH_OTP_ALL and ENABLE/DISABLE. Each text is
 * held in its member's Description.
 */
using System.ComponentModel;

namespace DorreVex
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter<IniValue>))]
    public enum IniValue
    {
        [Description("FLASH_ONLY")]
        FlashOnly = 0,
        [Description("FLASH_OTP_ALL")]
        FlashOtpAll = 1,
        [Description("ENABLE")]
        Enable = 2,
        [Description("DISABLE")]
        Disable = 3,
    }
}
