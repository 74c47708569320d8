/*
 * Names the on/off keys of the general settings. Each member's Description text is the same as its
 * member name, and values run from 0 to 16 with no gaps.
 */
using System.ComponentModel;

namespace DorreVex
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter<IniKey_GeneralSetting_ON_OFF>))]
    public enum IniKey_GeneralSetting_ON_OFF
    {
        [Description("HEAD_PWROFF_DIRECTLY_IF_ERROR")]
        HEAD_PWROFF_DIRECTLY_IF_ERROR = 0,
        [Description("JOBFILE_GENERAL_UNLOCK")]
        JOBFILE_GENERAL_UNLOCK = 1,
        [Description("CHECKSUM_SOURCEFILE_ONLY_NO_SUPERPOSITION")]
        CHECKSUM_SOURCEFILE_ONLY_NO_SUPERPOSITION = 2,
        [Description("NAND_AUTOFORM_SHOW_FILE01SUM_INSTEAD_TOTALSUM")]
        NAND_AUTOFORM_SHOW_FILE01SUM_INSTEAD_TOTALSUM = 3,
        /// <summary>
        /// HIDE_FUNCTION_PROGRAM through HIDE_FUNCTION_ERASE are sequential indexes here.
        /// REG_ProgrammerFunctionSetting_ON_OFF gives the same names as bit values, in a different
        /// order, so the two enums cannot be cast into each other.
        /// </summary>
        [Description("HIDE_FUNCTION_PROGRAM")]
        HIDE_FUNCTION_PROGRAM = 4,
        [Description("HIDE_FUNCTION_VERIFY")]
        HIDE_FUNCTION_VERIFY = 5,
        [Description("HIDE_FUNCTION_AUTO")]
        HIDE_FUNCTION_AUTO = 6,
        [Description("HIDE_FUNCTION_READ")]
        HIDE_FUNCTION_READ = 7,
        [Description("HIDE_FUNCTION_BLANK")]
        HIDE_FUNCTION_BLANK = 8,
        [Description("HIDE_FUNCTION_ERASE")]
        HIDE_FUNCTION_ERASE = 9,
        [Description("DISPLAY_FUNCTION_ARV_ONLY")]
        DISPLAY_FUNCTION_ARV_ONLY = 10,
        [Description("PROGRAM_NON_ADMIN")]
        PROGRAM_NON_ADMIN = 11,
        [Description("LOG_FILENAME_DATE_TIME")]
        LOG_FILENAME_DATE_TIME = 12,
        [Description("HIDE_JOB_FUNCTION")]
        HIDE_JOB_FUNCTION = 13,
        [Description("SAVE_EDITED_JOB")]
        SAVE_EDITED_JOB = 14,
        /// <summary>
        /// SKIP_EMPTY_PAGE_DISABLE and NOT_SKIP_EMPTY_PAGE are separate keys with separate values,
        /// 15 and 16.
        /// </summary>
        [Description("SKIP_EMPTY_PAGE_DISABLE")]
        SKIP_EMPTY_PAGE_DISABLE = 15,
        [Description("NOT_SKIP_EMPTY_PAGE")]
        NOT_SKIP_EMPTY_PAGE = 16,
    }
}
