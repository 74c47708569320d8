/*
 * Lists byte numbers as RD_LCU instance fields; several names share a value, such as
 * nRD_Result_CMP and result_CMP at 0x03.
 */
namespace UHD_700G_TEST_QC
{
    class RD_LCU
    {
        public byte nRD_Result_CMP2 = 0x00;
        
        public byte nRD_Result_CMP = 0x03;
        public byte nRD_CRC = 0x38;
        public byte ID3x_ID2x = 0x39;
        public byte Silicon_IDx_ID1X = 0x3A;
        public byte Result_CRC = 0x01;
        public byte Result_ID = 0x02;
        public byte result_CMP = 0x03;
        public byte Read_Latch_Data = 0x04;
        public byte nRD_FAIL_DB = 0x3E;
        public byte nRD_FAIL_Addr = 0x3F;

        /// <summary>
        /// These run down from 0x3F as the range in the name rises, skipping 0x3B; the first two
        /// reuse nRD_FAIL_Addr and nRD_FAIL_DB values.
        /// </summary>
        public byte content_0_31  = 0x3F;
        public byte content_32_63 = 0x3E;
        public byte content_64_95 = 0x3D;
        public byte content_96_127 = 0x3C;
        public byte content_128_135 = 0x3A;
        public byte nRD_short_resp = 0x39;
    }
}
