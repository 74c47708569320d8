using System;
using System.ComponentModel;

namespace Ipe300Common
{
    /// <summary>
    /// A serial-number setup of the project, carried from the project to the job setting and back
    /// (ProjectSetting.SerialNumberSettingList, JobSetting.SerialNumberSettingList): what the
    /// serial-number managers take. Incremental and Custom SN use the address, length, display
    /// format, MSB side and (Incremental) the start and amount; File As SN uses the file rows and
    /// the move-used-files choice.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class SerialNumberSetting
    {
        private BindingList<Data_FileAsSN> _snFilesList = new BindingList<Data_FileAsSN>();

        public SN_TYPE SerialType { get; set; }
        public uint SerialNumberAddress { get; set; }
        public ushort SerialNumberLength_bytes { get; set; }
        public DISPLAY_FORMAT DisplayFormat { get; set; }
        public MSB_IN MSBIn { get; set; }
        public ulong IncrementalStart { get; set; }
        public int IncrementalAmount { get; set; }
        public BindingList<Data_FileAsSN> SNFilesList { get { return _snFilesList; } set { _snFilesList = value; } }
        public bool MoveUsedFilesToSelectedDIR { get; set; }
    }
}
