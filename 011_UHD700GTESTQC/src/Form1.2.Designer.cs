namespace UHD_700G_TEST_QC
{
    // Form1.Designer.cs
    partial class Form1
    {
        private void InitializeComponentPart2()
        {
            this.groupBox3.Controls.Add(this.FPGA_nCE_Lo);
            this.groupBox3.Controls.Add(this.FPGA_nCE_Hi);
            this.groupBox3.Controls.Add(this.Tri_nConfig);
            this.groupBox3.Controls.Add(this.nWP_Lo);
            this.groupBox3.Controls.Add(this.nWP_Hi);
            this.groupBox3.Controls.Add(this.RST_SYS);
            this.groupBox3.Location = new System.Drawing.Point(6, 54);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(295, 134);
            this.groupBox3.TabIndex = 85;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "FX3 Command";
            this.groupBox3.Visible = false;
            // 
            // Buzzer_OFF_btn
            // 
            this.Buzzer_OFF_btn.Location = new System.Drawing.Point(101, 108);
            this.Buzzer_OFF_btn.Name = "Buzzer_OFF_btn";
            this.Buzzer_OFF_btn.Size = new System.Drawing.Size(89, 23);
            this.Buzzer_OFF_btn.TabIndex = L3;
            this.Buzzer_OFF_btn.TabStop = false;
            this.Buzzer_OFF_btn.Text = "Buzzer OFF";
            this.Buzzer_OFF_btn.UseVisualStyleBackColor = true;
            this.Buzzer_OFF_btn.Click += new System.EventHandler(this.Buzzer_OFF_btn_Click);
            // 
            // Buzzer_ON_btn
            // 
            this.Buzzer_ON_btn.Location = new System.Drawing.Point(101, 79);
            this.Buzzer_ON_btn.Name = "Buzzer_ON_btn";
            this.Buzzer_ON_btn.Size = new System.Drawing.Size(89, 23);
            this.Buzzer_ON_btn.TabIndex = 9;
            this.Buzzer_ON_btn.TabStop = false;
            this.Buzzer_ON_btn.Text = "Buzzer ON";
            this.Buzzer_ON_btn.UseVisualStyleBackColor = true;
            this.Buzzer_ON_btn.Click += new System.EventHandler(this.Buzzer_ON_btn_Click);
            // 
            // Yes_Key_State
            // 
            this.Yes_Key_State.Location = new System.Drawing.Point(196, 79);
            this.Yes_Key_State.Name = "Yes_Key_State";
            this.Yes_Key_State.Size = new System.Drawing.Size(89, 23);
            this.Yes_Key_State.TabIndex = 8;
            this.Yes_Key_State.TabStop = false;
            this.Yes_Key_State.Text = "YesKey_State";
            this.Yes_Key_State.UseVisualStyleBackColor = true;
            this.Yes_Key_State.Click += new System.EventHandler(this.Yes_Key_State_Click);
            // 
            // READ_AS_CONF_DONE
            // 
            this.READ_AS_CONF_DONE.Location = new System.Drawing.Point(196, 50);
            this.READ_AS_CONF_DONE.Name = "READ_AS_CONF_DONE";
            this.READ_AS_CONF_DONE.Size = new System.Drawing.Size(89, 23);
            this.READ_AS_CONF_DONE.TabIndex = 7;
            this.READ_AS_CONF_DONE.TabStop = false;
            this.READ_AS_CONF_DONE.Text = "CONF_DONE";
            this.READ_AS_CONF_DONE.UseVisualStyleBackColor = true;
            this.READ_AS_CONF_DONE.Click += new System.EventHandler(this.READ_AS_CONF_DONE_Click);
            // 
            // Read_SiteNo
            // 
            this.Read_SiteNo.Location = new System.Drawing.Point(196, 21);
            this.Read_SiteNo.Name = "Read_SiteNo";
            this.Read_SiteNo.Size = new System.Drawing.Size(89, 23);
            this.Read_SiteNo.TabIndex = 6;
            this.Read_SiteNo.TabStop = false;
            this.Read_SiteNo.Text = "Read SiteNo";
            this.Read_SiteNo.UseVisualStyleBackColor = true;
            this.Read_SiteNo.Click += new System.EventHandler(this.Read_SiteNo_Click);
            // 
            // FPGA_nCE_Lo
            // 
            this.FPGA_nCE_Lo.Location = new System.Drawing.Point(101, 50);
            this.FPGA_nCE_Lo.Name = "FPGA_nCE_Lo";
            this.FPGA_nCE_Lo.Size = new System.Drawing.Size(89, 23);
            this.FPGA_nCE_Lo.TabIndex = 5;
            this.FPGA_nCE_Lo.TabStop = false;
            this.FPGA_nCE_Lo.Text = "FPGA nCE Lo";
            this.FPGA_nCE_Lo.UseVisualStyleBackColor = true;
            this.FPGA_nCE_Lo.Click += new System.EventHandler(this.FPGA_nCE_Lo_Click);
            // 
            // FPGA_nCE_Hi
            // 
            this.FPGA_nCE_Hi.Location = new System.Drawing.Point(101, 21);
            this.FPGA_nCE_Hi.Name = "FPGA_nCE_Hi";
            this.FPGA_nCE_Hi.Size = new System.Drawing.Size(89, 23);
            this.FPGA_nCE_Hi.TabIndex = 4;
            this.FPGA_nCE_Hi.TabStop = false;
            this.FPGA_nCE_Hi.Text = "FPGA nCE Hi";
            this.FPGA_nCE_Hi.UseVisualStyleBackColor = true;
            this.FPGA_nCE_Hi.Click += new System.EventHandler(this.FPGA_nCE_Hi_Click);
            // 
            // Tri_nConfig
            // 
            this.Tri_nConfig.Location = new System.Drawing.Point(6, 108);
            this.Tri_nConfig.Name = "Tri_nConfig";
            this.Tri_nConfig.Size = new System.Drawing.Size(89, 23);
            this.Tri_nConfig.TabIndex = 3;
            this.Tri_nConfig.TabStop = false;
            this.Tri_nConfig.Text = "Tri nConfig";
            this.Tri_nConfig.UseVisualStyleBackColor = true;
            this.Tri_nConfig.Click += new System.EventHandler(this.Tri_nConfig_Click);
            // 
            // nWP_Lo
            // 
            this.nWP_Lo.Location = new System.Drawing.Point(6, 79);
            this.nWP_Lo.Name = "nWP_Lo";
            this.nWP_Lo.Size = new System.Drawing.Size(89, 23);
            this.nWP_Lo.TabIndex = 2;
            this.nWP_Lo.TabStop = false;
            this.nWP_Lo.Text = "SPI nWP Lo";
            this.nWP_Lo.UseVisualStyleBackColor = true;
            this.nWP_Lo.Click += new System.EventHandler(this.nWP_Lo_Click);
            // 
            // nWP_Hi
            // 
            this.nWP_Hi.Location = new System.Drawing.Point(6, 50);
            this.nWP_Hi.Name = "nWP_Hi";
            this.nWP_Hi.Size = new System.Drawing.Size(89, 23);
            this.nWP_Hi.TabIndex = 1;
            this.nWP_Hi.TabStop = false;
            this.nWP_Hi.Text = "SPI nWP Hi";
            this.nWP_Hi.UseVisualStyleBackColor = true;
            this.nWP_Hi.Click += new System.EventHandler(this.nWP_Hi_Click);
            // 
            // RST_SYS
            // 
            this.RST_SYS.Location = new System.Drawing.Point(6, 21);
            this.RST_SYS.Name = "RST_SYS";
            this.RST_SYS.Size = new System.Drawing.Size(89, 23);
            this.RST_SYS.TabIndex = 0;
            this.RST_SYS.TabStop = false;
            this.RST_SYS.Text = "RST SYS FPGA";
            this.RST_SYS.UseVisualStyleBackColor = true;
            this.RST_SYS.Click += new System.EventHandler(this.RST_SYS_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.Site4_rbtn);
            this.groupBox1.Controls.Add(this.Site3_rbtn);
            this.groupBox1.Controls.Add(this.Site2_rbtn);
            this.groupBox1.Controls.Add(this.Site1_rbtn);
            this.groupBox1.Location = new System.Drawing.Point(6, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(144, 45);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Site NO";
            this.groupBox1.Visible = false;
            // 
            // Site4_rbtn
            // 
            this.Site4_rbtn.AutoSize = true;
            this.Site4_rbtn.Enabled = false;
            this.Site4_rbtn.Location = new System.Drawing.Point(111, 21);
            this.Site4_rbtn.Name = "Site4_rbtn";
            this.Site4_rbtn.Size = new System.Drawing.Size(14, 13);
            this.Site4_rbtn.TabIndex = 3;
            this.Site4_rbtn.TabStop = true;
            this.Site4_rbtn.UseVisualStyleBackColor = true;
            this.Site4_rbtn.Click += new System.EventHandler(this.Site_rbtn_Click);
            // 
            // Site3_rbtn
            // 
            this.Site3_rbtn.AutoSize = true;
            this.Site3_rbtn.Enabled = false;
            this.Site3_rbtn.Location = new System.Drawing.Point(76, 21);
            this.Site3_rbtn.Name = "Site3_rbtn";
            this.Site3_rbtn.Size = new System.Drawing.Size(14, 13);
            this.Site3_rbtn.TabIndex = 2;
            this.Site3_rbtn.TabStop = true;
            this.Site3_rbtn.UseVisualStyleBackColor = true;
            this.Site3_rbtn.Click += new System.EventHandler(this.Site_rbtn_Click);
            // 
            // Site2_rbtn
            // 
            this.Site2_rbtn.AutoSize = true;
            this.Site2_rbtn.Enabled = false;
            this.Site2_rbtn.Location = new System.Drawing.Point(40, 21);
            this.Site2_rbtn.Name = "Site2_rbtn";
            this.Site2_rbtn.Size = new System.Drawing.Size(14, 13);
            this.Site2_rbtn.TabIndex = 1;
            this.Site2_rbtn.TabStop = true;
            this.Site2_rbtn.UseVisualStyleBackColor = true;
            this.Site2_rbtn.Click += new System.EventHandler(this.Site_rbtn_Click);
            // 
            // Site1_rbtn
            // 
            this.Site1_rbtn.AutoSize = true;
            this.Site1_rbtn.Enabled = false;
            this.Site1_rbtn.Location = new System.Drawing.Point(6, 21);
            this.Site1_rbtn.Name = "Site1_rbtn";
            this.Site1_rbtn.Size = new System.Drawing.Size(14, 13);
            this.Site1_rbtn.TabIndex = 0;
            this.Site1_rbtn.TabStop = true;
            this.Site1_rbtn.UseVisualStyleBackColor = true;
            this.Site1_rbtn.Click += new System.EventHandler(this.Site_rbtn_Click);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.groupBox23);
            this.tabPage3.Controls.Add(this.groupBox22);
            this.tabPage3.Controls.Add(this.HD_LED_btn);
            this.tabPage3.Controls.Add(this.Bus_Test_btn);
            this.tabPage3.Controls.Add(this.groupBox11);
            this.tabPage3.Controls.Add(this.groupBox17);
            this.tabPage3.Controls.Add(this.groupBox16);
            this.tabPage3.Controls.Add(this.groupBox21);
            this.tabPage3.Controls.Add(this.groupBox13);
            this.tabPage3.Controls.Add(this.groupBox12);
            this.tabPage3.Controls.Add(this.tabControl3);
            this.tabPage3.Controls.Add(this.groupBox14);
            this.tabPage3.Controls.Add(this.groupBox10);
            this.tabPage3.Controls.Add(this.groupBox9);
            this.tabPage3.Controls.Add(this.groupBox7);
            this.tabPage3.Controls.Add(this.groupBox15);
            this.tabPage3.Controls.Add(this.groupBox6);
            this.tabPage3.Controls.Add(this.groupBox8);
            this.tabPage3.Controls.Add(this.groupBox5);
            this.tabPage3.Controls.Add(this.tabControl2);
            this.tabPage3.Controls.Add(this.groupBox4);
            this.tabPage3.Controls.Add(this.groupBox2);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(665, 534);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "SYS";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // groupBox23
            // 
            this.groupBox23.Controls.Add(this.Send_Cycle_btn);
            this.groupBox23.Controls.Add(this.UART_Dut8_LB);
            this.groupBox23.Controls.Add(this.UART_Dut7_LB);
            this.groupBox23.Controls.Add(this.UART_Dut6_LB);
            this.groupBox23.Controls.Add(this.UART_Dut5_LB);
            this.groupBox23.Controls.Add(this.UART_Dut4_LB);
            this.groupBox23.Controls.Add(this.UART_Dut3_LB);
            this.groupBox23.Controls.Add(this.UART_Dut2_LB);
            this.groupBox23.Controls.Add(this.UART_Dut1_LB);
            this.groupBox23.Controls.Add(this.UART_Get_btn);
            this.groupBox23.Controls.Add(this.UART_Send_btn);
            this.groupBox23.Controls.Add(this.UART_Select_TB);
            this.groupBox23.Controls.Add(this.UART_CMD_TB);
            this.groupBox23.Controls.Add(this.label36);
            this.groupBox23.Controls.Add(this.label8);
            this.groupBox23.Location = new System.Drawing.Point(6, 465);
            this.groupBox23.Name = "groupBox23";
            this.groupBox23.Size = new System.Drawing.Size(429, 62);
            this.groupBox23.TabIndex = 88;
            this.groupBox23.TabStop = false;
            this.groupBox23.Text = "UART";
            this.groupBox23.Visible = false;
            // 
            // Send_Cycle_btn
            // 
            this.Send_Cycle_btn.Location = new System.Drawing.Point(131, L4);
            this.Send_Cycle_btn.Name = "Send_Cycle_btn";
            this.Send_Cycle_btn.Size = new System.Drawing.Size(75, 23);
            this.Send_Cycle_btn.TabIndex = 106;
            this.Send_Cycle_btn.Text = "Send Cycle";
            this.Send_Cycle_btn.UseVisualStyleBackColor = true;
            this.Send_Cycle_btn.Click += new System.EventHandler(this.Send_Cycle_btn_Click);
            // 
            // UART_Dut8_LB
            // 
            this.UART_Dut8_LB.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.UART_Dut8_LB.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UART_Dut8_LB.Location = new System.Drawing.Point(376, L4);
            this.UART_Dut8_LB.Name = "UART_Dut8_LB";
            this.UART_Dut8_LB.Size = new System.Drawing.Size(46, 22);
            this.UART_Dut8_LB.TabIndex = 117;
            this.UART_Dut8_LB.Text = "FFFF";
            this.UART_Dut8_LB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // UART_Dut7_LB
            // 
            this.UART_Dut7_LB.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.UART_Dut7_LB.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UART_Dut7_LB.Location = new System.Drawing.Point(324, L4);
            this.UART_Dut7_LB.Name = "UART_Dut7_LB";
            this.UART_Dut7_LB.Size = new System.Drawing.Size(46, 22);
            this.UART_Dut7_LB.TabIndex = 116;
            this.UART_Dut7_LB.Text = "FFFF";
            this.UART_Dut7_LB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // UART_Dut6_LB
            // 
            this.UART_Dut6_LB.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.UART_Dut6_LB.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UART_Dut6_LB.Location = new System.Drawing.Point(272, L4);
            this.UART_Dut6_LB.Name = "UART_Dut6_LB";
            this.UART_Dut6_LB.Size = new System.Drawing.Size(46, 22);
            this.UART_Dut6_LB.TabIndex = 115;
            this.UART_Dut6_LB.Text = "FFFF";
            this.UART_Dut6_LB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // UART_Dut5_LB
            // 
            this.UART_Dut5_LB.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.UART_Dut5_LB.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UART_Dut5_LB.Location = new System.Drawing.Point(220, L4);
            this.UART_Dut5_LB.Name = "UART_Dut5_LB";
            this.UART_Dut5_LB.Size = new System.Drawing.Size(46, 22);
            this.UART_Dut5_LB.TabIndex = 114;
            this.UART_Dut5_LB.Text = "FFFF";
            this.UART_Dut5_LB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // UART_Dut4_LB
            // 
            this.UART_Dut4_LB.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.UART_Dut4_LB.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UART_Dut4_LB.Location = new System.Drawing.Point(376, 38);
            this.UART_Dut4_LB.Name = "UART_Dut4_LB";
            this.UART_Dut4_LB.Size = new System.Drawing.Size(46, 22);
            this.UART_Dut4_LB.TabIndex = 113;
            this.UART_Dut4_LB.Text = "FFFF";
            this.UART_Dut4_LB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // UART_Dut3_LB
            // 
            this.UART_Dut3_LB.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.UART_Dut3_LB.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UART_Dut3_LB.Location = new System.Drawing.Point(324, 38);
            this.UART_Dut3_LB.Name = "UART_Dut3_LB";
            this.UART_Dut3_LB.Size = new System.Drawing.Size(46, 22);
            this.UART_Dut3_LB.TabIndex = 112;
            this.UART_Dut3_LB.Text = "FFFF";
            this.UART_Dut3_LB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // UART_Dut2_LB
            // 
            this.UART_Dut2_LB.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.UART_Dut2_LB.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UART_Dut2_LB.Location = new System.Drawing.Point(272, 37);
            this.UART_Dut2_LB.Name = "UART_Dut2_LB";
            this.UART_Dut2_LB.Size = new System.Drawing.Size(46, 22);
            this.UART_Dut2_LB.TabIndex = 111;
            this.UART_Dut2_LB.Text = "FFFF";
            this.UART_Dut2_LB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // UART_Dut1_LB
            // 
            this.UART_Dut1_LB.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.UART_Dut1_LB.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UART_Dut1_LB.Location = new System.Drawing.Point(220, 38);
            this.UART_Dut1_LB.Name = "UART_Dut1_LB";
            this.UART_Dut1_LB.Size = new System.Drawing.Size(46, 22);
            this.UART_Dut1_LB.TabIndex = 107;
            this.UART_Dut1_LB.Text = "FFFF";
            this.UART_Dut1_LB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // UART_Get_btn
            // 
            this.UART_Get_btn.Location = new System.Drawing.Point(86, 37);
            this.UART_Get_btn.Name = "UART_Get_btn";
            this.UART_Get_btn.Size = new System.Drawing.Size(38, 23);
            this.UART_Get_btn.TabIndex = 110;
            this.UART_Get_btn.Text = "Get";
            this.UART_Get_btn.UseVisualStyleBackColor = true;
            this.UART_Get_btn.Click += new System.EventHandler(this.UART_Get_btn_Click);
            // 
            // UART_Send_btn
            // 
            this.UART_Send_btn.Location = new System.Drawing.Point(86, L4);
            this.UART_Send_btn.Name = "UART_Send_btn";
            this.UART_Send_btn.Size = new System.Drawing.Size(39, 23);
            this.UART_Send_btn.TabIndex = 106;
            this.UART_Send_btn.Text = "Send";
            this.UART_Send_btn.UseVisualStyleBackColor = true;
            this.UART_Send_btn.Click += new System.EventHandler(this.UART_Send_btn_Click);
            // 
            // UART_Select_TB
            // 
            this.UART_Select_TB.Location = new System.Drawing.Point(52, 37);
            this.UART_Select_TB.MaxLength = 2;
            this.UART_Select_TB.Name = "UART_Select_TB";
            this.UART_Select_TB.Size = new System.Drawing.Size(28, 22);
            this.UART_Select_TB.TabIndex = 109;
            this.UART_Select_TB.TabStop = false;
            this.UART_Select_TB.Text = "FF";
            this.UART_Select_TB.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.UART_Select_TB.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Hex_KeyPress);
            // 
            // UART_CMD_TB
            // 
            this.UART_CMD_TB.Location = new System.Drawing.Point(52, L4);
            this.UART_CMD_TB.MaxLength = 2;
            this.UART_CMD_TB.Name = "UART_CMD_TB";
            this.UART_CMD_TB.Size = new System.Drawing.Size(28, 22);
            this.UART_CMD_TB.TabIndex = 107;
            this.UART_CMD_TB.TabStop = false;
            this.UART_CMD_TB.Text = "0";
            this.UART_CMD_TB.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.UART_CMD_TB.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Hex_KeyPress);
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(5, 41);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(41, 12);
            this.label36.TabIndex = 108;
            this.label36.Text = "Select : ";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 18);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(40, 12);
            this.label8.TabIndex = 107;
            this.label8.Text = "CMD : ";
            // 
            // groupBox22
            // 
            this.groupBox22.Controls.Add(this.HD_3V3_EN_btn);
            this.groupBox22.Location = new System.Drawing.Point(758, 172);
            this.groupBox22.Name = "groupBox22";
            this.groupBox22.Size = new System.Drawing.Size(114, 77);
            this.groupBox22.TabIndex = 87;
            this.groupBox22.TabStop = false;
            this.groupBox22.Text = "HD 3.3V Enalbe";
            this.groupBox22.Visible = false;
            // 
            // HD_3V3_EN_btn
            // 
            this.HD_3V3_EN_btn.Location = new System.Drawing.Point(6, 20);
            this.HD_3V3_EN_btn.Name = "HD_3V3_EN_btn";
            this.HD_3V3_EN_btn.Size = new System.Drawing.Size(105, 51);
            this.HD_3V3_EN_btn.TabIndex = 0;
            this.HD_3V3_EN_btn.Text = "Enable";
            this.HD_3V3_EN_btn.UseVisualStyleBackColor = true;
            this.HD_3V3_EN_btn.Click += new System.EventHandler(this.HD_3V3_EN_btn_Click);
            // 
            // HD_LED_btn
            // 
            this.HD_LED_btn.Location = new System.Drawing.Point(TMP175_20C, 171);
            this.HD_LED_btn.Name = "HD_LED_btn";
            this.HD_LED_btn.Size = new System.Drawing.Size(75, 23);
            this.HD_LED_btn.TabIndex = 86;
            this.HD_LED_btn.Text = "HD LED";
            this.HD_LED_btn.UseVisualStyleBackColor = true;
            this.HD_LED_btn.Visible = false;
            this.HD_LED_btn.Click += new System.EventHandler(this.HD_LED_btn_Click);
            // 
            // Bus_Test_btn
            // 
            this.Bus_Test_btn.Location = new System.Drawing.Point(239, 171);
            this.Bus_Test_btn.Name = "Bus_Test_btn";
            this.Bus_Test_btn.Size = new System.Drawing.Size(75, 23);
            this.Bus_Test_btn.TabIndex = 85;
            this.Bus_Test_btn.Text = "Bus Test";
            this.Bus_Test_btn.UseVisualStyleBackColor = true;
            this.Bus_Test_btn.Visible = false;
            this.Bus_Test_btn.Click += new System.EventHandler(this.Bus_Test_btn_Click);
            // 
            // groupBox11
            // 
            this.groupBox11.Controls.Add(this.Get_Tmp175_btn);
            this.groupBox11.Controls.Add(this.Init_Tmp175_btn);
            this.groupBox11.Location = new System.Drawing.Point(235, 55);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(97, 66);
            this.groupBox11.TabIndex = 72;
            this.groupBox11.TabStop = false;
            this.groupBox11.Text = "TMP175";
            this.groupBox11.Visible = false;
            // 
            // Get_Tmp175_btn
            // 
            this.Get_Tmp175_btn.Location = new System.Drawing.Point(L3, 41);
            this.Get_Tmp175_btn.Name = "Get_Tmp175_btn";
            this.Get_Tmp175_btn.Size = new System.Drawing.Size(75, 23);
            this.Get_Tmp175_btn.TabIndex = 1;
            this.Get_Tmp175_btn.Text = "Get TMP";
            this.Get_Tmp175_btn.UseVisualStyleBackColor = true;
            this.Get_Tmp175_btn.Click += new System.EventHandler(this.Get_Tmp175_btn_Click);
            // 
            // Init_Tmp175_btn
            // 
            this.Init_Tmp175_btn.Location = new System.Drawing.Point(L3, 15);
            this.Init_Tmp175_btn.Name = "Init_Tmp175_btn";
            this.Init_Tmp175_btn.Size = new System.Drawing.Size(75, 23);
            this.Init_Tmp175_btn.TabIndex = 0;
            this.Init_Tmp175_btn.Text = "Initail";
            this.Init_Tmp175_btn.UseVisualStyleBackColor = true;
            this.Init_Tmp175_btn.Click += new System.EventHandler(this.Init_Tmp175_btn_Click);
            // 
            // groupBox17
            // 
            this.groupBox17.Controls.Add(this.groupBox28);
            this.groupBox17.Controls.Add(this.label35);
            this.groupBox17.Controls.Add(this.label34);
            this.groupBox17.Controls.Add(this.AppRight_RadioButton);
            this.groupBox17.Controls.Add(this.AppLeft_RadioButton);
            this.groupBox17.Controls.Add(this.label32);
            this.groupBox17.Controls.Add(this.Read_ComboBox);
            this.groupBox17.Controls.Add(this.label33);
            this.groupBox17.Controls.Add(this.Verify_ComboBox);
            this.groupBox17.Controls.Add(this.Test_DMA_W);
            this.groupBox17.Controls.Add(this.Read_LCU);
            this.groupBox17.Controls.Add(this.Test_DMA_R);
            this.groupBox17.Controls.Add(this.Verify_LCU2);
            this.groupBox17.Location = new System.Drawing.Point(6, 381);
            this.groupBox17.Name = "groupBox17";
            this.groupBox17.Size = new System.Drawing.Size(429, 78);
            this.groupBox17.TabIndex = 84;
            this.groupBox17.TabStop = false;
            this.groupBox17.Text = "SYS <-> LCU";
            this.groupBox17.Visible = false;
            // 
            // groupBox28
            // 
            this.groupBox28.Controls.Add(this.Polling_FX3_CB);
            this.groupBox28.Location = new System.Drawing.Point(368, 37);
            this.groupBox28.Name = "groupBox28";
            this.groupBox28.Size = new System.Drawing.Size(55, 37);
            this.groupBox28.TabIndex = 106;
            this.groupBox28.TabStop = false;
            this.groupBox28.Text = "Polling";
            // 
            // Polling_FX3_CB
            // 
            this.Polling_FX3_CB.AutoSize = true;
            this.Polling_FX3_CB.Location = new System.Drawing.Point(6, 18);
            this.Polling_FX3_CB.Name = "Polling_FX3_CB";
            this.Polling_FX3_CB.Size = new System.Drawing.Size(44, 16);
            this.Polling_FX3_CB.TabIndex = 0;
            this.Polling_FX3_CB.Text = "FX3";
            this.Polling_FX3_CB.UseVisualStyleBackColor = true;
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(181, 22);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(38, 12);
            this.label35.TabIndex = 105;
            this.label35.Text = "Read : ";
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(4, 27);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(44, 12);
            this.label34.TabIndex = 104;
            this.label34.Text = "Verify : ";
            // 
            // AppRight_RadioButton
            // 
            this.AppRight_RadioButton.AutoSize = true;
            this.AppRight_RadioButton.Location = new System.Drawing.Point(368, 18);
            this.AppRight_RadioButton.Name = "AppRight_RadioButton";
            this.AppRight_RadioButton.Size = new System.Drawing.Size(31, 16);
            this.AppRight_RadioButton.TabIndex = 103;
            this.AppRight_RadioButton.Text = "R";
            this.AppRight_RadioButton.UseVisualStyleBackColor = true;
            // 
            // AppLeft_RadioButton
            // 
            this.AppLeft_RadioButton.AutoSize = true;
            this.AppLeft_RadioButton.Checked = true;
            this.AppLeft_RadioButton.Location = new System.Drawing.Point(332, 18);
            this.AppLeft_RadioButton.Name = "AppLeft_RadioButton";
            this.AppLeft_RadioButton.Size = new System.Drawing.Size(30, 16);
            this.AppLeft_RadioButton.TabIndex = 102;
            this.AppLeft_RadioButton.TabStop = true;
            this.AppLeft_RadioButton.Text = "L";
            this.AppLeft_RadioButton.UseVisualStyleBackColor = true;
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(300, 22);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(23, 12);
            this.label32.TabIndex = 101;
            this.label32.Text = "MB";
            this.label32.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Read_ComboBox
            // 
            this.Read_ComboBox.FormattingEnabled = true;
            this.Read_ComboBox.Items.AddRange(new object[] {
            "1",
            "2",
            "4",
            "8",
            "16",
            "32",
            "64",
            "128",
            "256",
            "512",
            "1024",
            "2048",
            "4096",
            "8192",
            "16384"});
            this.Read_ComboBox.Location = new System.Drawing.Point(224, 19);
            this.Read_ComboBox.Name = "Read_ComboBox";
            this.Read_ComboBox.Size = new System.Drawing.Size(70, 20);
            this.Read_ComboBox.TabIndex = 100;
            this.Read_ComboBox.TabStop = false;
            this.Read_ComboBox.Text = "1";
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(130, 24);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(23, 12);
            this.label33.TabIndex = 99;
            this.label33.Text = "MB";
            this.label33.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Verify_ComboBox
            // 
            this.Verify_ComboBox.FormattingEnabled = true;
            this.Verify_ComboBox.Items.AddRange(new object[] {
            "8",
            "16",
            "32",
            "64",
            "128",
            "256",
            "512",
            "1024",
            "2048",
            "4096",
            "8192"});
            this.Verify_ComboBox.Location = new System.Drawing.Point(54, 21);
            this.Verify_ComboBox.Name = "Verify_ComboBox";
            this.Verify_ComboBox.Size = new System.Drawing.Size(70, 20);
            this.Verify_ComboBox.TabIndex = 98;
            this.Verify_ComboBox.TabStop = false;
            this.Verify_ComboBox.Text = "8";
            // 
            // Test_DMA_W
            // 
            this.Test_DMA_W.Location = new System.Drawing.Point(6, 48);
            this.Test_DMA_W.Name = "Test_DMA_W";
            this.Test_DMA_W.Size = new System.Drawing.Size(75, 23);
            this.Test_DMA_W.TabIndex = 94;
            this.Test_DMA_W.Text = "Test DMA W";
            this.Test_DMA_W.UseVisualStyleBackColor = true;
            this.Test_DMA_W.Click += new System.EventHandler(this.Test_DMA_W_Click);
            // 
            // Read_LCU
            // 
            this.Read_LCU.Location = new System.Drawing.Point(249, 48);
            this.Read_LCU.Name = "Read_LCU";
            this.Read_LCU.Size = new System.Drawing.Size(75, 23);
            this.Read_LCU.TabIndex = 97;
            this.Read_LCU.Text = "Read 1 LCU";
            this.Read_LCU.UseVisualStyleBackColor = true;
            this.Read_LCU.Click += new System.EventHandler(this.Read_LCU_Click);
            // 
            // Test_DMA_R
            // 
            this.Test_DMA_R.Location = new System.Drawing.Point(87, 48);
            this.Test_DMA_R.Name = "Test_DMA_R";
            this.Test_DMA_R.Size = new System.Drawing.Size(75, 23);
            this.Test_DMA_R.TabIndex = 95;
            this.Test_DMA_R.Text = "Test DMA R";
            this.Test_DMA_R.UseVisualStyleBackColor = true;
            this.Test_DMA_R.Click += new System.EventHandler(this.Test_DMA_R_Click);
            // 
            // Verify_LCU2
            // 
            this.Verify_LCU2.Location = new System.Drawing.Point(168, 48);
            this.Verify_LCU2.Name = "Verify_LCU2";
            this.Verify_LCU2.Size = new System.Drawing.Size(75, 23);
            this.Verify_LCU2.TabIndex = TMP175_Conf;
            this.Verify_LCU2.Text = "Verify 2LCU";
            this.Verify_LCU2.UseVisualStyleBackColor = true;
            this.Verify_LCU2.Click += new System.EventHandler(this.Verify_LCU2_Click);
            // 
            // groupBox16
            // 
            this.groupBox16.Controls.Add(this.R_LCU);
            this.groupBox16.Controls.Add(this.L_LCU);
            this.groupBox16.Controls.Add(this.Both_LCU);
            this.groupBox16.Controls.Add(this.label31);
            this.groupBox16.Controls.Add(this.AppID_Vetsion_Label);
            this.groupBox16.Controls.Add(this.AppID_Button);
            this.groupBox16.Controls.Add(this.AppVersion_Button);
            this.groupBox16.Controls.Add(this.AppLoad_Button);
            this.groupBox16.Controls.Add(this.AppBrowse_Button);
            this.groupBox16.Controls.Add(this.AppPath_TextBox);
            this.groupBox16.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox16.Location = new System.Drawing.Point(6, 272);
            this.groupBox16.Name = "groupBox16";
            this.groupBox16.Size = new System.Drawing.Size(429, 105);
            this.groupBox16.TabIndex = 73;
            this.groupBox16.TabStop = false;
            this.groupBox16.Text = "< App. FPGA >";
            this.groupBox16.Visible = false;
            // 
            // R_LCU
            // 
            this.R_LCU.AutoSize = true;
            this.R_LCU.Location = new System.Drawing.Point(208, 80);
            this.R_LCU.Name = "R_LCU";
            this.R_LCU.Size = new System.Drawing.Size(57, 18);
            this.R_LCU.TabIndex = 24;
            this.R_LCU.Text = "Right";
            this.R_LCU.UseVisualStyleBackColor = true;
            // 
            // L_LCU
            // 
            this.L_LCU.AutoSize = true;
            this.L_LCU.Location = new System.Drawing.Point(155, 80);
            this.L_LCU.Name = "L_LCU";
            this.L_LCU.Size = new System.Drawing.Size(47, 18);
            this.L_LCU.TabIndex = 23;
            this.L_LCU.Text = "Lelf";
            this.L_LCU.UseVisualStyleBackColor = true;
            // 
            // Both_LCU
            // 
            this.Both_LCU.AutoSize = true;
            this.Both_LCU.Checked = true;
            this.Both_LCU.Location = new System.Drawing.Point(95, 80);
            this.Both_LCU.Name = "Both_LCU";
            this.Both_LCU.Size = new System.Drawing.Size(54, 18);
            this.Both_LCU.TabIndex = 22;
            this.Both_LCU.TabStop = true;
            this.Both_LCU.Text = "Both";
            this.Both_LCU.UseVisualStyleBackColor = true;
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(6, 82);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(83, 14);
            this.label31.TabIndex = 21;
            this.label31.Text = "Select Lcu : ";
            // 
            // AppID_Vetsion_Label
            // 
            this.AppID_Vetsion_Label.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.AppID_Vetsion_Label.Location = new System.Drawing.Point(6, 49);
            this.AppID_Vetsion_Label.Name = "AppID_Vetsion_Label";
            this.AppID_Vetsion_Label.Size = new System.Drawing.Size(334, 23);
            this.AppID_Vetsion_Label.TabIndex = 20;
            this.AppID_Vetsion_Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // AppID_Button
            // 
            this.AppID_Button.Location = new System.Drawing.Point(346, 49);
            this.AppID_Button.Name = "AppID_Button";
            this.AppID_Button.Size = new System.Drawing.Size(38, 23);
            this.AppID_Button.TabIndex = 6;
            this.AppID_Button.TabStop = false;
            this.AppID_Button.Text = "ID";
            this.AppID_Button.UseVisualStyleBackColor = true;
            this.AppID_Button.Click += new System.EventHandler(this.AppID_Button_Click);
            // 
            // AppVersion_Button
            // 
            this.AppVersion_Button.Location = new System.Drawing.Point(384, 49);
            this.AppVersion_Button.Name = "AppVersion_Button";
            this.AppVersion_Button.Size = new System.Drawing.Size(39, 23);
            this.AppVersion_Button.TabIndex = 5;
            this.AppVersion_Button.TabStop = false;
            this.AppVersion_Button.Text = "Ver";
            this.AppVersion_Button.UseVisualStyleBackColor = true;
            this.AppVersion_Button.Click += new System.EventHandler(this.AppVersion_Button_Click);
            // 
            // AppLoad_Button
            // 
            this.AppLoad_Button.Enabled = false;
            this.AppLoad_Button.Location = new System.Drawing.Point(354, 20);
            this.AppLoad_Button.Name = "AppLoad_Button";
            this.AppLoad_Button.Size = new System.Drawing.Size(68, 23);
            this.AppLoad_Button.TabIndex = 4;
            this.AppLoad_Button.TabStop = false;
            this.AppLoad_Button.Text = "Load";
            this.AppLoad_Button.UseVisualStyleBackColor = true;
            this.AppLoad_Button.Click += new System.EventHandler(this.AppLoad_Button_Click);
            // 
            // AppBrowse_Button
            // 
            this.AppBrowse_Button.Location = new System.Drawing.Point(269, 20);
            this.AppBrowse_Button.Name = "AppBrowse_Button";
            this.AppBrowse_Button.Size = new System.Drawing.Size(75, 23);
            this.AppBrowse_Button.TabIndex = 3;
            this.AppBrowse_Button.TabStop = false;
            this.AppBrowse_Button.Text = "Browse";
            this.AppBrowse_Button.UseVisualStyleBackColor = true;
            this.AppBrowse_Button.Click += new System.EventHandler(this.AppBrowse_Button_Click);
            // 
            // AppPath_TextBox
            // 
            this.AppPath_TextBox.Location = new System.Drawing.Point(6, 21);
            this.AppPath_TextBox.Name = "AppPath_TextBox";
            this.AppPath_TextBox.ReadOnly = true;
            this.AppPath_TextBox.Size = new System.Drawing.Size(253, 22);
            this.AppPath_TextBox.TabIndex = 2;
            this.AppPath_TextBox.TabStop = false;
            // 
            // groupBox21
            // 
            this.groupBox21.Controls.Add(this.Mark_A_btn);
            this.groupBox21.Controls.Add(this.EN_D_rtn);
            this.groupBox21.Controls.Add(this.EN_A_rtn);
            this.groupBox21.Controls.Add(this.I2C_test);
            this.groupBox21.Controls.Add(this.Clr);
            this.groupBox21.Controls.Add(this.I2C_WriteAll_Button);
            this.groupBox21.Controls.Add(this.I2C_ReadAll_Button);
            this.groupBox21.Controls.Add(this.I2C_Read_Button);
            this.groupBox21.Controls.Add(this.I2C_Write_Button);
            this.groupBox21.Controls.Add(this.I2C_Data_TextBox);
            this.groupBox21.Controls.Add(this.label22);
            this.groupBox21.Controls.Add(this.I2C_Addr_TextBox);
            this.groupBox21.Controls.Add(this.label21);
            this.groupBox21.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox21.Location = new System.Drawing.Point(6, 193);
            this.groupBox21.Name = "groupBox21";
            this.groupBox21.Size = new System.Drawing.Size(429, 76);
            this.groupBox21.TabIndex = 72;
            this.groupBox21.TabStop = false;
            this.groupBox21.Text = "< I2C >";
            this.groupBox21.Visible = false;
            // 
            // Mark_A_btn
            // 
            this.Mark_A_btn.Location = new System.Drawing.Point(347, 20);
            this.Mark_A_btn.Name = "Mark_A_btn";
            this.Mark_A_btn.Size = new System.Drawing.Size(75, 23);
            this.Mark_A_btn.TabIndex = 12;
            this.Mark_A_btn.Text = "Mark A";
            this.Mark_A_btn.UseVisualStyleBackColor = true;
            this.Mark_A_btn.Click += new System.EventHandler(this.Mark_A_btn_Click);
            // 
            // EN_D_rtn
            // 
            this.EN_D_rtn.AutoSize = true;
            this.EN_D_rtn.Checked = true;
            this.EN_D_rtn.Location = new System.Drawing.Point(54, 48);
            this.EN_D_rtn.Name = "EN_D_rtn";
            this.EN_D_rtn.Size = new System.Drawing.Size(34, 18);
            this.EN_D_rtn.TabIndex = L4;
            this.EN_D_rtn.TabStop = true;
            this.EN_D_rtn.Text = "D";
            this.EN_D_rtn.UseVisualStyleBackColor = true;
            // 
            // EN_A_rtn
            // 
            this.EN_A_rtn.AutoSize = true;
            this.EN_A_rtn.Location = new System.Drawing.Point(8, 48);
            this.EN_A_rtn.Name = "EN_A_rtn";
            this.EN_A_rtn.Size = new System.Drawing.Size(33, 18);
            this.EN_A_rtn.TabIndex = L3;
            this.EN_A_rtn.Text = "A";
            this.EN_A_rtn.UseVisualStyleBackColor = true;
            // 
            // I2C_test
            // 
            this.I2C_test.Location = new System.Drawing.Point(347, 46);
            this.I2C_test.Name = "I2C_test";
            this.I2C_test.Size = new System.Drawing.Size(75, 23);
            this.I2C_test.TabIndex = 9;
            this.I2C_test.Text = "I2C Test";
            this.I2C_test.UseVisualStyleBackColor = true;
            this.I2C_test.Click += new System.EventHandler(this.I2C_test_Click);
            // 
            // Clr
            // 
            this.Clr.Location = new System.Drawing.Point(233, 46);
            this.Clr.Name = "Clr";
            this.Clr.Size = new System.Drawing.Size(36, 23);
            this.Clr.TabIndex = 8;
            this.Clr.TabStop = false;
            this.Clr.Text = "Clr";
            this.Clr.UseVisualStyleBackColor = true;
            this.Clr.Click += new System.EventHandler(this.Clr_Click);
            // 
            // I2C_WriteAll_Button
            // 
            this.I2C_WriteAll_Button.AutoSize = true;
            this.I2C_WriteAll_Button.Location = new System.Drawing.Point(159, 45);
            this.I2C_WriteAll_Button.Name = "I2C_WriteAll_Button";
            this.I2C_WriteAll_Button.Size = new System.Drawing.Size(69, 24);
            this.I2C_WriteAll_Button.TabIndex = 7;
            this.I2C_WriteAll_Button.TabStop = false;
            this.I2C_WriteAll_Button.Text = "Write All";
            this.I2C_WriteAll_Button.UseVisualStyleBackColor = true;
            this.I2C_WriteAll_Button.Click += new System.EventHandler(this.I2C_WriteAll_Button_Click);
            // 
            // I2C_ReadAll_Button
            // 
            this.I2C_ReadAll_Button.AutoSize = true;
            this.I2C_ReadAll_Button.Location = new System.Drawing.Point(274, 46);
            this.I2C_ReadAll_Button.Name = "I2C_ReadAll_Button";
            this.I2C_ReadAll_Button.Size = new System.Drawing.Size(67, 24);
            this.I2C_ReadAll_Button.TabIndex = 6;
            this.I2C_ReadAll_Button.TabStop = false;
            this.I2C_ReadAll_Button.Text = "Read All";
            this.I2C_ReadAll_Button.UseVisualStyleBackColor = true;
            this.I2C_ReadAll_Button.Click += new System.EventHandler(this.I2C_ReadAll_Button_Click);
            // 
            // I2C_Read_Button
            // 
            this.I2C_Read_Button.AutoSize = true;
            this.I2C_Read_Button.Location = new System.Drawing.Point(290, 19);
            this.I2C_Read_Button.Name = "I2C_Read_Button";
            this.I2C_Read_Button.Size = new System.Drawing.Size(51, 24);
            this.I2C_Read_Button.TabIndex = 5;
            this.I2C_Read_Button.TabStop = false;
            this.I2C_Read_Button.Text = "Read";
            this.I2C_Read_Button.UseVisualStyleBackColor = true;
            this.I2C_Read_Button.Click += new System.EventHandler(this.I2C_Read_Button_Click);
            // 
            // I2C_Write_Button
            // 
            this.I2C_Write_Button.AutoSize = true;
            this.I2C_Write_Button.Location = new System.Drawing.Point(233, 19);
            this.I2C_Write_Button.Name = "I2C_Write_Button";
            this.I2C_Write_Button.Size = new System.Drawing.Size(51, 24);
            this.I2C_Write_Button.TabIndex = 4;
            this.I2C_Write_Button.TabStop = false;
            this.I2C_Write_Button.Text = "Write";
            this.I2C_Write_Button.UseVisualStyleBackColor = true;
            this.I2C_Write_Button.Click += new System.EventHandler(this.I2C_Write_Button_Click);
            // 
            // I2C_Data_TextBox
            // 
            this.I2C_Data_TextBox.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.I2C_Data_TextBox.Location = new System.Drawing.Point(168, 20);
            this.I2C_Data_TextBox.MaxLength = 2;
            this.I2C_Data_TextBox.Name = "I2C_Data_TextBox";
            this.I2C_Data_TextBox.Size = new System.Drawing.Size(40, 22);
            this.I2C_Data_TextBox.TabIndex = 3;
            this.I2C_Data_TextBox.TabStop = false;
            this.I2C_Data_TextBox.Text = "0";
            this.I2C_Data_TextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.I2C_Data_TextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Hex_KeyPress);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(121, 23);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(50, 14);
            this.label22.TabIndex = 2;
            this.label22.Text = "Data : ";
            // 
            // I2C_Addr_TextBox
            // 
            this.I2C_Addr_TextBox.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.I2C_Addr_TextBox.Location = new System.Drawing.Point(75, 20);
            this.I2C_Addr_TextBox.MaxLength = 3;
            this.I2C_Addr_TextBox.Name = "I2C_Addr_TextBox";
            this.I2C_Addr_TextBox.Size = new System.Drawing.Size(40, 22);
            this.I2C_Addr_TextBox.TabIndex = 1;
            this.I2C_Addr_TextBox.TabStop = false;
            this.I2C_Addr_TextBox.Text = "0";
            this.I2C_Addr_TextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.I2C_Addr_TextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Hex_KeyPress);
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(6, 23);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(71, 14);
            this.label21.TabIndex = 0;
            this.label21.Text = "Address : ";
            // 
            // groupBox13
            // 
            this.groupBox13.Controls.Add(this.YesKey_btn);
            this.groupBox13.Location = new System.Drawing.Point(338, 55);
            this.groupBox13.Name = "groupBox13";
            this.groupBox13.Size = new System.Drawing.Size(97, 66);
            this.groupBox13.TabIndex = 71;
            this.groupBox13.TabStop = false;
            this.groupBox13.Text = "YesKey";
            this.groupBox13.Visible = false;
            // 
            // YesKey_btn
            // 
            this.YesKey_btn.Location = new System.Drawing.Point(6, 16);
            this.YesKey_btn.Name = "YesKey_btn";
            this.YesKey_btn.Size = new System.Drawing.Size(84, 43);
            this.YesKey_btn.TabIndex = 0;
            this.YesKey_btn.Text = "YesKey Cheak";
            this.YesKey_btn.UseVisualStyleBackColor = true;
            this.YesKey_btn.Click += new System.EventHandler(this.YesKey_btn_Click);
            // 
            // groupBox12
            // 
            this.groupBox12.Controls.Add(this.SRAM_Loop_ComboBox);
            this.groupBox12.Controls.Add(this.label11);
            this.groupBox12.Controls.Add(this.Sram_test);
            this.groupBox12.Location = new System.Drawing.Point(239, 124);
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.Size = new System.Drawing.Size(196, 43);
            this.groupBox12.TabIndex = 70;
            this.groupBox12.TabStop = false;
            this.groupBox12.Text = "SRAM Test";
            this.groupBox12.Visible = false;
            // 
            // SRAM_Loop_ComboBox
            // 
            this.SRAM_Loop_ComboBox.FormattingEnabled = true;
            this.SRAM_Loop_ComboBox.Items.AddRange(new object[] {
            "1",
            "5",
            "10",
            "50",
            "100",
            "150",
            "200",
            "300",
            "400",
            "500"});
            this.SRAM_Loop_ComboBox.Location = new System.Drawing.Point(132, 16);
            this.SRAM_Loop_ComboBox.Name = "SRAM_Loop_ComboBox";
            this.SRAM_Loop_ComboBox.Size = new System.Drawing.Size(57, 20);
            this.SRAM_Loop_ComboBox.TabIndex = 67;
            this.SRAM_Loop_ComboBox.TabStop = false;
            this.SRAM_Loop_ComboBox.Text = "1";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(87, 19);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(39, 12);
            this.label11.TabIndex = 66;
            this.label11.Text = "Loop : ";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Sram_test
            // 
            this.Sram_test.Location = new System.Drawing.Point(6, 14);
            this.Sram_test.Name = "Sram_test";
            this.Sram_test.Size = new System.Drawing.Size(75, 23);
            this.Sram_test.TabIndex = 65;
            this.Sram_test.Text = "Sram Test";
            this.Sram_test.UseVisualStyleBackColor = true;
            this.Sram_test.Click += new System.EventHandler(this.Sram_test_Click);
            // 
            // tabControl3
            // 
            this.tabControl3.Controls.Add(this.tabPage8);
            this.tabControl3.Controls.Add(this.tabPage9);
            this.tabControl3.Controls.Add(this.tabPage10);
            this.tabControl3.Controls.Add(this.tabPage7);
            this.tabControl3.Location = new System.Drawing.Point(441, 171);
            this.tabControl3.Name = "tabControl3";
            this.tabControl3.SelectedIndex = 0;
            this.tabControl3.Size = new System.Drawing.Size(311, 81);
            this.tabControl3.TabIndex = 0;
            this.tabControl3.Visible = false;
            // 
            // tabPage8
            // 
            this.tabPage8.Controls.Add(this.VCP_EN_btn);
            this.tabPage8.Controls.Add(this.VCP_ALL_btn);
            this.tabPage8.Controls.Add(this.label10);
            this.tabPage8.Controls.Add(this.label9);
            this.tabPage8.Controls.Add(this.VCP2_8_checkBox);
            this.tabPage8.Controls.Add(this.VCP2_7_checkBox);
            this.tabPage8.Controls.Add(this.VCP2_6_checkBox);
            this.tabPage8.Controls.Add(this.VCP2_5_checkBox);
            this.tabPage8.Controls.Add(this.VCP2_4_checkBox);
            this.tabPage8.Controls.Add(this.VCP2_3_checkBox);
            this.tabPage8.Controls.Add(this.VCP2_2_checkBox);
            this.tabPage8.Controls.Add(this.VCP2_1_checkBox);
            this.tabPage8.Controls.Add(this.VCP1_8_checkBox);
            this.tabPage8.Controls.Add(this.VCP1_7_checkBox);
            this.tabPage8.Controls.Add(this.VCP1_6_checkBox);
            this.tabPage8.Controls.Add(this.VCP1_5_checkBox);
            this.tabPage8.Controls.Add(this.VCP1_4_checkBox);
            this.tabPage8.Controls.Add(this.VCP1_3_checkBox);
            this.tabPage8.Controls.Add(this.VCP1_2_checkBox);
            this.tabPage8.Controls.Add(this.VCP1_1_checkBox);
            this.tabPage8.Location = new System.Drawing.Point(4, 22);
            this.tabPage8.Name = "tabPage8";
            this.tabPage8.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage8.Size = new System.Drawing.Size(303, 55);
            this.tabPage8.TabIndex = 0;
            this.tabPage8.Text = "VCP";
            this.tabPage8.UseVisualStyleBackColor = true;
            // 
            // VCP_EN_btn
            // 
            this.VCP_EN_btn.Location = new System.Drawing.Point(258, 5);
            this.VCP_EN_btn.Name = "VCP_EN_btn";
            this.VCP_EN_btn.Size = new System.Drawing.Size(37, 23);
            this.VCP_EN_btn.TabIndex = 19;
            this.VCP_EN_btn.Text = "Set";
            this.VCP_EN_btn.UseVisualStyleBackColor = true;
            this.VCP_EN_btn.Click += new System.EventHandler(this.VCP_EN_btn_Click);
            // 
            // VCP_ALL_btn
            // 
            this.VCP_ALL_btn.Location = new System.Drawing.Point(258, 31);
            this.VCP_ALL_btn.Name = "VCP_ALL_btn";
            this.VCP_ALL_btn.Size = new System.Drawing.Size(37, 23);
            this.VCP_ALL_btn.TabIndex = 18;
            this.VCP_ALL_btn.Text = "ON";
            this.VCP_ALL_btn.UseVisualStyleBackColor = true;
            this.VCP_ALL_btn.Click += new System.EventHandler(this.VCP_ALL_btn_Click);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(6, 37);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(33, 12);
            this.label10.TabIndex = 17;
            this.label10.Text = "VCP2";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, L4);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(33, 12);
            this.label9.TabIndex = 16;
            this.label9.Text = "VCP1";
            // 
            // VCP2_8_checkBox
            // 
            this.VCP2_8_checkBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.VCP2_8_checkBox.AutoSize = true;
            this.VCP2_8_checkBox.Location = new System.Drawing.Point(231, 32);
            this.VCP2_8_checkBox.Name = "VCP2_8_checkBox";
            this.VCP2_8_checkBox.Size = new System.Drawing.Size(21, 22);
            this.VCP2_8_checkBox.TabIndex = 15;
            this.VCP2_8_checkBox.Text = "8";
            this.VCP2_8_checkBox.UseVisualStyleBackColor = true;
            this.VCP2_8_checkBox.CheckedChanged += new System.EventHandler(this.VCP_CheckBox_CheckedChanged);
            // 
            // VCP2_7_checkBox
            // 
            this.VCP2_7_checkBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.VCP2_7_checkBox.AutoSize = true;
            this.VCP2_7_checkBox.Location = new System.Drawing.Point(204, 32);
            this.VCP2_7_checkBox.Name = "VCP2_7_checkBox";
            this.VCP2_7_checkBox.Size = new System.Drawing.Size(21, 22);
            this.VCP2_7_checkBox.TabIndex = 14;
            this.VCP2_7_checkBox.Text = "7";
            this.VCP2_7_checkBox.UseVisualStyleBackColor = true;
            this.VCP2_7_checkBox.CheckedChanged += new System.EventHandler(this.VCP_CheckBox_CheckedChanged);
            // 
            // VCP2_6_checkBox
            // 
            this.VCP2_6_checkBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.VCP2_6_checkBox.AutoSize = true;
            this.VCP2_6_checkBox.Location = new System.Drawing.Point(177, 32);
            this.VCP2_6_checkBox.Name = "VCP2_6_checkBox";
            this.VCP2_6_checkBox.Size = new System.Drawing.Size(21, 22);
            this.VCP2_6_checkBox.TabIndex = 13;
            this.VCP2_6_checkBox.Text = "6";
            this.VCP2_6_checkBox.UseVisualStyleBackColor = true;
            this.VCP2_6_checkBox.CheckedChanged += new System.EventHandler(this.VCP_CheckBox_CheckedChanged);
            // 
            // VCP2_5_checkBox
            // 
            this.VCP2_5_checkBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.VCP2_5_checkBox.AutoSize = true;
            this.VCP2_5_checkBox.Location = new System.Drawing.Point(150, 32);
            this.VCP2_5_checkBox.Name = "VCP2_5_checkBox";
            this.VCP2_5_checkBox.Size = new System.Drawing.Size(21, 22);
            this.VCP2_5_checkBox.TabIndex = 12;
            this.VCP2_5_checkBox.Text = "5";
            this.VCP2_5_checkBox.UseVisualStyleBackColor = true;
            this.VCP2_5_checkBox.CheckedChanged += new System.EventHandler(this.VCP_CheckBox_CheckedChanged);
            // 
            // VCP2_4_checkBox
            // 
            this.VCP2_4_checkBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.VCP2_4_checkBox.AutoSize = true;
            this.VCP2_4_checkBox.Location = new System.Drawing.Point(123, 32);
            this.VCP2_4_checkBox.Name = "VCP2_4_checkBox";
            this.VCP2_4_checkBox.Size = new System.Drawing.Size(21, 22);
            this.VCP2_4_checkBox.TabIndex = L4;
            this.VCP2_4_checkBox.Text = "4";
            this.VCP2_4_checkBox.UseVisualStyleBackColor = true;
            this.VCP2_4_checkBox.CheckedChanged += new System.EventHandler(this.VCP_CheckBox_CheckedChanged);
            // 
            // VCP2_3_checkBox
            // 
            this.VCP2_3_checkBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.VCP2_3_checkBox.AutoSize = true;
            this.VCP2_3_checkBox.Location = new System.Drawing.Point(TMP175_Conf, 32);
            this.VCP2_3_checkBox.Name = "VCP2_3_checkBox";
            this.VCP2_3_checkBox.Size = new System.Drawing.Size(21, 22);
            this.VCP2_3_checkBox.TabIndex = L3;
            this.VCP2_3_checkBox.Text = "3";
            this.VCP2_3_checkBox.UseVisualStyleBackColor = true;
            this.VCP2_3_checkBox.CheckedChanged += new System.EventHandler(this.VCP_CheckBox_CheckedChanged);
            // 
            // VCP2_2_checkBox
            // 
            this.VCP2_2_checkBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.VCP2_2_checkBox.AutoSize = true;
            this.VCP2_2_checkBox.Location = new System.Drawing.Point(69, 32);
            this.VCP2_2_checkBox.Name = "VCP2_2_checkBox";
            this.VCP2_2_checkBox.Size = new System.Drawing.Size(21, 22);
            this.VCP2_2_checkBox.TabIndex = 9;
            this.VCP2_2_checkBox.Text = "2";
            this.VCP2_2_checkBox.UseVisualStyleBackColor = true;
            this.VCP2_2_checkBox.CheckedChanged += new System.EventHandler(this.VCP_CheckBox_CheckedChanged);
            // 
            // VCP2_1_checkBox
            // 
            this.VCP2_1_checkBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.VCP2_1_checkBox.AutoSize = true;
            this.VCP2_1_checkBox.Location = new System.Drawing.Point(42, 32);
            this.VCP2_1_checkBox.Name = "VCP2_1_checkBox";
            this.VCP2_1_checkBox.Size = new System.Drawing.Size(21, 22);
            this.VCP2_1_checkBox.TabIndex = 8;
            this.VCP2_1_checkBox.Text = "1";
            this.VCP2_1_checkBox.UseVisualStyleBackColor = true;
            this.VCP2_1_checkBox.CheckedChanged += new System.EventHandler(this.VCP_CheckBox_CheckedChanged);
            // 
            // VCP1_8_checkBox
            // 
            this.VCP1_8_checkBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.VCP1_8_checkBox.AutoSize = true;
            this.VCP1_8_checkBox.Location = new System.Drawing.Point(231, 6);
            this.VCP1_8_checkBox.Name = "VCP1_8_checkBox";
            this.VCP1_8_checkBox.Size = new System.Drawing.Size(21, 22);
            this.VCP1_8_checkBox.TabIndex = 7;
            this.VCP1_8_checkBox.Text = "8";
            this.VCP1_8_checkBox.UseVisualStyleBackColor = true;
            this.VCP1_8_checkBox.CheckedChanged += new System.EventHandler(this.VCP_CheckBox_CheckedChanged);
            // 
            // VCP1_7_checkBox
            // 
            this.VCP1_7_checkBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.VCP1_7_checkBox.AutoSize = true;
            this.VCP1_7_checkBox.Location = new System.Drawing.Point(204, 6);
            this.VCP1_7_checkBox.Name = "VCP1_7_checkBox";
            this.VCP1_7_checkBox.Size = new System.Drawing.Size(21, 22);
            this.VCP1_7_checkBox.TabIndex = 6;
            this.VCP1_7_checkBox.Text = "7";
            this.VCP1_7_checkBox.UseVisualStyleBackColor = true;
            this.VCP1_7_checkBox.CheckedChanged += new System.EventHandler(this.VCP_CheckBox_CheckedChanged);
            // 
            // VCP1_6_checkBox
            // 
            this.VCP1_6_checkBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.VCP1_6_checkBox.AutoSize = true;
            this.VCP1_6_checkBox.Location = new System.Drawing.Point(177, 6);
            this.VCP1_6_checkBox.Name = "VCP1_6_checkBox";
            this.VCP1_6_checkBox.Size = new System.Drawing.Size(21, 22);
            this.VCP1_6_checkBox.TabIndex = 5;
            this.VCP1_6_checkBox.Text = "6";
            this.VCP1_6_checkBox.UseVisualStyleBackColor = true;
            this.VCP1_6_checkBox.CheckedChanged += new System.EventHandler(this.VCP_CheckBox_CheckedChanged);
            // 
            // VCP1_5_checkBox
            // 
            this.VCP1_5_checkBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.VCP1_5_checkBox.AutoSize = true;
            this.VCP1_5_checkBox.Location = new System.Drawing.Point(150, 6);
            this.VCP1_5_checkBox.Name = "VCP1_5_checkBox";
            this.VCP1_5_checkBox.Size = new System.Drawing.Size(21, 22);
            this.VCP1_5_checkBox.TabIndex = 4;
            this.VCP1_5_checkBox.Text = "5";
            this.VCP1_5_checkBox.UseVisualStyleBackColor = true;
            this.VCP1_5_checkBox.CheckedChanged += new System.EventHandler(this.VCP_CheckBox_CheckedChanged);
            // 
            // VCP1_4_checkBox
            // 
            this.VCP1_4_checkBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.VCP1_4_checkBox.AutoSize = true;
            this.VCP1_4_checkBox.Location = new System.Drawing.Point(123, 6);
            this.VCP1_4_checkBox.Name = "VCP1_4_checkBox";
            this.VCP1_4_checkBox.Size = new System.Drawing.Size(21, 22);
            this.VCP1_4_checkBox.TabIndex = 3;
            this.VCP1_4_checkBox.Text = "4";
            this.VCP1_4_checkBox.UseVisualStyleBackColor = true;
            this.VCP1_4_checkBox.CheckedChanged += new System.EventHandler(this.VCP_CheckBox_CheckedChanged);
            // 
            // VCP1_3_checkBox
            // 
            this.VCP1_3_checkBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.VCP1_3_checkBox.AutoSize = true;
            this.VCP1_3_checkBox.Location = new System.Drawing.Point(TMP175_Conf, 6);
            this.VCP1_3_checkBox.Name = "VCP1_3_checkBox";
            this.VCP1_3_checkBox.Size = new System.Drawing.Size(21, 22);
            this.VCP1_3_checkBox.TabIndex = 2;
            this.VCP1_3_checkBox.Text = "3";
            this.VCP1_3_checkBox.UseVisualStyleBackColor = true;
            this.VCP1_3_checkBox.CheckedChanged += new System.EventHandler(this.VCP_CheckBox_CheckedChanged);
            // 
            // VCP1_2_checkBox
            // 
            this.VCP1_2_checkBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.VCP1_2_checkBox.AutoSize = true;
            this.VCP1_2_checkBox.Location = new System.Drawing.Point(69, 6);
            this.VCP1_2_checkBox.Name = "VCP1_2_checkBox";
            this.VCP1_2_checkBox.Size = new System.Drawing.Size(21, 22);
            this.VCP1_2_checkBox.TabIndex = 1;
            this.VCP1_2_checkBox.Text = "2";
            this.VCP1_2_checkBox.UseVisualStyleBackColor = true;
            this.VCP1_2_checkBox.CheckedChanged += new System.EventHandler(this.VCP_CheckBox_CheckedChanged);
            // 
            // VCP1_1_checkBox
            // 
            this.VCP1_1_checkBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.VCP1_1_checkBox.AutoSize = true;
            this.VCP1_1_checkBox.Location = new System.Drawing.Point(42, 6);
            this.VCP1_1_checkBox.Name = "VCP1_1_checkBox";
            this.VCP1_1_checkBox.Size = new System.Drawing.Size(21, 22);
            this.VCP1_1_checkBox.TabIndex = 0;
            this.VCP1_1_checkBox.Text = "1";
            this.VCP1_1_checkBox.UseVisualStyleBackColor = true;
            this.VCP1_1_checkBox.CheckedChanged += new System.EventHandler(this.VCP_CheckBox_CheckedChanged);
            // 
            // tabPage9
            // 
            this.tabPage9.Controls.Add(this.VPP1_ALL_btn);
            this.tabPage9.Controls.Add(this.VPP1_EN_btn);
            this.tabPage9.Controls.Add(this.VPP1_8_checkBox);
            this.tabPage9.Controls.Add(this.VPP1_7_checkBox);
            this.tabPage9.Controls.Add(this.VPP1_6_checkBox);
            this.tabPage9.Controls.Add(this.VPP1_5_checkBox);
            this.tabPage9.Controls.Add(this.VPP1_4_checkBox);
            this.tabPage9.Controls.Add(this.VPP1_3_checkBox);
            this.tabPage9.Controls.Add(this.VPP1_2_checkBox);
            this.tabPage9.Controls.Add(this.VPP1_1_checkBox);
            this.tabPage9.Location = new System.Drawing.Point(4, 22);
            this.tabPage9.Name = "tabPage9";
            this.tabPage9.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage9.Size = new System.Drawing.Size(303, 55);
            this.tabPage9.TabIndex = 1;
            this.tabPage9.Text = "VPP1";
            this.tabPage9.UseVisualStyleBackColor = true;
            // 
            // VPP1_ALL_btn
            // 
            this.VPP1_ALL_btn.Location = new System.Drawing.Point(228, 29);
            this.VPP1_ALL_btn.Name = "VPP1_ALL_btn";
            this.VPP1_ALL_btn.Size = new System.Drawing.Size(37, 23);
            this.VPP1_ALL_btn.TabIndex = 30;
            this.VPP1_ALL_btn.Text = "ON";
            this.VPP1_ALL_btn.UseVisualStyleBackColor = true;
            this.VPP1_ALL_btn.Click += new System.EventHandler(this.VPP1_ALL_btn_Click);
            // 
            // VPP1_EN_btn
            // 
            this.VPP1_EN_btn.Location = new System.Drawing.Point(228, 6);
            this.VPP1_EN_btn.Name = "VPP1_EN_btn";
            this.VPP1_EN_btn.Size = new System.Drawing.Size(37, 23);
            this.VPP1_EN_btn.TabIndex = 29;
            this.VPP1_EN_btn.Text = "Set";
            this.VPP1_EN_btn.UseVisualStyleBackColor = true;
            this.VPP1_EN_btn.Click += new System.EventHandler(this.VPP1_EN_btn_Click);
            // 
            // VPP1_8_checkBox
            // 
            this.VPP1_8_checkBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.VPP1_8_checkBox.AutoSize = true;
            this.VPP1_8_checkBox.Location = new System.Drawing.Point(200, 17);
            this.VPP1_8_checkBox.Name = "VPP1_8_checkBox";
            this.VPP1_8_checkBox.Size = new System.Drawing.Size(21, 22);
            this.VPP1_8_checkBox.TabIndex = 27;
            this.VPP1_8_checkBox.Text = "8";
            this.VPP1_8_checkBox.UseVisualStyleBackColor = true;
            this.VPP1_8_checkBox.CheckedChanged += new System.EventHandler(this.VCP_CheckBox_CheckedChanged);
            // 
            // VPP1_7_checkBox
            // 
            this.VPP1_7_checkBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.VPP1_7_checkBox.AutoSize = true;
            this.VPP1_7_checkBox.Location = new System.Drawing.Point(173, 17);
            this.VPP1_7_checkBox.Name = "VPP1_7_checkBox";
            this.VPP1_7_checkBox.Size = new System.Drawing.Size(21, 22);
            this.VPP1_7_checkBox.TabIndex = 26;
            this.VPP1_7_checkBox.Text = "7";
            this.VPP1_7_checkBox.UseVisualStyleBackColor = true;
            this.VPP1_7_checkBox.CheckedChanged += new System.EventHandler(this.VCP_CheckBox_CheckedChanged);
            // 
            // VPP1_6_checkBox
            // 
            this.VPP1_6_checkBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.VPP1_6_checkBox.AutoSize = true;
            this.VPP1_6_checkBox.Location = new System.Drawing.Point(146, 17);
            this.VPP1_6_checkBox.Name = "VPP1_6_checkBox";
            this.VPP1_6_checkBox.Size = new System.Drawing.Size(21, 22);
            this.VPP1_6_checkBox.TabIndex = 25;
            this.VPP1_6_checkBox.Text = "6";
            this.VPP1_6_checkBox.UseVisualStyleBackColor = true;
            this.VPP1_6_checkBox.CheckedChanged += new System.EventHandler(this.VCP_CheckBox_CheckedChanged);
            // 
            // VPP1_5_checkBox
            // 
            this.VPP1_5_checkBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.VPP1_5_checkBox.AutoSize = true;
            this.VPP1_5_checkBox.Location = new System.Drawing.Point(119, 17);
            this.VPP1_5_checkBox.Name = "VPP1_5_checkBox";
            this.VPP1_5_checkBox.Size = new System.Drawing.Size(21, 22);
            this.VPP1_5_checkBox.TabIndex = 24;
            this.VPP1_5_checkBox.Text = "5";
        }
    }
}
