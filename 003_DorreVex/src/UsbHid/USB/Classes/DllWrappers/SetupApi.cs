/*
 * Declares P/Invoke entry points into setupapi.dll for listing device interfaces. With
 * SetLastError set, Marshal.GetLastWin32Error gives the failure code after a false or invalid
 * return. Callers usually get a set from SetupDiGetClassDevs, pass rising memberIndex values to
 * SetupDiEnumDeviceInterfaces until it returns false, and call SetupDiGetDeviceInterfaceDetail
 * twice: first with no buffer to learn requiredSize, then with that buffer. The set is released
 * with SetupDiDestroyDeviceInfoList.
 */
using System;
using System.Runtime.InteropServices;
using UsbHid.USB.Structures;

namespace UsbHid.USB.Classes.DllWrappers
{
    public static class SetupApi
    {
        [DllImport("setupapi.dll", SetLastError = true)]
        public static extern int SetupDiCreateDeviceInfoList(ref Guid classGuid, int hwndParent);

        [DllImport("setupapi.dll", SetLastError = true)]
        public static extern int SetupDiDestroyDeviceInfoList(IntPtr deviceInfoSet);

        [DllImport("setupapi.dll", SetLastError = true)]
        public static extern IntPtr SetupDiGetClassDevs(ref Guid lpHidGuid, IntPtr enumerator, IntPtr hwndParent, int
        flags);

        /// <summary>
        /// Before the call, deviceInterfaceData.cbSize must be set to Marshal.SizeOf of the struct.
        /// </summary>
        [DllImport("setupapi.dll", SetLastError = true)]
        public static extern Boolean SetupDiEnumDeviceInterfaces(IntPtr deviceInfoSet, IntPtr deviceInfoData, ref Guid
         hidGuid, int memberIndex, ref SpDeviceInterfaceData deviceInterfaceData);

        /// <summary>
        /// CharSet.Auto picks the wide-character export on current Windows, so the detail buffer
        /// holds a UTF-16 path.
        /// </summary>
        [DllImport("setupapi.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern Boolean SetupDiGetDeviceInterfaceDetail(IntPtr deviceInfoSet, ref SpDeviceInterfaceData
         deviceInterfaceData, IntPtr deviceInterfaceDetailData, int deviceInterfaceDetailDataSize, ref int requiredSize,
          IntPtr deviceInfoData);
    }
}
