/*
 * Keeps one user data file for a programmer buffer and copies it to a target path in one of
 * several output layouts, each on its own background thread. Callers set the source with
 * setUserData and then call a startSaveBuffer method. Each start method resets the shared cancel
 * flag and passes its arguments to a private worker. The worker streams the file, raises the save
 * start, progress and end events, and logs any exception before reporting Cancel. Checksum work
 * goes to the check code object, and its events are declared abstract for subclasses to supply.
 * Workers read _userDataFilePath when they run, so it must not change while a save is in progress.
 */
using System;
using System.IO;
using System.Threading;
using Ipe300Common;
using DorreVex;

namespace CynoDex
{
    public abstract class BufferManager
    {
        /// <summary>
        /// Set from another thread by cancelSaveBuffer and polled by the plain and NAND copy loops
        /// after each chunk; each start method clears it before launching its thread.
        /// </summary>
        protected bool _cancelSaveBuffer = false;
        private CalculateCheckCode _checkcode;

        protected Ipe300Common.FileHash _userDataHash;
        /// <summary>
        /// Source path that every save worker opens when it runs; cancelImportUserData clears it.
        /// </summary>
        protected string _userDataFilePath;
        /// <summary>
        /// Kept separately from _userDataFilePath and only exposed through UserDataOriginPath.
        /// </summary>
        protected string _userDataOriginPath;

        /// <summary>
        /// Declared abstract so each subclass supplies its own storage for the checksum start,
        /// progress and end events; this class never raises them.
        /// </summary>
        public abstract event Action OnCalculateCheckCodeStart;
        // To update progress bar has changed.
        public abstract event Action<int> OnCalculateCheckCodeProgressChanged;
        public abstract event Action<CalculateCheckCodeResult> OnCalculateCheckCodeEnd;

        /// <summary>
        /// Raised on the save thread through the bufferManager_ helpers, so handlers run off the
        /// caller's thread and must marshal any UI work themselves.
        /// </summary>
        public event Action OnSaveBufferStart;
        /// <summary>
        /// Carries a status text and a percentage. The copy loops derive it from the chunk index,
        /// the POF writer posts fixed steps, and the JEDEC writer derives it from the fuse bits
        /// written.
        /// </summary>
        public event Action<string, int> OnSaveBufferProgressChanged;
        /// <summary>
        /// Raised at most once per save, either directly from the low-disk-space branch or through
        /// bufferManager_OnSaveBufferEnd at the end of the worker.
        /// </summary>
        public event Action<FormatReassembleResult> OnSaveBufferEnd;

        /// <summary>
        /// Supplied by the subclass; the JEDEC writer tests whether it is a PLDBufferInfo to pick
        /// the fuse count and the extra fuse sections.
        /// </summary>
        public abstract BufferInfo BufferInfo { get; }
        public abstract CalculateCheckCode CheckCode { get; }

        internal abstract void setCustomCheckCode(CustomCheckCode customCheckCode, CalculateCheckCodeResult result);

        public string UserDataFilePath
        {
            get { return _userDataFilePath; }
        }
        public string UserDataOriginPath
        {
            get { return _userDataOriginPath; }
        }
        public string UserDataFileName
        {
            // Path.GetFileName returns the text after the last separator, so C:\data\img.bin gives
            // img.bin, and a null path gives null.
            get { return Path.GetFileName(_userDataFilePath); }
        }

        internal Ipe300Common.FileHash UserDataHash
        {
            get { return _userDataHash; }
        }

        /// <summary>
        /// Despite the name, this only tests the path. It returns true when DiskDriveInfo reports a
        /// USB drive or a network drive, with the USB check tried first.
        /// </summary>
        public bool downloadUserData(string filePath)
        {
            return DiskDriveInfo.IsUsb(filePath) || DiskDriveInfo.IsNetworkDrive(filePath);
        }

        public virtual void deleteUserData()
        {
            // Joins folder and name by plain concatenation, so CurrentProjectFolderPath must end
            // with a directory separator. The file removed is the project-folder file with the
            // same name, which need not be _userDataFilePath itself.
            string _filePath = string.Format("{0}{1}", IpeInfo.CurrentProjectFolderPath, UserDataFileName);
            if (File.Exists(_filePath))
                File.Delete(_filePath);
        }

        public virtual void setUserData(string filePath)
        {
            // Only stores the path; nothing is opened or checked until a save or checksum starts.
            _userDataFilePath = filePath;
        }

        public virtual void setUserDataOriginPath(string fileSource)
        {
            _userDataOriginPath = fileSource;
        }

        public virtual void calculateChecksum()
        {
            // An unset or cleared path skips the checksum without touching the check code object.
            if (!string.IsNullOrEmpty(_userDataFilePath))
                _checkcode.startCalculateChecksum(_userDataFilePath);
        }

        internal virtual void cancelImportUserData()
        {
            // Clearing the path makes later calculateChecksum calls do nothing, and a later save
            // then fails to open a source, which the worker logs and reports as Cancel.
            _userDataFilePath = null;
            _checkcode.cancelCalculateChecksum();
        }

        internal virtual void setUserDataHash(Ipe300Common.FileHash userDataHash)
        {
            _userDataHash = userDataHash;
        }

        internal virtual void cancelSaveBuffer()
        {
            // Only sets the flag. A running copy loop notices it after finishing its current
            // chunk, and a cancel made with no save running is discarded because each start method
            // resets the flag.
            _cancelSaveBuffer = true;
        }

        public void startSaveBuffer(string targetFilePath)
        {
            // Reset before the thread starts so a cancel left over from an earlier save does not
            // stop this one.
            _cancelSaveBuffer = false;
            Thread thr = new Thread(new ParameterizedThreadStart(saveBuffer));
            thr.Name = "Save Buffer Thread";
            // A background thread does not keep the process alive, so exiting the application ends
            // an unfinished save.
            thr.IsBackground = true;
            // The path travels as the thread's single object argument and is cast back in
            // saveBuffer.
            thr.Start(targetFilePath);
        }

        /// <summary>
        /// Copies the user data file unchanged to targetFilePath in 1 MB chunks. For example, a 2.5
        /// MB source gives circleCount 3, and the third pass reallocates the buffer to the 0.5 MB
        /// remainder.
        /// </summary>
        private void saveBuffer(object arg)
        {
            string targetFilePath = (string)arg;
            FormatReassembleResult result = FormatReassembleResult.Successful;
            int blockSize = 1024 * 1024;//1MB
            // Start is raised before the try, so it fires even when opening the source throws.
            bufferManager_OnSaveBufferStart();
            try
            {
                FileStream streamT = new FileStream(_userDataFilePath, FileMode.Open, FileAccess.Read);
                DriveInfo drive = new DriveInfo(targetFilePath);
                // Equal free space also counts as too little. This branch raises the end event
                // itself and returns, skipping the final bufferManager_OnSaveBufferEnd call so the
                // event fires once.
                if (drive.AvailableFreeSpace <= streamT.Length)
                {
                    streamT.Close();
                    if (OnSaveBufferEnd != null)
                    {
                        result = FormatReassembleResult.HardDriveSpaceNotEnough;
                        OnSaveBufferEnd(result);
                    }
                    return;
                }
                // Ceiling division: exactly 3 MB gives 3 passes, and 3 MB plus one byte gives 4.
                long circleCount = streamT.Length / blockSize;
                if (streamT.Length % blockSize != 0) circleCount = circleCount + 1;

                // FileMode.Create truncates an existing target, and this happens only after the
                // free-space check has passed.
                FileStream outputStream = new FileStream(targetFilePath, FileMode.Create);
                byte[] buffer = new byte[blockSize];

                for (int i = 0; i < circleCount; i++)
                {
                    long remainSize = streamT.Length - streamT.Position;
                    if (remainSize >= blockSize) streamT.Read(buffer, 0, buffer.Length);
                    else
                    {
                        // A buffer of exactly the remainder keeps Write from copying leftover
                        // bytes of the previous chunk; this can only happen on the last pass.
                        buffer = new byte[remainSize];
                        streamT.Read(buffer, 0, buffer.Length);
                    }

                    outputStream.Write(buffer, 0, buffer.Length);

                    // Uses the index of the chunk just written, so three chunks report 0, 33 and
                    // 66; the end event marks completion.
                    bufferManager_OnSaveBufferProcessChanged("Buffer saving...", (int)(i * 100 / circleCount));
                    // Checked after the write, so a cancel still leaves the current chunk in the
                    // partly written target.
                    if (_cancelSaveBuffer)
                    {
                        result = FormatReassembleResult.Cancel;
                        break;
                    }
                }
                outputStream.Close();
                streamT.Close();
            }
            catch (Exception ex)
            {
                // Any exception while opening, checking or copying is reported as Cancel rather
                // than as a separate error result.
                result = FormatReassembleResult.Cancel;
                ErrorManager.write(ex);
            }

            bufferManager_OnSaveBufferEnd(result);
        }

        public void startSaveBufferPOF(string targetFilePath, CurrentDriverSetting currentDriverSetting)
        {
            _cancelSaveBuffer = false;
            Thread thr = new Thread(new ParameterizedThreadStart(saveBufferPOF));
            thr.Name = "Save Buffer POF Thread";
            thr.IsBackground = true;
            // Both arguments are boxed into one object array because ParameterizedThreadStart
            // takes a single object; saveBufferPOF unpacks them by position.
            thr.Start(new object[] { targetFilePath, currentDriverSetting });
        }

        /// <summary>
        /// Writes a 12-byte file header followed by typed records. Each record is a 2-byte type, a
        /// 4-byte little-endian length and the data. A running CRC16 is fed each header and record
        /// buffer as it is written, and the result is stored in a final record.
        /// </summary>
        private void saveBufferPOF(object arg)
        {
            object[] args = (object[])arg;
            string targetFilePath = (string)args[0];
            CurrentDriverSetting currentDriverSetting = (CurrentDriverSetting)args[1];
            FormatReassembleResult result = FormatReassembleResult.Successful;
            int blockSize = 1024 * 1024;//1MB
            bufferManager_OnSaveBufferStart();
            try
            {
                FileStream streamT = new FileStream(_userDataFilePath, FileMode.Open, FileAccess.Read);
                DriveInfo drive = new DriveInfo(targetFilePath);
                if (drive.AvailableFreeSpace <= streamT.Length)
                {
                    streamT.Close();
                    if (OnSaveBufferEnd != null)
                    {
                        result = FormatReassembleResult.HardDriveSpaceNotEnough;
                        OnSaveBufferEnd(result);
                    }
                    return;
                }
                long circleCount = streamT.Length / blockSize;
                if (streamT.Length % blockSize != 0) circleCount = circleCount + 1;

                FileStream outputStream = new FileStream(targetFilePath, FileMode.Create);
                CRCCalculator crcCalculator = new CRCCalculator();

                // The header is a 4-byte tag (POF plus a zero byte), a 2-byte zero field, 2
                // version bytes and the 4 headerLength bytes, 12 bytes in all.
                byte[] recordType = System.Text.Encoding.Default.GetBytes("POF\u0000");
                byte[] length = new byte[2];
                byte[] version = new byte[] { 0x01, 0x00 };
                byte[] headerLength = new byte[] { 0x05, 0x00, 0x00, 0x00 };
                byte[] buffer = new byte[4 + length.Length + version.Length + headerLength.Length];
                int index = 0;
                Array.Copy(recordType, 0, buffer, index, recordType.Length);
                index += recordType.Length;
                Array.Copy(length, 0, buffer, index, length.Length);
                index += length.Length;
                Array.Copy(version, 0, buffer, index, version.Length);
                index += version.Length;
                Array.Copy(headerLength, 0, buffer, index, headerLength.Length);
                outputStream.Write(buffer, 0, buffer.Length);
                // Feeding each written buffer into the same calculator builds one CRC over the
                // file in write order.
                crcCalculator.calculateCRC(buffer, int.MaxValue);
                bufferManager_OnSaveBufferProcessChanged("Buffer saving...", 10);

                recordType = new byte[] { 0x01, 0x00 };
                byte[] recordData = System.Text.Encoding.Default.GetBytes("for LANDABEX programmer");
                // Only the first length byte holds recordData.Length; the other three stay zero.
                length = new byte[] { (byte)recordData.Length, 0x00, 0x00, 0x00 };
                buffer = new byte[6 + recordData.Length];
                index = 0;
                Array.Copy(recordType, 0, buffer, index, recordType.Length);
                index += recordType.Length;
                Array.Copy(length, 0, buffer, index, length.Length);
                index += length.Length;
                Array.Copy(recordData, 0, buffer, index, recordData.Length);
                outputStream.Write(buffer, 0, buffer.Length);
                crcCalculator.calculateCRC(buffer, int.MaxValue);
                bufferManager_OnSaveBufferProcessChanged("Buffer saving...", 20);

                recordType = new byte[] { 0x02, 0x00 };
                // The part number string becomes the data of record 0x02, with its length set in
                // the same way as record 0x01.
                recordData = System.Text.Encoding.Default.GetBytes(currentDriverSetting.PartNumberInfo.PartNumber);
                length = new byte[] { (byte)recordData.Length, 0x00, 0x00, 0x00 };
                buffer = new byte[6 + recordData.Length];
                index = 0;
                Array.Copy(recordType, 0, buffer, index, recordType.Length);
                index += recordType.Length;
                Array.Copy(length, 0, buffer, index, length.Length);
                index += length.Length;
                Array.Copy(recordData, 0, buffer, index, recordData.Length);
                outputStream.Write(buffer, 0, buffer.Length);
                crcCalculator.calculateCRC(buffer, int.MaxValue);
                bufferManager_OnSaveBufferProcessChanged("Buffer saving...", 30);

                recordType = new byte[] { 0x03, 0x00 };
                // Empty data makes this record just 6 bytes, with a zero length.
                recordData = System.Text.Encoding.Default.GetBytes(""); //executionNotes 
                length = new byte[] { (byte)recordData.Length, 0x00, 0x00, 0x00 };
                buffer = new byte[6 + recordData.Length];
                index = 0;
                Array.Copy(recordType, 0, buffer, index, recordType.Length);
                index += recordType.Length;
                Array.Copy(length, 0, buffer, index, length.Length);
                index += length.Length;
                Array.Copy(recordData, 0, buffer, index, recordData.Length);
                outputStream.Write(buffer, 0, buffer.Length);
                crcCalculator.calculateCRC(buffer, int.MaxValue);
                bufferManager_OnSaveBufferProcessChanged("Buffer saving...", 40);

                recordType = new byte[] { 0x11, 0x00 };
                byte[] reserved = new byte[4];
                byte[] recordId = new byte[2];
                byte[] programTag = new byte[4];
                byte[] chainType = new byte[] { 0x01, 0x00 };
                // The whole source is read into memory at once and copied again into the record
                // buffer, so this record needs about twice the file's size in memory.
                byte[] bitData = new byte[streamT.Length];
                // Length is 4 reserved + 2 id + 4 tag + 2 chain type bytes + the file length. A
                // 1000-byte file gives 1012, written little-endian as F4 03 00 00.
                long headerLength2 = reserved.Length + recordId.Length + programTag.Length + chainType.Length + bitData.Length;
                length = new byte[] { (byte)headerLength2, (byte)(headerLength2 >> 8), (byte)(headerLength2 >> 16), (byte)(headerLength2 >> 24) };
                streamT.Read(bitData, 0, bitData.Length);
                buffer = new byte[6 + headerLength2];
                index = 0;
                Array.Copy(recordType, 0, buffer, index, recordType.Length);
                index += recordType.Length;
                Array.Copy(length, 0, buffer, index, length.Length);
                index += length.Length;
                Array.Copy(reserved, 0, buffer, index, reserved.Length);
                index += reserved.Length;
                Array.Copy(recordId, 0, buffer, index, recordId.Length);
                index += recordId.Length;
                Array.Copy(programTag, 0, buffer, index, programTag.Length);
                index += programTag.Length;
                Array.Copy(chainType, 0, buffer, index, chainType.Length);
                index += chainType.Length;
                Array.Copy(bitData, 0, buffer, index, bitData.Length);
                outputStream.Write(buffer, 0, buffer.Length);
                crcCalculator.calculateCRC(buffer, int.MaxValue);
                bufferManager_OnSaveBufferProcessChanged("Buffer saving...", 90);

                recordType = new byte[] { 0x08, 0x00 };
                length = new byte[] { 0x02, 0x00, 0x00, 0x00 };
                // The CRC record's own type and length bytes join the CRC before it is read out,
                // but its two data bytes do not.
                crcCalculator.calculateCRC(recordType, int.MaxValue);
                crcCalculator.calculateCRC(length, int.MaxValue);
                // Stored low byte first, matching the little-endian lengths.
                byte[] crc16 = new byte[] { (byte)(crcCalculator.CRC16), (byte)(crcCalculator.CRC16 >> 8) };
                buffer = new byte[6 + crc16.Length];
                index = 0;
                Array.Copy(recordType, 0, buffer, index, recordType.Length);
                index += recordType.Length;
                Array.Copy(length, 0, buffer, index, length.Length);
                index += length.Length;
                Array.Copy(crc16, 0, buffer, index, crc16.Length);
                outputStream.Write(buffer, 0, buffer.Length);
                bufferManager_OnSaveBufferProcessChanged("Buffer saving...", 100);

                if (outputStream != null) outputStream.Close();
                if (streamT != null) streamT.Close();
            }
            catch (Exception ex)
            {
                result = FormatReassembleResult.Cancel;
                ErrorManager.write(ex);
            }
            bufferManager_OnSaveBufferEnd(result);
        }

        public void startSaveBufferJEDEC(string targetFilePath, CurrentDriverSetting currentDriverSetting, ulong totalChecksum)
        {
            _cancelSaveBuffer = false;
            Thread thr = new Thread(new ParameterizedThreadStart(saveBufferJEDEC));
            thr.Name = "Save Buffer JEDEC Thread";
            thr.IsBackground = true;
            thr.Start(new object[] { targetFilePath, currentDriverSetting, totalChecksum });
        }

        /// <summary>
        /// Writes the buffer as fuse map text: a part number line, a fixed note line, a QF fuse
        /// count, L lines of bits and a C checksum line. PLD buffers can add E and U lines. Bits go
        /// least significant first within each byte, so byte 0x05 becomes 10100000.
        /// </summary>
        private void saveBufferJEDEC(object arg)
        {
            object[] args = (object[])arg;
            string targetFilePath = (string)args[0];
            CurrentDriverSetting currentDriverSetting = (CurrentDriverSetting)args[1];
            ulong totalChecksum = (ulong)args[2];
            FormatReassembleResult result = FormatReassembleResult.Successful;
            // Ten bytes per read, so each L line carries up to 80 fuse bits.
            int blockSize = 10;
            bufferManager_OnSaveBufferStart();
            try
            {
                FileStream streamT = new FileStream(_userDataFilePath, FileMode.Open, FileAccess.Read);
                DriveInfo drive = new DriveInfo(targetFilePath);
                if (drive.AvailableFreeSpace <= streamT.Length)
                {
                    streamT.Close();
                    if (OnSaveBufferEnd != null)
                    {
                        result = FormatReassembleResult.HardDriveSpaceNotEnough;
                        OnSaveBufferEnd(result);
                    }
                    return;
                }
                FileStream outputStream = new FileStream(targetFilePath, FileMode.Create);
                string partNumber = string.Format("{0}({1})\r\n", currentDriverSetting.PartNumberInfo.PartNumber, currentDriverSetting.PartNumberInfo.Package);
                byte[] buffer = System.Text.Encoding.Default.GetBytes(partNumber);
                outputStream.Write(buffer, 0, buffer.Length);
                partNumber = "Fuse map produced by ALL-300G device programmer*\r\n";
                buffer = System.Text.Encoding.Default.GetBytes(partNumber);
                outputStream.Write(buffer, 0, buffer.Length);
                long bitCount;
                // PLD buffers give the exact fuse count, which need not fill the last byte. Other
                // buffers use every bit of the file, so 100 bytes give QF800.
                if (this.BufferInfo is PLDBufferInfo)
                {
                    PLDBufferInfo pldBufferInfo = (PLDBufferInfo)this.BufferInfo;
                    bitCount = pldBufferInfo.MainLength;
                }
                else
                    bitCount = streamT.Length * 8;
                partNumber = string.Format("QF{0}*\r\n", bitCount);
                buffer = System.Text.Encoding.Default.GetBytes(partNumber);
                outputStream.Write(buffer, 0, buffer.Length);

                byte[] readBuffer = new byte[blockSize];
                // position counts bits, not bytes, and only advances inside the inner loop; the
                // inner break stops at bitCount even partway through a byte.
                for (long position = 0; position < bitCount; )
                {
                    int count = streamT.Read(readBuffer, 0, readBuffer.Length);
                    long lineStart = position;
                    string lineString = string.Empty;
                    for (int i = 0; i < count; i++)
                    {
                        for (int j = 0; j < 8; j++)
                        {
                            if (position >= bitCount) break;
                            if ((readBuffer[i] & (1 << j)) != 0) lineString += "1";
                            else lineString += "0";
                            position++;
                        }
                    }
                    // The line label is the index of its first bit padded to eight digits, so the
                    // second ten-byte line is L00000080.
                    partNumber = string.Format("L{0} {1}*\r\n", lineStart.ToString("D8"), lineString);
                    buffer = System.Text.Encoding.Default.GetBytes(partNumber);
                    outputStream.Write(buffer, 0, buffer.Length);
                    // Percent of fuse bits written so far.
                    bufferManager_OnSaveBufferProcessChanged("Buffer saving...", (int)(position * 100 / bitCount));
                }

                // X4 pads to at least four hex digits and Substring keeps the last four, so only
                // the low 16 bits appear; 0x12ABCD gives CABCD*.
                string cs = totalChecksum.ToString("X4");
                partNumber = string.Format("C{0}*\r\n", cs.Substring(cs.Length - 4, 4));
                buffer = System.Text.Encoding.Default.GetBytes(partNumber);
                outputStream.Write(buffer, 0, buffer.Length);
                if (this.BufferInfo is PLDBufferInfo)
                {
                    PLDBufferInfo pldBufferInfo = (PLDBufferInfo)this.BufferInfo;
                    if (pldBufferInfo.ElecticalFuseBuffer != null)
                    {
                        // Seeks to the byte that holds bit DeviceStart; m handles the bit offset
                        // inside that byte.
                        streamT.Position = pldBufferInfo.ElecticalFuseBuffer.DeviceStart / 8;
                        bitCount = pldBufferInfo.ElecticalFuseBuffer.Length;
                        for (long position2 = 0; position2 < bitCount; )
                        {
                            int count = streamT.Read(readBuffer, 0, readBuffer.Length);
                            // m skips the low DeviceStart % 8 bits of the first byte in each read
                            // and resets to 0 for the rest of that read. For example, DeviceStart
                            // 13 seeks to byte 1 and starts at bit 5.
                            int m = (int)(pldBufferInfo.ElecticalFuseBuffer.DeviceStart % 8);
                            long lineStart = position2;
                            string lineString = string.Empty;
                            for (int i = 0; i < count; i++)
                            {
                                for (int j = m; j < 8; j++)
                                {
                                    if (position2 >= bitCount) break;
                                    if ((readBuffer[i] & (1 << j)) != 0) lineString += "1";
                                    else lineString += "0";
                                    position2++;
                                }
                                m = 0;
                            }
                            // Each read of up to ten bytes becomes its own E line, with no bit
                            // index prefix.
                            partNumber = string.Format("E{0}*\r\n", lineString);
                            buffer = System.Text.Encoding.Default.GetBytes(partNumber);
                            outputStream.Write(buffer, 0, buffer.Length);
                        }
                    }
                }
                // A fixed 95 marks the electrical fuse section as done, whatever its size.
                bufferManager_OnSaveBufferProcessChanged("Buffer saving...", 95);
                if (this.BufferInfo is PLDBufferInfo)
                {
                    PLDBufferInfo pldBufferInfo = (PLDBufferInfo)this.BufferInfo;
                    if (pldBufferInfo.UserFuseBuffer != null)
                    {
                        // Same layout as the E section, but reads the user fuse range into U
                        // lines.
                        streamT.Position = pldBufferInfo.UserFuseBuffer.DeviceStart / 8;
                        bitCount = pldBufferInfo.UserFuseBuffer.Length;
                        for (long position2 = 0; position2 < bitCount; )
                        {
                            int count = streamT.Read(readBuffer, 0, readBuffer.Length);
                            int m = (int)(pldBufferInfo.UserFuseBuffer.DeviceStart % 8);
                            long lineStart = position2;
                            string lineString = string.Empty;
                            for (int i = 0; i < count; i++)
                            {
                                for (int j = m; j < 8; j++)
                                {
                                    if (position2 >= bitCount) break;
                                    if ((readBuffer[i] & (1 << j)) != 0) lineString += "1";
                                    else lineString += "0";
                                    position2++;
                                }
                                m = 0;
                            }
                            partNumber = string.Format("U{0}*\r\n", lineString);
                            buffer = System.Text.Encoding.Default.GetBytes(partNumber);
                            outputStream.Write(buffer, 0, buffer.Length);
                        }
                    }
                }
                bufferManager_OnSaveBufferProcessChanged("Buffer saving...", 100);
                if (outputStream != null) outputStream.Close();
                if (streamT != null) streamT.Close();
            }
            catch (Exception ex)
            {
                result = FormatReassembleResult.Cancel;
                ErrorManager.write(ex);
            }
            bufferManager_OnSaveBufferEnd(result);
        }

        public void startSaveBufferNANDBinary(string targetFilePath, int startBlockMsg, int endBlockMsg, NANDBufferSetting bufferSetting)
        {
            _cancelSaveBuffer = false;
            Thread thr = new Thread(new ParameterizedThreadStart(saveBufferNANDBinary));
            thr.Name = "Save Buffer NANDBinary Thread ";
            thr.IsBackground = true;
            thr.Start(new object[] { targetFilePath, startBlockMsg, endBlockMsg, bufferSetting});
        }

        /// <summary>
        /// Copies only the pages whose block index falls in startBlocks..endBlocks inclusive. A
        /// page is mainSize plus spareSize bytes, and every blockPages pages form one block. With
        /// 64 pages per block, start 1 and end 2 write pages 64 to 191; pages outside the range are
        /// still read but not written.
        /// </summary>
        private void saveBufferNANDBinary(object arg)
        {
            object[] args = (object[])arg;
            string targetFilePath = (string)args[0];
            int startBlocks = (int)args[1];
            int endBlocks = (int)args[2];
            NANDBufferSetting bufferSetting = (NANDBufferSetting)args[3];

            FormatReassembleResult result = FormatReassembleResult.Successful;
            int mainSize = bufferSetting.SettingInfo.MainSize;
            int spareSize = bufferSetting.SettingInfo.SpareSize;
            int blockPages = bufferSetting.SettingInfo.BlockPages;
            int currentBlocks = 0;
            // Despite the name, this is one page with its spare area, the unit each loop pass
            // reads.
            int blockSize=mainSize+spareSize;

            bufferManager_OnSaveBufferStart();
            try
            {
                FileStream streamT = new FileStream(_userDataFilePath, FileMode.Open, FileAccess.Read);
                DriveInfo drive = new DriveInfo(targetFilePath);
                if (drive.AvailableFreeSpace <= streamT.Length)
                {
                    streamT.Close();
                    if (OnSaveBufferEnd != null)
                    {
                        result = FormatReassembleResult.HardDriveSpaceNotEnough;
                        OnSaveBufferEnd(result);
                    }
                    return;
                }
                long circleCount = streamT.Length / blockSize;
                if (streamT.Length % blockSize != 0) circleCount = circleCount + 1;

                FileStream outputStream = new FileStream(targetFilePath, FileMode.Create);
                byte[] buffer = new byte[blockSize];

                for (int i = 0; i < circleCount; i++)
                {
                    long remainSize = streamT.Length - streamT.Position;
                    if (remainSize >= blockSize) streamT.Read(buffer, 0, buffer.Length);
                    else
                    {
                        buffer = new byte[remainSize];
                        streamT.Read(buffer, 0, buffer.Length);
                    }

                    // The range test runs before the block counter advances, so the last page of a
                    // block still counts toward that block.
                    if (currentBlocks >= startBlocks && currentBlocks <= endBlocks)
                    {
                        outputStream.Write(buffer, 0, buffer.Length);
                    }

                    //Blocks number
                    if ((i + 1) % blockPages == 0)
                    {
                        currentBlocks++;
                    }

                    bufferManager_OnSaveBufferProcessChanged("Buffer saving...", (int)(i * 100 / circleCount));
                    if (_cancelSaveBuffer)
                    {
                        result = FormatReassembleResult.Cancel;
                        break;
                    }
                }
                outputStream.Close();
                streamT.Close();
            }
            catch (Exception ex)
            {
                result = FormatReassembleResult.Cancel;
                ErrorManager.write(ex);
            }

            bufferManager_OnSaveBufferEnd(result);
        }

        public void startSaveBufferImageSpare(string targetFilePath, int startBlockMsg, int endBlockMsg, NANDBufferSetting bufferSetting)
        {
            _cancelSaveBuffer = false; //Image spare *.Spr
            Thread thr = new Thread(new ParameterizedThreadStart(saveBufferImageSpare));
            thr.Name = "Save Buffer ImageSpare Thread";
            thr.IsBackground = true;
            thr.Start(new object[] { targetFilePath, startBlockMsg, endBlockMsg, bufferSetting });
        }

        /// <summary>
        /// Works like saveBufferNANDBinary, but splits each page. Main bytes go to targetFilePath
        /// and spare bytes to a file with the same name and the extension .Spr, so out.bin pairs
        /// with out.Spr.
        /// </summary>
        private void saveBufferImageSpare(object arg)
        {
            object[] args = (object[])arg;
            string targetFilePath = (string)args[0];
            int startBlocks = (int)args[1];
            int endBlocks = (int)args[2];
            NANDBufferSetting bufferSetting = (NANDBufferSetting)args[3];

            FormatReassembleResult result = FormatReassembleResult.Successful;
            int mainSize = bufferSetting.SettingInfo.MainSize;
            int spareSize = bufferSetting.SettingInfo.SpareSize;
            int blockPages = bufferSetting.SettingInfo.BlockPages;
            int currentBlocks = 0;
            int blockSize = mainSize + spareSize;

            bufferManager_OnSaveBufferStart();
            try
            {
                FileStream streamT = new FileStream(_userDataFilePath, FileMode.Open, FileAccess.Read);
                DriveInfo drive = new DriveInfo(targetFilePath);
                if (drive.AvailableFreeSpace <= streamT.Length)
                {
                    streamT.Close();
                    if (OnSaveBufferEnd != null)
                    {
                        result = FormatReassembleResult.HardDriveSpaceNotEnough;
                        OnSaveBufferEnd(result);
                    }
                    return;
                }
                long circleCount = streamT.Length / blockSize;
                if (streamT.Length % blockSize != 0) circleCount = circleCount + 1;

                string NewFilePath = targetFilePath;
                string NewSpareFilePath = Path.ChangeExtension(targetFilePath, ".Spr");
                FileStream outputStream = new FileStream(NewFilePath, FileMode.Create);
                FileStream outputSpareStream = new FileStream(NewSpareFilePath, FileMode.Create);
                byte[] buffer = new byte[mainSize];//Every blockSize includes mainSize and spareSize; This part is for mainSize
                byte[] sparebuffer = new byte[spareSize];//This part is for spareSize
                
                for (int i = 0; i < circleCount; i++)
                {
                    long remainSize = streamT.Length - streamT.Position;
                    // A full page is read as main bytes then spare bytes, matching the page
                    // layout; a trailing partial page is read into the main buffer only.
                    if (remainSize >= blockSize)
                    {
                        streamT.Read(buffer, 0, buffer.Length);
                        streamT.Read(sparebuffer, 0, sparebuffer.Length);
                    }
                    else
                    {
                        buffer = new byte[remainSize];
                        streamT.Read(buffer, 0, buffer.Length);
                    }

                    // Both files get the same page range, so the .Spr file holds spareSize bytes
                    // for each main page written.
                    if (currentBlocks >= startBlocks && currentBlocks <= endBlocks)
                    {
                        outputStream.Write(buffer, 0, buffer.Length); //For main part image data
                        outputSpareStream.Write(sparebuffer, 0, sparebuffer.Length); //For spare part data
                    }

                    //Blocks number
                    if ((i + 1) % blockPages == 0)
                    {
                        currentBlocks++;
                    }

                    bufferManager_OnSaveBufferProcessChanged("Buffer saving...", (int)(i * 100 / circleCount));
                    if (_cancelSaveBuffer)
                    {
                        result = FormatReassembleResult.Cancel;
                        break;
                    }
                }
                outputStream.Close();
                outputSpareStream.Close();
                streamT.Close();
            }
            catch (Exception ex)
            {
                result = FormatReassembleResult.Cancel;
                ErrorManager.write(ex);
            }

            bufferManager_OnSaveBufferEnd(result);
        }

        /// <summary>
        /// The null check skips raising when no handler is attached; every save event except the
        /// low-space end event goes through these three helpers.
        /// </summary>
        internal void bufferManager_OnSaveBufferStart()
        {
            if (OnSaveBufferStart != null) OnSaveBufferStart();
        }

        internal void bufferManager_OnSaveBufferProcessChanged(string str, int process)
        {
            if (OnSaveBufferProgressChanged != null) OnSaveBufferProgressChanged(str, process);
        }

        internal void bufferManager_OnSaveBufferEnd(FormatReassembleResult result)
        {
            if (OnSaveBufferEnd != null) OnSaveBufferEnd(result);
        }
    }
}
