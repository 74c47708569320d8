/*
 * Gives the NAND file layouts implicit values 0, 1 and 2, so Binary is the default.
 */
namespace DorreVex
{
    public enum NANDFileFormat
    {
        Binary,
        HiLoImageSpare,
        CustomNand,
    }
}
