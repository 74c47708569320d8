/*
 * Copies the current project's files into a project folder under a target directory, on a
 * background thread. startUpload resets the cancel flag and starts uploadWithSkip, which raises
 * OnUploadBegin and checks that user data exists and that there is enough free space. It then
 * writes the security, driver, user data and job setting files and raises OnUploadEnd with the
 * outcome. _cancelUpload is checked between steps, and a cancelled run deletes the project folder.
 * For buffers whose processed flag is false, uploadeMMCUserData copies only the 1 MiB chunks that
 * the buffer's scan table marks and reports progress.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DorreVex;
using System.Threading;
using Ipe300Common.Properties;

namespace CynoDex
{
    public class eMMCUploadPCManager : UploadPCManager
    {
        /// <summary>
        /// Read from the current project each time startUpload runs; the as cast leaves it null
        /// when the project's setting is not an eMMCBufferSetting.
        /// </summary>
        private eMMCBufferSetting _bufferSetting;

        /// <summary>
        /// These events are raised on the upload thread, not on the thread that called startUpload,
        /// so handlers that touch the UI must marshal back themselves.
        /// </summary>
        internal override event Action OnUploadBegin;
        internal override event Action<string, int> OnUploadProgressChanged;
        internal override event Action<UploadResult> OnUploadEnd;

        /// <summary>
        /// Start to upload.
        /// </summary>
        public override void startUpload()
        {
            _bufferSetting = _projectManager.CurrentProject.BufferSetting as eMMCBufferSetting;
            // Cleared here so that a cancel left over from an earlier run does not stop this one
            // at its first check.
            _cancelUpload = false;

            // The work runs on a background thread, so startUpload returns at once and the thread
            // does not keep the process alive on exit; results arrive only through the events.
            Thread thread = new Thread(uploadWithSkip);
            thread.Name = "Upload Thread";
            thread.IsBackground = true;
            thread.Start();
        }

        private void uploadWithSkip()
        {
            if (OnUploadBegin != null)
                OnUploadBegin();

            // Idle means no error has been found yet; any other value ends the run before files
            // are copied.
            UploadResult intialResult = UploadResult.Idle;
            if (!_bufferManagerCollection.checkUserDataExist())
                intialResult = UploadResult.UserDataNotExist;

            if (intialResult != UploadResult.Idle || _cancelUpload)
            {
                if (OnUploadEnd != null)
                    OnUploadEnd(intialResult);
                return;
            }

            // The parts are joined by plain concatenation, so the path is right only when
            // _targetDirectory ends with a separator or the setting begins with one.
            string securityFilePath = _targetDirectory + Settings.Default.SecurityFileName;
            // The security file is written before the free-space check, so it stays behind even
            // when the run stops for lack of space.
            if (File.Exists(securityFilePath))
                File.Delete(securityFilePath);
            createSecurityFile(securityFilePath);

            DriveInfo dirverInfo = new DriveInfo(_targetDirectory);
            // Needed space is the driver file size plus, for each buffer with user data, its
            // getWithoutSkipDataLength; a 2 MB driver and two 100 MB buffers give 204 MB.
            long fileLength = 0;
            FileInfo driveFileInfo = new FileInfo(_projectManager.CurrentProject.DriverFilePath);
            fileLength += driveFileInfo.Length;
            foreach (BufferManager bm in _bufferManagerCollection.BufferManagerTable.Values)
            {
                if (bm.UserDataFilePath == null)
                    continue;

                if (bm is eMMCPartitionManager)
                {
                    eMMCPartitionManager eMMCPartitionManager = ((eMMCPartitionManager)bm);
                    PartitionInfo eMMCPartition = (PartitionInfo)eMMCPartitionManager.BufferInfo;
                    fileLength += eMMCPartitionManager.getWithoutSkipDataLength();
                }
                else if (bm is eMMCUserCodeManager)
                {
                    eMMCUserCodeManager eMMCUserCodeManager = ((eMMCUserCodeManager)bm);
                    UserDataInfo eMMCUserCode = (UserDataInfo)eMMCUserCodeManager.BufferInfo;
                    fileLength += eMMCUserCodeManager.getWithoutSkipDataLength();
                }
                else if (bm is eMMCBootAreaManager)
                {
                    eMMCBootAreaManager eMMCBootAreaManager = ((eMMCBootAreaManager)bm);
                    BootAreaInfo eMMCBootAreaBufferInfo = (BootAreaInfo)eMMCBootAreaManager.BufferInfo;
                    fileLength += eMMCBootAreaManager.getWithoutSkipDataLength();
                }
            }

            // The check uses <=, so free space exactly equal to the need also fails.
            if (dirverInfo.AvailableFreeSpace <= fileLength)
                intialResult = UploadResult.DataKeySpaceNotEnough;

            if (intialResult != UploadResult.Idle || _cancelUpload)
            {
                if (OnUploadEnd != null)
                    OnUploadEnd(intialResult);
                return;
            }

            string targetProjectFolderPath = _targetDirectory + Settings.Default.DownloadProjectFolder;
            // The old folder is deleted with all of its contents so that files from an earlier
            // upload do not mix with this one.
            if (Directory.Exists(targetProjectFolderPath))
                Directory.Delete(targetProjectFolderPath, true);

            Procedure.Sleep(100);
            Directory.CreateDirectory(targetProjectFolderPath);


            if (!_cancelUpload)
            {
                // The driver keeps its file name inside the project folder and overwrites any file
                // already there.
                string sourceDriverFilePath = targetProjectFolderPath + @"\" + System.IO.Path.GetFileName(_projectManager.CurrentProject.DriverFilePath);
                File.Copy(_projectManager.CurrentProject.DriverFilePath, sourceDriverFilePath, true);
            }


            // This loop repeats the first pass over the same buffers; after a cancel it keeps
            // looping but copies nothing.
            foreach (BufferManager bm in _bufferManagerCollection.BufferManagerTable.Values)
            {
                if (bm.UserDataFilePath == null)
                    continue;

                if (!_cancelUpload)
                {
                    if (bm is eMMCPartitionManager)
                    {
                        eMMCPartitionManager eMMCPartition = ((eMMCPartitionManager)bm);
                        PartitionInfo eMMCPartitionInfo = (PartitionInfo)eMMCPartition.BufferInfo;

                        string completeUserDataFilePath = eMMCPartition.UserDataFilePath;
                        string uploadUserDataFilePath = targetProjectFolderPath + @"\" + System.IO.Path.GetFileName(eMMCPartition.UserDataFilePath);
                        string state = string.Format("User data is uploading...\n({0})", System.IO.Path.GetFileName(completeUserDataFilePath));

                        // If the source already is the target file, the Create mode in
                        // uploadeMMCUserData would empty it before reading, so this buffer is
                        // skipped.
                        if (completeUserDataFilePath == uploadUserDataFilePath)
                            continue;

                        // The buffer's name selects its flag: true copies through uploadUserData,
                        // false filters the file through its scan table.
                        if (_bufferManagerCollection.UserDataProcessTable[eMMCPartitionInfo.Name])
                            uploadUserData(uploadUserDataFilePath, completeUserDataFilePath);
                        else
                            uploadeMMCUserData(state, uploadUserDataFilePath, completeUserDataFilePath, eMMCPartitionInfo.ScanTable);
                    }
                    else if (bm is eMMCUserCodeManager)
                    {
                        eMMCUserCodeManager eMMCUserCodeManager = ((eMMCUserCodeManager)bm);
                        UserDataInfo eMMCUserCode = (UserDataInfo)eMMCUserCodeManager.BufferInfo;

                        string completeUserDataFilePath = eMMCUserCodeManager.UserDataFilePath;
                        string uploadUserDataFilePath = targetProjectFolderPath + @"\" + System.IO.Path.GetFileName(eMMCUserCodeManager.UserDataFilePath);
                        string state = string.Format("User data is uploading...\n({0})", System.IO.Path.GetFileName(completeUserDataFilePath));

                        if (completeUserDataFilePath == uploadUserDataFilePath)
                            continue;

                        if (_bufferManagerCollection.UserDataProcessTable[eMMCUserCode.Name])
                            uploadUserData(uploadUserDataFilePath, completeUserDataFilePath);
                       else
                            uploadeMMCUserData(state, uploadUserDataFilePath, completeUserDataFilePath, eMMCUserCode.ScanTable);
                    }
                    else if (bm is eMMCBootAreaManager)
                    {
                        eMMCBootAreaManager eMMCBootAreaManagery = ((eMMCBootAreaManager)bm);
                        BootAreaInfo eMMCBootArea = (BootAreaInfo)eMMCBootAreaManagery.BufferInfo;

                        string completeUserDataFilePath = eMMCBootAreaManagery.UserDataFilePath;
                        string uploadUserDataFilePath = targetProjectFolderPath + @"\" + System.IO.Path.GetFileName(eMMCBootAreaManagery.UserDataFilePath);
                        string state = string.Format("User data is uploading...\n({0})", System.IO.Path.GetFileName(completeUserDataFilePath));

                        if (completeUserDataFilePath == uploadUserDataFilePath)
                            continue;

                        if (_bufferManagerCollection.UserDataProcessTable[eMMCBootArea.Name])
                            uploadUserData(uploadUserDataFilePath, completeUserDataFilePath);
                       else
                            uploadeMMCUserData(state, uploadUserDataFilePath, completeUserDataFilePath, eMMCBootArea.ScanTable);
                    }
                }
            }


            // Job settings are written last, after all user data.
            if (!_cancelUpload)
            {
                string targetJobSettingPath = targetProjectFolderPath + @"\" + Settings.Default.JobSettingFileName;
                _jobManager.saveJobSetting(targetJobSettingPath);
            }

            // A cancelled run deletes the partly written project folder. The security file sits
            // outside that folder and stays.
            if (_cancelUpload)
            {
                if (Directory.Exists(targetProjectFolderPath))
                    Directory.Delete(targetProjectFolderPath, true);
            }

            // Only an uncancelled run reports Successful; a cancelled one ends with Idle.
            UploadResult result = UploadResult.Idle;
            if (!_cancelUpload)
                result = UploadResult.Successful;

            if (OnUploadEnd != null)
                OnUploadEnd(result);
        }


        /// <summary>
        /// Copies SourceFilePath to targetFilePath in 1048576-byte chunks and writes chunk n only
        /// when bit n % 8 of scanTable[n / 8] is set. Unset chunks are dropped, so the target can
        /// be shorter than the source. scanTable needs one byte for every eight chunks. Progress is
        /// reported after each group of up to eight chunks.
        /// </summary>
        public void uploadeMMCUserData(string state, string targetFilePath, string SourceFilePath, List<byte> scanTable)
        {
            byte[] data = new byte[1048576];
            FileStream SourceFilestream = new FileStream(SourceFilePath, FileMode.Open, FileAccess.Read);
            FileStream targetFilestream = new FileStream(targetFilePath, FileMode.Create, FileAccess.Write);

            // The chunk count is rounded up: a 2.5 MiB source gives 2 full chunks plus 1 partial,
            // which makes 3.
            long userCodeSize = SourceFilestream.Length / data.Length;

            if (SourceFilestream.Length % 1048576 != 0)
                userCodeSize++;
            long pageNumberBase = 0;
            while (pageNumberBase < userCodeSize)
            {
                if (_cancelUpload)
                    break;

                long pageNumberRemainder;
                // Each group covers one scan-table byte: eight chunks, or fewer for the last
                // group.
                if (userCodeSize - pageNumberBase >= 8)
                    pageNumberRemainder = 8;
                else
                    pageNumberRemainder = userCodeSize - pageNumberBase;
                // i is the bit within the current byte. Groups start at multiples of 8, so
                // pageNumberBase / 8 names the same byte for the whole group.
                for (int i = 0; i < pageNumberRemainder; i++, pageNumberBase++)
                {
                    if (_cancelUpload)
                        break;
                    long fileRemainderLength = SourceFilestream.Length - SourceFilestream.Position;

                    if (fileRemainderLength >= data.Length)
                        SourceFilestream.Read(data, 0, data.Length);
                    else
                    {
                        // The last partial chunk gets a buffer of exactly the remaining length, so
                        // no bytes from the previous chunk are written; in the 2.5 MiB example
                        // that is 524288 bytes.
                        data = new byte[fileRemainderLength];
                        SourceFilestream.Read(data, 0, data.Length);
                    }

                    // Chunk 10 is tested against scanTable[1] with mask 1 << 2, which is 4.
                    if ((scanTable[(int)(pageNumberBase / 8)] & (1 << i)) != 0)
                        targetFilestream.Write(data, 0, data.Length);
                }

                // The percentage is based on chunks done: with 20 chunks, the first group reports
                // 8 * 100 / 20 = 40.
                int percentage = (int)(pageNumberBase * 100 / userCodeSize);
                if (OnUploadProgressChanged != null && !_cancelUpload)
                    OnUploadProgressChanged(state, percentage);
            }

            // The streams are closed here after a cancel too, which leaves a partly written target
            // file that the caller's cancel path deletes with the folder.
            targetFilestream.Dispose();
            SourceFilestream.Dispose();
        }
    }
}
