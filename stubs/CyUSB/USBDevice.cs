// Stand-in for USBDevice of Cypress CyUSB.dll: the base of an attached device.
using System;

namespace CyUSB
{
    public abstract class USBDevice : IDisposable
    {
        public ushort VendorID { get; protected set; }
        public ushort ProductID { get; protected set; }
        public ushort BcdUSB { get; protected set; }
        public string Name { get; protected set; }

        public virtual void Dispose()
        {
        }
    }
}
