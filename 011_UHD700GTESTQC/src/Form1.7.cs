/*
 * Handles a test form's controls that drive a USB-attached board with 12-byte command frames: DAC
 * voltage setpoints, ADC limits, analog switch masks, a key-status query and two 16-LED groups.
 * Each click handler first calls Check_Bank_Select and stops when it returns 4; any other value is
 * the device index passed to USB_Transfer. A frame carries the command code in byte 0, payload in
 * bytes 1 to 4, 254 or 255 in byte 6 and zero elsewhere. A nonzero USB_Transfer result is reported
 * through ShowMsg when page is 0 and through Msg.Text otherwise. Voltage buttons run a *_SR
 * routine on a background thread, and on page 2 the routine follows the set with a read-back. LED
 * handlers run on the UI thread, and their command 7 frame carries the red word in bytes 1-2 and
 * the green word in bytes 3-4.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;


using System.Globalization;

namespace UHD_700G_TEST_QC
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Sets the VIO DAC with command 15. The device index arrives boxed as object, which
        /// Thread.Start(object) requires, and the cast back to int fails on anything but a boxed
        /// int. It is also called directly by DAC_ClearAll on the UI thread.
        /// </summary>
        private void VIOSet_SR(object device)
        {
            int Device = (int)device;
            int result;
            byte[] CmdResp = new byte[12];
            byte[] TxData = new byte[12];
            float value;
            ushort V3 = 0; // 16 bit

            // Page 0 sends a fixed code and does not read the text box at all.
            if (page == 0) V3 = 154;
            else
            {
                // float.Parse uses the current culture and throws on empty or non-numeric text;
                // nothing in this method catches it. The two-argument Calculate_DAC_Value overload
                // is used only by this setter; the VCP and TVIO setters use the one-argument form.
                value = float.Parse(VIOVoltage_TextBox.Text, System.Globalization.NumberStyles.Float);
                V3 = Calculate_DAC_Value(true, value);
            }

            // Setter frame layout: byte 0 command, bytes 1-2 the DAC code low byte first, byte 3
            // fixed at 3, byte 6 at 254, the rest zero. For code 154, byte 1 is 0x9A and byte 2 is
            // 0x00.
            TxData[0] = 15; //Set Volatge - command
            TxData[1] = (byte)V3;
            TxData[2] = (byte)(V3 >> 8);
            TxData[3] = 3;
            TxData[4] = 0;
            TxData[6] = 254;
            TxData[8] = 0;
            TxData[9] = 0;
            TxData[10] = 0;
            TxData[11] = 0;
            TxData[5] = 0;
            TxData[7] = 0;

            // USB_Transfer fills CmdResp by reference; 0 means success and any other value is
            // treated as failure.
            result = USB_Transfer(Device, TxData, ref CmdResp);
            if (result != 0)
            {
                if (page == 0) ShowMsg(Device, "SYS CMD Fail - DAC Set Voltage", false);
                else
                    Msg.Text = "SYS CMD Fail - DAC Set Voltage";
            }
            else if (page == 2)
            {
                // The read-back runs only after a successful set and only on page 2. Every byte of
                // TxData is rewritten, so nothing from the set frame carries over into this query.
                TxData[0] = 251; //CMD_VIO_VOLT_READ
                TxData[1] = 0;
                TxData[2] = 0;
                TxData[3] = 0;
                TxData[4] = 0;
                TxData[6] = 254;
                TxData[8] = 0;
                TxData[9] = 0;
                TxData[10] = 0;
                TxData[11] = 0;
                TxData[5] = 0;
                TxData[7] = 0;

                // On success the reply value sits low byte first in CmdResp[1] and [2] and is
                // shown high byte first, so CmdResp[1]=0x34 and CmdResp[2]=0x12 display as Vio
                // 0x1234.
                result = USB_Transfer(Device, TxData, ref CmdResp);
                if (result != 0)
                {
                    if (page == 0) ShowMsg(Device, "SYS CMD Fail - DAC Set Voltage", false);
                    else
                        Msg.Text = "SYS CMD Fail - DAC Set Voltage";
                }
                else
                    Msg.Text = "Vio 0x" + CmdResp[2].ToString("X2") + CmdResp[1].ToString("X2");
            }

        }

        /// <summary>
        /// Starts ADC_Limit_SR on a background thread so the USB exchange does not block the form;
        /// IsBackground lets the process exit without waiting for it. Unlike the voltage buttons,
        /// empty limit boxes are not replaced with 0 before the thread starts.
        /// </summary>
        private void ADC_Limit_Button_Click(object sender, EventArgs e)
        {
            int Select_Value = 0;
            Select_Value = Check_Bank_Select();

            if (Select_Value == 4) return;

            // The bank value is boxed through Thread.Start(object), which is why the _SR routines
            // take an object parameter.
            Thread TH_ADC_Limit = new Thread(ADC_Limit_SR);
            TH_ADC_Limit.IsBackground = true;
            TH_ADC_Limit.Start(Select_Value);
        }

        /// <summary>
        /// Sends command 6 with both limit codes and does nothing further on success: no read-back
        /// and no page-dependent fixed values. The two limits are not compared, so a low limit
        /// above the high one is sent as typed.
        /// </summary>
        private void ADC_Limit_SR(object device)
        {
            int Device = (int)device;
            int result;
            byte[] CmdResp = new byte[12];
            byte[] TxData = new byte[12];
            float value1 = 0.0f;
            float value2 = 0.0f;

            // Both boxes are parsed before anything is sent, so a bad entry in either one means no
            // frame goes out.
            value1 = float.Parse(ADC_LowLimit_TextBox.Text, System.Globalization.NumberStyles.Float);
            value2 = float.Parse(ADC_HighLimit_TextBox.Text, System.Globalization.NumberStyles.Float);

            // Example: low 2.5 V and high 10 V give codes 2049 (0x0801) and 3380 (0x0D34).
            ushort V1 = Calculate_ADC_Value(value1);
            ushort V2 = Calculate_ADC_Value(value2);

            // Bytes 1-2 hold the low-limit code and bytes 3-4 the high-limit code, each low byte
            // first; here byte 3 is data, not the constant 3 the setters use. With the example
            // above the payload is 0x01, 0x08, 0x34, 0x0D.
            TxData[0] = 6;
            TxData[1] = (byte)V1;
            TxData[2] = (byte)(V1 >> 8);
            TxData[3] = (byte)V2;
            TxData[4] = (byte)(V2 >> 8);
            TxData[6] = 254;
            TxData[8] = 0;
            TxData[9] = 0;
            TxData[10] = 0;
            TxData[11] = 0;
            TxData[5] = 0;
            TxData[7] = 0;

            result = USB_Transfer(Device, TxData, ref CmdResp);
            if (result != 0)
            {
                if (page == 0) ShowMsg(Device, "SYS CMD Fail - Set ADC Limit", false);
                else
                    Msg.Text = "SYS CMD Fail - Set ADC Limit";
            }
        }

        /// <summary>
        /// Maps a voltage to an ADC code with a range-dependent scale, truncating each product to
        /// ushort and then adding 1 in every nonzero branch. Up to 4.0 V the scale is 4096/5 =
        /// 819.2 per volt; above 4 and up to 12 V it is 4096*3.3/40 = 337.92 per volt; above 12 V
        /// the result is fixed. So 4.0 V gives 3277 while 5.0 V gives 1690, because the second
        /// range starts on the smaller scale.
        /// </summary>
        private ushort Calculate_ADC_Value(float Voltage)
        {
            ushort Value;

            // The float comparison is exact, so only a true zero skips the +1; 0.0001 V gives
            // 0.08, truncated to 0, then 1.
            if (Voltage == 0)
                Value = 0;
            else if (Voltage <= 4.0)
            {
                // Truncation, not rounding: 1.0 V gives 819.2, cast to 819, then 820; 2.5 V gives
                // 2048, then 2049.
                Value = (ushort)(Voltage * 4096.0 / 5.0);
                Value = (ushort)(Value + 1);
            }
            else if (Voltage <= 12)
            {
                // 10 V gives 3379.2, cast to 3379, then 3380; 12 V gives 4055.04, cast to 4055,
                // then 4056.
                Value = (ushort)(Voltage * 4096.0 * 3.3 / 40);
                Value = (ushort)(Value + 1);
            }
            else
            {
                // Any input above 12 V returns 4056, the same code 12 V produces.
                Value = 4055;
                Value = (ushort)(Value + 1);
            }

            return Value;
        }

        /// <summary>
        /// Writes 0 into an empty VCP1 box on the UI thread before the worker starts, so the
        /// worker's parse sees a number; whitespace or other non-numeric text is not handled.
        /// </summary>
        private void VCP1Set_btn_Click(object sender, EventArgs e)
        {
            int Select_Value = 0;
            Select_Value = Check_Bank_Select();

            if (Select_Value == 4) return;

            if (VCP1Voltage_TextBox.Text == "")
                VCP1Voltage_TextBox.Text = "0";

            Thread TH_VCP1Set = new Thread(VCP1Set_SR);
            TH_VCP1Set.IsBackground = true;
            TH_VCP1Set.Start(Select_Value);
        }

        /// <summary>
        /// Sets VCP1 with command 8 and, on page 2, reads it back with command 245. It repeats the
        /// empty-box guard, so a direct call such as the one from DAC_ClearAll also parses 0 for an
        /// empty box.
        /// </summary>
        private void VCP1Set_SR(object device)
        {
            int Device = (int)device;
            int result;
            byte[] CmdResp = new byte[12];
            byte[] TxData = new byte[12];
            float value;
            ushort V3 = 0; // 16 bit

            if (page == 0) V3 = 102; // DAC output 1V
            else
            {
                if (VCP1Voltage_TextBox.Text == "")
                    VCP1Voltage_TextBox.Text = "0";

                value = float.Parse(VCP1Voltage_TextBox.Text, System.Globalization.NumberStyles.Float);
                // Uses the one-argument Calculate_DAC_Value, like the VCP2 and TVIO setters.
                V3 = Calculate_DAC_Value(value);
            }

            // Same frame layout as VIOSet_SR, with command 8 and byte 6 at 254; YesKey_btn_Click
            // also sends command 8 but with byte 6 at 255.
            TxData[0] = 8; //Set Volatge - command
            TxData[1] = (byte)V3;
            TxData[2] = (byte)(V3 >> 8);
            TxData[3] = 3;
            TxData[4] = 0;
            TxData[6] = 254;
            TxData[8] = 0;
            TxData[9] = 0;
            TxData[10] = 0;
            TxData[11] = 0;
            TxData[5] = 0;
            TxData[7] = 0;

            result = USB_Transfer(Device, TxData, ref CmdResp);
            if (result != 0)
            {
                if (page == 0) ShowMsg(Device, "SYS CMD Fail - DAC Set Voltage", false);
                else
                    Msg.Text = "SYS CMD Fail - DAC Set Voltage";
            }
            else if (page == 2)
            {
                // Read-back frame, rebuilt in full as in the other setters.
                TxData[0] = 245; //CMD_VCP1_VOLT_READ
                TxData[1] = 0;
                TxData[2] = 0;
                TxData[3] = 0;
                TxData[4] = 0;
                TxData[6] = 254;
                TxData[8] = 0;
                TxData[9] = 0;
                TxData[10] = 0;
                TxData[11] = 0;
                TxData[5] = 0;
                TxData[7] = 0;

                result = USB_Transfer(Device, TxData, ref CmdResp);
                if (result != 0)
                {
                    if (page == 0) ShowMsg(Device, "SYS CMD Fail - DAC Set Voltage", false);
                    else
                        Msg.Text = "SYS CMD Fail - DAC Set Voltage";
                }
                else
                    Msg.Text = "Vcp1 0x" + CmdResp[2].ToString("X2") + CmdResp[1].ToString("X2");
            }
        }

        /// <summary>
        /// Guards VCP1Voltage_TextBox, the same box VCP2Set_SR parses, so both VCP setters take
        /// their value from one box.
        /// </summary>
        private void VCP2Set_btn_Click(object sender, EventArgs e)
        {
            int Select_Value = 0;
            Select_Value = Check_Bank_Select();

            if (Select_Value == 4) return;

            if (VCP1Voltage_TextBox.Text == "")
                VCP1Voltage_TextBox.Text = "0";

            Thread TH_VCP2Set = new Thread(VCP2Set_SR);
            TH_VCP2Set.IsBackground = true;
            TH_VCP2Set.Start(Select_Value);
        }

        /// <summary>
        /// Sets VCP2 with command 13 and, on page 2, reads it back with command 247. Unlike
        /// VCP1Set_SR it has no empty-box guard of its own and relies on the click handler or
        /// DAC_ClearAll having filled the box.
        /// </summary>
        private void VCP2Set_SR(object device)
        {
            int Device = (int)device;
            int result;
            byte[] CmdResp = new byte[12];
            byte[] TxData = new byte[12];
            float value;
            ushort V3 = 0; // 16 bit

            // Page 0 sends 5371, packed as 0xFB in byte 1 and 0x14 in byte 2; TVIOSet_SR uses the
            // same page-0 code.
            if (page == 0) V3 = 5371;
            else
            {

                // The value comes from VCP1Voltage_TextBox.
                value = float.Parse(VCP1Voltage_TextBox.Text, System.Globalization.NumberStyles.Float);
                V3 = Calculate_DAC_Value(value);
            }

            TxData[0] = 13; //Set Volatge - command
            TxData[1] = (byte)V3;
            TxData[2] = (byte)(V3 >> 8);
            TxData[3] = 3;
            TxData[4] = 0;
            TxData[6] = 254;
            TxData[8] = 0;
            TxData[9] = 0;
            TxData[10] = 0;
            TxData[11] = 0;
            TxData[5] = 0;
            TxData[7] = 0;

            result = USB_Transfer(Device, TxData, ref CmdResp);
            if (result != 0)
            {
                if (page == 0) ShowMsg(Device, "SYS CMD Fail - DAC Set Voltage", false);
                else
                    Msg.Text = "SYS CMD Fail - DAC Set Voltage";
            }
            else if (page == 2)
            {
                // Read-back frame with command 247; the reply bytes are shown as in the other
                // setters.
                TxData[0] = 247; //CMD_VCP2_VOLT_READ
                TxData[1] = 0;
                TxData[2] = 0;
                TxData[3] = 0;
                TxData[4] = 0;
                TxData[6] = 254;
                TxData[8] = 0;
                TxData[9] = 0;
                TxData[10] = 0;
                TxData[11] = 0;
                TxData[5] = 0;
                TxData[7] = 0;

                result = USB_Transfer(Device, TxData, ref CmdResp);
                if (result != 0)
                {
                    if (page == 0) ShowMsg(Device, "SYS CMD Fail - DAC Set Voltage", false);
                    else
                        Msg.Text = "SYS CMD Fail - DAC Set Voltage";
                }
                else
                    Msg.Text = "Vcp2 0x" + CmdResp[2].ToString("X2") + CmdResp[1].ToString("X2");
            }
        }

        /// <summary>
        /// Starts TVIOSet_SR on a background thread after writing 0 into an empty TVIO box.
        /// </summary>
        private void VCP2Set_E_btn_Click(object sender, EventArgs e)
        {
            int Select_Value = 0;
            Select_Value = Check_Bank_Select();

            if (Select_Value == 4) return;

            if (TVIOVoltage_TextBox.Text == "")
                TVIOVoltage_TextBox.Text = "0";

            Thread TH_VCPSet = new Thread(TVIOSet_SR);
            TH_VCPSet.IsBackground = true;
            TH_VCPSet.Start(Select_Value);
        }

        /// <summary>
        /// Sets TVIO with command 9 and, on page 2, reads it back with command 246. Apart from the
        /// command codes and the source box, it follows the VCP2Set_SR sequence step for step.
        /// </summary>
        private void TVIOSet_SR(object device)
        {
            int Device = (int)device;
            int result;
            byte[] CmdResp = new byte[12];
            byte[] TxData = new byte[12];
            float value;
            ushort V3 = 0; // 16 bit

            if (page == 0) V3 = 5371;
            else
            {
                value = float.Parse(TVIOVoltage_TextBox.Text, System.Globalization.NumberStyles.Float);
                // Uses the one-argument Calculate_DAC_Value, like the VCP setters.
                V3 = Calculate_DAC_Value(value);
            }

            TxData[0] = 9; //Set Volatge - command
            TxData[1] = (byte)V3;
            TxData[2] = (byte)(V3 >> 8);
            TxData[3] = 3;
            TxData[4] = 0;
            TxData[6] = 254;
            TxData[8] = 0;
            TxData[9] = 0;
            TxData[10] = 0;
            TxData[11] = 0;
            TxData[5] = 0;
            TxData[7] = 0;

            result = USB_Transfer(Device, TxData, ref CmdResp);
            if (result != 0)
            {
                if (page == 0) ShowMsg(Device, "SYS CMD Fail - DAC Set Voltage", false);
                else
                    Msg.Text = "SYS CMD Fail - DAC Set Voltage";
            }
            else if (page == 2)
            {
                // Read-back frame with command 246.
                TxData[0] = 246; //CMD_TVIO_VOLT_READ
                TxData[1] = 0;
                TxData[2] = 0;
                TxData[3] = 0;
                TxData[4] = 0;
                TxData[6] = 254;
                TxData[8] = 0;
                TxData[9] = 0;
                TxData[10] = 0;
                TxData[11] = 0;
                TxData[5] = 0;
                TxData[7] = 0;

                result = USB_Transfer(Device, TxData, ref CmdResp);
                if (result != 0)
                {
                    if (page == 0) ShowMsg(Device, "SYS CMD Fail - DAC Set Voltage", false);
                    else
                        Msg.Text = "SYS CMD Fail - DAC Set Voltage";
                }
                else
                    Msg.Text = "TVIO 0x" + CmdResp[2].ToString("X2") + CmdResp[1].ToString("X2");
            }
        }

        /// <summary>
        /// Writes 0 into an empty VPP box, though VPP1Set_SR never reads that box.
        /// </summary>
        private void VPP1Set_btn_Click(object sender, EventArgs e)
        {
            int Select_Value = 0;
            Select_Value = Check_Bank_Select();

            if (Select_Value == 4) return;

            if (VPPVoltage_TextBox.Text == "")
                VPPVoltage_TextBox.Text = "0";

            Thread TH_VPPSet = new Thread(VPP1Set_SR);
            TH_VPPSet.IsBackground = true;
            TH_VPPSet.Start(Select_Value);
        }

        /// <summary>
        /// Sends command 10 with a code of 0 in bytes 1-2 on every page; V3 keeps its initial 0, so
        /// neither page nor VPPVoltage_TextBox changes the frame. On page 2 it reads back with
        /// command 249.
        /// </summary>
        private void VPP1Set_SR(object device)
        {
            int Device = (int)device;
            int result;
            byte[] CmdResp = new byte[12];
            byte[] TxData = new byte[12];
            ushort V3 = 0; // 16 bit

            // V3 is 0 here, so bytes 1 and 2 are both 0.
            TxData[0] = 10; //Set Volatge - command
            TxData[1] = (byte)V3;
            TxData[2] = (byte)(V3 >> 8);
            TxData[3] = 3;
            TxData[4] = 0;
            TxData[6] = 254;
            TxData[8] = 0;
            TxData[9] = 0;
            TxData[10] = 0;
            TxData[11] = 0;
            TxData[5] = 0;
            TxData[7] = 0;

            result = USB_Transfer(Device, TxData, ref CmdResp);
            if (result != 0)
            {
                if (page == 0) ShowMsg(Device, "SYS CMD Fail - DAC Set Voltage", false);
                else
                    Msg.Text = "SYS CMD Fail - DAC Set Voltage";
            }
            else if (page == 2)
            {
                // Read-back frame with command 249.
                TxData[0] = 249; //CMD_VPP1_VOLT_READ
                TxData[1] = 0;
                TxData[2] = 0;
                TxData[3] = 0;
                TxData[4] = 0;
                TxData[6] = 254;
                TxData[8] = 0;
                TxData[9] = 0;
                TxData[10] = 0;
                TxData[11] = 0;
                TxData[5] = 0;
                TxData[7] = 0;

                result = USB_Transfer(Device, TxData, ref CmdResp);
                if (result != 0)
                {
                    if (page == 0) ShowMsg(Device, "SYS CMD Fail - DAC Set Voltage", false);
                    else
                        Msg.Text = "SYS CMD Fail - DAC Set Voltage";
                }
                else
                    Msg.Text = "Vpp1 0x" + CmdResp[2].ToString("X2") + CmdResp[1].ToString("X2");
            }
        }

        /// <summary>
        /// Writes 0 into an empty VPP box and starts VPP2Set_SR, which also ignores that box.
        /// </summary>
        private void VPP2Set_btn_Click(object sender, EventArgs e)
        {
            int Select_Value = 0;
            Select_Value = Check_Bank_Select();

            if (Select_Value == 4) return;

            if (VPPVoltage_TextBox.Text == "")
                VPPVoltage_TextBox.Text = "0";

            Thread TH_VPPSet = new Thread(VPP2Set_SR);
            TH_VPPSet.IsBackground = true;
            TH_VPPSet.Start(Select_Value);
        }

        /// <summary>
        /// Sends command 14 with a code of 0 on every page, like VPP1Set_SR with a different
        /// command byte.
        /// </summary>
        private void VPP2Set_SR(object device)
        {
            int Device = (int)device;
            int result;
            byte[] CmdResp = new byte[12];
            byte[] TxData = new byte[12];
            ushort V3 = 0; // 16 bit

            TxData[0] = 14; //Set Volatge - command
            TxData[1] = (byte)V3; 
            TxData[2] = (byte)(V3 >> 8);
            TxData[3] = 3;
            TxData[4] = 0;
            TxData[6] = 254;
            TxData[8] = 0;
            TxData[9] = 0;
            TxData[10] = 0;
            TxData[11] = 0;
            TxData[5] = 0;
            TxData[7] = 0;

            result = USB_Transfer(Device, TxData, ref CmdResp);
            if (result != 0)
            {
                if (page == 0) ShowMsg(Device, "SYS CMD Fail - DAC Set Voltage", false);
                else
                    Msg.Text = "SYS CMD Fail - DAC Set Voltage";
            }
            else if (page == 2)
            {
                // Sends the same read-back code, 249, as VPP1Set_SR, and the result is shown with
                // the Vpp1 label.
                TxData[0] = 249;
                TxData[1] = 0;
                TxData[2] = 0;
                TxData[3] = 0;
                TxData[4] = 0;
                TxData[6] = 254;
                TxData[8] = 0;
                TxData[9] = 0;
                TxData[10] = 0;
                TxData[11] = 0;
                TxData[5] = 0;
                TxData[7] = 0;

                result = USB_Transfer(Device, TxData, ref CmdResp);
                if (result != 0)
                {
                    if (page == 0) ShowMsg(Device, "SYS CMD Fail - DAC Set Voltage", false);
                    else
                        Msg.Text = "SYS CMD Fail - DAC Set Voltage";
                }
                else
                    Msg.Text = "Vpp1 0x" + CmdResp[2].ToString("X2") + CmdResp[1].ToString("X2");
            }
        }

        /// <summary>
        /// Zeroes all five voltage boxes first, even when Check_Bank_Select then returns 4 and
        /// nothing is sent. The seven setters run one after another on the UI thread, not on worker
        /// threads, so the form is blocked until every exchange, including page-2 read-backs, has
        /// finished. A failed transfer in a shown setter is only reported and does not stop the
        /// calls after it. On page 0 each shown setter sends its fixed code instead of the zeroed
        /// box value.
        /// </summary>
        private void DAC_ClearAll_Button_Click(object sender, EventArgs e)
        {
            VOPVoltage_TextBox.Text = "0";
            VIOVoltage_TextBox.Text = "0";
            VCP1Voltage_TextBox.Text = "0";
            TVIOVoltage_TextBox.Text = "0";
            VPPVoltage_TextBox.Text = "0";
            
            int Select_Value = 0;
            Select_Value = Check_Bank_Select();

            if (Select_Value == 4) return;

            // Blocks the UI thread for 10 ms before the first transfer.
            Thread.Sleep(10);
            VOPSet_SR(Select_Value);
            VIOSet_SR(Select_Value);
            VCP1Set_SR(Select_Value);
            TVIOSet_SR(Select_Value);
            // VCP2Set_SR parses VCP1Voltage_TextBox, which was set to 0 above.
            VCP2Set_SR(Select_Value);
            VPP1Set_SR(Select_Value);
            VPP2Set_SR(Select_Value);
        }

        /// <summary>
        /// Colour handler shared by the switch check boxes: checked turns red, unchecked returns to
        /// the system control colour. It casts sender, so it only works when attached to CheckBox
        /// controls, and it sends nothing; VCP_EN_btn_Click transmits the state.
        /// </summary>
        private void VCP_CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (((System.Windows.Forms.CheckBox)sender).Checked)
                ((System.Windows.Forms.CheckBox)sender).BackColor = Color.Red;
            else
                ((System.Windows.Forms.CheckBox)sender).BackColor = SystemColors.Control;
        }

        /// <summary>
        /// Builds two 8-bit switch masks from the VCP1 and VCP2 check box arrays and sends them in
        /// one command 25 frame, synchronously on the UI thread.
        /// </summary>
        private void VCP_EN_btn_Click(object sender, EventArgs e)
        {
            int Device = 0;
            byte Value1 = 0; // ADG1414 CH 1/2/3/4 (VCP1)
            byte Value2 = 0; // ADG1414 CH 5/6/7/8 (VCP2)
            int result;
            byte[] CmdResp = new byte[12];
            byte[] TxData = new byte[12];

            Device = Check_Bank_Select();
            if (Device == 4) return;

            // Bit i of Value1 follows VCP1[i] and bit i of Value2 follows VCP2[i], so VCP1[0] and
            // VCP1[2] checked gives Value1 = 0x05. The OR result is an int cast back to byte; with
            // i at most 7 no bit is lost.
            for (int i = 0; i < 8; i++)
            {
                if (VCP1[i].Checked) Value1 =(byte) ( Value1 | ( 1 << i));
                if (VCP2[i].Checked) Value2 = (byte)(Value2 | (1 << i));
            }

            TxData[0] = 25;
            TxData[1] = Value1; // CH1/2/3/4 (VCP1)
            TxData[2] = Value2; // CH5/6/7/8 (VCP2)
            TxData[3] = 0;
            TxData[4] = 0;
            TxData[6] = 254;
            TxData[8] = 0;
            TxData[9] = 0;
            TxData[10] = 0;
            TxData[11] = 0;
            TxData[5] = 0;
            TxData[7] = 0;

            result = USB_Transfer(Device, TxData, ref CmdResp);
            if (result != 0)
            {
                if (page == 0) ShowMsg(Device, "SYS CMD Fail - Set ADG1414", false);
                else
                    Msg.Text = "SYS CMD Fail - Set ADG1414";
            }
        }

        /// <summary>
        /// Toggles every switch at once, using the button's own text as state: with text ON it
        /// sends Fail in both mask bytes and turns all 16 boxes red, otherwise it sends 0 and
        /// restores the control colour. Only BackColor changes, not Checked, so a later
        /// VCP_EN_btn_Click still sends masks built from the boxes' Checked state. The text flips
        /// before the transfer, so a failed send leaves the button showing the new state.
        /// </summary>
        private void VCP_ALL_btn_Click(object sender, EventArgs e)
        {
            byte Value1 = 0;
            int Device = 0;
            int result;
            byte[] CmdResp = new byte[12];
            byte[] TxData = new byte[12];

            Device = Check_Bank_Select();
            if (Device == 4) return;

            if (VCP_ALL_btn.Text == "ON")
            {
                VCP_ALL_btn.Text = "OFF";
                // Fail is a field of the form; its byte value goes to both switch groups
                // unchanged.
                Value1 = Fail;

                for (int i = 0; i < 8; i++)
                {
                    VCP1[i].BackColor = Color.Red;
                    VCP2[i].BackColor = Color.Red;
                }
            }
            else
            {
                VCP_ALL_btn.Text = "ON";
                Value1 = 0;

                for (int i = 0; i < 8; i++)
                {
                    VCP1[i].BackColor = SystemColors.Control;
                    VCP2[i].BackColor = SystemColors.Control;
                }
            }

            // Same command 25 as VCP_EN_btn_Click, with one byte repeated for both groups.
            TxData[0] = 25;
            TxData[1] = Value1; // CH1 ~ 8
            TxData[2] = Value1; // CH1 ~ 8
            TxData[3] = 0;
            TxData[4] = 0;
            TxData[6] = 254;
            TxData[8] = 0;
            TxData[9] = 0;
            TxData[10] = 0;
            TxData[11] = 0;
            TxData[5] = 0;
            TxData[7] = 0;

            result = USB_Transfer(Device, TxData, ref CmdResp);
            if (result != 0)
            {
                if (page == 0) ShowMsg(Device, "SYS CMD Fail - Set ADG1414", false);
                else
                    Msg.Text = "SYS CMD Fail - Set ADG1414";
            }
        }

        /// <summary>
        /// Queries key status with command 134 and, only if that succeeds, shows the status and
        /// sends command 8. Both frames use 255 in byte 6 where every other frame here uses 254.
        /// Runs synchronously on the UI thread.
        /// </summary>
        private void YesKey_btn_Click(object sender, EventArgs e)
        {
            int Device = 0;
            int result;
            byte[] CmdResp = new byte[12];
            byte[] TxData = new byte[12];

            Device = Check_Bank_Select();
            if (Device == 4) return;

            TxData[0] = 134;
            TxData[1] = 0;
            TxData[2] = 0;
            TxData[3] = 0;
            TxData[4] = 0;
            TxData[6] = 255;
            TxData[8] = 0;
            TxData[9] = 0;
            TxData[10] = 0;
            TxData[11] = 0;
            TxData[5] = 0;
            TxData[7] = 0;

            result = USB_Transfer(Device, TxData, ref CmdResp);
            if (result != 0)
            {
                if (page == 0) ShowMsg(Device, "SYS CMD Fail - Get SYS YesKey Status", false);
                else
                    Msg.Text = "SYS CMD Fail - Get SYS YesKey Status";
            }
            else
            {
                // CmdResp[1] is formatted as two hex digits, so a reply byte of 1 shows as YesKey
                // Status : 01.
                InformationLabel.Text = "YesKey Status : " + CmdResp[1].ToString("X2");/*해당 Device에 대한 Yes key 상태 read*/

                // The second frame's failure text calls it a status clear; it is sent after the
                // label has been updated, so the label keeps the value read before it.
                TxData[0] = 8;
                TxData[1] = 0;
                TxData[2] = 0;
                TxData[3] = 0;
                TxData[4] = 0;
                TxData[6] = 255;
                TxData[8] = 0;
                TxData[9] = 0;
                TxData[10] = 0;
                TxData[11] = 0;
                TxData[5] = 0;
                TxData[7] = 0;

                result = USB_Transfer(Device, TxData, ref CmdResp);
                if (result != 0)
                {
                    if (page == 0) ShowMsg(Device, "SYS CMD Fail - Clear Yeskey Status", false);
                    else
                        Msg.Text = "SYS CMD Fail - Clear Yeskey Status";
                }
            }
        }

        /// <summary>
        /// Colour handler for the red LED boxes: pink when checked, control colour otherwise; it
        /// sends nothing.
        /// </summary>
        private void Red_CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (((System.Windows.Forms.CheckBox)sender).Checked)
                ((System.Windows.Forms.CheckBox)sender).BackColor = Color.Pink;
            else
                ((System.Windows.Forms.CheckBox)sender).BackColor = SystemColors.Control;
        }

        /// <summary>
        /// Rebuilds the red LED word from all 16 boxes and sends it while resending the green word
        /// as the board reports it. Three frames run in order on the UI thread: command 3, command
        /// 244 to read the current LED words, then command 7; a failure at any step stops the chain
        /// there. A CheckBox with AutoCheck toggles Checked before raising Click, so the loop
        /// already sees a clicked box's new state.
        /// </summary>
        private void Red_CheckBox_Click(object sender, EventArgs e)
        {
            int Device = 0;
            int result;
            byte[] CmdResp = new byte[12];
            byte[] TxData = new byte[12];
            int V6 = 0;

            Device = Check_Bank_Select();
            if (Device == 4) return;

            // Every LED handler sends command 3 first and sends nothing else if it fails.
            TxData[0] = 3;
            TxData[1] = 0x10;  // MAX LED CNT = 16
            TxData[2] = 0;
            TxData[3] = 0;
            TxData[4] = 0;
            TxData[6] = 254;
            TxData[8] = 0;
            TxData[9] = 0;
            TxData[10] = 0;
            TxData[11] = 0;
            TxData[5] = 0;
            TxData[7] = 0;

            result = USB_Transfer(Device, TxData, ref CmdResp);
            if (result != 0)
            {
                if (page == 0) ShowMsg(Device, "SYS CMD Fail - Set DUT Max", false);
                else
                    Msg.Text = "SYS CMD Fail - Set DUT Max";
            }
            else
            {
                // V6 starts at 0 and is folded in index order: a checked box ANDs in Shift_0[i],
                // an unchecked one ORs in Shift_1[i]. Because the operations are mixed, a later
                // AND can clear bits an earlier OR set.
                for (int i = 0; i < 16; i++)
                {
                    if (Red_LED[i].Checked)
                        V6 &= Shift_0[i];
                    else
                        V6 |= Shift_1[i];
                }

                // Command 244 reads the current LED words; its reply supplies the green bytes kept
                // in the frame below.
                TxData[0] = 244;
                TxData[1] = 0;
                TxData[2] = 0;
                TxData[3] = 0;
                TxData[4] = 0;
                TxData[6] = 254;
                TxData[8] = 0;
                TxData[9] = 0;
                TxData[10] = 0;
                TxData[11] = 0;
                TxData[5] = 0;
                TxData[7] = 0;

                result = USB_Transfer(Device, TxData, ref CmdResp);
                if (result != 0)
                {
                    if (page == 0) ShowMsg(Device, "SYS CMD Fail - Get TOP LED Status", false);
                    else
                        Msg.Text = "SYS CMD Fail - Get TOP LED Status";
                }
                else
                {
                    // Bytes 1-2 carry the new red word low byte first; bytes 3-4 copy CmdResp[3]
                    // and [4] from the 244 reply, so the green word is resent unchanged. The copy
                    // is taken before this transfer overwrites CmdResp.
                    TxData[0] = 7; //Control LED - command
                    TxData[1] = (byte)V6;
                    TxData[2] = (byte)(V6 >> 8);
                    TxData[3] = CmdResp[3];
                    TxData[4] = CmdResp[4];
                    TxData[6] = 254;
                    TxData[8] = 0;
                    TxData[9] = 0;
                    TxData[10] = 0;
                    TxData[11] = 0;
                    TxData[5] = 0;
                    TxData[7] = 0;

                    result = USB_Transfer(Device, TxData, ref CmdResp);
                    if (result != 0)
                    {
                        if (page == 0) ShowMsg(Device, "SYS CMD Fail - Control LED", false);
                        else
                            Msg.Text = "SYS CMD Fail - Control LED";
                    }
                }
            }
        }

        /// <summary>
        /// Sets all red boxes and the red word together, using the button text as toggle state:
        /// text All On checks all 16 and sends 0, otherwise it unchecks all and sends 0xFFFF. The
        /// boxes and text change after command 3 succeeds but before the 244 and 7 frames, so a
        /// later failure leaves them already changed. Setting Checked in code raises
        /// CheckedChanged, not Click, so Red_CheckBox_Click is not re-entered.
        /// </summary>
        private void RedAllOnOff_Button_Click(object sender, EventArgs e)
        {
            int Device = 0;
            int result;
            byte[] CmdResp = new byte[12];
            byte[] TxData = new byte[12];
            int V6 = 0;

            Device = Check_Bank_Select();
            if (Device == 4) return;

            TxData[0] = 3;
            TxData[1] = 0x10;  // MAX LED CNT = 16
            TxData[2] = 0;
            TxData[3] = 0;
            TxData[4] = 0;
            TxData[6] = 254;
            TxData[8] = 0;
            TxData[9] = 0;
            TxData[10] = 0;
            TxData[11] = 0;
            TxData[5] = 0;
            TxData[7] = 0;

            result = USB_Transfer(Device, TxData, ref CmdResp);
            if (result != 0)
            {
                if (page == 0) ShowMsg(Device, "SYS CMD Fail - Set DUT Max", false);
                else
                    Msg.Text = "SYS CMD Fail - Set DUT Max";
            }
            else
            {
                if (RedAllOnOff_Button.Text == "All On")
                {
                    for (int i = 0; i < 16; i++) Red_LED[i].Checked = true;
                    // In this handler a cleared bit pairs with a checked box: all checked sends
                    // 0x0000, all unchecked 0xFFFF.
                    V6 = 0;
                    RedAllOnOff_Button.Text = "All Off";
                }
                else
                {
                    for (int i = 0; i < 16; i++) Red_LED[i].Checked = false;
                    V6 = 0xFFFF;
                    RedAllOnOff_Button.Text = "All On";
                }

                TxData[0] = 244;
                TxData[1] = 0;
                TxData[2] = 0;
                TxData[3] = 0;
                TxData[4] = 0;
                TxData[6] = 254;
                TxData[8] = 0;
                TxData[9] = 0;
                TxData[10] = 0;
                TxData[11] = 0;
                TxData[5] = 0;
                TxData[7] = 0;

                result = USB_Transfer(Device, TxData, ref CmdResp);
                if (result != 0)
                {
                    if (page == 0) ShowMsg(Device, "SYS CMD Fail - Get TOP LED Status", false);
                    else
                        Msg.Text = "SYS CMD Fail - Get TOP LED Status";
                }
                else
                {
                    TxData[0] = 7; //Control LED - command
                    TxData[1] = (byte)V6;
                    TxData[2] = (byte)(V6 >> 8);
                    // Green bytes come from the 244 reply, as in Red_CheckBox_Click.
                    TxData[3] = CmdResp[3];
                    TxData[4] = CmdResp[4];
                    TxData[6] = 254;
                    TxData[8] = 0;
                    TxData[9] = 0;
                    TxData[10] = 0;
                    TxData[11] = 0;
                    TxData[5] = 0;
                    TxData[7] = 0;

                    result = USB_Transfer(Device, TxData, ref CmdResp);
                    if (result != 0)
                    {
                        if (page == 0) ShowMsg(Device, "SYS CMD Fail - Control LED", false);
                        else
                            Msg.Text = "SYS CMD Fail - Control LED";
                    }
                }
            }
        }

        /// <summary>
        /// Steps through the 16 red LEDs one at a time on the UI thread. For each index it checks
        /// the box, sends Shift_0[i] as the red word with Fail in both green bytes, waits 200 ms,
        /// unchecks the box, sends Fail in all four bytes and waits again. It does not read the 244
        /// status, so the green word is overwritten rather than kept.
        /// </summary>
        private void RedS_Button_Click(object sender, EventArgs e)
        {
            int Device = 0;
            int result;
            byte[] CmdResp = new byte[12];
            byte[] TxData = new byte[12];
            int V6 = 0;

            Device = Check_Bank_Select();
            if (Device == 4) return;

            TxData[0] = 3;
            TxData[1] = 0x10;  // MAX LED CNT = 16
            TxData[2] = 0;
            TxData[3] = 0;
            TxData[4] = 0;
            TxData[6] = 254;
            TxData[8] = 0;
            TxData[9] = 0;
            TxData[10] = 0;
            TxData[11] = 0;
            TxData[5] = 0;
            TxData[7] = 0;

            result = USB_Transfer(Device, TxData, ref CmdResp);
            if (result != 0)
            {
                if (page == 0) ShowMsg(Device, "SYS CMD Fail - Set DUT Max", false);
                else
                    Msg.Text = "SYS CMD Fail - Set DUT Max";
            }
            else
            {
                for (int i = 0; i < 16; i++)
                {
                    // V6 is replaced, not accumulated, so each step sends only the mask for index
                    // i.
                    V6 = Shift_0[i];
                    Red_LED[i].Checked = true;

                    TxData[0] = 7; //Control LED - command
                    TxData[1] = (byte)V6; 
                    TxData[2] = (byte)(V6 >> 8);
                    // Green bytes are set to Fail without reading the board's current green word.
                    TxData[3] = Fail;
                    TxData[4] = Fail;
                    TxData[6] = 254;
                    TxData[8] = 0;
                    TxData[9] = 0;
                    TxData[10] = 0;
                    TxData[11] = 0;
                    TxData[5] = 0;
                    TxData[7] = 0;

                    result = USB_Transfer(Device, TxData, ref CmdResp);
                    if (result != 0)
                    {
                        if (page == 0) ShowMsg(Device, "SYS CMD Fail - Control LED", false);
                        else
                            Msg.Text = "SYS CMD Fail - Control LED";
                        // Returning here leaves Red_LED[i] checked and the remaining LEDs
                        // unvisited.
                        return;
                    }

                    // The UI thread sleeps, so check marks are not repainted while the sweep runs;
                    // with two 200 ms sleeps per index the sweep lasts at least 16 × 400 ms = 6.4
                    // s.
                    Thread.Sleep(200);
                    Red_LED[i].Checked = false;

                    // Between steps all four LED bytes are set to Fail.
                    TxData[0] = 7; //Control LED - command
                    TxData[1] = Fail;
                    TxData[2] = Fail;
                    TxData[3] = Fail;
                    TxData[4] = Fail;
                    TxData[6] = 254;
                    TxData[8] = 0;
                    TxData[9] = 0;
                    TxData[10] = 0;
                    TxData[11] = 0;
                    TxData[5] = 0;
                    TxData[7] = 0;

                    result = USB_Transfer(Device, TxData, ref CmdResp);
                    if (result != 0)
                    {
                        if (page == 0) ShowMsg(Device, "SYS CMD Fail - Control LED", false);
                        else
                            Msg.Text = "SYS CMD Fail - Control LED";
                        // Returning here leaves Red_LED[i] already unchecked and the remaining
                        // LEDs unvisited.
                        return;
                    }

                    Thread.Sleep(200);
                }
            }
        }

        /// <summary>
        /// Colour handler for the green LED boxes: light green when checked, control colour
        /// otherwise; it sends nothing.
        /// </summary>
        private void Green_CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (((System.Windows.Forms.CheckBox)sender).Checked)
                ((System.Windows.Forms.CheckBox)sender).BackColor = Color.LightGreen;
            else
                ((System.Windows.Forms.CheckBox)sender).BackColor = SystemColors.Control;
        }

        /// <summary>
        /// Mirror of Red_CheckBox_Click for the green word: the same three frames and the same fold
        /// over Shift_0 and Shift_1, but V6 goes into bytes 3-4 and the red word is resent from the
        /// board's reply.
        /// </summary>
        private void Green_CheckBox_Click(object sender, EventArgs e)
        {
            int Device = 0;
            int result;
            byte[] CmdResp = new byte[12];
            byte[] TxData = new byte[12];
            int V6 = 0;

            Device = Check_Bank_Select();
            if (Device == 4) return;

            TxData[0] = 3;
            TxData[1] = 0x10;  // MAX LED CNT = 16
            TxData[2] = 0;
            TxData[3] = 0;
            TxData[4] = 0;
            TxData[6] = 254;
            TxData[8] = 0;
            TxData[9] = 0;
            TxData[10] = 0;
            TxData[11] = 0;
            TxData[5] = 0;
            TxData[7] = 0;

            result = USB_Transfer(Device, TxData, ref CmdResp);
            if (result != 0)
            {
                if (page == 0) ShowMsg(Device, "SYS CMD Fail - Set DUT Max", false);
                else
                    Msg.Text = "SYS CMD Fail - Set DUT Max";
            }
            else
            {
                // Same fold as the red handler, applied to Green_LED; a later AND can clear bits
                // an earlier OR set.
                for (int i = 0; i < 16; i++)
                {
                    if (Green_LED[i].Checked)
                        V6 &= Shift_0[i];
                    else
                        V6 |= Shift_1[i];
                }

                TxData[0] = 244;
                TxData[1] = 0;
                TxData[2] = 0;
                TxData[3] = 0;
                TxData[4] = 0;
                TxData[6] = 254;
                TxData[8] = 0;
                TxData[9] = 0;
                TxData[10] = 0;
                TxData[11] = 0;
                TxData[5] = 0;
                TxData[7] = 0;

                result = USB_Transfer(Device, TxData, ref CmdResp);
                if (result != 0)
                {
                    if (page == 0) ShowMsg(Device, "SYS CMD Fail - Get TOP LED Status", false);
                    else
                        Msg.Text = "SYS CMD Fail - Get TOP LED Status";
                }
                else
                {
                    // Bytes 1-2 copy the red word from the 244 reply; the red handler copies reply
                    // bytes 3-4 to frame bytes 3-4, so the reply uses the same positions as the
                    // command 7 frame.
                    TxData[0] = 7; //Control LED - command
                    TxData[1] = CmdResp[1];
                    TxData[2] = CmdResp[2];
                    TxData[3] = (byte)V6;
                    TxData[4] = (byte)(V6 >> 8);
                    TxData[6] = 254;
                    TxData[8] = 0;
                    TxData[9] = 0;
                    TxData[10] = 0;
                    TxData[11] = 0;
                    TxData[5] = 0;
                    TxData[7] = 0;

                    result = USB_Transfer(Device, TxData, ref CmdResp);
                    if (result != 0)
                    {
                        if (page == 0) ShowMsg(Device, "SYS CMD Fail - Control LED", false);
                        else
                            Msg.Text = "SYS CMD Fail - Control LED";
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of RedAllOnOff_Button_Click for the green word, with its own button text as
        /// toggle state and V6 sent in bytes 3-4. Boxes and text change before the 244 and 7
        /// frames, so a failure there leaves them already changed.
        /// </summary>
        private void GreenAllOnOff_Button_Click(object sender, EventArgs e)
        {
            int Device = 0;
            int result;
            byte[] CmdResp = new byte[12];
            byte[] TxData = new byte[12];
            int V6 = 0;

            Device = Check_Bank_Select();
            if (Device == 4) return;

            TxData[0] = 3;
            TxData[1] = 0x10;  // MAX LED CNT = 16
            TxData[2] = 0;
            TxData[3] = 0;
            TxData[4] = 0;
            TxData[6] = 254;
            TxData[8] = 0;
            TxData[9] = 0;
            TxData[10] = 0;
            TxData[11] = 0;
            TxData[5] = 0;
            TxData[7] = 0;

            result = USB_Transfer(Device, TxData, ref CmdResp);
            if (result != 0)
            {
                if (page == 0) ShowMsg(Device, "SYS CMD Fail - Set DUT Max", false);
                else
                    Msg.Text = "SYS CMD Fail - Set DUT Max";
            }
            else
            {
                if (GreenAllOnOff_Button.Text == "All On")
                {
                    for (int i = 0; i < 16; i++) Green_LED[i].Checked = true;
                    // Same polarity as the red toggle: all checked sends 0x0000, all unchecked
                    // 0xFFFF.
                    V6 = 0;
                    GreenAllOnOff_Button.Text = "All Off";
                }
                else
                {
                    for (int i = 0; i < 16; i++) Green_LED[i].Checked = false;
                    V6 = 0xFFFF;
                    GreenAllOnOff_Button.Text = "All On";
                }

                TxData[0] = 244;
                TxData[1] = 0;
                TxData[2] = 0;
                TxData[3] = 0;
                TxData[4] = 0;
                TxData[6] = 254;
                TxData[8] = 0;
                TxData[9] = 0;
                TxData[10] = 0;
                TxData[11] = 0;
                TxData[5] = 0;
                TxData[7] = 0;

                result = USB_Transfer(Device, TxData, ref CmdResp);
                if (result != 0)
                {
                    if (page == 0) ShowMsg(Device, "SYS CMD Fail - Get TOP LED Status", false);
                    else
                        Msg.Text = "SYS CMD Fail - Get TOP LED Status";
                }
                else
                {
                    // Bytes 1-2 resend the red word from the 244 reply; bytes 3-4 carry the new
                    // green word low byte first.
                    TxData[0] = 7; //Control LED - command
                    TxData[1] = CmdResp[1];
                    TxData[2] = CmdResp[2];
                    TxData[3] = (byte)V6;
                    TxData[4] = (byte)(V6 >> 8);
                    TxData[6] = 254;
                    TxData[8] = 0;
                    TxData[9] = 0;
                    TxData[10] = 0;
                    TxData[11] = 0;
                    TxData[5] = 0;
                    TxData[7] = 0;

                    result = USB_Transfer(Device, TxData, ref CmdResp);
                    if (result != 0)
                    {
                        if (page == 0) ShowMsg(Device, "SYS CMD Fail - Control LED", false);
                        else
                            Msg.Text = "SYS CMD Fail - Control LED";
                    }
                }
            }
        }
    }
}
