/*
 * Copies a window of a binary source file into a destination image exactly LengthInByte bytes
 * long, and pads every byte outside the window with fill values. convert checks the sizes and
 * start addresses, asking the user through a MessageBox when the source is larger than the buffer.
 * It then runs startConvert and raises OnConvertEnd with the outcome. startConvert works in three
 * phases on one target stream: leading fill up to BufferStartAddress, a copy of source bytes
 * FileStartAddress..FileEndAddress, and tail fill. Per-sub-buffer fill values are used when a
 * custom blank list matches the sub-buffer list; currentAddress carries the next target offset
 * through all three phases.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DorreVex;

namespace Ipe300Common
{
    public class Binary_NCF:IUserDataConverter
    {
        /// <summary>
        /// Supplies the source and destination paths, the inclusive source window
        /// FileStartAddress..FileEndAddress, the target offset, the buffer layout and the fill
        /// settings that both methods read.
        /// </summary>
        private UserDataConvertInfo _convertInfo;

        /// <summary>
        /// Raised with the CreateFileError resource text plus the exception details when
        /// startConvert catches an exception.
        /// </summary>
        public event Action<string> OnMessageBoxShowed;
        /// <summary>
        /// Receives a whole percentage, currentAddress * 100 / LengthInByte; for example, 3 MiB
        /// written into a 4 MiB image reports 75.
        /// </summary>
        public event Action<int> OnConvertProgressChanged;
        /// <summary>
        /// Raised once at the end of every convert call, carrying true only when startConvert
        /// finished without an exception.
        /// </summary>
        public event Action<bool> OnConvertEnd;
        public event Func<string, DialogResult> OnMessageBoxYesNoShowed;

        private volatile bool _cancelConverter = false;


        public Binary_NCF(UserDataConvertInfo convertInfo)
        {
            this._convertInfo = convertInfo;
        }

        /// <summary>
        /// A source larger than the buffer is only a warning, but choosing Cancel skips conversion
        /// and reports false. Start addresses beyond the file or buffer length show an error and
        /// also report false. A start exactly equal to that length is still accepted.
        /// </summary>
        public void convert()
        {
            bool retVal = false;

            DialogResult result = DialogResult.OK;

            System.IO.FileInfo fileInfo = new System.IO.FileInfo(_convertInfo.SourcePath);

            if (fileInfo.Length > (long)_convertInfo.BufferInfo.LengthInByte)
                result = MessageBox.Show(Properties.Resources.FileSizeLargerBufferSize, Properties.Resources.Warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);

            if (result == DialogResult.OK)
            {
                if (_convertInfo.FileStartAddress > fileInfo.Length)
                    MessageBox.Show(Properties.Resources.FileStartOutOfRange, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                else if (_convertInfo.BufferStartAddress > (long)_convertInfo.BufferInfo.LengthInByte)
                    MessageBox.Show(Properties.Resources.BufferStartOutOfRange, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                else
                    retVal = startConvert();
            }

            // Reached on every path, including a declined warning and the validation errors, so
            // listeners always receive a result.
            if (OnConvertEnd != null)
                OnConvertEnd(retVal);
        }

        public void cancelConvert()
        {
            _cancelConverter = true;
        }

        /// <summary>
        /// Returns true once the image is fully written. Any exception inside the try is logged and
        /// reported through OnMessageBoxShowed, and the method then returns false. Both streams are
        /// closed in the finally block in either case.
        /// </summary>
        private bool startConvert()
        {
            List<KeyValuePair<string, byte>> customBlankValueList = _convertInfo.CustomBlankValueList;
            MultiSubBufferInfo multiBufferInfo = (MultiSubBufferInfo)_convertInfo.BufferInfo;
            List<SubBufferInfo> subBufferInfoList = multiBufferInfo.SubBufferInfoList;
            bool retVal = false;
            bool bIsSkipedHeader = false;
            // Chunk size of 1 MiB (1048576 bytes); every read and every fill write moves at most
            // this many bytes per iteration.
            int BufferSize = 1048576;
            int numRead = 0;
            // Next target offset to write. It is not reset between phases, so the copy resumes
            // where the leading fill stopped and the tail fill resumes where the copy stopped.
            long currentAddress = 0;
            byte[] buffer = new byte[BufferSize];
            byte[] unusedByteBuffer = new byte[BufferSize];
            System.IO.FileStream _sourceStream = null;
            System.IO.FileStream _targetStream = null;

                try
                {
                    // An existing target of exactly LengthInByte bytes is opened in place when the
                    // fill mode is DontCare, which keeps its bytes outside the copied window. In
                    // every other case the file is created anew, and FileMode.Create truncates an
                    // existing one.
                    System.IO.FileMode fileMode = System.IO.FileMode.Create;

                    if (System.IO.File.Exists(_convertInfo.DestinationPath) == true)
                    {
                        if (_convertInfo.UnusedByte == FileUnusedByte.DontCare)
                        {
                            System.IO.FileInfo targetFileInfo = new System.IO.FileInfo(_convertInfo.DestinationPath);
                            if (targetFileInfo.Length == (long)_convertInfo.BufferInfo.LengthInByte)
                                fileMode = System.IO.FileMode.Open;
                            else
                                fileMode = System.IO.FileMode.Create;
                        }
                    }

                    // The fill buffer holds UnusedByteValue by default; the custom-blank branches
                    // overwrite its front part with per-sub-buffer values.
                    for (int index = 0; index < BufferSize; )
                        unusedByteBuffer[index++] = _convertInfo.UnusedByteValue;

                    _sourceStream = new System.IO.FileStream(_convertInfo.SourcePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    _targetStream = new System.IO.FileStream(_convertInfo.DestinationPath, fileMode, System.IO.FileAccess.Write);

                    // Only a newly created file needs bytes 0..BufferStartAddress-1 written; a
                    // file opened in place already has them.
                    if (fileMode == System.IO.FileMode.Create)
                    {
                        // Per-sub-buffer fill applies only when custom values exist, their count
                        // equals the sub-buffer count, and the mode is DontCare; otherwise every
                        // leading byte is UnusedByteValue.
                        if (customBlankValueList.Count != 0 && customBlankValueList.Count == subBufferInfoList.Count
                            && _convertInfo.UnusedByte == FileUnusedByte.DontCare)
                        {
                            SubBufferInfo subBufferInfo = null;
                            // ToDictionary throws on a duplicate name, which lands in the catch
                            // below and fails the conversion.
                            Dictionary<string, byte> unusedByteDic = customBlankValueList.ToDictionary(x => x.Key, x => x.Value);
                            byte unusedByteValue = 0xFF;

                            while(true)
                            {
                                if (currentAddress == _convertInfo.BufferStartAddress)
                                    break;

                                long remainLength = _convertInfo.BufferStartAddress - currentAddress;
                                // Each chunk is min(1 MiB, bytes left before BufferStartAddress);
                                // for example, a start of 0x280000 gives writes of 0x100000,
                                // 0x100000 and 0x80000.
                                int writeLength = remainLength >= BufferSize ? unusedByteBuffer.Length : (int)remainLength;

                                // The sub-buffer is looked up again only when currentAddress
                                // leaves the current one's [BufferStart, BufferEnd) range. The
                                // first writeLength bytes are refilled only if the newly found
                                // sub-buffer has a custom value; otherwise the buffer is written
                                // with its previous contents.
                                if (subBufferInfo == null || !(currentAddress >= subBufferInfo.BufferStart && currentAddress < subBufferInfo.BufferEnd))
                                {
                                    subBufferInfo = subBufferInfoList.FirstOrDefault(info => currentAddress >= info.BufferStart && currentAddress < info.BufferEnd);

                                    if( subBufferInfo != null && unusedByteDic.TryGetValue(subBufferInfo.Name, out unusedByteValue))
                                    {
                                        for (int i = 0; i < writeLength; )
                                        {
                                            unusedByteBuffer[i++] = unusedByteValue;
                                        }
                                    }
                                    
                                }   

                                _targetStream.Write(unusedByteBuffer, 0, writeLength);
                                currentAddress += writeLength;
                                int temp1 = (int)((currentAddress * 100) / (long)_convertInfo.BufferInfo.LengthInByte);

                                if (OnConvertProgressChanged != null)
                                    OnConvertProgressChanged(temp1);

                            }

                        }
                        else
                        {
                            while (true)
                            {
                                if (currentAddress == _convertInfo.BufferStartAddress)
                                    break;

                                long remainLength = _convertInfo.BufferStartAddress - currentAddress;
                                int writeLength = remainLength >= BufferSize ? unusedByteBuffer.Length : (int)remainLength;

                                _targetStream.Write(unusedByteBuffer, 0, writeLength);
                                currentAddress += writeLength;
                                int temp1 = (int)((currentAddress * 100) / (long)_convertInfo.BufferInfo.LengthInByte);
                                if (OnConvertProgressChanged != null)
                                    OnConvertProgressChanged(temp1);
                            }
                        }
                    }
                    else if (fileMode == System.IO.FileMode.Open)
                    {
                        // For a file opened in place, the leading fill is skipped and writing
                        // starts at the window's target offset.
                        currentAddress = _convertInfo.BufferStartAddress;
                    }


                    // Source and target are positioned separately, so the byte at source offset
                    // FileStartAddress is written to target offset BufferStartAddress.
                    _sourceStream.Position = _convertInfo.FileStartAddress;
                    _targetStream.Position = _convertInfo.BufferStartAddress;

                    long m = _convertInfo.FileEndAddress - _convertInfo.FileStartAddress;

                    if (_convertInfo.FileEndAddress - _convertInfo.FileStartAddress > _sourceStream.Length)
                        m = _sourceStream.Length;

                    while (true)
                    {
                        int nRemainLength = 0;

                        // The read size is min(1 MiB, LengthInByte - currentAddress), so a read
                        // never asks for more bytes than still fit in the image. A request of zero
                        // makes Read return 0, which ends the loop.
                        if ((long)_convertInfo.BufferInfo.LengthInByte - currentAddress > BufferSize)
                            nRemainLength = buffer.Length;
                        else
                            nRemainLength = (int)((long)_convertInfo.BufferInfo.LengthInByte - currentAddress);

                        if ( nRemainLength < 0 )
                            break;

                        numRead = _sourceStream.Read(buffer, 0, nRemainLength);

                        // Ends the copy when the source is exhausted or the image is already full.
                        if (numRead == 0)
                            break;

                        // headerSize maps source offsets to target offsets (target = source +
                        // headerSize), so FileEndAddress + headerSize is the target offset of the
                        // last byte to copy. Example: FileStart 0x10 and BufferStart 0x100 give
                        // 0xF0.
                        long headerSize = _convertInfo.BufferStartAddress - _convertInfo.FileStartAddress;

                        if (currentAddress > (long)_convertInfo.BufferInfo.LengthInByte)
                        {
                        }
                        else if (_convertInfo.FileStartAddress != 0 && ! bIsSkipedHeader)
                        {
                            // This branch handles the first chunk when the window starts past
                            // offset 0. Because currentAddress equals BufferStartAddress here,
                            // requiredLength reduces to numRead. Example: with FileStart 0x10,
                            // FileEnd 0x1F, BufferStart 0x100 and 0x30 bytes read, 0x10F < 0x130,
                            // so nIO = 0x10 and the bytes land at 0x100..0x10F.
                            long requiredLength = currentAddress + (long) numRead - _convertInfo.FileStartAddress - headerSize;
                            _targetStream.Position = currentAddress;

                            int nIO = 0;

                            if ( _convertInfo.FileEndAddress + headerSize < currentAddress + requiredLength)
                                nIO = (int)(_convertInfo.FileEndAddress - _convertInfo.FileStartAddress )+ 1;
                            else
                                nIO = (int)requiredLength;

                            currentAddress += nIO;

                            // Trims the write so it never extends past LengthInByte.
                            if ( currentAddress > (long)_convertInfo.BufferInfo.LengthInByte )
                                nIO -= (int)(currentAddress - (long)_convertInfo.BufferInfo.LengthInByte);


                            _targetStream.Write(buffer, 0, nIO);
                            // Later chunks go to the general branch below. This branch reports no
                            // progress and does not test whether the image is full.
                            bIsSkipedHeader = true;
                        }
                        else
                        {
                            // Writes only while currentAddress lies between FileStartAddress and
                            // the target offset of FileEndAddress. Chunks read after that are
                            // consumed without writing until the source runs out or the image is
                            // full.
                            if (currentAddress >= _convertInfo.FileStartAddress && currentAddress <= (_convertInfo.FileEndAddress + headerSize))
                            {

                                long remainedLength = _convertInfo.FileEndAddress - currentAddress + headerSize;
                                int writeLength = 0;
                                _targetStream.Position = currentAddress;

                                // FileEndAddress is inclusive, hence the +1. Example: with
                                // headerSize 0, FileEnd 0xFF and 0x400 bytes read at offset 0,
                                // remainedLength is 0xFF, giving a 0x100-byte write.
                                if ( remainedLength < buffer.Length - 1 && remainedLength < numRead)
                                    writeLength = (int) remainedLength + 1;
                                else
                                    writeLength = numRead;

                                _targetStream.Write(buffer, 0, writeLength);
                                currentAddress += writeLength;
                            }

                            int temp1 = (int)((currentAddress * 100) / (long)_convertInfo.BufferInfo.LengthInByte);
                            if (OnConvertProgressChanged != null)
                                OnConvertProgressChanged(temp1);


                            // Stops as soon as the image is complete, even if source bytes remain.
                            if (currentAddress == (long)_convertInfo.BufferInfo.LengthInByte)
                                break;
                        }
                    }


                    // Only a target shorter than LengthInByte gets tail fill; a file opened in
                    // place already has full length and is left as it is.
                    if (_targetStream.Length < (long) _convertInfo.BufferInfo.LengthInByte)
                    {


                        if (customBlankValueList.Count != 0 && customBlankValueList.Count == subBufferInfoList.Count
                            && _convertInfo.UnusedByte == FileUnusedByte.DontCare)
                        {
                            SubBufferInfo subBufferInfo = null;

                            Dictionary<string, byte> unusedByteDic = customBlankValueList.ToDictionary(x => x.Key, x => x.Value);
                            byte unusedByteValue = 0xFF;

                            // Tail fill walks the sub-buffer list in list order with this index,
                            // never going back to an earlier entry.
                            int subBufferIndex = 0;

                            while (true)
                            {
                                if (currentAddress == (long)_convertInfo.BufferInfo.LengthInByte)
                                    break;

                                long remainLength = (long)_convertInfo.BufferInfo.LengthInByte - currentAddress;
                                int writeLength = remainLength >= BufferSize ? unusedByteBuffer.Length : (int)remainLength;

                                if (subBufferInfo == null || ! (currentAddress < subBufferInfo.BufferEnd))
                                {
                                    if (subBufferIndex < subBufferInfoList.Count)
                                    {
                                        subBufferInfo = subBufferInfoList[subBufferIndex++];

                                        // Sub-buffers that end at or before currentAddress are
                                        // skipped with continue, without writing, until one still
                                        // ahead is found.
                                        if (!(currentAddress < subBufferInfo.BufferEnd))
                                            continue;

                                        // Gap before the selected sub-buffer: only the bytes up to
                                        // its BufferStart are written, and they are written as
                                        // 0xFF.
                                        if (currentAddress < subBufferInfo.BufferStart)
                                        {
                                            long temp = subBufferInfo.BufferStart - currentAddress;
                                            writeLength = (int)Math.Min(temp, writeLength);
                                            unusedByteValue = 0xFF;
                                        }
                                        else if (unusedByteDic.TryGetValue(subBufferInfo.Name, out unusedByteValue))
                                        {
                                            // Inside a sub-buffer with a custom value, this write
                                            // stops after BufferEnd - currentAddress + 1 bytes.
                                            // For a sub-buffer with no entry, unusedByteValue is
                                            // 0, since TryGetValue resets its out argument on a
                                            // miss.
                                            long temp = subBufferInfo.BufferEnd - currentAddress + 1;
                                            writeLength = (int)Math.Min(writeLength, temp);
                                        }
                                    }
                                }

                                

                                // The buffer is refilled on every pass because the chosen value
                                // can change between chunks.
                                for (int i = 0; i < writeLength; )
                                {
                                    unusedByteBuffer[i++] = unusedByteValue;
                                }

                                _targetStream.Write(unusedByteBuffer, 0, writeLength);
                                currentAddress += writeLength;
                                int temp1 = (int)((currentAddress * 100) / (long)_convertInfo.BufferInfo.LengthInByte);
                                if (OnConvertProgressChanged != null)
                                    OnConvertProgressChanged(temp1);

                            }
                        }
                        else
                        {

                            while (true)
                            {
                                if (currentAddress == (long)_convertInfo.BufferInfo.LengthInByte)
                                    break;

                                long remainLength = (long)_convertInfo.BufferInfo.LengthInByte - currentAddress;
                                if (remainLength >= BufferSize)
                                    remainLength = unusedByteBuffer.Length;

                                // Plain tail fill writes UnusedByteValue in chunks of up to 1 MiB
                                // until currentAddress reaches LengthInByte.
                                _targetStream.Write(unusedByteBuffer, 0, (int)remainLength);
                                currentAddress += remainLength;
                                int temp1 = (int)((currentAddress * 100) / (long)_convertInfo.BufferInfo.LengthInByte);


                                if (OnConvertProgressChanged != null)
                                    OnConvertProgressChanged(temp1);

                            }

                        }


                    }

                    retVal = true;
                }
                catch (Exception ex)
                {
                    // The exception is logged first and then shown through the event; retVal stays
                    // false.
                    ErrorManager.write(ex);
                    if (OnMessageBoxShowed != null)
                        OnMessageBoxShowed(Properties.Resources.CreateFileError + ex.ToString());
                }
                finally
                {
                    if (_sourceStream != null) _sourceStream.Close();
                    if (_targetStream != null) _targetStream.Close();
                }
            
            return retVal;
        }
    }
}
