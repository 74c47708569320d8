using System;
using System.Collections.Generic;
using System.IO;
using DorreVex;
using Ipe300Common;
using Ipe300DriverLibrary;

namespace Ipe300ProgrammerSystem
{
    /// <summary>
    /// Uploads the project's LCU code (Lcu\&lt;LCU&gt;.rcn in the project folder) to the LCUs of a
    /// bank and checks the ID and version they report afterwards.
    /// </summary>
    public class LcuManager
    {
        /// <summary>
        /// The code is written to the bank RAM in blocks of this size; the RAM address counts
        /// 4-byte words.
        /// </summary>
        private readonly int _blockSize = 65536;
        /// <summary>
        /// Time the LCUs take to load the code before the result is read ( ms )
        /// </summary>
        private readonly int _updateDelayTime = 1000;
        /// <summary>
        /// Update result of an LCU pair: low nibble left, high nibble right, 0xC each when loaded.
        /// </summary>
        private readonly byte _updateSuccessful = 0xCC;

        private uint _id;
        private ProjectManager _projectManager;
        private BankInterface _bankInterface = BankInterface.None;
        private Dictionary<int, BankCommunication> _bankTable;
        private Dictionary<int, DriverLibrary> _driverLibraryTable;
        private byte[] _lcuCode;

        /// <summary>
        /// LCU ID every LCU must report after the update.
        /// </summary>
        public uint ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public ProjectManager ProjectManager
        {
            get { return _projectManager; }
            set { _projectManager = value; }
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
        /// Reads the LCU code named by the project table; null when the project names none or
        /// the file is missing.
        /// </summary>
        public byte[] getLcuCode()
        {
            _lcuCode = null;

            ProjectSetting project = _projectManager.CurrentProject;
            string lcuFilePath = string.Format(@"{0}\{1}.rcn", project.LcuFolder, project.ProjectTable.LCU);

            if (string.IsNullOrEmpty(project.ProjectTable.LCU) || !File.Exists(lcuFilePath))
            {
                ErrorManager.write("File not found : " + lcuFilePath);
                return null;
            }

            _lcuCode = File.ReadAllBytes(lcuFilePath);
            LogManager.write(string.Format("{0}\tLCU : {1} v{2:X8}", DateTime.Now.ToString("HH:mm:ss"), project.ProjectTable.LCU, project.ProjectTable.LCUVersion));
            return _lcuCode;
        }

        /// <summary>
        /// Writes the code to the bank RAM, lets the LCUs load it, then checks the left and the
        /// right LCU (only the one LCU of a single socket pack) for ID and version. getLcuCode
        /// must have run first.
        /// </summary>
        public LcuUploadResult update(BankCommunication bank)
        {
            if (_lcuCode == null || !_driverLibraryTable.ContainsKey(bank.BankNumber))
                return LcuUploadResult.SystemFail;

            DriverLibrary driverLibrary = _driverLibraryTable[bank.BankNumber];
            LcuUploadResult result;

            lock (driverLibrary.QueueLock)
            {
                result = upload(driverLibrary);

                if (result == LcuUploadResult.Successful)
                {
                    if (RunTimeInfo.CONDITION_FLAGS.UsingSingleSocketPack)
                        result = checkLcu(driverLibrary, driverLibrary.LcuBoth, LcuUploadResult.IDFail, LcuUploadResult.VersionFail);
                    else
                    {
                        result = checkLcu(driverLibrary, driverLibrary.LcuLeft, LcuUploadResult.LeftIDFail, LcuUploadResult.LeftVersionFail);
                        if (result == LcuUploadResult.Successful)
                            result = checkLcu(driverLibrary, driverLibrary.LcuRight, LcuUploadResult.RightIDFail, LcuUploadResult.RightVersionFail);
                    }
                    driverLibrary.SelectLCU(driverLibrary.LcuBoth);
                }
            }

            string description = EnumDescriptionTypeConverter<LcuUploadResult>.GetDescription(result);
            if (result == LcuUploadResult.Successful)
                LogManager.write(string.Format("{0}\tUpdate LCU\tM{1} - {2} !", DateTime.Now.ToString("HH:mm:ss"), bank.BankNumber, description));
            else
                LogManager.systemErrorLog(string.Format("Update LCU\tM{0} - {1} !", bank.BankNumber, description));

            return result;
        }

        private LcuUploadResult upload(DriverLibrary driverLibrary)
        {
            if (!driverLibrary.ResetSystemFPGA())
                return LcuUploadResult.SystemFail;

            // The last block is padded with zeros, e.g. 70000 bytes go out as two 65536-byte
            // blocks at word addresses 0x0000 and 0x4000.
            for (int offset = 0; offset < _lcuCode.Length; offset += _blockSize)
            {
                byte[] block = new byte[_blockSize];
                Array.Copy(_lcuCode, offset, block, 0, Math.Min(_blockSize, _lcuCode.Length - offset));
                if (!driverLibrary.WriteBuffer((ulong)(offset / 4), block))
                    return LcuUploadResult.WriteDMAFail;
            }

            if (!driverLibrary.SelectLCU(driverLibrary.LcuBoth))
                return LcuUploadResult.SystemFail;
            if (!driverLibrary.UpdateLCU())
                return LcuUploadResult.SystemFail;

            Procedure.Sleep(_updateDelayTime);

            byte status;
            if (!driverLibrary.GetResultAfterUpdatedLcu(out status))
                return LcuUploadResult.SystemFail;

            // A single socket pack has only the left LCU, so only the low nibble counts.
            byte expected = RunTimeInfo.CONDITION_FLAGS.UsingSingleSocketPack ? (byte)(_updateSuccessful & 0x0F) : _updateSuccessful;
            byte mask = RunTimeInfo.CONDITION_FLAGS.UsingSingleSocketPack ? (byte)0x0F : (byte)0xFF;
            if ((status & mask) != expected)
                return LcuUploadResult.ResultFail;

            if (!driverLibrary.ResetLCU())
                return LcuUploadResult.SystemFail;

            return LcuUploadResult.Successful;
        }

        private LcuUploadResult checkLcu(DriverLibrary driverLibrary, byte lcuSite, LcuUploadResult idFail, LcuUploadResult versionFail)
        {
            uint lcuID, lcuVersion;

            if (!driverLibrary.SelectLCU(lcuSite))
                return LcuUploadResult.SystemFail;

            if (!driverLibrary.GetLcuID(out lcuID) || lcuID != _id)
                return idFail;

            if (!driverLibrary.GetLcuVersion(out lcuVersion) || lcuVersion != _projectManager.CurrentProject.ProjectTable.LCUVersion)
                return versionFail;

            return LcuUploadResult.Successful;
        }
    }
}
