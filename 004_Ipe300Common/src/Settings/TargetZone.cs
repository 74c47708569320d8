using System;

namespace Ipe300Common
{
    /// <summary>
    /// A run of user data that is not blank: where it starts in the buffer, how long it is, and the
    /// bytes to program.
    /// </summary>
    public class TargetZone
    {
        private ulong _bufferStart;
        private ulong _length;
        private byte[] _programData;

        public TargetZone(ulong bufferStart, ulong length, byte[] programData)
        {
            _bufferStart = bufferStart;
            _length = length;
            _programData = programData;
        }

        public ulong BufferStart { get { return _bufferStart; } }
        public ulong Length { get { return _length; } }
        public byte[] ProgramData { get { return _programData; } }

        public string Log()
        {
            return string.Format("Start : 0x{0:X}, Length : 0x{1:X}", _bufferStart, _length);
        }
    }
}
