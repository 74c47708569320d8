/*
 * Gives each hidden programmer function its own bit in a long. Bit values can be ORed:
 * READ|PROGRAM gives 9. Bit 32 is skipped, so ERASE is 64. The type has no Flags attribute, so
 * Enum.ToString on a combined value prints the number.
 */
using System.ComponentModel;

namespace DorreVex
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter<REG_ProgrammerFunctionSetting_ON_OFF>))]
    public enum REG_ProgrammerFunctionSetting_ON_OFF : long
    {
        [Description("HIDE_FUNCTION_READ")]
        HIDE_FUNCTION_READ = 1,
        [Description("HIDE_FUNCTION_AUTO")]
        HIDE_FUNCTION_AUTO = 2,
        [Description("HIDE_FUNCTION_BLANK")]
        HIDE_FUNCTION_BLANK = 4,
        [Description("HIDE_FUNCTION_PROGRAM")]
        HIDE_FUNCTION_PROGRAM = 8,
        [Description("HIDE_FUNCTION_VERIFY")]
        HIDE_FUNCTION_VERIFY = 16,
        /// <summary>
        /// The jump from 16 to 64 leaves the value 32 with no named member.
        /// </summary>
        [Description("HIDE_FUNCTION_ERASE")]
        HIDE_FUNCTION_ERASE = 64,
    };
}
