namespace DorreVex
{
    /// <summary>
    /// The electrical-fuse part of a PLD buffer: Length fuses from fuse address DeviceStart.
    /// </summary>
    public class PLDElecticalFuseBufferInfo
    {
        private long _deviceStart;
        private long _length;

        public long DeviceStart
        {
            get { return _deviceStart; }
            set { _deviceStart = value; }
        }

        public long Length
        {
            get { return _length; }
            set { _length = value; }
        }
    }
}
