/*
 * Keeps a running CRC16 and CRC32 over byte blocks, taking a whole block, a prefix, an offset
 * range or only the part inside an address zone. The other overloads hand their range to the
 * offset and length version, which steps both registers byte by byte through two static lookup
 * tables. Blocks fed in order therefore give the CRC of their concatenation until reset.
 */
using System;

namespace Ipe300Common
{
    /// <summary>
    /// Running CRC16 (CRC-16/ARC: polynomial 0x8005 reflected, initial value 0) and CRC32
    /// (IEEE 802.3: polynomial 0x04C11DB7 reflected, initial and final value 0xFFFFFFFF) over
    /// every block given until reset.
    /// </summary>
    public class CRCCalculator
    {
        private static readonly ushort[] _crc16Table = createCRC16Table();
        private static readonly uint[] _crc32Table = createCRC32Table();

        private ushort _crc16 = 0;
        /// <summary>
        /// Holds the CRC32 before its final inversion, so 0xFFFFFFFF here makes CRC32 read 0 before
        /// any data.
        /// </summary>
        private uint _crc32Register = 0xFFFFFFFF;

        public ushort CRC16
        {
            get { return _crc16; }
            set { _crc16 = value; }
        }

        public uint CRC32
        {
            get { return ~_crc32Register; }
            // Stores the inverse so that a value read from CRC32 can be set back and the run
            // continued from it.
            set { _crc32Register = ~value; }
        }

        public void reset()
        {
            _crc16 = 0;
            _crc32Register = 0xFFFFFFFF;
        }

        public void calculateCRC(byte[] data)
        {
            calculateCRC(data, 0L, (long)data.Length);
        }

        /// <summary>
        /// Takes at most maxLength bytes from the start of the block.
        /// </summary>
        public void calculateCRC(byte[] data, int maxLength)
        {
            calculateCRC(data, 0L, (long)Math.Min(data.Length, maxLength));
        }

        public void calculateCRC(byte[] data, long offset, long length)
        {
            ushort crc16 = _crc16;
            uint crc32 = _crc32Register;
            // Clamps to the array end, e.g. 10 bytes with offset 8 and length 5 take bytes 8 and
            // 9; an offset at or past the end leaves both registers as they were.
            long end = Math.Min(data.LongLength, offset + length);
            for (long i = offset; i < end; i++)
            {
                byte value = data[i];
                crc16 = (ushort)((crc16 >> 8) ^ _crc16Table[(crc16 ^ value) & 0xFF]);
                crc32 = (crc32 >> 8) ^ _crc32Table[(crc32 ^ value) & 0xFF];
            }
            _crc16 = crc16;
            _crc32Register = crc32;
        }

        /// <summary>
        /// data[0] lies at the address position; only the bytes inside the zone are taken.
        /// </summary>
        public void calculateCRC(byte[] data, long position, ChecksumZone zone)
        {
            calculateCRC(data, position, zone, int.MaxValue);
        }

        public void calculateCRC(byte[] data, long position, ChecksumZone zone, int maxLength)
        {
            int offset, length;
            // ZoneRange clips the block to the zone, e.g. 0x100 bytes at 0x1000 with a zone 0x1080
            // to 0x2000 give offset 0x80 and length 0x80; with no overlap nothing is updated.
            if (ZoneRange.get(Math.Min(data.Length, maxLength), position, zone, out offset, out length))
                calculateCRC(data, (long)offset, (long)length);
        }

        private static ushort[] createCRC16Table()
        {
            ushort[] table = new ushort[256];
            for (int i = 0; i < 256; i++)
            {
                ushort value = (ushort)i;
                for (int bit = 0; bit < 8; bit++)
                    value = (ushort)((value & 1) != 0 ? (value >> 1) ^ 0xA001 : value >> 1);
                table[i] = value;
            }
            return table;
        }

        private static uint[] createCRC32Table()
        {
            uint[] table = new uint[256];
            for (uint i = 0; i < 256; i++)
            {
                uint value = i;
                for (int bit = 0; bit < 8; bit++)
                    value = (value & 1) != 0 ? (value >> 1) ^ 0xEDB88320 : value >> 1;
                table[i] = value;
            }
            return table;
        }
    }
}
