using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace DraviTia
{
    /// <summary>
    /// PerfCounter class provides an interface to get cpu and memory usage
    /// from the host.
    /// </summary>
    public static class PerfCounter
    {
        [StructLayout(LayoutKind.Sequential)]
        private class OSVI
        {
            public uint dwOSVersionInfoSize;
            public uint dwMajorVersion;
            public uint dwMinorVersion;
            public uint dwBuildNumber;
            public uint dwPlatformId;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string szCSDVersion;
            public ushort wServicePackMajor;
            public ushort wServicePackMinor;
            public ushort wSuiteMask;
            public byte wProductType;
            public byte wReserved;
        }

        // Return code of GetVersionEx().
        private const uint ERROR_MORE_DATA = 0xEA;
        private const uint ERROR_INVALID_FUNCTION = 1;
        private const uint ERROR_SUCCESS = 0;

        // dwPlatformId of OSVERSIONINFOEX of GetVersionEx().
        private const uint VER_PLATFORM_WIN32s = 0;
        private const uint VER_PLATFORM_WIN32_WINDOWS = 1;
        private const uint VER_PLATFORM_WIN32_NT = 2;

        private const byte VER_NT_WORKSTATION = 0x00000001;
        private const byte VER_NT_DOMAIN_CONTROLLER = 0x00000002;
        private const byte VER_NT_SERVER = 0x00000003;

        /// the Object Index is found in Registry path HKLM\Soft\MS\Windows\
        /// Current Version\Perflib\009\Counter and verified at
        /// HKPD\Software\Microsoft\Windows NT\CurrentVersion\Perflib\009
        /// Object index of "System".
        private const int SYSTEM_OBJECT_INDEX = 2;

        /// Object index of "Process".
        private const int PROCESS_OBJECT_INDEX = 230;

        /// Object index of "Processor".
        private const int PROCESSOR_OBJECT_INDEX = 238;

        /// Counter index of "Total Processor Time".
        private const int TOTAL_PROCESSOR_TIME_COUNTER_INDEX = 240;

        /// Counter index of "Processor Time".
        private const int PROCESSOR_TIME_COUNTER_INDEX = 6;
        private const int PERF_NO_INSTANCES = -1;

        /// PERF_OBJECT_TYPE structure defines a type of object that has
        /// a header followed by zero or more performance counter
        /// definition and instance blocks.
        public struct PERF_OBJECT_TYPE
        {
            public uint TotalByteLength;
            public uint DefinitionLength;
            public uint HeaderLength;
            public uint ObjectNameTitleIndex;
            public uint ObjectNameTitle;
            public uint ObjectHelpTitleIndex;
            public uint ObjectHelpTitle;
            public uint DetailLevel;
            public uint NumCounters;
            public int DefaultCounter;
            public int NumInstances;
            public uint CodePage;
            public long PerfTime;
            public long PerfFreq;
        }

        /// PERF_COUNTER_DEFINITION structure defines a counter.
        public struct PERF_COUNTER_DEFINITION
        {
            public uint ByteLength;
            public uint CounterNameTitleIndex;
            public uint CounterNameTitle;
            public uint CounterHelpTitleIndex;
            public uint CounterHelpTitle;
            public int DefaultScale;
            public uint DetailLevel;
            public uint CounterType;
            public uint CounterSize;  /// Value in bytes
            public uint CounterOffset;   /// Offset at the end of PERF_COUNTER_BLOCK structure
        }

        /// PERF_COUNTER_BLOCK is used if the counter data must be
        /// reevaluated on each call. 
        public struct PERF_COUNTER_BLOCK
        {
            public uint ByteLength;
        }

        /// PERF_INSTANCE_DEFINITION structure defines each instance
        /// <ByteLength> Byte length of a PERF_INSTANCE_DEFINITION structure
        /// the value points to a name string 
        public struct PERF_INSTANCE_DEFINITION
        {
            public uint ByteLength;
            public uint ParentObjectTitleIndex;
            public uint ParentObjectInstance;
            public int UniqueID;
            public uint NameOffset;
            public uint NameLength;
        }

        /// PERF_DATA_BLOCK structure defines the overall layout of a
        /// list of PERF_OBJECT_TYPE, PERF_INSTANCE_DEFINITION and
        /// PERF_COUNTER_DEFINITION structures.
        public struct PERF_DATA_BLOCK
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public ushort[] Signature;
            public uint LittleEndian;
            public uint Version;
            public uint Revision;
            public uint TotalByteLength;
            public uint HeaderLength;
            public uint NumObjectTypes;
            public int DefaultObject;
            public SYSTEMTIME SystemTime;
            public long PerfTime;
            public long PerfFreq;
            public long PerfTime100nSec;
            public uint SystemNameLength;
            public uint SystemNameOffset;
        }

        public struct SYSTEMTIME
        {
            private short wYear;
            private short wMonth;
            private short wDayOfWeek;
            private short wDay;
            private short wHour;
            private short wMinute;
            private short wSecond;
            private short wMilliseconds;
        }

        /// PERF_COUNTER_VALUE structure defines the values of a
        /// counter or an instance.
        public struct PERF_COUNTER_VALUE
        {
            public long Values;
        }

        /// <summary>
        /// Windows platform family of the host.
        /// </summary>
        private enum WindowsVersion
        {
            UNKNOWN,    // UNKNOWN must be declared at the first,
            WIN9X,      // this enumeration is automatically
            WINNT,      // initialized to zero.
            WIN_NEWER,  // Windows version later than NT.
            OTHERS
        }

        private static WindowsVersion _platform = WindowsVersion.UNKNOWN;

        private static int _objectIndex = 2147483647;

        private static int _cpuUsageIndex = 2147483647;

        private static string _szInstance = "";

        private const int MIN_BUFFER_SIZE = 102400;

        /// Default buffer size of querying Registry
        private static int _bufferSize = PerfCounter.MIN_BUFFER_SIZE;

        private const int BYTE_INCREMENT = 10240;

        /// 100K bytes is large enough to hold all objects you query.
        private static IntPtr _buffer = IntPtr.Zero;

        /// The first time is not precised, we simply return -1.
        private static bool _firstTime = true;

        private static long _counterValue = 0L;

        /// Accurate counter, it reflects the absolutely CPU usage.
        private static long _perfTime100nSec = 0L;

        /// Old value of last query.
        private static long _oldCounterValue = 0L;

        /// The unit is 100ns.
        private static long _oldPerfTime100nSec = 0L;

        public static event Action<string> LogMsg = null;

        private static UIntPtr HKEY_CLASSES_ROOT = new UIntPtr(0x80000000);

        private static UIntPtr HKEY_CURRENT_USER = new UIntPtr(0x80000001);

        private static UIntPtr HKEY_LOCAL_MACHINE = new UIntPtr(0x80000002);

        private static UIntPtr HKEY_USERS = new UIntPtr(0x80000003);
        private static UIntPtr HKEY_PERFORMANCE_DATA = new UIntPtr(0x80000004);

        /// Retrieves the operating system version information.
        /// <param name="osvi"> A pointer to an OSVI structure.</param>
        [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern bool GetVersionEx([In, Out] OSVI osvi);

        /// RegQueryValueEx retrieves the type and data for a specified value name
        /// associated with an open registry key. <lpValueName> is the name of the
        /// registry value, can be NULL. <lpReserved> is reserved and must be NULL.
        /// When RegQueryValueEx returns, the variable pointed to by lpType contains
        /// code indicating the type of data in the value entry. <bpData> is a
        /// pointer to a buffer that receives the value's data. <lpcbData> specifies
        /// the length, in bytes, of the <lpData> buffer. When RegQueryValueEx
        /// returns, <lpcbData> contains the size of the information stored in the
        /// buffer. If the data has the REG_SZ, REG_MULTI_SZ, or REG_EXPAND_SZ
        /// type, this size includes any terminating null character or characters.
        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern UInt32 RegQueryValueEx(
                UIntPtr hKey, 
                string lpValueName, 
                int lpReserved, 
                ref Microsoft.Win32.RegistryValueKind lpType, 
                IntPtr lpData, 
                ref int lpcbData );

        /// int RtlFillMemory() fill the specific range bytes with byte value.
        /// <param name="destination">Start address</param>
        /// <param name="length">Length of memory to fill</param>
        /// <param name="fill">value to be filled</param>
        [DllImport("ntdll.dll", EntryPoint = "RtlFillMemory")]
        private static extern void FillMemory(IntPtr destination, int length, byte fill);

        /// <summary>
        /// Get the CPU usage in percentage.
        /// </summary>
        /// <returns>Percentage of CPU usage</returns>
        public static float GetCpuUsage()
        {
            // Stays 0 when no counter value was read (_counterValue below zero), so a failed query
            // reports 0 percent rather than the -1 used for the first sample.
            float fCpuUsage = 0.0F;
            GetCpuPerfCounter();
            if (_counterValue < 0)
            {
                return fCpuUsage;
            }
            // Reset quickly.
            if (_firstTime)
            {
                _oldCounterValue = _counterValue;
                _oldPerfTime100nSec = _perfTime100nSec;
                _firstTime = false;
                return -1;
            }
            // Difference per second.
            long everyValue = _counterValue - _oldCounterValue;
            // Difference per ten million (10^7).
            long milliEverySec = _perfTime100nSec - _oldPerfTime100nSec;
            // The baseline moves forward before the zero check below, so an interval with no
            // elapsed time is dropped and the next call measures from this sample.
            _oldCounterValue = _counterValue;
            _oldPerfTime100nSec = _perfTime100nSec;
            // Zero or negative elapsed time means the timestamp did not advance; returning 0 here
            // keeps the division below from running with a zero or negative divisor.
            if (milliEverySec <= 0)
                return 0;
            
            try
            {
                // Idle percentage per second (100 = 100%).
                fCpuUsage = Convert.ToSingle(1000) - (everyValue * Convert.ToSingle(1000)) / milliEverySec;
                // The counter can grow a little faster than the timestamp between samples, which
                // would give a negative value; that case is reported as 0.
                if (fCpuUsage < 0)
                    return 0;
                // According dozens of samples found that the accuracy
                // of idle percentage is mostly XX (of Taskmgr) plus five
                // then take above integer integral part, finally divided
                // by 10 is the CPU usage percentage. For instance, if D is
                // 54.50, the CPU usage is 5.5%; if D is 57.49, the CPU
                // usage is 5.2%;  if D is 54.49, the CPU usage is 4.9%.
                fCpuUsage += Convert.ToSingle(5);
                // Divides the tenths back down to a percentage. With the example above, (550 + 5)
                // / 10 gives 55.5.
                fCpuUsage /= 10;
            }
            catch (Exception ex) // DivideByZeroException, OverflowException
            {
                fCpuUsage = 0;
                if (LogMsg != null) LogMsg($"GetCpuUsage(), {ex.ToString()}");
            }
            return fCpuUsage;
        }

        public static string GetPlatform()
        {
            string result = "Windows others";
            try
            {
                PerfCounter.OSVI osvi = new PerfCounter.OSVI();
                // GetVersionEx reads the size field to decide which layout it fills in, so it must
                // hold the full marshalled size of OSVI before the call; here that is the extended
                // layout with service pack and product type fields.
                osvi.dwOSVersionInfoSize = (uint)Marshal.SizeOf(osvi);
                if ((PerfCounter.GetVersionEx(osvi)))
                {
                    switch (osvi.dwPlatformId)
                    {
                        case VER_PLATFORM_WIN32s:
                            result = "Win 32s";
                            break;
                        case VER_PLATFORM_WIN32_WINDOWS:
                            if (osvi.dwMajorVersion == 4)
                            {
                                switch (osvi.dwMinorVersion)
                                {
                                    case 0:
                                        result = "Windows 95";
                                        break;
                                    case 10:
                                        result = "Windows 98";
                                        break;
                                    case 90:
                                        result = "Windows ME";
                                        break;
                                }
                            }
                            break;
                        case VER_PLATFORM_WIN32_NT:
                            if (osvi.dwMajorVersion <= 4)
                            {
                                result = "Windows NT";
                            }
                            else if (osvi.dwMajorVersion == 5)
                            {
                                switch (osvi.dwMinorVersion)
                                {
                                    case 0:
                                        result = "Windows 2000";
                                        break;
                                    case 1:
                                        result = "Windows XP";
                                        break;
                                    case 2:
                                        result = "Windows XP A64, Server 2003, Home Server, Server 2003 R2";
                                        break;
                                }
                            }
                            else if (osvi.dwMajorVersion == 6)
                            {
                                switch (osvi.dwMinorVersion)
                                {
                                    case 0:
                                        // For major version 6 and 10, wProductType tells a
                                        // workstation apart from a server build that shares the
                                        // same version numbers. Each else branch below takes every
                                        // value other than VER_NT_WORKSTATION.
                                        if (osvi.wProductType == VER_NT_WORKSTATION)
                                        {
                                            result = "Windows Vista";
                                        }
                                        else if (osvi.wProductType != VER_NT_WORKSTATION)
                                        { // server version
                                            result = "Windows Server 2008";
                                        }
                                        break;
                                    case 1:
                                        if (osvi.wProductType != VER_NT_WORKSTATION)
                                        {
                                            result = "Windows Server 2008 R2";
                                        }
                                        else if (osvi.wProductType == VER_NT_WORKSTATION)
                                        {
                                            result = "Windows 7";
                                        }
                                        break;
                                    case 2:
                                        if (osvi.wProductType != VER_NT_WORKSTATION)
                                        {
                                            result = "Windows Server 2012";
                                        }
                                        else if (osvi.wProductType == VER_NT_WORKSTATION)
                                        {
                                            result = "Windows 8";
                                        }
                                        break;
                                    case 3:
                                        if (osvi.wProductType != VER_NT_WORKSTATION)
                                        {
                                            result = "Windows Server 2012 R2";
                                        }
                                        else if (osvi.wProductType == VER_NT_WORKSTATION)
                                        {
                                            result = "Windows 8.1";
                                        }
                                        break;
                                    default: // irrelevant minor version
                                        result = "Windows Newer";
                                        break;
                                }
                            }
                            else if (osvi.dwMajorVersion == 10)
                            {
                                switch (osvi.dwMinorVersion)
                                {
                                    case 0:
                                        // Windows 10 is release after July 2015
                                        if (osvi.wProductType != VER_NT_WORKSTATION)
                                        {
                                            result = "Windows Server 2016";
                                        }
                                        else if (osvi.wProductType == VER_NT_WORKSTATION)
                                        {
                                            result = "Windows 10";
                                        }
                                        break;
                                    default: // irrelevant minor version
                                        result = "Windows Newer";
                                        break;
                                }
                            }
                            else
                            {
                                result = "Windows Newer";
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                if (LogMsg != null) LogMsg($"GetPlatform(), {ex.ToString()}");
            }
            return result;
        }

        /// <summary>
        /// Check the current OS platform.
        /// </summary>
        private static void CheckPlatform()
        {
            // The cast compares the enum with a platform-id constant. It works only because
            // UNKNOWN is 0 and VER_PLATFORM_WIN32s is also 0, so the detection below runs only
            // while _platform is still UNKNOWN. Reordering WindowsVersion would break this test.
            if ((uint)_platform != VER_PLATFORM_WIN32s) // Win32s allow not look at the task manager.
                return; //_platform was precise once.

            try
            {
                PerfCounter.OSVI osvi = new PerfCounter.OSVI();
                osvi.dwOSVersionInfoSize = (uint)Marshal.SizeOf(osvi);
                if ((PerfCounter.GetVersionEx(osvi)))
                {
                    switch (osvi.dwPlatformId)
                    {
                        case VER_PLATFORM_WIN32s:
                            // Win32s leaves _platform at UNKNOWN, so detection runs again on every
                            // call and the indexes keep their sentinel values.
                            break;
                        case VER_PLATFORM_WIN32_WINDOWS:
                            _platform = WindowsVersion.WIN9X;
                            break;
                        case VER_PLATFORM_WIN32_NT:
                            if (osvi.dwMajorVersion <= 4)
                                _platform = WindowsVersion.WINNT;
                            else
                                _platform = WindowsVersion.WIN_NEWER;
                            break;
                        default:
                            _platform = WindowsVersion.OTHERS;
                            break;
                    }
                }
                // Only WINNT and WIN_NEWER set the object and counter indexes. On any other
                // platform _objectIndex stays int.MaxValue, which no object in the query result is
                // expected to carry, so _counterValue stays -1.
                switch (_platform)
                {
                    case WindowsVersion.WINNT:
                        _objectIndex = SYSTEM_OBJECT_INDEX;
                        _cpuUsageIndex = TOTAL_PROCESSOR_TIME_COUNTER_INDEX;
                        break;
                    case WindowsVersion.WIN_NEWER:
                        _objectIndex = PROCESSOR_OBJECT_INDEX;
                        _cpuUsageIndex = PROCESSOR_TIME_COUNTER_INDEX;
                        // Newer systems report the Processor object with one instance per CPU plus
                        // a "_Total" instance; GetCounterValue matches instances by this name.
                        _szInstance = "_Total";
                        break;
                }
            }
            catch (Exception ex)
            {
                if (LogMsg != null) LogMsg($"CheckPlatform(), {ex.ToString()}");
            }
        }

        /// <summary>
        /// Get hardware performance counter of CPU usage.
        /// </summary>
        private static void GetCpuPerfCounter()
        {
            // Counter by default,
            // new PerfCounter.PERF_COUNTER_BLOCK().ByteLength is -1.
            PerfCounter.PERF_DATA_BLOCK perfData;
            IntPtr intPtrPerfData;
            PerfCounter.PERF_OBJECT_TYPE perfObj;
            // Reset first, so -1 is what GetCpuUsage sees when the query fails or no object with
            // _objectIndex is found.
            _counterValue = -1;
            // According Microsoft Windows platfrom differs from,
            // the Object Index is set up too.
            CheckPlatform();
            // Precise the query Object within additional Counter which
            // we wants as possible. We needn't to look over all Object
            // Indexes, the point is to get Counter we wants unequivocally.
            // System Object index is 2 for processor counter.
            if ((!(PerfCounter.QueryPerformanceData(_objectIndex))))
            {
                return;
            }
            try
            {
                perfData = ((PerfCounter.PERF_DATA_BLOCK)
                                (Marshal.PtrToStructure(_buffer, typeof(PerfCounter.PERF_DATA_BLOCK)))
                );
                // The timestamp is taken from the data block header. It is set even when no
                // matching counter is found later, but GetCpuUsage ignores it in that case because
                // _counterValue stays negative.
                _perfTime100nSec = perfData.PerfTime100nSec;
                intPtrPerfData = _buffer;
                // The walk below is bounded by NumObjectTypes, and each step moves forward by the
                // current object's TotalByteLength.
                perfObj = FirstObject(ref intPtrPerfData, perfData);
                for (uint Index = 0; Index < perfData.NumObjectTypes; Index++)
                {
                    // GetCounterValue() only support integer Counter.
                    if ((perfObj.ObjectNameTitleIndex == _objectIndex))
                    {
                        // System Object includes Counters: % Registry Quota In Use,
                        // File Control Bytes/Sec, Processes, Threads, System Calls/Sec,
                        // Processor Queue Length, File Control Operations/Sec, System Up Time,
                        // File Data Operations/Sec, Context Switches/Sec, File Write Operations/Sec,
                        // File Write Bytes/Sec, File Read Operations/Sec, File Read Bytes/Sec,
                        // Total # Context Switches, Systems File Delete Queue, Exception Dispatches/Sec,
                        // % Total Privileged Time, Missed Frames/Sec, System Driver Total Bytes/Sec,
                        // System Driver Resident Bytes, System Code Total Bytes, System Code Resident Bytes,
                        // Alignment Fixups/Sec, Floating Emulations/Sec, File Control Bytes/Sec,
                        // 1Floating point operations/sec (N/A).
                        // Processor Object includes Counters: 0Spin lock spins/sec (N/A), 1Floating point
                        // operations/sec (N/A), 2Spin lock spins/sec (N/A), 3Spin lock spins/sec (N/A),
                        // % Processor Time, % User Time, Interrupts/Sec, DPC Rate, % DPC Time, % Activity Time,
                        // % Privileged Time, DPCs Queued/Sec, DPC Rate, DPCs Queued/Sec, % Interrupt Time,
                        // Clock interrupts/sec. 0..3 are Spinlock counters and 4..n are 86x Processors counters.
                        _counterValue = GetCounterValue(intPtrPerfData, perfObj);
                        break;
                    }
                    perfObj = NextObject(ref intPtrPerfData, perfObj);
                }
            }
            catch (Exception ex)
            {
                if (LogMsg != null) LogMsg($"GetCpuPerfCounter(), {ex.ToString()}");
            }
            // Do not clear resources during this class use.
            //HKEY_PERFORMANCE_DATA Registry Value will be automatically freed
            //when these Operating Systems shutdown: Win 9X,ME and Windows Newer.
            //To free resources, the application must call RegCloseKey for any
            //handles opened during the call(s) to Perflib.
        }

        /// <summary>
        /// Query performance Counter.
        /// </summary>
        /// <param name="iObjectIndex">Integer index of the object in the Registry</param>
        /// <returns>true if success, false if fail</returns>
        private static bool QueryPerformanceData(
                int iObjectIndex
                )
        {
            //-1 may not earlier than Windows 2000.
            uint nReturn = ERROR_INVALID_FUNCTION;
            try
            {
                // Only allow memory be allocated once.
                if (_buffer == IntPtr.Zero)
                    _buffer = Marshal.AllocHGlobal(_bufferSize);
                // The performance data key takes the object index as a decimal string value name,
                // which limits the returned data to that object and the objects it needs.
                string szObjectIndex = $"{iObjectIndex}";
                //In Newer Windows Edition KEY_ALL_ACCESS (0xF003F) CAN NOT BE USED,
                //in Windows 2000 KEY_READ (0x20019) IS NOT ENOUGH.
                Microsoft.Win32.RegistryValueKind regValType = Microsoft.Win32.RegistryValueKind.Unknown;
                // Repeats until the call stops returning ERROR_MORE_DATA. The buffer grows by
                // BYTE_INCREMENT each time and is never shrunk, so later calls start with the
                // largest size reached so far.
                while (true)
                {
                    // Dynamically assignment of memory is always better.
                    int iBufferSize = _bufferSize;
                    // The buffer is zeroed so that nothing from an earlier, longer result is left
                    // past the end of the new data.
                    FillMemory(_buffer, _bufferSize, 0);
                    nReturn = RegQueryValueEx(
                        HKEY_PERFORMANCE_DATA,
                        szObjectIndex,
                        0,
                        ref regValType,
                        _buffer,
                        ref iBufferSize
                        );
                    if (nReturn == ERROR_MORE_DATA)
                    {
                        // Increase 10 K bytes per step.
                        _bufferSize += BYTE_INCREMENT;
                        // The buffer is freed and allocated again at the new size. The static
                        // _buffer is held for the life of the process.
                        Marshal.FreeHGlobal(_buffer);
                        _buffer = Marshal.AllocHGlobal(_bufferSize);
                    }
                    else
                    {
                        // Jump out loop of all ERROR_SUCCESS query.
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                if (LogMsg != null) LogMsg($"QueryPerformanceData(), {ex.ToString()}");
            }
            // Any other error code, or an exception, makes this return false, and the caller then
            // skips parsing the buffer.
            return nReturn == ERROR_SUCCESS;
        }

        private static long GetCounterValue(
                IntPtr intPtrPerfObj,
                PerfCounter.PERF_OBJECT_TYPE perfObj
                )
        {
            long lValue = -1;
            // perfObj.NumCounters is 28 for System Object, Processor Object is 29.
            IntPtr intPtrPerfCntr = intPtrPerfObj;
            PerfCounter.PERF_COUNTER_DEFINITION perfCntr = FirstCounter(ref intPtrPerfCntr, perfObj);
            // If no counter has CounterNameTitleIndex equal to _cpuUsageIndex, the loop ends
            // holding a definition read one step past the last counter, and its CounterOffset is
            // used below.
            for (uint Index = 0; Index < perfObj.NumCounters; Index++)
            {
                // Locate CPU usage counter.
                if (perfCntr.CounterNameTitleIndex == _cpuUsageIndex)
                {
                    break;
                }
                perfCntr = NextCounter(ref intPtrPerfCntr, perfCntr);
            }
            // Only single instance Processor object can be got by_CPUusage query.
            // Windows NT to Windows XP return -1, Windows Vista return 4.
            if ((perfObj.NumInstances == PERF_NO_INSTANCES))
            {
                UInt64 iTmp = (UInt64)(intPtrPerfObj);
                iTmp += perfObj.DefinitionLength;
                iTmp += perfCntr.CounterOffset;
                lValue = ((PerfCounter.PERF_COUNTER_VALUE)
                        Marshal.PtrToStructure((System.IntPtr)iTmp, typeof(PerfCounter.PERF_COUNTER_VALUE))
                ).Values;
            }
            else
            {
                // Query Instance "_Total".
                intPtrPerfCntr = intPtrPerfObj;
                PerfCounter.PERF_INSTANCE_DEFINITION perfInst = FirstInstance(ref intPtrPerfCntr, perfObj);
                for (int Index = 0; Index < perfObj.NumInstances; Index++)
                {
                    // NameOffset and ByteLength are counted from the start of each instance
                    // definition. The counter block follows the instance definition, so the value
                    // is read at instance start + ByteLength + CounterOffset.
                    UInt64 iTmp = (UInt64)(intPtrPerfCntr);
                    iTmp += perfInst.NameOffset;
                    // PtrToStringAuto reads the name as Unicode on NT-based systems and stops at
                    // the first null.
                    string szInstance = Marshal.PtrToStringAuto((System.IntPtr)iTmp);
                    if (szInstance == _szInstance)
                    {
                        iTmp = (UInt64)(intPtrPerfCntr);
                        iTmp += perfInst.ByteLength;
                        iTmp += perfCntr.CounterOffset;
                        lValue = ((PerfCounter.PERF_COUNTER_VALUE)
                                Marshal.PtrToStructure((System.IntPtr)iTmp, typeof(PerfCounter.PERF_COUNTER_VALUE))
                        ).Values;
                        break;
                    }
                    perfInst = NextInstance(ref intPtrPerfCntr, perfInst);
                }
            }            
            // Returns -1 when no instance name matches _szInstance.
            return lValue;
        }

        private static PerfCounter.PERF_OBJECT_TYPE FirstObject(
                ref IntPtr intPtrPerfData,
                PerfCounter.PERF_DATA_BLOCK perfData
                )
        {
            UInt64 iTmp = (UInt64)(intPtrPerfData);
            // Objects start after the data block header, whose length is given by HeaderLength
            // rather than by the struct size, so any extra header bytes are skipped.
            iTmp += perfData.HeaderLength;
            intPtrPerfData = (System.IntPtr)iTmp;
            PerfCounter.PERF_OBJECT_TYPE perfObj = ((PerfCounter.PERF_OBJECT_TYPE)
                    Marshal.PtrToStructure(intPtrPerfData, typeof(PerfCounter.PERF_OBJECT_TYPE))
            );
            return perfObj;
        }

        private static PerfCounter.PERF_OBJECT_TYPE NextObject(
            ref IntPtr intPtrPerfObj,
            PerfCounter.PERF_OBJECT_TYPE perfObj
            )
        {
            UInt64 iTmp = (UInt64)(intPtrPerfObj);
            iTmp += perfObj.TotalByteLength;
            intPtrPerfObj = (System.IntPtr)iTmp;
            PerfCounter.PERF_OBJECT_TYPE nextObj = (PerfCounter.PERF_OBJECT_TYPE)
                Marshal.PtrToStructure(intPtrPerfObj, typeof(PerfCounter.PERF_OBJECT_TYPE));
            return nextObj;
        }

        private static PerfCounter.PERF_COUNTER_DEFINITION FirstCounter(
                ref IntPtr intPtrPerfObj,
                PerfCounter.PERF_OBJECT_TYPE perfObj
                )
        {
            UInt64 iTmp = (UInt64)(intPtrPerfObj);
            // Counter definitions start HeaderLength bytes after the object start. Moving by the
            // header length keeps the walk correct if the header is longer than PERF_OBJECT_TYPE.
            iTmp += perfObj.HeaderLength;
            intPtrPerfObj = (System.IntPtr)iTmp;
            PerfCounter.PERF_COUNTER_DEFINITION perfCntr = ((PerfCounter.PERF_COUNTER_DEFINITION)
                    Marshal.PtrToStructure(intPtrPerfObj, typeof(PerfCounter.PERF_COUNTER_DEFINITION))
            );
            return perfCntr;
        }

        private static PerfCounter.PERF_COUNTER_DEFINITION NextCounter(
            ref IntPtr intPtrPerfCntr,
            PerfCounter.PERF_COUNTER_DEFINITION perfCntr
            )
        {
            UInt64 iTmp = (UInt64)(intPtrPerfCntr);
            iTmp += perfCntr.ByteLength;
            intPtrPerfCntr = (System.IntPtr)iTmp;
            PerfCounter.PERF_COUNTER_DEFINITION nextCntr = ((PerfCounter.PERF_COUNTER_DEFINITION)
                    Marshal.PtrToStructure(intPtrPerfCntr, typeof(PerfCounter.PERF_COUNTER_DEFINITION))
            );
            return nextCntr;
        }

        private static PerfCounter.PERF_INSTANCE_DEFINITION FirstInstance(
                ref IntPtr intPtrPerfObj,
                PerfCounter.PERF_OBJECT_TYPE perfObj
                )
        {
            UInt64 iTmp = (UInt64)(intPtrPerfObj);
            // Instances start after all counter definitions, which is DefinitionLength bytes from
            // the object start.
            iTmp += perfObj.DefinitionLength;
            intPtrPerfObj = (System.IntPtr)iTmp;
            PerfCounter.PERF_INSTANCE_DEFINITION perfInst = ((PerfCounter.PERF_INSTANCE_DEFINITION)
                    Marshal.PtrToStructure(intPtrPerfObj, typeof(PerfCounter.PERF_INSTANCE_DEFINITION))
            );
            return perfInst;
        }

        private static PerfCounter.PERF_INSTANCE_DEFINITION NextInstance(
                ref IntPtr intPtrPerfInst,
                PerfCounter.PERF_INSTANCE_DEFINITION perfInst
                )
        {
            // Each instance is followed by its own counter block, so the next instance starts at
            // ByteLength plus that block's ByteLength.
            UInt64 iTmp = (UInt64)(intPtrPerfInst);
            iTmp += perfInst.ByteLength;
            PerfCounter.PERF_COUNTER_BLOCK perfCntrBlock = (PerfCounter.PERF_COUNTER_BLOCK)
                Marshal.PtrToStructure((System.IntPtr)iTmp, typeof(PerfCounter.PERF_COUNTER_BLOCK));
            iTmp += perfCntrBlock.ByteLength;
            intPtrPerfInst = (System.IntPtr)iTmp;
            PerfCounter.PERF_INSTANCE_DEFINITION nextInst = (PerfCounter.PERF_INSTANCE_DEFINITION)
                    Marshal.PtrToStructure(intPtrPerfInst, typeof(PerfCounter.PERF_INSTANCE_DEFINITION));
            return nextInst;
        }
    }
}
