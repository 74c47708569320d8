/*
 * Prepares loaded user data for programming on background threads. startProcess clears the cancel
 * flag and starts userDataProcess, and it also starts subBufferProcess when the setting is a
 * MultiSubBufferSetting. The shared subBufferResult flag tells userDataProcess when the sub-buffer
 * checksums are finished. For each buffer with a data file, userDataProcess splits the file into
 * target zones with scanTargetZone, writes the buffer's check codes into the job setting file and
 * marks the buffer processed, then hands all zones to the controller. calculateChecksumSub
 * computes the checksum and CRCs over each sub-buffer range and stores them in RunTimeInfo.
 */
using DorreVex;
using Ipe300Common;
using Ipe300Communication;
using Ipe300DriverLibrary;
using CynoDex;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace DraviTia
{
    /// <summary>
    /// The events are raised on the worker threads, not on the thread that called startProcess, so
    /// Windows Forms handlers must marshal to their own UI thread.
    /// </summary>
    class GeneralUserDataProcessor : UserDataProcessor
    {
        public override event Action<string> OnProcessStart;
        public override event Action<string, int> OnProcessProgressChanged;
        public override event Action<UserDataProcessResult> OnProcessEnd;
        /// <summary>
        /// scanTargetZone checks each block in 64 KiB pages, so a target zone's length grows in
        /// steps of 65536, except for a short last page.
        /// </summary>
        private readonly int _pageSize = 64 * 1024;
        /// <summary>
        /// Upper bound on one read in scanTargetZone; each target zone lies inside a single read of
        /// at most 8 MiB, so a long run of data becomes several zones.
        /// </summary>
        private readonly int _maxBlockSize = 8 * 1024 * 1024;

        // 서브버퍼 체크섬 계산 결과
        private bool subBufferResult = false;

        public GeneralUserDataProcessor(TorvoNiaProductionController controller) : base(controller)
        {
        }

        public override void startProcess(BufferSetting bufferSetting)
        {
            // Cleared first so that a cancel left over from an earlier run does not stop the new
            // run at once.
            CancelProcess = false;

            if (bufferSetting is MultiSubBufferSetting)
            {
                // Reset before the thread starts so that userDataProcess waits for this run's
                // sub-buffer pass rather than reading a leftover true.
                subBufferResult = false;
                // 서브버퍼 체크섬 계산
                Thread subBufferThread = new Thread(new ParameterizedThreadStart(subBufferProcess));
                // Copying the UI culture makes resource strings used on this thread come out in
                // the caller's language.
                subBufferThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
                subBufferThread.Name = "Sub Buffer Process Thread";
                // 쓰레드를 백그라운드 쓰레드로 설정하여 main 쓰레드가 종료될 때 같이 종료될 수 있도록 한다.
                subBufferThread.IsBackground = true;
                subBufferThread.Start(new Object[] { bufferSetting });
            }
            else
            {
                // Without sub-buffers there is nothing to wait for, so the wait at the end of
                // userDataProcess passes at once.
                subBufferResult = true;
            }

            // 데이터 파일 분석
            Thread userDataThread = new Thread(new ParameterizedThreadStart(userDataProcess));
            // The progress text comes from Ipe300Common resources on this thread, so it needs the
            // caller's culture as well.
            userDataThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
            userDataThread.Name = "User Data Process Thread";
            // 쓰레드를 백그라운드 쓰레드로 설정하여 main 쓰레드가 종료될 때 같이 종료될 수 있도록 한다.
            userDataThread.IsBackground = true;
            userDataThread.Start(new Object[] { bufferSetting });
        }

        /// <summary>
        /// Runs on the user data thread. It raises OnProcessStart for each buffer that has a data
        /// file, OnProcessProgressChanged while scanning, and then a single OnProcessEnd.
        /// </summary>
        private void userDataProcess(Object arg)
        {
            UserDataProcessResult result = UserDataProcessResult.Successful;
            // UserData가 할당되었는지 체크
            if (!BufferManagerCollection.checkUserDataExist())
                result = UserDataProcessResult.DataNotExist;

            // A cancel set before the thread starts ends the run here, with the result still
            // Successful.
            if (result != UserDataProcessResult.Successful || CancelProcess)
            {
                if (OnProcessEnd != null)
                    OnProcessEnd(result);
                return;
            }

            // Collects the zones of every buffer scanned in this run, keyed by buffer name, for
            // one setTargetZone call after the loop.
            Dictionary<string, List<TargetZone>> bufferTargetTable = new Dictionary<string, List<TargetZone>>();

            foreach (BufferManager bufferMgr in BufferManagerCollection.BufferManagerTable.Values)
            {
                string bufferName = bufferMgr.BufferInfo.Name;
                // 0xFF marks skip pages unless the buffer's info is a MultiSubBufferInfo, in which
                // case its BlankValue is used instead.
                byte blankValue = 0xFF;

                if (bufferMgr.BufferInfo is MultiSubBufferInfo)
                {
                    MultiSubBufferInfo multiSubBufferInfo = (MultiSubBufferInfo)bufferMgr.BufferInfo;
                    blankValue = multiSubBufferInfo.BlankValue;
                }

                // 데이터가 할당되지 않은 버퍼는 건너뜀
                if (bufferMgr.UserDataFilePath == null)
                    continue;

                // Raised before the already-processed check, so a buffer finished in an earlier
                // run still gets a start event.
                if (OnProcessStart != null)
                    OnProcessStart(bufferMgr.BufferInfo.Name);

                // 이전에 성공했으면 다시 진행하지 않음
                if (UserDataProcessTable[bufferMgr.BufferInfo.Name])
                    continue;

                // 버퍼에서 Target Zone 계산
                List<TargetZone> targetZoneList = scanTargetZone(bufferMgr.BufferInfo.Name, bufferMgr.UserDataFilePath, blankValue);
                // The zone list is stored even when the scan was cancelled partway, so the
                // controller receives whatever zones were found.
                if (targetZoneList != null)
                    bufferTargetTable.Add(bufferName, targetZoneList);

                // After a cancel, the job file and the buffer's user data are left unchanged and
                // the buffer is not marked processed.
                if (CancelProcess == false)
                {
                    // job 파일에 저장
                    // 여기서 로드한 jobSettings 는 Form에서 만든 JobSettings 와 다르므로 함부로 클래스 구조를 변경하지 말것
                    string jobFilePath = IpeInfo.CurrentProjectFolderPath + Ipe300Common.Properties.Settings.Default.JobSettingFileName;
                    // The job file is loaded and saved once per buffer, so each save keeps the
                    // updates already written for earlier buffers.
                    JobSetting jobSettings = JobSetting.load(jobFilePath);
                    List<UserDataSetting> userDataSettingList = jobSettings.UserDataList;
                    foreach (UserDataSetting userDataSetting in userDataSettingList)
                    {
                        // Every setting whose BufferName matches is updated, not just the first.
                        if (userDataSetting.BufferName == bufferName)
                        {
                            // UserDataFileName
                            userDataSetting.UserDataFileName = Path.GetFileName(bufferMgr.UserDataFilePath);

                            userDataSetting.UserDataFilePath = bufferMgr.UserDataFilePath;
                            userDataSetting.Checksum = bufferMgr.CheckCode.Checksum;
                            userDataSetting.ChecksumOfSkip = bufferMgr.CheckCode.ChecksumOfSkip;
                            userDataSetting.CRC16 = (uint)bufferMgr.CheckCode.CRC16;
                            userDataSetting.CRC16OfSkip = (uint)bufferMgr.CheckCode.CRC16OfSkip;
                            userDataSetting.CRC32 = bufferMgr.CheckCode.CRC32;
                            userDataSetting.CRC32OfSkip = bufferMgr.CheckCode.CRC32OfSkip;

                            userDataSetting.SourceFile_TotalSum = bufferMgr.CheckCode.SourceFile_TotalSum;
                            userDataSetting.SourceFile_CRC16 = bufferMgr.CheckCode.SourceFile_CRC16;
                            userDataSetting.SourceFile_CRC32 = bufferMgr.CheckCode.SourceFile_CRC32;
                            userDataSetting.SourceFile_CRC16_32 = bufferMgr.CheckCode.SourceFile_CRC16_32;
                            userDataSetting.SourceFile_MD5 = bufferMgr.CheckCode.SourceFile_MD5;
                            userDataSetting.SourceFile_SHA256 = bufferMgr.CheckCode.SourceFile_SHA256;

                            userDataSetting.UserDataFileSource = bufferMgr.UserDataOriginPath;
                        }
                    }
                    jobSettings.UserDataList = userDataSettingList;
                    JobSetting.save(jobSettings, jobFilePath);

                    bufferMgr.setUserData(bufferMgr.UserDataFilePath);

                    // The buffer is marked processed through the controller only after its job
                    // file entry has been saved.
                    Controller.setUserDataProcess(bufferName, true);
                }

            }

            // Called even when no buffer was scanned; the table is then empty.
            if (bufferTargetTable != null)
                Controller.setTargetZone(bufferTargetTable);

            // 서브버퍼 쓰레드가 종료될 때까지 기다린 후 스캔 완료 처리
            while (subBufferResult == false)
            {
            }

            // Reached only after subBufferResult turns true, so OnProcessEnd follows both the scan
            // and the sub-buffer checksums.
            if (OnProcessEnd != null)
                OnProcessEnd(result);
        }

        /// <summary>
        /// Splits a data file into target zones, which are runs of non-skip pages that each start
        /// at the position of a block read. A page that SmartScan.checkSkipData reports as skip
        /// data ends the current zone, and the next read starts just after that page. Example: for
        /// a block read at 0 where pages 0 to 2 hold data and page 3 is skip, the zone is (0,
        /// 196608) and the next read starts at 262144. If page 0 is skip, no zone is added and the
        /// next read starts at 65536.
        /// </summary>
        private List<TargetZone> scanTargetZone(string bufferName, string filePath, byte skipData)
        {
            long lastReadedPosition = 0;
            int readedBytes = 0;

            List<TargetZone> targetZoneList = new List<TargetZone>();
            FileStream file = null;

            try
            {
                file = new FileStream(filePath, FileMode.Open, FileAccess.Read);

                // Allocated once at 8 MiB and replaced by a smaller array only when fewer bytes
                // remain, so a read normally fills the whole buffer.
                byte[] sampleBuffer = new byte[_maxBlockSize];

                while (true)
                {
                    if (CancelProcess)
                        break;

                    lastReadedPosition = file.Position;
                    // 마지막 블록인 경우 블록 크기 조절
                    if (file.Length - file.Position < _maxBlockSize)
                        sampleBuffer = new byte[file.Length - file.Position];

                    // At end of file the buffer has length 0 and Read returns 0, which ends the
                    // loop.
                    readedBytes = file.Read(sampleBuffer, 0, sampleBuffer.Length);

                    if (readedBytes == 0) // 마지막 블록인 경우
                    {
                        break;
                    }

                    // Rounds up: reading 100000 bytes gives one full page plus one partial page of
                    // 34464 bytes.
                    long readablePageCount = readedBytes / _pageSize; // 정상적으로 읽을 수 있는 페이지의 개수
                    if (readedBytes % _pageSize != 0)
                        readablePageCount += 1;

                    // Length of the zone measured from lastReadedPosition; after the page loop it
                    // is also the distance the file position advances.
                    long targetOffset = 0;

                    for (long pageIndex = 0; pageIndex < readablePageCount; pageIndex++)
                    {
                        long readableBytesOfPage = _pageSize;

                        // 읽어야 할 바이트 수가 페이지의 크기보다 크면 잘못 읽은 페이지가 존재
                        if (readedBytes - (pageIndex * _pageSize) < _pageSize)
                            readableBytesOfPage = readedBytes - (pageIndex * _pageSize);

                        // Checks only this page's bytes, starting at the page's offset inside the
                        // block; a partial last page passes its real length.
                        bool result = SmartScan.checkSkipData(sampleBuffer, pageIndex * _pageSize, readableBytesOfPage, skipData);

                        if (result)
                        {
                            //skip data인 경우 이전의 block까지 target zone으로 결정 
                            if (targetOffset != 0)
                            {
                                // The zone gets its own copy of the bytes before the skip page,
                                // because sampleBuffer is refilled by the next read.
                                byte[] tempBuffer = new byte[targetOffset];
                                Array.Copy(sampleBuffer, 0, tempBuffer, 0, targetOffset);
                                TargetZone targetZone = new TargetZone((ulong)lastReadedPosition, (ulong)targetOffset, tempBuffer);
                                targetZoneList.Add(targetZone);
                            }
                            // The whole skip page is stepped over. The break drops the rest of the
                            // block, which is read again from the new position on the next pass.
                            targetOffset += _pageSize;
                            break;
                        }

                        targetOffset += readableBytesOfPage;

                        // 마지막 페이지인 경우
                        if (pageIndex + 1 == readablePageCount)
                        {
                            // With no skip page in the block, the whole read becomes one zone; for
                            // example, a full read gives a zone of 8388608 bytes.
                            byte[] tempBuffer = new byte[targetOffset];
                            Array.Copy(sampleBuffer, 0, tempBuffer, 0, targetOffset);
                            TargetZone targetZone = new TargetZone((ulong)lastReadedPosition, (ulong)targetOffset, tempBuffer);
                            targetZoneList.Add(targetZone);
                        }

                    }

                    // 파일의 마지막 부분에 위치 했을 경우 루프 종료
                    if (lastReadedPosition + targetOffset > file.Length)
                        break;

                    // Moves past the zone and any skipped page. For a block with no skip page this
                    // lands exactly at the block's end.
                    file.Position = lastReadedPosition + targetOffset;

                    // Progress is reported only when the integer percent is a multiple of 16, that
                    // is 0, 16, 32, 48, 64, 80 or 96.
                    int percent = (int)(file.Position * 100 / file.Length);
                    // 진행률 보고는 16%단위로 한다 (분석속도 향상)
                    if (percent % 16 == 0)
                    {
                        if (OnProcessProgressChanged != null)
                            OnProcessProgressChanged(Ipe300Common.Properties.Resources.DataProcessing, percent);
                    }
                }
            }
            catch (Exception e)
            {
                // Failures, including failing to open the file, are only logged; the caller
                // receives the zones collected before the failure.
                LogManager.write(e.Message);
            }
            finally
            {
                if (file != null)
                    file.Close();

                // TargetZone 로깅
                LogManager.write(string.Format("{0} Target Zone Count : {1}", bufferName, targetZoneList.Count));
                foreach (TargetZone zone in targetZoneList)
                    LogManager.write("\t" + zone.Log());
            }

            return targetZoneList;
        }

        /// <summary>
        /// 서브버퍼의 checksum을 추가적으로 계산 (General 프로젝트의 경우에만 적용)
        /// </summary>
        private void subBufferProcess(Object arg)
        {
            // Buffers that use the AU140839 algorithm are left out. Every other buffer is cast to
            // MultiSubBufferInfo below, so each such buffer must carry that info type.
            foreach (BufferManager bufferMgr in BufferManagerCollection.BufferManagerTable.Values)
            {
                // 버퍼 프로젝트(AU140839)의 경우는 체크섬 계산 Skip
                if (bufferMgr.BufferInfo.ChecksumAlgoType == ChecksumAlgorithm.AU140839)
                    continue;


                // 추가 체크섬 대상 존에 관한 설정
                List<ChecksumZone> checksumZoneList = null;

                string bufferName = bufferMgr.BufferInfo.Name;
                // A null list makes calculateChecksumSub feed whole chunks to the calculators
                // without zones.
                checksumZoneList = Controller.ProgrammerController.WorkflowManager.getChecksumZoneList(bufferName);

                MultiSubBufferInfo multiSubBufferInfo = (MultiSubBufferInfo)bufferMgr.BufferInfo;
                foreach (SubBufferInfo subBufferInfo in multiSubBufferInfo.SubBufferInfoList)
                {
                    // 서브버퍼의 체크섬을 추가적으로 계산
                    calculateChecksumSub(bufferMgr.UserDataFilePath, subBufferInfo, checksumZoneList);
                }
            }
            // Setting this last releases the wait at the end of userDataProcess. After a cancel
            // the loops still finish quickly, so it is set then too.
            subBufferResult = true;
        }
        /// <summary>
        /// Computes one checksum, CRC16 and CRC32 over the inclusive file range BufferStart to
        /// BufferEnd and stores them in RunTimeInfo under the sub-buffer's name.
        /// </summary>
        private void calculateChecksumSub(string filePath, SubBufferInfo subBufferInfo, List<ChecksumZone> checksumZoneList)
        {
            ChecksumCalculator checksumCalculator = new ChecksumCalculator();
            CRCCalculator crcCalculator = new CRCCalculator();

            FileStream file = null;
            const int bufferSize = 1024 * 1024;
            byte[] buffer = null;

            try
            {
                // The bounds are inclusive: BufferStart 0x1000 and BufferEnd 0x1FFF give 4096
                // bytes.
                long bufferSectionSize = subBufferInfo.BufferEnd - subBufferInfo.BufferStart + 1;
                int readedBytes = 0;
                long totalReadedBytes = 0;
                file = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                file.Position = subBufferInfo.BufferStart;

                while (!CancelProcess)
                {
                    long remainedBytes = subBufferInfo.BufferEnd - file.Position + 1;
                    // A section under 1 MiB is read in one piece. A larger section is read in 1
                    // MiB chunks with a shorter last chunk; for example, 2.5 MiB is read as 1, 1
                    // and 0.5 MiB.
                    if (bufferSectionSize < bufferSize)
                        buffer = new byte[bufferSectionSize];
                    else
                    {
                        if (remainedBytes > bufferSize)
                            buffer = new byte[bufferSize];
                        else
                            buffer = new byte[remainedBytes];
                    }

                    // The chunk's file position is passed along with it to the zone-based
                    // calculator calls.
                    long lastReadedPosition = file.Position;
                    readedBytes = file.Read(buffer, 0, buffer.Length);

                    if (checksumZoneList != null)
                    {
                        // The same calculator instances take every chunk for every zone and are
                        // read only once, after the loop.
                        foreach (ChecksumZone zone in checksumZoneList)
                        {
                            checksumCalculator.calculateChecksum(buffer, lastReadedPosition, zone);
                            crcCalculator.calculateCRC(buffer, lastReadedPosition, zone, Int32.MaxValue);
                        }
                    }
                    else
                    {
                        checksumCalculator.calculateChecksum(buffer);
                        crcCalculator.calculateCRC(buffer, Int32.MaxValue);
                    }

                    totalReadedBytes += readedBytes;
                    if (readedBytes == 0)
                    {
                        break;
                    }

                    // Stops once the whole section has been read, so nothing past BufferEnd is
                    // consumed.
                    if (totalReadedBytes == bufferSectionSize)
                    {
                        break;
                    }
                }

                // A cancelled run stores nothing, and the finally block then removes any check
                // code already held for this sub-buffer.
                if (CancelProcess == false)
                {
                    CustomCheckCode checkCode =
                        new CustomCheckCode(checksumCalculator.Checksum, crcCalculator.CRC16, crcCalculator.CRC32);
                    RunTimeInfo.addCheckCode(subBufferInfo.Name, checkCode);
                }
            }
            catch (Exception e)
            {
                // A failure is logged and leaves this sub-buffer without a new check code, while
                // subBufferProcess moves on to the next sub-buffer.
                LogManager.write(e.Message);
            }
            finally
            {
                if (file != null)
                    file.Close();

                if (CancelProcess)
                    RunTimeInfo.deleteCheckCode(subBufferInfo.Name);
            }
        }
    }
}
