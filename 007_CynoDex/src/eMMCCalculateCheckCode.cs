/*
 * Computes check codes for eMMC data regions on a worker thread, working in 1 MiB blocks grouped
 * eight at a time. A start call picks one of two paths. A full pass reads every block into the
 * totals, records in a scan table which blocks hold data, and sums those data blocks separately. A
 * revert pass reads a file holding only the data blocks and stands in fill bytes for the empty
 * ones. Both paths report progress through the inherited events and leave the outcome in
 * CalculatedResult.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Ipe300Common;
using DorreVex;
using System.Security.Cryptography;
using System.Threading;

namespace CynoDex
{
    /// <summary>
    /// Adds skip-data sums and a scan table to the shared calculation base. The scan table is one
    /// byte per group of eight 1 MiB blocks, with bit jj set when block jj of the group holds data.
    /// </summary>
    public class eMMCCalculateCheckCode : CalculateCheckCode
    {
        /// <summary>
        /// These calculators accumulate only the blocks that are marked as data; their values are
        /// exposed through the OfSkip overrides.
        /// </summary>
        private ChecksumCalculator _skipDataChecksumCalculator = new ChecksumCalculator();
        private CRCCalculator _skipDataCRCCalculator = new CRCCalculator();
        private List <Byte> _scanTable = new List<byte>();
        /// <summary>
        /// These three start as empty instances, so the ScanTable checks in startCalculateChecksum
        /// never read through a null reference. A call replaces at most the one that matches the
        /// given type.
        /// </summary>
        private UserDataInfo userDataInfo = new UserDataInfo();
        private PartitionInfo partitionInfo = new PartitionInfo();
        private BootAreaInfo bootAreaInfo = new BootAreaInfo();
        public override UInt64 ChecksumOfSkip { get { return _skipDataChecksumCalculator.Checksum; } }
        public override UInt16 CRC16OfSkip { get { return _skipDataCRCCalculator.CRC16; } }
        public override UInt32 CRC32OfSkip { get { return _skipDataCRCCalculator.CRC32; } }
        public List<Byte> ScanTable { get { return _scanTable; } }

        /// <summary>
        /// If the matching buffer info already carries a scan table, the blocks can be rebuilt from
        /// it, so revertCheckCode runs. Otherwise calculateChecksum reads the whole file. Either
        /// way the method returns without waiting for the thread.
        /// </summary>
        public void startCalculateChecksum(string filePath, bool EnableSmartSkipMode, byte skipData, BufferInfo bufferInfo)
        {
            initialize();
            resetCalculator();

            if (bufferInfo is UserDataInfo)
                userDataInfo = (UserDataInfo)bufferInfo;
            else if (bufferInfo is PartitionInfo)
                partitionInfo = (PartitionInfo)bufferInfo;
            else if (bufferInfo is BootAreaInfo)
                bootAreaInfo = (BootAreaInfo)bufferInfo;

            if (userDataInfo.ScanTable != null || partitionInfo.ScanTable != null || bootAreaInfo.ScanTable != null)
            {
                Thread thre = new Thread(revertCheckCode);
                thre.Name = "Revert Checksum Thread";
                thre.IsBackground = true;
                thre.Start(new object[] { filePath, bufferInfo, skipData });
            }
            else
            {
                Thread thre = new Thread(calculateChecksum);
                thre.Name = "Calculate Checksum Thread";
                thre.IsBackground = true;
                thre.Start(new object[] { filePath, EnableSmartSkipMode, skipData, bufferInfo });
            }
        }

        /// <summary>
        /// The scan table is emptied here and the skip calculators are reset in resetCalculator, so
        /// a new run starts from nothing.
        /// </summary>
        public override void initialize()
        {
            base.initialize();

            _scanTable.Clear();
        }

        public override void resetCalculator()
        {
            base.resetCalculator();
            _skipDataChecksumCalculator.reset();
            _skipDataCRCCalculator.reset();
        }


        /// <summary>
        /// Calculate tootal data checksum.
        /// </summary>
        /// <param name="arg">It is object array(string filePath, bool EnableSmartSkipMode, byte skipData, BufferInfo bufferInfo).</param>
        private void calculateChecksum(object arg)
        {
            // Arguments arrive as filePath, EnableSmartSkipMode, skipData, bufferInfo, and must
            // match the order used in startCalculateChecksum.
            object[] pars = (object[])arg;
            string filePath = (string)pars[0];
            bool EnableSmartSkipMode = (bool)pars[1];
            byte skipData = (byte)pars[2];
            BufferInfo bufferInfo = (BufferInfo)pars[3];
            byte[] readBuffer = new byte[1048576];
            OnCalculcateBegin();

            // fileStream drives the block loop. fileStreamSource opens the same path a second time
            // to feed the source file checksum, CRC, MD5 and SHA256.
            FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
            bool IsLastRead = false;
            byte[] readBufferSource;
            FileStream fileStreamSource = null;
            // For calculating md5sum and sha256sum.
            ChecksumCalculator sourcefile_totlsumCalculator = new ChecksumCalculator();
            CRCCalculator sourcefile_crcCalculator = new CRCCalculator();
            MD5 md5CalculatorSourceFile = new MD5CryptoServiceProvider();
            SHA256 sha256CalculatorSourceFile = new SHA256CryptoServiceProvider();

            int readLengthSource = 0;
            
            try
            {
                long srcFileRemainingLength = 0;
                long readByteTotalLength = 0;
                /* To get origianl data's length(without prefill data) by reading Mapping file.
                    * */
                if (filePath != null)
                {
                    fileStreamSource = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                    fileStreamSource.Position = 0;
                    srcFileRemainingLength = fileStreamSource.Length;
                }
                // The block count rounds up. A 10.5 MiB file gives 11 blocks, handled as a group
                // of 8 and a group of 3, so two scan table bytes are written.
                long numOfBlocks = fileStream.Length / readBuffer.Length;
                if (fileStream.Length % 1048576 != 0) numOfBlocks = numOfBlocks + 1;
                for (long i = 0; i < numOfBlocks; )
                {
                    if (CancelCalculate)
                    {
                        break;
                    }

                    long numOfBlocks2process, jj;
                    // The inner loop advances i, so the outer loop moves on by a whole group each
                    // time.
                    if (numOfBlocks - i < 8)
                        numOfBlocks2process = numOfBlocks - i;
                    else
                        numOfBlocks2process = 8;

                    // Bit jj stands for block jj of the current group. For example, data only in
                    // blocks 0 and 2 gives 0b101.
                    int checkSum4Skip = 0;

                    for (jj = 0; jj < numOfBlocks2process; i = i + 1, jj = jj + 1)
                    {
                        if (CancelCalculate)
                        {
                            break;
                        }
                        // Only the final block can be shorter than 1 MiB. The buffer is shrunk to
                        // the exact remainder, so the sums never include stale bytes.
                        long remainingLength = fileStream.Length - fileStream.Position;
                        if (remainingLength >= readBuffer.Length)
                        {
                            fileStream.Read(readBuffer, 0, readBuffer.Length);
                        }
                        else
                        {
                            readBuffer = new byte[remainingLength];
                            fileStream.Read(readBuffer, 0, readBuffer.Length);
                        }
                        /* To get origianl data's length(without prefill data) by reading Mapping file.
                         * */
                        if (filePath != null)
                        {
                            // The second stream is read in step with the first and in the same
                            // size. The pass that leaves at most one buffer's length calls
                            // TransformFinalBlock, so the MD5 and SHA256 hashes are finished.
                            if (srcFileRemainingLength <= readBuffer.Length)
                                IsLastRead = true;
                            else
                                IsLastRead = false;
                            int realReadSize = (IsLastRead == false) ? readBuffer.Length : (int)srcFileRemainingLength;
                            readBufferSource = new byte[realReadSize];
                            readLengthSource = fileStreamSource.Read(readBufferSource, 0, realReadSize);
                            srcFileRemainingLength -= readLengthSource;
                            readByteTotalLength += readLengthSource;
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
                        ChecksumCalculator.calculateChecksum(readBuffer);
                        // Every block counts toward the totals, whether or not it is fill.
                        CRCCalculator.calculateCRC(readBuffer);
                        /* To get skip tables for T32 dump.
                         * */
                        if (EnableSmartSkipMode)
                        {
                            // check SkipData or not
                            bool bIsSkipData = SmartScan.checkSkipData(readBuffer, skipData);
                            // A block that SmartScan.checkSkipData marks as skip data keeps its
                            // bit clear and is left out of the skip-data sums.
                            if (!bIsSkipData)
                            {
                                _skipDataChecksumCalculator.calculateChecksum(readBuffer);
                                _skipDataCRCCalculator.calculateCRC(readBuffer);

                                checkSum4Skip |= 1 << (int)jj;
                            }
                        }
                        else
                        {
                            // Without smart skip every block is treated as data, so every bit is
                            // set and the skip-data sums match the totals.
                            _skipDataChecksumCalculator.calculateChecksum(readBuffer);
                            _skipDataCRCCalculator.calculateCRC(readBuffer);

                            checkSum4Skip |= 1 << (int)jj;
                        }
                        /* End
                         * */
                        
                    }
                    // One byte is added per group, including a group cut short by a cancel. A
                    // cancel then clears the table in the finally block.
                    _scanTable.Add((byte)checkSum4Skip);

                    // Progress is measured in blocks finished, i out of numOfBlocks, after each
                    // group.
                    int percent = (int)((i * 100) / numOfBlocks);
                    OnCalculateProcessChanged(percent);
                }
                if (!CancelCalculate)
                    CalculatedResult = Ipe300Common.CalculateCheckCodeResult.Successful;

                /* Chcekc-code */
                if (filePath != null)
                {
                    // The source file sums are formatted as 8, 4 and 8 digits. They are published
                    // to RunTimeInfo only for user data, but the log line is always written.
                    _sourcefile_totlsum = Utility.getChecksumStringbyLength((ulong)sourcefile_totlsumCalculator.Checksum, 8);//for changing value to fit SW
                    _sourcefile_crc16 = Utility.getChecksumStringbyLength((ulong)sourcefile_crcCalculator.CRC16, 4);
                    _sourcefile_crc32 = Utility.getChecksumStringbyLength((ulong)sourcefile_crcCalculator.CRC32, 8);
                    _sourcefile_crc16_32 = _sourcefile_crc16 + " / " + _sourcefile_crc32;//for reflecting indicator value
                    _sourcefile_md5 = Utility.ByteArrayToHexString(md5CalculatorSourceFile.Hash);
                    _sourcefile_sha256 = Utility.ByteArrayToHexString(sha256CalculatorSourceFile.Hash);

                    if (bufferInfo is UserDataInfo)
                    {
                        RunTimeInfo.ChecksumResults.SourceFile.Checksum = Utility.getChecksumStringbyLength((ulong)sourcefile_totlsumCalculator.Checksum, 8);//for changing value to fit SW
                        RunTimeInfo.ChecksumResults.SourceFile.CRC16 = Utility.getChecksumStringbyLength((ulong)sourcefile_crcCalculator.CRC16, 4);
                        RunTimeInfo.ChecksumResults.SourceFile.CRC32 = Utility.getChecksumStringbyLength((ulong)sourcefile_crcCalculator.CRC32, 8);
                        RunTimeInfo.ChecksumResults.SourceFile.CRC16_32 = _sourcefile_crc16_32;//for reflecting indicator value
                        RunTimeInfo.ChecksumResults.SourceFile.MD5 = Utility.ByteArrayToHexString(md5CalculatorSourceFile.Hash);
                        RunTimeInfo.ChecksumResults.SourceFile.SHA256 = Utility.ByteArrayToHexString(sha256CalculatorSourceFile.Hash);
                    }
                    // Write log.
                    List<string> strList = new List<string>();
                    // Logs the file path and its length in decimal and in hexadecimal, padded to
                    // at least two digits.
                    strList.Add(string.Format("\t\tFile: {0}\t\tLength: {1}(0x{2})", filePath, (new FileInfo(filePath)).Length.ToString(), (new FileInfo(filePath)).Length.ToString("X2")));//for sw change
                    LogManager.write(strList);     
                }
                /* End
                    * */
            }
            catch (System.IO.IOException ipe)
            {
                // Any IOException is reported as SourceFileNotExist, and any other exception as
                // UnknownError.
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
                if (fileStream != null)
                    fileStream.Close();
                if (fileStreamSource != null)
                    fileStreamSource.Close();

                // A cancelled run discards its partial sums and its scan table; OnCalculateFinish
                // is raised in every case.
                if (CancelCalculate)
                {
                    resetCalculator();
                    _scanTable.Clear();
                }

                OnCalculateFinish();
            }
        }
        /// <summary>
        /// To speed calculating checksum by skipping reading empty blocks.
        /// </summary>
        /// <param name="arg">It is object array(string filePath, BufferInfo bufferInfo, byte skipData).</param>
        private void revertCheckCode(object arg)
        {
            // Arguments arrive as filePath, bufferInfo, skipData. The scan table and
            // OriginalDataLength come from whichever buffer info type was passed.
            object[] pars = (object[])arg;
            string filePath = (string)pars[0];
            BufferInfo bufferInfo = (BufferInfo)pars[1];
            byte skipData = (byte)pars[2];
            List<byte> scanTable = new List<byte>();
            long originalDataLength = 0;

            if (pars[1] is UserDataInfo)
            {
                userDataInfo = (UserDataInfo)pars[1];
                scanTable = userDataInfo.ScanTable;
                originalDataLength = userDataInfo.OriginalDataLength;
            }
            else if (pars[1] is BootAreaInfo)
            {
                bootAreaInfo = (BootAreaInfo)pars[1];
                scanTable = bootAreaInfo.ScanTable;
                originalDataLength = bootAreaInfo.OriginalDataLength;
            }
            else if (pars[1] is PartitionInfo)
            {
                partitionInfo = (PartitionInfo)pars[1];
                scanTable = partitionInfo.ScanTable;
                originalDataLength = partitionInfo.OriginalDataLength;
            }

            byte[] readBuffer = new byte[1048576];
            byte[] checksumBuffer = new byte[1048576];

            // This block stands in for every block whose scan bit is clear.
            for (int i = 0; i < checksumBuffer.Length; i++)
                checksumBuffer[i] = skipData;

            OnCalculcateBegin();

            // The class's ScanTable property now refers to the table being replayed.
            _scanTable = scanTable;
            // For an OriginalDataLength of 2.5 MiB, 3 blocks are walked, and the file is read only
            // for blocks whose bit is set.
            long numOfBlocks = originalDataLength / 1048576;
            if (originalDataLength % 1048576 != 0) numOfBlocks = numOfBlocks + 1;
            FileStream fileStreamSource = new FileStream(filePath, FileMode.Open, FileAccess.Read);

            try
            { 
                for (long i = 0; i < numOfBlocks; )
                {
                    int numOfBlocks2process = 8;
                    if (numOfBlocks - i < 8)
                        numOfBlocks2process = (int)(numOfBlocks - i);
                    for (int jj = 0; jj < numOfBlocks2process; jj++, i = i + 1 )
                    {
                        // The cast applies to i before the division, and i/8 gives the group's
                        // table byte. Data blocks are read in sequence from the file, so the file
                        // must hold only the marked blocks, in order.
                        if ((scanTable[(int)i/8] & (1 << jj)) != 0)
                        {
                            long remainingLength = fileStreamSource.Length - fileStreamSource.Position;
                            if (remainingLength < readBuffer.Length)
                                readBuffer = new byte[remainingLength];
                            fileStreamSource.Read(readBuffer, 0, readBuffer.Length);
                            ChecksumCalculator.calculateChecksum(readBuffer);
                            CRCCalculator.calculateCRC(readBuffer);

                            _skipDataChecksumCalculator.calculateChecksum(readBuffer);
                            _skipDataCRCCalculator.calculateCRC(readBuffer);
                        }
                        else
                        {
                            // For a clear bit, the last block gets a fill buffer shortened to
                            // OriginalDataLength % 1 MiB. With 2.5 MiB and table byte 0b001, block
                            // 0 is read from the file, block 1 sums 1 MiB of fill and block 2 sums
                            // 0.5 MiB of fill.
                            long remainingLength = originalDataLength % 1048576;
                            if ((((numOfBlocks - i) == 1) && remainingLength != 0))
                            {
                                checksumBuffer = new byte[remainingLength];
                                for (int j = 0; j < remainingLength; j++)
                                    checksumBuffer[j] = skipData;
                            }
                            ChecksumCalculator.calculateChecksum(checksumBuffer);
                            CRCCalculator.calculateCRC(checksumBuffer);
                        }
                        
                    }

                    int percent = (int)((i * 100) / numOfBlocks);
                    OnCalculateProcessChanged(percent);
                }

                /* Chcekc-code */
                if (pars[1] is UserDataInfo)
                {
                    // For user data, the IC totals and CRCs are also written into the SourceFile
                    // entries of RunTimeInfo. CRC16_32 there takes the inherited
                    // _sourcefile_crc16_32 field.
                    RunTimeInfo.ChecksumResults.IC.TotalChecksum = Utility.getChecksumStringbyLength(Checksum, 8);
                    RunTimeInfo.ChecksumResults.SourceFile.CRC16 = Utility.getChecksumStringbyLength((ulong)CRC16, 4);
                    RunTimeInfo.ChecksumResults.SourceFile.CRC32 = Utility.getChecksumStringbyLength((ulong)CRC32, 8);
                    RunTimeInfo.ChecksumResults.SourceFile.CRC16_32 = _sourcefile_crc16_32;
                }
                // The IC CRCs and the skip-data CRCs are published for every buffer info type.
                RunTimeInfo.ChecksumResults.IC.CRC16 = Utility.getChecksumStringbyLength((ulong)CRC16, 4);
                RunTimeInfo.ChecksumResults.IC.CRC32 = Utility.getChecksumStringbyLength((ulong)CRC32, 8);
                RunTimeInfo.ChecksumResults.IC.CRC16_32 = Utility.getChecksumStringbyLength((ulong)CRC16, 4) + " / " + Utility.getChecksumStringbyLength((ulong)CRC32, 8);
                RunTimeInfo.ChecksumResults.IC.CRC16OfSkip = Utility.getChecksumStringbyLength((ulong)CRC16OfSkip, 4);
                RunTimeInfo.ChecksumResults.IC.CRC32OfSkip = Utility.getChecksumStringbyLength((ulong)CRC32OfSkip, 8);

                // Success is set only when the run was not cancelled.
                if (!CancelCalculate)
                    CalculatedResult = Ipe300Common.CalculateCheckCodeResult.Successful;
            }
            catch (System.IO.IOException ipe)
            {
                // Any IOException counts as SourceFileNotExist, and any other exception as
                // UnknownError.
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
                if (fileStreamSource != null)
                    fileStreamSource.Close();
                
                // On cancel the sums are reset and the table that _scanTable refers to is cleared.
                // OnCalculateFinish is always raised.
                if (CancelCalculate)
                {
                    resetCalculator();
                    _scanTable.Clear();
                }

                OnCalculateFinish();
            }
        }
    }
}
