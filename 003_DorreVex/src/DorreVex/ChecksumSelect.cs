using System.ComponentModel;

namespace DorreVex
{
    /// <summary>
    /// Which part of a chip with flash and OTP areas a custom check code covers.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter<ChecksumSelect>))]
    public enum ChecksumSelect
    {
        [Description("None")]
        None = 0,
        [Description("Byte Add")]
        ByteAdd = 1,
        [Description("All")]
        All = 2,
        [Description("Flash + OTP")]
        Flash_OTP = 3,
        [Description("Only Flash")]
        Only_Flash = 4,
    }
}
