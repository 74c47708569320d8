/*
 * Base driver for one bank of a device programmer. It holds fixed protocol values (command number
 * ranges, LED modes, SPI opcodes, LCU and buffer masks, sizes) and declares the hardware
 * operations that a concrete subclass must implement. On top of those it forwards serial-number
 * calls to snManager and narrows target zones to the current sub-buffer. It also records software
 * bins per DUT and powers off failed sockets through the abstract Enable* calls, builds byte
 * command tables, and runs a one-shot command timer that reports the active DUTs through
 * OnCommandTimeout.
 */
using DorreVex;
using Ipe300Common;

using System;
using System.Text;
using System.Linq;
using System.Threading;
using System.Collections.Generic;
using System.IO;

namespace Ipe300DriverLibrary
{
    public abstract partial class DriverLibrary
    {
        #region - Member Variables - Ported from Library.h -
        // Default driver timeout
        readonly int _defaultTimeout = 3;
        // Bank communication
        BankCommunication _bankCommunication;

        // Command timeout timer
        Timer _commandTimer;
        /// <summary>
        /// Set to true by CommandTimer_Elapsed only while the OnCommandTimeout handlers run, then
        /// reset to false at the end of that callback, so IsTimeout reads true only during timeout
        /// handling or until clearTimeout is called.
        /// </summary>
        bool _isTimeout = false;
        /// <summary>
        /// Declared volatile because it is written through setCurrentFunctionName and may be read
        /// on another thread, such as the timer callback thread, without a lock.
        /// </summary>
        volatile string _currentFunctionName;

        /// <summary>
        /// Public field that every serial-number forwarding method below dereferences, so it must
        /// be assigned before any of them is called; the constructor does not set it.
        /// </summary>
        public SNManager snManager;

        // ADC count
        protected int _adcCount = 8;
        // IO count
        protected int _ioCount = 51;
        // Command writing data from PC to FPGA (Input command)
        protected ushort _commandWritePioStart = 1;
        /// <summary>
        /// The three command ranges follow each other without gaps or overlap: 1 to 32767 for PIO
        /// writes, 32768 to 49151 for DMA reads, and 49152 to 65535 for DMA writes. Together they
        /// cover every ushort value except 0.
        /// </summary>
        protected ushort _commandWritePioEnd = 32767;
        // Command reading data from FPGA to PC (Output command)
        protected ushort _commandReadDmaStart = 32768;
        protected ushort _commandReadDmaEnd = 49151;
        // Command writing data from PC to FPGA (Input command)
        protected ushort _commandWriteDmaStart = 49152;
        protected ushort _commandWriteDmaEnd = 65535;

        // Information to be sent to the LCU
        protected byte _bufferBusy = 0x42;
        /// <summary>
        /// Returned unchanged by IsBusy and IsReady, so callers compare status bytes against these
        /// two values.
        /// </summary>
        protected byte _bufferReady = 0x52;
        // Status mode of LCU LED
        protected ushort _ledOn = 0;
        /// <summary>
        /// The LED modes are the consecutive numbers 0 to 6, each exposed read-only through a
        /// matching Led* property.
        /// </summary>
        protected ushort _ledTesting = 1;
        protected ushort _ledFunctionResult = 2;
        protected ushort _ledOFF = 3;
        protected ushort _ledProgramming = 4;
        protected ushort _ledContactResult = 5;
        protected ushort _ledChipRemove = 6;
        // SPI communication
        byte _write = 0xA0;
        /// <summary>
        /// These SPI bytes are exposed unchanged through the Write, Read and Spi* properties;
        /// nothing in this class sends them itself.
        /// </summary>
        byte _read = 0xA1;
        byte _spiPageProgram = 0x02;
        byte _spiReadData = 0x03;
        byte _spiWRDI = 0x04;
        byte _spiRDSR = 0x05;
        byte _spiWREN = 0x06;
        byte _spiChipErase = 0x60;
        byte _spiGetID = 0x90;
        // IO macro block instance
        protected UserDataManager _userDataManager;
        /// <summary>
        /// These managers are injected through settable properties; GetBlockGridSelect,
        /// GetBlockGridAddress and GetCheckBoxStatus dereference BlockGridManager, so it must be
        /// set before those are called.
        /// </summary>
        protected BlockGridManager _blockGridManager;
        protected ContactManager _contactManager;
        // Project management instance
        protected ProjectManager _ProjectManager;
        // Previous green LED status
        protected ushort _preLedGreenStatus = 0xFFFF; // Green LEDs are off: bit==1
        // Previous red LED status
        protected ushort _preLedRedStatus = 0xFFFF; // Red LEDs are off: bit==1
        // DUT status
        protected ushort _dutStatus;
        // DUT count per one bank
        protected ushort _bankDutCount;
        // Target start address
        protected ulong _targetStartAddress = 0;
        // Target end address
        protected ulong _targetEndAddress = 0;
        // Device density
        protected ulong _deviceDensity = 0;
        // Current selected function name
        protected string _selectFunctionName;
        /// <summary>
        /// Assigned from outside through ExecuteProgramNameList and starts as null.
        /// </summary>
        protected List<string> _executeProgramNameList;
        // Progress bar item name
        protected string _currentItemName;
        // Progress bar item progress
        protected int _currentItemProgress;
        // Current selected buffer name
        protected string _currentBufferName;
        // Current selected part number information
        protected PartNumberInfo _currentPartNumberInfo = null;
        // System status
        protected bool _isSystemStatus = true;
        // Log path
        protected string _logPath;
        // SW Bin table
        protected Dictionary<int, int> _swBinTable = new Dictionary<int, int>();
        // Program driver information
        protected ProgramDriverInfo _programDriverInfo = null;
        /// <summary>
        /// Keyed by primary buffer name; the TargetZoneList getter and TargetZoneListByRange read
        /// and clip these lists.
        /// </summary>
        protected Dictionary<string, List<TargetZone>> _targetZoneList = new Dictionary<string, List<TargetZone>>();
        protected bool _PSN_Check = true;
        /// <summary>
        /// Read-only from outside; while it stays 0, DisablePowerForErrorSocket asks the hardware
        /// for the DUT count through GetMaximunOfDut.
        /// </summary>
        protected byte _MaxDutCountSW = 0;
        
        /// <summary>
        /// Null until assigned through UserDataConvertInfoList.
        /// </summary>
        protected Dictionary<string, UserDataConvertInfo> _userDataConvertInfoList;

        /// <summary>
        /// Toggled either through enableLogFile or through the LogFileEnable property; both write
        /// the same field.
        /// </summary>
        protected bool _logFileEnable = false;
        // - Check Sum Method -
        int _R1 = 0;
        /// <summary>
        /// R1 through R12 hold the indexes 0 through 11, which GetCommandTable uses as byte
        /// positions in the command table, so R1 is the first byte.
        /// </summary>
        int _R2 = 1;
        int _R3 = 2;
        int _R4 = 3;
        int _R5 = 4;
        int _R6 = 5;
        int _R7 = 6;
        int _R8 = 7;
        int _R9 = 8;
        int _R10 = 9;
        int _R11 = 10;
        int _R12 = 11;
        /// <summary>
        /// Pass and fail result bytes, exposed as ResultPass and ResultFail.
        /// </summary>
        byte _resultPass = 0x50;
        byte _resultFail = 0x51;
        /// <summary>
        /// Byte sizes: 16 KB is 16384, 32 KB is 32768, the buffer is 65536, the SDRAM buffer is
        /// 4194304 and the SPI size is 1048576 + 196608 = 1245184.
        /// </summary>
        protected uint _ramSize16KB = 16 * 1024;
        protected uint _ramSize32KB = 32 * 1024;
        protected uint _bufferSize64KB = 65536;
        protected ulong _sdramBufferSize = (4 * 1024 * 1024);
        protected uint _spiSize = (1 * 1024 * 1024 + 192 * 1024);
        protected uint _dataTransferLength512Byte = 512;
        // - LCU Driver -
        readonly byte _lcuBottom = 0x01;
        /// <summary>
        /// _lcuBottom is exposed as LcuLeft and _lcuTop as LcuRight; the LcuBoth property returns
        /// 0x01 or _lcuAll rather than _lcuBoth.
        /// </summary>
        readonly byte _lcuTop = 0x02;
        readonly byte _lcuBoth = 0x03;
        readonly byte _lcuAll = 0xFF;
        /// <summary>
        /// Maps LCU site numbers 1 to 8 to a single bit each, 1 &lt;&lt; (site - 1); for example
        /// site 5 maps to 0x10 and site 8 to 0x80.
        /// </summary>
        readonly Dictionary<int, byte> _lcuDic = new Dictionary<int, byte>() { { 1, 0x01 }, { 2, 0x02 }, { 3, 0x04 }, { 4, 0x08 }, { 5, 0x10 }, { 6, 0x20 }, { 7, 0x40 }, { 8, 0x80 } };
        /// <summary>
        /// Buffer select codes; _bufferBoth equals _buffer1 | _buffer2 (0x01 | 0x02 = 0x03).
        /// </summary>
        byte _buffer1 = 0x01;
        byte _buffer2 = 0x02;
        byte _bufferBoth = 0x03;
        byte _bufferBySystem = 0x04;
        byte _dataSourceBuffer1 = 0xAA;
        byte _dataSourceBuffer2 = 0xEE;
        /// <summary>
        /// The ground and 3.3 V values are exposed through GndEnable, GndDisable, _3_3_Enable and
        /// _3_3_Disable.
        /// </summary>
        byte _gndEnable = 0xEE;
        byte _gndDisable = 0xDD;
        byte _3_3Enable = 0x01;
        byte _3_3Disable = 0x00;
        // - Command Driver -
        byte[] _commandTable;
        /// <summary>
        /// Command opcodes are exposed unchanged through the Command* properties for the subclass
        /// and callers to build transfers with.
        /// </summary>
        byte _commandSystemFF = 0xFF;
        byte _commandSystemFE = 0xFE;
        byte _commandSystemFB = 0xFB;
        byte _commandSystemFA = 0xFA;
        byte _commandSystemEF = 0xEF;
        byte _commandWRLcu = 0xFD;
        byte _commandRDLcu = 0xFC;
        byte _commandGetData = 0xC9;
        byte _commandSetData = 0xCA;
        byte _commanFX3GetData = 0xD9;
        byte _commanFX3SetData = 0xDA;
        byte _commanFX3Config = 0xBA;
        byte _commandWriteDmaExt = 0x35;
        byte _commandReadDmaExt = 0x25;
        /// <summary>
        /// Default communication timeout; the commTimeout setter keeps it within 1 to 99.
        /// </summary>
        protected uint _timeoutValue = 3;
        #endregion

        #region - Member Functions ported from Library.h -
        /// <summary>
        /// The abstract members below are the hardware access layer that each concrete driver
        /// implements. Most return a success flag and hand back their readings through out
        /// parameters.
        /// </summary>
        public abstract bool setDMA5();
        public abstract bool setDMA6();
        public abstract bool setDMA7();

        public abstract bool UpdateLCU();
        public abstract bool ResetLCU();
        public abstract bool ResetSystemFPGA();
        public abstract bool SelectDataSource(byte DataSource);
        public abstract bool I2CAction(byte Data, byte AddressLow, byte AddressHigh, byte Action);
        public abstract bool SelectLCU(byte LcuSite);
        public abstract bool ClearYesKey();
        public abstract bool SetBufferSize(byte Status);
        public abstract bool SetLcuDmaSize(byte ReadSize, byte WriteSize);
        public abstract bool PICAction(byte data, byte select, byte pack = 0);
        public abstract bool TMP175Action(byte data, byte control);
        public abstract bool GetResultAfterUpdatedLcu(out byte Status);
        public abstract bool GetResultAfterUpdatedLcu(out byte Status, out byte ConfDone, out byte nStatus);
        public abstract bool GetDataOfI2C(out byte DBoardData, out byte ABoardData);
        public abstract bool GetSystemFPGAStatus(out byte Status1, out byte Status2, out byte Status3, out byte Status4);
        public abstract bool GetYesKeyState(out byte Status);
        public abstract bool GetUART01Data(out ushort uart0Data, out ushort uart1Data);
        public abstract bool GetUART23Data(out ushort uart2Data, out ushort uart3Data);
        public abstract bool GetUART45Data(out ushort uart4Data, out ushort uart5Data);
        public abstract bool GetUART67Data(out ushort uart6Data, out ushort uart7Data);
        public abstract bool GetTMP175Data(out byte data);
        public abstract bool GetUart8Data(out byte data);
        public abstract bool GetProgramMode(out uint ProgramMode);
        public abstract bool GetTMP175Action(out byte data, out byte control);
        public abstract bool GetPICAction(out byte data, out byte select);
        public abstract bool GetSelectedDataSource(out byte Source);
        public abstract bool Get12CAction(out byte Data, out uint Address, out byte Device);
        public abstract bool GetSelectedLCU(out byte SelectedLCLU);
        public abstract bool GetBufferSize(out byte Status);
        public abstract bool GetLcuDmaSize(out byte ReadSize, out byte WriteSize);
        public abstract bool GetSystemFPGAVersion(out System.Version version);
        public abstract bool GetSystemFPGAID(out uint FpgaId);

        /// <summary>
        /// One overload takes the DUT count explicitly; the other takes no argument.
        /// </summary>
        public abstract bool SetMaxiumOfDut();
        public abstract bool SetMaxiumOfDut(byte dutCount);
        public abstract bool FlickerLED(byte Green1_8, byte Green9_16);
        public abstract bool ControlGND(byte SelectMode);
        public abstract bool SetLimit(double LowLimit, double HighLimit);
        public abstract bool ControlLED(byte Red1_8, byte Red9_16, byte Green1_8, byte Green9_16);
        public abstract bool ControlLED(ushort result, int status);
        public abstract bool SetVCC1(double Value);
        public abstract bool SetVCC1(double Value, double RiseTime);
        public abstract bool SetTVIO(double Value);
        public abstract bool SetVHH1(double Value);
        public abstract bool SetVHH1(double Value, double RiseTime);
        public abstract bool SetVPP(double Value);
        public abstract bool SetFVIO(double Value);
        public abstract bool SetVCC2(double Value);
        public abstract bool SetVCC2(double Value, double RiseTime);
        public abstract bool SetVHH2(double Value);
        public abstract bool SetVHH2(double Value, double RiseTime);
        public abstract bool SetVIO(double Value);
        public abstract bool SetVOP(double Value);
        public abstract bool CompareLimit();
        public abstract bool SetGNDC(byte GNDC);
        public abstract bool SetADCChannel0andClearResult();
        public abstract bool SetADCChannel1andClearResult();
        public abstract bool SetADCChannel2andClearResult();
        public abstract bool SetADCChannel3andClearResult();
        public abstract bool Control_3_3V(byte enable_3_3V);
        public abstract bool SetADC0838channel0(byte ADC);
        public abstract bool SetADC0838channel1(byte ADC);
        public abstract bool SetADC0838channel2(byte ADC);
        public abstract bool SetVCCS(byte nVCCSet);
        public abstract bool SetVHHS(byte nVHHSet);
        public abstract bool SetVPPS(byte nVPPSet);
        public abstract bool EnableSRAMToFIFO();
        public abstract bool CheckBuffer(out byte Status);
        public abstract bool CheckRAM(out byte Status);
        public abstract ushort[] GetAllADCValue();
        public abstract bool GetADCResult(out byte Result);
        public abstract bool GetADC0andADC1Value(out uint result);
        public abstract ushort[] GetVCCADCValue();
        public abstract ushort[] GetVHHADCValue();
        public abstract ushort[] GetVPPADCValue();
        public abstract bool GetADC0383Value012(out uint Result);
        public abstract bool CheckLCUBusy(out byte Status);
        public abstract bool GetControl_3_3V(out byte enable);
        public abstract bool GetMaximunOfDut(out byte MaxDut);
        public abstract bool GetFlickerTopLedStatus(out uint GreenLed);
        public abstract bool GetGNDStatus(out byte Status);
        public abstract bool GetLimit(out uint LimitValue);
        public abstract bool GetTopLedStatus(out uint RedLed, out uint GreenLed);
        public abstract bool GetVCC1Value(out uint Value);
        public abstract bool GetTVIOValue(out uint Value);
        public abstract bool GetVHH1Value(out uint Value);
        public abstract bool GetVPPValue(out uint Value);
        public abstract bool GetFVIOValue(out uint Value);
        public abstract bool GetVCC2Value(out uint Value);
        public abstract bool GetVIOValue(out uint Value);
        public abstract bool GetVHH2Value(out uint Value);
        public abstract bool GetADCChannelStatus(out byte Status);
        public abstract bool GetSystemLedStatus(out byte Status);
        public abstract bool SetRegister(ushort RegisterAddress, ushort Value);
        public abstract bool SetRegister(byte R1, byte R2, byte R3, byte R4, byte R5);
        public abstract bool SelectMode(byte Mode);
        public abstract bool SelectDUT(uint DUTSelect);
        public abstract bool SelectDUT_Single(byte DUTSelect);
        public abstract bool EnableVHH1_Single(byte Enable);
        /// <summary>
        /// DisablePowerForErrorSocket drives the power rails through EnableVCC1, EnableVCC2,
        /// EnableVHH1 and EnableVHH2 with DUT bit masks.
        /// </summary>
        public abstract bool EnableVHH1(ushort Enable);
        public abstract bool EnableVHH2_Single(byte Enable);
        public abstract bool EnableVHH2(ushort Enable);
        public abstract bool SetHZ1(byte IO8to1, byte IO16to9, byte IO24to17, byte IO32to25);
        public abstract bool SetHZ2(byte IO40to33, byte IO48to41, byte IO56to49, byte IO64to57);
        public abstract bool EnableVCC1_Single(byte Enable);
        public abstract bool EnableVCC1(ushort Enable);
        public abstract bool EnableVCC2_Single(byte Enable);
        public abstract bool EnableVCC2(ushort Enable);
        public abstract bool SetDoCommand(ushort command, ushort subCommand, byte SelectLcu);
        public abstract bool DoCommand(ushort command);
        public abstract bool DoCommand(ushort command, ushort subCommand);
        public abstract bool DoCommand(ushort command, int timeout);
        public abstract bool DoCommand(ushort command, ushort subCommand, int timeout);
        public abstract bool SetTTL1(byte IO8to1, byte IO16to9, byte IO24to17, byte IO32to25);
        public abstract bool SetTTL2(byte IO40to33, byte IO48to41, byte IO56to49, byte IO64to57);
        public abstract bool ResetNiosII();
        public abstract bool InitialNiosII();
        public abstract bool SetBusTransceiverDir(byte value1, byte value2);
        public abstract bool SetBusTransceivernOE(byte value);
        public abstract uint GetRegister(ushort registerAddress);
        public abstract uint[] GetRegister(ushort registerAddress, ushort dutStatus);
        public abstract uint GetDUTResult(ushort dutStatus);
        public abstract uint GetDUTResult_Single();
        public abstract bool GetPort1_Single(out uint Result);
        public abstract bool GetPort1(ushort dutStatus, out uint[] Results);
        public abstract bool GetPort2_Single(out uint Result);
        public abstract bool GetPort2(ushort dutStatus, out uint[] Results);
        public abstract bool GetLcuID(out uint LcuID);
        public abstract bool GetLcuVersion(out uint LcuVersion);
        public abstract uint GetRegister(byte feature);
        public abstract bool WriteBuffer(ulong WriteAddress, byte[] loadData);
        public abstract bool ReadRAM(out byte[] readBuffer);
        public abstract bool FX3HardResetSystemFPGA();
        public abstract bool ForceDeviceHardReset();
        public abstract bool FX3SetSystemFPGAMSEL1Hi();
        public abstract bool FX3SetSystemFPGAMSEL1Lo();
        public abstract bool FX3ReloadSystemFPGA();
        public abstract bool FX3SetFPGAnCEtoHi();
        public abstract bool FX3SetFPGAnCEtoLo();
        public abstract bool FX3SetSpeakerOn();
        public abstract bool FX3SetSpeakerOff();
        public abstract bool FX3SetSPISelectHi();
        public abstract bool FX3SetSPISelectLo();
        public abstract bool ControlSystemLED(byte value);
        public abstract bool FX3SetGreenLEDOff();
        public abstract bool FX3SetGreenLEDOn();
        public abstract bool FX3SetYellowLEDOff();
        public abstract bool FX3SetYellowLEDOn();
        public abstract bool FX3SetRedLEDOff();
        public abstract bool FX3SetRedLEDOn();
        public abstract bool FX3SetnResetofSystemFPGAHi();
        public abstract bool FX3SetnResetofSystemFPGALo();
        public abstract bool FX3SetnCONFIGHi();
        public abstract bool FX3SetnCONFIGLo();
        public abstract bool FX3SetASnCSHi();
        public abstract bool FX3SetASnCSLo();

        public abstract bool FX3HardResetRDC();
        public abstract bool FX3GetSiteNumber(out int BankNumber);
        public abstract bool FX3GetResultAfterReloadFPGA(out byte Value);
        public abstract bool FX3GetYesKeyStatus(out byte Status);
        /// <summary>
        /// The wait methods take a timeout and return the observed status through out parameters.
        /// </summary>
        public abstract bool WaitRamReady(out byte RamStatus, uint timeout);
        public abstract bool WaitLcuReady(out byte LcuStatus, uint timeout);
        public abstract bool WaitLcuOrBufferReady(out byte LcuStatus, out byte BufferStatus, uint timeout);
        

        public abstract bool FX3GetnSTATUSofFPGA(out byte Status);
        public abstract bool GetFX3Version(out uint Version);
        public abstract bool GetFX3ID(out uint Id);
        public abstract bool FX3ControlSystemLED(byte Value, out byte Result);
        public abstract bool FX3GetSystemFPGAVersion(out uint Version);
        public abstract bool FX3GetSystemFPGAID(out uint ID);
        public abstract bool FX3ControlSpiRead(byte Cmd1, byte Cmd2, byte Cmd3, byte Cmd4, byte Selected, out byte[] readBuffer);
        public abstract bool FX3ControlSpiWrite(byte Cmd1, byte Cmd2, byte Cmd3, byte Cmd4, byte Selected, byte[] loadData);
        public abstract bool FX3ControlPSConfiguration(byte[] loadData);
        
        public abstract byte[] GetResultTable();
        #endregion
        /// <summary>
        /// Raised from CommandTimer_Elapsed on a thread-pool thread, with the 1-based DUT numbers
        /// set in DutStatus and the command number that was passed to startTimer.
        /// </summary>
        public event Action<List<int>, ushort> OnCommandTimeout;

        public void getSN_finished(int BankNum)
        {
            // Passes the bank number straight to snManager.
            snManager.getSN_finished(BankNum);
        }

        public byte[] getSN(int banknumber, int DUT)
        {
            // Returns only the first entry of the set's DataList and ignores the success flag from
            // getSNset, so an empty DataList makes the indexing throw.
            SNset snset;
            snManager.getSNset(banknumber, DUT, out snset);
            byte[] snbyte = snset.DataList[0];
            snset = null;
            return snbyte;
        }

        public bool getSNfilesSet(int banknumber, int DUT, out int sn_index, out List<UInt64> sn_addresslist, out List<UInt64> sn_lengthlist, out List<byte[]> sn_snfiledatalist, out List<string> sn_filepath)
        {
            // Copies each part of the SNset into a separate out parameter. The set is dereferenced
            // whatever getSNset returns, so this relies on getSNset always assigning it.
            SNset snset;
            bool result = snManager.getSNset(banknumber, DUT, out snset);
            sn_index = snset.Index;
            sn_addresslist = snset.AddressList;
            sn_lengthlist = snset.LengthList;
            sn_snfiledatalist = snset.DataList;
            sn_filepath = snset.CorrelativeInfo;
            return result;
        }

        public bool getSNset(int bank, int dut,out SNset snset)
        {
            // Forwards unchanged; the bool is snManager's result.
            return snManager.getSNset(bank, dut, out snset);
        }
        public void report_serial_status(int sn_index, bool status, int bank, int dut)
        {
            // The three report_serial_status overloads identify the serial by index, by SNset or
            // by raw value, and each is passed straight to snManager.
            snManager.report_serial_status(sn_index, status, bank, dut);
        }

        public void report_serial_status(SNset snset, bool status, int bank, int dut)
        {
            snManager.report_serial_status(snset, status, bank, dut);
        }
        public UInt32 getSN_Address()
        {
            // Serial number start address as reported by snManager.
            return snManager.SerialNumberAddress;
        }

        public List<UInt64> getSN_Addresses()
        {
            // Per-file address and length lists, as opposed to the single SerialNumberAddress and
            // SerialNUmberLength_bytes values.
            return snManager.getSN_Addresses();
        }
        public UInt16 getSN_Length_bytes()
        {
            return snManager.SerialNUmberLength_bytes;
        }

        public List<UInt64> getSN_Lengths()
        {
            return snManager.getSN_Lengths();
        }
        public void report_serial_status(byte[] serial_value, bool status, int bank, int dut)
        {
            snManager.report_serial_status(serial_value, status, bank, dut);
        }

        public void SNManager_Close()
        {
            // Closes snManager; nothing here marks it closed, so later forwarding calls still
            // reach the same instance.
            snManager.close();
        }

        #region - Properties -

        public int BankNumber
        {
            // Reads through _bankCommunication on every access, so it needs the constructor
            // argument to be non-null.
            get { return this._bankCommunication.BankNumber; }
        }

        public BankCommunication BankCommunication
        {
            get { return this._bankCommunication; }
        }

        public object QueueLock
        {
            // The lock object is owned by the bank communication and shared with it, not created
            // here.
            get { return this._bankCommunication.QueueLock; }
        }

        /// <summary>
        /// Order matters if one communication type derives from another. The first matching check
        /// wins, and anything unrecognised falls back to None.
        /// </summary>
        public BankInterface BankInterface
        {
            get
            {
                // Type tests run top-down, so a communication object that matches both types
                // reports USB.
                if (_bankCommunication is USBCommunication)
                    return BankInterface.USB;
                else if (_bankCommunication is UsbFx2Device)
                    return BankInterface.FX2;
                else
                    return BankInterface.None;
            }
        }

        /// <summary>
        /// Measured in seconds: startTimer multiplies it by 1000, so the default 3 gives a 3000 ms
        /// timer.
        /// </summary>
        public int DefaultTimeout
        {
            get { return this._defaultTimeout; }
        }

        public bool IsTimeout
        {
            // See _isTimeout: it reads true only during a timeout callback.
            get { return this._isTimeout; }
        }
        public int ADCCount
        {
            get { return _adcCount; }
        }
        public int IOCount
        {
            get { return _ioCount; }
        }

        //Command Table
        public ushort CommandWritePioStart
        {
            get { return _commandWritePioStart; }
        }

        public ushort CommandWritePioEnd
        {
            get { return _commandWritePioEnd; }
        }

        public ushort CommandReadDmaStart
        {
            get { return _commandReadDmaStart; }
        }

        public ushort CommandReadDmaEnd
        {
            get { return _commandReadDmaEnd; }
        }

        public ushort CommandWriteDmaStart
        {
            get { return _commandWriteDmaStart; }
        }

        public ushort CommandWriteDmaEnd
        {
            get { return _commandWriteDmaEnd; }
        }

        public byte IsBusy
        {
            get { return this._bufferBusy; }
        }

        public byte IsReady
        {
            get { return this._bufferReady; }
        }

        public ushort LedOn
        {
            get { return _ledOn; }
        }

        public ushort LedTesting
        {
            get { return _ledTesting; }
        }

        public ushort LedFunctionResult
        {
            get { return _ledFunctionResult; }
        }

        public ushort LedOFF
        {
            get { return _ledOFF; }
        }

        public ushort LedProgramming
        {
            get { return _ledProgramming; }
        }

        public ushort LedContactResult
        {
            get { return _ledContactResult; }
        }

        public ushort LedChipRemove
        {
            get { return _ledChipRemove; }
        }

        public byte Write
        {
            get { return _write; }
        }

        public byte Read
        {
            get { return _read; }
        }

        public byte SpiPageProgram
        {
            get { return _spiPageProgram; }
        }

        public byte SpiReadData
        {
            get { return _spiReadData; }
        }

        public byte SpiWRDI
        {
            get { return _spiWRDI; }
        }

        public byte SpiRDSR
        {
            get { return _spiRDSR; }
        }

        public byte SpiWREN
        {
            get { return _spiWREN; }
        }

        public byte SpiChipErase
        {
            get { return _spiChipErase; }
        }

        public byte SpiGetID
        {
            get { return _spiGetID; }
        }

        /// <summary>
        /// These pack flags are read from RunTimeInfo on each access rather than cached.
        /// </summary>
        public bool UsingSingleSocket { get { return RunTimeInfo.CONDITION_FLAGS.UsingSingleSocketPack; } }

        public bool UsingSingleSocketUFS { get { return RunTimeInfo.CONDITION_FLAGS.UsingSingleSocketUFSPack; } }
        public byte PackID { get { return (byte)RunTimeInfo.PackID; } }

        public UserDataManager UserDataManager { get { return _userDataManager; } set { this._userDataManager = value; } }

        public BlockGridManager BlockGridManager { get { return _blockGridManager; } set { this._blockGridManager = value; } }
   
        public ContactManager ContactManager { get { return _contactManager; } set { this._contactManager = value; } }

        public ProjectManager ProjectManager { get { return _ProjectManager; } set { this._ProjectManager = value; } }

        public ulong TargetStartAddress { get { return this._targetStartAddress; } set { this._targetStartAddress = value; } }

        public ulong TargetEndAddress { get { return this._targetEndAddress; } set { this._targetEndAddress = value; } }

        public ulong DeviceDensity { get { return this._deviceDensity; } set { this._deviceDensity = value; } }

        public string SelectFunctionName { get { return this._selectFunctionName; } set { _selectFunctionName = value; } }

        public List<string> ExecuteProgramNameList { get { return this._executeProgramNameList; } set { _executeProgramNameList = value; } }

        public string CurrentItemName { get { return this._currentItemName; } set { this._currentItemName = value; } }

        public int CurrentItemProgress { get { return this._currentItemProgress; } set { this._currentItemProgress = value; } }

        public string CurrentBufferName { get { return this._currentBufferName; } set { this._currentBufferName = value; } }

        public PartNumberInfo CurrentPartNumberInfo { get { return this._currentPartNumberInfo; } set { this._currentPartNumberInfo = value; } }

        public ushort LEDGreenStatus { get { return _preLedGreenStatus; } set { this._preLedGreenStatus = value; } }

        public ushort LEDRedStatus { get { return _preLedRedStatus; } set { this._preLedRedStatus = value; } }

        public bool PSN_Check { get { return _PSN_Check; } set { this._PSN_Check = value; } }
        
        public byte MaxDutCountSW { get { return _MaxDutCountSW; } }

        public ProgramDriverInfo ProgramDriverInfo { get { return this._programDriverInfo; } set { this._programDriverInfo = value; } }

        public Dictionary<string, UserDataConvertInfo> UserDataConvertInfoList { get { return this._userDataConvertInfoList; } set { this._userDataConvertInfoList = value; } }

        public Dictionary<string, List<TargetZone>> TargetZoneList
        {
            // Priority is private buffer over shared buffer. If the current buffer is itself a
            // primary buffer of the project, the stored dictionary is returned whole. Otherwise
            // each primary buffer is scanned for a sub-buffer with the current name, and the
            // matching primary's zones are clipped to that sub-buffer's device range. Needs
            // ProjectManager and CurrentProject to be set.
            get {
                UInt64 start = 0, end = 0;
                //優先權：私有Buffer 》 公用Buffer
                //有預先設定好的TargetZone，同時此私有Buffer也在專案內，使用預設的TargetZone。
                //此私有Buffer也在專案內但沒有預先設定好的TargetZone，將此私有Buffer設定到數字0開始放置。
                // 如果此私有Buffer不在專案內
                //   有Target Zone預先設定好，判斷是否為公用Buffer的區域
                //       是，根據起始值與結束值區分出 TargetZone。
                //       否，不做任何操作，直接傳出目前記憶的TargetZoneList
                //   沒有Target Zone預先設定好，將此Buffer設定到數字0開始放置。

                if (ProjectManager.CurrentProject.BufferSetting.getBufferNameList().Contains(_currentBufferName))
                {//有預先設定好的TargetZone，同時此私有Buffer也在專案內，使用預設的TargetZone。
                    return _targetZoneList;
                }
                else
                {
                    // Ends up holding the primary buffer at which the scan stopped. When no
                    // sub-buffer matches, that is the last primary scanned, and start and end stay
                    // 0.
                    string bufferName = "";
                    //遍歷主Buffer
                    foreach (string item in ProjectManager.CurrentProject.BufferSetting.getBufferNameList())
                    {
                        // Only MultiSubBufferInfo entries have sub-buffers; other primary buffers
                        // are skipped but still update bufferName.
                        var bufferinfo = ProjectManager.CurrentProject.BufferSetting.getBufferInfo(item);
                        bufferName = item;
                        // 是否為MultiSubBufferInfo 以routing樹狀結構下去找
                        if (bufferinfo is MultiSubBufferInfo)
                        {
                            foreach (var subBufferInfo in ((MultiSubBufferInfo)bufferinfo).SubBufferInfoList)
                            {
                                if (subBufferInfo.Name.Equals(_currentBufferName))
                                {
                                    start = (ulong)subBufferInfo.DeviceStart;
                                    end = (ulong)subBufferInfo.DeviceEnd;
                                    break;
                                }
                            }
                        }
                        // A non-zero end is the only sign of a match, so a sub-buffer whose
                        // DeviceEnd is 0 counts as not found and the scan goes on.
                        if (end != 0) { break; }
                    }
                    // Returns a fresh dictionary with one entry, holding only the clipped zones of
                    // that primary buffer. The stored _targetZoneList is left unchanged.
                    if (bufferName != "" && _targetZoneList.Keys.Contains(bufferName))
                    {
                        //Find subBuffer of primaryBufferName by _currentBufferName
                        Dictionary<string, List<TargetZone>> v = new Dictionary<string, List<TargetZone>>();
                        v.Add(bufferName, TargetZoneListByRange(bufferName, start, end));
                        return v;
                    }
                    // Falls back to the full stored dictionary when the primary buffer has no
                    // stored zones.
                    return _targetZoneList;
                }
            }
            // The setter replaces the stored dictionary that the getter filters.
            set { _targetZoneList = value; }
        }

        /// <summary>
        /// Clips the stored zones of one primary buffer to the range start..end (end inclusive),
        /// keeping their order. The dictionary indexer throws KeyNotFoundException when the primary
        /// name is absent.
        /// </summary>
        public List<TargetZone> TargetZoneListByRange(string PrimaryBufferName, ulong start,ulong end)
        {
            List<TargetZone> newTargetZone = new List<TargetZone>();
            foreach (TargetZone item in _targetZoneList[PrimaryBufferName])
            {
                // blockEnd is one past the last byte of the zone; for example a zone at 0x1000 of
                // length 0x1000 gives 0x2000.
                ulong blockEnd = item.BufferStart + item.Length;
                if (blockEnd< start) { continue; }
                // A zone that starts before start but reaches it is restarted at start and keeps
                // its original Length. For example a zone at 0x100 of length 0x100 with start
                // 0x180 becomes (0x180, 0x100), and end is not checked in this case.
                if (item.BufferStart< start && !(start> blockEnd)) { newTargetZone.Add(new TargetZone(start, item.Length, item.ProgramData)); continue; }
                // Zones that lie wholly inside start..end are kept as the same object.
                if(start<= item.BufferStart && !(blockEnd> end)) { newTargetZone.Add(item);  continue; }
                // A zone that crosses end is cut at end inclusive. For example a zone at 0x1000 of
                // length 0x1000 with end 0x17FF becomes (0x1000, 0x800).
                if (item.BufferStart <= end && end < blockEnd) { newTargetZone.Add(new TargetZone(item.BufferStart, end-item.BufferStart+1, item.ProgramData)); continue; }
                // Zones that begin after end are dropped. So is any zone that matches none of the
                // tests above, because nothing is added for it.
                if (end< item.BufferStart) { continue; }
            }
            return newTargetZone;
        }

        /// <summary>
        /// Like the getter's lookup, but for an explicit primary and sub-buffer pair. It returns
        /// false with an empty list when the primary is not a MultiSubBufferInfo, when no
        /// sub-buffer has that name, or when its DeviceEnd is 0.
        /// </summary>
        public bool TargetZoneListbyPrimarySubBuffer(string PrimaryBufferName, string SubBufferName, out List<TargetZone> TargetZoneList)
        {
            UInt64 start = 0, end = 0;
            TargetZoneList = new List<TargetZone>();

            var bufferinfo = ProjectManager.CurrentProject.BufferSetting.getBufferInfo(PrimaryBufferName);
            // 是否為MultiSubBufferInfo 以routing樹狀結構下去找
            if (bufferinfo is MultiSubBufferInfo)
            {
                foreach (var subBufferInfo in ((MultiSubBufferInfo)bufferinfo).SubBufferInfoList)
                {
                    if (subBufferInfo.Name.Equals(SubBufferName))
                    {
                        start = (ulong)subBufferInfo.DeviceStart;
                        end = (ulong)subBufferInfo.DeviceEnd;
                        break;
                    }
                }
            }
            if (end != 0)
            {
                // Unlike the getter, this does not check that the primary name has stored zones,
                // so TargetZoneListByRange throws if it has none.
                TargetZoneList= TargetZoneListByRange(PrimaryBufferName, start, end);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Delay sleeps only while this is true.
        /// </summary>
        public bool SystemStatus { get { return this._isSystemStatus; } set { this._isSystemStatus = value; } }

        public ushort DutStatus { get { return this._dutStatus; } set { this._dutStatus = value; } }

        public ushort BankDutCount { get { return this._bankDutCount; } set { this._bankDutCount = value; } }

        // Check Sum Method
        public int R1 { get { return this._R1; } }

        public int R2 { get { return this._R2; } }

        public int R3 { get { return this._R3; } }

        public int R4 { get { return this._R4; } }

        public int R5 { get { return this._R5; } }

        public int R6 { get { return this._R6; } }

        public int R7 { get { return this._R7; } }

        public int R8 { get { return this._R8; } }

        public int R9 { get { return this._R9; } }

        public int R10 { get { return this._R10; } }

        public int R11 { get { return this._R11; } }

        public int R12 { get { return this._R12; } }

        public byte ResultPass { get { return this._resultPass; } }

        public byte ResultFail { get { return this._resultFail; } }

        public uint RAMSize16KB { get { return this._ramSize16KB; } }

        public uint RAMSize32KB { get { return this._ramSize32KB; } }

        public uint BufferSize64KB { get { return this._bufferSize64KB; } }

        public ulong SDRAMBufferSize { get { return this._sdramBufferSize; } }

        public uint SPISize { get { return this._spiSize; } }

        public uint DataTransferLength512B { get { return this._dataTransferLength512Byte; } }

        public string LogPath { get { return this._logPath; } set { this._logPath = value; } }

        public Dictionary<int, int> SWBinTable { get { return this._swBinTable; } set { _swBinTable = value; } }

        // LCU Driver
        public Dictionary<int, byte> LcuDic { get { return this._lcuDic; } }

        public byte LcuLeft { get { return this._lcuBottom; } }

        public byte LcuRight { get { return this._lcuTop; } }

        /// <summary>
        /// A single-socket pack selects only LCU 0x01; otherwise all eight LCU bits (0xFF) are
        /// selected.
        /// </summary>
        public byte LcuBoth { get { return (RunTimeInfo.CONDITION_FLAGS.UsingSingleSocketPack) ? (byte)0x01 : this._lcuAll; } }

        public byte Buffer1 { get { return this._buffer1; } }

        public byte Buffer2 { get { return this._buffer2; } }

        public byte BufferBoth { get { return this._bufferBoth; } }

        public byte BufferBySystem { get { return this._bufferBySystem; } }

        /// <summary>
        /// Returns the byte codes widened to int.
        /// </summary>
        public int DataSourceBuffer1 { get { return this._dataSourceBuffer1; } }

        public int DataSourceBuffer2 { get { return this._dataSourceBuffer2; } }

        public bool LogFileEnable { get { return this._logFileEnable; } set { this._logFileEnable = value; } }

        public byte GndEnable { get { return this._gndEnable; } }

        public byte GndDisable { get { return this._gndDisable; } }

        /// <summary>
        /// These property names begin with an underscore because the names needed begin with a
        /// digit.
        /// </summary>
        public byte _3_3_Enable { get { return this._3_3Enable; } }

        public byte _3_3_Disable { get { return this._3_3Disable; } }

        //Command Driver
        public byte[] CommandTable { get { return _commandTable; } }

        public byte CommandSystemFF { get { return this._commandSystemFF; } }

        public byte CommandSystemFE { get { return this._commandSystemFE; } }

        public byte CommandSystemFB { get { return this._commandSystemFB; } }

        public byte CommandSystemFA { get { return this._commandSystemFA; } }

        public byte CommandSystemEF { get { return this._commandSystemEF; } }

        public byte CommandWRLcu { get { return this._commandWRLcu; } }

        public byte CommandRDLcu { get { return this._commandRDLcu; } }

        public byte CommandGetData { get { return this._commandGetData; } }

        public byte CommandSetData { get { return this._commandSetData; } }

        public byte CommandWriteDmaExt { get { return this._commandWriteDmaExt; } }

        public byte CommandReadDmaExt { get { return this._commandReadDmaExt; } }

        public byte CommandFX3GetData { get { return this._commanFX3GetData; } }

        public byte CommandFX3SetData { get { return this._commanFX3SetData; } }

        public byte CommanFX3Config { get { return this._commanFX3Config; } }

        public uint commTimeout
        {
            set
            {
                // Clamps into 1 to 99: 0 becomes 1, 150 becomes 99, and 42 is stored as is. Being
                // uint, the value can only be below 1 when it is 0.
                if (value < 1)
                    _timeoutValue = 1;
                else if (value > 99)
                    _timeoutValue = 99;
                else
                    _timeoutValue = value;
            }
            get { return _timeoutValue; }
        }

        #endregion

        #region - Constructor -
        public DriverLibrary(BankCommunication bankComm)
        {
            // Only stores the communication object; BankNumber, QueueLock and BankCommunication
            // all depend on it.
            this._bankCommunication = bankComm;
        }
        #endregion

        #region - Virtual Functions -


        public virtual float transferADCtoVoltage(ushort adcValue)
        {
            // Scales a 12-bit reading to a 5 V range: 2048 gives 2048 * 5 / 4096 = 2.5 V, and 4095
            // gives about 4.9988 V. Values above 4095 are not clamped.
            return (float)((adcValue * 5.0) / 4096);
        }

        public virtual float[] transferADCtoVoltage(ushort[] adcValue)
        {
            // Repeats the formula inline instead of calling the scalar overload, so overriding the
            // scalar version does not change results from this one.
            float[] ret = new float[adcValue.Length];

            for (int i = 0; i < adcValue.Length; i++)
                ret[i] = (float)((adcValue[i] * 5.0) / 4096);

            return ret;
        }

        public virtual void writeBufferToFile(string filePath, byte[] data)
        {
            // FileMode.Append creates the file if it is missing and writes after any existing
            // content, so repeated calls concatenate the buffers.
            FileStream fs = new FileStream(filePath, FileMode.Append);
            BinaryWriter bw = new BinaryWriter(fs as Stream);

            bw.Write(data);

            bw.Close();
            fs.Close();
        }

        /// <summary>
        /// Write-only; the value is read back through CurrentFunctionName.
        /// </summary>
        public string setCurrentFunctionName { set { this._currentFunctionName = value; } }

        public string CurrentFunctionName { get { return this._currentFunctionName; } }

        public virtual CustomCheckCode GetBufferCheckCode(string bufferName)
        {
            // Delegates to RunTimeInfo by buffer name.
            return RunTimeInfo.getCheckCode(bufferName);
        }

        public virtual bool[] GetBlockGridSelect(string BlockGridName)
        {
            // These three block-grid helpers forward to BlockGridManager by grid name.
            return this.BlockGridManager.getEnableFlags(BlockGridName);
        }

        public virtual ulong[] GetBlockGridAddress(string BlockGridName)
        {
            return this.BlockGridManager.getAddress(BlockGridName);
        }

        public virtual bool GetCheckBoxStatus(string BlockGridName)
        {

            return this.BlockGridManager.getPreCheckItemStatus(BlockGridName);
        }

        public virtual int GetScriptDesignControlValue(string FormName, string ControlName)
        {
            int value = 0;
            return value;
        }

        public virtual void DebugLog(string message, bool overrideFlag) {
            // Writes to Site<BankNumber>.txt in the working directory; for bank 2 that is
            // .\Site2.txt. overrideFlag is the StreamWriter append flag, so true appends and false
            // overwrites the file.
            StreamWriter sw = new StreamWriter(@".\Site" + BankNumber + ".txt", overrideFlag);
            sw.WriteLine(message);
            sw.Flush();
            sw.Close();
        }

        public void ReCursivelyLogSiteException(Exception ex) {
            // Every line is written in append mode, so entries accumulate. Recursion on
            // InnerException logs the chain from the outermost exception inward, each inner one
            // after an "Inner exception" marker.
            DebugLog("= = = = = " +DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " = = = = = =", true);
            DebugLog("Message : " + ex.Message,true);
            DebugLog("HelpLink:" + ex.HelpLink, true);
            DebugLog("Stack trace : " + ex.StackTrace, true);
            DebugLog("TargetSite:" +ex.TargetSite.ToString(), true);
            DebugLog("Source : " + ex.Source, true);
            if (ex.InnerException != null) {
                DebugLog("Inner exception :", true);
                ReCursivelyLogSiteException(ex.InnerException);
            }
        }

        public void Delay(int MilliSecond) {
            // When SystemStatus is false this returns at once without waiting.
            if (SystemStatus)
                Procedure.Sleep(MilliSecond);
        }

        public void enableLogFile(bool enable)
        {
            _logFileEnable = enable;
        }

        public virtual void TextDisplay(string Text)
        {
            // Keeps at most the first 20 characters; a 25-character text shows its first 20. A
            // null Text throws.
            string tempText = (Text.Length > 20) ? Text.Substring(0, 20) : Text;            
            Progress.startItem(BankNumber, tempText);
        }

        public virtual void SetSWBin(int dutNumber, int swBin)
        {
            // Inserts or overwrites the bin for this DUT number.
            if (this._swBinTable.ContainsKey(dutNumber))
                this._swBinTable[dutNumber] = swBin;
            else
                this._swBinTable.Add(dutNumber, swBin);
            
            // Any bin other than 201, 223 or 224, including 0, triggers a power cut. The cut then
            // turns off every DUT with a non-zero bin in the table, not only this one.
            if(swBin != 201 && swBin != 223 && swBin != 224)
            {
                if(_swBinTable.Count > 0)
                DisablePowerForErrorSocket();
            }


        }

        private void DisablePowerForErrorSocket()
        {
            // DUT count used to choose the power layout: MaxDutCountSW when it is non-zero,
            // otherwise the value read back from GetMaximunOfDut.
            byte SelectedDUT = 0;

            if (MaxDutCountSW == 0)
            {
                GetMaximunOfDut(out SelectedDUT);
            }
            else
            {
                SelectedDUT = MaxDutCountSW;
            }

            // Starts from the current active-DUT mask and clears bit (key - 1) for each DUT with a
            // non-zero bin. For example a mask of 0x000F with bins {2: 5, 3: 0} gives 0x000D, so
            // only DUT 2 loses power.
            ushort powerOffDutStatus = this._dutStatus;
            foreach(int key in _swBinTable.Keys)
            {
                if (_swBinTable[key] != 0)
                { 
                    powerOffDutStatus &= (ushort)~(1 << (int)(key - 1));
                }
            }
            if (SelectedDUT == 16)
            {
                // With 16 DUTs, odd-numbered DUTs (even bits) go to the rail-1 calls and
                // even-numbered DUTs (odd bits) to the rail-2 calls, each packed into a byte by
                // VCP1Dut or VCP2Dut.
                EnableVCC1(VCP1Dut(powerOffDutStatus));
                EnableVCC2(VCP2Dut(powerOffDutStatus));
                EnableVHH1(VCP1Dut(powerOffDutStatus));
                EnableVHH2(VCP2Dut(powerOffDutStatus));
            }
            else
            {
                EnableVCC1(powerOffDutStatus);
                EnableVCC2(powerOffDutStatus);
                // The byte cast drops the bits for DUTs 9 to 16 before the value widens back to
                // ushort, so those DUTs get VHH disabled on this path.
                EnableVHH1((byte)powerOffDutStatus);
                EnableVHH2((byte)powerOffDutStatus);
            }
        }

        public virtual byte VCP1Dut(ushort VCPDutStatus)
        {
            // Takes bits 0, 2, 4, ..., 14 of the mask and packs them into bits 0 to 7. For example
            // 0x0005 (bits 0 and 2) gives 0x03, and 0x000A gives 0x00.
            ushort selectDutState = 0x0001;
            byte temp = 0x00;

            for (byte i = 0; i < 8; i++)
            {
                if ((VCPDutStatus & selectDutState) != 0)
                    temp |= (byte)(1 << i);

                selectDutState <<= 2;
            }
            return temp;
        }
        public virtual byte VCP2Dut(ushort VCPDutStatus)
        {
            // Same packing, starting at bit 1, so it takes bits 1, 3, ..., 15. For example 0x000A
            // (bits 1 and 3) gives 0x03.
            ushort selectDutState = 0x0002;
            byte temp = 0x00; 

            for (byte i = 0; i < 8; i++)
            {
                if ((VCPDutStatus & selectDutState) != 0)
                    temp |= (byte)(1 << i);

                selectDutState <<= 2;
            }
            return temp;
        }

        public virtual int GetSWBin(int dutNumber)
        {
            // A DUT with no entry reads as 0, the same as an explicit bin of 0.
            if (this._swBinTable.ContainsKey(dutNumber))
                return this._swBinTable[dutNumber];

            return 0;
        }

        public virtual void ClearSWBin()
        {
            // Only empties the table; it does not turn power back on for DUTs switched off
            // earlier.
            this._swBinTable.Clear();
        }

        public byte[] GetCommandTable(byte feature, byte sectorCount,
                                      byte LBALow, byte LBAMid,
                                      byte LBAHigh, byte head,
                                      byte command)
        {
            // Fills positions 0 to 6 and leaves index 7 at 0. The result is copied into
            // _commandTable, so later changes to the returned array do not alter CommandTable.
            byte[] ret = new byte[8];
            this._commandTable = new byte[8];

            ret[this._R1] = feature;
            ret[this._R2] = sectorCount;
            ret[this._R3] = LBALow;
            ret[this._R4] = LBAMid;
            ret[this._R5] = LBAHigh;
            ret[this._R6] = head;
            ret[this._R7] = command;

            ret.CopyTo(this._commandTable, 0);
            return ret;
        }

        public byte[] GetCommandTable(byte subCommand, byte parameter2, byte parameter3,
                                      byte parameter4, byte parameter5, byte reserved6,
                                      byte command, byte reserved8, byte len7_0,
                                      byte len15_8, byte len23_16, byte len31_24)
        {
            // The 32-bit length is passed least-significant byte first at indexes 8 to 11, and the
            // caller must split it. For example 0x00012345 is passed as 0x45, 0x23, 0x01, 0x00.
            byte[] ret = new byte[12];
            this._commandTable = new byte[12];

            ret[this._R1] = subCommand;
            ret[this._R2] = parameter2;
            ret[this._R3] = parameter3;
            ret[this._R4] = parameter4;
            ret[this._R5] = parameter5;
            ret[this._R6] = reserved6;
            ret[this._R7] = command;
            ret[this._R8] = reserved8;
            ret[this._R9] = len7_0;
            ret[this._R10] = len15_8;
            ret[this._R11] = len23_16;
            ret[this._R12] = len31_24;

            ret.CopyTo(this._commandTable, 0);
            return ret;
        }

        // Command Timer
        public void clearTimeout()
        {
            // Lets a caller drop the flag; the timer callback also resets it after raising
            // OnCommandTimeout.
            this._isTimeout = false;
        }

        public virtual void startTimer(ushort command)
        {
            // Uses the fixed 3-second default, not commTimeout.
            startTimer(this._defaultTimeout, command);
        }

        public virtual void startTimer(int timeout, ushort command)
        {
            int dueTime;

            // Timeout is in seconds; 3 gives 3000 ms. A period of -1 makes the timer fire once, so
            // stopTimer must run before it fires to cancel the timeout.
            dueTime = timeout * 1000;
            this._commandTimer = new Timer(CommandTimer_Elapsed, command, dueTime, -1);
        }

        public virtual void stopTimer()
        {
            // Does nothing when no timer is held; otherwise it disposes the timer and forgets it.
            if (this._commandTimer != null)
            {
                this._commandTimer.Dispose();
                this._commandTimer = null;
            }
        }

        public byte[] getSelectedBytes(byte[] sourceArray, int startbyte, int amount)
        {
            // Skip and Take stop at the end of the array: with 10 bytes, start 8 and amount 5 it
            // returns 2 bytes, and a start past the end returns an empty array.
            return sourceArray.Skip(startbyte).Take(amount).ToArray();
        }
        public string PrintSelectedBytes(byte[] sourceArray, int startbyte, int amount)
        {
            // BitConverter.ToString gives hyphen-separated hex pairs such as "01-A0".
            return(BitConverter.ToString(sourceArray.Skip(startbyte).Take(amount).ToArray()));
        }

        public string PrintDutStatus16bitnHex(ushort DutState) {
            // Binary padded to 16 digits plus hex with at least two digits: 0x0005 gives
            // "0000000000000101 = 0x05", and 0x1234 gives "0001001000110100 = 0x1234".
            return  Convert.ToString((int)DutState, 2).PadLeft(16, '0') + " = 0x" + DutState.ToString("X2");
        }

        public string PrintBytesToUTF8String(byte[] value)
        {
            return Encoding.UTF8.GetString(value);
        }

        private void CommandTimer_Elapsed(object command)
        {   
            // Runs on a thread-pool thread when the timer expires. The flag is true only while the
            // handlers below run.
            this._isTimeout = true;
            List<int> FailedDutNums = new List<int>();
            // Collects the 1-based numbers of the DUTs set in DutStatus, looking only at the first
            // BankDutCount bits. For example DutStatus 0x0005 with BankDutCount 4 gives [1, 3].
            for (int i = 0; i < this.BankDutCount; i++)
            {
                if ((this.DutStatus & (1 << i)) == (1 << i))
                    FailedDutNums.Add(i + 1);
            }
            
            if (OnCommandTimeout != null)
                OnCommandTimeout(FailedDutNums, (ushort)command);

            this._isTimeout = false;

        }
        #endregion
    }
}
