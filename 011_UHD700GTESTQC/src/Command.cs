/*
 * Groups ushort code values as Command instance fields; none is const, so each instance holds its
 * own copy that can be changed.
 */
namespace UHD_700G_TEST_QC
{
    class Command
    {
        public ushort Buff_PGM = 0xC000;
        public ushort Read_CRC = 0x0001;
        public ushort Verify = 0xC001;
        public ushort Blank = 0x0002;
        public ushort Read = 0x8000;
        public ushort Table_Run = 0x4000;
        public ushort Word_Program = 0xC002;
        public ushort nCMD = 0x0001;
        /// <summary>
        /// Each CMDn field has n in its low byte, e.g. CMD12 is 0x000C and CMD23 is 0x0017; only
        /// CMD0, CMD2 and CMD9 also set the high byte.
        /// </summary>
        public ushort CMD0 = 0x0100;
        public ushort CMD1 = 0x0001;
        public ushort CMD2 = 0x0202;
        public ushort CMD3 = 0x0003;
        public ushort CMD6 = 0x0006;
        public ushort CMD7 = 0x0007;
        public ushort CMD8 = 0x0008;
        public ushort CMD9 = 0x0209;
        public ushort CMD12 = 0x000C;
        public ushort CMD13 = 0x000D;
        public ushort CMD16 = 0x0010;
        public ushort CMD18 = 0x0012;
        public ushort CMD23 = 0x0017;
        public ushort CMD25 = 0x0019;
        public ushort CMD35 = 0x0023;
        public ushort CMD36 = 0x0024;
        public ushort CMD38 = 0x0026;
        /// <summary>
        /// ReadData, Program and VerifyData repeat the values of Read, Buff_PGM and Verify.
        /// </summary>
        public ushort ReadData = 0x8000;
        public ushort R_EXT_CSD = 0x8001;
        public ushort Program = 0xC000;
        public ushort VerifyData = 0xC001;
    }
}
