// Stand-in for the per-project workflow assembly that the maker builds for each device and ships
// inside its program driver (<Project>.dll, type Ipe300WorkFlow.<Project>); the programmer system
// loads it by reflection (WorkflowManager.importDriver) and calls the members below from
// FunctionModeWorkflowController. It is a plain chip algorithm, not any device's: each program
// item of a run (by its ProgramName: Erase, BlankCheck, Program, Verify, Read) goes to the selected
// DUTs through the DriverLibrary it is given, with the DMA frames the unit keeps per DUT:
//   Program    a write-DMA command streaming the user data of the project's first buffer
//   Verify     each DUT read back through the RAM and compared with the user data
//   Read       the first DUT read back into the buffer (the master file while reading a master)
//   Erase      a write-DMA command with nothing streamed, which leaves the DUTs blank
//   BlankCheck each DUT read back over the buffer length and compared with 0xFF
//   SerialNo   (the item of type SN) each DUT's serial numbers from the programmer system's
//              serial-number manager (getSNset), each laid in at its address: the DUT is read
//              back over the buffer length and written again, alone; each DUT's result goes back
//              to the manager (report_serial_status) and the bank ends with getSN_finished
// A DUT that fails an item gets the item's built-in bin and takes no further item; every DUT's
// result goes out through OnInsertionGetResult as it is known and all of them through
// OnWorkFlowEnd at the end of the run. The head check stays with the programmer system: a run
// takes only the DUTs the system hands it. The unit has no pins, sockets or bad blocks of its
// own: the contact test and the chip check leave the DUT status as set, and a bad block scan
// reads the marks in the buffer's image.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using DorreVex;
using Ipe300Common;
using Ipe300DriverLibrary;

namespace Ipe300WorkFlow
{
    public abstract class StandInWorkFlow
    {
        public const string EraseProgram = "Erase";
        public const string BlankCheckProgram = "BlankCheck";
        public const string ProgramProgram = "Program";
        public const string VerifyProgram = "Verify";
        public const string ReadProgram = "Read";
        public const string SerialNumberProgram = "SerialNo";

        private const byte BlankValue = 0xFF;
        // Seconds a command may take before the library's command timer reports it
        private const int CommandTimeout = 30;

        private readonly DriverLibrary _driverLibrary;
        private volatile bool _stopRunning = false;

        /// <summary>
        /// Each DUT's result as soon as it is known: bank number and result.
        /// </summary>
        public event Action<int, ProgramResult> OnInsertionGetResult;

        /// <summary>
        /// The results of every DUT of the run: bank number and results by DUT.
        /// </summary>
        public event Action<int, Dictionary<int, ProgramResult>> OnWorkFlowEnd;

        public ProgramDriverInfo ProgramDriverInfo
        {
            get { return _driverLibrary.ProgramDriverInfo; }
        }

        protected StandInWorkFlow(DriverLibrary driverLibrary)
        {
            _driverLibrary = driverLibrary;
            _driverLibrary.ProgramDriverInfo = new ProgramDriverInfo();
        }

        #region Run
        public void Run(List<string> executeItemList, List<int> programDutList)
        {
            int bankNumber = _driverLibrary.BankNumber;
            Dictionary<int, ProgramResult> resultTable = new Dictionary<int, ProgramResult>();
            List<int> runDutList = new List<int>(programDutList);

            _driverLibrary.EnableVCC1(dutMask(runDutList));
            foreach (string programName in executeItemList)
            {
                if (_stopRunning || runDutList.Count == 0)
                    break;

                Progress.startItem(bankNumber, programName);
                int swBin;
                List<int> failDutList = runItem(programName, runDutList, out swBin);
                foreach (int dut in failDutList)
                {
                    runDutList.Remove(dut);
                    _driverLibrary.SetSWBin(dut, swBin);
                    addResult(resultTable, new ProgramResult(dut, false, swBin));
                }
                Progress.endItem(bankNumber, failDutList.Count == 0);
            }

            // A stopped run leaves its DUTs failed without a bin
            foreach (int dut in runDutList)
                addResult(resultTable, new ProgramResult(dut, !_stopRunning, 0));

            if (OnWorkFlowEnd != null)
                OnWorkFlowEnd(bankNumber, resultTable);
        }

        private void addResult(Dictionary<int, ProgramResult> resultTable, ProgramResult result)
        {
            resultTable[result.Dut] = result;
            if (OnInsertionGetResult != null)
                OnInsertionGetResult(_driverLibrary.BankNumber, result);
        }

        /// <summary>
        /// Runs one item on the DUTs and returns those that failed it; an item the stand-in does
        /// not know has nothing to do.
        /// </summary>
        private List<int> runItem(string programName, List<int> dutList, out int swBin)
        {
            switch (programName)
            {
                case EraseProgram:
                    swBin = (int)BuiltInBinItem.BIN_ChipEraseError;
                    return erase(dutList);
                case BlankCheckProgram:
                    swBin = (int)BuiltInBinItem.BIN_BlankError;
                    return blankCheck(dutList);
                case ProgramProgram:
                    swBin = (int)BuiltInBinItem.BIN_ProgramError;
                    return program(dutList);
                case VerifyProgram:
                    swBin = (int)BuiltInBinItem.BIN_VerifyError;
                    return verify(dutList);
                case ReadProgram:
                    swBin = (int)BuiltInBinItem.BIN_ReadError;
                    return read(dutList);
                case SerialNumberProgram:
                    swBin = (int)BuiltInBinItem.BIN_SNError;
                    return serialNumber(dutList);
                default:
                    swBin = 0;
                    return new List<int>();
            }
        }

        private List<int> program(List<int> dutList)
        {
            string bufferName = getBufferName();
            if (bufferName == null || !_driverLibrary.UserDataManager.containsBuffer(bufferName))
                return new List<int>(dutList);

            ushort mask = dutMask(dutList);
            _driverLibrary.CurrentBufferName = bufferName;
            _driverLibrary.DutStatus = mask;
            _driverLibrary.SetMaxiumOfDut();
            _driverLibrary.SelectDUT(mask);
            if (_driverLibrary.DoCommand(_driverLibrary.CommandWriteDmaStart, CommandTimeout))
                return new List<int>();
            return new List<int>(dutList);
        }

        private List<int> erase(List<int> dutList)
        {
            ushort mask = dutMask(dutList);
            startCommand(mask, _driverLibrary.CommandWriteDmaStart);
            _driverLibrary.SetDoCommand(_driverLibrary.CommandWriteDmaStart, 0x0000, _driverLibrary.LcuBoth);
            return waitCommandEnd() ? new List<int>() : new List<int>(dutList);
        }

        private List<int> blankCheck(List<int> dutList)
        {
            List<int> failDutList = new List<int>();
            string bufferName = getBufferName();
            ulong length = bufferName == null ? 0 : getBufferInfo(bufferName).LengthInByte;
            foreach (int dut in dutList)
            {
                bool blank = true;
                bool done = readDut(dut, length, delegate (byte[] block, ulong offset, int count)
                {
                    for (int i = 0; i < count && blank; i++)
                        blank = block[i] == BlankValue;
                });
                if (!done || !blank)
                    failDutList.Add(dut);
            }
            return failDutList;
        }

        private List<int> verify(List<int> dutList)
        {
            string bufferName = getBufferName();
            if (bufferName == null || !_driverLibrary.UserDataManager.containsBuffer(bufferName))
                return new List<int>(dutList);

            UserDataManager userDataManager = _driverLibrary.UserDataManager;
            ulong length = Math.Min(userDataManager.getDataLength(bufferName), userDataManager.getBufferLength(bufferName));
            byte[] expected = new byte[length];
            for (int index = 0; (ulong)index * 65536 < length; index++)
            {
                byte[] chunk = userDataManager.getChunk(bufferName, index);
                Array.Copy(chunk, 0, expected, index * 65536, (int)Math.Min((ulong)chunk.Length, length - (ulong)index * 65536));
            }

            List<int> failDutList = new List<int>();
            foreach (int dut in dutList)
            {
                bool same = true;
                bool done = readDut(dut, length, delegate (byte[] block, ulong offset, int count)
                {
                    for (int i = 0; i < count && same; i++)
                        same = block[i] == expected[offset + (ulong)i];
                });
                if (!done || !same)
                    failDutList.Add(dut);
            }
            return failDutList;
        }

        /// <summary>
        /// Reads the first DUT back over the buffer length; while a master is read its blocks go
        /// into the buffer, which writes them to the master file.
        /// </summary>
        private List<int> read(List<int> dutList)
        {
            string bufferName = getBufferName();
            if (bufferName == null)
                return new List<int>(dutList);

            UserDataManager userDataManager = _driverLibrary.UserDataManager;
            bool masterReading = userDataManager.MasterReading && userDataManager.containsBuffer(bufferName);
            ulong length = masterReading ? userDataManager.getBufferLength(bufferName) : getBufferInfo(bufferName).LengthInByte;
            _driverLibrary.CurrentBufferName = bufferName;
            bool done = readDut(dutList[0], length, delegate (byte[] block, ulong offset, int count)
            {
                if (!masterReading)
                    return;
                if (count < block.Length)
                    Array.Resize(ref block, count);
                userDataManager.setData(bufferName, block);
            });
            return done ? new List<int>() : new List<int>(dutList);
        }

        /// <summary>
        /// Gives each DUT its serial-number set and writes it; a DUT with no set (the numbers are
        /// used up) or whose write failed fails the item, and the manager hands its numbers out
        /// again.
        /// </summary>
        private List<int> serialNumber(List<int> dutList)
        {
            int bankNumber = _driverLibrary.BankNumber;
            List<int> failDutList = new List<int>();
            foreach (int dut in dutList)
            {
                SNset snset;
                bool done = _driverLibrary.getSNset(bankNumber, dut, out snset) && writeSerialNumber(dut, snset);
                if (!done)
                    failDutList.Add(dut);
                snset.SWBin = done ? 0 : (int)BuiltInBinItem.BIN_SNError;
                _driverLibrary.report_serial_status(snset, done, bankNumber, dut);
            }
            _driverLibrary.getSN_finished(bankNumber);
            return failDutList;
        }

        /// <summary>
        /// Reads the DUT back over the buffer length, lays each number of the set in at its address
        /// (as many bytes as its length) and writes the whole back to that DUT alone, in one SDRAM
        /// fill as the library's write DMA does for data that fits one; false when a number lies
        /// outside the buffer or the library failed.
        /// </summary>
        private bool writeSerialNumber(int dut, SNset snset)
        {
            string bufferName = getBufferName();
            if (bufferName == null)
                return false;
            ulong length = getBufferInfo(bufferName).LengthInByte;
            if (length > _driverLibrary.SDRAMBufferSize)
                return false;

            byte[] memory = new byte[length];
            if (!readDut(dut, length, delegate (byte[] block, ulong offset, int count) { Array.Copy(block, 0, memory, (long)offset, count); }))
                return false;
            for (int i = 0; i < snset.DataList.Count; i++)
            {
                ulong count = Math.Min((ulong)snset.DataList[i].Length, snset.LengthList[i]);
                if (snset.AddressList[i] + count > length)
                    return false;
                Array.Copy(snset.DataList[i], 0, memory, (long)snset.AddressList[i], (long)count);
            }

            ushort mask = (ushort)(1 << (dut - 1));
            ushort command = _driverLibrary.CommandWriteDmaStart;
            startCommand(mask, command);
            uint chunkSize = _driverLibrary.BufferSize64KB;
            for (ulong offset = 0; offset < length && _driverLibrary.SystemStatus; offset += chunkSize)
            {
                byte[] chunk = new byte[Math.Min(chunkSize, length - offset)];
                Array.Copy(memory, (long)offset, chunk, 0, chunk.Length);
                _driverLibrary.WriteBuffer(offset / 4, chunk);
            }
            // The end of a fill shorter than the SDRAM, as the library marks it
            if (length < _driverLibrary.SDRAMBufferSize)
                _driverLibrary.WriteBuffer((_driverLibrary.SDRAMBufferSize - chunkSize) / 4, new byte[chunkSize]);
            _driverLibrary.EnableSRAMToFIFO();
            _driverLibrary.SetDoCommand(command, 0x0000, _driverLibrary.LcuBoth);
            return waitCommandEnd();
        }

        /// <summary>
        /// Readies the unit for a command on the DUTs of the mask, with the command timer started.
        /// </summary>
        private void startCommand(ushort mask, ushort command)
        {
            _driverLibrary.DutStatus = mask;
            _driverLibrary.startTimer(CommandTimeout, command);
            _driverLibrary.ResetSystemFPGA();
            _driverLibrary.SetMaxiumOfDut();
            _driverLibrary.SelectDUT(mask);
        }

        /// <summary>
        /// Waits until the LCUs are ready after a command or the command timer runs out; false when
        /// the library failed.
        /// </summary>
        private bool waitCommandEnd()
        {
            while (_driverLibrary.SystemStatus && !_driverLibrary.IsTimeout)
            {
                byte status;
                _driverLibrary.WaitLcuReady(out status, 1);
                if (status == _driverLibrary.IsBusy)
                    _driverLibrary.CheckLCUBusy(out status);
                if (status == _driverLibrary.IsReady)
                    break;
            }
            _driverLibrary.stopTimer();
            return _driverLibrary.SystemStatus;
        }

        /// <summary>
        /// Reads length bytes of one DUT through the RAM with a read-DMA command, handing each block
        /// on with its offset and how many of its bytes count; false when the library failed.
        /// </summary>
        private bool readDut(int dut, ulong length, Action<byte[], ulong, int> onBlock)
        {
            int bankNumber = _driverLibrary.BankNumber;
            byte lcu = getLcu(dut);
            ushort mask = (ushort)(1 << (dut - 1));
            ushort command = _driverLibrary.CommandReadDmaStart;

            startCommand(mask, command);
            _driverLibrary.SelectLCU(lcu);
            _driverLibrary.SetDoCommand(command, 0x0000, lcu);

            ulong readLength = 0;
            while (_driverLibrary.SystemStatus && readLength < length && !_driverLibrary.IsTimeout)
            {
                byte status = _driverLibrary.IsBusy;
                while (_driverLibrary.SystemStatus && !_driverLibrary.IsTimeout)
                {
                    _driverLibrary.WaitRamReady(out status, 1);
                    if (status == _driverLibrary.IsBusy)
                        _driverLibrary.CheckRAM(out status);
                    if (status == _driverLibrary.IsReady)
                        break;
                }
                byte[] block;
                if (status != _driverLibrary.IsReady || !_driverLibrary.ReadRAM(out block))
                    break;

                int count = (int)Math.Min((ulong)block.Length, length - readLength);
                onBlock(block, readLength, count);
                readLength += (ulong)count;
                Progress.changeProgress(bankNumber, (int)((double)readLength / (double)length * 100.0));
            }
            _driverLibrary.stopTimer();
            _driverLibrary.SelectLCU(_driverLibrary.LcuBoth);
            return _driverLibrary.SystemStatus && readLength == length;
        }
        #endregion

        #region Called by the programmer system
        public void setStopRunning()
        {
            _stopRunning = true;
        }

        public void Initial()
        {
            _stopRunning = false;
        }

        public void ResetFirmware()
        {
            _driverLibrary.ResetSystemFPGA();
            _driverLibrary.ResetLCU();
        }

        public void CloseVoltage()
        {
            _driverLibrary.EnableVCC1(0);
            _driverLibrary.EnableVCC2(0);
            _driverLibrary.EnableVHH1(0);
            _driverLibrary.EnableVHH2(0);
        }

        /// <summary>
        /// Lights the red LED of each DUT (a clear bit is a lit LED).
        /// </summary>
        public void setLEDFail(List<int> dutList)
        {
            ushort mask = dutMask(dutList);
            ushort red = (ushort)(_driverLibrary.LEDRedStatus & ~mask);
            ushort green = (ushort)(_driverLibrary.LEDGreenStatus | mask);
            _driverLibrary.ControlLED((byte)red, (byte)(red >> 8), (byte)green, (byte)(green >> 8));
            _driverLibrary.LEDRedStatus = red;
            _driverLibrary.LEDGreenStatus = green;
        }

        /// <summary>
        /// The unit has no pins to test: every DUT selected in DutStatus stays in contact.
        /// </summary>
        public void TTL_Contact()
        {
            _driverLibrary.SelectDUT(_driverLibrary.DutStatus);
        }

        /// <summary>
        /// The unit has no sockets to sense: the chips stay where DutStatus has them.
        /// </summary>
        public void CheckIC()
        {
        }

        public void setUserDataManager(UserDataManager userDataManager)
        {
            _driverLibrary.UserDataManager = userDataManager;
        }

        /// <summary>
        /// Byte sum, CRC16 and CRC32 of the whole file; the stand-in's chips have no separate
        /// flash or OTP area, so every selection but None takes all of it.
        /// </summary>
        public CustomCheckCode CalculateCustomCheckCode(string bufferName, string filePath, ChecksumSelect checksumSelect)
        {
            if (checksumSelect == ChecksumSelect.None)
                return new CustomCheckCode();

            ChecksumCalculator checksumCalculator = new ChecksumCalculator();
            CRCCalculator crcCalculator = new CRCCalculator();
            byte[] data = File.ReadAllBytes(filePath);
            checksumCalculator.calculateChecksum(data);
            crcCalculator.calculateCRC(data);
            return new CustomCheckCode(checksumCalculator.Checksum, crcCalculator.CRC16, crcCalculator.CRC32);
        }

        /// <summary>
        /// The stand-in has no scripts: each buffer is bound when its file is there.
        /// </summary>
        public Dictionary<string, bool> ScriptBindingSource(string scriptName, Dictionary<string, string> bufferList)
        {
            Dictionary<string, bool> result = new Dictionary<string, bool>();
            foreach (KeyValuePair<string, string> buffer in bufferList)
                result.Add(buffer.Key, File.Exists(buffer.Value));
            return result;
        }

        public bool BufferBindingSource(string bufferName, string filePath)
        {
            return File.Exists(filePath);
        }

        /// <summary>
        /// The stand-in's own file format is the plain image: the destination file is converted in
        /// place, as it is; a source, when one is given, is copied to it first.
        /// </summary>
        public void FileConverter(UserDataConvertInfo userDataConvertInfo)
        {
            if (userDataConvertInfo.SourcePath != null)
                File.Copy(userDataConvertInfo.SourcePath, userDataConvertInfo.DestinationPath, true);
        }

        /// <summary>
        /// The sample projects have no custom items, so there is no form to show.
        /// </summary>
        public void CustomForm(string itemName, string functionName, bool readOnly)
        {
        }

        public void LogSetting()
        {
            LogManager.write(string.Format("{0}\tDriver setting : none ({1})", DateTime.Now.ToString("HH:mm:ss"), GetType().Name));
        }

        public string GetMessage(string message)
        {
            return message;
        }

        /// <summary>
        /// The stand-in keeps no setting of its own to reload.
        /// </summary>
        public void ReloadDriverSetting()
        {
        }

        /// <summary>
        /// Writes the driver setting file a job file carries (DriverSetting.xml in the project
        /// folder, through DriverAssemblyControl); with no setting of its own the stand-in's file
        /// only names the driver.
        /// </summary>
        public static void SaveDriverSetting(string projectFolderPath)
        {
            new XDocument(new XElement("DriverSetting", new XAttribute("Driver", typeof(StandInWorkFlow).FullName))).Save(projectFolderPath + "DriverSetting.xml");
        }

        /// <summary>
        /// Blocks of a NAND buffer's image whose bad block mark (the first spare byte of the
        /// block's first page) is not 0xFF, counted by block; none for other buffers.
        /// </summary>
        public List<int> ScanBadBlock(string bufferName)
        {
            List<int> badBlockList = new List<int>();
            NANDBufferSetting bufferSetting = _driverLibrary.ProjectManager.CurrentProject.BufferSetting as NANDBufferSetting;
            UserDataManager userDataManager = _driverLibrary.UserDataManager;
            if (bufferSetting == null || !userDataManager.containsBuffer(bufferName))
                return badBlockList;

            ulong pageSize = bufferSetting.SettingInfo.MainSizeInByte + bufferSetting.SettingInfo.SpareSizeInByte;
            ulong blockSize = pageSize * (ulong)bufferSetting.SettingInfo.BlockPages;
            ulong markOffset = bufferSetting.SettingInfo.MainSizeInByte;
            ulong length = Math.Min(userDataManager.getDataLength(bufferName), userDataManager.getBufferLength(bufferName));

            userDataManager.initialize();
            for (int index = 0; (ulong)index * 65536 < length; index++)
            {
                byte[] chunk = userDataManager.getChunk(bufferName, index);
                ulong chunkStart = (ulong)index * 65536;
                for (ulong block = chunkStart / blockSize; block * blockSize + markOffset < chunkStart + (ulong)chunk.Length; block++)
                {
                    ulong markAddress = block * blockSize + markOffset;
                    if (markAddress >= chunkStart && markAddress < length && chunk[markAddress - chunkStart] != BlankValue)
                        badBlockList.Add((int)block);
                }
            }
            userDataManager.initialize();
            return badBlockList;
        }
        #endregion

        #region Private method
        private string getBufferName()
        {
            List<string> bufferNameList = _driverLibrary.ProjectManager.CurrentProject.BufferSetting.getBufferNameList();
            return bufferNameList.Count == 0 ? null : bufferNameList[0];
        }

        private BufferInfo getBufferInfo(string bufferName)
        {
            return _driverLibrary.ProjectManager.CurrentProject.BufferSetting.getBufferInfo(bufferName);
        }

        private static ushort dutMask(List<int> dutList)
        {
            ushort mask = 0;
            foreach (int dut in dutList)
                mask |= (ushort)(1 << (dut - 1));
            return mask;
        }

        /// <summary>
        /// The LCU of a DUT, as SelectDUT spreads the DUTs over the LCUs: two DUTs an LCU in a
        /// 16-DUT bank, every other LCU in a 4-DUT bank, one DUT an LCU otherwise.
        /// </summary>
        private byte getLcu(int dut)
        {
            if (_driverLibrary.BankDutCount == 16)
                return _driverLibrary.LcuDic[(dut + 1) / 2];
            if (_driverLibrary.BankDutCount == 4)
                return _driverLibrary.LcuDic[dut * 2 - 1];
            return _driverLibrary.LcuDic[dut];
        }
        #endregion
    }
}
