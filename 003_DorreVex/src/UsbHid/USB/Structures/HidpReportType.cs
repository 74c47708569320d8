/*
 * The order gives HidPInput 0, HidPOutput 1 and HidPFeature 2. Calls that take a report type rely
 * on these numbers.
 */
namespace UsbHid.USB.Structures
{
    public enum HidpReportType
    {
        HidPInput,
        HidPOutput,
        HidPFeature,
    }
}
