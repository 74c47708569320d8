using System;
using System.Reflection;

namespace Ipe300Common
{
    /// <summary>
    /// Keeps the loaded program-driver assembly and reaches the driver's own settings through it:
    /// a driver that has settings of its own offers public static methods NewForm (reload its
    /// settings, showing its form) and SaveDriverSetting (write DriverSetting.xml into the
    /// project folder, given as the only argument).
    /// </summary>
    public static class DriverAssemblyControl
    {
        private static Assembly _driverAssembly;
        private static string _projectName;

        public static void DriverAssembly(Assembly driverAssembly, string projectName)
        {
            _driverAssembly = driverAssembly;
            _projectName = projectName;
        }

        private static MethodInfo findStaticMethod(string name)
        {
            if (_driverAssembly == null) return null;
            foreach (Type type in _driverAssembly.GetTypes())
            {
                MethodInfo method = type.GetMethod(name, BindingFlags.Public | BindingFlags.Static);
                if (method != null) return method;
            }
            return null;
        }

        /// <summary>
        /// Reloads the driver's settings; false when the driver has no NewForm method.
        /// </summary>
        public static bool load()
        {
            MethodInfo method = findStaticMethod("NewForm");
            if (method == null)
            {
                ErrorManager.write(string.Format("NewForm not found in driver {0}", _projectName));
                return false;
            }
            method.Invoke(null, method.GetParameters().Length == 0 ? new object[0] : new object[] { IpeInfo.CurrentProjectFolderPath });
            return true;
        }

        /// <summary>
        /// Has the driver write its DriverSetting.xml into the current project folder; false when
        /// the driver has no SaveDriverSetting method or the file was not written.
        /// </summary>
        public static bool saveDriverSetting()
        {
            MethodInfo method = findStaticMethod("SaveDriverSetting");
            if (method == null)
            {
                ErrorManager.write(string.Format("SaveDriverSetting not found in driver {0}", _projectName));
                return false;
            }
            method.Invoke(null, method.GetParameters().Length == 0 ? new object[0] : new object[] { IpeInfo.CurrentProjectFolderPath });
            return System.IO.File.Exists(IpeInfo.CurrentProjectFolderPath + "DriverSetting.xml");
        }
    }
}
