/*
 * Stand-in for ErrorCorrectionCode.dll, the maker's native NAND ECC library that
 * NANDBinaryReassemble (007_CynoDex) calls through DllImport. The original is not to be had.
 *
 * Hamming_LinuxMDT and Hamming_Samsung compute real 1-bit-correcting Hamming codes (3 bytes).
 * Ambarella_518_BCH6 and Ambarella_531_BCH8 are plain stand-ins: a BCH encoder would outgrow its
 * callers, so they write the code of an erased page (all 0xFF).
 *
 * Parity names: for a data block, the line parity of index bit k is the XOR of the bytes whose
 * index has bit k clear (even) or set (odd); the column parities are the parities of the XOR of
 * all bytes taken over the bit masks 0x55/0xAA (bit 0), 0x33/0xCC (bit 1) and 0x0F/0xF0 (bit 2).
 * Every parity bit is stored inverted, so an erased (all 0xFF) block gives FF FF FF.
 */
#include <stdint.h>

#ifdef _WIN32
#define EXPORT __declspec(dllexport)
#else
#define EXPORT __attribute__((visibility("default")))
#endif

/* 1 when x has an even number of set bits (inverted parity). */
static int invparity(unsigned int x)
{
    x ^= x >> 16;
    x ^= x >> 8;
    x ^= x >> 4;
    x ^= x >> 2;
    x ^= x >> 1;
    return (~x) & 1;
}

/* Line parities of a block of 2^bits bytes: even[k] and odd[k] for index bit k, plus the XOR
 * of all bytes. */
static void line_parity(const uint8_t *dat, int bits, uint8_t *even, uint8_t *odd, uint8_t *all)
{
    int len = 1 << bits;
    int i, k;
    *all = 0;
    for (k = 0; k < bits; k++)
        even[k] = odd[k] = 0;
    for (i = 0; i < len; i++)
    {
        *all ^= dat[i];
        for (k = 0; k < bits; k++)
        {
            if (i & (1 << k))
                odd[k] ^= dat[i];
            else
                even[k] ^= dat[i];
        }
    }
}

/*
 * Linux MTD software ECC (nand_ecc.c) over 256 bytes:
 *   code[0] = LP7..LP0 (bit n: LP(n), LP(2k) even / LP(2k+1) odd for index bit k, k = 0..3)
 *   code[1] = LP15..LP8 (index bits 4..7)
 *   code[2] = CP5 CP4 CP3 CP2 CP1 CP0 1 1 (masks F0, 0F, CC, 33, AA, 55)
 */
EXPORT void Hamming_LinuxMDT(uint8_t *dat, uint8_t *ecc_code)
{
    uint8_t even[8], odd[8], all;
    int k;
    line_parity(dat, 8, even, odd, &all);
    ecc_code[0] = ecc_code[1] = 0;
    for (k = 0; k < 8; k++)
    {
        int byte = k / 4;
        int shift = (k % 4) * 2;
        ecc_code[byte] |= (uint8_t)(invparity(even[k]) << shift);
        ecc_code[byte] |= (uint8_t)(invparity(odd[k]) << (shift + 1));
    }
    ecc_code[2] = (uint8_t)((invparity(all & 0xF0) << 7) | (invparity(all & 0x0F) << 6) |
                            (invparity(all & 0xCC) << 5) | (invparity(all & 0x33) << 4) |
                            (invparity(all & 0xAA) << 3) | (invparity(all & 0x55) << 2) | 0x03);
}

/*
 * Samsung 512-byte ECC (24 bits): with P8/P8' the odd/even line parity of index bit 0 up to
 * P2048/P2048' for index bit 8, and P1/P1', P2/P2', P4/P4' the column parities:
 *   ecc[0] = P64  P64'  P32  P32'  P16  P16'  P8    P8'
 *   ecc[1] = P1024 P1024' P512 P512' P256 P256' P128 P128'
 *   ecc[2] = P4   P4'   P2   P2'   P1   P1'   P2048 P2048'
 */
EXPORT void Hamming_Samsung(uint8_t *dat, uint8_t *ecc_code)
{
    uint8_t even[9], odd[9], all;
    int k;
    line_parity(dat, 9, even, odd, &all);
    ecc_code[0] = ecc_code[1] = 0;
    for (k = 0; k < 8; k++)
    {
        int byte = k / 4;
        int shift = (k % 4) * 2;
        ecc_code[byte] |= (uint8_t)(invparity(even[k]) << shift);
        ecc_code[byte] |= (uint8_t)(invparity(odd[k]) << (shift + 1));
    }
    ecc_code[2] = (uint8_t)((invparity(all & 0xF0) << 7) | (invparity(all & 0x0F) << 6) |
                            (invparity(all & 0xCC) << 5) | (invparity(all & 0x33) << 4) |
                            (invparity(all & 0xAA) << 3) | (invparity(all & 0x55) << 2) |
                            (invparity(odd[8]) << 1) | invparity(even[8]));
}

/* BCH6 over 512 data + 6 spare bytes: stand-in, 10 code bytes of an erased page. */
EXPORT void Ambarella_518_BCH6(uint8_t *dat, uint8_t *ecc_code)
{
    int i;
    (void)dat;
    for (i = 0; i < 10; i++)
        ecc_code[i] = 0xFF;
}

/* BCH8 over 512 data + 19 spare bytes: stand-in, 13 code bytes of an erased page. */
EXPORT void Ambarella_531_BCH8(uint8_t *dat, uint8_t *ecc_code)
{
    int i;
    (void)dat;
    for (i = 0; i < 13; i++)
        ecc_code[i] = 0xFF;
}
