/*
 * Names four INI sections. The Description gives each section's text, which for Checksum and Debug
 * is uppercase while the member names are not.
 */
using System.ComponentModel;

namespace DorreVex
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter<IniSection>))]
    public enum IniSection
    {
        [Description("CHECKSUM")]
        Checksum = 0,
        [Description("DEBUG")]
        Debug = 1,
        [Description("PROGRAMMER_GENERAL_SETTINGS_ON_OFF")]
        PROGRAMMER_GENERAL_SETTINGS_ON_OFF = 2,
        [Description("PROGRAMMER_GENERAL_SETTINGS")]
        PROGRAMMER_GENERAL_SETTINGS = 3,
    }
}
