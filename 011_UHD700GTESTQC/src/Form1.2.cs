/*
 * Runs the tester's startup and its USB command layer. At form display it maps designer controls
 * into indexable arrays. It then finds each matching CyUSB unit, reads the unit's site number, and
 * adds it to Bank. The unit is configured from the SYS200G resource, with one retry if the header
 * check fails. Duplicate site numbers are then rejected, and each unit gets the LCU_300G2_TEST
 * image. The only shared link to a unit is its index in Bank: every helper takes that index as
 * "device", and the USB_Transfer overloads pick an endpoint pair from byte 6 of the 12-byte
 * command. Timer_Tick refreshes elapsed-time labels and re-enables the buttons once all worker
 * threads have ended.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CyUSB;
using System.Threading;
using System.IO;


namespace UHD_700G_TEST_QC
{
    public partial class Form1 : Form
    {
        private void Form1_Shown(object sender, EventArgs e)
        {
            byte[] CMD_OUT = new byte[12];
            byte[] CMD_IN = new byte[12];
            String Product_ID = "";
            int ME_Ver = 0;
            // Packs four version bytes big-endian, first byte highest; bytes {0x01,0x02,0x03,0x04}
            // give 0x01020304.
            int SYS_Ver = (int)(SYS_Update_Ver[0] << 24 | SYS_Update_Ver[1] << 16 | SYS_Update_Ver[2] << 8 | SYS_Update_Ver[3]);
            int FX3_Ver = (int)(FX3_Update_Ver[0] << 24 | FX3_Update_Ver[1] << 16 | FX3_Update_Ver[2] << 8 | FX3_Update_Ver[3]);
            int Rtn;
            int Result = 0;
            int i = 0;
            int device;
            int j = 0;
            bool Process_Flag = false;
            // Fixed-size work buffer for the SYS200G image. Array.Copy fills it from offset 0 and
            // throws if the resource is longer, and any tail past the resource stays zero.
            byte[] ALL_300G2_200Gbps = new byte[1191788];
            byte[] Byte_Update_LCU;
            int Count = 0;
            Thread t1;

            for (i = 0; i < 12; i++)
            {
                CMD_OUT[i] = 0;
            }
           
            // Lists only devices bound to the CyUSB driver; the loop below filters them further by
            // vendor and product ID.
            usbDevices = new USBDeviceList(CyConst.DEVICES_CYUSB);
            // Starts Timer_Tick, which reads the stopwatch and lblTimer arrays filled below, so
            // those arrays are set before the first tick can run on this UI thread.
            Timer.Enabled = true;
            tabControl1.SelectedIndex = 6;
            // The following assignments copy designer controls into arrays so later code can
            // address a site, LED, ADC channel or register box by number rather than by name.
            SiteNo_radioButton[0] = SiteNo_radioButton0;
            SiteNo_radioButton[1] = SiteNo_radioButton1;
            SiteNo_radioButton[2] = SiteNo_radioButton2;
            SiteNo_radioButton[3] = SiteNo_radioButton3;
            SiteNo_radioButton[4] = SiteNo_radioButton4;
            SiteNo_radioButton[5] = SiteNo_radioButton5;
            SiteNo_radioButton[6] = SiteNo_radioButton6;
            SiteNo_radioButton[7] = SiteNo_radioButton7;

            SiteNo_radioBtn[0] = SiteNo_radioButton00;
            SiteNo_radioBtn[1] = SiteNo_radioButton11;
            SiteNo_radioBtn[2] = SiteNo_radioButton22;
            SiteNo_radioBtn[3] = SiteNo_radioButton33;
            SiteNo_radioBtn[4] = SiteNo_radioButton44;
            SiteNo_radioBtn[5] = SiteNo_radioButton55;
            SiteNo_radioBtn[6] = SiteNo_radioButton66;
            SiteNo_radioBtn[7] = SiteNo_radioButton77;
            
            #region System Assignment
            stopwatch[0] = stopwatch1;
            stopwatch[1] = stopwatch2;
            stopwatch[2] = stopwatch3;
            stopwatch[3] = stopwatch4;
            stopwatch[4] = stopwatch5;

            display[0] = listBox1;
            display[1] = listBox2;
            display[2] = listBox3;
            display[3] = listBox4;

            Site_FX3_rbtn[0] = Site1_rbtn;
            Site_FX3_rbtn[1] = Site2_rbtn;
            Site_FX3_rbtn[2] = Site3_rbtn;
            Site_FX3_rbtn[3] = Site4_rbtn;
            Site_SYS_rbtn[0] = Site1s_rbtn;
            Site_SYS_rbtn[1] = Site2s_rbtn;
            Site_SYS_rbtn[2] = Site3s_rbtn;
            Site_SYS_rbtn[3] = Site4s_rbtn;
            Site_Test_rbtn[0] = Site1t_rbtn;
            Site_Test_rbtn[1] = Site2t_rbtn;
            Site_Test_rbtn[2] = Site3t_rbtn;
            Site_Test_rbtn[3] = Site4t_rbtn;
            lblTimer[0] = lblTimer1;
            lblTimer[1] = lblTimer2;
            lblTimer[2] = lblTimer3;
            lblTimer[3] = lblTimer4;

            // The LED and ADC arrays are indexed through the eRedLED, eGreenLED and eADC enum
            // values, so slot order follows the enums rather than the control name suffixes.
            Red_LED[(int)eRedLED.RED_LED1] = Red_CheckBox1;
            Red_LED[(int)eRedLED.RED_LED2] = Red_CheckBox2;
            Red_LED[(int)eRedLED.RED_LED3] = Red_CheckBox3;
            Red_LED[(int)eRedLED.RED_LED4] = Red_CheckBox4;
            Red_LED[(int)eRedLED.RED_LED5] = Red_CheckBox5;
            Red_LED[(int)eRedLED.RED_LED6] = Red_CheckBox6;
            Red_LED[(int)eRedLED.RED_LED7] = Red_CheckBox7;
            Red_LED[(int)eRedLED.RED_LED8] = Red_CheckBox8;
            Red_LED[(int)eRedLED.RED_LED9] = Red_CheckBox9;
            Red_LED[(int)eRedLED.RED_LED10] = Red_CheckBox10;
            Red_LED[(int)eRedLED.RED_LED11] = Red_CheckBox11;
            Red_LED[(int)eRedLED.RED_LED12] = Red_CheckBox12;
            Red_LED[(int)eRedLED.RED_LED13] = Red_CheckBox13;
            Red_LED[(int)eRedLED.RED_LED14] = Red_CheckBox14;
            Red_LED[(int)eRedLED.RED_LED15] = Red_CheckBox15;
            Red_LED[(int)eRedLED.RED_LED16] = Red_CheckBox16;

            Green_LED[(int)eGreenLED.GREEN_LED_1] = Green_CheckBox1;
            Green_LED[(int)eGreenLED.GREEN_LED_2] = Green_CheckBox2;
            Green_LED[(int)eGreenLED.GREEN_LED_3] = Green_CheckBox3;
            Green_LED[(int)eGreenLED.GREEN_LED_4] = Green_CheckBox4;
            Green_LED[(int)eGreenLED.GREEN_LED_5] = Green_CheckBox5;
            Green_LED[(int)eGreenLED.GREEN_LED_6] = Green_CheckBox6;
            Green_LED[(int)eGreenLED.GREEN_LED_7] = Green_CheckBox7;
            Green_LED[(int)eGreenLED.GREEN_LED_8] = Green_CheckBox8;
            Green_LED[(int)eGreenLED.GREEN_LED_9] = Green_CheckBox9;
            Green_LED[(int)eGreenLED.GREEN_LED_10] = Green_CheckBox10;
            Green_LED[(int)eGreenLED.GREEN_LED_11] = Green_CheckBox11;
            Green_LED[(int)eGreenLED.GREEN_LED_12] = Green_CheckBox12;
            Green_LED[(int)eGreenLED.GREEN_LED_13] = Green_CheckBox13;
            Green_LED[(int)eGreenLED.GREEN_LED_14] = Green_CheckBox14;
            Green_LED[(int)eGreenLED.GREEN_LED_15] = Green_CheckBox15;
            Green_LED[(int)eGreenLED.GREEN_LED_16] = Green_CheckBox16;

            VCP1[0] = VCP1_1_checkBox;
            VCP1[1] = VCP1_2_checkBox;
            VCP1[2] = VCP1_3_checkBox;
            VCP1[3] = VCP1_4_checkBox;
            VCP1[4] = VCP1_5_checkBox;
            VCP1[5] = VCP1_6_checkBox;
            VCP1[6] = VCP1_7_checkBox;
            VCP1[7] = VCP1_8_checkBox;

            VCP2[0] = VCP2_1_checkBox;
            VCP2[1] = VCP2_2_checkBox;
            VCP2[2] = VCP2_3_checkBox;
            VCP2[3] = VCP2_4_checkBox;
            VCP2[4] = VCP2_5_checkBox;
            VCP2[5] = VCP2_6_checkBox;
            VCP2[6] = VCP2_7_checkBox;
            VCP2[7] = VCP2_8_checkBox;

            VPP1[0] = VPP1_1_checkBox;
            VPP1[1] = VPP1_2_checkBox;
            VPP1[2] = VPP1_3_checkBox;
            VPP1[3] = VPP1_4_checkBox;
            VPP1[4] = VPP1_5_checkBox;
            VPP1[5] = VPP1_6_checkBox;
            VPP1[6] = VPP1_7_checkBox;
            VPP1[7] = VPP1_8_checkBox;

            VPP2[0] = VPP2_1_checkBox;
            VPP2[1] = VPP2_2_checkBox;
            VPP2[2] = VPP2_3_checkBox;
            VPP2[3] = VPP2_4_checkBox;
            VPP2[4] = VPP2_5_checkBox;
            VPP2[5] = VPP2_6_checkBox;
            VPP2[6] = VPP2_7_checkBox;
            VPP2[7] = VPP2_8_checkBox;

            FVIO[0] = FVIO_1_CB;
            FVIO[1] = FVIO_2_CB;
            FVIO[2] = FVIO_3_CB;
            FVIO[3] = FVIO_4_CB;
            FVIO[4] = FVIO_5_CB;
            FVIO[5] = FVIO_6_CB;
            FVIO[6] = FVIO_7_CB;
            FVIO[7] = FVIO_8_CB;

            ADC_Voltage[(int)eADC.ADC0] = ADC_Voltage_Label1;
            ADC_Voltage[(int)eADC.ADC1] = ADC_Voltage_Label2;
            ADC_Voltage[(int)eADC.ADC2] = ADC_Voltage_Label3;
            ADC_Voltage[(int)eADC.ADC3] = ADC_Voltage_Label4;
            ADC_Voltage[(int)eADC.ADC4] = ADC_Voltage_Label5;
            ADC_Voltage[(int)eADC.ADC5] = ADC_Voltage_Label6;
            ADC_Voltage[(int)eADC.ADC6] = ADC_Voltage_Label7;
            ADC_Voltage[(int)eADC.ADC7] = ADC_Voltage_Label8;
            ADC_Voltage[(int)eADC.ADC8] = ADC_Voltage_Label9;
            ADC_Voltage[(int)eADC.ADC9] = ADC_Voltage_Label10;
            ADC_Voltage[(int)eADC.ADC10] = ADC_Voltage_Label11;
            ADC_Voltage[(int)eADC.ADC11] = ADC_Voltage_Label12;
            ADC_Voltage[(int)eADC.ADC12] = ADC_Voltage_Label13;
            ADC_Voltage[(int)eADC.ADC13] = ADC_Voltage_Label14;
            ADC_Voltage[(int)eADC.ADC14] = ADC_Voltage_Label15;
            ADC_Voltage[(int)eADC.ADC15] = ADC_Voltage_Label16;
            ADC_Voltage[(int)eADC.ADC16] = ADC_Voltage_Label17;
            ADC_Voltage[(int)eADC.ADC17] = ADC_Voltage_Label18;
            ADC_Voltage[(int)eADC.ADC18] = ADC_Voltage_Label19;
            ADC_Voltage[(int)eADC.ADC19] = ADC_Voltage_Label20;
            ADC_Voltage[(int)eADC.ADC20] = ADC_Voltage_Label21;
            ADC_Voltage[(int)eADC.ADC21] = ADC_Voltage_Label22;
            ADC_Voltage[(int)eADC.ADC22] = ADC_Voltage_Label23;
            ADC_Voltage[(int)eADC.ADC23] = ADC_Voltage_Label24;
            ADC_Voltage[(int)eADC.ADC24] = ADC_Voltage_Label25;
            ADC_Voltage[(int)eADC.ADC25] = ADC_Voltage_Label26;
            ADC_Voltage[(int)eADC.ADC26] = ADC_Voltage_Label27;
            ADC_Voltage[(int)eADC.ADC27] = ADC_Voltage_Label28;
            ADC_Voltage[(int)eADC.ADC28] = ADC_Voltage_Label29;
            ADC_Voltage[(int)eADC.ADC29] = ADC_Voltage_Label30;
            ADC_Voltage[(int)eADC.ADC30] = ADC_Voltage_Label31;
            ADC_Voltage[(int)eADC.ADC31] = ADC_Voltage_Label32;

            UART_Dut[0] = UART_Dut1_LB;
            UART_Dut[1] = UART_Dut2_LB;
            UART_Dut[2] = UART_Dut3_LB;
            UART_Dut[3] = UART_Dut4_LB;
            UART_Dut[4] = UART_Dut5_LB;
            UART_Dut[5] = UART_Dut6_LB;
            UART_Dut[6] = UART_Dut7_LB;
            UART_Dut[7] = UART_Dut8_LB;

            Reg_tb[0] = Reg0_tb;
            Reg_tb[1] = Reg1_tb;
            Reg_tb[2] = Reg2_tb;
            Reg_tb[3] = Reg3_tb;
            Reg_tb[4] = Reg4_tb;
            Reg_tb[5] = Reg5_tb;
            Reg_tb[6] = Reg6_tb;
            Reg_tb[7] = Reg7_tb;
            Reg_tb[8] = Reg8_tb;
            Reg_tb[9] = Reg9_tb;
            Reg_tb[10] = Reg10_tb;
            Reg_tb[11] = Reg11_tb;
            Reg_tb[12] = Reg12_tb;
            Reg_tb[13] = Reg13_tb;
            Reg_tb[14] = Reg14_tb;
            Reg_tb[15] = Reg15_tb;
            #endregion

            // Removes these pages from the tab strip only; the page objects and their controls
            // still exist and keep the references taken above.
            tabControl1.TabPages.Remove(tabPage1);
            tabControl1.TabPages.Remove(tabPage2);
            tabControl1.TabPages.Remove(tabPage12);
            tabControl1.TabPages.Remove(tabPage13);
            tabControl1.TabPages.Remove(tabPage3);

            // Clears the eight per-site tables. Fail marks "no unit", and the later loops test
            // USBFoundNo[i] != Fail and SiteNo[i] != null to find occupied sites.
            for (i = 0; i < 8; i++)
            {
                SiteNo[i] = null;
                Site_state[i] = Fail;
                USBFoundNo[i] = Fail;
                USBSiteNo[i] = Fail;
            }

            // device counts units configured so far and is also the Bank index of the unit being
            // configured. It rises only after a successful configuration, and any failure returns,
            // so it stays equal to Bank.Count - 1 during configuration.
            device = 0;
            this.Cursor = Cursors.WaitCursor;

            #region FX3
            // j is the enumeration index and also indexes the four-entry display and site
            // radio-button arrays, so matching units must appear within the first four list
            // positions.
            for (j = 0; j < usbDevices.Count; j++)
            {
                USBDevice usb = new USBDevice();
                usb.CyUSBDevice = usbDevices[j] as CyUSBDevice;
                if (usb.CyUSBDevice.ProductID == 0xFDF9 && usb.CyUSBDevice.VendorID == 0x4b4)
                {

                    type[j] = 3;
                    Product_ID = "ALL-300G2";
                    display[j].Items.Add(Product_ID);
                    Product_ID = "VID : " + usb.CyUSBDevice.VendorID.ToString("X4") + "\r\n";
                    Product_ID = Product_ID + " - PID : " + usb.CyUSBDevice.ProductID.ToString("X4") + "\r\n";
                    display[j].Items.Add(Product_ID);

                    // Endpoint addresses follow the USB convention that bit 7 set means IN, so
                    // 0x01/0x81 form the C/R pair and 0x02/0x82 the F pair that USB_Transfer
                    // selects between.
                    usb.outEndpoint_C = usb.CyUSBDevice.EndPointOf((byte)0x01) as CyBulkEndPoint;
                    usb.inEndpoint_R  = usb.CyUSBDevice.EndPointOf((byte)0x81) as CyBulkEndPoint;
                    usb.outEndpoint_F = usb.CyUSBDevice.EndPointOf((byte)0x02) as CyBulkEndPoint;
                    usb.inEndpoint_F  = usb.CyUSBDevice.EndPointOf((byte)0x82) as CyBulkEndPoint;

                    // Each bulk transfer on these endpoints waits up to 5000 ms before XferData
                    // reports failure.
                    usb.outEndpoint_C.TimeOut = 5000;
                    usb.inEndpoint_R.TimeOut = 5000;
                    usb.outEndpoint_F.TimeOut = 5000;
                    usb.inEndpoint_F.TimeOut = 5000;

                    // First command on the F pair. Its reply is read and discarded, and a 5 ms
                    // pause follows before the site query is sent.
                    CMD_OUT[0] = 0x01;
                    CMD_OUT[1] = 0x00;
                    CMD_OUT[2] = 0x00;
                    CMD_OUT[3] = 0x00;
                    CMD_OUT[4] = 0x00;
                    CMD_OUT[5] = 0x00;
                    CMD_OUT[6] = 0xfb;
                    CMD_OUT[7] = 0x00;
                    CMD_OUT[8] = 0x00;
                    CMD_OUT[9] = 0x00;
                    CMD_OUT[10] = 0x00;
                    CMD_OUT[11] = 0x00;
                    usb.outEndpoint_F.XferData(ref CMD_OUT, ref CMD_OUT_SIZE);
                    usb.inEndpoint_F.XferData(ref CMD_IN, ref CMD_IN_SIZE);
                    Thread.Sleep(5);

                    // Site query: reply byte 1 is the unit's site number. It indexes the
                    // eight-entry site tables, so it must be 0..7, and it is shown on the radio
                    // buttons and in the list box.
                    CMD_OUT[0] = 0x80;
                    CMD_OUT[1] = 0x00;
                    CMD_OUT[2] = 0x00;
                    CMD_OUT[3] = 0x00;
                    CMD_OUT[4] = 0x00;
                    CMD_OUT[5] = 0x00;
                    CMD_OUT[6] = 0xfb;
                    CMD_OUT[7] = 0x00;
                    CMD_OUT[8] = 0x00;
                    CMD_OUT[9] = 0x00;
                    CMD_OUT[10] = 0x00;
                    CMD_OUT[11] = 0x00;
                    usb.outEndpoint_F.XferData(ref CMD_OUT, ref CMD_OUT_SIZE);
                    usb.inEndpoint_F.XferData(ref CMD_IN, ref CMD_IN_SIZE);
                    SiteNo_radioButton[CMD_IN[1]].Enabled = true;
                    SiteNo_radioButton[CMD_IN[1]].Visible = true;
                    SiteNo_radioBtn[CMD_IN[1]].Enabled = true;
                    SiteNo_radioBtn[CMD_IN[1]].Visible = true;
                    // SiteNo and USBSiteNo are indexed by site number, while Site_state and the
                    // radio-button arrays are indexed by enumeration position j.
                    SiteNo[CMD_IN[1]] = usb;
                    USBFoundNo[CMD_IN[1]] = device;
                   	USBSiteNo[CMD_IN[1]] = (int)CMD_IN[1];
                    Site_FX3_rbtn[j].Text = CMD_IN[1].ToString();
                    Site_SYS_rbtn[j].Text = CMD_IN[1].ToString();
                    Site_Test_rbtn[j].Text = CMD_IN[1].ToString();
                    Site_state[j] = (int)CMD_IN[1];
                    Product_ID = "Site NO : " + CMD_IN[1].ToString() + "\r\n";
					display[j].Items.Add(Product_ID);

					Site_FX3_rbtn[j].Enabled = true;
					Site_SYS_rbtn[j].Enabled = true;
					Site_Test_rbtn[j].Enabled = true;
					// Selects the first radio button of each group whichever unit is being
					// handled, so the first slot ends up checked.
					Site_FX3_rbtn[0].Checked = true;
					Site_SYS_rbtn[0].Checked = true;
					Site_Test_rbtn[0].Checked = true;
					
					EN_btn(true);
					// Added before configuration so the helpers below can reach the unit through
					// Bank[device].
					Bank.Add(usb);
					
					// Drives the control lines into the state used for loading, copies the SYS200G
					// resource into the work buffer and runs PS_Configuration; 0 means success.
					RST_SYS_SR(device);
					SPI_SEL_Lo_RS(device);
                    MSEL1_Lo_RS(device);
                    SYS_nReset_Lo(device);
                    Array.Copy(Properties.Resources.SYS200G, 0, ALL_300G2_200Gbps, 0, Properties.Resources.SYS200G.Length);
                    Result = PS_Configuration(device, ALL_300G2_200Gbps);
                    if (Result == 0)
                    {
                        // After a successful load, releases reset, raises SPI select, resets the
                        // RDC and sets SRAM-to-FIFO auto mode, then verifies the header with
                        // Check_200G_Header (0 = good).
                        SYS_nReset_Hi(device);
                        SPI_SEL_Hi_RS(device);
                        ResetRDC(device);
                        SetSRAMToFIFOAuto(device);

                        Result =  Check_200G_Header(device);
                        if(Result == 0)
						{
							// Finishing sequence: raise MSEL1, run Tri_nConfig_RS, wait 100 ms,
							// pulse SYS reset low then high. The unit is then counted and
							// Process_Flag records that at least one unit is ready.
							MSEL1_Hi_RS(device);
							Tri_nConfig_RS(device);
							Thread.Sleep(100);
							SYS_nReset_Lo(device);
							SYS_nReset_Hi(device);
							device++;
							Process_Flag = true;
						}
						else
						{
							// A failed header check repeats the whole load sequence once; a second
							// failure of either step shows the error box and returns with the
							// controls still disabled.
							RST_SYS_SR(device);
							SPI_SEL_Lo_RS(device);
							MSEL1_Lo_RS(device);
							SYS_nReset_Lo(device);
							Array.Copy(Properties.Resources.SYS200G, 0, ALL_300G2_200Gbps, 0, Properties.Resources.SYS200G.Length);
							Result = PS_Configuration(device, ALL_300G2_200Gbps);
							if (Result == 0)
							{
								SYS_nReset_Hi(device);
								SPI_SEL_Hi_RS(device);
								ResetRDC(device);
								SetSRAMToFIFOAuto(device);

								Result = Check_200G_Header(device);
								if (Result == 0)
								{
									MSEL1_Hi_RS(device);
									Tri_nConfig_RS(device);
									Thread.Sleep(100);
									SYS_nReset_Lo(device);
									SYS_nReset_Hi(device);
									device++;
									Process_Flag = true;
								}
								else
								{
									this.Cursor = Cursors.Default;
									MessageBox.Show(this, "200G configuration fail.\n\r", "site #" + USBSiteNo[(int)CMD_IN[1]].ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
									return;
								}
							}
							else
							{
								this.Cursor = Cursors.Default;
								MessageBox.Show(this, "200G configuration fail.\n\r", "site #" + USBSiteNo[(int)CMD_IN[1]].ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
								return;
							}
						}
					}
					else
					{
						// A failed first PS_Configuration is not retried; startup stops here.
						this.Cursor = Cursors.Default;
						MessageBox.Show(this, "200G configuration fail.\n\r", "site #" + USBSiteNo[(int)CMD_IN[1]].ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}

                }
            }
            #endregion

            // For each i whose SiteNo slot is set, compares Site_state[i] with every later entry
            // up to usbDevices.Count. Any equal pair aborts startup before the LCU update.
            for (i = 0; i < usbDevices.Count; i++)
            {
                if (SiteNo[i] != null)
                {
                    for (j = i + 1; j < usbDevices.Count; j++)
                    {
                        if (Site_state[i] == Site_state[j])
                        {
                            this.Cursor = Cursors.Default;
                            MessageBox.Show(this, "Error Detected on Site No.\n\r", "ALL-300G2 Status", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                }
            }

            // 0x130000 (1,245,184) byte buffer for the LCU image. The resource is copied to offset
            // 0 and the remaining bytes stay zero.
            Byte_Update_LCU = new byte[0x130000];

            Array.Copy(Properties.Resources.LCU_300G2_TEST, 0, Byte_Update_LCU, 0, Properties.Resources.LCU_300G2_TEST.Length);

            #region Check LCU SYS-F AND R & MEM ACCESS FLAG & ME Check
            // Checks the radio buttons for the lowest site number that has a unit and records that
            // site in ALL700G.USB_Site_No.
            for (i = 0; i < 8; i++)
            {
                if (SiteNo[i] != null)
                {
                    this.SiteNo_radioButton[i].Checked = true;
                    this.SiteNo_radioBtn[i].Checked = true;
                    ALL700G.USB_Site_No = i;
                    break;
                }
            }

            // Walks sites in site-number order and converts each occupied site back to its Bank
            // index through USBFoundNo.
            for (i = 0; i < 8; i++)
            {
                if (USBFoundNo[i] != Fail)
                {
                    device = USBFoundNo[i];
                    // Version query on the C/R pair. Reply bytes 1..4 are packed little-endian, so
                    // bytes 1..4 = 0x04,0x03,0x02,0x01 give 0x01020304. On failure ME_Ver keeps
                    // its previous value, 0 for the first site.
                    CMD_OUT[0] = 0xFE;
                    CMD_OUT[1] = 0x00;
                    CMD_OUT[2] = 0x00;
                    CMD_OUT[3] = 0x00;
                    CMD_OUT[4] = 0x00;
                    CMD_OUT[6] = Fail;
                    CMD_OUT[8] = 0x00;
                    CMD_OUT[9] = 0x00;
                    CMD_OUT[10] = 0x00;
                    CMD_OUT[11] = 0x00;
                    CMD_OUT[5] = 0x00;
                    CMD_OUT[7] = 0x00;
                    Rtn = USB_Transfer(device, CMD_OUT, ref CMD_IN);
                    if (Rtn != 0) Msg.Text = "SYS CMD Fail - Get SYS Version";
                    else ME_Ver = CMD_IN[4] << 24 | CMD_IN[3] << 16 | CMD_IN[2] << 8 | CMD_IN[1];
                    Msg.Text = "Updating LCU of site #" + USBSiteNo[i].ToString() + " ...";
                    CMD_OUT[0] = 0x0F;
                    CMD_OUT[1] = 0x9A;
                    CMD_OUT[2] = 0x00;
                    CMD_OUT[3] = 0x00;
                    CMD_OUT[4] = 0x00;
                    CMD_OUT[6] = 0xFE;
                    CMD_OUT[8] = 0x00;
                    CMD_OUT[9] = 0x00;
                    CMD_OUT[10] = 0x00;
                    CMD_OUT[11] = 0x00;
                    CMD_OUT[5] = 0x00;
                    CMD_OUT[7] = 0x00;
                    Rtn = USB_Transfer(Count, CMD_OUT, ref CMD_IN);
                    // VIOSet_SR_UHD runs on a background thread with the Bank index as its
                    // argument, so it cannot keep the process alive. The thread is not joined, and
                    // the 500 ms pause is the only gap before PACKID_SR talks to the same unit.
                    t1 = new Thread(new ParameterizedThreadStart(VIOSet_SR_UHD));
                    t1.IsBackground = true;
                    t1.Start(device);
                    Thread.Sleep(500);
                    // PACKID_SR selects the AppLoad_SR variant: 0 passes Fail, 10 passes 1, and
                    // any other value sets a message and leaves the loop with Result nonzero,
                    // which leads to the hardware error box below.
                    Result = PACKID_SR(device);
                    if (Result == 0)
                    {
                        // The version check only shows an information prompt; the LCU load
                        // proceeds either way.
                        if (ME_Ver < 0x20191112) MessageBox.Show(this, "Please update ALL-3000G2", "site #" + USBSiteNo[i].ToString(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        Result = AppLoad_SR(device, Fail, Byte_Update_LCU);
                    }
                    else if (Result == 10)
                    {
                        if (ME_Ver < 0x20200325) MessageBox.Show(this, "Please update ALL-3000S", "site #" + USBSiteNo[i].ToString(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        Result = AppLoad_SR(device, 1, Byte_Update_LCU);
                    }
                    else
                    {
                        Msg.Text = "PACK ID Fail of site #" + USBSiteNo[i].ToString();
                        break;
                    }
                    // Maps AppLoad_SR codes to status text: 0 clears the message and deletes
                    // POD_UHD_G2.csv from the working directory, and codes 1-4 and 10-17 name the
                    // failing stage or LCU. Any other code leaves the previous text.
                    if (Result == 0)
                    {
                        Msg.Text = "";
                        File.Delete("POD_UHD_G2.csv");
                    }
                    else if (Result == 1) Msg.Text = "USB Transfer Fail of site #" + USBSiteNo[i].ToString();
                    else if (Result == 2) Msg.Text = "Update LCU F Fail of site #" + USBSiteNo[i].ToString();
                    else if (Result == 3) Msg.Text = "Update LCU R Fail of site #" + USBSiteNo[i].ToString();
                    else if (Result == 4) Msg.Text = "Update LCUs Fail of site #" + USBSiteNo[i].ToString();
                    else if (Result == 10) Msg.Text = "LCU0 ID Fail of site #" + USBSiteNo[i].ToString();
                    else if (Result == 11) Msg.Text = "LCU1 ID Fail of site #" + USBSiteNo[i].ToString();
                    else if (Result == 12) Msg.Text = "LCU2 ID Fail of site #" + USBSiteNo[i].ToString();
                    else if (Result == 13) Msg.Text = "LCU3 ID Fail of site #" + USBSiteNo[i].ToString();
                    else if (Result == 14) Msg.Text = "LCU4 ID Fail of site #" + USBSiteNo[i].ToString();
                    else if (Result == 15) Msg.Text = "LCU5 ID Fail of site #" + USBSiteNo[i].ToString();
                    else if (Result == 16) Msg.Text = "LCU6 ID Fail of site #" + USBSiteNo[i].ToString();
                    else if (Result == 17) Msg.Text = "LCU7 ID Fail of site #" + USBSiteNo[i].ToString();
                    Thread.Sleep(500);
                    // The first failing site stops the update, so later sites are not loaded.
                    if (Result != 0)
                    {
                        break;
                    }
                }
            }
            #endregion
            // Enables testing only when the last Result is 0 and a unit was configured. With no
            // matching unit the loop above never runs and Result stays 0, but Process_Flag is
            // false, so the error box is shown.
            if (Result == 0 && Process_Flag)
            {
                btn_START.Enabled = true;
                groupBox_VCC.Enabled = true;
                groupBox_VHH.Enabled = true;
                groupBox_VPP.Enabled = true;
				groupBox_SiteNo.Enabled = true;
				groupBox2_SiteNo.Enabled = true;
            }
            else
            {
                this.Cursor = Cursors.Default;
                MessageBox.Show(this, "Error Detected on hardware !\n\r", "ALL-300G2 Status", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            this.Cursor = Cursors.Default;
            // The version suffix is appended only on the success path.
            this.Text = this.Text + ALL700G.QCVer;
        }

        /// <summary>
        /// Runs on the UI thread: slot 4 of stopwatch is the overall timer with progress, and slots
        /// 0..3 are per-site timers shown in lblTimer.
        /// </summary>
        private void Timer_Tick(object sender, EventArgs e)
		{
			int i;
			int threadCheckCount = 0;
			int count = 0;

			if (stopwatch[4].IsRunning)
			{
				// Minutes, seconds and hundredths: 83.456 s elapsed shows "01 : 23. 45".
				TimeLabel.Text = string.Format("{0:00} : {1:00}. {2:00}", stopwatch[4].Elapsed.Minutes, stopwatch[4].Elapsed.Seconds, stopwatch[4].Elapsed.Milliseconds / 10);
				// Integer percentage; Value 37 and Maximum 120 give 3700/120 = 30, shown as "30",
				// and D2 pads 5 to "05". Maximum must be nonzero while stopwatch 4 runs.
				ProgressLabel.Text = " - "+ (Value * 100 / Maximum).ToString("D2")+"%";
				Application.DoEvents();
			}

			for (i = 0; i < 4; i++)
			{
				if (stopwatch[i].IsRunning)
				{
					lblTimer[i].Text = string.Format("{0:00} : {1:00}. {2:00}", stopwatch[i].Elapsed.Minutes, stopwatch[i].Elapsed.Seconds, stopwatch[i].Elapsed.Milliseconds / 10);
					Application.DoEvents();
				}
			}

			// While En_object is false, the nth thread in _threadList is paired with stopwatch[n];
			// that stopwatch stops once its thread has ended, so the list must hold at most five
			// threads.
			if (En_object == false)
			{
				foreach (Thread t in _threadList)
				{
					if (t.IsAlive == false)
					{
						threadCheckCount++;
						stopwatch[count].Stop();
					}
					count++;
				}
				// Re-enables the buttons when every listed thread has ended, which also holds for
				// an empty list (0 == 0). This check repeats on each tick while En_object stays
				// false.
				if (threadCheckCount == count)
				{
					EN_btn(true);
				}
			}
		}
		/// <summary>
		/// Sends one 12-byte command and reads the 12-byte reply. Byte 6 values 0xFB and 0xFA use
		/// the F endpoint pair, and all others go out on C with the reply read from R. Returns 0 on
		/// success, 1 if the write fails and 2 if the read fails.
		/// </summary>
		private int USB_Transfer(int device, byte[] CMD_out, ref byte[] Return_in)
        {
            bool bResult = true;
            if (CMD_out[6] == 0xFB || CMD_out[6] == 0xFA)
            {
                bResult = Bank[device].outEndpoint_F.XferData(ref CMD_out, ref CMD_OUT_SIZE);
                if (bResult == false) return 1;
                bResult = Bank[device].inEndpoint_F.XferData(ref Return_in, ref CMD_IN_SIZE);
                if (bResult == false) return 2;
            }
            else
            {
                bResult = Bank[device].outEndpoint_C.XferData(ref CMD_out, ref CMD_OUT_SIZE);
                if (bResult == false) return 1;
                bResult = Bank[device].inEndpoint_R.XferData(ref Return_in, ref CMD_IN_SIZE);
                if (bResult == false) return 2;
            }
            return 0;
        }

        /// <summary>
        /// Sends the command on C, then either writes Size bytes of DATA_out on C (byte 6 is 0xCA
        /// or 0xEA) or reads Size bytes into DATA_in from R. BulkWrite uses the write branch and
        /// BulkRead the read branch.
        /// </summary>
        private int USB_Transfer(int device, byte[] CMD_out, byte[] DATA_out, ref byte[] DATA_in, int Size)
        {
            bool bResult = true;

            bResult = Bank[device].outEndpoint_C.XferData(ref CMD_out, ref CMD_OUT_SIZE);
            if (bResult == false) return 1;

            if ((CMD_out[6] == 0xCA) || (CMD_out[6] == 0xEA))
            {
                bResult = Bank[device].outEndpoint_C.XferData(ref DATA_out, ref Size);
                if (bResult == false) return 1;
            }
            else
            {
                bResult = Bank[device].inEndpoint_R.XferData(ref DATA_in, ref Size);
                if (bResult == false) return 2;
            }
            return 0;
        }

		/// <summary>
		/// Byte 6 values 0xDA and 0xBA send a single write of CMD_OUT_SIZE + Size bytes, so CMD_out
		/// must hold the command followed by Size payload bytes. Other commands write on F and then
		/// read Size bytes from the F input endpoint.
		/// </summary>
		private int USB_Transfer(int device, byte[] CMD_out, ref byte[] DATA_in, int Size)
		{
			bool bResult = true;

			if (CMD_out[6] == 0xDA || CMD_out[6] == 0xBA)
			{
				// The combined length goes in a local so the shared CMD_OUT_SIZE passed by
				// reference is not touched.
				int SIZE = CMD_OUT_SIZE + Size;
				bResult = Bank[device].outEndpoint_F.XferData(ref CMD_out, ref SIZE);
				if (bResult == false) return 1;
			}
			else
			{
				bResult = Bank[device].outEndpoint_F.XferData(ref CMD_out, ref CMD_OUT_SIZE);
				if (bResult == false) return 1;
				bResult = Bank[device].inEndpoint_F.XferData(ref DATA_in, ref Size);
				if (bResult == false) return 2;
			}
			return 0;
		}
		/// <summary>
		/// Sets the data size of the following bulk read.
		/// </summary>
		/// <param name="device">USB endpoint.</param>
		/// <param name="inDataSize">inDataSize indicates bulk read transfer data size </param>
		/// <returns>true = command success, false = command fail</returns>
		private bool SetBulkReadSize(int device, int inDataSize)
		{
			// Only the low 16 bits of inDataSize are sent, so 0x12345 goes out as 0x45, 0x23. Byte
			// 6 0xEF sends the command over the C/R pair, and the reply contents are not examined.
			bool bResult = true;
			byte[] CMD_OUT = new byte[12];
			byte[] CMD_IN = new byte[12];
			int TransResult;

			CMD_OUT[0] = 0x0E;
			CMD_OUT[1] = (byte)inDataSize;  //低位元在前面
			CMD_OUT[2] = (byte)(inDataSize >> 8); //高位元在後面
			CMD_OUT[3] = 0x00;
			CMD_OUT[4] = 0x00;
			CMD_OUT[5] = 0x00;
			CMD_OUT[6] = 0xEF;
			CMD_OUT[7] = 0x00;
			CMD_OUT[8] = 0x00;
			CMD_OUT[9] = 0x00;
			CMD_OUT[10] = 0x00;
			CMD_OUT[11] = 0x00;

			TransResult = USB_Transfer(device, CMD_OUT, ref CMD_IN);
			if (TransResult != 0)
			{
				bResult = false;
				return bResult;
			}
			return bResult;
		}
		/// <summary>
		/// Description:
		/// Send data from PC to controller buffer.
		/// After sending, use CheckBufferOfBulkWrite to check the transaction is complete or not.
		/// </summary>
		/// <param name="device">USB endpoint.</param>
		/// <param name="outData">data to be send from PC to controller.</param>
		/// <param name="outDataSize">outDataSize indicates bulk write transfer data size </param>
		/// <returns>true = command success, false = command fail</returns>
		private bool BulkWrite(int device,  byte[] outData, int outDataSize)
		{
			// Pads the payload to a multiple of 4 bytes and flags the padding in byte 11.
			// outDataSize 10 gives TotalSize (10/4+1)*4 = 12 and DataCount 0x02, while 12 stays 12
			// with DataCount 0.
			bool bResult = true;
			byte[] CMD_OUT = new byte[12];
			byte[] CMD_IN = new byte[12];
			int TransResult;
			int TotalSize;
			byte DataCount;
			if (outDataSize % 4 == 0)
			{
				TotalSize = outDataSize;
				DataCount = 0x00;
			}
			else
			{
				TotalSize = (outDataSize / 4 + 1) * 4;
				DataCount = 0x02;
			}

			// The padding bytes past outDataSize are zero. outData must hold at least outDataSize
			// bytes or Array.Copy throws.
			byte[] BulkWriteData = new byte[TotalSize];
			Array.Copy(outData, 0, BulkWriteData, 0, outDataSize);

			CMD_OUT[0] = 0x00;
			CMD_OUT[1] = 0x00;
			CMD_OUT[2] = 0x00;
			CMD_OUT[3] = 0x00;
			CMD_OUT[4] = 0x00;
			CMD_OUT[5] = 0x00;
			CMD_OUT[6] = 0xEA;
			CMD_OUT[7] = 0x00;
			// TotalSize is sent little-endian in bytes 8..10, a 24-bit length.
			CMD_OUT[8] = (byte)TotalSize;
			CMD_OUT[9] = (byte)(TotalSize >> 8);
			CMD_OUT[10] = (byte)(TotalSize >> 16);
			CMD_OUT[11] = (byte)DataCount;
			TransResult = USB_Transfer(device, CMD_OUT, BulkWriteData, ref CMD_IN, TotalSize);
			if (TransResult != 0)
			{
				bResult = false;
				return bResult;
			}
			return bResult;
		}


		/// <summary>
		/// Read data from the controller buffer.
		/// </summary>
		/// <param name="device">USB endpoint.</param>
		/// <param name="inData_buff">data from controller's buffer.</param>
		/// <returns>true = command success, false = command fail</returns>
		public bool BulkRead(int device, ref byte[] inData_buff, int inDataSize)
		{
			// The size is sent in bytes 8..9 only, so reads are limited to 16-bit lengths.
			bool bResult = true;
			byte[] CMD_OUT = new byte[12];
			int TransResult;
			byte[] inData;

			inData = new byte[inDataSize];

			CMD_OUT[0] = 0x00;
			CMD_OUT[1] = 0x00;
			CMD_OUT[2] = 0x00;
			CMD_OUT[3] = 0x00;
			CMD_OUT[4] = 0x00;
			CMD_OUT[5] = 0x00;
			CMD_OUT[6] = 0xE9; //USB_Bulk_Read
			CMD_OUT[7] = 0x00;
			CMD_OUT[8] = (byte)inDataSize;
			CMD_OUT[9] = (byte)(inDataSize >> 8);
			CMD_OUT[10] = 0x00;
			CMD_OUT[11] = 0x00;

			// CMD_OUT is passed as the unused DATA_out because byte 6 0xE9 takes the read branch.
			// Data lands in a temporary array first, so inData_buff is left unchanged on failure
			// and must be at least inDataSize long.
			TransResult = USB_Transfer(device, CMD_OUT, CMD_OUT, ref inData, inDataSize);
			if (TransResult != 0)
			{
				bResult = false;
				return bResult;
			}

			Array.Copy(inData, 0, inData_buff, 0, inDataSize);
			return bResult;
		}

		/// <summary>
		/// Description:
		/// Check the transaction is complete or not.
		/// </summary>
		/// <returns>true = command success, false = command fail</returns>
		public bool CheckBufferOfBulkWrite(int device, ref byte Status)
		{
			// Command 0x81 with byte 6 0xEF uses the C/R pair, and the status is reply byte 1.
			// Status is left unchanged when the transfer fails.
			bool bResult = true;
			byte[] CMD_OUT = new byte[12];
			byte[] CMD_IN = new byte[12];
			int TransResult;

			CMD_OUT[0] = 0x81;
			CMD_OUT[1] = 0x00;
			CMD_OUT[2] = 0x00;
			CMD_OUT[3] = 0x00;
			CMD_OUT[4] = 0x00;
			CMD_OUT[5] = 0x00;
			CMD_OUT[6] = 0xEF;
			CMD_OUT[7] = 0x00;
			CMD_OUT[8] = 0x00;
			CMD_OUT[9] = 0x00;
			CMD_OUT[10] = 0x00;
			CMD_OUT[11] = 0x00;

			TransResult = USB_Transfer(device, CMD_OUT, ref CMD_IN);
			if (TransResult != 0)
			{
				bResult = false;
				return bResult;
			}
			Status = CMD_IN[1];
			return bResult;
		}

		/// <summary>
		/// Description:
		/// Check the transaction is complete or not.
		/// </summary>
		/// <returns>true = command success, false = command fail</returns>
		public bool CheckBufferOfBulkRead(int device, ref byte Status)
		{
			// Same exchange as CheckBufferOfBulkWrite but with command byte 0x82. Reply byte 1
			// becomes Status only on success.
			bool bResult = true;
			byte[] CMD_OUT = new byte[12];
			byte[] CMD_IN = new byte[12];
			int TransResult;

			CMD_OUT[0] = 0x82;
			CMD_OUT[1] = 0x00;
			CMD_OUT[2] = 0x00;
			CMD_OUT[3] = 0x00;
			CMD_OUT[4] = 0x00;
			CMD_OUT[5] = 0x00;
			CMD_OUT[6] = 0xEF;
			CMD_OUT[7] = 0x00;
			CMD_OUT[8] = 0x00;
			CMD_OUT[9] = 0x00;
			CMD_OUT[10] = 0x00;
			CMD_OUT[11] = 0x00;

			TransResult = USB_Transfer(device, CMD_OUT, ref CMD_IN);
			if (TransResult != 0)
			{
				bResult = false;
				return bResult;
			}
			Status = CMD_IN[1];
			return bResult;
		}
	}
}
