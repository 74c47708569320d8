/*
 * Rotates a byte or a 16-bit value in place by i bit positions, to the left by default, so bits
 * shifted out of one end come back in at the other.
 */
namespace Ipe300Common
{
    public static class CycleShift
    {
        public static void shift(ref byte value, int i, bool isLeft = true)
        {
            byte a = value;
            if (isLeft)
            {
                // The compound shift cuts the result to 8 bits: for 0x81 rotated left by 1, value
                // becomes 0x02, a becomes 0x01, and the OR gives 0x03.
                value <<= i;
                a >>= (8 - i);
                value |= a;
            }
            else
            {
                value >>= i;
                a <<= (8 - i);
                value |= a;
            }
        }

        public static void shift(ref short value, int i, bool isLeft = true)
        {
            short a = value;
            if (isLeft)
            {
                value = (short)((value & 0xFFFF) << i);
                // Masking with 0xFFFF shifts the unsigned bit pattern, so shifting a negative
                // short right does not pull in sign bits.
                a = (short)((a & 0xFFFF) >> (16 - i));
                value |= a;
            }
            else
            {
                value = (short)((value & 0xFFFF) >> i);
                a = (short)((a & 0xFFFF) << (16 - i));
                value |= a;
            }
        }
    }
}
