/*
 * DUT counts per bank, limited to 2, 4, 8 or 16. Each value equals its count, so casting a member
 * to int gives the count.
 */
using System.ComponentModel;
using DorreVex;

namespace Ipe300Common
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter<DutCountPerBank>))]
    public enum DutCountPerBank
    {
        [Description("2")]
        TwoDUT = 2,
        [Description("4")]
        DUT4 = 4,

        [Description("8")]
        DUT8 = 8,

        [Description("16")]
        DUT16 = 16
    }
}
