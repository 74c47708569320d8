/*
 * Sends single FX3 commands over USB to drive the FPGA's nCONFIG line and to read back its
 * CONF_DONE and nSTATUS pins, and releases the form's designer components on disposal. Each helper
 * fills a fresh 12-byte command buffer and passes it to USB_Transfer for the given device index;
 * any non-zero status counts as failure. On success the pin readers return byte 1 of the reply,
 * and on failure they report the error either through ShowMsg or the Msg label, depending on the
 * shared page field.
 */
using System;
using System.Windows.Forms;
using CyUSB;
using Microsoft.Win32.SafeHandles;

namespace UHD_700G_TEST_QC
{
    public partial class Form1 : Form
    {
        private bool FPGA_nConfig_Low(int device)
        {
            // New arrays start zeroed, so the zero writes below only make the frame explicit; the
            // opcode in byte 0 is what tells these commands apart.
            Byte[] cmdBuff = new Byte[12];
            Byte[] cmdReturn = new Byte[12];
            int Status = 0;
            int Device = device;

            cmdBuff[0] = 0x14; // CMD 
            cmdBuff[1] = 0x00;
            cmdBuff[2] = 0x00;
            cmdBuff[3] = 0x00; // 0                          
            cmdBuff[4] = 0x00; // 0    
            cmdBuff[6] = 0xFB; // Enter bit              
            cmdBuff[8] = 0x00;  // Data len 4 bytes
            cmdBuff[9] = 0x00;
            cmdBuff[L3] = 0x00;
            cmdBuff[L4] = 0x00;
            cmdBuff[5] = 0x00; // EP number
            cmdBuff[7] = 0x00;

            // USB_Transfer fills cmdReturn through the ref parameter, but here the reply is not
            // read and only the status decides the result.
            Status = USB_Transfer(Device, cmdBuff, ref cmdReturn);

            if (Status != 0)
            {
                ShowMsg(Device, "FX3 CMD Fail - FPGA nCONFIG low", false);
                return (false);
            }

            return (true);
        }

        private bool FPGA_nConfig_Hi(int device)
        {
            Byte[] cmdBuff = new Byte[12];
            Byte[] cmdReturn = new Byte[12];
            int Status = 0;
            int Device = device;

            // The frame matches FPGA_nConfig_Low byte for byte except for this opcode.
            cmdBuff[0] = 0x13; // CMD 
            cmdBuff[1] = 0x00;
            cmdBuff[2] = 0x00;
            cmdBuff[3] = 0x00; // 0                          
            cmdBuff[4] = 0x00; // 0    
            cmdBuff[6] = 0xFB; // Enter bit              
            cmdBuff[8] = 0x00;  // Data len 4 bytes
            cmdBuff[9] = 0x00;
            cmdBuff[L3] = 0x00;
            cmdBuff[L4] = 0x00;
            cmdBuff[5] = 0x00; // EP number
            cmdBuff[7] = 0x00;

            Status = USB_Transfer(Device, cmdBuff, ref cmdReturn);

            if (Status != 0)
            {
                ShowMsg(Device, "FX3 CMD Fail - FPGA nCONFIG high", false);
                return (false);
            }

            return (true);

        }

        private Byte READ_CONF_DONE(int device)
        {
            Byte[] cmdBuff = new Byte[12];
            Byte[] cmdReturn = new Byte[12];
            int Status = 0;
            int Device = device;

            cmdBuff[0] = 0x81; // CMD 
            cmdBuff[1] = 0x00;
            cmdBuff[2] = 0x00;
            cmdBuff[3] = 0x00; // 0                          
            cmdBuff[4] = 0x00; // 0    
            cmdBuff[6] = 0xFB; // Enter bit              
            cmdBuff[8] = 0x00;  // Data len 4 bytes
            cmdBuff[9] = 0x00;
            cmdBuff[L3] = 0x00;
            cmdBuff[L4] = 0x00;
            cmdBuff[5] = 0x00; // EP number
            cmdBuff[7] = 0x00;

            Status = USB_Transfer(Device, cmdBuff, ref cmdReturn);

            if (Status != 0)
            {
                // page picks where the error goes: zero sends it through ShowMsg for the device,
                // and any other value writes it straight into the Msg label.
                if (page == 0)
                    ShowMsg(Device, "FX3 CMD Fail - Get CONF_DONE", false);
                else
                    Msg.Text = "FX3 CMD Fail - Get CONF_DONE";
                // On failure Fail is returned in place of the pin reading, so callers need to
                // compare against Fail before using the result.
                return (Fail);
            }
            else
                return (cmdReturn[1]);
        }

        /// <summary>
        /// The request and error handling are the same as READ_CONF_DONE except for opcode 0x84,
        /// and the pin state again comes back in byte 1 of the reply.
        /// </summary>
        private Byte READ_nSTATUS(int device)
        {
            Byte[] cmdBuff = new Byte[12];
            Byte[] cmdReturn = new Byte[12];
            int Status = 0;
            int Device = device;

            cmdBuff[0] = 0x84; // CMD 
            cmdBuff[1] = 0x00;
            cmdBuff[2] = 0x00;
            cmdBuff[3] = 0x00; // 0                          
            cmdBuff[4] = 0x00; // 0    
            cmdBuff[6] = 0xFB; // Enter bit              
            cmdBuff[8] = 0x00;  // Data len 4 bytes
            cmdBuff[9] = 0x00;
            cmdBuff[L3] = 0x00;
            cmdBuff[L4] = 0x00;
            cmdBuff[5] = 0x00; // EP number
            cmdBuff[7] = 0x00;

            Status = USB_Transfer(Device, cmdBuff, ref cmdReturn);

            if (Status != 0)
            {
                if (page == 0)
                    ShowMsg(Device, "FX3 CMD Fail - Get nSTATUS", false);
                else
                    Msg.Text = "FX3 CMD Fail - Get nSTATUS";
                return (Fail);
            }
            else
                return (cmdReturn[1]);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components are disposed only on an explicit Dispose call (disposing true), because
            // during finalization managed objects may already be gone; the null check covers a
            // form with no designer components.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // base.Dispose runs in both cases, so the Form still releases its own handle and
            // resources.
            base.Dispose(disposing);
        }
    }
}
