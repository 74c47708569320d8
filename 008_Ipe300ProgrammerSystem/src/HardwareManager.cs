/*
 * Finds programmer banks over USB, keeps them in two tables keyed by bank number, and checks their
 * firmware before use. detectBank picks the transport: an FX2 device if one connects, otherwise
 * CyUSB devices. The no-argument form probes each device, switches it into the programmer FPGA
 * mode when needed, reads its site number and checks its pack through detectTOP. Each detected USB
 * bank gets a USBV2DriverLibrary stored under the same number. SelfTest, checkBankDetected,
 * logHardwareDetect and CheckSYSFPGA300GProgrammerMode all read _bankTable, _driverLibraryTable
 * and _bankInterface, so detection must run first. detectTOP also sets process-wide RunTimeInfo
 * flags that selfTestByUSB reads to choose its minimum FPGA version.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ipe300DriverLibrary;
using DorreVex;
using CyUSB;
using System.Threading;
using Ipe300Common;


namespace Ipe300ProgrammerSystem
{
    public class HardwareManager
    {
        /// <summary>
        /// Command bytes for the pack microcontroller used by detectTOP; CmdO is the reply byte it
        /// must read back after sending CmdA and CmdT, and CmdPackID requests the pack ID byte.
        /// </summary>
        private readonly byte CmdA = 0x41;
        private readonly byte CmdT = 0x54;
        private readonly byte CmdO = 0x4F;
        private readonly byte CmdPackID = 0x07;
        /// <summary>
        /// Key under which detectBank() stores a placeholder bank when no hardware answers;
        /// logHardwareDetect reports that state as demo mode.
        /// </summary>
        private readonly int _demoBankNumber = 0;
        /// <summary>
        /// Used as the number of LED on/off blink cycles SelfTest performs after a bank passes.
        /// </summary>
        private readonly int _retryCount = 2;
        /// <summary>
        /// Delay in milliseconds between pack commands in detectTOP; before each UART read it is
        /// applied twice, giving 30 ms.
        /// </summary>
        private readonly int _delayTime = 15; // by test stable in 15ms
        //PG API
        private readonly uint _firmwareID = 0x4CE30F29;

        /// <summary>
        /// Mode word a bank must report; detectUsbBank runs FPGASwitch200Gto300G when a bank
        /// reports anything else, and CheckSYSFPGA300GProgrammerMode compares against it after its
        /// own reload.
        /// </summary>
        private readonly uint _programmerMode = 0xA300A300;
        /// <summary>
        /// Minimum system FPGA versions for gang and single-socket packs; selfTestByUSB picks one
        /// by RunTimeInfo.CONDITION_FLAGS.UsingSingleSocketPack, which detectTOP sets.
        /// </summary>
        readonly System.Version _sysFPGAGangMustVersion = new Version(0x20, 0x19, 0x11, 0x12);
        readonly System.Version _sysFPGASingleMustVersion = new Version(0x20, 0x20, 0x01, 0x13);

        private readonly uint _lcuID = 0x4C30F484;
        /// <summary>
        /// Compared as a plain uint, so the major byte outweighs all lower bytes: 0x03000400
        /// passes, 0x02FFFFFF fails.
        /// </summary>
        private readonly uint _fx3Version = 0x03000301; //0x03 (major) . 00(reserved) .03(minor) .01(change)
        /// <summary>
        /// FX3 ID that selfTestByUSB requires to match exactly.
        /// </summary>
        private readonly uint _fx3ID = 0x08490C4F;

        public readonly int MaxHeadCountPerBank = 8;

        /// <summary>
        /// Transport chosen by the last detection; None covers both no hardware and demo mode, and
        /// checkBankDetected, SelfTest and logHardwareDetect branch on it.
        /// </summary>
        private DorreVex.BankInterface _bankInterface = BankInterface.None;
        /// <summary>
        /// Outcome of the last detection; detectUsbBank also writes it while scanning.
        /// </summary>
        private HardwareDetectResult _hardwareDetectResult = HardwareDetectResult.NONE;


        /// <summary>
        /// Driver libraries keyed by the same bank numbers as _bankTable; detectBank() creates none
        /// for FX2 banks.
        /// </summary>
        private Dictionary<int, DriverLibrary> _driverLibraryTable = new Dictionary<int, DriverLibrary>();

        /// <summary>
        /// Banks keyed by bank number: 1..bankCount for detectBank(int), the reported site number
        /// for USB detection in detectBank(), or _demoBankNumber for the placeholder. Because
        /// detectBank(int) pre-fills its keys with null, entries may be null.
        /// </summary>
        private Dictionary<int, BankCommunication> _bankTable = new Dictionary<int, BankCommunication>();

        /// <summary>
        /// Pack ID from the last detectTOP call; it is stored even when that call then rejects the
        /// value.
        /// </summary>
        private Pack _packID = 0;

        public Ipe300Common.Pack PackUsing
        {
            get
            {
                return this._packID;
            }
      }

        /// <summary>
        /// The setter puts the caller's dictionary object itself in place, so later detection and
        /// clearBank act on that object.
        /// </summary>
        public Dictionary<int, DriverLibrary> DriverLibraryTable
        {
            get { return _driverLibraryTable; }
            set { _driverLibraryTable = value; }
        }

        public BankInterface BankInterface
        {
            get { return _bankInterface; }
        }

        public Dictionary<int, BankCommunication> BankTable
        {
            get { return _bankTable; }
            set { _bankTable = value; }
        }

        public int MasterBankIndex
        {
            // Smallest bank number present, whether or not its entry is null or connected; at
            // least one key is needed because Min throws on an empty sequence.
            get { return this._bankTable.Keys.Min(); }
        }

        public uint FirmwareID
        {
            get { return _firmwareID; }
        }

        public uint LcuID
        {
            get { return _lcuID; }
        }

        private int _maxBankCount;

        public int MaxBankCount
        {
            get { return _maxBankCount; }
            set { _maxBankCount = value; }
        }

        public HardwareDetectResult DetectResult
        {
            get { return this._hardwareDetectResult; }
        }
        /// <summary>
        /// Empties both tables but leaves _bankInterface and _hardwareDetectResult unchanged; each
        /// detect method sets those itself.
        /// </summary>
        public void clearBank()
        {
            _bankTable.Clear();
            _driverLibraryTable.Clear();
        }

        /// <summary>
        /// Detects banks for a fixed number of expected bank numbers. Every number 1..bankCount
        /// gets a key first, so after a USB scan, banks that did not answer or whose site number
        /// lies outside that range stay null for checkUsbBankDetected to find. With bankCount 3 and
        /// USB sites 1 and 4 found, the table ends as {1: bank, 2: null, 3: null}. This path uses
        /// the name-matching detectUsbBank overload, with no FPGA mode switch or pack check.
        /// </summary>
        public HardwareDetectResult detectBank(int bankCount)
        {
            DorreVex.UsbFx2Device fx2Device = new DorreVex.UsbFx2Device();

            this.clearBank();

            for (int i = 0; i < bankCount; i++)
            {
                _bankTable.Add(i + 1, null);
            }

            // A connecting FX2 device takes priority, and the USB scan only runs when it fails;
            // the probe object itself is not stored.
            if (fx2Device.Connect())
            {

                _bankInterface = BankInterface.FX2;

                Dictionary<int, UsbFx2Device> fx2DeviceList = new Dictionary<int, UsbFx2Device>();

                for (int i = 0; i < bankCount; i++)
                {
                    // Each bank gets its own FX2 object with its bank number set before Connect;
                    // the Connect result is not checked, so every bank number enters the table and
                    // its state shows later through IsConnected.
                    UsbFx2Device _fx2Device = new UsbFx2Device();

                    _fx2Device.BankNumber = i + 1;

                    _fx2Device.Connect();

                    fx2DeviceList.Add(i + 1, _fx2Device);

                    _bankTable[i + 1] = fx2DeviceList[i + 1];
                }
            }
            else
                if (detectUsbBank(BankType.Normal, out Dictionary<int, USBCommunication> tmp))
            {
                _bankInterface = BankInterface.USB;

                for (int i = 0; i < bankCount; i++)
                {
                    if (tmp.ContainsKey(i + 1))
                        _bankTable[i + 1] = tmp[i + 1];
                }
            }
            else
            {
                _bankInterface = BankInterface.None;

                _hardwareDetectResult = HardwareDetectResult.BankUnableToDetect;

                return HardwareDetectResult.BankUnableToDetect;
            }

            // Builds driver libraries only for USBCommunication entries; null placeholders fail
            // the type test and are skipped.
            foreach (BankCommunication bank in _bankTable.Values)
            {
                DriverLibrary driverLibrary = null;

                if (bank is USBCommunication)
                {
                    driverLibrary = new USBV2DriverLibrary(bank);
                }
                else
                {
                    continue;
                }

                _driverLibraryTable.Add(bank.BankNumber, driverLibrary);
            }

            _hardwareDetectResult = HardwareDetectResult.Successful;

            return HardwareDetectResult.Successful;
        }

        /// <summary>
        /// Detects whatever is attached without an expected count. FX2 gives four fixed banks. A
        /// USB scan keys banks by their reported site numbers. When no bank answers at all, a
        /// USBCommunication placeholder with a driver library is stored under _demoBankNumber so
        /// the program can run in demo mode. Other failures, such as a duplicate site number or a
        /// failed FPGA switch, leave both tables empty.
        /// </summary>
        public HardwareDetectResult detectBank()
        {
            this.clearBank();
            _bankInterface = BankInterface.None;
            HardwareDetectResult detectResult = HardwareDetectResult.NONE;
            _hardwareDetectResult = HardwareDetectResult.NONE;
            UsbFx2Device fx2Device = new UsbFx2Device();

            if (fx2Device.Connect())
            {
                // FX2 hardware is taken to have four banks, and no driver libraries are created on
                // this path.
                int maxBankCount = 4;
                _bankInterface = BankInterface.FX2;

                Dictionary<int, UsbFx2Device> fx2DeviceList = new Dictionary<int, UsbFx2Device>();

                for (int i = 0; i < maxBankCount; i++)
                {
                    UsbFx2Device _fx2Device = new UsbFx2Device();

                    _fx2Device.BankNumber = i + 1;

                    _fx2Device.Connect();

                    fx2DeviceList.Add(i + 1, _fx2Device);

                    _bankTable[i + 1] = fx2DeviceList[i + 1];
                }

                // Returns before the common exit, so FX2 detection reports success whether or not
                // each bank connected.
                _hardwareDetectResult = HardwareDetectResult.Successful;

                return HardwareDetectResult.Successful;
            }
            else if ((detectResult = detectUsbBank(out Dictionary<int, USBCommunication> usbBankList)) == HardwareDetectResult.Successful)
            {
                _bankInterface = BankInterface.USB;

                foreach (USBCommunication bank in usbBankList.Values)
                {
                    _bankTable.Add(bank.BankNumber, bank);

                    DriverLibrary driverLibrary = new USBV2DriverLibrary(bank);

                    _driverLibraryTable.Add(bank.BankNumber, driverLibrary);
                }

                _hardwareDetectResult = detectResult;
            }
            else if (detectResult == HardwareDetectResult.BankUnableToDetect)
            {
                // No SetCyUsbDevice call is made for this placeholder; it exists so both tables
                // hold an entry in demo mode.
                BankCommunication bank = new USBCommunication();

                bank.BankNumber = _demoBankNumber;

                _bankTable.Add(bank.BankNumber, bank);

                DriverLibrary driverLibrary = new USBV2DriverLibrary(bank);

                _driverLibraryTable.Add(bank.BankNumber, driverLibrary);

                // The interface stays None, so checkBankDetected reports not detected, while
                // logHardwareDetect reports demo mode because the table is not empty.
                _bankInterface = BankInterface.None;
                _hardwareDetectResult = detectResult;
            }
            else
            {
                _bankInterface = BankInterface.None;
                _hardwareDetectResult = detectResult;
            }

            return this._hardwareDetectResult;
        }

        /// <summary>
        /// Dispatches on the transport chosen by the last detection; None, including demo mode,
        /// always returns false.
        /// </summary>
        public bool checkBankDetected()
        {
            if (_bankInterface == BankInterface.None)
            {
                return false;
            }
            else if (_bankInterface == BankInterface.USB)
            {
                return checkUsbBankDetected();
            }
            else if (_bankInterface == BankInterface.FX2)
            {
                return checkFX2BankDetected();
            }
            return false;
        }

        /// <summary>
        /// Lists the numbers of banks that currently report a connection, in table enumeration
        /// order; it calls IsConnected on every entry, so the table must hold no null placeholders.
        /// </summary>
        public List<int> getBankNumber()
        {
            List<int> banklist = new List<int>();

            foreach (BankCommunication bank in BankTable.Values)
            {
                if (bank.IsConnected())
                    banklist.Add(bank.BankNumber);
            }

            return banklist;
        }

        /// <summary>
        /// True only when every bank in the table reports connected; an empty table returns true.
        /// </summary>
        public bool checkFX2BankDetected()
        {
            foreach (BankCommunication bank in _bankTable.Values)
            {
                if (!bank.IsConnected())
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Switches a bank's system FPGA into the programmer mode by driving FX3 control lines in a
        /// fixed order. If any step fails, the method logs that step's name to ErrorManager and
        /// returns false. The reload status must read 0 while nCONFIG is low, and 1 after nCONFIG
        /// goes high and an 800 ms wait. The final ID and mode reads are only printed to the
        /// console and not compared, so true means the sequence ran, not that the mode now matches.
        /// </summary>
        private bool FPGASwitch200Gto300G(DriverLibrary driverLibrary)
        {
            bool result = false;
            uint SysFPGA_ID = 0, CurrentProgramMode = 0x00;
            driverLibrary.LogFileEnable = true;

            result = driverLibrary.FX3SetFPGAnCEtoLo();
            if (result == false)
            {
                ErrorManager.write("\nFPGASwitch200Gto300G: FX3SetFPGAnCEtoLo Failed\n");
                return (false);

            }

            result = driverLibrary.FX3SetSPISelectHi();
            if (result == false)
            {
                ErrorManager.write("\nFPGASwitch200Gto300G: FX3SetSPISelectHi Failed\n");
                return (false);
            }

            result = driverLibrary.FX3SetSystemFPGAMSEL1Hi();//for 300g... 
            if (result == false)
            {
                ErrorManager.write("\nFPGASwitch200Gto300G: FX3SetSystemFPGAMSEL1Hi Failed\n");
                return (false);
            }

            result = driverLibrary.FX3SetnResetofSystemFPGALo();////1C Hi on schmatic
            if (result == false)
            {
                ErrorManager.write("\nFPGASwitch200Gto300G: FX3SetnResetofSystemFPGALo Failed\n");
                return (false);
            }

            result = driverLibrary.FX3SetnCONFIGLo();
            if (result == false)
            {
                ErrorManager.write("\nFPGASwitch200Gto300G: FX3SetnCONFIGLo Failed\n");
                return (false);
            }

            result = driverLibrary.FX3GetResultAfterReloadFPGA(out byte rslt);
            if ((result == false) || (rslt != 0))
            {
                ErrorManager.write("\nFPGASwitch200Gto300G: FX3GetResultAfterReloadFPGA LOW Failed, value =" + rslt + "\n");
                return (false);
            }

            result = driverLibrary.FX3SetnCONFIGHi();
            if (result == false)
            {
                ErrorManager.write("\nFPGASwitch200Gto300G: FX3SetnCONFIGHi Failed\n");
                return (false);
            }

            // Gives the FPGA time to load before the status is read again; the next check requires
            // the value 1.
            Thread.Sleep(800);

            result = driverLibrary.FX3GetResultAfterReloadFPGA(out rslt);
            if ((result == false) || (rslt != 1))
            {
                ErrorManager.write("\nFPGASwitch200Gto300G: FX3GetResultAfterReloadFPGA HIGH Failed, value =" + rslt + "\n");
                return (false);
            }

            // The system FPGA reset is released only after the reload status has read 1.
            result = driverLibrary.FX3SetnResetofSystemFPGAHi();
            if (result == false)
            {
                ErrorManager.write("\nFPGASwitch200Gto300G: FX3SetnResetofSystemFPGAHi Failed\n");
                return (false);
            }


            result = driverLibrary.FX3GetSystemFPGAID(out SysFPGA_ID);
            if (result == false)
            {
                ErrorManager.write("\nFPGASwitch200Gto300G: FX3GetSystemFPGAID Failed\n");
                return (false);
            }

            result = driverLibrary.GetProgramMode(out CurrentProgramMode);
            if (result == false)
            {
                ErrorManager.write("\nFPGASwitch200Gto300G: GetProgramMode Failed\n");
                return (false);
            }

            Console.WriteLine("SYSFPGAID = 0x" + SysFPGA_ID.ToString("X"));
            Console.WriteLine("ProgramMode = 0x" + CurrentProgramMode.ToString("X"));

            return (true);
        }

        /// <summary>
        /// Scans CyUSB devices by a fixed vendor and product ID and sets up each connected one as a
        /// bank. A bank reporting a different program mode is first switched with
        /// FPGASwitch200Gto300G, and a failed switch ends the scan with SwitchFPGAFailed. Each
        /// bank's system FPGA is then hard-reset, its site number read and its pack checked with
        /// detectTOP. Banks whose reset or site read fails are skipped silently. A failed mode read
        /// or a repeated site number ends the scan at once with its own result code.
        /// </summary>
        private HardwareDetectResult detectUsbBank(out Dictionary<int, USBCommunication> usbBankList)
        {
            String detectDescription = EnumDescriptionTypeConverter<BankType>.GetDescription(BankType.Fx3);

            USBDeviceList usbDeviceList = new USBDeviceList(CyConst.DEVICES_CYUSB);

            usbBankList = new Dictionary<int, USBCommunication>();

            // Preset so that, when no bank is added, the return value says why: BankUnableToDetect
            // if nothing qualified, or PackIDError once any bank failed the pack check.
            _hardwareDetectResult = HardwareDetectResult.BankUnableToDetect;

            foreach (CyUSBDevice device in usbDeviceList)
            {
                if (device.ProductID == 0xFDF9 && device.VendorID == 0x04B4)
                {
                    USBCommunication bank = new USBCommunication();

                    bank.SetCyUsbDevice(device);

                    // -1 marks the bank as unnumbered until its site number is read.
                    bank.BankNumber = -1;

                    if (bank.IsConnected())
                    {
                        DriverLibrary driverLibrary = new USBV2DriverLibrary(bank);

                        // A failed mode read returns BankUnableToDetect without touching the
                        // field, and detectBank() then treats this as demo mode.
                        if (driverLibrary.GetProgramMode(out uint mode))
                        {
                            if (mode != _programmerMode)
                            {
                                LogManager.write("SYS: GetMode = 0x" + mode.ToString("x") + ", Start Reload 300G2 SYSFPGA!");

                                if (FPGASwitch200Gto300G(driverLibrary) == false)
                                {
                                    LogManager.write("\ndetectUsbBank: SYSFPGA Reload Failed!!\n"); //Error Log
                                    ErrorManager.write("\ndetectUsbBank: SYSFPGA Reload Failed!!\n"); //Error Log
                                    _hardwareDetectResult = HardwareDetectResult.SwitchFPGAFailed;
                                    return _hardwareDetectResult;
                                }
                            }
                        }
                        else
                        {
                            ErrorManager.write("\ndetectUsbBank: GetProgramMode Failed\n"); //Error Log
                            return HardwareDetectResult.BankUnableToDetect;
                        }


                        if (driverLibrary.FX3HardResetSystemFPGA())
                        {
                            if (driverLibrary.FX3GetSiteNumber(out int siteNumber))
                            {
                                if (usbBankList.ContainsKey(siteNumber))
                                {
                                    ErrorManager.write("Find the same bank number #" + siteNumber);
                                    _hardwareDetectResult = HardwareDetectResult.BankNumberDuplicate;
                                    return HardwareDetectResult.BankNumberDuplicate;
                                }
                                else
                                {
                                    // A bank that fails the pack check is left out but scanning
                                    // continues; if no bank is added, the scan returns
                                    // PackIDError.
                                    if (this.detectTOP(driverLibrary) == false)
                                    {
                                        ErrorManager.write("Pack ID error #" + siteNumber);
                                        _hardwareDetectResult = HardwareDetectResult.PackIDError;
                                        continue;
                                    }

                                    bank.BankNumber = siteNumber;

                                    bank.BankType = BankType.Normal;

                                    usbBankList.Add(bank.BankNumber, bank);
                                }
                            }
                        }
                    }
                }
            }

            // An empty list returns the preset or recorded failure; any bank found makes the scan
            // Successful, even if other banks failed the pack check.
            if (usbBankList.Count == 0)
                return _hardwareDetectResult;
            return HardwareDetectResult.Successful;
        }

        /// <summary>
        /// Name-based scan used by detectBank(int). A device matches when its CyUSB name equals the
        /// description of bankType. Each match is hard-reset and numbered by its site, with no mode
        /// switch or pack check. A repeated site number returns false at once, which
        /// detectBank(int) treats like no hardware.
        /// </summary>
        private bool detectUsbBank(BankType bankType, out Dictionary<int, USBCommunication> usbBankList)
        {
            String detectDescription = EnumDescriptionTypeConverter<BankType>.GetDescription(bankType);

            USBDeviceList usbDeviceList = new USBDeviceList(CyConst.DEVICES_CYUSB);

            usbBankList = new Dictionary<int, USBCommunication>();

            foreach (CyUSBDevice device in usbDeviceList)
            {
                if (device.Name == detectDescription)
                {
                    USBCommunication bank = new USBCommunication();

                    bank.SetCyUsbDevice(device);

                    bank.BankNumber = -1;

                    if (bank.IsConnected())
                    {
                        DriverLibrary driverLibrary = new USBV2DriverLibrary(bank);

                        if (driverLibrary.FX3HardResetSystemFPGA())
                        {
                            if (driverLibrary.FX3GetSiteNumber(out int siteNumber))
                            {
                                if (usbBankList.ContainsKey(siteNumber))
                                {
                                    ErrorManager.write("Find the same bank number #" + bank.BankNumber);
                                    return false;
                                }
                                else
                                {
                                    bank.BankNumber = siteNumber;

                                    bank.BankType = bankType;

                                    usbBankList.Add(bank.BankNumber, bank);
                                }
                            }
                        }
                    }
                }
            }

            if (usbBankList.Count == 0)
                return false;
            return true;
        }

        /// <summary>
        /// Static scan for callers that only need to list banks. It matches by device name like the
        /// instance overload but skips the system FPGA hard reset and touches no HardwareManager
        /// state. The SortedDictionary enumerates banks in ascending site number. A repeated site
        /// number is logged to both the error log and the normal log.
        /// </summary>
        public static bool detectOnly_UsbBank(BankType bankType, out SortedDictionary<int, USBCommunication> usbBankList)
        {
            String detectDescription = EnumDescriptionTypeConverter<BankType>.GetDescription(bankType);

            USBDeviceList usbDeviceList = new USBDeviceList(CyConst.DEVICES_CYUSB);

            usbBankList = new SortedDictionary<int, USBCommunication>();

            foreach (CyUSBDevice device in usbDeviceList)
            {
                if (device.Name == detectDescription)
                {
                    USBCommunication bank = new USBCommunication();

                    bank.SetCyUsbDevice(device);

                    bank.BankNumber = -1;

                    if (bank.IsConnected())
                    {
                        DriverLibrary driverLibrary = new USBV2DriverLibrary(bank);

                        if (driverLibrary.FX3GetSiteNumber(out int siteNumber))
                        {
                            if (usbBankList.ContainsKey(siteNumber))
                            {
                                ErrorManager.write("Find the same bank number #" + bank.BankNumber);
                                LogManager.write("Find the same bank number #" + bank.BankNumber);
                            }
                            bank.BankNumber = siteNumber;

                            bank.BankType = bankType;

                            usbBankList.Add(bank.BankNumber, bank);
                        }
                    }
                }
            }

            if (usbBankList.Count == 0)
                return false;
            return true;
        }

        /// <summary>
        /// Checks that every expected bank number has a bank object, without checking the
        /// connection. The expected count comes from the current user's registry value and is 4
        /// when that value is empty; with a stored value of 2, only keys 1 and 2 are checked. It
        /// relies on the keys 1..count that detectBank(int) pre-fills.
        /// </summary>
        public bool checkUsbBankDetected()
        {
            int bankCount = 4;

            string bankCountFromReg = RegistryManager.getCurrentUserValue(IpeInfo.RegisterPath, RegistryManager.BankCount).ToString();

            if (!String.IsNullOrEmpty(bankCountFromReg))
                bankCount = Convert.ToInt32(bankCountFromReg);

            for (int i = 0; i < bankCount; i++)
            {
                if (_bankTable[i + 1] == null)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Writes a timestamped summary of the detected banks to the log and also saves it as the
        /// hardware-info header. FX2 lines show the interface name and USB lines show each bank's
        /// USB speed description, skipping null placeholders. A None interface with a non-empty
        /// table means the demo placeholder from detectBank(); an empty table under None adds only
        /// the heading line.
        /// </summary>
        public void logHardwareDetect()
        {
            List<string> logMessage = new List<string>();

            logMessage.Add(String.Format("{0}\tHardware Detect Result", DateTime.Now.ToString("HH:mm:ss")));

            if (_bankInterface == BankInterface.FX2)
            {
                // foreach casts each entry to UsbFx2Device, so every value must be of that type on
                // this path.
                foreach (UsbFx2Device bank in _bankTable.Values)
                {
                    logMessage.Add(String.Format("\t\tM{0} : {1}", bank.BankNumber, _bankInterface.ToString()));
                }
            }
            else if (_bankInterface == BankInterface.USB)
            {
                foreach (USBCommunication bank in _bankTable.Values)
                {
                    if (bank != null)
                    {
                        string usbSpeed = EnumDescriptionTypeConverter<UsbSpeed>.GetDescription(bank.UsbSpeed);

                        logMessage.Add(String.Format("\t\tM{0} : {1}", bank.BankNumber, usbSpeed));
                    }
                }
            }
            else if (_bankInterface == BankInterface.None)
            {
                if (_bankTable.Count != 0)
                    logMessage.Add("\t\tDemo Mode");
            }

            LogManager.write(logMessage);

            LogManager.setHeader(HeaderType.HardwareInfo, logMessage);
        }

        /// <summary>
        /// Self-tests every connected bank in table order and stops at the first failure;
        /// disconnected banks are skipped without failing. After each pass, the progress event gets
        /// a running total that grows by 100 / bank count using integer division, so three banks
        /// report 33, 66 and 99. Each passing bank's LEDs then blink _retryCount times, and the
        /// bank needs an entry in _driverLibraryTable under its number.
        /// </summary>
        public bool SelfTest()
        {
            int progressValue = 0;

            foreach (BankCommunication bank in _bankTable.Values)
            {
                if (bank.IsConnected())
                {
                    SelfTestResult result;

                    if (_bankInterface == BankInterface.FX2)
                        result = selfTestByFX2(bank.BankNumber);
                    else
                        result = selfTestByUSB(bank.BankNumber);

                    logSelfTestResult(result, bank.BankNumber);

                    if (result == SelfTestResult.Successful)
                    {
                        if (OnSelfTestProgressChanged != null)
                            OnSelfTestProgressChanged(progressValue += (100 / _bankTable.Count));

                        for (int i = 0; i < _retryCount; i++)
                        {
                            // Alternates ControlLED between the two argument patterns to blink;
                            // each state holds 200 ms, so two cycles take about 800 ms.
                            _driverLibraryTable[bank.BankNumber].ControlLED(0xFF, 0xFF, 0x00, 0x00);
                            Procedure.Sleep(200);
                            _driverLibraryTable[bank.BankNumber].ControlLED(0xFF, 0xFF, 0xFF, 0xFF); 
                            Procedure.Sleep(200);
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Single-bank form of SelfTest, in which a disconnected bank fails instead of being
        /// skipped. progressValue starts at 0 on every call, so the event receives a single share,
        /// for example 25 with four banks in the table, not a running total.
        /// </summary>
        public bool SelfTest(BankCommunication bank)
        {
            int progressValue = 0;

            if (bank.IsConnected())
            {
                SelfTestResult result;

                if (_bankInterface == BankInterface.FX2)
                    result = selfTestByFX2(bank.BankNumber);
                else
                    result = selfTestByUSB(bank.BankNumber);

                logSelfTestResult(result, bank.BankNumber);

                if (result == SelfTestResult.Successful)
                {
                    if (OnSelfTestProgressChanged != null)
                        OnSelfTestProgressChanged(progressValue += (100 / _bankTable.Count));

                    for (int i = 0; i < _retryCount; i++)
                    {
                        _driverLibraryTable[bank.BankNumber].ControlLED(0xFF, 0xFF, 0x00, 0x00);
                        Procedure.Sleep(200);
                        _driverLibraryTable[bank.BankNumber].ControlLED(0xFF, 0xFF, 0xFF, 0xFF);
                        Procedure.Sleep(200);
                    }
                }
                else
                    return false;
            }
            else
                return false;
            return true;
        }

        /// <summary>
        /// Successful results go to the normal log with a time prefix and failures go to the system
        /// error log; in both cases the description also goes to ErrorManager.
        /// </summary>
        private void logSelfTestResult(SelfTestResult result, int bankNumber)
        {
            string selfTestDescription = EnumDescriptionTypeConverter<SelfTestResult>.GetDescription(result);

            string logMessage = String.Format("Self-Test\tM{0} - {1} !", bankNumber, selfTestDescription);

            if (result == SelfTestResult.Successful)
                LogManager.write(String.Format("{0}\t{1}", DateTime.Now.ToString("HH:mm:ss"), logMessage));
            else
                LogManager.systemErrorLog(logMessage);
            ErrorManager.write(selfTestDescription);

        }

        /// <summary>
        /// FX2 banks are not probed, so the result is always Successful.
        /// </summary>
        public SelfTestResult selfTestByFX2(int bankNumber)
        {
            return SelfTestResult.Successful;
        }

        /// <summary>
        /// Checks a USB bank in a fixed order and returns the first failure: FX3 ID, FX3 version,
        /// system FPGA ID through two read paths, system FPGA version against the pack-specific
        /// minimum, a second version read, and finally setting every supply rail to 0. The bank
        /// number must already have a driver library.
        /// </summary>
        public SelfTestResult selfTestByUSB(int bankNumber)
        {
            DriverLibrary driverLibrary = _driverLibraryTable[bankNumber];
            uint fx3ID;

            if (driverLibrary.GetFX3ID(out fx3ID) == false)
                return SelfTestResult.FirewareFX3IDFail;
            else
                if (fx3ID != this._fx3ID)
                return SelfTestResult.FirewareFX3IDFail;

            uint fx3Ver;
            if (driverLibrary.GetFX3Version(out fx3Ver) == false)
                return SelfTestResult.FirewareFX3VersionFail;
            else
                if (fx3Ver < this._fx3Version)
                return SelfTestResult.FirewareFX3VersionFail;

            // The FX3-side ID must have a nonzero low byte and equal _firmwareID, and the direct
            // GetSystemFPGAID read below must match as well.
            uint systemFPGAID = 0;
            if (driverLibrary.FX3GetSystemFPGAID(out systemFPGAID) == false)
                return SelfTestResult.FirmwareIdFail;
            //system fpga must be greater than 0....
            if ((systemFPGAID & 0xff) == 0)
                return SelfTestResult.FirmwareIdFail;

            if (systemFPGAID != this._firmwareID)
                return SelfTestResult.FirmwareIdFail;

            if (driverLibrary.GetSystemFPGAID(out systemFPGAID) == false)
                return SelfTestResult.FirmwareIdFail;

            if (systemFPGAID != this._firmwareID)
                return SelfTestResult.FirmwareIdFail;

			uint systemFPGAVer;
            Version ver_0020091A;

            if (driverLibrary.FX3GetSystemFPGAVersion(out systemFPGAVer) == false)
                return SelfTestResult.FirmwareVersionFail;
            else
            {
                // Unpacks the version word high byte first: 0x20200113 becomes Version(0x20, 0x20,
                // 0x01, 0x13), which equals the single-socket minimum and so passes, and is also
                // above the gang minimum Version(0x20, 0x19, 0x11, 0x12).
                int v1 = (int)((systemFPGAVer >> 24) & 0xFF);
                int v2 = (int)((systemFPGAVer >> 16) & 0xFF);
                int v3 = (int)((systemFPGAVer >> 8 ) & 0xFF);
                int v4 = (int) (systemFPGAVer & 0xFF);

                ver_0020091A = new Version(v1, v2, v3, v4);
                // detectTOP sets this flag for single-socket packs; when it is false, the lower
                // gang minimum is used.
                if (RunTimeInfo.CONDITION_FLAGS.UsingSingleSocketPack)
				{
					if (ver_0020091A < this._sysFPGASingleMustVersion)
					{
						return SelfTestResult.FirmwareVersionFail;
					}
				}
				else
				{
					if (ver_0020091A < this._sysFPGAGangMustVersion)
					{
						return SelfTestResult.FirmwareVersionFail;
					}
				}

            }

            // Only the success of this second version read matters; the value it writes into
            // ver_0020091A is not compared.
            if (driverLibrary.GetSystemFPGAVersion(out ver_0020091A) == false)
                return SelfTestResult.FirmwareVersionFail;

            // Each rail must accept 0; a failure on any rail reports SetVIOFail.
            if (driverLibrary.SetVIO(0) == false)
                return SelfTestResult.SetVIOFail;

            if (driverLibrary.SetTVIO(0) == false)
                return SelfTestResult.SetVIOFail;

            if (driverLibrary.SetVCC1(0) == false)
                return SelfTestResult.SetVIOFail;

            if (driverLibrary.SetVCC2(0) == false)
                return SelfTestResult.SetVIOFail;

            if (driverLibrary.SetVHH1(0) == false)
                return SelfTestResult.SetVIOFail;

            if (driverLibrary.SetVHH2(0) == false)
                return SelfTestResult.SetVIOFail;

            if (driverLibrary.SetVPP(0) == false)
                return SelfTestResult.SetVIOFail;
            return SelfTestResult.Successful;
        }

        /// <summary>
        /// Asks the pack microcontroller for its identity while holding the driver's QueueLock for
        /// the whole exchange, so other code locking it has to wait. It sends CmdA and CmdT, needs
        /// CmdO back over the UART, then sends CmdPackID and reads one pack byte. A zero byte, an
        /// undefined Pack value or Pack_NgRail returns false. An accepted pack is copied to
        /// RunTimeInfo.PackID. Single-socket packs also set the runtime flags that selfTestByUSB
        /// reads, and this method never clears them.
        /// </summary>
        public bool detectTOP(DriverLibrary driverLibrary)
        {
            lock (driverLibrary.QueueLock)
            {
                if (driverLibrary.PICAction(CmdA, 0x00, 0x01) == false)
                    return false;
                Procedure.Sleep(_delayTime);

                if (driverLibrary.PICAction(CmdT, 0x00, 0x01) == false)
                    return false;
                Procedure.Sleep(_delayTime);

                // The second delay gives the pack 30 ms in total after CmdT to reply before the
                // read.
                Procedure.Sleep(_delayTime);
                if (driverLibrary.GetUart8Data(out byte pic) == false)
                    return false;

                if (pic != CmdO)
                    return false;

                if (driverLibrary.PICAction(CmdPackID, 0x00, 0x01) == false)
                    return false;

                Procedure.Sleep(_delayTime);

                Procedure.Sleep(_delayTime);
                if (driverLibrary.GetUart8Data(out byte packId) == false)
                    return false;
                if (packId > 0)
                {
                    _packID = (Pack)packId;

                    switch (_packID)
                    {
                        case Pack.SingleSocket:
                            RunTimeInfo.CONDITION_FLAGS.UsingSingleSocketPack = true;
                            break;
                        case Pack.SingleSocketUFS:
                            RunTimeInfo.CONDITION_FLAGS.UsingSingleSocketPack = true;
                            RunTimeInfo.CONDITION_FLAGS.UsingSingleSocketUFSPack = true;
                            break;
                        default:
                            break;
                    }
                    // Enum.IsDefined rejects byte values with no Pack member, and Pack_NgRail is
                    // rejected explicitly even though it is defined.
                    if ((Enum.IsDefined(typeof(Pack), _packID)) && (_packID != Pack.Pack_NgRail))
                    {
                        RunTimeInfo.PackID = this._packID;
                        return true;
                    }
                    else
                        return false;
                }
                else
                    return false;
            }
        }



        /// <summary>
        /// Makes sure a bank's system FPGA reports the programmer mode, reloading it once if it
        /// does not. After FX3ReloadSystemFPGA, a 100 ms wait and a hard reset come before the mode
        /// is read again. Only the reload's result is checked; the reset and mode reads are not, so
        /// the answer rests on the mode value read. The bank number must have a driver library.
        /// </summary>
        public bool CheckSYSFPGA300GProgrammerMode(BankCommunication bank)
        {
            uint programmerMode = 0x00;
            _driverLibraryTable[bank.BankNumber].GetProgramMode(out programmerMode);
            if (programmerMode == _programmerMode)
                return true;
            else
            {
                if (!_driverLibraryTable[bank.BankNumber].FX3ReloadSystemFPGA())
                    return false;
                Procedure.Sleep(100);
                _driverLibraryTable[bank.BankNumber].FX3HardResetSystemFPGA();
                _driverLibraryTable[bank.BankNumber].GetProgramMode(out programmerMode);
                if (programmerMode != _programmerMode)
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// Raised by SelfTest with a progress percentage after each bank passes; it is null-checked
        /// before each raise, so it works without subscribers.
        /// </summary>
        public event Action<int> OnSelfTestProgressChanged;
    }
}
