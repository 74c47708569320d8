/*
 * Lists format choices: percentage number widths, two tel formats, Motorola record heads and Intel
 * record types. None of the four enums has an access modifier, so all of them are internal to the
 * assembly.
 */
using System.ComponentModel;
using DorreVex;

namespace Ipe300Common
{
    enum PercentageFormatEnum
    {
        Undefine = 0,
        Number3 = 1,
        Number6 = 2,
        Number8 = 3,
    }

    enum TelFormatEnum
    {
        percentage = 0,
        Slash = 1,
    }


    [TypeConverter(typeof(EnumDescriptionTypeConverter<MotorolaHeadFormatEnum>))]
    enum MotorolaHeadFormatEnum
    {
        /// <summary>
        /// S4 has no member, so from S5 on each value is one below its digit. S5 is 4, S9 is 8, and
        /// Undefine, the last member, is 9.
        /// </summary>
        [Description("S0")]
        S0 = 0,

        [Description("S1")]
        S1,

        [Description("S2")]
        S2,

        [Description("S3")]
        S3,

        [Description("S5")]
        S5,

        [Description("S6")]
        S6,

        [Description("S7")]
        S7,

        [Description("S8")]
        S8,

        [Description("S9")]
        S9,

        [Description("Undefine")]
        Undefine
    }

    enum IntelRecordTypeEnum
    {
        Undefine = 0,
        Data,
        End,
        ExtendedSegmentAddressRecord,
        StartSegmentAddressRecord,
        ExtendedLinearAddressRecord,
        StartLinearAddressRecord,
    }
}
