/*
 * Copies user data from one or more source files into a destination file on a background thread,
 * feeding the copied bytes into ChecksumCalculator and, in some variants, padding the output with
 * convertInfo.UnusedByteValue up to a required length. Each startCalculateChecksum overload calls
 * initialize and resetCalculator, then starts a worker whose arguments travel in an object array
 * unpacked by position. Every worker raises OnCalculcateBegin and loops in chunks until
 * CancelCalculate is set or the data ends, reporting progress as it goes. It then sets
 * CalculatedResult, and in its finally block closes its streams, on cancel resets and deletes the
 * destination, and raises OnCalculateFinish.
 */
using System;
using System.Net.Mime;
using System.Threading;
using System.Windows.Forms;
using Ipe300Common;
using System.IO;
using System.Collections.Generic;
using DorreVex;
namespace CynoDex
{
    public class ModuleCalculateCheckCode : CalculateCheckCode
    {
        /// <summary>
        /// Single-file variant: the worker copies SourcePath to DestinationPath in 1 MiB chunks, or
        /// only checksums the source when the two paths are equal. The call returns at once;
        /// completion is signalled by OnCalculateFinish from the worker thread.
        /// </summary>
        public void startCalculateChecksum(UserDataConvertInfo convertInfo)
        {
            initialize();
            resetCalculator();
            Thread t = new Thread(new ParameterizedThreadStart(calculateChecksum));
            t.Name = "Calculate Checksum Thread";
            // A background thread lets the process exit without waiting for a running calculation.
            t.IsBackground = true;
            t.Start(new object[] { convertInfo });
        }

        private void calculateChecksum(object convertArg)
        {
            // The argument is the one-element array built by startCalculateChecksum(convertInfo).
            object[] arg = (object[])convertArg;
            UserDataConvertInfo convertInfo = (UserDataConvertInfo)arg[0];

            // 0x10_0000 is 1,048,576 bytes (1 MiB), the largest chunk read per pass.
            int READ_BUFFER_SIZE = 0x10_0000;
            int readLength = 0;
            long totalReadLength = 0;
            byte[] buffer = null;
            OnCalculcateBegin();

            FileStream fs = null;
            FileStream destStream = null;

            try
            {
                fs = new FileStream(convertInfo.SourcePath, FileMode.Open, FileAccess.Read);
                // When source and destination are the same path no destination stream is opened,
                // so the loop only checksums and writes nothing.
                if (convertInfo.SourcePath != convertInfo.DestinationPath)
                    destStream = new FileStream(convertInfo.DestinationPath, FileMode.Create, FileAccess.Write);

                while (!CancelCalculate)
                {
                    // Each chunk is sized to what is left of the file, capped at 1 MiB: a
                    // 2,500,000-byte file is read as 1,048,576 + 1,048,576 + 402,848 bytes, with
                    // progress reported as 41, 83 and 100.
                    long remainder = fs.Length - totalReadLength;

                    if (remainder >= READ_BUFFER_SIZE)
                        buffer = new byte[READ_BUFFER_SIZE];
                    else
                        buffer = new byte[remainder];

                    readLength = fs.Read(buffer, 0, buffer.Length);
                    totalReadLength += readLength;

                    // The same buffer is checksummed and then written, so the checksum covers the
                    // bytes sent to the destination.
                    ChecksumCalculator.calculateChecksum(buffer);

                    if (destStream != null)
                        destStream.Write(buffer, 0, buffer.Length);

                    int progress = (int)(totalReadLength * 100 / fs.Length);
                    OnCalculateProcessChanged(progress);
                    // A zero-byte read ends the loop at end of stream; the length test ends it as
                    // soon as the whole file has been consumed, without an extra empty pass.
                    if (readLength == 0)
                        break;
                    if (totalReadLength == fs.Length)
                        break;
                }
                fs.Close();
                // After a cancel the loop exits without an exception, so this method leaves
                // CalculatedResult as it was instead of setting Successful.
                if (!CancelCalculate)
                    CalculatedResult = CalculateCheckCodeResult.Successful;
            }
            catch (IOException ex)
            {
                // Any IOException, including one from opening or writing the destination, is
                // reported as SourceFileNotExist; only its message is logged.
                CalculatedResult = CalculateCheckCodeResult.SourceFileNotExist;
                ErrorManager.write(ex.Message);
            }
            catch (Exception ex)
            {
                CalculatedResult = CalculateCheckCodeResult.UnknownError;
                ErrorManager.write(ex);
            }
            finally
            {
                // The source stream may already be closed by the try block; closing it again here
                // covers the exception path.
                if (fs != null)
                    fs.Close();
                if (destStream != null)
                    destStream.Close();

                // On cancel the partial checksum is discarded and the half-written destination is
                // removed, but only if it lies inside the project folder (see deleteTempUserData).
                if (CancelCalculate)
                {
                    resetCalculator();
                    deleteTempUserData(convertInfo);
                }
                OnCalculateFinish();
            }
        }

        /// <summary>
        /// Fill variant: copies the source like the single-file worker, then pads the destination
        /// with UnusedByteValue until bufferInfo.LengthInByte bytes have been counted, so a shorter
        /// source still yields output of the buffer length.
        /// </summary>
        public void startCalculateChecksum(UserDataConvertInfo convertInfo, BufferInfo bufferInfo)
        {
            initialize();
            resetCalculator();
            Thread t = new Thread(new ParameterizedThreadStart(calculateChecksumFillBuffer));
            t.Name = "Calculate Checksum Thread";
            t.IsBackground = true;
            t.Start(new object[] { convertInfo ,bufferInfo});
        }
         private void calculateChecksumFillBuffer(object convertArg)
        {
           object[] arg = (object[])convertArg;
            UserDataConvertInfo convertInfo = (UserDataConvertInfo)arg[0];
            BufferInfo bufferInfo =(BufferInfo)arg[1];
            int READ_BUFFER_SIZE = 0x10_0000;
            int readLength = 0;
            long totalReadLength = 0;
            byte[] buffer = null;
            OnCalculcateBegin();

            FileStream fs = null;
            FileStream destStream = null;

            try
            {
                fs = new FileStream(convertInfo.SourcePath, FileMode.Open, FileAccess.Read);
                if (convertInfo.SourcePath != convertInfo.DestinationPath)
                    destStream = new FileStream(convertInfo.DestinationPath, FileMode.Create, FileAccess.Write);

                while (!CancelCalculate)
                {
                    long remainder = fs.Length - totalReadLength;
                            // When the whole buffer fits in one chunk the read size is the buffer
                            // length itself, independent of the file size; otherwise the chunk is
                            // the remaining file size capped at 1 MiB.
                            if(bufferInfo.LengthInByte <= (ulong)READ_BUFFER_SIZE)
                            {
                                buffer = new byte[bufferInfo.LengthInByte];
                            }
                            else
                            {
                                if (remainder >= READ_BUFFER_SIZE)
                                    buffer = new byte[READ_BUFFER_SIZE];
                                else
                                    buffer = new byte[remainder];
                            }
                   
                            readLength = fs.Read(buffer, 0, buffer.Length);
                            totalReadLength += readLength;

                            ChecksumCalculator.calculateChecksum(buffer);

                            if (destStream != null)
                                destStream.Write(buffer, 0, buffer.Length);

                            // Progress and the stop condition are measured against the buffer
                            // length, not the file length, because the padding phase below
                            // continues the same count.
                            int progress = (int)(totalReadLength * 100 /(long)bufferInfo.LengthInByte);
                            OnCalculateProcessChanged(progress);
                            if (readLength == 0)
                                break;
                            if (totalReadLength == (long)bufferInfo.LengthInByte)
                                break;
                        
                    

                }
                fs.Close();
                // One 1 MiB block of UnusedByteValue is built once and reused for every padding
                // write.
                buffer = new byte[READ_BUFFER_SIZE];
                for (int i = 0; i < READ_BUFFER_SIZE; i++)
					buffer[i] = convertInfo.UnusedByteValue;
                
                    while (!CancelCalculate)
                    {
                        // Padding is skipped when source and destination are the same path, since
                        // there is no destination stream to write to.
                        if (destStream == null)
                            break;
                       
                        if (totalReadLength == (long)bufferInfo.LengthInByte)
                        {
                            break;
                        }
                        // delta is the padding still owed. Example: LengthInByte 3,000,000 and a
                        // 2,500,000-byte source leave totalReadLength at 2,500,000 after the copy,
                        // so one partial write of 500,000 bytes follows and the loop then stops on
                        // equality.
                        ulong delta = bufferInfo.LengthInByte - (ulong)totalReadLength;
						int num = READ_BUFFER_SIZE;
						// Full 1 MiB padding chunks go into the checksum on every pass; a final
						// shorter chunk is checksummed only when UnusedByte is
						// UseInChecksumAndCRC.
						if (delta >= (ulong)(long)READ_BUFFER_SIZE)
						{
							destStream.Write(buffer, 0, buffer.Length);
							ChecksumCalculator.calculateChecksum(buffer);
						}
						else
						{
							destStream.Write(buffer, 0, (int)delta);
							num = (int)delta;
							if (convertInfo.UnusedByte == FileUnusedByte.UseInChecksumAndCRC)
							{
								ChecksumCalculator.calculateChecksum(buffer, 0, (int)delta);
							}
						}

						// num keeps the padding count in step with totalReadLength so the equality
						// test above ends the loop.
						totalReadLength += num;
						int value = (int)(totalReadLength * 100 / (long)bufferInfo.LengthInByte);
						OnCalculateProcessChanged(value);
                    }
                
                if (!CancelCalculate)
                    CalculatedResult = CalculateCheckCodeResult.Successful;
            }
            catch (IOException ex)
            {
                CalculatedResult = CalculateCheckCodeResult.SourceFileNotExist;
                ErrorManager.write(ex.Message);
            }
            catch (Exception ex)
            {
                CalculatedResult = CalculateCheckCodeResult.UnknownError;
                ErrorManager.write(ex);
            }
            finally
            {
                if (fs != null)
                    fs.Close();
                if (destStream != null)
                    destStream.Close();
                if (CancelCalculate)
                {
                    resetCalculator();
                    deleteTempUserData(convertInfo);
                }
                OnCalculateFinish();
            }
        }

         /// <summary>
         /// Multi-file overload: the table's entries, looked up by keys 0 to Count-1, are written
         /// in that order into DestinationPath. If their combined size differs from
         /// BufferInfo.LengthInByte the padded slot-layout worker runs; otherwise the plain
         /// concatenation worker runs.
         /// </summary>
         public void startCalculateChecksum(UserDataConvertInfo convertInfo, Dictionary<int, ModuleUserDataSetting> userDataSettingTable)
         {
             initialize();
             resetCalculator();
             bool isFillFile = checkFillFile(convertInfo.BufferInfo.LengthInByte, userDataSettingTable);
             if (isFillFile)
             {
                 Thread t = new Thread(new ParameterizedThreadStart(calculateAndFillMultiFileChecksum));
                 t.Name = "Calculate Checksum Thread";
                 t.IsBackground = true;
                 t.Start(new object[] { convertInfo, userDataSettingTable });
             }
             else
             {
                 Thread t = new Thread(new ParameterizedThreadStart(calculateMultiFileChecksum));
                 t.Name = "Calculate Checksum Thread";
                 t.IsBackground = true;
                 t.Start(new object[] { convertInfo, userDataSettingTable });
             }
         }

         /// <summary>
         /// Sums the sizes of the files at keys 0..Count-1 and returns true when that total is not
         /// the buffer length. A missing key or missing file makes the dictionary indexer or
         /// FileInfo.Length throw here, on the caller's thread, before any worker starts.
         /// </summary>
         private bool checkFillFile(ulong bufferLength, Dictionary<int, ModuleUserDataSetting> userDataSettingTable)
         {
             ulong totalFileLength = 0;
             for (int i = 0; i < userDataSettingTable.Count; i++)
             {
                 FileInfo fi = new FileInfo(userDataSettingTable[i].FilePath);
                 totalFileLength += (ulong)fi.Length;
             }

             return bufferLength != totalFileLength;
         }

         /// <summary>
         /// Lays the files out in equal slots: slot i2 starts at averagePartition * i2, the file is
         /// placed at its StartAddress inside the slot, and the gap before it and the rest of the
         /// slot after it are filled with UnusedByteValue.
         /// </summary>
         private void calculateAndFillMultiFileChecksum(object arg)
         {
             object[] parameters = (object[])arg;

             UserDataConvertInfo convertInfo = (UserDataConvertInfo)parameters[0];
             Dictionary<int, ModuleUserDataSetting> userDataSettingTable = (Dictionary<int, ModuleUserDataSetting>)parameters[1];
             // i is the chunk size, 33 * 1024 * 1024 = 34,603,008 bytes, used both for file reads
             // and for fill writes.
             int i =33 * 1024 * 1024;
             ulong averagePartition = convertInfo.BufferInfo.LengthInByte / (ulong)userDataSettingTable.Count;
             // readTotalLength1 counts bytes read from the current file, readTotalLength2 bytes
             // written into the current slot (leading fill, file and trailing fill),
             // readTotalLength bytes written overall for progress.
             long readTotalLength1 = 0;
             long readTotalLength2 = 0;
             long readTotalLength = 0;
             int readLength = 0;

             byte[] buffer = null;

             OnCalculcateBegin();

             FileStream fs = null;
             FileStream destStream = null;
             try
             {
                 destStream = new FileStream(convertInfo.DestinationPath, FileMode.Create, FileAccess.Write);
                 for(int i2=0;i2<userDataSettingTable.Count;i2++)
                 {
                     readTotalLength2 = 0;
                     fs = new FileStream(userDataSettingTable[i2].FilePath, FileMode.Open, FileAccess.Read);

                     // Leading fill: the gap from the slot start to StartAddress is written but
                     // never checksummed. Example: a 4,194,304-byte buffer with two files gives
                     // 2,097,152-byte slots, and slot 1 with StartAddress 2,621,440 gets 524,288
                     // fill bytes.
                     if ((long)userDataSettingTable[i2].StartAddress != (long)averagePartition * i2)
                     {
                         buffer = new byte[i];
                         for (int i3 = 0; i3 < i; i3++)
                             buffer[i3] = convertInfo.UnusedByteValue;
                         while (!CancelCalculate)
                         {
                             ulong remainder = userDataSettingTable[i2].StartAddress - (averagePartition * (ulong)i2 + (ulong)readTotalLength2);

                             if (remainder == 0)
                             {
                                 break;
                             }


                             // Each fill write is capped at one chunk.
                             remainder = remainder >= (ulong)i? (ulong)i : remainder;

                             destStream.Write(buffer, 0, (int)remainder);

                             readTotalLength2 += (long)remainder;
                             readTotalLength += (long)remainder;
                             int progress1 = (int)(readTotalLength * 100/(long) convertInfo.BufferInfo.LengthInByte);
                             OnCalculateProcessChanged(progress1);
                         }
                     }

                     readTotalLength1 = 0;
                     while (!CancelCalculate)
                     {
                         long remainder = fs.Length - readTotalLength1;

                         if (remainder >= i)
                             buffer = new byte[i];
                         else
                             buffer = new byte[remainder];

                         // File bytes are always checksummed, and the destination is flushed after
                         // each chunk.
                         readLength = fs.Read(buffer, 0, buffer.Length);
                         readTotalLength1 += readLength;
                         readTotalLength2 += readLength;
                         readTotalLength += readLength;

                         ChecksumCalculator.calculateChecksum(buffer);

                         destStream.Write(buffer, 0, buffer.Length);

                         destStream.Flush();

                         int progress = (int)(readTotalLength * 100 / (long)convertInfo.BufferInfo.LengthInByte);
                         OnCalculateProcessChanged(progress);
                         if (readLength == 0)
                             break;
                         // Besides end of file, the copy also stops once the overall count reaches
                         // the buffer length.
                         if (readTotalLength == (long)convertInfo.BufferInfo.LengthInByte)
                             break;
                     }
                     fs.Close();

                     buffer = new byte[i];
                     for (int i3 = 0; i3 < i; i3++)
                         buffer[i3] = convertInfo.UnusedByteValue;
                     // Trailing fill: continuing the example, a 1,000,000-byte file leaves
                     // readTotalLength2 at 1,524,288, so 572,864 fill bytes complete the slot;
                     // these enter the checksum only with UseInChecksumAndCRC.
                     while (!CancelCalculate)
                     {
                         
                         // The loop ends when the whole buffer has been written or the current
                         // slot is full.
                         if (readTotalLength == (long)convertInfo.BufferInfo.LengthInByte)
                         {
                             break;


                        }
                         if(readTotalLength2 == (long)averagePartition)
                         {
                             break;
                         
                         }
                         ulong remainder = averagePartition - (ulong)readTotalLength2;
                         remainder = remainder >= (ulong)i ? (ulong)i : remainder;

                         destStream.Write(buffer, 0, (int)remainder);

                         if(convertInfo.UnusedByte==FileUnusedByte.UseInChecksumAndCRC)
                         ChecksumCalculator.calculateChecksum(buffer,0,(int)remainder );

                         readTotalLength2 += (long)remainder;
                         readTotalLength += (long)remainder;
                         int progress = (int)(readTotalLength * 100 / (long)convertInfo.BufferInfo.LengthInByte);
                         OnCalculateProcessChanged(progress);
                     }
                    

                 }

                 if (!CancelCalculate)
                     CalculatedResult = CalculateCheckCodeResult.Successful;

             }
             catch (IOException ex)
             {
                 CalculatedResult = CalculateCheckCodeResult.SourceFileNotExist;
                 ErrorManager.write(ex.Message);
             }
             catch (Exception ex)
             {
                 CalculatedResult = CalculateCheckCodeResult.UnknownError;
                 ErrorManager.write(ex);
             }
             finally
             {
                 if (fs != null)
                     fs.Close();
                 if (destStream != null)
                     destStream.Close();

                 if (CancelCalculate)
                 {
                     resetCalculator();
                     deleteTempUserData(convertInfo);
                 }
                 OnCalculateFinish();
             }
         }

         /// <summary>
         /// Plain concatenation, used when the file sizes add up to the buffer length: each file is
         /// read in 33 MiB chunks, checksummed and appended, with no padding.
         /// </summary>
         private void calculateMultiFileChecksum(object arg)
         {
             object[] parameters = (object[])arg;

             UserDataConvertInfo convertInfo = (UserDataConvertInfo)parameters[0];
             Dictionary<int, ModuleUserDataSetting> userDataSettingTable = (Dictionary<int, ModuleUserDataSetting>)parameters[1];

             int i = 33 * 1024 * 1024;
             long readTotalLength1 = 0;
              long readTotalLength = 0;
             int readLength = 0;
             byte[] buffer = null;
             OnCalculcateBegin();
             FileStream fs = null;
             FileStream destStream = null;
             try
             {
                 destStream = new FileStream(convertInfo.DestinationPath, FileMode.Create, FileAccess.Write);

                 for (int i2 = 0; i2 < userDataSettingTable.Count; i2++)
                 {
                     // Checking here avoids opening another file after a cancel.
                     if (CancelCalculate)
                     {
                         break;
                     }
                     readTotalLength1 = 0;
                     fs = new FileStream(userDataSettingTable[i2].FilePath, FileMode.Open, FileAccess.Read);
                     while (!CancelCalculate)
                     {
                         long remainder = fs.Length - readTotalLength1;

                         if (remainder >= i)
                             buffer = new byte[i];
                         else
                             buffer = new byte[remainder];

                         readLength = fs.Read(buffer, 0, buffer.Length);
                         readTotalLength1 += readLength;
                         readTotalLength += readLength;

                         ChecksumCalculator.calculateChecksum(buffer);
                         destStream.Write(buffer, 0, buffer.Length);

                         destStream.Flush();

                         // Progress is against BufferInfo.LengthInByte, which checkFillFile found
                         // equal to the sum of file sizes, so it reaches 100 on the last chunk.
                         int progress = (int)((long)readTotalLength * 100 / (long)convertInfo.BufferInfo.LengthInByte);
                         OnCalculateProcessChanged(progress);
                         // Ending on file length rather than on a zero read also handles an empty
                         // file: the zero-length read leaves readTotalLength1 at 0, which equals
                         // fs.Length, so the loop exits.
                         if (readTotalLength1 == fs.Length)
                             break;
                     }
                 }

                 if (!CancelCalculate)
                     CalculatedResult = CalculateCheckCodeResult.Successful;

             }
             catch (IOException ex)
             {
                 CalculatedResult = CalculateCheckCodeResult.SourceFileNotExist;
                 ErrorManager.write(ex.Message);
             }
             catch (Exception ex)
             {
                 CalculatedResult = CalculateCheckCodeResult.UnknownError;
                 ErrorManager.write(ex);
             }
             finally
             {
                 if (fs != null)
                     fs.Close();
                 if (destStream != null)
                     destStream.Close();

                 if (CancelCalculate)
                 {
                     resetCalculator();
                     deleteTempUserData(convertInfo);
                 }
                 OnCalculateFinish();
             }
         }

         /// <summary>
         /// Deletes the destination only when its path contains the current project folder path as
         /// a substring, so output written elsewhere survives a cancel.
         /// </summary>
         private void deleteTempUserData(UserDataConvertInfo convertInfo)
         {
             if (convertInfo.DestinationPath.Contains(IpeInfo.CurrentProjectFolderPath))
                     File.Delete(convertInfo.DestinationPath);
         }
    }
}
