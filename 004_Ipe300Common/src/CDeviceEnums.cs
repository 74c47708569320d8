/*
 * Holds two enums, device groups and function sets, with a Description text on each member and a
 * description-based type converter on each enum. Both count up from 0, except one FunctionSet
 * member that is set apart at 9999.
 */
using System.ComponentModel;
using DorreVex;

namespace Ipe300Common
{
    /// <summary>
    /// Represent Device Group for user data.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter<DeviceGroup>))]
    public enum DeviceGroup
    {
        /// <summary>
        /// EPROM is 0 and the rest follow in order, so eMMC is 8 and NANDController is 10.
        /// </summary>
        [Description("EPROM")]
        EPROM = 0,
        [Description("EEPROM / FLASH")]
        EEPROM_FLASH,
        [Description("Serial E / EEPROM")]
        SerialE_EEPROM,
        [Description("XtraROM")]
        XtraROM,
        [Description("NAND FLASH")]
        NANDFLASH,
        [Description("MPU / MCU")]
        MPU_MCU,
        [Description("PLD")]
        PLD,
        [Description("Mask-ROM")]
        Mask_ROM,
        [Description("eMMC")]
        eMMC,
        [Description("MODULE")]
        Module,
        [Description("NAND Controller")]
        NANDController,
    }

    /// <summary>
    /// Represent function set for user data.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter<FunctionSet>))]
    public enum FunctionSet
    {
        [Description("None")]
        None = 0,
        [Description("Contact Test")]
        ContactTest,
        [Description("Read")]
        Read,
        [Description("Erase")]
        Erase,
        [Description("Blank")]
        Blank,
        [Description("Program")]
        Program,
        [Description("Verify")]
        Verify,
        [Description("Auto")]
        Auto,
        [Description("Auto Boundary")]
        AutoBoundary,
        [Description("FM PGM")]
        FM_PGM,
        /// <summary>
        /// Set well past the counted members, the last of which is FM_PGM at 9, so it stays clear
        /// of them.
        /// </summary>
        [Description("No_Correspond")]
        No_Correspond = 9999,
    }
}
