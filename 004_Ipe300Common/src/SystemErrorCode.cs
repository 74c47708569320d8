/*
 * System error codes from 11 to 42, plus UnknowErrorCode at 999. Each is set explicitly on an int
 * enum and carries a Description text, and a description-based type converter is on the enum.
 * Several codes share one text, so the text alone cannot always give back the code.
 */
using System.ComponentModel;
using DorreVex;


namespace Ipe300Common
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter<SystemErrorCode>))]
    public enum SystemErrorCode : int
    {
        /// <summary>
        /// The codes start at 11, and no member has a value below that.
        /// </summary>
        [Description("Handshaking error")]
        HandshakingError = 11,

        [Description("Communication error")]
        CommunicationError = 12,

        [Description("Firmware veroin error")]
        FirmwareVersionError = 13,

        [Description("System FGPA version error")]
        SystemFPGAVerionError = 14,

        [Description("LCU version error")]
        LCUVersionError = 15,

        [Description("Update system FPGA fail")]
        UpdateSystemFPGAFail = 16,

        [Description("Update LCU fail")]
        UpdateLCUFail = 17,

        [Description("Load project fail")]
        LoadProjectFail = 18,

        [Description("Programmer timeout")]
        ProgrammerTimeout = 19,

        [Description("Program data check CRC error")]
        ProgramDataCheckCRCError = 20,

        [Description("Program driver exception")]
        ProgramDriverException = 21,

        [Description("End of file")]
        EndOfFile = 22,

        [Description("File format error")]
        FileFormatError = 23,

        [Description("System FPGA ID error")]
        SystemFPGAIDError = 24,

        [Description("LCU ID error")]
        LCUIDError = 25,

        [Description("Library command timeout")]
        CommandTimeout = 26,

        [Description("Out of disk space")]
        OutOfDiskSpace = 27,

        /// <summary>
        /// Codes 28 to 32 all read HEAD error. Hardware ID, encryption, software ID, sub ID and
        /// head count limit are told apart only by their values.
        /// </summary>
        [Description("HEAD error")]
        HeadHWIDError = 28,

        [Description("HEAD error")]
        HeadEncryptionError = 29,

        [Description("HEAD error")]
        HeadSWIDError = 30,

        [Description("HEAD error")]
        HeadSubIDError = 31,

        [Description("HEAD error")]
        HeadCountOverUpperLimit = 32,

        /// <summary>
        /// 33 and 34 reuse the LCU ID error text of 25, so only the value separates the three.
        /// </summary>
        [Description("LCU ID error")]
        LcuLeftIDError = 33,

        [Description("LCU ID error")]
        LcuRigthIDError = 34,

        [Description("Head Exceed Customer MaxCount")]
        HeadExceedCustomerMaxCount = 35,

        [Description("Head count not match expect with LCU ID")]
        HeadCountNotMatchExpectWithLCUID = 36,

        [Description("Head count less than expect")]
        HeadCountLessThanExpect = 37,

        [Description("LCU ID not match with machine")]
        LcuIDNotMatchWithMachine = 38,

        /// <summary>
        /// 39 repeats the text of 38.
        /// </summary>
        [Description("LCU ID not match with machine")]
        LcuIDNotMatchWithMachine2 = 39,

        [Description("Driver error")]
        DriverError = 40,

        [Description("Copy timeout")]
        CopyTimeout = 41,

        [Description("Machine stop")]
        MachineStop = 42,

        /// <summary>
        /// Set far from the 11 to 42 run, so a new code after 42 can take 43 without meeting it.
        /// </summary>
        [Description("Unknow error code")]
        UnknowErrorCode = 999,
    }
}
