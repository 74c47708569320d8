/*
 * Holds the labels for NAND file filters. Each Description names the file extensions it covers,
 * and AllFile matches every file.
 */
using System.ComponentModel;

namespace DorreVex
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter<NANDFileFilter>))]
    public enum NANDFileFilter
    {
        [Description("Binary files (*.bin)")]
        BinaryFile = 0,
        [Description("Image files (*.img)")]
        ImageFile = 1,
        [Description("Image & Spare files (*.img & *.spr)")]
        ImageSpareFile = 2,
        [Description("All files (*.*)")]
        AllFile = 3,
    }
}
