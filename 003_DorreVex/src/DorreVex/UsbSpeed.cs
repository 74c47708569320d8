using System.ComponentModel;

namespace DorreVex
{
    /// <summary>
    /// Names the USB speed grades with Description text. Unlike the other enums, it has no
    /// TypeConverter attribute, so it uses the default enum converter.
    /// </summary>
    public enum UsbSpeed
    {
        [Description("USB 1.0")]
        USB1 = 0,
        [Description("USB 2.0")]
        USB2 = 1,
        [Description("USB 3.0")]
        USB3 = 2,
        [Description("Undefine")]
        Undefine = 3,
    };
}
