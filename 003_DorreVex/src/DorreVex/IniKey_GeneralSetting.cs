/*
 * Names one general-setting key. Its Description text is the same as the member name.
 */
using System.ComponentModel;

namespace DorreVex
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter<IniKey_GeneralSetting>))]
    public enum IniKey_GeneralSetting
    {
        [Description("HEAD_USED_COUNTS_MAX")]
        HEAD_USED_COUNTS_MAX = 0,
    }
}
