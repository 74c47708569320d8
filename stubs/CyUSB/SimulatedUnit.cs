// Stand-in for the programmer unit itself (ALL-300G2, VID 04B4, PID FDF9) that Cypress CyUSB.dll
// reaches. It answers the command frames of the project's USBV2DriverLibrary (8 or 12 bytes: R1
// the command code, R2..R5 parameters, R7 the command group) the way the code expects: the reply
// echoes R1, identity/version/mode/site reads give the values the detection and self-test check,
// what is written (registers, SDRAM, each DUT's memory through the DMA frames) is kept and read
// back. Heads never answer (head authentication is not simulated); the UHD tool's test boards,
// which sit on the head sockets, do when CYUSB_UHD names them.
//
// Setting, environment variable CYUSB_UNITS: a comma list of the attached units' site numbers.
//   unset      one unit, site 0
//   "0,1"      two units, sites 0 and 1
//   "1:200G"   a unit whose system FPGA starts in the 200G mode and must be reloaded
//   "0:hung"   a unit that takes frames but answers none (its reads time out)
//   "" / none  no unit attached
// CYUSB_LCU_VERSION (hex, default 0): the version the units' LCUs report.
// CYUSB_UHD (hex socket mask, default none): the sockets where UHD test boards are fitted; they
// answer the PIC's presence requests and measure 0 V.
// CYUSB_YESKEY (a folder, default none): a file named after a unit's site number put there
// (`touch $CYUSB_YESKEY/0`) presses that unit's Yes key once; the next Yes key status read
// (command 130) answers pressed and takes the file away.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;

namespace CyUSB
{
    internal class SimulatedUnit
    {
        internal const ushort VendorID = 0x04B4;
        internal const ushort ProductID = 0xFDF9;
        internal const ushort BcdUSB = 0x0210;
        internal const string DeviceName = "ALL-300G2";

        // Values the project's detection and self-test check (HardwareManager)
        private const uint ProgrammerMode300G = 0xA300A300;
        private const uint ProgrammerMode200G = 0xA200A200;
        private const uint SystemFpgaId = 0x4CE30F29;
        private const uint SystemFpgaVersion = 0x20200113;
        private const uint Fx3Id = 0x08490C4F;
        private const uint Fx3Version = 0x03000301;
        private const uint LcuId = 0x4C30F484;
        private const byte LcuUpdateSuccessful = 0xCC;
        private const byte PackMemory = 107;
        private const string MonitorHeader = "ALL300Gv2MON";

        // Command groups (R7)
        private const byte GroupSystem = 0xFF, GroupPower = 0xFE, GroupFx3 = 0xFB, GroupFx3Fpga = 0xFA;
        private const byte GroupLcuWrite = 0xFD, GroupLcuRead = 0xFC;
        private const byte GroupGetData = 0xC9, GroupSetData = 0xCA;
        private const byte GroupBulk = 0xEF, GroupBulkRead = 0xE9, GroupBulkWrite = 0xEA;
        private const byte GroupFx3GetData = 0xD9, GroupFx3SetData = 0xDA, GroupFx3Config = 0xBA;

        private const byte StatusBusy = 0x42, StatusReady = 0x52;
        private const int SdramSize = 4 * 1024 * 1024;
        private const byte BlankValue = 0xFF;

        private static readonly Dictionary<int, SimulatedUnit> _units = new Dictionary<int, SimulatedUnit>();

        private readonly int _siteNumber;
        private volatile bool _hung;
        private readonly object _lock = new object();
        private readonly Queue<byte[]> _replies81 = new Queue<byte[]>();
        private readonly Queue<byte[]> _replies82 = new Queue<byte[]>();

        // Last parameters (R2..R5) written for each group and code
        private readonly Dictionary<int, byte[]> _registers = new Dictionary<int, byte[]>();

        // FPGA configuration pins and the mode the system FPGA is configured in
        private bool _msel1Hi;
        private bool _nConfigHi = true;
        private uint _programMode;
        private byte _uart8;
        // The heads' PIC: the last request (R2) to the heads, and the TMP175 byte read next
        private byte _picRequest;
        private byte _tmp175Data;
        private int _tmp175Reads;
        private bool _lcuUpdated;

        // DMA: SDRAM fill, FIFO, the LCU command running, DUT memories and the read-back queue
        private readonly byte[] _sdram = new byte[SdramSize];
        private int _sdramLength;
        private bool _sdramWritten;
        private byte[] _pendingPayloadHeader;
        private readonly List<byte[]> _fifo = new List<byte[]>();
        private byte _selectedLcu = 0xFF;
        private readonly Dictionary<int, byte> _dutMaskByLcu = new Dictionary<int, byte>();
        private readonly Dictionary<int, List<byte>> _dutMemory = new Dictionary<int, List<byte>>();
        private List<int> _writeDuts;
        private bool _writeActive, _lastFillShort, _bufferReadyReported;
        private List<byte> _readSource;
        private int _readOffset;
        private readonly Dictionary<long, byte[]> _spi = new Dictionary<long, byte[]>();

        // The unit's monitor: requests come by bulk write, its answer is taken by bulk read
        private byte[] _monitorOutput = new byte[0];

        private SimulatedUnit(int siteNumber, bool startIn200G)
        {
            _siteNumber = siteNumber;
            _msel1Hi = !startIn200G;
            _programMode = startIn200G ? ProgrammerMode200G : ProgrammerMode300G;
        }

        /// <summary>
        /// The units named by CYUSB_UNITS; a unit keeps its state for the life of the process.
        /// </summary>
        internal static List<SimulatedUnit> Attached()
        {
            string setting = Environment.GetEnvironmentVariable("CYUSB_UNITS");
            if (setting == null)
                setting = "0";
            List<SimulatedUnit> list = new List<SimulatedUnit>();
            lock (_units)
            {
                foreach (string part in setting.Split(new char[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] fields = part.Trim().Split(':');
                    int site;
                    if (!int.TryParse(fields[0], out site))
                        continue;
                    SimulatedUnit unit;
                    if (!_units.TryGetValue(site, out unit))
                    {
                        unit = new SimulatedUnit(site, hasFlag(fields, "200G"));
                        _units.Add(site, unit);
                    }
                    unit._hung = hasFlag(fields, "HUNG");
                    list.Add(unit);
                }
            }
            return list;
        }

        private static bool hasFlag(string[] fields, string flag)
        {
            for (int i = 1; i < fields.Length; i++)
                if (fields[i].Trim().ToUpperInvariant() == flag)
                    return true;
            return false;
        }

        internal void ResetPipes()
        {
            lock (_lock)
            {
                _replies81.Clear();
                _replies82.Clear();
                _pendingPayloadHeader = null;
            }
        }

        internal void AbortPipe(byte address)
        {
            lock (_lock)
            {
                if (address == 0x81) _replies81.Clear();
                if (address == 0x82) _replies82.Clear();
                if (address == 0x01) _pendingPayloadHeader = null;
            }
        }

        internal bool Write(byte address, byte[] buf, int len)
        {
            byte[] frame = new byte[Math.Min(len, buf.Length)];
            Array.Copy(buf, frame, frame.Length);
            lock (_lock)
            {
                byte[] reply = (address == 0x01) ? processEndpoint01(frame) : processEndpoint02(frame);
                if (reply != null && !_hung)
                {
                    (address == 0x01 ? _replies81 : _replies82).Enqueue(reply);
                    Monitor.PulseAll(_lock);
                }
            }
            return true;
        }

        /// <summary>
        /// Takes the next reply of the IN pipe; false (nothing received) when the unit has no
        /// reply within timeout milliseconds.
        /// </summary>
        internal bool Read(byte address, byte[] buf, ref int len, uint timeout)
        {
            Queue<byte[]> queue = (address == 0x81) ? _replies81 : _replies82;
            byte[] reply;
            lock (_lock)
            {
                DateTime end = DateTime.Now.AddMilliseconds(timeout);
                while (queue.Count == 0)
                {
                    TimeSpan left = end - DateTime.Now;
                    if (left <= TimeSpan.Zero)
                    {
                        len = 0;
                        return false;
                    }
                    Monitor.Wait(_lock, left);
                }
                reply = queue.Dequeue();
            }
            int count = Math.Min(Math.Min(len, buf.Length), reply.Length);
            Array.Copy(reply, buf, count);
            len = count;
            return true;
        }

        private byte[] processEndpoint01(byte[] frame)
        {
            if (_pendingPayloadHeader != null)
            {
                // Payload of a SetData header: stored in SDRAM at the header's word address
                byte[] header = _pendingPayloadHeader;
                _pendingPayloadHeader = null;
                if (header[6] == GroupBulkWrite)
                {
                    monitorRequest(frame);
                    return null;
                }
                int address = (header[2] | (header[3] << 8) | (header[4] << 16)) * 4;
                writeSdram(address, frame);
                return null;
            }
            if (frame.Length < 7)
                return null;

            byte group = frame[6];
            if (group == GroupSetData || group == GroupBulkWrite)
            {
                _pendingPayloadHeader = frame;
                return null;
            }
            if (group == GroupGetData)
                return readRam(frameLength(frame));
            if (group == GroupBulkRead)
            {
                byte[] data = new byte[frameLength(frame)];
                Array.Copy(_monitorOutput, data, Math.Min(_monitorOutput.Length, data.Length));
                return data;
            }
            return answer(frame);
        }

        private byte[] processEndpoint02(byte[] frame)
        {
            if (frame.Length < 7)
                return null;

            byte group = frame[6];
            long spiAddress = frame[1] | (frame[2] << 8) | (frame[3] << 16);
            if (group == GroupFx3SetData)
            {
                byte[] data = new byte[Math.Max(0, frame.Length - 12)];
                Array.Copy(frame, 12, data, 0, data.Length);
                _spi[spiAddress] = data;
                return null;
            }
            if (group == GroupFx3Config)
                return null;
            if (group == GroupFx3GetData && frame[0] == 0x9F)
                return new byte[] { 0x1C, 0x70, 0x15, 0x00 };   // JEDEC ID of the SPI flashes
            if (group == GroupFx3GetData)
            {
                byte[] data = new byte[frameLength(frame)];
                for (int i = 0; i < data.Length; i++)
                    data[i] = BlankValue;
                byte[] stored;
                if (_spi.TryGetValue(spiAddress, out stored))
                    Array.Copy(stored, data, Math.Min(stored.Length, data.Length));
                return data;
            }
            return answer(frame);
        }

        /// <summary>
        /// The reply to a register frame: R1 echoed, R2..R5 the value asked for.
        /// </summary>
        private byte[] answer(byte[] frame)
        {
            byte code = frame[0];
            byte group = frame[6];
            byte[] reply = new byte[frame.Length];
            reply[0] = code;

            byte[] value = null;
            switch (group)
            {
                case GroupSystem:
                    value = answerSystem(code, frame);
                    break;
                case GroupPower:
                    value = answerPower(code, frame);
                    break;
                case GroupLcuWrite:
                    value = answerLcuWrite(code, frame);
                    break;
                case GroupLcuRead:
                    value = answerLcuRead(code);
                    break;
                case GroupFx3:
                    value = answerFx3(code, frame);
                    break;
                case GroupBulk:
                    // Buffers of the monitor's bulk write (0x81) and bulk read (0x82): ready
                    if (code == 0x81 || code == 0x82) value = new byte[] { StatusReady, 0, 0, 0 };
                    else value = keep(group, code, frame);
                    break;
                case GroupFx3Fpga:
                    if (code == 0xFE) value = bytesOf(SystemFpgaVersion);
                    else if (code == 0xFF) value = bytesOf(SystemFpgaId);
                    else value = keep(group, code, frame);
                    break;
                default:
                    value = storedOrKeep(group, code, frame);
                    break;
            }
            if (value != null)
                Array.Copy(value, 0, reply, 1, Math.Min(4, Math.Min(value.Length, reply.Length - 1)));
            return reply;
        }

        private byte[] answerSystem(byte code, byte[] frame)
        {
            switch (code)
            {
                case 2:     // UpdateLCU from the SDRAM contents
                    _lcuUpdated = _sdramLength > 0;
                    return keep(GroupSystem, code, frame);
                case 4:     // ResetSystemFPGA
                    resetDma();
                    return keep(GroupSystem, code, frame);
                case 15:    // PICAction: to the pack's PIC (R4 = 1) or to the heads
                    if (frame[3] == 0x01)
                    {
                        if (frame[1] == (byte)'T') _uart8 = (byte)'O';
                        else if (frame[1] == 0x07) _uart8 = PackMemory;
                        else _uart8 = 0;
                    }
                    else
                        _picRequest = frame[1];
                    return keep(GroupSystem, code, frame);
                case 16:    // TMP175Action: R3 0x08 start, 0x04 read a byte (25 C: 0x19, 0x00)
                    if ((frame[2] & 0x08) != 0) _tmp175Reads = 0;
                    if ((frame[2] & 0x04) != 0) _tmp175Data = (_tmp175Reads++ == 0) ? (byte)0x19 : (byte)0x00;
                    return keep(GroupSystem, code, frame);
                case 132:   // GetSystemFPGAStatus: R3 bit 3, the I2C transfer is done
                    return new byte[] { 0, 0x08, 0, 0 };
                case 139:   // GetTmp175Data
                    return new byte[] { _tmp175Data, 0, 0, 0 };
                case 128:   // GetResultAfterUpdatedLcu: status, conf done, nSTATUS
                    return new byte[] { _lcuUpdated ? LcuUpdateSuccessful : (byte)0, 1, 1, 0 };
                case 135: case 136: case 137: case 138:
                    return uhdAnswer(code - 135);
                case 140:   // GetUart8Data: the pack's PIC
                    return new byte[] { _uart8, 0, 0, 0 };
                case 245:
                    return bytesOf(_programMode);
                case 246: return stored(GroupSystem, 16);
                case 247: return stored(GroupSystem, 15);
                case 248: return stored(GroupSystem, 5);
                case 249: return stored(GroupSystem, 6);
                case 250: return stored(GroupSystem, 7);
                case 252: return stored(GroupSystem, 13);
                case 253: return stored(GroupSystem, 14);
                case 254:
                    return bytesOf(SystemFpgaVersion);
                case 255:
                    return bytesOf(SystemFpgaId);
                case 7:     // SelectLCU
                    _selectedLcu = frame[1];
                    return keep(GroupSystem, code, frame);
                default:
                    return storedOrKeep(GroupSystem, code, frame);
            }
        }

        private byte[] answerPower(byte code, byte[] frame)
        {
            switch (code)
            {
                case 127:   // EnableSRAMToFIFO: the SDRAM fill goes to the LCU's FIFO
                    takeSdramFill(_fifo);
                    return keep(GroupPower, code, frame);
                case 129:   // CheckBuffer
                    progressWrite();
                    _bufferReadyReported = _writeActive;
                    return new byte[] { StatusReady, 0, 0, 0 };
                case 130:   // CheckRAM
                    return new byte[] { _readSource != null ? StatusReady : StatusBusy, 0, 0, 0 };
                case 136:   // CheckLCUBusy
                    return new byte[] { progressWrite() ? StatusReady : StatusBusy, 0, 0, 0 };
                default:
                    // Getters 239..252 read back what the matching setter wrote
                    if (code == 239) return stored(GroupPower, 26);
                    if (code >= 240 && code <= 252) return stored(GroupPower, code == 240 ? 3 : code - 237);
                    return storedOrKeep(GroupPower, code, frame);
            }
        }

        private byte[] answerLcuWrite(byte code, byte[] frame)
        {
            if (code == 3)          // SelectDUT for the LCUs selected now
            {
                for (int lcu = 0; lcu < 8; lcu++)
                {
                    if ((_selectedLcu & (1 << lcu)) != 0)
                        _dutMaskByLcu[lcu] = frame[1];
                }
            }
            else if (code == 10)    // DoCommand: R4..R5 the command
                startCommand((ushort)(frame[3] | (frame[4] << 8)));
            return keep(GroupLcuWrite, code, frame);
        }

        private byte[] answerLcuRead(byte code)
        {
            if (code == 7)
                return bytesOf(LcuId);
            if (code == 8)
                return bytesOf(lcuVersion());
            // Other reads give what the LCU write of the same code stored
            return stored(GroupLcuWrite, code);
        }

        private byte[] answerFx3(byte code, byte[] frame)
        {
            switch (code)
            {
                case 2: _msel1Hi = true; break;
                case 3: _msel1Hi = false; break;
                case 4:     // ReloadSystemFPGA
                    configureSystemFpga();
                    break;
                case 19:    // nCONFIG high: the FPGA configures
                    if (!_nConfigHi)
                        configureSystemFpga();
                    _nConfigHi = true;
                    break;
                case 20: _nConfigHi = false; break;
                case 128:   // GetSiteNumber
                    return new byte[] { (byte)_siteNumber, 0, 0, 0 };
                case 129:   // GetResultAfterReloadFPGA: CONF_DONE follows nCONFIG
                    return new byte[] { (byte)(_nConfigHi ? 1 : 0), 0, 0, 0 };
                case 130:   // GetYesKeyStatus: 1 when pressed (CYUSB_YESKEY)
                    return new byte[] { (byte)(yesKeyPressed() ? 1 : 0), 0, 0, 0 };
                case 131:   // WaitReady: R2 LCU, R3 buffer, R4 RAM; 1 is ready
                    {
                        bool lcuReady = progressWrite();
                        if (frame[2] != 0) _bufferReadyReported = _writeActive;
                        return new byte[] { (byte)(lcuReady ? 1 : 0), 1, (byte)(_readSource != null ? 1 : 0), 0 };
                    }
                case 132:   // nSTATUS of the FPGA: low while nCONFIG is held low
                    return new byte[] { (byte)(_nConfigHi ? 1 : 0), 0, 0, 0 };
                case 254:
                    return bytesOf(Fx3Version);
                case 255:
                    return bytesOf(Fx3Id);
            }
            return keep(GroupFx3, code, frame);
        }

        /// <summary>
        /// "GH" (get header) makes the monitor answer its header text; other requests no text.
        /// </summary>
        private void monitorRequest(byte[] request)
        {
            if (request.Length >= 2 && request[0] == (byte)'G' && request[1] == (byte)'H')
                _monitorOutput = System.Text.Encoding.ASCII.GetBytes(MonitorHeader);
            else
                _monitorOutput = new byte[0];
        }

        /// <summary>
        /// The head UART of a socket pair. UHD test boards (CYUSB_UHD, a hex mask of sockets)
        /// answer 'U' (85) to the PIC's announce requests (65, 84, 170), and a measurement of 0 V
        /// to any other request; other sockets give no answer.
        /// </summary>
        private byte[] uhdAnswer(int pair)
        {
            int fitted;
            string setting = Environment.GetEnvironmentVariable("CYUSB_UHD");
            if (setting == null || !int.TryParse(setting.Trim(), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out fitted))
                fitted = 0;
            byte[] value = new byte[4];
            bool announce = _picRequest == 65 || _picRequest == 84 || _picRequest == 170;
            for (int side = 0; side < 2; side++)
            {
                if ((fitted & (1 << (2 * pair + side))) != 0 && announce)
                    value[2 * side] = 85;
            }
            return value;
        }

        private bool yesKeyPressed()
        {
            string folder = Environment.GetEnvironmentVariable("CYUSB_YESKEY");
            if (string.IsNullOrEmpty(folder))
                return false;
            string press = System.IO.Path.Combine(folder, _siteNumber.ToString());
            if (!System.IO.File.Exists(press))
                return false;
            System.IO.File.Delete(press);
            return true;
        }

        private void configureSystemFpga()
        {
            _programMode = _msel1Hi ? ProgrammerMode300G : ProgrammerMode200G;
        }

        private uint lcuVersion()
        {
            uint version;
            string setting = Environment.GetEnvironmentVariable("CYUSB_LCU_VERSION");
            if (setting != null && uint.TryParse(setting.Trim().Replace("0x", ""), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out version))
                return version;
            return 0;
        }

        #region DMA

        private void resetDma()
        {
            _sdramLength = 0;
            _sdramWritten = false;
            _fifo.Clear();
            _writeActive = false;
            _readSource = null;
        }

        private void writeSdram(int address, byte[] data)
        {
            if (address >= SdramSize)
                return;
            int count = Math.Min(data.Length, SdramSize - address);
            Array.Copy(data, 0, _sdram, address, count);
            // A zero block at the end of the SDRAM after a shorter fill only marks the fill's end
            bool endMark = (address + count == SdramSize) && (address > _sdramLength) && isBlank(data, count);
            if (!endMark)
            {
                _sdramLength = Math.Max(_sdramLength, address + count);
                _sdramWritten = true;
            }
        }

        private static bool isBlank(byte[] data, int count)
        {
            for (int i = 0; i < count; i++)
                if (data[i] != 0) return false;
            return true;
        }

        private void takeSdramFill(List<byte[]> into)
        {
            if (!_sdramWritten)
                return;
            byte[] fill = new byte[_sdramLength];
            Array.Copy(_sdram, fill, fill.Length);
            into.Add(fill);
            _sdramLength = 0;
            _sdramWritten = false;
        }

        private List<int> selectedDuts(bool onlySelectedLcus)
        {
            List<int> duts = new List<int>();
            foreach (KeyValuePair<int, byte> lcu in _dutMaskByLcu)
            {
                if (onlySelectedLcus && (_selectedLcu & (1 << lcu.Key)) == 0)
                    continue;
                for (int bit = 0; bit < 8; bit++)
                    if ((lcu.Value & (1 << bit)) != 0)
                        duts.Add(lcu.Key * 8 + bit);
            }
            duts.Sort();
            return duts;
        }

        private List<byte> dutMemory(int dut)
        {
            List<byte> memory;
            if (!_dutMemory.TryGetValue(dut, out memory))
            {
                memory = new List<byte>();
                _dutMemory.Add(dut, memory);
            }
            return memory;
        }

        /// <summary>
        /// DoCommand: a write-DMA command (0xC000..) programs the selected DUTs from their start
        /// with the data streamed through the SDRAM; a read-DMA command (0x8000..) reads the
        /// first selected DUT back through the RAM; other commands finish at once.
        /// </summary>
        private void startCommand(ushort command)
        {
            if (command >= 0xC000)
            {
                bool refilled = _sdramWritten;
                _writeDuts = selectedDuts(false);
                foreach (int dut in _writeDuts)
                    dutMemory(dut).Clear();
                _writeActive = true;
                _bufferReadyReported = false;
                List<byte[]> fills = new List<byte[]>(_fifo);
                _fifo.Clear();
                takeSdramFill(fills);
                foreach (byte[] fill in fills)
                    appendToDuts(fill);
                // Without a second fill written before the command, all data was in one fill
                _lastFillShort = !refilled || (fills.Count > 0 && fills[fills.Count - 1].Length < SdramSize);
            }
            else if (command >= 0x8000)
            {
                List<int> duts = selectedDuts(true);
                _readSource = duts.Count > 0 ? dutMemory(duts[0]) : new List<byte>();
                _readOffset = 0;
            }
        }

        private void appendToDuts(byte[] fill)
        {
            foreach (int dut in _writeDuts)
                dutMemory(dut).AddRange(fill);
        }

        /// <summary>
        /// Lets a running write take the fill written since the last look; true when the LCU is
        /// done (no write running, the last fill was short, or the host had the buffer free and
        /// wrote nothing more).
        /// </summary>
        private bool progressWrite()
        {
            if (!_writeActive)
                return true;
            if (_sdramWritten)
            {
                List<byte[]> fills = new List<byte[]>();
                takeSdramFill(fills);
                appendToDuts(fills[0]);
                _lastFillShort = fills[0].Length < SdramSize;
                _bufferReadyReported = false;
            }
            else if (_bufferReadyReported)
                _lastFillShort = true;
            if (_lastFillShort)
                _writeActive = false;
            return !_writeActive;
        }

        private byte[] readRam(int length)
        {
            byte[] data = new byte[length];
            for (int i = 0; i < length; i++)
            {
                int offset = _readOffset + i;
                data[i] = (_readSource != null && offset < _readSource.Count) ? _readSource[offset] : BlankValue;
            }
            _readOffset += length;
            return data;
        }

        #endregion

        private static int frameLength(byte[] frame)
        {
            if (frame.Length < 12)
                return 0;
            return frame[8] | (frame[9] << 8) | (frame[10] << 16) | (frame[11] << 24);
        }

        private static byte[] bytesOf(uint value)
        {
            return new byte[] { (byte)value, (byte)(value >> 8), (byte)(value >> 16), (byte)(value >> 24) };
        }

        private byte[] keep(byte group, byte code, byte[] frame)
        {
            byte[] value = new byte[4];
            Array.Copy(frame, 1, value, 0, Math.Min(4, frame.Length - 1));
            _registers[(group << 8) | code] = value;
            return value;
        }

        private byte[] stored(byte group, int code)
        {
            byte[] value;
            if (_registers.TryGetValue((group << 8) | code, out value))
                return value;
            return new byte[4];
        }

        /// <summary>
        /// Codes from 128 up read; below 128 they write and are kept.
        /// </summary>
        private byte[] storedOrKeep(byte group, byte code, byte[] frame)
        {
            if (code >= 128)
                return stored(group, code);
            return keep(group, code, frame);
        }
    }
}
