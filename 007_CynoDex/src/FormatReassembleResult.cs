/*
 * Lists the possible outcomes of reassembling user data in a format. These are success,
 * cancellation, mismatches with the device, format or partition setting, missing data, low disk
 * space and an oversized file. Each outcome carries a Description text.
 */
namespace CynoDex {
    using Ipe300Common;
    using Ipe300ProgrammerSystem;
    using System.ComponentModel;
    using DorreVex;
    using System.IO;
    using System.Windows.Forms;
    
    [TypeConverter(typeof(EnumDescriptionTypeConverter<FormatReassembleResult>))]
    public enum FormatReassembleResult {
        
        [Description("Successful")]
        Successful,

        [Description("Cancel")]
        Cancel,

        [Description("User data and Device do not comply!")]
        FileAndDeviceNotComply,

        [Description("User data and format do not comply!")]
        FileAndForamtNotComply,           

        [Description("User data and partition setting do not comply!")]
        FileAndPartitionSettingNotComply,     

        [Description("Can not found user data!")]
        UserDataFileLost,

        /// <summary>
        /// The embedded newline splits this text into two lines wherever the text is displayed
        /// verbatim.
        /// </summary>
        [Description("Hard drive free space not enough. \nUser data can not be processed.")]
        HardDriveSpaceNotEnough,
        
        /// <summary>
        /// Unlike the other texts, this one ends in a question to the user.
        /// </summary>
        [Description("File size is larger than buffer size!\nDo you want to continue?")]
        OverBufferSize,
    }
}
