/*
 * Chooses and prepares the serial-number manager for a project's serial-number setting.
 * Setup_SNManager closes the current manager and then builds a FileAsSNManager from the setting's
 * file rows, or copies the setting onto a manager made by CheckDLL_Load_SNManager (Custom SN) or
 * onto an AccumulateSNManager. CheckDLL_Load looks in the CustomSN folder beside the executable
 * for the library names known to the lookup table and loads the first one it can. The matched
 * value decides the manager class, and DEFAULT is the result when nothing loads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Ipe300Common.SerialNumber
{
    public static class SNManager_selector
    {
        /// <summary>
        /// Ends in a backslash so that each lookup-table key can be appended straight to it to form
        /// a file path.
        /// </summary>
        static string CustomSN_dir = IpeInfo.ExePath + "\\CustomSN\\";
        /// <summary>
        /// Keys are library file names searched for in CustomSN_dir; the "DEFAULT" key is tested as
        /// a file name too, like the others.
        /// </summary>
        static Dictionary<string, CustomSNDLL> _dict_SNmanager = new Dictionary<string, CustomSNDLL>()
        {
            {"DEFAULT", CustomSNDLL.DEFAULT},
            {"hdcpSN.dll", CustomSNDLL.hdcp},
            {"fisLanTestDLL.dll", CustomSNDLL.fisLanTestDLL}
        };
        public enum CustomSNDLL
        {
            DEFAULT,
            hdcp,
            fisLanTestDLL,
        }

        /// <summary>
        /// Returns IntPtr.Zero when the library cannot be loaded, which CheckDLL_Load treats as no
        /// match.
        /// </summary>
        [DllImport("kernel32", SetLastError = true, CharSet = CharSet.Ansi)]
        static extern IntPtr LoadLibrary(string lpFileName);

        public static SNManager CheckDLL_Load_SNManager()
        {
            SNManager ManagerPlugin;

            // hdcp and any unmatched value both give an AccumulateSNManager, so only fisLanTestDLL
            // yields a MacSNManager.
            switch (CheckDLL_Load())
            {
                case CustomSNDLL.hdcp:
                    ManagerPlugin = new AccumulateSNManager();
                    break;
                case CustomSNDLL.fisLanTestDLL:
                    ManagerPlugin = new MacSNManager();
                    break;
                default:
                    ManagerPlugin = new AccumulateSNManager();
                    break;
            }
            return ManagerPlugin;
        }
        /// <summary>
        /// Closes the current manager and sets a new one up from the project's serial-number
        /// setting, by its type, and logs its settings: for Incremental SN an AccumulateSNManager
        /// builds its numbers; for Custom SN the library's manager (CheckDLL_Load_SNManager) builds
        /// them or logs in to the MAC database; for File As SN a FileAsSNManager takes the
        /// setting's rows. An amount of 0 builds no numbers, so the manager stays not set up
        /// (snSetuped false).
        /// </summary>
        public static SNManager Setup_SNManager(SNManager current, SerialNumberSetting setting)
        {
            current.close();
            if (setting.SerialType == SN_TYPE.File_As_SN)
            {
                FileAsSNManager fileManager = new FileAsSNManager();
                fileManager.Serial_Type = setting.SerialType;
                fileManager.SNFilesList = setting.SNFilesList;
                fileManager.MoveUsedFilesToSelectedDIR = setting.MoveUsedFilesToSelectedDIR;
                // The four lists are filled in the same row order, so index i in each refers to
                // the same file row.
                List<ulong> addressList = new List<ulong>();
                List<ulong> lengthList = new List<ulong>();
                List<string> filesDirList = new List<string>();
                List<string> usedFilesDirList = new List<string>();
                foreach (Data_FileAsSN row in setting.SNFilesList)
                {
                    addressList.Add(row.Address);
                    lengthList.Add(row.Length);
                    filesDirList.Add(row.SNFilesDirpath);
                    usedFilesDirList.Add(row.SNUsedFilesDirpath);
                }
                fileManager.setup_parameters(addressList, lengthList, filesDirList, usedFilesDirList);
                fileManager.logSettings();
                return fileManager;
            }

            // Every type other than File As SN and Custom SN, Incremental SN included, gets an
            // AccumulateSNManager.
            SNManager manager = setting.SerialType == SN_TYPE.CustomSN ? CheckDLL_Load_SNManager() : new AccumulateSNManager();
            manager.Serial_Type = setting.SerialType;
            manager.SerialNumberAddress = setting.SerialNumberAddress;
            manager.SerialNUmberLength_bytes = setting.SerialNumberLength_bytes;
            manager.Display_Format = setting.DisplayFormat;
            manager.MSB_in = setting.MSBIn;
            manager.serial_incremental_start = setting.IncrementalStart;
            manager.serial_incremental_amount = setting.IncrementalAmount;
            // Runs only after all settings have been copied onto the manager, so it sees this
            // setting's values.
            manager.sequence_serial_setup();
            manager.logSettings();
            return manager;
        }

        public static CustomSNDLL CheckDLL_Load()
        {
            // Creating the folder when absent means a first run simply finds no library and
            // returns DEFAULT.
            if (!Directory.Exists(CustomSN_dir))
            {
                Directory.CreateDirectory(CustomSN_dir);
            }
            // Stays DEFAULT when no file exists or every load returns a zero handle.
            CustomSNDLL _snDllItem = CustomSNDLL.DEFAULT;
            foreach (string key in _dict_SNmanager.Keys)
            {
                string _dllpath = CustomSN_dir + key;
                if (File.Exists(_dllpath))
                {
                    IntPtr pDll = LoadLibrary(_dllpath);
                    if (pDll != IntPtr.Zero)
                    {
                        _snDllItem = _dict_SNmanager[key];
                        // Stops at the first library that loads, so when several are present only
                        // one decides the result.
                        break;
                    }
                }
            }
            return _snDllItem;
        }
    }
}
