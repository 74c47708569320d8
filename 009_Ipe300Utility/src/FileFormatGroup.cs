using System.ComponentModel;
using Ipe300Common;
using DorreVex;

namespace Ipe300Utility
{
    /// <summary>
    /// The text formats the HEX-to-binary utility converts, in the order of its format list (the
    /// list index is the value).
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter<FileFormatGroup>))]
    public enum FileFormatGroup
    {
        [Description("Intel Hex")]
        IntelHex = 0,
        [Description("Intel Hex - 32")]
        IntelHex32 = 1,
        [Description("Motorola S Record")]
        MotorolaASRecord = 2,
        [Description("Extended Tektronix HEX")]
        ExtendedTektronixHEX = 3,
        [Description("Straight HEX")]
        StraightHEX = 4,
    }
}
