/*
 * Lists upload outcomes: idle, success, and faults in user data, DataKey lock, host ID, DataKey
 * space, FAT32 file size, programmer software or unknown.
 */
namespace CynoDex {
    using System.ComponentModel;
    using DorreVex;
    using System.Windows.Forms;

    using Ipe300Common;
    using Ipe300ProgrammerSystem;
    

    [TypeConverter(typeof(EnumDescriptionTypeConverter<UploadResult>))]
    enum UploadResult {
        [Description("Idel")]
        Idle,
        
        [Description("Successful")]
        Successful,

        [Description("User data not set")]
        UserDataNotSet,

        [Description("User data not exist")]
        UserDataNotExist,

        [Description("DataKey not locked")]
        DataKeyNotLocked,

        [Description("Host ID incorrect")]
        HostIDError,

        [Description("DataKey free space not enough")]
        DataKeySpaceNotEnough,

        /// <summary>
        /// FAT32 caps any single file just below 4 GiB.
        /// </summary>
        [Description("File size limitation due to FAT32  format of DataKey")]
        FileSizeOverLimitFAT32,

        [Description("Programmer software not exist")]
        ProgrammerSoftwareNotExist,
        
        [Description("Unknown error")]
        UnknownError,           
    }
}
