/*
 * Describes one named sub-buffer that maps a range of device addresses onto a range of buffer
 * addresses. It also carries a target zone flag, a check code flag and the byte value treated as
 * blank. The parameterized constructor sets only the name and the four bounds, so the flags keep
 * their field defaults.
 */
namespace DorreVex
{
    public class SubBufferInfo
    {
        /// <summary>
        /// Name starts as null here, unlike the string fields of NANDImageFileInfo, so callers
        /// reading it from the parameterless constructor must handle null.
        /// </summary>
        private string _name = null;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private long _deviceStart = 0;
        public long DeviceStart
        {
            get { return _deviceStart; }
            set { _deviceStart = value; }
        }

        private long _deviceEnd = 0;
        public long DeviceEnd
        {
            get { return _deviceEnd; }
            set { _deviceEnd = value; }
        }

        private long _bufferStart = 0;
        public long BufferStart
        {
            get { return _bufferStart; }
            set { _bufferStart = value; }
        }

        private long _bufferEnd = 0;
        public long BufferEnd
        {
            get { return _bufferEnd; }
            set { _bufferEnd = value; }
        }

        private bool _targetZoneEnable = false;
        public bool TargetZoneEnable
        {
            get { return _targetZoneEnable; }
            set { _targetZoneEnable = value; }
        }

        /// <summary>
        /// The check code flag starts on, while the target zone flag starts off.
        /// </summary>
        private bool _checkCodeEnable = true;
        public bool CheckCodeEnable
        {
            get { return _checkCodeEnable; }
            set { _checkCodeEnable = value; }
        }

        /// <summary>
        /// Blank defaults to 0xFF, which is the erased state of NAND flash.
        /// </summary>
        private byte _blankValue = 0xff;
        public byte BlankValue
        {
            get { return _blankValue; }
            set { _blankValue = value; }
        }

        public SubBufferInfo() { }

        /// <summary>
        /// Bounds are stored exactly as given, and nothing requires start to be at most end or the
        /// device and buffer ranges to have equal lengths.
        /// </summary>
        public SubBufferInfo(string name, long deviceStart, long deviceEnd, long bufferStart, long bufferEnd)
        {
            _name = name;
            _deviceStart = deviceStart;
            _deviceEnd = deviceEnd;
            _bufferStart = bufferStart;
            _bufferEnd = bufferEnd;
        }
    }
}
