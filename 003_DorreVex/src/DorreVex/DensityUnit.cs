using System.ComponentModel;

namespace DorreVex
{
    /// <summary>
    /// Unit of a buffer size. Byte-based units are binary multiples (1 KByte = 1024 bytes); Fuse
    /// counts bits of a logic chip, 8 to a byte.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter<DensityUnit>))]
    public enum DensityUnit
    {
        [Description("Byte")]
        Byte = 0,
        [Description("KByte")]
        KByte = 1,
        [Description("MByte")]
        MByte = 2,
        [Description("GByte")]
        GByte = 3,
        [Description("Fuse")]
        Fuse = 4,
    }
}
