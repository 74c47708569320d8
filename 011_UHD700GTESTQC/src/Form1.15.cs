/*
 * Builds 12-byte command frames and sends them through USB_Transfer to a test board chosen by a
 * device index. The frames drive supply and output pins, a UART-style command and readback
 * channel, and supply-voltage measurement. Every frame puts an opcode in byte 0, arguments in
 * bytes 1 to 4 and a per-command value in byte 6, and zeroes the other bytes; any nonzero
 * USB_Transfer result counts as failure. Failures are reported through ShowMsg when page is 0 and
 * through Msg.Text otherwise. Button handlers first call Check_Bank_Select and stop when it
 * returns 4, while VCP_Loop_btn_Click chains the voltage setters, GET_VCP_Value and a log file
 * into a repeated on/off test.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Drawing;

namespace UHD_700G_TEST_QC
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Sends one frame with opcode 0x0C and a fixed byte-1 argument. The reply lands in
        /// RecvBuffer but is not inspected, and the USB_Transfer result is discarded, so no failure
        /// message ever appears from this method.
        /// </summary>
        private void FVIO3V(int device)
        {
            // Shift binds tighter than OR, so this is (0x9 << 4) | 0xA = 0x90 | 0x0A = 0x9A; only
            // the low byte goes into byte 1.
            ushort mode = (ushort)(0x9 << 4 | 0xA);
            byte[] SendBuffer = new byte[12];
            byte[] RecvBuffer = new byte[12];
            int device_chk = device;
            SendBuffer[0] = 0x0C;
            SendBuffer[1] = (byte)((mode >> 0) & 0xFF); SendBuffer[2] = 0; SendBuffer[3] = 0; SendBuffer[4] = 0;
            SendBuffer[6] = 0xFE; SendBuffer[8] = 0x00; SendBuffer[9] = 0x00; SendBuffer[10] = 0x00; SendBuffer[11] = 0x00;
            SendBuffer[5] = 0x00; SendBuffer[7] = 0x00;
            USB_Transfer(device, SendBuffer, ref RecvBuffer);
        }
        /// <summary>
        /// Same frame as FVIO3V with a different argument: (0x6 &lt;&lt; 4) | 0x6 = 0x66 in byte 1.
        /// </summary>
        private void FVIO2V(int device)
        {
            ushort mode = (ushort)(0x6 << 4 | 0x6);
            byte[] SendBuffer = new byte[12];
            byte[] RecvBuffer = new byte[12];
            int device_chk = device;
            SendBuffer[0] = 0x0C;
            SendBuffer[1] = (byte)((mode >> 0) & 0xFF); SendBuffer[2] = 0; SendBuffer[3] = 0; SendBuffer[4] = 0;
            SendBuffer[6] = 0xFE; SendBuffer[8] = 0x00; SendBuffer[9] = 0x00; SendBuffer[10] = 0x00; SendBuffer[11] = 0x00;
            SendBuffer[5] = 0x00; SendBuffer[7] = 0x00;
            USB_Transfer(device, SendBuffer, ref RecvBuffer);
        }
        /// <summary>
        /// Same opcode 0x0C frame with byte 1 set to 0, the byte that FVIO3V and FVIO2V fill with
        /// 0x9A and 0x66. Its transfer result is also discarded.
        /// </summary>
        private void FVIO_OFF(int device)
        {
            byte[] SendBuffer = new byte[12];
            byte[] RecvBuffer = new byte[12];
            SendBuffer[0] = 0x0C;
            SendBuffer[1] = 0; SendBuffer[2] = 0; SendBuffer[3] = 0; SendBuffer[4] = 0;
            SendBuffer[6] = 0xFE; SendBuffer[8] = 0x00; SendBuffer[9] = 0x00; SendBuffer[10] = 0x00; SendBuffer[11] = 0x00;
            SendBuffer[5] = 0x00; SendBuffer[7] = 0x00;
            USB_Transfer(device, SendBuffer, ref RecvBuffer);
        }

        #region Check_Bank
        /// <summary>
        /// Reads a one-byte identifier into the PACKID field and classifies it. It returns 0 for
        /// 0x6A, 0x6B or 0x6C, 10 for 0x6E or 0x6F, and 1 as soon as any transfer fails; after a
        /// second full attempt, any other value returns 2. Each attempt sends a 0x0F frame with
        /// 0x41, another with 0x54, a 0x8C read, a 0x0F frame with 0x07, and a final 0x8C read
        /// whose byte 1 is the identifier.
        /// </summary>
        private int PACKID_SR(int device)
        {
            int ret;
            byte[] SendBuffer = new byte[12];
            byte[] RecvBuffer = new byte[12];
            // Byte 1 selects the 0x0F sub-command (0x41 here, then 0x54, then 0x07), and byte 3 is
            // 1 in all three. The send and receive buffers are reused across the steps, so every
            // byte is rewritten before each send.
            SendBuffer[0] = 0xF;
            SendBuffer[1] = 0x41;
            SendBuffer[2] = 0x00;
            SendBuffer[3] = 0x01;
            SendBuffer[4] = 0x00;
            SendBuffer[6] = 0xFF;
            SendBuffer[8] = 0x00;
            SendBuffer[9] = 0x00;
            SendBuffer[10] = 0x00;
            SendBuffer[11] = 0x00;
            SendBuffer[5] = 0x00;
            SendBuffer[7] = 0x00;
            ret = USB_Transfer(device, SendBuffer, ref RecvBuffer);
            if (ret != 0)
            {

                // A failure at any step returns 1 at once, and the remaining frames of the
                // sequence are not sent.
                if (page == 0) ShowMsg((int)device, "SYS CMD Fail - PIC Action", false);
                else Msg.Text = "SYS CMD Fail - PIC Action";
                return 1;
            }
            // The sequence waits 5 ms after the 0x41 frame, 10 ms after the 0x54 frame and 20 ms
            // after the 0x07 frame before the next frame goes out.
            Thread.Sleep(5);
            SendBuffer[0] = 0xF;
            SendBuffer[1] = 0x54;
            SendBuffer[2] = 0x00;
            SendBuffer[3] = 0x01;
            SendBuffer[4] = 0x00;
            SendBuffer[6] = 0xFF;
            SendBuffer[8] = 0x00;
            SendBuffer[9] = 0x00;
            SendBuffer[10] = 0x00;
            SendBuffer[11] = 0x00;
            SendBuffer[5] = 0x00;
            SendBuffer[7] = 0x00;
            ret = USB_Transfer(device, SendBuffer, ref RecvBuffer);
            if (ret != 0)
            {

                if (page == 0) ShowMsg((int)device, "SYS CMD Fail - PIC Action", false);
                else Msg.Text = "SYS CMD Fail - PIC Action";
                return 1;
            }
            Thread.Sleep(10);
            // The reply to this first 0x8C read is not examined; only its transfer result matters,
            // and the later 0x8C read overwrites RecvBuffer.
            SendBuffer[0] = 0x8C;
            SendBuffer[1] = 0x00;
            SendBuffer[2] = 0x00;
            SendBuffer[3] = 0x00;
            SendBuffer[4] = 0x00;
            SendBuffer[6] = 0xFF;
            SendBuffer[8] = 0x00;
            SendBuffer[9] = 0x00;
            SendBuffer[10] = 0x00;
            SendBuffer[11] = 0x00;
            SendBuffer[5] = 0x00;
            SendBuffer[7] = 0x00;
            ret = USB_Transfer(device, SendBuffer, ref RecvBuffer);
            if (ret != 0)
            {

                if (page == 0) ShowMsg((int)device, "SYS CMD Fail - Get_Data_of_UART_8", false);
                else Msg.Text = "SYS CMD Fail - Get_Data_of_UART_8";
                return 1;
            }
            SendBuffer[0] = 0xF;
            SendBuffer[1] = 0x7;
            SendBuffer[2] = 0x00;
            SendBuffer[3] = 0x01;
            SendBuffer[4] = 0x00;
            SendBuffer[6] = 0xFF;
            SendBuffer[8] = 0x00;
            SendBuffer[9] = 0x00;
            SendBuffer[10] = 0x00;
            SendBuffer[11] = 0x00;
            SendBuffer[5] = 0x00;
            SendBuffer[7] = 0x00;
            ret = USB_Transfer(device, SendBuffer, ref RecvBuffer);
            if (ret != 0)
            {

                if (page == 0) ShowMsg((int)device, "SYS CMD Fail - PIC Action", false);
                else Msg.Text = "SYS CMD Fail - PIC Action";
                return 1;
            }
            Thread.Sleep(20);
            SendBuffer[0] = 0x8C;
            SendBuffer[1] = 0x00;
            SendBuffer[2] = 0x00;
            SendBuffer[3] = 0x00;
            SendBuffer[4] = 0x00;
            SendBuffer[6] = 0xFF;
            SendBuffer[8] = 0x00;
            SendBuffer[9] = 0x00;
            SendBuffer[10] = 0x00;
            SendBuffer[11] = 0x00;
            SendBuffer[5] = 0x00;
            SendBuffer[7] = 0x00;
            ret = USB_Transfer(device, SendBuffer, ref RecvBuffer);
            if (ret != 0)
            {

                if (page == 0) ShowMsg((int)device, "SYS CMD Fail - Get PACK ID", false);
                else Msg.Text = "SYS CMD Fail - Get PACK ID";
                return 1;
            }
            // PACKID is stored before the value is classified, so the field holds the last byte
            // read even when the method returns 2. For example, 0x6D matches neither set and leads
            // to the second attempt below.
            PACKID = RecvBuffer[1];
            if (RecvBuffer[1] == 0x6A || RecvBuffer[1] == 0x6B || RecvBuffer[1] == 0x6C) return 0;//BANK-1
            else if (RecvBuffer[1] == 0x6E || RecvBuffer[1] == 0x6F) return 10;//HD SVLink Test
            else
            {
                // Second attempt: the identical five-step sequence runs once more. There is no
                // further retry, so a value that still matches neither set now returns 2.
                SendBuffer[0] = 0xF;
                SendBuffer[1] = 0x41;
                SendBuffer[2] = 0x00;
                SendBuffer[3] = 0x01;
                SendBuffer[4] = 0x00;
                SendBuffer[6] = 0xFF;
                SendBuffer[8] = 0x00;
                SendBuffer[9] = 0x00;
                SendBuffer[10] = 0x00;
                SendBuffer[11] = 0x00;
                SendBuffer[5] = 0x00;
                SendBuffer[7] = 0x00;
                ret = USB_Transfer(device, SendBuffer, ref RecvBuffer);
                if (ret != 0)
                {

                    if (page == 0) ShowMsg((int)device, "SYS CMD Fail - PIC Action", false);
                    else Msg.Text = "SYS CMD Fail - PIC Action";
                    return 1;
                }
                Thread.Sleep(5);
                SendBuffer[0] = 0xF;
                SendBuffer[1] = 0x54;
                SendBuffer[2] = 0x00;
                SendBuffer[3] = 0x01;
                SendBuffer[4] = 0x00;
                SendBuffer[6] = 0xFF;
                SendBuffer[8] = 0x00;
                SendBuffer[9] = 0x00;
                SendBuffer[10] = 0x00;
                SendBuffer[11] = 0x00;
                SendBuffer[5] = 0x00;
                SendBuffer[7] = 0x00;
                ret = USB_Transfer(device, SendBuffer, ref RecvBuffer);
                if (ret != 0)
                {

                    if (page == 0) ShowMsg((int)device, "SYS CMD Fail - PIC Action", false);
                    else Msg.Text = "SYS CMD Fail - PIC Action";
                    return 1;
                }
                Thread.Sleep(10);
                SendBuffer[0] = 0x8C;
                SendBuffer[1] = 0x00;
                SendBuffer[2] = 0x00;
                SendBuffer[3] = 0x00;
                SendBuffer[4] = 0x00;
                SendBuffer[6] = 0xFF;
                SendBuffer[8] = 0x00;
                SendBuffer[9] = 0x00;
                SendBuffer[10] = 0x00;
                SendBuffer[11] = 0x00;
                SendBuffer[5] = 0x00;
                SendBuffer[7] = 0x00;
                ret = USB_Transfer(device, SendBuffer, ref RecvBuffer);
                if (ret != 0)
                {

                    if (page == 0) ShowMsg((int)device, "SYS CMD Fail - Get_Data_of_UART_8", false);
                    else Msg.Text = "SYS CMD Fail - Get_Data_of_UART_8";
                    return 1;
                }
                SendBuffer[0] = 0xF;
                SendBuffer[1] = 0x7;
                SendBuffer[2] = 0x00;
                SendBuffer[3] = 0x01;
                SendBuffer[4] = 0x00;
                SendBuffer[6] = 0xFF;
                SendBuffer[8] = 0x00;
                SendBuffer[9] = 0x00;
                SendBuffer[10] = 0x00;
                SendBuffer[11] = 0x00;
                SendBuffer[5] = 0x00;
                SendBuffer[7] = 0x00;
                ret = USB_Transfer(device, SendBuffer, ref RecvBuffer);
                if (ret != 0)
                {

                    if (page == 0) ShowMsg((int)device, "SYS CMD Fail - PIC Action", false);
                    else Msg.Text = "SYS CMD Fail - PIC Action";
                    return 1;
                }
                Thread.Sleep(20);
                SendBuffer[0] = 0x8C;
                SendBuffer[1] = 0x00;
                SendBuffer[2] = 0x00;
                SendBuffer[3] = 0x00;
                SendBuffer[4] = 0x00;
                SendBuffer[6] = 0xFF;
                SendBuffer[8] = 0x00;
                SendBuffer[9] = 0x00;
                SendBuffer[10] = 0x00;
                SendBuffer[11] = 0x00;
                SendBuffer[5] = 0x00;
                SendBuffer[7] = 0x00;
                ret = USB_Transfer(device, SendBuffer, ref RecvBuffer);
                if (ret != 0)
                {

                    if (page == 0) ShowMsg((int)device, "SYS CMD Fail - Get PACK ID", false);
                    else Msg.Text = "SYS CMD Fail - Get PACK ID";
                    return 1;
                }
                PACKID = RecvBuffer[1];
                if (RecvBuffer[1] == 0x6A || RecvBuffer[1] == 0x6B || RecvBuffer[1] == 0x6C) return 0;//BANK-1
                else if (RecvBuffer[1] == 0x6E || RecvBuffer[1] == 0x6F) return 10;//HD SVLink Test
                else return 2;
            }
        }
        #endregion
        #region GUI
        #region FVIO       
        /// <summary>
        /// Builds an 8-bit mask from the FVIO check boxes, with bit i set when FVIO[i] is checked.
        /// It then sends a 0x07/0x03 frame and, only if that succeeds, an opcode 0x0C frame
        /// carrying the mask. Each failure shows its own message text.
        /// </summary>
        private void FVIO_EN_btn_Click(object sender, EventArgs e)
        {
            int device = 0;
            byte Mode = 0;
            int Ret;
            byte[] SendBuf = new byte[12];
            byte[] RecvBuf = new byte[12];
            device = Check_Bank_Select();
            if (device == 4) return;
            // Example: with boxes 0 and 5 checked, Mode = 0x01 | 0x20 = 0x21.
            for (int i = 0; i < 8; i++)
            {
                if (FVIO[i].Checked == true)
                    Mode |= (byte)(1 << (int)i);
            }
            SendBuf[0] = 0x7; SendBuf[1] = 0x3; SendBuf[2] = 0x0; SendBuf[3] = 0x0; SendBuf[4] = 0x0;
            SendBuf[6] = 0xFF; SendBuf[8] = 0x00; SendBuf[9] = 0x00; SendBuf[10] = 0x00; SendBuf[11] = 0x00;
            SendBuf[5] = 0x00; SendBuf[7] = 0x00;
            Ret = USB_Transfer(device, SendBuf, ref RecvBuf);
            if (Ret != 0)
            {
                if (page == 0) ShowMsg(device, "SYS CMD Fail - Select LCU", false);
                else Msg.Text = "SYS CMD Fail - Select LCU";
            }
            else
            {
                // The mask is split into nibbles, low nibble in byte 1 and high nibble in byte 2,
                // so 0x21 becomes byte 1 = 0x1 and byte 2 = 0x2. Byte 6 is 0xFD here, unlike the
                // 0xFE frames that FVIO3V and FVIO2V send with the same opcode.
                SendBuf[0] = 0xC; SendBuf[1] = (byte)(Mode & 0xF); SendBuf[2] = (byte)((Mode >> 4) & 0xF); SendBuf[3] = 0x0; SendBuf[4] = 0x0;
                SendBuf[6] = 0xFD; SendBuf[8] = 0x00; SendBuf[9] = 0x00; SendBuf[10] = 0x00; SendBuf[11] = 0x00;
                SendBuf[5] = 0x00; SendBuf[7] = 0x00;
                Ret = USB_Transfer(device, SendBuf, ref RecvBuf);
                if (Ret != 0)
                {
                    if (page == 0) ShowMsg(device, "SYS CMD Fail - Set VPP2", false);
                    else Msg.Text = "SYS CMD Fail - Set VPP2";
                }
            }
        }
        /// <summary>
        /// Toggles all outputs together: button text "ON" means this press switches them on. The
        /// text, the FVIO box colors and the value to send all flip before any transfer, so they
        /// show the request rather than the device's answer.
        /// </summary>
        private void FVIO_ALL_btn_Click(object sender, EventArgs e)
        {
            byte Mode = 0;
            int device = 0;
            int Ret;
            byte[] SendBuf = new byte[12];
            byte[] RecvBuf = new byte[12];
            device = Check_Bank_Select();
            if (device == 4) return;
            if (FVIO_ALL_btn.Text == "ON")
            {
                FVIO_ALL_btn.Text = "OFF";
                // 0xF fills one nibble. The same value goes into both byte 1 and byte 2 below,
                // which under the two-nibble layout of FVIO_EN_btn_Click means all eight bits set;
                // 0x0 clears them all.
                Mode = 0xF;
                for (int i = 0; i < 8; i++)
                {
                    FVIO[i].BackColor = Color.Red;
                }
            }
            else
            {
                FVIO_ALL_btn.Text = "ON";
                Mode = 0x0;
                for (int i = 0; i < 8; i++)
                {
                    FVIO[i].BackColor = SystemColors.Control;
                }
            }
            // Same two-frame order as FVIO_EN_btn_Click: the 0x07/0x03 frame first, and the 0x0C
            // frame only after it succeeds.
            SendBuf[0] = 0x7; SendBuf[1] = 0x3; SendBuf[2] = 0x0; SendBuf[3] = 0x0; SendBuf[4] = 0x0;
            SendBuf[6] = 0xFF; SendBuf[8] = 0x00; SendBuf[9] = 0x00; SendBuf[10] = 0x00; SendBuf[11] = 0x00;
            SendBuf[5] = 0x00; SendBuf[7] = 0x00;
            Ret = USB_Transfer(device, SendBuf, ref RecvBuf);
            if (Ret != 0)
            {
                if (page == 0) ShowMsg(device, "SYS CMD Fail - Select LCU", false);
                else Msg.Text = "SYS CMD Fail - Select LCU";
            }
            else
            {
                SendBuf[0] = 0xC; SendBuf[1] = Mode; SendBuf[2] = Mode; SendBuf[3] = 0x0; SendBuf[4] = 0x0;
                SendBuf[6] = 0xFD; SendBuf[8] = 0x00; SendBuf[9] = 0x00; SendBuf[10] = 0x00; SendBuf[11] = 0x00;
                SendBuf[5] = 0x00; SendBuf[7] = 0x00;
                Ret = USB_Transfer(device, SendBuf, ref RecvBuf);
                if (Ret != 0)
                {
                    if (page == 0) ShowMsg(device, "SYS CMD Fail - Set VPP2", false);
                    else Msg.Text = "SYS CMD Fail - Set VPP2";
                }
            }
        }
        /// <summary>
        /// Sends a single opcode 0x1A frame with byte 1 = 1 when the button read "Enable" and 0
        /// otherwise, flipping the button text first. No 0x07/0x03 frame precedes it, and byte 6 is
        /// 0xFE.
        /// </summary>
        private void HD_3V3_EN_btn_Click(object sender, EventArgs e)
        {
            byte Mode = 0;
            int device = 0;
            int Ret;
            byte[] SendBuf = new byte[12];
            byte[] RecvBuf = new byte[12];
            device = Check_Bank_Select();
            if (device == 4) return;
            if (HD_3V3_EN_btn.Text == "Enable")
            {
                HD_3V3_EN_btn.Text = "Disable";
                Mode = 0x1;
            }
            else
            {
                HD_3V3_EN_btn.Text = "Enable";
                Mode = 0x0;
            }
            SendBuf[0] = 0x1A; SendBuf[1] = Mode; SendBuf[2] = 0x0; SendBuf[3] = 0x0; SendBuf[4] = 0x0;
            SendBuf[6] = 0xFE; SendBuf[8] = 0x00; SendBuf[9] = 0x00; SendBuf[10] = 0x00; SendBuf[11] = 0x00;
            SendBuf[5] = 0x00; SendBuf[7] = 0x00;
            Ret = USB_Transfer(device, SendBuf, ref RecvBuf);
            if (Ret != 0)
            {
                if (page == 0) ShowMsg(device, "SYS CMD Fail - Select LCU", false);
                else Msg.Text = "SYS CMD Fail - Select LCU";
            }
        }
        /// <summary>
        /// Toggles byte 2 of an opcode 0x11 frame between 0x40 (the button read "OUT" and now shows
        /// "IN") and 0x00. The 0x11 frame is sent after the same 0x07/0x03 frame the FVIO handlers
        /// use, and both failures show the same message text.
        /// </summary>
        private void FVIO_SW_btn_Click(object sender, EventArgs e)
        {
            byte Mode = 0;
            int device = 0;
            int Ret;
            byte[] SendBuf = new byte[12];
            byte[] RecvBuf = new byte[12];
            device = Check_Bank_Select();
            if (device == 4) return;
            if (FVIO_SW_btn.Text == "OUT")
            {
                FVIO_SW_btn.Text = "IN";
                Mode = 0x40;
            }
            else
            {
                FVIO_SW_btn.Text = "OUT";
                Mode = 0x0;
            }
            SendBuf[0] = 0x7; SendBuf[1] = 0x3; SendBuf[2] = 0x0; SendBuf[3] = 0x0; SendBuf[4] = 0x0;
            SendBuf[6] = 0xFF; SendBuf[8] = 0x00; SendBuf[9] = 0x00; SendBuf[10] = 0x00; SendBuf[11] = 0x00;
            SendBuf[5] = 0x00; SendBuf[7] = 0x00;
            Ret = USB_Transfer(device, SendBuf, ref RecvBuf);
            if (Ret != 0)
            {
                if (page == 0) ShowMsg(device, "SYS CMD Fail - Select LCU", false);
                else Msg.Text = "SYS CMD Fail - Select LCU";
            }
            else
            {
                SendBuf[0] = 0x11; SendBuf[1] = 0x0; SendBuf[2] = Mode; SendBuf[3] = 0x0; SendBuf[4] = 0x0;
                SendBuf[6] = 0xFD; SendBuf[8] = 0x00; SendBuf[9] = 0x00; SendBuf[10] = 0x00; SendBuf[11] = 0x00;
                SendBuf[5] = 0x00; SendBuf[7] = 0x00;
                Ret = USB_Transfer(device, SendBuf, ref RecvBuf);
                if (Ret != 0)
                {
                    if (page == 0) ShowMsg(device, "SYS CMD Fail - Select LCU", false);
                    else Msg.Text = "SYS CMD Fail - Select LCU";
                }
            }
        }
        #endregion
        #region VC
        /// <summary>
        /// Resolves the device and delegates to UART_CMD_SR; a result of 4 sends nothing.
        /// </summary>
        private void UART_Send_btn_Click(object sender, EventArgs e)
        {
            int device = 0;
            device = Check_Bank_Select();
            if (device == 4) return;
            UART_CMD_SR(device);
        }
        /// <summary>
        /// Sends one 0x0F frame whose byte 1 and byte 2 come from the two text boxes parsed as
        /// hexadecimal. After a successful transfer it waits 1 ms.
        /// </summary>
        private void UART_CMD_SR(int device)
        {
            int ret;
            byte[] SendBuffer = new byte[12];
            byte[] RecvBuffer = new byte[12];
            // Empty boxes are written back as "0", so the parse below gets a valid value and the
            // user sees what was sent.
            if (UART_CMD_TB.Text == "") UART_CMD_TB.Text = "0";
            if (UART_Select_TB.Text == "") UART_Select_TB.Text = "0";
            SendBuffer[0] = 0xF;
            // Convert.ToByte with base 16 accepts up to two hex digits, so "1A" becomes 0x1A.
            // Non-hex text throws FormatException and values above FF throw OverflowException;
            // neither is caught here.
            SendBuffer[1] = Convert.ToByte(UART_CMD_TB.Text.ToString(), 16);
            SendBuffer[2] = Convert.ToByte(UART_Select_TB.Text.ToString(), 16);
            SendBuffer[3] = 0x00;
            SendBuffer[4] = 0x00;
            SendBuffer[6] = 0xFF;
            SendBuffer[8] = 0x00;
            SendBuffer[9] = 0x00;
            SendBuffer[10] = 0x00;
            SendBuffer[11] = 0x00;
            SendBuffer[5] = 0x00;
            SendBuffer[7] = 0x00;
            ret = USB_Transfer(device, SendBuffer, ref RecvBuffer);
            if (ret != 0)
            {

                if (page == 0) ShowMsg((int)device, "SYS CMD Fail - PIC Action", false);
                else Msg.Text = "SYS CMD Fail - PIC Action";
            }
            else Thread.Sleep(1);
        }
        private void UART_Get_btn_Click(object sender, EventArgs e)
        {
            int device = 0;
            device = Check_Bank_Select();
            if (device == 4) return;
            UART_Get_SR(device);
        }
        /// <summary>
        /// Issues four reads with opcodes 0x87 to 0x8A, with a 1 ms pause after each. Each reply
        /// carries two 16-bit values, so the loop fills eight UART_Dut boxes, two per read.
        /// </summary>
        private void UART_Get_SR(int device)
        {
            int ret;
            byte[] SendBuffer = new byte[12];
            byte[] RecvBuffer = new byte[12];
            for (int i = 0; i < 4; i++)
            {
                // The opcode rises with i: 0x87 + i.
                if (i == 0) SendBuffer[0] = 0x87;
                else if (i == 1) SendBuffer[0] = 0x88;
                else if (i == 2) SendBuffer[0] = 0x89;
                else if (i == 3) SendBuffer[0] = 0x8A;
                SendBuffer[1] = 0x00;
                SendBuffer[2] = 0x00;
                SendBuffer[3] = 0x00;
                SendBuffer[4] = 0x00;
                SendBuffer[6] = 0xFF;
                SendBuffer[8] = 0x00;
                SendBuffer[9] = 0x00;
                SendBuffer[10] = 0x00;
                SendBuffer[11] = 0x00;
                SendBuffer[5] = 0x00;
                SendBuffer[7] = 0x00;
                ret = USB_Transfer(device, SendBuffer, ref RecvBuffer);
                if (ret != 0)
                {

                    if (page == 0) ShowMsg((int)device, "SYS CMD Fail - Select LCU", false);
                    else Msg.Text = "SYS CMD Fail - Select LCU";
                    return;
                }
                // Values are little-endian: byte 1 is the low byte and byte 2 the high byte, so
                // bytes 0x34 and 0x12 display as "1234". Bytes 3 and 4 give the second value, for
                // box 2i+1. A failed read returns at once, leaving the boxes from earlier reads
                // updated and the later ones unchanged.
                UART_Dut[(i * 2)].Text = ((UInt16)(RecvBuffer[1] | RecvBuffer[2] << 8)).ToString("X4");
                UART_Dut[(i * 2) + 1].Text = ((UInt16)(RecvBuffer[3] | RecvBuffer[4] << 8)).ToString("X4");
                Thread.Sleep(1);
            }
        }
        #endregion
        #endregion       

        /// <summary>
        /// The two text boxes are defaulted and parsed here, before Send_Cycle_SR runs, so CMD and
        /// Select are fixed at the moment of the click. Parse errors throw from this handler.
        /// </summary>
        private void Send_Cycle_btn_Click(object sender, EventArgs e)
        {
            int device = 0;
            device = Check_Bank_Select();
            if (device == 4) return;
            if (UART_CMD_TB.Text == "") UART_CMD_TB.Text = "0";
            if (UART_Select_TB.Text == "") UART_Select_TB.Text = "0";
            Send_Cycle_SR(device, Convert.ToByte(UART_CMD_TB.Text.ToString(), 16), Convert.ToByte(UART_Select_TB.Text.ToString(), 16));
        }
        /// <summary>
        /// Runs one cycle in three parts: two 0x0F frames (0x41, then 0x54) with the Fail field in
        /// byte 2, then a four-read refresh of the UART_Dut boxes with the same decoding as
        /// UART_Get_SR, then the caller's CMD and Select in a 0x0F frame. Any failed transfer shows
        /// a message and ends the cycle without sending the remaining frames.
        /// </summary>
        private void Send_Cycle_SR(int device, byte CMD, byte Select)
        {
            int ret;
            byte[] SendBuffer = new byte[12];
            byte[] RecvBuffer = new byte[12];
            SendBuffer[0] = 0xF;
            SendBuffer[1] = 0x41;
            // Byte 2 takes the current value of the Fail field and byte 3 stays 0. The matching
            // 0x41 and 0x54 frames in PACKID_SR send byte 2 = 0 and byte 3 = 1 instead.
            SendBuffer[2] = Fail;
            SendBuffer[3] = 0x00;
            SendBuffer[4] = 0x00;
            SendBuffer[6] = 0xFF;
            SendBuffer[8] = 0x00;
            SendBuffer[9] = 0x00;
            SendBuffer[10] = 0x00;
            SendBuffer[11] = 0x00;
            SendBuffer[5] = 0x00;
            SendBuffer[7] = 0x00;
            ret = USB_Transfer(device, SendBuffer, ref RecvBuffer);
            if (ret != 0)
            {
                if (page == 0) ShowMsg((int)device, "SYS CMD Fail - PIC Action", false);
                else Msg.Text = "SYS CMD Fail - PIC Action";
                return;
            }
            // A 5 ms pause follows each of the two 0x0F frames.
            Thread.Sleep(5);
            SendBuffer[0] = 0xF;
            SendBuffer[1] = 0x54;
            SendBuffer[2] = Fail;
            SendBuffer[3] = 0x00;
            SendBuffer[4] = 0x00;
            SendBuffer[6] = 0xFF;
            SendBuffer[8] = 0x00;
            SendBuffer[9] = 0x00;
            SendBuffer[10] = 0x00;
            SendBuffer[11] = 0x00;
            SendBuffer[5] = 0x00;
            SendBuffer[7] = 0x00;
            ret = USB_Transfer(device, SendBuffer, ref RecvBuffer);
            if (ret != 0)
            {
                if (page == 0) ShowMsg((int)device, "SYS CMD Fail - PIC Action", false);
                else Msg.Text = "SYS CMD Fail - PIC Action";
                return;
            }
            Thread.Sleep(5);
            // Unlike UART_Get_SR, these four reads run back to back with no 1 ms pause between
            // them.
            for (int i = 0; i < 4; i++)
            {
                if (i == 0) SendBuffer[0] = 0x87;
                else if (i == 1) SendBuffer[0] = 0x88;
                else if (i == 2) SendBuffer[0] = 0x89;
                else if (i == 3) SendBuffer[0] = 0x8A;
                SendBuffer[1] = 0x00;
                SendBuffer[2] = 0x00;
                SendBuffer[3] = 0x00;
                SendBuffer[4] = 0x00;
                SendBuffer[6] = 0xFF;
                SendBuffer[8] = 0x00;
                SendBuffer[9] = 0x00;
                SendBuffer[10] = 0x00;
                SendBuffer[11] = 0x00;
                SendBuffer[5] = 0x00;
                SendBuffer[7] = 0x00;
                ret = USB_Transfer(device, SendBuffer, ref RecvBuffer);
                if (ret != 0)
                {
                    if (page == 0) ShowMsg((int)device, "SYS CMD Fail - Select LCU", false);
                    else Msg.Text = "SYS CMD Fail - Select LCU";
                    return;
                }
                UART_Dut[(i * 2)].Text = ((UInt16)(RecvBuffer[1] | RecvBuffer[2] << 8)).ToString("X4");
                UART_Dut[(i * 2) + 1].Text = ((UInt16)(RecvBuffer[3] | RecvBuffer[4] << 8)).ToString("X4");
            }
            if (UART_CMD_TB.Text == "") UART_CMD_TB.Text = "0";
            if (UART_Select_TB.Text == "") UART_Select_TB.Text = "0";
            // The final frame reuses the buffer, so every byte is rewritten. CMD and Select are
            // the bytes parsed in Send_Cycle_btn_Click.
            SendBuffer[0] = 0xF;
            SendBuffer[1] = CMD;
            SendBuffer[2] = Select;
            SendBuffer[3] = 0x00;
            SendBuffer[4] = 0x00;
            SendBuffer[6] = 0xFF;
            SendBuffer[8] = 0x00;
            SendBuffer[9] = 0x00;
            SendBuffer[10] = 0x00;
            SendBuffer[11] = 0x00;
            SendBuffer[5] = 0x00;
            SendBuffer[7] = 0x00;
            ret = USB_Transfer(device, SendBuffer, ref RecvBuffer);
            if (ret != 0)
            {
                if (page == 0) ShowMsg((int)device, "SYS CMD Fail - PIC Action", false);
                else Msg.Text = "SYS CMD Fail - PIC Action";
            }
        }

        /// <summary>
        /// Repeated supply on/off test for the selected device, logged to a file. It clears
        /// Test_Loop_Stop, disables its own button and checks that all four measured voltages start
        /// at or below 0.2 V. It then cycles: both supplies are set to 3.3 V and checked within 3.1
        /// to 3.5 V, then set to 0 V and checked at or below 0.3 V. The loop ends on a USB failure,
        /// an out-of-range reading, or when Test_Loop_Stop reads true after a completed cycle.
        /// </summary>
        private void VCP_Loop_btn_Click(object sender, EventArgs e)
        {
            int device, ret;
            byte[] SendBuffer = new byte[12];
            byte[] RecvBuffer = new byte[12];
            float[] VCP1_F = new float[2];
            float[] VCP2_F = new float[2];
            UInt32 Test_Loop_Cnt = 1;
            DateTime Date;
            Date = new DateTime();
            string temp = "";
            string Log_Msg = "";
            // Cleared here, so a stop request made before this click does not end the new run. The
            // loop reads the flag only after each full cycle.
            Test_Loop_Stop = false;
            VCP_Loop_btn.Enabled = false;
            device = Check_Bank_Select();
            if (device == 4) return;            
            Date = DateTime.Now;
            temp = Date.ToString("yyyyMMdd_HH_mm");
            // One file per site and minute, named from Site_state[device] as one hex digit and the
            // time as yyyyMMdd_HH_mm; site 0xA gives a name starting VCP_Test_SiteA_. A second
            // start within the same minute appends to the same file.
            LogFileName[device] = (CurrPath + "\\LogFile" + "\\VCP_Test_Site" + Site_state[device].ToString("X1") + "_" + temp + ".txt");

            // The LogFile folder is created only when it is missing, because File.AppendText
            // creates the file but not its directory.
            if (!File.Exists(LogFileName[device]))
            {
                if (!Directory.Exists(CurrPath + "\\LogFile")) Directory.CreateDirectory(CurrPath + "\\LogFile");
            }
            // The writer is closed on every exit path below: after each failure and after the loop
            // breaks.
            StreamWriter sw = File.AppendText(LogFileName[device]);
            Log_Msg = "Staet VCP Test";
            Write_Log(sw, Log_Msg, true);
            // Called once, before the first measurement; the loop below does not repeat it.
            DAC_REF_On_SR(device);
            // Baseline check: before any voltage is set, all four readings (index 0 and 1 of each
            // array) must be at or below 0.2 V.
            ret = GET_VCP_Value(device,ref VCP1_F,ref VCP2_F);
            if (ret != 0)
            {
                Log_Msg = "USB CMD Fail";
                Write_Log(sw, Log_Msg, true);
                sw.Close();
            }
            else if (VCP1_F[0] > 0.2 || VCP1_F[1] > 0.2 || VCP2_F[0] > 0.2 || VCP2_F[1] > 0.2)
            {
                InformationLabel.Text = "Power ON measure Fail";
                // DoEvents lets the label repaint while this handler still holds the UI thread.
                Application.DoEvents();
                Log_Msg = "Power ON measure Fail => VCP1_F : " + VCP1_F[0].ToString("F4") + " - VCP2_F : " + VCP2_F[0].ToString("F4") + " - VCP1_B : " + VCP1_F[1].ToString("F4") + " - VCP2_B : " + VCP2_F[1].ToString("F4");
                Write_Log(sw, Log_Msg, true);
                sw.Close();
            }
            else
            {
                // Each pass sets the level, waits, switches with SVCC_Switch_SR, waits again and
                // measures. The waits after going to 0 V (550 ms, then 50 ms) are much longer than
                // after going to 3.3 V (30 ms, then 1 ms).
                while (true)
                {
                    VCP1Set_SR(device, 3.3F);
                    VCP2Set_SR(device, 3.3F);
                    Thread.Sleep(30);
                    SVCC_Switch_SR(device, 255, 255);
                    Thread.Sleep(1);
                    // With 3.3 V requested, each of the four readings must lie within 3.1 to 3.5 V
                    // inclusive. One value outside that range fails the run and logs the current
                    // loop count.
                    ret = GET_VCP_Value(device, ref VCP1_F, ref VCP2_F);
                    if (ret != 0)
                    {
                        Log_Msg = "USB CMD Fail";
                        Write_Log(sw, Log_Msg, true);
                        sw.Close();
                        return;
                    }
                    else if (VCP1_F[0] > 3.5 || VCP1_F[1] > 3.5 ||VCP2_F[0] > 3.5 || VCP2_F[1] > 3.5 || VCP1_F[0] < 3.1 || VCP1_F[1] < 3.1 || VCP2_F[0] < 3.1 || VCP2_F[1] < 3.1)
                    {
                        InformationLabel.Text = "Set 3.3V Fail";
                        Application.DoEvents();
                        Log_Msg = "Loop Count = " + Test_Loop_Cnt.ToString("D9") + " Set 3.3V Fail => VCP1_F : " + VCP1_F[0].ToString("F4") + " - VCP2_F : " + VCP2_F[0].ToString("F4") + " - VCP1_B : " + VCP1_F[1].ToString("F4") + " - VCP2_B : " + VCP2_F[1].ToString("F4");
                        Write_Log(sw, Log_Msg, true);
                        sw.Close();
                        return;
                    }
                    // Setting 0 V makes VCP1Set_SR send a DAC byte of 0, because its zero case
                    // overrides the increment step.
                    VCP1Set_SR(device, 0F);
                    VCP2Set_SR(device, 0F);
                    Thread.Sleep(550);
                    SVCC_Switch_SR(device, 0, 0);
                    Thread.Sleep(50);
                    // Off check: every reading must be at or below 0.3 V.
                    ret = GET_VCP_Value(device, ref VCP1_F, ref VCP2_F);
                    if (ret != 0)
                    {
                        Log_Msg = "USB CMD Fail";
                        Write_Log(sw, Log_Msg, true);
                        sw.Close();
                        return;
                    }
                    else if (VCP1_F[0] > 0.3 || VCP1_F[1] > 0.3 || VCP2_F[0] > 0.3 || VCP2_F[1] > 0.3)
                    {
                        InformationLabel.Text = "Set 0V Fail";
                        Application.DoEvents();
                        Log_Msg = "Loop Count = " + Test_Loop_Cnt.ToString("D9") + " Set 0V Fail => VCP1_F : " + VCP1_F[0].ToString("F4") + " - VCP2_F : " + VCP2_F[0].ToString("F4") + " - VCP1_B : " + VCP1_F[1].ToString("F4") + " - VCP2_B : " + VCP2_F[1].ToString("F4");
                        Write_Log(sw, Log_Msg, true);
                        sw.Close();
                        return;
                    }
                    // The counter starts at 1 and rises only after a passing cycle that is not
                    // stopped. So when a stop is seen, the logged count equals the number of
                    // completed cycles, padded to nine digits, for example 000000012.
                    if (Test_Loop_Stop)
                    {
                        Log_Msg = "Loop Count = " + Test_Loop_Cnt.ToString("D9");
                        Write_Log(sw, Log_Msg, true);
                        break;
                    }
                    else Test_Loop_Cnt++;
                    // DoEvents here also lets other handlers run between cycles while this loop
                    // holds the UI thread.
                    InformationLabel.Text = "Loop Count " + Test_Loop_Cnt.ToString("D9");
                    Application.DoEvents();
                }
                sw.Close();
            }
        }

        /// <summary>
        /// Measures four voltages and writes them into VCP1 and VCP2 element by element, so each
        /// array must hold at least two elements. Index 0 comes from the 0x84 read and index 1 from
        /// the 0x86 read. The method sends opcode 0x15, waits 1 ms, sends 0x10, then does the two
        /// reads; any failed transfer shows a message and returns Fail, and success returns 0.
        /// </summary>
        private int GET_VCP_Value(int device, ref float[] VCP1, ref float[] VCP2)
        {
            int ret;
            byte[] SendBuffer = new byte[12];
            byte[] RecvBuffer = new byte[12];
            float Temp = 0;
            SendBuffer[0] = 0x15;
            SendBuffer[1] = 0x00;
            SendBuffer[2] = 0x00;
            SendBuffer[3] = 0x00;
            SendBuffer[4] = 0x00;
            SendBuffer[6] = 0xFE;
            SendBuffer[8] = 0x00;
            SendBuffer[9] = 0x00;
            SendBuffer[10] = 0x00;
            SendBuffer[11] = 0x00;
            SendBuffer[5] = 0x00;
            SendBuffer[7] = 0x00;
            ret = USB_Transfer(device, SendBuffer, ref RecvBuffer);
            if (ret != 0)
            {
                if (page == 0) ShowMsg((int)device, "SYS CMD Fail - Set ADC Channel", false);
                else Msg.Text = "SYS CMD Fail - Set ADC Channel";
                return Fail;
            }
            Thread.Sleep(1);
            SendBuffer[0] = 0x10;
            SendBuffer[1] = 0x00;
            SendBuffer[2] = 0x00;
            SendBuffer[3] = 0x00;
            SendBuffer[4] = 0x00;
            SendBuffer[6] = 0xFE;
            SendBuffer[8] = 0x00;
            SendBuffer[9] = 0x00;
            SendBuffer[10] = 0x00;
            SendBuffer[11] = 0x00;
            SendBuffer[5] = 0x00;
            SendBuffer[7] = 0x00;
            ret = USB_Transfer(device, SendBuffer, ref RecvBuffer);
            if (ret != 0)
            {
                if (page == 0) ShowMsg((int)device, "SYS CMD Fail - Compare ADC", false);
                else Msg.Text = "SYS CMD Fail - Compare ADC";
                return Fail;
            }          
            SendBuffer[0] = 0x84;
            SendBuffer[1] = 0x00;
            SendBuffer[2] = 0x00;
            SendBuffer[3] = 0x00;
            SendBuffer[4] = 0x00;
            SendBuffer[6] = 0xFE;
            SendBuffer[8] = 0x00;
            SendBuffer[9] = 0x00;
            SendBuffer[10] = 0x00;
            SendBuffer[11] = 0x00;
            SendBuffer[5] = 0x00;
            SendBuffer[7] = 0x00;
            ret = USB_Transfer(device, SendBuffer, ref RecvBuffer);
            if (ret != 0)
            {
                if (page == 0) ShowMsg((int)device, "SYS CMD Fail - Get ADC CH01 Value", false);
                else Msg.Text = "SYS CMD Fail - Get ADC CH01 Value";
                return Fail;
            }
            // Each reading is 12 bits, the low nibble of byte 2 placed above byte 1, scaled to 0
            // to 5 V over 4096 steps and multiplied by 1.22. Example: byte 1 = 0x00 and byte 2 =
            // 0x08 give 2048, which is 2.5 V, stored as 3.05. Bytes 1 and 2 feed VCP1, bytes 3 and
            // 4 feed VCP2.
            UInt16 ADCVal = (ushort)(((RecvBuffer[2] & 0xF) << 8) + RecvBuffer[1]);
            Temp = ((float)(ADCVal) * 5.0f) / 0x1000;
            VCP1[0] = (float)(Temp * 1.22);
            ADCVal = (ushort)(((RecvBuffer[4] & 0xF) << 8) + RecvBuffer[3]);
            Temp = ((float)(ADCVal) * 5.0f) / 0x1000;
            VCP2[0] = (float)(Temp * 1.22);
            // If the 0x86 read fails, index 0 of both arrays already holds the new values from
            // 0x84 while index 1 keeps its old ones.
            SendBuffer[0] = 0x86;
            SendBuffer[1] = 0x00;
            SendBuffer[2] = 0x00;
            SendBuffer[3] = 0x00;
            SendBuffer[4] = 0x00;
            SendBuffer[6] = 0xFE;
            SendBuffer[8] = 0x00;
            SendBuffer[9] = 0x00;
            SendBuffer[10] = 0x00;
            SendBuffer[11] = 0x00;
            SendBuffer[5] = 0x00;
            SendBuffer[7] = 0x00;
            ret = USB_Transfer(device, SendBuffer, ref RecvBuffer);
            if (ret != 0)
            {
                if (page == 0) ShowMsg((int)device, "SYS CMD Fail - Get ADC CH45 Value", false);
                else Msg.Text = "SYS CMD Fail - Get ADC CH45 Value";
                return Fail;
            }
            ADCVal = (ushort)(((RecvBuffer[2] & 0xF) << 8) + RecvBuffer[1]);
            Temp = ((float)(ADCVal) * 5.0f) / 0x1000;
            VCP1[1] = (float)(Temp * 1.22);
            ADCVal = (ushort)(((RecvBuffer[4] & 0xF) << 8) + RecvBuffer[3]);
            Temp = ((float)(ADCVal) * 5.0f) / 0x1000;
            VCP2[1] = (float)(Temp * 1.22);
            return 0;            
        }

        /// <summary>
        /// Sends opcode 0x1E with the argument in byte 1. Returns true on a successful transfer;
        /// otherwise it shows the VCC message and returns false.
        /// </summary>
        private bool VCC_set(int device, byte VCC_set)
        {
            byte[] SendBuf = new byte[12];
            byte[] RecvBuf = new byte[12];
            SendBuf[0] = 0x1E;
            SendBuf[1] = VCC_set;
            SendBuf[2] = 0x00;
            SendBuf[3] = 0x00;
            SendBuf[4] = 0x00;
            SendBuf[6] = 0xFE;
            SendBuf[8] = 0x00;
            SendBuf[9] = 0x00;
            SendBuf[10] = 0x00;
            SendBuf[11] = 0x00;
            SendBuf[5] = 0x00;
            SendBuf[7] = 0x00;
            if (USB_Transfer(device, SendBuf, ref RecvBuf) != 0)
            {
                if (page == 0) ShowMsg(device, "SYS CMD Fail - VCC set", false);
                else Msg.Text = "SYS CMD Fail - VCC set";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Opcode 0x1F counterpart of VCC_set, with the same argument placement and the same
        /// true/false result.
        /// </summary>
        private bool VHH_set(int device, byte VHH_set)
        {
            byte[] SendBuf = new byte[12];
            byte[] RecvBuf = new byte[12];
            SendBuf[0] = 0x1F;
            SendBuf[1] = VHH_set;
            SendBuf[2] = 0x00;
            SendBuf[3] = 0x00;
            SendBuf[4] = 0x00;
            SendBuf[6] = 0xFE;
            SendBuf[8] = 0x00;
            SendBuf[9] = 0x00;
            SendBuf[10] = 0x00;
            SendBuf[11] = 0x00;
            SendBuf[5] = 0x00;
            SendBuf[7] = 0x00;
            if (USB_Transfer(device, SendBuf, ref RecvBuf) != 0)
            {
                if (page == 0) ShowMsg(device, "SYS CMD Fail - VHH set", false);
                else Msg.Text = "SYS CMD Fail - VHH set";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Opcode 0x20 counterpart of VCC_set, with the same argument placement and the same
        /// true/false result.
        /// </summary>
        private bool VPP_set(int device, byte VPP_set)
        {
            byte[] SendBuf = new byte[12];
            byte[] RecvBuf = new byte[12];
            SendBuf[0] = 0x20;
            SendBuf[1] = VPP_set;
            SendBuf[2] = 0x00;
            SendBuf[3] = 0x00;
            SendBuf[4] = 0x00;
            SendBuf[6] = 0xFE;
            SendBuf[8] = 0x00;
            SendBuf[9] = 0x00;
            SendBuf[10] = 0x00;
            SendBuf[11] = 0x00;
            SendBuf[5] = 0x00;
            SendBuf[7] = 0x00;
            if (USB_Transfer(device, SendBuf, ref RecvBuf) != 0)
            {
                if (page == 0) ShowMsg(device, "SYS CMD Fail - VPP set", false);
                else Msg.Text = "SYS CMD Fail - VPP set";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Converts a voltage to an 8-bit DAC value and sets VCC_se. It passes VCC_se to VCC_set,
        /// then sends the DAC value in an opcode 0x08 frame. The 0x08 frame is sent whatever
        /// VCC_set returns.
        /// </summary>
        private void VCP1Set_SR(int device, float Value)
        {
            int count = device, ret;
            byte[] SendBuffer = new byte[12];
            byte[] RecvBuffer = new byte[12];                    
            float VCP_o;
            float ADC_LSB = 7.5f;
            ushort ADC_Value = 0;
            VCP_o = Value;
            // One step is 7.5/256 = 0.029296875 V. The quotient is truncated and then incremented,
            // so 3.3 V gives 112.64, truncated to 112 and sent as 113 (0x71).
            ADC_Value = (ushort)(VCP_o / (ADC_LSB / 256));
            ADC_Value++;
            // Clamped to one byte: 7.5 V gives 256, plus one is 257, sent as 0xFF.
            if (ADC_Value > 0xFF) ADC_Value = 0xFF; 
            //if can be adjust over 5V then VCC_se =0;
            if (VCP_o > 5) VCC_se = 0;
            else VCC_se = 1;
            // VCC_se is a class field, so it keeps the last selection after this call: 0 for
            // values above 5 V, and 1 otherwise, including exactly 5 V.
            VCC_set((int)count, VCC_se);
            // Zero is checked after the increment, so 0 V sends 0 rather than 1.
            if (VCP_o == 0) ADC_Value = 0;
            SendBuffer[0] = 0x8;
            SendBuffer[1] = (byte)ADC_Value;
            SendBuffer[2] = 0x00;
            SendBuffer[3] = 0x0;
            SendBuffer[4] = 0x00;
            SendBuffer[6] = 0xFE;
            SendBuffer[8] = 0x00;
            SendBuffer[9] = 0x00;
            SendBuffer[10] = 0x00;
            SendBuffer[11] = 0x00;
            SendBuffer[5] = 0x00;
            SendBuffer[7] = 0x00;
            // count and device hold the same value. The transfer result only decides whether the
            // DAC message appears.
            ret = USB_Transfer(device, SendBuffer, ref RecvBuffer);
            if (ret != 0)
            {

                if (page == 0) ShowMsg((int)count, "SYS CMD Fail - DAC Set Voltage", false);
                else Msg.Text = "SYS CMD Fail - DAC Set Voltage";
            }
        }
    }
}
