/*
 * Rebuilds a NAND device image as <bufferName>.bin in the project folder from one or more image
 * files, on a worker thread. startReassemble resets the cancel flag and starts the thread, which
 * runs reassembleMultiFile. That method places each image at its StartBlock, fills gaps and unused
 * blocks with SkipData, and can merge a .spr spare file. It then closes the output, reopens it for
 * an optional page swap (SwapConverter), and then runs an optional ECC pass that rewrites each
 * page's spare area. Progress and the outcome reach callers through the three events. The geometry
 * in _bufferSetting, the _cancelReassemble flag and _reassembleFilePath are shared by every path;
 * the single-file and partition variants and checkFormatSetting read the same geometry.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Resources;
using Ipe300Common;
using DorreVex;

namespace CynoDex
{
    public class NANDBinaryReassemble : NANDReassemble
    {
        /// <summary>
        /// Native routines in ErrorCorrectionCode.dll, called with cdecl. Byte arrays are passed as
        /// pointers, and callers read the code back from the last array, so they size it to what
        /// each routine fills: 3 bytes for the two Hamming routines, 10 for BCH6 and 13 for BCH8.
        /// </summary>
        [DllImport("ErrorCorrectionCode.dll", EntryPoint = "Wistron_BCHx", CallingConvention = CallingConvention.Cdecl)]
        public static extern void Wistron_BCHx(byte[] imgData, int imgSize, byte[] sprData, int sprSize, byte[] eccCode);
        [DllImport("ErrorCorrectionCode.dll", EntryPoint = "Hamming_LinuxMDT", CallingConvention = CallingConvention.Cdecl)]
        public static extern void Hamming_LinuxMDT(byte[] dat, byte[] ecc_code);
        [DllImport("ErrorCorrectionCode.dll", EntryPoint = "Hamming_Samsung", CallingConvention = CallingConvention.Cdecl)]
        public static extern void Hamming_Samsung(byte[] dat, byte[] ecc_code);
        [DllImport("ErrorCorrectionCode.dll", EntryPoint = "Ambarella_518_BCH6", CallingConvention = CallingConvention.Cdecl)]
        public static extern void Ambarella_518_BCH6(byte[] dat, byte[] ecc_code);
        [DllImport("ErrorCorrectionCode.dll", EntryPoint = "Ambarella_531_BCH8", CallingConvention = CallingConvention.Cdecl)]
        public static extern void Ambarella_531_BCH8(byte[] dat, byte[] ecc_code);
        
        /// <summary>
        /// Selects which ImageFileInfoList entry the single-file methods read. Nothing shown
        /// changes it from 0, so they take the first image.
        /// </summary>
        private int _singleFileIndex = 0;

        /// <summary>
        /// 初始化 NANDBinaryReassemble 類別的新執行個體
        /// </summary>
        public NANDBinaryReassemble()
        {
            // Name reads and writes this same field.
            _reassmblerName = "NANDBinaryReassemble";
        }
        
        #region Public Event Handler
        /// <summary>
        /// In the path started by startReassemble, these events are raised on the worker thread,
        /// not the UI thread, so handlers that touch forms must marshal back themselves.
        /// </summary>
        public override event Action OnReassembleStart;
        /// <summary>
        /// Carries a resource caption (Reassembling or ECCBuilding) and a percentage found by
        /// integer division, so it truncates; the ECC passes stop reporting below 100.
        /// </summary>
        public override event Action<string, int> OnReassembleProgressChanged;
        /// <summary>
        /// Raised once per run with the outcome. The multi-file run reports Successful even after a
        /// cancel; only an uncancelled run updates _reassembleFilePath.
        /// </summary>
        public override event Action<FormatReassembleResult> OnReassembleEnd;
        #endregion

        #region Public Properites
        public string Name
        {
            get
            {
                return _reassmblerName;
            }
            set
            {
                _reassmblerName = value;
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Clears the cancel flag and result before launching, so a flag left by an earlier
        /// cancelled run cannot stop this one. The call returns at once, and the outcome arrives
        /// through OnReassembleEnd.
        /// </summary>
        internal override void startReassemble(string bufferName, NANDReassembleInfo reassembleInfo)
        {
            _cancelReassemble = false;
            ReassembleResult = FormatReassembleResult.Successful;

            // A background thread does not keep the process alive, so an application exit mid-run
            // ends the work where it stands.
            Thread backgroundWorkerThread = new Thread(reassemble);
            backgroundWorkerThread.Name = "Nand Reassemble Thread";
            backgroundWorkerThread.IsBackground = true;
            // The arguments travel as one object array because a parameterized thread start takes
            // a single object; reassemble unpacks them in this order.
            backgroundWorkerThread.Start(new object[] { bufferName,reassembleInfo });
        }

        /// <summary>
        /// Unpacks what startReassemble packed and always takes the multi-file path, whatever the
        /// file count or partition layout.
        /// </summary>
        private void reassemble(object arg)
        {
            object[] arguments = (object[])arg;
            string bufferName = (string)arguments[0];
            NANDReassembleInfo reassembleInfo = (NANDReassembleInfo)arguments[1];

            reassembleMultiFile(bufferName, reassembleInfo);
        }

        /// <summary>
        /// Builds the .bin from one image as whole pages. Each page takes completedByteCount source
        /// bytes, and the rest of the page keeps SkipData. The output is then padded with SkipData
        /// pages up to a block boundary.
        /// </summary>
        private void reassembleSingleFile(string bufferName, NANDReassembleInfo reassembleInfo)
        {
            #region Initiate Variables
            string filePath = reassembleInfo.ImageFileInfoList[_singleFileIndex].FullPath;
            string filePath2 = string.Format(@"{0}\{1}.spr", Path.GetDirectoryName(filePath), Path.GetFileNameWithoutExtension(filePath));
            bool includeSpareArea = reassembleInfo.IncludeSpareArea;
            // The output path is plain concatenation, so CurrentProjectFolderPath must end with a
            // separator for the file to land inside the folder.
            string reassembleFilePath = IpeInfo.CurrentProjectFolderPath + bufferName + ".bin";

            long binSize = (long)_bufferSetting.SettingInfo.DeviceLengthInByte;
            long mainSize = (long)_bufferSetting.SettingInfo.MainSizeInByte;
            long spareSize = (long)_bufferSetting.SettingInfo.SpareSizeInByte;
            long pageSize = (long)_bufferSetting.SettingInfo.PageSizeInByte;
            long blockSize = (long)_bufferSetting.SettingInfo.BlockLengthInByte;
            int blockPages = _bufferSetting.SettingInfo.BlockPages;
            int deviceBlocks = _bufferSetting.SettingInfo.DeviceBlocks;
            long totalBlockCount = blockPages * deviceBlocks;
            #endregion

            // OnReassembleStart fires before the checks below, so a handler can see a start
            // followed directly by an end with an error result.
            if (OnReassembleStart != null) OnReassembleStart();

            DriveInfo driveInfo = new DriveInfo(reassembleFilePath);
            // Free space must strictly exceed the full device length, not just the source size;
            // with exactly binSize bytes free the run ends with HardDriveSpaceNotEnough.
            if (!(driveInfo.AvailableFreeSpace > binSize))
            {
                if (OnReassembleEnd != null)
                {
                    ReassembleResult = FormatReassembleResult.HardDriveSpaceNotEnough;
                    OnReassembleEnd(FormatReassembleResult.HardDriveSpaceNotEnough);        //硬碟空間不足
                }
                return;
            }

            if (!File.Exists(filePath))
            {
                if (OnReassembleEnd != null)
                {
                    ReassembleResult = FormatReassembleResult.UserDataFileLost;
                    OnReassembleEnd(FormatReassembleResult.UserDataFileLost);                //檔案遺失
                }
                return;
            }

            FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
            // FileMode.Create truncates any earlier .bin of this name before the shortcut below
            // runs, so that shortcut leaves an empty .bin behind.
            FileStream targetStream = new FileStream(reassembleFilePath, FileMode.Create);

            // A source that includes spare data and is a whole number of blocks long is taken as
            // already laid out like the device. It becomes the result itself and nothing is
            // copied. Example: blockSize 135168 and a 270336-byte file leave remainder 0.
            if (fileStream.Length % blockSize == 0 && includeSpareArea)
            {
                _reassembleFilePath = filePath;
                fileStream.Close();
                targetStream.Close();
                if (OnReassembleEnd != null) OnReassembleEnd(FormatReassembleResult.Successful);       //轉換完成
                return;
            }

            #region Variables for Reassemble
            FileStream spareFileStream = null;
            byte[] buffer = new byte[pageSize];

            // Every page starts as SkipData, so the part of a page the source does not supply,
            // such as the spare area when only main data is read, keeps the fill byte.
            for (int i = 0; i < buffer.Length; i++) buffer[i] = _bufferSetting.SkipData;
            #endregion

            #region Initial Variables for Fill SkipData
            // Source bytes that fill one output page: a whole page when the source carries spare
            // data, only the main area otherwise.
            long completedByteCount = pageSize;
            if (!includeSpareArea) completedByteCount = mainSize;

            // Pages needed, rounded up. Example: mainSize 2048 without spare and a 5000-byte file
            // give two full pages plus one partial, so 3.
            long totalLoopCount = fileStream.Length / completedByteCount;
            if (fileStream.Length % completedByteCount != 0) totalLoopCount++;
            #endregion

            #region Fill SkipData
            for (long currentLoopCount = 0; currentLoopCount < totalLoopCount; currentLoopCount++)
            {
                long frameLength = fileStream.Length - fileStream.Position;
                // The short last frame re-fills the buffer first, so bytes from the previous page
                // do not show past the end of the data. In the example, 904 bytes are read and the
                // rest of that page is SkipData.
                if (frameLength < completedByteCount)
                {
                    for (int i = 0; i < buffer.Length; i++) buffer[i] = _bufferSetting.SkipData;
                    fileStream.Read(buffer, 0, (int)(frameLength));
                }
                else
                {
                    fileStream.Read(buffer, 0, (int)(completedByteCount));
                }
                // A whole page is written each time, even when fewer source bytes were read, so
                // the output length stays a multiple of pageSize.
                targetStream.Write(buffer, 0, buffer.Length);
                #region 進度條
                // Progress is reported once per block of pages rather than per page.
                if (currentLoopCount % blockPages == 0)
                {
                    int percent = (int)(currentLoopCount * 100 / totalLoopCount);
                    if (OnReassembleProgressChanged != null) OnReassembleProgressChanged(Ipe300Common.Properties.Resources.Reassembling, percent);
                }
                #endregion
                // Cancel is checked after the page is written, so the page in hand is still
                // completed.
                if (_cancelReassemble)
                {
                    break;
                }
            }
            #endregion

            #region Fill Complete Block
            // Pads the last partial block with SkipData pages. In the example, 3 pages with
            // blockPages 64 leave 61 pages to write; a cancel stops the padding early.
            if (totalLoopCount % blockPages != 0)
            {
                for (int i = 0; i < buffer.Length; i++) buffer[i] = _bufferSetting.SkipData;
                for (long i = totalLoopCount % blockPages; i < blockPages; i++)
                {
                    targetStream.Write(buffer, 0, buffer.Length);
                    if (_cancelReassemble)
                    {
                        break;
                    }
                }
            }
            // Flush(true) pushes the data through to disk before the streams close and the result
            // is announced.
            targetStream.Flush(true);
            #endregion

            #region Close Stream
            if (spareFileStream != null) spareFileStream.Close();
            if (fileStream != null) fileStream.Close();
            if (targetStream != null) targetStream.Close();

            // Only an uncancelled run publishes the new file as the result; a cancelled one keeps
            // the previous _reassembleFilePath but still raises Successful below.
            if (!_cancelReassemble) _reassembleFilePath = reassembleFilePath;
            #endregion

            if (OnReassembleEnd != null)
            {
                OnReassembleEnd(FormatReassembleResult.Successful);
            }
        }

        /// <summary>
        /// Lays out every image at its StartBlock in one device-sized .bin. Gaps before an image
        /// are whole SkipData blocks. Each image is copied page by page, merged with its .spr data
        /// for HiLoImageSpare, and its last block is padded. The device is then finished with
        /// SkipData blocks. currentLoopCount counts output blocks written so far; it sets each gap
        /// size and the progress.
        /// </summary>
        public virtual void reassembleMultiFile(string bufferName, NANDReassembleInfo reassembleInfo)
        {
            #region Initiate Variables
            BindingList<NANDImageFileInfo> fileList = reassembleInfo.ImageFileInfoList;
            bool includeSpareArea = reassembleInfo.IncludeSpareArea;

            List<string> sprList = new List<string>();
            // Each image's spare companion is looked for beside it, with the same base name and a
            // .spr extension. Paths are built for every entry, but only HiLoImageSpare images use
            // theirs.
            foreach (NANDImageFileInfo fileInfo in fileList) sprList.Add(string.Format(@"{0}\{1}.spr", fileInfo.Path, Path.GetFileNameWithoutExtension(fileInfo.FullPath)));

            string reassembleFilePath = IpeInfo.CurrentProjectFolderPath + bufferName + ".bin";

            long binSize = (long)_bufferSetting.SettingInfo.DeviceLengthInByte;
            long mainSize = (long)_bufferSetting.SettingInfo.MainSizeInByte;
            long spareSize = (long)_bufferSetting.SettingInfo.SpareSizeInByte;
            long pageSize = (long)_bufferSetting.SettingInfo.PageSizeInByte;
            long blockSize = (long)_bufferSetting.SettingInfo.BlockLengthInByte;
            int blockPages = _bufferSetting.SettingInfo.BlockPages;
            int deviceBlocks = _bufferSetting.SettingInfo.DeviceBlocks;
            // A value of 0 stands for the device's whole spare size, both in the frame length
            // below and in the .spr read length.
            long spareRange = _bufferSetting.SpareSizeOfSource;
            #endregion

            if (OnReassembleStart != null) OnReassembleStart();

            DriveInfo driveInfo = new DriveInfo(reassembleFilePath);
            // As in the single-file path, free space must strictly exceed the whole device length.
            if (!(driveInfo.AvailableFreeSpace > binSize))
            {
                if (OnReassembleEnd != null)
                {
                    ReassembleResult = FormatReassembleResult.HardDriveSpaceNotEnough;
                    OnReassembleEnd(FormatReassembleResult.HardDriveSpaceNotEnough);        //硬碟空間不足
                }
                return;
            }

            #region Check File Exist

            // All inputs are checked before the output is opened, so a missing image or .spr ends
            // the run without touching an earlier .bin.
            for (int i = 0; i < fileList.Count; i++)
            {
                if (!File.Exists(fileList[i].FullPath))
                {
                    if (OnReassembleEnd != null)
                    {
                        ReassembleResult = FormatReassembleResult.UserDataFileLost;
                        OnReassembleEnd(FormatReassembleResult.UserDataFileLost);                //檔案遺失
                    }
                    return;
                }

                // Only the image-plus-spare (HiLoImageSpare) images need the .spr companion, and a
                // missing one ends the run as a lost user data file.
                if (fileList[i].Format == NANDFileFormat.HiLoImageSpare)
                {
                    if (!File.Exists(sprList[i]))
                    {
                        if (OnReassembleEnd != null)
                        {
                            ReassembleResult = FormatReassembleResult.UserDataFileLost;
                            OnReassembleEnd(FormatReassembleResult.UserDataFileLost);                //檔案遺失
                        }
                        return;
                    }
                }
            }

            #endregion

            #region Variables for Fill SkipData
            // One block of SkipData, written once for every block no image covers.
            byte[] skipBuffer = new byte[blockSize];
            for (int i = 0; i < skipBuffer.Length; i++) skipBuffer[i] = _bufferSetting.SkipData;

            // Source bytes per output page: mainSize alone, pageSize when spareRange is 0, else
            // mainSize plus spareRange. Example: mainSize 2048 and spareRange 16 give 2064-byte
            // frames; in a 2112-byte page the last 48 bytes stay SkipData.
            long completedByteCount = mainSize;
            if (includeSpareArea)
            {
                if (spareRange == 0)
                {
                    completedByteCount = pageSize;
                }
                else
                {
                    completedByteCount = mainSize + spareRange;
                }
            }
            // The output stays open across all images, so they are written in order, one after
            // another, with no seeking.
            FileStream destFileStream = new FileStream(reassembleFilePath, FileMode.Create);

            int currentLoopCount = 0;
            // Progress is measured in device blocks: blocks written over deviceBlocks.
            int totalLoopCount = deviceBlocks;
            #endregion

            #region Combine Files
            for (int i = 0; i < fileList.Count; i++)
            {
                int startBlock = (int)fileList[i].StartBlock;
                int listUsedBlock = (int)fileList[i].UsedBlock;
                // Gap in blocks between the blocks already written and this image's start.
                // Example: the previous image ended after block 3 and StartBlock is 10, so 7
                // SkipData blocks are written. If StartBlock is at or below the blocks already
                // written, the count is zero or negative and the image follows straight on.
                int skipLoopCount = startBlock - currentLoopCount;
                #region skip area
                for (int j = 0; j < skipLoopCount; j++)
                {
                    destFileStream.Write(skipBuffer, 0, skipBuffer.Length);

                    // A cancel leaves this loop after the current block; the check after the loop
                    // then leaves the file loop too.
                    if (_cancelReassemble)
                    {
                        break;
                    }

                    int percent = currentLoopCount * 100 / totalLoopCount;
                    if (OnReassembleProgressChanged != null) OnReassembleProgressChanged(Ipe300Common.Properties.Resources.Reassembling, percent);
                    currentLoopCount++;
                }

                if (_cancelReassemble)
                {
                    break;
                }
                #endregion
                FileStream fileStream = new FileStream(fileList[i].FullPath, FileMode.Open, FileAccess.Read);
                FileStream spareFileStream = null;
                if (fileList[i].Format == NANDFileFormat.HiLoImageSpare) spareFileStream = new FileStream(sprList[i], FileMode.Open);

                // Frames in the image, rounded up, then capped at UsedBlock * blockPages, so an
                // image longer than its area is cut off there. Example: UsedBlock 2 with
                // blockPages 64 caps it at 128 frames. An empty image gives 0 frames, so nothing
                // is written and no block is counted for it.
                int totalFileFrames = (int)(fileStream.Length / completedByteCount);
                if (fileStream.Length % completedByteCount != 0)
                {
                    totalFileFrames += 1;
                }

                if (totalFileFrames > listUsedBlock * blockPages)
                {
                    totalFileFrames = listUsedBlock * blockPages;
                }

                // Each image gets a fresh SkipData page buffer, so the tail of one image's last
                // page does not carry into the next image.
                byte[] buffer = new byte[pageSize];
                for (int j = 0; j < buffer.Length; j++) buffer[j] = _bufferSetting.SkipData;

                for (int j = 0; j < totalFileFrames; j++)
                {
                    long frameLength = fileStream.Length - fileStream.Position;
                    // For the short last frame, the buffer is reset to SkipData first, so only the
                    // bytes actually left are taken from the image.
                    if (frameLength < completedByteCount)
                    {
                        for (int k = 0; k < buffer.Length; k++) buffer[k] = _bufferSetting.SkipData;
                        fileStream.Read(buffer, 0, (int)(frameLength));
                    }
                    else
                    {
                        fileStream.Read(buffer, 0, (int)(completedByteCount));
                    }

                    if (fileList[i].Format == NANDFileFormat.HiLoImageSpare)
                    {
                        long frameLength_spareFile;
                        // Per page, the .spr supplies spareSize bytes, or spareRange bytes when
                        // that is set. They are read in from offset mainSize and replace whatever
                        // the image frame put in the spare area.
                        if (spareRange == 0)
                        {
                            frameLength_spareFile = spareSize;
                        }
                        else
                        {
                            frameLength_spareFile = spareRange;
                        }

                        long frameLength_spareFile_remain = spareFileStream.Length - spareFileStream.Position;
                        // When the .spr runs short, the spare area is reset to SkipData and only
                        // the remaining bytes are read. Once the .spr is used up, later pages get
                        // an all-SkipData spare area.
                        if (frameLength_spareFile_remain < frameLength_spareFile)
                        {
                            for (int frameBufferIndex = (int)mainSize; frameBufferIndex < buffer.Length; frameBufferIndex++)
                            {
                                buffer[frameBufferIndex] = _bufferSetting.SkipData;
                            }
                            spareFileStream.Read(buffer, (int)mainSize, (int)frameLength_spareFile_remain);
                        }
                        else
                        {
                            spareFileStream.Read(buffer, (int)mainSize, (int)frameLength_spareFile);
                        }
                    }



                    destFileStream.Write(buffer, 0, buffer.Length);

                    #region 進度條
                    // currentLoopCount rises at the first page of each block, so a block counts as
                    // soon as it is started, and the padding below completes it. Example: 130
                    // frames with blockPages 64 count 3 blocks, at j = 0, 64 and 128.
                    if (j % blockPages == 0)
                    {
                        int percent = currentLoopCount * 100 / totalLoopCount;
                        if (OnReassembleProgressChanged != null) OnReassembleProgressChanged(Ipe300Common.Properties.Resources.Reassembling, percent);
                        currentLoopCount++;
                    }
                    #endregion
                    if (_cancelReassemble)
                    {
                        break;
                    }
                }

                if (spareFileStream != null) spareFileStream.Close();
                if (fileStream != null) fileStream.Close();

                #region Fill pages in the last used block.
                // Completes the last started block with SkipData pages, so the next gap or image
                // starts on a block boundary. In the example, 130 % 64 = 2, so pages 2 to 63 (62
                // pages) are written. The count does not rise here, since that block was counted
                // when it started.
                if (totalFileFrames % blockPages != 0)
                {
                    for (int j = 0; j < buffer.Length; j++)
                    {
                        buffer[j] = _bufferSetting.SkipData;
                    }
                    for (int j = totalFileFrames % blockPages; j < blockPages; j++)
                    {
                        if (_cancelReassemble)
                        {
                            break;
                        }
                        destFileStream.Write(buffer, 0, buffer.Length);
                    }

                    int percent = (int)(currentLoopCount * 100 / totalLoopCount);
                    if (OnReassembleProgressChanged != null) OnReassembleProgressChanged(Ipe300Common.Properties.Resources.Reassembling, percent);
                }
                #endregion

                if (_cancelReassemble)
                {
                    break;
                }
            }
            #endregion

            #region Fill last skip blocks

            // Writes SkipData blocks from the count reached so far up to deviceBlocks. If images
            // already reached or passed deviceBlocks, nothing is added.
            for (int i = currentLoopCount; i < deviceBlocks; i++)
            {
                destFileStream.Write(skipBuffer, 0, skipBuffer.Length);
                if (_cancelReassemble)
                {
                    break;
                }

                int percent = currentLoopCount * 100 / totalLoopCount;
                if (OnReassembleProgressChanged != null) OnReassembleProgressChanged(Ipe300Common.Properties.Resources.Reassembling, percent);
                currentLoopCount++;
            }

            #endregion

            #region SPC Bin Swap
            // The output is flushed and closed before the swap and ECC passes, which each reopen
            // the file by path; SwapConverter takes only the Name from this closed stream.
            destFileStream.Flush(true);
            if (destFileStream != null)
                destFileStream.Close();

            // The swap and ECC passes run whenever configured, including after a cancel, and
            // rewrite the file in place. The NANDSwapType value is cast to Ipe300Common.SwapType,
            // so the two enums are matched by number.
            if (reassembleInfo.SwapType != NANDSwapType.None)
            {
                SwapConverter(_bufferSetting.SettingInfo, destFileStream, (SwapType)reassembleInfo.SwapType);
            }
            #endregion

            #region 計算ECC
            // ECC runs after the swap, so the codes are computed over the swapped data. The BCH
            // builders place codes by fixed strides, while the two Hamming builders take offsets
            // from EccFrameItemList.
            switch (reassembleInfo.EccBuilder)
            {
                case NANDEccBuilder.LinuxMDT:
                    linuxMDTEccBuilder(reassembleFilePath, reassembleInfo.EccFrameItemList);
                    break;
                case NANDEccBuilder.HammingSamsung:
                    hammingSamsungEccBuilder(reassembleFilePath, reassembleInfo.EccFrameItemList);
                    break;
                case NANDEccBuilder.DJ_BCH6:
                    dj_BCH6(reassembleFilePath);
                    break;
                case NANDEccBuilder.DJ_BCH8:
                    dj_BCH8(reassembleFilePath);
                    break;
                default:
                    break;
            }
            #endregion

            #region Close Stream
            if (!_cancelReassemble)
            {
                _reassembleFilePath = reassembleFilePath;
            }

            // Successful is raised here on every path that gets this far, cancelled or not.
            if (OnReassembleEnd != null)
            {
                OnReassembleEnd(FormatReassembleResult.Successful);
            }
            #endregion
        }

        /// <summary>
        /// Rewrites the spare area of every page of the finished .bin with a 3-byte Hamming code
        /// for each 256-byte chunk of main data. The file must hold main then spare for each of
        /// deviceBlocks * blockPages pages. Example: mainSize 2048 gives 8 chunks, so eccFrameList
        /// needs at least 8 items of type HammingLinuxMdtEccFrameItem.
        /// </summary>
        private void linuxMDTEccBuilder(String targetFilePath, List<NANDEccFrameItem> eccFrameList)
        {
            int dataBlockLength = 256;
            FileStream destFileStream = new FileStream(targetFilePath, FileMode.Open, FileAccess.ReadWrite);
            long mainSize = (long)_bufferSetting.SettingInfo.MainSizeInByte;
            long spareSize = (long)_bufferSetting.SettingInfo.SpareSizeInByte;
            long pageSize = (long)_bufferSetting.SettingInfo.PageSizeInByte;
            long blockSize = (long)_bufferSetting.SettingInfo.BlockLengthInByte;
            int blockPages = _bufferSetting.SettingInfo.BlockPages;
            int deviceBlocks = _bufferSetting.SettingInfo.DeviceBlocks;

            // Chunks per page; any tail of mainSize past a multiple of 256 gets no code.
            int pageLoopCount = (int)(mainSize / dataBlockLength);

            byte[] buffer = new byte[dataBlockLength];

            byte[] mainBuffer = new byte[mainSize];
            byte[] spareBuffer = new byte[spareSize];
            if (OnReassembleProgressChanged != null) OnReassembleProgressChanged(Ipe300Common.Properties.Resources.ECCBuilding, 0);
            for (int deviceBlocksLoop = 0; deviceBlocksLoop < deviceBlocks; deviceBlocksLoop++)
            {
                for (int blockPagesLoop = 0; blockPagesLoop < blockPages; blockPagesLoop++)
                {
                    #region Read Main And Spare Area
                    destFileStream.Read(mainBuffer, 0, mainBuffer.Length);
                    // Saves the start of the spare area so the patched spare can be written back
                    // over itself. That write leaves the stream just past the spare, at the next
                    // page's main area.
                    long targetPosition = destFileStream.Position;
                    destFileStream.Read(spareBuffer, 0, spareBuffer.Length);
                    #endregion

                    #region Calculate ECC
                    for (int pageLoopIndex = 0; pageLoopIndex < pageLoopCount; pageLoopIndex++)
                    {
                        // Item k of the list gives the three spare offsets for chunk k. A shorter
                        // list throws ArgumentOutOfRangeException, and an item of another type
                        // fails the cast.
                        HammingLinuxMdtEccFrameItem frameItem = (HammingLinuxMdtEccFrameItem)eccFrameList[pageLoopIndex];
                        Array.Copy(mainBuffer, pageLoopIndex * dataBlockLength, buffer, 0, buffer.Length);
                        byte[] eccCode = new byte[3];
                        Hamming_LinuxMDT(buffer, eccCode);
                        // Only these three bytes change; the rest of the spare read from the file
                        // is written back untouched.
                        spareBuffer[(int)frameItem.EccOffset0] = eccCode[0];
                        spareBuffer[(int)frameItem.EccOffset1] = eccCode[1];
                        spareBuffer[(int)frameItem.EccOffset2] = eccCode[2];
                    }
                    #endregion

                    destFileStream.Position = targetPosition;
                    destFileStream.Write(spareBuffer, 0, spareBuffer.Length);
                }
                // Reports the blocks finished before this one, so the last report is (deviceBlocks
                // - 1) * 100 / deviceBlocks, e.g. 99 for 1024 blocks.
                if (OnReassembleProgressChanged != null) OnReassembleProgressChanged(Ipe300Common.Properties.Resources.ECCBuilding, deviceBlocksLoop * 100 / deviceBlocks);
            }

            if (destFileStream != null)
                destFileStream.Close();
        }

        /// <summary>
        /// Same per-page read, patch and write-back pass as linuxMDTEccBuilder, but with 512-byte
        /// chunks and its own frame item type. Example: mainSize 2048 gives 4 chunks, each with 3
        /// code bytes placed at its item's offsets.
        /// </summary>
        private void hammingSamsungEccBuilder(String targetFilePath, List<NANDEccFrameItem> eccFrameList)
        {
            int dataBlockLength = 512;
            FileStream destFileStream = new FileStream(targetFilePath, FileMode.Open, FileAccess.ReadWrite);
            long mainSize = (long)_bufferSetting.SettingInfo.MainSizeInByte;
            long spareSize = (long)_bufferSetting.SettingInfo.SpareSizeInByte;
            long pageSize = (long)_bufferSetting.SettingInfo.PageSizeInByte;
            long blockSize = (long)_bufferSetting.SettingInfo.BlockLengthInByte;
            int blockPages = _bufferSetting.SettingInfo.BlockPages;
            int deviceBlocks = _bufferSetting.SettingInfo.DeviceBlocks;

            int pageLoopCount = (int)(mainSize / dataBlockLength);

            byte[] buffer = new byte[dataBlockLength];

            byte[] mainBuffer = new byte[mainSize];
            byte[] spareBuffer = new byte[spareSize];
            if (OnReassembleProgressChanged != null) OnReassembleProgressChanged(Ipe300Common.Properties.Resources.ECCBuilding, 0);
            for (int deviceBlocksLoop = 0; deviceBlocksLoop < deviceBlocks; deviceBlocksLoop++)
            {
                for (int blockPagesLoop = 0; blockPagesLoop < blockPages; blockPagesLoop++)
                {
                    #region Read Main And Spare Area
                    destFileStream.Read(mainBuffer, 0, mainBuffer.Length);
                    long targetPosition = destFileStream.Position;
                    destFileStream.Read(spareBuffer, 0, spareBuffer.Length);
                    #endregion

                    #region Calculate ECC
                    for (int pageLoopIndex = 0; pageLoopIndex < pageLoopCount; pageLoopIndex++)
                    {
                        // The list must hold one item per chunk, in chunk order; fewer items throw
                        // on this index.
                        HammingSamsungEccFrameItem frameItem = (HammingSamsungEccFrameItem)eccFrameList[pageLoopIndex];
                        Array.Copy(mainBuffer, pageLoopIndex * dataBlockLength, buffer, 0, buffer.Length);
                        byte[] eccCode = new byte[3];
                        Hamming_Samsung(buffer, eccCode);
                        spareBuffer[(int)frameItem.EccOffset0] = eccCode[0];
                        spareBuffer[(int)frameItem.EccOffset1] = eccCode[1];
                        spareBuffer[(int)frameItem.EccOffset2] = eccCode[2];
                    }
                    #endregion

                    destFileStream.Position = targetPosition;
                    destFileStream.Write(spareBuffer, 0, spareBuffer.Length);
                }
                if (OnReassembleProgressChanged != null) OnReassembleProgressChanged(Ipe300Common.Properties.Resources.ECCBuilding, deviceBlocksLoop * 100 / deviceBlocks);
            }

            if (destFileStream != null)
                destFileStream.Close();
        }

        /// <summary>
        /// Writes a 10-byte BCH6 code for each 512-byte chunk of every page, placed by fixed
        /// strides rather than frame items. The spare area is split into equal slices, one per
        /// chunk. Each slice's first 6 bytes follow the chunk data into the native routine, and the
        /// code goes right after them. Example: mainSize 2048 and spareSize 64 give 4 chunks with
        /// 16-byte slices, so chunk 2 reads spare 32..37 and writes 38..47.
        /// </summary>
        private void dj_BCH6(String targetFilePath)
        {
            int dataBlockLength = 512;
            int ecc_length = 6;

            FileStream destFileStream = new FileStream(targetFilePath, FileMode.Open, FileAccess.ReadWrite);
            long mainSize = (long)_bufferSetting.SettingInfo.MainSizeInByte;
            long spareSize = (long)_bufferSetting.SettingInfo.SpareSizeInByte;
            long pageSize = (long)_bufferSetting.SettingInfo.PageSizeInByte;
            long blockSize = (long)_bufferSetting.SettingInfo.BlockLengthInByte;
            int blockPages = _bufferSetting.SettingInfo.BlockPages;
            int deviceBlocks = _bufferSetting.SettingInfo.DeviceBlocks;

            int pageLoopCount = (int)(mainSize / dataBlockLength);

            // Input to the routine is 518 bytes: 512 data bytes, then the 6 spare bytes of this
            // chunk's slice.
            byte[] buffer = new byte[dataBlockLength + ecc_length];

            byte[] mainBuffer = new byte[mainSize];
            byte[] spareBuffer = new byte[spareSize];
            if (OnReassembleProgressChanged != null) OnReassembleProgressChanged(Ipe300Common.Properties.Resources.ECCBuilding, 0);
            for (int deviceBlocksLoop = 0; deviceBlocksLoop < deviceBlocks; deviceBlocksLoop++)
            {
                for (int blockPagesLoop = 0; blockPagesLoop < blockPages; blockPagesLoop++)
                {
                    #region Read Main And Spare Area
                    destFileStream.Read(mainBuffer, 0, mainBuffer.Length);
                    long targetPosition = destFileStream.Position;
                    destFileStream.Read(spareBuffer, 0, spareBuffer.Length);
                    #endregion

                    #region Calculate ECC
                    for (int pageLoopIndex = 0; pageLoopIndex < pageLoopCount; pageLoopIndex++)
                    {
                        Array.Copy(mainBuffer, pageLoopIndex * dataBlockLength, buffer, 0, dataBlockLength);
                        Array.Copy(spareBuffer, pageLoopIndex * (spareSize / pageLoopCount), buffer, dataBlockLength, ecc_length);
                        byte[] eccCode = new byte[10];
                        Ambarella_518_BCH6(buffer, eccCode);
                        // Code offset is slice start + 6. With spareSize 128 the slice is 32
                        // bytes, so chunk 1 writes 38..47. Slices under 16 bytes make the 10-byte
                        // code run into the next slice or past the array.
                        int temp = ((int)spareSize / pageLoopCount) * (int)pageLoopIndex + ecc_length;
                        for (int i = 0; i < eccCode.Length; i++)
                        {
                            spareBuffer[temp + i] = eccCode[i];
                        }
                    }
                    #endregion


                    destFileStream.Position = targetPosition;
                    destFileStream.Write(spareBuffer, 0, spareBuffer.Length);
                }
                if (OnReassembleProgressChanged != null) OnReassembleProgressChanged(Ipe300Common.Properties.Resources.ECCBuilding, deviceBlocksLoop * 100 / deviceBlocks);
            }

            if (destFileStream != null)
                destFileStream.Close();
        }

        /// <summary>
        /// In-memory form of the dj_BCH6 step for one page. It acts only on a 2048-byte main area
        /// with a 64- or 128-byte spare; other sizes return with the spare unchanged. The spare
        /// array is patched in place.
        /// </summary>
        private void calculateBCH6(byte[] mainBuffer, ref byte[] spareBuffer)
        {
            if (mainBuffer.Length != 2048)
                return;
            if (spareBuffer.Length != 128 && spareBuffer.Length != 64)
                return;

            int dataBlockLength = 512;
            int ecc_length = 6;
            int pageLoopCount = mainBuffer.Length / dataBlockLength;
            byte[] buffer = new byte[dataBlockLength + ecc_length];

            for (int pageLoopIndex = 0; pageLoopIndex < pageLoopCount; pageLoopIndex++)
            {
                Array.Copy(mainBuffer, pageLoopIndex * dataBlockLength, buffer, 0, dataBlockLength);
                Array.Copy(spareBuffer, pageLoopIndex * (spareBuffer.Length / pageLoopCount), buffer, dataBlockLength, ecc_length);
                byte[] eccCode = new byte[10];
                Ambarella_518_BCH6(buffer, eccCode);
                // Same layout as dj_BCH6: 16- or 32-byte slices, each code at slice start + 6.
                int temp = spareBuffer.Length / pageLoopCount * pageLoopIndex + ecc_length;
                for (int i = 0; i < eccCode.Length; i++)
                {
                    spareBuffer[temp + i] = eccCode[i];
                }
            }
        }

        /// <summary>
        /// Like dj_BCH6 but with a 13-byte BCH8 code. Each chunk's input is 512 data bytes plus 19
        /// spare bytes read at a fixed 32-byte stride, and the code goes after those 19 bytes at a
        /// spareSize / chunks stride. Example: spareSize 128 and mainSize 2048 give 4 chunks, so
        /// chunk 3 reads spare 96..114 and writes 115..127.
        /// </summary>
        private void dj_BCH8(String targetFilePath)
        {
            int dataBlockLength = 512;
            int ecc_length = 19;

            FileStream destFileStream = new FileStream(targetFilePath, FileMode.Open, FileAccess.ReadWrite);
            long mainSize = (long)_bufferSetting.SettingInfo.MainSizeInByte;
            long spareSize = (long)_bufferSetting.SettingInfo.SpareSizeInByte;
            long pageSize = (long)_bufferSetting.SettingInfo.PageSizeInByte;
            long blockSize = (long)_bufferSetting.SettingInfo.BlockLengthInByte;
            int blockPages = _bufferSetting.SettingInfo.BlockPages;
            int deviceBlocks = _bufferSetting.SettingInfo.DeviceBlocks;

            int pageLoopCount = (int)(mainSize / dataBlockLength);

            byte[] buffer = new byte[dataBlockLength + ecc_length];

            byte[] mainBuffer = new byte[mainSize];
            byte[] spareBuffer = new byte[spareSize];
            if (OnReassembleProgressChanged != null) OnReassembleProgressChanged(Ipe300Common.Properties.Resources.ECCBuilding, 0);
            for (int deviceBlocksLoop = 0; deviceBlocksLoop < deviceBlocks; deviceBlocksLoop++)
            {
                for (int blockPagesLoop = 0; blockPagesLoop < blockPages; blockPagesLoop++)
                {
                    #region Read Main And Spare Area
                    destFileStream.Read(mainBuffer, 0, mainBuffer.Length);
                    long targetPosition = destFileStream.Position;
                    destFileStream.Read(spareBuffer, 0, spareBuffer.Length);
                    #endregion

                    #region Calculate ECC
                    for (int pageLoopIndex = 0; pageLoopIndex < pageLoopCount; pageLoopIndex++)
                    {
                        Array.Copy(mainBuffer, pageLoopIndex * dataBlockLength, buffer, 0, dataBlockLength);
                        // The read stride is a fixed 32, while the write stride is spareSize /
                        // chunks; the two match only when the spare holds 32 bytes per chunk, as
                        // with 128 bytes for 4 chunks.
                        Array.Copy(spareBuffer, pageLoopIndex * 32, buffer, dataBlockLength, ecc_length);
                        byte[] eccCode = new byte[13];
                        Ambarella_531_BCH8(buffer, eccCode);
                        int temp = ((int)spareSize / pageLoopCount) * (int)pageLoopIndex + ecc_length;
                        for (int i = 0; i < eccCode.Length; i++)
                        {
                            spareBuffer[temp + i] = eccCode[i];
                        }
                    }
                    #endregion

                    destFileStream.Position = targetPosition;
                    destFileStream.Write(spareBuffer, 0, spareBuffer.Length);
                }
                if (OnReassembleProgressChanged != null) OnReassembleProgressChanged(Ipe300Common.Properties.Resources.ECCBuilding, deviceBlocksLoop * 100 / deviceBlocks);
            }
            if (destFileStream != null)
                destFileStream.Close();
        }

        /// <summary>
        /// In-memory single-page form of the dj_BCH8 step. It accepts only 2048 main and 128 spare
        /// bytes, which makes both strides 32; other sizes return with the spare untouched.
        /// </summary>
        private void calculateBCH8(byte[] mainBuffer, ref byte[] spareBuffer)
        {
            if (mainBuffer.Length != 2048)
                return;

            if (spareBuffer.Length != 128)
                return;

            int dataBlockLength = 512;
            int ecc_length = 19;
            int pageLoopCount = mainBuffer.Length / dataBlockLength;
            byte[] buffer = new byte[dataBlockLength + ecc_length];

            for (int pageLoopIndex = 0; pageLoopIndex < pageLoopCount; pageLoopIndex++)
            {
                Array.Copy(mainBuffer, pageLoopIndex * dataBlockLength, buffer, 0, dataBlockLength);
                Array.Copy(spareBuffer, pageLoopIndex * 32, buffer, dataBlockLength, ecc_length);
                byte[] eccCode = new byte[13];
                Ambarella_531_BCH8(buffer, eccCode);
                int temp = spareBuffer.Length / pageLoopCount * pageLoopIndex + ecc_length;
                for (int i = 0; i < eccCode.Length; i++)
                {
                    spareBuffer[temp + i] = eccCode[i];
                }
            }
        }

        /// <summary>
        /// Turns a main-only image into pages by adding a SkipData spare area after each mainSize
        /// chunk. An image that already includes spare data is taken as the result as is, and
        /// OnReassembleStart is not raised on that path.
        /// </summary>
        private void reassembleSingleFileWithoutPartition(string bufferName, NANDReassembleInfo reassembleInfo)
        {
            string filePath = reassembleInfo.ImageFileInfoList[_singleFileIndex].FullPath;
            bool includeSpareArea = reassembleInfo.IncludeSpareArea;
            string reassembleFilePath = IpeInfo.CurrentProjectFolderPath + bufferName + ".bin";

            long mainSize = (long)_bufferSetting.SettingInfo.MainSizeInByte;
            long spareSize = (long)_bufferSetting.SettingInfo.SpareSizeInByte;
            long pageSize = (long)_bufferSetting.SettingInfo.PageSizeInByte;
            int blockPages = _bufferSetting.SettingInfo.BlockPages;
            int deviceBlocks = _bufferSetting.SettingInfo.DeviceBlocks;
            if (includeSpareArea)
            {
                _reassembleFilePath = filePath;
                if (OnReassembleEnd != null) OnReassembleEnd(FormatReassembleResult.Successful);
                return;
            }

            if (OnReassembleStart != null) OnReassembleStart();
            FileStream fileStream = new FileStream(filePath, FileMode.Open);
            FileStream targetStream = new FileStream(reassembleFilePath, FileMode.Create);

            DriveInfo driveInfo = new DriveInfo(reassembleFilePath);
            // Room needed is the image plus one spare area for every device page. Example:
            // spareSize 64, 64 pages per block and 1024 blocks add 4,194,304 bytes.
            if (!(driveInfo.AvailableFreeSpace > fileStream.Length + spareSize * blockPages * deviceBlocks))
            {
                if (OnReassembleEnd != null)
                {
                    ReassembleResult = FormatReassembleResult.HardDriveSpaceNotEnough;
                    OnReassembleEnd(FormatReassembleResult.HardDriveSpaceNotEnough);        //硬碟空間不足
                    fileStream.Close();
                    targetStream.Close();
                    return;
                }
            }

            // Pages needed, rounded up; unlike reassembleSingleFile, no padding to a block
            // boundary follows.
            long totalLoopCount = fileStream.Length / mainSize;
            if (fileStream.Length % mainSize != 0)
            {
                totalLoopCount += 1;
            }

            byte[] buffer = new byte[pageSize];

            for (int i = 0; i < buffer.Length; i++)
            {
                buffer[i] = _bufferSetting.SkipData;
            }


            for (long currentLoopCount = 0; currentLoopCount < totalLoopCount; currentLoopCount++)
            {
                // Only the first mainSize bytes of the buffer are read into, so the spare part of
                // every page keeps the SkipData set above.
                long frameLength = fileStream.Length - fileStream.Position;
                if (frameLength < mainSize)
                {
                    for (int i = 0; i < buffer.Length; i++)
                    {
                        buffer[i] = _bufferSetting.SkipData;
                    }
                    fileStream.Read(buffer, 0, (int)(frameLength));
                }
                else
                {
                    fileStream.Read(buffer, 0, (int)(mainSize));
                }
                targetStream.Write(buffer, 0, buffer.Length);
                #region 進度條
                if (currentLoopCount % blockPages == 0)
                {
                    int percent = (int)(currentLoopCount * 100 / totalLoopCount);
                    if (OnReassembleProgressChanged != null) OnReassembleProgressChanged(Ipe300Common.Properties.Resources.Reassembling, percent);
                }
                #endregion
                if (_cancelReassemble)
                {
                    break;
                }
            }

            targetStream.Flush(true);

            #region Close Stream
            if (fileStream != null) fileStream.Close();
            if (targetStream != null) targetStream.Close();

            if (!_cancelReassemble) _reassembleFilePath = reassembleFilePath;
            #endregion

            if (OnReassembleEnd != null)
            {
                OnReassembleEnd(FormatReassembleResult.Successful);
            }
        }

        /// <summary>
        /// Copies only the partitions' used blocks out of one whole-device image and packs them one
        /// after another in the output, dropping the blocks between partitions. Each partition's
        /// start and size come from _bufferSetting for bufferName, and source block n begins at n *
        /// usedBlockRange.
        /// </summary>
        private void reassembleSingleFileWithPartition(string bufferName, NANDReassembleInfo reassembleInfo)
        {
            string filePath = reassembleInfo.ImageFileInfoList[_singleFileIndex].FullPath;
            bool includeSpareArea = reassembleInfo.IncludeSpareArea;
            string reassembleFilePath = IpeInfo.CurrentProjectFolderPath + bufferName + ".bin";

            long mainSize = (long)_bufferSetting.SettingInfo.MainSizeInByte;
            long spareSize = (long)_bufferSetting.SettingInfo.SpareSizeInByte;
            long pageSize = (long)_bufferSetting.SettingInfo.PageSizeInByte;
            long blockSize = (long)_bufferSetting.SettingInfo.BlockLengthInByte;
            int blockPages = _bufferSetting.SettingInfo.BlockPages;
            int deviceBlocks = _bufferSetting.SettingInfo.DeviceBlocks;
            long totalUsedBlockCount = _bufferSetting.getTotalUsedBlockCount(bufferName);
            int partitionCount = _bufferSetting.getPartitionCount(bufferName);

            if (OnReassembleStart != null) OnReassembleStart();

            FileStream fileStream = new FileStream(filePath, FileMode.Open);
            FileStream targetStream = new FileStream(reassembleFilePath, FileMode.Create);

            DriveInfo driveInfo = new DriveInfo(reassembleFilePath);
            // The space check covers only the used blocks, since that is all this method writes.
            if (!(driveInfo.AvailableFreeSpace > totalUsedBlockCount * blockSize))
            {
                if (OnReassembleEnd != null)
                {
                    ReassembleResult = FormatReassembleResult.HardDriveSpaceNotEnough;
                    OnReassembleEnd(FormatReassembleResult.HardDriveSpaceNotEnough);        //硬碟空間不足
                    fileStream.Close();
                    targetStream.Close();
                    return;
                }
            }

            byte[] buffer = new byte[pageSize];
            for (int i = 0; i < buffer.Length; i++) buffer[i] = _bufferSetting.SkipData;

            long completedByteCount = pageSize;
            // Source bytes per block: blockSize with spare, or mainSize * blockPages without.
            // Example: mainSize 2048 and 64 pages give 131072, so StartBlock 4 begins at source
            // offset 524288.
            long usedBlockRange = blockSize;
            if (!includeSpareArea)
            {
                completedByteCount = mainSize;
                usedBlockRange = mainSize * blockPages;
            }

            int currentLoopCount = 0;
            for (int i = 0; i < partitionCount; i++)
            {
                uint startBlock = _bufferSetting.getStartBlock(bufferName, i);                          //取 Partition[i] 的 StartBlock
                uint usedBlock = _bufferSetting.getUsedBlock(bufferName, i);                            //取 Partition[i] 的 UsedBlock

                fileStream.Position = startBlock * usedBlockRange;
                // A partition that starts past the end of the image ends the loop, and no later
                // partition is copied.
                if (fileStream.Length < fileStream.Position)
                {
                    break;
                }

                // A partition cut short by the end of the image: the remaining bytes are copied as
                // pages, with a short last read padded with SkipData. Progress is set to the total
                // and no further partition is read. The page count here is the remaining bytes
                // over pageSize, rounded up.
                if (fileStream.Length - fileStream.Position < usedBlock * usedBlockRange)
                {
                    long remain = fileStream.Length - fileStream.Position;
                    int totalLoopCount = (int)(remain / pageSize);
                    if (remain % pageSize != 0)
                    {
                        totalLoopCount += 1;
                    }
                    for (int j = 0; j < totalLoopCount; j++)
                    {
                        remain = fileStream.Length - fileStream.Position;
                        if (remain < completedByteCount)
                        {
                            for (int k = 0; k < buffer.Length; k++) buffer[k] = _bufferSetting.SkipData;
                            fileStream.Read(buffer, 0, (int)(remain));
                        }
                        else
                        {
                            fileStream.Read(buffer, 0, (int)(completedByteCount));
                        }
                        targetStream.Write(buffer, 0, buffer.Length);
                    }

                    currentLoopCount = (int)totalUsedBlockCount;
                    break;
                }

                // Full partition: usedBlock blocks of blockPages pages. Each page reads
                // completedByteCount bytes into a pageSize buffer, so without spare data the spare
                // part stays SkipData.
                for (int j = 0; j < usedBlock; j++)
                {
                    for (int frameLoop = 0; frameLoop < blockPages; frameLoop++)
                    {
                        fileStream.Read(buffer, 0, (int)completedByteCount);
                        targetStream.Write(buffer, 0, buffer.Length);
                    }
                    currentLoopCount++;
                }
                // Progress is the used blocks copied over totalUsedBlockCount, reported once per
                // partition.
                int percent = currentLoopCount * 100 / (int)totalUsedBlockCount;
                if (OnReassembleProgressChanged != null) OnReassembleProgressChanged(Ipe300Common.Properties.Resources.Reassembling, percent);
                if (_cancelReassemble)
                {
                    break;
                }
            }

            targetStream.Flush(true);

            #region Close Stream
            if (fileStream != null) fileStream.Close();
            if (targetStream != null) targetStream.Close();

            if (!_cancelReassemble) _reassembleFilePath = reassembleFilePath;
            #endregion

            if (OnReassembleEnd != null)
            {
                OnReassembleEnd(FormatReassembleResult.Successful);
            }
        }

        /// <summary>
        ///     mass 有 partition 時執行。
        /// </summary>
        /// <param name="bufferName"></param>
        /// <param name="reassembleInfo"></param>
        private void reassembleMultiFileWithPartition(string bufferName, NANDReassembleInfo reassembleInfo)
        {
            // Image i fills partition i. The output is positioned at that partition's StartBlock *
            // blockSize, and the whole image is written from there as pages. The image length
            // alone sets how many pages are written. Blocks between partitions are not written by
            // this method. fileList must hold at least partitionCount entries.
            BindingList<NANDImageFileInfo> fileList = reassembleInfo.ImageFileInfoList;
            bool includeSpareArea = reassembleInfo.IncludeSpareArea;

            string reassembleFilePath = IpeInfo.CurrentProjectFolderPath + bufferName + ".bin";

            long mainSize = (long)_bufferSetting.SettingInfo.MainSizeInByte;
            long spareSize = (long)_bufferSetting.SettingInfo.SpareSizeInByte;
            long pageSize = (long)_bufferSetting.SettingInfo.PageSizeInByte;
            long blockSize = (long)_bufferSetting.SettingInfo.BlockLengthInByte;
            int blockPages = _bufferSetting.SettingInfo.BlockPages;
            int deviceBlocks = _bufferSetting.SettingInfo.DeviceBlocks;
            long totalUsedBlockCount = _bufferSetting.getTotalUsedBlockCount(bufferName);
            int partitionCount = _bufferSetting.getPartitionCount(bufferName);

            if (OnReassembleStart != null) OnReassembleStart();

            // Space estimate is the total image bytes, plus one spare area per device page when
            // images carry only main data.
            long binSize = 0;
            for (int i = 0; i < fileList.Count; i++)
            {
                FileStream fileStream = new FileStream(fileList[i].FullPath, FileMode.Open);
                binSize += fileStream.Length;
                fileStream.Close();
            }
            if (!includeSpareArea) binSize += spareSize * blockPages * deviceBlocks;

            DriveInfo driveInfo = new DriveInfo(reassembleFilePath);
            if (!(driveInfo.AvailableFreeSpace > binSize))
            {
                if (OnReassembleEnd != null)
                {
                    ReassembleResult = FormatReassembleResult.HardDriveSpaceNotEnough;
                    OnReassembleEnd(FormatReassembleResult.HardDriveSpaceNotEnough);        //硬碟空間不足
                    return;
                }
            }

            FileStream targetStream = new FileStream(reassembleFilePath, FileMode.Create);

            long completedByteCount = pageSize;
            if (!includeSpareArea) completedByteCount = mainSize;

            for (int i = 0; i < partitionCount; i++)
            {
                uint startBlock = _bufferSetting.getStartBlock(bufferName, i);                          //取 Partition[i] 的 StartBlock
                uint usedBlock = _bufferSetting.getUsedBlock(bufferName, i);                            //取 Partition[i] 的 UsedBlock

                // The output always holds full pages, so the output offset uses blockSize whether
                // or not the images include spare data.
                targetStream.Position = startBlock * blockSize;

                FileStream fileStream = new FileStream(fileList[i].FullPath, FileMode.Open);
                int totalLoopCount = (int)(fileStream.Length / completedByteCount);
                if (fileStream.Length % completedByteCount != 0)
                {
                    totalLoopCount += 1;
                }

                byte[] buffer = new byte[pageSize];
                for (int j = 0; j < buffer.Length; j++)
                {
                    buffer[j] = _bufferSetting.SkipData;
                }

                // Same page filling as the other paths: a short last frame is re-filled with
                // SkipData before its bytes are read.
                for (int j = 0; j < totalLoopCount; j++)
                {
                    long frameLength = fileStream.Length - fileStream.Position;
                    if (frameLength < completedByteCount)
                    {
                        for (int k = 0; k < buffer.Length; k++)
                        {
                            buffer[k] = _bufferSetting.SkipData;
                        }
                        fileStream.Read(buffer, 0, (int)(frameLength));
                    }
                    else
                    {
                        fileStream.Read(buffer, 0, (int)(completedByteCount));
                    }
                    targetStream.Write(buffer, 0, buffer.Length);
                }

                fileStream.Close();
            }

            targetStream.Flush(true);
            targetStream.Close();

            if (!_cancelReassemble)
            {
                _reassembleFilePath = reassembleFilePath;
            }


            if (OnReassembleEnd != null)
            {
                OnReassembleEnd(FormatReassembleResult.Successful);
            }
        }
        #endregion

        #region Internal Methods
        /// <summary>
        /// Returns a new list holding the same PartitionSetting objects. Callers can add or remove
        /// entries without changing reassembleInfo, but changes to an item are shared.
        /// </summary>
        internal override List<PartitionSetting> getPartitionList(NANDReassembleInfo reassembleInfo)
        {
            List<PartitionSetting> list = new List<PartitionSetting>();
            foreach (PartitionSetting settingInfo in reassembleInfo.PartitionSettingList)
                list.Add(settingInfo);
            return list;
        }


        /// <summary>
        /// Checks settings and inputs before a run. A zero page, block or device length gives
        /// FileAndDeviceNotComply. Otherwise the summed image lengths must not exceed the device
        /// capacity, counted with or without spare. Example without spare: MainSize 2048, 64 pages
        /// and 1024 blocks allow 134,217,728 bytes; one byte more gives OverBufferSize.
        /// </summary>
        internal override FormatReassembleResult checkFormatSetting(string bufferName, NANDReassembleInfo reassembleInfo)
        {
            if (BufferSetting.SettingInfo.PageSizeInByte == 0) return FormatReassembleResult.FileAndDeviceNotComply;
            if (BufferSetting.SettingInfo.BlockLengthInByte == 0) return FormatReassembleResult.FileAndDeviceNotComply;
            if (BufferSetting.SettingInfo.DeviceLengthInByte == 0) return FormatReassembleResult.FileAndDeviceNotComply;

            long binLength = (long)BufferSetting.SettingInfo.DeviceLengthInByte;
            if (!reassembleInfo.IncludeSpareArea)
                binLength = (long)BufferSetting.SettingInfo.MainSize * (long)BufferSetting.SettingInfo.BlockPages * BufferSetting.SettingInfo.DeviceBlocks;

            long fileLength = 0;

            foreach (NANDImageFileInfo fileInfo in reassembleInfo.ImageFileInfoList)
            {
                // The size comes from fileInfo.Length, not from the file on disk. The file is only
                // checked to exist, and a missing one ends the check at once.
                if (File.Exists(fileInfo.FullPath))
                    fileLength += fileInfo.Length;
                else
                    return FormatReassembleResult.UserDataFileLost;
            }

            if (fileLength > binLength)
                return FormatReassembleResult.OverBufferSize;

            return FormatReassembleResult.Successful;
        }

        /// <summary>
        /// Reopens the finished .bin by the name of the given closed stream and passes each page of
        /// mainSize + spareSize bytes through DataSwap.convert, writing it back at the same
        /// position, while a ProgressForm shows progress. Bytes after the last whole page are left
        /// as they are. Exceptions are caught and only shown as the form's title, and the finally
        /// then closes the form.
        /// </summary>
        private void SwapConverter(NANDSettingInfo _settingInfo, FileStream targetFile, Ipe300Common.SwapType _swapType)
        {
            ProgressForm _progress = new ProgressForm();
            string filePath = targetFile.Name;

            try
            {
                _progress.Text = "Reassemble - " + filePath;
                _progress.Show();

                if (!File.Exists(filePath))
                {
                    _progress.Text = string.Format("File {0} not found !", filePath);
                    return;
                }

                // The parameter is replaced by a new read-write stream on the same path; the
                // finally closes this new stream.
                targetFile = new FileStream(filePath, FileMode.Open, FileAccess.ReadWrite);

                int mainLength = (int)_settingInfo.MainSizeInByte;
                int spareLength = (int)_settingInfo.SpareSizeInByte;
                int pageLength = mainLength + spareLength;

                // Example: mainSize 2048 and spareSize 64 give 2112-byte pages, so a
                // 138,412,032-byte file holds 65536 pages.
                long loopCount = targetFile.Length / pageLength;
                long pos;

                byte[] buffer = new byte[pageLength];
                byte[] mdmDataBuffer = new byte[16];

                for (int i = 0; i < mdmDataBuffer.Length; ++i)
                    mdmDataBuffer[i] = 0xFF;

                _progress.OnFunctionStart("Reasssembling spare data...");

                for (int i = 0; i < loopCount; ++i)
                {
                    // The position is saved before the read so the converted page is written over
                    // its own source bytes. The write then leaves the stream at the next page.
                    pos = targetFile.Position;
                    targetFile.Read(buffer, 0, buffer.Length);
                    // The same buffer is written back after this call, so the swap takes effect
                    // only through changes made to the buffer in place.
                    DataSwap.convert(buffer, _swapType);

                    //write back to original file
                    targetFile.Position = pos;
                    targetFile.Write(buffer, 0, buffer.Length);

                    // Progress is reported every 4096 pages.
                    if (i % 4096 == 0)
                        _progress.OnProgressChanged("Reasssembling spare data...", (int)(i * 100 / loopCount));
                }

                _progress.OnFunctionEnd("Reassemble finish !");
            }
            catch (Exception ex)
            {
                _progress.Text = ex.Message + "\r\n" + ex.Source;
            }
            finally
            {
                _progress.Close();
                targetFile.Flush(true);
                if (targetFile != null)
                    targetFile.Close();
            }
        }
        #endregion
    }
}
