// Stand-in for the per-project workflow assembly (see StandInWorkFlow.cs): the workflow types of
// the two sample program drivers in samples/300G2Drivers, each named after its project as
// WorkflowManager.importDriver looks them up, and the project's own bin items.
using Ipe300DriverLibrary;

namespace Ipe300WorkFlow
{
    /// <summary>
    /// Bin items of the project beside the built-in ones; the stand-in has none of its own.
    /// </summary>
    public enum BuiltInBinItemCustom
    {
    }

    /// <summary>
    /// STANDIN@SPI128K.300G: a 128 KByte binary-buffer device.
    /// </summary>
    public class STANDINSPI128K : StandInWorkFlow
    {
        public STANDINSPI128K(DriverLibrary driverLibrary)
            : base(driverLibrary)
        {
        }
    }

    /// <summary>
    /// STANDIN@NAND2M.300G: a NAND device of 16 blocks of 64 pages of 2048 + 64 bytes.
    /// </summary>
    public class STANDINNAND2M : StandInWorkFlow
    {
        public STANDINNAND2M(DriverLibrary driverLibrary)
            : base(driverLibrary)
        {
        }
    }
}
