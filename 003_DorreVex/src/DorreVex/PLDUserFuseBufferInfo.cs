namespace DorreVex
{
    /// <summary>
    /// The user-fuse (user code) part of a PLD buffer: Length fuses from fuse address DeviceStart.
    /// </summary>
    public class PLDUserFuseBufferInfo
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
