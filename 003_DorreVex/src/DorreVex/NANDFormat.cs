using System.ComponentModel;

namespace DorreVex
{
    /// <summary>
    /// Names the NAND image handling modes, each with display text. SkipBadBlock is 0 and so is the
    /// default.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter<NANDFormat>))]
    public enum NANDFormat
    {
        [Description("Skip Bad Block")]
        SkipBadBlock = 0,
        [Description("Hard Copy")]
        HardCopy = 1,
        [Description("Custom Reassemble")]
        CustomReAssemble = 2,
    }
}
