/*
 * Decides whether a drive path sits on a USB device or on a network share, using Win32 calls.
 * IsUsb calls GetParentInstanceID. That method turns the path's drive letter into a storage device
 * number through GetDeviceNumber. It then finds the matching device instance by listing present
 * disk, floppy or CD-ROM interfaces in GetDrivesDevInstByDeviceNumber, and stores the parent
 * device's instance ID in the static _parentInstanceID field. IsUsb then checks that field for a
 * USB\ prefix, so it relies on GetParentInstanceID having just written it. IsNetworkDrive works on
 * its own, asking GetDriveType about the path and its parent folders until one resolves to a root.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;

namespace Ipe300Common
{
    public class DiskDriveInfo
    {
        /// <summary>
        /// Device interface class GUIDs. GetDrivesDevInstByDeviceNumber picks one of them so the
        /// SetupDi listing covers only one kind of device.
        /// </summary>
        internal const string GUID_DEVINTERFACE_FLOPPY = "53f56311-b6bf-11d0-94f2-00a0c91efb8b";
        internal const string GUID_DEVINTERFACE_VOLUME = "53f5630d-b6bf-11d0-94f2-00a0c91efb8b";
        internal const string GUID_DEVINTERFACE_DISK = "53f56307-b6bf-11d0-94f2-00a0c91efb8b";
        internal const string GUID_DEVINTERFACE_CDROM = "53f56308-b6bf-11d0-94f2-00a0c91efb8b";

        /// <summary>
        /// Control code sent to DeviceIoControl in GetDeviceNumber; the reply is read as a
        /// STORAGE_DEVICE_NUMBER.
        /// </summary>
        private const int IOCTL_STORAGE_GET_DEVICE_NUMBER = 2953344;
        /// <summary>
        /// Written only when GetParentInstanceID reaches its last step, and read by IsUsb; being
        /// static, it is shared by all callers and threads.
        /// </summary>
        private static string _parentInstanceID;

        /// <summary>
        /// Values returned by the Win32 GetDriveType call, declared as the native return type.
        /// </summary>
        public enum DriveType : uint
        {
            DRIVE_UNKNOWN = 0,
            DRIVE_NO_ROOT_DIR = 1,
            DRIVE_REMOVABLE = 2,
            DRIVE_FIXED = 3,
            DRIVE_REMOTE = 4,
            DRIVE_CDROM = 5,
            DRIVE_RAMDISK = 6
        }

        [DllImport("kernel32.dll", EntryPoint = "GetDriveType")]
        private static extern DriveType GetDriveType([MarshalAs(UnmanagedType.LPStr)] string lpRootPathName);

        [DllImport("kernel32.dll", EntryPoint = "QueryDosDevice")]
        private static extern uint QueryDosDevice(string lpDeviceName, StringBuilder lpTargetPath, int ucchMax);

        /// <summary>
        /// Three ints in the order the storage control code writes them; only DeviceNumber is read.
        /// </summary>
        private struct STORAGE_DEVICE_NUMBER
        {
            public int DeviceType;
            public int DeviceNumber;
            public int PartitionNumber;
        }

        /// <summary>
        /// Returns true only when the whole lookup succeeds and the parent's instance ID begins
        /// with USB\; any failed step, or a drive that is neither fixed nor removable, gives false.
        /// </summary>
        public static bool IsUsb(string drivePathName)
        {
            if (GetParentInstanceID(drivePathName))
            {
                if (_parentInstanceID != null)
                    if (_parentInstanceID.StartsWith(@"USB\"))
                        return true;
            }
            return false;
        }

        /// <summary>
        /// Walks up from the given path until GetDriveType returns something other than
        /// DRIVE_NO_ROOT_DIR, so a folder on a mapped drive still resolves to that drive's type.
        /// </summary>
        public static bool IsNetworkDrive(string drivePathName)
        {
            if (string.IsNullOrEmpty(drivePathName))
                return false;

            var driveType = DriveType.DRIVE_UNKNOWN;
            string longDriveLetter = drivePathName.Trim();
            while (true)
            {
                // The trailing backslash is removed before Path.GetDirectoryName runs and added
                // back for the call, since GetDriveType takes a root path ending in a backslash.
                // For example, @"Z:\a\b\" is tried as @"Z:\a\b\", then @"Z:\a\", then @"Z:\".
                if (longDriveLetter.EndsWith(@"\"))
                    longDriveLetter = longDriveLetter.Remove(longDriveLetter.Length - 1);
                
                driveType = GetDriveType(longDriveLetter + @"\");
                if (driveType != DriveType.DRIVE_NO_ROOT_DIR)
                    break;

                longDriveLetter = Path.GetDirectoryName(longDriveLetter);
                // GetDirectoryName returns null once no parent is left, so a path where every
                // level reports no root directory is not counted as a network drive.
                if (longDriveLetter == null)
                    return false;
            }

            return driveType == DriveType.DRIVE_REMOTE;
        }

        private static bool GetParentInstanceID(string DrivePathName)
        {
            // Only the first character is used as the drive letter, so "E:\data" and "E" both
            // become "E:".
            if (DrivePathName.Length == 0)
                return false;

            Console.WriteLine("Check \"{0}\"", DrivePathName);

            string DriveLetter = DrivePathName[0] + ":";

            DriveType driveType = GetDriveType(DriveLetter);
            Console.WriteLine("\tdriveType=\"{0}\"", driveType.ToString());

            // Network, CD-ROM, RAM disk and unknown drives stop here, so IsUsb reports false for
            // them.
            if (driveType != DriveType.DRIVE_FIXED && driveType != DriveType.DRIVE_REMOVABLE)
                return false;

            // Opens the volume as \\.\E: to read the number of the disk that holds it; -1 means
            // the open or the control call returned nothing.
            long DeviceNumber = GetDeviceNumber(@"\\.\" + DriveLetter);
            if (DeviceNumber == -1)
                return false;
            Console.WriteLine("\tDeviceNumber=0x{0:X}", DeviceNumber);

            StringBuilder dosDeviceNameBuf = new StringBuilder(250);
            // The DOS device target is passed on so that, for removable drives, floppy drives can
            // be told apart from disks.
            uint len = QueryDosDevice(DriveLetter, dosDeviceNameBuf, 250);
            if (len == 0)
                return false;
            Console.WriteLine("\tQueryDosDevice=\"{0}\"", dosDeviceNameBuf.ToString());

            // Finds the device instance whose disk interface reports the same device number; 0
            // means no match or a failed listing.
            int DevInst = (int)GetDrivesDevInstByDeviceNumber(DeviceNumber, driveType, dosDeviceNameBuf.ToString());
            if (DevInst == 0)
                return false;
            Console.WriteLine("\tDevInst=0x{0:X}", DevInst);

            int DevInstParent = 0;
            // Moves one level up the device tree, so the ID that IsUsb checks belongs to the
            // device the disk is attached to, not to the disk itself.
            Native.CM_Get_Parent(ref DevInstParent, DevInst, 0);
            Console.WriteLine("\tDevInstParent=0x{0:X}", DevInstParent);

            StringBuilder DevInstParentID = new StringBuilder(1024);
            int r = Native.CM_Get_Device_ID(DevInstParent, DevInstParentID, DevInstParentID.Capacity, 0);
            // The ID reaches IsUsb only through this static field, not through the return value.
            _parentInstanceID = DevInstParentID.ToString();
            Console.WriteLine("\tInstanceID=\"{0}\"", _parentInstanceID);

            return true;
        }

        private static long GetDeviceNumber(string devicePath)
        {
            // -1 is the not-found value that both callers check for.
            long deviceNumber = -1;

            int iSize = 1024;
            IntPtr iPlgBuff = Marshal.AllocHGlobal(iSize);
            int iInByte = 0;

            IntPtr deviceHandle = IntPtr.Zero;
            try
            {
                // Access 0 opens the device for queries only, which is enough for the control call
                // and needs no read rights.
                deviceHandle = Native.CreateFile(devicePath, 0, Native.FILE_SHARE_READ | Native.FILE_SHARE_WRITE,
                    IntPtr.Zero, Native.OPEN_EXISTING, 0, IntPtr.Zero);
                if (deviceHandle.ToInt32() == -1)
                {
                    Marshal.FreeHGlobal(iPlgBuff);
                    return -1;
                }

                Native.DeviceIoControl(deviceHandle, IOCTL_STORAGE_GET_DEVICE_NUMBER, IntPtr.Zero, 0, iPlgBuff, iSize, out iInByte, IntPtr.Zero);
            }
            finally
            {
                // Runs on both the early return and the normal path.
                Native.CloseHandle(deviceHandle);
            }

            // A zero byte count means the control call wrote nothing, so the buffer is not read
            // and -1 is kept.
            if (iInByte > 0)
            {
                deviceNumber = ((STORAGE_DEVICE_NUMBER)Marshal.PtrToStructure(
                        iPlgBuff, typeof(STORAGE_DEVICE_NUMBER))).DeviceNumber;
            }

            Marshal.FreeHGlobal(iPlgBuff);

            return deviceNumber;
        }

        private static long GetDrivesDevInstByDeviceNumber(long DeviceNumber, DriveType DriveType, string dosDeviceName)
        {
            // Removable drives are split by the DOS device name: one containing \Floppy selects
            // the floppy interface class, anything else the disk class.
            bool IsFloppy = dosDeviceName.Contains(@"\Floppy");

            Guid guid;
            switch (DriveType)
            {
                case DriveType.DRIVE_REMOVABLE:
                    if (IsFloppy)
                        guid = new Guid(GUID_DEVINTERFACE_FLOPPY);
                    else
                        guid = new Guid(GUID_DEVINTERFACE_DISK);
                    break;
                case DriveType.DRIVE_FIXED:
                    guid = new Guid(GUID_DEVINTERFACE_DISK);
                    break;
                case DriveType.DRIVE_CDROM:
                    guid = new Guid(GUID_DEVINTERFACE_CDROM);
                    break;
                default:
                    return 0;
            }

            // Lists only devices that are present and expose the chosen interface, so each index
            // below refers to one interface of that class.
            IntPtr hDevice = Native.SetupDiGetClassDevs(
                ref guid,
                0,
                IntPtr.Zero, //hwndParent,
                Native.DIGCF_PRESENT | Native.DIGCF_DEVICEINTERFACE);
            if (hDevice.ToInt32() == -1)
                return 0;

            int i = 0;
            while (true)
            {
                Native.SP_DEVICE_INTERFACE_DATA deviceInterfaceData = new Native.SP_DEVICE_INTERFACE_DATA();
                // Index i steps through the interfaces. ERROR_NO_MORE_ITEMS ends the search with
                // no match, and any other error returns 0 at once.
                if (!Native.SetupDiEnumDeviceInterfaces(
                    hDevice,
                    null,
                    ref guid,
                    i,
                    deviceInterfaceData))
                {
                    int rr = (int)Marshal.GetLastWin32Error();
                    if (rr == Native.ERROR_NO_MORE_ITEMS)
                        break;
                    else
                        return 0;
                }

                Native.SP_DEVINFO_DATA devData = new Native.SP_DEVINFO_DATA();
                int dataSize = 0;
                // The first call passes no buffer and only learns the needed size in dataSize, so
                // ERROR_INSUFFICIENT_BUFFER is the expected failure here.
                if (!Native.SetupDiGetDeviceInterfaceDetail(hDevice, deviceInterfaceData, IntPtr.Zero, 0,
                    ref dataSize, devData))
                {
                    int rr0 = Marshal.GetLastWin32Error();
                    if (rr0 != Native.ERROR_INSUFFICIENT_BUFFER)
                        return 0;
                }

                IntPtr buff = Marshal.AllocHGlobal(dataSize);
                // cbSize must be the size of the fixed detail structure, not of the whole
                // allocated buffer, or the second call rejects it.
                Marshal.StructureToPtr((new Native.SP_DEVICE_INTERFACE_DETAIL_DATA()
                {
                    cbSize = Marshal.SizeOf(typeof(Native.SP_DEVICE_INTERFACE_DETAIL_DATA))
                }), buff, false);

                if (!Native.SetupDiGetDeviceInterfaceDetail(hDevice, deviceInterfaceData, buff, dataSize,
                    ref dataSize, devData))
                {
                    Marshal.FreeHGlobal(buff);
                    return 0;
                }

                // The device path string starts right after the int cbSize field; for example,
                // with buff at 0x1000 the path is read from 0x1004.
                IntPtr pDevicePathName = new IntPtr((int)buff + Marshal.SizeOf(typeof(int)));
                string devicePathName = Marshal.PtrToStringAuto(pDevicePathName);
                Marshal.FreeHGlobal(buff);

                // Each interface path is opened the same way as the volume, and the first one
                // whose number matches the volume's wins; its devInst was filled into devData by
                // the second detail call.
                long hd_num = GetDeviceNumber(devicePathName);
                if (hd_num != -1 && DeviceNumber == hd_num)
                {
                    Native.SetupDiDestroyDeviceInfoList(hDevice);
                    return devData.devInst;
                }

                i++;
            }

            // Reached only after every interface was checked without a match.
            Native.SetupDiDestroyDeviceInfoList(hDevice);

            return 0;
        }
    }
}
