/*
 * Runs one quality test pass on a tester box over USB. Clicking START picks a bank and confirms it
 * with firmware-version, ID and SPI queries. It then resets the FPGA, powers the sockets and runs
 * the per-socket checks. The checks leave their results in form-level arrays of flags, bit masks
 * and text. One panel per socket shows these as coloured labels, and the same results are appended
 * to a CSV log. Afterwards the supplies, switches and relays are driven back to zero or off. Each
 * hardware command is a 12-byte buffer sent through USB_Transfer. The site radio buttons set the
 * shared site number that the test header and the log report.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Threading;

namespace UHD_700G_TEST_QC
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Runs the whole test on the UI thread, so the form does not respond until it returns. Any
        /// failing bring-up command shows a message box and returns before the socket tests. In
        /// that case no panel is cleared and nothing is logged.
        /// </summary>
        private void btn_START_Click(object sender, EventArgs e)
        {
            #region ALL-700G
            int device = 0;
            int AA;
            string FX3_Version = "", SYS_Version = "", SYS_ID = "";
            // Every hardware exchange uses these two 12-byte buffers. Each command below rewrites
            // all 12 bytes of cmd, so no byte from an earlier command leaks into a later one.
            // return_cmd is overwritten by every transfer, so a reply must be read before the next
            // call.
            byte[] return_cmd = new byte[12];	//Start CMD 12 Bytes
            byte[] cmd = new byte[12];	//Start CMD 12 Bytes
            // Bit mask of occupied sockets, filled by Check_UHD. Bit i set means socket i is
            // present and is tested, shown and logged. For example, 0x05 selects sockets 0 and 2.
            byte Check=0;
            int Temp = 0;
            #endregion
            // Panel index i matches bit i of Check and index i of every per-socket result array.
            // This order must stay in line with the designer layout.
            FlowLayoutPanel[] Fpanel_UHD = { 
                flowLayoutPanel1, flowLayoutPanel2, flowLayoutPanel3, flowLayoutPanel4, 
                flowLayoutPanel5, flowLayoutPanel6, flowLayoutPanel7, flowLayoutPanel8
            }; 

            device = (int)Check_Bank_Select();
            // Only banks 0 to 7 are accepted. Any value of 8 or more is treated as a hardware
            // error and ends the run.
            if(device >= 8)
            {
                MessageBox.Show(this, "Error Detected on hardware !" + "\n\r", "ALL-300G2 Status",
                 MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            else
            {

                // Sets the wait cursor here. It is restored to the default only at the end of a
                // complete run; none of the early returns restore it.
                Cursor.Current = Cursors.WaitCursor;
                            //Get FX3 Version 
                cmd[0] = 0xFE; cmd[1] = 0x00; cmd[2] = 0x00;cmd[3] = 0x00; cmd[4] = 0x00;
                cmd[6] = 0xFB; cmd[8] = 0x00;cmd[9] = 0x00; cmd[10] = 0x00; cmd[11] = 0x00; 
                cmd[5] = 0x00; cmd[7] = 0x00;

                // A non-zero return from USB_Transfer counts as failure. For this query, replies
                // are read from bytes 1 to 4 of return_cmd.
                AA = USB_Transfer(device, cmd, ref return_cmd);
                if (AA != 0)
                {
                    MessageBox.Show(this, "FX3 CMD Fail - Get FX3 Version" + "\n\r", "ALL-300G2 Status",
                       MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                // Builds the version text from reply bytes 4 down to 1, two hex digits each. For
                // example, bytes [4]=0x01, [3]=0x02, [2]=0x00, [1]=0x0A give "0102000A".
                FX3_Version = return_cmd[4].ToString("X2") + return_cmd[3].ToString("X2") 
                            + return_cmd[2].ToString("X2") + return_cmd[1].ToString("X2");
                /*--------------------------------------------------------------------------*/ 
                //Get FX3 - I2C - FPGA ID
                cmd[0] = 0xFF; cmd[1] = 0x00; cmd[2] = 0x00;cmd[3] = 0x00; cmd[4] = 0x00;
                cmd[6] = 0xFA; cmd[8] = 0x00; cmd[9] = 0x00; cmd[10] = 0x00; cmd[11] = 0x00; 
                cmd[5] = 0x00; cmd[7] = 0x00;

                AA = USB_Transfer(device, cmd, ref return_cmd);
                if (AA != 0)
                {
                    MessageBox.Show(this, "FX3 CMD Fail - FX3's I2C get SYS ID" + "\n\r", "ALL-300G2 Status",
                       MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                // Packs reply bytes 4 down to 1 into one integer with byte 4 as the most
                // significant, then formats it as 8 hex digits. For example, 0x12, 0x34, 0x56,
                // 0x78 give "12345678". Because X8 always yields exactly 8 digits, the Contains
                // test below acts as an exact match.
                SYS_ID = ((return_cmd[4] << 24) + (return_cmd[3] << 16) + (return_cmd[2] << 8) + (return_cmd[1])).ToString("X8");
                // Only a matching ID goes on to the system version read and the SPI check. Any
                // other ID ends the run with a message.
                if (SYS_ID.Contains("4CE30F29"))
                {
                     //Get System FPGA Version 
                    cmd[0] = 0xFE; cmd[1] = 0x00; cmd[2] = 0x00;cmd[3] = 0x00; cmd[4] = 0x00;
                    cmd[6] = 0xFF; cmd[8] = 0x00;cmd[9] = 0x00; cmd[10] = 0x00; cmd[11] = 0x00; 
                    cmd[5] = 0x00; cmd[7] = 0x00;

                    AA = USB_Transfer(device, cmd, ref return_cmd);
                    if (AA != 0)
                    {
                        MessageBox.Show(this, "SYS CMD Fail - Get SYS Version" + "\n\r", "ALL-300G2 Status",
                           MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }

                    SYS_Version = return_cmd[4].ToString("X2") + return_cmd[3].ToString("X2") 
                                + return_cmd[2].ToString("X2") + return_cmd[1].ToString("X2");
                    

                    // Check_SPI returns 0 on success. Codes 2, 3 and 4 select one of three
                    // messages. Any other non-zero code still ends the run, but without a message.
                    AA = Check_SPI(device);
                    if (AA != 0)
                    {
                        if (AA == 0x02) MessageBox.Show(this, "FX3 SPI Fail" + "\n\r", "ALL-300G2 Status", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        if (AA == 0x03) MessageBox.Show(this, "SYS SPI Fail" + "\n\r", "ALL-300G2 Status", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        if (AA == 0x04) MessageBox.Show(this, "Both SPI Fail" + "\n\r", "ALL-300G2 Status", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }
                }
                else
                {
                    MessageBox.Show(this, "FX3's I2C get SYS ID Fail" + "\n\r", "ALL-300G2 Status",
                       MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                
                //Reset FPGA
                cmd[0] = 0x01; cmd[1] = 0x00; cmd[2] = 0x00;cmd[3] = 0x00; cmd[4] = 0x00;
                cmd[6] = 0xFB; cmd[8] = 0x00;cmd[9] = 0x00; cmd[10] = 0x00; cmd[11] = 0x00; 
                cmd[5] = 0x00; cmd[7] = 0x00;

                // The FPGA reset is sent only after the version, ID and SPI checks have all
                // passed.
                AA = USB_Transfer(device, cmd, ref return_cmd);
                if (AA != 0)
                {
                    MessageBox.Show(this, "SYS CMD Fail - Reset System FPGA" + "\n\r", "ALL-300G2 Status",
                       MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                // Switches on the 3.3V supply, then waits 100 ms before Check_UHD probes for
                // sockets.
                Voltage3V3(device);
                Thread.Sleep(100);
                
                // Check_UHD is called once, and its mask decides everything below: which panels
                // get results, which sockets are tested and which are logged.
                Check = Check_UHD(device);

                // Resets all eight panels and flags before any test runs, so results from an
                // earlier click never mix with this run.
                for (int i = 0; i < 8; i++)
                {
                    Fpanel_UHD[i].BackColor = Color.Transparent;
                    // Removing the old labels lets the run below add a fresh top-down stack of
                    // results.
                    Fpanel_UHD[i].Controls.Clear();
                    // An empty socket gets a WhiteSmoke panel with a single red "UHD not found"
                    // label. It is skipped by every display and log loop below.
                    if((Check & ((byte)(1 << i)))== 0x00 )//no UHD
                        {
                            Fpanel_UHD[i].BackColor = Color.WhiteSmoke;
                            Label lb_NoUHD = new Label()
                            {
                                AutoSize = true,
                                Text ="UHD not found",
                                ForeColor = Color.Red,
                                Parent = Fpanel_UHD[i]
                            };
                         }

                    // Every I/O flag starts as pass and the I/O fail bit mask starts clear. The
                    // per-port loop further down retries only ports whose flag is false once
                    // Check_Port123 and Check_Port456 have run.
                    Port1[i] = Port2[i] = Port3[i] = Port4[i] = Port5[i] = Port6[i] = FVOFVI[i] = Sx17IO[i] = true;
                    UHDIO[i] = 0x00 ;
                               
                }
                // With no socket present, the 3.3V supply is disabled and the method returns. No
                // test runs and no log entry is written.
                if (Check == 0x00) //no UHD
                {
                    Disable3V3(device);
                    return;
                }

                // Shows the presence mask as two hex digits. For example, sockets 0 and 2 present
                // show "05".
                Msg.Text = Check.ToString("X2");
                // Passes 0x00 for OnOff, so Sx_LED_Green sends the inverse of the mask.
                Sx_LED_Green(device, Check, 0x00);

                Temp = Get_Tmp175_SR(device);
                // Converts the raw reading by multiplying by 0.0625. For example, a reading of 400
                // gives 25.0, which is stored in Temperature and logged.
                Temperature = (float)(Temp * 0.0625);
                
                btn_START.Text = "Site No." + ALL700G.USB_Site_No.ToString() + " testing...";
                // Repaints now so the "testing..." text shows before the long blocking test
                // sequence starts.
                Refresh();
                
                // Each check receives the presence mask and writes its results into the per-socket
                // arrays that the display and log loops read. The calls run in this order on the
                // same device.
                LCU_DMA_W(device , Check);
                Check_LCU_Sram(device, Check);
                Check_LCU_50M(device, Check);
                Check_TVIO(device, Check);
                Check_FVIO(device, Check);
                Check_GNDA(device, Check);
                Check_SxGND(device, Check);

                // Each supply check is called twice, once with each of two channel numbers.
                Check_VCC(device, Check, 8);
                Check_VCC(device, Check, 13);
                Check_VHH(device, Check, 10);
                Check_VHH(device, Check, 14);
                Check_VPP(device, Check, 23);
                Check_VPP(device, Check, 19);
                /////////////////////////////////////////////////////////////////////////
                Check_FVOFVI(device, Check);
                Check_Sx17(device , Check);

                /*----------------------------*/
                /*---check Sx17's Air_state---*/
                /*----------------------------*/
                Check_Port123(device, Check);
                // These two calls may leave port flags false. The loop below then runs the
                // single-port checks only for those sockets and ports.
                Check_Port456(device , Check);

                // Runs for all eight indexes, but absent sockets keep the true flags set above, so
                // only failing present sockets get a single-port check.
                for (int i = 0; i < 8; i++)
                {
                    if (!Port1[i]) Check_Port1(device, i);
                    if (!Port2[i]) Check_Port2(device, i);
                    if (!Port3[i]) Check_Port3(device, i);
                    if (!Port4[i]) Check_Port4(device, i);
                    if (!Port5[i]) Check_Port5(device, i);
                    if (!Port6[i]) Check_Port6(device, i);
                }

                /*-------------------------------------*/
                /*---write the data into the message---*/
                /*-------------------------------------*/
                for (int i = 0; i < 8; i++)
                {
                    // Only present sockets get result labels. Each label is parented to the
                    // socket's top-down panel, so results stack in the order they are created
                    // here.
                    if ((Check & (0x01<<i)) != 0x00)
                    {
                        /*-------------------*/
                        /*---Voltage check---*/
                        /*-------------------*/
                        if (Volt_VCP1_LOW_Pin[i] == "VCP1 LOW Pass" && Volt_VCP1_HI_Pin[i] == "VCP1 HI Pass" && Volt_VCP1_OFF_Pin[i] == "VCP1 OFF Pass")
                        {
                            // A supply group passes only if all three of its texts (LOW, HI, OFF)
                            // exactly match the expected pass strings. Any other text, including
                            // null, counts as failure.
                            Label lb_VCP1_Check = new Label()
                            {
                                AutoSize = true,
                                Text = "VCP1 Pass",
                                ForeColor = Color.Blue,
                                Parent = Fpanel_UHD[i]
                            };
                        }
                        else
                        {
                            // Any failed item turns the panel LightPink. Nothing turns it back
                            // within this run, so a single failure marks the whole socket.
                            Fpanel_UHD[i].BackColor = Color.LightPink;
                            Label lb_VCP1_Check = new Label()
                            {
                                AutoSize = true,
                                Text = "VCP1 Fail",
                                ForeColor = Color.Red,
                                Parent = Fpanel_UHD[i]
                            };
                        }
                        if (Volt_VCP2_LOW_Pin[i] == "VCP2 LOW Pass" && Volt_VCP2_HI_Pin[i] == "VCP2 HI Pass" && Volt_VCP2_OFF_Pin[i] == "VCP2 OFF Pass")
                        {
                            Label lb_VCP2_Check = new Label()
                            {
                                AutoSize = true,
                                Text = "VCP2 Pass",
                                ForeColor = Color.Blue,
                                Parent = Fpanel_UHD[i]
                            };
                        }
                        else
                        {
                            Fpanel_UHD[i].BackColor = Color.LightPink;
                            Label lb_VCP2_Check = new Label()
                            {
                                AutoSize = true,
                                Text = "VCP2 Fail",
                                ForeColor = Color.Red,
                                Parent = Fpanel_UHD[i]
                            };
                        }
                        if (Volt_VHH1_LOW_Pin[i] == "VHH1 LOW Pass" && Volt_VHH1_HI_Pin[i] == "VHH1 HI Pass" && Volt_VHH1_OFF_Pin[i] == "VHH1 OFF Pass")
                        {
                            Label lb_VHH1_Check = new Label()
                            {
                                AutoSize = true,
                                Text = "VHH1 Pass",
                                ForeColor = Color.Blue,
                                Parent = Fpanel_UHD[i]
                            };
                        }
                        else
                        {
                            Fpanel_UHD[i].BackColor = Color.LightPink;
                            Label lb_VHH1_Check = new Label()
                            {
                                AutoSize = true,
                                Text = "VHH1 Fail",
                                ForeColor = Color.Red,
                                Parent = Fpanel_UHD[i]
                            };
                        }
                        if (Volt_VHH2_LOW_Pin[i] == "VHH2 LOW Pass" && Volt_VHH2_HI_Pin[i] == "VHH2 HI Pass" && Volt_VHH2_OFF_Pin[i] == "VHH2 OFF Pass")
                        {
                            Label lb_VHH2_Check = new Label()
                            {
                                AutoSize = true,
                                Text = "VHH2 Pass",
                                ForeColor = Color.Blue,
                                Parent = Fpanel_UHD[i]
                            };
                        }
                        else
                        {
                            Fpanel_UHD[i].BackColor = Color.LightPink;
                            Label lb_VHH2_Check = new Label()
                            {
                                AutoSize = true,
                                Text = "VHH2 Fail",
                                ForeColor = Color.Red,
                                Parent = Fpanel_UHD[i]
                            };
                        }
                        if (Volt_VPP1_LOW_Pin[i] == "VPP1 LOW Pass" && Volt_VPP1_HI_Pin[i] == "VPP1 HI Pass" && Volt_VPP1_OFF_Pin[i] == "VPP1 OFF Pass")
                        {
                            Label lb_VPP1_Check = new Label()
                            {
                                AutoSize = true,
                                Text = "VPP1 Pass",
                                ForeColor = Color.Blue,
                                Parent = Fpanel_UHD[i]
                            };
                        }
                        else
                        {
                            Fpanel_UHD[i].BackColor = Color.LightPink;
                            Label lb_VPP1_Check = new Label()
                            {
                                AutoSize = true,
                                Text = "VPP1 Fail",
                                ForeColor = Color.Red,
                                Parent = Fpanel_UHD[i]
                            };
                        }
                        if (Volt_VPP2_LOW_Pin[i] == "VPP2 LOW Pass" && Volt_VPP2_HI_Pin[i] == "VPP2 HI Pass" && Volt_VPP2_OFF_Pin[i] == "VPP2 OFF Pass")
                        {
                            Label lb_VPP2_Check = new Label()
                            {
                                AutoSize = true,
                                Text = "VPP2 Pass",
                                ForeColor = Color.Blue,
                                Parent = Fpanel_UHD[i]
                            };
                        }
                        else
                        {
                            Fpanel_UHD[i].BackColor = Color.LightPink;
                            Label lb_VPP2_Check = new Label()
                            {
                                AutoSize = true,
                                Text = "VPP2 Fail",
                                ForeColor = Color.Red,
                                Parent = Fpanel_UHD[i]
                            };
                        }

                        /*---------------------*/
                        /*---TVIO check ------*/
                        /*--------------------*/
                        Label lb_TvioCheck = new Label()
                        {
                            AutoSize = true,
                            Text = TVIO_Pin[i]
                        };
                        // The label shows the stored result text itself. Only its colour, and the
                        // panel tint, depend on whether the text is exactly "TVIO Pass".
                        if(TVIO_Pin[i] == "TVIO Pass")
                        {
                            lb_TvioCheck.ForeColor = Color.Blue;
                            lb_TvioCheck.Parent = Fpanel_UHD[i];
                        }
                        else
                         {
                            Fpanel_UHD[i].BackColor = Color.LightPink;
                            lb_TvioCheck.ForeColor = Color.Red;
                            lb_TvioCheck.Parent = Fpanel_UHD[i];
                        }

                        /*--------------------*/
                        /*---FVIO check ------*/
                        /*-------------------*/
                        Label lb_fvioCheck = new Label()
                        {
                            AutoSize = true,
                            Text = FVIO_Pin[i]
                        };
                        if (FVIO_Pin[i] == "FVIO Pass")
                        {
                            lb_fvioCheck.ForeColor = Color.Blue;
                            lb_fvioCheck.Parent = Fpanel_UHD[i];
                        }
                        else
                        {
                            Fpanel_UHD[i].BackColor = Color.LightPink;
                            lb_fvioCheck.ForeColor = Color.Red;
                            lb_fvioCheck.Parent = Fpanel_UHD[i];
                        }

                        /*-------------------------------------*/
                        /*---Check the LCU PINID's Result-----*/
                        /*-------------------------------------*/
                        Label lb_LCUPINID = new Label()
                        {
                            AutoSize = true,
                            Text = LCU_PINID[i],
                            ForeColor = Color.Blue,
                            Parent = Fpanel_UHD[i]
                        };
                        // The 50 MHz result is shown only when a pin ID was found. With "NONE LCU
                        // PINID" the F50M line is left out, and it cannot tint the panel.
                        if (LCU_PINID[i] != "NONE LCU PINID")
                        {
                            Label lb_LCUF50M = new Label()
                            {
                                AutoSize = true,
                                Text = LCU_F50M[i],
                            };
                            if (LCU_F50M[i] == "LCU F50M Pass")
                            {
                                lb_LCUF50M.ForeColor = Color.Blue;
                                lb_LCUF50M.Parent = Fpanel_UHD[i];
                            }
                            else
                            {
                                Fpanel_UHD[i].BackColor = Color.LightPink;
                                lb_LCUF50M.ForeColor = Color.Red;
                                lb_LCUF50M.Parent = Fpanel_UHD[i];
                            }
                        }

                        /*-------------------------------------*/
                        /*---check the LCU_DMA Result---*/
                        /*-------------------------------------*/
                        Label lb_LCU_DMA = new Label()
                        {
                            AutoSize = true,
                            Text = LCU_DMA[i],
                        };
                        // The DMA, SRAM, GNDA and SGND results follow the same rule: blue for the
                        // exact pass text, otherwise red with a pink panel.
                        if (LCU_DMA[i] == "LCU DMA Pass")
                        {
                            lb_LCU_DMA.ForeColor = Color.Blue;
                            lb_LCU_DMA.Parent = Fpanel_UHD[i];
                        }
                        else
                        {
                            Fpanel_UHD[i].BackColor = Color.LightPink;
                            lb_LCU_DMA.ForeColor = Color.Red;
                            lb_LCU_DMA.Parent = Fpanel_UHD[i];
                        }

                        /*-------------------------------------*/
                        /*---check the LCU_SRAM Result---*/
                        /*-------------------------------------*/
                        Label lb_LCU_SRAM = new Label()
                        {
                            AutoSize = true,
                            Text = LCU_SRAM[i],
                        };
                        if (LCU_SRAM[i] == "LCU SRAM Pass")
                        {
                            lb_LCU_SRAM.ForeColor = Color.Blue;
                            lb_LCU_SRAM.Parent = Fpanel_UHD[i];
                        }
                        else
                        {
                            Fpanel_UHD[i].BackColor = Color.LightPink;
                            lb_LCU_SRAM.ForeColor = Color.Red;
                            lb_LCU_SRAM.Parent = Fpanel_UHD[i];
                        }

                        /*-------------------------------------*/
                        /*---check the GNDA Result---  */
                        /*-------------------------------------*/
                        Label lb_GNDA = new Label()
                        {
                            AutoSize = true,
                            Text = GNDA_Pin[i],
                        };
                        if (GNDA_Pin[i] == "GNDA Pass")
                        {
                            lb_GNDA.ForeColor = Color.Blue;
                            lb_GNDA.Parent = Fpanel_UHD[i];
                        }
                        else
                        {
                            Fpanel_UHD[i].BackColor = Color.LightPink;
                            lb_GNDA.ForeColor = Color.Red;
                            lb_GNDA.Parent = Fpanel_UHD[i];
                        }

                        /*-------------------------------------*/
                        /*---check the SxGND Result---   */
                        /*-------------------------------------*/
                        Label lb_SxGND = new Label()
                        {
                            AutoSize = true,
                            Text = SxGND_Pin[i],
                        };
                        if (SxGND_Pin[i] == "SGND Pass")
                        {
                            lb_SxGND.ForeColor = Color.Blue;
                            lb_SxGND.Parent = Fpanel_UHD[i];
                        }
                        else
                        {
                            Fpanel_UHD[i].BackColor = Color.LightPink;
                            lb_SxGND.ForeColor = Color.Red;
                            lb_SxGND.Parent = Fpanel_UHD[i];
                        }

                        /*-------------------------------------*/
                        /*--- The I/O Pin check -------------  */
                        /*-------------------------------------*/
                        if (Port1[i] && Port2[i] && Port3[i] && Port4[i] && Port5[i] && Port6[i] && FVOFVI[i] && Sx17IO[i])
                        {
                            // A single "I/O Pin Pass" label appears only when all eight I/O flags
                            // are true. Otherwise the individual failing pins are listed instead.
                            Label lb_IO_pass = new Label()
                            {
                                AutoSize = true,
                                Text = "I/O Pin Pass",
                                ForeColor = Color.Blue,
                                Parent = Fpanel_UHD[i]
                            };
                        }
                        else
                        {
                            Fpanel_UHD[i].BackColor = Color.LightPink;
                            // Bits 0 to 55 of UHDIO[i] map one-to-one to the pin names in TTL_ng.
                            // Each set bit adds a red label. For example, UHDIO[i] = 0x9 lists
                            // TTL_ng[0] and TTL_ng[3].
                            for (int j = 0; j < 56; j++)
                            {
                                // The shift is masked down to its lowest bit, so only bit j
                                // decides whether pin j is listed.
                                if((((byte)(UHDIO[i] >> j)) & 0x1) != 0x00)
                                {
                                    Label lb_IO_ng = new Label()
                                    {
                                        AutoSize = true,
                                        Text = TTL_ng[j],
                                        ForeColor = Color.Red,
                                        Parent = Fpanel_UHD[i]
                                    };

                                }
                            }
                        }
                    }
                }

                /*------------------------------------*/
                /*	SAVE FILE							*/
                /*------------------------------------*/ 
                StreamWriter sw = new StreamWriter("POD_UHD_G2.csv",true);
                
                // The writer appends, so every run adds a new block to POD_UHD_G2.csv in the
                // working directory and keeps earlier runs. The header gives the time, site, both
                // versions, PACKID in hex and the temperature.
                sw.WriteLine("Testing Time =>  " + DateTime.Now.ToString("yyyy/MM/dd/ HH : mm : ss"));
                sw.WriteLine("<<SiteNo " + ALL700G.USB_Site_No + ">>");
                sw.WriteLine("FX3 Version : " + FX3_Version);
                sw.WriteLine("SYS Version : " + SYS_Version);
                sw.WriteLine("PACK ID : " + PACKID.ToString("X2"));
                sw.WriteLine("Temperature : " + Temperature.ToString() + "\"C\n");

                sw.WriteLine("<<UHD Check>>");
                // Both summary strings are rebuilt from scratch here, so the values left from an
                // earlier run are dropped.
                ALL700G.Check_UHD = "";
                ALL700G.UHD_OK = "";

                for (int j = 0; j < 8; j++)
                {
                    // Each socket's state is added with a leading comma. Eight entries therefore
                    // give a line that starts with "," followed by the eight states.
                    ALL700G.Check_UHD = ALL700G.Check_UHD + "," + UHD_Check_state[j];
                    // Writes "O," for a present socket and "X," for an absent one. For example,
                    // mask 0x05 gives "O,X,O,X,X,X,X,X,".
                    if (((Check >> j) & 0x1) == 0x01)
                        ALL700G.UHD_OK += "O,";
                    else
                        ALL700G.UHD_OK += "X,";
                }
                sw.WriteLine(ALL700G.Check_UHD);
                sw.WriteLine("Exist," + ALL700G.UHD_OK);

                sw.WriteLine("---------------------------------------------------------------------------------------------------------------------------------");
                for (int i = 0; i < 8; i++)
                {
                    // Only present sockets get a detail block in the log. Absent sockets appear
                    // only in the Exist summary line.
                    if ((Check & (1 << i)) != 0)
                    {
                        sw.WriteLine("<<UHD" + (i + 1).ToString() + ">>");
                        sw.WriteLine("*** I/O Pin Check ***");
                        // The pass test used for the log checks seven flags and does not include
                        // Sx17IO.
                        if (Port1[i] && Port2[i] && Port3[i] && Port4[i] && Port5[i] && Port6[i] && FVOFVI[i])                        
                            sw.WriteLine("I/O Pin Pass !\n");                        
                        else
                        {
                            // When the I/O check fails, the log lists failing pins from the same
                            // UHDIO bits as the panel does, one TTL_ng name per line.
                            for (int j = 0; j < 56; j++)
                            {
                                if ((((byte)(UHDIO[i] >> j)) & 0x1) != 0)
                                    sw.WriteLine(TTL_ng[j]);
                            }
                        }
                        sw.WriteLine(LCU_PINID[i]);
                        // Follows the panel rule: the F50M result is logged only when a pin ID was
                        // found.
                        if(LCU_PINID[i] != "NONE LCU PINID") 
                            sw.WriteLine(LCU_F50M[i]);
                        sw.WriteLine(LCU_DMA[i]);
                        sw.WriteLine(LCU_SRAM[i] + "\n");
                        sw.WriteLine("*** Voltage Check ***");
                        // Each LOW result text is paired with its LVHI reading, and each HI text
                        // below is paired with its HVLI reading. Both are followed by "V". The OFF
                        // results further down are logged as text only.
                        sw.WriteLine(Volt_SVCP1_LOW_Pin[i] + " = "+ SVCP1_LVHI[i] + "V");
                        sw.WriteLine(Volt_SVCP2_LOW_Pin[i] + " = "+ SVCP2_LVHI[i] + "V");
                        sw.WriteLine(Volt_FVCP1_LOW_Pin[i] + " = "+ FVCP1_LVHI[i] + "V");
                        sw.WriteLine(Volt_SVHH1_LOW_Pin[i] + " = "+ SVHH1_LVHI[i] + "V");
                        sw.WriteLine(Volt_SVHH2_LOW_Pin[i] + " = "+ SVHH2_LVHI[i] + "V");
                        sw.WriteLine(Volt_FVHH1_LOW_Pin[i] + " = "+ FVHH1_LVHI[i] + "V");
                        sw.WriteLine(Volt_FVHH2_LOW_Pin[i] + " = "+ FVHH2_LVHI[i] + "V");
                        sw.WriteLine(Volt_VPP1_LOW_Pin[i] + " = "+ FVPP1_LVHI[i] + "V");
                        sw.WriteLine(Volt_VPP2_LOW_Pin[i] + " = "+ FVPP2_LVHI[i] + "V");
                        /*---------------------------------------------------------------------------*/
                        sw.WriteLine(Volt_SVCP1_HI_Pin[i] + " = "+ SVCP1_HVLI[i] + "V");
                        sw.WriteLine(Volt_SVCP2_HI_Pin[i] + " = "+ SVCP2_HVLI[i] + "V");
                        sw.WriteLine(Volt_FVCP1_HI_Pin[i] + " = "+ FVCP1_HVLI[i] + "V");
                        sw.WriteLine(Volt_SVHH1_HI_Pin[i] + " = "+ SVHH1_HVLI[i] + "V");
                        sw.WriteLine(Volt_SVHH2_HI_Pin[i] + " = "+ SVHH2_HVLI[i] + "V");
                        sw.WriteLine(Volt_FVHH1_HI_Pin[i] + " = "+ FVHH1_HVLI[i] + "V");
                        sw.WriteLine(Volt_FVHH2_HI_Pin[i] + " = "+ FVHH2_HVLI[i] + "V");
                        sw.WriteLine(Volt_VPP1_HI_Pin[i] + " = "+ FVPP1_HVLI[i] + "V");
                        sw.WriteLine(Volt_VPP2_HI_Pin[i] + " = "+ FVPP2_HVLI[i] + "V");
                        /*---------------------------------------------------------------------------*/
                        sw.WriteLine(Volt_SVCP1_OFF_Pin[i]);
                        sw.WriteLine(Volt_SVCP2_OFF_Pin[i]);
                        sw.WriteLine(Volt_FVCP1_OFF_Pin[i]);
                        sw.WriteLine(Volt_SVHH1_OFF_Pin[i]);
                        sw.WriteLine(Volt_SVHH2_OFF_Pin[i]);
                        sw.WriteLine(Volt_FVHH1_OFF_Pin[i]);
                        sw.WriteLine(Volt_FVHH2_OFF_Pin[i]);
                        sw.WriteLine(Volt_VPP1_OFF_Pin[i]);
                        sw.WriteLine(Volt_VPP2_OFF_Pin[i]);
                        /*---------------------------------------------------------------------------*/
                        sw.WriteLine(TVIO_Pin[i]);
                        sw.WriteLine(FVIO_Pin[i]);
                        sw.WriteLine(GNDA_Pin[i]);
                        sw.WriteLine(SxGND_Pin[i]);
                        sw.WriteLine("---------------------------------------------------------------------------------------------------------------------------------");
                    }
                }
                // Closing the writer flushes the block to the file.
                sw.WriteLine("************************************* END ***************************************\n");
                sw.Close();

                // Returns the supplies to zero and opens the switches and relays once logging is
                // done. This teardown runs only after a full test; the early returns above skip
                // it.
                VCP1Set_SR(device, 0.0f);
                VCP2Set_SR(device, 0.0f);
                SVCC_Switch_SR(device, 0x00, 0x00);
                FVCC_Switch_SR(device, 0x00, 0x00);
                VHH1Set_SR(device, 0.0f);
                VHH2Set_SR(device, 0.0f);
                SVHH_Switch_SR(device, 0x00, 0x00);
                FVHH_Switch_SR(device, 0x00, 0x00);
                VPPSet_SR(device, 0.0f);
                FVPP_Switch_SR(device, 0x00, 0x00);
                // Relay channels 0x31 and 0x34 are set with OnOff 0x01 on all eight sockets (mask
                // 0xFF).
                RelaySetting(device, 0xFF, 0x31, 0x01);
                RelaySetting(device, 0xFF, 0x34, 0x01);
                Disable3V3(device);
                TVIO_OFF(device);
                FVIO_OFF(device);
                // Restores the button text and repaints it.
                btn_START.Text = "START";
                Refresh();
                Cursor.Current = Cursors.Default;
            }
            return;
        }



        /// <summary>
        /// None of these handlers look at Checked, so each one writes its site number whenever its
        /// button is checked or unchecked. The designer checks radioButton0 before attaching this
        /// handler, so the initial check does not call it.
        /// </summary>
        private void SiteNo_radioButton0_CheckedChanged(object sender, EventArgs e)
        {
            ALL700G.USB_Site_No = 0;
        }

        private void SiteNo_radioButton1_CheckedChanged(object sender, EventArgs e)
        {

            ALL700G.USB_Site_No = 1;
        }

        private void SiteNo_radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            ALL700G.USB_Site_No = 2;
        }

        private void SiteNo_radioButton3_CheckedChanged(object sender, EventArgs e)
        {
            ALL700G.USB_Site_No = 3;
        }
        private void SiteNo_radioButton4_CheckedChanged(object sender, EventArgs e)
        {
            ALL700G.USB_Site_No = 4;
        }

        private void SiteNo_radioButton5_CheckedChanged(object sender, EventArgs e)
        {

            ALL700G.USB_Site_No = 5;
        }

        private void SiteNo_radioButton6_CheckedChanged(object sender, EventArgs e)
        {
            ALL700G.USB_Site_No = 6;
        }

        private void SiteNo_radioButton7_CheckedChanged(object sender, EventArgs e)
        {
            ALL700G.USB_Site_No = 7;
        }


        //Set On Board LED
       private void Sx_LED_Green(int device , byte sockets, byte OnOff)
        {
            // Sends one command that sets the socket LEDs through byte 3. The reply is ignored,
            // and a 50 ms pause follows.
            byte[] return_cmd = new byte[12];	//Start CMD 12 Bytes
            byte[] cmd = new byte[12];	//Start CMD 12 Bytes

            cmd[0] = 0x07; cmd[1] = 0x00; cmd[2] = 0x00;
            
            // With OnOff 0, byte 3 carries the inverted socket mask. For example, sockets 0x05
            // give 0xFA. Any non-zero OnOff sends 0xFF for every socket.
            if (OnOff == 0) cmd[3] = (byte)~sockets;
            else cmd[3] = 0xFF;
            
            cmd[4] = 0x00;
            cmd[6] = 0xFE; cmd[8] = 0x00; cmd[9] = 0x00; cmd[10] = 0x00; cmd[11] = 0x00; 
            cmd[5] = 0x00; cmd[7] = 0x00;
            USB_Transfer(device, cmd, ref return_cmd);
            Thread.Sleep(50);
        }



        private void Set_Sx17(int device , byte LowHigh)
        {
            // Sends one command with LowHigh in byte 1. The USB_Transfer result is ignored, and no
            // delay follows.
            byte[] return_cmd = new byte[12];	//Start CMD 12 Bytes
            byte[] cmd = new byte[12];	//Start CMD 12 Bytes

            cmd[0] = 0x0d; cmd[1] = LowHigh; cmd[2] = 0x00; cmd[3] = 0x00;cmd[4] = 0x00;
            cmd[6] = 0xFD; cmd[8] = 0x00;cmd[9] = 0x00; cmd[10] = 0x00; cmd[11] = 0x00; 
            cmd[5] = 0x00; cmd[7] = 0x00;

            USB_Transfer(device, cmd, ref return_cmd);
            
        }

        private void RelaySetting(int device , byte sockets, byte CH, byte OnOff)
        {
            // Sends a fixed sequence of commands that all use opcode 0x0F with the socket mask in
            // byte 2: sub-code 0x41, then 0x54, then the group commands, then CH, then OnOff.
            // There is a 10 ms pause after each 0x0F command. No reply is checked, so a failed
            // transfer goes unnoticed.
            byte[] return_cmd = new byte[12];	//Start CMD 12 Bytes
            byte[] cmd = new byte[12];	//Start CMD 12 Bytes

            cmd[0] = 0x0F; cmd[1] = 0x41; cmd[2] = sockets; cmd[3] = 0x00;cmd[4] = 0x00;
            cmd[6] = 0xFF; cmd[8] = 0x00;cmd[9] = 0x00; cmd[10] = 0x00; cmd[11] = 0x00; 
            cmd[5] = 0x00; cmd[7] = 0x00;
            USB_Transfer(device, cmd, ref return_cmd);
            Thread.Sleep(10);

            cmd[0] = 0x0F; cmd[1] = 0x54; cmd[2] = sockets; cmd[3] = 0x00;cmd[4] = 0x00;
            cmd[6] = 0xFF; cmd[8] = 0x00;cmd[9] = 0x00; cmd[10] = 0x00; cmd[11] = 0x00; 
            cmd[5] = 0x00; cmd[7] = 0x00;
            USB_Transfer(device, cmd, ref return_cmd);
            Thread.Sleep(10);
            // Walks the mask in four two-bit groups: bits 0-1, 2-3, 4-5 and 6-7. A group with
            // either bit set gets its own command, 0x87 to 0x8A. For example, sockets 0x0C send
            // only 0x88, and 0xFF sends all four.
            for (int i = 0; i < 4; i++)
            {
                if ((sockets & (0x03 << (i * 2))) != 0x00)
                {
                    if (i == 0) cmd[0] = 0x87;
                    else if (i == 1) cmd[0] = 0x88;
                    else if (i == 2) cmd[0] = 0x89;
                    else if (i == 3) cmd[0] = 0x8A;
                    // Clears bytes 1 to 4. This overwrites the socket mask that the earlier 0x0F
                    // commands left in byte 2.
                    cmd[1] = 0x00; cmd[2] = 0x00; cmd[3] = 0x00; cmd[4] = 0x00;
                    cmd[6] = 0xFF; cmd[8] = 0x00;cmd[9] = 0x00; cmd[10] = 0x00; cmd[11] = 0x00; 
                    cmd[5] = 0x00; cmd[7] = 0x00;
                    USB_Transfer(device, cmd, ref return_cmd);
                }
            }


            // The channel and on/off commands come after the group commands. Both rewrite every
            // byte, so none of the group opcodes carry over.
            cmd[0] = 0x0F; cmd[1] = CH; cmd[2] = sockets; cmd[3] = 0x00;cmd[4] = 0x00;
            cmd[6] = 0xFF; cmd[8] = 0x00;cmd[9] = 0x00; cmd[10] = 0x00; cmd[11] = 0x00; 
            cmd[5] = 0x00; cmd[7] = 0x00;
            USB_Transfer(device, cmd, ref return_cmd);
            Thread.Sleep(10);

            cmd[0] = 0x0F; cmd[1] = OnOff; cmd[2] = sockets; cmd[3] = 0x00;cmd[4] = 0x00;
            cmd[6] = 0xFF; cmd[8] = 0x00;cmd[9] = 0x00; cmd[10] = 0x00; cmd[11] = 0x00; 
            cmd[5] = 0x00; cmd[7] = 0x00;
            USB_Transfer(device, cmd, ref return_cmd);
            Thread.Sleep(10);
        }


    }
}
