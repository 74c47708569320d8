using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace UHD_700G_TEST_QC
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Index of the selected tab, set by tabControl1_Selected. Page 0 reports through the site
        /// lists (ShowMsg), the other pages through the status strip.
        /// </summary>
        private int page = 0;
        /// <summary>
        /// The units found at start-up, in the order they were configured. A device number is an
        /// index into this list.
        /// </summary>
        private List<USBDevice> Bank = new List<USBDevice>();
        /// <summary>
        /// Per site number (0..7): the unit reporting that site, its index in Bank and the site
        /// number itself. Fail marks a site with no unit.
        /// </summary>
        private USBDevice[] SiteNo = new USBDevice[8];
        private int[] USBFoundNo = new int[8];
        private int[] USBSiteNo = new int[8];
        /// <summary>
        /// Per USB slot: the site number the unit reported, and its board type (3 = ALL-300G2).
        /// </summary>
        private int[] Site_state = new int[8];
        private byte[] type = new byte[8];

        /// <summary>
        /// Board types passed to the rail setters; they match the type code of the unit.
        /// </summary>
        private const byte ALL200G = 2;
        private const byte ALL300G = 3;

        /// <summary>
        /// Command and reply packets are 12 bytes. Passed by ref to XferData, which writes back
        /// the count actually moved.
        /// </summary>
        private int CMD_OUT_SIZE = 12;
        private int CMD_IN_SIZE = 12;
        /// <summary>
        /// Bytes 10 and 11 of a packet (L3, L4) carry the request length.
        /// </summary>
        private const int REQLEN = L3;

        /// <summary>
        /// LCU and buffer states as the unit reports them: 'R' (0x52) ready, 'B' (0x42) busy.
        /// UNDEF_RESULT is neither, for a state not read yet.
        /// </summary>
        private const byte SUCCESS = 0x52;
        private const byte BUSY = 0x42;
        private const byte UNDEF_RESULT = 0x00;

        /// <summary>
        /// FRAM record: info_len bytes of text (check text, date, space padding) and a CRC-16 at
        /// 46/47. The check texts are the board strings written to the SYS and A boards; they are
        /// not part of the sources and stand here as placeholders. CMP_info_len is the length of
        /// the check text compared on reading back.
        /// </summary>
        private const int info_len = 46;
        private const string SYS_FRAM_Check = "<SYS_FRAM_CHECK>";
        private const string A_FRAM_Check = "<A_FRAM_CHECK>";
        private const int CMP_info_len = 14;
        /// <summary>
        /// CRC-16 (polynomial 0x8005, reflected as 0xA001) table for CalculateCRC16.
        /// </summary>
        private static readonly int[] CRC16_Table = {
            0x0000, 0xC0C1, 0xC181, 0x0140, 0xC301, 0x03C0, 0x0280, 0xC241,
            0xC601, 0x06C0, 0x0780, 0xC741, 0x0500, 0xC5C1, 0xC481, 0x0440,
            0xCC01, 0x0CC0, 0x0D80, 0xCD41, 0x0F00, 0xCFC1, 0xCE81, 0x0E40,
            0x0A00, 0xCAC1, 0xCB81, 0x0B40, 0xC901, 0x09C0, 0x0880, 0xC841,
            0xD801, 0x18C0, 0x1980, 0xD941, 0x1B00, 0xDBC1, 0xDA81, 0x1A40,
            0x1E00, 0xDEC1, 0xDF81, 0x1F40, 0xDD01, 0x1DC0, 0x1C80, 0xDC41,
            0x1400, 0xD4C1, 0xD581, 0x1540, 0xD701, 0x17C0, 0x1680, 0xD641,
            0xD201, 0x12C0, 0x1380, 0xD341, 0x1100, 0xD1C1, 0xD081, 0x1040,
            0xF001, 0x30C0, 0x3180, 0xF141, 0x3300, 0xF3C1, 0xF281, 0x3240,
            0x3600, 0xF6C1, 0xF781, 0x3740, 0xF501, 0x35C0, 0x3480, 0xF441,
            0x3C00, 0xFCC1, 0xFD81, 0x3D40, 0xFF01, 0x3FC0, 0x3E80, 0xFE41,
            0xFA01, 0x3AC0, 0x3B80, 0xFB41, 0x3900, 0xF9C1, 0xF881, 0x3840,
            0x2800, 0xE8C1, 0xE981, 0x2940, 0xEB01, 0x2BC0, 0x2A80, 0xEA41,
            0xEE01, 0x2EC0, 0x2F80, 0xEF41, 0x2D00, 0xEDC1, 0xEC81, 0x2C40,
            0xE401, 0x24C0, 0x2580, 0xE541, 0x2700, 0xE7C1, 0xE681, 0x2640,
            0x2200, 0xE2C1, 0xE381, 0x2340, 0xE101, 0x21C0, 0x2080, 0xE041,
            0xA001, 0x60C0, 0x6180, 0xA141, 0x6300, 0xA3C1, 0xA281, 0x6240,
            0x6600, 0xA6C1, 0xA781, 0x6740, 0xA501, 0x65C0, 0x6480, 0xA441,
            0x6C00, 0xACC1, 0xAD81, 0x6D40, 0xAF01, 0x6FC0, 0x6E80, 0xAE41,
            0xAA01, 0x6AC0, 0x6B80, 0xAB41, 0x6900, 0xA9C1, 0xA881, 0x6840,
            0x7800, 0xB8C1, 0xB981, 0x7940, 0xBB01, 0x7BC0, 0x7A80, 0xBA41,
            0xBE01, 0x7EC0, 0x7F80, 0xBF41, 0x7D00, 0xBDC1, 0xBC81, 0x7C40,
            0xB401, 0x74C0, 0x7580, 0xB541, 0x7700, 0xB7C1, 0xB681, 0x7640,
            0x7200, 0xB2C1, 0xB381, 0x7340, 0xB101, 0x71C0, 0x7080, 0xB041,
            0x5000, 0x90C1, 0x9181, 0x5140, 0x9301, 0x53C0, 0x5280, 0x9241,
            0x9601, 0x56C0, 0x5780, 0x9741, 0x5500, 0x95C1, 0x9481, 0x5440,
            0x9C01, 0x5CC0, 0x5D80, 0x9D41, 0x5F00, 0x9FC1, 0x9E81, 0x5E40,
            0x5A00, 0x9AC1, 0x9B81, 0x5B40, 0x9901, 0x59C0, 0x5880, 0x9841,
            0x8801, 0x48C0, 0x4980, 0x8941, 0x4B00, 0x8BC1, 0x8A81, 0x4A40,
            0x4E00, 0x8EC1, 0x8F81, 0x4F40, 0x8D01, 0x4DC0, 0x4C80, 0x8C41,
            0x4400, 0x84C1, 0x8581, 0x4540, 0x8701, 0x47C0, 0x4680, 0x8641,
            0x8201, 0x42C0, 0x4380, 0x8341, 0x4100, 0x81C1, 0x8081, 0x4040
        };

        /// <summary>
        /// Versions of the FX3 and SYS images this tool expects, most significant byte first.
        /// </summary>
        private byte[] SYS_Update_Ver = { 0x00, 0x04, 0x01, 0x18 };
        private byte[] FX3_Update_Ver = { 0x00, 0x21, 0x11, 0x18 };
        private bool[] SYS_Update_flag = new bool[4];
        private bool[] FX3_Update_flag = new bool[4];
        private bool Select_SPI = false;
        private bool file_load = false;
        private bool EN_conv = false;

        /// <summary>
        /// Log files go to LogFile under the working folder, one name per site slot.
        /// </summary>
        private string CurrPath = Environment.CurrentDirectory;
        private string[] LogFileName = new string[8];

        /// <summary>
        /// Worker threads of the last run; Timer_Tick stops stopwatch i when thread i has ended.
        /// Stopwatches 0..3 time the four site slots, stopwatch 4 the whole run.
        /// </summary>
        private List<Thread> _threadList = new List<Thread>();
        private Stopwatch stopwatch1 = new Stopwatch();
        private Stopwatch stopwatch2 = new Stopwatch();
        private Stopwatch stopwatch3 = new Stopwatch();
        private Stopwatch stopwatch4 = new Stopwatch();
        private Stopwatch stopwatch5 = new Stopwatch();
        private Stopwatch[] stopwatch = new Stopwatch[5];
        /// <summary>
        /// Progress of the running test: Value out of Maximum.
        /// </summary>
        private int Maximum = 1;
        private int Value = 0;
        private bool En_object = false;
        private bool _bTabControl = true;
        private bool _bWaitReadyEnabled = true;
        private bool Test_Loop_Stop = false;
        private byte VCC_se = 0;
        private byte VHH_se = 0;
        private byte VPP_se = 0;
        private byte PACKID = 0;
        private float Temperature = 0;

        /// <summary>
        /// Control arrays, filled in Form1_Shown.
        /// </summary>
        private ListBox[] display = new ListBox[4];
        private Label[] lblTimer = new Label[4];
        private RadioButton[] Site_FX3_rbtn = new RadioButton[4];
        private RadioButton[] Site_SYS_rbtn = new RadioButton[4];
        private RadioButton[] Site_Test_rbtn = new RadioButton[4];
        private RadioButton[] SiteNo_radioButton = new RadioButton[8];
        private RadioButton[] SiteNo_radioBtn = new RadioButton[8];
        private CheckBox[] Red_LED = new CheckBox[16];
        private CheckBox[] Green_LED = new CheckBox[16];
        private CheckBox[] VCP1 = new CheckBox[8];
        private CheckBox[] VCP2 = new CheckBox[8];
        private CheckBox[] VPP1 = new CheckBox[8];
        private CheckBox[] VPP2 = new CheckBox[8];
        private CheckBox[] FVIO = new CheckBox[8];
        private Label[] ADC_Voltage = new Label[32];
        private Label[] ADC_GND_Voltage = new Label[32];
        private Label[] UART_Dut = new Label[8];
        private TextBox[] Reg_tb = new TextBox[16];

        enum eADC
        {
            ADC0, ADC1, ADC2, ADC3, ADC4, ADC5, ADC6, ADC7, ADC8, ADC9, ADC10, ADC11, ADC12, ADC13, ADC14, ADC15,
            ADC16, ADC17, ADC18, ADC19, ADC20, ADC21, ADC22, ADC23, ADC24, ADC25, ADC26, ADC27, ADC28, ADC29, ADC30, ADC31
        }
        enum eRedLED
        {
            RED_LED1, RED_LED2, RED_LED3, RED_LED4, RED_LED5, RED_LED6, RED_LED7, RED_LED8,
            RED_LED9, RED_LED10, RED_LED11, RED_LED12, RED_LED13, RED_LED14, RED_LED15, RED_LED16
        }
        enum eGreenLED
        {
            GREEN_LED_1, GREEN_LED_2, GREEN_LED_3, GREEN_LED_4, GREEN_LED_5, GREEN_LED_6, GREEN_LED_7, GREEN_LED_8,
            GREEN_LED_9, GREEN_LED_10, GREEN_LED_11, GREEN_LED_12, GREEN_LED_13, GREEN_LED_14, GREEN_LED_15, GREEN_LED_16
        }

        /// <summary>
        /// LED masks; the LEDs are active low. Shift_0[i] clears bit i (LED i on), Shift_1[i] sets
        /// it (LED i off).
        /// </summary>
        private int[] Shift_0 = Enumerable.Range(0, 16).Select(i => 0xFFFF ^ (1 << i)).ToArray();
        private int[] Shift_1 = Enumerable.Range(0, 16).Select(i => 1 << i).ToArray();

        /// <summary>
        /// UHD QC results, one entry per socket (0..7).
        /// </summary>
        private string[] Volt_VCP1_LOW_Pin = new string[8], Volt_VCP1_HI_Pin = new string[8], Volt_VCP1_OFF_Pin = new string[8];
        private string[] Volt_VCP2_LOW_Pin = new string[8], Volt_VCP2_HI_Pin = new string[8], Volt_VCP2_OFF_Pin = new string[8];
        private string[] Volt_VHH1_LOW_Pin = new string[8], Volt_VHH1_HI_Pin = new string[8], Volt_VHH1_OFF_Pin = new string[8];
        private string[] Volt_VHH2_LOW_Pin = new string[8], Volt_VHH2_HI_Pin = new string[8], Volt_VHH2_OFF_Pin = new string[8];
        private string[] Volt_VPP1_LOW_Pin = new string[8], Volt_VPP1_HI_Pin = new string[8], Volt_VPP1_OFF_Pin = new string[8];
        private string[] Volt_VPP2_LOW_Pin = new string[8], Volt_VPP2_HI_Pin = new string[8], Volt_VPP2_OFF_Pin = new string[8];
        private string[] Volt_SVCP1_LOW_Pin = new string[8], Volt_SVCP1_HI_Pin = new string[8], Volt_SVCP1_OFF_Pin = new string[8];
        private string[] Volt_SVCP2_LOW_Pin = new string[8], Volt_SVCP2_HI_Pin = new string[8], Volt_SVCP2_OFF_Pin = new string[8];
        private string[] Volt_FVCP1_LOW_Pin = new string[8], Volt_FVCP1_HI_Pin = new string[8], Volt_FVCP1_OFF_Pin = new string[8];
        private string[] Volt_SVHH1_LOW_Pin = new string[8], Volt_SVHH1_HI_Pin = new string[8], Volt_SVHH1_OFF_Pin = new string[8];
        private string[] Volt_SVHH2_LOW_Pin = new string[8], Volt_SVHH2_HI_Pin = new string[8], Volt_SVHH2_OFF_Pin = new string[8];
        private string[] Volt_FVHH1_LOW_Pin = new string[8], Volt_FVHH1_HI_Pin = new string[8], Volt_FVHH1_OFF_Pin = new string[8];
        private string[] Volt_FVHH2_LOW_Pin = new string[8], Volt_FVHH2_HI_Pin = new string[8], Volt_FVHH2_OFF_Pin = new string[8];
        private float[] SVCP1_LVHI = new float[8], SVCP1_HVLI = new float[8];
        private float[] SVCP2_LVHI = new float[8], SVCP2_HVLI = new float[8];
        private float[] FVCP1_LVHI = new float[8], FVCP1_HVLI = new float[8];
        private float[] SVHH1_LVHI = new float[8], SVHH1_HVLI = new float[8];
        private float[] SVHH2_LVHI = new float[8], SVHH2_HVLI = new float[8];
        private float[] FVHH1_LVHI = new float[8], FVHH1_HVLI = new float[8];
        private float[] FVHH2_LVHI = new float[8], FVHH2_HVLI = new float[8];
        private float[] FVPP1_LVHI = new float[8], FVPP1_HVLI = new float[8];
        private float[] FVPP2_LVHI = new float[8], FVPP2_HVLI = new float[8];
        private string[] TVIO_Pin = new string[8];
        private string[] FVIO_Pin = new string[8];
        private string[] GNDA_Pin = new string[8];
        private string[] SxGND_Pin = new string[8];
        private string[] LCU_DMA = new string[8];
        private string[] LCU_SRAM = new string[8];
        private string[] LCU_PINID = new string[8];
        private string[] LCU_F50M = new string[8];
        private bool[] Port1 = new bool[8], Port2 = new bool[8], Port3 = new bool[8];
        private bool[] Port4 = new bool[8], Port5 = new bool[8], Port6 = new bool[8];
        private bool[] FVOFVI = new bool[8];
        private bool[] Sx17IO = new bool[8];
        /// <summary>
        /// One failure bit per I/O line: line n is bit n-1, named TTL_ng[n-1] in the results.
        /// </summary>
        private ulong[] UHDIO = new ulong[8];
        private string[] TTL_ng = Enumerable.Range(1, 56).Select(n => "TTL" + n.ToString() + " NG").ToArray();
        /// <summary>
        /// Column heads of the CSV presence row ("Exist,O,X,...").
        /// </summary>
        private string[] UHD_Check_state = { "UHD1", "UHD2", "UHD3", "UHD4", "UHD5", "UHD6", "UHD7", "UHD8" };

        /// <summary>
        /// Reads the size chosen in Read_ComboBox back from the LCU chosen with the L/R buttons.
        /// </summary>
        private void Read_LCU_Click(object sender, EventArgs e)
        {
            int device = 0;
            int status = 0;

            device = Check_Bank_Select();
            if (device == 4)
                return;

            status = Read_LCU_SR(device, (byte)(AppRight_RadioButton.Checked ? 2 : 1), ulong.Parse(Read_ComboBox.Text, System.Globalization.NumberStyles.Integer));

            if (status == Pass)
                Msg.Text = "Read Test Pass";
            else if (status == 2)
                Msg.Text = "Read Test Fail";
        }

        /// <summary>
        /// Has one LCU (select 1 = L, 2 = R) send Size x 4 MB of its counting pattern to the system
        /// side by DMA and compares every 64 KB block read back with the pattern. Returns 0 when
        /// all words match, 1 on a failed USB transfer, 2 on a mismatch or a RAM-ready timeout.
        /// </summary>
        private int Read_LCU_SR(int device, byte select, ulong Size)
        {
            byte[] Read = new byte[12];
            byte[] Write = new byte[12];
            byte[] Buffer = new byte[1024 * 64];
            uint Data_Cnt = 0;
            int Status = 0;
            // Same size rule as Verify_SR: TTCount words, moved in 64 KB blocks.
            ulong TTCount = Size * 1024 * 128 * 8;
            ulong Blocks = TTCount * 4 / (1024 * 64);

            if (page == 0)
                ShowMsg(device, "Read Test ...", false);
            else
                this.Msg.Text = "Read Test ...";

            if (!Send_CMD(device, Write, ref Read, Reset_System_FPGA, 0, 0, 0, 0, Command_FFh, "Reset System FPGA")) return 1;
            if (!Send_CMD(device, Write, ref Read, Reset_LCU, 0, 0, 0, 0, Command_FFh, "Reset LCU")) return 1;
            if (!Send_CMD(device, Write, ref Read, Set_DUT_Max, 0x08, 0, 0, 0, Command_System, "Set DUT Max")) return 1;
            if (!Send_CMD(device, Write, ref Read, Select_LCU, select, 0, 0, 0, Command_FFh, "Select LCU")) return 1;
            // TTCount as three 16-bit registers 0, 1 and 2, as in Verify_SR.
            for (byte r = 0; r < 3; r++)
                if (!Send_CMD(device, Write, ref Read, Set_register, (byte)(TTCount >> (16 * r)), (byte)(TTCount >> (16 * r + 8)), r, 0, Command_LCU_Write, "Set regster")) return 1;
            // 0x80 in byte 4 runs the LCU in the read direction (Test_DMA_R_SR); the verify test
            // uses 0xC0.
            if (!Send_CMD(device, Write, ref Read, DoCommand, 0, 0, 0, 0x80, Command_LCU_Write, "DoCommand")) return 1;

            for (ulong b = 0; b < Blocks; b++)
            {
                if (!CheckRAM(device, 500))
                    return 2;

                Write[0x00] = 0x00;
                Write[0x01] = 0x00;
                Write[0x02] = 0x00;
                Write[0x03] = 0x00;
                Write[0x04] = 0x00;
                Write[0x06] = Command_Read_DMA;
                Write[0x08] = (byte)Buffer.Length;
                Write[0x09] = (byte)(Buffer.Length >> 8);
                Write[L3] = (byte)(Buffer.Length >> 16);
                Write[L4] = (byte)(Buffer.Length >> 24);
                Write[0x05] = 0x00;
                Write[0x07] = 0x00;
                Status = USB_Transfer(device, Write, Write, ref Buffer, Buffer.Length);
                if (Status != 0)
                {
                    if (page == 0)
                        ShowMsg(device, "SYS CMD Fail - Read DMA", false);
                    else
                        this.Msg.Text = "SYS CMD Fail - Read DMA";
                    return 1;
                }

                // Each word must equal its running index, little-endian, as the write tests send it.
                for (int k = 0; k < Buffer.Length; k += 4, Data_Cnt++)
                {
                    if (Buffer[k] != (byte)Data_Cnt || Buffer[k + 1] != (byte)(Data_Cnt >> 8) ||
                        Buffer[k + 2] != (byte)(Data_Cnt >> 16) || Buffer[k + 3] != (byte)(Data_Cnt >> 24))
                    {
                        if (page != 0)
                            this.Msg.Text = "Read error ! Index = 0x" + Data_Cnt.ToString("X8");
                        return 2;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Verify_SR with the waits done by the FX3 (WaitLcuOrBufferReady, WaitLcuReady) instead
        /// of polling the system FPGA. Same return codes: 0 pass, 1 USB transfer failure, 2 bank A
        /// fails, 3 bank B fails, 4 both fail, 6 the LCU stays busy.
        /// </summary>
        private int Verify_FX3_SR(int device, byte select, ulong Size)
        {
            byte[] Read = new byte[12];
            byte[] Write = new byte[12];
            byte[] Buffer = new byte[1024 * 64];
            uint Data_Cnt = 0;
            ulong SRAM_Addr = 0;
            int Status = 0;
            byte LcuStatus, BufferStatus;
            ulong TTCount = Size * 1024 * 128 * 8;
            int Repeat = (int)(TTCount / (1024 * 1024 * 4));
            int j = 0, Cnt = 0;

            // Sends count 64 KB blocks of the counting pattern, continuing pattern and address.
            Func<int, bool> Fill = (count) =>
            {
                for (int i = 0; i < count; i++)
                {
                    for (int k = 0; k < Buffer.Length; k += 4, Data_Cnt++)
                    {
                        Buffer[k] = (byte)(Data_Cnt);
                        Buffer[k + 1] = (byte)(Data_Cnt >> 8);
                        Buffer[k + 2] = (byte)(Data_Cnt >> 16);
                        Buffer[k + 3] = (byte)(Data_Cnt >> 24);
                    }
                    uint Addr_Cnt = (uint)(SRAM_Addr / 4);
                    Write[0x00] = 0x00; Write[0x01] = 0x00; Write[0x02] = (byte)(Addr_Cnt);
                    Write[0x03] = (byte)(Addr_Cnt >> 8); Write[0x04] = (byte)(Addr_Cnt >> 16);
                    Write[0x06] = Command_Write_DMA; Write[0x08] = 0x00; Write[0x09] = 0x00;
                    Write[L3] = 0x01; Write[L4] = 0x00; Write[0x05] = 0x00; Write[0x07] = 0x00;
                    Status = USB_Transfer(device, Write, Buffer, ref Read, Buffer.Length);
                    if (Status != 0)
                    {
                        if (page == 0)
                            ShowMsg(device, "SYS CMD Fail - Write DMA", false);
                        else
                            this.Msg.Text = "SYS CMD Fail - Write DMA";
                        return false;
                    }
                    SRAM_Addr += (ulong)Buffer.Length;
                }
                return true;
            };

            if (page == 2)
            {
                Maximum = Repeat;
                Value = j;
                stopwatch[4].Reset();
                stopwatch[4].Start();
                this.Msg.Text = "Verify Test ...";
                Application.DoEvents();
            }
            else
                ShowMsg(device, "Verify Test ...", false);

            if (!Send_CMD(device, Write, ref Read, Reset_System_FPGA, 0, 0, 0, 0, Command_FFh, "Reset System FPGA")) return 1;
            // 8 MB first; the FIFO is switched to the SRAM after the first 4 MB.
            if (!Fill(64)) return 1;
            if (!Send_CMD(device, Write, ref Read, SRAM_To_FIFO, 0x01, 0, 0, 0, Command_System, "SRAM To FIFO")) return 1;
            if (!Fill(64)) return 1;
            if (!Send_CMD(device, Write, ref Read, Reset_LCU, 0, 0, 0, 0, Command_FFh, "Reset LCU")) return 1;
            if (!Send_CMD(device, Write, ref Read, Set_DUT_Max, 0x08, 0, 0, 0, Command_System, "Set DUT Max")) return 1;
            if (!Send_CMD(device, Write, ref Read, Select_LCU, select, 0, 0, 0, Command_FFh, "Select LCU")) return 1;
            for (byte r = 0; r < 3; r++)
                if (!Send_CMD(device, Write, ref Read, Set_register, (byte)(TTCount >> (16 * r)), (byte)(TTCount >> (16 * r + 8)), r, 0, Command_LCU_Write, "Set regster")) return 1;
            if (!Send_CMD(device, Write, ref Read, DoCommand, 0, 0, 0, 192, Command_LCU_Write, "DoCommand")) return 1;

            // Another 4 MB each time the FX3 reports buffer space, until the LCU reports done.
            while (j < Repeat)
            {
                Status = WaitLcuOrBufferReady(device, out LcuStatus, out BufferStatus, 5);
                if (Status != 0)
                {
                    if (page == 0)
                        ShowMsg(device, "SYS CMD Fail - Wait LCU/Buffer ready", false);
                    else
                        this.Msg.Text = "SYS CMD Fail - Wait LCU/Buffer ready";
                    return 1;
                }
                if (LcuStatus == SUCCESS)
                    break;
                if (BufferStatus == SUCCESS)
                {
                    if (!Fill(64)) return 1;
                    j++;
                    Value = j;
                    Cnt = 0;
                    Application.DoEvents();
                }
                else if (++Cnt == 6)
                    break;
            }

            // Up to 6 waits for the LCU to finish.
            for (Cnt = 0; Cnt < 6; Cnt++)
            {
                Status = WaitLcuReady(device, out LcuStatus, 1);
                if (Status != 0)
                {
                    if (page == 0)
                        ShowMsg(device, "SYS CMD Fail - Wait LCU ready", false);
                    else
                        this.Msg.Text = "SYS CMD Fail - Wait LCU ready";
                    return 1;
                }
                if (LcuStatus == SUCCESS)
                    break;
            }
            if (Cnt == 6)
            {
                if (page == 0)
                    ShowMsg(device, "SYS CMD Fail - Check LCU Busy", false);
                else
                    this.Msg.Text = "SYS CMD Fail - Check LCU Busy";
                return 6;
            }

            if (page == 2)
                stopwatch[4].Stop();
            else
                stopwatch[device].Stop();

            // Pass flags (0x04 bank A, 0x40 bank B), then the counts from registers 0..2.
            if (!Send_CMD(device, Write, ref Read, Get_LCU_Result, 0, 0, 0, 0, Command_LCU_Read, "DoCommand")) return 1;
            bool Pass_DRAMA = (Read[0x01] & 0x04) != 0;
            bool Pass_DRAMB = (Read[0x01] & 0x40) != 0;
            ulong TTCountA = 0, TTCountB = 0;
            for (byte r = 0; r < 3; r++)
            {
                if (!Send_CMD(device, Write, ref Read, Get_Register, 0, 0, r, 0, Command_LCU_Read, "Get Regster")) return 1;
                TTCountA |= ((ulong)Read[2] << 8 | Read[1]) << (16 * r);
                TTCountB |= ((ulong)Read[4] << 8 | Read[3]) << (16 * r);
            }
            Pass_DRAMA = Pass_DRAMA && TTCountA == TTCount;
            Pass_DRAMB = (select & 0x02) != 0x02 || (Pass_DRAMB && TTCountB == TTCount);

            if (select == 3)
            {
                if (!Pass_DRAMB && !Pass_DRAMA)
                    return 4;
                else if (!Pass_DRAMA)
                    return 2;
                else if (!Pass_DRAMB)
                    return 3;
                return 0;
            }
            return Pass_DRAMA ? 0 : 2;
        }

        /// <summary>
        /// Sends one command packet: bytes 0-4 and 6 as given, the rest 0. A failed transfer is
        /// reported as "SYS CMD Fail - what" and gives false.
        /// </summary>
        private bool Send_CMD(int device, byte[] Write, ref byte[] Read, byte c0, byte c1, byte c2, byte c3, byte c4, byte c6, string what)
        {
            Write[0x00] = c0; Write[0x01] = c1; Write[0x02] = c2; Write[0x03] = c3; Write[0x04] = c4;
            Write[0x06] = c6; Write[0x08] = 0x00; Write[0x09] = 0x00; Write[L3] = 0x00; Write[L4] = 0x00;
            Write[0x05] = 0x00; Write[0x07] = 0x00;
            if (USB_Transfer(device, Write, ref Read) != 0)
            {
                if (page == 0)
                    ShowMsg(device, "SYS CMD Fail - " + what, false);
                else
                    this.Msg.Text = "SYS CMD Fail - " + what;
                return false;
            }
            return true;
        }
    }
}
