/*
 * Static helpers that read and write Windows registry values under the current-user and
 * local-machine hives, plus the value names other code passes as keys. The getters log through
 * ErrorManager and return an empty string instead of null when a path or value is missing. The
 * setters assert and then do nothing when the path is absent.
 */
namespace Ipe300Common
{
    using System;
    using System.IO;
    using Microsoft.Win32;

    public class RegistryManager
    {
        /// <summary>
        /// Value names passed as the key argument; for example, ProjectTable passes InstallPath to
        /// getLocalMachineValue.
        /// </summary>
        public static string Develop = "Develop";
        public static string InstallPath = "InstallPath";
        public static string FilePath = "Path";

        public static string BankCount = "BankCount";
        public static string Mode = "Mode";
        public static string ProgrammerName = "Programmer";
        public static string HandlerMode = "HandlerMode";
        public static string ProgrammerSettingSC = "ProgrammerSettingSC";

        public static string LogFileCount = "Count";
        public static string LogFileLengthInMByte = "Length";
        public static string LogFileIndex = "Index";

        public static string Disable = "Disable";
        public static string Enable = "Enable";

        /// <summary>
        /// Returns the stored object, or string.Empty when either the subkey or the value is
        /// missing, so a stored empty string and a missing value look the same to callers.
        /// </summary>
        public static object getCurrentUserValue(string path, string key)
        {
            RegistryKey registry = Registry.CurrentUser.OpenSubKey(path);
            if (registry == null)
            {
                ErrorManager.write(string.Format("Register path : #{0} is not exist!", path));
                return string.Empty;
            }

            object objValue = registry.GetValue(key);
            if (objValue == null)
            {
                ErrorManager.write(string.Format("Register key : #{0} is not exist!", key));
                return string.Empty;
            }
            return objValue;
        }

        public static void setCurrentUserValue(string path, string key, object value)
        {
            // Opened writable, so the value is created or overwritten, but a missing subkey is not
            // created here; createCurrentUserSubKey does that.
            RegistryKey registry = Registry.CurrentUser.OpenSubKey(path, true);
            ErrorManager.assert(registry != null, "Register path is not exist!");
            if (registry != null) registry.SetValue(key, value);            
        }

        public static void setLocalMachineValue(string path, string key, object value)
        {
            RegistryKey registry = Registry.LocalMachine.OpenSubKey(path, true);
            ErrorManager.assert(registry != null, "Register path is not exist!");
            if (registry != null) registry.SetValue(key, value);
        }

        /// <summary>
        /// Reports only whether the subkey exists under LocalMachine, opening it read-only.
        /// </summary>
        public static bool openLocalMachineSubKey(string path)
        {
            Registry.LocalMachine.OpenSubKey(path, false);
            RegistryKey registry = Registry.LocalMachine.OpenSubKey(path, false);
            if (registry == null)
            {
                return false;
            }
            return true;
        }

        public static void createLocalMachineSubKey(string path)
        {
            // CreateSubKey opens the key if it already exists, so repeated calls leave it in
            // place; the handle is closed at once.
            RegistryKey rgkey = Registry.LocalMachine.CreateSubKey(path);
            rgkey.Close();
        }

        public static void createCurrentUserSubKey(string path)
        {
            RegistryKey rgkey = Registry.CurrentUser.CreateSubKey(path);
            rgkey.Close();
        }

        public static object getLocalMachineValue(string path, string key)
        {
            RegistryKey registry = Registry.LocalMachine.OpenSubKey(path, false);
            if (registry == null)
            {
                ErrorManager.write(string.Format("Register path : #{0} is not exist!", path));
                return string.Empty;
            }

            object objValue = registry.GetValue(key);
            if (objValue == null)
            {
                ErrorManager.write(string.Format("Register key : #{0} is not exist!", key));
                return string.Empty;
            }
            return objValue;
        }

        /// <summary>
        /// Unlike getLocalMachineValue, returns false without logging when the value is absent, so
        /// a value can be tested before it is read.
        /// </summary>
        public static bool getLocalMachineValueExist(string path, string key)
        {
            RegistryKey registry = Registry.LocalMachine.OpenSubKey(path, true);
            ErrorManager.assert(registry != null, "Register path is not exist!");
            if (registry == null) return false;

            object objValue = registry.GetValue(key);
            if (objValue == null)
            {
                return false;
            }
            return true;
        }
    }
}
