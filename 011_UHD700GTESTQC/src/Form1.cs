/*
 * Declares the fields of the Form1 window: a CyUSB device list, a long table of byte constants and
 * the Windows Forms controls. The constants cover top-level command codes, sub-command and setting
 * codes, packet index positions, voltage code values, I2C and serial-flash values, and integer
 * result codes. Only declarations appear here, so nothing runs and no call order is fixed. Many
 * constants share a numeric value across groups, so a raw byte seen on the wire or in a debugger
 * can match several names. Being const, each value is compiled into every use, so changing one
 * needs a rebuild of all code that uses it.
 */
namespace UHD_700G_TEST_QC
{
    using CyUSB;
    using System.IO.Ports;
    using System.Runtime.CompilerServices;
    using System.Security.Cryptography.X509Certificates;
    using System.Threading;
    using System.Timers;
    using System.Windows.Forms;

    public partial class Form1 : Form
    {
        /// <summary>
        /// CyUSB device list with no initializer, so it holds null until assigned; reading it
        /// earlier throws NullReferenceException.
        /// </summary>
        private USBDeviceList usbDevices;
        /// <summary>
        /// Character sets for checking typed input one character at a time: Float_Allowed is
        /// Decimal_Allowed plus '.', and Hex_Allowed takes both letter cases, so "aB" and "Ab" both
        /// pass.
        /// </summary>
        private const string Float_Allowed = "1234567890.";
        private const string Decimal_Allowed = "1234567890";
        private const string Hex_Allowed = "0123456789abcdefABCDEF";
        /// <summary>
        /// Index positions 0 through 11 with no gaps, so any array addressed by these names needs
        /// at least 12 elements. L1 to L4 take 8 to 11, after Group at 6 and R8 at 7.
        /// </summary>
        private const int Sub_CMD = 0;
        private const int P1 = 1;
        private const int P2 = 2;
        private const int P3 = 3;
        private const int P4 = 4;
        private const int R6 = 5;
        private const int Group = 6;
        private const int R8 = 7;
        private const int L1 = 8;
        private const int L2 = 9;
        private const int L3 = 10;
        private const int L4 = 11;
        /// <summary>
        /// Top-level command bytes count down from 0xFF: Command_FX3_I2C is written in decimal as
        /// 250, which is 0xFA and carries the run on from Command_FX3 at 0xFB.
        /// </summary>
        private const byte Command_FFh = 0xFF;
        private const byte Command_System = 0xFE;
        private const byte Command_LCU_Write = 0xFD;
        private const byte Command_LCU_Read = 0xFC;
        private const byte Command_FX3 = 0xFB;
        private const byte Command_FX3_I2C = 250;
        /// <summary>
        /// CMD_FX3_R and CMD_FX3_W are adjacent values, 0xD9 and 0xDA.
        /// </summary>
        private const byte CMD_FX3_R = 0xD9;
        private const byte CMD_FX3_W = 0xDA;
        private const byte CMD_FX3_PS = 0xBA;
        private const byte Command_Write_DMA = 0xCA;
        private const byte Command_Read_DMA = 0xC9;
        private const byte Command_200G = 0xEF;
        /// <summary>
        /// The two bulk codes sit side by side, 0xEA for write and 0xE9 for read, below
        /// Command_200G at 0xEF.
        /// </summary>
        private const byte Command_200G_BulkWrite = 0xEA;
        private const byte Command_200G_BulkRead = 0xE9;
        /// <summary>
        /// Action codes of this group run from 1 to 16 and then jump to 25. RST_CRC (9) is declared
        /// after Set_CRC (10), so declaration order is not numeric order; values 17 to 24 are
        /// unused here.
        /// </summary>
        private const byte SPI_Action = 1;
        private const byte Update_LCU = 2;
        private const byte Reset_LCU = 3;
        private const byte Reset_System_FPGA = 4;
        private const byte Read_SRAM = 5;
        private const byte I2C_Action = 6;
        private const byte Select_LCU = 7;
        private const byte Clear_Yes_key_Status = 8;
        private const byte Set_CRC = 10;
        private const byte RST_CRC = 9;
        private const byte Set_Buzz = 11;
        private const byte Set_DAM_Size = 12;
        private const byte SRAM_MSB_Dis = 13;
        private const byte Set_LCU_DMA_Size = 14;
        private const byte PIC_Action = 15;
        private const byte TMP175_Action = 16;
        private const byte Enable_VCP1_and_VCP2 = 25;
        /// <summary>
        /// Query codes start at 0x80, with the high bit set, and run to 140 (0x8C); the decimal 130
        /// is 0x82. CRC_Get and Get_Data_of_UART_1_0 are both 0x87, so a branch on this byte cannot
        /// tell them apart, and no constant here takes 0x85.
        /// </summary>
        private const byte Get_Update_LCU_Result = 0x80;
        private const byte Check_SPI_PP_Result = 0x81;
        private const byte Get_I2C_Byte = 130;
        private const byte Check_SPI_PP_Done = 0x83;
        private const byte Get_Status_of_System_FPGA = 0x84;
        private const byte Get_SYS_YesKey_Status = 0x86;
        private const byte CRC_Get = 0x87;
        private const byte Get_Data_of_UART_1_0 = 0x87;
        private const byte Get_Data_of_UART_3_2 = 0x88;
        private const byte Get_Data_of_UART_5_4 = 0x89;
        private const byte Get_Data_of_UART_7_6 = 0x8A;
        private const byte Get_Data_of_TMP175 = 0x8B;
        private const byte Get_Data_of_UART_8 = 140;
        /// <summary>
        /// ID and version queries sit at the top of the byte range, 0xFF and 0xFE, the same numbers
        /// as Command_FFh and Command_System.
        /// </summary>
        private const byte GetSystemFPGA_ID = 0xFF;
        private const byte GetSystemFPGA_Version = 0xFE;
        /// <summary>
        /// Setting codes from 3 up to 0x20. Set_ADC_CH_0 is written as 20, which is 0x14, so ADC
        /// channels 0 to 3 are 0x14 to 0x17. Set_ADC_CH_3 and Set_24_VPP1 share 0x17, while
        /// Compare_ADC (0x10) is declared after Set_VOP (0x11).
        /// </summary>
        private const byte Set_DUT_Max = 3;
        private const byte Set_Ground = 5;
        private const byte Set_ADC_Limit = 6;
        private const byte Control_LED = 7;
        private const byte Set_VCP1 = 8;
        private const byte Set_TVIO = 9;
        private const byte Set_VHH1 = 10;
        private const byte Set_VPP = 11;
        private const byte Set_FVIO = 12;
        private const byte Set_VCP2 = 13;
        private const byte Set_VHH2 = 14;
        private const byte Set_VIO = 15;
        private const byte Set_VOP = 0x11;
        private const byte Set_GNDC = 0x12;
        private const byte Set_24_VPP1 = 0x17;
        private const byte Set_20_VPP2 = 0x13;
        private const byte Compare_ADC = 0x10;
        private const byte Set_ADC_CH_0 = 20;
        private const byte Set_ADC_CH_1 = 0x15;
        private const byte Set_ADC_CH_2 = 0x16;
        private const byte Set_ADC_CH_3 = 0x17;
        private const byte Set_SYS_LED = 0x18;
        private const byte Set_ADG1414 = 0x19;
        private const byte Control_3_3V = 0x1A;
        private const byte Set_0838_0_CH = 0x1B;
        private const byte Set_0838_1_CH = 0x1C;
        private const byte Set_0838_2_CH = 0x1D;
        /// <summary>
        /// Set_VCCS is written in decimal as 30, which is 0x1E, just below Set_VHHS at 0x1F.
        /// </summary>
        private const byte Set_VCCS = 30;
        private const byte Set_VHHS = 0x1F;
        private const byte Set_VPPS = 0x20;
        /// <summary>
        /// SRAM_To_FIFO at 0x7F is the last action value below 0x80. The query codes after it start
        /// at 0x81, and Get_0838_All_Value and Get_ADC_CH23_Value share 0x85.
        /// </summary>
        private const byte SRAM_To_FIFO = 0x7F;
        private const byte Check_Buffer = 0x81;
        private const byte Check_RAM = 130;
        private const byte Get_ADC_Result = 0x83;
        private const byte Get_ADC_CH01_Value = 0x84;
        private const byte Get_0838_All_Value = 0x85;
        private const byte Get_ADC_CH23_Value = 0x85;
        private const byte Get_ADC_CH45_Value = 0x86;
        private const byte Get_ADC_CH67_Value = 0x87;
        private const byte Check_LCU_Busy = 0x88;
        /// <summary>
        /// The readback codes from 0xF4 to 0xFC form an unbroken run of nine values.
        /// </summary>
        private const byte Get_TOP_LED_Status = 0xF4;
        private const byte Get_VCP1_Odd_Channel_Value = 0xF5;
        private const byte Get_VCP1_Even_Channel_Value = 0xF6;
        private const byte Get_VCP2_Odd_Channel_Value = 0xF7;
        private const byte Get_VCP2_Even_Channel_Value = 0xF8;
        private const byte Get_VPP1_Value = 0xF9;
        private const byte Get_VPP2_Value = 250;
        private const byte Get_VIO_Value = 0xFB;
        private const byte Get_VOP_Value = 0xFC;
        /// <summary>
        /// DAC_REF_On (8) and DAC_Set_Voltage (3) reuse numbers that other groups also use, such as
        /// Set_VCP1 (8) and Set_DUT_Max (3).
        /// </summary>
        private const byte DAC_REF_On = 8;
        private const byte DAC_Set_Voltage = 3;
        /// <summary>
        /// Eight-bit codes near 51 per volt, since 255 / 5 = 51: 1V is 0x33 = 51, 2V is 0x66 = 102,
        /// 4V is 0xCD = 205 and 5V is 0xFF = 255. Every value fits a byte even though the type is
        /// ushort.
        /// </summary>
        private const ushort Voltage_0V = 0;
        private const ushort Voltage_1V = 0x33;
        private const ushort Voltage_1V5 = 0x4D;
        private const ushort Voltage_2V = 0x66;
        private const ushort Voltage_3V = 0x9A;
        private const ushort Voltage_3V3 = 0xA9;
        private const ushort Voltage_4V = 0xCD;
        private const ushort Voltage_5V = 0xFF;
        /// <summary>
        /// Codes of about 2686 per volt from 1V to 5V: 0xA7E = 2686, 0x14FB = 5371 and 0x3476 =
        /// 13430 (5 × 2686). VCP_6V is 0x3FFF = 16383, the largest 14-bit value, rather than 6 ×
        /// 2686 = 16116.
        /// </summary>
        private const ushort VCP_0V = 0;
        private const ushort VCP_1V = 0xA7E;
        private const ushort VCP_2V = 0x14FB;
        private const ushort VCP_3V = 0x1F79;
        private const ushort VCP_3V3 = 0x229F;
        private const ushort VCP_4V = 0x29F7;
        private const ushort VCP_5V = 0x3476;
        private const ushort VCP_6V = 0x3FFF;
        /// <summary>
        /// About 1251 counts per volt: 3.3 × 1251 ≈ 4129 = 0x1021, and 12 × 1251 ≈ 15016 = 0x3AA8.
        /// </summary>
        private const ushort VPP_3_3V = 0x1021;
        private const ushort VPP_12V = 0x3AA8;
        /// <summary>
        /// The polarity is inverted: true stands for low and false for high, so a flag passed as
        /// true selects the low level.
        /// </summary>
        private const bool Voltage_low = true;
        private const bool Voltage_high = false;
        /// <summary>
        /// Sub-code numbers of this group overlap inside the group. EnableSVCC1 and Set_HZ3 are
        /// both 8, EnableSVCC2 and Set_HZ4 are both 9, Set_TTL3 and Set_TTLp17 are both 13, and
        /// Set_TTL4 and Set_FVDIR are both 14.
        /// </summary>
        private const byte Set_Select_Mode = 2;
        private const byte Set_Select_DUT = 3;
        private const byte EnableSVHH1 = 4;
        private const byte EnableSVHH2 = 5;
        private const byte Set_HZ1 = 6;
        private const byte Set_HZ2 = 7;
        private const byte Set_HZ3 = 8;
        private const byte Set_HZ4 = 9;
        private const byte EnableSVCC1 = 8;
        private const byte EnableSVCC2 = 9;
        private const byte DoCommand = 10;
        private const byte Set_TTL1 = 11;
        private const byte Set_TTL2 = 12;
        private const byte Set_TTL3 = 13;
        private const byte Set_TTLp17 = 13;
        private const byte Set_TTL4 = 14;
        private const byte Set_FVDIR = 14;
        /// <summary>
        /// Set_FVO at 0x13 and Enable_GNDA at 0x18 sit apart from the Enable block, which runs
        /// 0x20, 0x23, 0x25, 0x27 and 40 (0x28).
        /// </summary>
        private const byte Set_FVO = 0x13;
        private const byte Enable_GNDA = 0x18;
        private const byte EnableFVCC1 = 0x20;
        private const byte EnableFVHH1 = 0x23;
        private const byte EnableFVHH2 = 0x25;
        private const byte EnableFVPP1 = 0x27;
        private const byte EnableFVPP2 = 40;
        /// <summary>
        /// nReset_NiosII through Set_Bus_Transceiver_nOE take 15 to 0x12, directly after the value
        /// 14 above.
        /// </summary>
        private const byte nReset_NiosII = 15;
        private const byte Initial_NiosII = 0x10;
        private const byte Set_Bus_Transceiver_Dir = 0x11;
        private const byte Set_Bus_Transceiver_nOE = 0x12;
        /// <summary>
        /// Set_register is 1 and the three Set_total_CNT slots are 0, 1 and 2, so Set_total_CNT_Mid
        /// has the same value as Set_register.
        /// </summary>
        private const byte Set_register = 1;
        private const byte Set_total_CNT_LO = 0;
        private const byte Set_total_CNT_Mid = 1;
        private const byte Set_total_CNT_Hi = 2;
        private const byte Set_Bus_Test_Value = 0x3F;
        /// <summary>
        /// Word selectors typed as ushort rather than byte, numbered 1 to 3.
        /// </summary>
        private const ushort nSet_Code_Low_Word = 1;
        private const ushort nSet_Code_High_Word = 2;
        private const ushort nSet_Code_Address = 3;
        /// <summary>
        /// Get codes run from 1 to 14 without gaps. Get_Bus_Test_Value equals Set_Bus_Test_Value
        /// (0x3F), so one number names both the write and the read of the test value.
        /// </summary>
        private const byte Get_Register = 1;
        private const byte Get_LCU_Result = 2;
        private const byte Get_Port1 = 3;
        private const byte Get_Port2 = 4;
        private const byte Get_Port3 = 5;
        private const byte Get_Port4 = 6;
        private const byte Get_LCU_ID = 7;
        private const byte Get_LCU_Version = 8;
        private const byte Get_FVIO = 9;
        private const byte Get_Port5 = 10;
        private const byte Get_Port6 = 11;
        private const byte Get_FVI = 12;
        private const byte Get_PINID = 13;
        private const byte Get_F50M = 14;
        private const byte Get_Bus_Test_Value = 0x3F;
        /// <summary>
        /// Control codes of this group pair Hi and Lo on adjacent values. SPI_nWP_Hi and Lo share 2
        /// and 3 with Set_FPGA_MSEL1_Hi and Lo, and Set_FPGA_nCONFIG_Lo is written as 20, which is
        /// 0x14 and directly follows 0x13.
        /// </summary>
        private const byte FX3_Rst_SYS = 1;
        private const byte SPI_nWP_Hi = 2;
        private const byte SPI_nWP_Lo = 3;
        private const byte Set_FPGA_MSEL1_Hi = 2;
        private const byte Set_FPGA_MSEL1_Lo = 3;
        private const byte Reload_System_FPGA = 4;
        private const byte Set_FPGA_nCE_Hi = 5;
        private const byte Set_FPGA_nCE_Lo = 6;
        private const byte Set_Buzzer_ON = 7;
        private const byte Set_Buzzer_OFF = 8;
        private const byte Set_SPI_SEL_Hi = 9;
        private const byte Set_SPI_SEL_Lo = 10;
        private const byte Set_FPGA_nRESET_Hi = 0x11;
        private const byte Set_FPGA_nRESET_Lo = 0x12;
        private const byte Set_FPGA_nCONFIG_Hi = 0x13;
        private const byte Set_FPGA_nCONFIG_Lo = 20;
        private const byte Reset_RDC = 0x17;
        /// <summary>
        /// Queries of this group take 0x80 to 0x84, with the version at 0xFE.
        /// Wait_Lcu_Buffer_Ram_Ready (0x83) and Get_nSTATUS (0x84) share their values with
        /// Get_ADC_Result and Get_ADC_CH01_Value.
        /// </summary>
        private const byte Get_Site_Number = 0x80;
        private const byte Get_Conf_Done = 0x81;
        private const byte Get_YesKey_Status = 130;
        private const byte Wait_Lcu_Buffer_Ram_Ready = 0x83;
        private const byte Get_nSTATUS = 0x84;
        private const byte Get_FX3_Version = 0xFE;
        /// <summary>
        /// SRAMToFIFOAuto equals SRAM_To_FIFO (0x7F), CheckStatusOfBulkWriteBuffer equals
        /// Check_Buffer (0x81) and CheckStatusOfBulkReadBuffer equals Check_RAM (130, which is
        /// 0x82).
        /// </summary>
        private const byte SizeOfBulkRead = 14;
        private const byte SRAMToFIFOAuto = 0x7f;
        private const byte CheckStatusOfBulkWriteBuffer = 0x81;
        private const byte CheckStatusOfBulkReadBuffer = 130;
        /// <summary>
        /// Opcode values that match the widely used serial NOR flash command set, where read ID,
        /// read, chip erase, write enable, write status, write disable, read status and page
        /// program each have one byte.
        /// </summary>
        private const byte SPI_ID = 0x9f;
        private const byte SPI_CMD_ID = 0x90;
        private const byte SPI_CMD_Read_Data = 3;
        private const byte SPI_CMD_Chip_Erase = 0x60;
        private const byte SPI_CMD_WREN = 6;
        private const byte SPI_CMD_WRSR = 1;
        private const byte SPI_CMD_WRDI = 4;
        private const byte SPI_CMD_RDSR = 5;
        private const byte SPI_CMD_Page_Program = 2;
        private const byte SPI_Protect_All = 190;
        private const byte SPI_Unprotect = 2;
        /// <summary>
        /// Active-low numbering: ON is 0 and OFF is 1 for both LEDs and relays, so writing 1
        /// switches the item off.
        /// </summary>
        private const byte LED_ON = 0;
        private const byte LED_OFF = 1;
        private const byte Relay_ON = 0;
        private const byte Relay_OFF = 1;
        /// <summary>
        /// Relay codes run from 0x31 to 0x37 without gaps, and Relay_VCP1 is written as 50, which
        /// is 0x32. Relay_24_VPP1 (0x24) and Relay_20_VPP2 (0x20) fall outside that run.
        /// </summary>
        private const byte Relay_SW_VCC = 0x31;
        private const byte Relay_VCP1 = 50;
        private const byte Relay_VCP2 = 0x33;
        private const byte Relay_SW_VHH = 0x34;
        private const byte Relay_VHH1 = 0x35;
        private const byte Relay_VHH2 = 0x36;
        private const byte Relay_FVIO = 0x37;
        private const byte Relay_24_VPP1 = 0x24;
        private const byte Relay_20_VPP2 = 0x20;
        private const byte Sx17 = 0xb6;
        /// <summary>
        /// Codes 2 to 10 follow in declaration order with no gaps, and nothing here uses 0 or 1.
        /// </summary>
        private const byte MVPP2 = 2;
        private const byte MVCC1 = 3;
        private const byte MVCC2 = 4;
        private const byte MTVIO = 5;
        private const byte MVPP1 = 6;
        private const byte MFVIO = 7;
        private const byte MVHH1 = 8;
        private const byte MSGND = 9;
        private const byte MVHH2 = 10;
        /// <summary>
        /// Result codes are int, with Pass at 0 and Fail at 0xFF. transfer_fail and
        /// transfer_out_fail are both 1, and transfer_in_fail and L_LCU_Fail are both 2, so a
        /// result of 2 on its own does not say which failure occurred.
        /// </summary>
        private const int Pass = 0;
        private const int Fail = 0xff;
        private const int transfer_fail = 1;
        private const int transfer_out_fail = 1;
        private const int transfer_in_fail = 2;
        private const int L_LCU_Fail = 2;
        private const int R_LCU_Fail = 3;
        private const int LCU_All_Fail = 4;
        /// <summary>
        /// These follow the I2C read/write bit convention: 0 for a write and 1 for a read.
        /// </summary>
        private const byte I2C_Write = 0;
        private const byte I2C_Read = 1;
        /// <summary>
        /// Each flag is a different single bit (8, 4, 2, 1), so no two of them overlap inside one
        /// byte.
        /// </summary>
        private const byte TMP_I2C_Start = 8;
        private const byte TMP_I2C_Read = 4;
        private const byte TMP_I2C_Write = 2;
        private const byte TMP_I2C_Stop = 1;
        /// <summary>
        /// Register pointer values 0 to 3 for TMP175.
        /// </summary>
        private const byte TMP175_Temp_Reg = 0;
        private const byte TMP175_Conf_Reg = 1;
        private const byte TMP175_Tlow_Reg = 2;
        private const byte TMP175_Thigh_Reg = 3;
        /// <summary>
        /// The read address is the write address with bit 0 set, as I2C requires: 0x90 | 1 = 0x91,
        /// and both share the 7-bit address 0x48.
        /// </summary>
        private const byte TMP175_W_Addr = 0x90;
        private const byte TMP175_R_Addr = 0x91;
        private const int TMP175_Conf = 0x60;
        /// <summary>
        /// Both limits are 16 times the degree figure in their names: 20 × 16 = 320 and 50 × 16 =
        /// 800.
        /// </summary>
        private const int TMP175_20C = 320;
        private const int TMP175_50C = 800;
        /// <summary>
        /// Control fields hold null until they are assigned, and touching any of them before that
        /// throws NullReferenceException. Declaration order has no effect on screen layout or tab
        /// order.
        /// </summary>
        private TabControl tabControl1;
        private TabPage tabPage1;
        private Button QC_btn;
        private TabPage tabPage2;
        private TabPage tabPage3;
        private GroupBox groupBox1;
        /// <summary>
        /// Windows Forms unchecks the other RadioButtons that share the same parent when one is
        /// checked. Each four-button site set (Site1 to Site4, with the s and t variants further
        /// down) therefore needs its own container to keep a separate choice.
        /// </summary>
        private RadioButton Site4_rbtn;
        private RadioButton Site3_rbtn;
        private RadioButton Site2_rbtn;
        private RadioButton Site1_rbtn;
        private GroupBox groupBox2;
        private RadioButton Site4s_rbtn;
        private RadioButton Site3s_rbtn;
        private RadioButton Site2s_rbtn;
        private RadioButton Site1s_rbtn;
        private GroupBox groupBox3;
        private Button Yes_Key_State;
        private Button READ_AS_CONF_DONE;
        private Button Read_SiteNo;
        private Button FPGA_nCE_Lo;
        private Button FPGA_nCE_Hi;
        private Button Tri_nConfig;
        private Button nWP_Lo;
        private Button nWP_Hi;
        private Button RST_SYS;
        private GroupBox groupBox19;
        private Button FX3toSYS_btn;
        private TextBox I2C_Data_box;
        private Label label2;
        private TextBox Sub_CMD_box;
        private Label label1;
        private GroupBox groupBox18;
        private Button SPI_Browse_Button;
        private Button PGM_btn;
        private TextBox SPIPath_TextBox;
        private Button Vry_btn;
        private Button Read_btn;
        private Button Blank_btn;
        private Button Erase_btn;
        private RadioButton FX3_SPI;
        private RadioButton SYS_SPI;
        private Button R_ID_btn;
        /// <summary>
        /// Fully qualified because System.Threading and System.Timers are also imported, and each
        /// declares its own Timer, so a bare Timer would be ambiguous. A field named Timer also
        /// hides the type name inside this class.
        /// </summary>
        private System.Windows.Forms.Timer Timer;
        /// <summary>
        /// Four list boxes and four lblTimer labels, the same count as each site radio set.
        /// </summary>
        private ListBox listBox4;
        private ListBox listBox3;
        private ListBox listBox2;
        private ListBox listBox1;
        private Label lblTimer4;
        private Label lblTimer3;
        private Label lblTimer2;
        private Label lblTimer1;
        private Button convert_btn;
        private GroupBox groupBox20;
        private Label FX3Version_label;
        private GroupBox groupBox4;
        private Label SysVersion_Label;
        private Label SysID_Label;
        private TabControl tabControl2;
        private TabPage tabPage4;
        private Button RedS_Button;
        private Button RedAllOnOff_Button;
        /// <summary>
        /// Sixteen red check boxes here, with sixteen green ones and six SYS_LED boxes following.
        /// Their declaration order is not numeric order.
        /// </summary>
        private CheckBox Red_CheckBox16;
        private CheckBox Red_CheckBox15;
        private CheckBox Red_CheckBox14;
        private CheckBox Red_CheckBox13;
        private CheckBox Red_CheckBox12;
        private CheckBox Red_CheckBox11;
        private CheckBox Red_CheckBox10;
        private CheckBox Red_CheckBox9;
        private CheckBox Red_CheckBox8;
        private CheckBox Red_CheckBox7;
        private CheckBox Red_CheckBox6;
        private CheckBox Red_CheckBox5;
        private CheckBox Red_CheckBox4;
        private CheckBox Red_CheckBox3;
        private CheckBox Red_CheckBox2;
        private CheckBox Red_CheckBox1;
        private TabPage tabPage5;
        private Button GreenS_Button;
        private Button GreenAllOnOff_Button;
        private CheckBox Green_CheckBox16;
        private CheckBox Green_CheckBox1;
        private CheckBox Green_CheckBox15;
        private CheckBox Green_CheckBox2;
        private CheckBox Green_CheckBox14;
        private CheckBox Green_CheckBox3;
        private CheckBox Green_CheckBox13;
        private CheckBox Green_CheckBox4;
        private CheckBox Green_CheckBox12;
        private CheckBox Green_CheckBox5;
        private CheckBox Green_CheckBox11;
        private CheckBox Green_CheckBox6;
        private CheckBox Green_CheckBox10;
        private CheckBox Green_CheckBox7;
        private CheckBox Green_CheckBox9;
        private CheckBox Green_CheckBox8;
        private TabPage tabPage6;
        private Button SYS_LED_btn;
        private CheckBox SYS_LED_B_E;
        private CheckBox SYS_LED_B_F;
        private CheckBox SYS_LED_G_E;
        private CheckBox SYS_LED_G_F;
        private CheckBox SYS_LED_R_E;
        private CheckBox SYS_LED_R_F;
        private Label label7;
        private Label label6;
        private Label label5;
        private GroupBox groupBox8;
        private Button VOPSet_Button;
        private TextBox VOPVoltage_TextBox;
        private GroupBox groupBox5;
        private Button DAC_ClearAll_Button;
        private Button DAC_REF_On_Button;
        private GroupBox groupBox6;
        private RadioButton GroundDisable_RadioButton;
        private RadioButton GroundEnable_RadioButton;
        private GroupBox groupBox15;
        private Label label18;
        private Label label55;
        private Label label56;
        private Label label57;
        private Label label58;
        private Label label59;
        private Label label60;
        private Label label61;
        /// <summary>
        /// The 32 ADC_Voltage_Label fields are declared in blocks of eight counting down (32 to 25,
        /// 24 to 17, 16 to 9, 8 to 1). The numbers in their names, not their field order, tell them
        /// apart.
        /// </summary>
        private Label ADC_Voltage_Label32;
        private Label ADC_Voltage_Label31;
        private Label ADC_Voltage_Label30;
        private Label ADC_Voltage_Label29;
        private Label ADC_Voltage_Label28;
        private Label ADC_Voltage_Label27;
        private Label ADC_Voltage_Label26;
        private Label ADC_Voltage_Label25;
        private Label label39;
        private Label label40;
        private Label label41;
        private Label label42;
        private Label label43;
        private Label label44;
        private Label label45;
        private Label label46;
        private Label ADC_Voltage_Label24;
        private Label ADC_Voltage_Label23;
        private Label ADC_Voltage_Label22;
        private Label ADC_Voltage_Label21;
        private Label ADC_Voltage_Label20;
        private Label ADC_Voltage_Label19;
        private Label ADC_Voltage_Label18;
        private Label ADC_Voltage_Label17;
        private Label label23;
        private Label label24;
        private Label label25;
        private Label label26;
        private Label label27;
        private Label label28;
        private Label label29;
        private Label label30;
        private Label ADC_Voltage_Label16;
        private Label ADC_Voltage_Label15;
        private Label ADC_Voltage_Label14;
        private Label ADC_Voltage_Label13;
        private Label ADC_Voltage_Label12;
        private Label ADC_Voltage_Label11;
        private Label ADC_Voltage_Label10;
        private Label ADC_Voltage_Label9;
        private Label label3;
        private Label label4;
        private Label label12;
        private Label label13;
        private Label label14;
        private Label label15;
        private Label label16;
        private Label label17;
        private Label ADC_CH8_Label;
        private Label ADC_CH7_Label;
        private Label ADC_CH6_Label;
        private Label ADC_CH5_Label;
        private Label ADC_CH4_Label;
        private Label ADC_CH3_Label;
        private Label ADC_CH2_Label;
        private Label ADC_CH1_Label;
        private Button ADC_Limit_Button;
        private Label ADC_Voltage_Label8;
        private Label ADC_Voltage_Label7;
        private Label ADC_Voltage_Label6;
        private Label ADC_Voltage_Label5;
        private Label ADC_Voltage_Label4;
        private Label ADC_Voltage_Label3;
        private Label ADC_Voltage_Label2;
        private Label ADC_Voltage_Label1;
        private Label label19;
        private TextBox ADC_HighLimit_TextBox;
        private Label label20;
        private Button ADC_Get_Button;
        private TextBox ADC_LowLimit_TextBox;
        private GroupBox groupBox7;
        private Button VIOSet_Button;
        private TextBox VIOVoltage_TextBox;
        private GroupBox groupBox10;
        private Button VCP2Set_E_btn;
        private TextBox TVIOVoltage_TextBox;
        private GroupBox groupBox9;
        private Button VCP2Set_btn;
        private Button VCP1Set_btn;
        private TextBox VCP1Voltage_TextBox;
        private GroupBox groupBox14;
        private Button VPP2Set_btn;
        private Button VPP1Set_btn;
        private TextBox VPPVoltage_TextBox;
        private TabControl tabControl3;
        private TabPage tabPage8;
        private Button VCP_EN_btn;
        private Button VCP_ALL_btn;
        private Label label10;
        private Label label9;
        /// <summary>
        /// Eight check boxes each for VCP1 and VCP2. The VPP1, VPP2 and FVIO sets below follow the
        /// same pattern of eight.
        /// </summary>
        private CheckBox VCP2_8_checkBox;
        private CheckBox VCP2_7_checkBox;
        private CheckBox VCP2_6_checkBox;
        private CheckBox VCP2_5_checkBox;
        private CheckBox VCP2_4_checkBox;
        private CheckBox VCP2_3_checkBox;
        private CheckBox VCP2_2_checkBox;
        private CheckBox VCP2_1_checkBox;
        private CheckBox VCP1_8_checkBox;
        private CheckBox VCP1_7_checkBox;
        private CheckBox VCP1_6_checkBox;
        private CheckBox VCP1_5_checkBox;
        private CheckBox VCP1_4_checkBox;
        private CheckBox VCP1_3_checkBox;
        private CheckBox VCP1_2_checkBox;
        private CheckBox VCP1_1_checkBox;
        private TabPage tabPage9;
        private TabPage tabPage10;
        private GroupBox groupBox13;
        private Button YesKey_btn;
        private GroupBox groupBox12;
        private ComboBox SRAM_Loop_ComboBox;
        private Label label11;
        private Button Sram_test;
        private GroupBox groupBox21;
        private Button I2C_test;
        private Button Clr;
        private Button I2C_WriteAll_Button;
        private Button I2C_ReadAll_Button;
        private Button I2C_Read_Button;
        private Button I2C_Write_Button;
        private TextBox I2C_Data_TextBox;
        private Label label22;
        private TextBox I2C_Addr_TextBox;
        private Label label21;
        private RadioButton EN_D_rtn;
        private RadioButton EN_A_rtn;
        private GroupBox groupBox16;
        private RadioButton R_LCU;
        private RadioButton L_LCU;
        private RadioButton Both_LCU;
        private Label label31;
        private Label AppID_Vetsion_Label;
        private Button AppID_Button;
        private Button AppVersion_Button;
        private Button AppLoad_Button;
        private Button AppBrowse_Button;
        private TextBox AppPath_TextBox;
        private GroupBox groupBox17;
        private Label label35;
        private Label label34;
        private RadioButton AppRight_RadioButton;
        private RadioButton AppLeft_RadioButton;
        private Label label32;
        private ComboBox Read_ComboBox;
        private Label label33;
        private ComboBox Verify_ComboBox;
        private Button Test_DMA_W;
        private Button Read_LCU;
        private Button Test_DMA_R;
        private Button Verify_LCU2;
        private Button VPP1_ALL_btn;
        private Button VPP1_EN_btn;
        private CheckBox VPP1_8_checkBox;
        private CheckBox VPP1_7_checkBox;
        private CheckBox VPP1_6_checkBox;
        private CheckBox VPP1_5_checkBox;
        private CheckBox VPP1_4_checkBox;
        private CheckBox VPP1_3_checkBox;
        private CheckBox VPP1_2_checkBox;
        private CheckBox VPP1_1_checkBox;
        private Button VPP2_ALL_btn;
        private Button VPP2_EN_btn;
        private CheckBox VPP2_8_checkBox;
        private CheckBox VPP2_7_checkBox;
        private CheckBox VPP2_6_checkBox;
        private CheckBox VPP2_5_checkBox;
        private CheckBox VPP2_4_checkBox;
        private CheckBox VPP2_3_checkBox;
        private CheckBox VPP2_2_checkBox;
        private CheckBox VPP2_1_checkBox;
        private Button neon_btn;
        private Button Unprotect_btn;
        private Button Protect_btn;
        private Button SPI_Browse_btn;
        private TextBox SPIPath_TB;
        private Button Updata_SYS_btn;
        private Button Updata_FX3_btn;
        private CheckBox SiteNO_btn;
        /// <summary>
        /// A second Windows Forms timer, qualified for the same reason as the first, so it ticks on
        /// the UI thread like the first one.
        /// </summary>
        private System.Windows.Forms.Timer Timer_SitNO;
        private Button QC_LED_btn;
        private Button Update_btn;
        private Button Buzzer_OFF_btn;
        private Button Buzzer_ON_btn;
        private GroupBox groupBox11;
        private Button Get_Tmp175_btn;
        private Button Init_Tmp175_btn;
        private Button Buzzer_test_btn;
        private Button Bus_Test_btn;
        private Button HD_LED_btn;
        private TabPage tabPage7;
        private Button FVIO_ALL_btn;
        private Button FVIO_EN_btn;
        private CheckBox FVIO_8_CB;
        private CheckBox FVIO_7_CB;
        private CheckBox FVIO_6_CB;
        private CheckBox FVIO_5_CB;
        private CheckBox FVIO_4_CB;
        private CheckBox FVIO_3_CB;
        private CheckBox FVIO_2_CB;
        private CheckBox FVIO_1_CB;
        private GroupBox groupBox22;
        private Button HD_3V3_EN_btn;
        private Button FVIO_SW_btn;
        private GroupBox groupBox23;
        private Button UART_Get_btn;
        private Button UART_Send_btn;
        private TextBox UART_Select_TB;
        private TextBox UART_CMD_TB;
        private Label label36;
        private Label label8;
        private Label UART_Dut8_LB;
        private Label UART_Dut7_LB;
        private Label UART_Dut6_LB;
        private Label UART_Dut5_LB;
        private Label UART_Dut4_LB;
        private Label UART_Dut3_LB;
        private Label UART_Dut2_LB;
        private Label UART_Dut1_LB;
        private Button Send_Cycle_btn;
        private TabPage tabPage12;
        private GroupBox groupBox24;
        private Button Nios_DMA_W_btn;
        /// <summary>
        /// Status strip items, written as ToolStripStatusLabel instances rather than ordinary
        /// Labels.
        /// </summary>
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel Msg;
        private ToolStripStatusLabel InformationLabel;
        private ToolStripStatusLabel TimeLabel;
        private ToolStripStatusLabel ProgressLabel;
        private Button Nios_DMA_R_btn;
        private Button Nios_DMA_Random_btn;
        private TabPage tabPage13;
        private Button Clear_rtb_btn;
        private RichTextBox show_lcu_rtb;
        private Button Get_nios_reg_btn;
        private Button CMP_nios_reg_btn;
        private GroupBox groupBox28;
        private CheckBox Polling_FX3_CB;
        private Button Mark_A_btn;
        private GroupBox groupBox29;
        /// <summary>
        /// Sixteen register boxes, Reg0_tb to Reg15_tb, are declared out of order, and Reg_Addr_tb
        /// with Reg_Data_tb form a separate address and data pair.
        /// </summary>
        private TextBox Reg0_tb;
        private Label label37;
        private Button Set_Reg_btn;
        private Label label53;
        private Label label54;
        private Label label62;
        private Label label63;
        private Label label64;
        private Label label65;
        private Label label66;
        private TextBox Reg15_tb;
        private TextBox Reg14_tb;
        private TextBox Reg13_tb;
        private TextBox Reg12_tb;
        private TextBox Reg11_tb;
        private TextBox Reg10_tb;
        private TextBox Reg9_tb;
        private TextBox Reg8_tb;
        private Label label67;
        private Label label52;
        private Label label51;
        private Label label50;
        private Label label49;
        private Label label47;
        private Label label48;
        private Label label38;
        private TextBox Reg7_tb;
        private TextBox Reg6_tb;
        private TextBox Reg5_tb;
        private TextBox Reg4_tb;
        private TextBox Reg3_tb;
        private TextBox Reg2_tb;
        private TextBox Reg1_tb;
        private Button Set_Random_btn;
        private Label label69;
        private TextBox Reg_Data_tb;
        private TextBox Reg_Addr_tb;
        private Label label68;
        private GroupBox groupBox30;
        private GroupBox groupBox32;
        private GroupBox groupBox31;
        private RadioButton R_LCU_rbtn;
        private RadioButton B_LCU_rbtn;
        private RadioButton L_LCU_rbtn;
        private Button Do_CMD_btn;
        private TextBox SCMD_tb;
        private Label label71;
        private TextBox CMD_tb;
        private Label label70;
        /// <summary>
        /// Three DUT maximum choices (4, 8, 16) in one radio set, so only one can be checked at a
        /// time when they share a parent.
        /// </summary>
        private RadioButton Dut_max16_rbtn;
        private RadioButton Dut_max8_rbtn;
        private RadioButton Dut_max4_rbtn;
        private TextBox Socket_tb;
        private Label label72;
        private Button RST_Init_LCU_btn;
        private TextBox timeout_tb;
        private Label label73;
        private GroupBox groupBox33;
        private GroupBox groupBox36;
        private RadioButton DIT_r_rbtn;
        private RadioButton DIT_f_rbtn;
        private GroupBox groupBox35;
        private RadioButton MC_F_rbtn;
        private RadioButton MC_M_rbtn;
        private GroupBox groupBox34;
        private RadioButton DFM_e_rbtn;
        private RadioButton DFM_i_rbtn;
        private TextBox Data_Delay_tb;
        private Label label75;
        private TextBox CLK_Count_tb;
        private Label label74;
        private TextBox CMP_Mask_Bit_tb;
        private Label lebe;
        private GroupBox groupBox43;
        private Label label87;
        private TextBox Pulse2_tb;
        private Label label86;
        private TextBox Pulse1_tb;
        private Label label85;
        private TextBox Delay_CNT_tb;
        private GroupBox groupBox42;
        private TextBox Strobe6_tb;
        private TextBox Strobe7_tb;
        private Label label81;
        private Label label82;
        private TextBox Strobe4_tb;
        private TextBox Strobe5_tb;
        private Label label83;
        private Label label84;
        private TextBox Strobe2_tb;
        private TextBox Strobe3_tb;
        private Label label77;
        private Label label78;
        private TextBox Strobe0_tb;
        private TextBox Strobe1_tb;
        private Label label80;
        private Label label79;
        private GroupBox groupBox41;
        private RadioButton CI_1_rbtn;
        private RadioButton CI_0_rbtn;
        private GroupBox groupBox40;
        private RadioButton DI_1_rbtn;
        private RadioButton DI_0_rbtn;
        private Label label76;
        private GroupBox groupBox39;
        private RadioButton DOF_L_rbtn;
        private RadioButton DOF_MD_rbtn;
        private RadioButton DOF_MW_rbtn;
        private RadioButton DOF_MB_rbtn;
        private RadioButton DOF_MN_rbtn;
        private GroupBox groupBox38;
        private RadioButton DIF_M_rbtn;
        private RadioButton DIF_LD_rbtn;
        private RadioButton DIF_LW_rbtn;
        private RadioButton DIF_LB_rbtn;
        private RadioButton DIF_LN_rbtn;
        private GroupBox groupBox37;
        private RadioButton DOT_r_rbtn;
        private RadioButton DOT_f_rbtn;
        private Button Sync_Serial_btn;
        private GroupBox groupBox44;
        private RadioButton TI_1_rbtn;
        private RadioButton TI_0_rbtn;
        private TextBox TMS_Data_tb;
        private Button Do_CMD_DMAW_btn;
        private TabPage tabPage11;
        /// <summary>
        /// The labelUHD1 to labelUHD8 fields are declared in the order 5, 4, 3, 2, 1, 8, 7, 6.
        /// </summary>
        private Label labelUHD5;
        private Label labelUHD4;
        private Label labelUHD3;
        private Label labelUHD2;
        private Label labelUHD1;
        private Label labelUHD8;
        private Label labelUHD7;
        private Label labelUHD6;
        private Button btn_START;
        /// <summary>
        /// Two sets of eight site radio buttons, numbered 0 to 7 and 00 to 77, each with eight flow
        /// layout panels named the same way.
        /// </summary>
        private RadioButton SiteNo_radioButton7;
        private RadioButton SiteNo_radioButton6;
        private RadioButton SiteNo_radioButton5;
        private RadioButton SiteNo_radioButton4;
        private RadioButton SiteNo_radioButton3;
        private RadioButton SiteNo_radioButton2;
        private RadioButton SiteNo_radioButton1;
        private RadioButton SiteNo_radioButton0;
        private GroupBox groupBox_SiteNo;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private TabPage tabPage14;
        private GroupBox groupBox27;
        private Button USB_Loop2_btn;
        private RadioButton USB_None_rbtn;
        private RadioButton USB_Reset_rbtn;
        private RadioButton USB_Abort_rbtn;
        private Button USB_Loop_FX3_btn;
        private Button USB_Loop_btn;
        private Button Stop_btn;
        private GroupBox groupBox26;
        private RadioButton Site4t_rbtn;
        private RadioButton Site3t_rbtn;
        private RadioButton Site2t_rbtn;
        private RadioButton Site1t_rbtn;
        private GroupBox groupBox25;
        private Button VCP_Loop_btn;
        private Label steplabel1;
        private Button step1button;
        private Button step11button;
        private Button step10button;
        private Button step9button;
        private Button step8button;
        private Button step7button;
        private Button step6button;
        private Button step5button;
        private Button step4button;
        private Button step3button;
        private Button step2button;
        private Label steplabel2;
        private FlowLayoutPanel flowLayoutPanel8;
        private FlowLayoutPanel flowLayoutPanel7;
        private FlowLayoutPanel flowLayoutPanel6;
        private FlowLayoutPanel flowLayoutPanel5;
        private FlowLayoutPanel flowLayoutPanel4;
        private FlowLayoutPanel flowLayoutPanel3;
        private FlowLayoutPanel flowLayoutPanel2;
        private FlowLayoutPanel flowLayoutPanel1;
        private TabPage tabPage15;
        /// <summary>
        /// Group boxes for VPP, VHH and VCC, each pairing one text box with its own set of buttons.
        /// </summary>
        private GroupBox groupBox_VPP;
        private Button button_FVPP2;
        private Button button_FVPP1;
        private TextBox textBox_VPP;
        private GroupBox groupBox_VHH;
        private Button button_SVHH2;
        private Button button_SVHH1;
        private TextBox textBox_VHH;
        private GroupBox groupBox_VCC;
        private Button button_SVCP2;
        private Button button_SVCP1;
        private TextBox textBox_VCC;
        private GroupBox groupBox2_SiteNo;
        private RadioButton SiteNo_radioButton77;
        private RadioButton SiteNo_radioButton33;
        private RadioButton SiteNo_radioButton66;
        private RadioButton SiteNo_radioButton00;
        private RadioButton SiteNo_radioButton55;
        private RadioButton SiteNo_radioButton11;
        private RadioButton SiteNo_radioButton44;
        private RadioButton SiteNo_radioButton22;
        private FlowLayoutPanel flowLayoutPanel88;
        private FlowLayoutPanel flowLayoutPanel77;
        private FlowLayoutPanel flowLayoutPanel66;
        private FlowLayoutPanel flowLayoutPanel55;
        private FlowLayoutPanel flowLayoutPanel44;
        private FlowLayoutPanel flowLayoutPanel33;
        private FlowLayoutPanel flowLayoutPanel22;
        private FlowLayoutPanel flowLayoutPanel11;
        private Label label88;
        private Label label89;
        private Label label90;
        private Label label91;
        private Label label92;
        private Label label93;
        private Label label94;
        private Label label95;
        private Button button_FVHH2;
        private Button button_FVHH1;
        private Button button_FVCP1;
    }
}
