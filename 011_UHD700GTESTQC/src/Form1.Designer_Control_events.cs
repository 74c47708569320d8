/*
 * Lays out the form's controls and attaches their event handlers.
 */
namespace UHD_700G_TEST_QC
{
    partial class Form1
    {
        /// <summary>
        /// Red LED checkboxes carry zero-based Tag indices; green ones don't.
        /// </summary>
        void InitializeComponentPart4()
        {
            //
            // ADC_LowLimit_TextBox
            // 
            this.ADC_LowLimit_TextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Float_KeyPress);



            // 
            // groupBox6
            // 

            this.groupBox6.Controls.Add(this.GroundDisable_RadioButton);
            this.groupBox6.Controls.Add(this.GroundEnable_RadioButton);
            this.groupBox6.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                ((byte)(0)));
            this.groupBox6.Location = new System.Drawing.Point(573, 55);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(163, 52);
            this.groupBox6.TabIndex = 57;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "< Ground Status >";
            this.groupBox6.Visible = false;
            // 
            // GroundDisable_RadioButton
            // 
            this.GroundDisable_RadioButton.AutoSize = true;
            this.GroundDisable_RadioButton.Location = new System.Drawing.Point(83, 24);
            this.GroundDisable_RadioButton.Name = "GroundDisable_RadioButton";
            this.GroundDisable_RadioButton.Size = new System.Drawing.Size(71, 18);
            this.GroundDisable_RadioButton.TabIndex = 2;
            this.GroundDisable_RadioButton.Text = "Disable";
            this.GroundDisable_RadioButton.UseVisualStyleBackColor = true;
            this.GroundDisable_RadioButton.CheckedChanged += new System.EventHandler(this.Ground_RadioButton_CheckedChanged);
            // 
            // GroundEnable_RadioButton
            // 
            this.GroundEnable_RadioButton.AutoSize = true;
            this.GroundEnable_RadioButton.Location = new System.Drawing.Point(9, 24);
            this.GroundEnable_RadioButton.Name = "GroundEnable_RadioButton";
            this.GroundEnable_RadioButton.Size = new System.Drawing.Size(68, 18);
            this.GroundEnable_RadioButton.TabIndex = 1;
            this.GroundEnable_RadioButton.Text = "Enable";
            this.GroundEnable_RadioButton.UseVisualStyleBackColor = true;
            this.GroundEnable_RadioButton.CheckedChanged += new System.EventHandler(this.Ground_RadioButton_CheckedChanged);
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.VOPSet_Button);
            this.groupBox8.Controls.Add(this.VOPVoltage_TextBox);
            this.groupBox8.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                ((byte)(0)));
            this.groupBox8.Location = new System.Drawing.Point(441, 55);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(126, 52);
            this.groupBox8.TabIndex = 56;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "< VOP (Open) >";
            this.groupBox8.Visible = false;
            // 
            // VOPSet_Button
            // 
            this.VOPSet_Button.Location = new System.Drawing.Point(52, 22);
            this.VOPSet_Button.Name = "VOPSet_Button";
            this.VOPSet_Button.Size = new System.Drawing.Size(59, 23);
            this.VOPSet_Button.TabIndex = 39;
            this.VOPSet_Button.TabStop = false;
            this.VOPSet_Button.Text = "Set";
            this.VOPSet_Button.UseVisualStyleBackColor = true;
            this.VOPSet_Button.Click += new System.EventHandler(this.VOPSet_Button_Click);
            // 
            // VOPVoltage_TextBox
            // 
            this.VOPVoltage_TextBox.Location = new System.Drawing.Point(6, 21);
            this.VOPVoltage_TextBox.MaxLength = 5;
            this.VOPVoltage_TextBox.Name = "VOPVoltage_TextBox";
            this.VOPVoltage_TextBox.Size = new System.Drawing.Size(40, 22);
            this.VOPVoltage_TextBox.TabIndex = 38;
            this.VOPVoltage_TextBox.TabStop = false;
            this.VOPVoltage_TextBox.Text = "0";
            this.VOPVoltage_TextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.VOPVoltage_TextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Float_KeyPress);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.DAC_ClearAll_Button);
            this.groupBox5.Controls.Add(this.DAC_REF_On_Button);
            this.groupBox5.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                ((byte)(0)));
            this.groupBox5.Location = new System.Drawing.Point(441, 3);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(420, 46);
            this.groupBox5.TabIndex = 54;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "< DAC >";
            this.groupBox5.Visible = false;
            // 
            // DAC_ClearAll_Button
            // 
            this.DAC_ClearAll_Button.AutoSize = true;
            this.DAC_ClearAll_Button.Location = new System.Drawing.Point(237, 16);
            this.DAC_ClearAll_Button.Name = "DAC_ClearAll_Button";
            this.DAC_ClearAll_Button.Size = new System.Drawing.Size(131, 24);
            this.DAC_ClearAll_Button.TabIndex = 42;
            this.DAC_ClearAll_Button.TabStop = false;
            this.DAC_ClearAll_Button.Text = "Clear All Channels";
            this.DAC_ClearAll_Button.UseVisualStyleBackColor = true;
            this.DAC_ClearAll_Button.Click += new System.EventHandler(this.DAC_ClearAll_Button_Click);
            // 
            // DAC_REF_On_Button
            // 
            this.DAC_REF_On_Button.AutoSize = true;
            this.DAC_REF_On_Button.Location = new System.Drawing.Point(23, 16);
            this.DAC_REF_On_Button.Name = "DAC_REF_On_Button";
            this.DAC_REF_On_Button.Size = new System.Drawing.Size(208, 24);
            this.DAC_REF_On_Button.TabIndex = 40;
            this.DAC_REF_On_Button.TabStop = false;
            this.DAC_REF_On_Button.Text = "Internal Reference Voltage On";
            this.DAC_REF_On_Button.UseVisualStyleBackColor = true;
            this.DAC_REF_On_Button.Click += new System.EventHandler(this.DAC_REF_On_Button_Click);
            // 
            // tabControl2
            // 
            this.tabControl2.Controls.Add(this.tabPage4);
            this.tabControl2.Controls.Add(this.tabPage5);
            this.tabControl2.Controls.Add(this.tabPage6);
            this.tabControl2.Location = new System.Drawing.Point(6, 50);
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndex = 0;
            this.tabControl2.Size = new System.Drawing.Size(227, 145);
            this.tabControl2.TabIndex = 9;
            this.tabControl2.Visible = false;
            // 
            // tabPage4 - LED Red
            // 
            this.tabPage4.Controls.Add(this.RedS_Button);
            this.tabPage4.Controls.Add(this.RedAllOnOff_Button);
            this.tabPage4.Controls.Add(this.Red_CheckBox16);
            this.tabPage4.Controls.Add(this.Red_CheckBox15);
            this.tabPage4.Controls.Add(this.Red_CheckBox14);
            this.tabPage4.Controls.Add(this.Red_CheckBox13);
            this.tabPage4.Controls.Add(this.Red_CheckBox12);
            this.tabPage4.Controls.Add(this.Red_CheckBox11);
            this.tabPage4.Controls.Add(this.Red_CheckBox10);
            this.tabPage4.Controls.Add(this.Red_CheckBox9);
            this.tabPage4.Controls.Add(this.Red_CheckBox8);
            this.tabPage4.Controls.Add(this.Red_CheckBox7);
            this.tabPage4.Controls.Add(this.Red_CheckBox6);
            this.tabPage4.Controls.Add(this.Red_CheckBox5);
            this.tabPage4.Controls.Add(this.Red_CheckBox4);
            this.tabPage4.Controls.Add(this.Red_CheckBox3);
            this.tabPage4.Controls.Add(this.Red_CheckBox2);
            this.tabPage4.Controls.Add(this.Red_CheckBox1);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(219, 119);
            this.tabPage4.TabIndex = 0;
            this.tabPage4.Text = "LED Red";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // tabPage4 - LED Red - RedS_Button
            // 
            this.RedS_Button.Location = new System.Drawing.Point(158, 35);
            this.RedS_Button.Name = "RedS_Button";
            this.RedS_Button.Size = new System.Drawing.Size(55, 22);
            this.RedS_Button.TabIndex = 54;
            this.RedS_Button.TabStop = false;
            this.RedS_Button.Text = "Sequence";
            this.RedS_Button.UseVisualStyleBackColor = true;
            this.RedS_Button.Click += new System.EventHandler(this.RedS_Button_Click);
            // 
            // tabPage4 - LED Red - RedAllOnOff_Button
            // 
            this.RedAllOnOff_Button.Location = new System.Drawing.Point(158, 6);
            this.RedAllOnOff_Button.Name = "RedAllOnOff_Button";
            this.RedAllOnOff_Button.Size = new System.Drawing.Size(55, 23);
            this.RedAllOnOff_Button.TabIndex = 33;
            this.RedAllOnOff_Button.TabStop = false;
            this.RedAllOnOff_Button.Text = "All On";
            this.RedAllOnOff_Button.UseVisualStyleBackColor = true;
            this.RedAllOnOff_Button.Click += new System.EventHandler(this.RedAllOnOff_Button_Click);
            // 
            // tabPage4 - LED Red - Red_CheckBox16
            // 
            this.Red_CheckBox16.Appearance = System.Windows.Forms.Appearance.Button;
            this.Red_CheckBox16.Location = new System.Drawing.Point(120, 90);
            this.Red_CheckBox16.Name = "Red_CheckBox16";
            this.Red_CheckBox16.Size = new System.Drawing.Size(32, 22);
            this.Red_CheckBox16.TabIndex = 32;
            this.Red_CheckBox16.TabStop = false;
            this.Red_CheckBox16.Tag = "15";
            this.Red_CheckBox16.Text = "16";
            this.Red_CheckBox16.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Red_CheckBox16.UseVisualStyleBackColor = true;
            this.Red_CheckBox16.CheckedChanged += new System.EventHandler(this.Red_CheckBox_CheckedChanged);
            this.Red_CheckBox16.Click += new System.EventHandler(this.Red_CheckBox_Click);
            // 
            // tabPage4 - LED Red - Red_CheckBox15
            // 
            this.Red_CheckBox15.Appearance = System.Windows.Forms.Appearance.Button;
            this.Red_CheckBox15.Location = new System.Drawing.Point(82, 90);
            this.Red_CheckBox15.Name = "Red_CheckBox15";
            this.Red_CheckBox15.Size = new System.Drawing.Size(32, 22);
            this.Red_CheckBox15.TabIndex = 31;
            this.Red_CheckBox15.TabStop = false;
            this.Red_CheckBox15.Tag = "14";
            this.Red_CheckBox15.Text = "15";
            this.Red_CheckBox15.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Red_CheckBox15.UseVisualStyleBackColor = true;
            this.Red_CheckBox15.CheckedChanged += new System.EventHandler(this.Red_CheckBox_CheckedChanged);
            this.Red_CheckBox15.Click += new System.EventHandler(this.Red_CheckBox_Click);
            // 
            // tabPage4 - LED Red - Red_CheckBox14
            // 
            this.Red_CheckBox14.Appearance = System.Windows.Forms.Appearance.Button;
            this.Red_CheckBox14.Location = new System.Drawing.Point(44, 90);
            this.Red_CheckBox14.Name = "Red_CheckBox14";
            this.Red_CheckBox14.Size = new System.Drawing.Size(32, 22);
            this.Red_CheckBox14.TabIndex = 30;
            this.Red_CheckBox14.TabStop = false;
            this.Red_CheckBox14.Tag = "13";
            this.Red_CheckBox14.Text = "14";
            this.Red_CheckBox14.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Red_CheckBox14.UseVisualStyleBackColor = true;
            this.Red_CheckBox14.CheckedChanged += new System.EventHandler(this.Red_CheckBox_CheckedChanged);
            this.Red_CheckBox14.Click += new System.EventHandler(this.Red_CheckBox_Click);
            // 
            // tabPage4 - LED Red - Red_CheckBox13
            // 
            this.Red_CheckBox13.Appearance = System.Windows.Forms.Appearance.Button;
            this.Red_CheckBox13.Location = new System.Drawing.Point(6, 90);
            this.Red_CheckBox13.Name = "Red_CheckBox13";
            this.Red_CheckBox13.Size = new System.Drawing.Size(32, 22);
            this.Red_CheckBox13.TabIndex = 29;
            this.Red_CheckBox13.TabStop = false;
            this.Red_CheckBox13.Tag = "12";
            this.Red_CheckBox13.Text = "13";
            this.Red_CheckBox13.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Red_CheckBox13.UseVisualStyleBackColor = true;
            this.Red_CheckBox13.CheckedChanged += new System.EventHandler(this.Red_CheckBox_CheckedChanged);
            this.Red_CheckBox13.Click += new System.EventHandler(this.Red_CheckBox_Click);
            // 
            // tabPage4 - LED Red - Red_CheckBox12
            // 
            this.Red_CheckBox12.Appearance = System.Windows.Forms.Appearance.Button;
            this.Red_CheckBox12.Location = new System.Drawing.Point(120, 62);
            this.Red_CheckBox12.Name = "Red_CheckBox12";
            this.Red_CheckBox12.Size = new System.Drawing.Size(32, 22);
            this.Red_CheckBox12.TabIndex = 28;
            this.Red_CheckBox12.TabStop = false;
            this.Red_CheckBox12.Tag = "11";
            this.Red_CheckBox12.Text = "12";
            this.Red_CheckBox12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Red_CheckBox12.UseVisualStyleBackColor = true;
            this.Red_CheckBox12.CheckedChanged += new System.EventHandler(this.Red_CheckBox_CheckedChanged);
            this.Red_CheckBox12.Click += new System.EventHandler(this.Red_CheckBox_Click);
            // 
            // tabPage4 - LED Red - Red_CheckBox11
            // 
            this.Red_CheckBox11.Appearance = System.Windows.Forms.Appearance.Button;
            this.Red_CheckBox11.Location = new System.Drawing.Point(82, 62);
            this.Red_CheckBox11.Name = "Red_CheckBox11";
            this.Red_CheckBox11.Size = new System.Drawing.Size(32, 22);
            this.Red_CheckBox11.TabIndex = 27;
            this.Red_CheckBox11.TabStop = false;
            this.Red_CheckBox11.Tag = "10";
            this.Red_CheckBox11.Text = "11";
            this.Red_CheckBox11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Red_CheckBox11.UseVisualStyleBackColor = true;
            this.Red_CheckBox11.CheckedChanged += new System.EventHandler(this.Red_CheckBox_CheckedChanged);
            this.Red_CheckBox11.Click += new System.EventHandler(this.Red_CheckBox_Click);
            // 
            // tabPage4 - LED Red - Red_CheckBox10
            // 
            this.Red_CheckBox10.Appearance = System.Windows.Forms.Appearance.Button;
            this.Red_CheckBox10.Location = new System.Drawing.Point(44, 62);
            this.Red_CheckBox10.Name = "Red_CheckBox10";
            this.Red_CheckBox10.Size = new System.Drawing.Size(32, 22);
            this.Red_CheckBox10.TabIndex = 26;
            this.Red_CheckBox10.TabStop = false;
            this.Red_CheckBox10.Tag = "9";
            this.Red_CheckBox10.Text = "10";
            this.Red_CheckBox10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Red_CheckBox10.UseVisualStyleBackColor = true;
            this.Red_CheckBox10.CheckedChanged += new System.EventHandler(this.Red_CheckBox_CheckedChanged);
            this.Red_CheckBox10.Click += new System.EventHandler(this.Red_CheckBox_Click);
            // 
            // tabPage4 - LED Red - Red_CheckBox9
            // 
            this.Red_CheckBox9.Appearance = System.Windows.Forms.Appearance.Button;
            this.Red_CheckBox9.Location = new System.Drawing.Point(6, 62);
            this.Red_CheckBox9.Name = "Red_CheckBox9";
            this.Red_CheckBox9.Size = new System.Drawing.Size(32, 22);
            this.Red_CheckBox9.TabIndex = 25;
            this.Red_CheckBox9.TabStop = false;
            this.Red_CheckBox9.Tag = "8";
            this.Red_CheckBox9.Text = "9";
            this.Red_CheckBox9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Red_CheckBox9.UseVisualStyleBackColor = true;
            this.Red_CheckBox9.CheckedChanged += new System.EventHandler(this.Red_CheckBox_CheckedChanged);
            this.Red_CheckBox9.Click += new System.EventHandler(this.Red_CheckBox_Click);
            // 
            // tabPage4 - LED Red - Red_CheckBox8
            // 
            this.Red_CheckBox8.Appearance = System.Windows.Forms.Appearance.Button;
            this.Red_CheckBox8.Location = new System.Drawing.Point(120, 34);
            this.Red_CheckBox8.Name = "Red_CheckBox8";
            this.Red_CheckBox8.Size = new System.Drawing.Size(32, 22);
            this.Red_CheckBox8.TabIndex = 24;
            this.Red_CheckBox8.TabStop = false;
            this.Red_CheckBox8.Tag = "7";
            this.Red_CheckBox8.Text = "8";
            this.Red_CheckBox8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Red_CheckBox8.UseVisualStyleBackColor = true;
            this.Red_CheckBox8.CheckedChanged += new System.EventHandler(this.Red_CheckBox_CheckedChanged);
            this.Red_CheckBox8.Click += new System.EventHandler(this.Red_CheckBox_Click);
            // 
            // tabPage4 - LED Red - Red_CheckBox7
            // 
            this.Red_CheckBox7.Appearance = System.Windows.Forms.Appearance.Button;
            this.Red_CheckBox7.Location = new System.Drawing.Point(82, 34);
            this.Red_CheckBox7.Name = "Red_CheckBox7";
            this.Red_CheckBox7.Size = new System.Drawing.Size(32, 22);
            this.Red_CheckBox7.TabIndex = 23;
            this.Red_CheckBox7.TabStop = false;
            this.Red_CheckBox7.Tag = "6";
            this.Red_CheckBox7.Text = "7";
            this.Red_CheckBox7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Red_CheckBox7.UseVisualStyleBackColor = true;
            this.Red_CheckBox7.CheckedChanged += new System.EventHandler(this.Red_CheckBox_CheckedChanged);
            this.Red_CheckBox7.Click += new System.EventHandler(this.Red_CheckBox_Click);
            // 
            // tabPage4 - LED Red - Red_CheckBox6
            // 
            this.Red_CheckBox6.Appearance = System.Windows.Forms.Appearance.Button;
            this.Red_CheckBox6.Location = new System.Drawing.Point(44, 34);
            this.Red_CheckBox6.Name = "Red_CheckBox6";
            this.Red_CheckBox6.Size = new System.Drawing.Size(32, 22);
            this.Red_CheckBox6.TabIndex = 22;
            this.Red_CheckBox6.TabStop = false;
            this.Red_CheckBox6.Tag = "5";
            this.Red_CheckBox6.Text = "6";
            this.Red_CheckBox6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Red_CheckBox6.UseVisualStyleBackColor = true;
            this.Red_CheckBox6.CheckedChanged += new System.EventHandler(this.Red_CheckBox_CheckedChanged);
            this.Red_CheckBox6.Click += new System.EventHandler(this.Red_CheckBox_Click);
            // 
            // tabPage4 - LED Red - Red_CheckBox5
            // 
            this.Red_CheckBox5.Appearance = System.Windows.Forms.Appearance.Button;
            this.Red_CheckBox5.Location = new System.Drawing.Point(6, 34);
            this.Red_CheckBox5.Name = "Red_CheckBox5";
            this.Red_CheckBox5.Size = new System.Drawing.Size(32, 22);
            this.Red_CheckBox5.TabIndex = 21;
            this.Red_CheckBox5.TabStop = false;
            this.Red_CheckBox5.Tag = "4";
            this.Red_CheckBox5.Text = "5";
            this.Red_CheckBox5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Red_CheckBox5.UseVisualStyleBackColor = true;
            this.Red_CheckBox5.CheckedChanged += new System.EventHandler(this.Red_CheckBox_CheckedChanged);
            this.Red_CheckBox5.Click += new System.EventHandler(this.Red_CheckBox_Click);
            // 
            // tabPage4 - LED Red - Red_CheckBox4
            // 
            this.Red_CheckBox4.Appearance = System.Windows.Forms.Appearance.Button;
            this.Red_CheckBox4.Location = new System.Drawing.Point(120, 6);
            this.Red_CheckBox4.Name = "Red_CheckBox4";
            this.Red_CheckBox4.Size = new System.Drawing.Size(32, 22);
            this.Red_CheckBox4.TabIndex = 20;
            this.Red_CheckBox4.TabStop = false;
            this.Red_CheckBox4.Tag = "3";
            this.Red_CheckBox4.Text = "4";
            this.Red_CheckBox4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Red_CheckBox4.UseVisualStyleBackColor = true;
            this.Red_CheckBox4.CheckedChanged += new System.EventHandler(this.Red_CheckBox_CheckedChanged);
            this.Red_CheckBox4.Click += new System.EventHandler(this.Red_CheckBox_Click);
            // 
            // tabPage4 - LED Red - Red_CheckBox3
            // 
            this.Red_CheckBox3.Appearance = System.Windows.Forms.Appearance.Button;
            this.Red_CheckBox3.Location = new System.Drawing.Point(82, 6);
            this.Red_CheckBox3.Name = "Red_CheckBox3";
            this.Red_CheckBox3.Size = new System.Drawing.Size(32, 22);
            this.Red_CheckBox3.TabIndex = 19;
            this.Red_CheckBox3.TabStop = false;
            this.Red_CheckBox3.Tag = "2";
            this.Red_CheckBox3.Text = "3";
            this.Red_CheckBox3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Red_CheckBox3.UseVisualStyleBackColor = true;
            this.Red_CheckBox3.CheckedChanged += new System.EventHandler(this.Red_CheckBox_CheckedChanged);
            this.Red_CheckBox3.Click += new System.EventHandler(this.Red_CheckBox_Click);
            // 
            // tabPage4 - LED Red - Red_CheckBox2
            // 
            this.Red_CheckBox2.Appearance = System.Windows.Forms.Appearance.Button;
            this.Red_CheckBox2.Location = new System.Drawing.Point(44, 6);
            this.Red_CheckBox2.Name = "Red_CheckBox2";
            this.Red_CheckBox2.Size = new System.Drawing.Size(32, 22);
            this.Red_CheckBox2.TabIndex = 18;
            this.Red_CheckBox2.TabStop = false;
            this.Red_CheckBox2.Tag = "1";
            this.Red_CheckBox2.Text = "2";
            this.Red_CheckBox2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Red_CheckBox2.UseVisualStyleBackColor = true;
            this.Red_CheckBox2.CheckedChanged += new System.EventHandler(this.Red_CheckBox_CheckedChanged);
            this.Red_CheckBox2.Click += new System.EventHandler(this.Red_CheckBox_Click);
            // 
            // tabPage4 - LED Red - Red_CheckBox1
            // 
            this.Red_CheckBox1.Appearance = System.Windows.Forms.Appearance.Button;
            this.Red_CheckBox1.BackColor = System.Drawing.SystemColors.Control;
            this.Red_CheckBox1.Location = new System.Drawing.Point(6, 6);
            this.Red_CheckBox1.Name = "Red_CheckBox1";
            this.Red_CheckBox1.Size = new System.Drawing.Size(32, 22);
            this.Red_CheckBox1.TabIndex = 17;
            this.Red_CheckBox1.TabStop = false;
            this.Red_CheckBox1.Tag = "0";
            this.Red_CheckBox1.Text = "1";
            this.Red_CheckBox1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Red_CheckBox1.UseVisualStyleBackColor = false;
            this.Red_CheckBox1.CheckedChanged += new System.EventHandler(this.Red_CheckBox_CheckedChanged);
            this.Red_CheckBox1.Click += new System.EventHandler(this.Red_CheckBox_Click);
            // 
            // tabPage5 - LED Green
            // 
            this.tabPage5.Controls.Add(this.GreenS_Button);
            this.tabPage5.Controls.Add(this.GreenAllOnOff_Button);
            this.tabPage5.Controls.Add(this.Green_CheckBox16);
            this.tabPage5.Controls.Add(this.Green_CheckBox1);
            this.tabPage5.Controls.Add(this.Green_CheckBox15);
            this.tabPage5.Controls.Add(this.Green_CheckBox2);
            this.tabPage5.Controls.Add(this.Green_CheckBox14);
            this.tabPage5.Controls.Add(this.Green_CheckBox3);
            this.tabPage5.Controls.Add(this.Green_CheckBox13);
            this.tabPage5.Controls.Add(this.Green_CheckBox4);
            this.tabPage5.Controls.Add(this.Green_CheckBox12);
            this.tabPage5.Controls.Add(this.Green_CheckBox5);
            this.tabPage5.Controls.Add(this.Green_CheckBox11);
            this.tabPage5.Controls.Add(this.Green_CheckBox6);
            this.tabPage5.Controls.Add(this.Green_CheckBox10);
            this.tabPage5.Controls.Add(this.Green_CheckBox7);
            this.tabPage5.Controls.Add(this.Green_CheckBox9);
            this.tabPage5.Controls.Add(this.Green_CheckBox8);
            this.tabPage5.Location = new System.Drawing.Point(4, 22);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage5.Size = new System.Drawing.Size(219, 119);
            this.tabPage5.TabIndex = 1;
            this.tabPage5.Text = "LED Green";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // tabPage5 - LED Green - GreenS_Button
            // 
            this.GreenS_Button.Location = new System.Drawing.Point(158, 35);
            this.GreenS_Button.Name = "GreenS_Button";
            this.GreenS_Button.Size = new System.Drawing.Size(55, 22);
            this.GreenS_Button.TabIndex = 53;
            this.GreenS_Button.TabStop = false;
            this.GreenS_Button.Text = "Sequence";
            this.GreenS_Button.UseVisualStyleBackColor = true;
            this.GreenS_Button.Click += new System.EventHandler(this.GreenS_Button_Click);
            // 
            // tabPage5 - LED Green - GreenAllOnOff_Button
            // 
            this.GreenAllOnOff_Button.Location = new System.Drawing.Point(158, 6);
            this.GreenAllOnOff_Button.Name = "GreenAllOnOff_Button";
            this.GreenAllOnOff_Button.Size = new System.Drawing.Size(55, 23);
            this.GreenAllOnOff_Button.TabIndex = 37;
            this.GreenAllOnOff_Button.TabStop = false;
            this.GreenAllOnOff_Button.Text = "All On";
            this.GreenAllOnOff_Button.UseVisualStyleBackColor = true;
            this.GreenAllOnOff_Button.Click += new System.EventHandler(this.GreenAllOnOff_Button_Click);
            // 
            // tabPage5 - LED Green - Green_CheckBox16
            // 
            this.Green_CheckBox16.Appearance = System.Windows.Forms.Appearance.Button;
            this.Green_CheckBox16.Location = new System.Drawing.Point(120, 90);
            this.Green_CheckBox16.Name = "Green_CheckBox16";
            this.Green_CheckBox16.Size = new System.Drawing.Size(32, 22);
            this.Green_CheckBox16.TabIndex = 51;
            this.Green_CheckBox16.TabStop = false;
            this.Green_CheckBox16.Text = "16";
            this.Green_CheckBox16.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Green_CheckBox16.UseVisualStyleBackColor = true;
            this.Green_CheckBox16.CheckedChanged += new System.EventHandler(this.Green_CheckBox_CheckedChanged);
            this.Green_CheckBox16.Click += new System.EventHandler(this.Green_CheckBox_Click);
            // 
            // tabPage5 - LED Green - Green_CheckBox1
            // 
            this.Green_CheckBox1.Appearance = System.Windows.Forms.Appearance.Button;
            this.Green_CheckBox1.BackColor = System.Drawing.SystemColors.Control;
            this.Green_CheckBox1.Location = new System.Drawing.Point(6, 6);
            this.Green_CheckBox1.Name = "Green_CheckBox1";
            this.Green_CheckBox1.Size = new System.Drawing.Size(32, 22);
            this.Green_CheckBox1.TabIndex = 36;
            this.Green_CheckBox1.TabStop = false;
            this.Green_CheckBox1.Text = "1";
            this.Green_CheckBox1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Green_CheckBox1.UseVisualStyleBackColor = false;
            this.Green_CheckBox1.CheckedChanged += new System.EventHandler(this.Green_CheckBox_CheckedChanged);
            this.Green_CheckBox1.Click += new System.EventHandler(this.Green_CheckBox_Click);
            // 
            // tabPage5 - LED Green - Green_CheckBox15
            // 
            this.Green_CheckBox15.Appearance = System.Windows.Forms.Appearance.Button;
            this.Green_CheckBox15.Location = new System.Drawing.Point(82, 90);
            this.Green_CheckBox15.Name = "Green_CheckBox15";
            this.Green_CheckBox15.Size = new System.Drawing.Size(32, 22);
            this.Green_CheckBox15.TabIndex = 50;
            this.Green_CheckBox15.TabStop = false;
            this.Green_CheckBox15.Text = "15";
            this.Green_CheckBox15.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Green_CheckBox15.UseVisualStyleBackColor = true;
            this.Green_CheckBox15.CheckedChanged += new System.EventHandler(this.Green_CheckBox_CheckedChanged);
            this.Green_CheckBox15.Click += new System.EventHandler(this.Green_CheckBox_Click);
            // 
            // tabPage5 - LED Green - Green_CheckBox2
            // 
            this.Green_CheckBox2.Appearance = System.Windows.Forms.Appearance.Button;
            this.Green_CheckBox2.Location = new System.Drawing.Point(44, 6);
            this.Green_CheckBox2.Name = "Green_CheckBox2";
            this.Green_CheckBox2.Size = new System.Drawing.Size(32, 22);
            this.Green_CheckBox2.TabIndex = 37;
            this.Green_CheckBox2.TabStop = false;
            this.Green_CheckBox2.Text = "2";
            this.Green_CheckBox2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Green_CheckBox2.UseVisualStyleBackColor = true;
            this.Green_CheckBox2.CheckedChanged += new System.EventHandler(this.Green_CheckBox_CheckedChanged);
            this.Green_CheckBox2.Click += new System.EventHandler(this.Green_CheckBox_Click);
            // 
            // tabPage5 - LED Green - Green_CheckBox14
            // 
            this.Green_CheckBox14.Appearance = System.Windows.Forms.Appearance.Button;
            this.Green_CheckBox14.Location = new System.Drawing.Point(44, 90);
            this.Green_CheckBox14.Name = "Green_CheckBox14";
            this.Green_CheckBox14.Size = new System.Drawing.Size(32, 22);
            this.Green_CheckBox14.TabIndex = 49;
            this.Green_CheckBox14.TabStop = false;
            this.Green_CheckBox14.Text = "14";
            this.Green_CheckBox14.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Green_CheckBox14.UseVisualStyleBackColor = true;
            this.Green_CheckBox14.CheckedChanged += new System.EventHandler(this.Green_CheckBox_CheckedChanged);
            this.Green_CheckBox14.Click += new System.EventHandler(this.Green_CheckBox_Click);
            // 
            // tabPage5 - LED Green - Green_CheckBox3
            // 
            this.Green_CheckBox3.Appearance = System.Windows.Forms.Appearance.Button;
            this.Green_CheckBox3.Location = new System.Drawing.Point(82, 6);
            this.Green_CheckBox3.Name = "Green_CheckBox3";
            this.Green_CheckBox3.Size = new System.Drawing.Size(32, 22);
            this.Green_CheckBox3.TabIndex = 38;
            this.Green_CheckBox3.TabStop = false;
            this.Green_CheckBox3.Text = "3";
            this.Green_CheckBox3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Green_CheckBox3.UseVisualStyleBackColor = true;
            this.Green_CheckBox3.CheckedChanged += new System.EventHandler(this.Green_CheckBox_CheckedChanged);
            this.Green_CheckBox3.Click += new System.EventHandler(this.Green_CheckBox_Click);
            // 
            // tabPage5 - LED Green - Green_CheckBox13
            // 
            this.Green_CheckBox13.Appearance = System.Windows.Forms.Appearance.Button;
            this.Green_CheckBox13.Location = new System.Drawing.Point(6, 90);
            this.Green_CheckBox13.Name = "Green_CheckBox13";
            this.Green_CheckBox13.Size = new System.Drawing.Size(32, 22);
            this.Green_CheckBox13.TabIndex = 48;
            this.Green_CheckBox13.TabStop = false;
            this.Green_CheckBox13.Text = "13";
            this.Green_CheckBox13.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Green_CheckBox13.UseVisualStyleBackColor = true;
            this.Green_CheckBox13.CheckedChanged += new System.EventHandler(this.Green_CheckBox_CheckedChanged);
            this.Green_CheckBox13.Click += new System.EventHandler(this.Green_CheckBox_Click);
            // 
            // tabPage5 - LED Green - Green_CheckBox4
            // 
            this.Green_CheckBox4.Appearance = System.Windows.Forms.Appearance.Button;
            this.Green_CheckBox4.Location = new System.Drawing.Point(120, 6);
            this.Green_CheckBox4.Name = "Green_CheckBox4";
            this.Green_CheckBox4.Size = new System.Drawing.Size(32, 22);
            this.Green_CheckBox4.TabIndex = 39;
            this.Green_CheckBox4.TabStop = false;
            this.Green_CheckBox4.Text = "4";
            this.Green_CheckBox4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Green_CheckBox4.UseVisualStyleBackColor = true;
            this.Green_CheckBox4.CheckedChanged += new System.EventHandler(this.Green_CheckBox_CheckedChanged);
            this.Green_CheckBox4.Click += new System.EventHandler(this.Green_CheckBox_Click);
            // 
            // tabPage5 - LED Green - Green_CheckBox12
            // 
            this.Green_CheckBox12.Appearance = System.Windows.Forms.Appearance.Button;
            this.Green_CheckBox12.Location = new System.Drawing.Point(120, 62);
            this.Green_CheckBox12.Name = "Green_CheckBox12";
            this.Green_CheckBox12.Size = new System.Drawing.Size(32, 22);
            this.Green_CheckBox12.TabIndex = 47;
            this.Green_CheckBox12.TabStop = false;
            this.Green_CheckBox12.Text = "12";
            this.Green_CheckBox12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Green_CheckBox12.UseVisualStyleBackColor = true;
            this.Green_CheckBox12.CheckedChanged += new System.EventHandler(this.Green_CheckBox_CheckedChanged);
            this.Green_CheckBox12.Click += new System.EventHandler(this.Green_CheckBox_Click);
            // 
            // tabPage5 - LED Green - Green_CheckBox5
            // 
            this.Green_CheckBox5.Appearance = System.Windows.Forms.Appearance.Button;
            this.Green_CheckBox5.Location = new System.Drawing.Point(6, 34);
            this.Green_CheckBox5.Name = "Green_CheckBox5";
            this.Green_CheckBox5.Size = new System.Drawing.Size(32, 22);
            this.Green_CheckBox5.TabIndex = 40;
            this.Green_CheckBox5.TabStop = false;
            this.Green_CheckBox5.Text = "5";
            this.Green_CheckBox5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Green_CheckBox5.UseVisualStyleBackColor = true;
            this.Green_CheckBox5.CheckedChanged += new System.EventHandler(this.Green_CheckBox_CheckedChanged);
            this.Green_CheckBox5.Click += new System.EventHandler(this.Green_CheckBox_Click);
            // 
            // tabPage5 - LED Green - Green_CheckBox11
            // 
            this.Green_CheckBox11.Appearance = System.Windows.Forms.Appearance.Button;
            this.Green_CheckBox11.Location = new System.Drawing.Point(82, 62);
            this.Green_CheckBox11.Name = "Green_CheckBox11";
            this.Green_CheckBox11.Size = new System.Drawing.Size(32, 22);
            this.Green_CheckBox11.TabIndex = 46;
            this.Green_CheckBox11.TabStop = false;
            this.Green_CheckBox11.Text = "11";
            this.Green_CheckBox11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Green_CheckBox11.UseVisualStyleBackColor = true;
            this.Green_CheckBox11.CheckedChanged += new System.EventHandler(this.Green_CheckBox_CheckedChanged);
            this.Green_CheckBox11.Click += new System.EventHandler(this.Green_CheckBox_Click);
            // 
            // tabPage5 - LED Green - Green_CheckBox6
            // 
            this.Green_CheckBox6.Appearance = System.Windows.Forms.Appearance.Button;
            this.Green_CheckBox6.Location = new System.Drawing.Point(44, 34);
            this.Green_CheckBox6.Name = "Green_CheckBox6";
            this.Green_CheckBox6.Size = new System.Drawing.Size(32, 22);
            this.Green_CheckBox6.TabIndex = 41;
            this.Green_CheckBox6.TabStop = false;
            this.Green_CheckBox6.Text = "6";
            this.Green_CheckBox6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Green_CheckBox6.UseVisualStyleBackColor = true;
            this.Green_CheckBox6.CheckedChanged += new System.EventHandler(this.Green_CheckBox_CheckedChanged);
            this.Green_CheckBox6.Click += new System.EventHandler(this.Green_CheckBox_Click);
            // 
            // tabPage5 - LED Green - Green_CheckBox10
            // 
            this.Green_CheckBox10.Appearance = System.Windows.Forms.Appearance.Button;
            this.Green_CheckBox10.Location = new System.Drawing.Point(44, 62);
            this.Green_CheckBox10.Name = "Green_CheckBox10";
            this.Green_CheckBox10.Size = new System.Drawing.Size(32, 22);
            this.Green_CheckBox10.TabIndex = 45;
            this.Green_CheckBox10.TabStop = false;
            this.Green_CheckBox10.Text = "10";
            this.Green_CheckBox10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Green_CheckBox10.UseVisualStyleBackColor = true;
            this.Green_CheckBox10.CheckedChanged += new System.EventHandler(this.Green_CheckBox_CheckedChanged);
            this.Green_CheckBox10.Click += new System.EventHandler(this.Green_CheckBox_Click);
            // 
            // tabPage5 - LED Green - Green_CheckBox7
            // 
            this.Green_CheckBox7.Appearance = System.Windows.Forms.Appearance.Button;
            this.Green_CheckBox7.Location = new System.Drawing.Point(82, 34);
            this.Green_CheckBox7.Name = "Green_CheckBox7";
            this.Green_CheckBox7.Size = new System.Drawing.Size(32, 22);
            this.Green_CheckBox7.TabIndex = 42;
            this.Green_CheckBox7.TabStop = false;
            this.Green_CheckBox7.Text = "7";
            this.Green_CheckBox7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Green_CheckBox7.UseVisualStyleBackColor = true;
            this.Green_CheckBox7.CheckedChanged += new System.EventHandler(this.Green_CheckBox_CheckedChanged);
            this.Green_CheckBox7.Click += new System.EventHandler(this.Green_CheckBox_Click);
            // 
            // tabPage5 - LED Green - Green_CheckBox9
            // 
            this.Green_CheckBox9.Appearance = System.Windows.Forms.Appearance.Button;
            this.Green_CheckBox9.Location = new System.Drawing.Point(6, 62);
            this.Green_CheckBox9.Name = "Green_CheckBox9";
            this.Green_CheckBox9.Size = new System.Drawing.Size(32, 22);
            this.Green_CheckBox9.TabIndex = 44;
            this.Green_CheckBox9.TabStop = false;
            this.Green_CheckBox9.Text = "9";
            this.Green_CheckBox9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Green_CheckBox9.UseVisualStyleBackColor = true;
            this.Green_CheckBox9.CheckedChanged += new System.EventHandler(this.Green_CheckBox_CheckedChanged);
            this.Green_CheckBox9.Click += new System.EventHandler(this.Green_CheckBox_Click);
            // 
            // tabPage5 - LED Green - Green_CheckBox8
            // 
            this.Green_CheckBox8.Appearance = System.Windows.Forms.Appearance.Button;
            this.Green_CheckBox8.Location = new System.Drawing.Point(120, 34);
            this.Green_CheckBox8.Name = "Green_CheckBox8";
            this.Green_CheckBox8.Size = new System.Drawing.Size(32, 22);
            this.Green_CheckBox8.TabIndex = 43;
            this.Green_CheckBox8.TabStop = false;
            this.Green_CheckBox8.Text = "8";
            this.Green_CheckBox8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Green_CheckBox8.UseVisualStyleBackColor = true;
            this.Green_CheckBox8.CheckedChanged += new System.EventHandler(this.Green_CheckBox_CheckedChanged);
            this.Green_CheckBox8.Click += new System.EventHandler(this.Green_CheckBox_Click);
            // 
            // tabPage6 - SYS LED
            // 
            this.tabPage6.Controls.Add(this.neon_btn);
            this.tabPage6.Controls.Add(this.SYS_LED_btn);
            this.tabPage6.Controls.Add(this.SYS_LED_B_E);
            this.tabPage6.Controls.Add(this.SYS_LED_B_F);
            this.tabPage6.Controls.Add(this.SYS_LED_G_E);
            this.tabPage6.Controls.Add(this.SYS_LED_G_F);
            this.tabPage6.Controls.Add(this.SYS_LED_R_E);
            this.tabPage6.Controls.Add(this.SYS_LED_R_F);
            this.tabPage6.Controls.Add(this.label7);
            this.tabPage6.Controls.Add(this.label6);
            this.tabPage6.Controls.Add(this.label5);
            this.tabPage6.Location = new System.Drawing.Point(4, 22);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Size = new System.Drawing.Size(219, 119);
            this.tabPage6.TabIndex = 2;
            this.tabPage6.Text = "SYS LED";
            this.tabPage6.UseVisualStyleBackColor = true;

            // 
            // neon_btn
            // 
            this.neon_btn.Location = new System.Drawing.Point(92, 82);
            this.neon_btn.Name = "neon_btn";
            this.neon_btn.Size = new System.Drawing.Size(75, 23);
            this.neon_btn.TabIndex = 85;
            this.neon_btn.Text = "七彩霓虹燈";
            this.neon_btn.UseVisualStyleBackColor = true;
            this.neon_btn.Click += new System.EventHandler(this.neon_btn_Click);
            // 
            // tabPage6 - SYS LED - SYS_LED_btn
            //
            this.SYS_LED_btn.Location = new System.Drawing.Point(10, 82);
            this.SYS_LED_btn.Name = "SYS_LED_btn";
            this.SYS_LED_btn.Size = new System.Drawing.Size(75, 23);
            this.SYS_LED_btn.TabIndex = 9;
            this.SYS_LED_btn.Text = "Set";
            this.SYS_LED_btn.UseVisualStyleBackColor = true;
            this.SYS_LED_btn.Click += new System.EventHandler(this.SYS_LED_btn_Click);
            // 
            // tabPage6 - SYS LED - SYS_LED_B_E
            // 
            this.SYS_LED_B_E.AutoSize = true;
            this.SYS_LED_B_E.Location = new System.Drawing.Point(133, 18);
            this.SYS_LED_B_E.Name = "SYS_LED_B_E";
            this.SYS_LED_B_E.Size = new System.Drawing.Size(56, 16);
            this.SYS_LED_B_E.TabIndex = 8;
            this.SYS_LED_B_E.Text = "Enable";
            this.SYS_LED_B_E.UseVisualStyleBackColor = true;
            // 
            // tabPage6 - SYS LED - SYS_LED_B_F
            // 
            this.SYS_LED_B_F.AutoSize = true;
            this.SYS_LED_B_F.Location = new System.Drawing.Point(50, 18);
            this.SYS_LED_B_F.Name = "SYS_LED_B_F";
            this.SYS_LED_B_F.Size = new System.Drawing.Size(56, 16);
            this.SYS_LED_B_F.TabIndex = 7;
            this.SYS_LED_B_F.Text = "Flicker";
            this.SYS_LED_B_F.UseVisualStyleBackColor = true;
            // 
            // tabPage6 - SYS LED - SYS_LED_G_E
            // 
            this.SYS_LED_G_E.AutoSize = true;
            this.SYS_LED_G_E.Location = new System.Drawing.Point(133, 39);
            this.SYS_LED_G_E.Name = "SYS_LED_G_E";
            this.SYS_LED_G_E.Size = new System.Drawing.Size(56, 16);
            this.SYS_LED_G_E.TabIndex = 6;
            this.SYS_LED_G_E.Text = "Enable";
            this.SYS_LED_G_E.UseVisualStyleBackColor = true;

            // 
            // tabPage6 - SYS LED - SYS_LED_G_F
            // 
            this.SYS_LED_G_F.AutoSize = true;
            this.SYS_LED_G_F.Location = new System.Drawing.Point(50, 39);
            this.SYS_LED_G_F.Name = "SYS_LED_G_F";
            this.SYS_LED_G_F.Size = new System.Drawing.Size(56, 16);
            this.SYS_LED_G_F.TabIndex = 5;
            this.SYS_LED_G_F.Text = "Flicker";
            this.SYS_LED_G_F.UseVisualStyleBackColor = true;
            // 
            // tabPage6 - SYS LED - SYS_LED_R_E
            // 
            this.SYS_LED_R_E.AutoSize = true;
            this.SYS_LED_R_E.Location = new System.Drawing.Point(133, 60);
            this.SYS_LED_R_E.Name = "SYS_LED_R_E";
            this.SYS_LED_R_E.Size = new System.Drawing.Size(56, 16);
            this.SYS_LED_R_E.TabIndex = 4;
            this.SYS_LED_R_E.Text = "Enable";
            this.SYS_LED_R_E.UseVisualStyleBackColor = true;

            // 
            // tabPage6 - SYS LED - SYS_LED_R_F
            // 
            this.SYS_LED_R_F.AutoSize = true;
            this.SYS_LED_R_F.Location = new System.Drawing.Point(50, 60);
            this.SYS_LED_R_F.Name = "SYS_LED_R_F";
            this.SYS_LED_R_F.Size = new System.Drawing.Size(56, 16);
            this.SYS_LED_R_F.TabIndex = 3;
            this.SYS_LED_R_F.Text = "Flicker";
            this.SYS_LED_R_F.UseVisualStyleBackColor = true;
            // 
            // tabPage6 - SYS LED - label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(9, 19);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(38, 12);
            this.label7.TabIndex = 2;
            this.label7.Text = "Yellow";
            // 
            // tabPage6 - SYS LED - label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(8, 40);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(33, 12);
            this.label6.TabIndex = 1;
            this.label6.Text = "Green";
            // 
            // tabPage6 - SYS LED - label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(9, 61);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(24, 12);
            this.label5.TabIndex = 0;
            this.label5.Text = "Red";
            // 
            // groupBox4 - System Information
            // 
            this.groupBox4.Controls.Add(this.SysVersion_Label);
            this.groupBox4.Controls.Add(this.SysID_Label);
            this.groupBox4.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                ((byte)(0)));
            this.groupBox4.Location = new System.Drawing.Point(156, 3);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(279, 46);
            this.groupBox4.TabIndex = 7;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "< System Information >";
            this.groupBox4.Visible = false;
            // 
            // SysVersion_Label
            // 
            this.SysVersion_Label.AutoSize = true;
            this.SysVersion_Label.Location = new System.Drawing.Point(127, 23);
            this.SysVersion_Label.Name = "SysVersion_Label";
            this.SysVersion_Label.Size = new System.Drawing.Size(67, 14);
            this.SysVersion_Label.TabIndex = 1;
            this.SysVersion_Label.Text = "Version : ";
            // 
            // SysID_Label
            // 
            this.SysID_Label.AutoSize = true;
            this.SysID_Label.Location = new System.Drawing.Point(6, 23);
            this.SysID_Label.Name = "SysID_Label";
            this.SysID_Label.Size = new System.Drawing.Size(34, 14);
            this.SysID_Label.TabIndex = 0;
            this.SysID_Label.Text = "ID : ";
            // 
            // groupBox2 - Site NO 
            // 
            this.groupBox2.Controls.Add(this.Site4s_rbtn);
            this.groupBox2.Controls.Add(this.Site3s_rbtn);
            this.groupBox2.Controls.Add(this.Site2s_rbtn);
            this.groupBox2.Controls.Add(this.Site1s_rbtn);
            this.groupBox2.Location = new System.Drawing.Point(6, 3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(144, 45);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Site NO";
            this.groupBox2.Visible = false;
            // 
            // groupBox2 - Site NO - Site4s_rbtn
            // 
            this.Site4s_rbtn.AutoSize = true;
            this.Site4s_rbtn.Enabled = false;
            this.Site4s_rbtn.Location = new System.Drawing.Point(111, 21);
            this.Site4s_rbtn.Name = "Site4s_rbtn";
            this.Site4s_rbtn.Size = new System.Drawing.Size(14, 13);
            this.Site4s_rbtn.TabIndex = 3;
            this.Site4s_rbtn.TabStop = true;
            this.Site4s_rbtn.UseVisualStyleBackColor = true;
            this.Site4s_rbtn.Click += new System.EventHandler(this.Sites_rbtn_Click);
            // 
            // groupBox2 - Site NO - Site3s_rbtn
            // 
            this.Site3s_rbtn.AutoSize = true;
            this.Site3s_rbtn.Enabled = false;
            this.Site3s_rbtn.Location = new System.Drawing.Point(76, 21);
            this.Site3s_rbtn.Name = "Site3s_rbtn";
            this.Site3s_rbtn.Size = new System.Drawing.Size(14, 13);
            this.Site3s_rbtn.TabIndex = 2;
            this.Site3s_rbtn.TabStop = true;
            this.Site3s_rbtn.UseVisualStyleBackColor = true;
            this.Site3s_rbtn.Click += new System.EventHandler(this.Sites_rbtn_Click);
            // 
            // groupBox2 - Site NO - Site2s_rbtn
            // 
            this.Site2s_rbtn.AutoSize = true;
            this.Site2s_rbtn.Enabled = false;
            this.Site2s_rbtn.Location = new System.Drawing.Point(40, 21);
            this.Site2s_rbtn.Name = "Site2s_rbtn";
            this.Site2s_rbtn.Size = new System.Drawing.Size(14, 13);
            this.Site2s_rbtn.TabIndex = 1;
            this.Site2s_rbtn.TabStop = true;
            this.Site2s_rbtn.UseVisualStyleBackColor = true;
            this.Site2s_rbtn.Click += new System.EventHandler(this.Sites_rbtn_Click);
            // 
            // groupBox2 - Site NO - Site1s_rbtn
            // 
            this.Site1s_rbtn.AutoSize = true;
            this.Site1s_rbtn.Enabled = false;
            this.Site1s_rbtn.Location = new System.Drawing.Point(6, 21);
            this.Site1s_rbtn.Name = "Site1s_rbtn";
            this.Site1s_rbtn.Size = new System.Drawing.Size(14, 13);
            this.Site1s_rbtn.TabIndex = 0;
            this.Site1s_rbtn.TabStop = true;
            this.Site1s_rbtn.UseVisualStyleBackColor = true;
            this.Site1s_rbtn.Click += new System.EventHandler(this.Sites_rbtn_Click);
            // 
            // tabPage13 - Test
            // 
            this.tabPage13.Controls.Add(this.steplabel2);
            this.tabPage13.Controls.Add(this.step11button);
            this.tabPage13.Controls.Add(this.step10button);
            this.tabPage13.Controls.Add(this.step9button);
            this.tabPage13.Controls.Add(this.step8button);
            this.tabPage13.Controls.Add(this.step7button);
            this.tabPage13.Controls.Add(this.step6button);
            this.tabPage13.Controls.Add(this.step5button);
            this.tabPage13.Controls.Add(this.step4button);
            this.tabPage13.Controls.Add(this.step3button);
            this.tabPage13.Controls.Add(this.step2button);
            this.tabPage13.Controls.Add(this.step1button);
            this.tabPage13.Controls.Add(this.steplabel1);
            this.tabPage13.Controls.Add(this.groupBox27);
            this.tabPage13.Controls.Add(this.Stop_btn);
            this.tabPage13.Controls.Add(this.groupBox26);
            this.tabPage13.Controls.Add(this.groupBox25);
            this.tabPage13.Location = new System.Drawing.Point(4, 22);
            this.tabPage13.Name = "tabPage13";
            this.tabPage13.Size = new System.Drawing.Size(665, 534);
            this.tabPage13.TabIndex = 4;
            this.tabPage13.Text = "Test";
            this.tabPage13.UseVisualStyleBackColor = true;
            // 
            // tabPage13 - Test - steplabel2
            // 
            this.steplabel2.AutoSize = true;
            this.steplabel2.Font = new System.Drawing.Font("微軟正黑體", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
                ((byte)(136)));
            this.steplabel2.Location = new System.Drawing.Point(156, 39);
            this.steplabel2.Name = "steplabel2";
            this.steplabel2.Size = new System.Drawing.Size(0, 26);
            this.steplabel2.TabIndex = 17;
            // 
            // tabPage13 - Test - step11button
            // 
            this.step11button.Enabled = false;
            this.step11button.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
                ((byte)(136)));
            this.step11button.Location = new System.Drawing.Point(161, 454);
            this.step11button.Name = "step11button";
            this.step11button.Size = new System.Drawing.Size(300, 30);
            this.step11button.TabIndex = 16;
            this.step11button.Text = "步驟 11 : Disable +3V3";
            this.step11button.UseVisualStyleBackColor = true;
            this.step11button.Click += new System.EventHandler(this.step11button_Click);
            // 
            // tabPage13 - Test - step10button
            // 
            this.step10button.Enabled = false;
            this.step10button.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
                ((byte)(136)));
            this.step10button.Location = new System.Drawing.Point(161, 418);
            this.step10button.Name = "step10button";
            this.step10button.Size = new System.Drawing.Size(300, 30);
            this.step10button.TabIndex = 15;
            this.step10button.Text = "步驟 10 : 手動量測 U12, U4";
            this.step10button.UseVisualStyleBackColor = true;
            this.step10button.Click += new System.EventHandler(this.step10button_Click);
            // 
            // tabPage13 - Test - step9button
            // 
            this.step9button.Enabled = false;
            this.step9button.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
                ((byte)(136)));
            this.step9button.Location = new System.Drawing.Point(161, 382);
            this.step9button.Name = "step9button";
            this.step9button.Size = new System.Drawing.Size(300, 30);
            this.step9button.TabIndex = 14;
            this.step9button.Text = "步驟 9 : 手動量測 U11, U12";
            this.step9button.UseVisualStyleBackColor = true;
            this.step9button.Click += new System.EventHandler(this.step9button_Click);
            // 
            // tabPage13 - Test - step8button
            // 
            this.step8button.Enabled = false;
            this.step8button.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
                ((byte)(136)));
            this.step8button.Location = new System.Drawing.Point(161, 346);
            this.step8button.Name = "step8button";
            this.step8button.Size = new System.Drawing.Size(300, 30);
            this.step8button.TabIndex = 13;
            this.step8button.Text = "步驟 8 : 手動量測 U10, U11";
            this.step8button.UseVisualStyleBackColor = true;
            this.step8button.Click += new System.EventHandler(this.step8button_Click);
            // 
            // tabPage13 - Test - step7button
            // 
            this.step7button.Enabled = false;
            this.step7button.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
                ((byte)(136)));
            this.step7button.Location = new System.Drawing.Point(161, 310);
            this.step7button.Name = "step7button";
            this.step7button.Size = new System.Drawing.Size(300, 30);
            this.step7button.TabIndex = 12;
            this.step7button.Text = "步驟 7 : 手動量測 U9, U10";
            this.step7button.UseVisualStyleBackColor = true;
            this.step7button.Click += new System.EventHandler(this.step7button_Click);
            // 
            // tabPage13 - Test - step6button
            // 
            this.step6button.Enabled = false;
            this.step6button.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
                ((byte)(136)));
            this.step6button.Location = new System.Drawing.Point(161, 274);
            this.step6button.Name = "step6button";
            this.step6button.Size = new System.Drawing.Size(300, 30);
            this.step6button.TabIndex = 11;
            this.step6button.Text = "步驟 6 : 手動量測 U8, U9";
            this.step6button.UseVisualStyleBackColor = true;
            this.step6button.Click += new System.EventHandler(this.step6button_Click);
            // 
            // tabPage13 - Test - step5button
            // 
            this.step5button.Enabled = false;
            this.step5button.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
                ((byte)(136)));
            this.step5button.Location = new System.Drawing.Point(161, 238);
            this.step5button.Name = "step5button";
            this.step5button.Size = new System.Drawing.Size(300, 30);
            this.step5button.TabIndex = 10;
            this.step5button.Text = "步驟 5 : 手動量測 U7, U8";
            this.step5button.UseVisualStyleBackColor = true;
            this.step5button.Click += new System.EventHandler(this.step5button_Click);
            // 
            // tabPage13 - Test - step4button
            // 
            this.step4button.Enabled = false;
            this.step4button.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
                ((byte)(136)));
            this.step4button.Location = new System.Drawing.Point(161, 202);
            this.step4button.Name = "step4button";
            this.step4button.Size = new System.Drawing.Size(300, 30);
            this.step4button.TabIndex = 9;
            this.step4button.Text = "步驟 4 : 手動量測 U6, U7";
            this.step4button.UseVisualStyleBackColor = true;
            this.step4button.Click += new System.EventHandler(this.step4button_Click);
            // 
            // tabPage13 - Test - step3button
            // 
            this.step3button.Enabled = false;
            this.step3button.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
                ((byte)(136)));
            this.step3button.Location = new System.Drawing.Point(161, 166);
            this.step3button.Name = "step3button";
            this.step3button.Size = new System.Drawing.Size(300, 30);
            this.step3button.TabIndex = 8;
            this.step3button.Text = "步驟 3 : 手動量測 U5, U6";
            this.step3button.UseVisualStyleBackColor = true;
            this.step3button.Click += new System.EventHandler(this.step3button_Click);
            // 
            // tabPage13 - Test - step2button
            // 
            this.step2button.Enabled = false;
            this.step2button.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
                ((byte)(136)));
            this.step2button.Location = new System.Drawing.Point(161, 130);
            this.step2button.Name = "step2button";
            this.step2button.Size = new System.Drawing.Size(300, 30);
            this.step2button.TabIndex = 7;
            this.step2button.Text = "步驟 2 : 手動量測 U4, U5";
            this.step2button.UseVisualStyleBackColor = true;
            this.step2button.Click += new System.EventHandler(this.step2button_Click);
            // 
            // tabPage13 - Test - step1button
            // 
            this.step1button.Enabled = false;
            this.step1button.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
                ((byte)(136)));
            this.step1button.Location = new System.Drawing.Point(161, 94);
            this.step1button.Name = "step1button";
            this.step1button.Size = new System.Drawing.Size(300, 30);
            this.step1button.TabIndex = 6;
            this.step1button.Text = "步驟 1 : Enable +3V3";
            this.step1button.UseVisualStyleBackColor = true;
            this.step1button.Click += new System.EventHandler(this.step1button_Click);
            // 
            // tabPage13 - Test - steplabel1
            // 
            this.steplabel1.AutoSize = true;
            this.steplabel1.Font = new System.Drawing.Font("微軟正黑體", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
                ((byte)(136)));
            this.steplabel1.Location = new System.Drawing.Point(156, 13);
            this.steplabel1.Name = "steplabel1";
            this.steplabel1.Size = new System.Drawing.Size(311, 26);
            this.steplabel1.TabIndex = 5;
            this.steplabel1.Text = "請使用以下11個步驟檢視並量測";
            // 
            // tabPage13 - Test - groupBox27
            // 
            this.groupBox27.Controls.Add(this.USB_Loop2_btn);
            this.groupBox27.Controls.Add(this.USB_None_rbtn);
            this.groupBox27.Controls.Add(this.USB_Reset_rbtn);
            this.groupBox27.Controls.Add(this.USB_Abort_rbtn);
            this.groupBox27.Controls.Add(this.USB_Loop_FX3_btn);
            this.groupBox27.Controls.Add(this.USB_Loop_btn);
            this.groupBox27.Enabled = false;
            this.groupBox27.Location = new System.Drawing.Point(192, 527);
            this.groupBox27.Name = "groupBox27";
            this.groupBox27.Size = new System.Drawing.Size(454, 41);
            this.groupBox27.TabIndex = 4;
            this.groupBox27.TabStop = false;
            this.groupBox27.Text = "USB Loop";
            this.groupBox27.Visible = false;
            // 
            // tabPage13 - Test - groupBox27 - USB_Loop2_btn
            // 
            this.USB_Loop2_btn.Location = new System.Drawing.Point(168, 12);
            this.USB_Loop2_btn.Name = "USB_Loop2_btn";
            this.USB_Loop2_btn.Size = new System.Drawing.Size(93, 23);
            this.USB_Loop2_btn.TabIndex = 10;
            this.USB_Loop2_btn.Text = "Bulk exception";
            this.USB_Loop2_btn.UseVisualStyleBackColor = true;
            this.USB_Loop2_btn.Click += new System.EventHandler(this.USB_Loop2_btn_Click);
            // 
            // tabPage13 - Test - groupBox27 - USB_None_rbtn
            // 
            this.USB_None_rbtn.AutoSize = true;
            this.USB_None_rbtn.Checked = true;
            this.USB_None_rbtn.Location = new System.Drawing.Point(374, 15);
            this.USB_None_rbtn.Name = "USB_None_rbtn";
            this.USB_None_rbtn.Size = new System.Drawing.Size(48, 16);
            this.USB_None_rbtn.TabIndex = 9;
            this.USB_None_rbtn.TabStop = true;
            this.USB_None_rbtn.Text = "None";
            this.USB_None_rbtn.UseVisualStyleBackColor = true;
            // 
            // tabPage13 - Test - groupBox27 - USB_Reset_rbtn
            // 
            this.USB_Reset_rbtn.AutoSize = true;
            this.USB_Reset_rbtn.Location = new System.Drawing.Point(320, 15);
            this.USB_Reset_rbtn.Name = "USB_Reset_rbtn";
            this.USB_Reset_rbtn.Size = new System.Drawing.Size(48, 16);
            this.USB_Reset_rbtn.TabIndex = 8;
            this.USB_Reset_rbtn.Text = "Reset";
            this.USB_Reset_rbtn.UseVisualStyleBackColor = true;
            // 
            // tabPage13 - Test - groupBox27 - USB_Abort_rbtn
            // 
            this.USB_Abort_rbtn.AutoSize = true;
            this.USB_Abort_rbtn.Location = new System.Drawing.Point(267, 15);
            this.USB_Abort_rbtn.Name = "USB_Abort_rbtn";
            this.USB_Abort_rbtn.Size = new System.Drawing.Size(50, 16);
            this.USB_Abort_rbtn.TabIndex = 7;
            this.USB_Abort_rbtn.Text = "Abort";
            this.USB_Abort_rbtn.UseVisualStyleBackColor = true;
            // 
            // tabPage13 - Test - groupBox27 - USB_Loop_FX3_btn
            // 
            this.USB_Loop_FX3_btn.Location = new System.Drawing.Point(87, 12);
            this.USB_Loop_FX3_btn.Name = "USB_Loop_FX3_btn";
            this.USB_Loop_FX3_btn.Size = new System.Drawing.Size(75, 23);
            this.USB_Loop_FX3_btn.TabIndex = 6;
            this.USB_Loop_FX3_btn.Text = "FX3 Polling";
            this.USB_Loop_FX3_btn.UseVisualStyleBackColor = true;
            this.USB_Loop_FX3_btn.Click += new System.EventHandler(this.USB_Loop_FX3_btn_Click);
            // 
            // tabPage13 - Test - groupBox27 - USB_Loop_btn
            // 
            this.USB_Loop_btn.Location = new System.Drawing.Point(6, 12);
            this.USB_Loop_btn.Name = "USB_Loop_btn";
            this.USB_Loop_btn.Size = new System.Drawing.Size(75, 23);
            this.USB_Loop_btn.TabIndex = 5;
            this.USB_Loop_btn.Text = "Bulk in out";
            this.USB_Loop_btn.UseVisualStyleBackColor = true;
            this.USB_Loop_btn.Click += new System.EventHandler(this.USB_Loop_btn_Click);
            // 
            // tabPage13 - Test - Stop_btn
            // 
            this.Stop_btn.Location = new System.Drawing.Point(12, 533);
            this.Stop_btn.Name = "Stop_btn";
            this.Stop_btn.Size = new System.Drawing.Size(75, 34);
            this.Stop_btn.TabIndex = 3;
            this.Stop_btn.Text = "Stop";
            this.Stop_btn.UseVisualStyleBackColor = true;
            this.Stop_btn.Visible = false;
            this.Stop_btn.Click += new System.EventHandler(this.Stop_btn_Click);
            // 
            // tabPage13 - Test - groupBox26
            // 
            this.groupBox26.Controls.Add(this.Site4t_rbtn);
            this.groupBox26.Controls.Add(this.Site3t_rbtn);
            this.groupBox26.Controls.Add(this.Site2t_rbtn);
            this.groupBox26.Controls.Add(this.Site1t_rbtn);
            this.groupBox26.Location = new System.Drawing.Point(6, 3);
            this.groupBox26.Name = "groupBox26";
            this.groupBox26.Size = new System.Drawing.Size(144, 45);
            this.groupBox26.TabIndex = 2;
            this.groupBox26.TabStop = false;
            this.groupBox26.Text = "Site NO";
            // 
            // tabPage13 - Test - groupBox26 - Site4t_rbtn
            // 
            this.Site4t_rbtn.AutoSize = true;
            this.Site4t_rbtn.Enabled = false;
            this.Site4t_rbtn.Location = new System.Drawing.Point(111, 21);
            this.Site4t_rbtn.Name = "Site4t_rbtn";
            this.Site4t_rbtn.Size = new System.Drawing.Size(14, 13);
            this.Site4t_rbtn.TabIndex = 3;
            this.Site4t_rbtn.TabStop = true;
            this.Site4t_rbtn.UseVisualStyleBackColor = true;
            this.Site4t_rbtn.Click += new System.EventHandler(this.Sitet_rbtn_Click);
            // 
            // tabPage13 - Test - groupBox26 - Site3t_rbtn
            // 
            this.Site3t_rbtn.AutoSize = true;
            this.Site3t_rbtn.Enabled = false;
            this.Site3t_rbtn.Location = new System.Drawing.Point(76, 21);
            this.Site3t_rbtn.Name = "Site3t_rbtn";
            this.Site3t_rbtn.Size = new System.Drawing.Size(14, 13);
            this.Site3t_rbtn.TabIndex = 2;
            this.Site3t_rbtn.TabStop = true;
            this.Site3t_rbtn.UseVisualStyleBackColor = true;
            this.Site3t_rbtn.Click += new System.EventHandler(this.Sitet_rbtn_Click);
            // 
            // tabPage13 - Test - groupBox26 - Site2t_rbtn
            // 
            this.Site2t_rbtn.AutoSize = true;
            this.Site2t_rbtn.Enabled = false;
            this.Site2t_rbtn.Location = new System.Drawing.Point(40, 21);
            this.Site2t_rbtn.Name = "Site2t_rbtn";
            this.Site2t_rbtn.Size = new System.Drawing.Size(14, 13);
            this.Site2t_rbtn.TabIndex = 1;
            this.Site2t_rbtn.TabStop = true;
            this.Site2t_rbtn.UseVisualStyleBackColor = true;
            this.Site2t_rbtn.Click += new System.EventHandler(this.Sitet_rbtn_Click);
            // 
            // tabPage13 - Test - groupBox26 - Site1t_rbtn
            // 
            this.Site1t_rbtn.AutoSize = true;
            this.Site1t_rbtn.Enabled = false;
            this.Site1t_rbtn.Location = new System.Drawing.Point(6, 21);
            this.Site1t_rbtn.Name = "Site1t_rbtn";
            this.Site1t_rbtn.Size = new System.Drawing.Size(14, 13);
            this.Site1t_rbtn.TabIndex = 0;
            this.Site1t_rbtn.TabStop = true;
            this.Site1t_rbtn.UseVisualStyleBackColor = true;
            this.Site1t_rbtn.Click += new System.EventHandler(this.Sitet_rbtn_Click);
            // 
            // tabPage13 - Test - groupBox25
            // 
            this.groupBox25.Controls.Add(this.VCP_Loop_btn);
            this.groupBox25.Enabled = false;
            this.groupBox25.Location = new System.Drawing.Point(96, 527);
            this.groupBox25.Name = "groupBox25";
            this.groupBox25.Size = new System.Drawing.Size(90, 41);
            this.groupBox25.TabIndex = 0;
            this.groupBox25.TabStop = false;
            this.groupBox25.Text = "VCP Test";
            this.groupBox25.Visible = false;
            // 
            // tabPage13 - Test - groupBox25 - VCP_Loop_btn
            // 
            this.VCP_Loop_btn.Location = new System.Drawing.Point(6, 12);
            this.VCP_Loop_btn.Name = "VCP_Loop_btn";
            this.VCP_Loop_btn.Size = new System.Drawing.Size(76, 23);
            this.VCP_Loop_btn.TabIndex = 3;
            this.VCP_Loop_btn.Text = "VCP Loop ";
            this.VCP_Loop_btn.UseVisualStyleBackColor = true;
            this.VCP_Loop_btn.Click += new System.EventHandler(this.VCP_Loop_btn_Click);
            // 
            // tabPage12 - LCU
            // 
            this.tabPage12.Controls.Add(this.groupBox33);
            this.tabPage12.Controls.Add(this.groupBox30);
            this.tabPage12.Controls.Add(this.groupBox29);
            this.tabPage12.Controls.Add(this.show_lcu_rtb);
            this.tabPage12.Controls.Add(this.groupBox24);
            this.tabPage12.Location = new System.Drawing.Point(4, 22);
            this.tabPage12.Name = "tabPage12";
            this.tabPage12.Size = new System.Drawing.Size(665, 534);
            this.tabPage12.TabIndex = 3;
            this.tabPage12.Text = "LCU";
            this.tabPage12.UseVisualStyleBackColor = true;
            // 
            // tabPage12 - LCU - groupBox33
            // 
            this.groupBox33.Controls.Add(this.groupBox44);
            this.groupBox33.Controls.Add(this.Sync_Serial_btn);
        }
    }
}
