using System.Threading;

namespace DorreVex
{
    /// <summary>
    /// Shared helpers of the command layer.
    /// </summary>
    public static class Procedure
    {
        /// <summary>
        /// Blocks the calling thread for the given milliseconds.
        /// </summary>
        public static void Sleep(int milliSecond)
        {
            Thread.Sleep(milliSecond);
        }
    }
}
