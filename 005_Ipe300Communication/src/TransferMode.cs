/*
 * Names the two directions a transfer can take, as int codes.
 */
namespace Ipe300Communication
{
        public enum TransferMode : int
        {
            Upload = 0,
            Download = 1
        };
}
