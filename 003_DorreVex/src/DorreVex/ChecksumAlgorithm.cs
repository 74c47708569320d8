using System.ComponentModel;

namespace DorreVex
{
    /// <summary>
    /// How a buffer's check code is worked out. Normal is the plain sum and CRC of the buffer;
    /// Customized is the check code of the project's workflow (CalculateCustomCheckCode), Both
    /// gives the two.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter<ChecksumAlgorithm>))]
    public enum ChecksumAlgorithm
    {
        [Description("Normal")]
        Normal = 0,
        [Description("Not Used")]
        NotUsed = 1,
        [Description("Customized")]
        Customized = 2,
        [Description("Both")]
        Both = 3,
        [Description("Copy Checksum")]
        CopyChecksum = 4,
        [Description("CRC16 Or Larger")]
        CRC16OrLarger = 5,
        [Description("IPE100 Check Code")]
        Ipe100CheckCode = 6,
        [Description("AU140839")]
        AU140839 = 7,
    }
}
