/*
 * Runs a master read of a bank. Before the read, it registers checksum workers on the master
 * UserDataManager: one per buffer name, plus sub-buffer workers in MultiSubBuffer mode. It then
 * asks WorkflowManager to read from the selected DUTs of that bank. Each worker picks up data
 * raised under its own name and queues it, and a background thread folds that data into a running
 * checksum and CRC. endReadMaster stops the workers and then either records names, paths and check
 * values through InternalDataManager or deletes the .bin files that were written. startReadMaster
 * must run first, because it fills the worker table and the DUT list that endReadMaster reuses.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using DorreVex;
using Ipe300Common;

namespace Ipe300ProgrammerSystem
{
    /// <summary>
    /// Keeps the worker table alive across one read. startReadMaster fills it, endReadMaster stops
    /// its workers, and saveReadResult, revertChecksum, setCustomChecksum and getTotalChecksum read
    /// or change the values the workers hold.
    /// </summary>
    public class ReadManager
    {
        // 참조
        private ProjectManager _projectManager;
        private WorkflowManager _workflowManager;
        private InternalDataManager _internalDataManager;

        // 읽기에 사용된 Dut 번호 List
        private List<int> _readDutList = new List<int>();
        
        // 결과
        private ReadResult _readMasterResult = ReadResult.CopyFail;

        // Internal
        private Dictionary<string, ReadSubWorker> _readSubWorkerTable = new Dictionary<string, ReadSubWorker>();
        #region Property

        public ProjectManager ProjectManager
        {
            get { return _projectManager; }
            set { _projectManager = value; }
        }

        public WorkflowManager WorkflowManager
        {
            get { return _workflowManager; }
            set { _workflowManager = value; }
        }

        public InternalDataManager InternalDataManager
        {
            get { return _internalDataManager; }
            set { _internalDataManager = value; }
        }

        /// <summary>
        /// Reset to CopyFail at every start, so it reads CopyFail until endReadMaster stores the
        /// result returned by the workflow.
        /// </summary>
        public ReadResult ReadMasterResult
        {
            get { return _readMasterResult; }
            set { _readMasterResult = value; }
        }

        /// <summary>
        /// Each get clears and rebuilds the shared _readDutList from the current project.
        /// endReadMaster passes that same field, so the list used at the end is the one built when
        /// startReadMaster read this property.
        /// </summary>
        public List<int> ReadDutList
        {
            get
            {
                _readDutList.Clear();
                DutEnable curDutEnable = _projectManager.CurrentProject.ProjectTable.DutEnable;

                List<int> dutList = new List<int>();
                // The DutCount enum value, cast to int, bounds the scan over DUT positions.
                for (int i = 0; i < (int)_projectManager.CurrentProject.ProjectTable.DutCount; i++)
                {
                    // DUT numbers are 1-based: with DUT4 and Even enabled the candidates are
                    // 2 and 4; with Odd they are 1 and 3.
                    if (curDutEnable == DutEnable.Even && (i + 1) % 2 == 0)
                        dutList.Add(i + 1);
                    else if (curDutEnable == DutEnable.Odd && (i + 1) % 2 == 1)
                        dutList.Add(i + 1);
                    else if (curDutEnable == DutEnable.All)
                        dutList.Add(i + 1);
                }

                int dutReadCnt = _projectManager.CurrentProject.ProjectTable.DutRead;
                // DutRead is honoured only when every DUT is enabled and the count is neither DUT4
                // nor DUT8; in every other case exactly one DUT is read. For example, with Even
                // enabled only the first even candidate, DUT 2, is kept.
                if (!(curDutEnable == DutEnable.All && _projectManager.CurrentProject.ProjectTable.DutCount != DutCountPerBank.DUT4) || _projectManager.CurrentProject.ProjectTable.DutCount == DutCountPerBank.DUT8)
                    dutReadCnt = 1;
                // Candidates are taken in ascending order and dutList is indexed directly, so a
                // DutRead larger than the candidate count, or an empty candidate list, raises
                // ArgumentOutOfRangeException.
                for (int i = 0; i < dutReadCnt; i++)
                {
                    _readDutList.Add(dutList[i]);
                }
                return _readDutList;
            }
        }

        #endregion

        #region 생성자
        public ReadManager() {}
        #endregion

        #region 기능
        /// <summary>
        /// Read Master 실행(Master Bank)
        /// </summary>
        public void startReadMaster()
        {
            // Reads from whichever bank the hardware manager reports as the master bank.
            startReadMaster(_workflowManager.HardwareManager.MasterBankIndex); 
        }

        /// <summary>
        /// Read Master 실행(지정 Bank)
        /// </summary>
        public void startReadMaster(int bankNumber)
        {
            ErrorManager.write(this, "Start read master");

            // The old buffer is closed and the previous user data deleted before new workers
            // subscribe. The result is reset so a read that never reaches endReadMaster reports
            // CopyFail.
            _internalDataManager.closeBuffer();
            _readMasterResult = ReadResult.CopyFail;

            _internalDataManager.deleteUserData();
            // Stopping and disposing workers happens in endReadMaster, so this clear expects the
            // previous read to have ended there.
            _readSubWorkerTable.Clear();

            // Buffer 세팅 정보를 읽어옴
            BufferSetting currentBufferSetting = _projectManager.CurrentProject.BufferSetting;
            // Every worker subscribes to this single UserDataManager and filters its OnSetData
            // events by buffer name.
            UserDataManager userDataManager = _internalDataManager.getMasterUserDataManager();
            // In MultiSubBuffer mode a worker is registered under each buffer name and, unless the
            // buffer uses CRC16OrLarger, also under each sub-buffer name, so data raised under
            // either name is picked up. Duplicate names across buffers make Dictionary.Add throw.
            if (_projectManager.CurrentProject.ProjectTable.BufferGroup == BufferGroup.MultiSubBuffer)
            {
                // BufferName별 SubWorker 정보 등록. SubBufferName으로도 찾을 수 있도록 서브 버퍼도 등록.
                List<string> bufferNameList = currentBufferSetting.getBufferNameList();
                foreach (string bufferName in bufferNameList)
                {
                    BufferInfo bufferInfo = currentBufferSetting.getBufferInfo(bufferName);
                    // A CRC16OrLarger buffer gets a single plain worker under its own name and no
                    // sub-buffer workers; saveReadResult then takes its checksum and CRC32
                    // directly.
                    if (bufferInfo.ChecksumAlgoType == ChecksumAlgorithm.CRC16OrLarger)
                    {
                        _readSubWorkerTable.Add(bufferInfo.Name, new ReadSubWorker(bufferInfo.Name, userDataManager));
                        continue;
                    }

                    // A non-null zone list turns the parent and all of its sub-buffers into
                    // partial workers, and they all share this same list.
                    List<ChecksumZone> checksumZoneList = _workflowManager.getChecksumZoneList(bufferName);
                    if (checksumZoneList != null)
                    {
                        // 멀티 버퍼가 파셜 체크섬을 갖는 경우 Split 되는 것 방지. (파셜 체크섬은 체크하는 구간에 읽는 사이즈 기준으로 설정되어 있음)
                        _readSubWorkerTable.Add(bufferInfo.Name, new ReadSubPartialWorker(bufferInfo.Name, userDataManager, checksumZoneList));
                        // Assumes every non-CRC16OrLarger buffer in this mode is a
                        // MultiSubBufferInfo; any other type makes the cast throw
                        // InvalidCastException.
                        MultiSubBufferInfo multiBufferInfo = (MultiSubBufferInfo)bufferInfo;
                        foreach (SubBufferInfo subBufferInfo in multiBufferInfo.SubBufferInfoList)
                            _readSubWorkerTable.Add(subBufferInfo.Name, new ReadSubPartialWorker(subBufferInfo.Name, userDataManager, checksumZoneList));
                    }
                    else
                    {
                        _readSubWorkerTable.Add(bufferInfo.Name, new ReadSubWorker(bufferInfo.Name, userDataManager));
                        MultiSubBufferInfo multiBufferInfo = (MultiSubBufferInfo)bufferInfo;
                        foreach (SubBufferInfo subBufferInfo in multiBufferInfo.SubBufferInfoList)
                            _readSubWorkerTable.Add(subBufferInfo.Name, new ReadSubWorker(subBufferInfo.Name, userDataManager));
                    }
                }
            }
            else
            {
                // Outside MultiSubBuffer mode each buffer name gets one plain worker and no
                // sub-buffers are registered.
                List<string> bufferNameList = currentBufferSetting.getBufferNameList();
                foreach (string bufferName in bufferNameList)
                {
                    BufferInfo bufferInfo = currentBufferSetting.getBufferInfo(bufferName);
                    _readSubWorkerTable.Add(bufferInfo.Name, new ReadSubWorker(bufferInfo.Name, userDataManager));
                }
            }

            // Workers are subscribed before the read starts, so data raised from the first block
            // on reaches them. Reading ReadDutList here also rebuilds the field that endReadMaster
            // passes back.
            _workflowManager.startReadMaster(bankNumber, ReadDutList);
        }

        /// <summary>
        /// Read Master 종료
        /// </summary>
        public ReadResult endReadMaster()
        {
            ErrorManager.write(this, "End read master");

            // Passes the list built in startReadMaster rather than rebuilding it, so it matches
            // the DUTs used by the read even if the project settings changed meanwhile.
            _readMasterResult = _workflowManager.endReadMaster(_readDutList);
            
            // data write thread종료, 파일은 close되지 않은 상태
            foreach (ReadSubWorker worker in _readSubWorkerTable.Values)
            {
                // endWork lets the worker drain its queue before its thread exits and waits up to
                // five minutes; Dispose then unsubscribes it from OnSetData. A timeout only raises
                // an assert, and the loop moves on to the next worker.
                bool bRet = worker.endWork();
                worker.Dispose();
                ErrorManager.assert(bRet, "Thread join timeout while end read master");
            }

            // Values are recorded only after every worker has been asked to finish; on any result
            // other than CopySuccessful the files are removed instead.
            if (_readMasterResult == ReadResult.CopySuccessful)
                saveReadResult();    // master.xml에 쓰기
            else
            {
                foreach (ReadSubWorker worker in _readSubWorkerTable.Values)
                {   // Read 실패 시 생성된 파일 삭제
                    // TargetProjectDirectory is prefixed with no separator added, so it must end
                    // with one for the path to land inside it. In MultiSubBuffer mode sub-buffer
                    // names are tried here too.
                    string filePath = string.Format(@"{0}{1}.bin", _internalDataManager.TargetProjectDirectory, worker.BufferName);
                    if (File.Exists(filePath))
                        File.Delete(filePath);
                }
            }

            ErrorManager.write(string.Format("End read master. Result : {0}", _readMasterResult));

            return _readMasterResult;
        }

        /// <summary>
        /// internal master 디렉토리의 master.xml을 수정
        /// </summary>
        public void saveReadResult()
        {
            List<UserDataSetting> userDataSettingList = new List<UserDataSetting>();
            // In MultiSubBuffer mode a record is written only for parent buffers. Sub-buffer
            // workers are skipped by the name check below and count only through the checksum sum.
            if (_projectManager.CurrentProject.ProjectTable.BufferGroup == BufferGroup.MultiSubBuffer)
            {
                MultiSubBufferSetting multiBufferSetting = (MultiSubBufferSetting)_projectManager.CurrentProject.BufferSetting;
                List<string> bufferNameList = multiBufferSetting.getBufferNameList();

                foreach (ReadSubWorker subWorker in _readSubWorkerTable.Values)
                {
                    string bufferName = subWorker.BufferName;
                    if (!bufferNameList.Contains(bufferName))
                        continue;

                    string fileName = string.Format(@"{0}.bin", bufferName);
                    string filePath = string.Format(@"{0}{1}", _internalDataManager.TargetProjectDirectory, fileName);
                    FileInfo fileInfo = new FileInfo(filePath);
                    // FileInfo.Length throws FileNotFoundException when the file is missing. An
                    // empty file is recorded with an empty file name and path, but its check
                    // values are still saved.
                    if (fileInfo.Length == 0)
                    {
                        fileName = string.Empty;
                        filePath = string.Empty;
                    }

                    // Buffer 정보를 읽어온다.
                    ulong checksum = 0, checksumTotal = 0;
                    uint crc32 = 0, crc32Total = 0;
                    FileHash fileHash = subWorker.FileHash;

                    BufferInfo bufferInfo = multiBufferSetting.getBufferInfo(bufferName);
                    // Checksum : ReadSubWorker._checksumCalculator.Checksum (UserData 읽기시 채번한 Checksum)
                    // CRC32 : ReadSubWorker._crcCalculator.CRC32 (UserData 읽기시 채번한 CRC32)
                    if (bufferInfo.ChecksumAlgoType == ChecksumAlgorithm.CRC16OrLarger)
                    {
                        // CRC16OrLarger buffers have no sub-buffer workers, so the parent worker's
                        // own checksum and CRC32 are used.
                        checksum = subWorker.Checksum;
                        crc32    = subWorker.CRC32;
                    }
                    else
                    {
                        // Here the parent worker's own value is not used; the record holds the sum
                        // of its sub-buffer workers. For example, sub-buffers with 0x100 and 0x2A
                        // give 0x12A, and CRC32 stays 0. A sub-buffer without a worker makes the
                        // indexer throw KeyNotFoundException.
                        List<string> subBufferNameList = multiBufferSetting.getSubBufferNameList(bufferName);
                        foreach (string subBufferName in subBufferNameList)
                        {   // 체크섬은 체크하지 않은 섹션까지 읽은 총합이다. (Checksum Multi&Step은 체크하지 않은 섹션 읽기 속도 개선용)
                            checksum += _readSubWorkerTable[subBufferName].Checksum;
                        }
                    }
                    // The total fields are filled with the same values as the per-buffer ones.
                    checksumTotal = checksum;
                    crc32Total    = crc32;

                    // 번호는 Read 시에는 사용하지 않는 값
                    uint number = 0, number2 = 0;
                    // number and number2 fill the last two slots, where the non-multi branch
                    // passes CRC16 values, so MultiSubBuffer records always carry 0 there.
                    UserDataSetting userDataSetting = new UserDataSetting(bufferName, fileName, filePath, fileName, string.Empty, DateTime.Now, checksum, checksumTotal, crc32, crc32Total, fileHash, number, number2);
                    userDataSettingList.Add(userDataSetting);
                }
            }
            else
            {
                // Outside MultiSubBuffer mode each worker maps to exactly one record. Its
                // checksum, CRC32 and CRC16 come from that worker and are copied into the totals.
                foreach (ReadSubWorker subWorker in _readSubWorkerTable.Values)
                {
                    string bufferName = subWorker.BufferName;
                    string fileName   = string.Format(@"{0}.bin", bufferName);
                    string filePath   = string.Format(@"{0}{1}", _internalDataManager.TargetProjectDirectory, fileName);

                    FileInfo fi = new FileInfo(filePath);
                    // As in the branch above, a missing file throws, and an empty file keeps its
                    // check values but loses its name and path.
                    if (fi.Length == 0)
                    {
                        fileName = string.Empty;
                        filePath = string.Empty;
                    }

                    // Buffer 정보를 읽어온다.
                    // Checksum : ReadSubWorker._checksumCalculator.Checksum (UserData 읽기시 채번한 Checksum)
                    // CRC32    : ReadSubWorker._crcCalculator.CRC32 (UserData 읽기시 채번한 CRC32)
                    ulong checksum = subWorker.Checksum,     checksumTotal = subWorker.Checksum;
                    uint crc32     = subWorker.CRC32,        crc32Total = subWorker.CRC32;
                    uint crc16     = subWorker.CRC16,        crc16Total = subWorker.CRC16;
                    FileHash fileHash = subWorker.FileHash;

                    UserDataSetting userDataSetting = new UserDataSetting(bufferName, fileName, filePath, fileName, string.Empty, DateTime.Now, checksum, checksumTotal, crc32, crc32Total, fileHash, crc16, crc16Total);
                    userDataSettingList.Add(userDataSetting);
                }
            }

            // All records go to InternalDataManager in a single call after the loop.
            _internalDataManager.modifyUserDataSetting(userDataSettingList);
        }

        /// <summary>
        /// Read된 master.bin의 체크섬 계산
        /// </summary>
        public void revertChecksum()
        {
            // Recomputes checksum and CRC32 from the saved files, and only for eMMC buffers;
            // every other group keeps the values accumulated during the read. Totals and CRC16
            // always keep the read-time values.
            List<UserDataSetting> userDataSettingList = new List<UserDataSetting>();
            // Unlike saveReadResult, this loops over every worker in any mode. In MultiSubBuffer
            // mode sub-buffer names get records too, and empty files keep their path.
            foreach(ReadSubWorker _subWorker in _readSubWorkerTable.Values)
            {
                string bufferName = _subWorker.BufferName;
                string fileName = string.Format(@"{0}.bin", bufferName);
                string filePath = string.Format(@"{0}{1}", _internalDataManager.TargetProjectDirectory, fileName);

                // Buffer 정보를 읽어온다.
                ulong checksum = _subWorker.Checksum, checksumTotal = _subWorker.Checksum;
                uint crc32 = _subWorker.CRC32, crc32Total = _subWorker.CRC32;
                uint crc16 = _subWorker.CRC16, crc16Total = _subWorker.CRC16;
                FileHash fileHash = _subWorker.FileHash;

                switch (_projectManager.CurrentProject.ProjectTable.BufferGroup)
                {
                    case BufferGroup.General:
                        break;
                    case BufferGroup.eMMC:
                        {
                            // The cast assumes BufferSetting is an eMMCBufferSetting whenever the
                            // group is eMMC. Boot areas, partitions and user-data areas are
                            // recomputed from the file using the skip data, their scan table and
                            // their original data length; a buffer of any other type keeps the
                            // read-time values.
                            eMMCBufferSetting bufferSetting = (eMMCBufferSetting)_projectManager.CurrentProject.BufferSetting;
                            BufferInfo bufferInfo = bufferSetting.getBufferInfo(bufferName);
                            RevertCheckCode revertCheckCode = new RevertCheckCode();
                            if (bufferInfo is BootAreaInfo)
                            {
                                BootAreaInfo bootAreaInfo = (BootAreaInfo)bufferInfo;
                                revertCheckCode.eMMCRevertCheckCode(filePath, bufferSetting.SkipData, bootAreaInfo.ScanTable, bootAreaInfo.OriginalDataLength);
                                checksum = revertCheckCode.Checksum;
                                crc32 = revertCheckCode.CRC32;
                            }
                            else if (bufferInfo is PartitionInfo)
                            {
                                PartitionInfo partitionInfo = (PartitionInfo)bufferInfo;
                                revertCheckCode.eMMCRevertCheckCode(filePath, bufferSetting.SkipData, partitionInfo.ScanTable, partitionInfo.OriginalDataLength);
                                checksum = revertCheckCode.Checksum;
                                crc32 = revertCheckCode.CRC32;
                            }
                            else if (bufferInfo is UserDataInfo)
                            {
                                UserDataInfo userDataInfo = (UserDataInfo)bufferInfo;
                                revertCheckCode.eMMCRevertCheckCode(filePath, bufferSetting.SkipData, userDataInfo.ScanTable, userDataInfo.OriginalDataLength);
                                checksum = revertCheckCode.Checksum;
                                crc32 = revertCheckCode.CRC32;
                            }
                        }
                        break;
                    case BufferGroup.NANDFLASH:
                        break;
                    case BufferGroup.GenericNAND:
                        break;
                    default:
                        break;
                }
                // The fourth argument is the buffer name here, where saveReadResult passes the
                // file name.
                UserDataSetting userDataSetting = new UserDataSetting(bufferName, fileName, filePath, bufferName, string.Empty, DateTime.Now, checksum, checksumTotal, crc32, crc32Total, fileHash, crc16, crc16Total);
                userDataSettingList.Add(userDataSetting);
            }
            _internalDataManager.modifyUserDataSetting(userDataSettingList);
        }

        // 조정된 custom checksum을 ReadSubWorker에 set
        public void setCustomChecksum(string bufferName, CustomCheckCode customCheckCode)
        {
            // Buffer names are also the table keys, so at most one worker matches, and an unknown
            // name changes nothing. The values set here are the ones saveReadResult,
            // revertChecksum and getTotalChecksum read afterwards.
            foreach (ReadSubWorker subWorker in _readSubWorkerTable.Values)
            {
                if (subWorker.BufferName != bufferName)
                    continue;

                subWorker.Checksum = customCheckCode.Checksum;
                // The cast keeps only the low 16 bits of the custom CRC16.
                subWorker.CRC16 = (ushort)customCheckCode.CRC16;
                subWorker.CRC32 = customCheckCode.CRC32;
            }
        }

        /// <summary>
        /// Sums every worker, including sub-buffer workers in MultiSubBuffer mode, so a parent and
        /// its sub-buffers can both contribute to the total.
        /// </summary>
        public ulong getTotalChecksum()
        {
            ulong totalChecksum = 0;
            foreach (ReadSubWorker subWorker in _readSubWorkerTable.Values)
                totalChecksum += subWorker.Checksum;
            return totalChecksum;
        }
        #endregion

        #region ToString을 Override함
        /// <summary>
        /// 문자열 형태의 정보를 보여줌
        /// </summary>
        public override string ToString()
        {
            return "ReadManager";
        }
        #endregion

        // buffer name별로 할댕, 버퍼 name, UserDataManager 참조
        private class ReadSubWorker : IDisposable
        {
            protected UserDataManager _userDataManager;
            private string _bufferName;
            public string BufferName { get { return _bufferName; } }

            #region ChecksumCalculator
            /// <summary>
            /// Join timeout used by endWork, in milliseconds.
            /// </summary>
            private readonly int _joinTimeout = 300000;	// To seconds = 300
            private Thread _calculateChecksumThread;	

            // User Data 생성 시에 Check Sum 을 자동 계산하기 위함
            protected ChecksumCalculator _checksumCalculator = new ChecksumCalculator();
            /// <summary>
            /// Backed by the calculator that the background thread updates, so the value grows as
            /// queued data is processed.
            /// </summary>
            public ulong Checksum
            {
                get { return _checksumCalculator.Checksum; }
                set { _checksumCalculator.Checksum = value; }
            }
            protected CRCCalculator _crcCalculator = new CRCCalculator();
            public ushort CRC16
            {
                get { return _crcCalculator.CRC16; }
                set { _crcCalculator.CRC16 = value; }
            }
            public uint CRC32
            {
                get { return _crcCalculator.CRC32; }
                set { _crcCalculator.CRC32 = value; }
            }


            /// <summary>
            /// _queueLock guards every Enqueue and Dequeue. _checksumEvent wakes the thread on new
            /// data or on endWork, and _endWork tells the thread to stop once the queue is empty.
            /// </summary>
            protected object _queueLock = new object();
            protected Queue<byte[]> _dataQueue = new Queue<byte[]>();
            protected ManualResetEvent _checksumEvent = new ManualResetEvent(false);
            protected volatile bool _endWork = false;
            #endregion

            #region File Hash
            // 입력 Checksum 검증 목적
            public FileHash FileHash
            {
                get { return null; }
            }
            /// <summary>
            /// Holds the position from the latest OnSetData call; only the partial worker reads it.
            /// </summary>
            protected long _position;
            #endregion

            #region 생성자 & 소멸자
            public ReadSubWorker(string bufferName, UserDataManager userDataManager)
            {
                this._bufferName = bufferName;
                this._userDataManager = userDataManager;
                // Every event from the UserDataManager reaches every worker, and the handler
                // filters by buffer name.
                this._userDataManager.OnSetData += new Action<string, byte[], long>(UserDataManager_OnSetData);

                // Checksum thread 준비
                _checksumCalculator.reset(); _crcCalculator.reset();
                // A background thread, so it does not keep the process alive; it runs until
                // endWork has been called and the queue is empty.
                _calculateChecksumThread = new Thread(autoCalculateChecksum);
                _calculateChecksumThread.Name = "ReadSubWorker Checksum Thread : " + _bufferName;
                _calculateChecksumThread.IsBackground = true;
                _calculateChecksumThread.Start();
            }
            #endregion

            #region 기능
            /// <summary>
            /// 체크섬 계산 작업을 종료함
            /// </summary>
            public bool endWork()
            {
                // The flag is set before the event, so the thread sees it once it wakes, and the
                // loop still drains queued buffers before exiting. Returns false if the thread has
                // not ended within _joinTimeout.
                _endWork = true;
                _checksumEvent.Set();
                bool bRet = _calculateChecksumThread.Join(_joinTimeout);
                return bRet;
            }
            /// <summary>
            /// Runs on the thread that raises the event and only queues the array, so the checksum
            /// work happens on the worker thread. Events for other buffer names are ignored.
            /// </summary>
            private void UserDataManager_OnSetData(string bufferName, byte[] data, long position)
            {
                if (bufferName == _bufferName)
                {
                    lock (_queueLock)
                    {
                        _dataQueue.Enqueue(data);
                    }

                    this._position = position;

                    _checksumEvent.Set();
                }
            }
            protected virtual void autoCalculateChecksum()
            {
                // Keeps looping after _endWork while data remains, so buffers queued before
                // endWork are still counted.
                while ((!_endWork) || (_dataQueue.Count > 0))
                {
                    if (_dataQueue.Count > 0)
                    {
                        byte[] buf;
                        lock (_queueLock)
                        {
                            buf = _dataQueue.Dequeue();
                        }

                        _checksumCalculator.calculateChecksum(buf);
                        _crcCalculator.calculateCRC(buf, int.MaxValue);
                        // Signals the UserDataManager once for each processed array.
                        _userDataManager.WaitCalculateChecksum.Set();
                    }
                    else
                    {
                        // If Set was called between the Count check and WaitOne, the event stays
                        // signalled and WaitOne returns at once. The event is then reset and the
                        // loop checks the queue again.
                        _checksumEvent.WaitOne();
                        _checksumEvent.Reset();
                    }
                }
            }
            /// <summary>
            /// 이벤트 핸들러 해제
            /// </summary>
            public void Dispose()
            {
                this._userDataManager.OnSetData -= UserDataManager_OnSetData;
            }
            #endregion
        }

        /// <summary>
        /// Adds each buffer to the checksum and CRC only through the shared checksum zones,
        /// together with the latest reported position.
        /// </summary>
        private class ReadSubPartialWorker : ReadSubWorker
        {
            private List<ChecksumZone> _checksumZoneList;
            public ReadSubPartialWorker(string bufferName, UserDataManager userDataManager, List<ChecksumZone> checksumZoneList)
                : base(bufferName, userDataManager)
            {
                _checksumZoneList = checksumZoneList;
            }
            protected override void autoCalculateChecksum()
            {
                while ((!_endWork) || (_dataQueue.Count > 0))
                {
                    if (_dataQueue.Count > 0)
                    {
                        byte[] buf;
                        lock (_queueLock)
                        {
                            buf = _dataQueue.Dequeue();
                        }
                        if (_checksumZoneList != null)
                        {
                            foreach (ChecksumZone checksumZone in _checksumZoneList)
                            {
                                // Each buffer is passed once per zone, along with _position from
                                // the most recent OnSetData call and that zone.
                                _checksumCalculator.calculateChecksum(buf, _position, checksumZone);
                                _crcCalculator.calculateCRC(buf, _position, checksumZone, int.MaxValue);
                            }
                        }
                        // Signalled even when the zone list is null and nothing is added, so one
                        // Set still follows each buffer.
                        _userDataManager.WaitCalculateChecksum.Set();
                    }
                    else
                    {
                        _checksumEvent.WaitOne();
                        _checksumEvent.Reset();
                    }
                }
            }
        }
    }
}
