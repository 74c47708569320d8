/*
 * Lays out the channel toggle buttons and the hidden voltage-entry and ADC readout groups, and
 * wires their events.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CyUSB;


namespace UHD_700G_TEST_QC
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Every numbered channel toggle here shares the VCP_CheckBox_CheckedChanged handler.
        /// </summary>
        private void InitializeComponentPart3()
        {
            // 
            // VPP1_5_checkBox
            // 
            this.VPP1_5_checkBox.UseVisualStyleBackColor = true;
            this.VPP1_5_checkBox.CheckedChanged += new System.EventHandler(this.VCP_CheckBox_CheckedChanged);
            // 
            // VPP1_4_checkBox
            // 
            this.VPP1_4_checkBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.VPP1_4_checkBox.AutoSize = true;
            this.VPP1_4_checkBox.Location = new System.Drawing.Point(92, 17);
            this.VPP1_4_checkBox.Name = "VPP1_4_checkBox";
            this.VPP1_4_checkBox.Size = new System.Drawing.Size(21, 22);
            this.VPP1_4_checkBox.TabIndex = 23;
            this.VPP1_4_checkBox.Text = "4";
            this.VPP1_4_checkBox.UseVisualStyleBackColor = true;
            this.VPP1_4_checkBox.CheckedChanged += new System.EventHandler(this.VCP_CheckBox_CheckedChanged);
            // 
            // VPP1_3_checkBox
            // 
            this.VPP1_3_checkBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.VPP1_3_checkBox.AutoSize = true;
            this.VPP1_3_checkBox.Location = new System.Drawing.Point(65, 17);
            this.VPP1_3_checkBox.Name = "VPP1_3_checkBox";
            this.VPP1_3_checkBox.Size = new System.Drawing.Size(21, 22);
            this.VPP1_3_checkBox.TabIndex = 22;
            this.VPP1_3_checkBox.Text = "3";
            this.VPP1_3_checkBox.UseVisualStyleBackColor = true;
            this.VPP1_3_checkBox.CheckedChanged += new System.EventHandler(this.VCP_CheckBox_CheckedChanged);
            // 
            // VPP1_2_checkBox
            // 
            this.VPP1_2_checkBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.VPP1_2_checkBox.AutoSize = true;
            this.VPP1_2_checkBox.Location = new System.Drawing.Point(38, 17);
            this.VPP1_2_checkBox.Name = "VPP1_2_checkBox";
            this.VPP1_2_checkBox.Size = new System.Drawing.Size(21, 22);
            this.VPP1_2_checkBox.TabIndex = 21;
            this.VPP1_2_checkBox.Text = "2";
            this.VPP1_2_checkBox.UseVisualStyleBackColor = true;
            this.VPP1_2_checkBox.CheckedChanged += new System.EventHandler(this.VCP_CheckBox_CheckedChanged);
            // 
            // VPP1_1_checkBox
            // 
            this.VPP1_1_checkBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.VPP1_1_checkBox.AutoSize = true;
            this.VPP1_1_checkBox.Location = new System.Drawing.Point(L4, 17);
            this.VPP1_1_checkBox.Name = "VPP1_1_checkBox";
            this.VPP1_1_checkBox.Size = new System.Drawing.Size(21, 22);
            this.VPP1_1_checkBox.TabIndex = 20;
            this.VPP1_1_checkBox.Text = "1";
            this.VPP1_1_checkBox.UseVisualStyleBackColor = true;
            this.VPP1_1_checkBox.CheckedChanged += new System.EventHandler(this.VCP_CheckBox_CheckedChanged);
            // 
            // tabPage10
            // 
            this.tabPage10.Controls.Add(this.VPP2_ALL_btn);
            this.tabPage10.Controls.Add(this.VPP2_EN_btn);
            this.tabPage10.Controls.Add(this.VPP2_8_checkBox);
            this.tabPage10.Controls.Add(this.VPP2_7_checkBox);
            this.tabPage10.Controls.Add(this.VPP2_6_checkBox);
            this.tabPage10.Controls.Add(this.VPP2_5_checkBox);
            this.tabPage10.Controls.Add(this.VPP2_4_checkBox);
            this.tabPage10.Controls.Add(this.VPP2_3_checkBox);
            this.tabPage10.Controls.Add(this.VPP2_2_checkBox);
            this.tabPage10.Controls.Add(this.VPP2_1_checkBox);
            this.tabPage10.Location = new System.Drawing.Point(4, 22);
            this.tabPage10.Name = "tabPage10";
            this.tabPage10.Size = new System.Drawing.Size(303, 55);
            this.tabPage10.TabIndex = 2;
            this.tabPage10.Text = "VPP2";
            this.tabPage10.UseVisualStyleBackColor = true;
            // 
            // VPP2_ALL_btn
            // 
            this.VPP2_ALL_btn.Location = new System.Drawing.Point(228, 29);
            this.VPP2_ALL_btn.Name = "VPP2_ALL_btn";
            this.VPP2_ALL_btn.Size = new System.Drawing.Size(37, 23);
            this.VPP2_ALL_btn.TabIndex = 40;
            this.VPP2_ALL_btn.Text = "ON";
            this.VPP2_ALL_btn.UseVisualStyleBackColor = true;
            this.VPP2_ALL_btn.Click += new System.EventHandler(this.VPP2_ALL_btn_Click);
            // 
            // VPP2_EN_btn
            // 
            this.VPP2_EN_btn.Location = new System.Drawing.Point(228, 6);
            this.VPP2_EN_btn.Name = "VPP2_EN_btn";
            this.VPP2_EN_btn.Size = new System.Drawing.Size(37, 23);
            this.VPP2_EN_btn.TabIndex = 39;
            this.VPP2_EN_btn.Text = "Set";
            this.VPP2_EN_btn.UseVisualStyleBackColor = true;
            this.VPP2_EN_btn.Click += new System.EventHandler(this.VPP2_EN_btn_Click);
            // 
            // VPP2_8_checkBox
            // 
            this.VPP2_8_checkBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.VPP2_8_checkBox.AutoSize = true;
            this.VPP2_8_checkBox.Location = new System.Drawing.Point(200, 17);
            this.VPP2_8_checkBox.Name = "VPP2_8_checkBox";
            this.VPP2_8_checkBox.Size = new System.Drawing.Size(21, 22);
            this.VPP2_8_checkBox.TabIndex = 38;
            this.VPP2_8_checkBox.Text = "8";
            this.VPP2_8_checkBox.UseVisualStyleBackColor = true;
            this.VPP2_8_checkBox.CheckedChanged += new System.EventHandler(this.VCP_CheckBox_CheckedChanged);
            // 
            // VPP2_7_checkBox
            // 
            this.VPP2_7_checkBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.VPP2_7_checkBox.AutoSize = true;
            this.VPP2_7_checkBox.Location = new System.Drawing.Point(173, 17);
            this.VPP2_7_checkBox.Name = "VPP2_7_checkBox";
            this.VPP2_7_checkBox.Size = new System.Drawing.Size(21, 22);
            this.VPP2_7_checkBox.TabIndex = 37;
            this.VPP2_7_checkBox.Text = "7";
            this.VPP2_7_checkBox.UseVisualStyleBackColor = true;
            this.VPP2_7_checkBox.CheckedChanged += new System.EventHandler(this.VCP_CheckBox_CheckedChanged);
            // 
            // VPP2_6_checkBox
            // 
            this.VPP2_6_checkBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.VPP2_6_checkBox.AutoSize = true;
            this.VPP2_6_checkBox.Location = new System.Drawing.Point(146, 17);
            this.VPP2_6_checkBox.Name = "VPP2_6_checkBox";
            this.VPP2_6_checkBox.Size = new System.Drawing.Size(21, 22);
            this.VPP2_6_checkBox.TabIndex = 36;
            this.VPP2_6_checkBox.Text = "6";
            this.VPP2_6_checkBox.UseVisualStyleBackColor = true;
            this.VPP2_6_checkBox.CheckedChanged += new System.EventHandler(this.VCP_CheckBox_CheckedChanged);
            // 
            // VPP2_5_checkBox
            // 
            this.VPP2_5_checkBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.VPP2_5_checkBox.AutoSize = true;
            this.VPP2_5_checkBox.Location = new System.Drawing.Point(119, 17);
            this.VPP2_5_checkBox.Name = "VPP2_5_checkBox";
            this.VPP2_5_checkBox.Size = new System.Drawing.Size(21, 22);
            this.VPP2_5_checkBox.TabIndex = 35;
            this.VPP2_5_checkBox.Text = "5";
            this.VPP2_5_checkBox.UseVisualStyleBackColor = true;
            this.VPP2_5_checkBox.CheckedChanged += new System.EventHandler(this.VCP_CheckBox_CheckedChanged);
            // 
            // VPP2_4_checkBox
            // 
            this.VPP2_4_checkBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.VPP2_4_checkBox.AutoSize = true;
            this.VPP2_4_checkBox.Location = new System.Drawing.Point(92, 17);
            this.VPP2_4_checkBox.Name = "VPP2_4_checkBox";
            this.VPP2_4_checkBox.Size = new System.Drawing.Size(21, 22);
            this.VPP2_4_checkBox.TabIndex = 34;
            this.VPP2_4_checkBox.Text = "4";
            this.VPP2_4_checkBox.UseVisualStyleBackColor = true;
            this.VPP2_4_checkBox.CheckedChanged += new System.EventHandler(this.VCP_CheckBox_CheckedChanged);
            // 
            // VPP2_3_checkBox
            // 
            this.VPP2_3_checkBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.VPP2_3_checkBox.AutoSize = true;
            this.VPP2_3_checkBox.Location = new System.Drawing.Point(65, 17);
            this.VPP2_3_checkBox.Name = "VPP2_3_checkBox";
            this.VPP2_3_checkBox.Size = new System.Drawing.Size(21, 22);
            this.VPP2_3_checkBox.TabIndex = 33;
            this.VPP2_3_checkBox.Text = "3";
            this.VPP2_3_checkBox.UseVisualStyleBackColor = true;
            this.VPP2_3_checkBox.CheckedChanged += new System.EventHandler(this.VCP_CheckBox_CheckedChanged);
            // 
            // VPP2_2_checkBox
            // 
            this.VPP2_2_checkBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.VPP2_2_checkBox.AutoSize = true;
            this.VPP2_2_checkBox.Location = new System.Drawing.Point(38, 17);
            this.VPP2_2_checkBox.Name = "VPP2_2_checkBox";
            this.VPP2_2_checkBox.Size = new System.Drawing.Size(21, 22);
            this.VPP2_2_checkBox.TabIndex = 32;
            this.VPP2_2_checkBox.Text = "2";
            this.VPP2_2_checkBox.UseVisualStyleBackColor = true;
            this.VPP2_2_checkBox.CheckedChanged += new System.EventHandler(this.VCP_CheckBox_CheckedChanged);
            // 
            // VPP2_1_checkBox
            // 
            this.VPP2_1_checkBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.VPP2_1_checkBox.AutoSize = true;
            this.VPP2_1_checkBox.Location = new System.Drawing.Point(L4, 17);
            this.VPP2_1_checkBox.Name = "VPP2_1_checkBox";
            this.VPP2_1_checkBox.Size = new System.Drawing.Size(21, 22);
            this.VPP2_1_checkBox.TabIndex = 31;
            this.VPP2_1_checkBox.Text = "1";
            this.VPP2_1_checkBox.UseVisualStyleBackColor = true;
            this.VPP2_1_checkBox.CheckedChanged += new System.EventHandler(this.VCP_CheckBox_CheckedChanged);
            // 
            // tabPage7
            // 
            this.tabPage7.Controls.Add(this.FVIO_SW_btn);
            this.tabPage7.Controls.Add(this.FVIO_ALL_btn);
            this.tabPage7.Controls.Add(this.FVIO_EN_btn);
            this.tabPage7.Controls.Add(this.FVIO_8_CB);
            this.tabPage7.Controls.Add(this.FVIO_7_CB);
            this.tabPage7.Controls.Add(this.FVIO_6_CB);
            this.tabPage7.Controls.Add(this.FVIO_5_CB);
            this.tabPage7.Controls.Add(this.FVIO_4_CB);
            this.tabPage7.Controls.Add(this.FVIO_3_CB);
            this.tabPage7.Controls.Add(this.FVIO_2_CB);
            this.tabPage7.Controls.Add(this.FVIO_1_CB);
            this.tabPage7.Location = new System.Drawing.Point(4, 22);
            this.tabPage7.Name = "tabPage7";
            this.tabPage7.Size = new System.Drawing.Size(303, 55);
            this.tabPage7.TabIndex = 3;
            this.tabPage7.Text = "FVIO";
            this.tabPage7.UseVisualStyleBackColor = true;
            // 
            // FVIO_SW_btn
            // 
            this.FVIO_SW_btn.Location = new System.Drawing.Point(264, 17);
            this.FVIO_SW_btn.Name = "FVIO_SW_btn";
            this.FVIO_SW_btn.Size = new System.Drawing.Size(40, 23);
            this.FVIO_SW_btn.TabIndex = 51;
            this.FVIO_SW_btn.Text = "OUT";
            this.FVIO_SW_btn.UseVisualStyleBackColor = true;
            this.FVIO_SW_btn.Click += new System.EventHandler(this.FVIO_SW_btn_Click);
            // 
            // FVIO_ALL_btn
            // 
            this.FVIO_ALL_btn.Location = new System.Drawing.Point(228, 29);
            this.FVIO_ALL_btn.Name = "FVIO_ALL_btn";
            this.FVIO_ALL_btn.Size = new System.Drawing.Size(37, 23);
            this.FVIO_ALL_btn.TabIndex = 50;
            this.FVIO_ALL_btn.Text = "ON";
            this.FVIO_ALL_btn.UseVisualStyleBackColor = true;
            this.FVIO_ALL_btn.Click += new System.EventHandler(this.FVIO_ALL_btn_Click);
            // 
            // FVIO_EN_btn
            // 
            this.FVIO_EN_btn.Location = new System.Drawing.Point(228, 6);
            this.FVIO_EN_btn.Name = "FVIO_EN_btn";
            this.FVIO_EN_btn.Size = new System.Drawing.Size(37, 23);
            this.FVIO_EN_btn.TabIndex = 49;
            this.FVIO_EN_btn.Text = "Set";
            this.FVIO_EN_btn.UseVisualStyleBackColor = true;
            this.FVIO_EN_btn.Click += new System.EventHandler(this.FVIO_EN_btn_Click);
            // 
            // FVIO_8_CB
            // 
            this.FVIO_8_CB.Appearance = System.Windows.Forms.Appearance.Button;
            this.FVIO_8_CB.AutoSize = true;
            this.FVIO_8_CB.Location = new System.Drawing.Point(200, 17);
            this.FVIO_8_CB.Name = "FVIO_8_CB";
            this.FVIO_8_CB.Size = new System.Drawing.Size(21, 22);
            this.FVIO_8_CB.TabIndex = 48;
            this.FVIO_8_CB.Text = "8";
            this.FVIO_8_CB.UseVisualStyleBackColor = true;
            this.FVIO_8_CB.CheckedChanged += new System.EventHandler(this.VCP_CheckBox_CheckedChanged);
            // 
            // FVIO_7_CB
            // 
            this.FVIO_7_CB.Appearance = System.Windows.Forms.Appearance.Button;
            this.FVIO_7_CB.AutoSize = true;
            this.FVIO_7_CB.Location = new System.Drawing.Point(173, 17);
            this.FVIO_7_CB.Name = "FVIO_7_CB";
            this.FVIO_7_CB.Size = new System.Drawing.Size(21, 22);
            this.FVIO_7_CB.TabIndex = 47;
            this.FVIO_7_CB.Text = "7";
            this.FVIO_7_CB.UseVisualStyleBackColor = true;
            this.FVIO_7_CB.CheckedChanged += new System.EventHandler(this.VCP_CheckBox_CheckedChanged);
            // 
            // FVIO_6_CB
            // 
            this.FVIO_6_CB.Appearance = System.Windows.Forms.Appearance.Button;
            this.FVIO_6_CB.AutoSize = true;
            this.FVIO_6_CB.Location = new System.Drawing.Point(146, 17);
            this.FVIO_6_CB.Name = "FVIO_6_CB";
            this.FVIO_6_CB.Size = new System.Drawing.Size(21, 22);
            this.FVIO_6_CB.TabIndex = 46;
            this.FVIO_6_CB.Text = "6";
            this.FVIO_6_CB.UseVisualStyleBackColor = true;
            this.FVIO_6_CB.CheckedChanged += new System.EventHandler(this.VCP_CheckBox_CheckedChanged);
            // 
            // FVIO_5_CB
            // 
            this.FVIO_5_CB.Appearance = System.Windows.Forms.Appearance.Button;
            this.FVIO_5_CB.AutoSize = true;
            this.FVIO_5_CB.Location = new System.Drawing.Point(119, 17);
            this.FVIO_5_CB.Name = "FVIO_5_CB";
            this.FVIO_5_CB.Size = new System.Drawing.Size(21, 22);
            this.FVIO_5_CB.TabIndex = 45;
            this.FVIO_5_CB.Text = "5";
            this.FVIO_5_CB.UseVisualStyleBackColor = true;
            this.FVIO_5_CB.CheckedChanged += new System.EventHandler(this.VCP_CheckBox_CheckedChanged);
            // 
            // FVIO_4_CB
            // 
            this.FVIO_4_CB.Appearance = System.Windows.Forms.Appearance.Button;
            this.FVIO_4_CB.AutoSize = true;
            this.FVIO_4_CB.Location = new System.Drawing.Point(92, 17);
            this.FVIO_4_CB.Name = "FVIO_4_CB";
            this.FVIO_4_CB.Size = new System.Drawing.Size(21, 22);
            this.FVIO_4_CB.TabIndex = 44;
            this.FVIO_4_CB.Text = "4";
            this.FVIO_4_CB.UseVisualStyleBackColor = true;
            this.FVIO_4_CB.CheckedChanged += new System.EventHandler(this.VCP_CheckBox_CheckedChanged);
            // 
            // FVIO_3_CB
            // 
            this.FVIO_3_CB.Appearance = System.Windows.Forms.Appearance.Button;
            this.FVIO_3_CB.AutoSize = true;
            this.FVIO_3_CB.Location = new System.Drawing.Point(65, 17);
            this.FVIO_3_CB.Name = "FVIO_3_CB";
            this.FVIO_3_CB.Size = new System.Drawing.Size(21, 22);
            this.FVIO_3_CB.TabIndex = 43;
            this.FVIO_3_CB.Text = "3";
            this.FVIO_3_CB.UseVisualStyleBackColor = true;
            this.FVIO_3_CB.CheckedChanged += new System.EventHandler(this.VCP_CheckBox_CheckedChanged);
            // 
            // FVIO_2_CB
            // 
            this.FVIO_2_CB.Appearance = System.Windows.Forms.Appearance.Button;
            this.FVIO_2_CB.AutoSize = true;
            this.FVIO_2_CB.Location = new System.Drawing.Point(38, 17);
            this.FVIO_2_CB.Name = "FVIO_2_CB";
            this.FVIO_2_CB.Size = new System.Drawing.Size(21, 22);
            this.FVIO_2_CB.TabIndex = 42;
            this.FVIO_2_CB.Text = "2";
            this.FVIO_2_CB.UseVisualStyleBackColor = true;
            this.FVIO_2_CB.CheckedChanged += new System.EventHandler(this.VCP_CheckBox_CheckedChanged);
            // 
            // FVIO_1_CB
            // 
            this.FVIO_1_CB.Appearance = System.Windows.Forms.Appearance.Button;
            this.FVIO_1_CB.AutoSize = true;
            this.FVIO_1_CB.Location = new System.Drawing.Point(L4, 17);
            this.FVIO_1_CB.Name = "FVIO_1_CB";
            this.FVIO_1_CB.Size = new System.Drawing.Size(21, 22);
            this.FVIO_1_CB.TabIndex = 41;
            this.FVIO_1_CB.Text = "1";
            this.FVIO_1_CB.UseVisualStyleBackColor = true;
            this.FVIO_1_CB.CheckedChanged += new System.EventHandler(this.VCP_CheckBox_CheckedChanged);
            // 
            // groupBox14
            // 
            this.groupBox14.Controls.Add(this.VPP2Set_btn);
            this.groupBox14.Controls.Add(this.VPP1Set_btn);
            this.groupBox14.Controls.Add(this.VPPVoltage_TextBox);
            this.groupBox14.Font = new System.Drawing.Font("Verdana", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)0));
            this.groupBox14.Location = new System.Drawing.Point(717, 118);
            this.groupBox14.Name = "groupBox14";
            this.groupBox14.Size = new System.Drawing.Size(155, 47);
            this.groupBox14.TabIndex = 68;
            this.groupBox14.TabStop = false;
            this.groupBox14.Text = "< VPP >";
            this.groupBox14.Visible = false;
            // 
            // VPP2Set_btn
            // 
            this.VPP2Set_btn.Location = new System.Drawing.Point(106, 14);
            this.VPP2Set_btn.Name = "VPP2Set_btn";
            this.VPP2Set_btn.Size = new System.Drawing.Size(49, 23);
            this.VPP2Set_btn.TabIndex = 40;
            this.VPP2Set_btn.TabStop = false;
            this.VPP2Set_btn.Text = "VPP2";
            this.VPP2Set_btn.UseVisualStyleBackColor = true;
            this.VPP2Set_btn.Click += new System.EventHandler(this.VPP2Set_btn_Click);
            // 
            // VPP1Set_btn
            // 
            this.VPP1Set_btn.Location = new System.Drawing.Point(52, 14);
            this.VPP1Set_btn.Name = "VPP1Set_btn";
            this.VPP1Set_btn.Size = new System.Drawing.Size(52, 23);
            this.VPP1Set_btn.TabIndex = 39;
            this.VPP1Set_btn.TabStop = false;
            this.VPP1Set_btn.Text = "VPP1";
            this.VPP1Set_btn.UseVisualStyleBackColor = true;
            this.VPP1Set_btn.Click += new System.EventHandler(this.VPP1Set_btn_Click);
            // 
            // VPPVoltage_TextBox
            // 
            this.VPPVoltage_TextBox.Location = new System.Drawing.Point(6, 20);
            this.VPPVoltage_TextBox.MaxLength = 6;
            this.VPPVoltage_TextBox.Name = "VPPVoltage_TextBox";
            this.VPPVoltage_TextBox.Size = new System.Drawing.Size(40, 22);
            this.VPPVoltage_TextBox.TabIndex = 38;
            this.VPPVoltage_TextBox.TabStop = false;
            this.VPPVoltage_TextBox.Text = "0";
            this.VPPVoltage_TextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.VPPVoltage_TextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Float_KeyPress);
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.VCP2Set_E_btn);
            this.groupBox10.Controls.Add(this.TVIOVoltage_TextBox);
            this.groupBox10.Font = new System.Drawing.Font("Verdana", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)0));
            this.groupBox10.Location = new System.Drawing.Point(611, 113);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(100, 52);
            this.groupBox10.TabIndex = 67;
            this.groupBox10.TabStop = false;
            this.groupBox10.Text = "< TVIO >";
            this.groupBox10.Visible = false;
            // 
            // VCP2Set_E_btn
            // 
            this.VCP2Set_E_btn.Location = new System.Drawing.Point(56, 19);
            this.VCP2Set_E_btn.Name = "VCP2Set_E_btn";
            this.VCP2Set_E_btn.Size = new System.Drawing.Size(41, 23);
            this.VCP2Set_E_btn.TabIndex = 42;
            this.VCP2Set_E_btn.TabStop = false;
            this.VCP2Set_E_btn.Text = "Set";
            this.VCP2Set_E_btn.UseVisualStyleBackColor = true;
            this.VCP2Set_E_btn.Click += new System.EventHandler(this.VCP2Set_E_btn_Click);
            // 
            // TVIOVoltage_TextBox
            // 
            this.TVIOVoltage_TextBox.Location = new System.Drawing.Point(4, 21);
            this.TVIOVoltage_TextBox.MaxLength = 5;
            this.TVIOVoltage_TextBox.Name = "TVIOVoltage_TextBox";
            this.TVIOVoltage_TextBox.Size = new System.Drawing.Size(40, 22);
            this.TVIOVoltage_TextBox.TabIndex = 38;
            this.TVIOVoltage_TextBox.TabStop = false;
            this.TVIOVoltage_TextBox.Text = "0";
            this.TVIOVoltage_TextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TVIOVoltage_TextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Float_KeyPress);
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.VCP2Set_btn);
            this.groupBox9.Controls.Add(this.VCP1Set_btn);
            this.groupBox9.Controls.Add(this.VCP1Voltage_TextBox);
            this.groupBox9.Font = new System.Drawing.Font("Verdana", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)0));
            this.groupBox9.Location = new System.Drawing.Point(441, 113);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(164, 52);
            this.groupBox9.TabIndex = 66;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "< VCP >";
            this.groupBox9.Visible = false;
            // 
            // VCP2Set_btn
            // 
            this.VCP2Set_btn.Location = new System.Drawing.Point(110, 19);
            this.VCP2Set_btn.Name = "VCP2Set_btn";
            this.VCP2Set_btn.Size = new System.Drawing.Size(52, 23);
            this.VCP2Set_btn.TabIndex = 40;
            this.VCP2Set_btn.TabStop = false;
            this.VCP2Set_btn.Text = "VCP2";
            this.VCP2Set_btn.UseVisualStyleBackColor = true;
            this.VCP2Set_btn.Click += new System.EventHandler(this.VCP2Set_btn_Click);
            // 
            // VCP1Set_btn
            // 
            this.VCP1Set_btn.Location = new System.Drawing.Point(52, 19);
            this.VCP1Set_btn.Name = "VCP1Set_btn";
            this.VCP1Set_btn.Size = new System.Drawing.Size(52, 23);
            this.VCP1Set_btn.TabIndex = 39;
            this.VCP1Set_btn.TabStop = false;
            this.VCP1Set_btn.Text = "VCP1";
            this.VCP1Set_btn.UseVisualStyleBackColor = true;
            this.VCP1Set_btn.Click += new System.EventHandler(this.VCP1Set_btn_Click);
            // 
            // VCP1Voltage_TextBox
            // 
            this.VCP1Voltage_TextBox.Location = new System.Drawing.Point(6, 21);
            this.VCP1Voltage_TextBox.MaxLength = 5;
            this.VCP1Voltage_TextBox.Name = "VCP1Voltage_TextBox";
            this.VCP1Voltage_TextBox.Size = new System.Drawing.Size(40, 22);
            this.VCP1Voltage_TextBox.TabIndex = 38;
            this.VCP1Voltage_TextBox.TabStop = false;
            this.VCP1Voltage_TextBox.Text = "0";
            this.VCP1Voltage_TextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.VCP1Voltage_TextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Float_KeyPress);
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.VIOSet_Button);
            this.groupBox7.Controls.Add(this.VIOVoltage_TextBox);
            this.groupBox7.Font = new System.Drawing.Font("Verdana", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)0));
            this.groupBox7.Location = new System.Drawing.Point(742, 60);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(119, 52);
            this.groupBox7.TabIndex = 65;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "< VIO >";
            this.groupBox7.Visible = false;
            // 
            // VIOSet_Button
            // 
            this.VIOSet_Button.Location = new System.Drawing.Point(52, 20);
            this.VIOSet_Button.Name = "VIOSet_Button";
            this.VIOSet_Button.Size = new System.Drawing.Size(59, 23);
            this.VIOSet_Button.TabIndex = 37;
            this.VIOSet_Button.TabStop = false;
            this.VIOSet_Button.Text = "Set";
            this.VIOSet_Button.UseVisualStyleBackColor = true;
            this.VIOSet_Button.Click += new System.EventHandler(this.VIOSet_Button_Click);
            // 
            // VIOVoltage_TextBox
            // 
            this.VIOVoltage_TextBox.Location = new System.Drawing.Point(6, 21);
            this.VIOVoltage_TextBox.MaxLength = 5;
            this.VIOVoltage_TextBox.Name = "VIOVoltage_TextBox";
            this.VIOVoltage_TextBox.Size = new System.Drawing.Size(40, 22);
            this.VIOVoltage_TextBox.TabIndex = 0;
            this.VIOVoltage_TextBox.TabStop = false;
            this.VIOVoltage_TextBox.Text = "0";
            this.VIOVoltage_TextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.VIOVoltage_TextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Float_KeyPress);
            // 
            // groupBox15
            // 
            this.groupBox15.Controls.Add(this.label18);
            this.groupBox15.Controls.Add(this.label55);
            this.groupBox15.Controls.Add(this.label56);
            this.groupBox15.Controls.Add(this.label57);
            this.groupBox15.Controls.Add(this.label58);
            this.groupBox15.Controls.Add(this.label59);
            this.groupBox15.Controls.Add(this.label60);
            this.groupBox15.Controls.Add(this.label61);
            this.groupBox15.Controls.Add(this.ADC_Voltage_Label32);
            this.groupBox15.Controls.Add(this.ADC_Voltage_Label31);
            this.groupBox15.Controls.Add(this.ADC_Voltage_Label30);
            this.groupBox15.Controls.Add(this.ADC_Voltage_Label29);
            this.groupBox15.Controls.Add(this.ADC_Voltage_Label28);
            this.groupBox15.Controls.Add(this.ADC_Voltage_Label27);
            this.groupBox15.Controls.Add(this.ADC_Voltage_Label26);
            this.groupBox15.Controls.Add(this.ADC_Voltage_Label25);
            this.groupBox15.Controls.Add(this.label39);
            this.groupBox15.Controls.Add(this.label40);
            this.groupBox15.Controls.Add(this.label41);
            this.groupBox15.Controls.Add(this.label42);
            this.groupBox15.Controls.Add(this.label43);
            this.groupBox15.Controls.Add(this.label44);
            this.groupBox15.Controls.Add(this.label45);
            this.groupBox15.Controls.Add(this.label46);
            this.groupBox15.Controls.Add(this.ADC_Voltage_Label24);
            this.groupBox15.Controls.Add(this.ADC_Voltage_Label23);
            this.groupBox15.Controls.Add(this.ADC_Voltage_Label22);
            this.groupBox15.Controls.Add(this.ADC_Voltage_Label21);
            this.groupBox15.Controls.Add(this.ADC_Voltage_Label20);
            this.groupBox15.Controls.Add(this.ADC_Voltage_Label19);
            this.groupBox15.Controls.Add(this.ADC_Voltage_Label18);
            this.groupBox15.Controls.Add(this.ADC_Voltage_Label17);
            this.groupBox15.Controls.Add(this.label23);
            this.groupBox15.Controls.Add(this.label24);
            this.groupBox15.Controls.Add(this.label25);
            this.groupBox15.Controls.Add(this.label26);
            this.groupBox15.Controls.Add(this.label27);
            this.groupBox15.Controls.Add(this.label28);
            this.groupBox15.Controls.Add(this.label29);
            this.groupBox15.Controls.Add(this.label30);
            this.groupBox15.Controls.Add(this.ADC_Voltage_Label16);
            this.groupBox15.Controls.Add(this.ADC_Voltage_Label15);
            this.groupBox15.Controls.Add(this.ADC_Voltage_Label14);
            this.groupBox15.Controls.Add(this.ADC_Voltage_Label13);
            this.groupBox15.Controls.Add(this.ADC_Voltage_Label12);
            this.groupBox15.Controls.Add(this.ADC_Voltage_Label11);
            this.groupBox15.Controls.Add(this.ADC_Voltage_Label10);
            this.groupBox15.Controls.Add(this.ADC_Voltage_Label9);
            this.groupBox15.Controls.Add(this.label3);
            this.groupBox15.Controls.Add(this.label4);
            this.groupBox15.Controls.Add(this.label12);
            this.groupBox15.Controls.Add(this.label13);
            this.groupBox15.Controls.Add(this.label14);
            this.groupBox15.Controls.Add(this.label15);
            this.groupBox15.Controls.Add(this.label16);
            this.groupBox15.Controls.Add(this.label17);
            this.groupBox15.Controls.Add(this.ADC_CH8_Label);
            this.groupBox15.Controls.Add(this.ADC_CH7_Label);
            this.groupBox15.Controls.Add(this.ADC_CH6_Label);
            this.groupBox15.Controls.Add(this.ADC_CH5_Label);
            this.groupBox15.Controls.Add(this.ADC_CH4_Label);
            this.groupBox15.Controls.Add(this.ADC_CH3_Label);
            this.groupBox15.Controls.Add(this.ADC_CH2_Label);
            this.groupBox15.Controls.Add(this.ADC_CH1_Label);
            this.groupBox15.Controls.Add(this.ADC_Limit_Button);
            this.groupBox15.Controls.Add(this.ADC_Voltage_Label8);
            this.groupBox15.Controls.Add(this.ADC_Voltage_Label7);
            this.groupBox15.Controls.Add(this.ADC_Voltage_Label6);
            this.groupBox15.Controls.Add(this.ADC_Voltage_Label5);
            this.groupBox15.Controls.Add(this.ADC_Voltage_Label4);
            this.groupBox15.Controls.Add(this.ADC_Voltage_Label3);
            this.groupBox15.Controls.Add(this.ADC_Voltage_Label2);
            this.groupBox15.Controls.Add(this.ADC_Voltage_Label1);
            this.groupBox15.Controls.Add(this.label19);
            this.groupBox15.Controls.Add(this.ADC_HighLimit_TextBox);
            this.groupBox15.Controls.Add(this.label20);
            this.groupBox15.Controls.Add(this.ADC_Get_Button);
            this.groupBox15.Controls.Add(this.ADC_LowLimit_TextBox);
            this.groupBox15.Font = new System.Drawing.Font("Verdana", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)0));
            this.groupBox15.Location = new System.Drawing.Point(441, 256);
            this.groupBox15.Name = "groupBox15";
            this.groupBox15.Size = new System.Drawing.Size(420, 271);
            this.groupBox15.TabIndex = 64;
            this.groupBox15.TabStop = false;
            this.groupBox15.Text = "< ADC >";
            this.groupBox15.Visible = false;
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(365, 220);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(55, 14);
            this.label18.TabIndex = 106;
            this.label18.Text = "TVIO";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label55
            // 
            this.label55.Location = new System.Drawing.Point(313, 220);
            this.label55.Name = "label55";
            this.label55.Size = new System.Drawing.Size(55, 14);
            this.label55.TabIndex = 105;
            this.label55.Text = "VIOBT";
            this.label55.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label56
            // 
            this.label56.Location = new System.Drawing.Point(261, 220);
            this.label56.Name = "label56";
            this.label56.Size = new System.Drawing.Size(55, 14);
            this.label56.TabIndex = 104;
            this.label56.Text = "VP2BT";
            this.label56.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label57
            // 
            this.label57.Location = new System.Drawing.Point(209, 220);
            this.label57.Name = "label57";
            this.label57.Size = new System.Drawing.Size(55, 14);
            this.label57.TabIndex = 103;
            this.label57.Text = "VP1BT";
            this.label57.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label58
            // 
            this.label58.Location = new System.Drawing.Point(157, 220);
            this.label58.Name = "label58";
            this.label58.Size = new System.Drawing.Size(55, 14);
            this.label58.TabIndex = 102;
            this.label58.Text = "TVIO";
            this.label58.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label59
            // 
            this.label59.Location = new System.Drawing.Point(105, 220);
            this.label59.Name = "label59";
            this.label59.Size = new System.Drawing.Size(55, 14);
            this.label59.TabIndex = 101;
            this.label59.Text = "VIOFT";
            this.label59.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label60
            // 
            this.label60.Location = new System.Drawing.Point(53, 220);
            this.label60.Name = "label60";
            this.label60.Size = new System.Drawing.Size(55, 14);
            this.label60.TabIndex = 100;
            this.label60.Text = "VP2FT";
            this.label60.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label61
            // 
            this.label61.Location = new System.Drawing.Point(1, 220);
            this.label61.Name = "label61";
            this.label61.Size = new System.Drawing.Size(55, 14);
            this.label61.TabIndex = 99;
            this.label61.Text = "VP1FT";
            this.label61.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ADC_Voltage_Label32
            // 
            this.ADC_Voltage_Label32.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ADC_Voltage_Label32.Location = new System.Drawing.Point(369, 240);
            this.ADC_Voltage_Label32.Name = "ADC_Voltage_Label32";
            this.ADC_Voltage_Label32.Size = new System.Drawing.Size(46, 22);
            this.ADC_Voltage_Label32.TabIndex = 98;
            this.ADC_Voltage_Label32.Text = "0";
            this.ADC_Voltage_Label32.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ADC_Voltage_Label31
            // 
            this.ADC_Voltage_Label31.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ADC_Voltage_Label31.Location = new System.Drawing.Point(317, 240);
            this.ADC_Voltage_Label31.Name = "ADC_Voltage_Label31";
            this.ADC_Voltage_Label31.Size = new System.Drawing.Size(46, 22);
            this.ADC_Voltage_Label31.TabIndex = 97;
            this.ADC_Voltage_Label31.Text = "0";
            this.ADC_Voltage_Label31.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ADC_Voltage_Label30
            // 
            this.ADC_Voltage_Label30.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ADC_Voltage_Label30.Location = new System.Drawing.Point(265, 240);
            this.ADC_Voltage_Label30.Name = "ADC_Voltage_Label30";
            this.ADC_Voltage_Label30.Size = new System.Drawing.Size(46, 22);
            this.ADC_Voltage_Label30.TabIndex = TMP175_Conf;
            this.ADC_Voltage_Label30.Text = "0";
            this.ADC_Voltage_Label30.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ADC_Voltage_Label29
            // 
            this.ADC_Voltage_Label29.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ADC_Voltage_Label29.Location = new System.Drawing.Point(213, 240);
            this.ADC_Voltage_Label29.Name = "ADC_Voltage_Label29";
            this.ADC_Voltage_Label29.Size = new System.Drawing.Size(46, 22);
            this.ADC_Voltage_Label29.TabIndex = 95;
            this.ADC_Voltage_Label29.Text = "0";
            this.ADC_Voltage_Label29.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ADC_Voltage_Label28
            // 
            this.ADC_Voltage_Label28.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ADC_Voltage_Label28.Location = new System.Drawing.Point(161, 240);
            this.ADC_Voltage_Label28.Name = "ADC_Voltage_Label28";
            this.ADC_Voltage_Label28.Size = new System.Drawing.Size(46, 22);
            this.ADC_Voltage_Label28.TabIndex = 94;
            this.ADC_Voltage_Label28.Text = "0";
            this.ADC_Voltage_Label28.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ADC_Voltage_Label27
            // 
            this.ADC_Voltage_Label27.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ADC_Voltage_Label27.Location = new System.Drawing.Point(109, 240);
            this.ADC_Voltage_Label27.Name = "ADC_Voltage_Label27";
            this.ADC_Voltage_Label27.Size = new System.Drawing.Size(46, 22);
            this.ADC_Voltage_Label27.TabIndex = 93;
            this.ADC_Voltage_Label27.Text = "0";
            this.ADC_Voltage_Label27.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ADC_Voltage_Label26
            // 
            this.ADC_Voltage_Label26.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ADC_Voltage_Label26.Location = new System.Drawing.Point(57, 240);
            this.ADC_Voltage_Label26.Name = "ADC_Voltage_Label26";
            this.ADC_Voltage_Label26.Size = new System.Drawing.Size(46, 22);
            this.ADC_Voltage_Label26.TabIndex = 92;
            this.ADC_Voltage_Label26.Text = "0";
            this.ADC_Voltage_Label26.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ADC_Voltage_Label25
            // 
            this.ADC_Voltage_Label25.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ADC_Voltage_Label25.Font = new System.Drawing.Font("Verdana", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)0));
            this.ADC_Voltage_Label25.Location = new System.Drawing.Point(5, 240);
            this.ADC_Voltage_Label25.Name = "ADC_Voltage_Label25";
            this.ADC_Voltage_Label25.Size = new System.Drawing.Size(46, 22);
            this.ADC_Voltage_Label25.TabIndex = 91;
            this.ADC_Voltage_Label25.Text = "0";
            this.ADC_Voltage_Label25.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label39
            // 
            this.label39.Location = new System.Drawing.Point(365, 170);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(55, 14);
            this.label39.TabIndex = 90;
            this.label39.Text = "+1.03V";
            this.label39.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label40
            // 
            this.label40.Location = new System.Drawing.Point(313, 170);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(55, 14);
            this.label40.TabIndex = 89;
            this.label40.Text = "VP1BM";
            this.label40.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label41
            // 
            this.label41.Location = new System.Drawing.Point(261, 170);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(55, 14);
            this.label41.TabIndex = 88;
            this.label41.Text = "VC2BM";
            this.label41.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label42
            // 
            this.label42.Location = new System.Drawing.Point(209, 170);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(55, 14);
            this.label42.TabIndex = 87;
            this.label42.Text = "VC1BM";
            this.label42.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label43
            // 
            this.label43.Location = new System.Drawing.Point(157, 170);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(55, 14);
            this.label43.TabIndex = 86;
            this.label43.Text = "+1.03V";
            this.label43.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label44
            // 
            this.label44.Location = new System.Drawing.Point(105, 170);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(55, 14);
            this.label44.TabIndex = 85;
            this.label44.Text = "VP1FM";
            this.label44.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label45
            // 
            this.label45.Location = new System.Drawing.Point(53, 170);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(55, 14);
            this.label45.TabIndex = 84;
            this.label45.Text = "VC2FM";
            this.label45.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label46
            // 
            this.label46.Location = new System.Drawing.Point(1, 170);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(55, 14);
            this.label46.TabIndex = 83;
            this.label46.Text = "VC1FM";
            this.label46.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ADC_Voltage_Label24
            // 
            this.ADC_Voltage_Label24.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ADC_Voltage_Label24.Location = new System.Drawing.Point(369, 190);
            this.ADC_Voltage_Label24.Name = "ADC_Voltage_Label24";
            this.ADC_Voltage_Label24.Size = new System.Drawing.Size(46, 22);
            this.ADC_Voltage_Label24.TabIndex = 82;
            this.ADC_Voltage_Label24.Text = "0";
            this.ADC_Voltage_Label24.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ADC_Voltage_Label23
            // 
            this.ADC_Voltage_Label23.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ADC_Voltage_Label23.Location = new System.Drawing.Point(317, 190);
            this.ADC_Voltage_Label23.Name = "ADC_Voltage_Label23";
            this.ADC_Voltage_Label23.Size = new System.Drawing.Size(46, 22);
            this.ADC_Voltage_Label23.TabIndex = 81;
            this.ADC_Voltage_Label23.Text = "0";
            this.ADC_Voltage_Label23.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ADC_Voltage_Label22
            // 
            this.ADC_Voltage_Label22.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ADC_Voltage_Label22.Location = new System.Drawing.Point(265, 190);
            this.ADC_Voltage_Label22.Name = "ADC_Voltage_Label22";
            this.ADC_Voltage_Label22.Size = new System.Drawing.Size(46, 22);
            this.ADC_Voltage_Label22.TabIndex = 80;
            this.ADC_Voltage_Label22.Text = "0";
            this.ADC_Voltage_Label22.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ADC_Voltage_Label21
            // 
            this.ADC_Voltage_Label21.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ADC_Voltage_Label21.Location = new System.Drawing.Point(213, 190);
            this.ADC_Voltage_Label21.Name = "ADC_Voltage_Label21";
            this.ADC_Voltage_Label21.Size = new System.Drawing.Size(46, 22);
            this.ADC_Voltage_Label21.TabIndex = 79;
            this.ADC_Voltage_Label21.Text = "0";
            this.ADC_Voltage_Label21.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ADC_Voltage_Label20
            // 
            this.ADC_Voltage_Label20.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ADC_Voltage_Label20.Location = new System.Drawing.Point(161, 190);
            this.ADC_Voltage_Label20.Name = "ADC_Voltage_Label20";
            this.ADC_Voltage_Label20.Size = new System.Drawing.Size(46, 22);
            this.ADC_Voltage_Label20.TabIndex = 78;
            this.ADC_Voltage_Label20.Text = "0";
            this.ADC_Voltage_Label20.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ADC_Voltage_Label19
            // 
            this.ADC_Voltage_Label19.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ADC_Voltage_Label19.Location = new System.Drawing.Point(109, 190);
            this.ADC_Voltage_Label19.Name = "ADC_Voltage_Label19";
            this.ADC_Voltage_Label19.Size = new System.Drawing.Size(46, 22);
            this.ADC_Voltage_Label19.TabIndex = 77;
            this.ADC_Voltage_Label19.Text = "0";
            this.ADC_Voltage_Label19.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ADC_Voltage_Label18
            // 
            this.ADC_Voltage_Label18.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ADC_Voltage_Label18.Location = new System.Drawing.Point(57, 190);
            this.ADC_Voltage_Label18.Name = "ADC_Voltage_Label18";
            this.ADC_Voltage_Label18.Size = new System.Drawing.Size(46, 22);
            this.ADC_Voltage_Label18.TabIndex = 76;
            this.ADC_Voltage_Label18.Text = "0";
            this.ADC_Voltage_Label18.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ADC_Voltage_Label17
            // 
            this.ADC_Voltage_Label17.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ADC_Voltage_Label17.Font = new System.Drawing.Font("Verdana", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)0));
            this.ADC_Voltage_Label17.Location = new System.Drawing.Point(5, 190);
            this.ADC_Voltage_Label17.Name = "ADC_Voltage_Label17";
            this.ADC_Voltage_Label17.Size = new System.Drawing.Size(46, 22);
            this.ADC_Voltage_Label17.TabIndex = 75;
            this.ADC_Voltage_Label17.Text = "0";
            this.ADC_Voltage_Label17.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label23
            // 
            this.label23.Location = new System.Drawing.Point(365, 120);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(55, 14);
            this.label23.TabIndex = 74;
            this.label23.Text = "+1.5V";
            this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label24
            // 
            this.label24.Location = new System.Drawing.Point(314, 120);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(54, 14);
            this.label24.TabIndex = 73;
            this.label24.Text = "VP2BM";
            this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label25
            // 
            this.label25.Location = new System.Drawing.Point(263, 120);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(58, 14);
            this.label25.TabIndex = 72;
            this.label25.Text = "VC2BT";
            this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label26
            // 
            this.label26.Location = new System.Drawing.Point(209, 120);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(56, 14);
            this.label26.TabIndex = 71;
            this.label26.Text = "VC1BT";
            this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label27
            // 
            this.label27.Location = new System.Drawing.Point(157, 120);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(55, 14);
            this.label27.TabIndex = 70;
            this.label27.Text = "+1.5V";
            this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label28
            // 
            this.label28.Location = new System.Drawing.Point(105, 120);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(55, 14);
            this.label28.TabIndex = 69;
            this.label28.Text = "VP2FM";
            this.label28.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label29
            // 
            this.label29.Location = new System.Drawing.Point(53, 120);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(55, 14);
            this.label29.TabIndex = 68;
            this.label29.Text = "VC2FT";
            this.label29.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label30
            // 
            this.label30.Location = new System.Drawing.Point(1, 120);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(55, 14);
            this.label30.TabIndex = 67;
            this.label30.Text = "VC1FT";
            this.label30.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ADC_Voltage_Label16
            // 
            this.ADC_Voltage_Label16.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ADC_Voltage_Label16.Location = new System.Drawing.Point(369, 140);
            this.ADC_Voltage_Label16.Name = "ADC_Voltage_Label16";
            this.ADC_Voltage_Label16.Size = new System.Drawing.Size(46, 22);
            this.ADC_Voltage_Label16.TabIndex = 66;
            this.ADC_Voltage_Label16.Text = "0";
            this.ADC_Voltage_Label16.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ADC_Voltage_Label15
            // 
            this.ADC_Voltage_Label15.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ADC_Voltage_Label15.Location = new System.Drawing.Point(317, 140);
            this.ADC_Voltage_Label15.Name = "ADC_Voltage_Label15";
            this.ADC_Voltage_Label15.Size = new System.Drawing.Size(46, 22);
            this.ADC_Voltage_Label15.TabIndex = 65;
            this.ADC_Voltage_Label15.Text = "0";
            this.ADC_Voltage_Label15.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ADC_Voltage_Label14
            // 
            this.ADC_Voltage_Label14.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ADC_Voltage_Label14.Location = new System.Drawing.Point(265, 140);
            this.ADC_Voltage_Label14.Name = "ADC_Voltage_Label14";
            this.ADC_Voltage_Label14.Size = new System.Drawing.Size(46, 22);
            this.ADC_Voltage_Label14.TabIndex = 64;
            this.ADC_Voltage_Label14.Text = "0";
            this.ADC_Voltage_Label14.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ADC_Voltage_Label13
            // 
            this.ADC_Voltage_Label13.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ADC_Voltage_Label13.Location = new System.Drawing.Point(213, 140);
            this.ADC_Voltage_Label13.Name = "ADC_Voltage_Label13";
            this.ADC_Voltage_Label13.Size = new System.Drawing.Size(46, 22);
            this.ADC_Voltage_Label13.TabIndex = 63;
            this.ADC_Voltage_Label13.Text = "0";
            this.ADC_Voltage_Label13.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ADC_Voltage_Label12
            // 
            this.ADC_Voltage_Label12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ADC_Voltage_Label12.Location = new System.Drawing.Point(161, 140);
            this.ADC_Voltage_Label12.Name = "ADC_Voltage_Label12";
            this.ADC_Voltage_Label12.Size = new System.Drawing.Size(46, 22);
            this.ADC_Voltage_Label12.TabIndex = 62;
            this.ADC_Voltage_Label12.Text = "0";
            this.ADC_Voltage_Label12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ADC_Voltage_Label11
            // 
            this.ADC_Voltage_Label11.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ADC_Voltage_Label11.Location = new System.Drawing.Point(109, 140);
            this.ADC_Voltage_Label11.Name = "ADC_Voltage_Label11";
            this.ADC_Voltage_Label11.Size = new System.Drawing.Size(46, 22);
            this.ADC_Voltage_Label11.TabIndex = 61;
            this.ADC_Voltage_Label11.Text = "0";
            this.ADC_Voltage_Label11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ADC_Voltage_Label10
            // 
            this.ADC_Voltage_Label10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ADC_Voltage_Label10.Location = new System.Drawing.Point(57, 140);
            this.ADC_Voltage_Label10.Name = "ADC_Voltage_Label10";
            this.ADC_Voltage_Label10.Size = new System.Drawing.Size(46, 22);
            this.ADC_Voltage_Label10.TabIndex = 60;
            this.ADC_Voltage_Label10.Text = "0";
            this.ADC_Voltage_Label10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ADC_Voltage_Label9
            // 
            this.ADC_Voltage_Label9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ADC_Voltage_Label9.Font = new System.Drawing.Font("Verdana", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)0));
            this.ADC_Voltage_Label9.Location = new System.Drawing.Point(5, 140);
            this.ADC_Voltage_Label9.Name = "ADC_Voltage_Label9";
            this.ADC_Voltage_Label9.Size = new System.Drawing.Size(46, 22);
            this.ADC_Voltage_Label9.TabIndex = 59;
            this.ADC_Voltage_Label9.Text = "0";
            this.ADC_Voltage_Label9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(365, 53);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(55, 14);
            this.label3.TabIndex = 58;
            this.label3.Text = "8";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(313, 53);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(55, 14);
            this.label4.TabIndex = 57;
            this.label4.Text = "7";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(261, 53);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(55, 14);
            this.label12.TabIndex = 56;
            this.label12.Text = "6";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(209, 53);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(55, 14);
            this.label13.TabIndex = 55;
            this.label13.Text = "5";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(157, 53);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(55, 14);
            this.label14.TabIndex = 54;
            this.label14.Text = "4";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(105, 53);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(55, 14);
            this.label15.TabIndex = 53;
            this.label15.Text = "3";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(53, 53);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(55, 14);
            this.label16.TabIndex = 52;
            this.label16.Text = "2";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(1, 53);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(55, 14);
            this.label17.TabIndex = 51;
            this.label17.Text = "1";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ADC_CH8_Label
            // 
            this.ADC_CH8_Label.Location = new System.Drawing.Point(365, 70);
            this.ADC_CH8_Label.Name = "ADC_CH8_Label";
            this.ADC_CH8_Label.Size = new System.Drawing.Size(55, 14);
            this.ADC_CH8_Label.TabIndex = 49;
            this.ADC_CH8_Label.Text = "GND";
            this.ADC_CH8_Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ADC_CH7_Label
            // 
            this.ADC_CH7_Label.Location = new System.Drawing.Point(313, 70);
            this.ADC_CH7_Label.Name = "ADC_CH7_Label";
            this.ADC_CH7_Label.Size = new System.Drawing.Size(55, 14);
            this.ADC_CH7_Label.TabIndex = 48;
            this.ADC_CH7_Label.Text = "GND";
            this.ADC_CH7_Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ADC_CH6_Label
            // 
            this.ADC_CH6_Label.Location = new System.Drawing.Point(261, 70);
            this.ADC_CH6_Label.Name = "ADC_CH6_Label";
            this.ADC_CH6_Label.Size = new System.Drawing.Size(55, 14);
            this.ADC_CH6_Label.TabIndex = 47;
            this.ADC_CH6_Label.Text = "GND";
            this.ADC_CH6_Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ADC_CH5_Label
            // 
            this.ADC_CH5_Label.Location = new System.Drawing.Point(209, 70);
            this.ADC_CH5_Label.Name = "ADC_CH5_Label";
            this.ADC_CH5_Label.Size = new System.Drawing.Size(55, 14);
            this.ADC_CH5_Label.TabIndex = 46;
            this.ADC_CH5_Label.Text = "GND";
            this.ADC_CH5_Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ADC_CH4_Label
            // 
            this.ADC_CH4_Label.Location = new System.Drawing.Point(157, 70);
            this.ADC_CH4_Label.Name = "ADC_CH4_Label";
            this.ADC_CH4_Label.Size = new System.Drawing.Size(55, 14);
            this.ADC_CH4_Label.TabIndex = 45;
            this.ADC_CH4_Label.Text = "GND";
            this.ADC_CH4_Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ADC_CH3_Label
            // 
            this.ADC_CH3_Label.Location = new System.Drawing.Point(105, 70);
            this.ADC_CH3_Label.Name = "ADC_CH3_Label";
            this.ADC_CH3_Label.Size = new System.Drawing.Size(55, 14);
            this.ADC_CH3_Label.TabIndex = 44;
            this.ADC_CH3_Label.Text = "GND";
            this.ADC_CH3_Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ADC_CH2_Label
            // 
            this.ADC_CH2_Label.Location = new System.Drawing.Point(53, 70);
            this.ADC_CH2_Label.Name = "ADC_CH2_Label";
            this.ADC_CH2_Label.Size = new System.Drawing.Size(55, 14);
            this.ADC_CH2_Label.TabIndex = 43;
            this.ADC_CH2_Label.Text = "GND";
            this.ADC_CH2_Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ADC_CH1_Label
            // 
            this.ADC_CH1_Label.Location = new System.Drawing.Point(1, 70);
            this.ADC_CH1_Label.Name = "ADC_CH1_Label";
            this.ADC_CH1_Label.Size = new System.Drawing.Size(55, 14);
            this.ADC_CH1_Label.TabIndex = 42;
            this.ADC_CH1_Label.Text = "GND";
            this.ADC_CH1_Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ADC_Limit_Button
            // 
            this.ADC_Limit_Button.Location = new System.Drawing.Point(263, 20);
            this.ADC_Limit_Button.Name = "ADC_Limit_Button";
            this.ADC_Limit_Button.Size = new System.Drawing.Size(40, 23);
            this.ADC_Limit_Button.TabIndex = 41;
            this.ADC_Limit_Button.TabStop = false;
            this.ADC_Limit_Button.Text = "Set";
            this.ADC_Limit_Button.UseVisualStyleBackColor = true;
            this.ADC_Limit_Button.Click += new System.EventHandler(this.ADC_Limit_Button_Click);
            // 
            // ADC_Voltage_Label8
            // 
            this.ADC_Voltage_Label8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ADC_Voltage_Label8.Location = new System.Drawing.Point(369, 90);
            this.ADC_Voltage_Label8.Name = "ADC_Voltage_Label8";
            this.ADC_Voltage_Label8.Size = new System.Drawing.Size(46, 22);
            this.ADC_Voltage_Label8.TabIndex = 40;
            this.ADC_Voltage_Label8.Text = "0";
            this.ADC_Voltage_Label8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ADC_Voltage_Label7
            // 
            this.ADC_Voltage_Label7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ADC_Voltage_Label7.Location = new System.Drawing.Point(317, 90);
            this.ADC_Voltage_Label7.Name = "ADC_Voltage_Label7";
            this.ADC_Voltage_Label7.Size = new System.Drawing.Size(46, 22);
            this.ADC_Voltage_Label7.TabIndex = 39;
            this.ADC_Voltage_Label7.Text = "0";
            this.ADC_Voltage_Label7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ADC_Voltage_Label6
            // 
            this.ADC_Voltage_Label6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ADC_Voltage_Label6.Location = new System.Drawing.Point(265, 90);
            this.ADC_Voltage_Label6.Name = "ADC_Voltage_Label6";
            this.ADC_Voltage_Label6.Size = new System.Drawing.Size(46, 22);
            this.ADC_Voltage_Label6.TabIndex = 38;
            this.ADC_Voltage_Label6.Text = "0";
            this.ADC_Voltage_Label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ADC_Voltage_Label5
            // 
            this.ADC_Voltage_Label5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ADC_Voltage_Label5.Location = new System.Drawing.Point(213, 90);
            this.ADC_Voltage_Label5.Name = "ADC_Voltage_Label5";
            this.ADC_Voltage_Label5.Size = new System.Drawing.Size(46, 22);
            this.ADC_Voltage_Label5.TabIndex = 37;
            this.ADC_Voltage_Label5.Text = "0";
            this.ADC_Voltage_Label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ADC_Voltage_Label4
            // 
            this.ADC_Voltage_Label4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ADC_Voltage_Label4.Location = new System.Drawing.Point(161, 90);
            this.ADC_Voltage_Label4.Name = "ADC_Voltage_Label4";
            this.ADC_Voltage_Label4.Size = new System.Drawing.Size(46, 22);
            this.ADC_Voltage_Label4.TabIndex = 36;
            this.ADC_Voltage_Label4.Text = "0";
            this.ADC_Voltage_Label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ADC_Voltage_Label3
            // 
            this.ADC_Voltage_Label3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ADC_Voltage_Label3.Location = new System.Drawing.Point(109, 90);
            this.ADC_Voltage_Label3.Name = "ADC_Voltage_Label3";
            this.ADC_Voltage_Label3.Size = new System.Drawing.Size(46, 22);
            this.ADC_Voltage_Label3.TabIndex = 35;
            this.ADC_Voltage_Label3.Text = "0";
            this.ADC_Voltage_Label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ADC_Voltage_Label2
            // 
            this.ADC_Voltage_Label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ADC_Voltage_Label2.Location = new System.Drawing.Point(57, 90);
            this.ADC_Voltage_Label2.Name = "ADC_Voltage_Label2";
            this.ADC_Voltage_Label2.Size = new System.Drawing.Size(46, 22);
            this.ADC_Voltage_Label2.TabIndex = 34;
            this.ADC_Voltage_Label2.Text = "0";
            this.ADC_Voltage_Label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ADC_Voltage_Label1
            // 
            this.ADC_Voltage_Label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ADC_Voltage_Label1.Font = new System.Drawing.Font("Verdana", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)0));
            this.ADC_Voltage_Label1.Location = new System.Drawing.Point(5, 90);
            this.ADC_Voltage_Label1.Name = "ADC_Voltage_Label1";
            this.ADC_Voltage_Label1.Size = new System.Drawing.Size(46, 22);
            this.ADC_Voltage_Label1.TabIndex = 33;
            this.ADC_Voltage_Label1.Text = "0";
            this.ADC_Voltage_Label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(133, 24);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(68, 14);
            this.label19.TabIndex = 22;
            this.label19.Text = "High Limit";
            // 
            // ADC_HighLimit_TextBox
            // 
            this.ADC_HighLimit_TextBox.Location = new System.Drawing.Point(207, 21);
            this.ADC_HighLimit_TextBox.MaxLength = 5;
            this.ADC_HighLimit_TextBox.Name = "ADC_HighLimit_TextBox";
            this.ADC_HighLimit_TextBox.Size = new System.Drawing.Size(50, 22);
            this.ADC_HighLimit_TextBox.TabIndex = 21;
            this.ADC_HighLimit_TextBox.TabStop = false;
            this.ADC_HighLimit_TextBox.Text = "0";
            this.ADC_HighLimit_TextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ADC_HighLimit_TextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Float_KeyPress);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(6, 24);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(66, 14);
            this.label20.TabIndex = 20;
            this.label20.Text = "Low Limit";
            // 
            // ADC_Get_Button
            // 
            this.ADC_Get_Button.Location = new System.Drawing.Point(TMP175_20C, 20);
            this.ADC_Get_Button.Name = "ADC_Get_Button";
            this.ADC_Get_Button.Size = new System.Drawing.Size(87, 23);
            this.ADC_Get_Button.TabIndex = 4;
            this.ADC_Get_Button.TabStop = false;
            this.ADC_Get_Button.Text = "Get";
            this.ADC_Get_Button.UseVisualStyleBackColor = true;
            this.ADC_Get_Button.Click += new System.EventHandler(this.ADC_Get_Button_Click);
            // 
            // ADC_LowLimit_TextBox
            // 
            this.ADC_LowLimit_TextBox.Location = new System.Drawing.Point(76, 21);
            this.ADC_LowLimit_TextBox.MaxLength = 5;
            this.ADC_LowLimit_TextBox.Name = "ADC_LowLimit_TextBox";
            this.ADC_LowLimit_TextBox.Size = new System.Drawing.Size(50, 22);
            this.ADC_LowLimit_TextBox.TabIndex = 2;
            this.ADC_LowLimit_TextBox.TabStop = false;
            this.ADC_LowLimit_TextBox.Text = "0";
            this.ADC_LowLimit_TextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        }
    }
}
