/*
 * Hands out serial numbers from a list generated ahead of time, where each serial is the previous
 * one plus a fixed step. The serials are stored as byte arrays in decimal, BCD or ASCII form.
 * sequence_serial_setup resets the position and rebuilds the list through serial_generator. getSN
 * and getSNset return the entry at serial_index. The report_serial_status overloads then move
 * serial_index forward on PASS, or hold it on FAIL so the same serial is handed out again. When
 * _wait_by_Bank is set, callers pass through bankque one bank at a time: a bank that is not at the
 * head waits on its DeviceEvent until getSN_finished releases it.
 */
using DorreVex;
using System;
using System.Linq;
using System.Numerics; // Required for using BigInteger

namespace Ipe300Common
{
    public class AccumulateSNManager : SNManager
    {
        #region Get SN Data Related
        /// <summary>
        /// Setup counts as done once serial_generator has produced at least one serial, so an
        /// amount of zero leaves it false.
        /// </summary>
        public override bool snSetuped()
        {
            return serial_bytes_list.Count > 0;
        }

        /// <summary>
        /// Returns a single address, since this manager writes one serial per device.
        /// </summary>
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
        /// Get Serial Number
        /// </summary>
        /// <returns></returns>
        public override byte[] getSN(int banknumber, int DUT)
        {
            ulong sn_number;

            int que_value_peek = -1;
            // When waiting by bank, a bank joins bankque once and gets a fresh AutoResetEvent. If
            // another bank is at the head, this call blocks until getSN_finished for the bank
            // ahead calls Set on this bank's event.
            if (_wait_by_Bank)
            {
                // catch TryPeek Functionand avoid double enque
                if (!bankque.Contains(banknumber))
                {
                    bankque.Enqueue(banknumber);
                    DeviceEvent[banknumber] = new System.Threading.AutoResetEvent(false);
                }
                bankque.TryPeek(out que_value_peek);
                if (que_value_peek != banknumber)
                {
                    DeviceEvent[banknumber].WaitOne();
                }
            }
            else
            {

            }

            // The display string is built from the stored bytes. In ASCII mode with HIGH_BYTE the
            // bytes were stored reversed by ConvertToASCII, so they are reversed back here to show
            // the digits in reading order.
            sn_number = BytesArrayToUlong(serial_bytes_list[serial_index]);
            // rewrite for serial number updated form.
            if (Display_Format == DISPLAY_FORMAT.ASCII_MODE)
                if (MSB_in == MSB_IN.HIGH_BYTE)
                    SerialNumberUpdated(System.Text.Encoding.ASCII.GetString(serial_bytes_list[serial_index].Reverse().ToArray()));
                else
                    SerialNumberUpdated(System.Text.Encoding.ASCII.GetString(serial_bytes_list[serial_index]));
            else
                SerialNumberUpdated(sn_number.ToString() + " (0x" + sn_number.ToString("X") + ")");
            // Returns the entry at serial_index without advancing it; only a report_serial_status
            // call moves serial_index.
            byte[] results = ((byte[])serial_bytes_list[serial_index]);
            return results;
        }

        /// <summary>
        /// Uses the same bank gating as getSN, then fills snset with one data, address and length
        /// entry for the current serial. The returned value tells the caller whether a serial was
        /// available.
        /// </summary>
        public override bool getSNset(int banknumber, int DUT, out SNset snset)
        {
            snset = new SNset(banknumber, DUT);
            ulong sn_number;

            int que_value_peek = -1;
            if (_wait_by_Bank)
            {
                // catch TryPeek Functionand avoid double enque
                if (!bankque.Contains(banknumber))
                {
                    bankque.Enqueue(banknumber);
                    DeviceEvent[banknumber] = new System.Threading.AutoResetEvent(false);
                }
                bankque.TryPeek(out que_value_peek);
                if (que_value_peek != banknumber)
                {
                    DeviceEvent[banknumber].WaitOne();
                }
            }
            else
            {

            }
            // _index is recorded before the bounds check, so a false result still carries the
            // position that ran past the end of the list.
            snset._index = serial_index;
            // Returns false once every generated serial has been handed out, for example
            // serial_index 50 with a list of 50.
            if (serial_index >= serial_bytes_list.Count)
                return false;


            sn_number = BytesArrayToUlong(serial_bytes_list[serial_index]);
            // rewrite for serial number updated form.
            if (Display_Format == DISPLAY_FORMAT.ASCII_MODE)
                if (MSB_in == MSB_IN.HIGH_BYTE)
                    SerialNumberUpdated(System.Text.Encoding.ASCII.GetString(serial_bytes_list[serial_index].Reverse().ToArray()));
                else
                    SerialNumberUpdated(System.Text.Encoding.ASCII.GetString(serial_bytes_list[serial_index]));
            else
                SerialNumberUpdated(sn_number.ToString() + " (0x" + sn_number.ToString("X") + ")");

            snset._DataList.Clear();
            snset._DataList.Add((byte[])serial_bytes_list[serial_index]);
            snset._AddressList.Clear();
            snset._AddressList.Add(SerialNumberAddress);
            snset._LengthList.Clear();
            snset._LengthList.Add(SerialNUmberLength_bytes);
            snset._CorrelativeInfo.Clear();
            snset._CorrelativeInfo.Add(".");

            return true;
        }
        #endregion

        #region Generate Serial
        /// <summary>
        /// Rebuilds both lists from scratch. serial_bytes_list holds the serials in order, and
        /// serial_bytes_list_reverse maps each generated array back to its position i so a report
        /// can find the index from the bytes.
        /// </summary>
        public void serial_generator(int amount, int increment_by, BigInteger start)
        {
            serial_bytes_list_reverse.Clear();
            serial_bytes_list.Clear();
            ulong increment = (ulong)increment_by;
            BigInteger serial = start;
            // In BCD mode the start is converted once and every later step is done in BCD. For
            // example, a start of 1234 becomes 0x1234.
            if (Display_Format == DISPLAY_FORMAT.BCD_MODE)
                serial = ConvertDecimalToBCD(start);
            for (int i = 0; i < amount; i++)
            {
                byte[] serial_byte;
                // ASCII mode pads the decimal text to SerialNUmberLength_bytes characters. The
                // other modes hand the number to manage_endian_order to get its bytes.
                if (Display_Format == DISPLAY_FORMAT.ASCII_MODE)
                    serial_byte = ConvertToASCII(serial, SerialNUmberLength_bytes);
                else
                    serial_byte = manage_endian_order(serial);

                serial_bytes_list.Add(serial_byte);
                serial_bytes_list_reverse.Add(serial_byte, i);
                // BCD values are stepped with AddHexAsDecimal so every nibble stays a decimal
                // digit. For example, 0x19 + 1 gives 0x20 rather than 0x1A.
                if (Display_Format == DISPLAY_FORMAT.BCD_MODE)
                    serial = AddHexAsDecimal(serial, increment);
                else
                    serial += increment;
            }
            GC.Collect();
        }

        /// <summary>
        /// The order matters: the index is reset before the list is regenerated, so the first getSN
        /// after setup returns the start serial. The step is always 1 here.
        /// </summary>
        internal override void sequence_serial_setup()
        {
            serial_index = 0;
            serial_generator(serial_incremental_amount, 1, serial_incremental_start);
            // Creates the log directory first so the banner below can be written on a new install
            // path.
            if (!System.IO.Directory.Exists(_logPath))
                System.IO.Directory.CreateDirectory(_logPath);
            SerialLog.WriteLine("");
            SerialLog.WriteLine("- - - - - - - - - - - - - - - - - - - - -");
            SerialLog.WriteLine("{0}\t\t{1}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                                                "new loop starts");
            SerialLog.WriteLine("- - - - - - - - - - - - - - - - - - - - -");
        }
        #endregion

        #region Log
        /// <summary>
        /// Writes the active settings to SerialLog.
        /// </summary>
        public override void logSettings()
        {
            SerialLog.WriteLine("");
            SerialLog.WriteLine("- - - - - - - - - - - - - - - - - - - - -");
            SerialLog.WriteLine("{0}\t\t{1}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                                                    "----- Serial Number Setuped ------");
            SerialLog.WriteLine("SN Algorithm: AccumulateSNManager");
            SerialLog.WriteLine("DISPLAY MODE: " + Display_Format.ToString());
            SerialLog.WriteLine("SN Length: " + SerialNUmberLength_bytes.ToString() + " (byte)");
            SerialLog.WriteLine("SN Start Address: BCD:" + SerialNumberAddress.ToString());
            SerialLog.WriteLine("SN Start Address: HEX:" + SerialNumberAddress.ToString("x"));
            SerialLog.WriteLine("DIRECTION(MSB in): " + MSB_in.ToString());
            SerialLog.WriteLine("SERIAL MODE SELECT: " + Serial_Type.ToString());
            SerialLog.WriteLine("SN Start Number: BCD:" + serial_incremental_start.ToString());
            SerialLog.WriteLine("SN Start Number: HEX:" + serial_incremental_start.ToString("x"));
            SerialLog.WriteLine("Amount: " + serial_incremental_amount.ToString());
            // The last number is start + amount - 1. For example, start 100 with amount 50 gives
            // 149.
            SerialLog.WriteLine("SN Last Number: BCD:" + (serial_incremental_start + serial_incremental_amount - 1).ToString());
            SerialLog.WriteLine("SN Last Number: HEX:" + (serial_incremental_start + serial_incremental_amount - 1).ToString("x"));
            SerialLog.WriteLine("- - - - - - - - - - - - - - - - - - - - -");
        }
        #endregion

        #region Report
        /// <summary>
        /// Finds the index by looking the reported bytes up in serial_bytes_list_reverse. PASS sets
        /// serial_index to index + 1 so the next device gets a new serial. FAIL sets it back to
        /// index so the same serial is given out again.
        /// </summary>
        public override void report_serial_status(byte[] serial_value, bool status, int bank, int dut)
        {
            int index = serial_bytes_list_reverse[serial_value];
            SerialLog.WriteLine("REPORT:Bank[{0}], DUT[{1}], Index=[{2}], SN=[ {3} ]=[{4}], {5}", bank.ToString(), dut.ToString(),
                                                                       index, BytesArrayToUlong(serial_value),
                                                                       BitConverter.ToString(serial_value),
                                                                       status ? "PASS" : "FAIL");
            SerialLog.WriteLine("");
            if (status)
                serial_index = index + 1;
            else 
                serial_index = index;
        }

        /// <summary>
        /// Report using device index computed by algorithm
        /// </summary>
        /// <param name="sn_index"></param>
        /// <param name="status"></param>
        /// <param name="bank"></param>
        /// <param name="dut"></param>
        public override void report_serial_status(int sn_index, bool status, int bank, int dut)
        {
            // Uses the index supplied by the caller directly, with the same PASS/FAIL rule for
            // serial_index as the byte[] overload.
            int index = sn_index;
            SerialLog.WriteLine("REPORT:Bank[{0}], DUT[{1}], Index=[{2}], SN=[ {3} ]=[{4}], {5}", bank, dut,
                                                                       index, BytesArrayToUlong(serial_bytes_list[index]),
                                                                       BitConverter.ToString(serial_bytes_list[index]),
                                                                       status ? "PASS" : "FAIL");
            //not prining, because at report status, print failure only
            if (!status)
                SerialLog.WriteLine("");
            if (status)
                serial_index = index + 1;
            else
                serial_index = index;
        }

        /// <summary>
        /// Takes the index from the SNset filled in by getSNset and applies the same PASS/FAIL rule
        /// to serial_index.
        /// </summary>
        public override void report_serial_status(SNset snset, bool status, int bank, int dut)
        {
            int index = snset.Index;
            // When a software bin is set (SWBin not 0), its BuiltInBinItem description is appended
            // after the status.
            if (serial_index < serial_bytes_list.Count)
                SerialLog.WriteLine("REPORT:Bank[{0}], DUT[{1}], Index=[{2}], SN=[ {3} ]=[{4}], {5} {6}", bank, dut,
                                                                           index, BytesArrayToUlong(serial_bytes_list[index]),
                                                                           BitConverter.ToString(serial_bytes_list[index]),
                                                                           status ?  "[PASS]." : "[FAIL]: ",
                                                                           snset.SWBin == 0 ? "" : EnumDescriptionTypeConverter<BuiltInBinItem>.GetDescription((BuiltInBinItem)snset.SWBin));


            else
            {
                // When serial_index is past the end of the list, a one-byte zero array is logged
                // in place of a serial.
                byte[] null_array = new byte[1];
                SerialLog.WriteLine("REPORT:Bank[{0}], DUT[{1}], Index=[{2}], SN=[ {3} ]=[{4}], {5} {6}", bank, dut,
                                                                       index, BytesArrayToUlong(null_array),
                                                                       BitConverter.ToString(null_array),
                                                                       status ? "[PASS]." : "[FAIL]: ",
                                                                       snset.SWBin == 0 ? "" : EnumDescriptionTypeConverter<BuiltInBinItem>.GetDescription((BuiltInBinItem)snset.SWBin));
            }

            //not prining, because at report status, print failure only
            if (!status)
                SerialLog.WriteLine("");
            if (status)
                serial_index = index + 1;
            else
                serial_index = index;
        }

        /// <summary>
        /// Releases the next bank in line. The finished bank's entry is removed from the head of
        /// bankque, and the event of the new head is set so its waiting getSN or getSNset call
        /// continues.
        /// </summary>
        public override void getSN_finished(int BankNum)
        {
            // wait for 0.3 second for com port switch aviod current bank not finish, but next bank already start
            System.Threading.Thread.Sleep(300);
            int que_value;
            // TryDequeue removes whatever is at the head; this assumes BankNum is the head, as
            // enforced by the wait in getSN and getSNset.
            bool pop_val = bankque.TryDequeue(out que_value);
            Console.WriteLine("Bank[" + BankNum.ToString() + "]finished, deque... result = " + pop_val.ToString() + ", data = " + que_value.ToString());
            try
            {
                // peek to check if empty
                int que_value_peek = -1;
                bool peek_val = bankque.TryPeek(out que_value_peek);

                // If the queue is now empty, TryPeek returns false and no event is set.
                if (peek_val)
                {
                    SerialLog.WriteLine("Bank[" + BankNum.ToString() + "] finished, next is Bank[" + que_value_peek.ToString() + "]");
                    if (bankque.Count != 0)
                        DeviceEvent[que_value_peek].Set();
                }
            }
            catch (Exception ex)
            {
                // Exceptions are written to the console and SerialLog and then swallowed, so a
                // failure here does not stop the calling sequence.
                Console.WriteLine("Exception e.ToString =" + ex.ToString());
                Console.WriteLine("Exception e.StackTrace =" + ex.StackTrace);
                Console.WriteLine("Exception e.Source =" + ex.Source);
                Console.WriteLine("Exception e.Message =" + ex.Message);
                SerialLog.WriteLine("Exception e.ToString =" + ex.ToString());
                SerialLog.WriteLine("Exception e.StackTrace =" + ex.StackTrace);
                SerialLog.WriteLine("Exception e.Message =" + ex.Message);
            }

        }
        #endregion


        // Converts a BigInteger value in decimal to its BCD (Binary Coded Decimal) representation
        public static BigInteger ConvertDecimalToBCD(BigInteger decimalValue)
        {
            // Each decimal digit goes into its own 4-bit nibble. For example, 1234 takes digits 4,
            // 3, 2, 1 into positions 1, 16, 256 and 4096, giving 0x1234. An input of 0 or less
            // returns 0.
            BigInteger bcdValue = 0;
            BigInteger bcdPosVal = 1; // Positional value for BCD representation

            while (decimalValue > 0)
            {
                BigInteger digit = decimalValue % 10;   // Get the last digit
                bcdValue += digit * bcdPosVal;          // Append it to the bcdValue
                bcdPosVal *= 16;                        // Move to the next position
                decimalValue /= 10;                     // Remove the last digit
            }

            return bcdValue;
        }

        // Function to add like adding HEX as decimal, don't support [ A, B, C, D, E, F]
        private BigInteger AddHexAsDecimal(BigInteger value, ulong increment)
        {
            // Adds in binary, then walks the hex digits from right to left. Any digit above '9' is
            // set to '0' and carries 1 into the digit to its left, which is checked next. For
            // example, 0x199 + 1 = 0x19A: 'A' becomes '0' and '9' becomes ':', then ':' becomes
            // '0' and '1' becomes '2', giving 0x200.
            BigInteger result = value + increment; // Add the values normally

            string hexString = result.ToString("X");
            char[] hexChars = hexString.ToCharArray();

            for (int i = hexChars.Length - 1; i >= 0; i--)
            {
                if (hexChars[i] > '9') // For hex digits A-F
                {
                    hexChars[i] = '0'; // Set to 0 when encountering A-F
                                        // Move to the next character to the left (carry to the next digit)
                    if (i == 0)
                    {
                        // If the last character is A-F, parse as a hex number
                        result = BigInteger.Parse(new string(hexChars), System.Globalization.NumberStyles.HexNumber);
                        return result + BigInteger.Parse("1", System.Globalization.NumberStyles.HexNumber);
                    }
                    hexChars[i - 1]++;
                }
            }

            // Convert the final result from hex string to decimal
            result = BigInteger.Parse(new string(hexChars), System.Globalization.NumberStyles.HexNumber);
            return result;
        }

        /// <summary>
        /// Copies the first length characters of the zero-padded decimal text as ASCII bytes. For
        /// example, 42 with length 6 gives "000042". The bytes are reversed for HIGH_BYTE.
        /// </summary>
        private byte[] ConvertToASCII(BigInteger value, int length)
        {
            string valueString = value.ToString().PadLeft(length, '0');
            byte[] asciiBytes = new byte[length];
            for (int i = 0; i < length; i++)
            {
                asciiBytes[i] = (byte)valueString[i];
            }
            if (MSB_in == MSB_IN.HIGH_BYTE)
            {
                Array.Reverse(asciiBytes); // Reverse if needed
            }
            return asciiBytes;
        }
    }
}
