using System;
using System.ComponentModel;

namespace Ipe300Common
{
    /// <summary>
    /// A serial-number setup of the project, carried from the project to the job setting and back
    /// (ProjectSetting.SerialNumberSettingList, JobSetting.SerialNumberSettingList). Nothing in the
    /// suite reads a field of it, so it holds none.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class SerialNumberSetting
    {
    }
}
