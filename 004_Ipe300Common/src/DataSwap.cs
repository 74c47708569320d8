/*
 * Reverses data in place within a byte array: the nibbles of each byte, each byte pair, or each
 * four-byte group, chosen by SwapType. The second overload swaps only units whose start address
 * (bufferAddr plus offset) lies within the zone's StartAddress to EndAddress, inclusive. An
 * undefined type is logged through ErrorManager and leaves the data unchanged.
 */
using System;

namespace Ipe300Common
{
    public class DataSwap
    {
        public static void convert(byte[] data, SwapType swapType)
        {
            long length = data.Length;

            switch (swapType)
            {
                case SwapType.None:
                    //データスワップ無し
                    break;

                case SwapType.Nibble:
                    //ニブルループでデータスワップ
                    for (long i = 0; i < length; i++)
                    {
                        // For 0xA5, first is 0x0A and second truncates to 0x50. Their sum is 0x5A;
                        // adding is exact because the two halves share no bits.
                        byte first = (byte)(data[i] >> 4);
                        byte second = (byte)(data[i] << 4);
                        data[i] = (byte)(second + first);
                    }
                    break;

                case SwapType.Byte:
                    //バイトループでデータスワップ
                    if (length % 2 != 0) length--;
                    for (long i = 0; i < length; i += 2)
                    {
                        byte tempData = data[i];
                        data[i] = data[i + 1];
                        data[i + 1] = tempData;
                    }
                    break;

                case SwapType.DWord:
                    //DWordループでデータスワップ
                    if (length % 4 != 0) length = length - (length % 4);
                    for (long i = 0; i < length; i += 4)
                    {
                        byte d0 = data[i];
                        byte d1 = data[i + 1];
                        byte d2 = data[i + 2];
                        byte d3 = data[i + 3];
                        data[i] = d3;
                        data[i + 1] = d2;
                        data[i + 2] = d1;
                        data[i + 3] = d0;
                    }
                    break;

                default:
                    ErrorManager.write("Swap Type not defined!");
                    break;
            }
        }

        /// <summary>
        /// Same swaps as the overload above, but only for units whose absolute start address falls
        /// in swapZone. Here bufferAddr is the address of data[0].
        /// </summary>
        public static void convert(byte[] data, long bufferAddr, SwapType swapType, ChecksumZone swapZone)
        {
            long length = data.Length;
            // Returns early when the zone lies entirely outside the buffer. bufferAddr +
            // data.Length is one past the last byte, so a zone starting exactly there passes this
            // check, and every unit is then skipped.
            if (swapZone.EndAddress < bufferAddr) return;
            if (swapZone.StartAddress > (bufferAddr + data.Length)) return;

            switch (swapType)
            {
                case SwapType.None:
                    //データスワップ無し
                    break;

                case SwapType.Nibble:
                    //ニブルループでデータスワップ
                    for (long i = 0; i < length; i++)
                    {
                        // Bytes outside the zone are skipped individually.
                        if (bufferAddr + i < swapZone.StartAddress) continue;
                        if ((bufferAddr + i) > swapZone.EndAddress) continue;
                        byte first = (byte)(data[i] >> 4);
                        byte second = (byte)(data[i] << 4);
                        data[i] = (byte)(second + first);

                    }
                    break;

                case SwapType.Byte:
                    //バイトループでデータスワップ
                    if (length % 2 != 0) length--;
                    for (long i = 0; i < length; i += 2)
                    {
                        // Only a pair's first address is tested. With bufferAddr 0x100 and
                        // EndAddress 0x100, the pair at 0x100 is swapped, including the byte at
                        // 0x101.
                        if ((bufferAddr + i) < swapZone.StartAddress) continue;
                        if ((bufferAddr + i) > swapZone.EndAddress) continue;
                        byte tempData = data[i];
                        data[i] = data[i + 1];
                        data[i + 1] = tempData;
                    }
                    break;

                case SwapType.DWord:
                    //DWordループでデータスワップ
                    if (length % 4 != 0) length = length - (length % 4);
                    for (long i = 0; i < length; i += 4)
                    {
                        // Only the first address of each four-byte group is tested, so a group
                        // starting at EndAddress still swaps all four bytes.
                        if (bufferAddr + i < swapZone.StartAddress) continue;
                        if ((bufferAddr + i) > swapZone.EndAddress) continue;
                        byte d0 = data[i];
                        byte d1 = data[i + 1];
                        byte d2 = data[i + 2];
                        byte d3 = data[i + 3];
                        data[i] = d3;
                        data[i + 1] = d2;
                        data[i + 2] = d1;
                        data[i + 3] = d0;

                    }
                    break;

                default:
                    ErrorManager.write("Swap Type not defined!");
                    break;
            }
        }
    }
}
