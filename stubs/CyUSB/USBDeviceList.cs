// Stand-in for USBDeviceList of Cypress CyUSB.dll: the devices attached now. Here they are the
// simulated programmer units named by the CYUSB_UNITS setting (see SimulatedUnit).
using System.Collections;
using System.Collections.Generic;

namespace CyUSB
{
    public class USBDeviceList : IEnumerable
    {
        private readonly List<USBDevice> _devices = new List<USBDevice>();

        public USBDeviceList(byte deviceMask)
        {
            if ((deviceMask & CyConst.DEVICES_CYUSB) != 0)
            {
                foreach (SimulatedUnit unit in SimulatedUnit.Attached())
                    _devices.Add(new CyUSBDevice(unit));
            }
        }

        public int Count { get { return _devices.Count; } }

        public USBDevice this[int index] { get { return _devices[index]; } }

        public IEnumerator GetEnumerator()
        {
            return _devices.GetEnumerator();
        }
    }
}
