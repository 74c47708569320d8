/*
 * Gives byte numbers to named Register entries in two runs: the first counts 1 to 36 with 33
 * unused, and the second reuses 1 to 9, 19 and 20, so a number alone does not identify a name.
 */
namespace UHD_700G_TEST_QC
{
    class Register
    {
        public byte nCRC = 1;
        public byte nRate = 2;
        public byte nCE_LO = 3;
        public byte nCE_HI = 4;
        public byte nOE_LO = 5;
        public byte nOE_HI = 6;
        public byte nWE_LO = 7;
        public byte nWE_HI = 8;
        /// <summary>
        /// ST_Addr, END_Addr and Polling_timeout each take two consecutive numbers, the _15_0 half
        /// one below its _31_16 half, e.g. ST_Addr at 9 and 10.
        /// </summary>
        public byte ST_Addr_15_0 = 9;
        public byte ST_Addr_31_16 = 10;
        public byte END_Addr_15_0 = 11;
        public byte END_Addr_31_16 = 12;
        public byte Polling_timeout_15_0 = 13;
        public byte Polling_timeout_31_16 = 14;
        public byte Strobe_Dut1 = 15;
        public byte Strobe_Dut2 = 16;
        public byte Strobe_Dut3 = 17;
        public byte Strobe_Dut4 = 18;
        public byte Silicon_ID = 19;
        public byte ID1 = 20;
        public byte ID2 = 21;
        public byte ID3 = 22;
        public byte Compare_DATA = 23;
        public byte User_Addr_LO = 24;
        public byte User_Addr_HI = 25;
        public byte User_DB = 26;
        public byte WR_Table_DB_16 = 27;
        public byte WR_Table_DB_32 = 28;
        public byte WR_Table_DB_48 = 29;
        public byte WR_Table_DB_64 = 30;
        public byte WR_Table_Addr = 31;
        public byte nWR_Table = 32;
        public byte nPIN_Set = 34;
        public byte nBlank_DB = 35;
        public byte nADD = 36;

        /// <summary>
        /// Second run; nClkmode shares 1 with nCRC, and FIFO_clr and eMMC_Reset share 19 and 20
        /// with Silicon_ID and ID1.
        /// </summary>
        public byte nClkmode = 1;
        public byte nContentL = 2;
        public byte nContentH = 3;
        public byte S_address_L = 4;
        public byte S_address_H = 5;
        public byte E_address_L = 6;
        public byte E_address_H = 7;
        public byte Mblock = 8;
        public byte Packed = 9;
        public byte FIFO_clr = 19;
        public byte eMMC_Reset = 20;
    }
}
