/*
 * Names the NAND ECC builders. The type is marked Serializable. Values 0 to 2 are the None and
 * Hamming choices, and the two DJ-BCH choices start at 1001.
 */
using System;
using System.ComponentModel;

namespace DorreVex
{
    [Serializable]
    [TypeConverter(typeof(EnumDescriptionTypeConverter<NANDEccBuilder>))]
    public enum NANDEccBuilder
    {
        /// <summary>
        /// As the zero value, None is also default(NANDEccBuilder).
        /// </summary>
        [Description("None")]
        None = 0,
        [Description("Hamming - Linux MDT")]
        LinuxMDT = 1,
        [Description("Hamming - Samsung")]
        HammingSamsung = 2,
        [Description("DJ-BCH6")]
        DJ_BCH6 = 1001,
        [Description("DJ-BCH8")]
        DJ_BCH8 = 1002,
    }
}
