using System;
using System.Collections.Generic;
using DorreVex;
using Ipe300Common;

namespace DraviTia
{
    /// <summary>
    /// Reads the programmer's function switches kept in the registry.
    /// </summary>
    static class GetSoftwareSettings
    {
        /// <summary>
        /// Fills GConstants.PROGRAMMER_GENERAL_SETTINGS_REG_ON_OFF from the bit mask stored as
        /// ProgrammerSettingSC under the programmer's registry path: one entry per bit of
        /// REG_ProgrammerFunctionSetting_ON_OFF and REG_SETTING_PROGRAMMER, on when its bit is set.
        /// A missing or unreadable value leaves every switch off.
        /// </summary>
        internal static void getReg_ProgrammerFunctionSetting()
        {
            long setting = 0;
            object value = RegistryManager.getLocalMachineValue(IpeInfo.RegisterPath, RegistryManager.ProgrammerSettingSC);
            long.TryParse(Convert.ToString(value), out setting);

            Dictionary<long, bool> table = new Dictionary<long, bool>();
            foreach (REG_ProgrammerFunctionSetting_ON_OFF item in Enum.GetValues(typeof(REG_ProgrammerFunctionSetting_ON_OFF)))
                table[(long)item] = (setting & (long)item) != 0;
            foreach (GConstants.REG_SETTING_PROGRAMMER item in Enum.GetValues(typeof(GConstants.REG_SETTING_PROGRAMMER)))
                table[(long)item] = (setting & (long)item) != 0;

            GConstants.PROGRAMMER_GENERAL_SETTINGS_REG_ON_OFF = table;
        }
    }
}
