using System;
using System.Collections.Generic;
using DorreVex;
using Ipe300Common;
using Ipe300DriverLibrary;

namespace Ipe300ProgrammerSystem
{
    /// <summary>
    /// Firmware of the banks (FX3 and system FPGA). The tables are the hardware manager's own,
    /// so they follow every detection.
    /// </summary>
    public class FirmwareManager
    {
        private uint _id;
        private BankInterface _bankInterface = BankInterface.None;
        private Dictionary<int, BankCommunication> _bankTable;
        private Dictionary<int, DriverLibrary> _driverLibraryTable;

        /// <summary>
        /// System FPGA ID the firmware must carry.
        /// </summary>
        public uint ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public BankInterface BankInterface
        {
            get { return _bankInterface; }
            set { _bankInterface = value; }
        }

        public Dictionary<int, BankCommunication> BankTable
        {
            get { return _bankTable; }
            set { _bankTable = value; }
        }

        public Dictionary<int, DriverLibrary> DriverLibraryTable
        {
            get { return _driverLibraryTable; }
            set { _driverLibraryTable = value; }
        }

        /// <summary>
        /// Writes the FX3 and system FPGA versions of every connected USB bank to the log and to
        /// the firmware header of the log file.
        /// </summary>
        public void logFirmwareVersion()
        {
            List<string> logMessage = new List<string>();

            logMessage.Add(String.Format("{0}\tFirmware Version", DateTime.Now.ToString("HH:mm:ss")));

            if (_bankInterface == BankInterface.USB)
            {
                foreach (BankCommunication bank in _bankTable.Values)
                {
                    if (bank == null || !bank.IsConnected() || !_driverLibraryTable.ContainsKey(bank.BankNumber))
                        continue;

                    DriverLibrary driverLibrary = _driverLibraryTable[bank.BankNumber];
                    uint fx3Version, systemFPGAID;
                    Version systemFPGAVersion;

                    driverLibrary.GetFX3Version(out fx3Version);
                    driverLibrary.GetSystemFPGAID(out systemFPGAID);
                    driverLibrary.GetSystemFPGAVersion(out systemFPGAVersion);

                    logMessage.Add(String.Format("\t\tM{0} : FX3 {1:X8}, System FPGA ID {2:X8}{3}, Version {4}",
                        bank.BankNumber, fx3Version, systemFPGAID, systemFPGAID == _id ? "" : " (expected " + _id.ToString("X8") + ")",
                        systemFPGAVersion));
                }
            }

            LogManager.write(logMessage);

            LogManager.setHeader(HeaderType.FirmwareInfo, logMessage);
        }
    }
}
