/*
 * Numeric self-test error codes. They are numbered 101 to 109 explicitly, so reordering members
 * does not change their values. Each member carries a Description, and TypeDescriptor conversions
 * go through EnumDescriptionTypeConverter.
 */
using System.ComponentModel;

using DorreVex;
using Ipe300Common;

namespace Ipe300ProgrammerSystem
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter<SelfTestErrorCode>))]
    public enum SelfTestErrorCode
    {
        [Description("1.1V test error")]
        V1_1TestError = 101,
        [Description("VIO test error")]
        VIOTestError = 102,
        [Description("VPP1 test error")]
        VPP1TestError = 103,
        [Description("VPP2 test error")]
        VPP2TestError = 104,
        [Description("VCP1 test error")]
        VCP1TestError = 105,
        [Description("VCP2 test error")]
        VCP2TestError = 106,
        [Description("VOP test error")]
        VOPTestError = 107,
        [Description("SRAM test error")]
        SRAMTestError = 108,
        [Description("R/W LCU data test error")]
        ReadWriteLCUTestError = 109
    }
}
