/*
 * Outcomes of an LCU upload. There are separate ID and version failures for the left side, the
 * right side and with no side. The TypeConverter attribute routes conversions through
 * EnumDescriptionTypeConverter.
 */
using System.ComponentModel;

using DorreVex;
using Ipe300Common;

namespace Ipe300ProgrammerSystem
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter<LcuUploadResult>))]
    public enum LcuUploadResult
    {
        /// <summary>
        /// SystemFail has value 0, so an unassigned LcuUploadResult reads as this failure rather
        /// than as Successful.
        /// </summary>
        [Description("System fail")]
        SystemFail,
        [Description("Write DMA fail")]
        WriteDMAFail,
        [Description("Result fail")]
        ResultFail,
        [Description("Right ID fail")]
        RightIDFail,
        [Description("Right version fail")]
        RightVersionFail,
        [Description("Left ID fail")]
        LeftIDFail,
        [Description("Left version fail")]
        LeftVersionFail,
        [Description("Successful")]
        Successful,
        [Description(" ID fail")]
        IDFail,
        [Description(" version fail")]
        VersionFail,
    }
}
