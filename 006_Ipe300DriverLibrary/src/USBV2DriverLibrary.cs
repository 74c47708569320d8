/*
 * Drives one tester bank over USB by turning each high-level request into a small fixed-layout
 * command packet, sending it, and checking that the reply echoes the command code. System FPGA,
 * power, LED and LCU packets go out on endpoint 01 and come back on 81, while FX3 controller
 * packets use endpoints 02 and 82. Every exchange holds the connection's QueueLock, so a reply is
 * always read right after its own request. The inherited SystemStatus flag links all calls: most
 * methods do nothing once it is false, and each failed transfer or wrong echo turns it false. On
 * top of the single commands sit fan-out helpers that repeat a command per LCU, voltage setters
 * that order range switching around the voltage change, and chunked DMA transfers that move the
 * current user buffer through the SDRAM and RAM windows while polling the hardware for readiness.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using DorreVex;
using Ipe300Common;

namespace Ipe300DriverLibrary
{
    /// <summary>
    /// Each instance wraps one bank's USBCommunication. The DMA lock is static and therefore shared
    /// by every instance, so DMA traffic on one bank can hold up DMA traffic on another.
    /// </summary>
    public class USBV2DriverLibrary : DriverLibrary
    {
        /// <summary>
        /// Pause handed to Procedure.Sleep after every LED command, so back-to-back LED updates are
        /// always spaced by this amount, whether the command succeeded or not.
        /// </summary>
        private readonly int _ledDelayTime = 20;
        /// <summary>
        /// Starts true. It turns false when a wait-ready reply carries the fixed 0x22/0x33/0x44
        /// pattern, and nothing in this class sets it true again; from then on the three
        /// Wait...Ready methods return at once with a busy status and callers fall back on
        /// CheckLCUBusy, CheckRAM or CheckBuffer polling.
        /// </summary>
        private bool _bWaitReadyEnabled = true;
        /// <summary>
        /// Static, so one lock spans all banks. WriteBuffer takes it as a reader and ReadRAM as a
        /// writer: buffer writes on several banks may overlap, but a RAM read on any bank runs
        /// alone. Both acquisitions wait up to 10000 ms and throw ApplicationException if the lock
        /// is not granted in that time.
        /// </summary>
        private static ReaderWriterLock _DMAIoLock = new ReaderWriterLock();
        /// <summary>
        /// The same object the base class holds as its bank communication, cast once in the
        /// constructor. Its QueueLock serialises every request/reply pair and its endpoint methods
        /// carry all traffic.
        /// </summary>
        private USBCommunication _usbComm;

        #region Command Codes

        /// <summary>
        /// Codes of the system FPGA group, sent with CommandSystemFF as the group byte. The same
        /// numbers recur in the groups below (3 is also a power command, an LCU write, an LCU read
        /// and an FX3 command), so the group byte, not the code alone, tells the device which
        /// command is meant.
        /// </summary>
        private const byte CommandLcu = 2;
        private const byte CommandLcuReset = 3;
        private const byte CommandResetSystemFpga = 4;
        private const byte CommandSelectDataSource = 5;
        private const byte CommandI2CAction = 6;
        private const byte CommandSelectLcu = 7;
        private const byte CommandClearYesKey = 8;
        private const byte CommandSetBufferSize = 13;
        private const byte CommandSetLcuDmaSize = 14;
        private const byte CommandPicAction = 15;
        private const byte CommandTmp175Action = 16;
        private const byte CommandGetResultAfterUpdatedLcu = 128;
        private const byte CommandGetI2CData = 130;
        private const byte CommandGetSystemFpgaStatus = 132;
        private const byte CommandGetYesKeyState = 134;
        private const byte CommandGetUart01Data = 135;
        private const byte CommandGetUart23Data = 136;
        private const byte CommandGetUart45Data = 137;
        private const byte CommandGetUart67Data = 138;
        private const byte CommandGetTmp175Data = 139;
        private const byte CommandGetUart8Data = 140;
        private const byte CommandGetProgramMode = 245;
        private const byte CommandGetTmp175Action = 246;
        private const byte CommandGetPicAction = 247;
        private const byte CommandGetSelectedDataSource = 248;
        private const byte CommandGet12CAction = 249;
        private const byte CommandGetSelectedLcu = 250;
        private const byte CommandGetBufferSize = 252;
        private const byte CommandGetLcuDmaSize = 253;
        private const byte CommandGetSystemFpgaVersion = 254;
        private const byte CommandGetSystemFpgaId = 255;

        /// <summary>
        /// Codes of the power, ADC and top-LED group, always sent with CommandSystemFE as the group
        /// byte.
        /// </summary>
        private const byte CommandSetMaxiumOfDut = 3;
        private const byte CommandFlickerLed = 4;
        private const byte CommandControlGnd = 5;
        private const byte CommandSetLimit = 6;
        private const byte CommandControlLed = 7;
        private const byte CommandSetVcc1 = 8;
        private const byte CommandSetTvio = 9;
        private const byte CommandSetVhh1 = 10;
        private const byte CommandSetVpp = 11;
        private const byte CommandSetFvio = 12;
        private const byte CommandSetVcc2 = 13;
        private const byte CommandSetVhh2 = 14;
        private const byte CommandSetVio = 15;
        private const byte CommandCompareLimit = 16;
        private const byte CommandSetVop = 17;
        private const byte CommandSetGndc = 18;
        private const byte CommandSetAdcChannel0AndClearResult = 20;
        private const byte CommandSetAdcChannel1AndClearResult = 21;
        private const byte CommandSetAdcChannel2AndClearResult = 22;
        private const byte CommandSetAdcChannel3AndClearResult = 23;
        private const byte CommandSet3p3v = 26;
        private const byte CommandSetAdc0838Channel0 = 27;
        private const byte CommandSetAdc0838Channel1 = 28;
        private const byte CommandSetAdc0838Channel2 = 29;
        private const byte CommandSetVccs = 30;
        private const byte CommandSetVhhs = 31;
        private const byte CommandSetVpps = 32;
        private const byte CommandEnableSramToFifo = 127;
        private const byte CommandCheckBuffer = 129;
        private const byte CommandCheckRam = 130;
        private const byte CommandGetAdcResult = 131;
        private const byte CommandGetAdc0And1Value = 132;
        private const byte CommandGetAdc0383Channel012Value = 133;
        private const byte CommandCheckLcuBusy = 136;
        private const byte CommandGet3p3v = 239;
        private const byte CommandGetMaximunOfDut = 240;
        private const byte CommandGetFlickerTopLedStatus = 241;
        private const byte CommandGetGndStatus = 242;
        private const byte CommandGetLimit = 243;
        private const byte CommandGetTopLedStatus = 244;
        private const byte CommandGetVcc1Value = 245;
        private const byte CommandGetTvioValue = 246;
        private const byte CommandGetVhh1Value = 247;
        private const byte CommandGetVppValue = 248;
        private const byte CommandGetFvioValue = 249;
        private const byte CommandGetVcc2Value = 250;
        private const byte CommandGetVhh2Value = 251;
        private const byte CommandGetVioValue = 252;
        private const byte CommandGetAdcChannelStatus = 253;
        private const byte CommandGetSystemLedStatus = 254;

        /// <summary>
        /// LCU write codes, sent with CommandWRLcu. They act on whatever LCUs the last SelectLCU
        /// call chose, which is why loopLCU selects each LCU before calling the per-LCU senders.
        /// </summary>
        private const byte CommandLcuWrite = 1;
        private const byte CommandSelectMode = 2;
        private const byte CommandSelectDut = 3;
        private const byte CommandEnableVhh1 = 4;
        private const byte CommandEnableVhh2 = 5;
        private const byte CommandSetHz1 = 6;
        private const byte CommandSetHz2 = 7;
        private const byte CommandEnableVcc1 = 8;
        private const byte CommandEnableVcc2 = 9;
        private const byte CommandDoCommand = 10;
        private const byte CommandSetTtl1 = 11;
        private const byte CommandSetTtl2 = 12;
        private const byte CommandResetNiosII = 15;
        private const byte CommandInitialNiosII = 16;
        private const byte CommandBusTransceiverDir = 17;
        private const byte CommandBusTransceivernOE = 18;

        /// <summary>
        /// LCU read codes, sent with CommandRDLcu. The multi-LCU readers select one LCU at a time
        /// before issuing them.
        /// </summary>
        private const byte CommandLcuRead = 1;
        private const byte CommandGetDutResult = 2;
        private const byte CommandGetPort1 = 3;
        private const byte CommandGetPort2 = 4;
        private const byte CommandGetSelectedLcuID = 7;
        private const byte CommandGetSelectedLcuVersion = 8;

        /// <summary>
        /// FX3 controller codes, sent with CommandSystemFB over endpoints 02 and 82 rather than 01
        /// and 81.
        /// </summary>
        private const byte CommandFx3ResetSystemFpga = 1;
        private const byte CommandFx3SetSystemFpgaMsel1Hi = 2;
        private const byte CommandFx3SetSystemFpgaMsel1Lo = 3;
        private const byte CommandFx3ReloadSystemFpga = 4;
        private const byte CommandFx3SetFpgaNceHi = 5;
        private const byte CommandFx3SetFpgaNceLo = 6;
        private const byte CommandFx3SetSpeakerOn = 7;
        private const byte CommandFx3SetSpeakerOff = 8;
        private const byte CommandFx3SetSpiSelectHi = 9;
        private const byte CommandFx3SetSpiSelectLo = 10;
        private const byte CommandFx3SetGreenLedOff = 11;
        private const byte CommandFx3SetGreenLedOn = 12;
        private const byte CommandFx3SetYellowLedOff = 13;
        private const byte CommandFx3SetYellowLedOn = 14;
        private const byte CommandFx3SetRedLedOff = 15;
        private const byte CommandFx3SetRedLedOn = 16;
        private const byte CommandFx3SetnResetofSystemFpgaHi = 17;
        private const byte CommandFx3SetnResetofSystemFpgaLo = 18;
        private const byte CommandFx3SetnConfigHi = 19;
        private const byte CommandFx3SetnConfigLo = 20;
        private const byte CommandFx3SetAsNcsHi = 21;
        private const byte CommandFx3SetAsNcsLo = 22;
        private const byte CommandFx3HardResetRdc = 23;
        private const byte CommandFx3GetSiteNumber = 128;
        private const byte CommandFx3GetResultAfterReloadFpga = 129;
        private const byte CommandFx3GetYesKeyStatus = 130;
        private const byte CommandFx3WaitReady = 131;
        private const byte CommandFx3GetNstatusofFpga = 132;
        private const byte CommandFx3GetVersion = 254;
        private const byte CommandFx3GetId = 255;

        /// <summary>
        /// The only code defined for the CommandSystemFA group. FX3GetSystemFPGAVersion and
        /// FX3GetSystemFPGAID also send in that group but reuse the FX3 version and ID codes.
        /// </summary>
        private const byte CommandLed = 1;

        #endregion

        /// <summary>
        /// The bank communication must really be a USBCommunication; any other type makes the cast
        /// throw InvalidCastException when the driver is built.
        /// </summary>
        public USBV2DriverLibrary(BankCommunication bankComm)
            : base(bankComm)
        {
            _usbComm = (USBCommunication)bankComm;
        }

        /// <summary>
        /// Wraps _bWaitReadyEnabled; only WaitRamReady, WaitLcuReady and WaitLcuOrBufferReady read
        /// or clear it.
        /// </summary>
        private bool WaitReadyEnable
        {
            get { return _bWaitReadyEnabled; }
            set { _bWaitReadyEnabled = value; }
        }
        #region Setting Commands

        /// <summary>
        /// setDMA5, setDMA6 and setDMA7 send nothing on this hardware and only report the current
        /// SystemStatus.
        /// </summary>
        public override bool setDMA5()
        {
            return SystemStatus;
        }

        public override bool setDMA6()
        {
            return SystemStatus;
        }

        public override bool setDMA7()
        {
            return SystemStatus;
        }

        /// <summary>
        /// Sends the LCU update code with an all-zero payload. Success here only means the device
        /// echoed the code; the update's own outcome has to be read with GetResultAfterUpdatedLcu.
        /// </summary>
        public override bool UpdateLCU()
        {
            // Guard shared by almost every command: once SystemStatus is false the call does
            // nothing and returns false, so one failure silences the rest of a sequence until
            // something sets the flag true again.
            if (SystemStatus)
            {
                // GetCommandTable places its arguments in order from R1 onward (FX3ControlSpiWrite
                // builds the same layout by hand): R1 the code, R2 to R6 five payload bytes, R7
                // the group byte.
                var register = GetCommandTable(CommandLcu, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFF);

                // commandDataInEndpoint01 replaces register with a fresh array holding the reply,
                // so from here on register is the device's answer, not the request.
                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);

                // A finished transfer is not enough; the reply must echo the command code in R1 or
                // SystemStatus turns false.
                if (SystemStatus)
                    SystemStatus = register[R1] == CommandLcu;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Logged before and after the exchange; the second entry shows the reply bytes because
        /// register has been replaced in between.
        /// </summary>
        public override bool ResetLCU()
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandLcuReset, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFF);
                log(register, "Reset LCU");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandLcuReset;

                log(register, "Output");
            }
            return SystemStatus;
        }
        /// <summary>
        /// Also the first step of writeDmaCommand and both readDmaCommand methods, so a failure
        /// here keeps those transfers from moving any data, since everything they call afterwards
        /// checks SystemStatus.
        /// </summary>
        public override bool ResetSystemFPGA()
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandResetSystemFpga, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFF);
                log(register, "Reset System FPGA");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandResetSystemFpga;

                log(register, "Output");
            }
            return SystemStatus;
        }

        /// <summary>
        /// DataSource travels in payload byte 1; GetSelectedDataSource reads it back from R2 of its
        /// reply.
        /// </summary>
        public override bool SelectDataSource(byte DataSource)
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandSelectDataSource, DataSource, 0x00, 0x00, 0x00, 0x00, CommandSystemFF);

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandSelectDataSource;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Data, AddressLow, AddressHigh and Devive fill payload bytes 1 to 4 in that order;
        /// Get12CAction reads them back from R2 to R5 and rebuilds the address from its two halves.
        /// </summary>
        public override bool I2CAction(byte Data, byte AddressLow, byte AddressHigh, byte Devive)
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandI2CAction, Data, AddressLow, AddressHigh, Devive, 0x00, CommandSystemFF);

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandI2CAction;
            }
            return SystemStatus;
        }

        /// <summary>
        /// LcuSite is a bit mask with one bit per LCU: the fan-out helpers pass 1 &lt;&lt; i to
        /// reach LCU i alone, and LcuBoth or a combined mask to restore a wider selection
        /// afterwards.
        /// </summary>
        public override bool SelectLCU(byte LcuSite)
        {
            // The trace line is written whenever LOG_SELECT_LCU is set, even when SystemStatus is
            // already false and no command goes out, so the log can show selections that never
            // reached the hardware.
            if (Ipe300Common.RunTimeInfo.CONDITION_FLAGS.LOG_SELECT_LCU)
            {
                Ipe300Common.LogManager.write(DateTime.Now.ToString("MM/dd hh:mm:ss") + " [LCU_SELECTED]: BANK[" + _usbComm.BankNumber.ToString() + "], LcuSite = " + LcuSite.ToString());
            }

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandSelectLcu, LcuSite, 0x00, 0x00, 0x00, 0x00, CommandSystemFF);
                log(register, "Select LCU");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandSelectLcu;

                log(register, "Output");
            }
            return SystemStatus;
        }

        /// <summary>
        /// Sends the clear code with no payload; only the echo is checked.
        /// </summary>
        public override bool ClearYesKey()
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandClearYesKey, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFF);
                log(register, "Clear Yes Key");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandClearYesKey;

                log(register, "Output");
            }
            return SystemStatus;

        }

        /// <summary>
        /// The single status byte goes in payload byte 1; GetBufferSize returns R2 of its own
        /// reply.
        /// </summary>
        public override bool SetBufferSize(byte Status)
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandSetBufferSize, Status, 0x00, 0x00, 0x00, 0x00, CommandSystemFF);
                log(register, "Set Buffer Size");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandSetBufferSize;

                log(register, "Output");
            }
            return SystemStatus;
        }

        /// <summary>
        /// ReadSize and WriteSize sit in payload bytes 1 and 2, the same order GetLcuDmaSize reads
        /// them back from R2 and R3.
        /// </summary>
        public override bool SetLcuDmaSize(byte ReadSize, byte WriteSize)
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandSetLcuDmaSize, ReadSize, WriteSize, 0x00, 0x00, 0x00, CommandSystemFF);
                log(register, "Set LCU DMA Size");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandSetLcuDmaSize;

                log(register, "Output");
            }
            return SystemStatus;
        }

        /// <summary>
        /// data, select and pack fill payload bytes 1 to 3; GetPICAction later reads back only data
        /// and select.
        /// </summary>
        public override bool PICAction(byte data, byte select, byte pack)
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandPicAction, data, select, pack, 0x00, 0x00, CommandSystemFF);
                log(register, "PIC Action");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandPicAction;

                log(register, "Output");
            }
            return SystemStatus;

        }

        /// <summary>
        /// data and control fill payload bytes 1 and 2, matching the R2 and R3 positions
        /// GetTMP175Action reads.
        /// </summary>
        public override bool TMP175Action(byte data, byte control)
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandTmp175Action, data, control, 0x00, 0x00, 0x00, CommandSystemFF);
                log(register, "TMP175 Action");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandTmp175Action;

                log(register, "Output");
            }
            return SystemStatus;
        }

        #endregion

        #region Getting Commands

        /// <summary>
        /// Outputs are zeroed up front so callers always see 0 on failure. They are filled only
        /// after a successful transfer whose reply echoes the code, from R2, R3 and R4 in that
        /// order.
        /// </summary>
        public override bool GetResultAfterUpdatedLcu(out byte Status, out byte ConfDone, out byte nStatus)
        {
            Status = 0x00;
            ConfDone = 0x00;
            nStatus = 0x00;

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandGetResultAfterUpdatedLcu, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFF);
                log(register, "Get Result After Update LCU");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandGetResultAfterUpdatedLcu;

                    if (SystemStatus)
                    {
                        Status = register[R2];
                        ConfDone = register[R3];
                        nStatus = register[R4];
                    }
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// Keeps only the first status byte; ConfDone and nStatus are read and then thrown away.
        /// </summary>
        public override bool GetResultAfterUpdatedLcu(out byte Status)
        {
            byte ConfDone, nStatus;
            return GetResultAfterUpdatedLcu(out Status, out ConfDone, out nStatus);
        }



        /// <summary>
        /// Returns two raw bytes, R2 and R3, with both left at 0 on any failure.
        /// </summary>
        public override bool GetDataOfI2C(out byte DBoardData, out byte ABoardData)
        {
            DBoardData = 0x00;
            ABoardData = 0x00;

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandGetI2CData, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFF);
                log(register, "Get Data Of I2C");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandGetI2CData;

                    if (SystemStatus)
                    {
                        DBoardData = register[R2];
                        ABoardData = register[R3];
                    }
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// Four raw status bytes, taken from R2 to R5 of the reply in order.
        /// </summary>
        public override bool GetSystemFPGAStatus(out byte Status1, out byte Status2, out byte Status3, out byte Status4)
        {
            Status1 = 0x00;
            Status2 = 0x00;
            Status3 = 0x00;
            Status4 = 0x00;

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandGetSystemFpgaStatus, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFF);
                log(register, "Get System FPGA Status");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandGetSystemFpgaStatus;

                    if (SystemStatus)
                    {
                        Status1 = register[R2];
                        Status2 = register[R3];
                        Status3 = register[R4];
                        Status4 = register[R5];
                    }
                }
            }
            return SystemStatus;
        }


        /// <summary>
        /// A single status byte from R2, 0 on failure.
        /// </summary>
        public override bool GetYesKeyState(out byte Status)
        {
            Status = 0x00;

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandGetYesKeyState, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFF);
                log(register, "Get Yes-Key State");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandGetYesKeyState;

                    if (SystemStatus)
                        Status = register[R2];
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// Each UART value is 16 bits, low byte first: R2 and R3 make UART0, R4 and R5 make UART1.
        /// R2 = 0x34 with R3 = 0x12 gives 0x1234.
        /// </summary>
        public override bool GetUART01Data(out UInt16 uart0Data, out UInt16 uart1Data)
        {
            uart0Data = 0x0000;
            uart1Data = 0x0000;

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandGetUart01Data, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFF);
                log(register, "Get UART01 Data");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandGetUart01Data;

                    if (SystemStatus)
                    {
                        uart0Data = (UInt16)(register[R2] | (register[R3] << 8));
                        uart1Data = (UInt16)(register[R4] | (register[R5] << 8));
                    }
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// Same layout as GetUART01Data, for UART2 in R2/R3 and UART3 in R4/R5.
        /// </summary>
        public override bool GetUART23Data(out UInt16 uart2Data, out UInt16 uart3Data)
        {
            uart2Data = 0x0000;
            uart3Data = 0x0000;

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandGetUart23Data, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFF);
                log(register, "Get UART23 DAta");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandGetUart23Data;

                    if (SystemStatus)
                    {
                        uart2Data = (UInt16)(register[R2] | (register[R3] << 8));
                        uart3Data = (UInt16)(register[R4] | (register[R5] << 8));
                    }
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// Same layout as GetUART01Data, for UART4 and UART5.
        /// </summary>
        public override bool GetUART45Data(out UInt16 uart4Data, out UInt16 uart5Data)
        {
            uart4Data = 0x0000;
            uart5Data = 0x0000;

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandGetUart45Data, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFF);
                log(register, "Get UART45 Data");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandGetUart45Data;

                    if (SystemStatus)
                    {
                        uart4Data = (UInt16)(register[R2] | (register[R3] << 8));
                        uart5Data = (UInt16)(register[R4] | (register[R5] << 8));
                    }
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// Same layout as GetUART01Data, for UART6 and UART7.
        /// </summary>
        public override bool GetUART67Data(out UInt16 uart6Data, out UInt16 uart7Data)
        {
            uart6Data = 0x0000;
            uart7Data = 0x0000;

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandGetUart67Data, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFF);
                log(register, "Get UART67 Data");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandGetUart67Data;

                    if (SystemStatus)
                    {
                        uart6Data = (UInt16)(register[R2] | (register[R3] << 8));
                        uart7Data = (UInt16)(register[R4] | (register[R5] << 8));
                    }
                }
            }
            return SystemStatus;

        }
        /// <summary>
        /// One byte from R2, left at 0 when the exchange or echo fails.
        /// </summary>
        public override bool GetTMP175Data(out byte data)
        {
            data = 0x00;

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandGetTmp175Data, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFF);
                log(register, "Get TMP175 Data");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandGetTmp175Data;

                    if (SystemStatus)
                        data = register[R2];
                }
            }

            return SystemStatus;
        }
        /// <summary>
        /// Only one byte, R2, unlike the 16-bit pairs of the other UART readers.
        /// </summary>
        public override bool GetUart8Data(out byte data)
        {
            data = 0x00;

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandGetUart8Data, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFF);
                log(register, "Get UART Data");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandGetUart8Data;

                    if (SystemStatus)
                        data = register[R2];
                }
            }

            return SystemStatus;
        }

        /// <summary>
        /// Unlike its neighbours this method does not check SystemStatus first: it always sends,
        /// and its outcome is assigned to the flag, so a success sets SystemStatus true again.
        /// </summary>
        public override bool GetProgramMode(out UInt32 ProgramMode)
        {
            ProgramMode = 0x00000000;

            var register = GetCommandTable(CommandGetProgramMode, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFF);
            log(register, "Get Programmer Mode");

            SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);

            if (SystemStatus)
            {
                SystemStatus = register[R1] == CommandGetProgramMode;

                if (SystemStatus)
                    ProgramMode = (uint)((register[R5] << 24) | (register[R4]<<16) | (register[R3]<<8)| register[R2]);
            }
            return SystemStatus;
        }

        /// <summary>
        /// Reads back data and control from R2 and R3, the positions TMP175Action sends them in.
        /// </summary>
        public override bool GetTMP175Action(out byte data, out byte control)
        {
            data = 0;
            control = 0;

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandGetTmp175Action, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFF);
                log(register, "Get TMP175 Action");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandGetTmp175Action;

                    if (SystemStatus)
                    {
                        data = register[R2];
                        control = register[R3];
                    }
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// Returns data and select from R2 and R3; the pack byte of PICAction is not read back.
        /// </summary>
        public override bool GetPICAction(out byte data, out byte select)
        {
            data = 0x00;
            select = 0x00;

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandGetPicAction, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFF);
                log(register, "Get PIC Action");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandGetPicAction;

                    if (SystemStatus)
                    {
                        data = register[R2];
                        select = register[R3];
                    }
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// One byte from R2, the data source last chosen with SelectDataSource.
        /// </summary>
        public override bool GetSelectedDataSource(out byte Source)
        {
            Source = 0;
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandGetSelectedDataSource, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFF);

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandGetSelectedDataSource;

                    if (SystemStatus)
                        Source = register[R2];
                }
            }
            return SystemStatus;
        }


        /// <summary>
        /// The address is only 16 bits wide, R3 low and R4 high, although it is returned as UInt32.
        /// Data comes from R2 and Device from R5.
        /// </summary>
        public override bool Get12CAction(out byte Data, out UInt32 Address, out byte Device)
        {
            Data = 0x00;
            Address = 0x00;
            Device = 0x00;

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandGet12CAction, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFF);

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandGet12CAction;

                    if (SystemStatus)
                    {
                        Data = register[R2];
                        Address = (UInt32)(register[R3] | (register[R4] << 8));
                        Device = register[R5];

                    }
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// One byte from R2 naming the selected LCU mask, 0 on failure.
        /// </summary>
        public override bool GetSelectedLCU(out byte SelectedLCLU)
        {
            SelectedLCLU = 0x00;
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandGetSelectedLcu, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFF);

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandGetSelectedLcu;
                    if (SystemStatus)
                        SelectedLCLU = register[R2];
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// One byte from R2, 0 on failure.
        /// </summary>
        public override bool GetBufferSize(out byte Status)
        {
            Status = 0x00;

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandGetBufferSize, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFF);

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandGetBufferSize;

                    if (SystemStatus)
                        Status = register[R2];
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// ReadSize from R2 and WriteSize from R3, both 0 on failure.
        /// </summary>
        public override bool GetLcuDmaSize(out byte ReadSize, out byte WriteSize)
        {
            ReadSize = 0x00;
            WriteSize = 0x00;

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandGetLcuDmaSize, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFF);

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandGetLcuDmaSize;

                    if (SystemStatus)
                    {
                        ReadSize = register[R2];
                        WriteSize = register[R3];
                    }
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// A failed read leaves a default Version, 0.0. The bytes are taken in reverse: R5 is the
        /// major part and R2 the revision, so R2 to R5 of 4, 3, 2, 1 read as 1.2.3.4.
        /// </summary>
        public override bool GetSystemFPGAVersion(out Version version)
        {
            version = new Version();

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandGetSystemFpgaVersion, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFF);

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandGetSystemFpgaVersion;
                    if (SystemStatus)
                        version = new Version(register[R5], register[R4], register[R3], register[R2]);
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// Little-endian 32-bit value from R2 (lowest) to R5 (highest), 0 on failure.
        /// </summary>
        public override bool GetSystemFPGAID(out UInt32 FpgaId)
        {
            FpgaId = 0x00000000;

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandGetSystemFpgaId, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFF);

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandGetSystemFpgaId;
                    if (SystemStatus)
                        FpgaId = (UInt32)(register[R2] | (register[R3] << 8) | (register[R4] << 16) | (register[R5] << 24));

                }
            }
            return SystemStatus;
        }


        #endregion

        #region System LED Commands

        /// <summary>
        /// Sends BankDutCount cut to a byte as the DUT maximum. The value read back by
        /// GetMaximunOfDut is what loopLCU, dutStatusToLCUStatus and GetDUTResult branch on.
        /// </summary>
        public override bool SetMaxiumOfDut()
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandSetMaxiumOfDut, (byte)BankDutCount, 0x00, 0x00, 0x00, 0x00, CommandSystemFE);
                log(register, "Set Maxium Of DUT");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandSetMaxiumOfDut;
            }
            return SystemStatus;
        }




        /// <summary>
        /// Stores dutCount in _MaxDutCountSW before the SystemStatus check, so the software copy
        /// changes even when the command is never sent.
        /// </summary>
        public override bool SetMaxiumOfDut(byte dutCount)
        {
            _MaxDutCountSW = dutCount;

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandSetMaxiumOfDut, dutCount, 0x00, 0x00, 0x00, 0x00, CommandSystemFE);
                log(register, "Set Maxium Of DUT");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandSetMaxiumOfDut;
            }
            return SystemStatus;
        }



        /// <summary>
        /// The first two payload bytes go out as zero and the two green masks sit in bytes 3 and 4,
        /// the same slots GetFlickerTopLedStatus reads back from R4 and R5.
        /// </summary>
        public override bool FlickerLED(byte Green1_8, byte Green9_16)
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandFlickerLed, 0x00, 0x00, Green1_8, Green9_16, 0x00, CommandSystemFE);
                log(register, "Flicker LED");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandFlickerLed;
            }
            return SystemStatus;
        }

        /// <summary>
        /// SelectMode travels in payload byte 1; GetGNDStatus returns a status byte from R2.
        /// </summary>
        public override bool ControlGND(byte SelectMode)
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandControlGnd, SelectMode, 0x00, 0x00, 0x00, 0x00, CommandSystemFE);
                log(register, "Control GND");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandControlGnd;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Stores two limits as 16-bit codes: low limit in payload bytes 1 and 2, high limit in 3
        /// and 4. GetLimit returns them as one 32-bit value, low limit in bits 0 to 15 and high
        /// limit in bits 16 to 31.
        /// </summary>
        public override bool SetLimit(double LowLimit, double HighLimit)
        {
            if (SystemStatus)
            {
                // Volts map onto 4096 steps across 5 V, rounded up: 1.2 V gives ceil(1.2 / 5 *
                // 4096) = ceil(983.04) = 984. BitConverter then splits each code low byte first on
                // a little-endian host.
                var bLowLimitValue = (UInt16)(Math.Ceiling(LowLimit / 5.0 * 4096.0));

                var bLowLimitValueByteArray = BitConverter.GetBytes(bLowLimitValue);

                var bHighLimitValue = (UInt16)(Math.Ceiling(HighLimit / 5.0 * 4096.0));

                var bHighLimitValueByteArray = BitConverter.GetBytes(bHighLimitValue);

                var register = GetCommandTable(CommandSetLimit, bLowLimitValueByteArray[0], bLowLimitValueByteArray[1], bHighLimitValueByteArray[0], bHighLimitValueByteArray[1], 0x00, CommandSystemFE);
                log(register, "Set Limit");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandSetLimit;
            }
            return SystemStatus;

        }



        /// <summary>
        /// Raw form: red and green 16-bit masks each split into a low and a high byte.
        /// GetTopLedStatus reads them back from the same positions. Unlike the overload below, this
        /// one does not update the LEDGreenStatus/LEDRedStatus cache.
        /// </summary>
        public override bool ControlLED(byte Red1_8, byte Red9_16, byte Green1_8, byte Green9_16)
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandControlLed, Red1_8, Red9_16, Green1_8, Green9_16, 0x00, CommandSystemFE);
                log(register, "Control LED");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandControlLed;

                // Runs whenever a send was attempted, even if the echo check failed, so LED
                // commands are always spaced by _ledDelayTime.
                Procedure.Sleep(_ledDelayTime);
            }
            return SystemStatus;
        }

        /// <summary>
        /// Builds new red and green masks from a per-DUT result mask and a display mode, then sends
        /// them only if either differs from the cached masks. The per-DUT loops touch only bits
        /// below BankDutCount; LedOn, LedProgramming and LedContactResult also set the upper bits
        /// through whole-word inversions or 0xFFFF. An unknown status value leaves both masks equal
        /// to the cache, so nothing is sent.
        /// </summary>
        public override bool ControlLED(UInt16 result, int status)
        {
            // LedOn starts both masks from zero; every other mode edits the cached masks, so bits
            // that result does not select keep their previous value.
            var green = (UInt16)(status == LedOn ? 0 : LEDGreenStatus);
            var red = (UInt16)(status == LedOn ? 0 : LEDRedStatus);

            // Example with BankDutCount 8 and result 0x0005: both masks collect 0x0005 and are
            // then inverted to 0xFFFA, so DUTs 1 and 3 end with clear bits and every other bit,
            // including the upper ones, is set.
            if (status == LedOn)
            {
                for (var i = 0; i < BankDutCount; i++)
                {
                    if ((result & (1 << i)) == (1 << i))
                    {
                        green |= (UInt16)(1 << i);
                        red |= (UInt16)(1 << i);
                    }
                }

                green = (UInt16)(~green);
                red = (UInt16)(~red);

            }
            else if (status == LedTesting)
            {
                // Sets the green bit of every DUT whose result bit is clear; red stays as cached.
                for (var i = 0; i < BankDutCount; i++)
                {
                    if ((result & (1 << i)) == 0)
                        green |= (UInt16)(1 << i);
                }

            }
            else if (status == LedFunctionResult)
            {
                // Splits by result: a set bit adds to red, a clear bit adds to green. With 4 DUTs
                // and result 0x0002, red gains bit 1 and green gains bits 0, 2 and 3, all on top
                // of the cached masks.
                for (var i = 0; i < BankDutCount; i++)
                {
                    if ((result & (1 << i)) == (1 << i))
                        red |= (UInt16)(1 << i);
                    else if ((result & (1 << i)) == 0)
                        green |= (UInt16)(1 << i);
                }

            }
            else if (status == LedOFF)
            {
                // Sets both bits of every DUT whose result bit is set, the mirror image of what
                // LedOn does for those DUTs.
                for (var i = 0; i < BankDutCount; i++)
                {
                    if ((result & (1 << i)) == (1 << i))
                    {
                        green |= (UInt16)(1 << i);
                        red |= (UInt16)(1 << i);
                    }
                }

            }
            else if (status == LedProgramming)
            {
                // Green becomes the complement of result across all 16 bits. Red is rebuilt from
                // zero and inverted, so a red bit ends clear if the cached red bit was clear or
                // the DUT's result bit is set. With 4 DUTs, cached red 0x000F and result 0x0001,
                // the loop collects 0x0001 and red becomes 0xFFFE.
                green = (UInt16)(~result);
                red = 0;
                for (var i = 0; i < BankDutCount; i++)
                {
                    if ((LEDRedStatus & (1 << i)) == 0 || (result & (1 << i)) == (1 << i))
                    {
                        red |= (UInt16)(1 << i);
                    }
                }
                red = (UInt16)(~red);
            }
            else if (status == LedContactResult)
            {
                // Green is forced to 0xFFFF; red gains the bits of DUTs whose result bit is set,
                // on top of the cached red.
                green = 0xFFFF;
                for (var i = 0; i < BankDutCount; i++)
                {
                    if ((result & (1 << i)) == (1 << i))
                    {
                        red |= (UInt16)(1 << i);
                    }
                }
            }
            else if (status == _ledChipRemove)
            {
                // Sets both bits of every DUT whose result bit is clear, using the complement of
                // result.
                for (var i = 0; i < BankDutCount; i++)
                {
                    if ((~result & (1 << i)) == (1 << i))
                    {
                        red |= (UInt16)(1 << i);
                        green |= (UInt16)(1 << i);
                    }
                }
            }


            // Skips the USB exchange entirely when neither mask changed, so repeating the same
            // display costs no traffic and no delay.
            if (LEDGreenStatus != green || LEDRedStatus != red)
            {
                // On a little-endian host element [0] holds bits 0 to 7 and element [1] bits 8 to
                // 15 of each mask.
                var LEDGreen1_8 = BitConverter.GetBytes(green);
                var LEDRed1_8 = BitConverter.GetBytes(red);

                if (SystemStatus)
                {
                    var register = GetCommandTable(CommandControlLed, LEDRed1_8[0], LEDRed1_8[1], LEDGreen1_8[0], LEDGreen1_8[1], 0x00, CommandSystemFE);
                    log(register, "Control LED");
                    SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                    log(register, "Output");

                    if (SystemStatus)
                        SystemStatus = register[R1] == CommandControlLed;

                    Procedure.Sleep(_ledDelayTime);

                    // The cache is updated whenever a send was attempted, even if the echo check
                    // failed, so a later call asking for the same masks will not resend them.
                    LEDGreenStatus = green;
                    LEDRedStatus = red;
                }
            }
            return SystemStatus;

        }


        #endregion

        #region SettingPatterns

        /// <summary>
        /// Rounds to 0.1 V, then maps 0 to 7.5 V onto a byte, rounding up: 3.3 V gives ceil(3.3 /
        /// 7.5 * 256) = ceil(112.64) = 113. No ramp fields are sent; payload bytes 2 to 4 stay
        /// zero.
        /// </summary>
        public override bool SetVCC1(double Value)
        {
            if (SystemStatus)
            {
                Value = Math.Round(Value, 1);
                // At 7.5 V the formula would give 256, which does not fit in a byte, so 7.5 V and
                // above are pinned to 255.
                byte bValue = (Value >= 7.5) ? ((byte)255) : (byte)(Math.Ceiling(Value / 7.5 * 256.0));

                var register = GetCommandTable(CommandSetVcc1, bValue, 0x00, 0x00, 0x00, 0x00, CommandSystemFE);
                log(register, "Set VCC1");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandSetVcc1;
            }
            return SystemStatus;
        }

        /// <summary>
        /// An exact 0.0 target goes to the plain overload, so no ramp is computed for zero.
        /// Otherwise payload bytes 2 to 4 carry StepTime, Code and Decimal, all derived from the
        /// byte code rather than the volts, together with RiseTime.
        /// </summary>
        public override bool SetVCC1(double Value, double RiseTime)
        {
            if (Value == 0.0)
            {
                return SetVCC1(0.0);
            }

            if (SystemStatus)
            {
                Value = Math.Round(Value, 1);
                byte bValue = (Value >= 7.5) ? ((byte)255) : (byte)(Math.Ceiling(Value / 7.5 * 256.0));

                var register = GetCommandTable(CommandSetVcc1, bValue, StepTime(bValue, RiseTime), Code(bValue, RiseTime), Decimal(bValue, RiseTime), 0x00, CommandSystemFE);

                log(register, "Set VCC1");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandSetVcc1;

                // Waits Delay(ceil(RiseTime / 1000)) after the command, whether or not the echo
                // check passed: RiseTime 1500 gives Delay(2), and any RiseTime from just above 0
                // to 1000 gives Delay(1).
                Delay((int)Math.Ceiling(RiseTime / 1000.0));
            }
            return SystemStatus;
        }

        /// <summary>
        /// Same rounding as SetVCC1 on a 5 V scale: 1.8 V gives ceil(1.8 / 5 * 256) = ceil(92.16) =
        /// 93, and 5 V or more is pinned to 255.
        /// </summary>
        public override bool SetTVIO(double Value)
        {
            if (SystemStatus)
            {
                Value = Math.Round(Value, 1);
                byte bValue = (Value >= 5.0) ? ((byte)255) : (byte)(Math.Ceiling(Value / 5.0 * 256.0));

                if (SystemStatus)
                {
                    var register = GetCommandTable(CommandSetTvio, bValue, 0x00, 0x00, 0x00, 0x00, CommandSystemFE);
                    log(register, "Set TVIO");

                    SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                    log(register, "Output");

                    if (SystemStatus)
                        SystemStatus = register[R1] == CommandSetTvio;

                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// Maps 0 to 15 V onto a byte (12 V gives ceil(204.8) = 205) and drives the VHHS selector
        /// through SetVHHS around the voltage change. The selector level is 0 for codes at or above
        /// the edge code and 1 below it.
        /// </summary>
        public override bool SetVHH1(double Value)
        {
            if (SystemStatus)
            {
                Value = Math.Round(Value, 1);
                byte bValue = (Value >= 15) ? ((byte)255) : (byte)(Math.Ceiling(Value / 15.0 * 256.0));

                // The edge code is ceil(9.5 / 15 * 256) = ceil(162.13) = 163, on the same byte
                // scale as the readbacks and bValue.
                var edgeVHH = (uint)(Math.Ceiling(9.5 / 15.0 * 256.0));
                uint VHH2_OriginalValue;
                // Both VHH channels are read back, because the current level is derived from both
                // of them.
                GetVHH2Value(out VHH2_OriginalValue);
                uint VHH1_OriginalValue;
                GetVHH1Value(out VHH1_OriginalValue);

                // The current level is 0 if either channel reads at or above the edge: VHH2 at 100
                // sets it to 1, then VHH1 at 180 overrides it to 0.
                byte VHHS_CurrentLevel_High = (VHH2_OriginalValue >= edgeVHH) ? ((byte)0) : ((byte)1);
                VHHS_CurrentLevel_High = (VHH1_OriginalValue >= edgeVHH) ? ((byte)0) : VHHS_CurrentLevel_High;
                byte VHHS_ChangeValue_High = (bValue >= edgeVHH) ? ((byte)0) : ((byte)1);

                // A switch to level 0 is sent before the new voltage and a switch to level 1 only
                // after it, so level 1 is never commanded while a code at or above the edge is
                // still set.
                if (VHHS_CurrentLevel_High != VHHS_ChangeValue_High)
                {
                    if (VHHS_ChangeValue_High == 0)
                        SetVHHS(VHHS_ChangeValue_High);
                }

                var register = GetCommandTable(CommandSetVhh1, bValue, 0x00, 0x00, 0x00, 0x00, CommandSystemFE);
                log(register, "Set VHH1");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                // Second half of the ordering: moving to level 1 waits until the lower voltage has
                // been written.
                if (VHHS_CurrentLevel_High != VHHS_ChangeValue_High)
                {
                    if (VHHS_ChangeValue_High == 1)
                        SetVHHS(VHHS_ChangeValue_High);
                }

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandSetVhh1;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Combines the selector ordering of SetVHH1(double) with the ramp bytes and closing Delay
        /// of SetVCC1(double, double); an exact 0.0 target falls back to the plain overload.
        /// </summary>
        public override bool SetVHH1(double Value, double RiseTime)
        {
            if (Value == 0.0)
            {
                return SetVHH1(0.0);
            }

            if (SystemStatus)
            {
                Value = Math.Round(Value, 1);
                byte bValue = (Value >= 15) ? ((byte)255) : (byte)(Math.Ceiling(Value / 15.0 * 256.0));

                var edgeVHH = (uint)(Math.Ceiling(9.5 / 15.0 * 256.0));
                uint VHH2_OriginalValue;
                GetVHH2Value(out VHH2_OriginalValue);
                uint VHH1_OriginalValue;
                GetVHH1Value(out VHH1_OriginalValue);

                byte VHHS_CurrentLevel = (VHH2_OriginalValue >= edgeVHH) ? ((byte)0) : ((byte)1);
                VHHS_CurrentLevel = (VHH1_OriginalValue >= edgeVHH) ? ((byte)0) : VHHS_CurrentLevel;
                byte VHHS_ChangeValue = (bValue >= edgeVHH) ? ((byte)0) : ((byte)1);

                if (VHHS_CurrentLevel != VHHS_ChangeValue)
                {
                    if (VHHS_ChangeValue == 0)
                        SetVHHS(VHHS_ChangeValue);
                }

                // Ramp fields are derived from the byte code, so 12 V (code 205) with RiseTime
                // 3000 yields a ratio of about 14.6 for StepTime, Code and Decimal to work from.
                var register = GetCommandTable(CommandSetVhh1, bValue, StepTime(bValue, RiseTime), Code(bValue, RiseTime), Decimal(bValue, RiseTime), 0x00, CommandSystemFE);

                log(register, "Set VHH1");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (VHHS_CurrentLevel != VHHS_ChangeValue)
                {
                    if (VHHS_ChangeValue == 1)
                        SetVHHS(VHHS_ChangeValue);
                }

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandSetVhh1;

                Delay((int)Math.Ceiling(RiseTime / 1000.0));
            }
            return SystemStatus;
        }


        /// <summary>
        /// Maps 0 to 25 V onto a byte (12 V gives ceil(122.88) = 123). The VPP readback and the new
        /// code are each compared with an edge code, and when the resulting levels differ
        /// SetVPPS(0) is sent before the write or SetVPPS(1) after it, the same ordering as the VHH
        /// setters.
        /// </summary>
        public override bool SetVPP(double Value)
        {
            if (SystemStatus)
            {
                Value = Math.Round(Value, 1);
                byte bValue = (Value >= 25) ? ((byte)255) : (byte)(Math.Ceiling(Value / 25.0 * 256.0));

                uint VPP_OriginalValue;
                GetVPPValue(out VPP_OriginalValue);

                var bEdgeVPP =  (uint)(Math.Ceiling(30.0 / 25.0 * 256.0));
                var bVPPSCurrentLevel = (VPP_OriginalValue >= bEdgeVPP) ? ((byte)0) : ((byte)1);
                var bVPPSChangeValue = (bValue >= bEdgeVPP) ? ((byte)0) : ((byte)1);

                if (bVPPSCurrentLevel != bVPPSChangeValue)
                {
                    if (bVPPSChangeValue == 0)
                        SetVPPS(bVPPSChangeValue);
                }

                var register = GetCommandTable(CommandSetVpp, bValue, 0x00, 0x00, 0x00, 0x00, CommandSystemFE);
                log(register, "Set VPP");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (bVPPSCurrentLevel != bVPPSChangeValue)
                {
                    if (bVPPSChangeValue == 1)
                        SetVPPS(bVPPSChangeValue);
                }

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandSetVpp;
            }
            return SystemStatus;
        }

        /// <summary>
        /// 5 V scale like SetTVIO; its log entries carry the label "Set VCP1", which is worth
        /// knowing when searching the site log.
        /// </summary>
        public override bool SetFVIO(double Value)
        {
            if (SystemStatus)
            {
                Value = Math.Round(Value, 1);
                byte bValue = (Value >= 5.0) ? ((byte)255) : (byte)(Math.Ceiling(Value / 5.0 * 256.0));


                var register = GetCommandTable(CommandSetFvio, bValue, 0x00, 0x00, 0x00, 0x00, CommandSystemFE);
                log(register, "Set VCP1");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandSetFvio;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Same 7.5 V scale and 255 cap as SetVCC1, sent with the VCC2 code.
        /// </summary>
        public override bool SetVCC2(double Value)
        {
            if (SystemStatus)
            {
                Value = Math.Round(Value, 1);
                byte bValue = (Value >= 7.5) ? ((byte)255) : (byte)(Math.Ceiling(Value / 7.5 * 256.0));


                var register = GetCommandTable(CommandSetVcc2, bValue, 0x00, 0x00, 0x00, 0x00, CommandSystemFE);
                log(register, "Set VCC2");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandSetVcc2;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Ramp form of SetVCC2 with the same zero shortcut, ramp fields and closing Delay as
        /// SetVCC1(double, double).
        /// </summary>
        public override bool SetVCC2(double Value, double RiseTime)
        {
            if (Value == 0.0)
            {
                return SetVCC2(0.0);
            }

            if (SystemStatus)
            {
                Value = Math.Round(Value, 1);
                byte bValue = (Value >= 7.5) ? ((byte)255) : (byte)(Math.Ceiling(Value / 7.5 * 256.0));

                var register = GetCommandTable(CommandSetVcc2, bValue, StepTime(bValue, RiseTime), Code(bValue, RiseTime), Decimal(bValue, RiseTime), 0x00, CommandSystemFE);

                log(register, "Set VCC2");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandSetVcc2;

                Delay((int)Math.Ceiling(RiseTime / 1000.0));
            }
            return SystemStatus;
        }

        /// <summary>
        /// Same scaling and selector ordering as SetVHH1, writing the VHH2 channel; the level is
        /// still computed from both channels' readbacks.
        /// </summary>
        public override bool SetVHH2(double Value)
        {
            if (SystemStatus)
            {
                Value = Math.Round(Value, 1);
                byte bValue = (Value >= 15) ? ((byte)255) : (byte)(Math.Ceiling(Value / 15.0 * 256.0));

                var edgeVHH= (uint)(Math.Ceiling(9.5 / 15.0 * 256.0));
                uint VHH2_OriginalValue;
                GetVHH2Value(out VHH2_OriginalValue);
                uint VHH1_OriginalValue;
                GetVHH1Value(out VHH1_OriginalValue);

                byte VHHS_CurrentLevel_High = (VHH2_OriginalValue >= edgeVHH) ? ((byte)0) : ((byte)1);
                VHHS_CurrentLevel_High = (VHH1_OriginalValue >= edgeVHH) ? ((byte)0) : VHHS_CurrentLevel_High;
                byte VHHS_ChangeValue_High = (bValue >= edgeVHH) ? ((byte)0) : ((byte)1);

                if (VHHS_CurrentLevel_High != VHHS_ChangeValue_High)
                {
                    if (VHHS_ChangeValue_High == 0)
                        SetVHHS(VHHS_ChangeValue_High);
                }


                var register = GetCommandTable(CommandSetVhh2, bValue, 0x00, 0x00, 0x00, 0x00, CommandSystemFE);
                log(register, "Set VHH2");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (VHHS_CurrentLevel_High != VHHS_ChangeValue_High)
                {
                    if (VHHS_ChangeValue_High == 1)
                        SetVHHS(VHHS_ChangeValue_High);
                }

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandSetVhh2;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Ramp form of SetVHH2, combining its selector ordering with the ramp bytes and closing
        /// Delay.
        /// </summary>
        public override bool SetVHH2(double Value, double RiseTime)
        {
            if (Value == 0.0)
            {
                return SetVHH2(0.0);
            }

            if (SystemStatus)
            {
                Value = Math.Round(Value,1);
                var bValue = (Value >= 15) ? ((byte)255) : (byte)(Math.Ceiling(Value / 15.0 * 256.0));

                var edgeVHH = (uint)(Math.Ceiling(9.5 / 15.0 * 256.0));
                uint VHH2_OriginalValue;
                GetVHH2Value(out VHH2_OriginalValue);
                uint VHH1_OriginalValue;
                GetVHH1Value(out VHH1_OriginalValue);

                byte VHHS_CurrentLevel = (VHH2_OriginalValue >= edgeVHH) ? ((byte)0) : ((byte)1);
                VHHS_CurrentLevel = (VHH1_OriginalValue >= edgeVHH) ? ((byte)0) : VHHS_CurrentLevel;
                byte VHHS_ChangeValue = (bValue >= edgeVHH) ? ((byte)0) : ((byte)1);

                if (VHHS_CurrentLevel != VHHS_ChangeValue)
                {
                    if (VHHS_ChangeValue == 0)
                        SetVHHS(VHHS_ChangeValue);
                }


                var register = GetCommandTable(CommandSetVhh2, bValue, StepTime(bValue, RiseTime), Code(bValue, RiseTime), Decimal(bValue, RiseTime), 0x00, CommandSystemFE);
                log(register, "Set VHH2");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (VHHS_CurrentLevel != VHHS_ChangeValue)
                {
                    if (VHHS_ChangeValue == 1)
                        SetVHHS(VHHS_ChangeValue);
                }

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandSetVhh2;

                Delay((int)Math.Ceiling(RiseTime / 1000.0));
            }
            return SystemStatus;
        }

        /// <summary>
        /// 5 V scale like SetTVIO. A fixed 50-unit Procedure.Sleep follows every attempted send,
        /// whether or not the echo check passed.
        /// </summary>
        public override bool SetVIO(double Value)
        {
            if (SystemStatus)
            {
                Value = Math.Round(Value, 1);
                byte bValue = (Value >= 5.0) ? ((byte)255) : (byte)(Math.Ceiling(Value / 5.0 * 256.0));


                var register = GetCommandTable(CommandSetVio, bValue, 0x00, 0x00, 0x00, 0x00, CommandSystemFE);
                log(register, "Set VIO");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandSetVio;

                Procedure.Sleep(50);
            }
            return SystemStatus;
        }

        /// <summary>
        /// Sends the compare code with no payload; only the echo is checked and no comparison
        /// result is returned here.
        /// </summary>
        public override bool CompareLimit()
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandCompareLimit, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFE);
                log(register, "Compare Limit");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandCompareLimit;
            }
            return SystemStatus;
        }

        /// <summary>
        /// 5 V scale with the same rounding and 255 cap as SetTVIO.
        /// </summary>
        public override bool SetVOP(double Value)
        {
            if (SystemStatus)
            {
                Value = Math.Round(Value, 1);
                byte bValue = (Value >= 5.0) ? ((byte)255) : (byte)(Math.Ceiling(Value / 5.0 * 256.0));


                var register = GetCommandTable(CommandSetVop, bValue, 0x00, 0x00, 0x00, 0x00, CommandSystemFE);
                log(register, "Set VOP");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandSetVop;
            }
            return SystemStatus;
        }

        /// <summary>
        /// The GNDC byte is passed through unchanged in payload byte 1.
        /// </summary>
        public override bool SetGNDC(byte GNDC)
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandSetGndc, GNDC, 0x00, 0x00, 0x00, 0x00, CommandSystemFE);
                log(register, "Set GNDC");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandSetGndc;
            }
            return SystemStatus;
        }

        /// <summary>
        /// One of four channel selectors with no payload. GetAllADCValue sends each of them twice
        /// in a row before reading the ADC pair.
        /// </summary>
        public override bool SetADCChannel0andClearResult()
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandSetAdcChannel0AndClearResult, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFE);
                log(register, "Set ADC Channel to GND and clear result");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandSetAdcChannel0AndClearResult;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Second channel selector, used by GetAllADCValue for Adc8[1].
        /// </summary>
        public override bool SetADCChannel1andClearResult()
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandSetAdcChannel1AndClearResult, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFE);
                log(register, "Set ADC Channel to VCP1 and clear result");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandSetAdcChannel1AndClearResult;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Third channel selector, used by GetAllADCValue for Adc8[2].
        /// </summary>
        public override bool SetADCChannel2andClearResult()
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandSetAdcChannel2AndClearResult, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFE);
                log(register, "Set ADC Channel to VCP2 and clear result");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandSetAdcChannel2AndClearResult;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Fourth channel selector, used by GetAllADCValue for Adc8[3].
        /// </summary>
        public override bool SetADCChannel3andClearResult()
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandSetAdcChannel3AndClearResult, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFE);
                log(register, "Set ADC Channel to VPP or VIO or +1.1V and clear result");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandSetAdcChannel3AndClearResult;
            }
            return SystemStatus;
        }

        /// <summary>
        /// The enable byte goes in payload byte 1; GetControl_3_3V reads it back from R2.
        /// </summary>
        public override bool Control_3_3V(byte enable_3_3V)
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandSet3p3v, enable_3_3V, 0x00, 0x00, 0x00, 0x00, CommandSystemFE);
                log(register, "Control 3.3V");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandSet3p3v;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Sets the first ADC0838 selector byte. GetVCCADCValue, GetVHHADCValue and GetVPPADCValue
        /// write these selectors before each GetADC0383Value012 read.
        /// </summary>
        public override bool SetADC0838channel0(byte ADC)
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandSetAdc0838Channel0, ADC, 0x00, 0x00, 0x00, 0x00, CommandSystemFE);
                log(register, "Set ADC0838 0 channel");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandSetAdc0838Channel0;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Second ADC0838 selector byte, used only by GetVCCADCValue.
        /// </summary>
        public override bool SetADC0838channel1(byte ADC)
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandSetAdc0838Channel1, ADC, 0x00, 0x00, 0x00, 0x00, CommandSystemFE);
                log(register, "Set ADC0838 1 channel");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandSetAdc0838Channel1;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Third ADC0838 selector byte, stepped by GetVHHADCValue and set by GetVPPADCValue.
        /// </summary>
        public override bool SetADC0838channel2(byte ADC)
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandSetAdc0838Channel2, ADC, 0x00, 0x00, 0x00, 0x00, CommandSystemFE);
                log(register, "Set ADC0838 2 channel");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandSetAdc0838Channel2;
            }
            return SystemStatus;
        }

        /// <summary>
        /// The set byte is passed through unchanged in payload byte 1.
        /// </summary>
        public override bool SetVCCS(byte nVCCSet)
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandSetVccs, nVCCSet, 0x00, 0x00, 0x00, 0x00, CommandSystemFE);
                log(register, "Set VCCS");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandSetVccs;
            }
            return SystemStatus;
        }

        /// <summary>
        /// The VHH setters call this with 0 or 1 when their computed level changes; the byte goes
        /// out in payload byte 1.
        /// </summary>
        public override bool SetVHHS(byte nVHHSet)
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandSetVhhs, nVHHSet, 0x00, 0x00, 0x00, 0x00, CommandSystemFE);
                log(register, "Set VHHS");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandSetVhhs;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Called by SetVPP with 0 or 1 when its computed level changes.
        /// </summary>
        public override bool SetVPPS(byte nVPPSet)
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandSetVpps, nVPPSet, 0x00, 0x00, 0x00, 0x00, CommandSystemFE);
                log(register, "Set VPPS");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandSetVpps;
            }
            return SystemStatus;
        }

        #endregion

        #region GettingPatterns

        /// <summary>
        /// writeDmaCommand sends this after loading the first SDRAM batch and before issuing the
        /// DMA command.
        /// </summary>
        public override bool EnableSRAMToFIFO()
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandEnableSramToFifo, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFE);
                log(register, "Enable SRAM To FIFO");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandEnableSramToFifo;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Polled by writeDmaCommand when the LCU and the buffer both report busy; the raw R2 byte
        /// is compared with IsReady there.
        /// </summary>
        public override bool CheckBuffer(out byte Status)
        {
            Status = 0;

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandCheckBuffer, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFE);
                log(register, "Check Buffer");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandCheckBuffer;

                    if (SystemStatus)
                        Status = register[R2];
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// Fallback poll for both readDmaCommand methods when WaitRamReady reports busy; the raw R2
        /// byte is compared with IsReady.
        /// </summary>
        public override bool CheckRAM(out byte Status)
        {
            Status = 0x00;

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandCheckRam, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFE);
                log(register, "Check RAM");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandCheckRam;

                    if (SystemStatus)
                        Status = register[R2];
                }
            }
            return SystemStatus;
        }


        /// <summary>
        /// One raw result byte from R2, 0 on failure.
        /// </summary>
        public override bool GetADCResult(out byte Result)
        {
            Result = 0x00;

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandGetAdcResult, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFE);
                log(register, "Get ADC Result");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandGetAdcResult;

                    if (SystemStatus)
                        Result = register[R2];
                }
            }
            return SystemStatus;
        }


        /// <summary>
        /// Two 12-bit readings in one value: the low half is R2 plus the low four bits of R3, the
        /// high half R4 plus the low four bits of R5. R2 = 0xFF, R3 = 0xF3, R4 = 0x10, R5 = 0x02
        /// gives 0x021003FF.
        /// </summary>
        public override bool GetADC0andADC1Value(out UInt32 Result)
        {
            Result = 0x00000000;

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandGetAdc0And1Value, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFE);
                log(register, "Get ADC0 and ADC1 Value");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandGetAdc0And1Value;

                    if (SystemStatus)
                    {
                        Result = (UInt32)(register[R2] | ((register[R3] & 0x0F) << 8) | (register[R4] << 16) | ((register[R5] & 0x0F) << 24));
                    }
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// Reads the four channel pairs and spreads them over ADCCount slots: slot i takes channel
        /// i % 4, from the low 16 bits when i &lt; 4 and from the high 16 bits otherwise. With
        /// ADCCount 8, slot 1 is channel 1 low and slot 5 channel 1 high. All slots stay 0 if
        /// SystemStatus is false at the end.
        /// </summary>
        public override UInt16[] GetAllADCValue()
        {
            var oADCValue = new UInt16[ADCCount];
            var Adc8 = new UInt32[4];

            for (var i = 0; i < Adc8.Length; i++)
            {
                // Once a selector fails, SystemStatus turns false, so the remaining selectors and
                // every later read are skipped.
                if (SystemStatus)
                {
                    switch (i)
                    {
                        case 0:
                            SetADCChannel0andClearResult();
                            SetADCChannel0andClearResult();
                            break;
                        case 1:
                            SetADCChannel1andClearResult();
                            SetADCChannel1andClearResult();
                            break;
                        case 2:
                            SetADCChannel2andClearResult();
                            SetADCChannel2andClearResult();
                            break;
                        case 3:
                            SetADCChannel3andClearResult();
                            SetADCChannel3andClearResult();
                            break;
                        default:
                            break;
                    }
                }

                // Runs even when the selectors were skipped, but GetADC0andADC1Value checks
                // SystemStatus itself and then leaves the entry at 0.
                GetADC0andADC1Value(out Adc8[i]);
            }

            if (SystemStatus)
            {
                // For any i of 8 or more the i / 4 == 0 test is still false, so such slots repeat
                // the high halves.
                for (var i = 0; i < ADCCount; i++)
                {
                    oADCValue[i] = 0;
                    switch (i % 4)
                    {
                        case 0:
                            oADCValue[i] = (i / 4 == 0) ? ((UInt16)Adc8[0]) : ((UInt16)(Adc8[0] >> 16));
                            break;
                        case 1:
                            oADCValue[i] = (i / 4 == 0) ? ((UInt16)Adc8[1]) : ((UInt16)(Adc8[1] >> 16));
                            break;
                        case 2:
                            oADCValue[i] = (i / 4 == 0) ? ((UInt16)Adc8[2]) : ((UInt16)(Adc8[2] >> 16));
                            break;
                        case 3:
                            oADCValue[i] = (i / 4 == 0) ? ((UInt16)Adc8[3]) : ((UInt16)(Adc8[3] >> 16));
                            break;

                    }
                }
            }
            return oADCValue;
        }

        /// <summary>
        /// Two reads with different ADC0838 selector settings, 0 and 0, then 5 and 1. Byte 0 and
        /// byte 1 of each result fill two slots, so every slot holds only 8 bits even though the
        /// array is UInt16.
        /// </summary>
        public override UInt16[] GetVCCADCValue()
        {
            var oADCValue = new UInt16[4];

            if (SystemStatus)
            {
                SetADC0838channel0(0);
                SetADC0838channel1(0);
                uint Result;
                GetADC0383Value012(out Result);

                SetADC0838channel0(5);
                SetADC0838channel1(1);
                uint Result1;
                GetADC0383Value012(out Result1);

                if (SystemStatus)
                {
                    oADCValue[0] = (byte)Result;
                    oADCValue[1] = (byte)(Result >> 8);
                    oADCValue[2] = (byte)Result1;
                    oADCValue[3] = (byte)(Result1 >> 8);
                }
            }
            return oADCValue;
        }

        /// <summary>
        /// Sets selector 0 to 2, then steps selector 2 through 0, 1 and 2, reading after each step.
        /// Slot 0 is byte 0 of the first read; slots 1 to 3 are byte 2 of the second, first and
        /// third reads, in that order.
        /// </summary>
        public override UInt16[] GetVHHADCValue()
        {
            var oADCValue = new UInt16[4];

            if (SystemStatus)
            {
                SetADC0838channel0(2);
                SetADC0838channel2(0);
                uint Result;
                GetADC0383Value012(out Result);

                SetADC0838channel2(1);
                uint Result1;
                GetADC0383Value012(out Result1);

                SetADC0838channel2(2);
                uint Result2;
                GetADC0383Value012(out Result2);

                if (SystemStatus)
                {
                    oADCValue[0] = (byte)Result;
                    oADCValue[1] = (byte)(Result1 >> 16);
                    oADCValue[2] = (byte)(Result >> 16);
                    oADCValue[3] = (byte)(Result2 >> 16);
                }
            }
            return oADCValue;
        }

        /// <summary>
        /// Sets selectors 0 and 2 both to 4 and reads once; slot 0 gets byte 0 and slot 1 byte 2 of
        /// that result.
        /// </summary>
        public override UInt16[] GetVPPADCValue()
        {
            var oADCValue = new UInt16[2];

            if (SystemStatus)
            {
                SetADC0838channel0(4);
                SetADC0838channel2(4);
                uint Result;
                GetADC0383Value012(out Result);

                if (SystemStatus)
                {
                    oADCValue[0] = (byte)Result;
                    oADCValue[1] = (byte)(Result >> 16);

                }
            }
            return oADCValue;
        }

        
        /// <summary>
        /// Three bytes packed low first: R2 in bits 0 to 7, R3 in 8 to 15, R4 in 16 to 23. The ADC
        /// helpers above pick single bytes back out of this value.
        /// </summary>
        public override bool GetADC0383Value012(out UInt32 Result)
        {
            Result = 0x00000000;

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandGetAdc0383Channel012Value, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFE);
                log(register, "Get ADC0383 channel Value ");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandGetAdc0383Channel012Value;

                    if (SystemStatus)
                    {
                        Result = (UInt32)(register[R2] | (register[R3] << 8)
                            | (register[R4] << 16));
                    }
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// Polled as a fallback by the PIO and DMA wait loops when the wait-ready reply says busy;
        /// the raw R2 byte replaces their status and is compared with IsReady and IsBusy.
        /// </summary>
        public override bool CheckLCUBusy(out byte Status)
        {
            Status = 0x00;

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandCheckLcuBusy, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFE);
                log(register, "Check LCU Busy");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandCheckLcuBusy;

                    if (SystemStatus)
                        Status = register[R2];
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// Reads back the enable byte from R2. Its log entries carry the label "Get Maximun Of
        /// DUT", the same as GetMaximunOfDut, so the two look alike in the site log.
        /// </summary>
        public override bool GetControl_3_3V(out byte enable)
        {
            enable = 0x00;

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandGet3p3v, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFE);
                log(register, "Get Maximun Of DUT");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandGet3p3v;

                    if (SystemStatus)
                        enable = register[R2];
                }
            }
            return SystemStatus;
        }


        /// <summary>
        /// Every loopLCU, dutStatusToLCUStatus and GetDUTResult call goes through here, costing one
        /// extra exchange each time. A failed read leaves 0, which dutStatusToLCUStatus treats like
        /// any count other than 4 or 8.
        /// </summary>
        public override bool GetMaximunOfDut(out byte MaxDut)
        {
            MaxDut = 0x00;

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandGetMaximunOfDut, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFE);
                log(register, "Get Maximun Of DUT");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandGetMaximunOfDut;

                    if (SystemStatus)
                        MaxDut = register[R2];
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// The green masks come back from R4 and R5, the slots FlickerLED wrote them to; R2 and R3
        /// are not read.
        /// </summary>
        public override bool GetFlickerTopLedStatus(out UInt32 GreenLed)
        {
            GreenLed = 0x00000000;

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandGetFlickerTopLedStatus, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFE);
                log(register, "Get Flicker TOP LED Status");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandGetFlickerTopLedStatus;

                    if (SystemStatus)
                        GreenLed = register[R4] | ((uint)register[R5] << 8);
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// One status byte from R2, 0 on failure.
        /// </summary>
        public override bool GetGNDStatus(out byte Status)
        {
            Status = 0x00;

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandGetGndStatus, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFE);
                log(register, "Get GND Status");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandGetGndStatus;

                    if (SystemStatus)
                        Status = register[R2];
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// Bits 0 to 15 hold the low limit code and bits 16 to 31 the high limit code, in the
        /// layout SetLimit wrote.
        /// </summary>
        public override bool GetLimit(out UInt32 LimitValue)
        {
            LimitValue = 0x00000000;

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandGetLimit, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFE);
                log(register, "Get Limit");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandGetLimit;

                    if (SystemStatus)
                        LimitValue = (UInt32)(register[R2] | (register[R3] << 8) |
                            (register[R4] << 16) | (register[R5] << 24));
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// Red from R2/R3 and green from R4/R5, each low byte first, matching the argument order of
        /// ControlLED.
        /// </summary>
        public override bool GetTopLedStatus(out UInt32 RedLed, out UInt32 GreenLed)
        {
            RedLed = 0x00000000;
            GreenLed = 0x00000000;

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandGetTopLedStatus, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFE);
                log(register, "Get TOP LED Status");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandGetTopLedStatus;

                    if (SystemStatus)
                    {
                        RedLed = register[R2] | ((uint)register[R3] << 8);
                        GreenLed = register[R4] | ((uint)register[R5] << 8);
                    }
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// Returns the one-byte code in R2, on the same 7.5 V scale SetVCC1 writes.
        /// </summary>
        public override bool GetVCC1Value(out UInt32 Value)
        {
            Value = 0x00000000;


            if (SystemStatus)
            {
                var register = GetCommandTable(CommandGetVcc1Value, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFE);
                log(register, "Get VCC1 Value");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandGetVcc1Value;

                    if (SystemStatus)
                        Value = register[R2];
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// One-byte code from R2 on the 5 V scale of SetTVIO.
        /// </summary>
        public override bool GetTVIOValue(out UInt32 Value)
        {
            Value = 0x00000000;

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandGetTvioValue, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFE);
                log(register, "Get TVIO Value");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandGetTvioValue;

                    if (SystemStatus)
                        Value = register[R2];
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// One-byte code from R2; SetVHH1 and SetVHH2 compare it directly with their edge code of
        /// 163.
        /// </summary>
        public override bool GetVHH1Value(out UInt32 Value)
        {
            Value = 0x00000000;

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandGetVhh1Value, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFE);
                log(register, "Get VHH1 Value");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandGetVhh1Value;

                    if (SystemStatus)
                        Value = register[R2];
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// One-byte code from R2; SetVPP compares it with its edge code to find the current level.
        /// </summary>
        public override bool GetVPPValue(out UInt32 Value)
        {
            Value = 0x00000000;

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandGetVppValue, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFE);
                log(register, "Get VPP Value");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandGetVppValue;

                    if (SystemStatus)
                        Value = register[R2];
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// One-byte code from R2 on the 5 V scale of SetFVIO.
        /// </summary>
        public override bool GetFVIOValue(out UInt32 Value)
        {
            Value = 0x00000000;

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandGetFvioValue, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFE);
                log(register, "Get FVIO Value");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandGetFvioValue;

                    if (SystemStatus)
                        Value = register[R2];
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// One-byte code from R2 on the 7.5 V scale of SetVCC2.
        /// </summary>
        public override bool GetVCC2Value(out UInt32 Value)
        {
            Value = 0x00000000;

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandGetVcc2Value, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFE);
                log(register, "Get VCC2 Value");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandGetVcc2Value;

                    if (SystemStatus)
                        Value = register[R2];
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// One-byte code from R2, read by both VHH setters before they change either channel.
        /// </summary>
        public override bool GetVHH2Value(out UInt32 Value)
        {
            Value = 0x00000000;

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandGetVhh2Value, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFE);
                log(register, "Get VHH2 Value");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandGetVhh2Value;

                    if (SystemStatus)
                        Value = register[R2];
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// Unlike the other voltage readers this returns 16 bits, R2 low and R3 high.
        /// </summary>
        public override bool GetVIOValue(out UInt32 Value)
        {
            Value = 0x00000000;

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandGetVioValue, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFE);
                log(register, "Get VIO Value");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandGetVioValue;

                    if (SystemStatus)
                        Value = (UInt32)(register[R2] | (register[R3] << 8));
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// One status byte from R2, 0 on failure.
        /// </summary>
        public override bool GetADCChannelStatus(out byte Status)
        {
            Status = 0x00;

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandGetAdcChannelStatus, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFE);
                log(register, "Get ADC Channel Status");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandGetAdcChannelStatus;

                    if (SystemStatus)
                        Status = register[R2];
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// One status byte from R2, 0 on failure.
        /// </summary>
        public override bool GetSystemLedStatus(out byte Status)
        {
            Status = 0x00;

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandGetSystemLedStatus, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFE);
                log(register, "Get System LED Status");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandGetSystemLedStatus;

                    if (SystemStatus)
                        Status = register[R2];
                }
            }
            return SystemStatus;
        }
       
        #endregion

        #region BISTLCU
        /// <summary>
        /// Writes a 16-bit value to a 16-bit register address on the currently selected LCUs: value
        /// in payload bytes 1 and 2, address in 3 and 4, each low byte first on a little-endian
        /// host. GetRegister(UInt16) reads from the same address slots.
        /// </summary>
        public override bool SetRegister(UInt16 RegisterAddress, UInt16 Value)
        {
            if (SystemStatus)
            {
                var registerAddress = BitConverter.GetBytes(RegisterAddress);
                var value = BitConverter.GetBytes(Value);

                var register = GetCommandTable(CommandLcuWrite, value[0], value[1], registerAddress[0], registerAddress[1], 0x00, CommandWRLcu);
                log(register, "Set Register");
                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandLcuWrite;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Raw form: r1 is the code and r2 to r5 the payload, always in the LCU write group, and
        /// the echo is compared with r1.
        /// </summary>
        public override bool SetRegister(byte r1, byte r2, byte r3, byte r4, byte r5)
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(r1, r2, r3, r4, r5, 0x00, CommandWRLcu);
                log(register, "Set Register for 5 Register");
                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == r1;
            }
            return SystemStatus;
        }


        /// <summary>
        /// Mode travels in payload byte 1 to the currently selected LCUs.
        /// </summary>
        public override bool SelectMode(byte Mode)
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandSelectMode, Mode, 0x00, 0x00, 0x00, 0x00, CommandWRLcu);
                log(register, "Select Mode");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandSelectMode;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Formats a DUT mask for a log line. Up to 255 it gives the value, an 8-digit binary form
        /// and the 1-based numbers of the set bits: 5 gives "DUTSelect_INT= 5, 00000101, DUT[1],
        /// DUT[3], ". Above 255 it stops after the unpadded binary form.
        /// </summary>
        private static string convert_dut_int_tostring(UInt32 DUTSelect_INT)
        {
            UInt32 INT_TMP2;
            UInt32 INT_TMP1 = 1;
            string STR_RTN = "";


            string STRING_TMP2 = "DUTSelect_INT= " + DUTSelect_INT.ToString() + ", ";
            if (DUTSelect_INT > 255)
            {
                STR_RTN = Convert.ToString(DUTSelect_INT, 2) + ", ";
                STRING_TMP2 = STRING_TMP2 + STR_RTN;
            }
            else
            {
                STR_RTN = Convert.ToString(DUTSelect_INT, 2).PadLeft(8, '0') + ", ";
                STRING_TMP2 = STRING_TMP2 + STR_RTN;
                for (int i = 0; i <= 7; i++)
                {
                    INT_TMP2 = DUTSelect_INT & INT_TMP1;
                    if (INT_TMP2 != 0)
                    {
                        STRING_TMP2 = STRING_TMP2 + "DUT[" + (i + 1).ToString() + "], ";
                    }
                    INT_TMP1 = INT_TMP1 << 1;
                }
            }
            return STRING_TMP2;
        }

        /// <summary>
        /// Sends one LCU's DUT byte to the currently selected LCU; loopLCU works out what that byte
        /// is for each LCU.
        /// </summary>
        public override bool SelectDUT_Single(byte DUT)
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandSelectDut, DUT, 0x00, 0x00, 0x00, 0x00, CommandWRLcu);
                log(register, "Select DUT");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandSelectDut;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Cuts the mask to 16 bits and fans it out through loopLCU, which handles the 4-, 8- and
        /// 16-DUT layouts; loopLCU's own result decides the return value.
        /// </summary>
        public override bool SelectDUT(uint DUTSelect)
        {
            if (SystemStatus)
                if (!loopLCU(SelectDUT_Single, (ushort)DUTSelect)) return false;

            return SystemStatus;
        }


        /// <summary>
        /// An Enable of 1 is logged as enable and any other value as disable, but the byte is sent
        /// exactly as given.
        /// </summary>
        public override bool EnableVHH1_Single(byte Enable)
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandEnableVhh1, Enable, 0x00, 0x00, 0x00, 0x00, CommandWRLcu);
                if (Enable == 1)
                    log(register, "Enable VHH1");
                else
                    log(register, "Disable VHH1");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandEnableVhh1;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Hands the whole 16-bit mask to loopLCU, which tests bits 0 to 7, one per LCU, and sends
        /// 1 or 0 to each. loopLCU's return is not used; a failure shows up only through
        /// SystemStatus.
        /// </summary>
        public override bool EnableVHH1(UInt16 Enable)
        {
            if (SystemStatus)
            {
                var tmp = (byte)Enable;
                loopLCU(EnableVHH1_Single, Enable);
            }
            return SystemStatus;
        }

        /// <summary>
        /// Same logging and sending pattern as EnableVHH1_Single, with the VHH2 code.
        /// </summary>
        public override bool EnableVHH2_Single(byte Enable)
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandEnableVhh2, Enable, 0x00, 0x00, 0x00, 0x00, CommandWRLcu);
                if (Enable == 1)
                    log(register, "Enable VHH2");
                else
                    log(register, "Disable VHH2");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandEnableVhh2;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Cuts the mask to its low byte first; loopLCU only tests bits 0 to 7 for this function,
        /// so the result is the same as passing it whole.
        /// </summary>
        public override bool EnableVHH2(UInt16 Enable)
        {
            if (SystemStatus)
            {
                var tmp = (byte)Enable;
                loopLCU(EnableVHH2_Single, tmp);
            }
            return SystemStatus;
        }


        /// <summary>
        /// Four mask bytes in payload bytes 1 to 4 for the first 32 IO lines; SetHZ2 carries the
        /// next 32.
        /// </summary>
        public override bool SetHZ1(byte IO8to1, byte IO16to9, byte IO24to17, byte IO32to25)
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandSetHz1, IO8to1, IO16to9, IO24to17, IO32to25, 0x00, CommandWRLcu);
                log(register, "SetHZ1");
                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandSetHz1;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Second bank of four HZ mask bytes, same layout as SetHZ1.
        /// </summary>
        public override bool SetHZ2(byte IO40to33, byte IO48to41, byte IO56to49, byte IO64to57)
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandSetHz2, IO40to33, IO48to41, IO56to49, IO64to57, 0x00, CommandWRLcu);
                log(register, "SetHZ2");
                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandSetHz2;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Same logging and sending pattern as EnableVHH1_Single, with the VCC1 code.
        /// </summary>
        public override bool EnableVCC1_Single(byte Enable)
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandEnableVcc1, Enable, 0x00, 0x00, 0x00, 0x00, CommandWRLcu);
                if (Enable == 1)
                    log(register, "Enable VCC1");
                else
                    log(register, "Disable VCC1");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandEnableVcc1;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Low byte of the mask is fanned out through loopLCU, one bit per LCU.
        /// </summary>
        public override bool EnableVCC1(UInt16 Enable)
        {
            if (SystemStatus)
            {
                var tmp = (byte)Enable;
                loopLCU(EnableVCC1_Single, tmp);
            }
            return SystemStatus;
        }

        /// <summary>
        /// Same logging and sending pattern as EnableVHH1_Single, with the VCC2 code.
        /// </summary>
        public override bool EnableVCC2_Single(byte Enable)
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandEnableVcc2, Enable, 0x00, 0x00, 0x00, 0x00, CommandWRLcu);
                if (Enable == 1)
                    log(register, "Enable VCC2");
                else
                    log(register, "Disable VCC2");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandEnableVcc2;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Low byte of the mask is fanned out through loopLCU, one bit per LCU.
        /// </summary>
        public override bool EnableVCC2(UInt16 Enable)
        {
            if (SystemStatus)
            {
                var tmp = (byte)Enable;
                loopLCU(EnableVCC2_Single, tmp);
            }
            return SystemStatus;
        }

        /// <summary>
        /// Only commands in the PIO write range are sent, between startTimer and stopTimer; any
        /// other command is dropped and the current SystemStatus returned. This overload does not
        /// wait for the LCU to finish, unlike the overloads that take a timeout.
        /// </summary>
        public override bool DoCommand(UInt16 command)
        {
            if (SystemStatus)
            {
                if (command >= CommandWritePioStart && command <= CommandWritePioEnd)
                {
                    startTimer(command);
                    SystemStatus = SetDoCommand(command, 0x0000, LcuBoth);
                    stopTimer();
                }
            }
            return SystemStatus;
        }



        /// <summary>
        /// Same as DoCommand(command) with subCommand passed in payload bytes 1 and 2 of the
        /// do-command packet.
        /// </summary>
        public override bool DoCommand(UInt16 command, UInt16 subCommand)
        {
            if (SystemStatus)
            {
                if (command >= CommandWritePioStart && command <= CommandWritePioEnd)
                {
                    startTimer(command);
                    SystemStatus = SetDoCommand(command, subCommand, LcuBoth);
                    stopTimer();
                }

                return SystemStatus;
            }
            return SystemStatus;
        }

        /// <summary>
        /// A timeout of 0 means DefaultTimeout. The command's range picks the path: PIO writes are
        /// sent and waited on, DMA reads pull getBufferLength bytes from LCU LcuDic[1] into the
        /// current buffer, and DMA writes push getDataLength bytes out of it. Commands outside all
        /// three ranges only start and stop the timer.
        /// </summary>
        public override bool DoCommand(UInt16 command, int timeout)
        {
            if (SystemStatus)
            {
                timeout = (timeout == 0) ? DefaultTimeout : timeout;
                startTimer(timeout, command);

                if (command >= CommandWritePioStart && command <= CommandWritePioEnd)
                {
                    writePIOCommandWithCheckBusy(command, 0x00);
                }
                else if (command >= CommandReadDmaStart && command <= CommandReadDmaEnd)
                {
                    // Without a registered buffer there is nowhere to put the data, so the read is
                    // refused by clearing SystemStatus.
                    if (UserDataManager.containsBuffer(CurrentBufferName))
                    {
                        var buffer = UserDataManager.getBufferLength(CurrentBufferName);

                        if (SystemStatus)
                            readDmaCommand32(command, 0x00, LcuDic[1], buffer);
                    }
                    else
                        SystemStatus = false;
                }
                else if (command >= CommandWriteDmaStart && command <= CommandWriteDmaEnd)
                {
                    // An empty buffer fails the call. In this overload a missing buffer skips the
                    // write and leaves SystemStatus as it was.
                    if (UserDataManager.containsBuffer(CurrentBufferName))
                    {
                        var buffer = UserDataManager.getDataLength(CurrentBufferName);

                        if (buffer == 0)
                            SystemStatus = false;
                        else
                            writeDmaCommand(command, 0x00, buffer);
                    }
                }

                stopTimer();

                return SystemStatus;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Same dispatch as DoCommand(command, timeout), with subCommand passed through; here a
        /// missing buffer on the DMA write path also clears SystemStatus.
        /// </summary>
        public override bool DoCommand(UInt16 command, UInt16 subCommand, int timeout)
        {
            if (SystemStatus)
            {
                timeout = (timeout == 0) ? DefaultTimeout : timeout;
                startTimer(timeout, command);

                if (command >= CommandWritePioStart && command <= CommandWritePioEnd)
                {
                    writePIOCommandWithCheckBusy(command, subCommand);
                }
                else if (command >= CommandReadDmaStart && command <= CommandReadDmaEnd)
                {
                    var buffer = UserDataManager.getBufferLength(CurrentBufferName);
                    if (SystemStatus)
                        readDmaCommand32(command, subCommand, LcuDic[1], buffer);

                }
                else if (command >= CommandWriteDmaStart && command <= CommandWriteDmaEnd)
                {
                    if (UserDataManager.containsBuffer(CurrentBufferName))
                    {
                        var buffer = UserDataManager.getDataLength(CurrentBufferName);

                        if (buffer == 0)
                            SystemStatus = false;
                        else
                            writeDmaCommand(command, subCommand, buffer);
                    }
                    else
                        SystemStatus = false;
                }

                stopTimer();

                return SystemStatus;
            }
            return SystemStatus;
        }

        /// <summary>
        /// With UsingSingleSocketPack set, LCU 1 is selected first and that result becomes
        /// SystemStatus. The 16-bit subCommand goes in payload bytes 1 and 2 and the command in 3
        /// and 4, low bytes first on a little-endian host.
        /// </summary>
        public override bool SetDoCommand(UInt16 command, UInt16 subCommand, byte SelectLcu)
        {
            if (RunTimeInfo.CONDITION_FLAGS.UsingSingleSocketPack)
                SystemStatus = SelectLCU(1);

            if (SystemStatus)
            {
                var commandByteArray = BitConverter.GetBytes(command);
                var subCommandArray = BitConverter.GetBytes(subCommand);

                var register = GetCommandTable(CommandDoCommand, subCommandArray[0], subCommandArray[1], commandByteArray[0], commandByteArray[1], 0x00, CommandWRLcu);
                log(register, "Set Do Command");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandDoCommand;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Four TTL mask bytes for the first 32 IO lines in payload bytes 1 to 4; SetTTL2 carries
        /// the next 32.
        /// </summary>
        public override bool SetTTL1(byte IO8to1, byte IO16to9, byte IO24to17, byte IO32to25)
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandSetTtl1, IO8to1, IO16to9, IO24to17, IO32to25, 0x00, CommandWRLcu);
                log(register, "Set TTL1");


                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandSetTtl1;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Second bank of four TTL mask bytes, same layout as SetTTL1.
        /// </summary>
        public override bool SetTTL2(byte IO40to33, byte IO48to41, byte IO56to49, byte IO64to57)
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandSetTtl2, IO40to33, IO48to41, IO56to49, IO64to57, 0x00, CommandWRLcu);
                log(register, "Set TTL2");


                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandSetTtl2;
            }
            return SystemStatus;
        }

        /// <summary>
        /// No payload; sent to whatever LCUs are currently selected.
        /// </summary>
        public override bool ResetNiosII()
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandResetNiosII, 0x00, 0x00, 0x00, 0x00, 0x00, CommandWRLcu);
                log(register, "Reset NiosII");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandResetNiosII;
            }
            return SystemStatus;
        }

        /// <summary>
        /// No payload; sent to whatever LCUs are currently selected, only the echo is checked.
        /// </summary>
        public override bool InitialNiosII()
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandInitialNiosII, 0x00, 0x00, 0x00, 0x00, 0x00, CommandWRLcu);
                log(register, "Initial NiosII");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandInitialNiosII;
            }
            return SystemStatus;
        }

        /// <summary>
        /// value1 and value2 fill payload bytes 1 and 2.
        /// </summary>
        public override bool SetBusTransceiverDir(byte value1, byte value2)
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandBusTransceiverDir, value1, value2, 0x00, 0x00, 0x00, CommandWRLcu);
                log(register, "Set Bus Transceiver Dir");
                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandBusTransceiverDir;
            }
            return SystemStatus;
        }

        /// <summary>
        /// The single byte goes in payload byte 1.
        /// </summary>
        public override bool SetBusTransceivernOE(byte value)
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandBusTransceivernOE, value, 0x00, 0x00, 0x00, 0x00, CommandWRLcu);
                log(register, "Set Bus Transceiver nOE");
                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandBusTransceivernOE;
            }
            return SystemStatus;
        }
        #endregion

        #region Sub Functions
        /// <summary>
        /// Sends the command, then polls until the LCU reports ready, SystemStatus drops or
        /// IsTimeout turns true. Each round first asks the FX3 to wait, then, if that still says
        /// busy, asks CheckLCUBusy, whose raw reply replaces status.
        /// </summary>
        private bool writePIOCommandWithCheckBusy(ushort command, UInt16 subCommand)
        {
            var isBusy = false;
            SystemStatus = SetDoCommand(command, subCommand, LcuBoth);

            while (SystemStatus && !IsTimeout)
            {
                byte status;
                // A timeout of 1 makes WaitLcuReady send a device wait of 500 while the host side
                // waits at least _timeoutValue.
                WaitLcuReady(out status, 1);

                if (SystemStatus && !IsTimeout && status == IsBusy)
                    isBusy = CheckLCUBusy(out status);

                if (!SystemStatus)
                    break;

                // Any status other than IsReady keeps the loop going until the timeout or a
                // failure ends it.
                if (status == IsReady)
                    break;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Streams the current user buffer to the LCUs through the SDRAM window in chunks of at
        /// most BufferSize64KB bytes. Data that fits the window goes in one batch followed by a
        /// single DMA command; larger data is loaded batch by batch, each batch rewritten from word
        /// address 0 once the hardware reports the buffer free, until the LCU reports ready.
        /// </summary>
        private bool writeDmaCommand(ushort command, UInt16 subCommand, ulong DataLen)
        {
            ulong WriteAddress = 0x00000000;
            ulong TransmittedLen = 0x00000000;

            int Index = 0;
            var isSuccess = false;

            var bEnableDataIntegrity = false;

            // The reset result is not checked here, but a failure clears SystemStatus, so the
            // chunk loop stops after its first WriteBuffer is skipped.
            isSuccess = ResetSystemFPGA();

            // The first batch is capped at one SDRAM window: data of 100000 bytes fills a larger
            // window only partly and goes in whole.
            var MaxGate = ((DataLen <= SDRAMBufferSize) ? DataLen : SDRAMBufferSize);

            while (TransmittedLen < MaxGate && !IsTimeout)
            {
                // size only advances the counters; the bytes written are whatever getChunk returns
                // for Index. The address passed on is TransmittedLen / 4, a word address, so the
                // second chunk lands at word BufferSize64KB / 4.
                var size = ((MaxGate - TransmittedLen) >= BufferSize64KB) ? BufferSize64KB : (MaxGate - TransmittedLen);
                var writeBuffer = UserDataManager.getChunk(CurrentBufferName, Index);
                isSuccess = WriteBuffer(TransmittedLen / 4, writeBuffer);
                if (!SystemStatus)
                    break;

                TransmittedLen += size;
                Index++;

            }
            // WriteAddress is still 0 at this point, so this always reports 0 %.
            Progress.changeProgress(_usbComm.BankNumber, (int)((double)WriteAddress / (double)DataLen * 100.0));

            // When the data did not fill the window, a zero block of BufferSize64KB bytes is
            // written at word address 1032192 before any command is sent.
            if (TransmittedLen < SDRAMBufferSize)
                isSuccess = WriteBuffer(1032192, new byte[BufferSize64KB]);

            // SRAM-to-FIFO is enabled after the first batch is in place and before any DMA command
            // goes out.
            EnableSRAMToFIFO();

            WriteAddress = TransmittedLen;

            // One batch held everything, so one DMA command and one wait finish the job.
            var isSingleCommand = (DataLen <= SDRAMBufferSize);

            if (isSingleCommand)
            {
                SetDoCommand(command, subCommand, LcuBoth);

                while (SystemStatus && !IsTimeout)
                {
                    byte status;

                    WaitLcuReady(out status, 1);

                    // When waiting is disabled or the FX3 reports busy, CheckLCUBusy supplies the
                    // status instead.
                    if (status == IsBusy)
                        CheckLCUBusy(out status);

                    if (status == IsReady)
                        break;
                }
                // On this path WriteAddress equals the amount loaded, which is all of DataLen, so
                // this reports 100 %.
                Progress.changeProgress(_usbComm.BankNumber, (int)((double)WriteAddress / (double)DataLen * 100.0));

            }
            else
            {
                // The second batch is written from word address 0 again and continues the chunk
                // Index where the first batch stopped.
                TransmittedLen = 0;

                MaxGate = (((DataLen - WriteAddress) <= SDRAMBufferSize) ? (DataLen - WriteAddress) : SDRAMBufferSize);

                while (TransmittedLen < MaxGate && !IsTimeout)
                {
                    var size = ((MaxGate - TransmittedLen) >= BufferSize64KB) ? BufferSize64KB : (MaxGate - TransmittedLen);
                    var writeBuffer = UserDataManager.getChunk(CurrentBufferName, Index);
                    isSuccess = WriteBuffer(TransmittedLen / 4, writeBuffer);
                    if (!SystemStatus)
                        break;

                    TransmittedLen += size;
                    Index++;
                }

                // The DMA command goes out only after the second batch is loaded; a failure here
                // skips the whole feed loop.
                SetDoCommand(command, subCommand, LcuBoth);
                if (SystemStatus)
                {
                    WriteAddress += TransmittedLen;
                    var isFinish = false;
                    ulong MediaProgress = 0;
                    while (!IsTimeout)
                    {
                        // Once the last data has been loaded and the final batch was short, the
                        // zero block is written again on every round until the LCU reports ready.
                        if (WriteAddress >= DataLen && TransmittedLen < SDRAMBufferSize)
                            isSuccess = WriteBuffer(1032192, new byte[BufferSize64KB]);

                        byte lcu;
                        // Quick check before waiting: if the LCU is already ready the transfer is
                        // done.
                        CheckLCUBusy(out lcu);
                        if (lcu == IsReady)
                        {
                            isFinish = true;
                            break;
                        }

                        while (SystemStatus && !IsTimeout)
                        {
                            byte buffer;

                            // Waits for whichever comes first, LCU done or buffer free. With both
                            // busy, CheckLCUBusy gives a second opinion on the LCU, and if it is
                            // still busy a busy buffer is rechecked with CheckBuffer.
                            WaitLcuOrBufferReady(out lcu, out buffer, 1);

                            if (lcu == IsBusy && buffer == IsBusy)
                                CheckLCUBusy(out lcu);

                            if (lcu == IsReady)
                            {
                                Debug.WriteLine(string.Format(WriteAddress.ToString("X") + "Lcu Ready!!", "Bus " + _usbComm.BankNumber));
                                isFinish = true;
                                break;
                            }

                            if (SystemStatus && lcu == IsBusy)
                            {
                                if (buffer == IsBusy)
                                    SystemStatus = CheckBuffer(out buffer);

                                // A free buffer ends the inner wait so the next batch can be
                                // loaded.
                                if (SystemStatus && buffer == IsReady)
                                    break;
                            }
                        }

                        // Progress counts whole SDRAM windows: with data of 2.5 windows, the first
                        // pass through here reports 1 / 2.5 = 40 % and the second 80 %.
                        MediaProgress = MediaProgress + SDRAMBufferSize;
                        if (!isFinish)
                        {
                            // Stops feeding if the loaded amount has run past the data length.
                            if (WriteAddress > DataLen)
                                break;

                            Progress.changeProgress(_usbComm.BankNumber, (int)((double)MediaProgress / (double)DataLen * 100.0));

                            TransmittedLen = 0;

                            // The next batch is what remains, capped at one window; once
                            // everything has been loaded this is 0 and no chunk is written.
                            MaxGate = ((DataLen - WriteAddress) <= SDRAMBufferSize) ? (DataLen - WriteAddress) : SDRAMBufferSize;

                            while (TransmittedLen < MaxGate && !IsTimeout)
                            {
                                var size = ((MaxGate - TransmittedLen) >= BufferSize64KB) ? BufferSize64KB : (MaxGate - TransmittedLen);
                                var writeBuffer = UserDataManager.getChunk(CurrentBufferName, Index);
                                isSuccess = WriteBuffer(TransmittedLen / 4, writeBuffer);
                                if (!SystemStatus)
                                    break;
                                TransmittedLen += size;
                                Index++;
                            }
                            WriteAddress += TransmittedLen;
                            if (!SystemStatus)
                                break;
                        }
                        else //isFinish
                        {
                            break;
                        }
                    }

                    // Reached with isFinish false only when the feed loop ended without seeing the
                    // LCU ready; this waits for it and then sets both progress values to 100.
                    while (SystemStatus && (!isFinish))//wait for finish
                    {
                        byte status;

                        WaitLcuReady(out status, 1);

                        if (status == IsBusy)
                            CheckLCUBusy(out status);

                        if (status == IsReady)
                        {
                            Progress.changeProgress(_usbComm.BankNumber, 100);
                            CurrentItemProgress = 100;
                            break;
                        }
                    }
                }
            }

            return SystemStatus;
        }

        /// <summary>
        /// Same preparation and RAM-ready polling as readDmaCommand32, but every block is stored
        /// whole and ReadLen grows by RAMSize16KB per block, with no trimming of the last one and
        /// no progress report.
        /// </summary>
        private bool readDmaCommand16(ushort command, ushort subCommand, byte selectLcu, ulong totalReadLen)
        {
            ulong ReadLen = 0x00000000;

            ResetSystemFPGA();
            SetMaxiumOfDut();
            SelectDUT(DutStatus);
            SelectLCU(selectLcu);
            SetDoCommand(command, subCommand, selectLcu);

            while (SystemStatus && (ReadLen < totalReadLen) && !IsTimeout)
            {
                byte[] oReadBuffer;

                while (SystemStatus && !IsTimeout)
                {
                    byte status;

                    WaitRamReady(out status, 1);

                    if (status == IsBusy)
                        CheckRAM(out status);

                    if (status == IsReady)
                        break;
                }

                if (!SystemStatus || IsTimeout)
                    break;

                if (ReadRAM(out oReadBuffer))
                {
                    UserDataManager.setData(CurrentBufferName, oReadBuffer);
                    ReadLen = ReadLen + RAMSize16KB;
                }
                else
                    break;
            }

            return SystemStatus;
        }

        private bool readDmaCommand32(ushort command, ushort subCommand, byte selectLcu, ulong totalReadLen)
        {
            ulong ReadLen = 0x00000000;

            // Preparation order: reset the system FPGA, resend the DUT maximum from BankDutCount,
            // reselect DutStatus across the LCUs, select the source LCU, and only then issue the
            // DMA command.
            ResetSystemFPGA();
            SetMaxiumOfDut();
            SelectDUT(DutStatus);
            SelectLCU(selectLcu);
            SetDoCommand(command, subCommand, selectLcu);

            while (SystemStatus && (ReadLen < totalReadLen) && !IsTimeout)
            {
                byte[] oReadBuffer;

                // Waits for a full RAM block: WaitRamReady first, CheckRAM when that reports busy.
                while (SystemStatus && !IsTimeout)
                {
                    byte status;

                    WaitRamReady(out status, 1);

                    if (status == IsBusy)
                        CheckRAM(out status);

                    if (status == IsReady)
                        break;

                }

                // On failure or timeout the loop stops, and whatever has already been stored stays
                // in the user buffer.
                if (!SystemStatus || IsTimeout)
                    break;

                if (ReadRAM(out oReadBuffer))
                {
                    // The last block is trimmed to what is still owed: with RAMSize32KB at 32768
                    // and totalReadLen 80000, two whole blocks (65536 bytes) are stored and then
                    // only 14464 bytes of the third.
                    if ((totalReadLen - ReadLen) < RAMSize32KB)
                    {
                        var rsize = (int)(totalReadLen - ReadLen);
                        byte[] oReadBuffer1 = new byte[rsize];
                        System.Array.Copy(oReadBuffer, oReadBuffer1, oReadBuffer1.Length);
                        UserDataManager.setData(CurrentBufferName, oReadBuffer1);
                        ReadLen = ReadLen + (ulong)rsize;
                    }
                    else
                    {
                        UserDataManager.setData(CurrentBufferName, oReadBuffer);
                        ReadLen = ReadLen + RAMSize32KB;
                    }
                }
                else
                    break;

                // Progress is the fraction read so far; in the example above the calls report 40,
                // 81 and 100.
                var bProgress = (int)((double)ReadLen / (double)totalReadLen * 100.0);
                Progress.changeProgress(_usbComm.BankNumber, bProgress);
            }

            return SystemStatus;
        }

        /// <summary>
        /// Reads a 16-bit register from the selected LCU: address in payload bytes 3 and 4 as
        /// SetRegister writes it, value from R2 (low) and R3 (high). It returns 0 on failure, which
        /// looks like a real zero, so callers must check SystemStatus to tell them apart.
        /// </summary>
        public override uint GetRegister(UInt16 registerAddress)
        {
            uint data = 0;

            if (SystemStatus)
            {
                var addressByteArray = BitConverter.GetBytes(registerAddress);
                var register = GetCommandTable(CommandLcuRead, 0x00, 0x00, addressByteArray[0], addressByteArray[1], 0x00, CommandRDLcu);
                log(register, "Get Register");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandLcuRead;
                    if (SystemStatus)
                        data = (uint)(register[R2] | (register[R3] << 8));
                }
            }
            return data;
        }


        /// <summary>
        /// Reads the register from each LCU that dutStatus maps to, one at a time, into data[i] for
        /// LCU i; slots of unselected LCUs stay 0. Afterwards the whole mapped set is selected
        /// again and that result is AND-ed into SystemStatus.
        /// </summary>
        public override uint[] GetRegister(ushort registerAddress, ushort dutStatus)
        {
            var data = new uint[8];
            var lcuStatus = dutStatusToLCUStatus(dutStatus);
            if (lcuStatus != 0)
            {
                for (var i = 0; i < 8; i++)
                {
                    var status = (byte)(1 << i);
                    if ((lcuStatus & status) == status)
                    {
                        SelectLCU(status);
                        data[i] = GetRegister(registerAddress);
                    }
                }
            }

            SystemStatus &= SelectLCU(lcuStatus);

            return data;
        }

        /// <summary>
        /// Maps a DUT mask to an LCU mask according to the device's DUT maximum. At 8 each DUT bit
        /// is an LCU bit. At 4, DUT bit i becomes LCU bit 2i, so 0b0101 becomes 0x11. Otherwise
        /// each pair of DUT bits becomes one LCU bit, set if either DUT is set: 0x0036 becomes
        /// 0x07.
        /// </summary>
        private byte dutStatusToLCUStatus(ushort dutStatus)
        {
            byte lcuStatus = 0;
            byte maxite_dut;
            GetMaximunOfDut(out maxite_dut);
            if (maxite_dut == 8)
            {
                lcuStatus = (byte)dutStatus;
            } 
            else if (maxite_dut == 4)
            {
                for (var i = 0; i < 4; i++)
                {
                    var lcu = (byte)(dutStatus & 1);
                    if (lcu == 0)
                        lcuStatus |= (byte)(0 << i * 2);
                    else
                        lcuStatus |= (byte)(1 << i * 2);

                    dutStatus >>= 1;
                }
            }
            else
            {
                for (var i = 0; i < 8; i++)
                {
                    var lcu = (byte)(dutStatus & 3);
                    if (lcu == 0)
                        lcuStatus |= (byte)(0 << i);
                    else
                        lcuStatus |= (byte)(1 << i);

                    dutStatus >>= 2;
                }
            }
            return lcuStatus;
        }

        /// <summary>
        /// The selected LCU's result byte from R2, or 0 on failure.
        /// </summary>
        public override uint GetDUTResult_Single()
        {
            uint data = 0;

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandGetDutResult, 0x00, 0x00, 0x00, 0x00, 0x00, CommandRDLcu);
                log(register, "Get DUT Result");

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandGetDutResult;

                    if (SystemStatus)
                    {
                        data = (uint)register[R2];
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// Reads a result from each LCU and packs them. With BankDutCount 8 or more it walks LCUs 0
        /// to 7, otherwise four LCUs. Each result is shifted by 2i when the device maximum is 16,
        /// else by i, and added in. Afterwards the LCU selection derived from dutStatus is
        /// restored.
        /// </summary>
        public override uint GetDUTResult(ushort dutStatus)
        {
            uint data = 0;

            var bankBars = BankDutCount >= 8 ? 8 : 4;
            byte byMaxiteDut;
            GetMaximunOfDut(out byMaxiteDut);

            if (RunTimeInfo.CONDITION_FLAGS.UsingSingleSocketPack)
            {
                // Single-socket mode reads only LCU 1 and skips the packing.
                var nLCUSelect = (byte)1;
                SelectLCU(nLCUSelect);
                data = GetDUTResult_Single();
            }
            else
                for (var i = 0; i < bankBars; i++)
                {
                    // With bankBars 4 the shift i * 8 / 4 doubles the step: i = 0 to 3 select
                    // 0x01, 0x04, 0x10 and 0x40.
                    var nLCUSelect = (byte)(1 << (i * 8 / bankBars));
                    SelectLCU(nLCUSelect);

                    // At 16 DUTs each LCU contributes two bits: LCU results 2 and 1 give 2 + (1 <<
                    // 2) = 6.
                    if (byMaxiteDut == 16)
                        data += GetDUTResult_Single() << (i * 2);
                    else
                        data += GetDUTResult_Single() << i;
                }

            SystemStatus &= SelectLCU(dutStatusToLCUStatus(dutStatus));

            return data;
        }


        /// <summary>
        /// Little-endian 32-bit value from R2 to R5, 0 on failure.
        /// </summary>
        public override bool GetPort1_Single(out uint Result)
        {
            Result = 0x00000000;

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandGetPort1, 0x00, 0x00, 0x00, 0x00, 0x00, CommandRDLcu);
                log(register, "Get Port 1");
                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandGetPort1;

                    if (SystemStatus)
                        Result = (UInt32)(register[R2] | (register[R3] << 8) |
                            (register[R4] << 16) | (register[R5] << 24));
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// Per-LCU read like GetRegister(ushort, ushort), with each read's result AND-ed into
        /// SystemStatus; the last single LCU read stays selected afterwards. When dutStatus maps to
        /// no LCU, SelectLCU(0) is sent instead.
        /// </summary>
        public override bool GetPort1(ushort dutStatus, out uint[] Results)
        {
            Results = new uint[8];

            var nLCUSelect = dutStatusToLCUStatus(dutStatus);
            if (nLCUSelect != 0)
            {

                for (var i = 0; i < 8; i++)
                {
                    var status = (byte)(1 << i);
                    if ((nLCUSelect & status) == status)
                    {
                        SelectLCU(status);
                        SystemStatus &= GetPort1_Single(out Results[i]);
                    }
                }
            }
            else
                SystemStatus &= SelectLCU(nLCUSelect);

            return SystemStatus;
        }

        /// <summary>
        /// Little-endian 32-bit value from R2 to R5, 0 on failure.
        /// </summary>
        public override bool GetPort2_Single(out uint Result)
        {
            Result = 0x00000000;

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandGetPort2, 0x00, 0x00, 0x00, 0x00, 0x00, CommandRDLcu);
                log(register, "Get Port 2");
                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandGetPort2;

                    if (SystemStatus)
                        Result = (UInt32)(register[R2] | (register[R3] << 8) |
                            (register[R4] << 16) | (register[R5] << 24));
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// Same per-LCU walk as GetPort1, reading port 2.
        /// </summary>
        public override bool GetPort2(ushort dutStatus, out uint[] Results)
        {
            Results = new uint[8];

            var nLCUSelect = dutStatusToLCUStatus(dutStatus);
            if (nLCUSelect != 0)
            {
                for (var i = 0; i < 8; i++)
                {
                    var status = (byte)(1 << i);
                    if ((nLCUSelect & status) == status)
                    {
                        SelectLCU(status);
                        SystemStatus &= GetPort2_Single(out Results[i]);
                    }
                }
            }
            else
                SystemStatus &= SelectLCU(nLCUSelect);

            return SystemStatus;
        }

        /// <summary>
        /// 32-bit ID of the selected LCU, R2 lowest and R5 highest.
        /// </summary>
        public override bool GetLcuID(out uint LcuID)
        {
            LcuID = 0x00000000;

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandGetSelectedLcuID, 0x00, 0x00, 0x00, 0x00, 0x00, CommandRDLcu);

                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandGetSelectedLcuID;

                    if (SystemStatus)
                        LcuID = (UInt32)(register[R2] | (register[R3] << 8) |
                            (register[R4] << 16) | (register[R5] << 24));
                }
            }
            return SystemStatus;
        }


        /// <summary>
        /// Skips the SystemStatus guard like GetProgramMode, so it always sends and its outcome
        /// overwrites the flag.
        /// </summary>
        public override bool GetLcuVersion(out uint LcuVersion)
        {
            LcuVersion = 0x00000000;

            var register = GetCommandTable(CommandGetSelectedLcuVersion, 0x00, 0x00, 0x00, 0x00, 0x00, CommandRDLcu);

            SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);

            if (SystemStatus)
            {
                SystemStatus = register[R1] == CommandGetSelectedLcuVersion;

                if (SystemStatus)
                    LcuVersion = (UInt32)(register[R2] | (register[R3] << 8) |
                           (register[R4] << 16) | (register[R5] << 24));
            }
            return SystemStatus;
        }

        /// <summary>
        /// Sends feature as a bare code in the LCU read group and returns R2 to R5 as one
        /// little-endian 32-bit value, 0 on failure; the echo must match feature.
        /// </summary>
        public override uint GetRegister(byte feature)
        {
            uint result = 0x00000000;

            if (SystemStatus)
            {
                var register = GetCommandTable(feature, 0x00, 0x00, 0x00, 0x00, 0x00, CommandRDLcu);
                log(register, "Get Register for Lcu Command");
                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == feature;

                    if (SystemStatus)
                        result = (UInt32)(register[R2] | (register[R3] << 8) |
                            (register[R4] << 16) | (register[R5] << 24));
                }
            }
            return result;
        }

        /// <summary>
        /// Sends a header and then the payload on endpoint 01, with no reply read. The header
        /// carries WriteAddress as a word address (only its low 24 bits, in R3 to R5),
        /// CommandSetData as the group byte and the payload length as 32 bits in R9 to R12.
        /// </summary>
        public override bool WriteBuffer(ulong WriteAddress, byte[] loadData)
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(0x00, 0x00, (byte)(WriteAddress), (byte)(WriteAddress >> 8), (byte)(WriteAddress >> 16), 0x00, CommandSetData, 0x00,
                    (byte)(loadData.Length), (byte)(loadData.Length >> 8), (byte)(loadData.Length >> 16), (byte)(loadData.Length >> 24));

                // QueueLock keeps header and payload back to back on this connection; the static
                // reader lock lets other banks write at the same time but not while any bank is
                // inside ReadRAM.
                lock (_usbComm.QueueLock)
                {
                    _DMAIoLock.AcquireReaderLock(10000);
                    log(register, "Write Buffer");
                    SystemStatus = _usbComm.WriteEndpoint01(register, _timeoutValue);
                    log(register, "Output");

                    if (SystemStatus)
                    {
                        // The payload is sent only when the header went through.
                        SystemStatus = _usbComm.WriteEndpoint01(loadData, _timeoutValue);
                    }
                    _DMAIoLock.ReleaseReaderLock();
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// Always asks for RAMSize32KB bytes and reads them from endpoint 81 into a freshly
        /// allocated buffer. The header follows WriteBuffer's layout, with CommandGetData, no
        /// address and the fixed length.
        /// </summary>
        public override bool ReadRAM(out byte[] readBuffer)
        {
            readBuffer = new byte[RAMSize32KB];


            var register = GetCommandTable(0x00, 0x00, 0x00, 0x00, 0x00, 0x00, CommandGetData, 0x00,
                (byte)(readBuffer.Length), (byte)(readBuffer.Length >> 8), (byte)(readBuffer.Length >> 16), (byte)(readBuffer.Length >> 24));

            if (SystemStatus)
            {
                lock (_usbComm.QueueLock)
                {
                    // Writer lock: this read runs exclusive of every WriteBuffer and ReadRAM on
                    // every bank.
                    _DMAIoLock.AcquireWriterLock(10000);
                    log(register, "Read Buffer");

                    SystemStatus = _usbComm.WriteEndpoint01(register, _timeoutValue);
                    if (SystemStatus)
                        SystemStatus = _usbComm.ReadEndpoint81(ref readBuffer, _timeoutValue);

                    _DMAIoLock.ReleaseWriterLock();
                }
            }
            return SystemStatus;
        }
        #endregion

        #region FX3 Commands

        /// <summary>
        /// Goes to the FX3 over endpoint 02; a 2-unit Procedure.Sleep follows before the echo is
        /// checked.
        /// </summary>
        public override bool FX3HardResetSystemFPGA()
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandFx3ResetSystemFpga, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFB);
                log(register, "FX3 Hard Reset System FPGA");

                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");
                Procedure.Sleep(2);

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandFx3ResetSystemFpga;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Skips the SystemStatus guard and assigns SystemStatus from ForceHardReset's result, so a
        /// successful reset can bring a failed bank back to a true status. The packet is the same
        /// as FX3HardResetSystemFPGA's.
        /// </summary>
        public override bool ForceDeviceHardReset()
        {
            var register = GetCommandTable(CommandFx3ResetSystemFpga, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFB);
            lock (_usbComm.QueueLock)
            {
                log(register, "Force Device Hard Reset");
                SystemStatus = _usbComm.ForceHardReset(register, 3);
            }
            return SystemStatus;
        }

        /// <summary>
        /// One of a set of FX3 pin commands that carry no payload; each only checks the echo.
        /// </summary>
        public override bool FX3SetSystemFPGAMSEL1Hi()
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandFx3SetSystemFpgaMsel1Hi, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFB);
                log(register, "FX3 Set System FPGA MSEL1 Hi");

                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandFx3SetSystemFpgaMsel1Hi;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Low-level counterpart of FX3SetSystemFPGAMSEL1Hi, same framing.
        /// </summary>
        public override bool FX3SetSystemFPGAMSEL1Lo()
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandFx3SetSystemFpgaMsel1Lo, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFB);
                log(register, "FX3 Set System FPGA MSEL1 Lo");

                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandFx3SetSystemFpgaMsel1Lo;
            }
            return SystemStatus;
        }

        /// <summary>
        /// A 1-unit Procedure.Sleep follows the exchange before the echo is checked.
        /// </summary>
        public override bool FX3ReloadSystemFPGA()
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandFx3ReloadSystemFpga, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFB);
                log(register, "FX3 Reload System FPGA");

                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");
                Procedure.Sleep(1);

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandFx3ReloadSystemFpga;
            }
            return SystemStatus;
        }

        /// <summary>
        /// nCE high; FX3SetFPGAnCEtoLo is the matching low command.
        /// </summary>
        public override bool FX3SetFPGAnCEtoHi()
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandFx3SetFpgaNceHi, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFB);
                log(register, "FX3 Set FPGA nCE Hi");

                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandFx3SetFpgaNceHi;
            }
            return SystemStatus;
        }

        public override bool FX3SetFPGAnCEtoLo()
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandFx3SetFpgaNceLo, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFB);
                log(register, "FX3 Set FPGA nCE Lo");

                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandFx3SetFpgaNceLo;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Speaker on; FX3SetSpeakerOff is the matching off command.
        /// </summary>
        public override bool FX3SetSpeakerOn()
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandFx3SetSpeakerOn, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFB);
                log(register, "FX3 Set Speaker On");

                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandFx3SetSpeakerOn;
            }
            return SystemStatus;
        }

        public override bool FX3SetSpeakerOff()
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandFx3SetSpeakerOff, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFB);
                log(register, "FX3 Set Speaker Off");

                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandFx3SetSpeakerOff;
            }
            return SystemStatus;
        }

        /// <summary>
        /// SPI select high; FX3SetSPISelectLo is the matching low command.
        /// </summary>
        public override bool FX3SetSPISelectHi()
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandFx3SetSpiSelectHi, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFB);
                log(register, "FX3 Set SPI Select Hi");

                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandFx3SetSpiSelectHi;
            }
            return SystemStatus;
        }

        public override bool FX3SetSPISelectLo()
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandFx3SetSpiSelectLo, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFB);
                log(register, "FX3 Set SPI Select Lo");

                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandFx3SetSpiSelectLo;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Maps mask bits to FX3 LED commands: bit 0 set turns red off and clear turns it on, bit 2
        /// does the same for yellow, other bits are ignored and green is never touched. 0x05 turns
        /// both off, 0x00 both on. The yellow command is skipped if the red one failed.
        /// </summary>
        public override bool ControlSystemLED(byte value)
        {
            if (SystemStatus)
            {
                if ((value & 0x01) == 0x01)
                    SystemStatus = FX3SetRedLEDOff();
                else
                    SystemStatus = FX3SetRedLEDOn();

                if ((value & 0x04) == 0x04)
                    SystemStatus = FX3SetYellowLEDOff();
                else
                    SystemStatus = FX3SetYellowLEDOn();
            }
            return SystemStatus;
        }

        /// <summary>
        /// No payload; only the echo is checked.
        /// </summary>
        public override bool FX3SetGreenLEDOff()
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandFx3SetGreenLedOff, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFB);
                log(register, "FX3 Set Green LED Off");

                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandFx3SetGreenLedOff;
            }
            return SystemStatus;
        }

        public override bool FX3SetGreenLEDOn()
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandFx3SetGreenLedOn, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFB);
                log(register, "FX3 Set Green LED On");

                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandFx3SetGreenLedOn;
            }
            return SystemStatus;
        }

        public override bool FX3SetYellowLEDOff()
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandFx3SetYellowLedOff, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFB);
                log(register, "FX3 Set Yellow LED Off");

                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandFx3SetYellowLedOff;
            }
            return SystemStatus;
        }

        public override bool FX3SetYellowLEDOn()
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandFx3SetYellowLedOn, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFB);
                log(register, "FX3 Set Yellow LED On");

                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandFx3SetYellowLedOn;
            }
            return SystemStatus;
        }

        public override bool FX3SetRedLEDOff()
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandFx3SetRedLedOff, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFB);
                log(register, "FX3 Set Red LED Off");

                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandFx3SetRedLedOff;
            }
            return SystemStatus;
        }

        public override bool FX3SetRedLEDOn()
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandFx3SetRedLedOn, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFB);
                log(register, "FX3 Set Red LED On");

                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandFx3SetRedLedOn;
            }
            return SystemStatus;
        }

        /// <summary>
        /// nReset high; FX3SetnResetofSystemFPGALo is the matching low command.
        /// </summary>
        public override bool FX3SetnResetofSystemFPGAHi()
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandFx3SetnResetofSystemFpgaHi, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFB);
                log(register, "FX3 Set nReset of System FPGA Hi");

                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandFx3SetnResetofSystemFpgaHi;
            }
            return SystemStatus;
        }

        public override bool FX3SetnResetofSystemFPGALo()
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandFx3SetnResetofSystemFpgaLo, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFB);
                log(register, "FX3 Set nReset of System FPGA Lo");

                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandFx3SetnResetofSystemFpgaLo;
            }
            return SystemStatus;
        }

        /// <summary>
        /// nCONFIG high; FX3SetnCONFIGLo is the matching low command.
        /// </summary>
        public override bool FX3SetnCONFIGHi()
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandFx3SetnConfigHi, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFB);
                log(register, "FX3 Set nCONFIG Hi");

                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandFx3SetnConfigHi;
            }
            return SystemStatus;
        }

        public override bool FX3SetnCONFIGLo()
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandFx3SetnConfigLo, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFB);
                log(register, "FX3 Set nCONFIG Lo");

                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandFx3SetnConfigLo;
            }
            return SystemStatus;
        }

        /// <summary>
        /// AS_nCS high; FX3SetASnCSLo is the matching low command.
        /// </summary>
        public override bool FX3SetASnCSHi()
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandFx3SetAsNcsHi, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFB);
                log(register, "FX3 Set AS_nCS Hi");

                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandFx3SetAsNcsHi;
            }
            return SystemStatus;
        }

        public override bool FX3SetASnCSLo()
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandFx3SetAsNcsLo, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFB);
                log(register, "FX3 Set AS_nCS Lo");

                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandFx3SetAsNcsLo;
            }
            return SystemStatus;
        }

        /// <summary>
        /// No payload; only the echo is checked.
        /// </summary>
        public override bool FX3HardResetRDC()
        {
            if (SystemStatus)
            {
                var register = GetCommandTable(CommandFx3HardResetRdc, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFB);
                log(register, "FX3 Hard Reset RDC");

                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == CommandFx3HardResetRdc;
            }
            return SystemStatus;
        }

        /// <summary>
        /// The site number comes from R2, 0 on failure.
        /// </summary>
        public override bool FX3GetSiteNumber(out int BankNumber)
        {
            BankNumber = 0;

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandFx3GetSiteNumber, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFB);
                log(register, "FX3 Get SiteNumber");

                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandFx3GetSiteNumber;
                    if (SystemStatus)
                        BankNumber = (byte)register[R2];
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// One byte from R2, 0 on failure.
        /// </summary>
        public override bool FX3GetResultAfterReloadFPGA(out byte Value)
        {
            Value = 0x00;

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandFx3GetResultAfterReloadFpga, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFB);
                log(register, "FX3 Get Result After Reload FPGA");

                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandFx3GetResultAfterReloadFpga;

                    if (SystemStatus)
                        Value = register[R2];
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// The FX3's own yes-key byte from R2, separate from GetYesKeyState on the system FPGA.
        /// </summary>
        public override bool FX3GetYesKeyStatus(out byte Status)
        {
            Status = 0x00;

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandFx3GetYesKeyStatus, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFB);
                log(register, "FX3 Get Yes-Key Status");

                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandFx3GetYesKeyStatus;

                    if (SystemStatus)
                        Status = register[R2];
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// Asks the FX3 to wait for the RAM ready flag, chosen by a 1 in payload byte 3, with the
        /// answer in R4. The device wait is timeout * 1000 less 1000 with a floor of 500: timeout 1
        /// sends 500, timeout 5 sends 4000, and only the low 16 bits go into R9 and R10. The host
        /// waits at least _timeoutValue.
        /// </summary>
        public override bool WaitRamReady(out byte RamStatus, uint timeout)
        {
            RamStatus = IsBusy;

            // Once waiting has been switched off, this returns true with RamStatus still IsBusy,
            // which sends callers on to CheckRAM.
            if (!WaitReadyEnable)
                return true;

            byte status = 0;

            var uTimeout = timeout * 1000;
            if (uTimeout > 1500)
                uTimeout -= 1000;
            else
                uTimeout = 500;

            if (timeout < _timeoutValue)
                timeout = _timeoutValue;

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandFx3WaitReady, 0x00, 0x00, 0x01, 0x00, 0x00, CommandSystemFB, 0x00,
                    (byte)(uTimeout & 0xff), (byte)((uTimeout >> 8) & 0xff), 0x00, 0x00);

                log(register, "FX3 Wait RAM ready");


                SystemStatus = commandDataInEndpoint02(ref register, timeout);
                log(register, "Output");

                if (SystemStatus)
                {
                    status = register[R4];

                    // This fixed reply pattern switches waiting off for the rest of this object's
                    // life.
                    if (register[R2] == 0x22 && register[R3] == 0x33 && register[R4] == 0x44)
                    {
                        WaitReadyEnable = false;
                    }

                    SystemStatus = register[R1] == CommandFx3WaitReady;
                }
            }

            // Only a raw 0x01 counts as ready; any other byte, including the 0 left by a failed
            // exchange, reports IsBusy.
            if (status == 0x01)
                RamStatus = IsReady;

            return SystemStatus;
        }

        /// <summary>
        /// Same timing rules as WaitRamReady, but the wait flag goes in payload byte 1 and the
        /// answer comes back in R2.
        /// </summary>
        public override bool WaitLcuReady(out byte LcuStatus, uint timeout)
        {
            LcuStatus = IsBusy;

            if (!WaitReadyEnable)
                return true;

            byte status = 0;

            var uTimeout = timeout * 1000;
            if (uTimeout > 1500)
                uTimeout -= 1000;
            else
                uTimeout = 500;

            if (timeout < _timeoutValue)
                timeout = _timeoutValue;

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandFx3WaitReady, 0x01, 0x00, 0x00, 0x00, 0x00, CommandSystemFB, 0x00,
                    (byte)(uTimeout & 0xff), (byte)((uTimeout >> 8) & 0xff), 0x00, 0x00);

                log(register, "FX3 Wait LCU ready");

                SystemStatus = commandDataInEndpoint02(ref register, timeout);
                log(register, "Output");

                if (SystemStatus)
                {
                    status = register[R2];

                    if (register[R2] == 0x22 && register[R3] == 0x33 && register[R4] == 0x44)
                    {
                        WaitReadyEnable = false;
                    }

                    SystemStatus = register[R1] == CommandFx3WaitReady;
                }
            }

            if (status == 0x01)
                LcuStatus = IsReady;


            return SystemStatus;
        }

        /// <summary>
        /// Sets both the LCU and buffer flags in payload bytes 1 and 2, so the FX3 returns when
        /// either is ready; R2 answers for the LCU and R3 for the buffer, each 0x01 for ready.
        /// </summary>
        public override bool WaitLcuOrBufferReady(out byte LcuStatus, out byte BufferStatus, uint timeout)
        {
            LcuStatus = IsBusy;
            BufferStatus = IsBusy;

            if (!WaitReadyEnable)
                return true;

            byte status = 0;
            byte bufferStatus = 0;

            var uTimeout = timeout * 1000;
            if (uTimeout > 1500)
                uTimeout -= 1000;
            else
                uTimeout = 500;

            if (timeout < _timeoutValue)
                timeout = _timeoutValue;

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandFx3WaitReady, 0x01, 0x01, 0x00, 0x00, 0x00, CommandSystemFB, 0x00,
                    (byte)(uTimeout & 0xff), (byte)((uTimeout >> 8) & 0xff), 0x00, 0x00);

                log(register, "FX3 Wait LCU or Buffer ready");

                SystemStatus = commandDataInEndpoint02(ref register, timeout);
                log(register, "Output");

                if (SystemStatus)
                {
                    status = register[R2];
                    bufferStatus = register[R3];

                    if (register[R2] == 0x22 && register[R3] == 0x33 && register[R4] == 0x44)
                    {
                        WaitReadyEnable = false;
                    }

                    SystemStatus = register[R1] == CommandFx3WaitReady;
                }
            }

            if (status == 0x01)
                LcuStatus = IsReady;

            if (bufferStatus == 0x01)
                BufferStatus = IsReady;

            return SystemStatus;
        }

        /// <summary>
        /// One status byte from R2, 0 on failure.
        /// </summary>
        public override bool FX3GetnSTATUSofFPGA(out byte Status)
        {
            Status = 0x00;

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandFx3GetNstatusofFpga, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFB);
                log(register, "FX3 Get nSTATUS of FPGA");

                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandFx3GetNstatusofFpga;

                    if (SystemStatus)
                        Status = register[R2];
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// Two 12-bit fields, as in GetADC0andADC1Value: R2 = 0x34, R3 = 0xF2, R4 = 0x78, R5 = 0x56
        /// give 0x06780234.
        /// </summary>
        public override bool GetFX3Version(out UInt32 Version)
        {
            Version = 0x00000000;



            if (SystemStatus)
            {
                var register = GetCommandTable(CommandFx3GetVersion, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFB);
                log(register, "Get FX3 Version");

                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandFx3GetVersion;

                    if (SystemStatus)
                    {
                        Version = (uint)(register[R2] | ((register[R3] & 0x0F) << 8) | (register[R4] << 16) | ((register[R5] & 0x0F) << 24));
                    }
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// Same 12-bit masking as GetFX3Version.
        /// </summary>
        public override bool GetFX3ID(out UInt32 Id)
        {
            Id = 0x00000000;

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandFx3GetId, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFB);
                log(register, "Get FX3 ID");

                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandFx3GetId;

                    if (SystemStatus)
                    {
                        Id = (uint)(register[R2] | ((register[R3]&0x0F) << 8) | (register[R4] << 16) | ((register[R5]&0x0F) << 24));
                    }
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// Value goes to the FX3 in the CommandSystemFA group; R2 of the reply is handed back as
        /// Result.
        /// </summary>
        public override bool FX3ControlSystemLED(byte Value, out byte Result)
        {
            Result = 0x00;

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandLed, Value, 0x00, 0x00, 0x00, 0x00, CommandSystemFA);
                log(register, "FX3 Control System LED");

                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandLed;

                    if (SystemStatus)
                        Result = register[R2];
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// Reuses the FX3 version code in the CommandSystemFA group and keeps all 32 bits, without
        /// the 12-bit masking of GetFX3Version.
        /// </summary>
        public override bool FX3GetSystemFPGAVersion(out UInt32 Version)
        {
            Version = 0x00000000;

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandFx3GetVersion, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFA);
                log(register, "FX3 Get System FPGA Version");

                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandFx3GetVersion;

                    if (SystemStatus)
                    {
                        Version = (uint)(register[R2] | (register[R3] << 8) | (register[R4] << 16) | (register[R5] << 24));
                    }
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// Reuses the FX3 ID code in the CommandSystemFA group, full 32 bits.
        /// </summary>
        public override bool FX3GetSystemFPGAID(out UInt32 ID)
        {
            ID = 0x00000000;

            if (SystemStatus)
            {
                var register = GetCommandTable(CommandFx3GetId, 0x00, 0x00, 0x00, 0x00, 0x00, CommandSystemFA);
                log(register, "FX3 Get System FPGA ID");

                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                {
                    SystemStatus = register[R1] == CommandFx3GetId;

                    if (SystemStatus)
                    {
                        ID = (uint)(register[R2] | (register[R3] << 8) | (register[R4] << 16) | (register[R5] << 24));
                    }
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// Cmd1 to Cmd4 and Selected fill R1 to R5, CommandFX3GetData is the group byte, and the
        /// requested length is a fixed RAMSize32KB; the reply is read from endpoint 82 into a fresh
        /// buffer.
        /// </summary>
        public override bool FX3ControlSpiRead(byte Cmd1, byte Cmd2, byte Cmd3, byte Cmd4, byte Selected, out byte[] readBuffer)
        {
            readBuffer = new byte[RAMSize32KB];


            var register = GetCommandTable(Cmd1, Cmd2, Cmd3, Cmd4, Selected, 0x00, CommandFX3GetData, 0x00,
                (byte)(readBuffer.Length), (byte)(readBuffer.Length >> 8), (byte)(readBuffer.Length >> 16), (byte)(readBuffer.Length >> 24));

            if (SystemStatus)
            {
                lock (_usbComm.QueueLock)
                {
                    log(register, "FX3 Control SPI Read");
                    SystemStatus = _usbComm.WriteEndpoint02(register, _timeoutValue);
                    if (SystemStatus)
                        SystemStatus = _usbComm.ReadEndpoint82(ref readBuffer, _timeoutValue);
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// Builds header and data in one array instead of using GetCommandTable, so both leave in a
        /// single endpoint-02 write; the data starts at offset 12, right after the header. No reply
        /// is read.
        /// </summary>
        public override bool FX3ControlSpiWrite(byte Cmd1, byte Cmd2, byte Cmd3, byte Cmd4, byte Selected, byte[] loadData)
        {
            if (SystemStatus)
            {
                var register = new byte[loadData.Length + 12];

                register[R1] = Cmd1;
                register[R2] = Cmd2;
                register[R3] = Cmd3;
                register[R4] = Cmd4;
                register[R5] = Selected;
                register[R6] = 0x00;
                register[R7] = CommandFX3SetData;
                register[R8] = 0x00;
                register[R9] = (byte)(loadData.Length);
                register[R10] = (byte)(loadData.Length >> 8);
                register[R11] = (byte)(loadData.Length >> 16);
                register[R12] = (byte)(loadData.Length >> 24);

                Array.Copy(loadData, 0, register, 12, loadData.Length);

                lock (_usbComm.QueueLock)
                {
                    log(register, "FX3 Control SPI Write");
                    SystemStatus = _usbComm.WriteEndpoint02(register, _timeoutValue);
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// Same framing as FX3ControlSpiWrite, with all command bytes zero and CommanFX3Config as
        /// the group byte, so the whole image leaves in one write.
        /// </summary>
        public override bool FX3ControlPSConfiguration(byte[] loadData)
        {
            if (SystemStatus)
            {
                var register = new byte[loadData.Length + 12];
                register[R1] = 0x00;
                register[R2] = 0x00;
                register[R3] = 0x00;
                register[R4] = 0x00;
                register[R5] = 0x00;
                register[R6] = 0x00;
                register[R7] = CommanFX3Config;
                register[R8] = 0x00;
                register[R9] = (byte)(loadData.Length);
                register[R10] = (byte)(loadData.Length >> 8);
                register[R11] = (byte)(loadData.Length >> 16);
                register[R12] = (byte)(loadData.Length >> 24);

                Array.Copy(loadData, 0, register, 12, loadData.Length);


                lock (_usbComm.QueueLock)
                {
                    log(register, "FX3 Control PS configuration");
                    SystemStatus = _usbComm.WriteEndpoint02(register, _timeoutValue);
                }
            }
            return SystemStatus;
        }

        #endregion

        /// <summary>
        /// Hands out the connection's Register array as it is.
        /// </summary>
        public override byte[] GetResultTable()
        {
            return _usbComm.Register;
        }

        #region low level functions
        /// <summary>
        /// Holds QueueLock across write and read so no other thread's packet can slip between a
        /// request and its reply. Before reading, the request array is swapped for a zeroed one of
        /// the same length, so the caller never mistakes its own request for the answer; if the
        /// write itself fails, register still holds the request.
        /// </summary>
        private bool commandDataInEndpoint01(ref byte[] register, uint timeout)
        {
            var bSucceeded = false;
            lock (_usbComm.QueueLock)
            {
                if (_usbComm.WriteEndpoint01(register, timeout))
                {
                    register = new byte[register.Length];

                    if (_usbComm.ReadEndpoint81(ref register, timeout))
                        bSucceeded = true;
                }
            }
            return bSucceeded;
        }

        /// <summary>
        /// Same pairing as commandDataInEndpoint01, on the FX3 endpoints 02 and 82.
        /// </summary>
        private bool commandDataInEndpoint02(ref byte[] register, uint timeout)
        {
            var bSucceeded = false;
            lock (_usbComm.QueueLock)
            {
                if (_usbComm.WriteEndpoint02(register, timeout))
                {
                    register = new byte[register.Length];

                    if (_usbComm.ReadEndpoint82(ref register, timeout))
                        bSucceeded = true;
                }
            }
            return bSucceeded;
        }



        /// <summary>
        /// Appends to .\Site{BankNumber}.txt only while _logFileEnable is set, opening and closing
        /// the file for each entry; the timestamp is minutes, seconds and ten-thousandths of a
        /// second.
        /// </summary>
        private void log(byte[] register, string category)
        {
            if (_logFileEnable)
            {
                var logFile = new StreamWriter(@".\Site" + BankNumber + ".txt", true);

                // Bytes 0-6 and 8-11 of the command (byte 7 is left out); an 8-byte command
                // logs bytes 0-6 only.
                logFile.WriteLine(string.Format("{0}   {1} ----- {2}", category,
                        string.Join(",", register.Take(7).Concat(register.Skip(8).Take(4)).Select(b => b.ToString("X2"))),
                        DateTime.Now.ToString(@"mm\:ss\.ffff")));
                logFile.Flush();
                logFile.Close();
            }
        }

        /// <summary>
        /// Fans one per-LCU command out to the LCUs and AND-s every result into SystemStatus.
        /// SelectDUT_Single is recognised by delegate equality, which compares target and method,
        /// and gets DUT bits instead of a 0/1 flag. Single-socket mode addresses only LCU 1;
        /// otherwise each of the eight LCUs is selected alone, and the selection ends on LcuBoth.
        /// </summary>
        private bool loopLCU(Func<byte, bool> func, ushort status)
        {
            byte maxite_dut;
            GetMaximunOfDut(out maxite_dut);

            if (RunTimeInfo.CONDITION_FLAGS.UsingSingleSocketPack)
            {
                var nLCUBoth = (byte)1;
                SelectLCU(nLCUBoth);

                // Single-socket mode at 16 DUTs passes the two low bits of status.
                if (func == new Func<byte, bool>(SelectDUT_Single) && maxite_dut == 16)
                {
                    var currentDisableDut = (byte)(status & 3);
                    SystemStatus &= func(currentDisableDut);
                }
                else
                {
                    // Other functions get 1 when bit 0 of status is set, else 0.
                    if ((status & nLCUBoth) == nLCUBoth)
                        SystemStatus &= func(1);
                    else
                        SystemStatus &= func(0);
                }

                SystemStatus &= SelectLCU(nLCUBoth);
            }
            else
            {
                // At a maximum of 4, DUT bit i moves to bit 2i so the plain per-LCU test below
                // reaches LCUs 0, 2, 4 and 6: 0b0101 becomes 0x11, giving 1 to LCUs 0 and 4 and 0
                // to the rest.
                if (func == new Func<byte, bool>(SelectDUT_Single) && maxite_dut == 4)
                {
                    byte lcustatus = 0, my_status = (byte)status;
                    for (var i = 0; i < maxite_dut; i++)
                    {
                        var nLCUSelect = (byte)(1 << i);
                        if ((my_status & nLCUSelect) == nLCUSelect)
                            lcustatus += (byte)(1 << i * 2);
                    }
                    status = lcustatus;
                }

                for (var i = 0; i < 8; i++)
                {
                    var nLCUSelect = (byte)(1 << i);
                    SelectLCU(nLCUSelect);

                    // At 16 DUTs each LCU takes the next two bits: status 0x0036 gives LCU 0 the
                    // value 2, LCU 1 the value 1, LCU 2 the value 3 and the rest 0.
                    if (func == new Func<byte, bool>(SelectDUT_Single) && maxite_dut == 16)
                    {
                        var currentDisableDut = (byte)(status & 3);
                        SystemStatus &= func(currentDisableDut);
                        status >>= 2;
                    }
                    else
                    {
                        // Otherwise LCU i gets 1 if bit i of status is set and 0 if not; bits 8
                        // and up are never looked at.
                        if ((status & nLCUSelect) == nLCUSelect)
                            SystemStatus &= func(1);
                        else
                            SystemStatus &= func(0);
                    }
                }

                SystemStatus &= SelectLCU(LcuBoth);
            }
            return SystemStatus;
        }



        /// <summary>
        /// Shared by the RiseTime overloads, which pass the byte code as Value. Below 100 it
        /// returns 0 (no ramp), and RiseTime is capped at 550000. When RiseTime / Value rounds to
        /// 15 or more, the result is RiseTime / Value / 15 rounded: code 100 with RiseTime 3000
        /// gives 30 / 15 = 2. Otherwise it is 1.
        /// </summary>
        private byte StepTime(double Value, double RiseTime)
        {
            if (RiseTime < 100.0) return 0;

            if (RiseTime > 550000.0) RiseTime = 550000.0;

            if (Math.Round(RiseTime / Value, 0) >= 15)
                return (byte)Math.Round(RiseTime / Value / 15.0, 0);
            else
                return 1;
        }

        /// <summary>
        /// Whole part of the per-step increment: 1 when RiseTime / Value is 15 or more, else Value
        /// / (RiseTime / 15) rounded to one decimal and truncated. Code 100 with RiseTime 1000
        /// gives 100 / 66.67 = 1.5, so 1.
        /// </summary>
        private byte Code(double Value, double RiseTime)
        {
            if (RiseTime < 100.0) return 0;

            if (RiseTime > 550000.0) RiseTime = 550000.0;

            if (Math.Round(RiseTime / Value, 1) >= 15.0)
                return 1;
            else
                return (byte)Math.Truncate(Math.Round(Value / (RiseTime / 15), 1));
        }

        /// <summary>
        /// Tenths digit of the same increment, 0 on the long-ramp branch. Continuing code 100 with
        /// RiseTime 1000: (1.5 - 1) * 10 gives 5; with RiseTime 3000 the ratio is 30, so 0.
        /// </summary>
        private byte Decimal(double Value, double RiseTime)
        {
            if (RiseTime < 100.0) return 0;

            if (RiseTime > 550000.0) RiseTime = 550000.0;

            var bValue1 = Math.Round(Value / (RiseTime / 15), 1);
            var iValue2 = (int)Math.Truncate(Math.Round(Value / (RiseTime / 15), 1));

            if (Math.Round(RiseTime / Value, 1) >= 15.0)
                return 0;
            else
                return (byte)((bValue1 - iValue2) * 10);
        }

        #endregion



    }
}
