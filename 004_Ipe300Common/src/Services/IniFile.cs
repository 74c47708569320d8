using System;
using System.Collections.Generic;
using DorreVex;

namespace Ipe300Common
{
    /// <summary>
    /// The program's own settings file, IPE300G2.ini beside the exe. ReadINI loads its switches
    /// into the GConstants tables; Read reads one value.
    /// </summary>
    public class IniFile
    {
        private readonly string _path;

        public IniFile()
        {
            _path = System.IO.Path.Combine(IpeInfo.ExePath, GConstants.INI_IPE300G2_Filename);
        }

        public string Read(string key, string section)
        {
            return IniFileHandler.read(section, key, _path);
        }

        /// <summary>
        /// A switch is on for ON, ENABLE, TRUE or 1 (any case); missing keys are off.
        /// </summary>
        private static bool isOn(string value)
        {
            switch (value.Trim().ToUpper())
            {
                case "ON":
                case "ENABLE":
                case "TRUE":
                case "1":
                    return true;
                default:
                    return false;
            }
        }

        private static void readSwitches<T>(IniFile ini, IniSection section, Dictionary<int, bool> table)
        {
            string sectionName = EnumDescriptionTypeConverter<IniSection>.GetDescription(section);
            foreach (T key in Enum.GetValues(typeof(T)))
            {
                string keyName = EnumDescriptionTypeConverter<T>.GetDescription(key);
                table[Convert.ToInt32(key)] = isOn(ini.Read(keyName, sectionName));
            }
        }

        /// <summary>
        /// Fills PROGRAMMER_GENERAL_SETTINGS_INI_ON_OFF (the general switches, the function buttons
        /// and SEP_Setting), DEBUG_ON_OFF and PROGRAMMER_GENERAL_SETTINGS_INI (values, "None" when
        /// missing) from the file. A missing file leaves every switch off.
        /// </summary>
        public static void ReadINI()
        {
            IniFile ini = new IniFile();

            Dictionary<int, bool> onOff = new Dictionary<int, bool>();
            readSwitches<IniKey_GeneralSetting_ON_OFF>(ini, IniSection.PROGRAMMER_GENERAL_SETTINGS_ON_OFF, onOff);
            readSwitches<GConstants.SETTING_INI_INDEX>(ini, IniSection.PROGRAMMER_GENERAL_SETTINGS_ON_OFF, onOff);
            readSwitches<SEP_Setting>(ini, IniSection.PROGRAMMER_GENERAL_SETTINGS_ON_OFF, onOff);
            GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_ON_OFF = onOff;

            Dictionary<int, bool> debug = new Dictionary<int, bool>();
            readSwitches<IniKey_DEBUG_ON_OFF>(ini, IniSection.Debug, debug);
            GConstants.DEBUG_ON_OFF = debug;

            Dictionary<int, string> settings = new Dictionary<int, string>();
            string sectionName = EnumDescriptionTypeConverter<IniSection>.GetDescription(IniSection.PROGRAMMER_GENERAL_SETTINGS);
            foreach (IniKey_GeneralSetting key in Enum.GetValues(typeof(IniKey_GeneralSetting)))
            {
                string value = ini.Read(EnumDescriptionTypeConverter<IniKey_GeneralSetting>.GetDescription(key), sectionName);
                settings[(int)key] = value == string.Empty ? "None" : value;
            }
            GConstants.PROGRAMMER_GENERAL_SETTINGS_INI = settings;
        }
    }
}
