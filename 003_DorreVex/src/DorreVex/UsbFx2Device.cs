using System;
using CyUSB;

namespace DorreVex
{
    /// <summary>
    /// Link to a bank of the older FX2-based unit (ALL-300G, VID 04B4 PID FDF7). Connect finds the
    /// unit of this bank among the attached CyUSB devices: the BankNumber-th such unit, or the
    /// first for bank 0.
    /// </summary>
    public class UsbFx2Device : BankCommunication
    {
        private CyUSBDevice _cyUSBDevice;
        private Boolean _connected = false;

        public Boolean Connect()
        {
            USBDeviceList usbDeviceList = new USBDeviceList(CyConst.DEVICES_CYUSB);
            int index = (BankNumber > 0) ? BankNumber - 1 : 0;

            _cyUSBDevice = null;
            foreach (USBDevice device in usbDeviceList)
            {
                CyUSBDevice cyUSBDevice = device as CyUSBDevice;
                if (cyUSBDevice != null
                    && cyUSBDevice.VendorID == GConstants.ALL300G.VendorID
                    && cyUSBDevice.ProductID == GConstants.ALL300G.ProductID)
                {
                    if (index == 0)
                    {
                        _cyUSBDevice = cyUSBDevice;
                        break;
                    }
                    index--;
                }
            }

            _connected = (_cyUSBDevice != null);
            return _connected;
        }

        public override Boolean IsConnected()
        { return _connected; }
    }
}
