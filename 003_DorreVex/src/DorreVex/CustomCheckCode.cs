namespace DorreVex
{
    /// <summary>
    /// Check code of a buffer as the project's workflow works it out (or as copied from a
    /// calculator): sum, CRC16 and CRC32. The parameterless form is the empty code, all zero.
    /// </summary>
    public class CustomCheckCode
    {
        private ulong _checksum;
        private uint _crc16;
        private uint _crc32;

        public ulong Checksum { get { return _checksum; } set { _checksum = value; } }
        public uint CRC16 { get { return _crc16; } set { _crc16 = value; } }
        public uint CRC32 { get { return _crc32; } set { _crc32 = value; } }

        public CustomCheckCode()
        {
        }

        public CustomCheckCode(ulong checksum, uint crc16, uint crc32)
        {
            _checksum = checksum;
            _crc16 = crc16;
            _crc32 = crc32;
        }
    }
}
