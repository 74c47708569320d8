/*
 * Chooses which DUTs are enabled: all, odd or even, valued 0, 1 and 2, each with a Description
 * text.
 */
using System.ComponentModel;
using DorreVex;

namespace Ipe300Common
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter<DutEnable>))]
    public enum DutEnable
    {
        [Description("All of DUT")]
        All = 0,

        [Description("Odd of DUT")]
        Odd,

        [Description("Even of DUT")]
        Even,
    }
}
