// Stand-in for CyUSBEndPoint and CyBulkEndPoint of Cypress CyUSB.dll: a bulk pipe of the
// simulated unit. OUT transfers hand the frame to the unit, IN transfers take its reply.
namespace CyUSB
{
    public class CyUSBEndPoint
    {
        private readonly SimulatedUnit _unit;

        internal CyUSBEndPoint(SimulatedUnit unit, byte address)
        {
            _unit = unit;
            Address = address;
            TimeOut = 10000;
        }

        public byte Address { get; private set; }

        /// <summary>
        /// Milliseconds an IN transfer waits for the unit's reply.
        /// </summary>
        public uint TimeOut { get; set; }

        /// <summary>
        /// Sends buf (OUT) or fills it (IN); len is the byte count asked for and, after an IN,
        /// the count received. False when the unit gives no reply in time.
        /// </summary>
        public bool XferData(ref byte[] buf, ref int len)
        {
            if ((Address & 0x80) == 0)
                return _unit.Write(Address, buf, len);
            return _unit.Read(Address, buf, ref len, TimeOut);
        }

        public bool Abort()
        {
            _unit.AbortPipe(Address);
            return true;
        }

        public bool Reset()
        {
            _unit.AbortPipe(Address);
            return true;
        }
    }

    public class CyBulkEndPoint : CyUSBEndPoint
    {
        internal CyBulkEndPoint(SimulatedUnit unit, byte address)
            : base(unit, address)
        {
        }
    }
}
