using System.ComponentModel;

namespace DorreVex
{
    /// <summary>
    /// How a PLD buffer is shown: as a byte dump or as a fuse map.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter<DumpFormatType>))]
    public enum DumpFormatType
    {
        [Description("Binary")]
        BINARY = 0,
        [Description("Fuse")]
        FUSE = 1,
    }
}
