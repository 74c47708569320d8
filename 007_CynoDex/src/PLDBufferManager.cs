/*
 * Manages one PLD buffer: it computes the buffer's checksum through a PLDBufferCalculateCheckCode
 * and forwards that object's start, progress and end events to its own listeners. It also writes
 * the buffer's user data out as a JEDEC-style fuse map text file on a background thread. The
 * checksum path needs the user data path to be set first; calculateChecksum builds a convert info
 * on first use and reuses it afterwards. On completion, the end handler records the resulting
 * check code in RunTimeInfo under the buffer's name before raising the end event.
 * setCustomCheckCode lets a caller supply check values directly and then takes the same completion
 * path.
 */
using System;
using DorreVex;
using System.Threading;
using System.IO;
using Ipe300Common;

namespace CynoDex
{
    public class PLDBufferManager : BufferManager
    {
        /// <summary>
        /// Number of user data bytes read per output line, so each full L line carries 80 fuse
        /// bits.
        /// </summary>
        private readonly int BufferSize = 10;

        #region Construct

        /// <summary>
        /// The constructor subscribes to the checksum calculator's events once, and the handlers
        /// forward them to this manager's events.
        /// </summary>
        public PLDBufferManager(PLDBufferInfo binaryBufferInfo)
        {
            this._bufferInfo = binaryBufferInfo;
            this._pldCheckCode = new PLDBufferCalculateCheckCode();

            this._pldCheckCode.OnCalculateCheckCodeStart += new System.Action(this.ChecksumCalculator_OnCalculateChecksumStart);
            this._pldCheckCode.OnCalculateCheckCodeProgressChanged += new System.Action<int>(this.ChecksumCalculator_OnCalculateChecksumProgressChanged);
            this._pldCheckCode.OnCalculateCheckCodeEnd += new System.Action<CalculateCheckCodeResult>(this.ChecksumCalculator_OnCalculateChecksumEnd);
        }

        PLDBufferCalculateCheckCode _pldCheckCode;
        PLDBufferInfo _bufferInfo;

        #endregion

        #region DataSource

        UserDataConvertInfo _convertInfo;

        public UserDataConvertInfo ConvertInfo 
        {
            get { return _convertInfo; }
            set { _convertInfo = value; } 
        }

        public override BufferInfo BufferInfo
        {
            get { return _bufferInfo; }
        }

        public PLDBufferInfo PLDBufferInfo
        {
            get { return _bufferInfo; }
        }

        public override CalculateCheckCode CheckCode
        {
            get { return _pldCheckCode; }
        }

        public PLDBufferCalculateCheckCode PLDCheckCode
        {
            get { return _pldCheckCode; }
        }
        #endregion

        #region Events
        public override event System.Action OnCalculateCheckCodeStart;
        public override event System.Action<int> OnCalculateCheckCodeProgressChanged;
        public override event System.Action<Ipe300Common.CalculateCheckCodeResult> OnCalculateCheckCodeEnd;
        #endregion

        public override void calculateChecksum()
        {
            
            if (!string.IsNullOrEmpty(this._userDataFilePath))
            {
                
                // The convert info is created only once and converts the user data file in place,
                // since source and destination are the same path. A convert info set through
                // ConvertInfo is used as it is.
                if (this._convertInfo == null)
                {
                    this._convertInfo = new UserDataConvertInfo(_bufferInfo.BlankValue);
                        
                    this._convertInfo.SourcePath = this._userDataFilePath;
                    this._convertInfo.DestinationPath = this._userDataFilePath;
                    
                    this._convertInfo.BufferInfo = _bufferInfo;
                    this._convertInfo.SwapStatus = SwapType.None;
                }
     
                _pldCheckCode.startCalculateChecksum(_convertInfo, _bufferInfo);
            }
        }

        public void startSaveJedecBuffer(string targetFilePath, CurrentDriverSetting currentDriverSetting)
        {
 
            // Clearing the flag before starting means a cancel from an earlier save does not stop
            // this one.
            this._cancelSaveBuffer = false;
            
            Thread saveBufferThread = new Thread(saveJedecBuffer);
            saveBufferThread.Name = "Save Buffer Thread";
            saveBufferThread.IsBackground = true;
            // The thread start method takes a single object, so the path and the driver setting
            // travel as a two-element array that saveJedecBuffer unpacks.
            saveBufferThread.Start(new object[] { targetFilePath, currentDriverSetting });
        }

        /// <summary>
        /// Reads the user data file through targetFileStream and writes the fuse map to
        /// targetFilePath through sourceFileStream. Each path ends by raising the save end event
        /// once, with Successful, HardDriveSpaceNotEnough or Cancel.
        /// </summary>
        private void saveJedecBuffer(object arg)
        {
            object[] args = (object[])arg;
            string targetFilePath = (string)args[0];
            CurrentDriverSetting currentDriverSetting = (CurrentDriverSetting)args[1];
            FormatReassembleResult result = FormatReassembleResult.Successful;

            this.bufferManager_OnSaveBufferStart();

            try
            {
                FileStream targetFileStream = new FileStream(this._userDataFilePath, FileMode.Open, FileAccess.Read);
                DriveInfo driveInfo = new DriveInfo(targetFilePath);
                // Free space is compared with the size of the binary input file. If the drive is
                // too full, the save ends before the output file is created.
                if (driveInfo.AvailableFreeSpace <= targetFileStream.Length)
                {
                    targetFileStream.Close();
                    result = FormatReassembleResult.HardDriveSpaceNotEnough;
                    this.bufferManager_OnSaveBufferEnd(result);
                    return;
                }

                FileStream sourceFileStream = new FileStream(targetFilePath, FileMode.Create, FileAccess.Write);
                StreamWriter sourceFileStreamWriter = new StreamWriter(sourceFileStream);

                string title = string.Format("\r\n{0}" + "\r\n" + "Fuse map produced by ALL-300G device programmer*",
                    currentDriverSetting.PartNumberInfo.PartNumber);
                sourceFileStreamWriter.WriteLine(title);

                ulong fuseNumber = 0;

                // The fuse count comes from the density when it is given in fuses, otherwise from
                // the byte length; for example, 100 bytes give QF800*.
                if (PLDBufferInfo.Unit == DorreVex.DensityUnit.Fuse)
                    fuseNumber = (ulong)PLDBufferInfo.Density;
                else
                    fuseNumber = this._bufferInfo.LengthInByte * 8;

                string fuseMapMessage = string.Format("QF{0}*", fuseNumber);
                sourceFileStreamWriter.WriteLine(fuseMapMessage);

                // Rounds up, so a 25-byte file gives 3 lines, and the last one reads only 5 bytes.
                long lineMax = targetFileStream.Length / this.BufferSize;
                if (targetFileStream.Length % this.BufferSize != 0)
                    lineMax++;

                ulong counter = 0;
                byte[] buffer = new byte[this.BufferSize];
                string lastType = "L";
                short checksum = 0;

                for (int i = 0; i < lineMax; i++)
                {
                    ulong startOfFusemap = counter;
                    long rest = targetFileStream.Length - targetFileStream.Position;

                    if (rest >= this.BufferSize)
                        targetFileStream.Read(buffer, 0, buffer.Length);
                    else
                    {
                        // The final, shorter chunk gets a buffer of exactly the remaining size, so
                        // the bit loop does not run over stale bytes.
                        buffer = new byte[rest];
                        targetFileStream.Read(buffer, 0, buffer.Length);
                    }

                    string resultString = string.Empty;

                    // Bits are taken least significant first, and counter is the running fuse
                    // index across all lines. The loop stops once counter equals the fuse count,
                    // and because break skips the increment, counter stays at that value for the
                    // check after the byte.
                    for (int j = 0; j < buffer.Length; j++)
                    {
                        for (int k = 0; k < 8; k++, counter++)
                        {
                            if (counter == fuseNumber)
                            {
                                break;
                            }
                            if (this._bufferInfo.ElecticalFuseBuffer != null)
                            {
                                // When the fuse index reaches the start of the electrical fuse
                                // area, the bits gathered so far are flushed as their own line,
                                // and later lines become E lines. Only L lines carry the ten-digit
                                // start address, such as L0000000080.
                                if ((long)counter == this._bufferInfo.ElecticalFuseBuffer.DeviceStart)
                                {
                                    string message;

                                    if (lastType == "L")
                                        message = string.Format("{0}{1} {2}*", lastType, startOfFusemap.ToString("D10"), resultString);
                                    else
                                        message = string.Format("{0}{1}*", lastType, resultString);

                                    sourceFileStreamWriter.WriteLine(message);

                                    lastType = "E";

                                    startOfFusemap = counter;
                                    resultString = string.Empty;
                                }
                            }

                            if (this._bufferInfo.UserFuseBuffer != null)
                            {
                                // The same split is made for the user fuse area, which turns later
                                // lines into U lines.
                                if ((long)counter == this._bufferInfo.UserFuseBuffer.DeviceStart)
                                {
                                    string message;

                                    if (lastType == "L")
                                        message = string.Format("{0}{1} {2}*", lastType, startOfFusemap.ToString("D10"), resultString);
                                    else
                                        message = string.Format("{0}{1}*", lastType, resultString);

                                    sourceFileStreamWriter.WriteLine(message);

                                    lastType = "U";

                                    startOfFusemap = counter;
                                    resultString = string.Empty;
                                }
                            }

                            if ((buffer[j] & (1 << k)) != 0) resultString += "1";
                            else resultString += "0";
                        }

                        // A byte is added to the checksum only if the section is still L after its
                        // last bit, so the byte in which an E or U area begins is left out.
                        if (lastType == "L") checksum += buffer[j];

                        if (counter == fuseNumber) break;
                    }

                    {
                        string message;

                        if (lastType == "L")
                            message = string.Format("{0}{1} {2}*", lastType, startOfFusemap.ToString("D10"), resultString);
                        else
                            message = string.Format("{0}{1}*", lastType, resultString);

                        // Each chunk ends with one line holding whatever bits were gathered since
                        // the last flush.
                        sourceFileStreamWriter.WriteLine(message);
                    }

                    //every 1024 lines send a message
                    if (i % 1024 == 0)
                        this.bufferManager_OnSaveBufferProcessChanged("Buffer saving...", (int)(i * 100 / lineMax));

                    // On cancel the loop stops, but the checksum line is still written and the
                    // file is closed with the lines written so far.
                    if (_cancelSaveBuffer)
                    {
                        result = FormatReassembleResult.Cancel;
                        break;
                    }
                }
                // The sum is a short, so it wraps at 16 bits: bytes adding up to 70000 leave 4464,
                // written as C1170*.
                sourceFileStreamWriter.WriteLine(string.Format("C{0}*", checksum.ToString("X")));
                sourceFileStreamWriter.Close();
                sourceFileStream.Close();
                targetFileStream.Close();
            }
            catch (Exception ex)
            {
                // Any exception during the save is logged and reported as Cancel.
                result = FormatReassembleResult.Cancel;
                ErrorManager.write(ex);
            }

            this.bufferManager_OnSaveBufferEnd(result);
        }

        #region Internal

        /// <summary>
        /// Clearing the path makes a later calculateChecksum do nothing until new data is set, and
        /// the calculator stops listening for the conversion.
        /// </summary>
        internal override void cancelImportUserData()
        {
            this._userDataFilePath = null;
            
            this._pldCheckCode.cancelCalculateChecksum();
        }

        /// <summary>
        /// Each supplied value is written to both the normal and the skip field, with CRC16 cut to
        /// 16 bits. The normal end handler then runs, so listeners and RunTimeInfo see the supplied
        /// values as a finished calculation.
        /// </summary>
        internal override void setCustomCheckCode(DorreVex.CustomCheckCode customCheckCode, Ipe300Common.CalculateCheckCodeResult result)
        {
            this._pldCheckCode.Checksum = customCheckCode.Checksum;
            this._pldCheckCode.ChecksumOfSkip = customCheckCode.Checksum;
            this._pldCheckCode.CRC16 = (ushort)customCheckCode.CRC16;
            this._pldCheckCode.CRC16OfSkip = (ushort)customCheckCode.CRC16;
            this._pldCheckCode.CRC32 = customCheckCode.CRC32;
            this._pldCheckCode.CRC32OfSkip = customCheckCode.CRC32;
            this._pldCheckCode.CalculatedResult = result;

            ChecksumCalculator_OnCalculateChecksumEnd(result);
        }

        #endregion

        #region Ipe300DataManager Events

        private void ChecksumCalculator_OnCalculateChecksumStart()
        {
            if (this.OnCalculateCheckCodeStart != null)
                this.OnCalculateCheckCodeStart();
        }

        private void ChecksumCalculator_OnCalculateChecksumProgressChanged(int progress)
        {
            if (this.OnCalculateCheckCodeProgressChanged != null)
                this.OnCalculateCheckCodeProgressChanged(progress);
        }

        private void ChecksumCalculator_OnCalculateChecksumEnd(CalculateCheckCodeResult result)
        {
            // The check code is recorded in RunTimeInfo only when the end event has a subscriber.
            if (this.OnCalculateCheckCodeEnd != null)
            {
                CustomCheckCode checkCode = new CustomCheckCode(this._pldCheckCode.Checksum, this._pldCheckCode.CRC16, this._pldCheckCode.CRC32);
                RunTimeInfo.addCheckCode(this._bufferInfo.Name, checkCode);
                
                this.OnCalculateCheckCodeEnd(result);
            }
        }

        #endregion
    }
}
