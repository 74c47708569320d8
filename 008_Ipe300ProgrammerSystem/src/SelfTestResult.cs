/*
 * Lists the step-by-step outcomes of a self test, then success. The steps are the firmware and FX3
 * ID and version checks, DAC enable, limit setting and comparison, ADC channel selection and
 * result reads, then setting and testing each voltage, then SRAM and LCU data read/write. Unlike
 * SelfTestErrorCode, it has no TypeConverter attribute and its values are implicit.
 */
using System;
using System.ComponentModel;

namespace Ipe300ProgrammerSystem
{
    public enum SelfTestResult
    {
        /// <summary>
        /// FirewareFX3IDFail has value 0, so an unassigned SelfTestResult reads as this failure
        /// rather than as Successful.
        /// </summary>
        [Description("Firmware FX3 ID fail")]
        FirewareFX3IDFail,
        [Description("Firmware FX3 version fail")]
        FirewareFX3VersionFail,
        [Description("Firmware ID fail")]
        FirmwareIdFail,
        [Description("Firmware Version fail")]
        FirmwareVersionFail,
        [Description("Enable DAC Fail")]
        EnableDACFail,
        [Description("Set Limit Fail")]
        SetLimitFail,
        [Description("Set ADC Channel Fail (VPP, VIO, 1.1V)")]
        SetADCChannel_VPP_VIO_V1_1Fail,
        [Description("Set ADC Channel Fail (VCP1)")]
        SetADCChannel_VCP1Fail,
        [Description("Set ADC Channel Fail (VCP2)")]
        SetADCChannel_VCP2Fail,
        [Description("Set ADC Channel Fail (GND)")]
        SetADCChannel_GNDFail,
        [Description("Compare Limit Fail")]
        CompareLimitFail,
        [Description("Get ADC Result Fail")]
        GetADCResultFail,
        /// <summary>
        /// The Set* members report a failure to apply a voltage, and the matching *TestFail members
        /// further down report a failed check of that voltage.
        /// </summary>
        [Description("Set VIO Fail")]
        SetVIOFail,
        [Description("Set VPP1 Fail")]
        SetVPP1Fail,
        [Description("Set VPP2 Fail")]
        SetVPP2Fail,
        [Description("Set VCP1 Fail")]
        SetVCP1Fail,
        [Description("Set VCP2 Fail")]
        SetVCP2Fail,
        [Description("Set VOP Fail")]
        SetVOPFail,
        [Description("1.1V Test Fail !")]
        V1_1TestFail,
        [Description("VIO Test Fail")]
        VIOTestFail,
        [Description("VPP1 Test Fail")]
        VPP1TestFail,
        [Description("VPP2 Test Fail")]
        VPP2TestFail,
        [Description("VCP1 Test Fail")]
        VCP1TestFail,
        [Description("VCP2 Test Fail")]
        VCP2TestFail,
        [Description("VOP Test Fail")]
        VOPTestFail,
        [Description("Read Write SRAM Test Fail")]
        ReadWriteSRAMTestFail,
        [Description("Read Write LCU Data Test Fail")]
        ReadWriteLCUDataFail,
        /// <summary>
        /// Successful is the last member, with the implicit value 27.
        /// </summary>
        [Description("Successful")]
        Successful
    }
}
