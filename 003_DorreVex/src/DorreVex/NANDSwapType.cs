using System.ComponentModel;

namespace DorreVex
{
    /// <summary>
    /// Names the swap granularities for NAND data. DWord is shown as "4-Byte", and None, being 0,
    /// is the default.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter<NANDSwapType>))]
    public enum NANDSwapType
    {
        [Description("None")]
        None = 0,
        [Description("Nibble")]
        Nibble = 1,
        [Description("Byte")]
        Byte = 2,
        [Description("4-Byte")]
        DWord = 3,
    }
}
