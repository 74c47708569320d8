using System;
using System.Collections.Generic;
using System.IO;

namespace DorreVex
{
    public static class GConstants
    {

        public const string DriverFolderName = "300G2Drivers";
        public const string ProductName = "ALL-300G2";
        public const string JobFileExt = ".job2";
        public const string JobLiteFileExt = ".joblite2";

        public const string JobFileExt_Expression = "*" + JobFileExt;
        public const string JobLiteFileExt_Expression = "*" + JobLiteFileExt;
        public const string JobFileDialog_Filter = "Job2 file (*.job2)|*.job2";
        public const string SaveJobFileDialog_Filter = "Job2 files(*.job2)|*.job2";

        public const string INI_ProgrammerSetting_Filename = "ProgramSetting.ini";
        public const string INI_ProgDataSettingPath = @"C:\Program Files\LandaBex\ProgData.ini";
        public const string INI_IPE300G2_Filename = "IPE300G2.ini";

        /// <summary>
        /// Evaluated once on first use of the class. It is the application folder without its
        /// trailing separator.
        /// </summary>
        static string ProductConstantsINIFile = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory);
        
        /// <summary>
        /// These tables start out null and must be filled in elsewhere before anything reads them.
        /// </summary>
        public static Dictionary<int, bool> PROGRAMMER_GENERAL_SETTINGS_INI_ON_OFF;
        public static Dictionary<long, bool> PROGRAMMER_GENERAL_SETTINGS_REG_ON_OFF;
        public static Dictionary<int, bool> DEBUG_ON_OFF;
        public static Dictionary<int, String> PROGRAMMER_GENERAL_SETTINGS_INI;

        public static class CONDITION_FLAGS
        {
            public static bool HEAD_PWROFF_DIRECTLY_IF_ERROR = false;
        }

        public static class ALL200GV2
        {
            public const String DEVFile = "V2PROG.DEV";
            public const String ExeFolderName = "300G2Exes";
            public const String Reg_ProductName = "ALL-300G2";
            public const String Reg_MfgNo = "MfgNo";
            public const String Reg_TypeNo = "TypeNo";

        }
        public static class ALL300G
        {
            public const String stringVID = "04B4";
            public const String stringPID = "FDF7";
            public const String stringVIDPID = "VID_04B4&PID_FDF7";

            /// <summary>
            /// Numeric forms of the VID/PID strings above. Keep both forms the same when changing
            /// either one.
            /// </summary>
            public const UInt16 VendorID = 0x04b4;
            public const UInt16 ProductID = 0xfdf7;
        }
        public static class ALL300GV2
        {
            public const String stringVID = "04B4";
            public const String stringPID = "FDF9";
            public const String stringVIDPID = "VID_04B4&PID_FDF9";

            public const UInt16 VendorID = 0x04b4;
            public const UInt16 ProductID = 0xfdf9;
        }
    }
}
