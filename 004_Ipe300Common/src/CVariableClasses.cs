/*
 * Holds shared enums for variable settings: numeral base, data bus width, handling of unused file
 * bytes, and swap unit. Every enum here except NumeralType has Description texts and a
 * description-based type converter.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using DorreVex;

namespace Ipe300Common
{
    #region Common Variable Enums

    public enum NumeralType
    {
        Decimal,

        Hex,

        Binary
    }

    [TypeConverter(typeof(EnumDescriptionTypeConverter<DataBusType>))]
    public enum DataBusType
    {
        /// <summary>
        /// Values count from 0, so X16 is 2, and a member's value is not its bus width.
        /// </summary>
        [Description("x8")]
        X8 = 0,

        [Description("x12")]
        X12,

        [Description("x16")]
        X16,
    }

    [TypeConverter(typeof(EnumDescriptionTypeConverter<FileUnusedByte>))]
    public enum FileUnusedByte
    {
        [Description("Don't care")]
        DontCare = 0,

        [Description("0x00")]
        Zero,

        [Description("0xFF")]
        FF,

        [Description("Use in checksum and CRC")]
        UseInChecksumAndCRC,
    }

    [TypeConverter(typeof(EnumDescriptionTypeConverter<SwapType>))]
    public enum SwapType
    {
        [Description("None")]
        None = 0,

        [Description("Nibble")]
        Nibble,

        [Description("Byte")]
        Byte,

        /// <summary>
        /// DWord is shown as 4-Byte and has the value 3.
        /// </summary>
        [Description("4-Byte")]
        DWord,
    }
    #endregion

}
