/*
 * Computes check codes over a converted output file, and optionally over the file it was converted
 * from, on a background thread. startCalculateChecksum resets the calculator state and hands both
 * info objects to calculateChecksum. That method reads the output file in chunks of up to 1 MiB
 * into the checksum and CRC calculators. In the same loop it streams the origin file into separate
 * checksum, CRC, MD5 and SHA-256 calculators. Results are stored in RunTimeInfo.ChecksumResults
 * and logged, and a cancelled run resets the calculators and may delete the output file.
 */
using System;
using System.IO;
using System.Threading;
using System.Security.Cryptography;



using Ipe300Common;


using DorreVex;

namespace CynoDex
{
    public class PLDBufferCalculateCheckCode : CalculateCheckCode
    {

        /// <summary>
        /// Returns at once: the work runs on a background thread, so callers learn the outcome
        /// through the begin, progress and finish events and CalculatedResult, not from this call.
        /// </summary>
        public void startCalculateChecksum(UserDataConvertInfo convertInfo, PLDBufferInfo bufferInfo)
        {
            this.initialize();
            this.resetCalculator();

            Thread calculateThread = new Thread(new ParameterizedThreadStart(this.calculateChecksum));
            calculateThread.Name = "Calculate Checksum Thread";
            calculateThread.IsBackground = true;
            // Both arguments travel in one object array because ParameterizedThreadStart takes a
            // single object; calculateChecksum unpacks them by position, index 0 then index 1.
            calculateThread.Start(new object[] { convertInfo, bufferInfo});
        }

        private void calculateChecksum(Object convertArg)
        {
            object[] convertInfoArray = (object[])convertArg;
            UserDataConvertInfo convertInfo = (UserDataConvertInfo)convertInfoArray[0];
			PLDBufferInfo bufferInfo = (PLDBufferInfo)convertInfoArray[1];
			
            // Chunk size for both files: 1 MiB per loop pass.
            const int NumberOfBytesToRead = 1024*1024;            
            int numberOfBytesRead = 0;
            long totalBytesRead = 0;
            byte[] arr = null;
			
			OnCalculcateBegin();

            //IC
            FileStream vcd = null;
            
            //Origin Source File
			FileStream source = null;
 			bool alreadyRead = false;
			byte[] buffer;
            ChecksumCalculator sourceFileCalculator = new ChecksumCalculator();
            CRCCalculator sourceFileCrcCalculator = new CRCCalculator();
            MD5 md5_hasher = new MD5CryptoServiceProvider();
            SHA256 sha256_hasher = new SHA256CryptoServiceProvider();
			
			//Main Buffer
            ulong mainB_length = bufferInfo.LengthInByte;
			int mainB_bytesRead = 0;
			
            // With the customized algorithm nothing is read; the run reports success straight
            // away, before any file is opened.
            if (bufferInfo.ChecksumAlgoType == ChecksumAlgorithm.Customized)
            {
                this.CalculatedResult = CalculateCheckCodeResult.Successful;
                this.OnCalculateFinish();
				return;
            }
			
			try
			{
                long sourcefile_Length = 0;
                long sourcefile_bytesRead = 0;
				// A null origin path skips all origin-file hashing, and its results are left
				// untouched.
				if (convertInfo.UserDataOriginPath != null)
				{
                    source = new FileStream(convertInfo.UserDataOriginPath, FileMode.Open, FileAccess.Read);
				 	source.Position = 0;
                    sourcefile_Length = source.Length;					
				}
				
                vcd = new FileStream(convertInfo.DestinationPath, FileMode.Open, FileAccess.Read);
				// MainLength counts bits, so this is the number of whole bytes to read from the
				// output; for example, 49 bits gives 6 bytes here, with the leftover bit handled
				// after the loop.
				totalBytesRead = (long)(bufferInfo.MainLength/8);
                long icBytesRead = 0;
				while (!this.CancelCalculate)
                {	
                    //caculate for IC
                    long remaining = totalBytesRead - icBytesRead;
					
                    // Each chunk is capped at the whole bytes still due, so the loop never reads
                    // into the trailing partial byte.
                    if (remaining > NumberOfBytesToRead)
                    	arr = new byte[NumberOfBytesToRead];
                    else
                        arr = new byte[remaining];

                    numberOfBytesRead = vcd.Read(arr, 0, arr.Length);

                     
                    //calculate for Origin Source File
					if(convertInfo.UserDataOriginPath != null)
					{
                        int isLast;
                        // The origin file is treated as on its last chunk once its unread length
                        // is at most 1 MiB. For example, a 3 MiB file reads two chunks that are
                        // not last, then a final 1 MiB chunk, and then zero bytes.
                        if (sourcefile_Length > NumberOfBytesToRead)
                            isLast = 0;
                        else
                            isLast = 1;

                        alreadyRead = isLast != 0;

                        int readSourceLength = (!alreadyRead) ? NumberOfBytesToRead : (int)sourcefile_Length;
						buffer = new byte[readSourceLength];
 						mainB_bytesRead = source.Read(buffer,0,readSourceLength);
                        sourcefile_Length -= mainB_bytesRead;
                        sourcefile_bytesRead += mainB_bytesRead;
						
						if(mainB_bytesRead != 0)
                        {
                            sourceFileCalculator.calculateChecksum(buffer);
                            sourceFileCrcCalculator.calculateCRC(buffer, Int32.MaxValue);

                            // MD5 and SHA-256 take intermediate chunks through TransformBlock and
                            // the last chunk through TransformFinalBlock; Hash can only be read
                            // after the final call.
                            if (!alreadyRead)
                            {
                                md5_hasher.TransformBlock(buffer, 0, mainB_bytesRead, buffer, 0);
                                sha256_hasher.TransformBlock(buffer, 0, mainB_bytesRead, buffer, 0);
							}
                            else
                            {
                                md5_hasher.TransformFinalBlock(buffer, 0, readSourceLength);
                                sha256_hasher.TransformFinalBlock(buffer, 0, readSourceLength);
                            }
                        }
					}
                    
                    if (bufferInfo.ChecksumAlgoType != ChecksumAlgorithm.Customized)
                    {
                        this.ChecksumCalculator.calculateChecksum(arr);
                        this.CRCCalculator.calculateCRC(arr, Int32.MaxValue);
                    }
					
					//file processchanged reporting
                    icBytesRead += arr.Length;
                    // Progress is measured against the output file only. For example, 2 MiB read
                    // of a 4 MiB buffer reports 50.
                    int progressValue = (int)(icBytesRead * 100 / (long)bufferInfo.LengthInByte);
                    this.OnCalculateProcessChanged(progressValue);

                    // The loop ends only when the origin file has stopped yielding bytes as well,
                    // so both files are read to the end in the same loop.
                    if ((numberOfBytesRead == 0) && mainB_bytesRead==0)
                        break;

                    // A second exit: all bytes of the output have been counted and the origin file
                    // is exhausted, or there is none.
                    if (icBytesRead == (long)bufferInfo.LengthInByte && mainB_bytesRead == 0)
                        break;
                }
                //For 49 bit case;Remaining 1 bit is not included,need to cacuted here
				
                if (bufferInfo.MainLength % 8 != 0)
                {
					// A bit length that is not a multiple of 8 adds one more byte, in which only
					// the low MainLength % 8 bits are kept.
					const int readLength = 1;
                    arr = new byte[readLength];
                    numberOfBytesRead=vcd.Read(arr, 0, arr.Length);
                    byte[] tmparr = new byte[readLength];
                    Array.Copy(arr, tmparr, arr.Length);
                    // The higher bits are cleared. For example, with 49 bits, i starts at 1, bits
                    // 1 to 7 are zeroed and only bit 0 counts.
                    int i = (int)(bufferInfo.MainLength % 8);
                    for (; i < 8; i++)
                    {
                        tmparr[0] &= (byte)~(1 << i);
                    }

                    if (bufferInfo.ChecksumAlgoType != ChecksumAlgorithm.Customized)
                    {
                        this.ChecksumCalculator.calculateChecksum(tmparr);
                        this.CRCCalculator.calculateCRC(tmparr, Int32.MaxValue);
                    }
                    
                    totalBytesRead += numberOfBytesRead;
                }
                
                // A cancelled run leaves CalculatedResult as it was, although the strings below
                // are still built.
                if (!this.CancelCalculate)
                    this.CalculatedResult = CalculateCheckCodeResult.Successful;				
				
                // Each value is formatted with its own width: 8 for the total checksum and CRC32,
                // 4 for CRC16.
                _IC_totlsum = Utility.getChecksumStringbyLength(Checksum, 8);
                _IC_crc16 = Utility.getChecksumStringbyLength(CRC16, 4);
                _IC_crc32 = Utility.getChecksumStringbyLength(CRC32, 8);
                _IC_crc16_32 = _IC_crc16 + " / " + _IC_crc32;

                RunTimeInfo.ChecksumResults.IC.TotalChecksum = _IC_totlsum;
                RunTimeInfo.ChecksumResults.IC.CRC16 = _IC_crc16;
                RunTimeInfo.ChecksumResults.IC.CRC32 = _IC_crc32;
                RunTimeInfo.ChecksumResults.IC.CRC16_32 = _IC_crc16_32;
                RunTimeInfo.ChecksumResults.IC.CRC16OfSkip = Utility.getChecksumStringbyLength(CRC16OfSkip, 4);
                RunTimeInfo.ChecksumResults.IC.CRC32OfSkip = Utility.getChecksumStringbyLength(CRC32OfSkip, 8);

                System.Collections.Generic.List<String> result = new System.Collections.Generic.List<String>();
                // Only the output file's line is logged; the origin file's values go to
                // RunTimeInfo alone.
                result.Add(String.Format("\t\tIC Checksum: {0},\t\tCRC16/CRC32: {1}/{2}",
                    _IC_totlsum, _IC_crc16, _IC_crc32));

                // The MD5 and SHA-256 hashes here are complete only if TransformFinalBlock was
                // reached in the loop.
                if (convertInfo.UserDataOriginPath!=  null)
                { 
                    _sourcefile_totlsum = Utility.getChecksumStringbyLength(sourceFileCalculator.Checksum, 8);
                    _sourcefile_crc16 = Utility.getChecksumStringbyLength(sourceFileCrcCalculator.CRC16, 4);
                    _sourcefile_crc32 = Utility.getChecksumStringbyLength(sourceFileCrcCalculator.CRC32, 8);
                    _sourcefile_crc16_32 = _sourcefile_crc16 + " / " + _sourcefile_crc32;
                    _sourcefile_md5 = Utility.ByteArrayToHexString(md5_hasher.Hash);
                    _sourcefile_sha256 = Utility.ByteArrayToHexString(sha256_hasher.Hash);

                    RunTimeInfo.ChecksumResults.SourceFile.Checksum = Utility.getChecksumStringbyLength(sourceFileCalculator.Checksum, 8);
                    RunTimeInfo.ChecksumResults.SourceFile.CRC16 = Utility.getChecksumStringbyLength(sourceFileCrcCalculator.CRC16, 4);
                    RunTimeInfo.ChecksumResults.SourceFile.CRC32 = Utility.getChecksumStringbyLength(sourceFileCrcCalculator.CRC32, 8);
                    RunTimeInfo.ChecksumResults.SourceFile.CRC16_32 = _sourcefile_crc16_32;
                    RunTimeInfo.ChecksumResults.SourceFile.MD5 = Utility.ByteArrayToHexString(md5_hasher.Hash);
                    RunTimeInfo.ChecksumResults.SourceFile.SHA256 = Utility.ByteArrayToHexString(sha256_hasher.Hash);
                }

                LogManager.write(result);
				
			}
			
			catch (System.IO.IOException e)
			{
                // Any I/O failure, including opening or reading either file, is reported as a
                // missing source file.
                this.CalculatedResult = CalculateCheckCodeResult.SourceFileNotExist;
				ErrorManager.write(e.Message);
			}
			catch (Exception e)
			{
                // Any other exception is reported as an unknown error.
                this.CalculatedResult = CalculateCheckCodeResult.UnknownError;
				ErrorManager.write(e);
			}
			finally
			{
				if (vcd != null)
					vcd.Close();
				
                if (source != null)
					source.Close();

                // On cancel, the calculators are reset and the partial output file is passed to
                // deleteTempUserData, after both streams are closed above.
                if (this.CancelCalculate)
				{
                    this.resetCalculator();
                    this.deleteTempUserData(convertInfo);
				}

				// Finish is raised whether the run succeeded, failed or was cancelled.
				this.OnCalculateFinish();
			}
        }

        private void deleteTempUserData(UserDataConvertInfo convertInfo)
        {
            // The output file is deleted only when its path contains the current project folder
            // path; other paths are kept.
            if (convertInfo.DestinationPath.Contains(IpeInfo.CurrentProjectFolderPath))
                File.Delete(convertInfo.DestinationPath);
        }
    }
}
