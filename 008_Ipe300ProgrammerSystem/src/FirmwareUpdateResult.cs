/*
 * Enumerates the outcomes a firmware update can report. It has a code for no update needed, one
 * failure code for each step (RAM check, RBF file, system FPGA reset, DMA write, SRAM read,
 * verify, RAM read, blank check and each SPI flash command), and success. The TypeConverter
 * attribute sends TypeDescriptor-based conversions through EnumDescriptionTypeConverter instead of
 * the default enum converter. Each member carries a Description text.
 */
using System.ComponentModel;

using DorreVex;
using Ipe300Common;

namespace Ipe300ProgrammerSystem
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter<FirmwareUpdateResult>))]
    public enum FirmwareUpdateResult
    {
        /// <summary>
        /// None is value 0, the default of any unassigned FirmwareUpdateResult. All later values
        /// are implicit, so inserting or reordering members renumbers every member after the
        /// change.
        /// </summary>
        [Description("None")]
        None,
        [Description("Not need to update")]
        NotNeedUpdate,
        [Description("Check RAM fail")]
        CheckRAMFail,
        [Description("Check RAM timeout")]
        CheckRAMTimeout,
        [Description("Check RAM ack fail")]
        CheckRAMAckFail,
        [Description("RBF file is broken")]
        RBFFileIsBroken,
        [Description("Reset system FPGA fail")]
        ResetSystemFPGAFail,
        [Description("Write DMA fail")]
        WriteDmaFail,
        [Description("Set DMA7 fail")]
        SetDMA7Fail,
        [Description("Read 1st SRAM fail")]
        Read1stSRAMFail,
        [Description("Verify fail")]
        VerifyFail,
        /// <summary>
        /// Each SPI command has a pair of codes, one for the command and one for its
        /// acknowledgement, so a caller can tell which of the two stages failed.
        /// </summary>
        [Description("SPI action of WREN fail")]
        SPIActionOfWRENFail,
        [Description("SPI action of WREN ack fail")]
        SPIActionOfWRENAckFail,
        [Description("SPI action of chip erase fail")]
        SPIActionOfChipEraseFail,
        [Description("SPI action of chip erase ack fail")]
        SPIActionOfChipEraseAckFail,
        [Description("SPI action of RDSR fail")]
        SPIActionOfRDSRFail,
        [Description("SPI action of RDSR ack fail")]
        SPIActionOfRDSRAckFail,
        [Description("SPI erase timeout")]
        SPIEraseTimeout,
        [Description("SPI action of WRDI fail")]
        SPIActionOfWRDIFail,
        [Description("SPI action of WRDI ack fail")]
        SPIActionOfWRDIAckFail,
        [Description("SPI action of read data fail")]
        SPIActionOfReadDataFail,
        [Description("SPI action of read data ack fail")]
        SPIActionOfReadDataAckFail,
        [Description("Read RAM fail")]
        ReadRAMFail,
        [Description("Blank and verify fail")]
        BlankVerifyFail,
        [Description("SPI action of page program fail")]
        SPIActionOfPageProgramFail,
        [Description("SPI action of page program ack fail")]
        SPIActionOfPageProgramAckFail,
        [Description("SPI page program done fail")]
        SPIPageProgramDoneFail,
        [Description("SPI page program done ack fail")]
        SPIPageProgramDoneAckFail,
        [Description("SPI page program done timeout")]
        SPIPageProgramDoneTimeout,
        [Description("Sysyem fail")]
        SystemFail,
        [Description("Check RAM successful")]
        CheckRAMSuccessful,
        /// <summary>
        /// Successful has the implicit value 31 and CheckRAMSuccessful has 30, so both come after
        /// every failure code.
        /// </summary>
        [Description("Update successful")]
        Successful
    }
}
