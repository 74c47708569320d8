namespace UHD_700G_TEST_QC
{
    // Form1.Designer.cs
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Picks the image files for the SPI pages; shared by both Browse buttons.
        /// </summary>
        private System.Windows.Forms.OpenFileDialog OpenFileDialog;

        /// <summary>
        /// Creates every control, lays out the first two pages and the status strip, then runs the
        /// later designer parts in order; each starts where the one before stops.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.QC_btn = new System.Windows.Forms.Button();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.Site4_rbtn = new System.Windows.Forms.RadioButton();
            this.Site3_rbtn = new System.Windows.Forms.RadioButton();
            this.Site2_rbtn = new System.Windows.Forms.RadioButton();
            this.Site1_rbtn = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.Site4s_rbtn = new System.Windows.Forms.RadioButton();
            this.Site3s_rbtn = new System.Windows.Forms.RadioButton();
            this.Site2s_rbtn = new System.Windows.Forms.RadioButton();
            this.Site1s_rbtn = new System.Windows.Forms.RadioButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.Yes_Key_State = new System.Windows.Forms.Button();
            this.READ_AS_CONF_DONE = new System.Windows.Forms.Button();
            this.Read_SiteNo = new System.Windows.Forms.Button();
            this.FPGA_nCE_Lo = new System.Windows.Forms.Button();
            this.FPGA_nCE_Hi = new System.Windows.Forms.Button();
            this.Tri_nConfig = new System.Windows.Forms.Button();
            this.nWP_Lo = new System.Windows.Forms.Button();
            this.nWP_Hi = new System.Windows.Forms.Button();
            this.RST_SYS = new System.Windows.Forms.Button();
            this.groupBox19 = new System.Windows.Forms.GroupBox();
            this.FX3toSYS_btn = new System.Windows.Forms.Button();
            this.I2C_Data_box = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.Sub_CMD_box = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox18 = new System.Windows.Forms.GroupBox();
            this.SPI_Browse_Button = new System.Windows.Forms.Button();
            this.PGM_btn = new System.Windows.Forms.Button();
            this.SPIPath_TextBox = new System.Windows.Forms.TextBox();
            this.Vry_btn = new System.Windows.Forms.Button();
            this.Read_btn = new System.Windows.Forms.Button();
            this.Blank_btn = new System.Windows.Forms.Button();
            this.Erase_btn = new System.Windows.Forms.Button();
            this.FX3_SPI = new System.Windows.Forms.RadioButton();
            this.SYS_SPI = new System.Windows.Forms.RadioButton();
            this.R_ID_btn = new System.Windows.Forms.Button();
            this.Timer = new System.Windows.Forms.Timer(this.components);
            this.listBox4 = new System.Windows.Forms.ListBox();
            this.listBox3 = new System.Windows.Forms.ListBox();
            this.listBox2 = new System.Windows.Forms.ListBox();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.lblTimer4 = new System.Windows.Forms.Label();
            this.lblTimer3 = new System.Windows.Forms.Label();
            this.lblTimer2 = new System.Windows.Forms.Label();
            this.lblTimer1 = new System.Windows.Forms.Label();
            this.convert_btn = new System.Windows.Forms.Button();
            this.groupBox20 = new System.Windows.Forms.GroupBox();
            this.FX3Version_label = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.SysVersion_Label = new System.Windows.Forms.Label();
            this.SysID_Label = new System.Windows.Forms.Label();
            this.tabControl2 = new System.Windows.Forms.TabControl();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.RedS_Button = new System.Windows.Forms.Button();
            this.RedAllOnOff_Button = new System.Windows.Forms.Button();
            this.Red_CheckBox16 = new System.Windows.Forms.CheckBox();
            this.Red_CheckBox15 = new System.Windows.Forms.CheckBox();
            this.Red_CheckBox14 = new System.Windows.Forms.CheckBox();
            this.Red_CheckBox13 = new System.Windows.Forms.CheckBox();
            this.Red_CheckBox12 = new System.Windows.Forms.CheckBox();
            this.Red_CheckBox11 = new System.Windows.Forms.CheckBox();
            this.Red_CheckBox10 = new System.Windows.Forms.CheckBox();
            this.Red_CheckBox9 = new System.Windows.Forms.CheckBox();
            this.Red_CheckBox8 = new System.Windows.Forms.CheckBox();
            this.Red_CheckBox7 = new System.Windows.Forms.CheckBox();
            this.Red_CheckBox6 = new System.Windows.Forms.CheckBox();
            this.Red_CheckBox5 = new System.Windows.Forms.CheckBox();
            this.Red_CheckBox4 = new System.Windows.Forms.CheckBox();
            this.Red_CheckBox3 = new System.Windows.Forms.CheckBox();
            this.Red_CheckBox2 = new System.Windows.Forms.CheckBox();
            this.Red_CheckBox1 = new System.Windows.Forms.CheckBox();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.GreenS_Button = new System.Windows.Forms.Button();
            this.GreenAllOnOff_Button = new System.Windows.Forms.Button();
            this.Green_CheckBox16 = new System.Windows.Forms.CheckBox();
            this.Green_CheckBox1 = new System.Windows.Forms.CheckBox();
            this.Green_CheckBox15 = new System.Windows.Forms.CheckBox();
            this.Green_CheckBox2 = new System.Windows.Forms.CheckBox();
            this.Green_CheckBox14 = new System.Windows.Forms.CheckBox();
            this.Green_CheckBox3 = new System.Windows.Forms.CheckBox();
            this.Green_CheckBox13 = new System.Windows.Forms.CheckBox();
            this.Green_CheckBox4 = new System.Windows.Forms.CheckBox();
            this.Green_CheckBox12 = new System.Windows.Forms.CheckBox();
            this.Green_CheckBox5 = new System.Windows.Forms.CheckBox();
            this.Green_CheckBox11 = new System.Windows.Forms.CheckBox();
            this.Green_CheckBox6 = new System.Windows.Forms.CheckBox();
            this.Green_CheckBox10 = new System.Windows.Forms.CheckBox();
            this.Green_CheckBox7 = new System.Windows.Forms.CheckBox();
            this.Green_CheckBox9 = new System.Windows.Forms.CheckBox();
            this.Green_CheckBox8 = new System.Windows.Forms.CheckBox();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.SYS_LED_btn = new System.Windows.Forms.Button();
            this.SYS_LED_B_E = new System.Windows.Forms.CheckBox();
            this.SYS_LED_B_F = new System.Windows.Forms.CheckBox();
            this.SYS_LED_G_E = new System.Windows.Forms.CheckBox();
            this.SYS_LED_G_F = new System.Windows.Forms.CheckBox();
            this.SYS_LED_R_E = new System.Windows.Forms.CheckBox();
            this.SYS_LED_R_F = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.VOPSet_Button = new System.Windows.Forms.Button();
            this.VOPVoltage_TextBox = new System.Windows.Forms.TextBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.DAC_ClearAll_Button = new System.Windows.Forms.Button();
            this.DAC_REF_On_Button = new System.Windows.Forms.Button();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.GroundDisable_RadioButton = new System.Windows.Forms.RadioButton();
            this.GroundEnable_RadioButton = new System.Windows.Forms.RadioButton();
            this.groupBox15 = new System.Windows.Forms.GroupBox();
            this.label18 = new System.Windows.Forms.Label();
            this.label55 = new System.Windows.Forms.Label();
            this.label56 = new System.Windows.Forms.Label();
            this.label57 = new System.Windows.Forms.Label();
            this.label58 = new System.Windows.Forms.Label();
            this.label59 = new System.Windows.Forms.Label();
            this.label60 = new System.Windows.Forms.Label();
            this.label61 = new System.Windows.Forms.Label();
            this.ADC_Voltage_Label32 = new System.Windows.Forms.Label();
            this.ADC_Voltage_Label31 = new System.Windows.Forms.Label();
            this.ADC_Voltage_Label30 = new System.Windows.Forms.Label();
            this.ADC_Voltage_Label29 = new System.Windows.Forms.Label();
            this.ADC_Voltage_Label28 = new System.Windows.Forms.Label();
            this.ADC_Voltage_Label27 = new System.Windows.Forms.Label();
            this.ADC_Voltage_Label26 = new System.Windows.Forms.Label();
            this.ADC_Voltage_Label25 = new System.Windows.Forms.Label();
            this.label39 = new System.Windows.Forms.Label();
            this.label40 = new System.Windows.Forms.Label();
            this.label41 = new System.Windows.Forms.Label();
            this.label42 = new System.Windows.Forms.Label();
            this.label43 = new System.Windows.Forms.Label();
            this.label44 = new System.Windows.Forms.Label();
            this.label45 = new System.Windows.Forms.Label();
            this.label46 = new System.Windows.Forms.Label();
            this.ADC_Voltage_Label24 = new System.Windows.Forms.Label();
            this.ADC_Voltage_Label23 = new System.Windows.Forms.Label();
            this.ADC_Voltage_Label22 = new System.Windows.Forms.Label();
            this.ADC_Voltage_Label21 = new System.Windows.Forms.Label();
            this.ADC_Voltage_Label20 = new System.Windows.Forms.Label();
            this.ADC_Voltage_Label19 = new System.Windows.Forms.Label();
            this.ADC_Voltage_Label18 = new System.Windows.Forms.Label();
            this.ADC_Voltage_Label17 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.ADC_Voltage_Label16 = new System.Windows.Forms.Label();
            this.ADC_Voltage_Label15 = new System.Windows.Forms.Label();
            this.ADC_Voltage_Label14 = new System.Windows.Forms.Label();
            this.ADC_Voltage_Label13 = new System.Windows.Forms.Label();
            this.ADC_Voltage_Label12 = new System.Windows.Forms.Label();
            this.ADC_Voltage_Label11 = new System.Windows.Forms.Label();
            this.ADC_Voltage_Label10 = new System.Windows.Forms.Label();
            this.ADC_Voltage_Label9 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.ADC_CH8_Label = new System.Windows.Forms.Label();
            this.ADC_CH7_Label = new System.Windows.Forms.Label();
            this.ADC_CH6_Label = new System.Windows.Forms.Label();
            this.ADC_CH5_Label = new System.Windows.Forms.Label();
            this.ADC_CH4_Label = new System.Windows.Forms.Label();
            this.ADC_CH3_Label = new System.Windows.Forms.Label();
            this.ADC_CH2_Label = new System.Windows.Forms.Label();
            this.ADC_CH1_Label = new System.Windows.Forms.Label();
            this.ADC_Limit_Button = new System.Windows.Forms.Button();
            this.ADC_Voltage_Label8 = new System.Windows.Forms.Label();
            this.ADC_Voltage_Label7 = new System.Windows.Forms.Label();
            this.ADC_Voltage_Label6 = new System.Windows.Forms.Label();
            this.ADC_Voltage_Label5 = new System.Windows.Forms.Label();
            this.ADC_Voltage_Label4 = new System.Windows.Forms.Label();
            this.ADC_Voltage_Label3 = new System.Windows.Forms.Label();
            this.ADC_Voltage_Label2 = new System.Windows.Forms.Label();
            this.ADC_Voltage_Label1 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.ADC_HighLimit_TextBox = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.ADC_Get_Button = new System.Windows.Forms.Button();
            this.ADC_LowLimit_TextBox = new System.Windows.Forms.TextBox();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.VIOSet_Button = new System.Windows.Forms.Button();
            this.VIOVoltage_TextBox = new System.Windows.Forms.TextBox();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.VCP2Set_E_btn = new System.Windows.Forms.Button();
            this.TVIOVoltage_TextBox = new System.Windows.Forms.TextBox();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.VCP2Set_btn = new System.Windows.Forms.Button();
            this.VCP1Set_btn = new System.Windows.Forms.Button();
            this.VCP1Voltage_TextBox = new System.Windows.Forms.TextBox();
            this.groupBox14 = new System.Windows.Forms.GroupBox();
            this.VPP2Set_btn = new System.Windows.Forms.Button();
            this.VPP1Set_btn = new System.Windows.Forms.Button();
            this.VPPVoltage_TextBox = new System.Windows.Forms.TextBox();
            this.tabControl3 = new System.Windows.Forms.TabControl();
            this.tabPage8 = new System.Windows.Forms.TabPage();
            this.VCP_EN_btn = new System.Windows.Forms.Button();
            this.VCP_ALL_btn = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.VCP2_8_checkBox = new System.Windows.Forms.CheckBox();
            this.VCP2_7_checkBox = new System.Windows.Forms.CheckBox();
            this.VCP2_6_checkBox = new System.Windows.Forms.CheckBox();
            this.VCP2_5_checkBox = new System.Windows.Forms.CheckBox();
            this.VCP2_4_checkBox = new System.Windows.Forms.CheckBox();
            this.VCP2_3_checkBox = new System.Windows.Forms.CheckBox();
            this.VCP2_2_checkBox = new System.Windows.Forms.CheckBox();
            this.VCP2_1_checkBox = new System.Windows.Forms.CheckBox();
            this.VCP1_8_checkBox = new System.Windows.Forms.CheckBox();
            this.VCP1_7_checkBox = new System.Windows.Forms.CheckBox();
            this.VCP1_6_checkBox = new System.Windows.Forms.CheckBox();
            this.VCP1_5_checkBox = new System.Windows.Forms.CheckBox();
            this.VCP1_4_checkBox = new System.Windows.Forms.CheckBox();
            this.VCP1_3_checkBox = new System.Windows.Forms.CheckBox();
            this.VCP1_2_checkBox = new System.Windows.Forms.CheckBox();
            this.VCP1_1_checkBox = new System.Windows.Forms.CheckBox();
            this.tabPage9 = new System.Windows.Forms.TabPage();
            this.tabPage10 = new System.Windows.Forms.TabPage();
            this.groupBox13 = new System.Windows.Forms.GroupBox();
            this.YesKey_btn = new System.Windows.Forms.Button();
            this.groupBox12 = new System.Windows.Forms.GroupBox();
            this.SRAM_Loop_ComboBox = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.Sram_test = new System.Windows.Forms.Button();
            this.groupBox21 = new System.Windows.Forms.GroupBox();
            this.I2C_test = new System.Windows.Forms.Button();
            this.Clr = new System.Windows.Forms.Button();
            this.I2C_WriteAll_Button = new System.Windows.Forms.Button();
            this.I2C_ReadAll_Button = new System.Windows.Forms.Button();
            this.I2C_Read_Button = new System.Windows.Forms.Button();
            this.I2C_Write_Button = new System.Windows.Forms.Button();
            this.I2C_Data_TextBox = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.I2C_Addr_TextBox = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.EN_D_rtn = new System.Windows.Forms.RadioButton();
            this.EN_A_rtn = new System.Windows.Forms.RadioButton();
            this.groupBox16 = new System.Windows.Forms.GroupBox();
            this.R_LCU = new System.Windows.Forms.RadioButton();
            this.L_LCU = new System.Windows.Forms.RadioButton();
            this.Both_LCU = new System.Windows.Forms.RadioButton();
            this.label31 = new System.Windows.Forms.Label();
            this.AppID_Vetsion_Label = new System.Windows.Forms.Label();
            this.AppID_Button = new System.Windows.Forms.Button();
            this.AppVersion_Button = new System.Windows.Forms.Button();
            this.AppLoad_Button = new System.Windows.Forms.Button();
            this.AppBrowse_Button = new System.Windows.Forms.Button();
            this.AppPath_TextBox = new System.Windows.Forms.TextBox();
            this.groupBox17 = new System.Windows.Forms.GroupBox();
            this.label35 = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.AppRight_RadioButton = new System.Windows.Forms.RadioButton();
            this.AppLeft_RadioButton = new System.Windows.Forms.RadioButton();
            this.label32 = new System.Windows.Forms.Label();
            this.Read_ComboBox = new System.Windows.Forms.ComboBox();
            this.label33 = new System.Windows.Forms.Label();
            this.Verify_ComboBox = new System.Windows.Forms.ComboBox();
            this.Test_DMA_W = new System.Windows.Forms.Button();
            this.Read_LCU = new System.Windows.Forms.Button();
            this.Test_DMA_R = new System.Windows.Forms.Button();
            this.Verify_LCU2 = new System.Windows.Forms.Button();
            this.VPP1_ALL_btn = new System.Windows.Forms.Button();
            this.VPP1_EN_btn = new System.Windows.Forms.Button();
            this.VPP1_8_checkBox = new System.Windows.Forms.CheckBox();
            this.VPP1_7_checkBox = new System.Windows.Forms.CheckBox();
            this.VPP1_6_checkBox = new System.Windows.Forms.CheckBox();
            this.VPP1_5_checkBox = new System.Windows.Forms.CheckBox();
            this.VPP1_4_checkBox = new System.Windows.Forms.CheckBox();
            this.VPP1_3_checkBox = new System.Windows.Forms.CheckBox();
            this.VPP1_2_checkBox = new System.Windows.Forms.CheckBox();
            this.VPP1_1_checkBox = new System.Windows.Forms.CheckBox();
            this.VPP2_ALL_btn = new System.Windows.Forms.Button();
            this.VPP2_EN_btn = new System.Windows.Forms.Button();
            this.VPP2_8_checkBox = new System.Windows.Forms.CheckBox();
            this.VPP2_7_checkBox = new System.Windows.Forms.CheckBox();
            this.VPP2_6_checkBox = new System.Windows.Forms.CheckBox();
            this.VPP2_5_checkBox = new System.Windows.Forms.CheckBox();
            this.VPP2_4_checkBox = new System.Windows.Forms.CheckBox();
            this.VPP2_3_checkBox = new System.Windows.Forms.CheckBox();
            this.VPP2_2_checkBox = new System.Windows.Forms.CheckBox();
            this.VPP2_1_checkBox = new System.Windows.Forms.CheckBox();
            this.neon_btn = new System.Windows.Forms.Button();
            this.Unprotect_btn = new System.Windows.Forms.Button();
            this.Protect_btn = new System.Windows.Forms.Button();
            this.SPI_Browse_btn = new System.Windows.Forms.Button();
            this.SPIPath_TB = new System.Windows.Forms.TextBox();
            this.Updata_SYS_btn = new System.Windows.Forms.Button();
            this.Updata_FX3_btn = new System.Windows.Forms.Button();
            this.SiteNO_btn = new System.Windows.Forms.CheckBox();
            this.Timer_SitNO = new System.Windows.Forms.Timer(this.components);
            this.QC_LED_btn = new System.Windows.Forms.Button();
            this.Update_btn = new System.Windows.Forms.Button();
            this.Buzzer_OFF_btn = new System.Windows.Forms.Button();
            this.Buzzer_ON_btn = new System.Windows.Forms.Button();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this.Get_Tmp175_btn = new System.Windows.Forms.Button();
            this.Init_Tmp175_btn = new System.Windows.Forms.Button();
            this.Buzzer_test_btn = new System.Windows.Forms.Button();
            this.Bus_Test_btn = new System.Windows.Forms.Button();
            this.HD_LED_btn = new System.Windows.Forms.Button();
            this.tabPage7 = new System.Windows.Forms.TabPage();
            this.FVIO_ALL_btn = new System.Windows.Forms.Button();
            this.FVIO_EN_btn = new System.Windows.Forms.Button();
            this.FVIO_8_CB = new System.Windows.Forms.CheckBox();
            this.FVIO_7_CB = new System.Windows.Forms.CheckBox();
            this.FVIO_6_CB = new System.Windows.Forms.CheckBox();
            this.FVIO_5_CB = new System.Windows.Forms.CheckBox();
            this.FVIO_4_CB = new System.Windows.Forms.CheckBox();
            this.FVIO_3_CB = new System.Windows.Forms.CheckBox();
            this.FVIO_2_CB = new System.Windows.Forms.CheckBox();
            this.FVIO_1_CB = new System.Windows.Forms.CheckBox();
            this.groupBox22 = new System.Windows.Forms.GroupBox();
            this.HD_3V3_EN_btn = new System.Windows.Forms.Button();
            this.FVIO_SW_btn = new System.Windows.Forms.Button();
            this.groupBox23 = new System.Windows.Forms.GroupBox();
            this.UART_Get_btn = new System.Windows.Forms.Button();
            this.UART_Send_btn = new System.Windows.Forms.Button();
            this.UART_Select_TB = new System.Windows.Forms.TextBox();
            this.UART_CMD_TB = new System.Windows.Forms.TextBox();
            this.label36 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.UART_Dut8_LB = new System.Windows.Forms.Label();
            this.UART_Dut7_LB = new System.Windows.Forms.Label();
            this.UART_Dut6_LB = new System.Windows.Forms.Label();
            this.UART_Dut5_LB = new System.Windows.Forms.Label();
            this.UART_Dut4_LB = new System.Windows.Forms.Label();
            this.UART_Dut3_LB = new System.Windows.Forms.Label();
            this.UART_Dut2_LB = new System.Windows.Forms.Label();
            this.UART_Dut1_LB = new System.Windows.Forms.Label();
            this.Send_Cycle_btn = new System.Windows.Forms.Button();
            this.tabPage12 = new System.Windows.Forms.TabPage();
            this.groupBox24 = new System.Windows.Forms.GroupBox();
            this.Nios_DMA_W_btn = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.Msg = new System.Windows.Forms.ToolStripStatusLabel();
            this.InformationLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.TimeLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.ProgressLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.Nios_DMA_R_btn = new System.Windows.Forms.Button();
            this.Nios_DMA_Random_btn = new System.Windows.Forms.Button();
            this.tabPage13 = new System.Windows.Forms.TabPage();
            this.Clear_rtb_btn = new System.Windows.Forms.Button();
            this.show_lcu_rtb = new System.Windows.Forms.RichTextBox();
            this.Get_nios_reg_btn = new System.Windows.Forms.Button();
            this.CMP_nios_reg_btn = new System.Windows.Forms.Button();
            this.groupBox28 = new System.Windows.Forms.GroupBox();
            this.Polling_FX3_CB = new System.Windows.Forms.CheckBox();
            this.Mark_A_btn = new System.Windows.Forms.Button();
            this.groupBox29 = new System.Windows.Forms.GroupBox();
            this.Reg0_tb = new System.Windows.Forms.TextBox();
            this.label37 = new System.Windows.Forms.Label();
            this.Set_Reg_btn = new System.Windows.Forms.Button();
            this.label53 = new System.Windows.Forms.Label();
            this.label54 = new System.Windows.Forms.Label();
            this.label62 = new System.Windows.Forms.Label();
            this.label63 = new System.Windows.Forms.Label();
            this.label64 = new System.Windows.Forms.Label();
            this.label65 = new System.Windows.Forms.Label();
            this.label66 = new System.Windows.Forms.Label();
            this.Reg15_tb = new System.Windows.Forms.TextBox();
            this.Reg14_tb = new System.Windows.Forms.TextBox();
            this.Reg13_tb = new System.Windows.Forms.TextBox();
            this.Reg12_tb = new System.Windows.Forms.TextBox();
            this.Reg11_tb = new System.Windows.Forms.TextBox();
            this.Reg10_tb = new System.Windows.Forms.TextBox();
            this.Reg9_tb = new System.Windows.Forms.TextBox();
            this.Reg8_tb = new System.Windows.Forms.TextBox();
            this.label67 = new System.Windows.Forms.Label();
            this.label52 = new System.Windows.Forms.Label();
            this.label51 = new System.Windows.Forms.Label();
            this.label50 = new System.Windows.Forms.Label();
            this.label49 = new System.Windows.Forms.Label();
            this.label47 = new System.Windows.Forms.Label();
            this.label48 = new System.Windows.Forms.Label();
            this.label38 = new System.Windows.Forms.Label();
            this.Reg7_tb = new System.Windows.Forms.TextBox();
            this.Reg6_tb = new System.Windows.Forms.TextBox();
            this.Reg5_tb = new System.Windows.Forms.TextBox();
            this.Reg4_tb = new System.Windows.Forms.TextBox();
            this.Reg3_tb = new System.Windows.Forms.TextBox();
            this.Reg2_tb = new System.Windows.Forms.TextBox();
            this.Reg1_tb = new System.Windows.Forms.TextBox();
            this.Set_Random_btn = new System.Windows.Forms.Button();
            this.label69 = new System.Windows.Forms.Label();
            this.Reg_Data_tb = new System.Windows.Forms.TextBox();
            this.Reg_Addr_tb = new System.Windows.Forms.TextBox();
            this.label68 = new System.Windows.Forms.Label();
            this.groupBox30 = new System.Windows.Forms.GroupBox();
            this.groupBox32 = new System.Windows.Forms.GroupBox();
            this.groupBox31 = new System.Windows.Forms.GroupBox();
            this.R_LCU_rbtn = new System.Windows.Forms.RadioButton();
            this.B_LCU_rbtn = new System.Windows.Forms.RadioButton();
            this.L_LCU_rbtn = new System.Windows.Forms.RadioButton();
            this.Do_CMD_btn = new System.Windows.Forms.Button();
            this.SCMD_tb = new System.Windows.Forms.TextBox();
            this.label71 = new System.Windows.Forms.Label();
            this.CMD_tb = new System.Windows.Forms.TextBox();
            this.label70 = new System.Windows.Forms.Label();
            this.Dut_max16_rbtn = new System.Windows.Forms.RadioButton();
            this.Dut_max8_rbtn = new System.Windows.Forms.RadioButton();
            this.Dut_max4_rbtn = new System.Windows.Forms.RadioButton();
            this.Socket_tb = new System.Windows.Forms.TextBox();
            this.label72 = new System.Windows.Forms.Label();
            this.RST_Init_LCU_btn = new System.Windows.Forms.Button();
            this.timeout_tb = new System.Windows.Forms.TextBox();
            this.label73 = new System.Windows.Forms.Label();
            this.groupBox33 = new System.Windows.Forms.GroupBox();
            this.groupBox36 = new System.Windows.Forms.GroupBox();
            this.DIT_r_rbtn = new System.Windows.Forms.RadioButton();
            this.DIT_f_rbtn = new System.Windows.Forms.RadioButton();
            this.groupBox35 = new System.Windows.Forms.GroupBox();
            this.MC_F_rbtn = new System.Windows.Forms.RadioButton();
            this.MC_M_rbtn = new System.Windows.Forms.RadioButton();
            this.groupBox34 = new System.Windows.Forms.GroupBox();
            this.DFM_e_rbtn = new System.Windows.Forms.RadioButton();
            this.DFM_i_rbtn = new System.Windows.Forms.RadioButton();
            this.Data_Delay_tb = new System.Windows.Forms.TextBox();
            this.label75 = new System.Windows.Forms.Label();
            this.CLK_Count_tb = new System.Windows.Forms.TextBox();
            this.label74 = new System.Windows.Forms.Label();
            this.CMP_Mask_Bit_tb = new System.Windows.Forms.TextBox();
            this.lebe = new System.Windows.Forms.Label();
            this.groupBox43 = new System.Windows.Forms.GroupBox();
            this.label87 = new System.Windows.Forms.Label();
            this.Pulse2_tb = new System.Windows.Forms.TextBox();
            this.label86 = new System.Windows.Forms.Label();
            this.Pulse1_tb = new System.Windows.Forms.TextBox();
            this.label85 = new System.Windows.Forms.Label();
            this.Delay_CNT_tb = new System.Windows.Forms.TextBox();
            this.groupBox42 = new System.Windows.Forms.GroupBox();
            this.Strobe6_tb = new System.Windows.Forms.TextBox();
            this.Strobe7_tb = new System.Windows.Forms.TextBox();
            this.label81 = new System.Windows.Forms.Label();
            this.label82 = new System.Windows.Forms.Label();
            this.Strobe4_tb = new System.Windows.Forms.TextBox();
            this.Strobe5_tb = new System.Windows.Forms.TextBox();
            this.label83 = new System.Windows.Forms.Label();
            this.label84 = new System.Windows.Forms.Label();
            this.Strobe2_tb = new System.Windows.Forms.TextBox();
            this.Strobe3_tb = new System.Windows.Forms.TextBox();
            this.label77 = new System.Windows.Forms.Label();
            this.label78 = new System.Windows.Forms.Label();
            this.Strobe0_tb = new System.Windows.Forms.TextBox();
            this.Strobe1_tb = new System.Windows.Forms.TextBox();
            this.label80 = new System.Windows.Forms.Label();
            this.label79 = new System.Windows.Forms.Label();
            this.groupBox41 = new System.Windows.Forms.GroupBox();
            this.CI_1_rbtn = new System.Windows.Forms.RadioButton();
            this.CI_0_rbtn = new System.Windows.Forms.RadioButton();
            this.groupBox40 = new System.Windows.Forms.GroupBox();
            this.DI_1_rbtn = new System.Windows.Forms.RadioButton();
            this.DI_0_rbtn = new System.Windows.Forms.RadioButton();
            this.label76 = new System.Windows.Forms.Label();
            this.groupBox39 = new System.Windows.Forms.GroupBox();
            this.DOF_L_rbtn = new System.Windows.Forms.RadioButton();
            this.DOF_MD_rbtn = new System.Windows.Forms.RadioButton();
            this.DOF_MW_rbtn = new System.Windows.Forms.RadioButton();
            this.DOF_MB_rbtn = new System.Windows.Forms.RadioButton();
            this.DOF_MN_rbtn = new System.Windows.Forms.RadioButton();
            this.groupBox38 = new System.Windows.Forms.GroupBox();
            this.DIF_M_rbtn = new System.Windows.Forms.RadioButton();
            this.DIF_LD_rbtn = new System.Windows.Forms.RadioButton();
            this.DIF_LW_rbtn = new System.Windows.Forms.RadioButton();
            this.DIF_LB_rbtn = new System.Windows.Forms.RadioButton();
            this.DIF_LN_rbtn = new System.Windows.Forms.RadioButton();
            this.groupBox37 = new System.Windows.Forms.GroupBox();
            this.DOT_r_rbtn = new System.Windows.Forms.RadioButton();
            this.DOT_f_rbtn = new System.Windows.Forms.RadioButton();
            this.Sync_Serial_btn = new System.Windows.Forms.Button();
            this.groupBox44 = new System.Windows.Forms.GroupBox();
            this.TI_1_rbtn = new System.Windows.Forms.RadioButton();
            this.TI_0_rbtn = new System.Windows.Forms.RadioButton();
            this.TMS_Data_tb = new System.Windows.Forms.TextBox();
            this.Do_CMD_DMAW_btn = new System.Windows.Forms.Button();
            this.tabPage11 = new System.Windows.Forms.TabPage();
            this.labelUHD5 = new System.Windows.Forms.Label();
            this.labelUHD4 = new System.Windows.Forms.Label();
            this.labelUHD3 = new System.Windows.Forms.Label();
            this.labelUHD2 = new System.Windows.Forms.Label();
            this.labelUHD1 = new System.Windows.Forms.Label();
            this.labelUHD8 = new System.Windows.Forms.Label();
            this.labelUHD7 = new System.Windows.Forms.Label();
            this.labelUHD6 = new System.Windows.Forms.Label();
            this.btn_START = new System.Windows.Forms.Button();
            this.SiteNo_radioButton7 = new System.Windows.Forms.RadioButton();
            this.SiteNo_radioButton6 = new System.Windows.Forms.RadioButton();
            this.SiteNo_radioButton5 = new System.Windows.Forms.RadioButton();
            this.SiteNo_radioButton4 = new System.Windows.Forms.RadioButton();
            this.SiteNo_radioButton3 = new System.Windows.Forms.RadioButton();
            this.SiteNo_radioButton2 = new System.Windows.Forms.RadioButton();
            this.SiteNo_radioButton1 = new System.Windows.Forms.RadioButton();
            this.SiteNo_radioButton0 = new System.Windows.Forms.RadioButton();
            this.groupBox_SiteNo = new System.Windows.Forms.GroupBox();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.tabPage14 = new System.Windows.Forms.TabPage();
            this.groupBox27 = new System.Windows.Forms.GroupBox();
            this.USB_Loop2_btn = new System.Windows.Forms.Button();
            this.USB_None_rbtn = new System.Windows.Forms.RadioButton();
            this.USB_Reset_rbtn = new System.Windows.Forms.RadioButton();
            this.USB_Abort_rbtn = new System.Windows.Forms.RadioButton();
            this.USB_Loop_FX3_btn = new System.Windows.Forms.Button();
            this.USB_Loop_btn = new System.Windows.Forms.Button();
            this.Stop_btn = new System.Windows.Forms.Button();
            this.groupBox26 = new System.Windows.Forms.GroupBox();
            this.Site4t_rbtn = new System.Windows.Forms.RadioButton();
            this.Site3t_rbtn = new System.Windows.Forms.RadioButton();
            this.Site2t_rbtn = new System.Windows.Forms.RadioButton();
            this.Site1t_rbtn = new System.Windows.Forms.RadioButton();
            this.groupBox25 = new System.Windows.Forms.GroupBox();
            this.VCP_Loop_btn = new System.Windows.Forms.Button();
            this.steplabel1 = new System.Windows.Forms.Label();
            this.step1button = new System.Windows.Forms.Button();
            this.step11button = new System.Windows.Forms.Button();
            this.step10button = new System.Windows.Forms.Button();
            this.step9button = new System.Windows.Forms.Button();
            this.step8button = new System.Windows.Forms.Button();
            this.step7button = new System.Windows.Forms.Button();
            this.step6button = new System.Windows.Forms.Button();
            this.step5button = new System.Windows.Forms.Button();
            this.step4button = new System.Windows.Forms.Button();
            this.step3button = new System.Windows.Forms.Button();
            this.step2button = new System.Windows.Forms.Button();
            this.steplabel2 = new System.Windows.Forms.Label();
            this.flowLayoutPanel8 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel7 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel6 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel5 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel4 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.tabPage15 = new System.Windows.Forms.TabPage();
            this.groupBox_VPP = new System.Windows.Forms.GroupBox();
            this.button_FVPP2 = new System.Windows.Forms.Button();
            this.button_FVPP1 = new System.Windows.Forms.Button();
            this.textBox_VPP = new System.Windows.Forms.TextBox();
            this.groupBox_VHH = new System.Windows.Forms.GroupBox();
            this.button_SVHH2 = new System.Windows.Forms.Button();
            this.button_SVHH1 = new System.Windows.Forms.Button();
            this.textBox_VHH = new System.Windows.Forms.TextBox();
            this.groupBox_VCC = new System.Windows.Forms.GroupBox();
            this.button_SVCP2 = new System.Windows.Forms.Button();
            this.button_SVCP1 = new System.Windows.Forms.Button();
            this.textBox_VCC = new System.Windows.Forms.TextBox();
            this.groupBox2_SiteNo = new System.Windows.Forms.GroupBox();
            this.SiteNo_radioButton77 = new System.Windows.Forms.RadioButton();
            this.SiteNo_radioButton33 = new System.Windows.Forms.RadioButton();
            this.SiteNo_radioButton66 = new System.Windows.Forms.RadioButton();
            this.SiteNo_radioButton00 = new System.Windows.Forms.RadioButton();
            this.SiteNo_radioButton55 = new System.Windows.Forms.RadioButton();
            this.SiteNo_radioButton11 = new System.Windows.Forms.RadioButton();
            this.SiteNo_radioButton44 = new System.Windows.Forms.RadioButton();
            this.SiteNo_radioButton22 = new System.Windows.Forms.RadioButton();
            this.flowLayoutPanel88 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel77 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel66 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel55 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel44 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel33 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel22 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel11 = new System.Windows.Forms.FlowLayoutPanel();
            this.label88 = new System.Windows.Forms.Label();
            this.label89 = new System.Windows.Forms.Label();
            this.label90 = new System.Windows.Forms.Label();
            this.label91 = new System.Windows.Forms.Label();
            this.label92 = new System.Windows.Forms.Label();
            this.label93 = new System.Windows.Forms.Label();
            this.label94 = new System.Windows.Forms.Label();
            this.label95 = new System.Windows.Forms.Label();
            this.button_FVHH2 = new System.Windows.Forms.Button();
            this.button_FVHH1 = new System.Windows.Forms.Button();
            this.button_FVCP1 = new System.Windows.Forms.Button();
            this.OpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.groupBox20.SuspendLayout();
            this.groupBox19.SuspendLayout();
            this.groupBox18.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.groupBox23.SuspendLayout();
            this.groupBox22.SuspendLayout();
            this.groupBox11.SuspendLayout();
            this.groupBox17.SuspendLayout();
            this.groupBox28.SuspendLayout();
            this.groupBox16.SuspendLayout();
            this.groupBox21.SuspendLayout();
            this.groupBox13.SuspendLayout();
            this.groupBox12.SuspendLayout();
            this.tabControl3.SuspendLayout();
            this.tabPage8.SuspendLayout();
            this.tabPage9.SuspendLayout();
            this.tabPage10.SuspendLayout();
            this.tabPage7.SuspendLayout();
            this.groupBox14.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox15.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.tabControl2.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.tabPage6.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tabPage13.SuspendLayout();
            this.groupBox27.SuspendLayout();
            this.groupBox26.SuspendLayout();
            this.groupBox25.SuspendLayout();
            this.tabPage12.SuspendLayout();
            this.groupBox33.SuspendLayout();
            this.groupBox44.SuspendLayout();
            this.groupBox43.SuspendLayout();
            this.groupBox42.SuspendLayout();
            this.groupBox41.SuspendLayout();
            this.groupBox40.SuspendLayout();
            this.groupBox39.SuspendLayout();
            this.groupBox38.SuspendLayout();
            this.groupBox37.SuspendLayout();
            this.groupBox36.SuspendLayout();
            this.groupBox35.SuspendLayout();
            this.groupBox34.SuspendLayout();
            this.groupBox30.SuspendLayout();
            this.groupBox32.SuspendLayout();
            this.groupBox31.SuspendLayout();
            this.groupBox29.SuspendLayout();
            this.groupBox24.SuspendLayout();
            this.tabPage11.SuspendLayout();
            this.groupBox_SiteNo.SuspendLayout();
            this.tabPage15.SuspendLayout();
            this.groupBox2_SiteNo.SuspendLayout();
            this.groupBox_VPP.SuspendLayout();
            this.groupBox_VHH.SuspendLayout();
            this.groupBox_VCC.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Msg,
            this.InformationLabel,
            this.TimeLabel,
            this.ProgressLabel,
            this.toolStripStatusLabel1});
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage13);
            this.tabControl1.Controls.Add(this.tabPage12);
            this.tabControl1.Controls.Add(this.tabPage11);
            this.tabControl1.Controls.Add(this.tabPage15);
            this.tabControl1.Controls.Add(this.tabPage14);
            this.tabControl1.Location = new System.Drawing.Point(10, 6);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(673, 560);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControl1_Selecting);
            this.tabControl1.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControl1_Selected);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.SiteNO_btn);
            this.tabPage1.Controls.Add(this.Update_btn);
            this.tabPage1.Controls.Add(this.Buzzer_test_btn);
            this.tabPage1.Controls.Add(this.QC_LED_btn);
            this.tabPage1.Controls.Add(this.QC_btn);
            this.tabPage1.Controls.Add(this.lblTimer4);
            this.tabPage1.Controls.Add(this.lblTimer3);
            this.tabPage1.Controls.Add(this.lblTimer2);
            this.tabPage1.Controls.Add(this.lblTimer1);
            this.tabPage1.Controls.Add(this.listBox4);
            this.tabPage1.Controls.Add(this.listBox3);
            this.tabPage1.Controls.Add(this.listBox2);
            this.tabPage1.Controls.Add(this.listBox1);
            this.tabPage1.Controls.Add(this.Unprotect_btn);
            this.tabPage1.Controls.Add(this.Protect_btn);
            this.tabPage1.Controls.Add(this.Updata_FX3_btn);
            this.tabPage1.Controls.Add(this.Updata_SYS_btn);
            this.tabPage1.Controls.Add(this.SPIPath_TB);
            this.tabPage1.Controls.Add(this.SPI_Browse_btn);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(665, 534);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "QC";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // SiteNO_btn
            // 
            this.SiteNO_btn.Appearance = System.Windows.Forms.Appearance.Button;
            this.SiteNO_btn.Location = new System.Drawing.Point(338, 6);
            this.SiteNO_btn.Name = "SiteNO_btn";
            this.SiteNO_btn.Size = new System.Drawing.Size(75, 23);
            this.SiteNO_btn.TabIndex = 4;
            this.SiteNO_btn.Text = "Site NO";
            this.SiteNO_btn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.SiteNO_btn.UseVisualStyleBackColor = true;
            this.SiteNO_btn.CheckedChanged += new System.EventHandler(this.SiteNO_btn_CheckedChanged);
            // 
            // Update_btn
            // 
            this.Update_btn.Location = new System.Drawing.Point(255, 6);
            this.Update_btn.Name = "Update_btn";
            this.Update_btn.Size = new System.Drawing.Size(75, 23);
            this.Update_btn.TabIndex = 3;
            this.Update_btn.Text = "Update";
            this.Update_btn.UseVisualStyleBackColor = true;
            this.Update_btn.Click += new System.EventHandler(this.Update_btn_Click);
            // 
            // Buzzer_test_btn
            // 
            this.Buzzer_test_btn.Location = new System.Drawing.Point(172, 6);
            this.Buzzer_test_btn.Name = "Buzzer_test_btn";
            this.Buzzer_test_btn.Size = new System.Drawing.Size(75, 23);
            this.Buzzer_test_btn.TabIndex = 2;
            this.Buzzer_test_btn.Text = "Buzzer";
            this.Buzzer_test_btn.UseVisualStyleBackColor = true;
            this.Buzzer_test_btn.Click += new System.EventHandler(this.Buzzer_test_btn_Click);
            // 
            // QC_LED_btn
            // 
            this.QC_LED_btn.Location = new System.Drawing.Point(89, 6);
            this.QC_LED_btn.Name = "QC_LED_btn";
            this.QC_LED_btn.Size = new System.Drawing.Size(75, 23);
            this.QC_LED_btn.TabIndex = 1;
            this.QC_LED_btn.Text = "LED";
            this.QC_LED_btn.UseVisualStyleBackColor = true;
            this.QC_LED_btn.Click += new System.EventHandler(this.QC_LED_btn_Click);
            // 
            // QC_btn
            // 
            this.QC_btn.Location = new System.Drawing.Point(6, 6);
            this.QC_btn.Name = "QC_btn";
            this.QC_btn.Size = new System.Drawing.Size(75, 23);
            this.QC_btn.TabIndex = 0;
            this.QC_btn.Text = "QC";
            this.QC_btn.UseVisualStyleBackColor = true;
            this.QC_btn.Click += new System.EventHandler(this.QC_btn_Click);
            // 
            // lblTimer4
            // 
            this.lblTimer4.AutoSize = true;
            this.lblTimer4.Location = new System.Drawing.Point(498, 38);
            this.lblTimer4.Name = "lblTimer4";
            this.lblTimer4.TabIndex = 9;
            this.lblTimer4.Text = "00:00:00";
            // 
            // lblTimer3
            // 
            this.lblTimer3.AutoSize = true;
            this.lblTimer3.Location = new System.Drawing.Point(334, 38);
            this.lblTimer3.Name = "lblTimer3";
            this.lblTimer3.TabIndex = 8;
            this.lblTimer3.Text = "00:00:00";
            // 
            // lblTimer2
            // 
            this.lblTimer2.AutoSize = true;
            this.lblTimer2.Location = new System.Drawing.Point(170, 38);
            this.lblTimer2.Name = "lblTimer2";
            this.lblTimer2.TabIndex = 7;
            this.lblTimer2.Text = "00:00:00";
            // 
            // lblTimer1
            // 
            this.lblTimer1.AutoSize = true;
            this.lblTimer1.Location = new System.Drawing.Point(6, 38);
            this.lblTimer1.Name = "lblTimer1";
            this.lblTimer1.TabIndex = 6;
            this.lblTimer1.Text = "00:00:00";
            // 
            // listBox4
            // 
            this.listBox4.FormattingEnabled = true;
            this.listBox4.HorizontalScrollbar = true;
            this.listBox4.ItemHeight = 12;
            this.listBox4.Location = new System.Drawing.Point(498, 56);
            this.listBox4.Name = "listBox4";
            this.listBox4.Size = new System.Drawing.Size(158, 412);
            this.listBox4.TabIndex = 13;
            // 
            // listBox3
            // 
            this.listBox3.FormattingEnabled = true;
            this.listBox3.HorizontalScrollbar = true;
            this.listBox3.ItemHeight = 12;
            this.listBox3.Location = new System.Drawing.Point(334, 56);
            this.listBox3.Name = "listBox3";
            this.listBox3.Size = new System.Drawing.Size(158, 412);
            this.listBox3.TabIndex = 12;
            // 
            // listBox2
            // 
            this.listBox2.FormattingEnabled = true;
            this.listBox2.HorizontalScrollbar = true;
            this.listBox2.ItemHeight = 12;
            this.listBox2.Location = new System.Drawing.Point(170, 56);
            this.listBox2.Name = "listBox2";
            this.listBox2.Size = new System.Drawing.Size(158, 412);
            this.listBox2.TabIndex = 11;
            // 
            // listBox1
            // 
            this.listBox1.FormattingEnabled = true;
            this.listBox1.HorizontalScrollbar = true;
            this.listBox1.ItemHeight = 12;
            this.listBox1.Location = new System.Drawing.Point(6, 56);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(158, 412);
            this.listBox1.TabIndex = 10;
            // 
            // Unprotect_btn
            // 
            this.Unprotect_btn.Location = new System.Drawing.Point(580, 505);
            this.Unprotect_btn.Name = "Unprotect_btn";
            this.Unprotect_btn.Size = new System.Drawing.Size(75, 23);
            this.Unprotect_btn.TabIndex = 19;
            this.Unprotect_btn.Text = "Unprotect";
            this.Unprotect_btn.UseVisualStyleBackColor = true;
            this.Unprotect_btn.Click += new System.EventHandler(this.Unprotect_btn_Click);
            // 
            // Protect_btn
            // 
            this.Protect_btn.Location = new System.Drawing.Point(499, 505);
            this.Protect_btn.Name = "Protect_btn";
            this.Protect_btn.Size = new System.Drawing.Size(75, 23);
            this.Protect_btn.TabIndex = 18;
            this.Protect_btn.Text = "Protect";
            this.Protect_btn.UseVisualStyleBackColor = true;
            this.Protect_btn.Click += new System.EventHandler(this.Protect_btn_Click);
            // 
            // Updata_FX3_btn
            // 
            this.Updata_FX3_btn.Location = new System.Drawing.Point(580, 476);
            this.Updata_FX3_btn.Name = "Updata_FX3_btn";
            this.Updata_FX3_btn.Size = new System.Drawing.Size(75, 23);
            this.Updata_FX3_btn.TabIndex = 17;
            this.Updata_FX3_btn.Text = "Update FX3";
            this.Updata_FX3_btn.UseVisualStyleBackColor = true;
            this.Updata_FX3_btn.Click += new System.EventHandler(this.Updata_FX3_btn_Click);
            // 
            // Updata_SYS_btn
            // 
            this.Updata_SYS_btn.Location = new System.Drawing.Point(499, 476);
            this.Updata_SYS_btn.Name = "Updata_SYS_btn";
            this.Updata_SYS_btn.Size = new System.Drawing.Size(75, 23);
            this.Updata_SYS_btn.TabIndex = 16;
            this.Updata_SYS_btn.Text = "Update SYS";
            this.Updata_SYS_btn.UseVisualStyleBackColor = true;
            this.Updata_SYS_btn.Click += new System.EventHandler(this.Updata_SYS_btn_Click);
            // 
            // SPIPath_TB
            // 
            this.SPIPath_TB.Location = new System.Drawing.Point(87, 477);
            this.SPIPath_TB.Name = "SPIPath_TB";
            this.SPIPath_TB.Size = new System.Drawing.Size(400, 22);
            this.SPIPath_TB.TabIndex = 15;
            this.SPIPath_TB.ReadOnly = true;
            this.SPIPath_TB.Text = "";
            // 
            // SPI_Browse_btn
            // 
            this.SPI_Browse_btn.Location = new System.Drawing.Point(6, 476);
            this.SPI_Browse_btn.Name = "SPI_Browse_btn";
            this.SPI_Browse_btn.Size = new System.Drawing.Size(75, 23);
            this.SPI_Browse_btn.TabIndex = 14;
            this.SPI_Browse_btn.Text = "Browse";
            this.SPI_Browse_btn.UseVisualStyleBackColor = true;
            this.SPI_Browse_btn.Click += new System.EventHandler(this.SPI_Browse_btn_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.groupBox20);
            this.tabPage2.Controls.Add(this.groupBox19);
            this.tabPage2.Controls.Add(this.groupBox18);
            this.tabPage2.Controls.Add(this.groupBox3);
            this.tabPage2.Controls.Add(this.groupBox1);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(665, 534);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "FX3";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // groupBox20
            // 
            this.groupBox20.Controls.Add(this.FX3Version_label);
            this.groupBox20.Location = new System.Drawing.Point(307, 6);
            this.groupBox20.Name = "groupBox20";
            this.groupBox20.Size = new System.Drawing.Size(350, 45);
            this.groupBox20.TabIndex = 2;
            this.groupBox20.Text = "FX3 Version";
            // 
            // FX3Version_label
            // 
            this.FX3Version_label.AutoSize = true;
            this.FX3Version_label.Location = new System.Drawing.Point(6, 20);
            this.FX3Version_label.Name = "FX3Version_label";
            this.FX3Version_label.TabIndex = 0;
            this.FX3Version_label.Text = "-";
            // 
            // groupBox19
            // 
            this.groupBox19.Controls.Add(this.FX3toSYS_btn);
            this.groupBox19.Controls.Add(this.I2C_Data_box);
            this.groupBox19.Controls.Add(this.label2);
            this.groupBox19.Controls.Add(this.Sub_CMD_box);
            this.groupBox19.Controls.Add(this.label1);
            this.groupBox19.Location = new System.Drawing.Point(307, 57);
            this.groupBox19.Name = "groupBox19";
            this.groupBox19.Size = new System.Drawing.Size(350, 50);
            this.groupBox19.TabIndex = 3;
            this.groupBox19.Text = "FX3 -> SYS";
            // 
            // FX3toSYS_btn
            // 
            this.FX3toSYS_btn.Location = new System.Drawing.Point(262, 17);
            this.FX3toSYS_btn.Name = "FX3toSYS_btn";
            this.FX3toSYS_btn.Size = new System.Drawing.Size(75, 23);
            this.FX3toSYS_btn.TabIndex = 4;
            this.FX3toSYS_btn.Text = "Send";
            this.FX3toSYS_btn.UseVisualStyleBackColor = true;
            this.FX3toSYS_btn.Click += new System.EventHandler(this.FX3toSYS_btn_Click);
            // 
            // I2C_Data_box
            // 
            this.I2C_Data_box.Location = new System.Drawing.Point(170, 18);
            this.I2C_Data_box.Name = "I2C_Data_box";
            this.I2C_Data_box.Size = new System.Drawing.Size(80, 22);
            this.I2C_Data_box.TabIndex = 3;
            this.I2C_Data_box.MaxLength = 8;
            this.I2C_Data_box.Text = "0";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(128, 22);
            this.label2.Name = "label2";
            this.label2.TabIndex = 2;
            this.label2.Text = "Data :";
            // 
            // Sub_CMD_box
            // 
            this.Sub_CMD_box.Location = new System.Drawing.Point(80, 18);
            this.Sub_CMD_box.Name = "Sub_CMD_box";
            this.Sub_CMD_box.Size = new System.Drawing.Size(40, 22);
            this.Sub_CMD_box.TabIndex = 1;
            this.Sub_CMD_box.MaxLength = 2;
            this.Sub_CMD_box.Text = "0";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 22);
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            this.label1.Text = "Sub CMD :";
            // 
            // groupBox18
            // 
            this.groupBox18.Controls.Add(this.convert_btn);
            this.groupBox18.Controls.Add(this.R_ID_btn);
            this.groupBox18.Controls.Add(this.SYS_SPI);
            this.groupBox18.Controls.Add(this.FX3_SPI);
            this.groupBox18.Controls.Add(this.Erase_btn);
            this.groupBox18.Controls.Add(this.Blank_btn);
            this.groupBox18.Controls.Add(this.Read_btn);
            this.groupBox18.Controls.Add(this.Vry_btn);
            this.groupBox18.Controls.Add(this.PGM_btn);
            this.groupBox18.Controls.Add(this.SPIPath_TextBox);
            this.groupBox18.Controls.Add(this.SPI_Browse_Button);
            this.groupBox18.Location = new System.Drawing.Point(307, 113);
            this.groupBox18.Name = "groupBox18";
            this.groupBox18.Size = new System.Drawing.Size(350, 135);
            this.groupBox18.TabIndex = 4;
            this.groupBox18.Text = "SPI Flash";
            // 
            // convert_btn
            // 
            this.convert_btn.Location = new System.Drawing.Point(267, 104);
            this.convert_btn.Name = "convert_btn";
            this.convert_btn.Size = new System.Drawing.Size(75, 23);
            this.convert_btn.TabIndex = 10;
            this.convert_btn.Text = "Convert";
            this.convert_btn.UseVisualStyleBackColor = true;
            this.convert_btn.Click += new System.EventHandler(this.convert_btn_Click);
            // 
            // R_ID_btn
            // 
            this.R_ID_btn.Location = new System.Drawing.Point(6, 75);
            this.R_ID_btn.Name = "R_ID_btn";
            this.R_ID_btn.Size = new System.Drawing.Size(75, 23);
            this.R_ID_btn.TabIndex = 4;
            this.R_ID_btn.Text = "Read ID";
            this.R_ID_btn.UseVisualStyleBackColor = true;
            this.R_ID_btn.Click += new System.EventHandler(this.R_ID_btn_Click);
            // 
            // SYS_SPI
            // 
            this.SYS_SPI.AutoSize = true;
            this.SYS_SPI.Checked = true;
            this.SYS_SPI.Location = new System.Drawing.Point(6, 21);
            this.SYS_SPI.Name = "SYS_SPI";
            this.SYS_SPI.Size = new System.Drawing.Size(47, 16);
            this.SYS_SPI.TabIndex = 0;
            this.SYS_SPI.TabStop = true;
            this.SYS_SPI.Text = "SYS";
            this.SYS_SPI.UseVisualStyleBackColor = true;
            // 
            // FX3_SPI
            // 
            this.FX3_SPI.AutoSize = true;
            this.FX3_SPI.Location = new System.Drawing.Point(66, 21);
            this.FX3_SPI.Name = "FX3_SPI";
            this.FX3_SPI.Size = new System.Drawing.Size(43, 16);
            this.FX3_SPI.TabIndex = 1;
            this.FX3_SPI.Text = "FX3";
            this.FX3_SPI.UseVisualStyleBackColor = true;
            // 
            // Erase_btn
            // 
            this.Erase_btn.Location = new System.Drawing.Point(87, 75);
            this.Erase_btn.Name = "Erase_btn";
            this.Erase_btn.Size = new System.Drawing.Size(75, 23);
            this.Erase_btn.TabIndex = 5;
            this.Erase_btn.Text = "Erase";
            this.Erase_btn.UseVisualStyleBackColor = true;
            this.Erase_btn.Click += new System.EventHandler(this.Erase_btn_Click);
            // 
            // Blank_btn
            // 
            this.Blank_btn.Location = new System.Drawing.Point(168, 75);
            this.Blank_btn.Name = "Blank_btn";
            this.Blank_btn.Size = new System.Drawing.Size(75, 23);
            this.Blank_btn.TabIndex = 6;
            this.Blank_btn.Text = "Blank";
            this.Blank_btn.UseVisualStyleBackColor = true;
            this.Blank_btn.Click += new System.EventHandler(this.Blank_btn_Click);
            // 
            // Read_btn
            // 
            this.Read_btn.Location = new System.Drawing.Point(6, 104);
            this.Read_btn.Name = "Read_btn";
            this.Read_btn.Size = new System.Drawing.Size(75, 23);
            this.Read_btn.TabIndex = 7;
            this.Read_btn.Text = "Read";
            this.Read_btn.UseVisualStyleBackColor = true;
            this.Read_btn.Click += new System.EventHandler(this.Read_btn_Click);
            // 
            // Vry_btn
            // 
            this.Vry_btn.Location = new System.Drawing.Point(168, 104);
            this.Vry_btn.Name = "Vry_btn";
            this.Vry_btn.Size = new System.Drawing.Size(75, 23);
            this.Vry_btn.TabIndex = 9;
            this.Vry_btn.Text = "Verify";
            this.Vry_btn.UseVisualStyleBackColor = true;
            this.Vry_btn.Click += new System.EventHandler(this.Vry_btn_Click);
            // 
            // PGM_btn
            // 
            this.PGM_btn.Location = new System.Drawing.Point(87, 104);
            this.PGM_btn.Name = "PGM_btn";
            this.PGM_btn.Size = new System.Drawing.Size(75, 23);
            this.PGM_btn.TabIndex = 8;
            this.PGM_btn.Text = "Program";
            this.PGM_btn.UseVisualStyleBackColor = true;
            this.PGM_btn.Click += new System.EventHandler(this.PGM_btn_Click);
            // 
            // SPIPath_TextBox
            // 
            this.SPIPath_TextBox.Location = new System.Drawing.Point(87, 46);
            this.SPIPath_TextBox.Name = "SPIPath_TextBox";
            this.SPIPath_TextBox.Size = new System.Drawing.Size(255, 22);
            this.SPIPath_TextBox.TabIndex = 3;
            this.SPIPath_TextBox.ReadOnly = true;
            this.SPIPath_TextBox.Text = "";
            // 
            // SPI_Browse_Button
            // 
            this.SPI_Browse_Button.Location = new System.Drawing.Point(6, 45);
            this.SPI_Browse_Button.Name = "SPI_Browse_Button";
            this.SPI_Browse_Button.Size = new System.Drawing.Size(75, 23);
            this.SPI_Browse_Button.TabIndex = 2;
            this.SPI_Browse_Button.Text = "Browse";
            this.SPI_Browse_Button.UseVisualStyleBackColor = true;
            this.SPI_Browse_Button.Click += new System.EventHandler(this.SPI_Browse_Button_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.Buzzer_OFF_btn);
            this.groupBox3.Controls.Add(this.Buzzer_ON_btn);
            this.groupBox3.Controls.Add(this.Yes_Key_State);
            this.groupBox3.Controls.Add(this.READ_AS_CONF_DONE);
            this.groupBox3.Controls.Add(this.Read_SiteNo);
            InitializeComponentPart2();
            InitializeComponentPart3();
            InitializeComponentPart4();
            InitializeComponentPart5();
            InitializeComponentPart6();
        }
    }
}
