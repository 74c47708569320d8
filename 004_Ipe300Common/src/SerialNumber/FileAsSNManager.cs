/*
 * Serves serial-number data from files, one file per set and unit. setup_parameters takes, for
 * each set, a target address, a length and a folder. It takes a snapshot of each folder's file
 * names and saves the settings under the "HDCP" section. getSNset serializes banks through a queue
 * of bank numbers and per-bank events, then reads the file at the shared serial_index from every
 * folder into an SNset. report_serial_status logs the outcome; on pass it deletes or moves each
 * used file and advances serial_index, and getSN_finished releases the next bank. The expected
 * order per unit is setup_parameters once, then getSNset, report_serial_status and getSN_finished;
 * the byte-based APIs only show an error message.
 */
namespace Ipe300Common.SerialNumber
{
    using System.Linq;
    using System.IO;

    using Ipe300Common;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using DorreVex;

    public class FileAsSNManager : SNManager
    {
        /// <summary>
        /// When true, a passed file is moved to its set's used-files folder; when false it is
        /// deleted.
        /// </summary>
        private bool _moveUsedFilesToSelectedDIR = false;
        private BindingList<Data_FileAsSN> _SNFilesList;
        /// <summary>
        /// Set i is made up of entry i of the address, length, folder, used-folder and file-name
        /// lists, so these lists must stay index-aligned.
        /// </summary>
        public List<ulong> _addresslist;
        public List<ulong> _lengthlist;
        public List<byte[]> _snfiledatalist;
        public List<string> _SNFilesDirpathsList;
        /// <summary>
        /// File names per folder, taken once in setup_parameters in the order Directory.GetFiles
        /// returns them; files added to a folder later are not seen until setup runs again.
        /// </summary>
        public List<List<string>> _filenamesLists;
        public List<string> _SNUsedFilesDirpathsList;
        public BindingList<Data_FileAsSN> SNFilesList
        {
            get { return _SNFilesList; }
            set { _SNFilesList = value; }
        }

        public bool MoveUsedFilesToSelectedDIR
        {
            get { return _moveUsedFilesToSelectedDIR; }
            set { _moveUsedFilesToSelectedDIR = value; }
        }

        public override List<ulong> getSN_Addresses()
        {
            return _addresslist;
        }

        public override List<ulong> getSN_Lengths()
        {
            return _lengthlist;
        }

        /// <summary>
        /// Does no consistency checks itself, since snSetuped checks them. Returns true on every
        /// path; Directory.GetFiles throws if a folder does not exist.
        /// </summary>
        public bool setup_parameters(List<ulong> addresslist, List<ulong> lengthlist, List<string> snFilesDirpathsList)
        {
            _addresslist = addresslist;
            _lengthlist = lengthlist;
            _SNFilesDirpathsList = snFilesDirpathsList;
            _filenamesLists = new List<List<string>>();
            for (int i = 0; i < _SNFilesDirpathsList.Count; i++)
            {
                // Only bare names are kept, and they are rejoined to the folder path with a
                // backslash when a file is read or treated.
                _filenamesLists.Add(Directory.GetFiles(_SNFilesDirpathsList[i]).Select(Path.GetFileName).ToList());
            }

            //RunTimeInfo 迁移 存程序最后保存的序列号格式和地址设置----------------------------------
            List<string> ini_sectors = new List<string>() { "HDCP" };
            // The HDCP section is cleared before the new keys are written, so the saved keys
            // reflect only this setup.
            RunTimeInfo.clearProgramSetting(ini_sectors);
            string _address = "", _length = "";
            List<string> _filenamesForSave = new List<string>();

            // Addresses are saved as comma-separated hex, e.g. 16 and 256 become "0x10,0x100";
            // lengths are saved as plain decimals such as "8,16".
            _address = string.Join(",", _addresslist.Select(a => string.Format("0x{0:X}", a)));
            RunTimeInfo.writeProgramSetting("HDCP", "Address", _address);
            _length = string.Join(",", _lengthlist);
            RunTimeInfo.writeProgramSetting("HDCP", "Length", _length);
            for (int i = 0; i < _filenamesLists.Count; i++)
            {
                // Keys are numbered from 1: FileName1 holds folder 0's names joined by commas.
                string _filenamekey = string.Format("FileName{0}", i + 1);
                string _filenamevalue = string.Join(",", _filenamesLists[i]);
                RunTimeInfo.writeProgramSetting("HDCP", _filenamekey, _filenamevalue);
            }
            return true;
        }
        /// <summary>
        /// Needed when MoveUsedFilesToSelectedDIR is true, because UsedFileTreatment indexes
        /// _SNUsedFilesDirpathsList by set; the three-argument overload leaves that list as it was.
        /// </summary>
        public bool setup_parameters(List<ulong> addresslist, List<ulong> lengthlist, List<string> snFilesDirpathsList, List<string> snUsedFilesDirpathsList)
        {
            setup_parameters(addresslist, lengthlist, snFilesDirpathsList);
            _SNUsedFilesDirpathsList = snUsedFilesDirpathsList;
            return true;
        }
        public bool check_lists_amount_same(params object[] inputlists)
        {
            foreach (object item in inputlists)
            {
                if (Marshal.SizeOf(inputlists[0]) != Marshal.SizeOf(item))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Blocks until this bank reaches the front of bankque, then fills snset with the bytes of
        /// the file at serial_index from each folder in set order. Returns false when any folder
        /// has no such file, and sets before it may already be in snset._DataList. serial_index is
        /// not moved here, so calling again before a report hands out the same files.
        /// </summary>
        public override bool getSNset(int banknumber, int DUT, out SNset snset)
        {
            snset = new SNset(banknumber, DUT);
            int nFront_Transaction = -1;

            // The first call from a bank queues it and creates its event; repeated calls from the
            // same bank do not queue it twice.
            if (!bankque.Contains(banknumber))
            {
                bankque.Enqueue(banknumber);     //queue the bank number
                DeviceEvent[banknumber] = new System.Threading.AutoResetEvent(false);
            }
            bankque.TryPeek(out nFront_Transaction);    //the next bank to take the first sn, same bank should be same nFront_Transaction
            // Another bank is in front, so this thread waits until getSN_finished sets this bank's
            // event.
            if (nFront_Transaction != banknumber)
            {
                DeviceEvent[banknumber].WaitOne();
            }

            //get SN      OK
            snset._index = serial_index;
            snset._AddressList = _addresslist;
            snset._LengthList = _lengthlist;
            string _filenamesforlog = "";
            for (int i = 0; i < _SNFilesDirpathsList.Count; i++)
            {
                // A folder holding 3 files has indexes 0–2, so serial_index 3 gives 3 > 2 and the
                // sets run out.
                if (serial_index > _filenamesLists[i].Count - 1)
                {
                    return false;       //sn不足
                }

                string _filepath = _SNFilesDirpathsList[i] + "\\" + _filenamesLists[i][serial_index];
                if (!File.Exists(_filepath))
                {
                    return false;
                }
                _filenamesforlog += _filenamesLists[i][serial_index] + ", ";
                System.Console.WriteLine("[Getting]SNFile:" + _filepath);
                try
                {
                    if (File.Exists(_filepath))
                    {
                        // Data is appended in folder order, so _DataList[i] pairs with
                        // _AddressList[i] and _LengthList[i].
                        snset._DataList.Add(File.ReadAllBytes(_filepath));
                        snset._CorrelativeInfo.Add(_filepath);
                        SerialLog.WriteLine("[Get]SNFile:" + _filepath);
                    }
                    else
                    {
                        SerialLog.WriteLine("[Fail] SNFile:" + _filepath);
                        return false;       //sn file不存在?疑似sn不足
                    }
                }
                catch (System.Exception ex)
                {
                    SerialLog.WriteLine("[Fail](Exception) SNFile:" + _filepath);
                    SerialLog.ReCursivelyLogException(ex);
                    return false;
                }
            }
            // Receives the chosen names joined as "a.bin, b.bin, ", with the trailing separator
            // included.
            SerialNumberUpdated(_filenamesforlog);
            return true;
        }

        /// <summary>
        /// This manager hands out data only through getSNset; this call returns null after the
        /// message.
        /// </summary>
        public override byte[] getSN(int banknumber, int DUT)
        {
            MessageBox.Show("FileAsSNManager: using wrong API !!!");
            LogManager.write("FileAsSNManager: using wrong API !!!");
            return null;
        }

        /// <summary>
        /// Acts on the file at snapshot index sn_index in set n. Exceptions are logged, not
        /// rethrown, so a report goes on with the remaining sets.
        /// </summary>
        private void UsedFileTreatment(int sn_index, int n)
        {
            if (MoveUsedFilesToSelectedDIR)
            {
                try
                {
                    string _sourceFilePath = _SNFilesDirpathsList[n] + "\\" + _filenamesLists[n][sn_index];
                    string _destFilePath = _SNUsedFilesDirpathsList[n] + "\\" + _filenamesLists[n][sn_index];
                    // File.Move throws when the destination exists, so an older copy there is
                    // deleted first.
                    if (File.Exists(_destFilePath)) File.Delete(_destFilePath);
                    File.Move(_sourceFilePath, _destFilePath);
                    // A source that still exists after the call is reported both to the log and in
                    // a message box.
                    if (File.Exists(_sourceFilePath))
                    {
                        SerialLog.WriteLine("File cannot be moved: " + _sourceFilePath);
                        System.Windows.Forms.MessageBox.Show("File cannot be moved:\n" + _sourceFilePath);
                    }
                }
                catch (System.Exception ex)
                {
                    SerialLog.WriteLine("[Fail](Exception) SNFile:" + _filenamesLists[n][sn_index]);
                    SerialLog.ReCursivelyLogException(ex);
                }
            }
            else
            {
                try
                {
                    string _sourceFilePath = _SNFilesDirpathsList[n] + "\\" + _filenamesLists[n][sn_index];
                    File.Delete(_sourceFilePath);
                    if (File.Exists(_sourceFilePath))
                    {
                        SerialLog.WriteLine("File cannot be deleted: " + _sourceFilePath);
                        System.Windows.Forms.MessageBox.Show("File cannot be deleted:\n" + _sourceFilePath);
                    }
                }
                catch (System.Exception ex)
                {
                    SerialLog.WriteLine("[Fail](Exception) SNFile:" + _filenamesLists[n][sn_index]);
                    SerialLog.ReCursivelyLogException(ex);
                }
            }
        }

        /// <summary>
        /// Writes one REPORT line per set. An index past that folder's file count is logged as
        /// insufficient instead of indexing the name list. On pass, every set's file is treated and
        /// serial_index becomes Index + 1 (e.g. 4 becomes 5). On fail, serial_index is set back to
        /// Index, so the same files are handed out again.
        /// </summary>
        public override void report_serial_status(SNset snset, bool status, int bank, int dut)
        {
            for (int i = 0; i < _addresslist.Count; i++)
            {
                if (snset.Index > (_filenamesLists[i].Count - 1)) //report sn is longer than sn set
                {
                    // A non-zero SWBin is cast to BuiltInBinItem and its description is appended
                    // after the status.
                    SerialLog.WriteLine("REPORT:Bank[{0}], DUT[{1}], Index=[{2}], Addr={3}, Length={4}, SN=[ {5} ], {6}{7}", bank, dut, snset.Index, _addresslist[i], _lengthlist[i], "(SN insufficient/Unavailable)", status ? "[PASS]." : "[FAIL]: ", snset.SWBin == 0 ? "" : EnumDescriptionTypeConverter<Ipe300Common.BuiltInBinItem>.GetDescription((Ipe300Common.BuiltInBinItem)snset.SWBin));
                }
                else
                {
                    SerialLog.WriteLine("REPORT:Bank[{0}], DUT[{1}], Index=[{2}], Addr={3}, Length={4}, SN=[ {5} ], {6}{7}", bank, dut, snset.Index, _addresslist[i], _lengthlist[i], _filenamesLists[i][snset.Index], status ? "[PASS]." : "[FAIL]: ", snset.SWBin == 0 ? "" : EnumDescriptionTypeConverter<Ipe300Common.BuiltInBinItem>.GetDescription((Ipe300Common.BuiltInBinItem)snset.SWBin));
                }
                if (status)
                    UsedFileTreatment(snset.Index, i);  //再移動檔案
            }
            SerialLog.WriteLine("");
            if (status)     //update sn pointer
                serial_index = snset.Index + 1;
            else            //snset.index=0: potentially, no sn fetch
                serial_index = snset.Index;
        }
        /// <summary>
        /// Same flow as the SNset overload, but driven by a bare index and with shorter log lines
        /// that omit the bin description.
        /// </summary>
        public override void report_serial_status(int sn_index, bool status, int bank, int dut)
        {
            for (int i = 0; i < _addresslist.Count; i++)
            {
                if (sn_index > (_filenamesLists[i].Count - 1)) //report sn is longer than sn set
                {
                    SerialLog.WriteLine("REPORT:Bank[{0}], DUT[{1}], Index=[{2}], SN=[ {3} ], {4}", bank, dut, sn_index, "(SN insufficient/Unavailable)", status ? "PASS" : "FAIL");
                }
                else
                {
                    SerialLog.WriteLine("REPORT:Bank[{0}], DUT[{1}], Index=[{2}], Addr={3}, Length={4}, SN=[ {5} ], {6}", bank, dut, sn_index, _addresslist[i], _lengthlist[i], _filenamesLists[i][sn_index], status ? "PASS" : "FAIL");
                }
                if (status)
                    UsedFileTreatment(sn_index, i);
            }
            SerialLog.WriteLine("");
            if (status)     //update sn pointer
                serial_index = sn_index + 1;
            else            //snset.index=0: potentially, no sn fetch
                serial_index = sn_index;
        }
        /// <summary>
        /// Removes the finishing bank from the front of bankque and sets the event of the bank now
        /// at the front. For example, with queue [1, 2], bank 1 finishing dequeues 1, peeks 2 and
        /// sets DeviceEvent[2], which wakes bank 2 in getSNset.
        /// </summary>
        public override void getSN_finished(int BankNum)
        {
            System.Threading.Thread.Sleep(100);
            int nFront_Transaction;
            bool bRet = bankque.TryDequeue(out nFront_Transaction);
            System.Console.WriteLine("trydequeue result = " + bRet.ToString() + ",data = " + nFront_Transaction.ToString());          //dequeue the bank number
            try
            {
                bool _checkBeNextBank = bankque.TryPeek(out nFront_Transaction);    //Get next bank num in the equeued banks
                if (_checkBeNextBank)
                {
                    if (bankque.Count != 0)
                        DeviceEvent[nFront_Transaction].Set();
                }
            }
            catch (System.Exception ex)
            {
                SerialLog.WriteLine("Exception e.ToString =" + ex.ToString());
                SerialLog.WriteLine("Exception e.StackTrace =" + ex.StackTrace);
                SerialLog.WriteLine("Exception e.Message =" + ex.Message);
            }
            SerialLog.WriteLine("");
        }
        /// <summary>
        /// Writes one line per set; the used-files folder is printed only when files are moved.
        /// </summary>
        public override void logSettings()
        {
            SerialLog.WriteLine("=== Parameters Setup: File As SN ===");
            for (int i = 0; i < _addresslist.Count; i++)
            {
                if (_moveUsedFilesToSelectedDIR) SerialLog.WriteLine("Set[{0}]: Address={1}, Length={2}, FileFolder={3}, UsedFilesFolder={4}", i, _addresslist[i], _lengthlist[i], _SNFilesDirpathsList[i], _SNUsedFilesDirpathsList[i]);
                else SerialLog.WriteLine("Set[{0}]: Address={1}, Length={2}, FileFolder={3}", i, _addresslist[i], _lengthlist[i], _SNFilesDirpathsList[i]);
            }
            SerialLog.WriteLine("------------------------------------");
        }

        /// <summary>
        /// Not supported for file-based data; it only shows and logs the message.
        /// </summary>
        public override void report_serial_status(byte[] serial_value, bool status, int bank, int dut)
        {
            MessageBox.Show("FileAsSNManager: using wrong API !!!");
            LogManager.write("FileAsSNManager: using wrong API !!!");
        }
        /// <summary>
        /// Not supported here, which is why the selector replaces a FileAsSNManager before calling
        /// this.
        /// </summary>
        internal override void sequence_serial_setup()
        {
            MessageBox.Show("FileAsSNManager: using wrong API !!!");
            LogManager.write("FileAsSNManager: using wrong API !!!");
        }

        /// <summary>
        /// Returns false unless the address, length and folder lists are non-null, non-empty and of
        /// equal count, and every folder's snapshot holds the same number of files. This matters
        /// because one serial_index picks a file in each folder: counts 5, 5, 4 fail at the third
        /// folder with a message box.
        /// </summary>
        public override bool snSetuped()
        {
            if (_addresslist == null || _lengthlist == null || _SNFilesDirpathsList == null)
                return false;
            else if (_addresslist.Count == 0 || _lengthlist.Count == 0 || _SNFilesDirpathsList.Count == 0)
                return false;
            else if (_addresslist.Count != _lengthlist.Count || _addresslist.Count != _SNFilesDirpathsList.Count)
                return false;
            else if (_addresslist.Count == 0)
                return false;
            for (int i = 0; i < _filenamesLists.Count; i++)
            {
                if (i == 0) continue;
                else
                    if (_filenamesLists[i].Count != _filenamesLists[i - 1].Count)
                {
                    SerialLog.WriteLine("FileAsSN Setup error: The total count of SN files in every SN folder is not the same");
                    MessageBox.Show("File As SN Setup error:\nThe total count of SN files in every SN folder is not the same");
                    return false;
                }
            }
            return true;
        }
    }
}
