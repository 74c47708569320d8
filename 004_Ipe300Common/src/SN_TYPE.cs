/*
 * Three serial number sources: incremental, from a file, or custom, counted 0 to 2. The enum is
 * marked [Serializable] and has a description-based type converter.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;
using DorreVex;

namespace Ipe300Common
{
    [Serializable]
    [TypeConverter(typeof(EnumDescriptionTypeConverter<SN_TYPE>))]
    public enum SN_TYPE
    {
        [Description("Incremental SN")]
        Incremental_SN,
        [Description("File As SN")]
        File_As_SN,
        [Description("Custom SN")]
        CustomSN
    }
}
