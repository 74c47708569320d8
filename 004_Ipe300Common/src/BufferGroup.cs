/*
 * Defines eight buffer groups, each with a Description text, and puts a description-based type
 * converter on the enum. General is 0 and the others count up from it, so UFS is 7.
 */
using System.ComponentModel;
using DorreVex;

namespace Ipe300Common
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter<BufferGroup>))]
    public enum BufferGroup
    {
        [Description("General")]
        General = 0,

        [Description("eMMC")]
        eMMC,

        [Description("NAND FLASH")]
        NANDFLASH,

        [Description("MODULE")]
        Module,

        [Description("Generic NAND")]
        GenericNAND,

        [Description("Multi SubBuffer")]
        MultiSubBuffer,

        [Description("PLD")]
        PLD,

        [Description("UFS")]
        UFS,
    }

}
