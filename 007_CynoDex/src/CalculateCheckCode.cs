/*
 * Computes a running checksum and CRC over a file's bytes on a background thread. It feeds the
 * file in 1 MB blocks to a ChecksumCalculator and a CRCCalculator and exposes their totals through
 * pass-through properties. startCalculateChecksum clears the cancel flag, the result and both
 * calculators, then starts the worker. The worker raises the start event, one progress event per
 * block and the end event, all on that worker thread, so subscribers must marshal to their own
 * thread. Cancellation is cooperative: a volatile flag checked once per block, plus a Cancel
 * result and a calculator reset. The IC_ and SourceFile_ strings are separate holders that this
 * class only stores.
 */
using System;
using System.Threading;
using System.IO;
using Ipe300Common;

namespace CynoDex
{
    /// <summary>
    /// 计算校验码工具
    /// </summary>
    public class CalculateCheckCode
    {
        /// <summary>
        /// 校验和计算工具
        /// </summary>
        private ChecksumCalculator _checksumCalculator = new ChecksumCalculator();
        /// <summary>
        /// CRC计算工具
        /// </summary>
        private CRCCalculator _crcCalculator = new CRCCalculator();

        /// <summary>
        /// 计算的结果
        /// </summary>
        private volatile CalculateCheckCodeResult _calculatedResult = CalculateCheckCodeResult.Idle;

        /// <summary>
        /// 取消计算校验和
        /// </summary>
        private volatile bool _cancelCalculate = false;

        /// <summary>
        /// 校验和计算工具
        /// </summary>
        public ChecksumCalculator ChecksumCalculator { get { return _checksumCalculator; } }

        /// <summary>
        /// CRC计算工具
        /// </summary>
        public CRCCalculator CRCCalculator { get { return _crcCalculator; } }

        #region 计算结果

        /// <summary>
        /// 获得/设置文件校验和总和
        /// </summary>
        public virtual ulong Checksum { get { return _checksumCalculator.Checksum; } set { _checksumCalculator.Checksum = value; } }

        /// <summary>
        /// 获得/设置文件分段校验和总和
        /// </summary>
        public virtual ulong ChecksumOfSkip { get { return _checksumCalculator.Checksum; } set { _checksumCalculator.Checksum = value; } }

        /// <summary>
        /// 获得/设置16位CRC
        /// </summary>
        public virtual ushort CRC16 { get { return _crcCalculator.CRC16; } set { _crcCalculator.CRC16 = value; } }

        /// <summary>
        /// 获得/设置文件分段16位CRC
        /// </summary>
        public virtual ushort CRC16OfSkip { get { return _crcCalculator.CRC16; } set { _crcCalculator.CRC16 = value; } }

        /// <summary>
        /// 获得/设置32位CRC
        /// </summary>
        public virtual UInt32 CRC32 { get { return _crcCalculator.CRC32; } set { _crcCalculator.CRC32 = value; } }

        /// <summary>
        /// 获得/设置文件分段32位CRC
        /// </summary>
        public virtual UInt32 CRC32OfSkip { get { return _crcCalculator.CRC32; } set { _crcCalculator.CRC32 = value; } }

        #endregion

        #region 设置

        /// <summary>
        /// 获得/设置校验和字节数
        /// </summary>
        public int ChecksumLength
        {
            get { return _checksumCalculator.ChecksumLength; }
            set { _checksumCalculator.ChecksumLength = value; }
        }

        /// <summary>
        /// 获得/设置是否取消计算校验和过程。
        /// </summary>
        public bool CancelCalculate { get { return _cancelCalculate; } set { _cancelCalculate = value; } }
        #endregion

        #region 结果

        /// <summary>
        /// 获得/设置计算校验和的结果
        /// </summary>
        public CalculateCheckCodeResult CalculatedResult { get { return _calculatedResult; } set { _calculatedResult = value; } }

        /// <summary>
        /// Nothing in this class computes these strings. Each starts as "0" and changes only
        /// through its write-only setter, unlike the numeric properties above, which read the live
        /// calculators.
        /// </summary>
        internal string _IC_crc32 = "0";
        /// <summary>
        /// CRC32
        /// </summary>
        public string IC_CRC32 { get { return _IC_crc32; } }
        /// <summary>
        /// 设置CRC32
        /// </summary>
        public string setIC_CRC32 { set { _IC_crc32 = value; } }

        internal string _IC_crc16 = "0";
        /// <summary>
        /// CRC16
        /// </summary>
        public string IC_CRC16 { get { return _IC_crc16; } }
        /// <summary>
        /// 设置CRC16
        /// </summary>
        public string setIC_CRC16 { set { _IC_crc16 = value; } }

        internal string _IC_crc16_32 = "0";
        /// <summary>
        /// CRC16_32
        /// </summary>
        public string IC_CRC16_32 { get { return _IC_crc16_32; } }
        /// <summary>
        /// set CRC16_32
        /// </summary>
        public string setIC_CRC16_32 { set { _IC_crc16_32 = value; } }

        internal string _IC_totlsum = "0";
        /// <summary>
        /// 计算烧录内容总和
        /// </summary>
        public string IC_TotalSum { get { return _IC_totlsum; } }
        /// <summary>
        /// 计算烧录内容总和
        /// </summary>
        public string setIC_TotalSum { set { _IC_totlsum = value; } }

        internal string _sourcefile_md5 = "0";
        /// <summary>
        /// 计算文件MD5
        /// </summary>
        public string SourceFile_MD5 { get { return _sourcefile_md5; } }
        /// <summary>
        /// 计算文件MD5
        /// </summary>
        public string setSourceFile_MD5 { set { _sourcefile_md5 = value; } }

        internal string _sourcefile_crc32 = "0";
        /// <summary>
        /// 计算文件CRC32
        /// </summary>
        public string SourceFile_CRC32 { get { return _sourcefile_crc32; } }
        /// <summary>
        /// 计算文件CRC32
        /// </summary>
        public string setSourceFile_CRC32 { set { _sourcefile_crc32 = value; } }

        internal string _sourcefile_crc16 = "0";
        /// <summary>
        /// 计算文件CRC16
        /// </summary>
        public string SourceFile_CRC16 { get { return _sourcefile_crc16; } }
        /// <summary>
        /// 计算文件CRC16
        /// </summary>
        public string setSourceFile_CRC16 { set { _sourcefile_crc16 = value; } }

        internal string _sourcefile_crc16_32 = "0";
        /// <summary>
        /// 计算文件CRC16_32（2013-09-23添加）
        /// </summary>
        public string SourceFile_CRC16_32 { get { return _sourcefile_crc16_32; } }
        /// <summary>
        /// 计算文件CRC16_32（2013-09-23添加）
        /// </summary>
        public string setSourceFile_CRC16_32 { set { _sourcefile_crc16_32 = value; } }

        internal string _sourcefile_totlsum = "0";
        /// <summary>
        /// 计算文件总和
        /// </summary>
        public string SourceFile_TotalSum { get { return _sourcefile_totlsum; } }
        /// <summary>
        /// 计算文件总和
        /// </summary>
        public string setSourceFile_Totalsum { set { _sourcefile_totlsum = value; } }

        internal string _sourcefile_sha256 = "0";
        /// <summary>
        /// 计算文件SHA256
        /// </summary>
        public string SourceFile_SHA256 { get { return _sourcefile_sha256; } }
        /// <summary>
        /// 计算文件SHA256
        /// </summary>
        public string setSourceFile_SHA256 { set { _sourcefile_sha256 = value; } }
        #endregion

        #region 计算校验和过程

        /// <summary>
        /// 当计算校验和过程开始之后该方法被调用
        /// </summary>
        public event Action OnCalculateCheckCodeStart;

        /// <summary>
        /// 当计算校验和进度变化时该方法被调用
        /// </summary>
        /// <param name="progress">当前进度百分比</param>
        public event Action<int> OnCalculateCheckCodeProgressChanged;

        /// <summary>
        /// 当计算校验和过程结束之后该方法被调用
        /// </summary>
        /// <param name="result">计算校验和结果</param>
        public event Action<CalculateCheckCodeResult> OnCalculateCheckCodeEnd;

        /// <summary>
        /// 计算校验和。
        /// </summary>
        /// <param name="filePath">文件路径</param>
        public void startCalculateChecksum(string filePath)
        {
            // Must run before the thread starts. A cancel flag left true by an earlier cancel
            // would otherwise end the new loop before its first block, and the result would keep
            // its old value.
            initialize();
            // Clears the running totals so the new file's values are not added onto the previous
            // file's.
            resetCalculator();

            // 启动计算校验和线程
            Thread calculateThread = new Thread(
                new ParameterizedThreadStart(calculateChecksum));
            // Background, so an unfinished calculation does not keep the process alive on exit.
            // The thread reference is not kept, so the cancel flag is the only way to stop it.
            calculateThread.Name = "Calculate Checksum Thread";
            calculateThread.IsBackground = true;
            // The path travels as the thread argument and is read back with ToString at the start
            // of calculateChecksum.
            calculateThread.Start(filePath);
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public virtual void initialize()
        {
            // startCalculateChecksum pairs this with resetCalculator; calling it alone leaves the
            // previous totals in place.
            _cancelCalculate = false;
            _calculatedResult = CalculateCheckCodeResult.Idle;
        }

        /// <summary>
        /// 重置计算器
        /// </summary>
        public virtual void resetCalculator()
        {
            // Both calculators are reset together so the checksum and CRC totals start from the
            // same point.
            _checksumCalculator.reset();
            _crcCalculator.reset();
        }

        /// <summary>
        /// 取消计算校验和过程。
        /// </summary>
        public virtual void cancelCalculateChecksum()
        {
            // Only sets the flag. The worker sees it at the top of its next block, so one more 1
            // MB block may still be added after the resets below, which is why the worker resets
            // again in its finally block.
            _cancelCalculate = true;
            // The result is set here rather than by the worker: the worker assigns Successful only
            // when the flag is clear, so the end event reports Cancel.
            _calculatedResult = CalculateCheckCodeResult.Cancel;
            _checksumCalculator.reset();
            _crcCalculator.reset();
        }

        /// <summary>
        /// 计算校验和。
        /// </summary>
        /// <param name="filePathArg">文件路径</param>
        private void calculateChecksum(object filePathArg)
        {
            string filePath = filePathArg.ToString();

            // Each pass reads at most 1,048,576 bytes, which also sets how often progress is
            // reported. For example, a 10 MB file raises 10 progress events.
            int bufferLength = 1024 * 1024;  // 设置缓冲区大小1MB

            // 读取的字节数
            int fileBufferLength = 0;

            // A long, so files over 2 GB do not overflow it, and calculated * 100 in the progress
            // step stays in 64-bit arithmetic.
            long calculated = 0;

            // 计算校验值开始
            OnCalculcateBegin();

            // Declared outside try so finally can close it even when opening or reading throws.
            FileStream fileBuffer = null;
            try
            {
                // FileNotFoundException and DirectoryNotFoundException derive from IOException, so
                // a missing file or folder ends as SourceFileNotExist.
                fileBuffer = new FileStream(filePath, FileMode.Open, FileAccess.Read);

                // The volatile flag is checked once per block, so cancellation takes effect only
                // between blocks.
                while (!_cancelCalculate)
                {
                    // 计算校验和
                    byte[] fileBuf = new byte[bufferLength];

                    // Read may return fewer bytes than asked, and 0 means end of file. An empty
                    // file stops here on the first pass with no progress event and a Successful
                    // result.
                    fileBufferLength = fileBuffer.Read(fileBuf, 0, fileBuf.Length);
                    // 如果没有数据了则计算结束
                    if (fileBufferLength == 0)
                        break;

                    // 计算已处理的字节数
                    calculated += fileBufferLength;

                    // 计算校验值
                    _checksumCalculator.calculateChecksum(fileBuf);
                    _crcCalculator.calculateCRC(fileBuf, int.MaxValue);
                    // 引发计算校验检查结进度变化事件
                    int progress = (int)(calculated * 100 / fileBuffer.Length);
                    // Example: after 3 of 10 MB, 3145728 * 100 / 10485760 gives 30, and the last
                    // block gives 100. The division is reached only after a block with data, so an
                    // empty file never divides by its zero length.
                    OnCalculateProcessChanged(progress);
                }

                // Skipped when cancelled, so the Cancel result set by cancelCalculateChecksum is
                // kept.
                if (!_cancelCalculate)
                    _calculatedResult = CalculateCheckCodeResult.Successful;
            }
            catch (IOException ex)
            {
                // Any open or read failure that is an IOException is reported as
                // SourceFileNotExist, and only its message text is logged.
                _calculatedResult = CalculateCheckCodeResult.SourceFileNotExist;

                ErrorManager.write(ex.Message);
            }
            catch (Exception ex)
            {
                // Failures outside IOException, such as UnauthorizedAccessException, are reported
                // as UnknownError, and the whole exception is logged.
                _calculatedResult = CalculateCheckCodeResult.UnknownError;

                ErrorManager.write(ex);
            }
            finally
            {
                // Null when the FileStream constructor threw.
                if (fileBuffer != null)
                {
                    fileBuffer.Close();
                }

                // Runs after the loop has stopped, so it clears totals that the last block added
                // after cancelCalculateChecksum had already reset them.
                if (_cancelCalculate)
                    resetCalculator();

                // Raised on every exit path, after the file is closed, and runs its handlers on
                // this worker thread.
                OnCalculateFinish();
            }
        }

        /// <summary>
        /// 当计算校验和过程开始之后该方法被调用
        /// </summary>
        public void OnCalculcateBegin()
        {
            // The null check lets the events have no subscribers; each handler runs on the
            // caller's thread, which here is the worker.
            if (OnCalculateCheckCodeStart != null)
                OnCalculateCheckCodeStart();
        }

        /// <summary>
        /// 当计算校验和过程进度变化时该方法被调用
        /// </summary>
        /// <param name="progress">当前进度百分比</param>
        public void OnCalculateProcessChanged(int progress)
        {
            if (OnCalculateCheckCodeProgressChanged != null)
                OnCalculateCheckCodeProgressChanged(progress);
        }

        /// <summary>
        /// 当计算校验和过程结束之后该方法被调用
        /// </summary>
        public void OnCalculateFinish()
        {
            // Reports whatever _calculatedResult holds at this moment.
            if (OnCalculateCheckCodeEnd != null)
                OnCalculateCheckCodeEnd(_calculatedResult);
        }
        #endregion
    }
}
