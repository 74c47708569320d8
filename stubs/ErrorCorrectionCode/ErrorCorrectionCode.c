/*
 * Stand-in for ErrorCorrectionCode.dll, the maker's native NAND ECC library that
 * NANDBinaryReassemble (007_CynoDex) calls through DllImport. The original is not to be had.
 *
 * Hamming_LinuxMDT and Hamming_Samsung compute real 1-bit-correcting Hamming codes (3 bytes).
 * Ambarella_518_BCH6 and Ambarella_531_BCH8 compute plain binary BCH codes over GF(2^13)
 * (primitive polynomial x^13+x^4+x^3+x+1) correcting 6 and 8 bit errors: the 78 or 104 parity
 * bits of the data, most significant bit first, in 10 or 13 bytes (the last 2 bits of the 10
 * bytes are 0). The maker's bit order and any masking for erased pages are not known.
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

/* GF(2^13) with x^13+x^4+x^3+x+1; a binary BCH code of n = 8191 bits. */
#define BCH_M 13
#define BCH_N 8191
#define BCH_POLY 0x201B
#define BCH_MAX_PARITY (BCH_M * 8)

static uint16_t gf_exp[2 * BCH_N];
static uint16_t gf_log[BCH_N + 1];

static void gf_init(void)
{
    int i, x = 1;
    if (gf_exp[0] != 0)
        return;
    for (i = 0; i < BCH_N; i++)
    {
        gf_exp[i] = gf_exp[i + BCH_N] = (uint16_t)x;
        gf_log[x] = (uint16_t)i;
        x <<= 1;
        if (x & (1 << BCH_M))
            x ^= BCH_POLY;
    }
}

static uint16_t gf_mul(uint16_t a, uint16_t b)
{
    if (a == 0 || b == 0)
        return 0;
    return gf_exp[gf_log[a] + gf_log[b]];
}

/* The generator polynomial of a t-error-correcting code: the product of the minimal polynomials
 * of alpha^1, alpha^3, .., alpha^(2t-1), each taken once. gen[i] is the coefficient of x^i;
 * returns the degree. */
static int bch_generator(int t, uint8_t *gen)
{
    uint8_t used[BCH_N];
    int deg = 0, i, j, k;
    gf_init();
    for (i = 0; i < BCH_N; i++)
        used[i] = 0;
    gen[0] = 1;
    for (j = 1; j < 2 * t; j += 2)
    {
        uint16_t mp[BCH_M + 1];
        int mdeg = 0, r = j;
        if (used[j])
            continue;
        /* minimal polynomial over the cyclotomic coset of j */
        mp[0] = 1;
        do
        {
            uint16_t root = gf_exp[r];
            used[r] = 1;
            mp[mdeg + 1] = 0;
            for (k = mdeg + 1; k > 0; k--)
                mp[k] = mp[k - 1] ^ gf_mul(mp[k], root);
            mp[0] = gf_mul(mp[0], root);
            mdeg++;
            r = (r * 2) % BCH_N;
        } while (r != j);
        /* gen *= mp (its coefficients are 0 or 1) */
        for (i = deg + mdeg; i >= 0; i--)
        {
            uint8_t c = 0;
            for (k = 0; k <= mdeg; k++)
                if (i - k >= 0 && i - k <= deg && mp[k])
                    c ^= gen[i - k];
            gen[i] = c;
        }
        deg += mdeg;
    }
    return deg;
}

/* Parity of len data bytes (most significant bit first): the remainder of data(x) * x^deg
 * divided by the generator, packed most significant bit first into ecc_code. */
static void bch_encode(int t, const uint8_t *dat, int len, uint8_t *ecc_code, int ecc_len)
{
    uint8_t gen[BCH_MAX_PARITY + 1];
    uint8_t rem[BCH_MAX_PARITY];
    int deg = bch_generator(t, gen);
    int i, b, k;
    for (k = 0; k < deg; k++)
        rem[k] = 0;
    for (i = 0; i < len; i++)
    {
        for (b = 7; b >= 0; b--)
        {
            uint8_t feedback = (uint8_t)(((dat[i] >> b) & 1) ^ rem[deg - 1]);
            for (k = deg - 1; k > 0; k--)
                rem[k] = rem[k - 1] ^ (feedback & gen[k]);
            rem[0] = feedback & gen[0];
        }
    }
    for (i = 0; i < ecc_len; i++)
        ecc_code[i] = 0;
    for (k = 0; k < deg && k / 8 < ecc_len; k++)
        if (rem[deg - 1 - k])
            ecc_code[k / 8] |= (uint8_t)(0x80 >> (k % 8));
}

/* BCH6 over 512 data + 6 spare bytes: 78 parity bits in 10 bytes. */
EXPORT void Ambarella_518_BCH6(uint8_t *dat, uint8_t *ecc_code)
{
    bch_encode(6, dat, 518, ecc_code, 10);
}

/* BCH8 over 512 data + 19 spare bytes: 104 parity bits in 13 bytes. */
EXPORT void Ambarella_531_BCH8(uint8_t *dat, uint8_t *ecc_code)
{
    bch_encode(8, dat, 531, ecc_code, 13);
}
