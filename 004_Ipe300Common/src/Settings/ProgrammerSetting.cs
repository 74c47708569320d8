using System;
using System.ComponentModel;

namespace Ipe300Common
{
    /// <summary>
    /// Settings of the programmer unit kept with the job.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ProgrammerSetting
    {
        private bool _topLedAutoOff;

        /// <summary>
        /// Turn the socket LEDs off by themselves once the device is removed.
        /// </summary>
        public bool TopLedAutoOff { get { return _topLedAutoOff; } set { _topLedAutoOff = value; } }

        public string getLogMessage()
        {
            return string.Format("ProgrammerSetting\n\tTopLedAutoOff : {0}", _topLedAutoOff);
        }
    }
}
