/*
 * Drives a USB-attached device by sending command tables and bulk data over a USBCommunication
 * channel and checking each reply. Most commands use one of two paired write-then-read helpers:
 * endpoint 01 with the reply on 0x81, or endpoint 02 with the reply on 0x82. Each helper holds the
 * channel's QueueLock so a command stays paired with its own reply, and a command succeeds only
 * when the reply echoes its command byte. A class byte in the table tells the command sets apart,
 * so one code can mean several things: 0x80 is GetResultAfterUpdatedLcu under CommandEF and
 * FX3GetSiteNumber under CommandFB. The inherited SystemStatus flag carries each outcome forward,
 * and most methods skip the transfer and return false while it is false. BulkWrite and BulkRead
 * put a header-plus-data transfer and a polled status command in sequence.
 */
using System;
using System.IO;
using System.Text;
using DorreVex;
using Ipe300DriverLibrary;

namespace V2UsbApp
{
    public class RdcV2DriverLibrary : USBV2DriverLibrary
    {
        #region Variables

        /// <summary>
        /// 제어를 위한 USB 블럭
        /// </summary>
        private USBCommunication _usbComm = null;

        /// <summary>
        /// Read at the start of each Wait*Ready method. Within this class only those methods write
        /// it, and only ever from true to false; nothing here sets it back to true.
        /// </summary>
        private bool WaitReadyEnable
        {
            get { return _bWaitReadyEnabled; }
            set { _bWaitReadyEnabled = value; }
        }

        /// <summary>
        /// Starts true, so a new instance performs real ready waits until a device reply turns them
        /// off.
        /// </summary>
        private bool _bWaitReadyEnabled = true;

        /// <summary>
        /// Each command method places one of these class bytes in its table beside its own command
        /// code. The same code value is reused across classes, so the class byte is what keeps, for
        /// example, 0x07 under CommandEF apart from 0x07 under CommandFB.
        /// </summary>
        private const byte CommandFF = 0xff; // RDC
        private const byte CommandFB = 0xfb; // FX3
        private const byte CommandFA = 0xfa; // System control
        private const byte CommandEF = 0xef; // Bulk
        private const byte CommandBA = 0xba; // Config

        /// <summary>
        /// Command bytes for the bulk headers that BufferRead, BufferWrite and WriteDma build by
        /// hand, field by field, instead of going through GetCommandTable.
        /// </summary>
        private const byte CommandGetData = 0xe9; // Read Data
        private const byte CommandSetData = 0xea; // Write Data

        #endregion

        #region Constructors

        public RdcV2DriverLibrary(BankCommunication bankComm)
            : base(bankComm)
        {
            // The direct cast throws InvalidCastException when bankComm is not a USBCommunication,
            // so an instance can only be built over that transport.
            _usbComm = (USBCommunication)bankComm;
        }

        /// <summary>
        /// Static, so one lock is shared by every instance in the process. BufferRead takes it as
        /// writer, and BufferWrite and WriteDma take it as readers. A read on any instance
        /// therefore waits until no write holds it, while writes may hold it together.
        /// </summary>
        private static System.Threading.ReaderWriterLock _DMAIoLock = new System.Threading.ReaderWriterLock();

        #endregion

        #region Methods

        /// <summary>
        /// Sends a 12-byte CommandGetData header carrying the requested length, then reads length
        /// bytes from endpoint 0x81 into readData. When SystemStatus is already false, no transfer
        /// happens, readData stays an all-zero array of the requested size and the method returns
        /// false.
        /// </summary>
        public bool BufferRead(out byte[] readData, int length)
        {
            readData = new byte[length];
            byte[] register = new byte[12];

            register[R1] = 0x00;
            register[R2] = 0x00;
            register[R3] = 0x00;
            register[R4] = 0x00;
            register[R5] = 0x00;
            register[R6] = 0x00;
            register[R7] = CommandGetData; // Get Data
            register[R8] = 0x00;
            // Only the low 16 bits of the length go into the header; for example, 0x1234 gives
            // 0x34 here and 0x12 in the next byte. BulkRead clamps its length to BufferSize64KB
            // before it calls this method.
            register[R9] = (Byte)readData.Length;
            register[R10] = (Byte)(readData.Length >> 8);
            register[R11] = 0x00;
            register[R12] = 0x00;
            if (SystemStatus)
            {
                // Holding QueueLock stops this header and its data read from interleaving with
                // commandDataInEndpoint01/02 traffic on the same channel.
                lock (_usbComm.QueueLock)
                {
                    // Taken as writer here, unlike in BufferWrite and WriteDma. ReaderWriterLock
                    // throws ApplicationException if the lock cannot be granted within 10000 ms.
                    _DMAIoLock.AcquireWriterLock(10000);
                    log(register, "BufferRead");

                    // The data read is issued only if the header went out, and the data is logged
                    // only if the read succeeded. A failure at either step leaves SystemStatus
                    // false for the caller.
                    SystemStatus = _usbComm.WriteEndpoint01(register, _timeoutValue);
                    if (SystemStatus)
                        SystemStatus = _usbComm.ReadEndpoint81(ref readData, _timeoutValue);
                    if (SystemStatus)
                        logData(readData, "BufferRead Data");
                    _DMAIoLock.ReleaseWriterLock();
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// Writes loadData to device address WriteAddress on endpoint 01. It first sends a
        /// CommandSetData header with the address and a length rounded up to a multiple of four,
        /// then sends the zero-padded payload. Nothing is sent and false is returned while
        /// SystemStatus is false.
        /// </summary>
        public bool BufferWrite(int WriteAddress, byte[] loadData)
        {
            if (SystemStatus)
            {
                // 4바이트 단위로 Pad
                int LoadLength;
                byte Pad;

                // Worked cases: 8 bytes gives LoadLength 8 and Pad 0, and 10 bytes gives
                // LoadLength 12 and Pad 2.
                if (loadData.Length % 4 == 0)
                {
                    LoadLength = loadData.Length;
                    Pad = 0;
                }
                else
                {
                    LoadLength = ((loadData.Length / 4) + 1) * 4;
                    // The pad byte is 2 for any length that is not a multiple of four, however
                    // many zeros are added. A 9-byte load also becomes 12 bytes with Pad 2,
                    // carrying three zero bytes.
                    Pad = 2;
                }

                byte[] register = new byte[12];
                register[R1] = 0x00;
                register[R2] = 0x00;
                // The address goes out as three bytes, low byte first, and bits above 23 are not
                // sent. Example: 0x012345 gives 0x45, 0x23, 0x01.
                register[R3] = (Byte)WriteAddress; // address
                register[R4] = (Byte)(WriteAddress >> 8);
                register[R5] = (Byte)(WriteAddress >> 16);
                register[R6] = 0x00;
                register[R7] = CommandSetData; // Set Data
                register[R8] = 0x00;
                // The rounded length goes out as three bytes, low byte first. The fourth length
                // position is taken by the pad byte below.
                register[R9] = (Byte)LoadLength;
                register[R10] = (Byte)(LoadLength >> 8);
                register[R11] = (Byte)(LoadLength >> 16);
                register[R12] = Pad;
                // 1) Address 전송

                lock (_usbComm.QueueLock)
                {
                    // Reader lock, so this write can overlap other BufferWrite or WriteDma calls
                    // on other instances, but not a BufferRead that holds the writer lock. It has
                    // the same 10000 ms limit and ApplicationException on expiry.
                    _DMAIoLock.AcquireReaderLock(10000);
                    log(register, "BufferWrite");

                    // The header and the payload go out as two separate transfers on endpoint 01.
                    // The payload is sent only after the header write succeeds, and its result
                    // becomes the method's result.
                    SystemStatus = _usbComm.WriteEndpoint01(register, _timeoutValue);
                    if (SystemStatus)
                    {
                        // Pad 추가하여 전송
                        byte[] writeData = new byte[LoadLength];
                        // The new array starts zeroed, so every byte past loadData.Length is a
                        // zero pad byte. The length sent in the header already counts those zeros.
                        Array.Copy(loadData, 0, writeData, 0, loadData.Length);
                        logData(writeData, "BufferWrite Data");
                        SystemStatus = _usbComm.WriteEndpoint01(writeData, _timeoutValue);
                    }
                    _DMAIoLock.ReleaseReaderLock();
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// Uses the same header-then-payload sequence as BufferWrite, without padding. loadData
        /// goes out exactly as given. The header carries its exact length in four bytes, low byte
        /// first, and the last byte holds bits 24-31 of the length where BufferWrite puts its pad
        /// flag.
        /// </summary>
        public bool WriteDma(int WriteAddress, byte[] loadData)
        {
            if (SystemStatus)
            {

                byte[] register = new byte[12];

                register[R1] = 0x00;
                register[R2] = 0x00;
                // The address is packed the same way as in BufferWrite: three bytes, low byte
                // first, and bits above 23 are not sent.
                register[R3] = (Byte)WriteAddress; // address
                register[R4] = (Byte)(WriteAddress >> 8);
                register[R5] = (Byte)(WriteAddress >> 16);
                register[R6] = 0x00;
                register[R7] = CommandSetData; // Set Data
                register[R8] = 0x00;
                // Example: a 0x00012345-byte load gives length bytes 0x45, 0x23, 0x01, 0x00.
                register[R9] = (Byte)loadData.Length;
                register[R10] = (Byte)((loadData.Length >> 8));
                register[R11] = (Byte)(loadData.Length >> 16);
                register[R12] = (Byte)(loadData.Length >> 24);

                lock (_usbComm.QueueLock)
                {
                    _DMAIoLock.AcquireReaderLock(10000);
                    log(register, "WriteDma");

                    // Unlike BufferWrite, no zero-filled copy is made; loadData itself is written
                    // once the header succeeds.
                    SystemStatus = _usbComm.WriteEndpoint01(register, _timeoutValue);

                    if (SystemStatus)
                    {
                        SystemStatus = _usbComm.WriteEndpoint01(loadData, _timeoutValue);
                    }
                    _DMAIoLock.ReleaseReaderLock();
                }
        }
            return SystemStatus;
        }

        /// <summary>
        /// Sends command 0x02 in the CommandEF set on endpoint 01. It succeeds only when the
        /// transfer completes and the reply echoes 0x02; no other reply byte is used.
        /// </summary>
        public override bool UpdateLCU()
        {
            byte Command = 0x02;
            if (SystemStatus)
            {
                byte[] register = GetCommandTable(Command, 0x00, 0x00, 0x00, 0x00, 0x00, CommandEF,
                    0x00, 0x00, 0x00, 0x00, 0x00);

                log(register, "UpdateLcu");
                // commandDataInEndpoint01 replaces register with the reply array. The log call
                // after it therefore records what the device sent back, not the request.
                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");

                if (SystemStatus)
                    SystemStatus = register[R1] == Command;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Has the same shape as UpdateLCU, with command 0x03: one EF-class transfer on endpoint 01
        /// and an echo check.
        /// </summary>
        public override bool ResetLCU()
        {
            byte Command = 0x03;
            if (SystemStatus)
            {
                byte[] register = GetCommandTable(Command, 0x00, 0x00, 0x00, 0x00, 0x00, CommandEF,
                    0x00, 0x00, 0x00, 0x00, 0x00);
                log(register, "ResetLcu");
                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");
                if (SystemStatus)
                    SystemStatus = register[R1] == Command;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Same command code as SelectLCU, but sent to the EF class instead of FF.
        /// </summary>
        public bool RdcSelectLcu(byte lcu)
        {
            byte Command = 0x07;
            if (SystemStatus)
            {
                byte[] register = GetCommandTable(Command, lcu, 0x00, 0x00, 0x00, 0x00, CommandEF,
                    0x00, 0x00, 0x00, 0x00, 0x00);
                log(register, "RdcSelectLcu");
                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");
                if (SystemStatus)
                    SystemStatus = register[R1] == Command;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Sets how many bytes the next bulk read will fetch. BulkRead calls it before it polls
        /// CheckBulkRead and then calls BufferRead with the same length.
        /// </summary>
        public bool SetBulkReadSize(UInt16 length)
        {
            byte Command = 0x0E;

            if (SystemStatus)
            {
                // BitConverter follows the machine's byte order. On a little-endian machine, 512
                // (0x0200) gives data[0] = 0x00 and data[1] = 0x02, the same bytes the two-byte
                // overload below takes directly.
                Byte[] data = BitConverter.GetBytes(length);
                byte[] register = GetCommandTable(Command, data[0], data[1], 0x00, 0x00, 0x00, CommandEF,
                    0x00, 0x00, 0x00, 0x00, 0x00);
                log(register, "SetBulkReadSize");
                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");
                if (SystemStatus)
                    SystemStatus = register[R1] == Command;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Sends the same command 0x0E as the UInt16 overload, with the length given as its low
        /// byte and then its high byte.
        /// </summary>
        public bool SetBulkReadSize(byte length7_0, byte length15_8)
        {
            byte Command = 0x0E;

            if (SystemStatus)
            {
                byte[] register = GetCommandTable(Command, length7_0, length15_8, 0x00, 0x00, 0x00, CommandEF,
                    0x00, 0x00, 0x00, 0x00, 0x00);
                log(register, "SetBulkReadSize");
                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");
                if (SystemStatus)
                    SystemStatus = register[R1] == Command;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Command 0x7F with argument 1. DisableSramToFifo sends the same code with argument 0, so
        /// only the first argument byte chooses between them.
        /// </summary>
        public override bool EnableSRAMToFIFO()
        {
            byte Command = 0x7F;
            if (SystemStatus)
            {
                byte[] register = GetCommandTable(Command, 0x01, 0x00, 0x00, 0x00, 0x00, CommandEF,
                    0x00, 0x00, 0x00, 0x00, 0x00);
                log(register, "EnableSramToFifo");
                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");
                if (SystemStatus)
                    SystemStatus = register[R1] == Command;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Sends command 0x7F with argument 0, the counterpart of EnableSRAMToFIFO's argument 1. It
        /// is checked the same way, by the echo of 0x7F.
        /// </summary>
        public bool DisableSramToFifo()
        {
            byte Command = 0x7F;
            if (SystemStatus)
            {
                byte[] register = GetCommandTable(Command, 0x00, 0x00, 0x00, 0x00, 0x00, CommandEF,
                    0x00, 0x00, 0x00, 0x00, 0x00);
                log(register, "DisableSramToFifo");
                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");
                if (SystemStatus)
                    SystemStatus = register[R1] == Command;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Returns the reply byte after the echoed command as status. status stays 0 when
        /// SystemStatus was false, the transfer failed or the echo did not match, so a 0 status can
        /// also mean the query did not complete.
        /// </summary>
        public override bool GetResultAfterUpdatedLcu(out byte status)
        {
            byte Command = 0x80;
            status = 0;
            if (SystemStatus)
            {
                byte[] register = GetCommandTable(Command, 0x00, 0x00, 0x00, 0x00, 0x00, CommandEF,
                    0x00, 0x00, 0x00, 0x00, 0x00);
                log(register, "GetResultAfterUpdatedLcu");
                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");
                if (SystemStatus)
                {
                    SystemStatus = register[R1] == Command;
                    if (SystemStatus)
                        status = register[R2];
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// Command 0x81 in the EF set. BulkWrite polls it and keeps going while the returned status
        /// equals IsBusy.
        /// </summary>
        public bool CheckBulkWrite(out byte status)
        {
            byte Command = 0x81;
            status = 0;
            if (SystemStatus)
            {
                byte[] register = GetCommandTable(Command, 0x00, 0x00, 0x00, 0x00, 0x00, CommandEF,
                    0x00, 0x00, 0x00, 0x00, 0x00);
                log(register, "CheckBulkWrite");
                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");
                if (SystemStatus)
                {
                    SystemStatus = register[R1] == Command;
                    if (SystemStatus)
                        status = register[R2];
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// Command 0x82 in the EF set. BulkRead polls it after SetBulkReadSize until the status
        /// differs from IsBusy.
        /// </summary>
        public bool CheckBulkRead(out byte status)
        {
            byte Command = 0x82;
            status = 0;
            if (SystemStatus)
            {
                byte[] register = GetCommandTable(Command, 0x00, 0x00, 0x00, 0x00, 0x00, CommandEF,
                    0x00, 0x00, 0x00, 0x00, 0x00);
                log(register, "CheckBulkRead");
                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");
                if (SystemStatus)
                {
                    SystemStatus = register[R1] == Command;
                    if (SystemStatus)
                        status = register[R2];
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// Uses command 0x84 in the EF set on endpoint 01. FX3GetnSTATUSofFPGA sends the same code
        /// in the FB set on endpoint 02.
        /// </summary>
        public bool GetSystemFPGAStatus(out byte status)
        {
            byte Command = 0x84;
            status = 0x00;

            if (SystemStatus)
            {
                byte[] register = GetCommandTable(Command, 0x00, 0x00, 0x00, 0x00, 0x00, CommandEF,
                    0x00, 0x00, 0x00, 0x00, 0x00);
                log(register, "Get System FPGA Status");
                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");
                if (SystemStatus)
                {
                    SystemStatus = register[R1] == Command;
                    if (SystemStatus)
                        status = register[R2];
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// Does not check SystemStatus. It always sends, and its echo result is assigned to
        /// SystemStatus, so a success here sets the flag true even after an earlier failure.
        /// </summary>
        public override bool SelectLCU(byte lcu)
        {
            byte Command = 0x07; // SIU Command로 변경
            byte[] register = GetCommandTable(Command, lcu, 0x00, 0x00, 0x00, 0x00, CommandFF,
                0x00, 0x00, 0x00, 0x00, 0x00);
            log(register, "SelectLcu");
            SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
            log(register, "Output");
            if (SystemStatus)
                SystemStatus = register[R1] == Command;
            return SystemStatus;
        }

        /// <summary>
        /// The three arguments fill the first three argument bytes in the order data, select, pack.
        /// Like SelectLCU, it always sends regardless of SystemStatus and assigns its own outcome
        /// to the flag.
        /// </summary>
        public override bool PICAction(byte data, byte select, byte pack)
        {
            byte Command = 0x0F; // SIU Command로 변경
            byte[] register = GetCommandTable(Command, data, select, pack, 0x00, 0x00, CommandFF,
                0x00, 0x00, 0x00, 0x00, 0x00);
            log(register, "PICAction");
            SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
            log(register, "Output");
            if (SystemStatus)
                SystemStatus = register[R1] == Command;
            return SystemStatus;
        }

        /// <summary>
        /// Always sends regardless of SystemStatus. data receives the reply byte after the echo,
        /// and stays 0 when the transfer or the echo check fails.
        /// </summary>
        public override bool GetUart8Data(out byte data)
        {
            byte Command = 0x8C; // SIU Command로 변경
            data = 0;

            byte[] register = GetCommandTable(Command, 0x00, 0x00, 0x00, 0x00, 0x00, CommandFF,
                0x00, 0x00, 0x00, 0x00, 0x00);
            log(register, "GetUart8Data");
            SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
            log(register, "Output");
            if (SystemStatus)
            {
                SystemStatus = register[R1] == Command;
                if (SystemStatus)
                    data = register[R2];
            }
            return SystemStatus;
        }

        /// <summary>
        /// Always sends regardless of SystemStatus. The value is built from four reply bytes,
        /// lowest first: 0x78 at R2, 0x56 at R3, 0x34 at R4 and 0x12 at R5 give 0x12345678.
        /// </summary>
        public override bool GetProgramMode(out UInt32 programmerMode)
        {
            byte Command = 0xF5;
            programmerMode = 0;

            byte[] register = GetCommandTable(Command, 0x00, 0x00, 0x00, 0x00, 0x00, CommandFF,
                0x00, 0x00, 0x00, 0x00, 0x00);
            log(register, "GetProgrammerMode");
            SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
            log(register, "Output");
            if (SystemStatus)
            {
                SystemStatus = register[R1] == Command;
                if (SystemStatus)
                    programmerMode = (uint)register[R5] << 24 |
                        (uint)register[R4] << 16 |
                        (uint)register[R3] << 8 |
                        register[R2];
            }
            return SystemStatus;
        }

        /// <summary>
        /// Builds version with R5 as major and R4 as minor, then R3 as build and R2 as revision.
        /// Bytes 1, 2, 3, 4 at R5 down to R2 give 1.2.3.4. On any failure version stays new
        /// Version(), which is 0.0.
        /// </summary>
        public override bool GetSystemFPGAVersion(out Version version)
        {
            byte Command = 0xfe;
            version = new Version();

            if (SystemStatus)
            {
                byte[] register = GetCommandTable(Command, 0x00, 0x00, 0x00, 0x00, 0x00, CommandFF,
                    0x00, 0x00, 0x00, 0x00, 0x00);
                log(register, "GetSystemFpgaVersion");
                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");
                if (SystemStatus)
                {
                    SystemStatus = register[R1] == Command;
                    if (SystemStatus)
                        version = new Version(register[R5], register[R4], register[R3], register[R2]);
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// Uses the same byte assembly as GetProgramMode: R2 is the lowest byte and R5 the highest.
        /// ppgaId stays 0 on any failure.
        /// </summary>
        public override bool GetSystemFPGAID(out UInt32 ppgaId)
        {
            byte Command = 0xFF;
            ppgaId = 0;

            if (SystemStatus)
            {
                byte[] register = GetCommandTable(Command, 0x00, 0x00, 0x00, 0x00, 0x00, CommandFF,
                    0x00, 0x00, 0x00, 0x00, 0x00);
                log(register, "GetSystemFpgaId");
                SystemStatus = commandDataInEndpoint01(ref register, _timeoutValue);
                log(register, "Output");
                if (SystemStatus)
                {
                    SystemStatus = register[R1] == Command;
                    if (SystemStatus)
                        ppgaId = (uint)(register[R2] |
                            (uint)register[R3] << 8 |
                            (uint)register[R4] << 16 |
                            (uint)register[R5] << 24);
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// From here on, the CommandFB methods go through commandDataInEndpoint02, writing on
        /// endpoint 02 and reading the reply from 0x82. In this set, commands 0x01 through 0x17 set
        /// lines or trigger actions, and codes from 0x80 up return values.
        /// </summary>
        public override bool FX3HardResetSystemFPGA()
        {
            byte Command = 0x01;
            if (SystemStatus)
            {
                byte[] register = GetCommandTable(Command, 0x00, 0x00, 0x00, 0x00, 0x00, CommandFB,
                    0x00, 0x00, 0x00, 0x00, 0x00);
                log(register, "FX3HardResetSystemFpga");
                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");
                if (SystemStatus)
                    SystemStatus = register[R1] == Command;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Sends 0x02 to drive MSEL1 high. It pairs with FX3SetSystemFPGAMSEL1Lo, which sends 0x03
        /// on the same path.
        /// </summary>
        public override bool FX3SetSystemFPGAMSEL1Hi()
        {
            byte Command = 0x02;
            if (SystemStatus)
            {
                byte[] register = GetCommandTable(Command, 0x00, 0x00, 0x00, 0x00, 0x00, CommandFB,
                    0x00, 0x00, 0x00, 0x00, 0x00);
                log(register, "FX3SetSystemFpgaMsel1Hi");
                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");
                if (SystemStatus)
                    SystemStatus = register[R1] == Command;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Sends 0x03, the low counterpart of FX3SetSystemFPGAMSEL1Hi's 0x02.
        /// </summary>
        public override bool FX3SetSystemFPGAMSEL1Lo()
        {
            byte Command = 0x03;
            if (SystemStatus)
            {
                byte[] register = GetCommandTable(Command, 0x00, 0x00, 0x00, 0x00, 0x00, CommandFB,
                    0x00, 0x00, 0x00, 0x00, 0x00);
                log(register, "FX3SetSystemFpgaMsel1Lo");
                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");
                if (SystemStatus)
                    SystemStatus = register[R1] == Command;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Sends command 0x04 on the FB path, then waits before the echo check.
        /// </summary>
        public override bool FX3ReloadSystemFPGA()
        {
            byte Command = 0x04;
            if (SystemStatus)
            {
                byte[] register = GetCommandTable(Command, 0x00, 0x00, 0x00, 0x00, 0x00, CommandFB,
                    0x00, 0x00, 0x00, 0x00, 0x00);
                log(register, "FX3ReloadSystemFpga");
                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");

                // The wait runs whether or not the transfer succeeded, and it comes before the
                // echo is checked.
                Procedure.Sleep(1);    // System FPGA를 리셋시킨 후 Reload할 수 있으므로 1ms 대기

                if (SystemStatus)
                    SystemStatus = register[R1] == Command;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Sends 0x05 to drive nCE high. The low counterpart sends 0x06.
        /// </summary>
        public override bool FX3SetFPGAnCEtoHi()
        {
            byte Command = 0x05;
            if (SystemStatus)
            {
                byte[] register = GetCommandTable(Command, 0x00, 0x00, 0x00, 0x00, 0x00, CommandFB,
                    0x00, 0x00, 0x00, 0x00, 0x00);
                log(register, "FX3SetFpganCEHi");
                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");
                if (SystemStatus)
                    SystemStatus = register[R1] == Command;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Sends 0x06, the low counterpart of FX3SetFPGAnCEtoHi's 0x05.
        /// </summary>
        public override bool FX3SetFPGAnCEtoLo()
        {
            byte Command = 0x06;
            if (SystemStatus)
            {
                byte[] register = GetCommandTable(Command, 0x00, 0x00, 0x00, 0x00, 0x00, CommandFB,
                    0x00, 0x00, 0x00, 0x00, 0x00);
                log(register, "FX3SetFpganCELo");
                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");
                if (SystemStatus)
                    SystemStatus = register[R1] == Command;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Sends 0x07 to turn the speaker on. FX3SetSpeakerOff sends 0x08.
        /// </summary>
        public override bool FX3SetSpeakerOn()
        {
            byte Command = 0x07;
            if (SystemStatus)
            {
                byte[] register = GetCommandTable(Command, 0x00, 0x00, 0x00, 0x00, 0x00, CommandFB,
                    0x00, 0x00, 0x00, 0x00, 0x00);
                log(register, "FX3SetSpeakerOn");
                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");
                if (SystemStatus)
                    SystemStatus = register[R1] == Command;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Sends 0x08, the counterpart of FX3SetSpeakerOn's 0x07.
        /// </summary>
        public override bool FX3SetSpeakerOff()
        {
            byte Command = 0x08;
            if (SystemStatus)
            {
                byte[] register = GetCommandTable(Command, 0x00, 0x00, 0x00, 0x00, 0x00, CommandFB,
                    0x00, 0x00, 0x00, 0x00, 0x00);
                log(register, "FX3SetSpeakerOff");
                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");
                if (SystemStatus)
                    SystemStatus = register[R1] == Command;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Sends 0x09 to drive SPI select high. The low counterpart sends 0x0A.
        /// </summary>
        public override bool FX3SetSPISelectHi()
        {
            byte Command = 0x09;
            if (SystemStatus)
            {
                byte[] register = GetCommandTable(Command, 0x00, 0x00, 0x00, 0x00, 0x00, CommandFB,
                    0x00, 0x00, 0x00, 0x00, 0x00);
                log(register, "FX3SetSpiSelectHi");
                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");
                if (SystemStatus)
                    SystemStatus = register[R1] == Command;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Sends 0x0A, the low counterpart of FX3SetSPISelectHi's 0x09.
        /// </summary>
        public override bool FX3SetSPISelectLo()
        {
            byte Command = 0x0A;
            if (SystemStatus)
            {
                byte[] register = GetCommandTable(Command, 0x00, 0x00, 0x00, 0x00, 0x00, CommandFB,
                    0x00, 0x00, 0x00, 0x00, 0x00);
                log(register, "FX3SetSpiSelectLo");
                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");
                if (SystemStatus)
                    SystemStatus = register[R1] == Command;
            }
            return SystemStatus;
        }

        /// <summary>
        /// The LED commands run in pairs where the odd code is off and the next even code is on:
        /// green 0x0B/0x0C, yellow 0x0D/0x0E, red 0x0F/0x10.
        /// </summary>
        public override bool FX3SetGreenLEDOff()
        {
            byte Command = 0x0B;
            if (SystemStatus)
            {
                byte[] register = GetCommandTable(Command, 0x00, 0x00, 0x00, 0x00, 0x00, CommandFB,
                    0x00, 0x00, 0x00, 0x00, 0x00);
                log(register, "FX3SetGreenLedOff");
                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");
                if (SystemStatus)
                    SystemStatus = register[R1] == Command;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Sends 0x0C, the "on" half of the green pair.
        /// </summary>
        public override bool FX3SetGreenLEDOn()
        {
            byte Command = 0x0C;
            if (SystemStatus)
            {
                byte[] register = GetCommandTable(Command, 0x00, 0x00, 0x00, 0x00, 0x00, CommandFB,
                    0x00, 0x00, 0x00, 0x00, 0x00);
                log(register, "FX3SetGreenLedOn");
                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");
                if (SystemStatus)
                    SystemStatus = register[R1] == Command;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Sends 0x0D, the "off" half of the yellow pair.
        /// </summary>
        public override bool FX3SetYellowLEDOff()
        {
            byte Command = 0x0D;
            if (SystemStatus)
            {
                byte[] register = GetCommandTable(Command, 0x00, 0x00, 0x00, 0x00, 0x00, CommandFB,
                    0x00, 0x00, 0x00, 0x00, 0x00);
                log(register, "FX3SetYellowLedOff");
                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");
                if (SystemStatus)
                    SystemStatus = register[R1] == Command;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Sends 0x0E, the "on" half of the yellow pair.
        /// </summary>
        public override bool FX3SetYellowLEDOn()
        {
            byte Command = 0x0E;
            if (SystemStatus)
            {
                byte[] register = GetCommandTable(Command, 0x00, 0x00, 0x00, 0x00, 0x00, CommandFB,
                    0x00, 0x00, 0x00, 0x00, 0x00);
                log(register, "FX3SetYellowLedOn");
                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");
                if (SystemStatus)
                    SystemStatus = register[R1] == Command;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Sends 0x0F, the "off" half of the red pair.
        /// </summary>
        public override bool FX3SetRedLEDOff()
        {
            byte Command = 0x0F;
            if (SystemStatus)
            {
                byte[] register = GetCommandTable(Command, 0x00, 0x00, 0x00, 0x00, 0x00, CommandFB,
                    0x00, 0x00, 0x00, 0x00, 0x00);
                log(register, "FX3SetRedLedOff");
                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");
                if (SystemStatus)
                    SystemStatus = register[R1] == Command;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Sends 0x10, the "on" half of the red pair.
        /// </summary>
        public override bool FX3SetRedLEDOn()
        {
            byte Command = 0x10;
            if (SystemStatus)
            {
                byte[] register = GetCommandTable(Command, 0x00, 0x00, 0x00, 0x00, 0x00, CommandFB,
                    0x00, 0x00, 0x00, 0x00, 0x00);
                log(register, "FX3SetRedLedOn");
                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");
                if (SystemStatus)
                    SystemStatus = register[R1] == Command;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Sends 0x11 to drive nReset high. FX3SetnResetofSystemFPGALo sends 0x12.
        /// </summary>
        public override bool FX3SetnResetofSystemFPGAHi()
        {
            byte Command = 0x11;
            if (SystemStatus)
            {
                byte[] register = GetCommandTable(Command, 0x00, 0x00, 0x00, 0x00, 0x00, CommandFB,
                    0x00, 0x00, 0x00, 0x00, 0x00);
                log(register, "FX3SetnResetofSystemFpgaHi");
                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");
                if (SystemStatus)
                    SystemStatus = register[R1] == Command;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Sends 0x12, the low counterpart of the nReset high command 0x11.
        /// </summary>
        public override bool FX3SetnResetofSystemFPGALo()
        {
            byte Command = 0x12;
            if (SystemStatus)
            {
                byte[] register = GetCommandTable(Command, 0x00, 0x00, 0x00, 0x00, 0x00, CommandFB,
                    0x00, 0x00, 0x00, 0x00, 0x00);
                log(register, "FX3 Set nReset of System FPGA Lo");
                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");
                if (SystemStatus)
                    SystemStatus = register[R1] == Command;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Sends 0x13 to drive nCONFIG high. The low counterpart sends 0x14.
        /// </summary>
        public override bool FX3SetnCONFIGHi()
        {
            byte Command = 0x13;
            if (SystemStatus)
            {
                byte[] register = GetCommandTable(Command, 0x00, 0x00, 0x00, 0x00, 0x00, CommandFB,
                    0x00, 0x00, 0x00, 0x00, 0x00);
                log(register, "FX3SetnConfigHi");
                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");
                if (SystemStatus)
                    SystemStatus = register[R1] == Command;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Sends 0x14, the low counterpart of FX3SetnCONFIGHi's 0x13.
        /// </summary>
        public override bool FX3SetnCONFIGLo()
        {
            byte Command = 0x14;
            if (SystemStatus)
            {
                byte[] register = GetCommandTable(Command, 0x00, 0x00, 0x00, 0x00, 0x00, CommandFB,
                    0x00, 0x00, 0x00, 0x00, 0x00);
                log(register, "FX3SetnConfigLo");
                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");
                if (SystemStatus)
                    SystemStatus = register[R1] == Command;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Sends 0x15 to drive ASnCS high. The low counterpart sends 0x16.
        /// </summary>
        public override bool FX3SetASnCSHi()
        {
            byte Command = 0x15;
            if (SystemStatus)
            {
                byte[] register = GetCommandTable(Command, 0x00, 0x00, 0x00, 0x00, 0x00, CommandFB,
                    0x00, 0x00, 0x00, 0x00, 0x00);
                log(register, "FX3SetASnCSHi");
                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");
                if (SystemStatus)
                    SystemStatus = register[R1] == Command;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Sends 0x16, the low counterpart of FX3SetASnCSHi's 0x15.
        /// </summary>
        public override bool FX3SetASnCSLo()
        {
            byte Command = 0x16;
            if (SystemStatus)
            {
                byte[] register = GetCommandTable(Command, 0x00, 0x00, 0x00, 0x00, 0x00, CommandFB,
                    0x00, 0x00, 0x00, 0x00, 0x00);
                log(register, "FX3SetASnCSLo");
                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");
                if (SystemStatus)
                    SystemStatus = register[R1] == Command;
            }
            return SystemStatus;
        }

        /// <summary>
        /// Sends 0x17, the highest of the FB action codes used here. Success means only that the
        /// device echoed 0x17.
        /// </summary>
        public override bool FX3HardResetRDC()
        {
            byte Command = 0x17;
            if (SystemStatus)
            {
                byte[] register = GetCommandTable(Command, 0x00, 0x00, 0x00, 0x00, 0x00, CommandFB,
                    0x00, 0x00, 0x00, 0x00, 0x00);
                log(register, "FX3HardResetRDC");
                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");
                if (SystemStatus)
                    SystemStatus = register[R1] == Command;
            }
            return SystemStatus;
        }

        /// <summary>
        /// bankNumber comes from one reply byte, so it ranges from 0 to 255. It stays 0 on any
        /// failure and cannot be told apart from a real bank 0 without the return value.
        /// </summary>
        public override bool FX3GetSiteNumber(out int bankNumber)
        {
            byte Command = 0x80;
            bankNumber = 0;
            if (SystemStatus)
            {
                byte[] register = GetCommandTable(Command, 0x00, 0x00, 0x00, 0x00, 0x00, CommandFB,
                    0x00, 0x00, 0x00, 0x00, 0x00);
                log(register, "FX3GetSiteNumber");
                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");
                if (SystemStatus)
                {
                    SystemStatus = register[R1] == Command;
                    if (SystemStatus)
                        bankNumber = register[R2];
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// Sends command 0x81 on the FB path. status is the reply byte after the echo, and stays 0
        /// when the query fails.
        /// </summary>
        public override bool FX3GetResultAfterReloadFPGA(out byte status)
        {
            byte Command = 0x81;
            status = 0;
            if (SystemStatus)
            {
                byte[] register = GetCommandTable(Command, 0x00, 0x00, 0x00, 0x00, 0x00, CommandFB,
                    0x00, 0x00, 0x00, 0x00, 0x00);
                log(register, "FX3GetResultAfterReloadFpga");

                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");
                if (SystemStatus)
                {
                    SystemStatus = register[R1] == Command;
                    if (SystemStatus)
                        status = register[R2];
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// Sends command 0x82 on the FB path. It returns its status byte the same way as
        /// FX3GetResultAfterReloadFPGA.
        /// </summary>
        public override bool FX3GetYesKeyStatus(out byte status)
        {
            byte Command = 0x82;
            status = 0;
            if (SystemStatus)
            {
                byte[] register = GetCommandTable(Command, 0x00, 0x00, 0x00, 0x00, 0x00, CommandFB,
                    0x00, 0x00, 0x00, 0x00, 0x00);
                log(register, "FX3GetYesKeyStatus");
                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");
                if (SystemStatus)
                {
                    SystemStatus = register[R1] == Command;
                    if (SystemStatus)
                        status = register[R2];
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// Sends command 0x83 with a device-side wait time and waits up to timeout for the reply.
        /// ramStatus becomes IsReady only when the reply reports exactly 0x01. This method is one
        /// of three variants of 0x83; they differ only in which argument byte selects the target
        /// and which reply byte carries its status.
        /// </summary>
        public override bool WaitRamReady(out byte ramStatus, uint timeout)
        {
            byte Command = 0x83;
            ramStatus = IsBusy;

            if (!WaitReadyEnable)
                return true;

            byte btRc = 0x00;
            // Worked values: timeout 5 gives 5000, which is above 1500, so 4000 (0x0FA0) is sent
            // as 0xA0 then 0x0F. Timeout 1 gives 1000, which is not above 1500, so 500 is sent.
            // Only the low 16 bits of fx3_timeout are placed in the command.
            uint fx3_timeout = timeout * 1000;  //FX3 is uint

            if (fx3_timeout > 1500)
                fx3_timeout -= 1000;            //마진타임 1000msec 제거
            else
                fx3_timeout = 500;              //timeout값이 너무 작으면 

            // This floor applies only to the host-side wait passed to commandDataInEndpoint02.
            // fx3_timeout is already computed from the caller's value, so the floor does not
            // change what the device is told.
            if (timeout < _timeoutValue)
                timeout = _timeoutValue;

            if (SystemStatus)
            {
                // The RAM variant sets the third argument byte to 1 and reads its status from R4.
                // WaitLcuReady sets the first argument byte and reads R2, and WaitLcuOrBufferReady
                // sets the first two and reads R2 and R3.
                byte[] register = GetCommandTable(Command, 0x00, 0x00, 0x01, 0x00, 0x00, CommandFB,
                    0x00, (byte)(fx3_timeout & 0xff), (byte)((fx3_timeout >> 8) & 0x00ff), 0x00, 0x00);
                log(register, "FX3WaitRamReady");
                SystemStatus = commandDataInEndpoint02(ref register, timeout);
                log(register, "Output");
                if (SystemStatus)
                {
                    btRc = register[R4];

                    // A reply of 0x22, 0x33, 0x44 in bytes 2 to 4 turns off all later ready waits
                    // for this instance. After that, every Wait*Ready method returns true at once
                    // and leaves its status Busy.
                    if (register[R2] == 0x22 && register[R3] == 0x33 && register[R4] == 0x44)
                        WaitReadyEnable = false;
                        
                    SystemStatus = register[R1] == Command;
                }
            }
            // Only the exact value 0x01 counts as ready. Any other byte, or a skipped or failed
            // transfer that left btRc at 0, keeps ramStatus at IsBusy.
            if (btRc == 0x01)
                ramStatus = IsReady;

            return SystemStatus;
        }

        /// <summary>
        /// Works like WaitRamReady, with the same timeout derivation and host-side floor, but
        /// selects the LCU through the first argument byte and reads its status from R2.
        /// </summary>
        public override bool WaitLcuReady(out byte lcuStatus, uint timeout)
        {
            byte Command = 0x83;
            lcuStatus = IsBusy;

            if (!WaitReadyEnable)
                return true;

            byte btRc = 0x00;
            uint fx3_timeout = timeout * 1000;  //FX3 is uint
            if (fx3_timeout > 1500)
                fx3_timeout -= 1000;            //마진타임 1000msec 제거
            else
                fx3_timeout = 500;              //timeout값이 너무 작으면 

            if (timeout < _timeoutValue)
                timeout = _timeoutValue;

            if (SystemStatus)
            {
                byte[] register = GetCommandTable(Command, 0x01, 0x00, 0x00, 0x00, 0x00, CommandFB,
                    0x00, (byte)(fx3_timeout & 0xff), (byte)((fx3_timeout >> 8) & 0x00ff), 0x00, 0x00);
                log(register, "FX3WaitLcuReady");
                SystemStatus = commandDataInEndpoint02(ref register, timeout);
                log(register, "Output");
                if (SystemStatus)
                {
                    btRc = register[R2];

                    // The marker check is on the same three bytes as in WaitRamReady. Because R2
                    // is the LCU status here, a marker reply leaves btRc at 0x22 and lcuStatus at
                    // IsBusy.
                    if (register[R2] == 0x22 && register[R3] == 0x33 && register[R4] == 0x44)
                        WaitReadyEnable = false;

                    SystemStatus = register[R1] == Command;
                }
            }
            if (btRc == 0x01)
                lcuStatus = IsReady;

            return SystemStatus;
        }

        /// <summary>
        /// Combines the LCU and buffer waits in one 0x83 request, with both of the first two
        /// argument bytes set to 1. It returns an independent status for each.
        /// </summary>
        public override bool WaitLcuOrBufferReady(out byte lcuStatus, out byte bufferStatus, uint timeout)
        {
            byte Command = 0x83;
            lcuStatus = IsBusy;
            bufferStatus = IsBusy;

            if (!WaitReadyEnable)
                return true;

            byte lcu_btRc = 0x00;
            byte buffer_btRc = 0x00;
            uint fx3_timeout = timeout * 1000;  //FX3 is uint

            if (fx3_timeout > 1500)
                fx3_timeout -= 1000;            //마진타임 1000msec 제거
            else
                fx3_timeout = 500;              //timeout값이 너무 작으면 

            if (timeout < _timeoutValue)
                timeout = _timeoutValue;

            if (SystemStatus)
            {
                byte[] register = GetCommandTable(Command, 0x01, 0x01, 0x00, 0x00, 0x00, CommandFB,
                    0x00, (byte)(fx3_timeout & 0xff), (byte)((fx3_timeout >> 8) & 0x00ff), 0x00, 0x00);
                log(register, "FX3WaitLcuOrBufferReady");
                SystemStatus = commandDataInEndpoint02(ref register, timeout);
                log(register, "Output");
                if (SystemStatus)
                {
                    // The LCU status comes from R2 and the buffer status from R3. A reply with
                    // 0x01 at R2 and 0x00 at R3 gives lcuStatus IsReady and bufferStatus IsBusy.
                    lcu_btRc = register[R2];
                    buffer_btRc = register[R3];

                    if (register[R2] == 0x22 && register[R3] == 0x33 && register[R4] == 0x44)
                        WaitReadyEnable = false;

                    SystemStatus = register[R1] == Command;
                }
            }
            if (lcu_btRc == 0x01)
                lcuStatus = IsReady;

            if (buffer_btRc == 0x01)
                bufferStatus = IsReady;
            return SystemStatus;
        }

        /// <summary>
        /// Uses command 0x84 in the FB set on endpoint 02. status holds the reply byte after the
        /// echo, or 0 on failure.
        /// </summary>
        public override bool FX3GetnSTATUSofFPGA(out byte status)
        {
            byte Command = 0x84;
            status = 0;
            if (SystemStatus)
            {
                byte[] register = GetCommandTable(Command, 0x00, 0x00, 0x00, 0x00, 0x00, CommandFB,
                    0x00, 0x00, 0x00, 0x00, 0x00);
                log(register, "FX3GetFpganStatus");
                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");
                if (SystemStatus)
                {
                    SystemStatus = register[R1] == Command;
                    if (SystemStatus)
                        status = register[R2];
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// The version is built low byte first, with the upper four bits of R3 and R5 masked off.
        /// R2=0x34, R3=0xA2, R4=0x10, R5=0xF1 give 0x01100234.
        /// </summary>
        public override bool GetFX3Version(out UInt32 version)
        {
            byte Command = 0xFE;
            version = 0x00;
            if (SystemStatus)
            {
                byte[] register = GetCommandTable(Command, 0x00, 0x00, 0x00, 0x00, 0x00, CommandFB,
                    0x00, 0x00, 0x00, 0x00, 0x00);
                log(register, "GetFX3Version");
                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");
                if (SystemStatus)
                {
                    SystemStatus = register[R1] == Command;
                    if (SystemStatus)
                    {
                        version = (uint)(register[R2] |
                            ((register[R3] & 0x0F) << 8) |
                            (register[R4] << 16) |
                            ((register[R5] & 0x0F) << 24));
                    }
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// Assembles the ID with the same masking as GetFX3Version, so the upper four bits of R3
        /// and R5 never reach id.
        /// </summary>
        public override bool GetFX3ID(out UInt32 id)
        {
            byte Command = 0xFF;
            id = 0x00;
            if (SystemStatus)
            {
                byte[] register = GetCommandTable(Command, 0x00, 0x00, 0x00, 0x00, 0x00, CommandFB,
                    0x00, 0x00, 0x00, 0x00, 0x00);
                log(register, "Get FX3 ID");
                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");
                if (SystemStatus)
                {
                    SystemStatus = register[R1] == Command;
                    if (SystemStatus)
                    {
                        id = (uint)(register[R2] |
                            ((register[R3] & 0x0F) << 8) |
                            (register[R4] << 16) |
                            ((register[R5] & 0x0F) << 24));
                    }
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// The only command here that sends value as an argument in the CommandFA set. result
        /// receives the reply byte after the echo, or stays 0 on failure.
        /// </summary>
        public override bool FX3ControlSystemLED(byte value, out byte result)
        {
            byte Command = 0x01;

            result = 0;

            if (SystemStatus)
            {
                byte[] register = GetCommandTable(Command, value, 0x00, 0x00, 0x00, 0x00, CommandFA,
                                        0x00, 0x00, 0x00, 0x00, 0x00);
                log(register, "FX3ControlSystemLed");
                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");
                if (SystemStatus)
                {
                    SystemStatus = register[R1] == Command;
                    if (SystemStatus)
                        result = register[R2];
                }
            }

            return SystemStatus;
        }

        /// <summary>
        /// Same byte order as GetFX3Version but with no masks. 0xF1 at R5 stays 0xF1 in the top
        /// byte, where GetFX3Version would keep only 0x01.
        /// </summary>
        public override bool FX3GetSystemFPGAVersion(out UInt32 Version)
        {
            byte Command = 0xFE;
            Version = 0x00;
            if (SystemStatus)
            {
                byte[] register = GetCommandTable(Command, 0x00, 0x00, 0x00, 0x00, 0x00, CommandFA,
                    0x00, 0x00, 0x00, 0x00, 0x00);
                log(register, "FX3GetSystemFpgaVersion");
                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");
                if (SystemStatus)
                {
                    SystemStatus = register[R1] == Command;
                    if (SystemStatus)
                    {
                        Version = (uint)(register[R2] |
                            ((register[R3]) << 8) |
                            (register[R4] << 16) |
                            ((register[R5]) << 24));
                    }
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// Assembles the ID like FX3GetSystemFPGAVersion, with full bytes and R2 as the lowest
        /// byte.
        /// </summary>
        public override bool FX3GetSystemFPGAID(out UInt32 id)
        {
            byte Command = 0xFF;
            id = 0x00;
            if (SystemStatus)
            {
                byte[] register = GetCommandTable(Command, 0x00, 0x00, 0x00, 0x00, 0x00, CommandFA,
                    0x00, 0x00, 0x00, 0x00, 0x00);
                log(register, "FX3GetSystemFpgaId");
                SystemStatus = commandDataInEndpoint02(ref register, _timeoutValue);
                log(register, "Output");
                if (SystemStatus)
                {
                    SystemStatus = register[R1] == Command;
                    if (SystemStatus)
                    {
                        id = (uint)(register[R2] |
                            ((register[R3]) << 8) |
                            (register[R4] << 16) |
                            ((register[R5]) << 24));
                    }
                }
            }
            return SystemStatus;
        }

        /// <summary>
        /// Sends a CommandBA header carrying length as four bytes, followed directly by the first
        /// length bytes of loadData. Header and payload go as one write on endpoint 02, and no
        /// reply is read.
        /// </summary>
        public bool FX3ControlPsConfig(UInt32 length, byte[] loadData)
        {
            byte Command = 0x00;
            if (SystemStatus)
            {
                // BitConverter follows machine byte order, so on a little-endian machine
                // arrLength[0] is the lowest byte of length.
                Byte[] arrLength = BitConverter.GetBytes(length);

                byte[] register = GetCommandTable(Command, 0x00, 0x00, 0x00, 0x00, 0x00, CommandBA,
                    0x00, arrLength[0], arrLength[1], arrLength[2], arrLength[3]);
                // loadData must hold at least length bytes, or Array.Copy throws
                // ArgumentException. Any bytes past length are not sent.
                byte[] storage = new byte[register.Length + length];
                Array.Copy(register, 0, storage, 0, register.Length);
                Array.Copy(loadData, 0, storage, register.Length, length);
                log(register, "FX3ControlPsConfig");
                // Unlike commandDataInEndpoint02, this call does not wait for a reply, so success
                // means only that the write completed.
                SystemStatus = _usbComm.WriteEndpoint02(storage, _timeoutValue);
            }
            return SystemStatus;
        }

        /// <summary>
        /// Returns the speed value reported by the USB channel.
        /// </summary>
        public UsbSpeed GetUsbSpeed()
        {
            return _usbComm.UsbSpeed;
        }

        /// <summary>
        /// Passes the disconnect straight to the channel. This class keeps no connection state of
        /// its own to reset.
        /// </summary>
        public void DisConnect()
        {
            _usbComm.DisConnect();
        }

        /// <summary>
        /// Writes the command table on endpoint 01, then reads the reply from 0x81 back into
        /// register through the ref parameter. It returns true only when both transfers succeed.
        /// </summary>
        private bool commandDataInEndpoint01(ref byte[] register, UInt32 timeout)
        {
            bool result = false;

            // Holding QueueLock across both steps keeps another thread's command from being
            // written between this write and its read, which would pair the wrong reply with this
            // command.
            lock (_usbComm.QueueLock)
            {
                if (_usbComm.WriteEndpoint01(register, timeout))
                {
                    // The reply lands in a fresh zeroed array the size of the request rather than
                    // over the request bytes. If the write fails, register still holds the request
                    // when the caller logs it.
                    register = new byte[register.Length];
                    if (_usbComm.ReadEndpoint81(ref register, timeout))
                        result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// The endpoint 02 / 0x82 counterpart of commandDataInEndpoint01, with the same locking and
        /// reply-array handling.
        /// </summary>
        private bool commandDataInEndpoint02(ref byte[] register, UInt32 timeout)
        {
            bool result = false;

            lock (_usbComm.QueueLock)
            {
                if (_usbComm.WriteEndpoint02(register, timeout))
                {
                    register = new byte[register.Length];
                    if (_usbComm.ReadEndpoint82(ref register, timeout))
                        result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Writes data through BufferWrite, then polls CheckBulkWrite until its status is no longer
        /// IsBusy. It returns SystemStatus as left by the last check.
        /// </summary>
        public bool BulkWrite(int address, byte[] data, int length)
        {
            if (length > BufferSize64KB) length = (int)BufferSize64KB;
            if (length % 2 != 0) length += 1;

            // BufferWrite pads data to a multiple of four bytes and sends it. Its outcome is held
            // in SystemStatus, which the CheckBulkWrite calls below read before sending.
            BufferWrite(address, data);
            byte Ready = IsBusy;
            // There is no timeout or retry limit. A device that stays Busy keeps this loop running
            // forever. After a failure, CheckBulkWrite returns early with status 0, so the loop
            // exits only if 0 is not IsBusy.
            while (Ready == IsBusy)
            {
                CheckBulkWrite(out Ready);
            }
            return SystemStatus;
        }

        /// <summary>
        /// Clamps to BufferSize64KB and rounds odd lengths up, so 7 requests 8. BufferRead then
        /// replaces data with an array of the rounded size.
        /// </summary>
        public bool BulkRead(out byte[] data, int length)
        {
            if (length > BufferSize64KB) length = (int)BufferSize64KB;
            data = new byte[length];
            if (length % 2 != 0) length += 1;

            // 읽기 바이트 설정
            SetBulkReadSize((ushort)length);

            // Uses the same polling as BulkWrite, here on CheckBulkRead, after SetBulkReadSize has
            // told the device the rounded length.
            byte Ready = IsBusy;
            while (Ready == IsBusy)
            {
                CheckBulkRead(out Ready);
            }
            // BufferRead allocates its own array of the rounded length and assigns it to data, so
            // the array created above is dropped.
            BufferRead(out data, length);
            return SystemStatus;
        }

        #region Log File 생성
        /// <summary>
        /// 로그 파일에 내용을 작성한다.
        /// </summary>
        /// <param name="register"></param>
        /// <param name="category"></param>
        private void log(byte[] register, string category)
        {
            // Does nothing unless LogFileEnable is set. register needs at least twelve bytes, or
            // the indexing below throws IndexOutOfRangeException.
            if (LogFileEnable)
            {
                // The file is opened in append mode on every call, and created if missing. Each
                // line is flushed and the file closed before the method returns.
                StreamWriter sw = new StreamWriter(LogPath, true);
                // The timestamp has minutes, seconds and four fractional digits but no hour, for
                // example "07:42.1234".
                sw.WriteLine(string.Format("{0}   {1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11} ----- {12}",
                    category,
                    register[0].ToString("X2"),
                    register[1].ToString("X2"),
                    register[2].ToString("X2"),
                    register[3].ToString("X2"),
                    register[4].ToString("X2"),
                    register[5].ToString("X2"),
                    register[6].ToString("X2"),
                    register[8].ToString("X2"),
                    register[9].ToString("X2"),
                    register[10].ToString("X2"),
                    register[11].ToString("X2"),
                    DateTime.Now.ToString("mm\\:ss\\.ffff")));
                sw.Flush();
                sw.Close();
            }
        }
        private void logData(byte[] data, string category)
        {
            if (LogFileEnable)
            {
                StreamWriter sw = new StreamWriter(LogPath, true);
                int ilength = data.Length;

                // Only the first eight bytes are printed, however long the buffer is. Empty data
                // writes just the category and three spaces.
                if (ilength > 8) ilength = 8;

                string print = string.Empty;
                for (int i = 0; i < ilength; i++)
                {
                    // Every byte is followed by a comma, so eight bytes print as
                    // "01,02,03,04,05,06,07,08," with a trailing comma.
                    print += string.Format("{0},", data[i].ToString("X2"));
                }
                sw.WriteLine(string.Format("{0}   {1}",
                    category, print));
                sw.Flush();
                sw.Close();
            }
        }
        #endregion
        #endregion

    }
}
