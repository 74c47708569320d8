using System;
using CyUSB;

namespace UHD_700G_TEST_QC
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        private void InitializeComponentPart5()
        {
            //
            // groupBox33
            //
            this.groupBox33.Controls.Add(this.CMP_Mask_Bit_tb);
            this.groupBox33.Controls.Add(this.lebe);
            this.groupBox33.Controls.Add(this.groupBox43);
            this.groupBox33.Controls.Add(this.groupBox42);
            this.groupBox33.Controls.Add(this.groupBox41);
            this.groupBox33.Controls.Add(this.groupBox40);
            this.groupBox33.Controls.Add(this.label76);
            this.groupBox33.Controls.Add(this.groupBox39);
            this.groupBox33.Controls.Add(this.groupBox38);
            this.groupBox33.Controls.Add(this.groupBox37);
            this.groupBox33.Controls.Add(this.groupBox36);
            this.groupBox33.Controls.Add(this.groupBox35);
            this.groupBox33.Controls.Add(this.groupBox34);
            this.groupBox33.Controls.Add(this.Data_Delay_tb);
            this.groupBox33.Controls.Add(this.label75);
            this.groupBox33.Controls.Add(this.CLK_Count_tb);
            this.groupBox33.Controls.Add(this.label74);
            this.groupBox33.Location = new System.Drawing.Point(422, 113);
            this.groupBox33.Name = "groupBox33";
            this.groupBox33.Size = new System.Drawing.Size(453, 283);
            this.groupBox33.TabIndex = 5;
            this.groupBox33.TabStop = false;
            this.groupBox33.Text = "Sync Serial";
            this.groupBox33.Visible = false;
            //
            // groupBox44
            //
            this.groupBox44.Controls.Add(this.TMS_Data_tb);
            this.groupBox44.Controls.Add(this.TI_1_rbtn);
            this.groupBox44.Controls.Add(this.TI_0_rbtn);
            this.groupBox44.Location = new System.Drawing.Point(250, 237);
            this.groupBox44.Name = "groupBox44";
            this.groupBox44.Size = new System.Drawing.Size(198, 40);
            this.groupBox44.TabIndex = 51;
            this.groupBox44.TabStop = false;
            this.groupBox44.Text = "TMS Idle / TMS Data";
            //
            // TMS_Data_tb
            //
            this.TMS_Data_tb.Location = new System.Drawing.Point(83, 13);
            this.TMS_Data_tb.MaxLength = 8;
            this.TMS_Data_tb.Name = "TMS_Data_tb";
            this.TMS_Data_tb.Size = new System.Drawing.Size(70, 22);
            this.TMS_Data_tb.TabIndex = 60;
            this.TMS_Data_tb.TabStop = false;
            this.TMS_Data_tb.Text = "0";
            this.TMS_Data_tb.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TMS_Data_tb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Hex_KeyPress);
            //
            // TI_1_rbtn
            //
            this.TI_1_rbtn.AutoSize = true;
            this.TI_1_rbtn.Location = new System.Drawing.Point(41, 21);
            this.TI_1_rbtn.Name = "TI_1_rbtn";
            this.TI_1_rbtn.Size = new System.Drawing.Size(29, 16);
            this.TI_1_rbtn.TabIndex = 48;
            this.TI_1_rbtn.Text = "1";
            this.TI_1_rbtn.UseVisualStyleBackColor = true;
            //
            // TI_0_rbtn
            //
            this.TI_0_rbtn.AutoSize = true;
            this.TI_0_rbtn.Checked = true;
            this.TI_0_rbtn.Location = new System.Drawing.Point(6, 21);
            this.TI_0_rbtn.Name = "TI_0_rbtn";
            this.TI_0_rbtn.Size = new System.Drawing.Size(29, 16);
            this.TI_0_rbtn.TabIndex = 47;
            this.TI_0_rbtn.TabStop = true;
            this.TI_0_rbtn.Text = "0";
            this.TI_0_rbtn.UseVisualStyleBackColor = true;
            //
            // Sync_Serial_btn
            //
            this.Sync_Serial_btn.Location = new System.Drawing.Point(407, 208);
            this.Sync_Serial_btn.Name = "Sync_Serial_btn";
            this.Sync_Serial_btn.Size = new System.Drawing.Size(43, 28);
            this.Sync_Serial_btn.TabIndex = 38;
            this.Sync_Serial_btn.TabStop = false;
            this.Sync_Serial_btn.Text = "Set";
            this.Sync_Serial_btn.UseVisualStyleBackColor = true;
            this.Sync_Serial_btn.Click += new System.EventHandler(this.Sync_Serial_btn_Click);
            //
            // CMP_Mask_Bit_tb
            //
            this.CMP_Mask_Bit_tb.Location = new System.Drawing.Point(333, 214);
            this.CMP_Mask_Bit_tb.MaxLength = 8;
            this.CMP_Mask_Bit_tb.Name = "CMP_Mask_Bit_tb";
            this.CMP_Mask_Bit_tb.Size = new System.Drawing.Size(70, 22);
            this.CMP_Mask_Bit_tb.TabIndex = 59;
            this.CMP_Mask_Bit_tb.TabStop = false;
            this.CMP_Mask_Bit_tb.Text = "FFFFFFFF";
            this.CMP_Mask_Bit_tb.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.CMP_Mask_Bit_tb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Hex_KeyPress);
            //
            // lebe
            //
            this.lebe.AutoSize = true;
            this.lebe.Location = new System.Drawing.Point(253, 217);
            this.lebe.Name = "lebe";
            this.lebe.Size = new System.Drawing.Size(74, 12);
            this.lebe.TabIndex = 58;
            this.lebe.Text = "CMP Mask Bit";
            //
            // groupBox43
            //
            this.groupBox43.Controls.Add(this.label87);
            this.groupBox43.Controls.Add(this.Pulse2_tb);
            this.groupBox43.Controls.Add(this.label86);
            this.groupBox43.Controls.Add(this.Pulse1_tb);
            this.groupBox43.Controls.Add(this.label85);
            this.groupBox43.Controls.Add(this.Delay_CNT_tb);
            this.groupBox43.Location = new System.Drawing.Point(250, 138);
            this.groupBox43.Name = "groupBox43";
            this.groupBox43.Size = new System.Drawing.Size(200, 65);
            this.groupBox43.TabIndex = 57;
            this.groupBox43.TabStop = false;
            this.groupBox43.Text = "Pulse (ns)";
            //
            // label87
            //
            this.label87.AutoSize = true;
            this.label87.Location = new System.Drawing.Point(104, 45);
            this.label87.Name = "label87";
            this.label87.Size = new System.Drawing.Size(47, 12);
            this.label87.TabIndex = 59;
            this.label87.Text = "Pulse 2 : ";
            //
            // Pulse2_tb
            //
            this.Pulse2_tb.Location = new System.Drawing.Point(157, 42);
            this.Pulse2_tb.MaxLength = 5;
            this.Pulse2_tb.Name = "Pulse2_tb";
            this.Pulse2_tb.Size = new System.Drawing.Size(40, 22);
            this.Pulse2_tb.TabIndex = 60;
            this.Pulse2_tb.TabStop = false;
            this.Pulse2_tb.Text = "00005";
            this.Pulse2_tb.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.Pulse2_tb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Decimal_KeyPress);
            //
            // label86
            //
            this.label86.AutoSize = true;
            this.label86.Location = new System.Drawing.Point(6, 45);
            this.label86.Name = "label86";
            this.label86.Size = new System.Drawing.Size(47, 12);
            this.label86.TabIndex = 57;
            this.label86.Text = "Pulse 1 : ";
            //
            // Pulse1_tb
            //
            this.Pulse1_tb.Location = new System.Drawing.Point(59, 42);
            this.Pulse1_tb.MaxLength = 5;
            this.Pulse1_tb.Name = "Pulse1_tb";
            this.Pulse1_tb.Size = new System.Drawing.Size(40, 22);
            this.Pulse1_tb.TabIndex = 58;
            this.Pulse1_tb.TabStop = false;
            this.Pulse1_tb.Text = "00005";
            this.Pulse1_tb.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.Pulse1_tb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Decimal_KeyPress);
            //
            // label85
            //
            this.label85.AutoSize = true;
            this.label85.Location = new System.Drawing.Point(6, 18);
            this.label85.Name = "label85";
            this.label85.Size = new System.Drawing.Size(67, 12);
            this.label85.TabIndex = 55;
            this.label85.Text = "Delay CNT : ";
            //
            // Delay_CNT_tb
            //
            this.Delay_CNT_tb.Location = new System.Drawing.Point(74, 15);
            this.Delay_CNT_tb.MaxLength = 4;
            this.Delay_CNT_tb.Name = "Delay_CNT_tb";
            this.Delay_CNT_tb.Size = new System.Drawing.Size(30, 22);
            this.Delay_CNT_tb.TabIndex = 56;
            this.Delay_CNT_tb.TabStop = false;
            this.Delay_CNT_tb.Text = "0005";
            this.Delay_CNT_tb.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.Delay_CNT_tb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Decimal_KeyPress);
            //
            // groupBox42
            //
            this.groupBox42.Controls.Add(this.Strobe6_tb);
            this.groupBox42.Controls.Add(this.Strobe7_tb);
            this.groupBox42.Controls.Add(this.label81);
            this.groupBox42.Controls.Add(this.label82);
            this.groupBox42.Controls.Add(this.Strobe4_tb);
            this.groupBox42.Controls.Add(this.Strobe5_tb);
            this.groupBox42.Controls.Add(this.label83);
            this.groupBox42.Controls.Add(this.label84);
            this.groupBox42.Controls.Add(this.Strobe2_tb);
            this.groupBox42.Controls.Add(this.Strobe3_tb);
            this.groupBox42.Controls.Add(this.label77);
            this.groupBox42.Controls.Add(this.label78);
            this.groupBox42.Controls.Add(this.Strobe0_tb);
            this.groupBox42.Controls.Add(this.Strobe1_tb);
            this.groupBox42.Controls.Add(this.label80);
            this.groupBox42.Controls.Add(this.label79);
            this.groupBox42.Location = new System.Drawing.Point(247, 58);
            this.groupBox42.Name = "groupBox42";
            this.groupBox42.Size = new System.Drawing.Size(200, 74);
            this.groupBox42.TabIndex = 49;
            this.groupBox42.TabStop = false;
            this.groupBox42.Text = "Strobe (ns)";
            //
            // Strobe6_tb
            //
            this.Strobe6_tb.Location = new System.Drawing.Point(109, 42);
            this.Strobe6_tb.MaxLength = 2;
            this.Strobe6_tb.Name = "Strobe6_tb";
            this.Strobe6_tb.Size = new System.Drawing.Size(20, 22);
            this.Strobe6_tb.TabIndex = 56;
            this.Strobe6_tb.TabStop = false;
            this.Strobe6_tb.Text = "05";
            this.Strobe6_tb.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.Strobe6_tb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Decimal_KeyPress);
            //
            // Strobe7_tb
            //
            this.Strobe7_tb.Location = new System.Drawing.Point(152, 42);
            this.Strobe7_tb.MaxLength = 2;
            this.Strobe7_tb.Name = "Strobe7_tb";
            this.Strobe7_tb.Size = new System.Drawing.Size(20, 22);
            this.Strobe7_tb.TabIndex = 54;
            this.Strobe7_tb.TabStop = false;
            this.Strobe7_tb.Text = "05";
            this.Strobe7_tb.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.Strobe7_tb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Decimal_KeyPress);
            //
            // label81
            //
            this.label81.AutoSize = true;
            this.label81.Location = new System.Drawing.Point(92, 45);
            this.label81.Name = "label81";
            this.label81.Size = new System.Drawing.Size(L4, 12);
            this.label81.TabIndex = 53;
            this.label81.Text = "6";
            //
            // label82
            //
            this.label82.AutoSize = true;
            this.label82.Location = new System.Drawing.Point(135, 45);
            this.label82.Name = "label82";
            this.label82.Size = new System.Drawing.Size(L4, 12);
            this.label82.TabIndex = 55;
            this.label82.Text = "7";
            //
            // Strobe4_tb
            //
            this.Strobe4_tb.Location = new System.Drawing.Point(23, 42);
            this.Strobe4_tb.MaxLength = 2;
            this.Strobe4_tb.Name = "Strobe4_tb";
            this.Strobe4_tb.Size = new System.Drawing.Size(20, 22);
            this.Strobe4_tb.TabIndex = 52;
            this.Strobe4_tb.TabStop = false;
            this.Strobe4_tb.Text = "05";
            this.Strobe4_tb.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.Strobe4_tb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Decimal_KeyPress);
            //
            // Strobe5_tb
            //
            this.Strobe5_tb.Location = new System.Drawing.Point(66, 42);
            this.Strobe5_tb.MaxLength = 2;
            this.Strobe5_tb.Name = "Strobe5_tb";
            this.Strobe5_tb.Size = new System.Drawing.Size(20, 22);
            this.Strobe5_tb.TabIndex = 50;
            this.Strobe5_tb.TabStop = false;
            this.Strobe5_tb.Text = "05";
            this.Strobe5_tb.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.Strobe5_tb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Decimal_KeyPress);
            //
            // label83
            //
            this.label83.AutoSize = true;
            this.label83.Location = new System.Drawing.Point(6, 45);
            this.label83.Name = "label83";
            this.label83.Size = new System.Drawing.Size(L4, 12);
            this.label83.TabIndex = 49;
            this.label83.Text = "4";
            //
            // label84
            //
            this.label84.AutoSize = true;
            this.label84.Location = new System.Drawing.Point(49, 45);
            this.label84.Name = "label84";
            this.label84.Size = new System.Drawing.Size(L4, 12);
            this.label84.TabIndex = 51;
            this.label84.Text = "5";
            //
            // Strobe2_tb
            //
            this.Strobe2_tb.Location = new System.Drawing.Point(109, 15);
            this.Strobe2_tb.MaxLength = 2;
            this.Strobe2_tb.Name = "Strobe2_tb";
            this.Strobe2_tb.Size = new System.Drawing.Size(20, 22);
            this.Strobe2_tb.TabIndex = 48;
            this.Strobe2_tb.TabStop = false;
            this.Strobe2_tb.Text = "05";
            this.Strobe2_tb.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.Strobe2_tb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Decimal_KeyPress);
            //
            // Strobe3_tb
            //
            this.Strobe3_tb.Location = new System.Drawing.Point(152, 15);
            this.Strobe3_tb.MaxLength = 2;
            this.Strobe3_tb.Name = "Strobe3_tb";
            this.Strobe3_tb.Size = new System.Drawing.Size(20, 22);
            this.Strobe3_tb.TabIndex = 46;
            this.Strobe3_tb.TabStop = false;
            this.Strobe3_tb.Text = "05";
            this.Strobe3_tb.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.Strobe3_tb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Decimal_KeyPress);
            //
            // label77
            //
            this.label77.AutoSize = true;
            this.label77.Location = new System.Drawing.Point(92, 18);
            this.label77.Name = "label77";
            this.label77.Size = new System.Drawing.Size(L4, 12);
            this.label77.TabIndex = 45;
            this.label77.Text = "2";
            //
            // label78
            //
            this.label78.AutoSize = true;
            this.label78.Location = new System.Drawing.Point(135, 18);
            this.label78.Name = "label78";
            this.label78.Size = new System.Drawing.Size(L4, 12);
            this.label78.TabIndex = 47;
            this.label78.Text = "3";
            //
            // Strobe0_tb
            //
            this.Strobe0_tb.Location = new System.Drawing.Point(23, 15);
            this.Strobe0_tb.MaxLength = 2;
            this.Strobe0_tb.Name = "Strobe0_tb";
            this.Strobe0_tb.Size = new System.Drawing.Size(20, 22);
            this.Strobe0_tb.TabIndex = 44;
            this.Strobe0_tb.TabStop = false;
            this.Strobe0_tb.Text = "05";
            this.Strobe0_tb.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.Strobe0_tb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Decimal_KeyPress);
            //
            // Strobe1_tb
            //
            this.Strobe1_tb.Location = new System.Drawing.Point(66, 15);
            this.Strobe1_tb.MaxLength = 2;
            this.Strobe1_tb.Name = "Strobe1_tb";
            this.Strobe1_tb.Size = new System.Drawing.Size(20, 22);
            this.Strobe1_tb.TabIndex = 40;
            this.Strobe1_tb.TabStop = false;
            this.Strobe1_tb.Text = "05";
            this.Strobe1_tb.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.Strobe1_tb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Decimal_KeyPress);
            //
            // label80
            //
            this.label80.AutoSize = true;
            this.label80.Location = new System.Drawing.Point(6, 18);
            this.label80.Name = "label80";
            this.label80.Size = new System.Drawing.Size(L4, 12);
            this.label80.TabIndex = 38;
            this.label80.Text = "0";
            //
            // label79
            //
            this.label79.AutoSize = true;
            this.label79.Location = new System.Drawing.Point(49, 18);
            this.label79.Name = "label79";
            this.label79.Size = new System.Drawing.Size(L4, 12);
            this.label79.TabIndex = 43;
            this.label79.Text = "1";
            //
            // groupBox41
            //
            this.groupBox41.Controls.Add(this.CI_1_rbtn);
            this.groupBox41.Controls.Add(this.CI_0_rbtn);
            this.groupBox41.Location = new System.Drawing.Point(348, 15);
            this.groupBox41.Name = "groupBox41";
            this.groupBox41.Size = new System.Drawing.Size(95, 40);
            this.groupBox41.TabIndex = 51;
            this.groupBox41.TabStop = false;
            this.groupBox41.Text = "CLK Idle";
            //
            // CI_1_rbtn
            //
            this.CI_1_rbtn.AutoSize = true;
            this.CI_1_rbtn.Location = new System.Drawing.Point(41, 21);
            this.CI_1_rbtn.Name = "CI_1_rbtn";
            this.CI_1_rbtn.Size = new System.Drawing.Size(29, 16);
            this.CI_1_rbtn.TabIndex = 48;
            this.CI_1_rbtn.Text = "1";
            this.CI_1_rbtn.UseVisualStyleBackColor = true;
            //
            // CI_0_rbtn
            //
            this.CI_0_rbtn.AutoSize = true;
            this.CI_0_rbtn.Checked = true;
            this.CI_0_rbtn.Location = new System.Drawing.Point(6, 21);
            this.CI_0_rbtn.Name = "CI_0_rbtn";
            this.CI_0_rbtn.Size = new System.Drawing.Size(29, 16);
            this.CI_0_rbtn.TabIndex = 47;
            this.CI_0_rbtn.TabStop = true;
            this.CI_0_rbtn.Text = "0";
            this.CI_0_rbtn.UseVisualStyleBackColor = true;
            //
            // groupBox40
            //
            this.groupBox40.Controls.Add(this.DI_1_rbtn);
            this.groupBox40.Controls.Add(this.DI_0_rbtn);
            this.groupBox40.Location = new System.Drawing.Point(247, 15);
            this.groupBox40.Name = "groupBox40";
            this.groupBox40.Size = new System.Drawing.Size(95, 40);
            this.groupBox40.TabIndex = 50;
            this.groupBox40.TabStop = false;
            this.groupBox40.Text = "Data Idle";
            //
            // DI_1_rbtn
            //
            this.DI_1_rbtn.AutoSize = true;
            this.DI_1_rbtn.Location = new System.Drawing.Point(41, 21);
            this.DI_1_rbtn.Name = "DI_1_rbtn";
            this.DI_1_rbtn.Size = new System.Drawing.Size(29, 16);
            this.DI_1_rbtn.TabIndex = 48;
            this.DI_1_rbtn.Text = "1";
            this.DI_1_rbtn.UseVisualStyleBackColor = true;
            //
            // DI_0_rbtn
            //
            this.DI_0_rbtn.AutoSize = true;
            this.DI_0_rbtn.Checked = true;
            this.DI_0_rbtn.Location = new System.Drawing.Point(6, 21);
            this.DI_0_rbtn.Name = "DI_0_rbtn";
            this.DI_0_rbtn.Size = new System.Drawing.Size(29, 16);
            this.DI_0_rbtn.TabIndex = 47;
            this.DI_0_rbtn.TabStop = true;
            this.DI_0_rbtn.Text = "0";
            this.DI_0_rbtn.UseVisualStyleBackColor = true;
            //
            // label76
            //
            this.label76.AutoSize = true;
            this.label76.Location = new System.Drawing.Point(206, 18);
            this.label76.Name = "label76";
            this.label76.Size = new System.Drawing.Size(15, 12);
            this.label76.TabIndex = 54;
            this.label76.Text = "ns";
            //
            // groupBox39
            //
            this.groupBox39.Controls.Add(this.DOF_L_rbtn);
            this.groupBox39.Controls.Add(this.DOF_MD_rbtn);
            this.groupBox39.Controls.Add(this.DOF_MW_rbtn);
            this.groupBox39.Controls.Add(this.DOF_MB_rbtn);
            this.groupBox39.Controls.Add(this.DOF_MN_rbtn);
            this.groupBox39.Location = new System.Drawing.Point(5, 207);
            this.groupBox39.Name = "groupBox39";
            this.groupBox39.Size = new System.Drawing.Size(239, 63);
            this.groupBox39.TabIndex = 53;
            this.groupBox39.TabStop = false;
            this.groupBox39.Text = "Data_Out_Format";
            //
            // DOF_L_rbtn
            //
            this.DOF_L_rbtn.AutoSize = true;
            this.DOF_L_rbtn.Checked = true;
            this.DOF_L_rbtn.Location = new System.Drawing.Point(89, 43);
            this.DOF_L_rbtn.Name = "DOF_L_rbtn";
            this.DOF_L_rbtn.Size = new System.Drawing.Size(44, 16);
            this.DOF_L_rbtn.TabIndex = 51;
            this.DOF_L_rbtn.TabStop = true;
            this.DOF_L_rbtn.Text = "LSB";
            this.DOF_L_rbtn.UseVisualStyleBackColor = true;
            //
            // DOF_MD_rbtn
            //
            this.DOF_MD_rbtn.AutoSize = true;
            this.DOF_MD_rbtn.Location = new System.Drawing.Point(6, 43);
            this.DOF_MD_rbtn.Name = "DOF_MD_rbtn";
            this.DOF_MD_rbtn.Size = new System.Drawing.Size(72, 16);
            this.DOF_MD_rbtn.TabIndex = 50;
            this.DOF_MD_rbtn.Text = "MSB_DW";
            this.DOF_MD_rbtn.UseVisualStyleBackColor = true;
            //
            // DOF_MW_rbtn
            //
            this.DOF_MW_rbtn.AutoSize = true;
            this.DOF_MW_rbtn.Location = new System.Drawing.Point(162, 21);
            this.DOF_MW_rbtn.Name = "DOF_MW_rbtn";
            this.DOF_MW_rbtn.Size = new System.Drawing.Size(80, 16);
            this.DOF_MW_rbtn.TabIndex = 49;
            this.DOF_MW_rbtn.Text = "MSB_Word";
            this.DOF_MW_rbtn.UseVisualStyleBackColor = true;
            //
            // DOF_MB_rbtn
            //
            this.DOF_MB_rbtn.AutoSize = true;
            this.DOF_MB_rbtn.Location = new System.Drawing.Point(89, 21);
            this.DOF_MB_rbtn.Name = "DOF_MB_rbtn";
            this.DOF_MB_rbtn.Size = new System.Drawing.Size(75, 16);
            this.DOF_MB_rbtn.TabIndex = 48;
            this.DOF_MB_rbtn.Text = "MSB_Byte";
            this.DOF_MB_rbtn.UseVisualStyleBackColor = true;
            //
            // DOF_MN_rbtn
            //
            this.DOF_MN_rbtn.AutoSize = true;
            this.DOF_MN_rbtn.Location = new System.Drawing.Point(6, 21);
            this.DOF_MN_rbtn.Name = "DOF_MN_rbtn";
            this.DOF_MN_rbtn.Size = new System.Drawing.Size(84, 16);
            this.DOF_MN_rbtn.TabIndex = 47;
            this.DOF_MN_rbtn.Text = "MSB_Nibble";
            this.DOF_MN_rbtn.UseVisualStyleBackColor = true;
            //
            // groupBox38
            //
            this.groupBox38.Controls.Add(this.DIF_M_rbtn);
            this.groupBox38.Controls.Add(this.DIF_LD_rbtn);
            this.groupBox38.Controls.Add(this.DIF_LW_rbtn);
            this.groupBox38.Controls.Add(this.DIF_LB_rbtn);
            this.groupBox38.Controls.Add(this.DIF_LN_rbtn);
            this.groupBox38.Location = new System.Drawing.Point(5, 138);
            this.groupBox38.Name = "groupBox38";
            this.groupBox38.Size = new System.Drawing.Size(239, 63);
            this.groupBox38.TabIndex = 52;
            this.groupBox38.TabStop = false;
            this.groupBox38.Text = "Data_In_Format";
            //
            // DIF_M_rbtn
            //
            this.DIF_M_rbtn.AutoSize = true;
            this.DIF_M_rbtn.Checked = true;
            this.DIF_M_rbtn.Location = new System.Drawing.Point(89, 43);
            this.DIF_M_rbtn.Name = "DIF_M_rbtn";
            this.DIF_M_rbtn.Size = new System.Drawing.Size(47, 16);
            this.DIF_M_rbtn.TabIndex = 51;
            this.DIF_M_rbtn.TabStop = true;
            this.DIF_M_rbtn.Text = "MSB";
            this.DIF_M_rbtn.UseVisualStyleBackColor = true;
            //
            // DIF_LD_rbtn
            //
            this.DIF_LD_rbtn.AutoSize = true;
            this.DIF_LD_rbtn.Location = new System.Drawing.Point(6, 43);
            this.DIF_LD_rbtn.Name = "DIF_LD_rbtn";
            this.DIF_LD_rbtn.Size = new System.Drawing.Size(69, 16);
            this.DIF_LD_rbtn.TabIndex = 50;
            this.DIF_LD_rbtn.Text = "LSB_DW";
            this.DIF_LD_rbtn.UseVisualStyleBackColor = true;
            //
            // DIF_LW_rbtn
            //
            this.DIF_LW_rbtn.AutoSize = true;
            this.DIF_LW_rbtn.Location = new System.Drawing.Point(162, 21);
            this.DIF_LW_rbtn.Name = "DIF_LW_rbtn";
            this.DIF_LW_rbtn.Size = new System.Drawing.Size(77, 16);
            this.DIF_LW_rbtn.TabIndex = 49;
            this.DIF_LW_rbtn.Text = "LSB_Word";
            this.DIF_LW_rbtn.UseVisualStyleBackColor = true;
            //
            // DIF_LB_rbtn
            //
            this.DIF_LB_rbtn.AutoSize = true;
            this.DIF_LB_rbtn.Location = new System.Drawing.Point(89, 21);
            this.DIF_LB_rbtn.Name = "DIF_LB_rbtn";
            this.DIF_LB_rbtn.Size = new System.Drawing.Size(72, 16);
            this.DIF_LB_rbtn.TabIndex = 48;
            this.DIF_LB_rbtn.Text = "LSB_Byte";
            this.DIF_LB_rbtn.UseVisualStyleBackColor = true;
            //
            // DIF_LN_rbtn
            //
            this.DIF_LN_rbtn.AutoSize = true;
            this.DIF_LN_rbtn.Location = new System.Drawing.Point(6, 21);
            this.DIF_LN_rbtn.Name = "DIF_LN_rbtn";
            this.DIF_LN_rbtn.Size = new System.Drawing.Size(81, 16);
            this.DIF_LN_rbtn.TabIndex = 47;
            this.DIF_LN_rbtn.Text = "LSB_Nibble";
            this.DIF_LN_rbtn.UseVisualStyleBackColor = true;
            //
            // groupBox37
            //
            this.groupBox37.Controls.Add(this.DOT_r_rbtn);
            this.groupBox37.Controls.Add(this.DOT_f_rbtn);
            this.groupBox37.Location = new System.Drawing.Point(126, 86);
            this.groupBox37.Name = "groupBox37";
            this.groupBox37.Size = new System.Drawing.Size(118, 46);
            this.groupBox37.TabIndex = 51;
            this.groupBox37.TabStop = false;
            this.groupBox37.Text = "Data_Out_Timing";
            //
            // DOT_r_rbtn
            //
            this.DOT_r_rbtn.AutoSize = true;
            this.DOT_r_rbtn.Location = new System.Drawing.Point(65, 21);
            this.DOT_r_rbtn.Name = "DOT_r_rbtn";
            this.DOT_r_rbtn.Size = new System.Drawing.Size(49, 16);
            this.DOT_r_rbtn.TabIndex = 48;
            this.DOT_r_rbtn.Text = "rising";
            this.DOT_r_rbtn.UseVisualStyleBackColor = true;
            //
            // DOT_f_rbtn
            //
            this.DOT_f_rbtn.AutoSize = true;
            this.DOT_f_rbtn.Checked = true;
            this.DOT_f_rbtn.Location = new System.Drawing.Point(6, 21);
            this.DOT_f_rbtn.Name = "DOT_f_rbtn";
            this.DOT_f_rbtn.Size = new System.Drawing.Size(53, 16);
            this.DOT_f_rbtn.TabIndex = 47;
            this.DOT_f_rbtn.TabStop = true;
            this.DOT_f_rbtn.Text = "falling";
            this.DOT_f_rbtn.UseVisualStyleBackColor = true;
            //
            // groupBox36
            //
            this.groupBox36.Controls.Add(this.DIT_r_rbtn);
            this.groupBox36.Controls.Add(this.DIT_f_rbtn);
            this.groupBox36.Location = new System.Drawing.Point(1, 89);
            this.groupBox36.Name = "groupBox36";
            this.groupBox36.Size = new System.Drawing.Size(118, 43);
            this.groupBox36.TabIndex = 50;
            this.groupBox36.TabStop = false;
            this.groupBox36.Text = "Data_In_Timing";
            //
            // DIT_r_rbtn
            //
            this.DIT_r_rbtn.AutoSize = true;
            this.DIT_r_rbtn.Location = new System.Drawing.Point(65, 21);
            this.DIT_r_rbtn.Name = "DIT_r_rbtn";
            this.DIT_r_rbtn.Size = new System.Drawing.Size(49, 16);
            this.DIT_r_rbtn.TabIndex = 48;
            this.DIT_r_rbtn.Text = "rising";
            this.DIT_r_rbtn.UseVisualStyleBackColor = true;
            //
            // DIT_f_rbtn
            //
            this.DIT_f_rbtn.AutoSize = true;
            this.DIT_f_rbtn.Checked = true;
            this.DIT_f_rbtn.Location = new System.Drawing.Point(6, 21);
            this.DIT_f_rbtn.Name = "DIT_f_rbtn";
            this.DIT_f_rbtn.Size = new System.Drawing.Size(53, 16);
            this.DIT_f_rbtn.TabIndex = 47;
            this.DIT_f_rbtn.TabStop = true;
            this.DIT_f_rbtn.Text = "falling";
            this.DIT_f_rbtn.UseVisualStyleBackColor = true;
            //
            // groupBox35
            //
            this.groupBox35.Controls.Add(this.MC_F_rbtn);
            this.groupBox35.Controls.Add(this.MC_M_rbtn);
            this.groupBox35.Location = new System.Drawing.Point(143, 43);
            this.groupBox35.Name = "groupBox35";
            this.groupBox35.Size = new System.Drawing.Size(101, 40);
            this.groupBox35.TabIndex = 49;
            this.groupBox35.TabStop = false;
            this.groupBox35.Text = "Manual_Contact";
            //
            // MC_F_rbtn
            //
            this.MC_F_rbtn.AutoSize = true;
            this.MC_F_rbtn.Checked = true;
            this.MC_F_rbtn.Location = new System.Drawing.Point(45, 21);
            this.MC_F_rbtn.Name = "MC_F_rbtn";
            this.MC_F_rbtn.Size = new System.Drawing.Size(51, 16);
            this.MC_F_rbtn.TabIndex = 48;
            this.MC_F_rbtn.TabStop = true;
            this.MC_F_rbtn.Text = "FPGA";
            this.MC_F_rbtn.UseVisualStyleBackColor = true;
            //
            // MC_M_rbtn
            //
            this.MC_M_rbtn.AutoSize = true;
            this.MC_M_rbtn.Location = new System.Drawing.Point(6, 21);
            this.MC_M_rbtn.Name = "MC_M_rbtn";
            this.MC_M_rbtn.Size = new System.Drawing.Size(33, 16);
            this.MC_M_rbtn.TabIndex = 47;
            this.MC_M_rbtn.Text = "M";
            this.MC_M_rbtn.UseVisualStyleBackColor = true;
            //
            // groupBox34
            //
            this.groupBox34.Controls.Add(this.DFM_e_rbtn);
            this.groupBox34.Controls.Add(this.DFM_i_rbtn);
            this.groupBox34.Location = new System.Drawing.Point(1, 43);
            this.groupBox34.Name = "groupBox34";
            this.groupBox34.Size = new System.Drawing.Size(139, 40);
            this.groupBox34.TabIndex = 42;
            this.groupBox34.TabStop = false;
            this.groupBox34.Text = "Data_F2N_Mode";
            //
            // DFM_e_rbtn
            //
            this.DFM_e_rbtn.AutoSize = true;
            this.DFM_e_rbtn.Location = new System.Drawing.Point(70, 21);
            this.DFM_e_rbtn.Name = "DFM_e_rbtn";
            this.DFM_e_rbtn.Size = new System.Drawing.Size(60, 16);
            this.DFM_e_rbtn.TabIndex = 48;
            this.DFM_e_rbtn.Text = "external";
            this.DFM_e_rbtn.UseVisualStyleBackColor = true;
            //
            // DFM_i_rbtn
            //
            this.DFM_i_rbtn.AutoSize = true;
            this.DFM_i_rbtn.Checked = true;
            this.DFM_i_rbtn.Location = new System.Drawing.Point(6, 21);
            this.DFM_i_rbtn.Name = "DFM_i_rbtn";
            this.DFM_i_rbtn.Size = new System.Drawing.Size(58, 16);
            this.DFM_i_rbtn.TabIndex = 47;
            this.DFM_i_rbtn.TabStop = true;
            this.DFM_i_rbtn.Text = "internal";
            this.DFM_i_rbtn.UseVisualStyleBackColor = true;
            //
            // Data_Delay_tb
            //
            this.Data_Delay_tb.Location = new System.Drawing.Point(179, 15);
            this.Data_Delay_tb.MaxLength = 2;
            this.Data_Delay_tb.Name = "Data_Delay_tb";
            this.Data_Delay_tb.Size = new System.Drawing.Size(21, 22);
            this.Data_Delay_tb.TabIndex = 41;
            this.Data_Delay_tb.TabStop = false;
            this.Data_Delay_tb.Text = "0";
            this.Data_Delay_tb.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.Data_Delay_tb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Decimal_KeyPress);
            //
            // label75
            //
            this.label75.AutoSize = true;
            this.label75.Location = new System.Drawing.Point(108, 18);
            this.label75.Name = "label75";
            this.label75.Size = new System.Drawing.Size(65, 12);
            this.label75.TabIndex = 40;
            this.label75.Text = "Data Delay : ";
            //
            // CLK_Count_tb
            //
            this.CLK_Count_tb.Location = new System.Drawing.Point(81, 15);
            this.CLK_Count_tb.MaxLength = 2;
            this.CLK_Count_tb.Name = "CLK_Count_tb";
            this.CLK_Count_tb.Size = new System.Drawing.Size(21, 22);
            this.CLK_Count_tb.TabIndex = 39;
            this.CLK_Count_tb.TabStop = false;
            this.CLK_Count_tb.Text = "01";
            this.CLK_Count_tb.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.CLK_Count_tb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Decimal_KeyPress);
            //
            // label74
            //
            this.label74.AutoSize = true;
            this.label74.Location = new System.Drawing.Point(6, 18);
            this.label74.Name = "label74";
            this.label74.Size = new System.Drawing.Size(69, 12);
            this.label74.TabIndex = 38;
            this.label74.Text = "CLK Count : ";
            //
            // groupBox30
            //
            this.groupBox30.Controls.Add(this.Do_CMD_DMAW_btn);
            this.groupBox30.Controls.Add(this.timeout_tb);
            this.groupBox30.Controls.Add(this.label73);
            this.groupBox30.Controls.Add(this.RST_Init_LCU_btn);
            this.groupBox30.Controls.Add(this.Socket_tb);
            this.groupBox30.Controls.Add(this.label72);
            this.groupBox30.Controls.Add(this.groupBox32);
            this.groupBox30.Controls.Add(this.groupBox31);
            this.groupBox30.Controls.Add(this.Do_CMD_btn);
            this.groupBox30.Controls.Add(this.SCMD_tb);
            this.groupBox30.Controls.Add(this.label71);
            this.groupBox30.Controls.Add(this.CMD_tb);
            this.groupBox30.Controls.Add(this.label70);
            this.groupBox30.Location = new System.Drawing.Point(4, 160);
            this.groupBox30.Name = "groupBox30";
            this.groupBox30.Size = new System.Drawing.Size(412, 108);
            this.groupBox30.TabIndex = 4;
            this.groupBox30.TabStop = false;
            this.groupBox30.Text = "Do Command";
            this.groupBox30.Visible = false;
            //
            // Do_CMD_DMAW_btn
            //
            this.Do_CMD_DMAW_btn.Location = new System.Drawing.Point(178, 78);
            this.Do_CMD_DMAW_btn.Name = "Do_CMD_DMAW_btn";
            this.Do_CMD_DMAW_btn.Size = new System.Drawing.Size(69, 23);
            this.Do_CMD_DMAW_btn.TabIndex = 49;
            this.Do_CMD_DMAW_btn.Text = "DMA W";
            this.Do_CMD_DMAW_btn.UseVisualStyleBackColor = true;
            this.Do_CMD_DMAW_btn.Click += new System.EventHandler(this.Do_CMD_DMAW_btn_Click);
            //
            // timeout_tb
            //
            this.timeout_tb.Location = new System.Drawing.Point(57, 80);
            this.timeout_tb.MaxLength = 3;
            this.timeout_tb.Name = "timeout_tb";
            this.timeout_tb.Size = new System.Drawing.Size(24, 22);
            this.timeout_tb.TabIndex = 48;
            this.timeout_tb.TabStop = false;
            this.timeout_tb.Text = "001";
            this.timeout_tb.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.timeout_tb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Decimal_KeyPress);
            //
            // label73
            //
            this.label73.AutoSize = true;
            this.label73.Location = new System.Drawing.Point(6, 83);
            this.label73.Name = "label73";
            this.label73.Size = new System.Drawing.Size(53, 12);
            this.label73.TabIndex = 47;
            this.label73.Text = "Timeout : ";
            //
            // RST_Init_LCU_btn
            //
            this.RST_Init_LCU_btn.Location = new System.Drawing.Point(264, 13);
            this.RST_Init_LCU_btn.Name = "RST_Init_LCU_btn";
            this.RST_Init_LCU_btn.Size = new System.Drawing.Size(142, 23);
            this.RST_Init_LCU_btn.TabIndex = 46;
            this.RST_Init_LCU_btn.TabStop = false;
            this.RST_Init_LCU_btn.Text = "RST / Init - Nios II / FPGA";
            this.RST_Init_LCU_btn.UseVisualStyleBackColor = true;
            this.RST_Init_LCU_btn.Click += new System.EventHandler(this.RST_Init_LCU_btn_Click);
            //
            // Socket_tb
            //
            this.Socket_tb.Location = new System.Drawing.Point(57, 52);
            this.Socket_tb.MaxLength = 4;
            this.Socket_tb.Name = "Socket_tb";
            this.Socket_tb.Size = new System.Drawing.Size(33, 22);
            this.Socket_tb.TabIndex = 45;
            this.Socket_tb.TabStop = false;
            this.Socket_tb.Text = "FFFF";
            this.Socket_tb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Hex_KeyPress);
            //
            // label72
            //
            this.label72.AutoSize = true;
            this.label72.Location = new System.Drawing.Point(6, 55);
            this.label72.Name = "label72";
            this.label72.Size = new System.Drawing.Size(45, 12);
            this.label72.TabIndex = 44;
            this.label72.Text = "Socket : ";
            //
            // groupBox32
            //
            this.groupBox32.Controls.Add(this.Dut_max16_rbtn);
            this.groupBox32.Controls.Add(this.Dut_max8_rbtn);
            this.groupBox32.Controls.Add(this.Dut_max4_rbtn);
            this.groupBox32.Location = new System.Drawing.Point(279, 38);
            this.groupBox32.Name = "groupBox32";
            this.groupBox32.Size = new System.Drawing.Size(127, 36);
            this.groupBox32.TabIndex = 43;
            this.groupBox32.TabStop = false;
            this.groupBox32.Text = "Set Dut Max";
            //
            // Dut_max16_rbtn
            //
            this.Dut_max16_rbtn.AutoSize = true;
            this.Dut_max16_rbtn.Location = new System.Drawing.Point(81, 14);
            this.Dut_max16_rbtn.Name = "Dut_max16_rbtn";
            this.Dut_max16_rbtn.Size = new System.Drawing.Size(35, 16);
            this.Dut_max16_rbtn.TabIndex = 46;
            this.Dut_max16_rbtn.Text = "16";
            this.Dut_max16_rbtn.UseVisualStyleBackColor = true;
            //
            // Dut_max8_rbtn
            //
            this.Dut_max8_rbtn.AutoSize = true;
            this.Dut_max8_rbtn.Checked = true;
            this.Dut_max8_rbtn.Location = new System.Drawing.Point(46, 14);
            this.Dut_max8_rbtn.Name = "Dut_max8_rbtn";
            this.Dut_max8_rbtn.Size = new System.Drawing.Size(29, 16);
            this.Dut_max8_rbtn.TabIndex = 45;
            this.Dut_max8_rbtn.TabStop = true;
            this.Dut_max8_rbtn.Text = "8";
            this.Dut_max8_rbtn.UseVisualStyleBackColor = true;
            //
            // Dut_max4_rbtn
            //
            this.Dut_max4_rbtn.AutoSize = true;
            this.Dut_max4_rbtn.Location = new System.Drawing.Point(6, 14);
            this.Dut_max4_rbtn.Name = "Dut_max4_rbtn";
            this.Dut_max4_rbtn.Size = new System.Drawing.Size(29, 16);
            this.Dut_max4_rbtn.TabIndex = 44;
            this.Dut_max4_rbtn.Text = "4";
            this.Dut_max4_rbtn.UseVisualStyleBackColor = true;
            //
            // groupBox31
            //
            this.groupBox31.Controls.Add(this.R_LCU_rbtn);
            this.groupBox31.Controls.Add(this.B_LCU_rbtn);
            this.groupBox31.Controls.Add(this.L_LCU_rbtn);
            this.groupBox31.Location = new System.Drawing.Point(TMP175_Conf, 39);
            this.groupBox31.Name = "groupBox31";
            this.groupBox31.Size = new System.Drawing.Size(174, 35);
            this.groupBox31.TabIndex = 42;
            this.groupBox31.TabStop = false;
            this.groupBox31.Text = "Select Lcu";
            //
            // R_LCU_rbtn
            //
            this.R_LCU_rbtn.AutoSize = true;
            this.R_LCU_rbtn.Location = new System.Drawing.Point(119, 13);
            this.R_LCU_rbtn.Name = "R_LCU_rbtn";
            this.R_LCU_rbtn.Size = new System.Drawing.Size(49, 16);
            this.R_LCU_rbtn.TabIndex = 28;
            this.R_LCU_rbtn.Text = "Right";
            this.R_LCU_rbtn.UseVisualStyleBackColor = true;
            //
            // B_LCU_rbtn
            //
            this.B_LCU_rbtn.AutoSize = true;
            this.B_LCU_rbtn.Checked = true;
            this.B_LCU_rbtn.Location = new System.Drawing.Point(6, 13);
            this.B_LCU_rbtn.Name = "B_LCU_rbtn";
            this.B_LCU_rbtn.Size = new System.Drawing.Size(46, 16);
            this.B_LCU_rbtn.TabIndex = 26;
            this.B_LCU_rbtn.TabStop = true;
            this.B_LCU_rbtn.Text = "Both";
            this.B_LCU_rbtn.UseVisualStyleBackColor = true;
            //
            // L_LCU_rbtn
            //
            this.L_LCU_rbtn.AutoSize = true;
            this.L_LCU_rbtn.Location = new System.Drawing.Point(66, 13);
            this.L_LCU_rbtn.Name = "L_LCU_rbtn";
            this.L_LCU_rbtn.Size = new System.Drawing.Size(42, 16);
            this.L_LCU_rbtn.TabIndex = 27;
            this.L_LCU_rbtn.Text = "Lelf";
            this.L_LCU_rbtn.UseVisualStyleBackColor = true;
            //
            // Do_CMD_btn
            //
            this.Do_CMD_btn.Location = new System.Drawing.Point(178, 13);
            this.Do_CMD_btn.Name = "Do_CMD_btn";
            this.Do_CMD_btn.Size = new System.Drawing.Size(69, 23);
            this.Do_CMD_btn.TabIndex = 38;
            this.Do_CMD_btn.TabStop = false;
            this.Do_CMD_btn.Text = "Send CMD";
            this.Do_CMD_btn.UseVisualStyleBackColor = true;
            this.Do_CMD_btn.Click += new System.EventHandler(this.Do_CMD_btn_Click);
            //
            // SCMD_tb
            //
            this.SCMD_tb.Location = new System.Drawing.Point(139, 15);
            this.SCMD_tb.MaxLength = 4;
            this.SCMD_tb.Name = "SCMD_tb";
            this.SCMD_tb.Size = new System.Drawing.Size(33, 22);
            this.SCMD_tb.TabIndex = 41;
            this.SCMD_tb.TabStop = false;
            this.SCMD_tb.Text = "FFFF";
            this.SCMD_tb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Hex_KeyPress);
            //
            // label71
            //
            this.label71.AutoSize = true;
            this.label71.Location = new System.Drawing.Point(87, 18);
            this.label71.Name = "label71";
            this.label71.Size = new System.Drawing.Size(46, 12);
            this.label71.TabIndex = 40;
            this.label71.Text = "SCMD : ";
            //
            // CMD_tb
            //
            this.CMD_tb.Location = new System.Drawing.Point(48, 15);
            this.CMD_tb.MaxLength = 4;
            this.CMD_tb.Name = "CMD_tb";
            this.CMD_tb.Size = new System.Drawing.Size(33, 22);
            this.CMD_tb.TabIndex = 39;
            this.CMD_tb.TabStop = false;
            this.CMD_tb.Text = "0001";
            this.CMD_tb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Hex_KeyPress);
            //
            // label70
            //
            this.label70.AutoSize = true;
            this.label70.Location = new System.Drawing.Point(6, 18);
            this.label70.Name = "label70";
            this.label70.Size = new System.Drawing.Size(40, 12);
            this.label70.TabIndex = 38;
            this.label70.Text = "CMD : ";
            //
            // groupBox29
            //
            this.groupBox29.Controls.Add(this.Set_Random_btn);
            this.groupBox29.Controls.Add(this.Clear_rtb_btn);
            this.groupBox29.Controls.Add(this.label69);
            this.groupBox29.Controls.Add(this.Reg_Data_tb);
            this.groupBox29.Controls.Add(this.Reg_Addr_tb);
            this.groupBox29.Controls.Add(this.label68);
            this.groupBox29.Controls.Add(this.Set_Reg_btn);
            this.groupBox29.Controls.Add(this.label53);
            this.groupBox29.Controls.Add(this.label54);
            this.groupBox29.Controls.Add(this.label62);
            this.groupBox29.Controls.Add(this.label63);
            this.groupBox29.Controls.Add(this.label64);
            this.groupBox29.Controls.Add(this.label65);
            this.groupBox29.Controls.Add(this.label66);
            this.groupBox29.Controls.Add(this.Reg15_tb);
            this.groupBox29.Controls.Add(this.Reg14_tb);
            this.groupBox29.Controls.Add(this.Reg13_tb);
            this.groupBox29.Controls.Add(this.Reg12_tb);
            this.groupBox29.Controls.Add(this.Reg11_tb);
            this.groupBox29.Controls.Add(this.Reg10_tb);
            this.groupBox29.Controls.Add(this.Reg9_tb);
            this.groupBox29.Controls.Add(this.Reg8_tb);
            this.groupBox29.Controls.Add(this.label67);
            this.groupBox29.Controls.Add(this.label52);
            this.groupBox29.Controls.Add(this.label51);
            this.groupBox29.Controls.Add(this.label50);
            this.groupBox29.Controls.Add(this.label49);
            this.groupBox29.Controls.Add(this.label47);
            this.groupBox29.Controls.Add(this.label48);
            this.groupBox29.Controls.Add(this.label38);
            this.groupBox29.Controls.Add(this.Reg7_tb);
            this.groupBox29.Controls.Add(this.Reg6_tb);
            this.groupBox29.Controls.Add(this.Reg5_tb);
            this.groupBox29.Controls.Add(this.Reg4_tb);
            this.groupBox29.Controls.Add(this.Reg3_tb);
            this.groupBox29.Controls.Add(this.Reg2_tb);
            this.groupBox29.Controls.Add(this.Reg1_tb);
            this.groupBox29.Controls.Add(this.Reg0_tb);
            this.groupBox29.Controls.Add(this.label37);
            this.groupBox29.Location = new System.Drawing.Point(422, 3);
            this.groupBox29.Name = "groupBox29";
            this.groupBox29.Size = new System.Drawing.Size(450, 104);
            this.groupBox29.TabIndex = 3;
            this.groupBox29.TabStop = false;
            this.groupBox29.Text = "Register";
            this.groupBox29.Visible = false;
            //
            // Set_Random_btn
            //
            this.Set_Random_btn.Location = new System.Drawing.Point(288, 74);
            this.Set_Random_btn.Name = "Set_Random_btn";
            this.Set_Random_btn.Size = new System.Drawing.Size(71, 23);
            this.Set_Random_btn.TabIndex = 37;
            this.Set_Random_btn.TabStop = false;
            this.Set_Random_btn.Text = "Set Random";
            this.Set_Random_btn.UseVisualStyleBackColor = true;
            this.Set_Random_btn.Click += new System.EventHandler(this.Set_Random_btn_Click);
            //
            // Clear_rtb_btn
            //
            this.Clear_rtb_btn.Location = new System.Drawing.Point(365, 74);
            this.Clear_rtb_btn.Name = "Clear_rtb_btn";
            this.Clear_rtb_btn.Size = new System.Drawing.Size(75, 23);
            this.Clear_rtb_btn.TabIndex = 2;
            this.Clear_rtb_btn.TabStop = false;
            this.Clear_rtb_btn.Text = "Clear";
            this.Clear_rtb_btn.UseVisualStyleBackColor = true;
            this.Clear_rtb_btn.Click += new System.EventHandler(this.Clear_rtb_btn_Click);
            //
            // label69
            //
            this.label69.AutoSize = true;
            this.label69.Location = new System.Drawing.Point(206, 78);
            this.label69.Name = "label69";
            this.label69.Size = new System.Drawing.Size(35, 12);
            this.label69.TabIndex = 36;
            this.label69.Text = "Data : ";
            //
            // Reg_Data_tb
            //
            this.Reg_Data_tb.Location = new System.Drawing.Point(247, 75);
            this.Reg_Data_tb.MaxLength = 4;
            this.Reg_Data_tb.Name = "Reg_Data_tb";
            this.Reg_Data_tb.Size = new System.Drawing.Size(33, 22);
            this.Reg_Data_tb.TabIndex = 35;
            this.Reg_Data_tb.TabStop = false;
            this.Reg_Data_tb.Text = "FFFF";
            this.Reg_Data_tb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Hex_KeyPress);
            //
            // Reg_Addr_tb
            //
            this.Reg_Addr_tb.Location = new System.Drawing.Point(135, 75);
            this.Reg_Addr_tb.MaxLength = 3;
            this.Reg_Addr_tb.Name = "Reg_Addr_tb";
            this.Reg_Addr_tb.Size = new System.Drawing.Size(33, 22);
            this.Reg_Addr_tb.TabIndex = 34;
            this.Reg_Addr_tb.TabStop = false;
            this.Reg_Addr_tb.Text = "FFF";
            this.Reg_Addr_tb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Hex_KeyPress);
            //
            // label68
            //
            this.label68.AutoSize = true;
            this.label68.Location = new System.Drawing.Point(78, 78);
            this.label68.Name = "label68";
            this.label68.Size = new System.Drawing.Size(51, 12);
            this.label68.TabIndex = 33;
            this.label68.Text = "Address : ";
            //
            // Set_Reg_btn
            //
            this.Set_Reg_btn.Location = new System.Drawing.Point(8, 74);
            this.Set_Reg_btn.Name = "Set_Reg_btn";
            this.Set_Reg_btn.Size = new System.Drawing.Size(54, 23);
            this.Set_Reg_btn.TabIndex = 32;
            this.Set_Reg_btn.TabStop = false;
            this.Set_Reg_btn.Text = "Set";
            this.Set_Reg_btn.UseVisualStyleBackColor = true;
            this.Set_Reg_btn.Click += new System.EventHandler(this.Set_Reg_btn_Click);
            //
            // label53
            //
            this.label53.AutoSize = true;
            this.label53.Location = new System.Drawing.Point(398, 49);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(17, 12);
            this.label53.TabIndex = 31;
            this.label53.Text = "15";
            //
            // label54
            //
            this.label54.AutoSize = true;
            this.label54.Location = new System.Drawing.Point(342, 49);
            this.label54.Name = "label54";
            this.label54.Size = new System.Drawing.Size(17, 12);
            this.label54.TabIndex = 30;
            this.label54.Text = "14";
            //
            // label62
            //
            this.label62.AutoSize = true;
            this.label62.Location = new System.Drawing.Point(286, 49);
            this.label62.Name = "label62";
            this.label62.Size = new System.Drawing.Size(17, 12);
            this.label62.TabIndex = 29;
            this.label62.Text = "13";
            //
            // label63
            //
            this.label63.AutoSize = true;
            this.label63.Location = new System.Drawing.Point(230, 49);
            this.label63.Name = "label63";
            this.label63.Size = new System.Drawing.Size(17, 12);
            this.label63.TabIndex = 28;
            this.label63.Text = "12";
            //
            // label64
            //
            this.label64.AutoSize = true;
            this.label64.Location = new System.Drawing.Point(174, 49);
            this.label64.Name = "label64";
            this.label64.Size = new System.Drawing.Size(17, 12);
            this.label64.TabIndex = 27;
            this.label64.Text = "11";
            //
            // label65
            //
            this.label65.AutoSize = true;
            this.label65.Location = new System.Drawing.Point(118, 49);
            this.label65.Name = "label65";
            this.label65.Size = new System.Drawing.Size(17, 12);
            this.label65.TabIndex = 26;
            this.label65.Text = "10";
            //
            // label66
            //
            this.label66.AutoSize = true;
            this.label66.Location = new System.Drawing.Point(62, 49);
            this.label66.Name = "label66";
            this.label66.Size = new System.Drawing.Size(L4, 12);
            this.label66.TabIndex = 25;
            this.label66.Text = "9";
            //
            // Reg15_tb
            //
            this.Reg15_tb.Location = new System.Drawing.Point(415, 46);
            this.Reg15_tb.MaxLength = 4;
            this.Reg15_tb.Name = "Reg15_tb";
            this.Reg15_tb.Size = new System.Drawing.Size(33, 22);
            this.Reg15_tb.TabIndex = 24;
            this.Reg15_tb.TabStop = false;
            this.Reg15_tb.Text = "FFFF";
            this.Reg15_tb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Hex_KeyPress);
            //
            // Reg14_tb
            //
            this.Reg14_tb.Location = new System.Drawing.Point(359, 46);
            this.Reg14_tb.MaxLength = 4;
            this.Reg14_tb.Name = "Reg14_tb";
            this.Reg14_tb.Size = new System.Drawing.Size(33, 22);
            this.Reg14_tb.TabIndex = 23;
            this.Reg14_tb.TabStop = false;
            this.Reg14_tb.Text = "FFFF";
            this.Reg14_tb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Hex_KeyPress);
            //
            // Reg13_tb
            //
            this.Reg13_tb.Location = new System.Drawing.Point(303, 46);
            this.Reg13_tb.MaxLength = 4;
            this.Reg13_tb.Name = "Reg13_tb";
            this.Reg13_tb.Size = new System.Drawing.Size(33, 22);
            this.Reg13_tb.TabIndex = 22;
            this.Reg13_tb.TabStop = false;
            this.Reg13_tb.Text = "FFFF";
            this.Reg13_tb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Hex_KeyPress);
            //
            // Reg12_tb
            //
            this.Reg12_tb.Location = new System.Drawing.Point(247, 46);
            this.Reg12_tb.MaxLength = 4;
            this.Reg12_tb.Name = "Reg12_tb";
            this.Reg12_tb.Size = new System.Drawing.Size(33, 22);
            this.Reg12_tb.TabIndex = 21;
            this.Reg12_tb.TabStop = false;
            this.Reg12_tb.Text = "FFFF";
            this.Reg12_tb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Hex_KeyPress);
            //
            // Reg11_tb
            //
            this.Reg11_tb.Location = new System.Drawing.Point(191, 46);
            this.Reg11_tb.MaxLength = 4;
            this.Reg11_tb.Name = "Reg11_tb";
            this.Reg11_tb.Size = new System.Drawing.Size(33, 22);
            this.Reg11_tb.TabIndex = 20;
            this.Reg11_tb.TabStop = false;
            this.Reg11_tb.Text = "FFFF";
            this.Reg11_tb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Hex_KeyPress);
            //
            // Reg10_tb
            //
            this.Reg10_tb.Location = new System.Drawing.Point(135, 46);
            this.Reg10_tb.MaxLength = 4;
            this.Reg10_tb.Name = "Reg10_tb";
            this.Reg10_tb.Size = new System.Drawing.Size(33, 22);
            this.Reg10_tb.TabIndex = 19;
            this.Reg10_tb.TabStop = false;
            this.Reg10_tb.Text = "FFFF";
            this.Reg10_tb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Hex_KeyPress);
            //
            // Reg9_tb
            //
            this.Reg9_tb.Location = new System.Drawing.Point(79, 46);
            this.Reg9_tb.MaxLength = 4;
            this.Reg9_tb.Name = "Reg9_tb";
            this.Reg9_tb.Size = new System.Drawing.Size(33, 22);
            this.Reg9_tb.TabIndex = 18;
            this.Reg9_tb.TabStop = false;
            this.Reg9_tb.Text = "FFFF";
            this.Reg9_tb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Hex_KeyPress);
            //
            // Reg8_tb
            //
            this.Reg8_tb.Location = new System.Drawing.Point(23, 46);
            this.Reg8_tb.MaxLength = 4;
            this.Reg8_tb.Name = "Reg8_tb";
            this.Reg8_tb.Size = new System.Drawing.Size(33, 22);
            this.Reg8_tb.TabIndex = 17;
            this.Reg8_tb.TabStop = false;
            this.Reg8_tb.Text = "FFFF";
            this.Reg8_tb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Hex_KeyPress);
            //
            // label67
            //
            this.label67.AutoSize = true;
            this.label67.Location = new System.Drawing.Point(6, 49);
            this.label67.Name = "label67";
            this.label67.Size = new System.Drawing.Size(L4, 12);
            this.label67.TabIndex = 16;
            this.label67.Text = "8";
            //
            // label52
            //
            this.label52.AutoSize = true;
            this.label52.Location = new System.Drawing.Point(398, 21);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(L4, 12);
            this.label52.TabIndex = 15;
            this.label52.Text = "7";
            //
            // label51
            //
            this.label51.AutoSize = true;
            this.label51.Location = new System.Drawing.Point(342, 21);
            this.label51.Name = "label51";
            this.label51.Size = new System.Drawing.Size(L4, 12);
            this.label51.TabIndex = 14;
            this.label51.Text = "6";
            //
            // label50
            //
            this.label50.AutoSize = true;
            this.label50.Location = new System.Drawing.Point(286, 21);
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size(L4, 12);
            this.label50.TabIndex = 13;
            this.label50.Text = "5";
            //
            // label49
            //
            this.label49.AutoSize = true;
            this.label49.Location = new System.Drawing.Point(230, 21);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(L4, 12);
            this.label49.TabIndex = 12;
            this.label49.Text = "4";
            //
            // label47
            //
            this.label47.AutoSize = true;
            this.label47.Location = new System.Drawing.Point(174, 21);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(L4, 12);
            this.label47.TabIndex = L4;
            this.label47.Text = "3";
            //
            // label48
            //
            this.label48.AutoSize = true;
            this.label48.Location = new System.Drawing.Point(118, 21);
            this.label48.Name = "label48";
            this.label48.Size = new System.Drawing.Size(L4, 12);
            this.label48.TabIndex = L3;
            this.label48.Text = "2";
            //
            // label38
            //
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(62, 21);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(L4, 12);
            this.label38.TabIndex = 9;
            this.label38.Text = "1";
            //
            // Reg7_tb
            //
            this.Reg7_tb.Location = new System.Drawing.Point(415, 18);
            this.Reg7_tb.MaxLength = 4;
            this.Reg7_tb.Name = "Reg7_tb";
            this.Reg7_tb.Size = new System.Drawing.Size(33, 22);
            this.Reg7_tb.TabIndex = 8;
            this.Reg7_tb.TabStop = false;
            this.Reg7_tb.Text = "FFFF";
            this.Reg7_tb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Hex_KeyPress);
            //
            // Reg6_tb
            //
            this.Reg6_tb.Location = new System.Drawing.Point(359, 18);
            this.Reg6_tb.MaxLength = 4;
            this.Reg6_tb.Name = "Reg6_tb";
            this.Reg6_tb.Size = new System.Drawing.Size(33, 22);
            this.Reg6_tb.TabIndex = 7;
            this.Reg6_tb.TabStop = false;
            this.Reg6_tb.Text = "FFFF";
            this.Reg6_tb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Hex_KeyPress);
            //
            // Reg5_tb
            //
            this.Reg5_tb.Location = new System.Drawing.Point(303, 18);
            this.Reg5_tb.MaxLength = 4;
            this.Reg5_tb.Name = "Reg5_tb";
            this.Reg5_tb.Size = new System.Drawing.Size(33, 22);
            this.Reg5_tb.TabIndex = 6;
            this.Reg5_tb.TabStop = false;
            this.Reg5_tb.Text = "FFFF";
            this.Reg5_tb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Hex_KeyPress);
            //
            // Reg4_tb
            //
            this.Reg4_tb.Location = new System.Drawing.Point(247, 18);
            this.Reg4_tb.MaxLength = 4;
            this.Reg4_tb.Name = "Reg4_tb";
            this.Reg4_tb.Size = new System.Drawing.Size(33, 22);
            this.Reg4_tb.TabIndex = 5;
            this.Reg4_tb.TabStop = false;
            this.Reg4_tb.Text = "FFFF";
            this.Reg4_tb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Hex_KeyPress);
            //
            // Reg3_tb
            //
            this.Reg3_tb.Location = new System.Drawing.Point(191, 18);
            this.Reg3_tb.MaxLength = 4;
            this.Reg3_tb.Name = "Reg3_tb";
            this.Reg3_tb.Size = new System.Drawing.Size(33, 22);
            this.Reg3_tb.TabIndex = 4;
            this.Reg3_tb.TabStop = false;
            this.Reg3_tb.Text = "FFFF";
            this.Reg3_tb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Hex_KeyPress);
            //
            // Reg2_tb
            //
            this.Reg2_tb.Location = new System.Drawing.Point(135, 18);
            this.Reg2_tb.MaxLength = 4;
            this.Reg2_tb.Name = "Reg2_tb";
            this.Reg2_tb.Size = new System.Drawing.Size(33, 22);
            this.Reg2_tb.TabIndex = 3;
            this.Reg2_tb.TabStop = false;
            this.Reg2_tb.Text = "FFFF";
            this.Reg2_tb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Hex_KeyPress);
            //
            // Reg1_tb
            //
            this.Reg1_tb.Location = new System.Drawing.Point(79, 18);
            this.Reg1_tb.MaxLength = 4;
            this.Reg1_tb.Name = "Reg1_tb";
            this.Reg1_tb.Size = new System.Drawing.Size(33, 22);
            this.Reg1_tb.TabIndex = 2;
            this.Reg1_tb.TabStop = false;
            this.Reg1_tb.Text = "FFFF";
            this.Reg1_tb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Hex_KeyPress);
            //
            // Reg0_tb
            //
            this.Reg0_tb.Location = new System.Drawing.Point(23, 18);
            this.Reg0_tb.MaxLength = 4;
            this.Reg0_tb.Name = "Reg0_tb";
            this.Reg0_tb.Size = new System.Drawing.Size(33, 22);
            this.Reg0_tb.TabIndex = 1;
            this.Reg0_tb.TabStop = false;
            this.Reg0_tb.Text = "FFFF";
            this.Reg0_tb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Hex_KeyPress);
            //
            // label37
            //
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(6, 21);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(L4, 12);
            this.label37.TabIndex = 0;
            this.label37.Text = "0";
            //
            // show_lcu_rtb
            //
            this.show_lcu_rtb.BackColor = System.Drawing.Color.Black;
            this.show_lcu_rtb.Cursor = System.Windows.Forms.Cursors.HSplit;
            this.show_lcu_rtb.ForeColor = System.Drawing.Color.Lime;
            this.show_lcu_rtb.Location = new System.Drawing.Point(4, 58);
            this.show_lcu_rtb.Name = "show_lcu_rtb";
            this.show_lcu_rtb.Size = new System.Drawing.Size(412, TMP175_Conf);
            this.show_lcu_rtb.TabIndex = 1;
            this.show_lcu_rtb.Text = "";
            this.show_lcu_rtb.Visible = false;
            //
            // groupBox24
            //
            this.groupBox24.Controls.Add(this.CMP_nios_reg_btn);
            this.groupBox24.Controls.Add(this.Get_nios_reg_btn);
            this.groupBox24.Controls.Add(this.Nios_DMA_Random_btn);
            this.groupBox24.Controls.Add(this.Nios_DMA_R_btn);
            this.groupBox24.Controls.Add(this.Nios_DMA_W_btn);
            this.groupBox24.Location = new System.Drawing.Point(4, 3);
            this.groupBox24.Name = "groupBox24";
            this.groupBox24.Size = new System.Drawing.Size(412, 49);
            this.groupBox24.TabIndex = 0;
            this.groupBox24.TabStop = false;
            this.groupBox24.Text = "NiosII Test";
            this.groupBox24.Visible = false;
            //
            // CMP_nios_reg_btn
            //
            this.CMP_nios_reg_btn.Location = new System.Drawing.Point(330, 21);
            this.CMP_nios_reg_btn.Name = "CMP_nios_reg_btn";
            this.CMP_nios_reg_btn.Size = new System.Drawing.Size(75, 23);
            this.CMP_nios_reg_btn.TabIndex = 5;
            this.CMP_nios_reg_btn.TabStop = false;
            this.CMP_nios_reg_btn.Text = "CMP Reg";
            this.CMP_nios_reg_btn.UseVisualStyleBackColor = true;
            this.CMP_nios_reg_btn.Click += new System.EventHandler(this.CMP_nios_reg_btn_Click);
            //
            // Get_nios_reg_btn
            //
            this.Get_nios_reg_btn.Location = new System.Drawing.Point(249, 21);
            this.Get_nios_reg_btn.Name = "Get_nios_reg_btn";
            this.Get_nios_reg_btn.Size = new System.Drawing.Size(75, 23);
            this.Get_nios_reg_btn.TabIndex = 4;
            this.Get_nios_reg_btn.TabStop = false;
            this.Get_nios_reg_btn.Text = "Get All reg";
            this.Get_nios_reg_btn.UseVisualStyleBackColor = true;
            this.Get_nios_reg_btn.Click += new System.EventHandler(this.Get_nios_reg_btn_Click);
            //
            // Nios_DMA_Random_btn
            //
            this.Nios_DMA_Random_btn.Location = new System.Drawing.Point(168, 21);
            this.Nios_DMA_Random_btn.Name = "Nios_DMA_Random_btn";
            this.Nios_DMA_Random_btn.Size = new System.Drawing.Size(75, 23);
            this.Nios_DMA_Random_btn.TabIndex = 3;
            this.Nios_DMA_Random_btn.TabStop = false;
            this.Nios_DMA_Random_btn.Text = "Random";
            this.Nios_DMA_Random_btn.UseVisualStyleBackColor = true;
            this.Nios_DMA_Random_btn.Click += new System.EventHandler(this.Nios_DMA_Random_btn_Click);
            //
            // Nios_DMA_R_btn
            //
            this.Nios_DMA_R_btn.Location = new System.Drawing.Point(87, 21);
            this.Nios_DMA_R_btn.Name = "Nios_DMA_R_btn";
            this.Nios_DMA_R_btn.Size = new System.Drawing.Size(75, 23);
            this.Nios_DMA_R_btn.TabIndex = 2;
            this.Nios_DMA_R_btn.TabStop = false;
            this.Nios_DMA_R_btn.Text = "DMA_R";
            this.Nios_DMA_R_btn.UseVisualStyleBackColor = true;
            this.Nios_DMA_R_btn.Click += new System.EventHandler(this.Nios_DMA_R_btn_Click);
            //
            // Nios_DMA_W_btn
            //
            this.Nios_DMA_W_btn.Location = new System.Drawing.Point(6, 21);
            this.Nios_DMA_W_btn.Name = "Nios_DMA_W_btn";
            this.Nios_DMA_W_btn.Size = new System.Drawing.Size(75, 23);
            this.Nios_DMA_W_btn.TabIndex = 1;
            this.Nios_DMA_W_btn.TabStop = false;
            this.Nios_DMA_W_btn.Text = "DMA_W";
            this.Nios_DMA_W_btn.UseVisualStyleBackColor = true;
            this.Nios_DMA_W_btn.Click += new System.EventHandler(this.Nios_DMA_W_btn_Click);
            //
            // tabPage11
            //
            this.tabPage11.Controls.Add(this.flowLayoutPanel8);
            this.tabPage11.Controls.Add(this.flowLayoutPanel7);
            this.tabPage11.Controls.Add(this.flowLayoutPanel6);
            this.tabPage11.Controls.Add(this.flowLayoutPanel5);
            this.tabPage11.Controls.Add(this.flowLayoutPanel4);
            this.tabPage11.Controls.Add(this.flowLayoutPanel3);
            this.tabPage11.Controls.Add(this.flowLayoutPanel2);
            this.tabPage11.Controls.Add(this.flowLayoutPanel1);
            this.tabPage11.Controls.Add(this.btn_START);
            this.tabPage11.Controls.Add(this.labelUHD4);
            this.tabPage11.Controls.Add(this.labelUHD3);
            this.tabPage11.Controls.Add(this.labelUHD2);
            this.tabPage11.Controls.Add(this.labelUHD1);
            this.tabPage11.Controls.Add(this.labelUHD8);
            this.tabPage11.Controls.Add(this.labelUHD7);
            this.tabPage11.Controls.Add(this.labelUHD6);
            this.tabPage11.Controls.Add(this.labelUHD5);
            this.tabPage11.Controls.Add(this.groupBox_SiteNo);
            this.tabPage11.Location = new System.Drawing.Point(4, 22);
            this.tabPage11.Name = "tabPage11";
            this.tabPage11.Size = new System.Drawing.Size(665, 534);
            this.tabPage11.TabIndex = 5;
            this.tabPage11.Text = "UHD QC";
            this.tabPage11.UseVisualStyleBackColor = true;
            //
            // flowLayoutPanel8
            //
            this.flowLayoutPanel8.AutoScroll = true;
            this.flowLayoutPanel8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        }
    }
}
