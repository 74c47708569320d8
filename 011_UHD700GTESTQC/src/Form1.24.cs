/*
 * Drives a USB-connected UHD test fixture through the bank returned by Check_Bank_Select, sending
 * every command as a 12-byte frame through USB_Transfer. Two loopback checks write bit patterns to
 * TTL outputs and read them back, and record each mismatching pin as a bit in the shared UHDIO
 * array (and in FVOFVI for the five-pin check). VCC_Compensation raises the VCP1 setpoint in small
 * steps until an ADC reading on one socket reaches the target. The step buttons form a manual
 * measuring sequence: each click re-powers 3.3 V, finds sockets with Check_UHD, moves one pair of
 * relays and enables only the next step. The SVCP/SVHH buttons are on/off toggles keyed on their
 * own caption text, and closing the form zeroes every supply, switch and relay.
 */
using System;

using System.Windows.Forms;
using System.Timers;

using CyUSB;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Threading;

using System.Media;
using System.Net.Sockets;

namespace UHD_700G_TEST_QC
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Loopback check of eight I/O lines on socket UHD, which should be 0 to 7 since it is both
        /// a bit shift for the socket mask and an index into UHDIO. Failing lines are ORed into
        /// UHDIO[UHD] and never cleared here, so a bit set by an earlier run stays set unless UHDIO
        /// is reset.
        /// </summary>
        private void Check_Port6(Int32 device, Int32 UHD)
        {
            // buf_read receives each reply; only byte 1 is examined, and only after Get_PortDB
            // calls.
            byte[] buf_read = new byte[12];
            byte[] buf_send = new byte[12];
            byte temp = 0x01;
            // Maps pattern bit i to a 1-based pin number; a failure on bit i sets bit IOport[i]-1.
            // For example, i = 0 gives pin 43, which is bit 42 of the 64-bit word.
            Int32[] IOport = new Int32[8] { 43, 41, 18, 19, 21, 22, 23, 26 };
            // Both voltage rails are set before any frame is sent so the pins under test have a
            // defined supply.
            TVIO3V3(device);
            VIO2V(device);

            // buf_send is reused for every command and never cleared, so each frame rewrites all
            // twelve bytes; normally only bytes 0 and 1 change between commands.
            buf_send[0] = 0x12; // It's mean TVIO2V5_CERG control
            buf_send[1] = 0x00; // 0V
            buf_send[2] = 0x00; // Reserved
            buf_send[3] = 0x00; // Reserved
            buf_send[4] = 0x00; // Reserved
            buf_send[5] = 0x00; // Reserved
            buf_send[6] = 0xfd; // Enable Bit
            buf_send[7] = 0x00; // Disable Bit
            buf_send[8] = 0x00; // Reserved
            buf_send[9] = 0x00; // Reserved
            buf_send[10] = 0x00; // Reserved
            buf_send[11] = 0x00; // Reserved
            // The reply for this command is not checked; buf_read is simply overwritten.
            USB_Transfer(device, buf_send, ref buf_read);

            // Sent after the previous frame has written value 0x00 on command 0x12; this frame
            // writes 0x08 on command 0x11.
            buf_send[0] = 0x11; // It's mean TVIO2V5_CERG control
            buf_send[1] = 0x08; // ON
            buf_send[2] = 0x00; // Reserved
            buf_send[3] = 0x00; // Reserved
            buf_send[4] = 0x00; // Reserved
            buf_send[5] = 0x00; // Reserved
            buf_send[6] = 0xfd; // Enable Bit
            buf_send[7] = 0x00; // Disable Bit
            buf_send[8] = 0x00; // Reserved
            buf_send[9] = 0x00; // Reserved
            buf_send[10] = 0x00; // Reserved
            buf_send[11] = 0x00; // Reserved
            USB_Transfer(device, buf_send, ref buf_read);

            // TTL groups 6 and 7 are set before the socket is selected, so the pattern writes
            // below go to a prepared output.
            Set_TTL(device, 6, 0xfd);
            Set_TTL(device, 7, 0x00);

            buf_send[0] = 0x07; // It's mean UHD_PORTC
            // One bit per socket: UHD = 6 gives 0x40. With UHD of 8 or more the bit is shifted out
            // of the byte and the cast leaves 0.
            buf_send[1] = (byte)(0x01 << UHD); // UHD6
            buf_send[2] = 0x00; // Reserved
            buf_send[3] = 0x00; // Reserved
            buf_send[4] = 0x00; // Reserved
            buf_send[5] = 0x00; // Reserved
            buf_send[6] = 0xfd; // Enable Bit
            buf_send[7] = 0x00; // Disable Bit
            buf_send[8] = 0x00; // Reserved
            buf_send[9] = 0x00; // Reserved
            buf_send[10] = 0x00; // Reserved
            buf_send[11] = 0x00; // Reserved
            USB_Transfer(device, buf_send, ref buf_read);


            // Walking-one then walking-zero: each of the 8 bits is driven high alone and then low
            // alone, so a line that reads back wrong in either polarity is caught.
            for (Int32 i = 0; i < 8; i++)
            {
                // e.g. i = 3 gives 0x08.
                temp = (byte)(0x01 << i);
                Set_TTL(device, 12, temp);
                // Reads port 5 after writing TTL group 12. The whole byte is compared with the
                // pattern, so a wrong bit anywhere in the byte is charged to pin IOport[i] for
                // this i.
                Get_PortDB(device, 5, ref buf_read);

                if (buf_read[1] != temp)
                {
                    // Cast to UInt64 before shifting, because pin numbers above 32 need bit
                    // positions beyond an Int32.
                    UHDIO[UHD] |= (UInt64)0x01 << (IOport[i] - 1);
                }

                // Inverted pattern: i = 3 gives 0xFF ^ 0x08 = 0xF7, so every line except bit i is
                // high.
                temp = (byte)(0xff ^ (0x01 << i));
                Set_TTL(device, 12, temp);
                Get_PortDB(device, 5, ref buf_read);

                if (buf_read[1] != temp)
                {
                    UHDIO[UHD] |= (UInt64)0x01 << (IOport[i] - 1);
                }
            }

            // Selects 0xfd as the socket mask after the test. This is the same value sent in the
            // enable byte of every frame.
            buf_send[0] = 0x07; // It's mean UHD_PORTC
            buf_send[1] = 0xfd; // All Sockets
            buf_send[2] = 0x00; // Reserved
            buf_send[3] = 0x00; // Reserved
            buf_send[4] = 0x00; // Reserved 
            buf_send[5] = 0x00; // Reserved
            buf_send[6] = 0xfd; // Enable Bit
            buf_send[7] = 0x00; // Disable Bit
            buf_send[8] = 0x00; // Reserved
            buf_send[9] = 0x00; // Reserved
            buf_send[10] = 0x00; // Reserved
            buf_send[11] = 0x00; // Reserved
            USB_Transfer(device, buf_send, ref buf_read);
        }
        /// <summary>
        /// Loopback check of five lines (pins 52 to 56, bits 51 to 55) on every socket whose bit is
        /// set in sockets. A failure clears FVOFVI[ii] and ORs the pin bit into UHDIO[ii]. A pass
        /// leaves both untouched, so this method can only ever clear FVOFVI entries.
        /// </summary>
        private void Check_FVOFVI(Int32 device, byte sockets)
        {
            byte[] buf_read = new byte[12];
            byte[] buf_send = new byte[12];
            byte temp = 0x01;
            Int32[] IOport = new Int32[5] { 52, 53, 54, 55, 56 };
            TVIO3V3(device);
            // The target rail and the I/O rail are both at 3V3 here, unlike Check_Port6, which
            // uses VIO2V.
            VIO3V3(device);

            // Output stays on through the whole socket loop and is set back to 0 by the last frame
            // of this method.
            buf_send[0] = 0x0E; // It's mean TVIO3V3_CERG control
            buf_send[1] = 0x1F; // 5V
            buf_send[2] = 0x00;
            buf_send[3] = 0x00;
            buf_send[4] = 0x00;
            buf_send[5] = 0x00;
            buf_send[6] = 0xfd; //All bit Enable
            buf_send[7] = 0x00; //All bit Disable
            buf_send[8] = 0x00;
            buf_send[9] = 0x00;
            buf_send[10] = 0x00;
            buf_send[11] = 0x00;
            USB_Transfer(device, buf_send, ref buf_read);

            // Sockets whose bit is clear are skipped entirely; their FVOFVI and UHDIO entries keep
            // whatever they held before.
            for (Int32 ii = 0; ii < 8; ii++)
            {
                if ((sockets & (0x01 << ii)) != 0)
                {
                    buf_send[0] = 0x07; // It's mean UHD_PORTC
                    // Selects only the current socket. For example, sockets = 0x05 and ii = 2
                    // gives 0x04.
                    buf_send[1] = (byte)(sockets & (0x01 << ii)); // All Sockets
                    buf_send[2] = 0x00; // Reserved
                    buf_send[3] = 0x00; // Reserved
                    buf_send[4] = 0x00; // Reserved 
                    buf_send[5] = 0x00; // Reserved
                    buf_send[6] = 0xfd; // Enable Bit
                    buf_send[7] = 0x00; // Disable Bit
                    buf_send[8] = 0x00; // Reserved
                    buf_send[9] = 0x00; // Reserved
                    buf_send[10] = 0x00; // Reserved
                    buf_send[11] = 0x00; // Reserved
                    USB_Transfer(device, buf_send, ref buf_read);

                    // Only five bits are tested, matching the five entries of IOport.
                    for (Int32 i = 0; i < 5; i++)
                    {
                        temp = (byte)(0x01 << i);
                        Set_TTL(device, 19, temp);
                        // Each read waits 50 ms after the write, so every selected socket costs at
                        // least 10 × 50 ms = 0.5 s.
                        System.Threading.Thread.Sleep(50);
                        // Reads port 12 after writing TTL group 19; byte 1 is compared with the
                        // whole pattern.
                        Get_PortDB(device, 12, ref buf_read);

                        if (buf_read[1] != temp)
                        {
                            FVOFVI[ii] = false;
                            UHDIO[ii] |= (UInt64)0x01 << (IOport[i] - 1);
                        }

                        // XOR against 0x1F keeps the upper three bits at 0. For example, i = 0
                        // gives 0x1E, so the read-back must also show those upper bits low to
                        // match.
                        temp = (byte)(0x1F ^ (0x01 << i));
                        Set_TTL(device, 19, temp);
                        System.Threading.Thread.Sleep(50);
                        Get_PortDB(device, 12, ref buf_read);

                        if (buf_read[1] != temp)
                        {
                            FVOFVI[ii] = false;
                            UHDIO[ii] |= (UInt64)0x01 << (IOport[i] - 1);
                        }
                    }
                }
            }

            // Socket selection returns to 0xfd once all selected sockets are done, before the rail
            // is turned off.
            buf_send[0] = 0x07; // It's mean UHD_PORTC
            buf_send[1] = 0xfd; // All Sockets
            buf_send[2] = 0x00; // Reserved
            buf_send[3] = 0x00; // Reserved
            buf_send[4] = 0x00; // Reserved
            buf_send[5] = 0x00; // Reserved
            buf_send[6] = 0xfd; // Enable Bit
            buf_send[7] = 0x00; // Disable Bit
            buf_send[8] = 0x00; // Reserved
            buf_send[9] = 0x00; // Reserved
            buf_send[10] = 0x00; // Reserved
            buf_send[11] = 0x00; // Reserved
            USB_Transfer(device, buf_send, ref buf_read);


            // Same command 0x0E as the setup frame, now with value 0 to end the output.
            buf_send[0] = 0x0E; // It's mean TVIO3V3_CERG control
            buf_send[1] = 0x00; // 0V
            buf_send[2] = 0x00; // Reserved
            buf_send[3] = 0x00; // Reserved
            buf_send[4] = 0x00; // Reserved
            buf_send[5] = 0x00; // Reserved
            buf_send[6] = 0xfd; // Enable Bit
            buf_send[7] = 0x00; // Disable Bit
            buf_send[8] = 0x00; // Reserved
            buf_send[9] = 0x00; // Reserved
            buf_send[10] = 0x00; // Reserved
            buf_send[11] = 0x00; // Reserved
            USB_Transfer(device, buf_send, ref buf_read);

        }
        /// <summary>
        /// Adjusts the VCP1 setpoint until the ADC reading on the first socket in sockets reaches
        /// Voltage. It reads channel 3 of the PIC16F689 through Get_PIC16F689_ADC and writes the
        /// setpoint with VCP1Set_SR.
        /// </summary>
        private void VCC_Compensation(Int32 device, byte sockets, float Voltage)
        {
            ushort ADC_Value = 0;
            float measureValue = 0;
            float correctValue = Voltage;
            byte socket = 0;

            // Picks the lowest set bit only. For example, sockets = 0x0C gives socket 0x04. If
            // sockets is 0, socket stays 0 and that value is passed to the ADC read.
            for (Int32 ii = 0; ii < 8; ii++)
            {
                if ((sockets & (0x01 << ii)) != 0)
                {
                    socket = (byte)(0x01 << ii);
                    break;
                }
            }

            ADC_Value = Get_PIC16F689_ADC(device, socket, 3);
            // Converts counts to volts: multiply by 0.00244140625, then by (1000 + 820) / 820. For
            // example, 1000 counts gives 2.4414 × 2.2195 ≈ 5.42 V.
            measureValue = (float)(ADC_Value * 0.00244140625 * (1000.0 + 820.0) / 820.0);

            // Exits only once the measured value reaches Voltage. Each pass raises the setpoint by
            // 0.02 and takes a fresh reading.
            while (measureValue < Voltage)
            {
                // e.g. target 5.00: the setpoint goes 5.02, 5.04, … until the reading is at least
                // 5.00.
                correctValue = (float)(correctValue + 0.02);
                VCP1Set_SR(device, correctValue);

                ADC_Value = Get_PIC16F689_ADC(device, socket, 3);
                measureValue = (float)(ADC_Value * 0.00244140625 * (1000.0 + 820.0) / 820.0);
            }

            // Backs the final setpoint off by 0.08, four steps. A loop that stopped at 5.10 leaves
            // VCP1 at 5.02.
            correctValue = (float)(correctValue - 0.08);
            VCP1Set_SR(device, correctValue);
        }
        /// <summary>
        /// Runs only if at least one USB device is enumerated. It zeroes each supply's setpoint,
        /// then its switches, then its relay, and switches the 3.3 V power off last.
        /// </summary>
        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (usbDevices.Count != 0)
            {
                Int32 device = Check_Bank_Select();
                VCP1Set_SR(device, 0);
                VCP2Set_SR(device, 0);
                SVCC_Switch_SR(device, 0, 0);
                FVCC_Switch_SR(device, 0, 0);
                // Relay state 1 is the value the handlers below write when a supply is switched
                // off. 0xfd is passed as the socket argument.
                RelaySetting(device, 0xfd, 49, 1);

                VHH1Set_SR(device, 0);
                VHH2Set_SR(device, 0);
                SVHH_Switch_SR(device, 0, 0);
                FVHH_Switch_SR(device, 0, 0);
                RelaySetting(device, 0xfd, 52, 1);

                VPPSet_SR(device, 0);
                FVPP_Switch_SR(device, 0, 0);
                // Relays 36 and 32 are set here and by no other code in this file.
                RelaySetting(device, 0xfd, 36, 1);
                RelaySetting(device, 0xfd, 32, 1);

                // Turned off only after all supplies are at 0, the same order the toggle handlers
                // use when they power down.
                TVIO_OFF(device);
                Disable3V3(device);
            }
        }

        /// <summary>
        /// First manual step: powers 3.3 V, checks for sockets, lights their LEDs and enables only
        /// step 2.
        /// </summary>
        private void step1button_Click(object sender, EventArgs e)
        {
            byte Library = 0;

            // Unlike the supply buttons, the step handlers do not reject a device value of 8 or
            // more.
            Int32 device = Check_Bank_Select();
            Voltage3V3(device);
            // The 100 ms wait gives the 3.3 V rail time to settle before Check_UHD probes the
            // sockets.
            System.Threading.Thread.Sleep(100);
            // Check_UHD returns a bitmask of detected sockets; 0 means none.
            Library = Check_UHD(device);

            if (Library == 0)
            {
                // No socket found: power is removed again and no buttons change, so the operator
                // can retry the same step.
                steplabel1.Text = "沒有找到 UHD-300GV2-TEST";
                TVIO_OFF(device);
                Disable3V3(device);
            }
            else
            {
                steplabel1.Text = "1) 請目測LED是否亮, 並用電表量測+3V3是否開啟,";
                steplabel2.Text = "U4.2 是否介於+2.7V ± 0.2V";

                // LED call gets the detected-socket mask, so only present sockets are addressed.
                Sx_LED_Green(device, Library, 0);

                // Only step2button is enabled, which forces the steps to be clicked in order.
                step1button.Enabled = false;
                step1button.Text = "步驟 1 : 檢測中";
                step2button.Enabled = true;
                step3button.Enabled = false;
                step4button.Enabled = false;
                step5button.Enabled = false;
                step6button.Enabled = false;
                step7button.Enabled = false;
                step8button.Enabled = false;
                step9button.Enabled = false;
                step10button.Enabled = false;
                step11button.Enabled = false;
                // Step 11's caption is reset at the start of a run.
                step11button.Text = "步驟 11 : Disable +3V3";
            }


        }
        /// <summary>
        /// Step 2: engages relay 55 on the detected sockets and enables only step 3.
        /// </summary>
        private void step2button_Click(object sender, EventArgs e)
        {
            byte Library = 0;

            Int32 device = Check_Bank_Select();
            Voltage3V3(device);
            System.Threading.Thread.Sleep(100);
            Library = Check_UHD(device);

            if (Library == 0)
            {
                steplabel1.Text = "沒有找到 UHD-300GV2-TEST";
                TVIO_OFF(device);
                Disable3V3(device);
            }
            else
            {
                steplabel1.Text = "2) 請使用電表量測 U4.2 是否介於+2.1V至+2.2V";
                steplabel2.Text = "U5.2 是否介於+2.7V ± 0.2V";

                // State 0 engages a relay in this sequence; the next step writes 1 to release it.
                RelaySetting(device, Library, 55, 0);

                step1button.Enabled = false;
                step1button.Text = "步驟 1 : Enable +3V3";
                step2button.Enabled = false;
                step2button.Text = "步驟 2 : 檢測中";
                step3button.Enabled = true;
                step4button.Enabled = false;
                step5button.Enabled = false;
                step6button.Enabled = false;
                step7button.Enabled = false;
                step8button.Enabled = false;
                step9button.Enabled = false;
                step10button.Enabled = false;
                step11button.Enabled = false;
            }

        }
        /// <summary>
        /// Step 3: releases relay 55 and engages relay 49, then enables only step 4.
        /// </summary>
        private void step3button_Click(object sender, EventArgs e)
        {
            byte Library = 0;

            Int32 device = Check_Bank_Select();
            Voltage3V3(device);
            System.Threading.Thread.Sleep(100);
            Library = Check_UHD(device);

            if (Library == 0)
            {
                steplabel1.Text = "沒有找到 UHD-300GV2-TEST";
                TVIO_OFF(device);
                Disable3V3(device);
            }
            else
            {
                steplabel1.Text = "3) 請使用電表量測 U5.2 是否介於+2.1V至+2.2V";
                steplabel2.Text = "U6.2 是否介於+2.7V ± 0.2V";

                // Release comes before engage, so when the steps run in order at most one of
                // relays 55, 49, 52 and 50 is at 0 at any time.
                RelaySetting(device, Library, 55, 1);
                RelaySetting(device, Library, 49, 0);

                step1button.Enabled = false;
                step2button.Enabled = false;
                // The previous step's caption changes from its in-progress text to a summary of
                // what it measured.
                step2button.Text = "步驟 2 : 手動量測 U4, U5";
                step3button.Enabled = false;
                step3button.Text = "步驟 3 : 檢測中";
                step4button.Enabled = true;
                step5button.Enabled = false;
                step6button.Enabled = false;
                step7button.Enabled = false;
                step8button.Enabled = false;
                step9button.Enabled = false;
                step10button.Enabled = false;
                step11button.Enabled = false;
            }
        }
        /// <summary>
        /// Step 4: releases relay 49 and engages relay 52, then enables only step 5.
        /// </summary>
        private void step4button_Click(object sender, EventArgs e)
        {
            byte Library = 0;

            Int32 device = Check_Bank_Select();
            Voltage3V3(device);
            System.Threading.Thread.Sleep(100);
            Library = Check_UHD(device);

            if (Library == 0)
            {
                steplabel1.Text = "沒有找到 UHD-300GV2-TEST";
                TVIO_OFF(device);
                Disable3V3(device);
            }
            else
            {
                steplabel1.Text = "4) 請使用電表量測 U6.2 是否介於+2.1V至+2.2V";
                steplabel2.Text = "U7.2 是否介於+2.7V ± 0.2V";

                // Same release-then-engage order as step 3, shifted one relay along.
                RelaySetting(device, Library, 49, 1);
                RelaySetting(device, Library, 52, 0);

                step1button.Enabled = false;
                step2button.Enabled = false;
                step3button.Enabled = false;
                step3button.Text = "步驟 3 : 手動量測 U5, U6";
                step4button.Enabled = false;
                step4button.Text = "步驟 4 : 檢測中";
                step5button.Enabled = true;
                step6button.Enabled = false;
                step7button.Enabled = false;
                step8button.Enabled = false;
                step9button.Enabled = false;
                step10button.Enabled = false;
                step11button.Enabled = false;
            }
        }
        /// <summary>
        /// Step 5: releases relay 52, engages relay 50 and enables step6button.
        /// </summary>
        private void step5button_Click(object sender, EventArgs e)
        {
            byte Library = 0;

            Int32 device = Check_Bank_Select();
            Voltage3V3(device);
            System.Threading.Thread.Sleep(100);
            Library = Check_UHD(device);

            if (Library == 0)
            {
                steplabel1.Text = "沒有找到 UHD-300GV2-TEST";
                TVIO_OFF(device);
                Disable3V3(device);
            }
            else
            {
                steplabel1.Text = "5) 請使用電表量測 U7.2 是否介於+2.1V至+2.2V";
                steplabel2.Text = "U8.2 是否介於+2.7V ± 0.2V";

                // After this, relay 50 is the one left engaged, and the following step is expected
                // to release it.
                RelaySetting(device, Library, 52, 1);
                RelaySetting(device, Library, 50, 0);

                step1button.Enabled = false;
                step2button.Enabled = false;
                step3button.Enabled = false;
                step4button.Enabled = false;
                step4button.Text = "步驟 4 : 手動量測 U6, U7";
                step5button.Enabled = false;
                step5button.Text = "步驟 5 : 檢測中";
                step6button.Enabled = true;
                step7button.Enabled = false;
                step8button.Enabled = false;
                step9button.Enabled = false;
                step10button.Enabled = false;
                step11button.Enabled = false;
            }
        }


        // ------------------------------------------------------------------
        // V C P S E T
        // ------------------------------------------------------------------
        private void button_VCP1_Click_old(object sender, EventArgs e)
        {
            // On/off toggle for VCP1 that stores its state in the button caption: "VCP1" means
            // off, "Testing" means on. It uses the first set of status panels and the groupBox and
            // btn_START controls.
            Int32 device;
            float Voltage_SR;
            byte UHD = 0;
            FlowLayoutPanel[] UHDStatusArray = new FlowLayoutPanel[8] { flowLayoutPanel1, flowLayoutPanel2, flowLayoutPanel3, flowLayoutPanel4, flowLayoutPanel5, flowLayoutPanel6, flowLayoutPanel7, flowLayoutPanel8 };
            device = Check_Bank_Select();

            // A device value of 8 or more is treated as a hardware fault and aborts before
            // anything is sent.
            if (device >= 8)
            {
                MessageBox.Show(this, "Error Detected on hardware !\n\r", "ALL-300G2 Status", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }


            // float.Parse throws on text that is not a number, using the current culture.
            Voltage_SR = float.Parse(textBox_VCC.Text, System.Globalization.NumberStyles.Float);

            // Clamps the request to the range 0 to 5 V. A value of exactly 5 also passes through
            // here, and the textbox is rewritten so it shows the value actually used.
            if (Voltage_SR >= 5)
            {
                Voltage_SR = 5;
                textBox_VCC.Text = Voltage_SR.ToString();
            }

            if (Voltage_SR < 0)
            {
                Voltage_SR = 0;
                textBox_VCC.Text = Voltage_SR.ToString();
            }

            // The caption decides the direction: the off caption means switch on, any other
            // caption means switch off.
            if (button_SVCP1.Text == "VCP1")
            {
                Voltage3V3(device);
                System.Threading.Thread.Sleep(100);
                UHD = Check_UHD(device);

                // One panel per socket bit. For UHD = 0x05, panels 1, 3, 4, 5, 6 and 7 get a red
                // "UHD not found" label, and panels 0 and 2 stay clear.
                for (int i = 0; i < 8; i++)
                {
                    UHDStatusArray[i].BackColor = Color.Transparent;
                    UHDStatusArray[i].Controls.Clear();

                    if ((UHD & (0x01 << i)) == 0)
                    {
                        UHDStatusArray[i].BackColor = Color.WhiteSmoke;

                        Label _lblTemp = new Label();
                        _lblTemp.AutoSize = true;
                        _lblTemp.Text = "UHD not found";
                        _lblTemp.ForeColor = Color.Red;
                        _lblTemp.Parent = UHDStatusArray[i];
                    }
                }

                // With no sockets the caption is left at "VCP1", so the next click tries to switch
                // on again.
                if (UHD == 0)
                {
                    TVIO_OFF(device);
                    Disable3V3(device);
                }
                else
                {
                    Sx_LED_Green(device, UHD, 0);
                    // Relay 50 is always engaged. Relay 49 is engaged only for 3.6 V or less: 3.3
                    // V engages both, 5.0 V only relay 50.
                    RelaySetting(device, UHD, 50, 0);
                    if (Voltage_SR <= 3.6)
                        RelaySetting(device, UHD, 49, 0);
                    // Setting the caption to "Testing" makes the next click take the switch-off
                    // branch.
                    button_SVCP1.Text = "Testing";
                    button_SVCP2.Enabled = false;
                    btn_START.Enabled = false;

                    // The setpoint is written before the sockets are switched onto the supply.
                    VCP1Set_SR(device, Voltage_SR);
                    SVCC_Switch_SR(device, UHD, 0);
                }
            }
            else
            {
                button_SVCP1.Text = "VCP1";
                button_SVCP2.Enabled = true;

                // The 3.3 V rail is dropped and the other groups re-enabled only when every other
                // supply button shows its off caption, so another active supply keeps power.
                if (button_SVHH1.Text == "VHH1" && button_SVHH2.Text == "VHH2"
                    && button_FVPP1.Text == "VPP1" && button_FVPP2.Text == "VPP2")
                {
                    Disable3V3(device);
                    groupBox_VHH.Enabled = true;
                    groupBox_VPP.Enabled = true;
                    btn_START.Enabled = true;

                    for (int i = 0; i < 8; i++)
                    {
                        UHDStatusArray[i].BackColor = Color.Transparent;
                        UHDStatusArray[i].Controls.Clear();
                    }
                }

                // Switch-off order: setpoint to 0, switch cleared, relay released.
                VCP1Set_SR(device, 0);
                SVCC_Switch_SR(device, 0, 0);
                RelaySetting(device, UHD, 49, 1);
            }
        }

        /// <summary>
        /// On/off toggle for VCP1 on the second set of status panels, with "SVCP1" as the off
        /// caption. While VCP1 is on it disables the sibling buttons and textBox_VCC, and it passes
        /// ALL300G to VCP1Set_SR.
        /// </summary>
        private void button_SVCP1_Click(object sender, EventArgs e)
        {
            Int32 device;
            float Voltage_SR;
            byte UHD = 0;
            FlowLayoutPanel[] UHDStatusArray = new FlowLayoutPanel[8] { flowLayoutPanel11, flowLayoutPanel22, flowLayoutPanel33, flowLayoutPanel44, flowLayoutPanel55, flowLayoutPanel66, flowLayoutPanel77, flowLayoutPanel88 };

            device = Check_Bank_Select();

            if (device >= 8)
            {
                MessageBox.Show(this, "Error Detected on hardware !\n\r", "ALL-300G2 Status", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Same parse-and-clamp to the 0 to 5 V range as the other VCC handlers.
            Voltage_SR = float.Parse(textBox_VCC.Text, System.Globalization.NumberStyles.Float);

            if (Voltage_SR >= 5)
            {
                Voltage_SR = 5;
                textBox_VCC.Text = Voltage_SR.ToString();
            }

            if (Voltage_SR < 0)
            {
                Voltage_SR = 0;
                textBox_VCC.Text = Voltage_SR.ToString();
            }
            
            if (button_SVCP1.Text == "SVCP1")
            {
                Voltage3V3(device);
                System.Threading.Thread.Sleep(100);
                // UHD is filled only in this branch; in the switch-off branch it keeps its initial
                // 0.
                UHD = Check_UHD(device);

                for (int i = 0; i < 8; i++)
                {
                    UHDStatusArray[i].BackColor = Color.Transparent;
                    UHDStatusArray[i].Controls.Clear();

                    if ((UHD & (0x01 << i)) == 0)
                    {
                        UHDStatusArray[i].BackColor = Color.WhiteSmoke;

                        Label _lblTemp = new Label();
                        _lblTemp.AutoSize = true;
                        _lblTemp.Text = "UHD not found";
                        _lblTemp.ForeColor = Color.Red;
                        _lblTemp.Parent = UHDStatusArray[i];
                    }
                }

                if (UHD == 0)
                {
                    TVIO_OFF(device);
                    Disable3V3(device);
                }
                else
                {
                    // _bTabControl is false while this supply is on, and is set back to true only
                    // when no supply group is active.
                    _bTabControl = false;
                    Sx_LED_Green(device, UHD, 0);
                    RelaySetting(device, UHD, 50, 0);
                    // Relay 49 is engaged only for 3.6 V or less, the same threshold as the older
                    // handler.
                    if (Voltage_SR <= 3.6)
                        RelaySetting(device, UHD, 49, 0);
                    button_SVCP1.Text = "Testing";
                    button_SVCP2.Enabled = false;
                    button_FVCP1.Enabled = false;
                    // Disabling textBox_VCC also serves as a busy flag: the VHH handlers read
                    // textBox_VCC.Enabled to decide whether 3.3 V may be turned off.
                    textBox_VCC.Enabled = false;

                    VCP1Set_SR(device, Voltage_SR, ALL300G);
                    // The detected mask goes in the first slot of SVCC_Switch_SR, which the VCP1
                    // handlers use.
                    SVCC_Switch_SR(device, UHD, 0);
                }
            }
            else
            {
                button_SVCP1.Text = "SVCP1";
                button_SVCP2.Enabled = true;
                button_FVCP1.Enabled = true;
                textBox_VCC.Enabled = true;

                // An enabled VHH and VPP textbox means those groups are idle. The VHH handlers
                // disable textBox_VHH while on, so only then is 3.3 V removed.
                if (textBox_VHH.Enabled && textBox_VPP.Enabled)
                {
                    Disable3V3(device);
                    _bTabControl = true;
                    for (int i = 0; i < 8; i++)
                    {
                        UHDStatusArray[i].BackColor = Color.Transparent;
                        UHDStatusArray[i].Controls.Clear();
                    }
                }

                // Zeroes VCP1 and clears both SVCC slots before releasing relays 50 and 49.
                VCP1Set_SR(device, 0, ALL300G);
                SVCC_Switch_SR(device, 0, 0);
                RelaySetting(device, UHD, 50, 1);
                RelaySetting(device, UHD, 49, 1);
            }
            
        }

        /// <summary>
        /// Same toggle as SVCP1 but for VCP2: it uses "SVCP2" as the off caption, relay 51 instead
        /// of 50, and the second slot of SVCC_Switch_SR.
        /// </summary>
        private void button_SVCP2_Click(object sender, EventArgs e)
        {
            Int32 device;
            float Voltage_SR;
            byte UHD = 0;
            FlowLayoutPanel[] UHDStatusArray = new FlowLayoutPanel[8] { flowLayoutPanel11, flowLayoutPanel22, flowLayoutPanel33, flowLayoutPanel44, flowLayoutPanel55, flowLayoutPanel66, flowLayoutPanel77, flowLayoutPanel88 };

            device = Check_Bank_Select();

            if (device >= 8)
            {
                MessageBox.Show(this, "Error Detected on hardware !\n\r", "ALL-300G2 Status", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            Voltage_SR = float.Parse(textBox_VCC.Text, System.Globalization.NumberStyles.Float);

            if (Voltage_SR >= 5)
            {
                Voltage_SR = 5;
                textBox_VCC.Text = Voltage_SR.ToString();
            }

            if (Voltage_SR < 0)
            {
                Voltage_SR = 0;
                textBox_VCC.Text = Voltage_SR.ToString();
            }

            // The caption is this handler's only on/off state; SVCP1 is disabled while this supply
            // is on.
            if (button_SVCP2.Text == "SVCP2")
            {
                Voltage3V3(device);
                System.Threading.Thread.Sleep(100);
                UHD = Check_UHD(device);

                for (int i = 0; i < 8; i++)
                {
                    UHDStatusArray[i].BackColor = Color.Transparent;
                    UHDStatusArray[i].Controls.Clear();

                    if ((UHD & (0x01 << i)) == 0)
                    {
                        UHDStatusArray[i].BackColor = Color.WhiteSmoke;

                        Label _lblTemp = new Label();
                        _lblTemp.AutoSize = true;
                        _lblTemp.Text = "UHD not found";
                        _lblTemp.ForeColor = Color.Red;
                        _lblTemp.Parent = UHDStatusArray[i];
                    }
                }

                if (UHD == 0)
                {
                    TVIO_OFF(device);
                    Disable3V3(device);
                }
                else
                {
                    _bTabControl = false;
                    Sx_LED_Green(device, UHD, 0);
                    // Relay 51 marks VCP2; relay 49 is shared with VCP1 and follows the same 3.6 V
                    // threshold.
                    RelaySetting(device, UHD, 51, 0);
                    if (Voltage_SR <= 3.6)
                        RelaySetting(device, UHD, 49, 0);
                    button_SVCP2.Text = "Testing";
                    button_SVCP1.Enabled = false;
                    button_FVCP1.Enabled = false;
                    textBox_VCC.Enabled = false;

                    // VCP2Set_SR is called without the ALL300G argument that the VCP1 handler
                    // passes.
                    VCP2Set_SR(device, Voltage_SR);
                    // The mask goes in the second argument, leaving the first slot, used by VCP1,
                    // at 0.
                    SVCC_Switch_SR(device, 0, UHD);
                }
            }
            else
            {
                button_SVCP2.Text = "SVCP2";
                button_SVCP1.Enabled = true;
                button_FVCP1.Enabled = true;
                textBox_VCC.Enabled = true;

                if (textBox_VHH.Enabled && textBox_VPP.Enabled)
                {
                    Disable3V3(device);
                    _bTabControl = true;
                    for (int i = 0; i < 8; i++)
                    {
                        UHDStatusArray[i].BackColor = Color.Transparent;
                        UHDStatusArray[i].Controls.Clear();
                    }
                }

                VCP2Set_SR(device, 0);
                SVCC_Switch_SR(device, 0, 0);
                // Releases relay 51 and then the shared relay 49.
                RelaySetting(device, UHD, 51, 1);
                RelaySetting(device, UHD, 49, 1);
            }
           
        }


        /// <summary>
        /// On/off toggle for VHH1 on the first set of status panels, with "VHH1" as the off
        /// caption. It uses relays 53 and 52 and switches sockets with FVHH_Switch_SR.
        /// </summary>
        private void button_VHH1_Click_old(object sender, EventArgs e)
        {
            Int32 device;
            float Voltage_HH;
            byte UHD = 0;
            FlowLayoutPanel[] UHDStatusArray = new FlowLayoutPanel[8] { flowLayoutPanel1, flowLayoutPanel2, flowLayoutPanel3, flowLayoutPanel4, flowLayoutPanel5, flowLayoutPanel6, flowLayoutPanel7, flowLayoutPanel8 };
            device = Check_Bank_Select();

            if (device >= 8)
            {
                MessageBox.Show(this, "Error Detected on hardware !\n\r", "ALL-300G2 Status", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // VHH accepts up to 12.5 V. Values above 12.5 are cut to 12.5 and negative values to
            // 0, and the textbox is rewritten to show the value used.
            Voltage_HH = float.Parse(textBox_VHH.Text, System.Globalization.NumberStyles.Float);

            if (Voltage_HH > 12.5)
            {
                Voltage_HH = 12.5f;
                textBox_VHH.Text = Voltage_HH.ToString();
            }

            if (Voltage_HH < 0)
            {
                Voltage_HH = 0;
                textBox_VHH.Text = Voltage_HH.ToString();
            }

            if (button_SVHH1.Text == "VHH1")
            {
                Voltage3V3(device);
                System.Threading.Thread.Sleep(100);
                UHD = Check_UHD(device);

                for (int i = 0; i < 8; i++)
                {
                    UHDStatusArray[i].BackColor = Color.Transparent;
                    UHDStatusArray[i].Controls.Clear();

                    if ((UHD & (0x01 << i)) == 0)
                    {
                        UHDStatusArray[i].BackColor = Color.WhiteSmoke;

                        Label _lblTemp = new Label();
                        _lblTemp.AutoSize = true;
                        _lblTemp.Text = "UHD not found";
                        _lblTemp.ForeColor = Color.Red;
                        _lblTemp.Parent = UHDStatusArray[i];
                    }
                }

                if (UHD == 0)
                {
                    TVIO_OFF(device);
                    Disable3V3(device);
                }
                else
                {
                    Sx_LED_Green(device, UHD, 0);
                    RelaySetting(device, UHD, 53, 0);
                    // Relay 52 is engaged only for 3.6 V or less. For example, 12.0 V engages only
                    // relay 53.
                    if (Voltage_HH <= 3.6)
                        RelaySetting(device, UHD, 52, 0);
                    button_SVHH1.Text = "Testing";
                    button_SVHH2.Enabled = false;
                    btn_START.Enabled = false;

                    VHH1Set_SR(device, Voltage_HH);
                    FVHH_Switch_SR(device, UHD, 0);
                }
            }
            else
            {
                button_SVHH1.Text = "VHH1";
                button_SVHH2.Enabled = true;

                // The 3.3 V rail is dropped only if all VCP and VPP buttons show their off
                // captions.
                if (button_SVCP1.Text == "VCP1" && button_SVCP2.Text == "VCP2"
                    && button_FVPP1.Text == "VPP1" && button_FVPP2.Text == "VPP2")
                {
                    Disable3V3(device);
                    groupBox_VCC.Enabled = true;
                    groupBox_VPP.Enabled = true;
                    btn_START.Enabled = true;

                    for (int i = 0; i < 8; i++)
                    {
                        UHDStatusArray[i].BackColor = Color.Transparent;
                        UHDStatusArray[i].Controls.Clear();
                    }
                }

                // Switch-off order: setpoint to 0, FVHH switch cleared, relay 52 released.
                VHH1Set_SR(device, 0);
                FVHH_Switch_SR(device, 0, 0);
                RelaySetting(device, UHD, 52, 1);
            }
        }

        /// <summary>
        /// On/off toggle for VHH1 on the second set of status panels, with "SVHH1" as the off
        /// caption. It passes ALL300G to VHH1Set_SR and uses the first slot of SVHH_Switch_SR.
        /// </summary>
        private void button_SVHH1_Click(object sender, EventArgs e)
        {
            Int32 device;
            float Voltage_HH;
            byte UHD = 0;
            FlowLayoutPanel[] UHDStatusArray = new FlowLayoutPanel[8] { flowLayoutPanel11, flowLayoutPanel22, flowLayoutPanel33, flowLayoutPanel44, flowLayoutPanel55, flowLayoutPanel66, flowLayoutPanel77, flowLayoutPanel88 };

            device = Check_Bank_Select();

            if (device >= 8)
            {
                MessageBox.Show(this, "Error Detected on hardware !\n\r", "ALL-300G2 Status", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Same parse and 0 to 12.5 V clamp as the older VHH handler.
            Voltage_HH = float.Parse(textBox_VHH.Text, System.Globalization.NumberStyles.Float);

            if (Voltage_HH > 12.5)
            {
                Voltage_HH = 12.5f;
                textBox_VHH.Text = Voltage_HH.ToString();
            }

            if (Voltage_HH < 0)
            {
                Voltage_HH = 0;
                textBox_VHH.Text = Voltage_HH.ToString();
            }

            if (button_SVHH1.Text == "SVHH1")
            {
                Voltage3V3(device);
                System.Threading.Thread.Sleep(100);
                UHD = Check_UHD(device);

                for (int i = 0; i < 8; i++)
                {
                    UHDStatusArray[i].BackColor = Color.Transparent;
                    UHDStatusArray[i].Controls.Clear();

                    if ((UHD & (0x01 << i)) == 0)
                    {
                        UHDStatusArray[i].BackColor = Color.WhiteSmoke;

                        Label _lblTemp = new Label();
                        _lblTemp.AutoSize = true;
                        _lblTemp.Text = "UHD not found";
                        _lblTemp.ForeColor = Color.Red;
                        _lblTemp.Parent = UHDStatusArray[i];
                    }
                }

                if (UHD == 0)
                {
                    TVIO_OFF(device);
                    Disable3V3(device);
                }
                else
                {
                    // _bTabControl is false while this supply is on, matching the VCC handlers.
                    _bTabControl = false;
                    Sx_LED_Green(device, UHD, 0);
                    // Relay 53 always; relay 52 only for 3.6 V or less.
                    RelaySetting(device, UHD, 53, 0);
                    if (Voltage_HH <= 3.6)
                        RelaySetting(device, UHD, 52, 0);
                    button_SVHH1.Text = "Testing";
                    button_SVHH2.Enabled = false;
                    button_FVHH1.Enabled = false;
                    button_FVHH2.Enabled = false;
                    // Disabling textBox_VHH also signals the VCC handlers that a VHH supply is
                    // active.
                    textBox_VHH.Enabled = false;

                    VHH1Set_SR(device, Voltage_HH, ALL300G);
                    SVHH_Switch_SR(device, UHD, 0);
                }
            }
            else
            {
                button_SVHH1.Text = "SVHH1";
                button_SVHH2.Enabled = true;
                button_FVHH1.Enabled = true;
                button_FVHH2.Enabled = true;
                textBox_VHH.Enabled = true;

                // 3.3 V is removed only when both the VCC and VPP textboxes are enabled, meaning
                // those groups are idle.
                if (textBox_VCC.Enabled && textBox_VPP.Enabled)
                {
                    Disable3V3(device);
                    _bTabControl = true;
                    for (int i = 0; i < 8; i++)
                    {
                        UHDStatusArray[i].BackColor = Color.Transparent;
                        UHDStatusArray[i].Controls.Clear();
                    }
                }

                // Zeroes VHH1, clears both SVHH slots, then releases relays 53 and 52.
                VHH1Set_SR(device, 0, ALL300G);
                SVHH_Switch_SR(device, 0, 0);
                RelaySetting(device, UHD, 53, 1);
                RelaySetting(device, UHD, 52, 1);
            }
        }

        /// <summary>
        /// Same toggle as SVHH1 but for VHH2: it uses "SVHH2" as the off caption, relay 54 instead
        /// of 53, and the second slot of SVHH_Switch_SR.
        /// </summary>
        private void button_SVHH2_Click(object sender, EventArgs e)
        {
            Int32 device;
            float Voltage_HH;
            byte UHD = 0;
            FlowLayoutPanel[] UHDStatusArray = new FlowLayoutPanel[8] { flowLayoutPanel11, flowLayoutPanel22, flowLayoutPanel33, flowLayoutPanel44, flowLayoutPanel55, flowLayoutPanel66, flowLayoutPanel77, flowLayoutPanel88 };

            device = Check_Bank_Select();

            if (device >= 8)
            {
                MessageBox.Show(this, "Error Detected on hardware !\n\r", "ALL-300G2 Status", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            Voltage_HH = float.Parse(textBox_VHH.Text, System.Globalization.NumberStyles.Float);

            if (Voltage_HH > 12.5)
            {
                Voltage_HH = 12.5f;
                textBox_VHH.Text = Voltage_HH.ToString();
            }

            if (Voltage_HH < 0)
            {
                Voltage_HH = 0;
                textBox_VHH.Text = Voltage_HH.ToString();
            }

            if (button_SVHH2.Text == "SVHH2")
            {
                Voltage3V3(device);
                System.Threading.Thread.Sleep(100);
                UHD = Check_UHD(device);

                for (int i = 0; i < 8; i++)
                {
                    UHDStatusArray[i].BackColor = Color.Transparent;
                    UHDStatusArray[i].Controls.Clear();

                    if ((UHD & (0x01 << i)) == 0)
                    {
                        UHDStatusArray[i].BackColor = Color.WhiteSmoke;

                        Label _lblTemp = new Label();
                        _lblTemp.AutoSize = true;
                        _lblTemp.Text = "UHD not found";
                        _lblTemp.ForeColor = Color.Red;
                        _lblTemp.Parent = UHDStatusArray[i];
                    }
                }

                if (UHD == 0)
                {
                    TVIO_OFF(device);
                    Disable3V3(device);
                }
                else
                {
                    _bTabControl = false;
                    Sx_LED_Green(device, UHD, 0);
                    // Relay 54 marks VHH2; relay 52 is shared with VHH1 and uses the same 3.6 V
                    // threshold.
                    RelaySetting(device, UHD, 54, 0);
                    if (Voltage_HH <= 3.6)
                        RelaySetting(device, UHD, 52, 0);
                    button_SVHH2.Text = "Testing";
                    button_SVHH1.Enabled = false;
                    button_FVHH1.Enabled = false;
                    button_FVHH2.Enabled = false;
                    textBox_VHH.Enabled = false;

                    VHH2Set_SR(device, Voltage_HH, ALL300G);
                    // The mask goes in the second argument, leaving VHH1's slot at 0.
                    SVHH_Switch_SR(device, 0, UHD);
                }
            }
            else
            {
                button_SVHH2.Text = "SVHH2";
                button_SVHH1.Enabled = true;
                button_FVHH1.Enabled = true;
                button_FVHH2.Enabled = true;
                textBox_VHH.Enabled = true;

                // 3.3 V and _bTabControl are restored only when the VCC and VPP textboxes are both
                // enabled.
                if (textBox_VCC.Enabled && textBox_VPP.Enabled)
                {
                    Disable3V3(device);
                    _bTabControl = true;
                    for (int i = 0; i < 8; i++)
                    {
                        UHDStatusArray[i].BackColor = Color.Transparent;
                        UHDStatusArray[i].Controls.Clear();
                    }
                }

                VHH2Set_SR(device, 0, ALL300G);
                SVHH_Switch_SR(device, 0, 0);
                // Releases relay 54 and then the shared relay 52 after the supply is zeroed and
                // the switch cleared.
                RelaySetting(device, UHD, 54, 1);
                RelaySetting(device, UHD, 52, 1);
            }
        }

    }
}
