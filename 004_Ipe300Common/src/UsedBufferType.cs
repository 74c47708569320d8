/*
 * Three buffer-use choices: None at 0, AnyOne at 1 and Specific at 2, each with a Description
 * text.
 */
using System.ComponentModel;
using DorreVex;

namespace Ipe300Common
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter<UsedBufferType>))]
    public enum UsedBufferType
    {
        [Description("None")]
        None = 0,

        [Description("Any One")]
        AnyOne,

        [Description("Specific")]
        Specific
    }
}
