using System;

namespace Ipe300Common
{
    /// <summary>
    /// One row of the File-as-SN setup (FileAsSNManager.SNFilesList): where the file data goes
    /// (address, length) and the folders of unused and used serial-number files.
    /// </summary>
    [Serializable]
    public class Data_FileAsSN
    {
        public ulong Address { get; set; }
        public ulong Length { get; set; }
        public string SNFilesDirpath { get; set; }
        public string SNUsedFilesDirpath { get; set; }
    }
}
