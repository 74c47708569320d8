/*
 * Copies each loaded eMMC user-data file (partition, user code and boot area buffers) into the
 * current project folder on a background thread. Only the 1 MiB blocks whose bits are set in that
 * buffer's scan table are kept. startProcess stores the buffer setting and starts userDataProcess.
 * That method checks that user data exists and that the project drive has room for the unprocessed
 * buffers, then copies each buffer through procrssUserData. After a copy that was not cancelled,
 * the buffer setting and the buffer's check codes are saved into the job setting file and the
 * buffer is marked processed. Start, progress and end are reported through events raised on the
 * worker thread.
 */
using DorreVex;
using Ipe300Common;
using Ipe300Common.Properties;
using CynoDex;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace DraviTia
{
    class eMMCUserDataProcessor : UserDataProcessor
    {
        #region private property

        /// <summary>
        /// Set by startProcess before the worker thread starts. The worker fills in each buffer's
        /// scan table and original length here, and saves the whole object into the job setting.
        /// </summary>
        private eMMCBufferSetting _bufferSetting;

        #endregion
        #region event
        /// <summary>
        /// All three events are raised from the worker thread, not the caller's thread.
        /// OnProcessEnd is raised once on each of the three normal exits of userDataProcess.
        /// </summary>
        public override event System.Action<string> OnProcessStart;
        public override event System.Action<string, int> OnProcessProgressChanged;
        public override event System.Action<UserDataProcessResult> OnProcessEnd;
        #endregion

        #region constructor
        public eMMCUserDataProcessor(TorvoNiaProductionController controller)
            : base(controller)
        { }
        #endregion

        #region method
        public override void startProcess(BufferSetting bufferSetting)
        {
            _bufferSetting = bufferSetting as eMMCBufferSetting;
            // Cleared here so that a cancel left over from an earlier run does not stop this one
            // at once.
            CancelProcess = false;
            Thread userDataProcessThread = new Thread(userDataProcess);
            // Copies the caller's UI culture so that resource strings such as
            // Resources.DataProcessing come out in the same language on the worker thread.
            userDataProcessThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
            userDataProcessThread.Name = "User Data Process Thread";
            // A background thread does not keep the application alive if it closes during a copy.
            userDataProcessThread.IsBackground = true;
            userDataProcessThread.Start();
        }

        /// <summary>
        /// Runs on the worker thread. It has two passes over BufferManagerTable: the first sizes
        /// the work, the second copies each buffer and updates the job setting.
        /// </summary>
        private void userDataProcess()
        {
            UserDataProcessResult processResult = UserDataProcessResult.Successful;

            if (!BufferManagerCollection.checkUserDataExist())
                processResult = UserDataProcessResult.DataNotExist;

            // If there is no user data, or a cancel has been requested, the run ends here with
            // OnProcessEnd and nothing is copied.
            if (processResult != UserDataProcessResult.Successful || CancelProcess)
            {
                if (OnProcessEnd != null)
                    OnProcessEnd(processResult);
                return;
            }

            /* 檢查複製空間是否足夠 */
            DriveInfo info = new DriveInfo(Path.GetPathRoot(IpeInfo.CurrentProjectFolderPath));
            long precessingSiz = 0;

            // Only buffers that have a file loaded and are not yet marked in UserDataProcessTable
            // count toward the space check. A manager of any other type adds nothing.
            foreach (var bufferManager in BufferManagerCollection.BufferManagerTable.Values)
            {
                if (bufferManager.UserDataFilePath == null)
                    continue;

                if (!UserDataProcessTable[bufferManager.BufferInfo.Name])// 尚未處理資料轉換(不存在資料夾當中)
                {
                    if (bufferManager is eMMCPartitionManager)
                    {
                        eMMCPartitionManager parMgr = (eMMCPartitionManager)bufferManager;
                        PartitionInfo parInfo = (PartitionInfo)parMgr.BufferInfo;
                        precessingSiz += parMgr.getWithoutSkipDataLength();
                    }
                    else if (bufferManager is eMMCUserCodeManager)
                    {
                        eMMCUserCodeManager userMgr = (eMMCUserCodeManager)bufferManager;
                        UserDataInfo usrInfo = (UserDataInfo)userMgr.BufferInfo;
                        precessingSiz += userMgr.getWithoutSkipDataLength();
                    }
                    else if (bufferManager is eMMCBootAreaManager)
                    {
                        eMMCBootAreaManager bootMgr = (eMMCBootAreaManager)bufferManager;
                        BootAreaInfo bootInfo = (BootAreaInfo)bootMgr.BufferInfo;
                        precessingSiz += bootMgr.getWithoutSkipDataLength();
                    }
                }
            }

            // Free space equal to the total is also treated as too little.
            if (info.AvailableFreeSpace <= precessingSiz)
                processResult = UserDataProcessResult.DriveSpaceNotEnough;

            if (processResult != UserDataProcessResult.Successful || CancelProcess)
            {
                if (OnProcessEnd != null)
                    OnProcessEnd(processResult);
                return;
            }

            // Second pass: buffers are handled one after another, in the table's order.
            foreach (var bufferManager in BufferManagerCollection.BufferManagerTable.Values)
            {
                string bufferName = bufferManager.BufferInfo.Name;
                string SourceFilePath = string.Empty;
                string targetFilePath = string.Empty;
                List<byte> scanTable = new List<byte>();

                if (bufferManager.UserDataFilePath == null)
                    continue;

                // Raised before the processed check, so an already-processed buffer still gets a
                // start notification but is not copied.
                if (OnProcessStart != null)
                    OnProcessStart(bufferManager.BufferInfo.Name);

                if (UserDataProcessTable[bufferManager.BufferInfo.Name])// (存在資料夾當中)
                    continue;

                if (!CancelProcess)
                {
                    if (bufferManager is eMMCPartitionManager)
                    {
                        eMMCPartitionManager parMgr = (eMMCPartitionManager)bufferManager;
                        PartitionInfo parInfo = (PartitionInfo)parMgr.BufferInfo;
                        SourceFilePath = parMgr.UserDataFilePath;
                        // The target is built by plain concatenation, so CurrentProjectFolderPath
                        // must end with a separator. For example, "C:\proj\" + "boot.bin".
                        targetFilePath = IpeInfo.CurrentProjectFolderPath + Path.GetFileName(parMgr.UserDataFilePath);
                        scanTable = parInfo.ScanTable;

                        // A file already in the project folder is not copied onto itself. Such a
                        // buffer is then neither written to the job setting nor marked processed
                        // in this run.
                        if (SourceFilePath == targetFilePath)
                            continue;

                        // The scan table and the source length go into the buffer setting before
                        // the copy. They reach the job file only if the copy completes without a
                        // cancel.
                        _bufferSetting.setPartitionScanTable(bufferName, scanTable.ToArray());
                        _bufferSetting.setOriginalDataLength(bufferName, new FileInfo(SourceFilePath).Length);
                    }
                    else if (bufferManager is eMMCUserCodeManager)
                    {
                        eMMCUserCodeManager userMgr = (eMMCUserCodeManager)bufferManager;
                        UserDataInfo usrInfo = (UserDataInfo)userMgr.BufferInfo;
                        SourceFilePath = userMgr.UserDataFilePath;
                        targetFilePath = IpeInfo.CurrentProjectFolderPath + Path.GetFileName(userMgr.UserDataFilePath);
                        scanTable = usrInfo.ScanTable;

                        if (SourceFilePath == targetFilePath)
                            continue;

                        _bufferSetting.setUserDataScanTable(bufferName, scanTable.ToArray());
                        _bufferSetting.setOriginalDataLength(bufferName, new FileInfo(SourceFilePath).Length);
                    }
                    else if (bufferManager is eMMCBootAreaManager)
                    {
                        eMMCBootAreaManager bootMgr = (eMMCBootAreaManager)bufferManager;
                        BootAreaInfo bootInfo = (BootAreaInfo)bootMgr.BufferInfo;
                        SourceFilePath = bootMgr.UserDataFilePath;
                        targetFilePath = IpeInfo.CurrentProjectFolderPath + Path.GetFileName(bootMgr.UserDataFilePath);
                        scanTable = bootInfo.ScanTable;

                        if (SourceFilePath == targetFilePath)
                            continue;

                        _bufferSetting.setBootScanTable(bufferName, scanTable.ToArray());
                        _bufferSetting.setOriginalDataLength(bufferName, new FileInfo(SourceFilePath).Length);
                    }

                    procrssUserData(targetFilePath, SourceFilePath, scanTable);

                    // After a cancelled copy the partly written target file stays on disk. The job
                    // setting and the processed flag are left unchanged.
                    if (!CancelProcess)     // 任務未被中斷
                    {
                        /* 更新資訊在JobSetting當中 */
                        string jobFilePath = IpeInfo.CurrentProjectFolderPath + Settings.Default.JobSettingFileName;
                        JobSetting jobSet = JobSetting.load(jobFilePath);

                        List<UserDataSetting> userDataSettings = jobSet.UserDataList;
                        // Every entry whose BufferName matches is updated, not only the first one.
                        foreach (UserDataSetting userDataSetting in userDataSettings)
                        {
                            if (userDataSetting.BufferName == bufferName)
                            {
                                userDataSetting.UserDataFileName = Path.GetFileName(targetFilePath);
                                userDataSetting.UserDataFilePath = targetFilePath;
                                userDataSetting.Checksum = bufferManager.CheckCode.Checksum;
                                userDataSetting.CRC16 = bufferManager.CheckCode.CRC16;
                                userDataSetting.CRC32 = bufferManager.CheckCode.CRC32;
                                userDataSetting.ChecksumOfSkip = bufferManager.CheckCode.ChecksumOfSkip;
                                userDataSetting.CRC16OfSkip = bufferManager.CheckCode.CRC16OfSkip;
                                userDataSetting.CRC32OfSkip = bufferManager.CheckCode.CRC32OfSkip;

                                userDataSetting.SourceFile_TotalSum = bufferManager.CheckCode.SourceFile_TotalSum;
                                userDataSetting.SourceFile_CRC16 = bufferManager.CheckCode.SourceFile_CRC16;
                                userDataSetting.SourceFile_CRC32 = bufferManager.CheckCode.SourceFile_CRC32;
                                userDataSetting.SourceFile_CRC16_32 = bufferManager.CheckCode.SourceFile_CRC16_32;
                                userDataSetting.SourceFile_MD5 = bufferManager.CheckCode.SourceFile_MD5;
                                userDataSetting.SourceFile_SHA256 = bufferManager.CheckCode.SourceFile_SHA256;
                                userDataSetting.UserDataFileSource = bufferManager.UserDataOriginPath;
                            }
                        }

                        jobSet.UserDataList = userDataSettings;
                        jobSet.BufferSetting = _bufferSetting;

                        JobSetting.save(jobSet, jobFilePath);

                        // The manager is repointed at the copy and the controller marks the buffer
                        // processed, so the first pass of a later run skips it.
                        bufferManager.setUserData(targetFilePath);
                        Controller.setUserDataProcess(bufferName, true);
                    }
                }
            }

            // processResult is still Successful here; a cancel during the copy loop does not
            // change the result reported.
            if (OnProcessEnd != null)
                OnProcessEnd(processResult);

        }

        /// <summary>
        /// Reads the source in 1 MiB blocks and writes a block only when its bit is set in
        /// scanTable. Bit i of byte n stands for block n*8+i. Progress is reported after every
        /// group of eight blocks.
        /// </summary>
        private void procrssUserData(string targetFilePath, string SourceFilePath, List<byte> scanTable)
        {
            byte[] Data = new byte[1048576];
            FileStream originFile = new FileStream(SourceFilePath, FileMode.Open, FileAccess.Read);
            FileStream outFile = new FileStream(targetFilePath, FileMode.Create, FileAccess.Write);
            // Rounds up to whole blocks. For example, a file of 10 MiB plus 1 byte gives 10, then
            // 11. An empty file gives 0, so the loop never runs and an empty target is created.
            long originLength = originFile.Length / Data.Length;
            if (originFile.Length % 1048576L != 0)
                originLength++;
            long length = 0;
            while (length < originLength)
            {
                if (CancelProcess)
                    break;

                // Each group covers at most eight blocks, one scan table byte. Because every full
                // group advances length by 8, each group starts at a multiple of 8 and i equals
                // length % 8.
                long subLength = originLength - length >= 8 ? 8 : originLength - length;
                for (int i = 0; i < subLength; i++, length++)
                {
                    // On a cancel the streams are closed here. The outer loop then sees the flag
                    // and stops too.
                    if (CancelProcess)
                    {
                        originFile.Close();
                        outFile.Close();
                        break;
                    }
                    long dataLeft = originFile.Length - originFile.Position;
                    if (dataLeft >= Data.Length)
                        originFile.Read(Data, 0, Data.Length);
                    else
                    {
                        // For the last, shorter block the buffer is replaced by one of exactly the
                        // remaining size, so no stale bytes are written.
                        Data = new byte[dataLeft];
                        originFile.Read(Data, 0, Data.Length);
                    }
                    // Block 11, for example, is tested against byte 1, bit 3. The table needs at
                    // least one byte per started group of eight blocks.
                    if ((scanTable[(int)(length / 8)] & (1 << i)) != 0)
                        outFile.Write(Data, 0, Data.Length);
                }
                // With 11 blocks, the first group reports 8*100/11 = 72 and the second reports
                // 100.
                int processProgressChanged = (int)(length * 100 / originLength);
                if (this.OnProcessProgressChanged != null)
                    this.OnProcessProgressChanged(Resources.DataProcessing, processProgressChanged);
            }
            outFile.Close();
            originFile.Close();
        }
        #endregion
    }
}
