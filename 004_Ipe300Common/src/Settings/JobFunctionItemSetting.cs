using System;
using System.ComponentModel;

namespace Ipe300Common
{
    /// <summary>
    /// Whether one item of one program function is enabled, as the job stores it.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class JobFunctionItemSetting
    {
        private string _functionName;
        private string _itemName;
        private bool _enable;

        public JobFunctionItemSetting()
        {
        }

        public JobFunctionItemSetting(string functionName, string itemName, bool enable)
        {
            _functionName = functionName;
            _itemName = itemName;
            _enable = enable;
        }

        public string FunctionName { get { return _functionName; } set { _functionName = value; } }
        public string ItemName { get { return _itemName; } set { _itemName = value; } }
        public bool Enable { get { return _enable; } set { _enable = value; } }
    }
}
