/*
 * Tests whether every byte of an array, or of part of one, equals a given filler value.
 */
namespace Ipe300Common
{
    public class SmartScan
    {
        /// <summary>
        /// An empty array returns true; the loop stops at the first byte that differs.
        /// </summary>
        public static bool checkSkipData(byte[] data, byte skipData)
        {
            bool result = true;

            for (int i = 0; i < data.Length; ++i)
            {
                if (data[i] != skipData)
                {
                    result = false;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Checks indexes startIndex through startIndex + length - 1; a length of 0 returns true,
        /// and a range past the end of the array throws IndexOutOfRangeException once the loop
        /// reaches it.
        /// </summary>
        public static bool checkSkipData(byte[] data, long startIndex, long length, byte skipData)
        {
            bool result = true;

            for (long i = startIndex; i < (startIndex + length); ++i)
            {
                if (data[i] != skipData)
                {
                    result = false;
                    break;
                }
            }
            return result;
        }
    }
}
