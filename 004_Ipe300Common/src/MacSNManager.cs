/*
 * Gets MAC addresses from a native library instead of generating them. sequence_serial_setup logs
 * in and starts the database connection, and setup counts as done only when StartDB returned 0.
 * getSN and getSNset each ask the library for the next MAC under _getSnLock and turn the returned
 * hex text into bytes. MACs reported as failed are queued and handed out again before any new one
 * is requested. close stops the database if it was started.
 */
using DorreVex;
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.Threading;

namespace Ipe300Common
{
    public class MacSNManager : SNManager
    {
        /// <summary>
        /// _getSnLock keeps fetching and dequeuing to one caller at a time, so two DUTs never
        /// receive the same new MAC. _reportLock guards the enqueue done in report_serial_status.
        /// </summary>
        private object _getSnLock = new object();
        private object _reportLock = new object();
        /// <summary>
        /// Holds MACs whose devices failed. Both fetch methods return these first, in the order
        /// they were reported.
        /// </summary>
        private volatile Queue<byte[]> _failMacQue = new Queue<byte[]>();

        #region  Functions for acquire MAC address using DLL
        /// <summary>
        /// Each native call returns 0 on success, as the callers check, and writes error text into
        /// the buffer it is given.
        /// </summary>
        [DllImport("fisLanTestDLL.dll")]
        private static extern Int32 DlgLogin(byte[] msg);

        [DllImport("fisLanTestDLL.dll")]
        private static extern Int32 StartDB(byte[] msg);

        [DllImport("fisLanTestDLL.dll")]
        private static extern Int32 GetMACForVenusSMT(byte[] mac, byte[] msg);
        

        [DllImport("fisLanTestDLL.dll")]
        private static extern Int32 StopDB(byte[] msg);

        

        /// <summary>
        /// Starting at Int32.MaxValue rather than 0 means nothing counts as logged in or started
        /// until the native call itself returns 0.
        /// </summary>
        private Int32 _loginCheck = Int32.MaxValue;
        private Int32 _startDBCheck = Int32.MaxValue;
        private Int32 _stopDBCheck = Int32.MaxValue;
        /// <summary>
        /// A 64 KiB buffer shared by every native call for its error text.
        /// </summary>
        private byte[] _errorMessage = new byte[64 * 1024];

        private string errorMessageText()
        {
            // Decodes with the system default encoding and strips the trailing NUL padding left in
            // the buffer.
            return System.Text.Encoding.Default.GetString(_errorMessage).TrimEnd('\0');
        }
        #endregion

        public override bool snSetuped()
        {
            return _startDBCheck == 0;
        }


        public override System.Collections.Generic.List<ulong> getSN_Addresses()
        {
            System.Collections.Generic.List<ulong> results = new System.Collections.Generic.List<ulong>();
            results.Add(SerialNumberAddress);
            return results;
        }

        public override System.Collections.Generic.List<ulong> getSN_Lengths()
        {
            System.Collections.Generic.List<ulong> results = new System.Collections.Generic.List<ulong>();
            results.Add(SerialNUmberLength_bytes);
            return results;
        }

        /// <summary>
        /// Turns a hex string into bytes, two characters per byte. For example, "1A2B" gives {
        /// 0x1A, 0x2B }. Odd-length input throws.
        /// </summary>
        public static byte[] StringToByteArrayFastest(string hex)
        {
            if (hex.Length % 2 == 1)
                throw new Exception("The binary key cannot have an odd number of digits");

            byte[] arr = new byte[hex.Length >> 1];

            for (int i = 0; i < hex.Length >> 1; ++i)
            {
                arr[i] = (byte)((GetHexVal(hex[i << 1]) << 4) + (GetHexVal(hex[(i << 1) + 1])));
            }

            return arr;
        }

        /// <summary>
        /// '0'–'9' (48–57) minus 48 gives 0–9, and 'A'–'F' (65–70) minus 55 gives 10–15. For
        /// example, "1A" becomes (1 &lt;&lt; 4) + 10 = 0x1A.
        /// </summary>
        public static int GetHexVal(char hex)
        {
            int val = (int)hex;
            return val - (val < 58 ? 48 : 55);
        }

        /// <summary>
        /// Get Serial Number
        /// </summary>
        /// <returns></returns>
        public override byte[] getSN(int banknumber, int DUT)
        {
            // The library returns the MAC as hex text, two characters per byte, so MacMsg is twice
            // the length of the decoded chunk.
            byte[] MacMsg = new byte[SerialNUmberLength_bytes * 2];
            byte[] MacMsg_chunk = new byte[(int)SerialNUmberLength_bytes];
            lock (_getSnLock)
            {
                // A MAC queued by a failed report is handed out again as is, without calling the
                // library or updating the display.
                if (_failMacQue.Count != 0)
                    return _failMacQue.Dequeue();
                int isOk = GetMACForVenusSMT(MacMsg, _errorMessage);

                // On failure the caller gets a chunk of the configured length filled with 0xFF
                // instead of a MAC.
                if (isOk != 0)
                {
                    SerialLog.WriteLine("GetMACForVenusSMT Fail: Bank[{0}],DUT[{1}] return int = {2}", banknumber, DUT, isOk);
                    SerialLog.WriteLine("Error Message: {0}", errorMessageText());
                    for (int i = 0; i < MacMsg_chunk.Length; ++i)
                        MacMsg_chunk[i] = 0xFF;
                }
                else
                {
                    string mac = System.Text.Encoding.UTF8.GetString(MacMsg);
                    MacMsg_chunk = StringToByteArrayFastest(mac);
                    string mac_chunk_string = "0x";
                    for (int i = 0; i < SerialNUmberLength_bytes; ++i)
                        mac_chunk_string += MacMsg_chunk[i].ToString("X2").ToUpper()+" ";
                    SerialNumberUpdated(mac_chunk_string);
                    SerialLog.WriteLine("GetMACForVenusSMT Success: Bank[{0}],DUT[{1}] return byte = {2}", banknumber, DUT, mac_chunk_string);

                    // The chunk is reversed only after it has been displayed and logged, so the
                    // log shows the library's byte order.
                    if (MSB_in == MSB_IN.HIGH_BYTE)
                        System.Array.Reverse(MacMsg_chunk);

                }
            }
            return MacMsg_chunk;
        }
        internal override void sequence_serial_setup()
        {
            #region Setup LogInCheck and StartDBCheck
            // unable to stop then start --> stop database first
            try
            {
                // A connection already started by an earlier setup is stopped first, because the
                // connection cannot be started again without stopping it.
                if (_startDBCheck == 0)
                {
                    SerialLog.WriteLine("{0}\t\t{1}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                                                                    "DB Stopped");
                    StopDB(_errorMessage);
                }


                _loginCheck = DlgLogin(_errorMessage);
            // If login or StartDB fails, the error is logged and the method returns early.
            // _startDBCheck then stays non-zero, so snSetuped reports false.
            if (_loginCheck != 0)
            {
                SerialLog.WriteLine("DlgLogin Fail: return int = {0}", _loginCheck);
                SerialLog.WriteLine("Error Message: {0}", errorMessageText());
                return;
            }
            _startDBCheck = StartDB(_errorMessage);
            if (_startDBCheck != 0)
            {
                SerialLog.WriteLine("\tStartDB Fail: retunrn int = {0}", _startDBCheck);
                SerialLog.WriteLine("\tError Message: {0}", errorMessageText());
                return;
            }
            SerialLog.WriteLine("");
            SerialLog.WriteLine("- - - - - - - - - - - - - - - - - - - - -");
            SerialLog.WriteLine("{0}\t\t{1}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), 
                                                                            "DB Connected");
            SerialLog.WriteLine("{0}\t\t{1}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), 
                                                                            "new loop starts");
            SerialLog.WriteLine("- - - - - - - - - - - - - - - - - - - - -");

            }
            catch (Exception ex)
            {
                // Exceptions during setup are logged and also shown to the operator in a message
                // box.
                SerialLog.WriteLine("Error Message: {0}", ex.Message);
                MessageBox.Show("Connect fail :" + ex.Message, "Save Fail", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            #endregion
        }

        #region Log
        public override void logSettings()
        {
            SerialLog.WriteLine("");
            SerialLog.WriteLine("- - - - - - - - - - - - - - - - - - - - -");
            SerialLog.WriteLine("{0}\t\t{1}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                                                    "----- Serial Number Setuped ------");
            SerialLog.WriteLine("SN Algorithm: MacSNManager");
            SerialLog.WriteLine("DISPLAY MODE: " + Display_Format.ToString());
            SerialLog.WriteLine("SN Length: " + SerialNUmberLength_bytes.ToString() + " (byte)");
            SerialLog.WriteLine("SN Start Address: BCD:" + SerialNumberAddress.ToString());
            SerialLog.WriteLine("SN Start Address: HEX:" + SerialNumberAddress.ToString("x"));
            SerialLog.WriteLine("DIRECTION(MSB in): " + MSB_in.ToString());
            SerialLog.WriteLine("- - - - - - - - - - - - - - - - - - - - -");
        }
        #endregion

        #region Report
        /// <summary>
        /// A failing MAC is queued so that the next getSN or getSNset reuses it for another device.
        /// </summary>
        public override void report_serial_status(byte[] mac, bool status, int bank, int dut)
        {
            lock (_reportLock)
            {
                SerialLog.WriteLine("REPORT:Bank[{0}],DUT[{1}] MAC=[{2}], status[{3}]", bank.ToString(), dut.ToString(), 
                                                                            BitConverter.ToString(mac), status.ToString());
                if (!status)
                    _failMacQue.Enqueue(mac);
            }
        }

        /// <summary>
        /// Empty, because this manager does no bank ordering.
        /// </summary>
        public override void getSN_finished(int BankNum)
        {
        }

        /// <summary>
        /// StopDB is called only when StartDB had succeeded. base.close runs in every case.
        /// </summary>
        public override void close()
        {
            // check StartDB return value first in sequence_serial_setup/ close
            if (_startDBCheck == 0)
            {
                SerialLog.WriteLine("{0}\t\t{1}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "DB Stopped");
                _stopDBCheck = StopDB(_errorMessage);
                if (_stopDBCheck != 0)
                {
                    SerialLog.WriteLine("\tStopDB Fail: retunrn int = {0}", _stopDBCheck);
                    SerialLog.WriteLine("\tError Message: {0}", errorMessageText());
                }
            }
            base.close();
        }

        #endregion

        /// <summary>
        /// Fills snset with the address and length, then adds one MAC to _DataList: a queued failed
        /// MAC, or a new one from the library. On a library failure it retries up to five times,
        /// 500 ms apart, and returns false with _DataList left empty if every attempt fails.
        /// </summary>
        public override bool getSNset(int banknumber, int DUT, out SNset snset)
        {
            snset = new SNset(banknumber, DUT);
            snset._index = serial_index;
            snset._LengthList.Clear();
            snset._LengthList.Add(SerialNUmberLength_bytes);
            snset._AddressList.Clear();
            snset._AddressList.Add(SerialNumberAddress);
            snset._CorrelativeInfo.Clear();
            snset._CorrelativeInfo.Add("");

            byte[] MacMsg = new byte[SerialNUmberLength_bytes * 2];
            byte[] MacMsg_chunk = new byte[(int)SerialNUmberLength_bytes];
            lock (_getSnLock)
            {
                if (_failMacQue.Count != 0)
                {
                    snset._DataList.Add(_failMacQue.Dequeue());
                    return true;
                }
                int isOk = GetMACForVenusSMT(MacMsg, _errorMessage);

                if (isOk != 0)
                {
                    SerialLog.WriteLine("GetMACForVenusSMT Fail: Bank[{0}], DUT[{1}] return int = {2}", banknumber, DUT, isOk);
                    SerialLog.WriteLine("Error Message: {0}", errorMessageText());

                    int judge = 0;

                    for (int i=0; i<5;i++)
                    {
                        System.Threading.Thread.Sleep(500);
                        SerialLog.WriteLine("Retry {0} :", i);
                        judge = GetMACForVenusSMT(MacMsg, _errorMessage);
                        if (judge == 0)
                        {
                            break; // Break the loop if the judge is 0
                        }

                        SerialLog.WriteLine("GetMACForVenusSMT Fail: Bank[{0}], DUT[{1}] return int = {2}", banknumber, DUT, isOk);
                        SerialLog.WriteLine("Error Message: {0}", errorMessageText());
                    }

                    if (judge != 0)
                    {
                        return false;
                    }               
                }

                

                
                
                    string mac = System.Text.Encoding.UTF8.GetString(MacMsg);
                    MacMsg_chunk = StringToByteArrayFastest(mac);
                    
                    string mac_chunk_string = "0x";
                    for (int i = 0; i < SerialNUmberLength_bytes; ++i)
                        mac_chunk_string += MacMsg_chunk[i].ToString("X2").ToUpper() + " ";
                    SerialNumberUpdated(mac_chunk_string);
                    // The chunk is added before the HIGH_BYTE reversal below, but the list holds
                    // the same array, so the reversal also applies to the stored entry.
                    snset._DataList.Add(MacMsg_chunk);
                    SerialLog.WriteLine("GetMACForVenusSMT Success: Bank[{0}], DUT[{1}] return byte = {2}", banknumber, DUT, mac_chunk_string);

                    if (MSB_in == MSB_IN.HIGH_BYTE)
                        System.Array.Reverse(MacMsg_chunk);
                
                
            }
            return true;
        }

        private Random random = new Random(); // Create an instance of the Random class

    }
}
