/*
 * Computes checksum and CRC totals over a buffer image file on a background worker thread.
 * Depending on the path taken, it also copies the image to a destination padded to the buffer
 * length, or byte-swaps it in place while hashing an original user-data file. Each public overload
 * runs initialize and resetCalculator on the caller's thread, then starts one worker that receives
 * its inputs packed in an object array and unpacks them by position. Workers raise
 * OnCalculcateBegin, report percentage progress through OnCalculateProcessChanged, poll
 * CancelCalculate between chunks of at most 1 MiB, and raise OnCalculateFinish from their finally
 * blocks. On cancellation the accumulated totals are reset and a destination under the project
 * folder is deleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.IO;
using System.Windows.Forms;
using System.Security.Cryptography;

using Ipe300Common;
using DorreVex;

namespace CynoDex
{
    /// <summary>
    /// Adds sub-buffer-aware entry points on top of CalculateCheckCode, using the CancelCalculate
    /// flag, CalculatedResult, progress events and checksum/CRC accumulators it inherits.
    /// </summary>
    public class MultiSubBufferCalculateCheckCode : CalculateCheckCode
    {
        /// <summary>
        /// Plain copy-and-checksum path, handled by calculateChecksum. Returns as soon as the
        /// thread starts, so completion is signalled only through OnCalculateFinish and
        /// CalculatedResult.
        /// </summary>
        public void startCalculateChecksum(UserDataConvertInfo convertInfo, BufferInfo bufferInfo)
        {
            // Both resets run here, before the thread exists, so the worker never runs
            // concurrently with them.
            initialize();
            resetCalculator();

            // The arguments travel as an object[] whose order must match the casts at the top of
            // calculateChecksum.
            Thread thread = new Thread(new ParameterizedThreadStart(calculateChecksum));
            thread.Name = "Calculate Checksum Thread";
            // A background thread does not keep the application from exiting while a calculation
            // is unfinished.
            thread.IsBackground = true;
            thread.Start(new object[] { convertInfo, bufferInfo });
        }

        /// <summary>
        /// Swap-aware path without an explicit swap switch: calculateChecksumSwap gets only three
        /// elements, so its skip flag keeps its default of true and swapping happens whenever
        /// SwapStatus is not None.
        /// </summary>
        public void startCalculateChecksum(UserDataConvertInfo convertInfo, BufferInfo bufferInfo, List<ChecksumZone> checksumZoneList)
        {
            initialize();
            resetCalculator();
            // The notice is modal and shown on the calling thread, so the worker starts only after
            // the user dismisses it; the calculation still goes ahead.
            if (convertInfo.SwapStatus != SwapType.None && GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_ON_OFF[2])
            {
                MessageBox.Show("This Driver need to do SWAP. feature of ini setting do checksum for SOURCEFILE_ONLY not supported.", "Notice", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            // The zone list goes to calculateChecksumSwap, which uses it to restrict the IC totals
            // to those zones; a null list makes it sum whole chunks.
            Thread thread = new Thread(new ParameterizedThreadStart(calculateChecksumSwap));
            thread.Name = "Calculate Checksum Thread";
            thread.IsBackground = true;
            thread.Start(new object[] { convertInfo, bufferInfo, checksumZoneList });
        }

        /// <summary>
        /// Same as the three-argument overload, except that swapping also requires doSwap to be
        /// true, and the notice appears only when a swap will actually run.
        /// </summary>
        public void startCalculateChecksum(UserDataConvertInfo convertInfo, BufferInfo bufferInfo, List<ChecksumZone> checksumZoneList, bool doSwap)
        {
            initialize();
            resetCalculator();
            // The combined decision is passed as the fourth array element, which
            // calculateChecksumSwap reads as _checkChecksumSkip and checks against SwapStatus
            // again.
            bool doswap = false;
            if (convertInfo.SwapStatus != SwapType.None && doSwap)
            {
                doswap = true;
                if (GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_ON_OFF[2])
                {
                    MessageBox.Show("This Driver need to do SWAP. feature of ini setting do checksum for SOURCEFILE_ONLY not supported.", "Notice", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            Thread thread = new Thread(new ParameterizedThreadStart(calculateChecksumSwap));
            thread.Name = "Calculate Checksum Thread";
            thread.IsBackground = true;
            thread.Start(new object[] { convertInfo, bufferInfo, checksumZoneList,doswap });
        }

        /// <summary>
        /// Worker for the first overload. Phase one streams the source until LengthInByte bytes or
        /// end of file. Phase two runs only when a destination exists: it pads the destination with
        /// UnusedByteValue up to LengthInByte and includes that padding in the totals.
        /// </summary>
        private void calculateChecksum(object convertArg)
        {
            object[] parameters = (object[])convertArg;
            UserDataConvertInfo convertInfo = (UserDataConvertInfo)parameters[0];
            BufferInfo bufferInfo = (BufferInfo)parameters[1];

            // 1 MiB chunk size; the chunk loops never allocate more than this or more than the
            // bytes still wanted.
            int bufferLength = 1048576;
            int bufferRealCount = 0;

            long filePosition = 0;
            byte[] fileBuffer = null;

            OnCalculcateBegin();
            FileStream fileSourceStream = null;
            FileStream fileDestinationStream = null;
            try
            {
                // Equal paths mean the source is used in place, so no destination stream is opened
                // and the padding phase is skipped.
                if (convertInfo.SourcePath != convertInfo.DestinationPath)
                    fileDestinationStream = new FileStream(convertInfo.DestinationPath, FileMode.Create, FileAccess.Write);
                //if destination file is null, sourcefile will not be changed, so only need calculate checksum.
                //when ChecksumAlgoType type is copy, because skip area dosen't include in checksum algorithm, no need to calculate checksum.
                if (bufferInfo.ChecksumAlgoType == ChecksumAlgorithm.CopyChecksum
                    && fileDestinationStream == null)
                {
                    // The return inside the try still runs the finally block, so streams are
                    // closed and OnCalculateFinish fires even on this shortcut.
                    CalculatedResult = CalculateCheckCodeResult.Successful;
                    return;
                }
                fileSourceStream = new FileStream(convertInfo.SourcePath, FileMode.Open, FileAccess.Read);
                while (!CancelCalculate)
                {
                    long sourceFileLength = 0;
                    // A source longer than the buffer is cut at LengthInByte, while a shorter one
                    // is read to its end. Example: LengthInByte 3 MiB with a 2.5 MiB file reads 1
                    // MiB, 1 MiB and 0.5 MiB. The next chunk is zero-length, and its empty read
                    // ends the loop at position 2.5 MiB.
                    if (fileSourceStream.Length > (long)bufferInfo.LengthInByte)
                        sourceFileLength = (long)bufferInfo.LengthInByte - filePosition;
                    else
                        sourceFileLength = fileSourceStream.Length - filePosition;

                    // When the whole buffer fits in one chunk, the first read takes it all;
                    // otherwise each chunk is capped at 1 MiB.
                    if ((ulong)bufferLength >= bufferInfo.LengthInByte)
                    {
                        if (sourceFileLength >= (long)bufferInfo.LengthInByte)
                            fileBuffer = new byte[bufferInfo.LengthInByte];
                        else
                            fileBuffer = new byte[sourceFileLength];
                    }
                    else
                    {
                        if (sourceFileLength >= bufferLength)
                            fileBuffer = new byte[bufferLength];
                        else
                            fileBuffer = new byte[sourceFileLength];
                    }

                    bufferRealCount = fileSourceStream.Read(fileBuffer, 0, fileBuffer.Length);
                    filePosition += bufferRealCount;
                    // With CopyChecksum the bytes are only copied and never reach the
                    // accumulators.
                    if (bufferInfo.ChecksumAlgoType != ChecksumAlgorithm.CopyChecksum)
                    {
                        ChecksumCalculator.calculateChecksum(fileBuffer);
                        CRCCalculator.calculateCRC(fileBuffer);
                    }
                    // Writes fileBuffer.Length rather than bufferRealCount; the chunk is sized to
                    // the bytes still wanted, so the two agree whenever the read fills it.
                    if (fileDestinationStream != null)
                        fileDestinationStream.Write(fileBuffer, 0, fileBuffer.Length);

                    // Progress is relative to LengthInByte, not the file length: 1 MiB read of 3
                    // MiB reports 33. A short source without a destination finishes below 100.
                    int process = (int)(filePosition * 100 / (long)bufferInfo.LengthInByte);
                    OnCalculateProcessChanged(process);
                    // An empty read means end of file; the position check stops once exactly
                    // LengthInByte bytes have been taken.
                    if (bufferRealCount == 0)
                    {
                        break;
                    }
                    if (filePosition == (long)bufferInfo.LengthInByte)
                    {
                        break;
                    }
                }
                // The fill buffer is built once with UnusedByteValue and reused for every full
                // padding write.
                fileBuffer = new byte[bufferLength];
                for (int i = 0; i < bufferLength; i++)
                    fileBuffer[i] = convertInfo.UnusedByteValue;
                while (!CancelCalculate)
                {
                    // With no destination nothing is padded, so in that case the totals cover only
                    // the bytes read from the source.
                    if (fileDestinationStream == null)
                    {
                        break;
                    }
                    if (filePosition == (long)bufferInfo.LengthInByte)
                    {
                        break;
                    }
                    // Example: LengthInByte 3 MiB after reading 2.5 MiB leaves 524288 bytes. That
                    // takes the partial branch: one write of that many fill bytes, which are also
                    // summed.
                    ulong remaining = bufferInfo.LengthInByte - (ulong)filePosition;
                    int writeRealCount = bufferLength;
                    if (remaining >= (ulong)bufferLength)
                    {
                        fileDestinationStream.Write(fileBuffer, 0, fileBuffer.Length);
                        if (bufferInfo.ChecksumAlgoType != ChecksumAlgorithm.CopyChecksum)
                        {
                            ChecksumCalculator.calculateChecksum(fileBuffer);
                            CRCCalculator.calculateCRC(fileBuffer);
                        }
                    }
                    else
                    {
                        fileDestinationStream.Write(fileBuffer, 0, (int)remaining);
                        writeRealCount = (int)remaining;
                        if (bufferInfo.ChecksumAlgoType != ChecksumAlgorithm.CopyChecksum)
                        {
                            ChecksumCalculator.calculateChecksum(fileBuffer, 0, (int)remaining);
                            CRCCalculator.calculateCRC(fileBuffer, 0, (int)remaining);
                        }
                    }
                    filePosition += writeRealCount;

                    int process = (int)(filePosition * 100 / (long)bufferInfo.LengthInByte);
                    OnCalculateProcessChanged(process);
                }
                // A cancelled run leaves CalculatedResult untouched; cleanup is left to the
                // finally block.
                if (!CancelCalculate)
                    CalculatedResult = CalculateCheckCodeResult.Successful;
            }
            catch (IOException ioe)
            {
                // Every IOException, including failure to create the destination, is reported as
                // SourceFileNotExist, with only its message logged.
                CalculatedResult = CalculateCheckCodeResult.SourceFileNotExist;
                ErrorManager.write(ioe.Message);
            }
            catch (Exception se)
            {
                CalculatedResult = CalculateCheckCodeResult.UnknownError;
                ErrorManager.write(se);
            }
            finally
            {
                // Streams are closed before the cancel cleanup so that the destination file can be
                // deleted.
                if (fileSourceStream != null)
                    fileSourceStream.Close();
                if (fileDestinationStream != null)
                    fileDestinationStream.Close();

                // Cancellation clears the accumulated totals and removes the destination if it
                // lies in the project folder.
                if (CancelCalculate)
                {
                    resetCalculator();
                    deleteTempUserData(convertInfo);
                }
                OnCalculateFinish();
            }
        }

        //Only calcluate part buffer ,use for revert original data into destination  file.
        private void calculateChecksumZone(object convertArg)
        {
            // Same read, copy and pad flow as calculateChecksum, but every chunk, padding
            // included, is offered to each zone together with its file offset. The second slot
            // must hold a MultiSubBufferInfo for the cast to succeed.
            object[] parameters = (object[])convertArg;
            UserDataConvertInfo convertInfo = (UserDataConvertInfo)parameters[0];
            MultiSubBufferInfo bufferInfo = (MultiSubBufferInfo)parameters[1];
            List<ChecksumZone> checksumZoneList = (List<ChecksumZone>)parameters[2];

            int bufferLength = 1048576;
            int bufferRealCount = 0;

            long filePosition = 0;
            byte[] fileBuffer = null;

            OnCalculcateBegin();
            // A null list fails early with UnknownError; OnCalculateFinish is raised here because
            // this return comes before the try/finally.
            if (checksumZoneList == null)
            {
                CalculatedResult = CalculateCheckCodeResult.UnknownError;
                ErrorManager.write(string.Format("ProgramDriverInfo buffer name {0} not found !", bufferInfo.Name));

                OnCalculateFinish();
                return;
            }
            FileStream fileSourceStream = null;
            FileStream fileDestinationStream = null;
            try
            {
                // The source is opened before the destination, so a missing source fails before
                // any destination file is created.
                fileSourceStream = new FileStream(convertInfo.SourcePath, FileMode.Open, FileAccess.Read);
                if (convertInfo.SourcePath != convertInfo.DestinationPath)
                    fileDestinationStream = new FileStream(convertInfo.DestinationPath, FileMode.Create, FileAccess.Write);
                while (!CancelCalculate)
                {
                    long sourceFileLength = 0;
                    if (fileSourceStream.Length > (long)bufferInfo.LengthInByte)
                        sourceFileLength = (long)bufferInfo.LengthInByte - filePosition;
                    else
                        sourceFileLength = fileSourceStream.Length - filePosition;

                    if ((ulong)bufferLength >= bufferInfo.LengthInByte)
                    {
                        if (sourceFileLength >= (long)bufferInfo.LengthInByte)
                            fileBuffer = new byte[bufferInfo.LengthInByte];
                        else
                            fileBuffer = new byte[sourceFileLength];
                    }
                    else
                    {
                        if (sourceFileLength >= bufferLength)
                            fileBuffer = new byte[bufferLength];
                        else
                            fileBuffer = new byte[sourceFileLength];
                    }

                    bufferRealCount = fileSourceStream.Read(fileBuffer, 0, fileBuffer.Length);
                    // The zone calls receive filePosition before it is advanced, which is the file
                    // offset of fileBuffer[0]. Advancing it first would shift every zone by one
                    // chunk.
                    foreach (ChecksumZone checksumZone in checksumZoneList)
                    {
                        ChecksumCalculator.calculateChecksum(fileBuffer, filePosition, checksumZone);
                        CRCCalculator.calculateCRC(fileBuffer, filePosition, checksumZone);
                    }
                    if (fileDestinationStream != null)
                        fileDestinationStream.Write(fileBuffer, 0, fileBuffer.Length);

                    filePosition += bufferRealCount;

                    int process = (int)(filePosition * 100 / (long)bufferInfo.LengthInByte);
                    OnCalculateProcessChanged(process);
                    if (bufferRealCount == 0)
                    {
                        break;
                    }
                    if (filePosition == (long)bufferInfo.LengthInByte)
                    {
                        break;
                    }
                }
                fileBuffer = new byte[bufferLength];
                for (int i = 0; i < fileBuffer.Length; i++)
                    fileBuffer[i] = convertInfo.UnusedByteValue;
                while (!CancelCalculate)
                {
                    if (fileDestinationStream == null)
                    {
                        break;
                    }
                    if (filePosition == (long)bufferInfo.LengthInByte)
                    {
                        break;
                    }
                    ulong remaining = bufferInfo.LengthInByte - (ulong)filePosition;
                    int writeRealCount = bufferLength;
                    // The last padding chunk is reallocated to exactly the remaining size, because
                    // the zone calls take the whole array. With 0.5 MiB left, that is a
                    // 524288-byte buffer.
                    if (remaining < (ulong)bufferLength)
                    {
                        fileBuffer = new byte[remaining];
                        for (int i = 0; i < fileBuffer.Length; i++)
                            fileBuffer[i] = convertInfo.UnusedByteValue;
                        writeRealCount = (int)remaining;
                    }
                    fileDestinationStream.Write(fileBuffer, 0, fileBuffer.Length);

                    foreach (ChecksumZone checksumZone in checksumZoneList)
                    {
                        ChecksumCalculator.calculateChecksum(fileBuffer, filePosition, checksumZone);
                        CRCCalculator.calculateCRC(fileBuffer, filePosition, checksumZone);
                    }
                    filePosition += writeRealCount;

                    int process = (int)(filePosition * 100 / (long)bufferInfo.LengthInByte);
                    OnCalculateProcessChanged(process);
                }
                if (!CancelCalculate)
                    CalculatedResult = CalculateCheckCodeResult.Successful;
            }
            catch (IOException ioe)
            {
                CalculatedResult = CalculateCheckCodeResult.SourceFileNotExist;
                ErrorManager.write(ioe.Message);
            }
            catch (Exception se)
            {
                CalculatedResult = CalculateCheckCodeResult.UnknownError;
                ErrorManager.write(se);
            }
            finally
            {
                if (fileSourceStream != null)
                    fileSourceStream.Close();
                if (fileDestinationStream != null)
                    fileDestinationStream.Close();

                if (CancelCalculate)
                {
                    resetCalculator();
                    deleteTempUserData(convertInfo);
                }
                OnCalculateFinish();
            }
        }

        /// <summary>
        /// Main swap-aware worker, operating on DestinationPath. It reads the image in chunks up to
        /// block_length and, when swapping, byte-swaps each chunk per SwapZoneList and writes it
        /// back in place. Each chunk is added to the IC totals, per zone or whole. In the same loop
        /// it streams UserDataOriginPath through separate checksum, CRC, MD5 and SHA-256
        /// calculators, then publishes the results to RunTimeInfo.ChecksumResults and the log.
        /// </summary>
        private void calculateChecksumSwap(object convertArg)
        {
            object[] parameters = (object[])convertArg;
            UserDataConvertInfo convertInfo = (UserDataConvertInfo)parameters[0];
            BufferInfo bufferInfo = (BufferInfo)parameters[1];
            // The same argument is viewed both as BufferInfo and as MultiSubBufferInfo, so callers
            // must pass a MultiSubBufferInfo for this cast to succeed.
            MultiSubBufferInfo multiSubBufferInfo = (MultiSubBufferInfo)parameters[1];
            List<ChecksumZone> checksumZoneList = (List<ChecksumZone>)parameters[2];
            var paramsLength = parameters.Length;
            bool doSwap = false;
            bool _checkChecksumSkip = true;
            // The three-argument overload passes no fourth element, so the flag stays true.
            if(parameters.Length >3)
                _checkChecksumSkip = (bool)parameters[3];
            int bufferLength = 1048576;
            int bufferRealCount = 0;

            long filePosition = 0;
            byte[] fileBuffer = null;

            long start = 0, end = 0;

            OnCalculcateBegin();
            FileStream fileSourceStream = null;
            bool IsLastBlock = false; //由于使用block读AP data，所以最后一个block需要multi－block处理，这是一个标志
            byte[] blockdata;

            FileStream UserDataBaseFileSream = null;

            // These local calculators are fed only user-data bytes, keeping the source-file totals
            // apart from the IC totals in the inherited accumulators.
            ChecksumCalculator sourcefile_checksumcalculator = new ChecksumCalculator();
            CRCCalculator sourcefile_CRCCalculator = new CRCCalculator();

            MD5 sourcefile_md5 = new MD5CryptoServiceProvider();
            SHA256 sourcefile_sha256 = new SHA256CryptoServiceProvider();

            int real_count = 0;
            ulong block_length = bufferInfo.LengthInByte; 

            string finalFilePath;

            if ((convertInfo.SwapStatus != SwapType.None) && _checkChecksumSkip) { doSwap = true; }
            else { doSwap = false; }

            finalFilePath = convertInfo.DestinationPath;

            // scan all buffer sub type buffer, get the min address and max address
            foreach (var subbuffer in multiSubBufferInfo.SubBufferInfoList)
            {
                if (subbuffer.CheckCodeEnable)
                {
                    if (subbuffer.BufferStart < start)
                    {
                        start = subbuffer.BufferStart;
                    }

                    if (subbuffer.BufferEnd > end)
                    {
                        end = subbuffer.BufferEnd;
                    }
                }
            }
            // Only sub-buffers with CheckCodeEnable count, and end is the largest BufferEnd among
            // them. start begins at 0 and is lowered only by a negative BufferStart, so with
            // non-negative starts block_length is that end plus one. Example: enabled ranges
            // 0x0-0xFFFF and 0x10000-0x1FFFF give 0x20000.
            block_length = (ulong)(end - start) + 1;

            try
            {
                long userDataLength = 0;
                long FileRealLength = 0;
                // The original user-data file is optional. Without it no source-file totals are
                // computed and real_count stays 0, so the loop ends on the image alone.
                if (convertInfo.UserDataOriginPath != null)
                {
                    UserDataBaseFileSream = new FileStream(convertInfo.UserDataOriginPath, FileMode.Open, FileAccess.Read);
                    UserDataBaseFileSream.Position = 0;
                    userDataLength = UserDataBaseFileSream.Length;
                }

                // Write access is needed only to put swapped bytes back into the file.
                if (doSwap)
                    fileSourceStream = new FileStream(finalFilePath, FileMode.Open, FileAccess.ReadWrite);
                else
                    fileSourceStream = new FileStream(finalFilePath, FileMode.Open, FileAccess.Read);
                // Regular block checksum
                while (!CancelCalculate)
                {
                    long remainFileLength = 0;

                    if (fileSourceStream.Length > (long)block_length)
                        remainFileLength = (long)block_length - filePosition;
                    else
                        remainFileLength = fileSourceStream.Length - filePosition;

                    if ((ulong)bufferLength >= block_length)
                    {
                        if (remainFileLength >= (long)block_length)
                            fileBuffer = new byte[block_length];
                        else
                            fileBuffer = new byte[remainFileLength];
                    }
                    else
                    {
                        if (remainFileLength >= bufferLength)
                            fileBuffer = new byte[bufferLength];
                        else
                            fileBuffer = new byte[remainFileLength];
                    }

                    // Remembered so the swapped chunk can be written over the bytes it came from.
                    long tempPosistion = fileSourceStream.Position;

                    bufferRealCount = fileSourceStream.Read(fileBuffer, 0, fileBuffer.Length);

                    if (doSwap)
                    {
                         foreach (ChecksumZone checksumZone in convertInfo.SwapZoneList)
                                DataSwap.convert(fileBuffer, filePosition, convertInfo.SwapStatus, checksumZone);

                         // Rewinding to the chunk start and writing leaves the position at the
                         // chunk end, ready for the next read; the IC totals below therefore see
                         // swapped data.
                         fileSourceStream.Position = tempPosistion;
                         fileSourceStream.Write(fileBuffer, 0, fileBuffer.Length);
                    }

                    if (convertInfo.UserDataOriginPath != null)
                    {
                        // The user-data file is read in its own 1 MiB chunks, independent of the
                        // image chunks; the chunk covering the final 1 MiB or less is marked last.
                        if (userDataLength > bufferLength)
                            IsLastBlock = false;
                        else
                            IsLastBlock = true;

                        int currentBufferSize = IsLastBlock ? (int)userDataLength : bufferLength;

                        blockdata = new byte[currentBufferSize];

                        // Example: 2.5 MiB of user data is read as 1 MiB, 1 MiB, then 0.5 MiB as
                        // the last block. Later iterations request 0 bytes and get real_count 0.
                        real_count = UserDataBaseFileSream.Read(blockdata, 0, currentBufferSize);
                        userDataLength -= real_count;
                        FileRealLength += real_count;

                        if (real_count != 0)
                        {
                            sourcefile_checksumcalculator.calculateChecksum(blockdata);
                            sourcefile_CRCCalculator.calculateCRC(blockdata);

                            // MD5 and SHA-256 must receive one TransformFinalBlock after all
                            // TransformBlock calls before Hash can be read; that call happens on
                            // the last block.
                            if (!IsLastBlock)
                            {
                                sourcefile_md5.TransformBlock(blockdata, 0, real_count, blockdata, 0);
                                sourcefile_sha256.TransformBlock(blockdata, 0, real_count, blockdata, 0);
                            }
                            else
                            {
                                sourcefile_md5.TransformFinalBlock(blockdata, 0, currentBufferSize);
                                sourcefile_sha256.TransformFinalBlock(blockdata, 0, currentBufferSize);
                            }
                        }
                    }

                    if (bufferInfo.ChecksumAlgoType != ChecksumAlgorithm.CopyChecksum)
                    {
                        //subbuffer loop calculate checksum
                        if (checksumZoneList != null)
                        {
                            // Each zone gets the chunk together with filePosition, the image
                            // offset of its first byte, before filePosition is advanced.
                            foreach (ChecksumZone checksumZone in checksumZoneList)
                            {
                                ChecksumCalculator.calculateChecksum(fileBuffer, filePosition, checksumZone);
                                CRCCalculator.calculateCRC(fileBuffer, filePosition, checksumZone);
                            }
                        }
                        else
                        {
                            ChecksumCalculator.calculateChecksum(fileBuffer);
                            CRCCalculator.calculateCRC(fileBuffer);
                        }

                    }

                    filePosition += bufferRealCount;

                    int process = (int)(filePosition * 100 / (long)block_length);
                    OnCalculateProcessChanged(process);
                    // The loop runs until both streams are exhausted. A user-data file longer than
                    // the image therefore keeps it iterating with empty image chunks until it is
                    // fully hashed.
                    if (bufferRealCount == 0 && real_count == 0)
                    {
                        break;
                    }
                    if (filePosition == (long)block_length && real_count == 0)
                    {
                        break;
                    }
                }

                // Success is set before formatting, so an exception in the formatting below
                // replaces it with the catch's result.
                if (!CancelCalculate)
                    CalculatedResult = CalculateCheckCodeResult.Successful;

              
                // Save checksum , crc16,crc32 to the running info.
                _IC_totlsum = Utility.getChecksumStringbyLength(this.Checksum, 8);
                // The lengths 8, 4 and 8 are requested for checksum, CRC16 and CRC32, and CRC16_32
                // joins the two CRCs with " / ".
                _IC_crc16 = Utility.getChecksumStringbyLength(this.CRC16, 4);
                _IC_crc32 = Utility.getChecksumStringbyLength(this.CRC32, 8);
                _IC_crc16_32 = _IC_crc16 + " / " + _IC_crc32;

                RunTimeInfo.ChecksumResults.IC.TotalChecksum = _IC_totlsum;
                RunTimeInfo.ChecksumResults.IC.CRC16 = _IC_crc16;
                RunTimeInfo.ChecksumResults.IC.CRC32 = _IC_crc32;
                RunTimeInfo.ChecksumResults.IC.CRC16_32 = _IC_crc16_32;
                RunTimeInfo.ChecksumResults.IC.CRC16OfSkip = Utility.getChecksumStringbyLength(this.CRC16OfSkip, 4);
                RunTimeInfo.ChecksumResults.IC.CRC32OfSkip = Utility.getChecksumStringbyLength(this.CRC32OfSkip, 8);

                List<string> contentList = new List<string>();

                // Without an original user-data file, the _sourcefile_ fields are not assigned
                // here and keep their previous values.
                if (convertInfo.UserDataOriginPath != null)
                {
                    _sourcefile_totlsum = Utility.getChecksumStringbyLength(sourcefile_checksumcalculator.Checksum, 8); // sourcefile,getChecksumStringbyLength(ulong val, int length)
                    _sourcefile_crc16 = Utility.getChecksumStringbyLength(sourcefile_CRCCalculator.CRC16, 4);
                    _sourcefile_crc32 = Utility.getChecksumStringbyLength(sourcefile_CRCCalculator.CRC32, 8);
                    _sourcefile_crc16_32 = _sourcefile_crc16 + " / " + _sourcefile_crc32;

                    _sourcefile_md5 = Utility.ByteArrayToHexString(sourcefile_md5.Hash);
                    _sourcefile_sha256 = Utility.ByteArrayToHexString(sourcefile_sha256.Hash);

                    RunTimeInfo.ChecksumResults.SourceFile.Checksum = Utility.getChecksumStringbyLength(sourcefile_checksumcalculator.Checksum, 8);
                    RunTimeInfo.ChecksumResults.SourceFile.CRC16 = Utility.getChecksumStringbyLength(sourcefile_CRCCalculator.CRC16, 4);
                    RunTimeInfo.ChecksumResults.SourceFile.CRC32 = Utility.getChecksumStringbyLength(sourcefile_CRCCalculator.CRC32, 8);
                    RunTimeInfo.ChecksumResults.SourceFile.CRC16_32 = _sourcefile_crc16_32;

                    RunTimeInfo.ChecksumResults.SourceFile.MD5 = Utility.ByteArrayToHexString(sourcefile_md5.Hash);
                    RunTimeInfo.ChecksumResults.SourceFile.SHA256 = Utility.ByteArrayToHexString(sourcefile_sha256.Hash);
                }

                // With ChecksumOnlySourceFile set, the IC log line reports the user-data totals
                // instead of the image totals.
                if (RunTimeInfo.CONDITION_FLAGS.ChecksumOnlySourceFile)
                    contentList.Add(string.Format("\t\tIC Checksum: {0}\t\tCRC16/CRC32: {1}/{2}", _sourcefile_totlsum, _sourcefile_crc16, _sourcefile_crc32));
                else
                    contentList.Add(string.Format("\t\tIC Checksum: {0}\t\tCRC16/CRC32: {1}/{2}", _IC_totlsum, _IC_crc16, _IC_crc32));

                if (convertInfo.UserDataOriginPath != null)
                    contentList.Add(string.Format("\t\tFile Checksum: {0},\t\tCRC16/CRC32: {1},\t\tMD5: {2},\t\tSHA256: {3}", _sourcefile_totlsum, _sourcefile_crc16_32, _sourcefile_md5, _sourcefile_sha256));

                LogManager.write(contentList);
            }
            catch (IOException ioe)
            {
                // Any IOException, such as a missing DestinationPath or user-data file, is
                // reported as SourceFileNotExist.
                CalculatedResult = CalculateCheckCodeResult.SourceFileNotExist;
                ErrorManager.write(ioe.Message);
            }
            catch (Exception se)
            {
                CalculatedResult = CalculateCheckCodeResult.UnknownError;
                ErrorManager.write(se);
            }
            finally
            {
                if (fileSourceStream != null)
                    fileSourceStream.Close();

                if (UserDataBaseFileSream != null)
                    UserDataBaseFileSream.Close();

                if (CancelCalculate)
                {
                    resetCalculator();
                    deleteTempUserData(convertInfo);
                }
                OnCalculateFinish();
            }
        }

        /// <summary>
        /// Deletes only when DestinationPath contains the project folder path as a substring, so
        /// files elsewhere survive a cancel.
        /// </summary>
        private void deleteTempUserData(UserDataConvertInfo convertInfo)
        {
            if (convertInfo.DestinationPath.Contains(IpeInfo.CurrentProjectFolderPath))
                File.Delete(convertInfo.DestinationPath);
        }

        #region revert checksum
        /// <summary>
        /// Sums one sub-buffer's inclusive range of an already open stream, per zone when a list is
        /// given, into calculators local to this call. Progress restarts at 0 and is measured
        /// against the range length. The caller's stream stays open, with its position moved.
        /// </summary>
        private void calculateChecksumSub(FileStream sourceFileStream, SubBufferInfo subBufferInfo, List<ChecksumZone> checksumZoneList)
        {
            ChecksumCalculator checksumCalculator = new ChecksumCalculator();
            CRCCalculator crcCalculator = new CRCCalculator();

            int bufferLength = 1048576;

            byte[] fileBuffer = null;
            try
            {
                // Inclusive range: BufferStart 0x1000 and BufferEnd 0x1FFF give 0x1000 bytes.
                long sourceLength = subBufferInfo.BufferEnd - subBufferInfo.BufferStart + 1;

                int bufferRealCount = 0;
                long alreadyRead = 0;
                OnCalculateProcessChanged(0);
                sourceFileStream.Position = subBufferInfo.BufferStart;
                while (!CancelCalculate)
                {
                    long sourceFileLength = subBufferInfo.BufferEnd - sourceFileStream.Position + 1;
                    // A range shorter than 1 MiB is read in one chunk; otherwise chunks are capped
                    // at 1 MiB and the last is cut to what remains up to BufferEnd.
                    if (sourceLength < bufferLength)
                        fileBuffer = new byte[sourceLength];
                    else
                    {
                        if (sourceFileLength > bufferLength)
                            fileBuffer = new byte[bufferLength];
                        else
                            fileBuffer = new byte[sourceFileLength];
                    }

                    // Captured before the read so the zone calls get the absolute offset of
                    // fileBuffer[0].
                    long fileBufferFilePosition = sourceFileStream.Position;
                    bufferRealCount = sourceFileStream.Read(fileBuffer, 0, fileBuffer.Length);
                    if (checksumZoneList != null)
                    {
                        foreach (ChecksumZone checksumZone in checksumZoneList)
                        {
                            checksumCalculator.calculateChecksum(fileBuffer, fileBufferFilePosition, checksumZone);
                            crcCalculator.calculateCRC(fileBuffer, fileBufferFilePosition, checksumZone);
                        }
                    }
                    else
                    {
                        checksumCalculator.calculateChecksum(fileBuffer);
                        crcCalculator.calculateCRC(fileBuffer);
                    }
                    alreadyRead += bufferRealCount;

                    // Example: 0x800 of 0x1000 bytes read reports 50.
                    int process = (int)(alreadyRead * 100 / sourceLength);
                    OnCalculateProcessChanged(process);
                    if (bufferRealCount == 0)
                    {
                        break;
                    }
                    if (alreadyRead == sourceLength)
                    {
                        break;
                    }
                }
            }
            catch (Exception se)
            {
                // Exceptions are only logged; CalculatedResult is not set here.
                ErrorManager.write(se);
            }
            finally
            {
            }
        }
        #endregion
    }
}
