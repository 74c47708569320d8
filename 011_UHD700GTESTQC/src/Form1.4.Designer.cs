namespace UHD_700G_TEST_QC
{
    partial class Form1
    {
        private void InitializeComponentPart6()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            //
            // flowLayoutPanel8
            //
            flowLayoutPanel8.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            flowLayoutPanel8.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            flowLayoutPanel8.Location = new System.Drawing.Point(503, 86);
            flowLayoutPanel8.Name = "flowLayoutPanel8";
            flowLayoutPanel8.Size = new System.Drawing.Size(145, 160);
            flowLayoutPanel8.TabIndex = 307;
            flowLayoutPanel8.WrapContents = false;
            //
            // flowLayoutPanel7
            //
            flowLayoutPanel7.AutoScroll = true;
            flowLayoutPanel7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            flowLayoutPanel7.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            flowLayoutPanel7.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            flowLayoutPanel7.Location = new System.Drawing.Point(343, 86);
            flowLayoutPanel7.Name = "flowLayoutPanel7";
            flowLayoutPanel7.Size = new System.Drawing.Size(145, 160);
            flowLayoutPanel7.TabIndex = 306;
            flowLayoutPanel7.WrapContents = false;
            //
            // flowLayoutPanel6
            //
            flowLayoutPanel6.AutoScroll = true;
            flowLayoutPanel6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            flowLayoutPanel6.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            flowLayoutPanel6.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            flowLayoutPanel6.Location = new System.Drawing.Point(183, 86);
            flowLayoutPanel6.Name = "flowLayoutPanel6";
            flowLayoutPanel6.Size = new System.Drawing.Size(145, 160);
            flowLayoutPanel6.TabIndex = 305;
            flowLayoutPanel6.WrapContents = false;
            //
            // flowLayoutPanel5
            //
            flowLayoutPanel5.AutoScroll = true;
            flowLayoutPanel5.BackColor = System.Drawing.Color.Transparent;
            flowLayoutPanel5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            flowLayoutPanel5.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            flowLayoutPanel5.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            flowLayoutPanel5.Location = new System.Drawing.Point(23, 86);
            flowLayoutPanel5.Name = "flowLayoutPanel5";
            flowLayoutPanel5.Size = new System.Drawing.Size(145, 160);
            flowLayoutPanel5.TabIndex = 304;
            flowLayoutPanel5.WrapContents = false;
            //
            // flowLayoutPanel4
            //
            flowLayoutPanel4.AutoScroll = true;
            flowLayoutPanel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            flowLayoutPanel4.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            flowLayoutPanel4.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            flowLayoutPanel4.Location = new System.Drawing.Point(503, 277);
            flowLayoutPanel4.Name = "flowLayoutPanel4";
            flowLayoutPanel4.Size = new System.Drawing.Size(145, 160);
            flowLayoutPanel4.TabIndex = 303;
            flowLayoutPanel4.WrapContents = false;
            //
            // flowLayoutPanel3
            //
            flowLayoutPanel3.AutoScroll = true;
            flowLayoutPanel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            flowLayoutPanel3.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            flowLayoutPanel3.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            flowLayoutPanel3.Location = new System.Drawing.Point(343, 277);
            flowLayoutPanel3.Name = "flowLayoutPanel3";
            flowLayoutPanel3.Size = new System.Drawing.Size(145, 160);
            flowLayoutPanel3.TabIndex = 302;
            flowLayoutPanel3.WrapContents = false;
            //
            // flowLayoutPanel2
            //
            flowLayoutPanel2.AutoScroll = true;
            flowLayoutPanel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            flowLayoutPanel2.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            flowLayoutPanel2.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            flowLayoutPanel2.Location = new System.Drawing.Point(183, 277);
            flowLayoutPanel2.Name = "flowLayoutPanel2";
            flowLayoutPanel2.Size = new System.Drawing.Size(145, 160);
            flowLayoutPanel2.TabIndex = 301;
            flowLayoutPanel2.WrapContents = false;
            //
            // flowLayoutPanel1
            //
            flowLayoutPanel1.AutoScroll = true;
            flowLayoutPanel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            flowLayoutPanel1.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            flowLayoutPanel1.Location = new System.Drawing.Point(23, 277);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            flowLayoutPanel1.Size = new System.Drawing.Size(145, 160);
            flowLayoutPanel1.TabIndex = 300;
            flowLayoutPanel1.WrapContents = false;
            //
            // btn_START
            //
            btn_START.Enabled = false;
            btn_START.Font = new System.Drawing.Font("微軟正黑體", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            btn_START.Location = new System.Drawing.Point(23, 452);
            btn_START.Name = "btn_START";
            btn_START.Size = new System.Drawing.Size(625, 70);
            btn_START.TabIndex = 287;
            btn_START.Text = "START";
            btn_START.UseVisualStyleBackColor = true;
            btn_START.Click += new System.EventHandler(this.btn_START_Click);
            //
            // labelUHD4
            //
            labelUHD4.AutoSize = true;
            labelUHD4.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            labelUHD4.Location = new System.Drawing.Point(503, 258);
            labelUHD4.Name = "labelUHD4";
            labelUHD4.Size = new System.Drawing.Size(48, 16);
            labelUHD4.TabIndex = 282;
            labelUHD4.Text = "UHD4";
            //
            // labelUHD3
            //
            labelUHD3.AutoSize = true;
            labelUHD3.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            labelUHD3.Location = new System.Drawing.Point(343, 258);
            labelUHD3.Name = "labelUHD3";
            labelUHD3.Size = new System.Drawing.Size(48, 16);
            labelUHD3.TabIndex = 281;
            labelUHD3.Text = "UHD3";
            //
            // labelUHD2
            //
            labelUHD2.AutoSize = true;
            labelUHD2.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            labelUHD2.Location = new System.Drawing.Point(183, 258);
            labelUHD2.Name = "labelUHD2";
            labelUHD2.Size = new System.Drawing.Size(48, 16);
            labelUHD2.TabIndex = 280;
            labelUHD2.Text = "UHD2";
            //
            // labelUHD1
            //
            labelUHD1.AutoSize = true;
            labelUHD1.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            labelUHD1.Location = new System.Drawing.Point(23, 258);
            labelUHD1.Name = "labelUHD1";
            labelUHD1.Size = new System.Drawing.Size(48, 16);
            labelUHD1.TabIndex = 279;
            labelUHD1.Text = "UHD1";
            //
            // labelUHD8
            //
            labelUHD8.AutoSize = true;
            labelUHD8.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            labelUHD8.Location = new System.Drawing.Point(503, 67);
            labelUHD8.Name = "labelUHD8";
            labelUHD8.Size = new System.Drawing.Size(48, 16);
            labelUHD8.TabIndex = 278;
            labelUHD8.Text = "UHD8";
            //
            // labelUHD7
            //
            labelUHD7.AutoSize = true;
            labelUHD7.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            labelUHD7.Location = new System.Drawing.Point(343, 67);
            labelUHD7.Name = "labelUHD7";
            labelUHD7.Size = new System.Drawing.Size(48, 16);
            labelUHD7.TabIndex = 277;
            labelUHD7.Text = "UHD7";
            //
            // labelUHD6
            //
            labelUHD6.AutoSize = true;
            labelUHD6.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            labelUHD6.Location = new System.Drawing.Point(183, 67);
            labelUHD6.Name = "labelUHD6";
            labelUHD6.Size = new System.Drawing.Size(48, 16);
            labelUHD6.TabIndex = 276;
            labelUHD6.Text = "UHD6";
            //
            // labelUHD5
            //
            labelUHD5.AutoSize = true;
            labelUHD5.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            labelUHD5.Location = new System.Drawing.Point(23, 67);
            labelUHD5.Name = "labelUHD5";
            labelUHD5.Size = new System.Drawing.Size(48, 16);
            labelUHD5.TabIndex = 275;
            labelUHD5.Text = "UHD5";
            //
            // groupBox_SiteNo
            //
            groupBox_SiteNo.Controls.Add(this.SiteNo_radioButton7);
            groupBox_SiteNo.Controls.Add(this.SiteNo_radioButton3);
            groupBox_SiteNo.Controls.Add(this.SiteNo_radioButton6);
            groupBox_SiteNo.Controls.Add(this.SiteNo_radioButton0);
            groupBox_SiteNo.Controls.Add(this.SiteNo_radioButton5);
            groupBox_SiteNo.Controls.Add(this.SiteNo_radioButton1);
            groupBox_SiteNo.Controls.Add(this.SiteNo_radioButton4);
            groupBox_SiteNo.Controls.Add(this.SiteNo_radioButton2);
            groupBox_SiteNo.Enabled = false;
            groupBox_SiteNo.Font = new System.Drawing.Font("微軟正黑體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            groupBox_SiteNo.Location = new System.Drawing.Point(23, 9);
            groupBox_SiteNo.Name = "groupBox_SiteNo";
            groupBox_SiteNo.Size = new System.Drawing.Size(625, 48);
            groupBox_SiteNo.TabIndex = 296;
            groupBox_SiteNo.TabStop = false;
            groupBox_SiteNo.Text = "Site No.";
            //
            // SiteNo_radioButton7
            //
            SiteNo_radioButton7.AutoSize = true;
            SiteNo_radioButton7.Enabled = false;
            SiteNo_radioButton7.Location = new System.Drawing.Point(578, 18);
            SiteNo_radioButton7.Name = "SiteNo_radioButton7";
            SiteNo_radioButton7.Size = new System.Drawing.Size(33, 20);
            SiteNo_radioButton7.TabIndex = 295;
            SiteNo_radioButton7.TabStop = true;
            SiteNo_radioButton7.Text = "7";
            SiteNo_radioButton7.UseVisualStyleBackColor = true;
            SiteNo_radioButton7.Visible = false;
            SiteNo_radioButton7.CheckedChanged += new System.EventHandler(this.SiteNo_radioButton7_CheckedChanged);
            //
            // SiteNo_radioButton3
            //
            SiteNo_radioButton3.AutoSize = true;
            SiteNo_radioButton3.Enabled = false;
            SiteNo_radioButton3.Location = new System.Drawing.Point(258, 18);
            SiteNo_radioButton3.Name = "SiteNo_radioButton3";
            SiteNo_radioButton3.Size = new System.Drawing.Size(33, 20);
            SiteNo_radioButton3.TabIndex = 291;
            SiteNo_radioButton3.TabStop = true;
            SiteNo_radioButton3.Text = "3";
            SiteNo_radioButton3.UseVisualStyleBackColor = true;
            SiteNo_radioButton3.Visible = false;
            SiteNo_radioButton3.CheckedChanged += new System.EventHandler(this.SiteNo_radioButton3_CheckedChanged);
            //
            // SiteNo_radioButton6
            //
            SiteNo_radioButton6.AutoSize = true;
            SiteNo_radioButton6.Enabled = false;
            SiteNo_radioButton6.Location = new System.Drawing.Point(498, 18);
            SiteNo_radioButton6.Name = "SiteNo_radioButton6";
            SiteNo_radioButton6.Size = new System.Drawing.Size(33, 20);
            SiteNo_radioButton6.TabIndex = 294;
            SiteNo_radioButton6.TabStop = true;
            SiteNo_radioButton6.Text = "6";
            SiteNo_radioButton6.UseVisualStyleBackColor = true;
            SiteNo_radioButton6.Visible = false;
            SiteNo_radioButton6.CheckedChanged += new System.EventHandler(this.SiteNo_radioButton6_CheckedChanged);
            //
            // SiteNo_radioButton0
            //
            SiteNo_radioButton0.AutoSize = true;
            SiteNo_radioButton0.Enabled = false;
            SiteNo_radioButton0.Location = new System.Drawing.Point(18, 18);
            SiteNo_radioButton0.Name = "SiteNo_radioButton0";
            SiteNo_radioButton0.Size = new System.Drawing.Size(33, 20);
            SiteNo_radioButton0.TabIndex = 288;
            SiteNo_radioButton0.TabStop = true;
            SiteNo_radioButton0.Text = "0";
            SiteNo_radioButton0.UseVisualStyleBackColor = true;
            SiteNo_radioButton0.Visible = false;
            SiteNo_radioButton0.CheckedChanged += new System.EventHandler(this.SiteNo_radioButton0_CheckedChanged);
            //
            // SiteNo_radioButton5
            //
            SiteNo_radioButton5.AutoSize = true;
            SiteNo_radioButton5.Enabled = false;
            SiteNo_radioButton5.Location = new System.Drawing.Point(418, 18);
            SiteNo_radioButton5.Name = "SiteNo_radioButton5";
            SiteNo_radioButton5.Size = new System.Drawing.Size(33, 20);
            SiteNo_radioButton5.TabIndex = 293;
            SiteNo_radioButton5.TabStop = true;
            SiteNo_radioButton5.Text = "5";
            SiteNo_radioButton5.UseVisualStyleBackColor = true;
            SiteNo_radioButton5.Visible = false;
            SiteNo_radioButton5.CheckedChanged += new System.EventHandler(this.SiteNo_radioButton5_CheckedChanged);
            //
            // SiteNo_radioButton1
            //
            SiteNo_radioButton1.AutoSize = true;
            SiteNo_radioButton1.Enabled = false;
            SiteNo_radioButton1.Location = new System.Drawing.Point(98, 18);
            SiteNo_radioButton1.Name = "SiteNo_radioButton1";
            SiteNo_radioButton1.Size = new System.Drawing.Size(33, 20);
            SiteNo_radioButton1.TabIndex = 289;
            SiteNo_radioButton1.TabStop = true;
            SiteNo_radioButton1.Text = "1";
            SiteNo_radioButton1.UseVisualStyleBackColor = true;
            SiteNo_radioButton1.Visible = false;
            SiteNo_radioButton1.CheckedChanged += new System.EventHandler(this.SiteNo_radioButton1_CheckedChanged);
            //
            // SiteNo_radioButton4
            //
            SiteNo_radioButton4.AutoSize = true;
            SiteNo_radioButton4.Enabled = false;
            SiteNo_radioButton4.Location = new System.Drawing.Point(338, 18);
            SiteNo_radioButton4.Name = "SiteNo_radioButton4";
            SiteNo_radioButton4.Size = new System.Drawing.Size(33, 20);
            SiteNo_radioButton4.TabIndex = 292;
            SiteNo_radioButton4.TabStop = true;
            SiteNo_radioButton4.Text = "4";
            SiteNo_radioButton4.UseVisualStyleBackColor = true;
            SiteNo_radioButton4.Visible = false;
            SiteNo_radioButton4.CheckedChanged += new System.EventHandler(this.SiteNo_radioButton4_CheckedChanged);
            //
            // SiteNo_radioButton2
            //
            SiteNo_radioButton2.AutoSize = true;
            SiteNo_radioButton2.Enabled = false;
            SiteNo_radioButton2.Location = new System.Drawing.Point(178, 18);
            SiteNo_radioButton2.Name = "SiteNo_radioButton2";
            SiteNo_radioButton2.Size = new System.Drawing.Size(33, 20);
            SiteNo_radioButton2.TabIndex = 290;
            SiteNo_radioButton2.TabStop = true;
            SiteNo_radioButton2.Text = "2";
            SiteNo_radioButton2.UseVisualStyleBackColor = true;
            SiteNo_radioButton2.Visible = false;
            SiteNo_radioButton2.CheckedChanged += new System.EventHandler(this.SiteNo_radioButton2_CheckedChanged);
            //
            // tabPage15
            //
            tabPage15.Controls.Add(this.flowLayoutPanel88);
            tabPage15.Controls.Add(this.flowLayoutPanel77);
            tabPage15.Controls.Add(this.flowLayoutPanel66);
            tabPage15.Controls.Add(this.flowLayoutPanel55);
            tabPage15.Controls.Add(this.flowLayoutPanel44);
            tabPage15.Controls.Add(this.flowLayoutPanel33);
            tabPage15.Controls.Add(this.flowLayoutPanel22);
            tabPage15.Controls.Add(this.flowLayoutPanel11);
            tabPage15.Controls.Add(this.label88);
            tabPage15.Controls.Add(this.label89);
            tabPage15.Controls.Add(this.label90);
            tabPage15.Controls.Add(this.label91);
            tabPage15.Controls.Add(this.label92);
            tabPage15.Controls.Add(this.label93);
            tabPage15.Controls.Add(this.label94);
            tabPage15.Controls.Add(this.label95);
            tabPage15.Controls.Add(this.groupBox2_SiteNo);
            tabPage15.Controls.Add(this.groupBox_VPP);
            tabPage15.Controls.Add(this.groupBox_VHH);
            tabPage15.Controls.Add(this.groupBox_VCC);
            tabPage15.Location = new System.Drawing.Point(4, 22);
            tabPage15.Name = "tabPage15";
            tabPage15.Size = new System.Drawing.Size(665, 534);
            tabPage15.TabIndex = 7;
            tabPage15.Text = "Manual";
            this.tabPage15.UseVisualStyleBackColor = true;
            //
            // flowLayoutPanel88
            //
            flowLayoutPanel88.AutoScroll = true;
            flowLayoutPanel88.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            flowLayoutPanel88.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            flowLayoutPanel88.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            flowLayoutPanel88.Location = new System.Drawing.Point(503, 86);
            flowLayoutPanel88.Name = "flowLayoutPanel88";
            flowLayoutPanel88.Size = new System.Drawing.Size(145, 160);
            flowLayoutPanel88.TabIndex = 323;
            flowLayoutPanel88.WrapContents = false;
            //
            // flowLayoutPanel77
            //
            flowLayoutPanel77.AutoScroll = true;
            flowLayoutPanel77.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            flowLayoutPanel77.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            flowLayoutPanel77.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            flowLayoutPanel77.Location = new System.Drawing.Point(343, 86);
            flowLayoutPanel77.Name = "flowLayoutPanel77";
            flowLayoutPanel77.Size = new System.Drawing.Size(145, 160);
            flowLayoutPanel77.TabIndex = 322;
            flowLayoutPanel77.WrapContents = false;
            //
            // flowLayoutPanel66
            //
            flowLayoutPanel66.AutoScroll = true;
            flowLayoutPanel66.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            flowLayoutPanel66.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            flowLayoutPanel66.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            flowLayoutPanel66.Location = new System.Drawing.Point(183, 86);
            flowLayoutPanel66.Name = "flowLayoutPanel66";
            flowLayoutPanel66.Size = new System.Drawing.Size(145, 160);
            flowLayoutPanel66.TabIndex = 321;
            flowLayoutPanel66.WrapContents = false;
            //
            // flowLayoutPanel55
            //
            flowLayoutPanel55.AutoScroll = true;
            flowLayoutPanel55.BackColor = System.Drawing.Color.Transparent;
            flowLayoutPanel55.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            flowLayoutPanel55.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            flowLayoutPanel55.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            flowLayoutPanel55.Location = new System.Drawing.Point(23, 86);
            flowLayoutPanel55.Name = "flowLayoutPanel55";
            flowLayoutPanel55.Size = new System.Drawing.Size(145, 160);
            flowLayoutPanel55.TabIndex = TMP175_20C;
            flowLayoutPanel55.WrapContents = false;
            //
            // flowLayoutPanel44
            //
            flowLayoutPanel44.AutoScroll = true;
            flowLayoutPanel44.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            flowLayoutPanel44.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            flowLayoutPanel44.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            flowLayoutPanel44.Location = new System.Drawing.Point(503, 277);
            flowLayoutPanel44.Name = "flowLayoutPanel44";
            flowLayoutPanel44.Size = new System.Drawing.Size(145, 160);
            flowLayoutPanel44.TabIndex = 319;
            flowLayoutPanel44.WrapContents = false;
            //
            // flowLayoutPanel33
            //
            flowLayoutPanel33.AutoScroll = true;
            flowLayoutPanel33.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            flowLayoutPanel33.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            flowLayoutPanel33.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            flowLayoutPanel33.Location = new System.Drawing.Point(343, 277);
            flowLayoutPanel33.Name = "flowLayoutPanel33";
            flowLayoutPanel33.Size = new System.Drawing.Size(145, 160);
            flowLayoutPanel33.TabIndex = 318;
            flowLayoutPanel33.WrapContents = false;
            //
            // flowLayoutPanel22
            //
            flowLayoutPanel22.AutoScroll = true;
            flowLayoutPanel22.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            flowLayoutPanel22.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            flowLayoutPanel22.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            flowLayoutPanel22.Location = new System.Drawing.Point(183, 277);
            flowLayoutPanel22.Name = "flowLayoutPanel22";
            flowLayoutPanel22.Size = new System.Drawing.Size(145, 160);
            flowLayoutPanel22.TabIndex = 317;
            flowLayoutPanel22.WrapContents = false;
            //
            // flowLayoutPanel11
            //
            flowLayoutPanel11.AutoScroll = true;
            flowLayoutPanel11.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            flowLayoutPanel11.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            flowLayoutPanel11.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            flowLayoutPanel11.Location = new System.Drawing.Point(23, 277);
            flowLayoutPanel11.Name = "flowLayoutPanel11";
            flowLayoutPanel11.Size = new System.Drawing.Size(145, 160);
            flowLayoutPanel11.TabIndex = 316;
            flowLayoutPanel11.WrapContents = false;
            //
            // label88
            //
            label88.AutoSize = true;
            label88.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label88.Location = new System.Drawing.Point(503, 258);
            label88.Name = "label88";
            label88.Size = new System.Drawing.Size(48, 16);
            label88.TabIndex = 315;
            label88.Text = "UHD4";
            //
            // label89
            //
            label89.AutoSize = true;
            label89.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label89.Location = new System.Drawing.Point(343, 258);
            label89.Name = "label89";
            label89.Size = new System.Drawing.Size(48, 16);
            label89.TabIndex = 314;
            label89.Text = "UHD3";
            //
            // label90
            //
            label90.AutoSize = true;
            label90.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label90.Location = new System.Drawing.Point(183, 258);
            label90.Name = "label90";
            label90.Size = new System.Drawing.Size(48, 16);
            label90.TabIndex = 313;
            label90.Text = "UHD2";
            //
            // label91
            //
            label91.AutoSize = true;
            label91.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label91.Location = new System.Drawing.Point(23, 258);
            label91.Name = "label91";
            label91.Size = new System.Drawing.Size(48, 16);
            label91.TabIndex = 312;
            label91.Text = "UHD1";
            //
            // label92
            //
            label92.AutoSize = true;
            label92.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label92.Location = new System.Drawing.Point(503, 67);
            label92.Name = "label92";
            label92.Size = new System.Drawing.Size(48, 16);
            label92.TabIndex = 311;
            label92.Text = "UHD8";
            //
            // label93
            //
            label93.AutoSize = true;
            label93.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label93.Location = new System.Drawing.Point(343, 67);
            label93.Name = "label93";
            label93.Size = new System.Drawing.Size(48, 16);
            label93.TabIndex = 310;
            label93.Text = "UHD7";
            //
            // label94
            //
            label94.AutoSize = true;
            label94.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label94.Location = new System.Drawing.Point(183, 67);
            label94.Name = "label94";
            label94.Size = new System.Drawing.Size(48, 16);
            label94.TabIndex = 309;
            label94.Text = "UHD6";
            //
            // label95
            //
            label95.AutoSize = true;
            label95.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label95.Location = new System.Drawing.Point(23, 67);
            label95.Name = "label95";
            label95.Size = new System.Drawing.Size(48, 16);
            label95.TabIndex = 308;
            label95.Text = "UHD5";
            //
            // groupBox2_SiteNo
            //
            groupBox2_SiteNo.Controls.Add(this.SiteNo_radioButton77);
            groupBox2_SiteNo.Controls.Add(this.SiteNo_radioButton33);
            groupBox2_SiteNo.Controls.Add(this.SiteNo_radioButton66);
            groupBox2_SiteNo.Controls.Add(this.SiteNo_radioButton00);
            groupBox2_SiteNo.Controls.Add(this.SiteNo_radioButton55);
            groupBox2_SiteNo.Controls.Add(this.SiteNo_radioButton11);
            groupBox2_SiteNo.Controls.Add(this.SiteNo_radioButton44);
            groupBox2_SiteNo.Controls.Add(this.SiteNo_radioButton22);
            groupBox2_SiteNo.Enabled = false;
            groupBox2_SiteNo.Font = new System.Drawing.Font("微軟正黑體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            groupBox2_SiteNo.Location = new System.Drawing.Point(23, 9);
            groupBox2_SiteNo.Name = "groupBox2_SiteNo";
            groupBox2_SiteNo.Size = new System.Drawing.Size(625, 48);
            groupBox2_SiteNo.TabIndex = 303;
            groupBox2_SiteNo.TabStop = false;
            groupBox2_SiteNo.Text = "Site No.";
            //
            // SiteNo_radioButton77
            //
            SiteNo_radioButton77.AutoSize = true;
            SiteNo_radioButton77.Enabled = false;
            SiteNo_radioButton77.Location = new System.Drawing.Point(578, 18);
            SiteNo_radioButton77.Name = "SiteNo_radioButton77";
            SiteNo_radioButton77.Size = new System.Drawing.Size(33, 20);
            SiteNo_radioButton77.TabIndex = 295;
            SiteNo_radioButton77.TabStop = true;
            SiteNo_radioButton77.Text = "7";
            SiteNo_radioButton77.UseVisualStyleBackColor = true;
            SiteNo_radioButton77.Visible = false;
            SiteNo_radioButton77.CheckedChanged += new System.EventHandler(this.SiteNo_radioButton77_CheckedChanged);
            //
            // SiteNo_radioButton33
            //
            SiteNo_radioButton33.AutoSize = true;
            SiteNo_radioButton33.Enabled = false;
            SiteNo_radioButton33.Location = new System.Drawing.Point(258, 18);
            SiteNo_radioButton33.Name = "SiteNo_radioButton33";
            SiteNo_radioButton33.Size = new System.Drawing.Size(33, 20);
            SiteNo_radioButton33.TabIndex = 291;
            SiteNo_radioButton33.TabStop = true;
            SiteNo_radioButton33.Text = "3";
            SiteNo_radioButton33.UseVisualStyleBackColor = true;
            SiteNo_radioButton33.Visible = false;
            SiteNo_radioButton33.CheckedChanged += new System.EventHandler(this.SiteNo_radioButton33_CheckedChanged);
            //
            // SiteNo_radioButton66
            //
            SiteNo_radioButton66.AutoSize = true;
            SiteNo_radioButton66.Enabled = false;
            SiteNo_radioButton66.Location = new System.Drawing.Point(498, 18);
            SiteNo_radioButton66.Name = "SiteNo_radioButton66";
            SiteNo_radioButton66.Size = new System.Drawing.Size(33, 20);
            SiteNo_radioButton66.TabIndex = 294;
            SiteNo_radioButton66.TabStop = true;
            SiteNo_radioButton66.Text = "6";
            SiteNo_radioButton66.UseVisualStyleBackColor = true;
            SiteNo_radioButton66.Visible = false;
            SiteNo_radioButton66.CheckedChanged += new System.EventHandler(this.SiteNo_radioButton66_CheckedChanged);
            //
            // SiteNo_radioButton00
            //
            SiteNo_radioButton00.AutoSize = true;
            SiteNo_radioButton00.Enabled = false;
            SiteNo_radioButton00.Location = new System.Drawing.Point(18, 18);
            SiteNo_radioButton00.Name = "SiteNo_radioButton00";
            SiteNo_radioButton00.Size = new System.Drawing.Size(33, 20);
            SiteNo_radioButton00.TabIndex = 288;
            SiteNo_radioButton00.TabStop = true;
            SiteNo_radioButton00.Text = "0";
            SiteNo_radioButton00.UseVisualStyleBackColor = true;
            SiteNo_radioButton00.Visible = false;
            SiteNo_radioButton00.CheckedChanged += new System.EventHandler(this.SiteNo_radioButton00_CheckedChanged);
            //
            // SiteNo_radioButton55
            //
            SiteNo_radioButton55.AutoSize = true;
            SiteNo_radioButton55.Enabled = false;
            SiteNo_radioButton55.Location = new System.Drawing.Point(418, 18);
            SiteNo_radioButton55.Name = "SiteNo_radioButton55";
            SiteNo_radioButton55.Size = new System.Drawing.Size(33, 20);
            SiteNo_radioButton55.TabIndex = 293;
            SiteNo_radioButton55.TabStop = true;
            SiteNo_radioButton55.Text = "5";
            SiteNo_radioButton55.UseVisualStyleBackColor = true;
            SiteNo_radioButton55.Visible = false;
            SiteNo_radioButton55.CheckedChanged += new System.EventHandler(this.SiteNo_radioButton55_CheckedChanged);
            //
            // SiteNo_radioButton11
            //
            SiteNo_radioButton11.AutoSize = true;
            SiteNo_radioButton11.Enabled = false;
            SiteNo_radioButton11.Location = new System.Drawing.Point(98, 18);
            SiteNo_radioButton11.Name = "SiteNo_radioButton11";
            SiteNo_radioButton11.Size = new System.Drawing.Size(33, 20);
            SiteNo_radioButton11.TabIndex = 289;
            SiteNo_radioButton11.TabStop = true;
            SiteNo_radioButton11.Text = "1";
            SiteNo_radioButton11.UseVisualStyleBackColor = true;
            SiteNo_radioButton11.Visible = false;
            SiteNo_radioButton11.CheckedChanged += new System.EventHandler(this.SiteNo_radioButton11_CheckedChanged);
            //
            // SiteNo_radioButton44
            //
            SiteNo_radioButton44.AutoSize = true;
            SiteNo_radioButton44.Enabled = false;
            SiteNo_radioButton44.Location = new System.Drawing.Point(338, 18);
            SiteNo_radioButton44.Name = "SiteNo_radioButton44";
            SiteNo_radioButton44.Size = new System.Drawing.Size(33, 20);
            SiteNo_radioButton44.TabIndex = 292;
            SiteNo_radioButton44.TabStop = true;
            SiteNo_radioButton44.Text = "4";
            SiteNo_radioButton44.UseVisualStyleBackColor = true;
            SiteNo_radioButton44.Visible = false;
            SiteNo_radioButton44.CheckedChanged += new System.EventHandler(this.SiteNo_radioButton44_CheckedChanged);
            //
            // SiteNo_radioButton22
            //
            SiteNo_radioButton22.AutoSize = true;
            SiteNo_radioButton22.Enabled = false;
            SiteNo_radioButton22.Location = new System.Drawing.Point(178, 18);
            SiteNo_radioButton22.Name = "SiteNo_radioButton22";
            SiteNo_radioButton22.Size = new System.Drawing.Size(33, 20);
            SiteNo_radioButton22.TabIndex = 290;
            SiteNo_radioButton22.TabStop = true;
            SiteNo_radioButton22.Text = "2";
            SiteNo_radioButton22.UseVisualStyleBackColor = true;
            SiteNo_radioButton22.Visible = false;
            SiteNo_radioButton22.CheckedChanged += new System.EventHandler(this.SiteNo_radioButton22_CheckedChanged);
            //
            // groupBox_VPP
            //
            groupBox_VPP.Controls.Add(this.button_FVPP2);
            groupBox_VPP.Controls.Add(this.button_FVPP1);
            groupBox_VPP.Controls.Add(this.textBox_VPP);
            groupBox_VPP.Enabled = false;
            groupBox_VPP.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            groupBox_VPP.Location = new System.Drawing.Point(498, 445);
            groupBox_VPP.Name = "groupBox_VPP";
            groupBox_VPP.Size = new System.Drawing.Size(150, 75);
            groupBox_VPP.TabIndex = 302;
            groupBox_VPP.TabStop = false;
            groupBox_VPP.Text = "VPP";
            //
            // button_FVPP2
            //
            button_FVPP2.Location = new System.Drawing.Point(74, 43);
            button_FVPP2.Name = "button_FVPP2";
            button_FVPP2.Size = new System.Drawing.Size(70, 23);
            button_FVPP2.TabIndex = 40;
            button_FVPP2.TabStop = false;
            button_FVPP2.Text = "FVPP2";
            button_FVPP2.UseVisualStyleBackColor = true;
            button_FVPP2.Click += new System.EventHandler(this.button_FVPP2_Click);
            //
            // button_FVPP1
            //
            button_FVPP1.Location = new System.Drawing.Point(74, 14);
            button_FVPP1.Name = "button_FVPP1";
            button_FVPP1.Size = new System.Drawing.Size(70, 23);
            button_FVPP1.TabIndex = 39;
            button_FVPP1.TabStop = false;
            button_FVPP1.Text = "FVPP1";
            button_FVPP1.UseVisualStyleBackColor = true;
            button_FVPP1.Click += new System.EventHandler(this.button_FVPP1_Click);
            //
            // textBox_VPP
            //
            textBox_VPP.Location = new System.Drawing.Point(8, 32);
            textBox_VPP.MaxLength = 5;
            textBox_VPP.Name = "textBox_VPP";
            textBox_VPP.Size = new System.Drawing.Size(55, 22);
            textBox_VPP.TabIndex = 38;
            textBox_VPP.TabStop = false;
            textBox_VPP.Text = "0";
            textBox_VPP.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            //
            // groupBox_VHH
            //
            groupBox_VHH.Controls.Add(this.button_FVHH2);
            groupBox_VHH.Controls.Add(this.button_FVHH1);
            groupBox_VHH.Controls.Add(this.button_SVHH2);
            groupBox_VHH.Controls.Add(this.button_SVHH1);
            groupBox_VHH.Controls.Add(this.textBox_VHH);
            groupBox_VHH.Enabled = false;
            groupBox_VHH.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            groupBox_VHH.Location = new System.Drawing.Point(261, 445);
            groupBox_VHH.Name = "groupBox_VHH";
            groupBox_VHH.Size = new System.Drawing.Size(228, 75);
            groupBox_VHH.TabIndex = 301;
            groupBox_VHH.TabStop = false;
            groupBox_VHH.Text = "VHH";
            //
            // button_FVHH2
            //
            button_FVHH2.Location = new System.Drawing.Point(150, 43);
            button_FVHH2.Name = "button_FVHH2";
            button_FVHH2.Size = new System.Drawing.Size(70, 23);
            button_FVHH2.TabIndex = 42;
            button_FVHH2.TabStop = false;
            button_FVHH2.Text = "FVHH2";
            button_FVHH2.UseVisualStyleBackColor = true;
            button_FVHH2.Click += new System.EventHandler(this.button_FVHH2_Click);
            //
            // button_FVHH1
            //
            button_FVHH1.Location = new System.Drawing.Point(150, 14);
            button_FVHH1.Name = "button_FVHH1";
            button_FVHH1.Size = new System.Drawing.Size(70, 23);
            button_FVHH1.TabIndex = 41;
            button_FVHH1.TabStop = false;
            button_FVHH1.Text = "FVHH1";
            button_FVHH1.UseVisualStyleBackColor = true;
            button_FVHH1.Click += new System.EventHandler(this.button_FVHH1_Click);
            //
            // button_SVHH2
            //
            button_SVHH2.Location = new System.Drawing.Point(74, 43);
            button_SVHH2.Name = "button_SVHH2";
            button_SVHH2.Size = new System.Drawing.Size(70, 23);
            button_SVHH2.TabIndex = 40;
            button_SVHH2.TabStop = false;
            button_SVHH2.Text = "SVHH2";
            button_SVHH2.UseVisualStyleBackColor = true;
            button_SVHH2.Click += new System.EventHandler(this.button_SVHH2_Click);
            //
            // button_SVHH1
            //
            button_SVHH1.Location = new System.Drawing.Point(74, 14);
            button_SVHH1.Name = "button_SVHH1";
            button_SVHH1.Size = new System.Drawing.Size(70, 23);
            button_SVHH1.TabIndex = 39;
            button_SVHH1.TabStop = false;
            button_SVHH1.Text = "SVHH1";
            button_SVHH1.UseVisualStyleBackColor = true;
            button_SVHH1.Click += new System.EventHandler(this.button_SVHH1_Click);
            //
            // textBox_VHH
            //
            textBox_VHH.Location = new System.Drawing.Point(8, 32);
            textBox_VHH.MaxLength = 5;
            textBox_VHH.Name = "textBox_VHH";
            textBox_VHH.Size = new System.Drawing.Size(55, 22);
            textBox_VHH.TabIndex = 38;
            textBox_VHH.TabStop = false;
            textBox_VHH.Text = "0";
            textBox_VHH.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            //
            // groupBox_VCC
            //
            groupBox_VCC.Controls.Add(this.button_FVCP1);
            groupBox_VCC.Controls.Add(this.button_SVCP2);
            groupBox_VCC.Controls.Add(this.button_SVCP1);
            groupBox_VCC.Controls.Add(this.textBox_VCC);
            groupBox_VCC.Enabled = false;
            groupBox_VCC.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            groupBox_VCC.Location = new System.Drawing.Point(23, 445);
            groupBox_VCC.Name = "groupBox_VCC";
            groupBox_VCC.Size = new System.Drawing.Size(228, 75);
            groupBox_VCC.TabIndex = 300;
            groupBox_VCC.TabStop = false;
            groupBox_VCC.Text = "VCP";
            //
            // button_FVCP1
            //
            button_FVCP1.Location = new System.Drawing.Point(150, 14);
            button_FVCP1.Name = "button_FVCP1";
            button_FVCP1.Size = new System.Drawing.Size(70, 23);
            button_FVCP1.TabIndex = 41;
            button_FVCP1.TabStop = false;
            button_FVCP1.Text = "FVCP1";
            button_FVCP1.UseVisualStyleBackColor = true;
            button_FVCP1.Click += new System.EventHandler(this.button_FVCP1_Click);
            //
            // button_SVCP2
            //
            button_SVCP2.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            button_SVCP2.Location = new System.Drawing.Point(74, 43);
            button_SVCP2.Name = "button_SVCP2";
            button_SVCP2.Size = new System.Drawing.Size(70, 23);
            button_SVCP2.TabIndex = 40;
            button_SVCP2.TabStop = false;
            button_SVCP2.Text = "SVCP2";
            button_SVCP2.UseVisualStyleBackColor = true;
            button_SVCP2.Click += new System.EventHandler(this.button_SVCP2_Click);
            //
            // button_SVCP1
            //
            button_SVCP1.Location = new System.Drawing.Point(74, 14);
            button_SVCP1.Name = "button_SVCP1";
            button_SVCP1.Size = new System.Drawing.Size(70, 23);
            button_SVCP1.TabIndex = 39;
            button_SVCP1.TabStop = false;
            button_SVCP1.Text = "SVCP1";
            button_SVCP1.UseVisualStyleBackColor = true;
            button_SVCP1.Click += new System.EventHandler(this.button_SVCP1_Click);
            //
            // textBox_VCC
            //
            textBox_VCC.Location = new System.Drawing.Point(8, 32);
            textBox_VCC.MaxLength = 5;
            textBox_VCC.Name = "textBox_VCC";
            textBox_VCC.Size = new System.Drawing.Size(55, 22);
            textBox_VCC.TabIndex = 38;
            textBox_VCC.TabStop = false;
            textBox_VCC.Text = "0";
            textBox_VCC.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            //
            // tabPage14
            //
            tabPage14.Location = new System.Drawing.Point(4, 22);
            tabPage14.Name = "tabPage14";
            tabPage14.Size = new System.Drawing.Size(665, 534);
            tabPage14.TabIndex = 6;
            tabPage14.Text = "Help";
            tabPage14.UseVisualStyleBackColor = true;
            //
            // Timer
            //
            this.Timer.Tick += new System.EventHandler(this.Timer_Tick);
            //
            // Timer_SitNO
            //
            this.Timer_SitNO.Interval = 250;
            this.Timer_SitNO.Tick += new System.EventHandler(this.Timer_SitNO_Tick);
            //
            // statusStrip1
            //
            this.statusStrip1.Location = new System.Drawing.Point(0, 570);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(694, 22);
            this.statusStrip1.TabIndex = 7;
            this.statusStrip1.Text = "statusStrip1";
            //
            // Msg
            //
            this.Msg.Name = "Msg";
            this.Msg.Size = new System.Drawing.Size(339, 17);
            this.Msg.Spring = true;
            this.Msg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // InformationLabel
            //
            this.InformationLabel.Name = "InformationLabel";
            this.InformationLabel.Size = new System.Drawing.Size(339, 17);
            this.InformationLabel.Spring = true;
            this.InformationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // TimeLabel
            //
            this.TimeLabel.Name = "TimeLabel";
            this.TimeLabel.Size = new System.Drawing.Size(65, 17);
            this.TimeLabel.Text = "00 : 00. 00";
            this.TimeLabel.Visible = false;
            //
            // ProgressLabel
            //
            this.ProgressLabel.Name = "ProgressLabel";
            this.ProgressLabel.Size = new System.Drawing.Size(51, 17);
            this.ProgressLabel.Text = " - 100%";
            this.ProgressLabel.Visible = false;
            //
            // toolStripStatusLabel1
            //
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(129, 17);
            this.toolStripStatusLabel1.Text = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Visible = false;
            //
            // Form1
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(694, 592);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "UHD-300G2-TEST QC";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
            this.Shown += new System.EventHandler(this.Form1_Shown);
            this.tabControl1.ResumeLayout(false);
            tabPage1.ResumeLayout(false);
            tabPage1.PerformLayout();
            tabPage2.ResumeLayout(false);
            groupBox20.ResumeLayout(false);
            groupBox20.PerformLayout();
            groupBox19.ResumeLayout(false);
            groupBox19.PerformLayout();
            groupBox18.ResumeLayout(false);
            groupBox18.PerformLayout();
            groupBox3.ResumeLayout(false);
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            tabPage3.ResumeLayout(false);
            groupBox23.ResumeLayout(false);
            groupBox23.PerformLayout();
            groupBox22.ResumeLayout(false);
            groupBox11.ResumeLayout(false);
            groupBox17.ResumeLayout(false);
            groupBox17.PerformLayout();
            groupBox28.ResumeLayout(false);
            groupBox28.PerformLayout();
            groupBox16.ResumeLayout(false);
            groupBox16.PerformLayout();
            groupBox21.ResumeLayout(false);
            groupBox21.PerformLayout();
            groupBox13.ResumeLayout(false);
            groupBox12.ResumeLayout(false);
            groupBox12.PerformLayout();
            tabControl3.ResumeLayout(false);
            tabPage8.ResumeLayout(false);
            tabPage8.PerformLayout();
            tabPage9.ResumeLayout(false);
            tabPage9.PerformLayout();
            tabPage10.ResumeLayout(false);
            tabPage10.PerformLayout();
            tabPage7.ResumeLayout(false);
            tabPage7.PerformLayout();
            groupBox14.ResumeLayout(false);
            groupBox14.PerformLayout();
            groupBox10.ResumeLayout(false);
            groupBox10.PerformLayout();
            groupBox9.ResumeLayout(false);
            groupBox9.PerformLayout();
            groupBox7.ResumeLayout(false);
            groupBox7.PerformLayout();
            groupBox15.ResumeLayout(false);
            groupBox15.PerformLayout();
            groupBox6.ResumeLayout(false);
            groupBox6.PerformLayout();
            groupBox8.ResumeLayout(false);
            groupBox8.PerformLayout();
            groupBox5.ResumeLayout(false);
            groupBox5.PerformLayout();
            tabControl2.ResumeLayout(false);
            tabPage4.ResumeLayout(false);
            tabPage5.ResumeLayout(false);
            tabPage6.ResumeLayout(false);
            tabPage6.PerformLayout();
            groupBox4.ResumeLayout(false);
            groupBox4.PerformLayout();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            tabPage13.ResumeLayout(false);
            tabPage13.PerformLayout();
            groupBox27.ResumeLayout(false);
            groupBox27.PerformLayout();
            groupBox26.ResumeLayout(false);
            groupBox26.PerformLayout();
            groupBox25.ResumeLayout(false);
            tabPage12.ResumeLayout(false);
            groupBox33.ResumeLayout(false);
            groupBox33.PerformLayout();
            groupBox44.ResumeLayout(false);
            groupBox44.PerformLayout();
            groupBox43.ResumeLayout(false);
            groupBox43.PerformLayout();
            groupBox42.ResumeLayout(false);
            groupBox42.PerformLayout();
            groupBox41.ResumeLayout(false);
            groupBox41.PerformLayout();
            groupBox40.ResumeLayout(false);
            groupBox40.PerformLayout();
            groupBox39.ResumeLayout(false);
            groupBox39.PerformLayout();
            groupBox38.ResumeLayout(false);
            groupBox38.PerformLayout();
            groupBox37.ResumeLayout(false);
            groupBox37.PerformLayout();
            groupBox36.ResumeLayout(false);
            groupBox36.PerformLayout();
            groupBox35.ResumeLayout(false);
            groupBox35.PerformLayout();
            groupBox34.ResumeLayout(false);
            groupBox34.PerformLayout();
            groupBox30.ResumeLayout(false);
            groupBox30.PerformLayout();
            groupBox32.ResumeLayout(false);
            groupBox32.PerformLayout();
            groupBox31.ResumeLayout(false);
            groupBox31.PerformLayout();
            groupBox29.ResumeLayout(false);
            groupBox29.PerformLayout();
            groupBox24.ResumeLayout(false);
            tabPage11.ResumeLayout(false);
            tabPage11.PerformLayout();
            groupBox_SiteNo.ResumeLayout(false);
            groupBox_SiteNo.PerformLayout();
            tabPage15.ResumeLayout(false);
            tabPage15.PerformLayout();
            groupBox2_SiteNo.ResumeLayout(false);
            groupBox2_SiteNo.PerformLayout();
            groupBox_VPP.ResumeLayout(false);
            groupBox_VPP.PerformLayout();
            groupBox_VHH.ResumeLayout(false);
            groupBox_VHH.PerformLayout();
            groupBox_VCC.ResumeLayout(false);
            groupBox_VCC.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
