/*
 * Declares two small eMMC enums.
 */
using System.ComponentModel;

namespace DorreVex
{
    /// <summary>
    /// Partition is 0 and so is default(eMMCBufferType).
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter<eMMCBufferType>))]
    public enum eMMCBufferType
    {
        [Description("Partition")]
        Partition = 0,
        [Description("User Data")]
        UserData = 1,
        [Description("Boot Area")]
        BootArea = 2,
    }

    /// <summary>
    /// Both values equal the FileFormat members of the same name, so casts between the two enums
    /// keep their meaning. No member is 0, so default(eMMCFormat) matches no named value.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter<eMMCFormat>))]
    public enum eMMCFormat
    {
        [Description("Tallalix Compressed")]
        Tallalix_Compressed = 30,
        [Description("eMMC Binary")]
        eMMC_Binary = 10,
    }
}
