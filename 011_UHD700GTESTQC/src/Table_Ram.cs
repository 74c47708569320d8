/*
 * Maps names to byte values as Table_Ram instance fields, listed in rising order except SPB_EXIT,
 * whose 0x02 falls between Reset_IC and User_CMD.
 */
namespace UHD_700G_TEST_QC
{
    class Table_Ram
    {
        public byte User_Read = 0x00;
        public byte Reset_IC = 0x01;
        public byte User_CMD = 0x04;
        public byte User_CMD2 = 0x05;
        public byte CheckID = 0x08;
        public byte Factory_Protect_VRY = 0x12;
        public byte Sec_Protect_VRY = 0x16;
        public byte Chip_Erase = 0x1A;
        /// <summary>
        /// Steps are uneven; from Chip_Erase at 0x1A to here at 0x45 is the largest gap.
        /// </summary>
        public byte Sector_Erase = 0x45;
        public byte Word_PGM = 0x4B;
        public byte Enter_SPB = 0x4F;
        public byte SPB_PGM = 0x52;
        public byte SPB_Erase = 0x54;
        public byte Enter_Lock_Reg = 0x59;
        public byte Lock_Reg_PGM = 0x5C;
        public byte Security_Sec_Region = 0x5E;
        public byte SPB_EXIT = 0x02;
        public byte Exit_Security_Sector = 0x61;
        public byte Enter_Password = 0x65;
        public byte Password_PGM = 0x68;
    }
}
