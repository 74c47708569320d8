/*
 * Parses the 12-byte POF file header into its type string, the byte order used by the later
 * packets, a version and the number of packets POF.startConvert must read.
 */
using System;
using System.Text;

namespace Ipe300Common
{
    class POFHeader
    {
        public string FileType
        { get; set; }

        public ByteOrderEnum ByteOrder
        { get; set; }

        public UInt16 VersionNumber
        { get; set; }

        public long PacketCount
        { get; set; }

        public POFHeader(byte[] data)
        {
            FileType = System.Text.Encoding.Default.GetString(data, 0, 4);
            int byteIndex = 4;
            // Two zero bytes mean least-significant-byte-first packets; any other value selects
            // MSB_to_LSB.
            if ((data[byteIndex++] == 0x0) && (data[byteIndex++] == 0x0))
                ByteOrder = ByteOrderEnum.LSB_to_MSB;
            else
                ByteOrder = ByteOrderEnum.MSB_to_LSB;

            // Version and packet count are decoded least significant byte first whatever ByteOrder
            // says. The count goes through Int32, so a top bit set yields a negative count.
            VersionNumber = (UInt16)(data[byteIndex++] | (data[byteIndex++] << 8));
            PacketCount = (Int32)(data[byteIndex++] | (data[byteIndex++] << 8) | (data[byteIndex++] << 16) | (data[byteIndex++] << 24));
        }
    }
}
