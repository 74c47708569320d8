/*
 * Gives a byte value to each measured voltage name; the type is internal.
 */
namespace Ipe300ProgrammerSystem
{
    // Extended ADC voltage results
    enum ResultADC : byte
    {
        V11 = 0x88,
        VIO = 0x44,
        VPP1 = 0x3,
        VPP2 = 0x30,
        VCP = 0xFF,
        VOP = 0xFF,
    }
}
