/*
 * Drives a test fixture over USB by building 12-byte command packets and passing each one to
 * USB_Transfer. Each transfer sends a packet for one device and fills a reply buffer. Byte 0 of a
 * packet holds the command code, and byte 6 holds a second code that pairs with it. Button
 * handlers get the device from Check_Bank_Select and usually hand the work to a background thread.
 * The *_RS and *_SR worker methods build the packet, check the transfer status and report the
 * result. Where results go depends on the shared page field: page 0 goes through ShowMsg, and
 * other pages go to Msg.Text or InformationLabel. The SPI routines use bit 7 of packet byte 4 to
 * pick the SYS FPGA SPI port or the FX3 SPI port. They read an ID, check that the flash is blank,
 * or erase it and poll its status register.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using CyUSB;

namespace UHD_700G_TEST_QC
{
    public partial class Form1 : Form
    {
        #region
        /// <summary>
        /// Sends two commands in a fixed order: 0x01/0xFB first (its failure text reads "RST SYS
        /// FPGA"), then 0xFF/0xFF to read the ID. Returns 0 on success, 1 if either transfer fails
        /// and 2 if the ID does not match. The 2 can only come back when page is 0.
        /// </summary>
        private int USB_Cheak_ID(int device)
        {       
                byte[] CPacket = new byte[12], RxBuf = new byte[12];
                int SR;
                string SYS_ID = "";

                // The rest of this packet is zero. The next command rewrites the same slots, so
                // reusing CPacket carries nothing over between the two transfers.
                CPacket[0x0] = 0x01;
                CPacket[0x1] = 0x00;
                CPacket[0x2] = 0x00;
                CPacket[0x3] = 0x00;
                CPacket[0x4] = 0x00;
                CPacket[0x6] = 0xFB;//251;
                CPacket[0x8] = 0x00;
                CPacket[0x9] = 0x00;
                CPacket[L3] = 0;
                CPacket[L4] = 0;
                CPacket[0x5] = 0x00;
                CPacket[0x7] = 0x00;
                // USB_Transfer returns 0 on success, and any other status counts as failure. The
                // reply goes into RxBuf; the first byte read from it below is RxBuf[1].
                SR = USB_Transfer(device, CPacket, ref RxBuf);
                if (SR != 0)
                {
                    // The page-0 path reports per device through ShowMsg. Other pages overwrite
                    // the single Msg label. This split appears in every method below.
                    if (page == 0)ShowMsg(device, "FX3 CMD Fail - RST SYS FPGA",false);
                    else Msg.Text = "FX3 CMD Fail - RST SYS FPGA"; 
                    return 1;
                }

                CPacket[0x0] = 0xFF;
                CPacket[0x1] = 0x00;
                CPacket[0x2] = 0x00;
                CPacket[0x3] = 0x00;
                CPacket[0x4] = 0x00;
                CPacket[0x6] = 0xFF;//255;
                CPacket[0x8] = 0x00;
                CPacket[0x9] = 0x00;
                CPacket[L3] = 0;
                CPacket[L4] = 0;
                CPacket[0x5] = 0x00;
                CPacket[0x7] = 0x00;
                SR = USB_Transfer(device, CPacket, ref RxBuf);
                if (SR != 0)
                {
                    if (page == 0) ShowMsg(device, "SYS CMD Fail - Get System FPGA ID", false);
                    else Msg.Text = "SYS CMD Fail - Get System FPGA ID"; 
                    return 1;
                }
                // The ID is built low byte first from RxBuf[1..4]. For example, bytes 0x23, 0x0F,
                // 0xE3, 0x4C at indexes 1 to 4 give 0x4CE30F23, which formats as "4CE30F23". A
                // value with the top bit set becomes a negative int, but X8 still prints all eight
                // digits.
                SYS_ID = (RxBuf[4] << 24 | RxBuf[3] << 16 | RxBuf[2] << 8 | RxBuf[1]).ToString("X8");
                // When page is not 0 the ID is read but never compared, and the method returns 0
                // whatever the reply held.
                if (page == 0)
                {
                    // X8 always gives exactly eight digits, so Contains against an eight-digit
                    // literal matches only when the two strings are equal.
                    if (SYS_ID.Contains("4CE30F23")) ShowMsg(device, "USB Check SYS ID Pass",false);
                    else
                    {
                        ShowMsg(device, "USB Check SYS ID Fail",false);
                        return 2;
                    }
                }            

            return 0;
        }
        
        /// <summary>
        /// Runs a full reconfiguration check. It sends 0x04/0xFB, waits for the byte read back by
        /// 0x81 to drop to 0 and then rise to 1, sends 0x01/0xFB, and finally reads the ID through
        /// the 0xFA path. Return codes: 0 means pass, 1 a failed transfer, 2 the byte never went
        /// low, 3 it never went high, and 4 an ID mismatch.
        /// </summary>
        private int nConfig_test(int device)
        {
            
                byte[] CPacket = new byte[12], RxBuf = new byte[12];
                int SR, i;
                string SYS_ID;

                ShowMsg(device, "nConfig Test", false);

                CPacket[0x0] = 0x04;
                CPacket[0x1] = 0x00;
                CPacket[0x2] = 0x00;
                CPacket[0x3] = 0x00;
                CPacket[0x4] = 0x00;                
                CPacket[0x6] = 0xFB;//251;
                CPacket[0x8] = 0x00;
                CPacket[0x9] = 0x00;
                CPacket[L3] = 0;
                CPacket[L4] = 0;
                CPacket[0x5] = 0x00;
                CPacket[0x7] = 0x00;
                SR = USB_Transfer(device, CPacket, ref RxBuf);
                if (SR != 0)
                {
                    if (page == 0) ShowMsg(device, "FX3 CMD Fail - RST SYS FPGA", false);
                    else Msg.Text = "FX3 CMD Fail - RST SYS FPGA"; 
                    return 1;
                }
                // First poll: repeats 0x81 every 2 ms until RxBuf[1] reads 0. The loop bound is
                // L3, and both packet slots L3 and L4 are set to 0 on every pass.
                for (i = 0; i < L3; i++)
                {
                    System.Threading.Thread.Sleep(2);
                    CPacket[0x0] = 0x81;
                    CPacket[0x1] = 0x00;
                    CPacket[0x2] = 0x00;
                    CPacket[0x3] = 0x00;
                    CPacket[0x4] = 0x00;
                    CPacket[0x6] = 0xFB;//251;
                    CPacket[0x8] = 0x00;
                    CPacket[0x9] = 0x00;
                    CPacket[L3] = 0;
                    CPacket[L4] = 0;
                    CPacket[0x5] = 0x00;
                    CPacket[0x7] = 0x00;
                    SR = USB_Transfer(device, CPacket, ref RxBuf);
                    if (SR != 0)
                    {
                        if (page == 0) ShowMsg(device, "FX3 CMD Fail - Get Conf Done", false);
                        else Msg.Text = "FX3 CMD Fail - Get Conf Done";                                                
                        return 1;
                    }
                    // Breaking leaves i below the bound, so the check after the loop can tell a
                    // timeout from a match.
                    if (RxBuf[1] == 0x0) break;
                }
                if (i == L3)
                {
                    return 2;
                }

                // Second poll: waits for RxBuf[1] to read 1. It makes at most 300 tries 2 ms
                // apart, so at least 600 ms of sleep before it returns 3.
                for (i = 0; i < 300; i++)
                {
                    System.Threading.Thread.Sleep(2);
                    CPacket[0x0] = 0x81;
                    CPacket[0x1] = 0x00;
                    CPacket[0x2] = 0x00;
                    CPacket[0x3] = 0x00;
                    CPacket[0x4] = 0x00;
                    CPacket[0x6] = 0xFB;//251;
                    CPacket[0x8] = 0x00;
                    CPacket[0x9] = 0x00;
                    CPacket[L3] = 0;
                    CPacket[L4] = 0;
                    CPacket[0x5] = 0x00;
                    CPacket[0x7] = 0x00;
                    SR = USB_Transfer(device, CPacket, ref RxBuf);
                    if (SR != 0)
                    {
                        if (page == 0) ShowMsg(device, "FX3 CMD Fail - Get Conf Done", false);
                        else Msg.Text = "FX3 CMD Fail - Get Conf Done";  
                       return 1;
                    }
                    if (RxBuf[1] == 0x1) break;
                }
                if (i == 300)
                {
                    return 3;
                }

                // A failure of this 0x01 command is only reported. Unlike the other steps it does
                // not return, and control goes on to the ID read.
                CPacket[0x0] = 0x01;
                CPacket[0x1] = 0x00;
                CPacket[0x2] = 0x00;
                CPacket[0x3] = 0x00;
                CPacket[0x4] = 0x00;
                CPacket[0x6] = 0xFB;//251;
                CPacket[0x8] = 0x00;
                CPacket[0x9] = 0x00;
                CPacket[L3] = 0;
                CPacket[L4] = 0;
                CPacket[0x5] = 0x00;
                CPacket[0x7] = 0x00;
                SR = USB_Transfer(device, CPacket, ref RxBuf);
                if (SR != 0)
                {
                    if (page == 0) ShowMsg(device, "FX3 CMD Fail - RST SYS FPGA", false);
                    else Msg.Text = "FX3 CMD Fail - RST SYS FPGA"; 
                }

                // Reads the same 32-bit ID layout as USB_Cheak_ID, but with byte 6 set to 0xFA
                // instead of 0xFF. Per its failure text, this is the FX3-to-SYS I2C path.
                CPacket[0x0] = 0xFF;
                CPacket[0x1] = 0x00;
                CPacket[0x2] = 0x00;
                CPacket[0x3] = 0x00;
                CPacket[0x4] = 0x00;
                CPacket[0x6] = 0xFA;//250;
                CPacket[0x8] = 0x00;
                CPacket[0x9] = 0x00;
                CPacket[L3] = 0;
                CPacket[L4] = 0;
                CPacket[0x5] = 0x00;
                CPacket[0x7] = 0x00;
                SR = USB_Transfer(device, CPacket, ref RxBuf);
                if (SR != 0)
                {
                    if (page == 0) ShowMsg(device, "FX3 CMD Fail - FX3 to SYS I2C", false);
                    else Msg.Text = "FX3 CMD Fail - FX3 to SYS I2C"; 
                    return 1;
                }
                SYS_ID = (RxBuf[4] << 24 | RxBuf[3] << 16 | RxBuf[2] << 8 | RxBuf[1]).ToString("X8");
                // The same exact-match rule as in USB_Cheak_ID applies. Any other value returns 4
                // on every page, because there is no page check here.
                if (SYS_ID.Contains("4CE30F23"))
                {               
                    return 0;
                }
                else
                {
                    return 4;
                }
            
        }

        /// <summary>
        /// Returns without doing anything when Check_Bank_Select gives 4. Otherwise it boxes the
        /// device number and starts nWP_Hi_RS on a new thread, so the transfer does not block the
        /// UI thread. The other threaded handlers below follow the same pattern.
        /// </summary>
        private void nWP_Hi_Click(object sender, EventArgs e)
        {
            int device = 0;
            device = Check_Bank_Select();
            if (device == 4) return;
            Thread nWP_Hi_Thread = new Thread(new ParameterizedThreadStart(nWP_Hi_RS));
            // A background thread does not keep the process alive once the form closes, even if a
            // transfer is still pending.
            nWP_Hi_Thread.IsBackground = true;
            nWP_Hi_Thread.Start(device);
        }
        /// <summary>
        /// Sends command 0x02/0xFB. These are the same bytes MSEL1_Hi_RS sends; only the failure
        /// text differs. Nothing is reported on success.
        /// </summary>
        private void nWP_Hi_RS(object device)
        {
            byte[] CPacket = new byte[12], RxBuf = new byte[12];
            int SR;
            // Unboxes the int that was passed to Thread.Start.
            int pdevice = (int)device;

            CPacket[0x0] = 0x02;
            CPacket[0x1] = 0x00;
            CPacket[0x2] = 0x00;
            CPacket[0x3] = 0x00;
            CPacket[0x4] = 0x00;
            CPacket[0x6] = 0xFB;//251;
            CPacket[0x8] = 0x00;
            CPacket[0x9] = 0x00;
            CPacket[L3] = 0;
            CPacket[L4] = 0;
            CPacket[0x5] = 0x00;
            CPacket[0x7] = 0x00;
            SR = USB_Transfer(pdevice, CPacket, ref RxBuf);
            if (SR != 0)
            {
                if (page == 0) ShowMsg(pdevice, "FX3 CMD Fail - SPI nWP Hi", false);
                else  Msg.Text = "FX3 CMD Fail - SPI nWP Hi"; 
            }
        }
        private void nWP_Lo_Click(object sender, EventArgs e)
        {
            int device = 0;
            device = Check_Bank_Select();
            if (device == 4) return;
            Thread nWP_Lo_Thread = new Thread(new ParameterizedThreadStart(nWP_Lo_RS));
            nWP_Lo_Thread.IsBackground = true;
            nWP_Lo_Thread.Start(device);
        }
        /// <summary>
        /// Sends command 0x03/0xFB, the same bytes as MSEL1_Lo_RS, and reports only a failed
        /// transfer.
        /// </summary>
        private void nWP_Lo_RS(object device)
        {
            byte[] CPacket = new byte[12], RxBuf = new byte[12];
            int SR;
            int pdevice = (int)device;

            CPacket[0x0] = 0x03;
            CPacket[0x1] = 0x00;
            CPacket[0x2] = 0x00;
            CPacket[0x3] = 0x00;
            CPacket[0x4] = 0x00;
            CPacket[0x6] = 0xFB;//251;
            CPacket[0x8] = 0x00;
            CPacket[0x9] = 0x00;
            CPacket[L3] = 0;
            CPacket[L4] = 0;
            CPacket[0x5] = 0x00;
            CPacket[0x7] = 0x00;
            SR = USB_Transfer(pdevice, CPacket, ref RxBuf);
            if (SR != 0)
            {
                if (page == 0) ShowMsg(pdevice, "FX3 CMD Fail - SPI nWP Lo", false);
                else  Msg.Text =  "FX3 CMD Fail - SPI nWP Lo"; 
            }
        }

        /// <summary>
        /// Runs on the caller's thread and returns false after reporting a failed transfer. Its
        /// packet is identical to the one from nWP_Hi_RS.
        /// </summary>
        private bool MSEL1_Hi_RS(int device)
        {
            byte[] CPacket = new byte[12], RxBuf = new byte[12];
            int SR;
            int pdevice = (int)device;

            CPacket[0x0] = 0x02;
            CPacket[0x1] = 0x00;
            CPacket[0x2] = 0x00;
            CPacket[0x3] = 0x00;
            CPacket[0x4] = 0x00;
            CPacket[0x6] = 0xFB;//251;
            CPacket[0x8] = 0x00;
            CPacket[0x9] = 0x00;
            CPacket[L3] = 0;
            CPacket[L4] = 0;
            CPacket[0x5] = 0x00;
            CPacket[0x7] = 0x00;
            SR = USB_Transfer(pdevice, CPacket, ref RxBuf);
            if (SR != 0)
            {
                if (page == 0) ShowMsg(pdevice, "FX3 CMD Fail - MSEL1 Hi", false);
                else Msg.Text = "FX3 CMD Fail - MSEL1 Hi"; 
                return false;
            }
            return true;
        }
        /// <summary>
        /// The synchronous counterpart of nWP_Lo_RS, sending 0x03/0xFB. Returns false only when the
        /// transfer fails.
        /// </summary>
        private bool MSEL1_Lo_RS(int device)
        {
            byte[] CPacket = new byte[12], RxBuf = new byte[12];
            int SR;
            int pdevice = (int)device;

            CPacket[0x0] = 0x03;
            CPacket[0x1] = 0x00;
            CPacket[0x2] = 0x00;
            CPacket[0x3] = 0x00;
            CPacket[0x4] = 0x00;
            CPacket[0x6] = 0xFB;//251;
            CPacket[0x8] = 0x00;
            CPacket[0x9] = 0x00;
            CPacket[L3] = 0;
            CPacket[L4] = 0;
            CPacket[0x5] = 0x00;
            CPacket[0x7] = 0x00;
            SR = USB_Transfer(pdevice, CPacket, ref RxBuf);
            if (SR != 0)
            {
                if (page == 0) ShowMsg(pdevice, "FX3 CMD Fail - MSEL1 Lo", false);
                else Msg.Text = "FX3 CMD Fail - MSEL1 Lo"; 
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends 0x12/0xFB, with the code one above the 0x11 that SYS_nReset_Hi sends. Returns
        /// false only on a failed transfer.
        /// </summary>
        private bool SYS_nReset_Lo(int device)
        {
            byte[] CPacket = new byte[12], RxBuf = new byte[12];
            int SR;
            int pdevice = (int)device;

            CPacket[0x0] = 0x12;
            CPacket[0x1] = 0x00;
            CPacket[0x2] = 0x00;
            CPacket[0x3] = 0x00;
            CPacket[0x4] = 0x00;
            CPacket[0x6] = 0xFB;//251;
            CPacket[0x8] = 0x00;
            CPacket[0x9] = 0x00;
            CPacket[L3] = 0;
            CPacket[L4] = 0;
            CPacket[0x5] = 0x00;
            CPacket[0x7] = 0x00;
            SR = USB_Transfer(pdevice, CPacket, ref RxBuf);
            if (SR != 0)
            {
                if (page == 0) ShowMsg(pdevice, "FX3 CMD Fail - nReset Lo", false);
                else Msg.Text = "FX3 CMD Fail - nReset Lo"; 
                return false;
            }
            return true;
        }
        /// <summary>
        /// Sends 0x11/0xFB, which pairs with the 0x12 sent by SYS_nReset_Lo, and returns true once
        /// the transfer succeeds.
        /// </summary>
        private bool SYS_nReset_Hi(int device)
        {
            byte[] CPacket = new byte[12], RxBuf = new byte[12];
            int SR;
            int pdevice = (int)device;

            CPacket[0x0] = 0x11;
            CPacket[0x1] = 0x00;
            CPacket[0x2] = 0x00;
            CPacket[0x3] = 0x00;
            CPacket[0x4] = 0x00;
            CPacket[0x6] = 0xFB;//251;
            CPacket[0x8] = 0x00;
            CPacket[0x9] = 0x00;
            CPacket[L3] = 0;
            CPacket[L4] = 0;
            CPacket[0x5] = 0x00;
            CPacket[0x7] = 0x00;
            SR = USB_Transfer(pdevice, CPacket, ref RxBuf);
            if (SR != 0)
            {
                if (page == 0) ShowMsg(pdevice, "FX3 CMD Fail - nReset Hi", false);
                else Msg.Text = "FX3 CMD Fail - nReset Hi"; 
                return false;
            }
            return true;
        }

        private void Tri_nConfig_Click(object sender, EventArgs e)
        {
            int device = 0;
            device = Check_Bank_Select();
            if (device == 4) return;
            Thread Tri_nConfig_Thread = new Thread(new ParameterizedThreadStart(Tri_nConfig_RS));
            Tri_nConfig_Thread.IsBackground = true;
            Tri_nConfig_Thread.Start(device);
        }
        /// <summary>
        /// Sends the same 0x04/0xFB command that starts nConfig_test, but does not poll the 0x81
        /// reply afterwards.
        /// </summary>
        private void Tri_nConfig_RS(object device)
        {
            byte[] CPacket = new byte[12], RxBuf = new byte[12];
            int SR;
            int pdevice = (int)device;
            CPacket[0x0] = 0x04;
            CPacket[0x1] = 0x00;
            CPacket[0x2] = 0x00;
            CPacket[0x3] = 0x00;
            CPacket[0x4] = 0x00;
            CPacket[0x6] = 0xFB;//251;
            CPacket[0x8] = 0x00;
            CPacket[0x9] = 0x00;
            CPacket[L3] = 0;
            CPacket[L4] = 0;
            CPacket[0x5] = 0x00;
            CPacket[0x7] = 0x00;
            SR = USB_Transfer(pdevice, CPacket, ref RxBuf);
            if (SR != 0)
            {
                if (page == 0) ShowMsg(pdevice, "FX3 CMD Fail - Reload System FPGA", false);
                else Msg.Text = "FX3 CMD Fail - Reload System FPGA"; 
            }
        }

        private void FPGA_nCE_Hi_Click(object sender, EventArgs e)
        {
            int device = 0;
            device = Check_Bank_Select();
            if (device == 4) return;
            Thread FPGA_nCE_Hi_Thread = new Thread(new ParameterizedThreadStart(FPGA_nCE_Hi_RS));
            FPGA_nCE_Hi_Thread.IsBackground = true;
            FPGA_nCE_Hi_Thread.Start(device);
        }
        /// <summary>
        /// Sends 0x05/0xFB. Only a failed transfer produces a message.
        /// </summary>
        private void FPGA_nCE_Hi_RS(object device)
        {
            byte[] CPacket = new byte[12], RxBuf = new byte[12];
            int SR;
            int pdevice = (int)device;

            CPacket[0x0] = 0x05;
            CPacket[0x1] = 0x00;
            CPacket[0x2] = 0x00;
            CPacket[0x3] = 0x00;
            CPacket[0x4] = 0x00;
            CPacket[0x6] = 0xFB;//251;
            CPacket[0x8] = 0x00;
            CPacket[0x9] = 0x00;
            CPacket[L3] = 0;
            CPacket[L4] = 0;
            CPacket[0x5] = 0x00;
            CPacket[0x7] = 0x00;
            SR = USB_Transfer(pdevice, CPacket, ref RxBuf);
            if (SR != 0)
            {
                if (page == 0) ShowMsg(pdevice, "FX3 CMD Fail - Set FPGA nCE Hi", false);
                else Msg.Text = "FX3 CMD Fail - Set FPGA nCE Hi"; 
            }
        }

        private void FPGA_nCE_Lo_Click(object sender, EventArgs e)
        {
            int device = 0;
            device = Check_Bank_Select();
            if (device == 4) return;
            Thread FPGA_nCE_Lo_Thread = new Thread(new ParameterizedThreadStart(FPGA_nCE_Lo_RS));
            FPGA_nCE_Lo_Thread.IsBackground = true;
            FPGA_nCE_Lo_Thread.Start(device);
        }
        /// <summary>
        /// Sends 0x06/0xFB, the neighbouring code to the 0x05 in FPGA_nCE_Hi_RS. Only a failed
        /// transfer produces a message.
        /// </summary>
        private void FPGA_nCE_Lo_RS(object device)
        {
            byte[] CPacket = new byte[12], RxBuf = new byte[12];
            int SR;
            int pdevice = (int)device;

            CPacket[0x0] = 0x06;
            CPacket[0x1] = 0x00;
            CPacket[0x2] = 0x00;
            CPacket[0x3] = 0x00;
            CPacket[0x4] = 0x00;
            CPacket[0x6] = 0xFB;//251;
            CPacket[0x8] = 0x00;
            CPacket[0x9] = 0x00;
            CPacket[L3] = 0;
            CPacket[L4] = 0;
            CPacket[0x5] = 0x00;
            CPacket[0x7] = 0x00;
            SR = USB_Transfer(pdevice, CPacket, ref RxBuf);
            if (SR != 0)
            {
                if (page == 0) ShowMsg(pdevice, "FX3 CMD Fail - Set FPGA nCE Lo", false);
                else Msg.Text = "FX3 CMD Fail - Set FPGA nCE Lo"; 
            }
        }

        /// <summary>
        /// Unlike most handlers here, this one runs the transfer on the UI thread and ignores the
        /// bool result.
        /// </summary>
        private void Read_SiteNo_Click(object sender, EventArgs e)
        {
            int device = 0;
            device = Check_Bank_Select();
            if (device == 4) return;
            Read_SitNo_SR(device);
        }
        /// <summary>
        /// Sends 0x80/0xFB and shows RxBuf[1] as two hex digits. Returns false on a failed transfer
        /// and true otherwise.
        /// </summary>
        private bool Read_SitNo_SR(int device)
        {
            
                byte[] CPacket = new byte[12], RxBuf = new byte[12];
                int SR;
                int pdevice = device;

                CPacket[0x0] = 0x80;
                CPacket[0x1] = 0x00;
                CPacket[0x2] = 0x00;
                CPacket[0x3] = 0x00;
                CPacket[0x4] = 0x00;
                CPacket[0x6] = 0xFB;//251;
                CPacket[0x8] = 0x00;
                CPacket[0x9] = 0x00;
                CPacket[L3] = 0;
                CPacket[L4] = 0;
                CPacket[0x5] = 0x00;
                CPacket[0x7] = 0x00;
                SR = USB_Transfer(pdevice, CPacket, ref RxBuf);
                if (SR != 0)
                {
                    if (page == 0) ShowMsg(pdevice, "FX3 CMD Fail - Get Site Number", false);
                    else Msg.Text = "FX3 CMD Fail - Get Site Number";
                    return false;
                }
                // Page 1 shows the value in InformationLabel. Every other page, not just page 0,
                // sends it through ShowMsg.
                if (page == 1) InformationLabel.Text = "SiteNO : " + RxBuf[1].ToString("X2");
                else ShowMsg(pdevice, "SiteNO : " + RxBuf[1].ToString("X2"), false);
            
            return true;
        }

        /// <summary>
        /// Also runs synchronously on the UI thread, and discards the result.
        /// </summary>
        private void READ_AS_CONF_DONE_Click(object sender, EventArgs e)
        {
            int device = 0;
            device = Check_Bank_Select();
            if (device == 4) return;
            READ_AS_CONF_DONE_SR(device);
        }
        /// <summary>
        /// Sends the same 0x81/0xFB read that nConfig_test polls. Returns false when the transfer
        /// fails.
        /// </summary>
        private bool READ_AS_CONF_DONE_SR(int device)
        {
            byte[] CPacket = new byte[12], RxBuf = new byte[12];
            int SR;
            int pdevice = device;
            bool R_Status = true;

            CPacket[0x0] = 0x81;
            CPacket[0x1] = 0x00;
            CPacket[0x2] = 0x00;
            CPacket[0x3] = 0x00;
            CPacket[0x4] = 0x00;
            CPacket[0x6] = 0xFB;//251;
            CPacket[0x8] = 0x00;
            CPacket[0x9] = 0x00;
            CPacket[L3] = 0;
            CPacket[L4] = 0;
            CPacket[0x5] = 0x00;
            CPacket[0x7] = 0x00;
            SR = USB_Transfer(pdevice, CPacket, ref RxBuf);
            if (SR != 0)
            {
                if (page == 0) ShowMsg(pdevice, "FX3 CMD Fail - Get Conf Done", false);
                else Msg.Text = "FX3 CMD Fail - Get Conf Done"; 
                // The failure is only recorded here. The display below still runs, using whatever
                // RxBuf holds.
                R_Status = false;
            }
            // Page 1 shows the raw byte. Other pages judge it: only the value 1 counts as Pass,
            // which matches the level nConfig_test waits for in its second poll.
            if (page == 1) InformationLabel.Text = "CONF_DONE : " + RxBuf[1].ToString("X2");
            else
            {
                if (RxBuf[1] != 0x1) ShowMsg(pdevice, "Check CONF_DONE Fail", false);
                else ShowMsg(pdevice, "Check CONF_DONE Pass", false);
            }
            return R_Status;
        }

        private void Yes_Key_State_Click(object sender, EventArgs e)
        {
            int device = 0;
            device = Check_Bank_Select();
            if (device == 4) return;
            Thread Yes_Key_State_Thread = new Thread(new ParameterizedThreadStart(Yes_Key_State_SR));
            Yes_Key_State_Thread.IsBackground = true;
            Yes_Key_State_Thread.Start(device);
        }
        /// <summary>
        /// Sends 0x82/0xFB. Only page 1 shows the returned byte; on other pages a successful read
        /// produces no message.
        /// </summary>
        private void Yes_Key_State_SR(object device)
        {
            byte[] CPacket = new byte[12], RxBuf = new byte[12];
            int SR;
            int pdevice = (int)device;

            CPacket[0x0] = 0x82;
            CPacket[0x1] = 0x00;
            CPacket[0x2] = 0x00;
            CPacket[0x3] = 0x00;
            CPacket[0x4] = 0x00;
            CPacket[0x6] = 0xFB;//251;
            CPacket[0x8] = 0x00;
            CPacket[0x9] = 0x00;
            CPacket[L3] = 0;
            CPacket[L4] = 0;
            CPacket[0x5] = 0x00;
            CPacket[0x7] = 0x00;
            SR = USB_Transfer(pdevice, CPacket, ref RxBuf);
            if (SR != 0)
            {
                if (page == 0) ShowMsg(pdevice, "FX3 CMD Fail - Get YesKey Status", false);
                else Msg.Text = "FX3 CMD Fail - Get YesKey Status"; 
            }
            if (page == 1) InformationLabel.Text = "YesKey Status : " + RxBuf[1].ToString("X2");
        }

        //Flash

        private void R_ID_btn_Click(object sender, EventArgs e)
        {
            // Same threaded pattern as the handlers above, starting R_ID_SR.
            int device = 0;
            device = Check_Bank_Select();
            if (device == 4) return;
            Thread R_ID_Thread = new Thread(new ParameterizedThreadStart(R_ID_SR));
            R_ID_Thread.IsBackground = true;
            R_ID_Thread.Start(device);
        }
        /// <summary>
        /// Reads a three-byte ID from the selected SPI flash. The ID is compared with a fixed value
        /// only when page is not 1.
        /// </summary>
        private void R_ID_SR(object device)
        {
            int pdevice = (int)device;
            string PORT = "";
            byte[] CPacket = new byte[12], RxBuf = new byte[12];
            int SR = 0;
            byte j = 0;

            // Page 1 reads the SYS_SPI check box, and other pages read the Select_SPI field. A
            // value of 0x00 picks the SYS FPGA port and 0x80 picks the FX3 port; the value is ORed
            // into byte 4.
            if (page == 1)
            {
                if (SYS_SPI.Checked) j = 0x00;
                else j = 0x80;
            }
            else
            {
                if (Select_SPI) j = 0x00;
                else j = 0x80;
            }

            if (j == 0x00) PORT = "SYS FPGA SPI ID : ";
            else PORT = "FX3 SPI ID : ";
            // 0x9F is the standard SPI flash read-ID opcode. Byte 6 is 0xD9, the same code used by
            // every SPI command here that reads data back. Byte 8 gives a read length of 4, which
            // matches the last argument to USB_Transfer.
            CPacket[0x0] = 0x9F;
            CPacket[0x1] = 0x00;
            CPacket[0x2] = 0x00;
            CPacket[0x3] = 0x00;
            CPacket[0x4] = (byte)(0x01 | j);
            CPacket[0x6] = 0xD9;//217;
            CPacket[0x8] = 4;
            CPacket[0x9] = 0x00;
            CPacket[L3] = 0x00;
            CPacket[L4] = 0x00;
            CPacket[0x5] = 0x00;
            CPacket[0x7] = 0x00;
            SR = USB_Transfer(pdevice, CPacket, ref RxBuf, 4);
            if (SR != 0)
            {
                if (page == 0) ShowMsg(pdevice, "FX3 CMD Fail - SPI Control", false);
                else Msg.Text = "FX3 CMD Fail - SPI Control"; 
            }
            else
            {
                // SPI replies start at RxBuf[0], not RxBuf[1]. The bytes are packed high byte
                // first, so 0x12, 0x34, 0x56 become "123456".
                PORT += (RxBuf[0] << 16 | RxBuf[1] << 8 | RxBuf[2]).ToString("X6");
                if (page == 1) InformationLabel.Text = PORT;
                else
                {
                    // A mismatch gets no "Fail" suffix; the ID is shown on its own.
                    if (PORT.Contains("1C7015")) PORT += " - Pass";
                    ShowMsg(pdevice, PORT, false);
                }
            }
        }
        /// <summary>
        /// Lets the user pick an .rbf or .img file. The second filter label starts with a space,
        /// which only shows in the file-type list.
        /// </summary>
        private void SPI_Browse_Button_Click(object sender, EventArgs e)
        {
            OpenFileDialog.Filter = "rbf files (*.rbf)|*.rbf| img files (*.img)|*.img";
            // Clearing FileName stops the dialog from offering the previous choice.
            OpenFileDialog.FileName = string.Empty;                                  // Open the dialog box and wait till it is closed
            if (OpenFileDialog.ShowDialog() == DialogResult.OK)
            {
                SPIPath_TextBox.Text = OpenFileDialog.FileName;            // show path of the file in textbox
                // The path and EN_conv change only on OK. Cancelling leaves both as they were.
                EN_conv = true;
            }
        }
        /// <summary>
        /// Builds and sends one register command on the UI thread, taking the address and data from
        /// two hex text boxes.
        /// </summary>
        private void FX3toSYS_btn_Click(object sender, EventArgs e)
        {
            byte[] CPacket = new byte[12];
            int device = 0;
            int DATA = 0;
            byte ADDR = 0;
            string error = "";

            device = Check_Bank_Select();
            if (device == 4) return;

            // Convert.ToByte with base 16 throws FormatException on text that is not hex and
            // OverflowException above FF. Nothing in this handler catches either.
            ADDR = Convert.ToByte(Sub_CMD_box.Text, 16);
            // When bit 7 of the address is clear, the data box is sent as a payload. When it is
            // set, the payload is zero and only the reply matters.
            if ((ADDR & 0x80) == 0x00)
            {
                // Packs the data low byte first. For example, "12345678" gives 78 56 34 12 in
                // bytes 1 to 4, and "FFFFFFFF" parses as -1, which still yields four FF bytes.
                DATA = Convert.ToInt32(I2C_Data_box.Text, 16);
                CPacket[0x1] = (byte)(DATA);
                CPacket[0x2] = (byte)(DATA >> 8);
                CPacket[0x3] = (byte)(DATA >> 16);
                CPacket[0x4] = (byte)(DATA >> 24);
            }
            else
            {
                CPacket[0x1] = 0x00;
                CPacket[0x2] = 0x00;
                CPacket[0x3] = 0x00;
                CPacket[0x4] = 0x00;
            }
            CPacket[0x0] = ADDR;
            CPacket[0x6] = 0xFA;//250;
            CPacket[0x8] = 0x00;
            CPacket[0x9] = 0x00;
            CPacket[L3] = 0;
            CPacket[L4] = 0;
            CPacket[0x5] = 0x00;
            CPacket[0x7] = 0x00;

            // DATA is passed by ref, so after this call it holds the value read from RxBuf[1..4],
            // not the value that was typed.
            FX3toSYS_SR(device,CPacket,ref error,ref DATA);
            if (error != "")
            {
                this.Msg.Text = error;
                return;
            }
            else this.InformationLabel.Text = "I2C Data : " + DATA.ToString("X8");
        }
        /// <summary>
        /// Sends an already-built packet and sets error only when the transfer fails. The caller
        /// must start with an empty error string to tell success from failure.
        /// </summary>
        private void FX3toSYS_SR(int device,byte[] packet, ref string error, ref int info)
        {
            byte[] RxBuf = new byte[12];
            int SR;

            SR = USB_Transfer(device, packet, ref RxBuf);
            if (SR != 0)error = "FX3 CMD Fail - FX3 I2C to SYS";
            // Assembled even after a failure. The caller checks error first and then discards this
            // value.
            info = (int)(RxBuf[4] << 24 | RxBuf[3] << 16 | RxBuf[2] << 8 | RxBuf[1]);
        }
        private void Blank_btn_Click(object sender, EventArgs e)
        {
            int device = 0;
            device = Check_Bank_Select();
            if (device == 4) return;
            Thread Blank_Thread = new Thread(new ParameterizedThreadStart(Blank_SR));
            Blank_Thread.IsBackground = true;
            Blank_Thread.Start(device);
        }
        /// <summary>
        /// Reads the whole 0x000000–0x1FFFFF range of the selected SPI flash, 8192 bytes at a time.
        /// It passes only if every byte is 0xFF, the erased state of NOR flash.
        /// </summary>
        private void Blank_SR(object device)
        {
            // The buffer holds 32768 bytes, but each read fills and checks only the first
            // BUF_Length (8192).
            byte[] CPacket = new byte[12], RxBuf = new byte[32768];
            int SR, BUF_Length = 8192;
            int pdevice = (int)device;
            byte j = 0;
            int RW_Length = 0;
            string PORT = "";

            if (page == 1)
            {
                if (SYS_SPI.Checked) j = 0x00;
                else j = 0x80;
            }
            else
            {
                if (Select_SPI) j = 0x00;
                else j = 0x80;
            }

            if (j == 0x00) PORT = "SYS FPGA SPI ";
            else PORT = "FX3 SPI ";

            // Shows the starting address 0x000000 once before the loop. Inside the loop, page 0
            // passes true to ShowMsg for each update.
            if (page == 0) ShowMsg(pdevice, PORT + "Blank Address : 0x" + RW_Length.ToString("X6"),false);
            else Msg.Text = PORT + "Blank Address : 0x" + RW_Length.ToString("X6");
            // 0x200000 / 8192 gives 256 reads. The last read starts at 0x1FE000.
            for (RW_Length = 0; RW_Length < 0x200000; RW_Length += 8192)
            {
                if (page == 0) ShowMsg(pdevice, PORT + "Blank Address : 0x" + RW_Length.ToString("X6"),true);
                else Msg.Text = PORT + "Blank Address : 0x" + RW_Length.ToString("X6");

                // 0x03 is the standard SPI flash read opcode. The 24-bit address goes high byte
                // first, so 0x1FE000 becomes 1F E0 00 in bytes 1 to 3.
                CPacket[0x0] = 0x03;
                CPacket[0x1] = (byte)(RW_Length >> 16);
                CPacket[0x2] = (byte)(RW_Length >> 8);
                CPacket[0x3] = (byte)RW_Length;
                // Byte 4 here is 0x04|j, not the 0x01|j used by the ID, WREN, erase and status
                // commands.
                CPacket[0x4] = (byte)(0x04 | j);
                CPacket[0x6] = 0xD9;//217;
                // The length goes low byte first across byte 8, byte 9 and slots L3 and L4. 8192
                // becomes 00 20 00 00, which matches the length passed to USB_Transfer.
                CPacket[0x8] = (byte)BUF_Length;
                CPacket[0x9] = (byte)(BUF_Length >> 8);
                CPacket[L3] = (byte)(BUF_Length >> 16);
                CPacket[L4] = (byte)(BUF_Length >> 24);
                CPacket[0x5] = 0x00;
                CPacket[0x7] = 0x00;
                SR = USB_Transfer(pdevice, CPacket, ref RxBuf, BUF_Length);
                if (SR != 0)
                {
                    if (page == 0) ShowMsg(pdevice, "FX3 CMD Fail - SPI CMD Read Data",true);
                    else Msg.Text = "FX3 CMD Fail - SPI CMD Read Data"; 
                    return;
                }
                // The first non-0xFF byte ends the whole check at once; the method returns without
                // reading later chunks.
                for (int i = 0; i < BUF_Length; i++)
                {
                    if (RxBuf[i] != 0xFF)
                    {
                        if (page == 0) ShowMsg(pdevice, PORT + "Blank Fail", true);
                        else Msg.Text = PORT + "Blank Fail"; 
                        return;
                    }
                }
            }
            if (page == 0) ShowMsg(pdevice, PORT + "Blank Pass",true);
            else Msg.Text = PORT + "Blank Pass"; 
        }
        /// <summary>
        /// While _bTabControl is false, selecting any tab sets the control back to index 1.
        /// </summary>
        private void tabControl1_Selecting(object sender, TabControlCancelEventArgs e)
        {
            if (!_bTabControl) tabControl1.SelectedIndex = 1;
        }
        private void Erase_btn_Click(object sender, EventArgs e)
        {
            int device = 0;
            device = Check_Bank_Select();
            if (device == 4) return;
            Thread Erase_Thread = new Thread(new ParameterizedThreadStart(Erase_SR));
            Erase_Thread.IsBackground = true;
            Erase_Thread.Start(device);
        }
        /// <summary>
        /// Runs three steps in order: write enable (0x06), chip erase (0x60), then polling of the
        /// status register (0x05). Each step runs only if the previous transfer succeeded.
        /// </summary>
        private void Erase_SR(object device)
        {
            byte[] CPacket = new byte[12], RxBuf = new byte[12];
            int SR;
            int i = 0;
            int pdevice = (int)device;
            byte j = 0;
            string PORT = "";

            if (page == 1)
            {
                if (SYS_SPI.Checked) j = 0x00;
                else j = 0x80;
            }
            else
            {
                if (Select_SPI) j = 0x00;
                else j = 0x80;
            }        

            if (j == 0x00) PORT = "SYS FPGA SPI ";
            else PORT = "FX3 SPI ";

            // Write enable must come before the erase, or the flash ignores 0x60. The command
            // reads nothing back, so both the length and the USB_Transfer count are 0.
            CPacket[0x0] = 0x06;
            CPacket[0x1] = 0x00;
            CPacket[0x2] = 0x00;
            CPacket[0x3] = 0x00;
            CPacket[0x4] = (byte)(0x01 | j);
            // 0xDA appears only on the two commands that read nothing back; the commands that
            // return data use 0xD9.
            CPacket[0x6] = 0xDA;//218;
            CPacket[0x8] = 0x00;
            CPacket[0x9] = 0x00;
            CPacket[L3] = 0;
            CPacket[L4] = 0;
            CPacket[0x5] = 0x00;
            CPacket[0x7] = 0x00;
            SR = USB_Transfer(pdevice, CPacket, ref RxBuf, 0x00);
            if (SR != 0)
            {
                if (page == 0) ShowMsg(pdevice, "FX3 CMD Fail - SPI CMD WREN", false);
                else Msg.Text = "FX3 CMD Fail - SPI CMD WREN"; 
            }
            else
            {
                // 0x60 is the standard SPI flash chip-erase opcode, sent with the same framing as
                // the write enable.
                CPacket[0x0] = 0x60;
                CPacket[0x1] = 0x00;
                CPacket[0x2] = 0x00;
                CPacket[0x3] = 0x00;
                CPacket[0x4] = (byte)(0x01 | j);
                CPacket[0x6] = 0xDA;//218;
                CPacket[0x8] = 0x00;
                CPacket[0x9] = 0x00;
                CPacket[L3] = 0;
                CPacket[L4] = 0;
                CPacket[0x5] = 0x00;
                CPacket[0x7] = 0x00;
                SR = USB_Transfer(pdevice, CPacket, ref RxBuf, 0x00);
                if (SR != 0)
                {
                    if (page == 0)  ShowMsg(pdevice, "FX3 CMD Fail - SPI CMD Chip Erase", false);
                    else Msg.Text = "FX3 CMD Fail - SPI CMD Chip Erase"; 
                }
                else
                {
                    if (page == 0) ShowMsg(pdevice, PORT + "Erase ",false);
                    else Msg.Text = PORT + "Erase "; 
                    // A short pause so the first status read comes after the erase has started.
                    System.Threading.Thread.Sleep(1);
                    // Status read: byte 8 asks for 2 bytes and RxBuf[0] holds the status register.
                    // Bit 0 is the write-in-progress flag.
                    CPacket[0x0] = 0x05;
                    CPacket[0x1] = 0x00;
                    CPacket[0x2] = 0x00;
                    CPacket[0x3] = 0x00;
                    CPacket[0x4] = (byte)(0x01 | j);
                    CPacket[0x6] = 0xD9;//217;
                    CPacket[0x8] = 0x02;
                    CPacket[0x9] = 0x00;
                    CPacket[L3] = 0;
                    CPacket[L4] = 0;
                    CPacket[0x5] = 0x00;
                    CPacket[0x7] = 0x00;
                    SR = USB_Transfer(pdevice, CPacket, ref RxBuf, 0x02);
                    if (SR != 0)
                    {
                        if (page == 0) ShowMsg(pdevice, "FX3 CMD Fail - SPI CMD RDSR", false);
                        else Msg.Text = "FX3 CMD Fail - SPI CMD RDSR"; 
                    }

                    else if ((RxBuf[0] & 0x01) != 0x01)
                    {
                        // Bit 0 already clear right after the erase command means the erase never
                        // started; this is reported as protect.
                        if (page == 0) ShowMsg(pdevice, PORT + "Erase Fail- Protect",false);
                        else Msg.Text = PORT + "Erase Fail - Protect"; 
                    }
                    else
                    {
                        // Polls up to 3000 times, 10 ms apart, which is at least 30 s of sleep
                        // before the erase is called failed.
                        for (i = 0; i < 3000; i++)
                        {
                            System.Threading.Thread.Sleep(10);
                            CPacket[0x0] = 0x05;
                            CPacket[0x1] = 0x00;
                            CPacket[0x2] = 0x00;
                            CPacket[0x3] = 0x00;
                            CPacket[0x4] = (byte)(0x01 | j);
                            CPacket[0x6] = 0xD9;//217;
                            CPacket[0x8] = 0x02;
                            CPacket[0x9] = 0x00;
                            CPacket[L3] = 0;
                            CPacket[L4] = 0;
                            CPacket[0x5] = 0x00;
                            CPacket[0x7] = 0x00;
                            SR = USB_Transfer(pdevice, CPacket, ref RxBuf, 0x02);
                            if (SR != 0)
                            {
                                if (page == 0) ShowMsg(pdevice, "FX3 CMD Fail - SPI CMD RDSR", false);
                                else Msg.Text = "FX3 CMD Fail - SPI CMD RDSR"; 
                                return;
                            }
                            // Bit 0 clearing means the flash has finished erasing.
                            if ((RxBuf[0] & 0x01) == 0x00)
                            {
                                break;
                            }
                            // The else belongs to the inner page test. On both pages the message
                            // updates only when i is a multiple of 100, about once a second; for
                            // example, i = 500 shows "Erase 5 s".
                            if (i % 100 == 0) if (page == 0) ShowMsg(pdevice, PORT + "Erase " + (i / 100).ToString() + " s",true);
                            else Msg.Text = PORT + "Erase " + (i / 100).ToString() + " s"; 
                        }

                        // i reaches 3000 only when the loop ends without the break.
                        if (i == 3000)
                        {
                            if (page == 0) ShowMsg(pdevice, PORT + "Erase Fail",true);
                            else Msg.Text = PORT + "Erase Fail"; 
                        }
                        else
                        {
                            if (page == 0) ShowMsg(pdevice, PORT + "Erase Pass",true);
                            else Msg.Text = PORT + "Erase Pass"; 
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same threaded pattern as the other handlers, starting Vry_SR with the selected device.
        /// </summary>
        private void Vry_btn_Click(object sender, EventArgs e)
        {
            int device = 0;
            device = Check_Bank_Select();
            if (device == 4) return;
            Thread Vry_Thread = new Thread(new ParameterizedThreadStart(Vry_SR));
            Vry_Thread.IsBackground = true;
            Vry_Thread.Start(device);
        }       
        #endregion
    }
}
