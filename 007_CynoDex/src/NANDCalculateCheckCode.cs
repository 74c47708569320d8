/*
 * Computes NAND image check codes on a background thread. Each page of the image file is split
 * into a main and a spare area that feed separate checksum and CRC calculators, while the whole
 * page also goes to ChecksumCalculator and CRCCalculator. Device blocks beyond the file are added
 * to the main and spare totals as 0xFF pages. The worker also builds two bitmap tables, one byte
 * per 8 pages for each used block and one byte per 8 device blocks, then publishes formatted
 * results to RunTimeInfo and the log. The start method clears the tables and all calculators
 * before each run.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using DorreVex;
using Ipe300Common;
using System.IO;

namespace CynoDex
{
    public class NANDCalculateCheckCode : CalculateCheckCode
    {
        /// <summary>
        /// Main calculators see only the first mainLength bytes of each page, spare calculators the
        /// next spareLength bytes.
        /// </summary>
        private ChecksumCalculator _mainChecksumCalculator;
        private CRCCalculator _mainCRCCalculator;
        private ChecksumCalculator _spareChecksumCalculator;
        private CRCCalculator _spareCRCCalculator;
        /// <summary>
        /// One byte per group of 8 device blocks; bit i is set when block (group start + i) is
        /// marked in use.
        /// </summary>
        private List<byte> _deviceBlockTable;
        /// <summary>
        /// One list per used block, each holding one bit mask per group of 8 pages; bit j marks a
        /// page that holds data.
        /// </summary>
        private List<List<int>> _blockPageTable;

        /// <summary>
        /// The total checksum is the sum of the main and spare checksums, which also include the
        /// 0xFF pages of blocks beyond the file.
        /// </summary>
        public override ulong Checksum
        {
            get { return (MainChecksum + SpareChecksum); }
        }
        /// <summary>
        /// The skip variants return the base class values, which are fed whole pages of the file
        /// only.
        /// </summary>
        public override ulong ChecksumOfSkip
        {
            get { return base.Checksum; }
        }
        /// <summary>
        /// CRC32 is the arithmetic sum of the two area CRCs, wrapping on uint overflow in the
        /// default unchecked context, not a CRC over the combined data.
        /// </summary>
        public override uint CRC32
        {
            get { return (MainCRC32 + SpareCRC32); }
        }
        public override uint CRC32OfSkip
        {
            get { return base.CRC32; }
        }

        public ulong MainChecksum
        {
            get { return _mainChecksumCalculator.Checksum; }
        }
        public ulong SpareChecksum
        {
            get { return _spareChecksumCalculator.Checksum; }
        }

        public ushort MainCRC16
        {
            get { return _mainCRCCalculator.CRC16; }
        }
        public ushort SpareCRC16
        {
            get { return _spareCRCCalculator.CRC16; }
        }

        public uint MainCRC32
        {
            get { return _mainCRCCalculator.CRC32; }
        }
        public uint SpareCRC32
        {
            get { return _spareCRCCalculator.CRC32; }
        }

        /// <summary>
        /// Both tables are returned as live lists that initialize and a cancel clear in place.
        /// </summary>
        public List<byte> DeviceBlockTable
        {
            get { return _deviceBlockTable; }
        }
        public List<List<int>> BlockPageTable
        {
            get { return _blockPageTable; }
        }
       
        /// <summary>
        /// Calculators and tables are created once here and only reset or cleared afterwards, so
        /// the table references stay the same across runs.
        /// </summary>
        public NANDCalculateCheckCode()
        {
            _mainChecksumCalculator = new ChecksumCalculator();
            _mainCRCCalculator = new CRCCalculator();
            _spareChecksumCalculator = new ChecksumCalculator();
            _spareCRCCalculator = new CRCCalculator();
            List<byte> deviceBlockTable = new List<byte>();
            _deviceBlockTable = deviceBlockTable;
            List<List<int>> blockPageTable = new List<List<int>>();
            _blockPageTable = blockPageTable;
        }

        /// <summary>
        /// Returns at once; the worker reads filePath and uses bufferName to look up the partitions
        /// in bufferSetting.
        /// </summary>
        public void startCalculateChecksum(string bufferName, string filePath, NANDBufferSetting bufferSetting)
        {
            initialize();
            resetCalculator();
            Thread t = new Thread(new ParameterizedThreadStart(calculateChecksum));
            t.Name = "Calculate Checksum Thread";
            t.IsBackground = true;
            t.Start(new object[] { bufferName, filePath, bufferSetting });
        }
        /// <summary>
        /// Called by each start before resetCalculator, so no table entries from an earlier run
        /// remain.
        /// </summary>
        public override void initialize()
        {
            base.initialize();
            _deviceBlockTable.Clear();
            _blockPageTable.Clear();
        }
        public override void resetCalculator()
        {
            base.resetCalculator();
            _mainChecksumCalculator.reset();
            _mainCRCCalculator.reset();
            _spareChecksumCalculator.reset();
            _spareCRCCalculator.reset();
        }
        /// <summary>
        /// A cancel resets the area calculators at once; the worker resets them again in its
        /// finally block once it sees the flag.
        /// </summary>
        public override void cancelCalculateChecksum()
        {
            base.cancelCalculateChecksum();
            _mainChecksumCalculator.reset();
            _mainCRCCalculator.reset();
            _spareChecksumCalculator.reset();
            _spareCRCCalculator.reset();
        }
        private void calculateChecksum(object arg)
        {
            object[] argumentValues = (object[])arg;
            string bufferName = (string)argumentValues[0];
            string filePath = (string)argumentValues[1];
            NANDBufferSetting bufferSetting = (NANDBufferSetting)argumentValues[2];

            Dictionary<int, bool> useBlockCheckTable = new Dictionary<int, bool>();

            int deviceBlockCount = bufferSetting.SettingInfo.DeviceBlocks;
            int blockPageCount = bufferSetting.SettingInfo.BlockPages;
            long blockLength = (long)bufferSetting.SettingInfo.BlockLengthInByte;
            long pageLength = (long)bufferSetting.SettingInfo.PageSizeInByte;
            int mainLength = (int)bufferSetting.SettingInfo.MainSizeInByte;
            int spareLength = (int)bufferSetting.SettingInfo.SpareSizeInByte;
            int partitionCount = bufferSetting.getPartitionCount(bufferName);

            OnCalculcateBegin();

            FileStream fs = null;

            try
            {
                fs = new FileStream(filePath, FileMode.Open, FileAccess.Read);

                int pageReadCount;
                // Only whole blocks of the file are processed, so a trailing partial block is
                // ignored; all usedBlockCount blocks are read page by page regardless of
                // partitions.
                int usedBlockCount = (int)(fs.Length / blockLength);
                byte[] data = new byte[pageLength];

                // Without partitions the first usedBlockCount blocks are marked in use; with
                // partitions each range [startBlock, startBlock + usedBlock) is marked. Only
                // marked blocks reach the page table and set bits in the device block table,
                // though every read block is checksummed.
                if (partitionCount == 0)
                {
                    useBlockCheckTable.Clear();
                    for (int i = 0; i < deviceBlockCount; i++)
                        useBlockCheckTable.Add(i, false);
                    for (int i = 0; i < usedBlockCount; i++)
                        useBlockCheckTable[i] = true;
                }
                else
                {
                    useBlockCheckTable.Clear();
                    for (int i = 0; i < deviceBlockCount; i++)
                        useBlockCheckTable.Add(i, false);

                    for (int i = 0; i < partitionCount; i++)
                    {
                        int startBlock = (int)bufferSetting.getStartBlock(bufferName, i);
                        int usedBlock = (int)bufferSetting.getUsedBlock(bufferName, i);
                        for (int j = startBlock; j < startBlock + usedBlock; j++)
                            useBlockCheckTable[j] = true;
                    }
                }
                for (int block = 0; block < usedBlockCount; block++)
                {
                    if (CancelCalculate)
                    {
                        break;
                    }
                    List<int> pageList = new List<int>();
                    // Pages are taken in groups of up to 8 so each group fits one mask byte: 64
                    // pages give 8 masks, and 10 pages give masks for 8 and 2 pages, 255 and 3
                    // when skip mode is off.
                    for (int pageGrouping = 0; pageGrouping < blockPageCount && !CancelCalculate; )
                    {
                        if (blockPageCount - pageGrouping >= 8)
                            pageReadCount = 8;
                        else
                            pageReadCount = blockPageCount - pageGrouping;

                        byte useData = 0;
                        for (int j = 0; j < pageReadCount; j++, pageGrouping++)
                        {
                            if (CancelCalculate)
                            {
                                break;
                            }
                            // Each page is read into the same pageLength buffer; main bytes start
                            // at offset 0 and spare bytes at mainLength.
                            fs.Read(data, 0, data.Length);
                            _mainChecksumCalculator.calculateChecksum(data, 0, mainLength);
                            _mainCRCCalculator.calculateCRC(data, 0, mainLength);
                            _spareChecksumCalculator.calculateChecksum(data, mainLength, spareLength);
                            _spareCRCCalculator.calculateCRC(data, mainLength, spareLength);

                            ChecksumCalculator.calculateChecksum(data);
                            CRCCalculator.calculateCRC(data);

                            // In skip mode a page that SmartScan.checkSkipData matches against
                            // SkipData leaves its bit clear; otherwise every page counts as used.
                            if (bufferSetting.EnableSkipMode)
                            {
                                bool nonUsedPage = SmartScan.checkSkipData(data, bufferSetting.SkipData);

                                if (!nonUsedPage)
                                    useData |= (byte)(1 << j);
                            }
                            else
                                useData |= (byte)(1 << j);
                        }
                        pageList.Add((int)useData);

                    }
                    // Only blocks that are in use are recorded in the page table.
                    if (useBlockCheckTable[block])
                        _blockPageTable.Add(pageList);

                    // Progress is scaled to the device block count, leaving room for the 0xFF pass
                    // below.
                    int progress = block * 100 / deviceBlockCount;
                    OnCalculateProcessChanged(progress);
                }

                // Calculate the remained blocks
                for (int i = 0; i < data.Length; i++)
                    data[i] = 0xFF;
                // Device blocks past the file are counted as pages of 0xFF in the main and spare
                // calculators only, so the area totals span the whole device while the whole-page
                // calculators cover just the file.
                for (int deviceBlock = usedBlockCount; deviceBlock < deviceBlockCount; deviceBlock++)
                {
                    if (CancelCalculate)
                    {
                        break;
                    }
                    for (int pageGrouping = 0; pageGrouping < blockPageCount; pageGrouping++)
                    {
                        _mainChecksumCalculator.calculateChecksum(data, 0, mainLength);
                        _mainCRCCalculator.calculateCRC(data, 0, mainLength);
                        _spareChecksumCalculator.calculateChecksum(data, mainLength, spareLength);
                        _spareCRCCalculator.calculateCRC(data, mainLength, spareLength);
                    }
                    int progress = deviceBlock * 100 / deviceBlockCount;
                    OnCalculateProcessChanged(progress);
                }

                // Example: 20 device blocks with blocks 0-9 in use give bytes 0xFF, 0x03 and 0x00,
                // the last group holding only 4 blocks.
                for (int deviceBlockSetGrouping = 0; deviceBlockSetGrouping < deviceBlockCount; )
                {
                    if (deviceBlockCount - deviceBlockSetGrouping >= 8)
                        pageReadCount = 8;
                    else
                        pageReadCount = deviceBlockCount - deviceBlockSetGrouping;

                    byte useData = 0;

                    for (int i = 0; i < pageReadCount; i++, deviceBlockSetGrouping++)
                    {
                        if (useBlockCheckTable[deviceBlockSetGrouping])
                            useData |= (byte)(1 << i);
                    }
                    _deviceBlockTable.Add(useData);
                }

                // These results are published and logged even after a cancel, since the loops
                // above only break out; the finally block then resets the calculators and clears
                // the tables.
                RunTimeInfo.ChecksumResults.IC.TotalChecksum = Utility.getChecksumStringbyLength(Checksum, 8);
                RunTimeInfo.ChecksumResults.IC.Main_Checksum = Utility.getChecksumStringbyLength(MainChecksum, 8);
                RunTimeInfo.ChecksumResults.IC.Spare_Checksum = Utility.getChecksumStringbyLength(SpareChecksum, 8);

                RunTimeInfo.ChecksumResults.IC.CRC16 = Utility.getChecksumStringbyLength(CRC16, 4);
                RunTimeInfo.ChecksumResults.IC.CRC32 = Utility.getChecksumStringbyLength(CRC32, 8);
                RunTimeInfo.ChecksumResults.IC.CRC16_32 = RunTimeInfo.ChecksumResults.IC.CRC16 + " / " +
                                                          RunTimeInfo.ChecksumResults.IC.CRC32;

                RunTimeInfo.ChecksumResults.IC.CRC16OfSkip = Utility.getChecksumStringbyLength(CRC16OfSkip, 4);
                RunTimeInfo.ChecksumResults.IC.CRC32OfSkip = Utility.getChecksumStringbyLength(CRC32OfSkip, 8);

                RunTimeInfo.ChecksumResults.IC.Main_CRC16 = Utility.getChecksumStringbyLength(MainCRC16, 4);
                RunTimeInfo.ChecksumResults.IC.Main_CRC32 = Utility.getChecksumStringbyLength(MainCRC32, 8);

                RunTimeInfo.ChecksumResults.IC.Spare_CRC16 = Utility.getChecksumStringbyLength(SpareCRC16, 4);
                RunTimeInfo.ChecksumResults.IC.Spare_CRC32 = Utility.getChecksumStringbyLength(SpareCRC32, 8);

                // The source MD5 is taken from the first image file entry when one exists.
                if (bufferSetting.ReassembleInfo.ImageFileInfoList.Count != 0)
                    RunTimeInfo.ChecksumResults.SourceFile.MD5 = bufferSetting.ReassembleInfo.ImageFileInfoList[0].MD5;

                List<string> logMessages = new List<string>();
                logMessages.Add(string.Format("\t\tMain Checksum: {0},\t\tMain CRC16/CRC32: {1},\t\tSpare Checksum: {2},\t\tSpare CRC16/CRC32: {3}",
                                              RunTimeInfo.ChecksumResults.IC.Main_Checksum,
                                              RunTimeInfo.ChecksumResults.IC.Main_CRC16 + "/" + RunTimeInfo.ChecksumResults.IC.Main_CRC32,
                                               RunTimeInfo.ChecksumResults.IC.Spare_Checksum,
                                               RunTimeInfo.ChecksumResults.IC.Spare_CRC16 + "/" + RunTimeInfo.ChecksumResults.IC.Spare_CRC32));
                LogManager.write(logMessages);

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

                // A cancel discards both tables and all calculator state so no partial run remains
                // readable.
                if (CancelCalculate)
                {
                    resetCalculator();
                    _deviceBlockTable.Clear();
                    _blockPageTable.Clear();
                }
                OnCalculateFinish();
            }
        }
    }
}
