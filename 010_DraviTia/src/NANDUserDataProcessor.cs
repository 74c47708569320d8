/*
 * Finishes NAND user data processing synchronously on the calling thread, without scanning target
 * zones or computing sub-buffer checksums. For each buffer with a data file, it marks the buffer
 * processed through the controller if the process table does not yet show it as processed. It then
 * copies the buffer's check codes into the matching entries of the job setting file, along with
 * separate main and spare checksums for a NANDCalculateCheckCode. OnProcessEnd fires at the end,
 * or at once when no user data exists or a cancel is already set.
 */
using System;
using System.Collections.Generic;
using DorreVex;
using Ipe300Communication;
using Ipe300DriverLibrary;
using Ipe300Common;
using CynoDex;
using System.IO;
using System.Windows.Forms;

namespace DraviTia
{
    class NANDUserDataProcessor : UserDataProcessor
    {
        public override event Action<string> OnProcessStart;
        public override event Action<string, int> OnProcessProgressChanged;
        public override event Action<UserDataProcessResult> OnProcessEnd;

        public NANDUserDataProcessor(TorvoNiaProductionController controller) : base(controller)
        {
        }

        /// <summary>
        /// Returns true whatever the process table holds, unlike the base check.
        /// </summary>
        public override bool checkUserDataProcess()
        {
            // nand의 경우는 task 체크를 하지 않음.
            return true;
        }

        /// <summary>
        /// Blocks the caller until every buffer is written. CancelProcess is read only before the
        /// loop, so a cancel during the loop does not stop it.
        /// </summary>
        public override void startProcess(BufferSetting bufferSetting)
        {
            UserDataProcessResult result = UserDataProcessResult.Successful;
            if (!BufferManagerCollection.checkUserDataExist())
                result = UserDataProcessResult.DataNotExist;

            if (result != UserDataProcessResult.Successful || CancelProcess)
            {
                if (OnProcessEnd != null)
                    OnProcessEnd(result);
                return;
            }

            foreach (BufferManager bufferMgr in BufferManagerCollection.BufferManagerTable.Values)
            {
                string bufferName = bufferMgr.BufferInfo.Name;
                // 데이터가 할당되지 않은 버퍼는 건너뜀
                if (bufferMgr.UserDataFilePath == null)
                    continue;

                if (OnProcessStart != null)
                    OnProcessStart(bufferMgr.BufferInfo.Name);

                // Unlike the general processor, the job file below is rewritten even for buffers
                // already marked processed.
                if (!UserDataProcessTable[bufferName])
                    Controller.setUserDataProcess(bufferName, true);

                // job 파일에 저장
                // 여기서 로드한 jobSettings 는 Form에서 만든 JobSettings 와 다르므로 함부로 클래스 구조를 변경하지 말것
                string jobFilePath = IpeInfo.CurrentProjectFolderPath + Ipe300Common.Properties.Settings.Default.JobSettingFileName;
                // The job file is loaded and saved once per buffer, so earlier buffers' updates
                // are kept.
                JobSetting jobSettings = JobSetting.load(jobFilePath);
                List<UserDataSetting> userDataSettingList = jobSettings.UserDataList;
                foreach (UserDataSetting userDataSetting in userDataSettingList)
                {
                    if (userDataSetting.BufferName == bufferName)
                    {
                        // UserDataFileName
                        userDataSetting.UserDataFileName = Path.GetFileName(bufferMgr.UserDataFilePath);

                        userDataSetting.UserDataFilePath = bufferMgr.UserDataFilePath;
                        userDataSetting.Checksum = bufferMgr.CheckCode.Checksum;
                        userDataSetting.CRC16 = (uint)bufferMgr.CheckCode.CRC16;
                        userDataSetting.CRC32 = bufferMgr.CheckCode.CRC32;
                        userDataSetting.ChecksumOfSkip = bufferMgr.CheckCode.ChecksumOfSkip;
                        userDataSetting.CRC16OfSkip = (uint)bufferMgr.CheckCode.CRC16OfSkip;
                        userDataSetting.CRC32OfSkip = bufferMgr.CheckCode.CRC32OfSkip;

                        userDataSetting.UserDataFileSource = bufferMgr.UserDataOriginPath;

                        // 체크코드가 NAND의 경우 Spare와 Main의 체크코드를 따로 계산함.
                        if (bufferMgr.CheckCode is NANDCalculateCheckCode)
                        {
                            userDataSetting.MainChecksum = ((NANDCalculateCheckCode)bufferMgr.CheckCode).MainChecksum;
                            userDataSetting.SpareChecksum = ((NANDCalculateCheckCode)bufferMgr.CheckCode).SpareChecksum;
                        }
                    }
                }
                jobSettings.UserDataList = userDataSettingList;
                JobSetting.save(jobSettings, jobFilePath);
            }

            if (OnProcessEnd != null)
                OnProcessEnd(result);
        }
    }
}
