/*
 * Decodes the 6-byte head that precedes each POF packet: a 2-byte tag and a 4-byte payload length,
 * in the file's byte order. POF.startConvert then reads Length bytes and stores them in Data.
 */
using System;

namespace Ipe300Common
{
    class PacketHead
    {
        public POFTagEnum Tag
        { get; set; }

        public long Length
        { get; set; }

        public byte[] Data
        { get; set; }

        public PacketHead(byte[] data, ByteOrderEnum byteOrder)
        {
            int byteIndex;

            if (byteOrder == ByteOrderEnum.LSB_to_MSB)
            {
                byteIndex = 0;
                Tag = (POFTagEnum)(data[byteIndex++] | (data[byteIndex++] << 8));
                // The cast through Int32 lets a length with its top bit set come out negative; the
                // caller rejects it. For example, bytes 10 00 00 00 give a length of 16.
                Length = (Int32)(data[byteIndex++] | (data[byteIndex++] << 8) | (data[byteIndex++] << 16) | (data[byteIndex++] << 24));
            }
            else
            {
                byteIndex = 0;
                Tag = (POFTagEnum)((data[byteIndex++] << 8) | data[byteIndex++]);
                Length = (Int32)((data[byteIndex++] << 24) | (data[byteIndex++] << 16) | (data[byteIndex++] << 8) | data[byteIndex++]);
            }
        }
    }
}
