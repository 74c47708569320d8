using System.ComponentModel;
using DorreVex;

namespace Ipe300Common
{
    /// <summary>
    /// Switches of PROGRAMMER_GENERAL_SETTINGS_INI_ON_OFF read from the same INI section as
    /// GConstants.SETTING_INI_INDEX; the values follow on from that enum so no key is shared.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter<SEP_Setting>))]
    public enum SEP_Setting
    {
        [Description("Programmer_Setting_Enable")]
        Programmer_Setting_Enable = 25,
    }
}
