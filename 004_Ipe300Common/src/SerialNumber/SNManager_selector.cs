using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Ipe300Common.SerialNumber
{
    public static class SNManager_selector
    {
        static string CustomSN_dir = IpeInfo.ExePath + "\\CustomSN\\";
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

        [DllImport("kernel32", SetLastError = true, CharSet = CharSet.Ansi)]
        static extern IntPtr LoadLibrary(string lpFileName);

        /// <summary>
        /// Both the hdcp match and no match give AccumulateSNManager; only fisLanTestDLL picks a
        /// different manager.
        /// </summary>
        public static SNManager CheckDLL_Load_SNManager()
        {
            SNManager ManagerPlugin;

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
        private static CustomSNDLL CheckDLL_Load()
        {
            // The plugin folder is created when absent so it is always there to drop libraries
            // into.
            if (!Directory.Exists(CustomSN_dir))
            {
                Directory.CreateDirectory(CustomSN_dir);
            }
            CustomSNDLL _snDllItem = CustomSNDLL.DEFAULT;
            // The first key whose library exists and loads wins, in dictionary enumeration order.
            foreach (string key in _dict_SNmanager.Keys)
            {
                string _dllpath = CustomSN_dir + key;
                if (File.Exists(_dllpath))
                {
                    // The loaded library is only a presence check; its handle is kept open and
                    // nothing is called in it.
                    IntPtr pDll = LoadLibrary(_dllpath);
                    if (pDll != IntPtr.Zero)
                    {
                        _snDllItem = _dict_SNmanager[key];
                        break;
                    }
                }
            }
            return _snDllItem;
        }
    }
}
