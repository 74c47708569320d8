/*
 * Names one key for the debug on/off settings. Its Description text is the same as the member
 * name.
 */
using System.ComponentModel;

namespace DorreVex
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter<IniKey_DEBUG_ON_OFF>))]
    public enum IniKey_DEBUG_ON_OFF
    {
        [Description("LOG_BLOCKPAGETABLE")]
        LOG_BLOCKPAGETABLE = 0,
    }
}
