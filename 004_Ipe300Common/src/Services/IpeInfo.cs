using System;
using System.Management;

namespace Ipe300Common
{
    /// <summary>
    /// Where the running program is and what it is. All program folders hang off ExePath, the
    /// folder of the running exe (the test runner's base folder when there is no exe of ours).
    /// </summary>
    public static class IpeInfo
    {
        public static string programmerExeName = string.Empty;

        public static Version ExeVerison = (System.Reflection.Assembly.GetEntryAssembly() ?? typeof(IpeInfo).Assembly).GetName().Version;

        /// <summary>
        /// The registry path (HKCU) that holds the programmer settings such as BankCount.
        /// </summary>
        public static string RegisterPath = Properties.Settings.Default.RegistryProgrammerPath;

        public static string ExePath
        {
            get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/'); }
        }

        public static string ExeResourcesFolderPath
        {
            get { return ExePath + "\\Resources"; }
        }

        /// <summary>
        /// Ends with a separator; the download project folder is added to it.
        /// </summary>
        public static string ProgrammerProjectFolderPath
        {
            get { return ExePath + "\\"; }
        }

        /// <summary>
        /// The folder of the project being run; ends with a separator, so file names are added to it.
        /// </summary>
        public static string CurrentProjectFolderPath
        {
            get { return ProgrammerProjectFolderPath + Properties.Settings.Default.DownloadProjectFolder + "\\"; }
        }

        /// <summary>
        /// The UUID of the computer (Win32_ComputerSystemProduct).
        /// </summary>
        public static string getSystemID()
        {
            string sID = string.Empty;

            ManagementClass mc = new ManagementClass("Win32_ComputerSystemProduct");
            ManagementObjectCollection mcCol = mc.GetInstances();

            foreach (ManagementObject mcObj in mcCol)
            {
                sID = mcObj.Properties["UUID"].Value.ToString();
                break;
            }

            return sID;
        }
    }
}
