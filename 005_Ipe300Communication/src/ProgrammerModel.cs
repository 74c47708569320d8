/*
 * Programmer models by int code; only one model is defined, with code 0x00.
 */
namespace Ipe300Communication
{
    public enum ProgrammerModel : int
    {
        ALL_300G = 0x00
    };
}
