/*
 * Drives a USB test fixture from the form by building 12-byte command packets and sending each one
 * through USB_Transfer, where a nonzero return counts as failure and ends the current operation.
 * Each packet holds a command in byte 0, up to four argument bytes in bytes 1-4, and a code in
 * byte 6 (0xFB to 0xFF, or 0xCA for DMA writes); the other assigned bytes are 0, except
 * buf[REQLEN] in DMA packets. Sync_Serial_btn_Click turns the form's timing and mode fields into
 * six 32-bit values and writes them as 16-bit halves to register addresses 0x00-0x0B.
 * Do_CMD_DMAW_btn_Click prepares the hardware, preloads 8 MiB of counting data over DMA, and
 * starts a command. It then keeps streaming 4 MiB chunks while polling status until the command
 * completes. The remaining helpers each send one or two fixed commands for versions, pin masks and
 * DAC values.
 */
using System;
using System.Windows.Forms;
using System.Timers;
using CyUSB;


namespace UHD_700G_TEST_QC
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// Selects the LCU, then packs the form's settings into six 32-bit values and writes each
        /// as two 16-bit halves to consecutive register addresses, low half first. Every write is
        /// the same Set_register packet: the register address goes in byte 3 and the half in bytes
        /// 1-2. The first nonzero USB_Transfer result reports an error and returns. The remaining
        /// registers are then not written, and the button stays disabled because it is re-enabled
        /// only after the last write.
        /// </summary>
        private void Sync_Serial_btn_Click(object sender, EventArgs e)
        {
            // RetValue is never reassigned, so its value 0 is what USB_Transfer and ShowMsg
            // receive as the device index.
            int RetValue;
            byte[] buf =new byte[12];
            byte[] Readbuf= new byte[12];
            int tmp = 0;
            int test_bit = 0;
            int status = 0;
            int i;
            int wdata = 0;

            RetValue = 0;

            Sync_Serial_btn.Enabled = false;

            Msg.Text = "";
            InformationLabel.Text = "";

            //Set LCU
            buf[0] = Select_LCU; //system cmd
            buf[1] = 0x03; // 0-1-2-3 for L0-NC-RCU-LCU
            buf[2] = 0;
            buf[3] = 0;
            buf[4] = 0;
            // Byte 6 is 0xFF for this system command, while every register write below uses 0xFD.
            buf[6] = 0xFF;
            buf[8] = 0;
            buf[9] = 0;
            buf[REQLEN] = 0;
            buf[REQLEN + 1] = 0;
            buf[5] = 0;
            buf[7] = 0;

            // Only the return code is checked here; the reply placed in Readbuf is not read
            // anywhere in this method.
            tmp = USB_Transfer(RetValue, buf, ref Readbuf);

            if (tmp != 0)
            {
                // Errors go to ShowMsg when page is 0 and to the Msg label otherwise; the same
                // pattern follows every transfer in this file.
                if (page == 0) ShowMsg(RetValue, "SYS CMD Fail - Select LCU", false); else Msg.Text = "SYS CMD Fail - Select LCU";
                return;
            }


            // Layout of the value for registers 0 and 1: bit 0 CI_1, bit 1 DI_1, bits 2-4 the DOF
            // code, bits 5-7 the DIF code, bits 8-12 five single flags, and bits 13-15 the data
            // delay step.
            test_bit = 0x00;
            if (CI_1_rbtn.Checked) { test_bit = test_bit | 1; };
            if (DI_1_rbtn.Checked) { test_bit = test_bit | 2; };

            // DOF codes are 4-7 for the four buttons and 0 when none is checked; shifted by 2 they
            // fill bits 2-4, e.g. DOF_MW gives 6 << 2 = 0x18.
            if (DOF_MN_rbtn.Checked) status = 4;
            else if (DOF_MB_rbtn.Checked) status = 5;
            else if (DOF_MW_rbtn.Checked) status = 6;
            else if (DOF_MD_rbtn.Checked) status = 7;
            else status = 0;
            test_bit = test_bit | (status << 2);

            // DIF codes run 0-3 for the four buttons and 4 when none is checked; 4 << 5 = 0x80
            // sets bit 7.
            if (DIF_LN_rbtn.Checked) status = 0;
            else if (DIF_LB_rbtn.Checked) status = 1;
            else if (DIF_LW_rbtn.Checked) status = 2;
            else if (DIF_LD_rbtn.Checked) status = 3;
            else status = 4;
            test_bit = test_bit | (status << 5);

            if (DOT_r_rbtn.Checked) test_bit = test_bit | 0x100;
            if (DIT_r_rbtn.Checked) test_bit = test_bit | 0x200;

            if (MC_M_rbtn.Checked) test_bit = test_bit | 0x400;
            if (DFM_e_rbtn.Checked) test_bit = test_bit | 0x800;

            if (TI_1_rbtn.Checked) test_bit = test_bit | 0x1000;

            // An empty box is rewritten to 0 so the form shows the value that was sent.
            // Non-numeric text makes Convert.ToInt32 throw, and values above 35 are clamped with
            // the box updated to match.
            if (Data_Delay_tb.Text == "") Data_Delay_tb.Text = "0";
            status = Convert.ToInt32(Data_Delay_tb.Text);
            if (status > 35) { Data_Delay_tb.Text = "35"; status = 35; }
            // Integer division truncates to steps of 5, so 0-35 maps to a 3-bit code 0-7: e.g. 17
            // becomes 3, and 3 << 13 = 0x6000.
            status = status / 5;
            test_bit = test_bit | (status << 13);

            // Register 0 takes the low 16 bits: byte 1 holds bits 0-7 and byte 2 holds bits 8-15.
            buf[0] = Set_register;
            buf[1] = (byte)test_bit;
            buf[2] = (byte)(test_bit >> 8);
            buf[3] = 0;
            buf[4] = 0;
            buf[6] = 0xFD;
            buf[8] = 0;
            buf[9] = 0;
            buf[REQLEN] = 0;
            buf[REQLEN + 1] = 0;
            buf[5] = 0;
            buf[7] = 0;

            tmp = USB_Transfer(RetValue, buf, ref Readbuf);

            if (tmp != 0)
            {
                if (page == 0) ShowMsg(RetValue, "SYS CMD Fail - Set regster", false); else Msg.Text = "SYS CMD Fail - Set regster";
                return;
            }

            // Register 1 takes bits 16-31; with every field above in range the value fits in 16
            // bits, so both bytes are 0 here.
            buf[0] = Set_register;
            buf[1] = (byte)(test_bit >> 16);
            buf[2] = (byte)(test_bit >> 24);
            buf[3] = 0x01;
            buf[4] = 0;
            buf[6] = 0xFD;
            buf[8] = 0;
            buf[9] = 0;
            buf[REQLEN] = 0;
            buf[REQLEN + 1] = 0;
            buf[5] = 0;
            buf[7] = 0;

            tmp = USB_Transfer(RetValue, buf, ref Readbuf);

            if (tmp != 0)
            {
                if (page == 0) ShowMsg(RetValue, "SYS CMD Fail - Set regster", false); else Msg.Text = "SYS CMD Fail - Set regster";
                return;
            }

            // Two pulse widths are clamped to 5-20480 and encoded as width / 5 - 1, giving 0-4095,
            // a 12-bit field each: Pulse1 goes in bits 0-11 and Pulse2 in bits 12-23.
            TextBox[] PulseBox = new TextBox[2];

            PulseBox[0] = Pulse1_tb;
            PulseBox[1] = Pulse2_tb;
            test_bit = 0;
            for (i = 0; i < 2; i++)
            {
                if (PulseBox[i].Text == "") PulseBox[i].Text = "5";
                status = Convert.ToInt32(PulseBox[i].Text);
                if (status > 20480) { PulseBox[i].Text = "20480"; status = 20480; }
                else if (status < 5) { PulseBox[i].Text = "5"; status = 5; }
                // For example 100 becomes 100 / 5 - 1 = 19, 20480 becomes 4095 = 0xFFF, and 7
                // truncates to 0, the same code as 5.
                status = status / 5 - 1;
                test_bit = test_bit | (status << (i * 12));
            }

            // The delay count uses the same encoding with the range 5-1280, so its code is 0-255
            // and fills bits 24-31.
            if (Delay_CNT_tb.Text == "") Delay_CNT_tb.Text = "5";
            status = Convert.ToInt32(Delay_CNT_tb.Text);
            if (status > 1280) { Delay_CNT_tb.Text = "1280"; status = 1280; }
            else if (status < 5) { Delay_CNT_tb.Text = "5"; status = 5; }
            status = status / 5 - 1;
            // With 1280 the field is 0xFF << 24, which makes the int negative; the >> 24 used
            // below then shifts arithmetically, but the (byte) cast keeps the low 8 bits, so 0xFF
            // is still what is sent.
            test_bit = test_bit | (status << 24);

            // Registers 2 and 3 receive the low and high halves of the combined pulse and delay
            // value.
            buf[0] = Set_register;
            buf[1] = (byte)test_bit;
            buf[2] = (byte)(test_bit >> 8);
            buf[3] = 0x02;
            buf[4] = 0;
            buf[6] = 0xFD;
            buf[8] = 0;
            buf[9] = 0;
            buf[REQLEN] = 0;
            buf[REQLEN + 1] = 0;
            buf[5] = 0;
            buf[7] = 0;

            tmp = USB_Transfer(RetValue, buf, ref Readbuf);

            if (tmp != 0)
            {
                if (page == 0) ShowMsg(RetValue, "SYS CMD Fail - Set regster", false); else Msg.Text = "SYS CMD Fail - Set regster";
                return;
            }

            buf[0] = Set_register;
            buf[1] = (byte)(test_bit >> 16);
            buf[2] = (byte)(test_bit >> 24);
            buf[3] = 0x03;
            buf[4] = 0;
            buf[6] = 0xFD;
            buf[8] = 0;
            buf[9] = 0;
            buf[REQLEN] = 0;
            buf[REQLEN + 1] = 0;
            buf[5] = 0;
            buf[7] = 0;

            tmp = USB_Transfer(RetValue, buf, ref Readbuf);

            if (tmp != 0)
            {
                if (page == 0) ShowMsg(RetValue, "SYS CMD Fail - Set regster", false); else Msg.Text = "SYS CMD Fail - Set regster";
                return;
            }

            // Each of the eight strobe values is clamped to at most 35 and divided by 5, giving a
            // 3-bit code 0-7 stored in its own 4-bit nibble: strobe i occupies bits 4i to 4i+3.
            TextBox[] StrobeBox = new TextBox[8];

            StrobeBox[0] = Strobe0_tb;
            StrobeBox[1] = Strobe1_tb;
            StrobeBox[2] = Strobe2_tb;
            StrobeBox[3] = Strobe3_tb;
            StrobeBox[4] = Strobe4_tb;
            StrobeBox[5] = Strobe5_tb;
            StrobeBox[6] = Strobe6_tb;
            StrobeBox[7] = Strobe7_tb;

            test_bit = 0;
            for (i = 0; i < 8; i++)
            {
                if (StrobeBox[i].Text == "") StrobeBox[i].Text = "0";
                status = Convert.ToInt32(StrobeBox[i].Text);
                if (status > 35) { StrobeBox[i].Text = "35"; status = 35; }
                // Multiplication binds tighter than the shift, so this is status << (i * 4): e.g.
                // Strobe2 = 12 gives code 2 at 2 << 8 = 0x200, and Strobe7 = 35 gives 7 << 28 =
                // 0x70000000.
                status = status / 5;
                test_bit = test_bit | (status << i * 4);
            }

            // Register 4 holds strobes 0-3 and register 5 holds strobes 4-7.
            buf[0] = Set_register;
            buf[1] = (byte)test_bit;
            buf[2] = (byte)(test_bit >> 8);
            buf[3] = 0x04;
            buf[4] = 0;
            buf[6] = 0xFD;
            buf[8] = 0;
            buf[9] = 0;
            buf[REQLEN] = 0;
            buf[REQLEN + 1] = 0;
            buf[5] = 0;
            buf[7] = 0;

            tmp = USB_Transfer(RetValue, buf, ref Readbuf);

            if (tmp != 0)
            {
                if (page == 0) ShowMsg(RetValue, "SYS CMD Fail - Set regster", false); else Msg.Text = "SYS CMD Fail - Set regster";
                return;
            }

            buf[0] = Set_register;
            buf[1] = (byte)(test_bit >> 16);
            buf[2] = (byte)(test_bit >> 24);
            buf[3] = 0x05;
            buf[4] = 0;
            buf[6] = 0xFD;
            buf[8] = 0;
            buf[9] = 0;
            buf[REQLEN] = 0;
            buf[REQLEN + 1] = 0;
            buf[5] = 0;
            buf[7] = 0;

            tmp = USB_Transfer(RetValue, buf, ref Readbuf);

            if (tmp != 0)
            {
                if (page == 0) ShowMsg(RetValue, "SYS CMD Fail - Set regster", false); else Msg.Text = "SYS CMD Fail - Set regster";
                return;
            }

            // The compare mask is read as hexadecimal and defaults to FFFFFFFF. Int32.Parse with
            // HexNumber accepts at most eight hex digits and returns FFFFFFFF as -1, whose four
            // bytes are still 0xFF. A 0x prefix or a ninth digit makes Parse throw.
            if (CMP_Mask_Bit_tb.Text == "") CMP_Mask_Bit_tb.Text = "FFFFFFFF";
            wdata = Int32.Parse(CMP_Mask_Bit_tb.Text, System.Globalization.NumberStyles.HexNumber);

            // Registers 6 and 7 receive the mask's low and high halves.
            buf[0] = Set_register;
            buf[1] = (byte)wdata;
            buf[2] = (byte)(wdata >> 8);
            buf[3] = 0x06;
            buf[4] = 0;
            buf[6] = 0xFD;
            buf[8] = 0;
            buf[9] = 0;
            buf[REQLEN] = 0;
            buf[REQLEN + 1] = 0;
            buf[5] = 0;
            buf[7] = 0;

            tmp = USB_Transfer(RetValue, buf, ref Readbuf);

            if (tmp != 0)
            {
                if (page == 0) ShowMsg(RetValue, "SYS CMD Fail - Set regster", false); else Msg.Text = "SYS CMD Fail - Set regster";
                return;
            }

            buf[0] = Set_register;
            buf[1] = (byte)(wdata >> 16);
            buf[2] = (byte)(wdata >> 24);
            buf[3] = 0x07;
            buf[4] = 0;
            buf[6] = 0xFD;
            buf[8] = 0;
            buf[9] = 0;
            buf[REQLEN] = 0;
            buf[REQLEN + 1] = 0;
            buf[5] = 0;
            buf[7] = 0;

            tmp = USB_Transfer(RetValue, buf, ref Readbuf);

            if (tmp != 0)
            {
                if (page == 0) ShowMsg(RetValue, "SYS CMD Fail - Set regster", false); else Msg.Text = "SYS CMD Fail - Set regster";
                return;
            }

            // TMS data is also hexadecimal, defaults to 0, and goes to registers 8 and 9 with no
            // range check.
            if (TMS_Data_tb.Text == "") TMS_Data_tb.Text = "0";
            status = Int32.Parse(TMS_Data_tb.Text, System.Globalization.NumberStyles.HexNumber);

            buf[0] = Set_register;
            buf[1] = (byte)status;
            buf[2] = (byte)(status >> 8);
            buf[3] = 0x08;
            buf[4] = 0;
            buf[6] = 0xFD;
            buf[8] = 0;
            buf[9] = 0;
            buf[REQLEN] = 0;
            buf[REQLEN + 1] = 0;
            buf[5] = 0;
            buf[7] = 0;

            tmp = USB_Transfer(RetValue, buf, ref Readbuf);

            if (tmp != 0)
            {
                if (page == 0) ShowMsg(RetValue, "SYS CMD Fail - Set regster", false); else Msg.Text = "SYS CMD Fail - Set regster";
                return;
            }

            buf[0] = Set_register;
            buf[1] = (byte)(status >> 16);
            buf[2] = (byte)(status >> 24);
            buf[3] = 0x09;
            buf[4] = 0;
            buf[6] = 0xFD;
            buf[8] = 0;
            buf[9] = 0;
            buf[REQLEN] = 0;
            buf[REQLEN + 1] = 0;
            buf[5] = 0;
            buf[7] = 0;

            tmp = USB_Transfer(RetValue, buf, ref Readbuf);

            if (tmp != 0)
            {
                if (page == 0) ShowMsg(RetValue, "SYS CMD Fail - Set regster", false); else Msg.Text = "SYS CMD Fail - Set regster";
                return;
            }

            // The clock count is clamped to 1-32 and stored as count - 1, giving 0-31; e.g. 8 is
            // sent as 7.
            if (CLK_Count_tb.Text == "") CLK_Count_tb.Text = "1";
            status = Convert.ToInt32(CLK_Count_tb.Text);
            if (status > 32) { CLK_Count_tb.Text = "32"; status = 32; }
            else if (status < 1) { CLK_Count_tb.Text = "1"; status = 1; }
            status = status - 1;

            test_bit = status;

            // Registers 0x0A and 0x0B carry this value; the high half is always 0 because the
            // value is below 32.
            buf[0] = Set_register;
            buf[1] = (byte)test_bit;
            buf[2] = (byte)(test_bit >> 8);
            buf[3] = 0x0A;
            buf[4] = 0;
            buf[6] = 0xFD;
            buf[8] = 0;
            buf[9] = 0;
            buf[REQLEN] = 0;
            buf[REQLEN + 1] = 0;
            buf[5] = 0;
            buf[7] = 0;

            tmp = USB_Transfer(RetValue, buf, ref Readbuf);

            if (tmp != 0)
            {
                if (page == 0) ShowMsg(RetValue, "SYS CMD Fail - Set regster", false); else Msg.Text = "SYS CMD Fail - Set regster";
                return;
            }

            buf[0] = Set_register;
            buf[1] = (byte)(test_bit >> 16);
            buf[2] = (byte)(test_bit >> 24);
            buf[3] = 0x0B;
            buf[4] = 0;
            buf[6] = 0xFD;
            buf[8] = 0;
            buf[9] = 0;
            buf[REQLEN] = 0;
            buf[REQLEN + 1] = 0;
            buf[5] = 0;
            buf[7] = 0;

            tmp = USB_Transfer(RetValue, buf, ref Readbuf);

            if (tmp != 0)
            {
                if (page == 0) ShowMsg(RetValue, "SYS CMD Fail - Set regster", false); else Msg.Text = "SYS CMD Fail - Set regster";
                return;
            }

            // Reached only when the LCU select and all twelve register writes returned 0.
            Sync_Serial_btn.Enabled = true;
        }

        /// <summary>
        /// Runs a DMA write test in a fixed order: reset the system FPGA, rerun the LCU init
        /// handler, set the DUT maximum, select the LCU and socket, and preload 8 MiB of counting
        /// data. It then starts the command and polls, streaming another 4 MiB whenever the buffer
        /// has room, until the busy check reports SUCCESS, and finally reads the result. Each step
        /// relies on the ones before it, and the first failed transfer ends the method with the
        /// button still disabled.
        /// </summary>
        private void Do_CMD_DMAW_btn_Click(object sender, EventArgs e)
        {
            // device stays 0 for every transfer in this method.
            int device;

            byte[] buf = new byte[12];
            byte[] Readbuf = new byte[12];
            int tmp;
            uint wdata;
            // databuf is the running byte count of all DMA data sent so far; the word offset in
            // each DMA header is derived from it.
            ulong databuf;
            uint fcount;

            // One 64 KiB block is reused for every DMA packet and refilled before each send.
            byte[] DMAbuf = new byte[65536];

            // left4MB only feeds the progress message: it counts megabytes sent, starting at 8
            // after the preload.
            int left4MB;

            device = 0;

            Msg.Text = "";
            InformationLabel.Text = "";

            Do_CMD_DMAW_btn.Enabled = false;

            // The reset, like the LCU select, uses 0xFF in byte 6, while the DUT max, busy and
            // buffer commands use 0xFE.
            buf[0] = Reset_System_FPGA;
            buf[1] = 0;
            buf[2] = 0;
            buf[3] = 0;
            buf[4] = 0;
            buf[6] = 0xFF;
            buf[8] = 0;
            buf[9] = 0;
            buf[REQLEN] = 0;
            buf[REQLEN + 1] = 0;
            buf[5] = 0;
            buf[7] = 0;

            tmp = USB_Transfer(device, buf, ref Readbuf);

            if (tmp != 0)
            {
                if (page == 0) ShowMsg(device, "SYS CMD Fail - Reset System FPGA", false); else Msg.Text = "SYS CMD Fail - Reset System FPGA";
                return;
            }

            // The init handler is called directly with null sender and event args, so changes to
            // that handler must tolerate both being null.
            RST_Init_LCU_btn_Click(null, null);

            // The DUT maximum defaults to 8 and becomes 4 or 16 when the matching radio button is
            // checked.
            byte Tmp_Dut = 8;

            if (Dut_max4_rbtn.Checked) Tmp_Dut = 4;
            else if (Dut_max16_rbtn.Checked) Tmp_Dut = 16;
            
            //Set DUT Nax
            buf[0] = Set_DUT_Max; //system cmd
            buf[1] = Tmp_Dut; 
            buf[2] = 0;
            buf[3] = 0;
            buf[4] = 0;
            buf[6] = 0xFE;
            buf[8] = 0;
            buf[9] = 0;
            buf[REQLEN] = 0;
            buf[REQLEN + 1] = 0;
            buf[5] = 0;
            buf[7] = 0;

            tmp = USB_Transfer(device, buf, ref Readbuf);

            if (tmp != 0)
            {
                if (page == 0) ShowMsg(device, "SYS CMD Fail - Set DUT Max", false); else Msg.Text = "SYS CMD Fail - Set DUT Max";
                return;
            }



            // The LCU selection defaults to 3, and the L and R buttons choose 1 or 2;
            // Sync_Serial_btn_Click always sends 3 with the same command.
            int UN_SELECT = 0x03;

            if (L_LCU_rbtn.Checked) UN_SELECT = 0x01;
            else if (R_LCU_rbtn.Checked) UN_SELECT = 0x02;

            //Set LCU
            buf[0] = Select_LCU; //system cmd
            buf[1] = (byte)UN_SELECT;
            buf[2] = 0;
            buf[3] = 0;
            buf[4] = 0;
            buf[6] = 0xFF;
            buf[8] = 0;
            buf[9] = 0;
            buf[REQLEN] = 0;
            buf[REQLEN + 1] = 0;
            buf[5] = 0;
            buf[7] = 0;

            tmp = USB_Transfer(device, buf, ref Readbuf);

            if (tmp != 0) 
            {
                if (page == 0) ShowMsg(device, "SYS CMD Fail - Select LCU", false); else Msg.Text = "SYS CMD Fail - Select LCU";
                return;
            }

            // The socket field is parsed as hexadecimal (default 1) and sent with command byte
            // 0x03 to register address 0, with its low 16 bits in bytes 1-2; e.g. text 1F sends
            // 0x1F then 0x00.
            int S_SCK = 0;

            if (Socket_tb.Text == "") Socket_tb.Text = "1";
            S_SCK = int.Parse(Socket_tb.Text, System.Globalization.NumberStyles.HexNumber);

            buf[0] = 0x03;
            buf[1] = (byte)S_SCK;
            buf[2] = (byte)(S_SCK >> 8);
            buf[3] = 0x00;
            buf[4] = 0;
            buf[6] = 0xFD;
            buf[8] = 0;
            buf[9] = 0;
            buf[REQLEN] = 0;
            buf[REQLEN + 1] = 0;
            buf[5] = 0;
            buf[7] = 0;

            tmp = USB_Transfer(device, buf, ref Readbuf);

            if (tmp != 0) 
            {
                if (page == 0) ShowMsg(device, "SYS CMD Fail - Select LCU", false); else Msg.Text = "SYS CMD Fail - Select LCU";
                return;
            };

            // wdata is a uint counter written little-endian into consecutive words, so the data
            // stream is 0, 1, 2, … across every packet, and it wraps to 0 after 2^32 words.
            wdata = 0;
            databuf = 0;
            for (int i = 0; i < 128; i++) // to FIFO  buffer = 8MB
            {
                // Halfway through, after 64 blocks (4 MB), SRAM_To_FIFO is sent once. The second 4
                // MB of the prefill then goes out after that command.
                if (i == 64)
                {
                    buf[0] = SRAM_To_FIFO; //sysyem cmd
                    buf[1] = 0x01; //write
                    buf[2] = 0;
                    buf[3] = 0;
                    buf[4] = 0;
                    buf[6] = 0xFE;
                    buf[8] = 0;
                    buf[9] = 0;
                    buf[REQLEN] = 0;
                    buf[REQLEN + 1] = 0;
                    buf[5] = 0;
                    buf[7] = 0;

                    tmp = USB_Transfer(device, buf, ref Readbuf);

                    if (tmp != 0) 
                    {
                        if (page == 0) ShowMsg(device, "SYS CMD Fail - SRAM To FIFO", false); else Msg.Text = "SYS CMD Fail - SRAM To FIFO";
                        return;
                    };
                }

                // Each 64 KiB block holds 16384 words, so block n of the whole stream starts with
                // the value n * 16384.
                for (int j = 0; j < 65536; j = j + 4)// buf size = 64KB -> 16kW/packet
                {
                    DMAbuf[j] = (byte)wdata;
                    DMAbuf[j + 1] = (byte)(wdata >> 8);
                    DMAbuf[j + 2] = (byte)(wdata >> 16);
                    DMAbuf[j + 3] = (byte)(wdata >> 24);
                    wdata++;
                    
                }
               
                // fcount is the word offset of this block, databuf / 4. For example, block 1 gives
                // 65536 / 4 = 16384 = 0x004000, sent as byte 2 = 0x00, byte 3 = 0x40 and byte 4 =
                // 0x00. Only 24 bits are sent, so the offset wraps after 2^24 words (64 MiB).
                fcount = (uint)(databuf / 4);

                buf[0] = 0;
                buf[1] = 0; //Lenth 1 = 4KB
                buf[2] = (byte)(fcount);
                buf[3] = (byte)(fcount >> 8);
                buf[4] = (byte)(fcount >> 16);
                buf[6] = 0xCA; //DMA write Command
                buf[8] = 0;
                buf[9] = 0;
                // buf[REQLEN] is 1 only in the DMA packets; every command packet in this file sets
                // it to 0.
                buf[REQLEN] = 1;
                buf[REQLEN + 1] = 0;
                buf[5] = 0;
                buf[7] = 0;

                // This overload sends DMAbuf as a 65536-byte payload together with the header.
                tmp = USB_Transfer(device, buf, DMAbuf, ref Readbuf, 65536);

                if (tmp != 0) 
                {
                    if (page == 0) ShowMsg(device, "SYS CMD Fail - Write DMA", false); else Msg.Text = "SYS CMD Fail - Write DMA";
                    return;
                }

                // After the preload databuf is 128 * 65536 = 8388608, so the first streamed block
                // starts at word offset 2097152 = 0x200000.
                databuf = databuf + 65536;
            }

            left4MB = 8;

            Msg.Text = "Send " + left4MB.ToString() + "MB";
            // Application.DoEvents lets the label repaint while this handler still holds the UI
            // thread; it also processes any other queued input at that point.
            Application.DoEvents();

            int data_length;
            int CLKNum;

            data_length = 0x0000;
            CLKNum = 0x0000;

            if (CMD_tb.Text == "") CMD_tb.Text = "1";
            if (SCMD_tb.Text == "") SCMD_tb.Text = "0";

            // Both fields are hexadecimal. CMD_tb (default 1) becomes data_length in bytes 3-4,
            // and SCMD_tb (default 0) becomes CLKNum in bytes 1-2, low byte first in each.
            data_length = int.Parse(CMD_tb.Text, System.Globalization.NumberStyles.HexNumber);
             CLKNum = int.Parse(SCMD_tb.Text, System.Globalization.NumberStyles.HexNumber);

            buf[0] = DoCommand; //set start dadd and dircetion
            buf[1] = (byte)CLKNum;
            buf[2] = (byte)(CLKNum >> 8);
            buf[3] = (byte)data_length;
            buf[4] = (byte)(data_length >> 8);
            buf[6] = 0xFD;
            buf[8] = 0;
            buf[9] = 0;
            buf[REQLEN] = 0;
            buf[REQLEN + 1] = 0;
            buf[5] = 0;
            buf[7] = 0;

            tmp = USB_Transfer(device, buf, ref Readbuf);
            if (tmp != 0) 
            {
                if (page == 0) ShowMsg(device, "SYS CMD Fail - DoCommand", false); else Msg.Text = "SYS CMD Fail - DoCommand";
                return;
            };

            // Both statuses start as UNDEF_RESULT and are overwritten through the out parameters
            // on every poll.
            byte Buffer_Status = UNDEF_RESULT;
            byte Result_Status=UNDEF_RESULT;

            // Each pass waits, then checks the busy flag and exits on SUCCESS. Otherwise it checks
            // buffer space and sends 4 MiB if there is room. Any status other than SUCCESS or BUSY
            // aborts.
            while (true)
            {
                // The wait receives 5 as its last argument; a nonzero return aborts the whole
                // test.
                tmp = WaitLcuOrBufferReady(device, out Buffer_Status, out Result_Status,(uint)5);

               
                if (tmp != 0)
                {
                    if (page == 0) ShowMsg(device, "SYS CMD Fail - Wait LCU/Buffer ready", false); else Msg.Text = "SYS CMD Fail - Wait LCU/Buffer ready";
                    return;
                }

                // When either status already reports SUCCESS, the Check_LCU_Busy query is skipped and
                // Buffer_Status is placed where the query reply would be. The loop ends here only
                // if Buffer_Status itself is SUCCESS.
                if (Buffer_Status == SUCCESS || Result_Status == SUCCESS)
                {
                    Readbuf[1] = Buffer_Status;
                }
                else
                {
                    buf[0] = Check_LCU_Busy; //check LCU busy
                    buf[1] = 0x00;
                    buf[2] = 0;
                    buf[3] = 0;
                    buf[4] = 0;
                    buf[6] = 0xFE;
                    buf[8] = 0;
                    buf[9] = 0;
                    buf[REQLEN] = 0;
                    buf[REQLEN + 1] = 0;
                    buf[5] = 0;
                    buf[7] = 0;
                    tmp = USB_Transfer(device, buf, ref Readbuf);
                    if (tmp != 0)
                    {
                        if (page == 0) ShowMsg(device, "SYS CMD Fail - Check LCU Busy", false); else Msg.Text = "SYS CMD Fail - Check LCU Busy";
                        return;
                    };
                }

                // Readbuf[1] holds the status byte, either from the Check_LCU_Busy reply or as
                // placed by the shortcut above.
                if (Readbuf[1] == SUCCESS) // Read busy flag , complete
                {
                    break;
                }
                else if (Readbuf[1] != BUSY)
                {

                    if (page == 0) ShowMsg(device, "Fail - Check LCU Busy !", false); else Msg.Text = "Fail - Check LCU Busy !";
                    return;
                }

                // On the shortcut path, buffer space is taken as available, so another 4 MB is
                // sent without querying Check_Buffer.
                if (Buffer_Status == SUCCESS || Result_Status == SUCCESS)
                {
                    Readbuf[1] = SUCCESS;
                }
                else
                {
                    buf[0] = Check_Buffer; //check buffer full = 1
                    buf[1] = 0x00;
                    buf[2] = 0;
                    buf[3] = 0;
                    buf[4] = 0;
                    buf[6] = 0xFE;
                    buf[8] = 0;
                    buf[9] = 0;
                    buf[REQLEN] = 0;
                    buf[REQLEN + 1] = 0;
                    buf[5] = 0;
                    buf[7] = 0;
                    tmp = USB_Transfer(device, buf, ref Readbuf);
                    if (tmp != 0)
                    {
                        if (page == 0) ShowMsg(device, "SYS CMD Fail - Check Buffer", false); else Msg.Text = "SYS CMD Fail - Check Buffer";
                        return;
                    };
                }

                // BUSY from Check_Buffer means there is no room yet, so the loop polls again
                // without sending.
                if (Readbuf[1] == SUCCESS) //buffer empty , send data
                {

                    // 64 blocks of 64 KiB make 4 MiB per refill, continuing the same counter and
                    // offset as the preload.
                    for (int i = 0; i < 64; i++)
                    {
                        for (int j = 0; j < 65536; j = j + 4)// buf size = 64KB -> 16kW/packet
                        {
                            DMAbuf[j] = (byte)wdata;
                            DMAbuf[j + 1] = (byte)(wdata >> 8);
                            DMAbuf[j + 2] = (byte)(wdata >> 16);
                            DMAbuf[j + 3] = (byte)(wdata >> 24);
                            wdata++;

                        }

                        fcount = (uint)(databuf / 4);

                        buf[0] = 0;
                        buf[1] = 0; //Lenth 1 = 4KB
                        buf[2] = (byte)(fcount);
                        buf[3] = (byte)(fcount >> 8);
                        buf[4] = (byte)(fcount >> 16);
                        buf[6] = 0xCA; //DMA write Command
                        buf[8] = 0;
                        buf[9] = 0;
                        buf[REQLEN] = 1;
                        buf[REQLEN + 1] = 0;
                        buf[5] = 0;
                        buf[7] = 0;

                        tmp = USB_Transfer(device, buf, DMAbuf, ref Readbuf, 65536);

                        if (tmp != 0)
                        {
                            if (page == 0) ShowMsg(device, "SYS CMD Fail - Write DMA", false); else Msg.Text = "SYS CMD Fail - Write DMA";
                            return;
                        }

                        databuf = databuf + 65536;
                    }

                    // e.g. after the first refill the message reads Send 12MB, after the second
                    // Send 16MB.
                    left4MB = left4MB + 4;

                    Msg.Text = "Send " + left4MB.ToString() + "MB";
                    Application.DoEvents();
                }
                else if (Readbuf[1] != BUSY) //Read busy flag , complete , error
                {
                    if (page == 0) ShowMsg(device, "Fail - Check Buffer !", false); else Msg.Text = "Fail - Check Buffer !";
                    return;
                }
            }

            // Reached only after the busy check has returned SUCCESS.
            buf[0] = Get_LCU_Result; //DoCommand
            buf[1] = 0x00;
            buf[2] = 0;
            buf[3] = 0;
            buf[4] = 0;
            buf[6] = 0xFC;
            buf[8] = 0;
            buf[9] = 0;
            buf[REQLEN] = 0;
            buf[REQLEN + 1] = 0;
            buf[5] = 0;
            buf[7] = 0;

            
            tmp = USB_Transfer(device, buf, ref Readbuf);

            if (tmp != 0) 
            {
                if (page == 0) ShowMsg(device, "SYS CMD Fail - DoCommand", false); else Msg.Text = "SYS CMD Fail - DoCommand";
                return;
            };

            // The socket result is shown as four hex digits, Readbuf[2] first and then Readbuf[1];
            // e.g. bytes 0x01 and 0x0F display as 010F.
            InformationLabel.Text = "Soeket : " + Readbuf[2].ToString("X2") + Readbuf[1].ToString("X2");

            // As in the other handler, the button is re-enabled only on the full success path.
            Do_CMD_DMAW_btn.Enabled = true;
        }
        
        /// <summary>
        /// Reads two 32-bit versions with the same version command (0xFE). Byte 6 (0xFB or 0xFF)
        /// selects the target, matching the FX3 and SYS messages. Both outputs are 0 before the
        /// first query, so on an early failure they stay 0.
        /// </summary>
        private bool Get_Vesion(int device, ref int FX3_Ver, ref int SYS_Ver)
        {
            byte[] Wrightbuf = new byte[12];
            byte[] Readbuf = new byte[12];
            int tmp = 0;

            FX3_Ver = 0;
            SYS_Ver = 0;

            // Besides byte 6, the two queries differ in byte 0, Get_FX3_Version here and
            // GetSystemFPGA_Version below; bytes 1-4 are 0 in both.
            Wrightbuf[0] = Get_FX3_Version;
            Wrightbuf[1] = 0x00;
            Wrightbuf[2] = 0;
            Wrightbuf[3] = 0;
            Wrightbuf[4] = 0;
            Wrightbuf[6] = 0xFB;
            Wrightbuf[8] = 0;
            Wrightbuf[9] = 0;
            Wrightbuf[REQLEN] = 0;
            Wrightbuf[REQLEN + 1] = 0;
            Wrightbuf[5] = 0;
            Wrightbuf[7] = 0;

            tmp = USB_Transfer(device, Wrightbuf, ref Readbuf);

            if (tmp != 0) { Msg.Text = "FX3 CMD Fail - Get FX3 Version"; return false; }

            // The version is assembled little-endian from reply bytes 1-4: 0x04, 0x03, 0x02, 0x01
            // in positions 1-4 give 0x01020304. A byte of 0x80 or more in position 4 makes the int
            // negative.
            FX3_Ver = (Readbuf[4] << 24) | (Readbuf[3] << 16) | (Readbuf[2] << 8) | Readbuf[1];

            Wrightbuf[0] = GetSystemFPGA_Version;
            Wrightbuf[1] = 0x00;
            Wrightbuf[2] = 0;
            Wrightbuf[3] = 0;
            Wrightbuf[4] = 0;
            Wrightbuf[6] = 0xFF;
            Wrightbuf[8] = 0;
            Wrightbuf[9] = 0;
            Wrightbuf[REQLEN] = 0;
            Wrightbuf[REQLEN + 1] = 0;
            Wrightbuf[5] = 0;
            Wrightbuf[7] = 0;

            tmp = USB_Transfer(device, Wrightbuf, ref Readbuf);

            // A failure here returns false, but FX3_Ver already holds the value from the first
            // reply.
            if (tmp != 0) { Msg.Text = "SYS CMD Fail - Get SYS Version"; return false; }

            SYS_Ver = (Readbuf[4] << 24) | (Readbuf[3] << 16) | (Readbuf[2] << 8) | Readbuf[1];

            return true;
        }

        /// <summary>
        /// Sends commands 6 and 7, each with a 32-bit value of 0 in bytes 1-4 and 0xFD in byte 6,
        /// and stops after the first failed transfer.
        /// </summary>
        private void Set_Hiz_SR(int device)
        {
            int RetValue;
            byte[] Wrightbuf = new byte[12];
            byte[] Readbuf = new byte[12];

            int test;

            test = 0x00;

            Wrightbuf[0] = 6; //System Command
            Wrightbuf[1] = (byte)test;
            Wrightbuf[2] = (byte)(test >> 8);
            Wrightbuf[3] = (byte)(test >> 16);
            Wrightbuf[4] = (byte)(test >> 24);
            Wrightbuf[6] = 0xFD;
            Wrightbuf[8] = 0;
            Wrightbuf[9] = 0;
            Wrightbuf[REQLEN] = 0;
            Wrightbuf[REQLEN + 1] = 0;
            Wrightbuf[5] = 0;
            Wrightbuf[7] = 0;

            RetValue = USB_Transfer(device, Wrightbuf, ref Readbuf);

            if (RetValue != 0) 
            {
                if (page == 0) ShowMsg(device, "SYS CMD Fail - Set HZl", false); else Msg.Text = "SYS CMD Fail - Set HZl";
                return;
            }

            test = 0x00;

            Wrightbuf[0] = 7; //System Command
            Wrightbuf[1] = (byte)test;
            Wrightbuf[2] = (byte)(test >> 8);
            Wrightbuf[3] = (byte)(test >> 16);
            Wrightbuf[4] = (byte)(test >> 24);
            Wrightbuf[6] = 0xFD;
            Wrightbuf[8] = 0;
            Wrightbuf[9] = 0;
            Wrightbuf[REQLEN] = 0;
            Wrightbuf[REQLEN + 1] = 0;
            Wrightbuf[5] = 0;
            Wrightbuf[7] = 0;

            RetValue = USB_Transfer(device, Wrightbuf, ref Readbuf);

            if (RetValue != 0) 
            {
                if (page == 0) ShowMsg(device, "SYS CMD Fail - Set HZ2", false); else Msg.Text = "SYS CMD Fail - Set HZ2";
                return;
            }
        }

        /// <summary>
        /// Sends commands 11 and 12 with a pin mask in bytes 1-4. Both masks are 0 when all_pin is
        /// 0. Any other all_pin value sets every bit for command 11 and only the low 19 bits for
        /// command 12.
        /// </summary>
        private void Set_TTL_SR(int device, byte all_pin)
        {
            int RetValue;
            byte[] Wrightbuf = new byte[12];
            byte[] Readbuf = new byte[12];

            int test;

            test = 0x00;

            if (all_pin == 0) test = 0;
            else
            {
                // Setting bits 0-31 gives 0xFFFFFFFF, which is -1 as an int; its four bytes are
                // all 0xFF.
                for (int i = 0; i < 32; i++)
                {
                    test = test | (1 << i);
                }
            }

            Wrightbuf[0] = 11; //System Command
            Wrightbuf[1] = (byte)test;
            Wrightbuf[2] = (byte)(test >> 8);
            Wrightbuf[3] = (byte)(test >> 16);
            Wrightbuf[4] = (byte)(test >> 24);
            Wrightbuf[6] = 0xFD;
            Wrightbuf[8] = 0;
            Wrightbuf[9] = 0;
            Wrightbuf[REQLEN] = 0;
            Wrightbuf[REQLEN + 1] = 0;
            Wrightbuf[5] = 0;
            Wrightbuf[7] = 0;

            RetValue = USB_Transfer(device, Wrightbuf, ref Readbuf);

            if (RetValue != 0) 
            {
                if (page == 0) ShowMsg(device, "SYS CMD Fail - Set HZl", false); else Msg.Text = "SYS CMD Fail - Set HZl";
                return;
            }

            test = 0x00;

            if (all_pin == 0) test = 0;
            else
            {
                // Bits 0-18 give 0x7FFFF, sent as 0xFF, 0xFF, 0x07, 0x00.
                for (int i = 0; i < 19; i++)
                {
                    test = test | (1 << i);
                }
            }

            Wrightbuf[0] = 12; //System Command
            Wrightbuf[1] = (byte)test;
            Wrightbuf[2] = (byte)(test >> 8);
            Wrightbuf[3] = (byte)(test >> 16);
            Wrightbuf[4] = (byte)(test >> 24);
            Wrightbuf[6] = 0xFD;
            Wrightbuf[8] = 0;
            Wrightbuf[9] = 0;
            Wrightbuf[REQLEN] = 0;
            Wrightbuf[REQLEN + 1] = 0;
            Wrightbuf[5] = 0;
            Wrightbuf[7] = 0;

            RetValue = USB_Transfer(device, Wrightbuf, ref Readbuf);

            if (RetValue != 0) 
            {
                if (page == 0) ShowMsg(device, "SYS CMD Fail - Set HZ2", false); else Msg.Text = "SYS CMD Fail - Set HZ2";
                return;
            }
        }

        /// <summary>
        /// Sends command 15 with the DAC value 169 in byte 1, the same packet VIO3V3 builds, and
        /// reports a failed transfer. The object parameter is unboxed by a cast, so the caller must
        /// pass a boxed int or the cast throws InvalidCastException.
        /// </summary>
        private void VIOSet_SR_UHD(object device)
        {
            int dev = (int)device;

            int RetValue;
            byte[] Wrightbuf = new byte[12];
            byte[] Readbuf = new byte[12];

            ushort DAC_Voltage = 169;

            Wrightbuf[0] = 15; //set SR_VIO
            // Only the low byte of DAC_Voltage is sent, so the value must fit in 0-255.
            Wrightbuf[1] = (byte)(DAC_Voltage);
            Wrightbuf[2] = 0;
            Wrightbuf[3] = 0;
            Wrightbuf[4] = 0;
            Wrightbuf[6] = 0xFE;
            Wrightbuf[8] = 0;
            Wrightbuf[9] = 0;
            Wrightbuf[REQLEN] = 0;
            Wrightbuf[REQLEN + 1] = 0;
            Wrightbuf[5] = 0;
            Wrightbuf[7] = 0;

            RetValue = USB_Transfer(dev, Wrightbuf, ref Readbuf);

            if (RetValue != 0) 
            {
                if (page == 0) ShowMsg(dev, "SYS CMD Fail - DAC Set Voltage", false); else Msg.Text = "SYS CMD Fail - DAC Set Voltage";
            }
        }

        /// <summary>
        /// Sends command 26 with byte 1 set to 1, then calls Set_MaxDUT8 only if the transfer
        /// returned 0.
        /// </summary>
        private void Voltage3V3(int device)
        {
            byte[] LWrightbuf = new byte[12];
            int LRetValue;
            byte[] LReadbuf = new byte[12];

            LWrightbuf[0] = 26; //SET LCU CMD
            LWrightbuf[1] = 1;
            LWrightbuf[2] = 0;
            LWrightbuf[3] = 0;
            LWrightbuf[4] = 0;
            LWrightbuf[6] = 0xFE;
            LWrightbuf[8] = 0;
            LWrightbuf[9] = 0;
            LWrightbuf[REQLEN] = 0;
            LWrightbuf[REQLEN + 1] = 0;
            LWrightbuf[5] = 0;
            LWrightbuf[7] = 0;
            LRetValue = USB_Transfer(device, LWrightbuf, ref LReadbuf);

            if (LRetValue == 0)
            {
                Set_MaxDUT8(device);
            }
           
        }
        /// <summary>
        /// Sends the same command 26 with byte 1 set to 0, and on success calls Sx_LED_Green for
        /// the same device with Fail and 1.
        /// </summary>
        private void Disable3V3(int device)
        {
            byte[] Wrightbuf = new byte[12];
            byte[] Readbuf = new byte[12];

            Wrightbuf[0] = 26; //SET LCU CMD
            Wrightbuf[1] = 0;
            Wrightbuf[2] = 0;
            Wrightbuf[3] = 0;
            Wrightbuf[4] = 0;
            Wrightbuf[6] = 0xFE;
            Wrightbuf[8] = 0;
            Wrightbuf[9] = 0;
            Wrightbuf[REQLEN] = 0;
            Wrightbuf[REQLEN + 1] = 0;
            Wrightbuf[5] = 0;
            Wrightbuf[7] = 0;

            if (USB_Transfer(device, Wrightbuf, ref Readbuf) == 0) Sx_LED_Green(device, Fail, 1);
        }

        private void Set_MaxDUT8(int device)
        {
        }


        /// <summary>
        /// Command 9 with byte 1 cleared to 0; TVIO3V3 and TVIO2V send the same command with 169
        /// and 102 in that byte.
        /// </summary>
        private void TVIO_OFF(int device)
        {
            byte[] Wrightbuf = new byte[12];
            int RetValue;
            byte[] Readbuf = new byte[12];

            Wrightbuf[0] = 0x09; //SET SWITH_DAC CMD
            Wrightbuf[1] = 0x00;
            Wrightbuf[2] = 0;
            Wrightbuf[3] = 0;
            Wrightbuf[4] = 0;
            Wrightbuf[6] = 0xFE;
            Wrightbuf[8] = 0;
            Wrightbuf[9] = 0;
            Wrightbuf[REQLEN] = 0;
            Wrightbuf[REQLEN + 1] = 0;
            Wrightbuf[5] = 0;
            Wrightbuf[7] = 0;

            RetValue = USB_Transfer(device, Wrightbuf, ref Readbuf);
        }

        /// <summary>
        /// Same command 9 packet as TVIO_OFF, with 169 in byte 1.
        /// </summary>
        private void TVIO3V3(int device)
        {
            ushort DAC_Voltage = 169;
            byte[] Wrightbuf = new byte[12];
            int RetValue;
            byte[] Readbuf = new byte[12];

            Wrightbuf[0] = 9; //set T_VIO
            Wrightbuf[1] = (byte)DAC_Voltage;
            Wrightbuf[2] = 0;
            Wrightbuf[3] = 0;
            Wrightbuf[4] = 0;
            Wrightbuf[6] = 0xFE;
            Wrightbuf[8] = 0;
            Wrightbuf[9] = 0;
            Wrightbuf[REQLEN] = 0;
            Wrightbuf[REQLEN + 1] = 0;
            Wrightbuf[5] = 0;
            Wrightbuf[7] = 0;

            RetValue = USB_Transfer(device, Wrightbuf, ref Readbuf);

            
        }

        /// <summary>
        /// Command 9 with 102 in byte 1; dev copies device and is not used further.
        /// </summary>
        private void TVIO2V(int device)
        {
            ushort DAC_Voltage = 102;
            byte[] Wrightbuf = new byte[12];
            int RetValue;
            byte[] Readbuf = new byte[12];

            int dev = device;

            Wrightbuf[0] = 9; //set T_VIO
            Wrightbuf[1] = (byte)DAC_Voltage;
            Wrightbuf[2] = 0;
            Wrightbuf[3] = 0;
            Wrightbuf[4] = 0;
            Wrightbuf[6] = 0xFE;
            Wrightbuf[8] = 0;
            Wrightbuf[9] = 0;
            Wrightbuf[REQLEN] = 0;
            Wrightbuf[REQLEN + 1] = 0;
            Wrightbuf[5] = 0;
            Wrightbuf[7] = 0;

            RetValue = USB_Transfer(device, Wrightbuf, ref Readbuf);

           
        }


        /// <summary>
        /// Command 15 with 169 in byte 1, the same packet as VIOSet_SR_UHD but taking the device as
        /// an int.
        /// </summary>
        private void VIO3V3(int device)
        {
            ushort DAC_Voltage = 169;
            byte[] Wrightbuf = new byte[12];
            int RetValue;
            byte[] Readbuf = new byte[12];

            Wrightbuf[0] = 15; //set SR_VIO
            Wrightbuf[1] = (byte)(DAC_Voltage);
            Wrightbuf[2] = 0;
            Wrightbuf[3] = 0;
            Wrightbuf[4] = 0;
            Wrightbuf[6] = 0xFE;
            Wrightbuf[8] = 0;
            Wrightbuf[9] = 0;
            Wrightbuf[REQLEN] = 0;
            Wrightbuf[REQLEN + 1] = 0;
            Wrightbuf[5] = 0;
            Wrightbuf[7] = 0;

            RetValue = USB_Transfer(device, Wrightbuf, ref Readbuf);

            
        }
        /// <summary>
        /// Command 15 with 102 in byte 1; VIO3V3 and VIO2V differ only in this byte.
        /// </summary>
        private void VIO2V(int device)
        {
            ushort DAC_Voltage = 102;
            byte[] Wrightbuf = new byte[12];
            int RetValue;
            byte[] Readbuf = new byte[12];

            Wrightbuf[0] = 15; //set SR_VIO
            Wrightbuf[1] = (byte)(DAC_Voltage);
            Wrightbuf[2] = 0;
            Wrightbuf[3] = 0;
            Wrightbuf[4] = 0;
            Wrightbuf[6] = 0xFE;
            Wrightbuf[8] = 0;
            Wrightbuf[9] = 0;
            Wrightbuf[REQLEN] = 0;
            Wrightbuf[REQLEN + 1] = 0;
            Wrightbuf[5] = 0;
            Wrightbuf[7] = 0;

            RetValue = USB_Transfer(device, Wrightbuf, ref Readbuf);

           
        }

    }
    
}
