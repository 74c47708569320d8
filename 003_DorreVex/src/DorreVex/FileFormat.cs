/*
 * Lists the data file formats, each with a fixed integer value and display text in a Description
 * attribute. The TypeConverter attribute sends TypeDescriptor conversions of this type through
 * EnumDescriptionTypeConverter instead of the default enum converter. Values run from 0 to 50 with
 * no gaps, then jump to Custom at 99 and None at int.MaxValue. Several Description texts repeat,
 * so the text alone does not always identify one member.
 */
using System.ComponentModel;

namespace DorreVex
{
    /// <summary>
    /// Attribute lookups such as TypeDescriptor.GetConverter return EnumDescriptionTypeConverter
    /// for this enum, so UI bindings and property grids convert values through it.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter<FileFormat>))]
    public enum FileFormat
    {
        [Description("Binary")]
        Binary = 0,
        [Description("Intel Hex")]
        IntelHex = 1,
        [Description("Intel Hex - 32")]
        IntelHex32 = 2,
        /// <summary>
        /// The member name has "AS" in it, but the Description text is "Motorola S Record".
        /// </summary>
        [Description("Motorola S Record")]
        MotorolaASRecord = 3,
        [Description("Extended Tektronix HEX")]
        ExtendedTektronixHEX = 4,
        [Description("Straight HEX")]
        StraightHEX = 5,
        [Description("Intel Hex x 16")]
        IntelHex16 = 6,
        [Description("POF")]
        POF = 7,
        [Description("JEDEC")]
        Jedec = 8,
        [Description("TI TXT")]
        TI_TXT = 9,
        /// <summary>
        /// The value 10 is also the value of eMMCFormat.eMMC_Binary, so a cast between the two
        /// enums keeps this meaning.
        /// </summary>
        [Description("eMMC Binary")]
        eMMC_Binary = 10,
        [Description("GreenPeak XML")]
        GreenPeak_XML = 11,
        [Description("Infineon PSF")]
        Infineon_PSF = 12,
        [Description("Infineon PMF")]
        Infineon_PMF = 13,
        [Description("TI CSV (Fusion Studio)")]
        TI_CSV_FUSION = 14,
        [Description("TI XML (Fusion Studio)")]
        TI_XML_FUSION = 15,
        [Description("TI XML (Fusion MFR)")]
        TI_XML_MFR = 16,
        [Description("IR Config File (3 Cols TXT)")]
        IR_TXT_3COL = 17,
        [Description("MPS TXT")]
        MPS_TXT = 18,
        [Description("XCF")]
        XCF = 19,
        [Description("XSF")]
        XSF = 20,
        [Description("FEA")]
        FEA = 21,
        [Description("Infineon MIC")]
        Infineon_MIC = 22,
        [Description("NSP OBJ")]
        NSP_OBJ = 23,
        [Description("MPS TXT (Byte)")]
        MPS_TXT_Byte = 24,
        [Description("Infineon TXT (16-phase)")]
        Infineon_TXT_16_phase = 25,
        [Description("LATTICE ECDSA Public Key")]
        Lattice_ECDSA_Public_Key = 26,
        [Description("ANALOG ADP1051 HEX")]
        ADP_1051_HEX = 27,
        [Description("ELMOS E522 Hex")]
        ELMOS_E522_HEX = 28,
        [Description("Infineon SAK HEX")]
        Infineon_SAK_HEX = 29,
        /// <summary>
        /// The value 30 is also the value of eMMCFormat.Tallalix_Compressed, so a cast between the
        /// two enums keeps this meaning.
        /// </summary>
        [Description("Tallalix Compressed")]
        Tallalix_Compressed = 30,
        [Description("On Semiconductor CSV")]
        On_Semiconductor_CSV = 31,
        /// <summary>
        /// This member has the same Description, "Infineon MIC", as Infineon_MIC (22) and
        /// Infineon_MIC3 (36). Only the numeric value or the member name tells the three apart.
        /// </summary>
        [Description("Infineon MIC")]
        Infineon_MIC2 = 32,
        [Description("SmartSens INI")]
        SmartSens_INI = 33,
        [Description("TI TPS695X Binary")]
        TI_TPS695X_Binary = 34,
        [Description("ITE IT6xxx Bin")]
        ITE_IT6xxx_Bin = 35,
        [Description("Infineon MIC")]
        Infineon_MIC3 = 36,
        [Description("ANLOGIC EF3 Bin")]
        ANLOGIC_EF3_Bin = 37,
        [Description("GOWIN FS")]
        GOWIN_FS = 38,
        [Description("Infineon MIC(16-phase)")]
        Infineon_MIC_16_phase = 39,
        [Description("Intel Hex RH850")]
        Intel_Hex_RH850 = 40,
        [Description("MPS TXT(99h)")]
        MPS_TXT_99h = 41,
        [Description("TI CSV TPS544C26")]
        TI_CSV_TPS544C26 = 42,
        [Description("Infineon SAK-TC3xx Hex")]
        Infineon_SAK_TC3xx_Hex = 43,
        [Description("IntelliGo Bin")]
        IntelliGo_Bin = 44,
        [Description("TI CSV(Verify Code)")]
        TI_CSV_Verify_Code = 45,
        /// <summary>
        /// This member has the same Description, "Binary", as Binary (0). Only the value 46 or the
        /// member name separates them.
        /// </summary>
        [Description("Binary")]
        Binary_NCF = 46,
        /// <summary>
        /// This member has the same Description, "Intel Hex", as IntelHex (1). Only the value 47 or
        /// the member name separates them.
        /// </summary>
        [Description("Intel Hex")]
        Intel_Hex_NCF = 47,
        [Description("MPS TXT(9Dh)")]
        MPS_TXT_9Dh = 48,
        [Description("OLD MPS TXT")]
        OLD_MPS_TXT = 49,
        [Description("Universal2L CR")]
        Universal2L_CR = 50,
        /// <summary>
        /// Values 51 to 98 are unused, so a new format numbered in that range cannot collide with
        /// Custom.
        /// </summary>
        [Description("Custom")]
        Custom = 99,
        /// <summary>
        /// int.MaxValue puts None after every real format in numeric order. It is not the default:
        /// default(FileFormat) is 0, which is Binary.
        /// </summary>
        [Description("None")]
        None = int.MaxValue,
    }
}
