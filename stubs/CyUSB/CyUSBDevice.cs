// Stand-in for CyUSBDevice of Cypress CyUSB.dll: one attached unit with its bulk endpoints
// 0x01/0x81 and 0x02/0x82, all talking to the simulated unit.
namespace CyUSB
{
    public class CyUSBDevice : USBDevice
    {
        private readonly SimulatedUnit _unit;
        private readonly CyBulkEndPoint[] _endPoints;

        internal CyUSBDevice(SimulatedUnit unit)
        {
            _unit = unit;
            VendorID = SimulatedUnit.VendorID;
            ProductID = SimulatedUnit.ProductID;
            BcdUSB = SimulatedUnit.BcdUSB;
            Name = SimulatedUnit.DeviceName;
            _endPoints = new CyBulkEndPoint[]
            {
                new CyBulkEndPoint(unit, 0x01), new CyBulkEndPoint(unit, 0x81),
                new CyBulkEndPoint(unit, 0x02), new CyBulkEndPoint(unit, 0x82),
            };
        }

        /// <summary>
        /// The endpoint with this address, or null.
        /// </summary>
        public CyUSBEndPoint EndPointOf(byte address)
        {
            foreach (CyBulkEndPoint endPoint in _endPoints)
            {
                if (endPoint.Address == address)
                    return endPoint;
            }
            return null;
        }

        public bool Reset()
        {
            _unit.ResetPipes();
            return true;
        }
    }
}
