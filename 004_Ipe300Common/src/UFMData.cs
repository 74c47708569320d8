/*
 * Parses a UFM data packet payload using the same 12-byte header layout as
 * LogicalAddressAndData32: start address, width, bit count and flags. The remaining bytes go into
 * pdata. POF.startConvert uses only pdata, appending it at the current output position.
 */
using System;

namespace Ipe300Common
{
    class UFMData
    {
        public UInt64 StartAddress
        { get; set; }

        public UInt16 RepresentationWdith
        { get; set; }

        public UInt64 BitCount
        { get; set; }

        public UInt16 Flags
        { get; set; }

        public byte[] pdata
        { get; set; }

        /// <summary>
        /// A payload shorter than 12 bytes throws an index exception, which POF.startConvert
        /// catches.
        /// </summary>
        public UFMData(byte[] data, ByteOrderEnum byteOrder)
        {
            int byteIndex;

            if (byteOrder == ByteOrderEnum.LSB_to_MSB)
            {
                byteIndex = 0;
                StartAddress = (UInt64)(data[byteIndex++] | (data[byteIndex++] << 8) | (data[byteIndex++] << 16) | (data[byteIndex++] << 24));
                RepresentationWdith = (UInt16)(data[byteIndex++] | (data[byteIndex++] << 8));
                BitCount = (UInt64)(data[byteIndex++] | (data[byteIndex++] << 8) | (data[byteIndex++] << 16) | (data[byteIndex++] << 24));
                Flags = (UInt16)(data[byteIndex++] | (data[byteIndex++] << 8));
                pdata = new byte[data.Length - byteIndex];
                Array.Copy(data, byteIndex, pdata, 0, pdata.Length);
            }
            else
            {
                byteIndex = 0;
                // Big-endian order puts the first byte highest. For example, bytes 00 00 00 20
                // give StartAddress 32.
                StartAddress = (UInt64)((data[byteIndex++] << 24) | (data[byteIndex++] << 16) | (data[byteIndex++] << 8) | data[byteIndex++]);
                RepresentationWdith = (UInt16)((data[byteIndex++] << 8) | data[byteIndex++]);
                BitCount = (UInt64)((data[byteIndex++] << 24) | (data[byteIndex++] << 16) | (data[byteIndex++] << 8) | data[byteIndex++]);
                Flags = (UInt16)((data[byteIndex++] << 8) | data[byteIndex++]);
                // pdata holds every byte after the header and is empty when the payload is exactly
                // 12 bytes.
                pdata = new byte[data.Length - byteIndex];
                Array.Copy(data, byteIndex, pdata, 0, pdata.Length);
            }
        }
    }
}
