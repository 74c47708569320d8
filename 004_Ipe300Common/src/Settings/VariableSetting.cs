using System;
using System.ComponentModel;

namespace Ipe300Common
{
    /// <summary>
    /// One named integer variable of the driver script (the value of a script control), kept in
    /// the job setting.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class VariableSetting
    {
        private string _variableName;
        private int _value;

        public VariableSetting()
        {
        }

        public VariableSetting(string variableName, int value)
        {
            _variableName = variableName;
            _value = value;
        }

        public string VariableName { get { return _variableName; } set { _variableName = value; } }
        public int Value { get { return _value; } set { _value = value; } }

        public override string ToString()
        {
            return string.Format("{0} = {1}", _variableName, _value);
        }
    }
}
