using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Numerics;
using System.Threading;

namespace Ipe300Common
{
    /// <summary>
    /// How a serial number is shown and encoded: as a plain number, as BCD (each decimal digit one
    /// nibble) or as ASCII decimal text.
    /// </summary>
    public enum DISPLAY_FORMAT
    {
        HEX_MODE,
        BCD_MODE,
        ASCII_MODE,
    }

    /// <summary>
    /// Where the most significant byte goes: LOW_BYTE puts it at the lowest address (big-endian),
    /// HIGH_BYTE at the highest (little-endian).
    /// </summary>
    public enum MSB_IN
    {
        LOW_BYTE,
        HIGH_BYTE,
    }

    /// <summary>
    /// The serial numbers handed to one device: one data block per address, with its length and a
    /// note (the source file for File-as-SN). Index identifies the set when it is reported back.
    /// </summary>
    public class SNset
    {
        internal int _index;
        internal List<byte[]> _DataList = new List<byte[]>();
        internal List<ulong> _AddressList = new List<ulong>();
        internal List<ulong> _LengthList = new List<ulong>();
        internal List<string> _CorrelativeInfo = new List<string>();
        private int _bankNumber;
        private int _dut;

        public SNset(int bankNumber, int dut)
        {
            _bankNumber = bankNumber;
            _dut = dut;
        }

        public int BankNumber { get { return _bankNumber; } }
        public int DUT { get { return _dut; } }
        public int Index { get { return _index; } }
        public List<byte[]> DataList { get { return _DataList; } }
        public List<ulong> AddressList { get { return _AddressList; } }
        public List<ulong> LengthList { get { return _LengthList; } }
        public List<string> CorrelativeInfo { get { return _CorrelativeInfo; } }
        /// <summary>
        /// The software bin of the device (0: none), set before the set is reported.
        /// </summary>
        public int SWBin { get; set; }
    }

    /// <summary>
    /// The serial-number log: Log\SerialNumber\SN_yyyyMMdd.log beside the exe.
    /// </summary>
    public class SNLog
    {
        private readonly object _lock = new object();
        private readonly string _folder;

        public SNLog(string folder)
        {
            _folder = folder;
        }

        public string FilePath
        {
            get { return Path.Combine(_folder, string.Format("SN_{0}.log", DateTime.Now.ToString("yyyyMMdd"))); }
        }

        public void WriteLine(string text)
        {
            lock (_lock)
            {
                try
                {
                    if (!Directory.Exists(_folder)) Directory.CreateDirectory(_folder);
                    File.AppendAllText(FilePath, text + Environment.NewLine);
                }
                catch (IOException ex)
                {
                    ErrorManager.write(ex);
                }
            }
        }

        public void WriteLine(string format, params object[] args)
        {
            WriteLine(string.Format(format, args));
        }

        /// <summary>
        /// The exception and each inner exception, outermost first.
        /// </summary>
        public void ReCursivelyLogException(Exception ex)
        {
            for (Exception e = ex; e != null; e = e.InnerException)
                WriteLine(string.Format("Exception : {0}{1}{2}", e.Message, Environment.NewLine, e.StackTrace));
        }
    }

    /// <summary>
    /// Base of the serial-number managers the driver asks for serial numbers through DriverLibrary:
    /// getSN/getSNset hand a number (set) to a device, report_serial_status tells whether the
    /// device passed (the number is used) or failed (the number is handed out again), and
    /// getSN_finished lets the next bank in. With the bank queue (_wait_by_Bank) banks are served
    /// one at a time in the order they first asked.
    /// </summary>
    public abstract class SNManager
    {
        /// <summary>
        /// Drivers built on this library version or later mark serial-number items by their item
        /// type instead of the item name "serialno".
        /// </summary>
        public static readonly Version Ver_Driverlibrary_SN_V2_1 = new Version(2, 1, 0, 0);

        /// <summary>
        /// Raised with the display text of each serial number handed out.
        /// </summary>
        public event Action<string> OnSerialNumberUpdated;

        public SN_TYPE Serial_Type { get; set; }
        public uint SerialNumberAddress { get; set; }
        public ushort SerialNUmberLength_bytes { get; set; }
        public DISPLAY_FORMAT Display_Format { get; set; }
        public MSB_IN MSB_in { get; set; }
        /// <summary>
        /// Incremental serial numbers: the first number and how many are generated.
        /// </summary>
        public BigInteger serial_incremental_start { get; set; }
        public int serial_incremental_amount { get; set; }

        protected int serial_index = 0;
        protected List<byte[]> serial_bytes_list = new List<byte[]>();
        protected Dictionary<byte[], int> serial_bytes_list_reverse = new Dictionary<byte[], int>(new ByteArrayComparer());
        protected bool _wait_by_Bank = true;
        protected ConcurrentQueue<int> bankque = new ConcurrentQueue<int>();
        protected ConcurrentDictionary<int, AutoResetEvent> DeviceEvent = new ConcurrentDictionary<int, AutoResetEvent>();
        protected string _logPath = Path.Combine(IpeInfo.ExePath, "Log\\SerialNumber");
        private SNLog _serialLog;

        protected SNLog SerialLog
        {
            get
            {
                if (_serialLog == null) _serialLog = new SNLog(_logPath);
                return _serialLog;
            }
        }

        public abstract bool snSetuped();
        public abstract List<ulong> getSN_Addresses();
        public abstract List<ulong> getSN_Lengths();
        public abstract byte[] getSN(int banknumber, int DUT);
        public abstract bool getSNset(int banknumber, int DUT, out SNset snset);
        public abstract void report_serial_status(byte[] serial_value, bool status, int bank, int dut);

        /// <summary>
        /// Managers without numbered sets only log the report.
        /// </summary>
        public virtual void report_serial_status(int sn_index, bool status, int bank, int dut)
        {
            SerialLog.WriteLine("REPORT:Bank[{0}], DUT[{1}], Index=[{2}], {3}", bank, dut, sn_index, status ? "PASS" : "FAIL");
        }

        /// <summary>
        /// Managers without numbered sets report each data block of the set as a single serial
        /// number.
        /// </summary>
        public virtual void report_serial_status(SNset snset, bool status, int bank, int dut)
        {
            foreach (byte[] data in snset.DataList)
                report_serial_status(data, status, bank, dut);
        }
        public abstract void getSN_finished(int BankNum);
        public abstract void logSettings();
        internal abstract void sequence_serial_setup();

        /// <summary>
        /// Ends the serial-number session; waiting banks are released.
        /// </summary>
        public virtual void close()
        {
            foreach (AutoResetEvent deviceEvent in DeviceEvent.Values)
                deviceEvent.Set();
            SerialLog.WriteLine("{0}\t\t{1}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "Serial number closed");
        }

        protected void SerialNumberUpdated(string displayText)
        {
            if (OnSerialNumberUpdated != null)
                OnSerialNumberUpdated(displayText);
        }

        /// <summary>
        /// The value as SerialNUmberLength_bytes bytes in the MSB_in order; higher bytes that do
        /// not fit are dropped.
        /// </summary>
        protected byte[] manage_endian_order(BigInteger value)
        {
            byte[] little = value.ToByteArray();
            byte[] result = new byte[SerialNUmberLength_bytes];
            for (int i = 0; i < result.Length && i < little.Length; i++)
                result[i] = little[i];
            if (MSB_in == MSB_IN.LOW_BYTE)
                Array.Reverse(result);
            return result;
        }

        /// <summary>
        /// Reads bytes written by manage_endian_order back as a number (the low eight bytes).
        /// </summary>
        protected ulong BytesArrayToUlong(byte[] bytes)
        {
            byte[] little = (byte[])bytes.Clone();
            if (MSB_in == MSB_IN.LOW_BYTE)
                Array.Reverse(little);
            ulong value = 0;
            for (int i = Math.Min(little.Length, 8) - 1; i >= 0; i--)
                value = (value << 8) | little[i];
            return value;
        }

        /// <summary>
        /// Compares byte arrays by content, so equal serial numbers are one key.
        /// </summary>
        private class ByteArrayComparer : IEqualityComparer<byte[]>
        {
            public bool Equals(byte[] x, byte[] y)
            {
                if (ReferenceEquals(x, y)) return true;
                if (x == null || y == null || x.Length != y.Length) return false;
                for (int i = 0; i < x.Length; i++)
                    if (x[i] != y[i]) return false;
                return true;
            }

            public int GetHashCode(byte[] bytes)
            {
                int hash = 17;
                foreach (byte b in bytes) hash = hash * 31 + b;
                return hash;
            }
        }
    }
}
