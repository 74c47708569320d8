/*
 * Results of loading a project: Successful at 0 and failures numbered 1 to 13. Each has a
 * Description text, and a description-based type converter is on the enum.
 */
using System.ComponentModel;
using DorreVex;

namespace Ipe300Common
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter<LoadProjectResult>))]
    public enum LoadProjectResult
    {
        [Description("Successful")]
        Successful = 0,
        [Description("File not exist")]
        FileNotExist = 1,
        [Description("File broken")]
        FileBroken = 2,
        [Description("Incompatible file format")]
        FileFormatError = 3,
        [Description("Cancel")]
        Cancel = 4,
        /// <summary>
        /// DriverVerionOutdated and BLACK_LIST are two separate codes, but both texts ask for a
        /// driver upgrade.
        /// </summary>
        [Description("Driver version is too old, please upgrade driver")]
        DriverVerionOutdated = 5,
        [Description("Dat file broken")]
        DatFileBroken = 6,
        [Description("Dat file not exist")]
        DatFileNotExist = 7,
        [Description("Build script error")]
        BUILD_SCRIPT_ERROR = 8,
        [Description("Driver database not exist")]
        OTHER_ERROR = 9,
        [Description("Driver is in the black list, please upgrade driver")]
        BLACK_LIST = 10,
        [Description("Driver database error")]
        DATABASE_ERROR = 11,
        /// <summary>
        /// FAIL_SYSTEM puts three causes under one code: a missing security file, project folder or
        /// job setting. The code alone does not say which one it was.
        /// </summary>
        [Description("System files missing (security file, project folder or job setting)")]
        FAIL_SYSTEM = 12,
        [Description("Load driver file fail")]
        FAIL_LOAD_IPE = 13,
    }
}
