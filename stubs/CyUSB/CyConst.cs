// Stand-in for CyConst of Cypress CyUSB.dll (the programmer maker's USB library): the device
// class selector passed to USBDeviceList.
namespace CyUSB
{
    public static class CyConst
    {
        public const byte DEVICES_CYUSB = 0x01;
    }
}
