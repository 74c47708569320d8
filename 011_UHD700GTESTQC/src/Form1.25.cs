/*
 * Drives a multi-site board test station from WinForms handlers. It covers steps 6 to 11 of a
 * manual meter-check sequence, toggle buttons that force the VPP, VCC and VHH rails, tab switching
 * with site selection, and the FX3 commands that load an FPGA bitstream, reset, and check a board
 * header. Each hardware handler first picks a bank with Check_Bank_Select, switches 3V3 on, waits
 * 100 ms, and then reads a presence byte from Check_UHD, where bit i stands for site i. The step
 * buttons form a chain in which each handler enables only the next button and moves a relay along
 * a fixed order. The force buttons keep their on/off state in their own captions and in which
 * value textboxes are enabled, and they share the _bTabControl flag. PS_Configuration reports its
 * outcome as numeric codes and sends failure text to ShowMsg or Msg depending on the page field
 * set by tab selection.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Globalization;
using System.Drawing;
using CyUSB;

namespace UHD_700G_TEST_QC
{
  public partial class Form1 : Form
  {
        /// <summary>
        /// Step 6 of the manual sequence: re-powers 3V3, confirms that at least one site answers,
        /// shows the meter instructions and moves the relay chain on by one. Steps 6 to 11 walk
        /// relays 50, 53, 36, 51, 54 and 32 in that order, each step returning the relay the
        /// previous step drove to 0 back to 1 and then driving its own relay to 0.
        /// </summary>
        private void step6button_Click(object sender, EventArgs e)
        {
            byte ReadData = 0;

            int device;
            device = Check_Bank_Select();

            // 3V3 is switched on and given 100 ms before Check_UHD, the same order every hardware
            // handler in this file uses before reading the presence byte.
            Voltage3V3(device);
            Thread.Sleep(100);

            // ReadData is the site presence mask (bit i is site i, as the force buttons show when
            // they mark panels); 0 means no site answered.
            ReadData = Check_UHD(device);

            // When no site answers, TVIO and 3V3 are turned off and no button changes state, so
            // the operator can press this same step again.
            if (ReadData == 0)
            {
                steplabel1.Text = "沒有找到 UHD-300GV2-TEST";

                TVIO_OFF(device);
                Disable3V3(device);
            }
            else
            {
                steplabel1.Text = "6) 請使用電表量測 U8.2 是否介於+2.1V至+2.2V";
                steplabel2.Text = "U9.2 是否介於+2.7V ± 0.2V";
                // Releasing relay 50 before driving 53 to 0 keeps the chain moving one relay at a
                // time; swapping these two lines would briefly leave both at 0.
                RelaySetting(device, ReadData, 50, (byte)1);//all-300g2 relay
                RelaySetting(device, ReadData, 53, (byte)0);//all-300g2 relay
                // Only the next step's button stays enabled. The previous step gets its finished
                // caption and this step gets the in-progress caption, so the steps can only be run
                // in order.
                step1button.Enabled = false;
                step2button.Enabled = false;
                step3button.Enabled = false;
                step4button.Enabled = false;
                step5button.Enabled = false;
                step5button.Text = "步驟 5 : 手動量測 U7, U8";
                step6button.Enabled = false;
                step6button.Text = "步驟 6 : 檢測中";
                step7button.Enabled = true;
                step8button.Enabled = false;
                step9button.Enabled = false;
                step10button.Enabled = false;
                step11button.Enabled = false;
            }
        }

        /// <summary>
        /// Same flow as step 6, one place further along the relay chain: releases 53, drives 36 to
        /// 0, and hands control to step 8.
        /// </summary>
        private void step7button_Click(object sender, EventArgs e)
        {
            byte ReadData = 0;

            int device;
            device = Check_Bank_Select();

            Voltage3V3(device);
            Thread.Sleep(100);

            ReadData = Check_UHD(device);

            if (ReadData == 0)
            {
                steplabel1.Text = "沒有找到 UHD-300GV2-TEST";

                TVIO_OFF(device);
                Disable3V3(device);
            }
            else
            {
                steplabel1.Text = "7) 請使用電表量測 U9.2 是否介於+2.1V至+2.2V";
                steplabel2.Text = "U10.2 是否介於+2.7V ± 0.2V";
                RelaySetting(device, ReadData, 53, (byte)1);//all-300g2 relay
                RelaySetting(device, ReadData, 36, (byte)0);//all-300g2 relay
                step1button.Enabled = false;
                step2button.Enabled = false;
                step3button.Enabled = false;
                step4button.Enabled = false;
                step5button.Enabled = false;
                step6button.Enabled = false;
                step6button.Text = "步驟 6 : 手動量測 U8, U9";
                step7button.Enabled = false;
                step7button.Text = "步驟 7 : 檢測中";
                step8button.Enabled = true;
                step9button.Enabled = false;
                step10button.Enabled = false;
                step11button.Enabled = false;
            }
        }

        /// <summary>
        /// Same flow, releasing 36 and driving 51 to 0 before enabling step 9.
        /// </summary>
        private void step8button_Click(object sender, EventArgs e)
        {
            byte ReadData = 0;

            int device;
            device = Check_Bank_Select();

            Voltage3V3(device);
            Thread.Sleep(100);

            ReadData = Check_UHD(device);

            if (ReadData == 0)
            {
                steplabel1.Text = "沒有找到 UHD-300GV2-TEST";

                TVIO_OFF(device);
                Disable3V3(device);
            }
            else
            {
                steplabel1.Text = "8) 請使用電表量測 U10.2 是否介於+2.1V至+2.2V";
                steplabel2.Text = "U11.2 是否介於+2.7V ± 0.2V";
                RelaySetting(device, ReadData, 36, (byte)1);//all-300g2 relay
                RelaySetting(device, ReadData, 51, (byte)0);//all-300g2 relay
                step1button.Enabled = false;
                step2button.Enabled = false;
                step3button.Enabled = false;
                step4button.Enabled = false;
                step5button.Enabled = false;
                step6button.Enabled = false;
                step7button.Enabled = false;
                step7button.Text = "步驟 7 : 手動量測 U9, U10";
                step8button.Enabled = false;
                step8button.Text = "步驟 8 : 檢測中";
                step9button.Enabled = true;
                step10button.Enabled = false;
                step11button.Enabled = false;
            }
        }

        /// <summary>
        /// Same flow, releasing 51 and driving 54 to 0 before enabling step 10.
        /// </summary>
        private void step9button_Click(object sender, EventArgs e)
        {
            byte ReadData = 0;

            int device;
            device = Check_Bank_Select();

            Voltage3V3(device);
            Thread.Sleep(100);

            ReadData = Check_UHD(device);

            if (ReadData == 0)
            {
                steplabel1.Text = "沒有找到 UHD-300GV2-TEST";

                TVIO_OFF(device);
                Disable3V3(device);
            }
            else
            {
                steplabel1.Text = "9) 請使用電表量測 U11.2 是否介於+2.1V至+2.2V";
                steplabel2.Text = "U12.2 是否介於+2.7V ± 0.2V";
                RelaySetting(device, ReadData, 51, (byte)1);//all-300g2 relay
                RelaySetting(device, ReadData, 54, (byte)0);//all-300g2 relay
                step1button.Enabled = false;
                step2button.Enabled = false;
                step3button.Enabled = false;
                step4button.Enabled = false;
                step5button.Enabled = false;
                step6button.Enabled = false;
                step7button.Enabled = false;
                step8button.Enabled = false;
                step8button.Text = "步驟 8 : 手動量測 U10, U11";
                step9button.Enabled = false;
                step9button.Text = "步驟 9 : 檢測中";
                step10button.Enabled = true;
                step11button.Enabled = false;
            }
        }

        /// <summary>
        /// Same flow, releasing 54 and driving 32 to 0; step 11 is the next and last button
        /// enabled.
        /// </summary>
        private void step10button_Click(object sender, EventArgs e)
        {
            byte ReadData = 0;

            int device;
            device = Check_Bank_Select();

            Voltage3V3(device);
            Thread.Sleep(100);

            ReadData = Check_UHD(device);

            if (ReadData == 0)
            {
                steplabel1.Text = "沒有找到 UHD-300GV2-TEST";

                TVIO_OFF(device);
                Disable3V3(device);
            }
            else
            {
                steplabel1.Text = "10) 請使用電表量測 U12.2 是否介於+2.1V至+2.2V";
                steplabel2.Text = "U4.2 是否介於+2.7V ± 0.2V";
                RelaySetting(device, ReadData, 54, (byte)1);//all-300g2 relay
                RelaySetting(device, ReadData, 32, (byte)0);//all-300g2 relay
                step1button.Enabled = false;
                step2button.Enabled = false;
                step3button.Enabled = false;
                step4button.Enabled = false;
                step5button.Enabled = false;
                step6button.Enabled = false;
                step7button.Enabled = false;
                step8button.Enabled = false;
                step9button.Enabled = false;
                step9button.Text = "步驟 9 : 手動量測 U11, U12";
                step10button.Enabled = false;
                step10button.Text = "步驟 10 : 檢測中";
                step11button.Enabled = true;
            }
        }

        /// <summary>
        /// Final step: releases relay 32, switches TVIO and 3V3 off, and re-enables step1button so
        /// a new cycle can start, with every other step button left disabled.
        /// </summary>
        private void step11button_Click(object sender, EventArgs e)
        {
            byte ReadData = 0;

            int device;
            device = Check_Bank_Select();

            Voltage3V3(device);
            Thread.Sleep(100);

            ReadData = Check_UHD(device);

            if (ReadData == 0)
            {
                steplabel1.Text = "沒有找到 UHD-300GV2-TEST";

                TVIO_OFF(device);
                Disable3V3(device);
            }
            else
            {
                steplabel1.Text = "11) 請目測LED是否熄滅, 並用電表量測+3V3是否關閉";
                steplabel2.Text = "+3V3關閉狀態約為+1.8V左右";
                // Relay 32 goes back to 1 before power is removed, so the chain of relays used by
                // steps 6 to 11 ends with all of them at 1.
                RelaySetting(device, ReadData, 32, (byte)1);//all-300g2 relay
                TVIO_OFF(device);
                Disable3V3(device);
                step1button.Enabled = true;
                step2button.Enabled = false;
                step3button.Enabled = false;
                step4button.Enabled = false;
                step5button.Enabled = false;
                step6button.Enabled = false;
                step7button.Enabled = false;
                step8button.Enabled = false;
                step9button.Enabled = false;
                step10button.Enabled = false;
                step10button.Text = "步驟 10 : 手動量測 U12, U4";
                step11button.Enabled = false;
                step11button.Text = "步驟 11 : 檢測中";
            }
        }

        /// <summary>
        /// Toggles forcing VPP on the first channel. The caption "FVPP1" means idle, and pressing
        /// it starts the force and changes the caption to "Testing". Pressing again stops the force
        /// and restores the caption. The handler passes the presence mask as the first mask
        /// argument of FVPP_Switch_SR, while the FVPP2 handler passes it as the second.
        /// </summary>
        private void button_FVPP1_Click(object sender, EventArgs e)
        {
            int device;
            float VPP;

            byte ReadData = 0;
            // Panel i shows the state of site i, matching bit i of ReadData; the force buttons use
            // panels 11 to 88, and tab page 1 clears panels 1 to 8.
            System.Windows.Forms.FlowLayoutPanel[] BoardLayoutPanel = new System.Windows.Forms.FlowLayoutPanel[8]
                {flowLayoutPanel11,flowLayoutPanel22,flowLayoutPanel33,flowLayoutPanel44,flowLayoutPanel55,flowLayoutPanel66,flowLayoutPanel77,flowLayoutPanel88};

            device = Check_Bank_Select();
            // A bank number of 8 or more is reported as a hardware error, and the handler returns
            // without touching the rails.
            if (device >= 8)
            {
                System.Windows.Forms.MessageBox.Show(this, "Error Detected on hardware !\n\r", "ALL-300G2 Status", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }

            // Parsing happens before the toggle check, so starting and stopping both need numeric
            // text; float.Parse throws on anything else and reads the text with the current
            // culture's number format.
            VPP = float.Parse(textBox_VPP.Text, NumberStyles.Float);
            // VPP is clamped to 24 at the top; the corrected value is written back so the box
            // shows what is actually applied.
            if (VPP > 24)
            {
                VPP = 24;
                textBox_VPP.Text = VPP.ToString();
            }

            // Below 12 the value snaps to 0 or 12 and never lands in between. For example, "5"
            // becomes 12, "-3" becomes 0, "0" stays 0, and "30" has already become 24 above.
            if (VPP < 12)
            {
                if (VPP <= 0) VPP = 0;
                else VPP = 12;

                textBox_VPP.Text = VPP.ToString();
            }

            // The caption doubles as the on/off state; any caption other than "FVPP1" takes the
            // stop branch.
            if (button_FVPP1.Text == "FVPP1")
            {
                Voltage3V3(device);
                Thread.Sleep(100);

                ReadData = Check_UHD(device);

                // Every panel is reset first, then each site whose bit is clear is greyed and
                // labelled. For example, ReadData 0x05 leaves sites 0 and 2 plain and marks sites
                // 1 and 3 to 7 as not found.
                for (int i = 0; i < 8; i++)
                {
                    BoardLayoutPanel[i].BackColor = Color.Transparent;
                    BoardLayoutPanel[i].Controls.Clear();

                    if (((ReadData >> i) & 1) == 0)
                    {
                        BoardLayoutPanel[i].BackColor = Color.WhiteSmoke;
                        System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
                        label1.AutoSize = true;
                        label1.Text = "UHD not found";
                        label1.ForeColor = System.Drawing.Color.Red;
                        label1.Parent = BoardLayoutPanel[i];
                    }
                }

                // With no site found, power is turned off and the caption stays "FVPP1", so the
                // next press tries to start again.
                if (ReadData == 0)
                {
                    TVIO_OFF(device);
                    Disable3V3(device);
                }
                else
                {
                    // _bTabControl is cleared while any force test runs and is set again only when
                    // the last active rail is stopped.
                    _bTabControl = false;

                    Sx_LED_Green(device, ReadData, 0);
                    RelaySetting(device, ReadData, 36, (byte)0);
                    button_FVPP1.Text = "Testing";
                    button_FVPP2.Enabled = false;
                    textBox_VPP.Enabled = false;
                    // The VPP level is programmed before the channel switches close; only sites
                    // present in ReadData are switched on channel 1.
                    VPPSet_SR(device, VPP);
                    FVPP_Switch_SR(device, ReadData, (byte)0);
                }
            }
            else
            {
                button_FVPP1.Text = "FVPP1";
                button_FVPP2.Enabled = true;
                textBox_VPP.Enabled = true;
                // A rail's textbox is disabled for as long as its force test runs. When both the
                // VCC and VHH boxes are enabled, no other rail is active, so only then is 3V3
                // turned off and the panels cleared.
                if (textBox_VCC.Enabled && textBox_VHH.Enabled)
                {
                    Disable3V3(device);
                    _bTabControl = true;
                    for (int i = 0; i < 8; i++)
                    {
                        BoardLayoutPanel[i].BackColor = Color.Transparent;
                        BoardLayoutPanel[i].Controls.Clear();
                    }
                }
                // Whether or not other rails are still running, the VPP level is set to 0 and both
                // VPP channels are opened.
                VPPSet_SR(device, 0);
                FVPP_Switch_SR(device, (byte)0, (byte)0);
            }
        }

        /// <summary>
        /// Second-channel twin of the FVPP1 handler: it drives relay 32 instead of 36, passes the
        /// presence mask as the second mask of FVPP_Switch_SR, and locks the FVPP1 button while it
        /// runs. The same clamping and the same rule for when the last rail turns off 3V3 apply.
        /// </summary>
        private void button_FVPP2_Click(object sender, EventArgs e)
        {
            int device;
            float VPP;

            byte ReadData = 0;
            System.Windows.Forms.FlowLayoutPanel[] BoardLayoutPanel = new System.Windows.Forms.FlowLayoutPanel[8]
                {flowLayoutPanel11,flowLayoutPanel22,flowLayoutPanel33,flowLayoutPanel44,flowLayoutPanel55,flowLayoutPanel66,flowLayoutPanel77,flowLayoutPanel88};

            device = Check_Bank_Select();
            if (device >= 8)
            {
                System.Windows.Forms.MessageBox.Show(this, "Error Detected on hardware !\n\r", "ALL-300G2 Status", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }

            VPP = float.Parse(textBox_VPP.Text, NumberStyles.Float);
            if (VPP > 24)
            {
                VPP = 24;
                textBox_VPP.Text = VPP.ToString();
            }

            if (VPP < 12)
            {
                if (VPP <= 0) VPP = 0;
                else VPP = 12;

                textBox_VPP.Text = VPP.ToString();
            }

            if (button_FVPP2.Text == "FVPP2")
            {
                Voltage3V3(device);
                Thread.Sleep(100);

                ReadData = Check_UHD(device);

                for (int i = 0; i < 8; i++)
                {
                    BoardLayoutPanel[i].BackColor = Color.Transparent;
                    BoardLayoutPanel[i].Controls.Clear();

                    if (((ReadData >> i) & 1) == 0)
                    {
                        BoardLayoutPanel[i].BackColor = Color.WhiteSmoke;
                        System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
                        label1.AutoSize = true;
                        label1.Text = "UHD not found";
                        label1.ForeColor = System.Drawing.Color.Red;
                        label1.Parent = BoardLayoutPanel[i];
                    }
                }

                if (ReadData == 0)
                {
                    TVIO_OFF(device);
                    Disable3V3(device);
                }
                else
                {
                    _bTabControl = false;

                    Sx_LED_Green(device, ReadData, 0);
                    RelaySetting(device, ReadData, 32, (byte)0);
                    button_FVPP2.Text = "Testing";
                    button_FVPP1.Enabled = false;
                    textBox_VPP.Enabled = false;
                    VPPSet_SR(device, VPP);
                    // Channel 1 gets mask 0 here, so only the second VPP channel is switched for
                    // the present sites.
                    FVPP_Switch_SR(device, (byte)0, ReadData);
                }
            }
            else
            {
                button_FVPP2.Text = "FVPP2";
                button_FVPP1.Enabled = true;
                textBox_VPP.Enabled = true;

                if (textBox_VCC.Enabled && textBox_VHH.Enabled)
                {
                    Disable3V3(device);
                    _bTabControl = true;
                    for (int i = 0; i < 8; i++)
                    {
                        BoardLayoutPanel[i].BackColor = Color.Transparent;
                        BoardLayoutPanel[i].Controls.Clear();
                    }
                }
                VPPSet_SR(device, 0);
                FVPP_Switch_SR(device, (byte)0, (byte)0);
            }
        }

        /// <summary>
        /// The second set of site radio buttons forwards to the handlers of the first set, so
        /// choosing a site behaves the same from either set.
        /// </summary>
        private void SiteNo_radioButton00_CheckedChanged(object sender, EventArgs e)
        {
            SiteNo_radioButton0_CheckedChanged(sender, e);
        }

        private void SiteNo_radioButton11_CheckedChanged(object sender, EventArgs e)
        {
            SiteNo_radioButton1_CheckedChanged(sender, e);
        }

        private void SiteNo_radioButton22_CheckedChanged(object sender, EventArgs e)
        {
            SiteNo_radioButton2_CheckedChanged(sender, e);
        }

        private void SiteNo_radioButton33_CheckedChanged(object sender, EventArgs e)
        {
            SiteNo_radioButton3_CheckedChanged(sender, e);
        }

        private void SiteNo_radioButton44_CheckedChanged(object sender, EventArgs e)
        {
            SiteNo_radioButton4_CheckedChanged(sender, e);
        }

        private void SiteNo_radioButton55_CheckedChanged(object sender, EventArgs e)
        {
            SiteNo_radioButton5_CheckedChanged(sender, e);
        }

        private void SiteNo_radioButton66_CheckedChanged(object sender, EventArgs e)
        {
            SiteNo_radioButton6_CheckedChanged(sender, e);
        }

        private void SiteNo_radioButton77_CheckedChanged(object sender, EventArgs e)
        {
            SiteNo_radioButton7_CheckedChanged(sender, e);
        }

        /// <summary>
        /// Toggles forcing VCC on channel 1, with the same caption-as-state pattern as the VPP
        /// buttons. Starting drives relay 50 to 0 and locks both SVCP buttons. Stopping sets VCP1
        /// to 0, opens the VCC switches, and sets relays 50 and 49 to 1.
        /// </summary>
        private void button_FVCP1_Click(object sender, EventArgs e)
        {
            int device;
            float VCC;

            byte ReadData = 0;
            System.Windows.Forms.FlowLayoutPanel[] BoardLayoutPanel = new System.Windows.Forms.FlowLayoutPanel[8]
                {flowLayoutPanel11,flowLayoutPanel22,flowLayoutPanel33,flowLayoutPanel44,flowLayoutPanel55,flowLayoutPanel66,flowLayoutPanel77,flowLayoutPanel88};

            device = Check_Bank_Select();
            if (device >= 8)
            {
                System.Windows.Forms.MessageBox.Show(this, "Error Detected on hardware !\n\r", "ALL-300G2 Status", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }

            VCC = float.Parse(textBox_VCC.Text, NumberStyles.Float);
            // VCC is clamped to the range 0 to 5. For example, 7.2 becomes 5, -1 becomes 0, and
            // 3.3 is kept as typed.
            if (VCC >= 5)
            {
                VCC = 5;
                textBox_VCC.Text = VCC.ToString();
            }

            if (VCC < 0)
            {
                VCC = 0;
                textBox_VCC.Text = VCC.ToString();
            }

            if (button_FVCP1.Text == "FVCP1")
            {
                Voltage3V3(device);
                Thread.Sleep(100);

                ReadData = Check_UHD(device);

                for (int i = 0; i < 8; i++)
                {
                    BoardLayoutPanel[i].BackColor = Color.Transparent;
                    BoardLayoutPanel[i].Controls.Clear();

                    if (((ReadData >> i) & 1) == 0)
                    {
                        BoardLayoutPanel[i].BackColor = Color.WhiteSmoke;
                        Label label1 = new Label();

                        label1.AutoSize = true;
                        label1.Text = "UHD not found";
                        label1.ForeColor = System.Drawing.Color.Red;
                        label1.Parent = BoardLayoutPanel[i];
                    }
                }

                if (ReadData == 0)
                {
                    TVIO_OFF(device);
                    Disable3V3(device);
                }
                else
                {
                    _bTabControl = false;
                    Sx_LED_Green(device, ReadData, 0);
                    // Relay 50 is driven to 0 before the VCC level and switches are set, the same
                    // order the other force buttons use for their own relays.
                    RelaySetting(device, ReadData, 50, (byte)0);//all-300g2 relay
                    button_FVCP1.Text = "Testing";
                    button_SVCP1.Enabled = false;
                    button_SVCP2.Enabled = false;
                    textBox_VCC.Enabled = false;
                    VCP1Set_SR(device, VCC, ALL200G);
                    FVCC_Switch_SR(device, ReadData, (byte)0);
                }
            }
            else
            {
                button_FVCP1.Text = "FVCP1";
                button_SVCP1.Enabled = true;
                button_SVCP2.Enabled = true;
                textBox_VCC.Enabled = true;

                // Here the VHH and VPP boxes are the ones checked, since VCC's own box was just
                // re-enabled above.
                if (textBox_VHH.Enabled && textBox_VPP.Enabled)
                {
                    Disable3V3(device);
                    _bTabControl = true;
                    for (int i = 0; i < 8; i++)
                    {
                        BoardLayoutPanel[i].BackColor = Color.Transparent;
                        BoardLayoutPanel[i].Controls.Clear();
                    }
                }

                VCP1Set_SR(device, 0, ALL200G);
                FVCC_Switch_SR(device, (byte)0, (byte)0);
                RelaySetting(device, ReadData, 50, (byte)1);//all-300g2 relay
                RelaySetting(device, ReadData, 49, (byte)1);//all-300g2 relay
            }
        }

        /// <summary>
        /// Toggles forcing VHH on channel 1. Starting drives relay 53 to 0, locks the other VHH
        /// buttons and programs VHH1. Stopping sets VHH1 to 0, opens both VHH channels, and sets
        /// relays 53 and 52 to 1.
        /// </summary>
        private void button_FVHH1_Click(object sender, EventArgs e)
        {
            int device;
            float VHH;

            byte ReadData = 0;
            System.Windows.Forms.FlowLayoutPanel[] BoardLayoutPanel = new System.Windows.Forms.FlowLayoutPanel[8]
                {flowLayoutPanel11,flowLayoutPanel22,flowLayoutPanel33,flowLayoutPanel44,flowLayoutPanel55,flowLayoutPanel66,flowLayoutPanel77,flowLayoutPanel88};

            device = Check_Bank_Select();
            if (device >= 8)
            {
                System.Windows.Forms.MessageBox.Show(this, "Error Detected on hardware !\n\r", "ALL-300G2 Status", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }

            VHH = float.Parse(textBox_VHH.Text, NumberStyles.Float);
            // VHH is clamped to the range 0 to 12.5. For example, 13 becomes 12.5 and -2 becomes
            // 0.
            if (VHH > 12.5)
            {
                VHH = 12.5F;
                textBox_VHH.Text = VHH.ToString();
            }

            if (VHH < 0)
            {
                VHH = 0;
                textBox_VHH.Text = VHH.ToString();
            }

            if (button_FVHH1.Text == "FVHH1")
            {
                Voltage3V3(device);
                Thread.Sleep(100);

                ReadData = Check_UHD(device);

                for (int i = 0; i < 8; i++)
                {
                    BoardLayoutPanel[i].BackColor = Color.Transparent;
                    BoardLayoutPanel[i].Controls.Clear();

                    if (((ReadData >> i) & 1) == 0)
                    {
                        BoardLayoutPanel[i].BackColor = Color.WhiteSmoke;
                        System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
                        label1.AutoSize = true;
                        label1.Text = "UHD not found";
                        label1.ForeColor = System.Drawing.Color.Red;
                        label1.Parent = BoardLayoutPanel[i];
                    }
                }

                if (ReadData == 0)
                {
                    TVIO_OFF(device);
                    Disable3V3(device);
                }
                else
                {
                    _bTabControl = false;
                    Sx_LED_Green(device, ReadData, 0);
                    RelaySetting(device, ReadData, 53, (byte)0);//all-300g2 relay
                    button_FVHH1.Text = "Testing";
                    button_FVHH2.Enabled = false;
                    button_SVHH1.Enabled = false;
                    button_SVHH2.Enabled = false;
                    textBox_VHH.Enabled = false;
                    VHH1Set_SR(device, VHH, ALL200G);
                    FVHH_Switch_SR(device, ReadData, (byte)0);
                }
            }
            else
            {
                button_FVHH1.Text = "FVHH1";
                button_FVHH2.Enabled = true;
                button_SVHH1.Enabled = true;
                button_SVHH2.Enabled = true;
                textBox_VHH.Enabled = true;

                if (textBox_VCC.Enabled && textBox_VPP.Enabled)
                {
                    Disable3V3(device);

                    _bTabControl = true;
                    for (int i = 0; i < 8; i++)
                    {
                        BoardLayoutPanel[i].BackColor = Color.Transparent;
                        BoardLayoutPanel[i].Controls.Clear();
                    }
                }

                VHH1Set_SR(device, 0, ALL200G);
                FVHH_Switch_SR(device, (byte)0, (byte)0);
                RelaySetting(device, ReadData, 53, (byte)1);//all-300g2 relay
                RelaySetting(device, ReadData, 52, (byte)1);//all-300g2 relay
            }
        }

        /// <summary>
        /// Channel 2 twin of the FVHH1 handler. It uses VHH2Set_SR and relay 54, and passes the
        /// presence mask as the second argument of FVHH_Switch_SR. On stop it releases relay 54 and
        /// the relay 52 that it shares with the FVHH1 handler.
        /// </summary>
        private void button_FVHH2_Click(object sender, EventArgs e)
        {
            int device;
            float VHH;

            byte ReadData = 0;
            System.Windows.Forms.FlowLayoutPanel[] BoardLayoutPanel = new System.Windows.Forms.FlowLayoutPanel[8]
                {flowLayoutPanel11,flowLayoutPanel22,flowLayoutPanel33,flowLayoutPanel44,flowLayoutPanel55,flowLayoutPanel66,flowLayoutPanel77,flowLayoutPanel88};

            device = Check_Bank_Select();
            if (device >= 8)
            {
                System.Windows.Forms.MessageBox.Show(this, "Error Detected on hardware !\n\r", "ALL-300G2 Status", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }

            VHH = float.Parse(textBox_VHH.Text, NumberStyles.Float);
            if (VHH > 12.5)
            {
                VHH = 12.5F;
                textBox_VHH.Text = VHH.ToString();
            }

            if (VHH < 0)
            {
                VHH = 0;
                textBox_VHH.Text = VHH.ToString();
            }

            if (button_FVHH2.Text == "FVHH2")
            {
                Voltage3V3(device);
                Thread.Sleep(100);

                ReadData = Check_UHD(device);

                for (int i = 0; i < 8; i++)
                {
                    BoardLayoutPanel[i].BackColor = Color.Transparent;
                    BoardLayoutPanel[i].Controls.Clear();

                    if (((ReadData >> i) & 1) == 0)
                    {
                        BoardLayoutPanel[i].BackColor = Color.WhiteSmoke;
                        System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
                        label1.AutoSize = true;
                        label1.Text = "UHD not found";
                        label1.ForeColor = System.Drawing.Color.Red;
                        label1.Parent = BoardLayoutPanel[i];
                    }
                }

                if (ReadData == 0)
                {
                    TVIO_OFF(device);
                    Disable3V3(device);
                }
                else
                {
                    _bTabControl = false;
                    Sx_LED_Green(device, ReadData, 0);
                    RelaySetting(device, ReadData, 54, (byte)0);//all-300g2 relay
                    button_FVHH2.Text = "Testing";
                    button_FVHH1.Enabled = false;
                    button_SVHH1.Enabled = false;
                    button_SVHH2.Enabled = false;
                    textBox_VHH.Enabled = false;
                    VHH2Set_SR(device, VHH, ALL200G);
                    FVHH_Switch_SR(device, (byte)0, ReadData);
                }
            }
            else
            {
                button_FVHH2.Text = "FVHH2";
                button_FVHH1.Enabled = true;
                button_SVHH1.Enabled = true;
                button_SVHH2.Enabled = true;
                textBox_VHH.Enabled = true;

                if (textBox_VCC.Enabled && textBox_VPP.Enabled)
                {
                    Disable3V3(device);
                    _bTabControl = true;
                    for (int i = 0; i < 8; i++)
                    {
                        BoardLayoutPanel[i].BackColor = Color.Transparent;
                        BoardLayoutPanel[i].Controls.Clear();
                    }
                }

                VHH2Set_SR(device, 0, ALL200G);
                FVHH_Switch_SR(device, (byte)0, (byte)0);
                RelaySetting(device, ReadData, 54, (byte)1);//all-300g2 relay
                RelaySetting(device, ReadData, 52, (byte)1);//all-300g2 relay
            }
        }

        /// <summary>
        /// Records the selected tab in page, which PS_Configuration reads to decide where failure
        /// text goes. It refuses tab 2, clears the site panels when tab 1 is shown, rebuilds both
        /// radio-button arrays, and checks the button for ALL700G.USB_Site_No in each set.
        /// </summary>
        private void tabControl1_Selected(object sender, TabControlEventArgs e)
        {
            page = tabControl1.SelectedIndex;
            if(page == 2)
            {
                System.Windows.Forms.MessageBox.Show(this, "Not ready yet !!", "ALL-300G2 Status", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                // Switching back to tab 0 and returning at once means the radio arrays are not
                // refreshed on this call.
                tabControl1.SelectedIndex = 0;
                return;
            }

            if (page == 1)
            {
                System.Windows.Forms.FlowLayoutPanel[] BoardLayoutPanel = new System.Windows.Forms.FlowLayoutPanel[8]
                {flowLayoutPanel1,flowLayoutPanel2,flowLayoutPanel3,flowLayoutPanel4,flowLayoutPanel5,flowLayoutPanel6,flowLayoutPanel7,flowLayoutPanel8};

                for (int j = 0; j < 8; j++)
                {
                    BoardLayoutPanel[j].BackColor = Color.Transparent;
                    BoardLayoutPanel[j].Controls.Clear();
                }
            }

            // The arrays are filled on every tab change, so any code indexing SiteNo_radioButton
            // or SiteNo_radioBtn needs at least one tab selection first.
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

            // ALL700G.USB_Site_No must be a valid index into both arrays. Setting Checked raises
            // CheckedChanged when the state actually changes, which runs the site handlers.
            SiteNo_radioButton[ALL700G.USB_Site_No].Checked = true;
            SiteNo_radioBtn[ALL700G.USB_Site_No].Checked = true;
        }

        /// <summary>
        /// Loads a bitstream into the FPGA. It pulls nConfig low and checks that CONF_DONE and
        /// nSTATUS are both low, then releases nConfig and expects nSTATUS to rise. It then streams
        /// the bit-reversed data in 256-byte USB packets and finally requires CONF_DONE high.
        /// Return codes: 0 means success, 1 or 9 means nConfig could not be driven, 2 or 3 means a
        /// status read failed, 4, 6, 7 or 5 means a pin was in the wrong state, and 8 means a
        /// packet transfer failed.
        /// </summary>
        private int PS_Configuration(int device, byte[] RBF_DATA)
        {
            int device_no = device;
            int RBF_size = RBF_DATA.Length;
            int count = 0;
            int k = 0;
            int quotient, remainder, chk;
            byte[] mbuf = new byte[512];
            byte[] rbuf = new byte[12];
            byte ReadData = new byte();
            ReadData = Fail;
            RBF_size = RBF_DATA.Length;
            // The data is split into full 256-byte packets plus one short packet. For example,
            // 1000 bytes gives a quotient of 3 and a remainder of 232.
            quotient = RBF_size / 256;
            remainder = RBF_size % 256;

            if (FPGA_nConfig_Low(device_no) == false) return (1);

            ReadData = READ_CONF_DONE(device_no); //Check CONFIG_DONE high
            if (ReadData == Fail) return (2); //failed read
            else if (ReadData == 1) return (4);//already CONFIG_DONE hi... 

            ReadData = READ_nSTATUS(device_no); //Check nSTATUS high...
            if (ReadData == Fail) return (3); //failed read
            else if (ReadData == 1) return (6);//if nSTATUS hi... fail

            if (FPGA_nConfig_Hi(device_no) == false) return (9);

            // After nConfig is released, the code waits 1 ms and then requires nSTATUS to read
            // high.
            Thread.Sleep(1);// Waiting nSTATUS high

            ReadData = READ_nSTATUS(device_no); //Check nSTATUS high...
            if (ReadData == Fail) return (3); //failed read
            else if (ReadData == 0) return (7);//if nSTATUS LOW... fail

            count = 0;
            // Each byte is bit-reversed in place, for example 0x01 to 0x80 and 0xC4 to 0x23. The
            // caller's array holds the reversed bytes afterwards, so handing the same array in
            // again would send the original bit order.
            while (count < RBF_size) // Flip bit order
            {
                byte bit0 = (byte)(RBF_DATA[count] & 0x01);
                byte bit1 = (byte)(RBF_DATA[count] & 0x02);
                byte bit2 = (byte)(RBF_DATA[count] & 0x04);
                byte bit3 = (byte)(RBF_DATA[count] & 0x08);
                byte bit4 = (byte)(RBF_DATA[count] & 0x10);
                byte bit5 = (byte)(RBF_DATA[count] & 0x20);
                byte bit6 = (byte)(RBF_DATA[count] & 0x40);
                byte bit7 = (byte)(RBF_DATA[count] & 0x80);

                bit0 <<= 7;
                bit1 <<= 5;
                bit2 <<= 3;
                bit3 <<= 1;
                bit4 >>= 1;
                bit5 >>= 3;
                bit6 >>= 5;
                bit7 >>= 7;

                RBF_DATA[count] = (byte)(bit0 | bit1 | bit2 | bit3 | bit4 | bit5 | bit6 | bit7);
                count++;
            }

            count = 0;
            if (quotient != 0)
            {
                k = 0;

                while (k < quotient)
                {
                    // The payload is placed after a 12-byte header, so 256 data bytes fill mbuf up
                    // to index 267, well inside its 512 bytes.
                    System.Array.Copy(RBF_DATA, count, mbuf, 12, 256);
                    mbuf[0] = 0x00;  // DWORD command
                    mbuf[1] = 0x00;
                    mbuf[2] = 0x00;
                    mbuf[3] = 0x00;
                    mbuf[4] = 0x00;
                    mbuf[5] = 0x00;
                    mbuf[6] = 0xBA;
                    mbuf[7] = 0x00;
                    // Bytes 8 and 9 carry the payload length, low byte first: 256 is written as
                    // 0x00, 0x01, matching the 256 passed to USB_Transfer.
                    mbuf[8] = 0x00;
                    mbuf[9] = 0x01;
                    mbuf[10] = 0x00;
                    mbuf[11] = 0x00;

                    chk = USB_Transfer(device_no, mbuf, ref rbuf, 256);

                    if (chk != 0)
                    {
                        // Failure text goes to the per-device ShowMsg on page 0 and to the shared
                        // Msg label on any other page.
                        if (page == 0) ShowMsg(device_no, "FX3 CMD Fail - SPI CMD Page Program", false);
                        else Msg.Text = "FX3 CMD Fail - SPI CMD Page Program";
                        return (8);
                    }
                    count += 256;
                    k++;
                }
            }

            // The short packet is sent only when the length is not a multiple of 256. Its length
            // fits in byte 8 alone because it is below 256, for example 232. If the array is
            // empty, no packet is sent and the result depends only on the final CONF_DONE read.
            if (remainder != 0)
            {
                System.Array.Copy(RBF_DATA, count, mbuf, 12, remainder);
                mbuf[0] = 0x00;  // DWORD command
                mbuf[1] = 0x00;
                mbuf[2] = 0x00;
                mbuf[3] = 0x00;
                mbuf[4] = 0x00;
                mbuf[5] = 0x00;
                mbuf[6] = 0xBA;
                mbuf[7] = 0x00;
                mbuf[8] = (byte)remainder;
                mbuf[9] = 0x00;
                mbuf[10] = 0x00;
                mbuf[11] = 0x00;

                chk = USB_Transfer(device_no, mbuf, ref rbuf, remainder);

                if (chk != 0)
                {
                    if (page == 0)  ShowMsg(device_no, "FX3 CMD Fail - SPI CMD Page Program", false);
                    else Msg.Text = "FX3 CMD Fail - SPI CMD Page Program";
                    return (8);
                }
            }

            // CONF_DONE must be high once all data is sent; if it is still low, the code returns
            // 5.
            ReadData = READ_CONF_DONE(device_no); //Check CONFIG_DONE high
            if (ReadData == Fail) return (2); //failed read
            else if (ReadData == 0) return (5);//after all bit stream...  

            return (0);
        }

        /// <summary>
        /// Sends one fixed 12-byte command with no payload and returns true when USB_Transfer
        /// reports 0. The reply buffer is not examined, and a failure is reported through ShowMsg
        /// before false is returned.
        /// </summary>
        private bool ResetRDC(int device)
        {
            byte[] mbuf = new byte[12];
            byte[] rbuf = new byte[12];
            int chk = 0;

            mbuf[0] = 0x17;  // DWORD command
            mbuf[1] = 0x00;
            mbuf[2] = 0x00;
            mbuf[3] = 0x00;
            mbuf[4] = 0x00;
            mbuf[5] = 0x00;
            mbuf[6] = 0xFB;
            mbuf[7] = 0x00;
            mbuf[8] = 0x00;
            mbuf[9] = 0x00;
            mbuf[10] = 0x00;
            mbuf[11] = 0x00;

            chk = USB_Transfer(device, mbuf, ref rbuf);

            if (chk != 0)
            {
                ShowMsg(device, "FX3 CMD Fail - Reset RDC", false);
                return (false);
            }

            return (true);
        }

        /// <summary>
        /// Same single-command pattern as ResetRDC, with a different command block; only the
        /// USB_Transfer status decides the result.
        /// </summary>
        private bool SetSRAMToFIFOAuto(int device)
        {
            byte[] mbuf = new byte[12];
            byte[] rbuf = new byte[12];
            int chk = 0;

            mbuf[0] = 0x7F;  // DWORD command
            mbuf[1] = 0x01;
            mbuf[2] = 0x00;
            mbuf[3] = 0x00;
            mbuf[4] = 0x00;
            mbuf[5] = 0x00;
            mbuf[6] = 0xEF;
            mbuf[7] = 0x00;
            mbuf[8] = 0x00;
            mbuf[9] = 0x00;
            mbuf[10] = 0x00;
            mbuf[11] = 0x00;

            chk = USB_Transfer(device, mbuf, ref rbuf);

            if (chk != 0)
            {
                ShowMsg(device, "200G CMD Fail - SRAM to FIFO", false);
                return (false);
            }
            return (true);
        }

        /// <summary>
        /// Asks the board for its 12-byte identification string and checks it against the two
        /// accepted IDs. It returns 0 on a match, 1 on any failed bulk step and 2 on an unknown ID.
        /// A failed buffer check or read returns 1 without its own message.
        /// </summary>
        private int Check_200G_Header(int device)
        {
            bool chk;
            byte[] wtmp ={ 0x47, 0x48 };
            byte[] rtmp = new byte[12];
            string rbuf = "";

            // for Read
            System.Threading.Thread.Sleep(500);
            // The bulk read size is set to the 12-byte reply length before the request is written,
            // so the following BulkRead can take the whole reply.
            chk = SetBulkReadSize(device, rtmp.Length);
            if (chk == false)
            {
                ShowMsg(device, "SYS CMD Fail - Set BulkRead size", false);
                return (1);
            }

            chk = BulkWrite(device, wtmp, wtmp.Length);
            if (chk == false)
            {
                ShowMsg(device, "SYS CMD Fail - Get Header CMD", false);
                return (1);
            }

            // The write buffer, then the read buffer, must pass their checks before BulkRead is
            // attempted; a failure at any stage stops the sequence.
            chk = CheckBufferOfBulkWrite(device);
            if (chk == false) return (1);

            chk = CheckBufferOfBulkRead(device);
            if (chk == false) return (1);

            chk = BulkRead(device, ref rtmp, rtmp.Length);
            if (chk == false) return (1);

            // Each reply byte is turned into one char. Both accepted IDs are exactly 12 characters
            // long, which equals the length of rtmp.
            for (int i = 0; i < rtmp.Length; i++) rbuf += ((char)rtmp[i]).ToString();

            // The match uses Contains on the whole 12-character string, so the two trailing spaces
            // in the second ID must be present in the reply.
            if (rbuf.Contains("ALL300Gv2MON")) ShowMsg(device, "USB Check RDC Header Pass", false);
            else if (rbuf.Contains("ALL700GMON  ")) ShowMsg(device, "USB Check RDC Header Pass", false);
            else
            {
                ShowMsg(device, "USB Check RDC Header Fail", false);
                return (2);
            }

            return (0);
        }
    }
}
