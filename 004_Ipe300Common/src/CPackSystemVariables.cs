using System;
using System.ComponentModel;
using DorreVex;

namespace Ipe300Common
{
    /// <summary>
    /// BlockGrid and SN take 3 and 4 implicitly; reordering changes stored values.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter<ItemType>))]
    public enum ItemType
    {
        [Description("None")]
        None,

        [Description("Config")]
        Config,

        [Description("Buffer")]
        Buffer,

        [Description("Block Grid")]
        BlockGrid,
        [Description("S/N")]
        SN,

        [Description("Custom")]
        Custom,
    }

    /// <summary>
    /// Select any one Pack type for once programming Job process.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter<Pack>))]
    public enum Pack
    {
        /// <summary>
        /// Zero means no pack was detected; real packs use 106 to 111.
        /// </summary>
        [Description("NONE_DETECTED")]
        NONE_DETECTED = 0,
        /// <summary>
        /// The same numbers appear in PackType with different meanings: 106 is MCU here but MEMORY
        /// there, and 107 is Memory here but MCU there. Casting a value between the two enums
        /// therefore changes the pack kind.
        /// </summary>
        [Description("MPU_PACK")]
        MCU = 106,
        [Description("MEMORY_PACK")]
        Memory = 107,
        [Description("Gpack_or_UFS4socket")]
        Gpack = 108,
        [Description("UFS_8Socket_PACK")]
        UFS8Socket = 109,
        [Description("SingleSocket_PACK")]
        SingleSocket = 110,
        [Description("SingleSocketUFS_PACK")]
        SingleSocketUFS = 111,
        /// <summary>
        /// A pack ID the rail reports when no good pack is seated; never taken as the pack.
        /// </summary>
        [Description("NG_RAIL")]
        Pack_NgRail = 255,
        /// <summary>
        /// The program generations the launcher lists a device under: 300G1 (an exe of the exe
        /// database) and 300G2 (a program driver).
        /// </summary>
        [Description("300G1")]
        _300G1 = 1,
        [Description("300G2")]
        _300G2 = 2,
    }

    /// <summary>
    /// Backed by byte, so each value fits a single byte; values 106 to 109 overlap Pack numerically
    /// but pair with different names.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter<PackType>))]
    public enum PackType : byte
    {
        MEMORY = 106,
        MCU = 107,
        UFSx4 = 108,
        UFSx8 = 109,
    }
}
