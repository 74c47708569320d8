/*
 * Computes integrity values over files or byte buffers: a plain byte-sum checksum and a 16-bit
 * CRC. The CRC overloads narrow down from a file path, a byte list or an array to one core loop.
 * That loop feeds the data two bytes at a time into CRC16_D16, which advances the CRC by a full
 * 16-bit word per call.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Security.Cryptography;
using System.IO;

namespace Ipe300Common
{
    public class PatternCalculator
    {
        /// <summary>
        /// Adds every byte of the file as an unsigned value, reading 1 MiB at a time until Read
        /// returns 0. For example, bytes 0x01 and 0xFF sum to 256, and an empty file gives 0.
        /// </summary>
        public static ulong Checksum(string File)
        {
            //define buffer size = 1M
            int Buffersize = 1 << 20;
            byte[] Buffer = new byte[Buffersize];

            //Declare Checksum
            UInt64 checksum = 0;

            //reader character
            FileStream fs = new FileStream(File, FileMode.Open, FileAccess.Read);

            //declare retun characters number
            int read = 0;
            Int64 Count = 0;
            //calculate the checksum
            do
            {
                read = fs.Read(Buffer, 0, Buffer.Length);

                Count += read;

                //calculate the chechsum
                for (Int64 i = 0; i < read; i++)
                {
                    checksum += Buffer[i];
                }

            } while (read != 0);

            fs.Close();

            return checksum;
        }

        /// <summary>
        /// Loads the whole file into one buffer sized from FileInfo.Length and takes its CRC
        /// starting from 0. A file with an odd byte count makes the core overload throw.
        /// </summary>
        public static UInt16 CRC16(string File)
        {
            UInt16 CRC;
            FileStream hReaderFileStream = new FileStream(File, FileMode.Open, FileAccess.Read);

            BinaryReader hReader = new BinaryReader(hReaderFileStream);

            FileInfo hInfo = new FileInfo(File);

            byte[] hWorkbuff = new byte[hInfo.Length];

            hReader.Read(hWorkbuff, 0, (int)hInfo.Length);

            CRC = CRC16(hWorkbuff);

            hReader.Close();

            return CRC;
        }

        /// <summary>
        /// Copies the list to an array and uses the array overload, so the result is the same as
        /// for the same bytes in an array.
        /// </summary>
        public static UInt16 CRC16(List<byte> hpWorkbuff)
        {
            byte[] hWorkbuff = hpWorkbuff.ToArray();

            UInt16 CRC = CRC16(hWorkbuff);

            return CRC;
        }

        /// <summary>
        /// Starts the CRC at 0 and covers the whole array.
        /// </summary>
        public static UInt16 CRC16(byte[] hpWorkbuff)
        {
            UInt16 CRC = CRC16((UInt16)0, hpWorkbuff, hpWorkbuff.Length);
            return CRC;
        }

        /// <summary>
        /// Takes an incoming CRC so a computation can be chained across buffers. Each pair of bytes
        /// forms one little-endian word, so bytes 0x34, 0x12 give 0x1234. An odd count throws
        /// before any work is done.
        /// </summary>
        public static UInt16 CRC16(UInt16 CRC, byte[] hpWorkbuff, int count)
        {
            if (count % 2 == 1)
            {
                throw new Exception("Buffer length is not even");
            }
            for (int i = 0; i < count; i += 2)
            {
                UInt16 cData = (UInt16)(hpWorkbuff[i] + (hpWorkbuff[i + 1] << 8));


                CRC = CRC16_D16(CRC, cData);

            }
            return CRC;
        }

        /*=============================================================

          Calculate the CRC16 code.

        ==============================================================*/
        public static UInt16 CRC16_D16(UInt16 CRC, UInt16 DATA)
        {

            UInt16[] crc_data = new UInt16[16];
            UInt16[] crc_in = new UInt16[16];

            UInt16[] crc_out = new UInt16[16];

            UInt16 i;
            UInt16 result = 0;
            for (i = 0; i < 16; i++)
            {
                crc_data[i] = (UInt16)((DATA >> i) & 1);
                crc_in[i] = (UInt16)((CRC >> i) & 1);
            }

            crc_out[0] = (UInt16)(crc_data[12] ^ crc_data[11] ^ crc_data[8] ^ crc_data[4] ^ crc_data[0] ^ crc_in[0] ^ crc_in[4] ^ crc_in[8] ^ crc_in[11] ^ crc_in[12]);
            crc_out[1] = (UInt16)(crc_data[13] ^ crc_data[12] ^ crc_data[9] ^ crc_data[5] ^ crc_data[1] ^ crc_in[1] ^ crc_in[5] ^ crc_in[9] ^ crc_in[12] ^ crc_in[13]);
            crc_out[2] = (UInt16)(crc_data[14] ^ crc_data[13] ^ crc_data[10] ^ crc_data[6] ^ crc_data[2] ^ crc_in[2] ^ crc_in[6] ^ crc_in[10] ^ crc_in[13] ^ crc_in[14]);
            crc_out[3] = (UInt16)(crc_data[15] ^ crc_data[14] ^ crc_data[11] ^ crc_data[7] ^ crc_data[3] ^ crc_in[3] ^ crc_in[7] ^ crc_in[11] ^ crc_in[14] ^ crc_in[15]);

            crc_out[4] = (UInt16)(crc_data[15] ^ crc_data[12] ^ crc_data[8] ^ crc_data[4] ^ crc_in[4] ^ crc_in[8] ^ crc_in[12] ^ crc_in[15]);
            crc_out[5] = (UInt16)(crc_data[13] ^ crc_data[12] ^ crc_data[11] ^ crc_data[9] ^ crc_data[8] ^ crc_data[5] ^ crc_data[4] ^ crc_data[0] ^ crc_in[0] ^ crc_in[4] ^ crc_in[5] ^ crc_in[8] ^ crc_in[9] ^ crc_in[11] ^ crc_in[12] ^ crc_in[13]);
            crc_out[6] = (UInt16)(crc_data[14] ^ crc_data[13] ^ crc_data[12] ^ crc_data[10] ^ crc_data[9] ^ crc_data[6] ^ crc_data[5] ^ crc_data[1] ^ crc_in[1] ^ crc_in[5] ^ crc_in[6] ^ crc_in[9] ^ crc_in[10] ^ crc_in[12] ^ crc_in[13] ^ crc_in[14]);
            crc_out[7] = (UInt16)(crc_data[15] ^ crc_data[14] ^ crc_data[13] ^ crc_data[11] ^ crc_data[10] ^ crc_data[7] ^ crc_data[6] ^ crc_data[2] ^ crc_in[2] ^ crc_in[6] ^ crc_in[7] ^ crc_in[10] ^ crc_in[11] ^ crc_in[13] ^ crc_in[14] ^ crc_in[15]);
            crc_out[8] = (UInt16)(crc_data[15] ^ crc_data[14] ^ crc_data[12] ^ crc_data[11] ^ crc_data[8] ^ crc_data[7] ^ crc_data[3] ^ crc_in[3] ^ crc_in[7] ^ crc_in[8] ^ crc_in[11] ^ crc_in[12] ^ crc_in[14] ^ crc_in[15]);
            crc_out[9] = (UInt16)(crc_data[15] ^ crc_data[13] ^ crc_data[12] ^ crc_data[9] ^ crc_data[8] ^ crc_data[4] ^ crc_in[4] ^ crc_in[8] ^ crc_in[9] ^ crc_in[12] ^ crc_in[13] ^ crc_in[15]);
            crc_out[10] = (UInt16)(crc_data[14] ^ crc_data[13] ^ crc_data[10] ^ crc_data[9] ^ crc_data[5] ^ crc_in[5] ^ crc_in[9] ^ crc_in[10] ^ crc_in[13] ^ crc_in[14]);
            crc_out[11] = (UInt16)(crc_data[15] ^ crc_data[14] ^ crc_data[11] ^ crc_data[10] ^ crc_data[6] ^ crc_in[6] ^ crc_in[10] ^ crc_in[11] ^ crc_in[14] ^ crc_in[15]);
            crc_out[12] = (UInt16)(crc_data[15] ^ crc_data[8] ^ crc_data[7] ^ crc_data[4] ^ crc_data[0] ^ crc_in[0] ^ crc_in[4] ^ crc_in[7] ^ crc_in[8] ^ crc_in[15]);
            crc_out[13] = (UInt16)(crc_data[9] ^ crc_data[8] ^ crc_data[5] ^ crc_data[1] ^ crc_in[1] ^ crc_in[5] ^ crc_in[8] ^ crc_in[9]);
            crc_out[14] = (UInt16)(crc_data[10] ^ crc_data[9] ^ crc_data[6] ^ crc_data[2] ^ crc_in[2] ^ crc_in[6] ^ crc_in[9] ^ crc_in[10]);
            crc_out[15] = (UInt16)(crc_data[11] ^ crc_data[10] ^ crc_data[7] ^ crc_data[3] ^ crc_in[3] ^ crc_in[7] ^ crc_in[10] ^ crc_in[11]);

            // Each output bit is 0 or 1 at index 0, so it is shifted to its own position before
            // the OR joins them into one word.
            for (i = 0; i < 16; i++)
                crc_out[i] = (UInt16)(crc_out[i] << i);

            result = (UInt16)(crc_out[15] | crc_out[14] | crc_out[13] | crc_out[12]
                | crc_out[11] | crc_out[10] | crc_out[9] | crc_out[8]
                | crc_out[7] | crc_out[6] | crc_out[5] | crc_out[4]
                | crc_out[3] | crc_out[2] | crc_out[1] | crc_out[0]);

            return result;
        }

    }
}
