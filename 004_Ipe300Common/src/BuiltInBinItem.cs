/*
 * Numbers the built-in failure bins, one per failing step or check, each with a Description text,
 * and puts a description-based type converter on the enum. Codes run from 201 with no gaps through
 * BIN_OtherError at 230, then skip 231 to BIN_PSNError at 232 and BIN_SNGetError at 233.
 */
using System.ComponentModel;
using DorreVex;

namespace Ipe300Common
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter<BuiltInBinItem>))]
    public enum BuiltInBinItem
    {
        /// <summary>
        /// 201 is the base, and each later member without its own value adds one, so
        /// BIN_ProgramError is 209 and BIN_VerifyError is 210.
        /// </summary>
        [Description("Contact error")]
        BIN_ContactError = 201,

        [Description("ID error")]
        BIN_IDError,

        [Description("Unlock error")]
        BIN_UnlockError,

        [Description("Unprotect erorr")]
        BIN_UnprotectError,

        [Description("Chip Erase error")]
        BIN_ChipEraseError,

        [Description("Block Erase error")]
        BIN_BlockEraseError,

        [Description("Sector Erase error")]
        BIN_SectorEraseError,

        [Description("Blank Check error")]
        BIN_BlankError,

        [Description("Program error")]
        BIN_ProgramError,

        [Description("Verify error")]
        BIN_VerifyError,

        [Description("Serial number error")]
        BIN_SNError,

        [Description("Config error")]
        BIN_ConfigError,

        [Description("Protect error")]
        BIN_ProtectError,

        [Description("Security erorr")]
        BIN_SecurityError,

        [Description("Lock error")]
        BIN_LockError,

        [Description("OTP Program error")]
        BIN_OTPPgmError,

        [Description("OTP Verify error")]
        BIN_OTPVerifyError,

        [Description("EEPROM Program error")]
        BIN_EEPROMPgmError,

        [Description("EEPROM Verify error")]
        BIN_EEPROMVerifyError,

        [Description("Read error")]
        BIN_ReadError,

        [Description("Encrption error")]
        BIN_EncrptionError,

        [Description("Option error")]
        BIN_OptionError,

        [Description("Short error")]
        BIN_ShortError,

        [Description("Open error")]
        BIN_OpenError,

        /// <summary>
        /// The three ExtCSD bins, 225 to 227, cover blank check, program and verify in that order.
        /// </summary>
        [Description("Blank Check ExtCSD error")]
        BIN_BExtCSDError,

        [Description("Program ExtCSD error")]
        BIN_PExtCSDError,

        [Description("Verify ExtCSD error")]
        BIN_VExtCSDError,

        [Description("Program VCCQ error")]
        BIN_PVccqError,

        [Description("Detect error")]
        BIN_DetectError,

        [Description("Other error")]
        BIN_OtherError,

        /// <summary>
        /// Set explicitly. Counting on from BIN_OtherError at 230 would give 231, so no member
        /// holds 231.
        /// </summary>
        [Description("PSN error")]
        BIN_PSNError = 232,

        [Description("Serial number Get error")]
        BIN_SNGetError = 233,
    }
}
