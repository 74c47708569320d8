/*
 * Computes check codes for user data on a worker thread. Each public start call resets the
 * inherited state, then passes its arguments as an object array to a background thread and returns
 * at once. The thread signals OnCalculcateBegin, OnCalculateProcessChanged and OnCalculateFinish,
 * and leaves its outcome in CalculatedResult. calculateChecksum copies the source into the
 * destination in 1 MiB blocks up to the buffer length and pads any shortfall with the unused byte
 * value. calculateChecksumSwap rereads the destination instead, can swap bytes in place, can limit
 * the sums to checksum zones, and also hashes the original source file.
 */
using System;
using System.IO;
using System.Threading;
using Ipe300Common;
using DorreVex;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace CynoDex
{
    /// <summary>
    /// Both variants run on their own thread. They write to the same inherited calculators,
    /// CancelCalculate flag and result fields, and the public start overloads pick which one runs.
    /// </summary>
    public class GeneralCalculateCheckCode : CalculateCheckCode
    {
        /// <summary>
        /// Clears the inherited state, starts calculateChecksum on a background thread and returns
        /// without waiting. The caller learns of completion through OnCalculateFinish and reads
        /// CalculatedResult then. The order of the array elements must match the casts at the top
        /// of calculateChecksum.
        /// </summary>
        public void startCalculateChecksum(UserDataConvertInfo convertInfo, BufferInfo bufferInfo)
        {
            initialize();
            resetCalculator();

            Thread thre = new Thread(calculateChecksum);
            thre.Name = "Calculate Checksum Thread";
            thre.IsBackground = true;
            thre.Start(new object[] { convertInfo, bufferInfo });
        }

        /// <summary>
        /// Walks the source in chunks, feeding each chunk to the inherited ChecksumCalculator and
        /// CRCCalculator and writing it to the destination. A second loop then pads the destination
        /// with UnusedByteValue until exactly LengthInByte bytes have been summed and written. The
        /// finally block always closes the streams and raises OnCalculateFinish, even after an
        /// exception.
        /// </summary>
        private void calculateChecksum(object convertArg)
        {
            object[] pars = (object[])convertArg;
            UserDataConvertInfo convertInfo = (UserDataConvertInfo)pars[0];
            BufferInfo bufferInfo = (BufferInfo)pars[1];
            // 1048576 bytes is 1 MiB, the largest chunk read or padded per iteration when the
            // buffer is bigger than that.
            int blockSize = 1048576;
            int readLength = 0;

            long readByteTotalLength = 0;   // read data total length

            byte[] readBuffer = null;

            OnCalculcateBegin();

            FileStream srcFileStream = null;
            FileStream dstFileStream = null;

            try
            {
                // A missing or locked source file raises an IOException, which is reported as
                // SourceFileNotExist below.
                srcFileStream = new FileStream(convertInfo.SourcePath, FileMode.Open, FileAccess.Read);

                // When source and destination are the same path, no destination stream is opened.
                // Nothing is written, and the padding loop exits at once, so the check codes then
                // cover only the bytes actually read from the file.
                if (convertInfo.SourcePath != convertInfo.DestinationPath)
                    dstFileStream = new FileStream(convertInfo.DestinationPath, FileMode.Create, FileAccess.Write);

                while (!CancelCalculate)
                {
                    long remainingLength = 0;
                    // The remainder is measured against the shorter of the file and the buffer.
                    // For a 5 MiB file and a 3 MiB buffer, the loop reads three 1 MiB chunks and
                    // stops at LengthInByte, so the rest of the file is never read.
                    if (srcFileStream.Length > (long)bufferInfo.LengthInByte)
		                remainingLength = (long)bufferInfo.LengthInByte - readByteTotalLength;
	                else 
		                remainingLength = srcFileStream.Length - readByteTotalLength;

                    // A buffer larger than 1 MiB is read in chunks of at most 1 MiB. A smaller
                    // buffer is read in one go, or only what remains of the file. Once the
                    // remainder reaches zero the array is empty, Read returns 0 and the loop ends.
                    if ((ulong)blockSize < bufferInfo.LengthInByte)
                    {
                        if (remainingLength >= blockSize)
                        {
	                        readBuffer = new byte[blockSize];
                        }
                        else
                        {
	                        readBuffer = new byte[remainingLength];
                        }
                    }
                    else
                    {
                        if (remainingLength >= (long)bufferInfo.LengthInByte)
                        {
	                        readBuffer = new byte[bufferInfo.LengthInByte];
                        }
                        else
                        {
	                        readBuffer = new byte[remainingLength];
                        }
                    }

                    // A 3 MiB buffer with a 2.5 MiB file reads 1 MiB, 1 MiB and 0.5 MiB. The
                    // fourth pass gets an empty array, so readLength is 0 and the loop breaks.
                    readLength = srcFileStream.Read(readBuffer, 0, readBuffer.Length);

                    readByteTotalLength += readLength;

                    // The whole array is summed, and its size always equals the amount requested
                    // from Read.
                    ChecksumCalculator.calculateChecksum(readBuffer);
                    CRCCalculator.calculateCRC(readBuffer);

                    if (dstFileStream != null)
                        dstFileStream.Write(readBuffer, 0, readBuffer.Length);

                    // The percentage is taken against LengthInByte, not the file length. A short
                    // source therefore stops below 100 here, and the padding loop carries it the
                    // rest of the way.
                    int percent = (int)((readByteTotalLength * 100) / (long)bufferInfo.LengthInByte);
                    OnCalculateProcessChanged(percent);

                    // if readLength equal to 0 then end of file stream.
                    // if readByteTotalLength == bufferInfo.LengthInByte then reading completed.
                    if (readLength == 0)
                        break;
                    if (readByteTotalLength == (long)bufferInfo.LengthInByte)
                        break;
                }

                // if source file length is less than userdataInfo
                // then fill the unused byte value into not readed memory.
                // for caculate checksum and crc.
                readBuffer = new byte[blockSize];
                // One block of fill bytes is built once and reused for every padding write.
                for (int i = 0; i < blockSize; i++)
                    readBuffer[i] = convertInfo.UnusedByteValue;

                while (!CancelCalculate)
                {
                    // Without a destination stream no padding is applied, so the sums cover only
                    // file data.
                    if (dstFileStream == null)
                        break;
                    if (readByteTotalLength == (long)bufferInfo.LengthInByte)
                        break;

                    // Continuing the example, 3 MiB minus 2.5 MiB leaves 524288 bytes, which is
                    // below blockSize. That many fill bytes are written and summed through the
                    // ranged overloads, the total reaches 3 MiB, and the next pass breaks.
                    ulong remainingLength = bufferInfo.LengthInByte - (ulong)readByteTotalLength;
                    int writeLength = blockSize;
                    if (remainingLength >= (ulong)blockSize)
                    {
                        dstFileStream.Write(readBuffer, 0, readBuffer.Length);

                        ChecksumCalculator.calculateChecksum(readBuffer);
                        CRCCalculator.calculateCRC(readBuffer);
                    }
                    else
                    {
                        dstFileStream.Write(readBuffer, 0, (int)remainingLength);
                        writeLength = (int)remainingLength;

                        ChecksumCalculator.calculateChecksum(readBuffer, 0, (int)remainingLength);
                        CRCCalculator.calculateCRC(readBuffer, 0L, (long)(int)remainingLength);
                    }

                    readByteTotalLength += writeLength;

                    int percent = (int)((readByteTotalLength * 100) / (long)bufferInfo.LengthInByte);
                    OnCalculateProcessChanged(percent);
                }

                // Success is set only when the run was not cancelled; a cancelled run leaves
                // CalculatedResult as it was.
                if (!CancelCalculate)
                    CalculatedResult = Ipe300Common.CalculateCheckCodeResult.Successful;

                
            }
            catch (System.IO.IOException ipe)
            {
                // Every IOException, not only a missing file, is reported as SourceFileNotExist.
                CalculatedResult = Ipe300Common.CalculateCheckCodeResult.SourceFileNotExist;

                ErrorManager.write(ipe.Message);
            }
            catch (Exception exp)
            {
                CalculatedResult = Ipe300Common.CalculateCheckCodeResult.UnknownError;

                ErrorManager.write(exp);
            }
            finally
            {
                // The streams are closed before deleteTempUserData runs, so the destination file
                // is no longer held open when it is deleted.
                if (srcFileStream != null)
                    srcFileStream.Close();

                if (dstFileStream != null)
                    dstFileStream.Close();

                // On cancel the partial sums are reset and a destination under the project folder
                // is removed. OnCalculateFinish is raised in every case.
                if (CancelCalculate)
                {
                    resetCalculator();
                    deleteTempUserData(convertInfo);
                }

                OnCalculateFinish();
            }
        }

        /// <summary>
        /// Same start sequence as the two-argument overload, but it runs calculateChecksumSwap and
        /// passes the checksum zone list as the third array element. The list may be null.
        /// </summary>
        public void startCalculateChecksum(UserDataConvertInfo convertInfo, BufferInfo bufferInfo, List<ChecksumZone> checksumZoneList)
        {
            initialize();
            resetCalculator();

            Thread thre = new Thread(calculateChecksumSwap);
            thre.Name = "Calculate Checksum Thread";
            thre.IsBackground = true;
            thre.Start(new object[] { convertInfo, bufferInfo, checksumZoneList });
        }

        /// <summary>
        /// Reads the already converted file at DestinationPath chunk by chunk. When swapping is
        /// requested, it rewrites each chunk in place after DataSwap.convert. It sums the chunks,
        /// per zone or whole, into the inherited calculators. When UserDataOriginPath is set, it
        /// reads the original file in step with the chunks into its own checksum, CRC, MD5 and
        /// SHA256 calculators. It then publishes both sets of results to RunTimeInfo and the log.
        /// </summary>
        private void calculateChecksumSwap(object convertArg)
        {
            object[] pars = (object[])convertArg;
            UserDataConvertInfo convertInfo = (UserDataConvertInfo)pars[0];
            BufferInfo bufferInfo = (BufferInfo)pars[1];
            List<ChecksumZone> checksumZoneList = (List<ChecksumZone>)pars[2];
            int blockSize = 1048576;
            int readLength = 0;

            long readByteTotalLength = 0;   // read data total length

            byte[] readBuffer = null;

            OnCalculcateBegin();

            FileStream srcFileStream = null;
            bool IsLastRead = false;
            byte[] readBufferSource;
            FileStream userDataOriginFileStream = null;
            // These calculators belong to the original source file only, so its values stay apart
            // from the inherited ones that hold the converted data's sums.
            ChecksumCalculator sourcefile_totlsumCalculator = new ChecksumCalculator();
            CRCCalculator sourcefile_crcCalculator = new CRCCalculator();
            MD5 md5CalculatorSourceFile = new MD5CryptoServiceProvider();
            SHA256 sha256CalculatorSourceFile = new SHA256CryptoServiceProvider();
            ulong totalLengthOfUserdataBin = bufferInfo.LengthInByte;
            int readLengthSource = 0;
            string destinationPath = convertInfo.DestinationPath;
            try
            {
                /* To get origianl data's length (w/o filled data) by reading Source file.
                    * */
                long srcFileRemainingLength = 0;
                long srcReadTotalLength = 0;
                // The original file is optional. Without it readLengthSource stays 0, so the
                // end-of-loop checks depend on the converted file alone.
                if (convertInfo.UserDataOriginPath != null)
                {
                    userDataOriginFileStream = new FileStream(convertInfo.UserDataOriginPath, FileMode.Open, FileAccess.Read);
                    userDataOriginFileStream.Position = 0;
                    srcFileRemainingLength = userDataOriginFileStream.Length;
                }
                /* End
                    * */

                if (convertInfo.SwapStatus != SwapType.None)
                    srcFileStream = new FileStream(destinationPath, FileMode.Open, FileAccess.ReadWrite);
                else
                    srcFileStream = new FileStream(destinationPath, FileMode.Open, FileAccess.Read);

                while (!CancelCalculate)
                {
                    long remainingLength = 0;
                    // Same chunk sizing as calculateChecksum: at most 1 MiB per pass, capped by
                    // the shorter of file and buffer length.
                    if (srcFileStream.Length > (long)bufferInfo.LengthInByte)
                        remainingLength = (long)bufferInfo.LengthInByte - readByteTotalLength;
                    else
                        remainingLength = srcFileStream.Length - readByteTotalLength;

                    if ((ulong)blockSize < bufferInfo.LengthInByte)
                    {
                        if (remainingLength >= blockSize)
                        {
                            readBuffer = new byte[blockSize];
                        }
                        else
                        {
                            readBuffer = new byte[remainingLength];
                        }
                    }
                    else
                    {
                        if (remainingLength >= (long)bufferInfo.LengthInByte)
                        {
                            readBuffer = new byte[bufferInfo.LengthInByte];
                        }
                        else
                        {
                            readBuffer = new byte[remainingLength];
                        }
                    }

                    // The stream is opened for writing only when a swap is requested. The position
                    // before the read is kept so that the swapped bytes are written back over the
                    // same chunk.
                    long curPos = srcFileStream.Position;
                    
                    readLength = srcFileStream.Read(readBuffer, 0, readBuffer.Length);

                    if(convertInfo.SwapStatus != SwapType.None)
                    {
                        // Each swap zone gets the chunk and readByteTotalLength, the chunk's
                        // offset in the file, before the chunk is written back.
                        foreach (ChecksumZone checksumZone in convertInfo.SwapZoneList) 
                            DataSwap.convert(readBuffer, readByteTotalLength, convertInfo.SwapStatus, checksumZone);

                        srcFileStream.Position = curPos;
                        srcFileStream.Write(readBuffer, 0, readBuffer.Length);
                    }
                    /* To get origianl data's length (w/o filled data) by reading Source File.
                        * */
                    if (convertInfo.UserDataOriginPath != null)
                    {
                        // The original file is read one block per pass, and the pass that leaves
                        // at most blockSize is treated as the last. For a 2 MiB file, pass one
                        // calls TransformBlock with 1 MiB and pass two calls TransformFinalBlock
                        // with 1 MiB. Later passes read 0 bytes and touch no calculator.
                        if (srcFileRemainingLength <= blockSize)
                            IsLastRead = true;
                        else
                            IsLastRead = false;
                        int realReadSize = (IsLastRead == false) ? blockSize : (int)srcFileRemainingLength;
                        readBufferSource = new byte[realReadSize];
                        readLengthSource = userDataOriginFileStream.Read(readBufferSource, 0, realReadSize);
                        srcFileRemainingLength -= readLengthSource;
                        srcReadTotalLength += readLengthSource;
                        // For correct md5sum and sha256sum value.
                        if (readLengthSource != 0)
                        {
                            sourcefile_totlsumCalculator.calculateChecksum(readBufferSource);
                            sourcefile_crcCalculator.calculateCRC(readBufferSource);
                            if (IsLastRead == false)
                            {
                                md5CalculatorSourceFile.TransformBlock(readBufferSource, 0, readLengthSource, readBufferSource, 0);
                                sha256CalculatorSourceFile.TransformBlock(readBufferSource, 0, readLengthSource, readBufferSource, 0);
                            }
                            else
                            {
                                md5CalculatorSourceFile.TransformFinalBlock(readBufferSource, 0, realReadSize);
                                sha256CalculatorSourceFile.TransformFinalBlock(readBufferSource, 0, realReadSize);
                            }
                        }
                    }
                    /* End
                        * */

                    // Calculate IC.
                    if (!(bufferInfo.ChecksumAlgoType == ChecksumAlgorithm.NotUsed))
                    {
                        // With a zone list, each zone receives the chunk with its file offset;
                        // without one, the whole chunk is summed. Nothing is summed when the
                        // algorithm is NotUsed.
                        if (checksumZoneList != null)
                        {
                            foreach (ChecksumZone checksumZone in checksumZoneList)
                            {
                                ChecksumCalculator.calculateChecksum(readBuffer, readByteTotalLength, checksumZone);
                                CRCCalculator.calculateCRC(readBuffer, readByteTotalLength, checksumZone);
                            }
                        }
                        else
                        {
                            ChecksumCalculator.calculateChecksum(readBuffer);
                            CRCCalculator.calculateCRC(readBuffer);
                        }
                    }
                    // End

                    readByteTotalLength += readLength;
                    int percent = (int)((readByteTotalLength * 100) / (long)bufferInfo.LengthInByte);
                    OnCalculateProcessChanged(percent);

                    // if readLength equal to 0 then end of file stream.
                    // if readByteTotalLength == bufferInfo.LengthInByte then reading completed.
                    if (readLength == 0 && readLengthSource == 0)
                    {
                        break;
                    }
                    // The loop keeps going while the original file still yields data. With a 3 MiB
                    // buffer and a 2.5 MiB original, the third pass reaches 3 MiB but read 0.5 MiB
                    // of source. The fourth pass reads 0 from both files and exits through the
                    // first check.
                    if (readByteTotalLength == (long)totalLengthOfUserdataBin && readLengthSource == 0)
                    {
                        break;
                    }

                }

                // The formatting below runs even after a cancel. The finally block then resets the
                // calculators that were read here.
                if (!CancelCalculate)
                    CalculatedResult = Ipe300Common.CalculateCheckCodeResult.Successful;
                /* Calculate the checksum-code of both IC and source file.
                 * */
                _IC_totlsum = Utility.getChecksumStringbyLength(Checksum, 8);//for correct value if "no CC" is checked in options. 
                // The IC sums are formatted with lengths 8, 4 and 8, and CRC16 and CRC32 are
                // joined with " / ". All are copied into RunTimeInfo.ChecksumResults.IC, along
                // with the skip CRCs supplied by the base class.
                _IC_crc16 = Utility.getChecksumStringbyLength((ulong)CRC16, 4);
                _IC_crc32 = Utility.getChecksumStringbyLength((ulong)CRC32, 8);
                _IC_crc16_32 = _IC_crc16 + " / " + _IC_crc32;
                RunTimeInfo.ChecksumResults.IC.TotalChecksum = _IC_totlsum;
                RunTimeInfo.ChecksumResults.IC.CRC16 = _IC_crc16;
                RunTimeInfo.ChecksumResults.IC.CRC32 = _IC_crc32;
                RunTimeInfo.ChecksumResults.IC.CRC16_32 = _IC_crc16_32;
                RunTimeInfo.ChecksumResults.IC.CRC16OfSkip = Utility.getChecksumStringbyLength((ulong)CRC16OfSkip, 4);
                RunTimeInfo.ChecksumResults.IC.CRC32OfSkip = Utility.getChecksumStringbyLength((ulong)CRC32OfSkip, 8);

                List<string> strList = new List<string>();
                // The source file results are set only when an original file was read.
                if (convertInfo.UserDataOriginPath != null)
                {
                    _sourcefile_totlsum = Utility.getChecksumStringbyLength((ulong)sourcefile_totlsumCalculator.Checksum, 8);//for changing value to fit SW
                    _sourcefile_crc16 = Utility.getChecksumStringbyLength((ulong)sourcefile_crcCalculator.CRC16, 4);
                    _sourcefile_crc32 = Utility.getChecksumStringbyLength((ulong)sourcefile_crcCalculator.CRC32, 8);
                    _sourcefile_crc16_32 = _sourcefile_crc16 + " / " + _sourcefile_crc32;
                    _sourcefile_md5 = Utility.ByteArrayToHexString(md5CalculatorSourceFile.Hash);
                    _sourcefile_sha256 = Utility.ByteArrayToHexString(sha256CalculatorSourceFile.Hash);

                    RunTimeInfo.ChecksumResults.SourceFile.Checksum = Utility.getChecksumStringbyLength((ulong)sourcefile_totlsumCalculator.Checksum, 8);//for changing value to fit SW
                    RunTimeInfo.ChecksumResults.SourceFile.CRC16 = Utility.getChecksumStringbyLength((ulong)sourcefile_crcCalculator.CRC16, 4);
                    RunTimeInfo.ChecksumResults.SourceFile.CRC32 = Utility.getChecksumStringbyLength((ulong)sourcefile_crcCalculator.CRC32, 8);
                    RunTimeInfo.ChecksumResults.SourceFile.CRC16_32 = _sourcefile_crc16_32;
                    RunTimeInfo.ChecksumResults.SourceFile.MD5 = Utility.ByteArrayToHexString(md5CalculatorSourceFile.Hash);
                    RunTimeInfo.ChecksumResults.SourceFile.SHA256 = Utility.ByteArrayToHexString(sha256CalculatorSourceFile.Hash);
                }
                // With ChecksumOnlySourceFile set, the line labelled IC Checksum shows the source
                // file values instead of the IC ones.
                if(RunTimeInfo.CONDITION_FLAGS.ChecksumOnlySourceFile)
                    strList.Add(string.Format("\t\tIC Checksum: {0}\t\tCRC16/CRC32: {1}/{2}", _sourcefile_totlsum, _sourcefile_crc16, _sourcefile_crc32));
                else
                    strList.Add(string.Format("\t\tIC Checksum: {0}\t\tCRC16/CRC32: {1}/{2}", _IC_totlsum, _IC_crc16, _IC_crc32));
                // A second log line with the source file's checksum, CRCs, MD5 and SHA256 is added
                // only when an original file was read.
                if (convertInfo.UserDataOriginPath != null)
                    strList.Add(string.Format("\t\tFile Checksum: {0},\t\tCRC16/CRC32: {1},\t\tMD5: {2},\t\tSHA256: {3}", _sourcefile_totlsum, _sourcefile_crc16_32, _sourcefile_md5, _sourcefile_sha256));
                LogManager.write(strList);
                /* End
                    * */
            }
            catch (System.IO.IOException ipe)
            {
                CalculatedResult = Ipe300Common.CalculateCheckCodeResult.SourceFileNotExist;

                ErrorManager.write(ipe.Message);
            }
            catch (Exception exp)
            {
                CalculatedResult = Ipe300Common.CalculateCheckCodeResult.UnknownError;

                ErrorManager.write(exp);
            }
            finally
            {
                // Both streams are closed before any deletion. On cancel the sums are reset and
                // the temporary destination is removed, and OnCalculateFinish is always raised.
                if (srcFileStream != null)
                    srcFileStream.Close();

                if (userDataOriginFileStream != null)
                    userDataOriginFileStream.Close();

                if (CancelCalculate)
                {
                    resetCalculator();
                    deleteTempUserData(convertInfo);
                }

                OnCalculateFinish();
            }
        }

        /// <summary>
        /// Deletes the destination only when its path contains the current project folder path as a
        /// substring, so a destination outside that folder is kept.
        /// </summary>
        private void deleteTempUserData(UserDataConvertInfo convertInfo)
        {
            if (convertInfo.DestinationPath.Contains(IpeInfo.CurrentProjectFolderPath))
                File.Delete(convertInfo.DestinationPath);
        }
    }
}
