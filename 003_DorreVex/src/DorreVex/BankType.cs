using System.ComponentModel;

namespace DorreVex
{
    /// <summary>
    /// Kind of programmer unit. The description is the device name the unit's USB driver gives,
    /// which detection by name compares with CyUSBDevice.Name.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter<BankType>))]
    public enum BankType
    {
        [Description("ALL-300G2")]
        Normal = 0,
        [Description("FX3")]
        Fx3 = 1,
    }
}
