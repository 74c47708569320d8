/*
 * Numbers twelve header kinds, from SoftwareInfo at 0 to BufferSetting at 11. Each value is set
 * explicitly, so reordering the members does not change the numbers.
 */
using System;
using System.Xml.Serialization;

namespace Ipe300Common
{
    /// <summary>
    /// Represent Head Type for user data.
    /// </summary>
    public enum HeaderType
    {
        SoftwareInfo = 0,
        HardwareInfo = 1,
        FirmwareInfo = 2,
        DriverInfo = 3,
        PartNumber = 4,
        JobSetting = 5,
        VariableSetting = 6,
        FunctionSetting = 7,
        UserDataSetting = 8,
        BlockGridSetting = 9,
        ProgrammerSetting = 10,
        BufferSetting = 11
    }

}
