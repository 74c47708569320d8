/*
 * Gathers program-wide constants: file extensions with their search patterns and dialog filters,
 * settings file names, USB identifiers, and the enums that key the shared static setting
 * dictionaries. The dictionaries and CONDITION_FLAGS are mutable static state, so every reader
 * sees whatever value was last assigned. The ON_OFF and Setting enums reuse the
 * IniKey_GeneralSetting values, so a setting read from the INI file can be looked up through
 * either enum.
 */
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

        /// <summary>
        /// Prefixing "*" gives the wildcard forms "*.job2" and "*.joblite2" for directory searches.
        /// </summary>
        public const string JobFileExt_Expression = "*" + JobFileExt;
        public const string JobLiteFileExt_Expression = "*" + JobLiteFileExt;
        /// <summary>
        /// Filter strings follow the description|pattern form that file dialogs expect.
        /// </summary>
        public const string JobFileDialog_Filter = "Job2 file (*.job2)|*.job2";
        public const string SaveJobFileDialog_Filter = "Job2 files(*.job2)|*.job2";

        public const string INI_ProgrammerSetting_Filename = "ProgramSetting.ini";
        /// <summary>
        /// An absolute path, unlike the two names beside it, which are bare file names.
        /// </summary>
        public const string INI_ProgDataSettingPath = @"C:\Program Files\LandaBex\ProgData.ini";
        public const string INI_IPE300G2_Filename = "IPE300G2.ini";

        /// <summary>
        /// The AppDomain base directory normally ends with a separator, so GetDirectoryName returns
        /// that same folder without it: "...\App\" gives "...\App".
        /// </summary>
        static string ProductConstantsINIFile = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory);
        
        /// <summary>
        /// Declared without initializers, so these stay null until other code assigns them; readers
        /// must run after that point.
        /// </summary>
        public static Dictionary<int, bool> PROGRAMMER_GENERAL_SETTINGS_INI_ON_OFF;
        public static Dictionary<long, bool> PROGRAMMER_GENERAL_SETTINGS_REG_ON_OFF;
        public static Dictionary<int, bool> DEBUG_ON_OFF;
        public static Dictionary<int, String> PROGRAMMER_GENERAL_SETTINGS_INI;

        /// <summary>
        /// Marker in an ID device name that stands for a dummy ID device.
        /// </summary>
        public const string IDDEVICE_DUMMY = "DUMMY";

        /// <summary>
        /// Keys of PROGRAMMER_GENERAL_SETTINGS_INI_ON_OFF, as the INI switches are read from
        /// IniSection.PROGRAMMER_GENERAL_SETTINGS_ON_OFF. The values are those of
        /// IniKey_GeneralSetting_ON_OFF, so either enum indexes the same entry.
        /// </summary>
        public enum PROGRAMMER_GENERAL_SETTINGS_INI_Function_ON_OFF_Arr
        {
            /// <summary>
            /// Each member copies its value from IniKey_GeneralSetting_ON_OFF. A key added there
            /// needs a matching member here before this enum can reach it.
            /// </summary>
            HEAD_PWROFF_DIRECTLY_IF_ERROR = IniKey_GeneralSetting_ON_OFF.HEAD_PWROFF_DIRECTLY_IF_ERROR,
            JOBFILE_GENERAL_UNLOCK = IniKey_GeneralSetting_ON_OFF.JOBFILE_GENERAL_UNLOCK,
            CHECKSUM_SOURCEFILE_ONLY_NO_SUPERPOSITION = IniKey_GeneralSetting_ON_OFF.CHECKSUM_SOURCEFILE_ONLY_NO_SUPERPOSITION,
            NAND_AUTOFORM_SHOW_FILE01SUM_INSTEAD_TOTALSUM = IniKey_GeneralSetting_ON_OFF.NAND_AUTOFORM_SHOW_FILE01SUM_INSTEAD_TOTALSUM,
            HIDE_FUNCTION_PROGRAM = IniKey_GeneralSetting_ON_OFF.HIDE_FUNCTION_PROGRAM,
            HIDE_FUNCTION_VERIFY = IniKey_GeneralSetting_ON_OFF.HIDE_FUNCTION_VERIFY,
            HIDE_FUNCTION_AUTO = IniKey_GeneralSetting_ON_OFF.HIDE_FUNCTION_AUTO,
            HIDE_FUNCTION_READ = IniKey_GeneralSetting_ON_OFF.HIDE_FUNCTION_READ,
            HIDE_FUNCTION_BLANK = IniKey_GeneralSetting_ON_OFF.HIDE_FUNCTION_BLANK,
            HIDE_FUNCTION_ERASE = IniKey_GeneralSetting_ON_OFF.HIDE_FUNCTION_ERASE,
            PROGRAM_NON_ADMIN = IniKey_GeneralSetting_ON_OFF.PROGRAM_NON_ADMIN,
            LOG_FILENAME_DATE_TIME = IniKey_GeneralSetting_ON_OFF.LOG_FILENAME_DATE_TIME,
            HIDE_JOB_FUNCTION = IniKey_GeneralSetting_ON_OFF.HIDE_JOB_FUNCTION,
            SAVE_EDITED_JOB = IniKey_GeneralSetting_ON_OFF.SAVE_EDITED_JOB,
            SKIP_EMPTY_PAGE_DISABLE = IniKey_GeneralSetting_ON_OFF.SKIP_EMPTY_PAGE_DISABLE,
            NOT_SKIP_EMPTY_PAGE = IniKey_GeneralSetting_ON_OFF.NOT_SKIP_EMPTY_PAGE,
        }

        /// <summary>
        /// Keys of PROGRAMMER_GENERAL_SETTINGS_INI (values read from
        /// IniSection.PROGRAMMER_GENERAL_SETTINGS); HEADMAX is the HEAD_USED_COUNTS_MAX key.
        /// </summary>
        public enum PROGRAMMER_GENERAL_SETTINGS_INI_Function_Setting_Arr
        {
            HEADMAX = IniKey_GeneralSetting.HEAD_USED_COUNTS_MAX,
        }

        /// <summary>
        /// Further switches of PROGRAMMER_GENERAL_SETTINGS_INI_ON_OFF (the function buttons of the
        /// production window). They follow the IniKey_GeneralSetting_ON_OFF values so the two
        /// never share a key; the descriptions are the INI key names.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(EnumDescriptionTypeConverter<SETTING_INI_INDEX>))]
        public enum SETTING_INI_INDEX
        {
            /// <summary>
            /// The Description text is the member name itself and is what the type converter
            /// attached to the enum is given.
            /// </summary>
            [System.ComponentModel.Description("AUTO_Button")]
            AUTO_Button = 17,
            [System.ComponentModel.Description("PROGRAM_Button")]
            PROGRAM_Button = 18,
            [System.ComponentModel.Description("VERIFY_Button")]
            VERIFY_Button = 19,
            [System.ComponentModel.Description("READ_Button")]
            READ_Button = 20,
            [System.ComponentModel.Description("BLANK_Button")]
            BLANK_Button = 21,
            [System.ComponentModel.Description("ERASE_Button")]
            ERASE_Button = 22,
            [System.ComponentModel.Description("SetAuto_ON")]
            SetAuto_ON = 23,
            [System.ComponentModel.Description("Engineer_Control")]
            Engineer_Control = 24,
        }

        /// <summary>
        /// Keys of PROGRAMMER_GENERAL_SETTINGS_REG_ON_OFF beside the bits of
        /// REG_ProgrammerFunctionSetting_ON_OFF; Enable_Program takes the bit that enum leaves free.
        /// </summary>
        public enum REG_SETTING_PROGRAMMER : long
        {
            /// <summary>
            /// Based on long to match the long keys of PROGRAMMER_GENERAL_SETTINGS_REG_ON_OFF.
            /// </summary>
            Enable_Program = 32,
        }

        public static class CONDITION_FLAGS
        {
            /// <summary>
            /// A public mutable static that defaults to false; readers see false until some code
            /// sets it.
            /// </summary>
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
            /// <summary>
            /// The same identifiers in two forms: hexadecimal strings, including the combined
            /// VID_xxxx&amp;PID_xxxx hardware-ID form, and numeric values equal to those strings.
            /// </summary>
            public const String stringVID = "04B4";
            public const String stringPID = "FDF7";
            public const String stringVIDPID = "VID_04B4&PID_FDF7";

            public const UInt16 VendorID = 0x04b4;
            public const UInt16 ProductID = 0xfdf7;
        }
        public static class ALL300GV2
        {
            /// <summary>
            /// Differs from ALL300G only in the product identifier.
            /// </summary>
            public const String stringVID = "04B4";
            public const String stringPID = "FDF9";
            public const String stringVIDPID = "VID_04B4&PID_FDF9";

            public const UInt16 VendorID = 0x04b4;
            public const UInt16 ProductID = 0xfdf9;
        }
    }
}
