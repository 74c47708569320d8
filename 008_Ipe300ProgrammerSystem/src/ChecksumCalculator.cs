using System;

namespace Ipe300Common
{
    /// <summary>
    /// Byte-sum checksum. The sum runs on until reset; ChecksumLength (in bytes) only decides
    /// how much of it getChecksumStr shows.
    /// </summary>
    public class ChecksumCalculator
    {
        private ulong _checksum = 0;
        private int _checksumLength = 4;

        public ulong Checksum
        {
            get { return _checksum; }
            set { _checksum = value; }
        }

        /// <summary>
        /// Checksum length in bytes, e.g. 4 shows 8 hex digits.
        /// </summary>
        public int ChecksumLength
        {
            get { return _checksumLength; }
            set { _checksumLength = value; }
        }

        /// <summary>
        /// Clears the sum; the checksum length is kept.
        /// </summary>
        public void reset()
        {
            _checksum = 0;
        }

        public void calculateChecksum(byte[] data)
        {
            calculateChecksum(data, 0, data.Length);
        }

        public void calculateChecksum(byte[] data, int offset, int length)
        {
            ulong checksum = _checksum;
            int end = Math.Min(data.Length, offset + length);
            for (int i = offset; i < end; i++)
                checksum += data[i];
            _checksum = checksum;
        }

        /// <summary>
        /// data[0] lies at the address position; only the bytes inside the zone (both ends
        /// included) are added.
        /// </summary>
        public void calculateChecksum(byte[] data, long position, ChecksumZone zone)
        {
            int offset, length;
            if (ZoneRange.get(data.Length, position, zone, out offset, out length))
                calculateChecksum(data, offset, length);
        }

        /// <summary>
        /// Formats the checksum with checksumLength bytes, e.g. 0x12345678 with 2 gives "5678".
        /// </summary>
        public static string getChecksumStr(ulong checksum, int checksumLength)
        {
            return Utility.getChecksumStringbyLength(checksum, checksumLength * 2);
        }
    }

    /// <summary>
    /// The part of a data block that lies inside a checksum zone.
    /// </summary>
    internal static class ZoneRange
    {
        internal static bool get(int dataLength, long position, ChecksumZone zone, out int offset, out int length)
        {
            long start = Math.Max(position, zone.StartAddress);
            long end = Math.Min(position + dataLength - 1, zone.EndAddress);
            offset = (int)(start - position);
            length = (int)(end - start + 1);
            return end >= start;
        }
    }
}
