/*
 * Handles Form1 controls that drive the attached hardware by filling 12-byte command packets and
 * passing them to USB_Transfer for the device number from Check_Bank_Select, where 4 stops a
 * handler before anything is sent. A failed transfer is reported through ShowMsg when page is 0
 * and through Msg.Text otherwise, then the handler or helper returns. The I2C handlers pair a 0x06
 * access command with a 0x82 fetch, and the bulk helpers sweep addresses 0 to 511 to fill, clear
 * or read the banks; I2C_test_SR chains I2C_WriteAll_SR, ReadI2C and Clr_SR in that order. The LCU
 * section loads an .rbf file, streams it in 64 KiB blocks, starts the update, checks its status
 * and then compares each LCU's ID. Every handler runs its transfers and Thread.Sleep pauses
 * synchronously on the UI thread.
 */
#define USB_CyUSB_OLD
#define USB_ASYNC_DLL
#define SHOW_MSG_ALL
#define USB_CyUSB_OLD_BK

using System;
using System.IO;
using System.Windows.Forms;
using System.IO.Ports;
using System.Threading;
using CyUSB;


namespace UHD_700G_TEST_QC
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        #region UI Event, Setting Button, Checked, Timer Event

        /// <summary>
        /// Sends command 0x03 once, then lights the 16 green LEDs one after another, ticking and
        /// unticking the matching Green_LED checkbox as each one is switched on and off.
        /// </summary>
        private void GreenS_Button_Click(object sender, System.EventArgs e)
        {
            
            int device = 0;
            int Result;
            byte[] DataBuffer_IN = new byte[12];
            byte[] DataBuffer_OUT = new byte[12];
            int port = 0;

            // Check_Bank_Select gives the device number used by every transfer below; a result of
            // 4 makes the handler return without sending anything.
            device = Check_Bank_Select();
            if (device == 4) return;
            

            // Packet layout used throughout: byte 0 is the command code, bytes 1 to 5 carry
            // arguments, byte 6 holds a per-command value (0xFE here, Fail, 0xFC or 0xCA
            // elsewhere), and bytes 7 to 9 plus the L3 and L4 slots are zero except in the bulk
            // block write. Every byte is assigned before each send because the same buffer is
            // reused, so an unset byte would carry the previous command's value.
            DataBuffer_OUT[0] = 0x03;
            DataBuffer_OUT[1] = 0x10;
            DataBuffer_OUT[2] = 0x00;
            DataBuffer_OUT[3] = 0x00;
            DataBuffer_OUT[4] = 0x00;
            DataBuffer_OUT[5] = 0x00;
            DataBuffer_OUT[6] = 0xFE;
            DataBuffer_OUT[7] = 0x00;
            DataBuffer_OUT[8] = 0x00;
            DataBuffer_OUT[9] = 0x00;
            DataBuffer_OUT[L3] = 0x00;
            DataBuffer_OUT[L4] = 0x00;
            
            #region Send USB
            // USB_Transfer fills DataBuffer_IN with the reply and returns Pass on success. On
            // failure the text goes to ShowMsg for this device when page is 0, or to Msg.Text on
            // any other page; the later transfers report failures the same way.
            Result = USB_Transfer(device, DataBuffer_OUT, ref DataBuffer_IN);
            if (Result != Pass)
            {
                // The return follows the whole if/else, so either way of reporting ends the
                // handler; the else below pairs with the Result check, so the LED sweep only
                // starts after this first command succeeded.
                if (page == 0) ShowMsg(device, "SYS CMD Fail - Set DUT Max", false); else Msg.Text = "SYS CMD Fail - Set DUT Max"; return;
            }
            #endregion Send USB
            else
            {
                // For each of the 16 positions an on command is sent, then after 200 ms an off
                // command, then another 200 ms pause, giving at least 16 × 400 ms = 6.4 s of
                // sleep. A failed transfer stops the sweep at the current LED, leaving its
                // checkbox in the state last set.
                for (int i = 0; i < 16; i++)
                {
                    // Shift_0 maps the loop position to the port value sent to the device, while
                    // Green_LED is indexed by the loop position itself.
                    port = Shift_0[i];
                    Green_LED[i].Checked = true;
                    DataBuffer_OUT[0] = 0x07;
                    DataBuffer_OUT[1] = Fail;
                    DataBuffer_OUT[2] = Fail;
                    // The port value goes little-endian into bytes 3 and 4; a port of 0x0102, for
                    // example, gives byte 3 = 0x02 and byte 4 = 0x01, with Fail in bytes 1 and 2.
                    DataBuffer_OUT[3] = (byte)(port);
                    DataBuffer_OUT[4] = (byte)(port >> 8);
                    DataBuffer_OUT[5] = 0x00;
                    DataBuffer_OUT[6] = 0xFE;
                    DataBuffer_OUT[7] = 0x00;
                    DataBuffer_OUT[8] = 0x00;
                    DataBuffer_OUT[9] = 0x00;
                    DataBuffer_OUT[L3] = 0x00;
                    DataBuffer_OUT[L4] = 0x00;
            
                    #region Send Usb
                    Result = USB_Transfer(device, DataBuffer_OUT, ref DataBuffer_IN);
                    if (Result != Pass)
                    {
                        if (page == 0) ShowMsg(device, "SYS CMD Fail - Control LED", false); else Msg.Text = "SYS CMD Fail - Control LED"; return;
                    }
                    #endregion Send USB
                    // Each LED stays on for this 200 ms pause before its off command, and the
                    // pause after the off command spaces it from the next LED.
                    System.Threading.Thread.Sleep(200);
                    
                    Green_LED[i].Checked = false;
                    // The off command is the same 0x07 packet with Fail in bytes 1 to 4 where the
                    // on command had the port number.
                    DataBuffer_OUT[0] = 0x07;
                    DataBuffer_OUT[1] = Fail;
                    DataBuffer_OUT[2] = Fail;
                    DataBuffer_OUT[3] = Fail;
                    DataBuffer_OUT[4] = Fail;
                    DataBuffer_OUT[5] = 0x00;
                    DataBuffer_OUT[6] = 0xFE;
                    DataBuffer_OUT[7] = 0x00;
                    DataBuffer_OUT[8] = 0x00;
                    DataBuffer_OUT[9] = 0x00;
                    DataBuffer_OUT[L3] = 0x00;
                    DataBuffer_OUT[L4] = 0x00;

                    #region Send Usb
                    Result = USB_Transfer(device, DataBuffer_OUT, ref DataBuffer_IN);
                    if (Result != Pass)
                    {
                        if (page == 0) ShowMsg(device, "SYS CMD Fail - Control LED", false); else Msg.Text = "SYS CMD Fail - Control LED"; return;
                    }
                    #endregion Send USB

                    System.Threading.Thread.Sleep(200);
                }
            }            
        }

        /// <summary>
        /// Packs the six system LED checkboxes into one mask byte and sends it with command 0x18;
        /// the reply is not read.
        /// </summary>
        private void SYS_LED_btn_Click(object sender, System.EventArgs e)
        {
            byte data_out = 0x00;
            int device = 0;
            int Result;
            byte[] DataBuffer_IN = new byte[12];
            byte[] DataBuffer_OUT = new byte[12];

            device = Check_Bank_Select();
            if (device == 4) return;

            // The _F boxes set the high bits when checked: B 0x40, G 0x20, R 0x10. Example: only
            // SYS_LED_B_F checked, SYS_LED_G_E unchecked and the other _E boxes checked gives 0x40
            // | 0x02 = 0x42.
            if (SYS_LED_B_F.Checked == true)
            {
                data_out |= 0x40;
            }
            if (SYS_LED_G_F.Checked == true)
            {
                data_out |= 0x20;
            }
            if (SYS_LED_R_F.Checked == true)
            {
                data_out |= 0x10;
            }
            // The _E boxes work inverted: a bit is set when the box is cleared (B 0x04, G 0x02, R
            // 0x01), so with all three _E boxes checked the low bits stay zero.
            if (SYS_LED_B_E.Checked == false)
            {
                data_out |= 0x04;
            }
            if (SYS_LED_G_E.Checked == false)
            {
                data_out |= 0x02;
            }
            if (SYS_LED_R_E.Checked == false)
            {
                data_out |= 0x01;
            }

            // The mask travels in byte 1, with 0xFE in byte 6 as in the LED sweep commands.
            DataBuffer_OUT[0] = 0x18;
            DataBuffer_OUT[1] = data_out;
            DataBuffer_OUT[2] = 0x00;
            DataBuffer_OUT[3] = 0x00;
            DataBuffer_OUT[4] = 0x00;
            DataBuffer_OUT[5] = 0x00;
            DataBuffer_OUT[6] = 0xFE;
            DataBuffer_OUT[7] = 0x00;
            DataBuffer_OUT[8] = 0x00;
            DataBuffer_OUT[9] = 0x00;
            DataBuffer_OUT[L3] = 0x00;
            DataBuffer_OUT[L4] = 0x00;

            #region Send Usb
            Result = USB_Transfer(device, DataBuffer_OUT, ref DataBuffer_IN);
            if (Result != Pass)
            {
                if (page == 0) ShowMsg(device, "SYS CMD Fail - Set SYS LED", false); else Msg.Text = "SYS CMD Fail - Set SYS LED"; return;
            }
            #endregion Send Usb

        }

        /// <summary>
        /// Writes one byte, typed in hex in I2C_Data_TextBox, to the hex address in
        /// I2C_Addr_TextBox on the bank chosen by EN_A_rtn.
        /// </summary>
        private void I2C_Write_Button_Click(object sender, System.EventArgs e)
        {
            byte i2c_rw = 0;
            int device = 0;
            int Result;
            byte[] DataBuffer_IN = new byte[12];
            byte[] DataBuffer_OUT = new byte[12];

            device = Check_Bank_Select();
            if (device == 4) return;

            #region EN_Write_Control & EN_Read_Control
            // Byte 4 carries the bank bits and the direction bit: 0x40 when EN_A_rtn is checked,
            // 0x80 otherwise. ReadI2C and I2C_test_SR use 0xC0, both bits together, to act on both
            // banks in one command.
            if (EN_A_rtn.Checked) i2c_rw = 0x40;
            else i2c_rw |= 0x80;
            // Bit 0 stays clear for a write; the read paths set it with 0x01.
            i2c_rw |= 0x00;
            #endregion EN_Write_Control & EN_Read_Control

            #region Addr & Data_Define
            // Both boxes are parsed as hex digits without a prefix; empty or non-hex text makes
            // Parse throw FormatException and a value too large for the type throws
            // OverflowException, neither of which is caught in this handler.
            UInt16 i2c_addr = UInt16.Parse(I2C_Addr_TextBox.Text, System.Globalization.NumberStyles.HexNumber);
            byte i2c_data = byte.Parse(I2C_Data_TextBox.Text, System.Globalization.NumberStyles.HexNumber);
            #endregion Addr & Data_Define

            DataBuffer_OUT[0] = 0x06;
            DataBuffer_OUT[1] = i2c_data;
            // The address goes little-endian into bytes 2 and 3; text 1A3 parses to 0x01A3 and
            // gives byte 2 = 0xA3, byte 3 = 0x01. Byte 1 holds the data to write.
            DataBuffer_OUT[2] = (byte)i2c_addr;
            DataBuffer_OUT[3] = (byte)(i2c_addr >> 8);
            DataBuffer_OUT[4] = i2c_rw;
            DataBuffer_OUT[5] = 0x00;
            DataBuffer_OUT[6] = Fail;
            DataBuffer_OUT[7] = 0x00;
            DataBuffer_OUT[8] = 0x00;
            DataBuffer_OUT[9] = 0x00;
            DataBuffer_OUT[L3] = 0x00;
            DataBuffer_OUT[L4] = 0x00;

            #region Send Usb
            Result = USB_Transfer(device, DataBuffer_OUT, ref DataBuffer_IN);
            if (Result != Pass)
            {
                if (page == 0) ShowMsg(device, "SYS CMD Fail - I2C Action", false); else Msg.Text = "SYS CMD Fail - I2C Action"; return;
            }
            #endregion Send Usb
        }
                
        /// <summary>
        /// Reads one I2C byte in two steps: a 0x06 access packet with the read bit set, then a 0x82
        /// packet whose reply carries the byte, which replaces the text in I2C_Data_TextBox.
        /// </summary>
        private void I2C_Read_Button_Click(object sender, System.EventArgs e)
        {
            byte i2c_rw = 0;
            int device = 0;
            int Result;
            byte[] DataBuffer_IN = new byte[12];
            byte[] DataBuffer_OUT = new byte[12];

            device = Check_Bank_Select();
            if (device == 4) return;
            
            #region EN_Write_Control & EN_Read_Control
            if (EN_A_rtn.Checked) i2c_rw = 0x40;
            else i2c_rw |= 0x80;
            // Setting bit 0 turns the same 0x06 packet into a read; the mask is 0x41 with EN_A_rtn
            // checked and 0x81 otherwise.
            i2c_rw |= 0x01;
            #endregion EN_Write_Control & EN_Read_Control

            #region Addr & Data_Define
            UInt16 i2c_addr = UInt16.Parse(I2C_Addr_TextBox.Text, System.Globalization.NumberStyles.HexNumber);
            // The data box is parsed here too although a read sends 0x00 in byte 1, so it must
            // still hold valid hex; on success its text is replaced by the value read.
            byte i2c_data = byte.Parse(I2C_Data_TextBox.Text, System.Globalization.NumberStyles.HexNumber);
            #endregion Addr & Data_Define

            DataBuffer_OUT[0] = 0x06;
            DataBuffer_OUT[1] = 0x00;
            DataBuffer_OUT[2] = (byte)i2c_addr;
            DataBuffer_OUT[3] = (byte)(i2c_addr >> 8);
            DataBuffer_OUT[4] = i2c_rw;
            DataBuffer_OUT[5] = 0x00;
            DataBuffer_OUT[6] = Fail;
            DataBuffer_OUT[7] = 0x00;
            DataBuffer_OUT[8] = 0x00;
            DataBuffer_OUT[9] = 0x00;
            DataBuffer_OUT[L3] = 0x00;
            DataBuffer_OUT[L4] = 0x00;

            #region Send Usb
            Result = USB_Transfer(device, DataBuffer_OUT, ref DataBuffer_IN);
            if (Result != Pass)
            {
                if (page == 0) ShowMsg(device, "SYS CMD Fail - I2C Action", false); else Msg.Text = "SYS CMD Fail - I2C Action"; return;
            }
            #endregion Send Usb

            // A 1 ms pause separates the access command from the fetch; the same pause is used
            // between access and fetch in every read path of this file.
            System.Threading.Thread.Sleep(1);

            // Command 0x82 carries no arguments and returns the byte from the preceding access in
            // DataBuffer_IN.
            DataBuffer_OUT[0] = 0x82;
            DataBuffer_OUT[1] = 0x00;
            DataBuffer_OUT[2] = 0x00;
            DataBuffer_OUT[3] = 0x00;
            DataBuffer_OUT[4] = 0x00;
            DataBuffer_OUT[5] = 0x00;
            DataBuffer_OUT[6] = Fail;
            DataBuffer_OUT[7] = 0x00;
            DataBuffer_OUT[8] = 0x00;
            DataBuffer_OUT[9] = 0x00;
            DataBuffer_OUT[L3] = 0x00;
            DataBuffer_OUT[L4] = 0x00;

            #region Send Usb
            Result = USB_Transfer(device, DataBuffer_OUT, ref DataBuffer_IN);
            if (Result != Pass)
            {
                if (page == 0) ShowMsg(device, "SYS CMD Fail - Get I2C Byte", false); else Msg.Text = "SYS CMD Fail - Get I2C Byte"; return;
            }
            #endregion Send Usb
            else
            {
                // Reply byte 2 is taken when EN_A_rtn is checked (0x40) and byte 1 otherwise, the
                // same split ReadI2C uses when it fills Data_A and Data_D.
                if (EN_A_rtn.Checked) i2c_data = DataBuffer_IN[2];
                else i2c_data = DataBuffer_IN[1];

                // X2 always gives two uppercase hex digits, so 0x0A appears as 0A.
                I2C_Data_TextBox.Text = i2c_data.ToString("X2");
            }

        }

        /// <summary>
        /// Reads all 512 addresses of the selected bank, one access plus one fetch each, so 1024
        /// transfers and at least 512 ms of sleep, then shows the bytes in a new DMAReadForm. A
        /// failed transfer returns before the form is created, and the bytes read so far are
        /// dropped.
        /// </summary>
        private void I2C_ReadAll_Button_Click(object sender, System.EventArgs e)
        {
            byte i2c_enRW = 0;
            int device = 0;
            int Result;
            byte[] DataBuffer_IN = new byte[12];
            byte[] DataBuffer_OUT = new byte[12];
            // Indexed directly by address, so its 512 entries match the 0 to 511 sweep.
            byte[] ReadAll_Data = new byte[512];
            
            device = Check_Bank_Select();
            if (device == 4) return;
            
            if (EN_A_rtn.Checked) i2c_enRW = 0x40;
            else i2c_enRW |= 0x80;
            i2c_enRW |= 0x01;

            // UInt16 lets the counter pass 255; addresses 256 to 511 put 0x01 in byte 3 as the
            // high half.
            for (UInt16 i2c_addr = 0; i2c_addr < 512; i2c_addr++)
            {
                DataBuffer_OUT[0] = 0x06;
                DataBuffer_OUT[1] = 0x00;
                DataBuffer_OUT[2] = (byte)i2c_addr;
                DataBuffer_OUT[3] = (byte)(i2c_addr >> 8);
                DataBuffer_OUT[4] = i2c_enRW;
                DataBuffer_OUT[5] = 0x00;
                DataBuffer_OUT[6] = Fail;
                DataBuffer_OUT[7] = 0x00;
                DataBuffer_OUT[8] = 0x00;
                DataBuffer_OUT[9] = 0x00;
                DataBuffer_OUT[L3] = 0x00;
                DataBuffer_OUT[L4] = 0x00;

                #region Send Usb
                Result = USB_Transfer(device, DataBuffer_OUT, ref DataBuffer_IN);
                if (Result != Pass)
                {
                    if (page == 0) ShowMsg(device, "SYS CMD Fail - I2C Action", false); else Msg.Text = "SYS CMD Fail - I2C Action"; return;
                }
                #endregion Send Usb

                System.Threading.Thread.Sleep(1);

                DataBuffer_OUT[0] = 0x82;
                DataBuffer_OUT[1] = 0x00;
                DataBuffer_OUT[2] = 0x00;
                DataBuffer_OUT[3] = 0x00;
                DataBuffer_OUT[4] = 0x00;
                DataBuffer_OUT[5] = 0x00;
                DataBuffer_OUT[6] = Fail;
                DataBuffer_OUT[7] = 0x00;
                DataBuffer_OUT[8] = 0x00;
                DataBuffer_OUT[9] = 0x00;
                DataBuffer_OUT[L3] = 0x00;
                DataBuffer_OUT[L4] = 0x00;

                #region Send Usb
                Result = USB_Transfer(device, DataBuffer_OUT, ref DataBuffer_IN);
                if (Result != Pass)
                {
                    if (page == 0) ShowMsg(device, "SYS CMD Fail - Get I2C Byte", false); else Msg.Text = "SYS CMD Fail - Get I2C Byte"; return;
                }
                #endregion Send Usb

                if (EN_A_rtn.Checked) ReadAll_Data[i2c_addr] = DataBuffer_IN[2];
                else ReadAll_Data[i2c_addr] = DataBuffer_IN[1];

            }

            // Show opens the form modelessly, so this handler returns at once and each click opens
            // another window; Setting receives the buffer and its 512-byte length.
            DMAReadForm frmDMARead = new DMAReadForm();
            

            frmDMARead.Setting(ReadAll_Data, 512);
            frmDMARead.Show();
        }

        /// <summary>
        /// Clears the selected bank through Clr_SR, using the same 0x40 or 0x80 write mask as the
        /// single-byte write.
        /// </summary>
        private void Clr_Click(object sender, System.EventArgs e)
        {
            byte i2c_en = 0;
            int device = 0;

            device = Check_Bank_Select();
            if (device == 4) return;

            #region EN_Write_Control
            if (EN_A_rtn.Checked) i2c_en = 0x40;
            else i2c_en |= 0x80;
            i2c_en |= 0x00;
            #endregion EN_Write_Control
            // The bool from Clr_SR is not used here; a failed transfer has already been reported
            // inside Clr_SR.
            Clr_SR(device, i2c_en);


        }

        /// <summary>
        /// Writes 0x00 to addresses 0 to 511 with the given enable byte, pausing 2 ms after each
        /// write, so a full pass sleeps at least 1.024 s. Returns false at the first failed
        /// transfer, with lower addresses already written and higher ones not, and true once all
        /// 512 writes were accepted. I2C_test_SR calls it with 0xC0 to clear both banks.
        /// </summary>
        private bool Clr_SR(int device, byte EN)
        {
            int Result;
            byte[] DataBuffer_IN = new byte[12];
            byte[] DataBuffer_OUT = new byte[12];
            byte data_out = 0x00;

            for (UInt16 i2c_addr = 0; i2c_addr < 512; i2c_addr++)
            {
                DataBuffer_OUT[0] = 0x06;
                DataBuffer_OUT[1] = data_out;
                DataBuffer_OUT[2] = (byte)i2c_addr;
                DataBuffer_OUT[3] = (byte)(i2c_addr >> 8);
                DataBuffer_OUT[4] = EN;
                DataBuffer_OUT[5] = 0x00;
                DataBuffer_OUT[6] = Fail;
                DataBuffer_OUT[7] = 0x00;
                DataBuffer_OUT[8] = 0x00;
                DataBuffer_OUT[9] = 0x00;
                DataBuffer_OUT[L3] = 0x00;
                DataBuffer_OUT[L4] = 0x00;

                #region Send Usb
                Result = USB_Transfer(device, DataBuffer_OUT, ref DataBuffer_IN);
                if (Result != Pass)
                {
                    if (page == 0) ShowMsg(device, "SYS CMD Fail - I2C Action", false); else Msg.Text = "SYS CMD Fail - I2C Action"; return false;
                }
                #endregion Send Usb
                System.Threading.Thread.Sleep(2);
            }
            return true;
        }

        /// <summary>
        /// Fills the selected bank with the pattern from I2C_WriteAll_SR; the bool it returns is
        /// not used, since failures are reported inside it.
        /// </summary>
        private void I2C_WriteAll_Button_Click(object sender, System.EventArgs e)
        {
            byte i2c_en = 0;
            int device = 0;

            device = Check_Bank_Select();
            if (device == 4) return;

            #region EN_Write_Control
            if (EN_A_rtn.Checked) i2c_en = 0x40;
            else i2c_en |= 0x80;
            i2c_en |= 0x00;
            #endregion EN_Write_Control

            I2C_WriteAll_SR(device, i2c_en);

        }

        /// <summary>
        /// Writes a pattern over addresses 0 to 511 in pairs: each even address gets data_out and
        /// the next odd address its complement, then data_out rises by one. Trace: 0 → 0x00, 1 →
        /// 0xFF, 2 → 0x01, 3 → 0xFE, and the last pair 510 → 0xFF, 511 → 0x00. I2C_test_SR checks
        /// the read-back against this same sequence. Returns false at the first failed transfer,
        /// true after all 512 writes.
        /// </summary>
        private bool I2C_WriteAll_SR(int device, byte EN)
        {
            int Result;
            byte[] DataBuffer_IN = new byte[12];
            byte[] DataBuffer_OUT = new byte[12];
            byte data_out = 0x00;

            for (UInt16 i2c_addr = 0; i2c_addr < 512; i2c_addr++)
            {

                #region i2c_write
                DataBuffer_OUT[0] = 0x06;
                DataBuffer_OUT[1] = data_out;
                DataBuffer_OUT[2] = (byte)i2c_addr;
                DataBuffer_OUT[3] = (byte)(i2c_addr >> 8);
                DataBuffer_OUT[4] = EN;
                DataBuffer_OUT[5] = 0x00;
                DataBuffer_OUT[6] = Fail;
                DataBuffer_OUT[7] = 0x00;
                DataBuffer_OUT[8] = 0x00;
                DataBuffer_OUT[9] = 0x00;
                DataBuffer_OUT[L3] = 0x00;
                DataBuffer_OUT[L4] = 0x00;
                #region Send Usb
                Result = USB_Transfer(device, DataBuffer_OUT, ref DataBuffer_IN);
                if (Result != Pass)
                {
                    if (page == 0) ShowMsg(device, "SYS CMD Fail - I2C Action", false); else Msg.Text = "SYS CMD Fail - I2C Action"; return false;
                }
                #endregion Send Usb
                #endregion i2c_write
                System.Threading.Thread.Sleep(2);

                #region i2c_next
                // This increment plus the loop's own step move two addresses per pass; starting
                // from 0, the odd address is at most 511 and the loop ends at exactly 512.
                i2c_addr++;

                DataBuffer_OUT[0] = 0x06;
                // The cast is needed because ~ on a byte yields an int; (byte)~0x01 is 0xFE.
                DataBuffer_OUT[1] = (byte)~data_out;
                DataBuffer_OUT[2] = (byte)i2c_addr;
                DataBuffer_OUT[3] = (byte)(i2c_addr >> 8);
                DataBuffer_OUT[4] = EN;
                DataBuffer_OUT[5] = 0x00;
                DataBuffer_OUT[6] = Fail;
                DataBuffer_OUT[7] = 0x00;
                DataBuffer_OUT[8] = 0x00;
                DataBuffer_OUT[9] = 0x00;
                DataBuffer_OUT[L3] = 0x00;
                DataBuffer_OUT[L4] = 0x00;

                #region Send Usb
                Result = USB_Transfer(device, DataBuffer_OUT, ref DataBuffer_IN);
                if (Result != Pass)
                {
                    if (page == 0) ShowMsg(device, "SYS CMD Fail - I2C Action", false); else Msg.Text = "SYS CMD Fail - I2C Action"; return false;
                }
                #endregion Send Usb
                #endregion i2c_next
                System.Threading.Thread.Sleep(2);
                // data_out runs through 0x00 to 0xFF over the 256 pairs; its wrap back to 0
                // happens after the last pair and is not written.
                data_out++;
            }
            return true;
        }

        /// <summary>
        /// Runs Write_ABoard_info for the selected device and reports the outcome in Msg.Text,
        /// treating 0 as pass and any other value as fail.
        /// </summary>
        private void Mark_A_btn_Click(object sender, System.EventArgs e)
        {
            int device = 0;
            int Result;
            device = Check_Bank_Select();
            if (device == 4) return;
            Result = Write_ABoard_info(device);
            if (Result == 0)
                Msg.Text = "Mark A board Pass";
            else
                Msg.Text = "Mark A board Fail";
        }

        /// <summary>
        /// Runs the two-bank I2C test and turns its code into a status line: 0 pass, 1 transfer
        /// failure, 2 only the D bank failed, 3 only the A bank failed, 4 both failed.
        /// </summary>
        private void I2C_test_Click(object sender, System.EventArgs e)
        {
            int device = 0;
            int Result;
            device = Check_Bank_Select();
            if (device == 4) return;
            Msg.Text = "I2C test...";
            // DoEvents lets the 'I2C test...' text repaint before I2C_test_SR holds the UI thread
            // for its transfers and at least about 3 s of sleeps.
            System.Windows.Forms.Application.DoEvents();
            Result = I2C_test_SR(device);
            if (Result == 0)
                Msg.Text = "I2C test Pass";
            else if (Result == 1)
                Msg.Text = "USB Transfer Fail";
            else if (Result == 2)
                Msg.Text = "I2C D board Fai - I2C A board Pass";
            else if (Result == 3)
                Msg.Text = "I2C D board Pass - I2C A board Fail";
            // Code 4 is tested with its own if; none of the earlier branches can match 4, so only
            // this message applies to it.
            if (Result == 4)
                Msg.Text = "I2C All Fail";
        }

        /// <summary>
        /// Tests both I2C banks at once with enable byte 0xC0: write the I2C_WriteAll_SR pattern,
        /// read both banks with ReadI2C and compare, clear with Clr_SR, read again and expect
        /// zeros. pass_A and pass_D are only ever cleared, so a mismatch in either phase marks that
        /// bank failed. Returns 1 as soon as a step reports a transfer failure; otherwise 4 both
        /// failed, 3 only A, 2 only D, 0 both passed. Sleeps alone add 1.024 + 0.512 + 1.024 +
        /// 0.512 ≈ 3.07 s.
        /// </summary>
        private int I2C_test_SR(int device)
        {
            byte i2c_en = 0;
            bool pass_Flag = true;
            int pass_out = 0;
            bool pass_A = true;
            bool pass_D = true;
            byte[] I2C_D_Buffer = new byte[512];
            byte[] I2C_A_Buffer = new byte[512];
            byte data_out = 0x00;

            // 0xC0 sets both bank bits with bit 0 clear, so a single write sweep fills both banks.
            i2c_en = 0xC0;
            pass_Flag = I2C_WriteAll_SR(device, i2c_en);
            if (!pass_Flag)
            {
                pass_out = 1;
                return pass_out;
            }

            // The read-back fills I2C_A_Buffer from reply byte 2 and I2C_D_Buffer from reply byte
            // 1.
            pass_Flag = ReadI2C(device, ref I2C_A_Buffer, ref I2C_D_Buffer);
            if (!pass_Flag)
            {
                pass_out = 1;
                return pass_out;
            }

            // Rebuilds the written sequence with the same pair stepping as I2C_WriteAll_SR: even
            // addresses expect data_out, odd ones its complement. At addresses 4 and 5, for
            // example, both buffers must hold 0x02 and 0xFD.
            for (UInt16 i2c_addr = 0; i2c_addr < 512; i2c_addr++)
            {
                if (I2C_D_Buffer[i2c_addr] != data_out) pass_D = false;
                if (I2C_A_Buffer[i2c_addr] != data_out) pass_A = false;
                i2c_addr++;
                if (I2C_D_Buffer[i2c_addr] != (byte)~data_out) pass_D = false;
                if (I2C_A_Buffer[i2c_addr] != (byte)~data_out) pass_A = false;
                pass_out = ~data_out;
                data_out++;
            }

            // The second phase checks that every cell can also be cleared, so cells still holding
            // the pattern after this clear count as failures.
            i2c_en = 0xC0;
            pass_Flag = Clr_SR(device, i2c_en);
            if (!pass_Flag)
            {
                pass_out = 1;
                return pass_out;
            }

            pass_Flag = ReadI2C(device, ref I2C_A_Buffer, ref I2C_D_Buffer);
            if (!pass_Flag)
            {
                pass_out = 1;
                return pass_out;
            }

            data_out = 0x00;

            // Every one of the 512 cells in both banks must now read 0x00.
            for (UInt16 i2c_addr = 0; i2c_addr < 512; i2c_addr++)
            {
                if (I2C_D_Buffer[i2c_addr] != data_out) pass_D = false;
                if (I2C_A_Buffer[i2c_addr] != data_out) pass_A = false;
            }

            // Both-failed is tested first so that code 4 takes priority over the single-bank
            // codes.
            if (!pass_A && !pass_D) pass_out = 4;
            else if (!pass_A) pass_out = 3;
            else if (!pass_D) pass_out = 2;
            else pass_out = 0;

            return pass_out;
        }

        /// <summary>
        /// Reads addresses 0 to 511 from both banks in one sweep: each 0x06 access uses 0xC1 (both
        /// bank bits plus the read bit), and the following 0x82 reply holds the A value in byte 2
        /// and the D value in byte 1. Both arrays are indexed up to 511, so callers pass buffers of
        /// at least 512 bytes. Returns false at the first failed transfer, leaving entries from
        /// that address on as they were.
        /// </summary>
        private bool ReadI2C(int device, ref byte[] Data_A, ref byte[] Data_D)
        {
            byte i2c_enRW = 0;
            int Result;
            byte[] DataBuffer_IN = new byte[12];
            byte[] DataBuffer_OUT = new byte[12];

            i2c_enRW = 0xC0;
            i2c_enRW |= 0x01;

            for (UInt16 i2c_addr = 0; i2c_addr < 512; i2c_addr++)
            {
                DataBuffer_OUT[0] = 0x06;
                DataBuffer_OUT[1] = 0x00;
                DataBuffer_OUT[2] = (byte)i2c_addr;
                DataBuffer_OUT[3] = (byte)(i2c_addr >> 8);
                DataBuffer_OUT[4] = i2c_enRW;
                DataBuffer_OUT[5] = 0x00;
                DataBuffer_OUT[6] = Fail;
                DataBuffer_OUT[7] = 0x00;
                DataBuffer_OUT[8] = 0x00;
                DataBuffer_OUT[9] = 0x00;
                DataBuffer_OUT[L3] = 0x00;
                DataBuffer_OUT[L4] = 0x00;

                #region Send Usb
                Result = USB_Transfer(device, DataBuffer_OUT, ref DataBuffer_IN);
                if (Result != Pass)
                {
                    if (page == 0) ShowMsg(device, "SYS CMD Fail - I2C Action", false); else Msg.Text = "SYS CMD Fail - I2C Action"; return false;
                }
                #endregion Send Usb

                System.Threading.Thread.Sleep(1);

                DataBuffer_OUT[0] = 0x82;
                DataBuffer_OUT[1] = 0x00;
                DataBuffer_OUT[2] = 0x00;
                DataBuffer_OUT[3] = 0x00;
                DataBuffer_OUT[4] = 0x00;
                DataBuffer_OUT[5] = 0x00;
                DataBuffer_OUT[6] = Fail;
                DataBuffer_OUT[7] = 0x00;
                DataBuffer_OUT[8] = 0x00;
                DataBuffer_OUT[9] = 0x00;
                DataBuffer_OUT[L3] = 0x00;
                DataBuffer_OUT[L4] = 0x00;

                #region Send Usb
                Result = USB_Transfer(device, DataBuffer_OUT, ref DataBuffer_IN);
                if (Result != Pass)
                {
                    if (page == 0) ShowMsg(device, "SYS CMD Fail - Get I2C Byte", false); else Msg.Text = "SYS CMD Fail - Get I2C Byte"; return false;
                }
                #endregion Send Usb
                Data_A[i2c_addr] = DataBuffer_IN[2];
                Data_D[i2c_addr] = DataBuffer_IN[1];
            }
            return true;
        }
        #endregion UI Event, Setting Button, Checked, Timer Event

        #region LCU Download

        /// <summary>
        /// Lets the user choose a .rbf file; only a confirmed choice fills AppPath_TextBox and
        /// enables AppLoad_Button, so cancelling leaves both unchanged.
        /// </summary>
        private void AppBrowse_Button_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog OpenFileDialog = new OpenFileDialog();
            OpenFileDialog.Filter = "rbf files (*.rbf)|*.rbf";
            OpenFileDialog.FileName = string.Empty;

            if (OpenFileDialog.ShowDialog() == DialogResult.OK)
            {
                AppPath_TextBox.Text = OpenFileDialog.FileName;
                AppLoad_Button.Enabled = true;
            }
        }

        /// <summary>
        /// Loads the chosen .rbf file into memory, picks the LCU side from the radio buttons, runs
        /// AppLoad_SR and turns its code into a status message.
        /// </summary>
        private void AppLoad_Button_Click(object sender, System.EventArgs e)
        {
            Msg.Text = "Upload LCU .....";
            System.Windows.Forms.Application.DoEvents();
            int device = 0;            
            byte ltr_select = 0x03;            
            device = Check_Bank_Select();
            int Result = 0;            
            if (device == 4) return;

            // The path comes straight from AppPath_TextBox; if the file cannot be opened,
            // FileStream throws and nothing in this handler catches it.
            FileStream Fs = new FileStream(AppPath_TextBox.Text, FileMode.Open, FileAccess.Read);
            BinaryReader Bin = new BinaryReader(Fs);
            FileInfo finfo = new FileInfo(AppPath_TextBox.Text);
            // The buffer is fixed at 1,245,184 bytes, exactly 19 × 65,536, the 19 blocks
            // AppLoad_SR sends. A shorter file leaves the tail as zeros, which are sent too; a
            // longer one makes Read throw ArgumentException because the requested count exceeds
            // the buffer.
            byte[] PS_DATA = new byte[1245184];
            int index = Bin.Read(PS_DATA, 0, (int)finfo.Length);
            Fs.Close();
            Bin.Close();

            // Values passed on: 0x03 for both sides, 0x01 left, 0x02 right; with no radio button
            // checked the initial 0x03 stays.
            if (Both_LCU.Checked) ltr_select = 0x03;
            else if (L_LCU.Checked) ltr_select = 0x01;
            else if (R_LCU.Checked) ltr_select = 0x02;
            Result = AppLoad_SR(device, ltr_select, PS_DATA);

            if (Result == 0)
                Msg.Text = "Updata LCU Pass";
            else if (Result == 1)
                Msg.Text = "USB Transfer Fail";
            else if (Result == 2)
                Msg.Text = "Updata LCU L Fail";
            else if (Result == 3)
                Msg.Text = "Updata LCU R Fail";
            else if (Result == 4)
                Msg.Text = "Updata Two LCU Fail";
        }

        /// <summary>
        /// Runs the LCU update as a fixed sequence: reset with 0x04, stream the 19 file blocks
        /// through the bulk overload of USB_Transfer, select the side with 0x07 and start with
        /// 0x02, wait one second and query status with 0x80, reset with 0x03, and on success
        /// compare each LCU's ID. Returns 1 on any failed transfer, 2, 3 or 4 for left, right or
        /// both sides failed, 10 plus the position of the first LCU whose ID does not match, and 0
        /// when all passed.
        /// </summary>
        private int AppLoad_SR(int device, byte select, byte[] PS_DATA)
        {
            int Result;            
            byte[] DataBuffer_IN = new byte[12];
            byte[] DataBuffer_OUT = new byte[12];
            int Result_Load = 0;
            bool pass_L = true;
            bool pass_R = true;
            
            #region Reset System to Select Slave FPGA
            // Command 0x04 goes first; if it fails, 1 is returned before any file data is sent.
            DataBuffer_OUT[0] = 0x04;
            DataBuffer_OUT[1] = 0x00;
            DataBuffer_OUT[2] = 0x00;
            DataBuffer_OUT[3] = 0x00;
            DataBuffer_OUT[4] = 0x00;
            DataBuffer_OUT[5] = 0x00;
            DataBuffer_OUT[6] = Fail;
            DataBuffer_OUT[7] = 0x00;
            DataBuffer_OUT[8] = 0x00;
            DataBuffer_OUT[9] = 0x00;
            DataBuffer_OUT[L3] = 0x00;
            DataBuffer_OUT[L4] = 0x00;
            #region Send Usb
            Result = USB_Transfer(device, DataBuffer_OUT, ref DataBuffer_IN);
            if (Result != Pass)
            {
                if (page == 0) ShowMsg(device, "SYS CMD Fail - Reset System FPGA", false); else Msg.Text = "SYS CMD Fail - Reset System FPGA"; return 1;
            }
            #endregion Send Usb
            #endregion Reset System to Select Slave FPGA

            #region Download LCU FW to DDR3
            int PS_Start = 0;
            int Start_Addr = 0; ;
            byte[] Buffer_out = new byte[65536];
            // Sends the image in 19 blocks of 65,536 bytes, 1,216 KiB in all. Each block is copied
            // into Buffer_out, so PS_DATA must hold at least 19 × 65,536 bytes or Array.Copy
            // throws on the last block.
            for (int index = 0; index < 19; index++)
            {
                Array.Copy(PS_DATA, PS_Start, Buffer_out, 0, 65536);
                // The device address counts 4-byte words, so the byte offset is divided by 4:
                // block 1 starts at byte 65,536 → 0x004000 and block 18 at byte 1,179,648 →
                // 0x048000. Bytes 2 to 4 carry this 24-bit value little-endian.
                Start_Addr = PS_Start / 4;

                //Write System FPGA to DDR3
                DataBuffer_OUT[0] = 0x00;
                DataBuffer_OUT[1] = 0x00;
                DataBuffer_OUT[2] = (byte)Start_Addr;
                DataBuffer_OUT[3] = (byte)(Start_Addr >> 8);
                DataBuffer_OUT[4] = (byte)(Start_Addr >> 16);
                DataBuffer_OUT[5] = 0x00;
                // This header differs from the short commands: byte 6 is 0xCA and the L3 slot is
                // 0x01, and it travels together with the 65,536-byte payload.
                DataBuffer_OUT[6] = 0xCA;
                DataBuffer_OUT[7] = 0x00;
                DataBuffer_OUT[8] = 0x00;
                DataBuffer_OUT[9] = 0x00;
                DataBuffer_OUT[L3] = 0x01;
                DataBuffer_OUT[L4] = 0x00;
                
                #region Send Usb
                // This overload sends Buffer_out with its length alongside the 12-byte header; a
                // failure returns 1 and the remaining blocks are not sent.
                Result = USB_Transfer(device, DataBuffer_OUT, Buffer_out, ref DataBuffer_IN, 65536);
                if (Result != Pass)
                {
                    if (page == 0) ShowMsg(device, "SYS CMD Fail - Write DMA", false); else Msg.Text = "SYS CMD Fail - Write DMA"; return 1;
                }
                #endregion Send Usb


                PS_Start += 65536;

                // Progress is shown only when page is 2. After the first block it reads 'Index :
                // 64K Bytes ; SRAM_Addr : 0x000000', because PS_Start has already advanced while
                // Start_Addr still holds the block just sent; after the last it reads 1216K and
                // 0x048000.
                if (page == 2) Msg.Text = "Index : " + (PS_Start / 1024).ToString() + "K Bytes ; SRAM_Addr : 0x" + Start_Addr.ToString("X6");

            }
            // DoEvents runs once, after all blocks, so queued repaints such as the progress text
            // are processed at that point.
            System.Windows.Forms.Application.DoEvents();
            #endregion Download LCU FW to DDR3

            #region Select Slave Update Slave LCU
            // Command 0x07 with the caller's select byte (0x01, 0x02 or 0x03) picks the side, then
            // command 0x02 follows with no arguments; both failures report the same 'Select LCU'
            // text.
            DataBuffer_OUT[0] = 0x07;
            DataBuffer_OUT[1] = select;
            DataBuffer_OUT[2] = 0x00;
            DataBuffer_OUT[3] = 0x00;
            DataBuffer_OUT[4] = 0x00;
            DataBuffer_OUT[5] = 0x00;
            DataBuffer_OUT[6] = Fail;
            DataBuffer_OUT[7] = 0x00;
            DataBuffer_OUT[8] = 0x00;
            DataBuffer_OUT[9] = 0x00;
            DataBuffer_OUT[L3] = 0x00;
            DataBuffer_OUT[L4] = 0x00;
            #region Send Usb
            Result = USB_Transfer(device, DataBuffer_OUT, ref DataBuffer_IN);
            if (Result != Pass)
            {
                if (page == 0) ShowMsg(device, "SYS CMD Fail - Select LCU", false); else Msg.Text = "SYS CMD Fail - Select LCU"; return 1;
            }
            #endregion Send Usb

            DataBuffer_OUT[0] = 0x02;
            DataBuffer_OUT[1] = 0x00;
            DataBuffer_OUT[2] = 0x00;
            DataBuffer_OUT[3] = 0x00;
            DataBuffer_OUT[4] = 0x00;
            DataBuffer_OUT[5] = 0x00;
            DataBuffer_OUT[6] = Fail;
            DataBuffer_OUT[7] = 0x00;
            DataBuffer_OUT[8] = 0x00;
            DataBuffer_OUT[9] = 0x00;
            DataBuffer_OUT[L3] = 0x00;
            DataBuffer_OUT[L4] = 0x00;
            #region Send Usb
            Result = USB_Transfer(device, DataBuffer_OUT, ref DataBuffer_IN);
            if (Result != Pass)
            {
                if (page == 0) ShowMsg(device, "SYS CMD Fail - Select LCU", false); else Msg.Text = "SYS CMD Fail - Select LCU"; return 1;
            }
            #endregion Send Usb
            #endregion Select Slave Update Slave LCU

            #region Check Update LCU Result
            // One second passes before the 0x80 status query.
            System.Threading.Thread.Sleep(1000);
            DataBuffer_OUT[0] = 0x80;
            DataBuffer_OUT[1] = 0x00;
            DataBuffer_OUT[2] = 0x00;
            DataBuffer_OUT[3] = 0x00;
            DataBuffer_OUT[4] = 0x00;
            DataBuffer_OUT[5] = 0x00;
            DataBuffer_OUT[6] = Fail;
            DataBuffer_OUT[7] = 0x00;
            DataBuffer_OUT[8] = 0x00;
            DataBuffer_OUT[9] = 0x00;
            DataBuffer_OUT[L3] = 0x00;
            DataBuffer_OUT[L4] = 0x00;
            #region Send Usb
            Result = USB_Transfer(device, DataBuffer_OUT, ref DataBuffer_IN);
            if (Result != Pass)
            {
                if (page == 0) ShowMsg(device, "SYS CMD Fail - Get Update LCU_Result", false); else Msg.Text = "SYS CMD Fail - Get Update LCU_Result"; return 1;
            }
            #endregion Send Usb
            else
            {
                // Success needs byte 1 = 0xCC with Fail in bytes 2 and 3; otherwise each side is
                // judged by its own nibble of byte 1, low nibble 0xC for left and high nibble 0xC
                // for right. Example: byte 1 = 0x4C keeps pass_L and clears pass_R, giving code 3.
                // Both nibbles are checked whatever select was.
                if (DataBuffer_IN[1] != 0xCC || DataBuffer_IN[2] != Fail || DataBuffer_IN[3] != Fail)
                {
                    if ((DataBuffer_IN[1] & 0x0f) != (0x0C))
                    {
                        pass_L = false;
                    }
                    if ((DataBuffer_IN[1] & 0xf0) != (0xC0))
                    {
                        pass_R = false;
                    }
                }
            }
            #endregion Check Update LCU Result

            #region Reset Slave LCU
            // Command 0x03 is sent after the status check whatever its outcome, so a failed update
            // also gets this reset before its code is returned.
            System.Threading.Thread.Sleep(1);
            DataBuffer_OUT[0] = 0x03;
            DataBuffer_OUT[1] = 0x00;
            DataBuffer_OUT[2] = 0x00;
            DataBuffer_OUT[3] = 0x00;
            DataBuffer_OUT[4] = 0x00;
            DataBuffer_OUT[5] = 0x00;
            DataBuffer_OUT[6] = Fail;
            DataBuffer_OUT[7] = 0x00;
            DataBuffer_OUT[8] = 0x00;
            DataBuffer_OUT[9] = 0x00;
            DataBuffer_OUT[L3] = 0x00;
            DataBuffer_OUT[L4] = 0x00;
            #region Send Usb
            Result = USB_Transfer(device, DataBuffer_OUT, ref DataBuffer_IN);
            if (Result != Pass)
            {
                if (page == 0) ShowMsg(device, "SYS CMD Fail - Reset LCU", false); else Msg.Text = "SYS CMD Fail - Reset LCU"; return 1;
            }
            #endregion Send Usb
            #endregion Reset Slave LCU

            #region Reselct to Slave LCU
            else
            {
                // This else pairs with the reset check above, so result codes are computed only
                // after the 0x03 reset was accepted.
                if (!pass_L && !pass_R) Result_Load = 4;   //There is two Board updata fail
                else if (!pass_R) Result_Load = 3;          //Right board updata fail
                else if (!pass_L) Result_Load = 2;          //Left board updata fail
                else
                {
                    int LCU_Num;
                    // Only a left-only update (select 0x01) checks a single LCU; both-sides and
                    // right-only check eight, selected one-hot as 0x01, 0x02, up to 0x80.
                    if (select == 0x01) LCU_Num = 1;
                    else LCU_Num = 8;

                    for (int index = 0; index < LCU_Num; index++)
                    {
                        #region Select Target LCU
                        DataBuffer_OUT[0] = 0x07;
                        DataBuffer_OUT[1] = (byte)(1 << index);
                        DataBuffer_OUT[2] = 0x00;
                        DataBuffer_OUT[3] = 0x00;
                        DataBuffer_OUT[4] = 0x00;
                        DataBuffer_OUT[5] = 0x00;
                        DataBuffer_OUT[6] = Fail;
                        DataBuffer_OUT[7] = 0x00;
                        DataBuffer_OUT[8] = 0x00;
                        DataBuffer_OUT[9] = 0x00;
                        DataBuffer_OUT[L3] = 0x00;
                        DataBuffer_OUT[L4] = 0x00;
                        #region Send Usb
                        Result = USB_Transfer(device, DataBuffer_OUT, ref DataBuffer_IN);
                        if (Result != Pass)
                        {
                            // Failures inside the ID loop write Msg.Text directly, without the
                            // page test the earlier steps use.
                            Msg.Text = "SYS CMD Fail - Select LCU"; return 1;
                        }
                        #endregion Send Usb
                        #endregion Select Target LCU
                        #region Read LCU ID
                        // Command 0x07 with 0xFC in byte 6 and no argument bits returns the
                        // selected LCU's ID in reply bytes 1 to 4, as AppID_Button_Click also
                        // reads it.
                        DataBuffer_OUT[0] = 0x07;
                        DataBuffer_OUT[1] = 0x00;
                        DataBuffer_OUT[2] = 0x00;
                        DataBuffer_OUT[3] = 0x00;
                        DataBuffer_OUT[4] = 0x00;
                        DataBuffer_OUT[5] = 0x00;
                        DataBuffer_OUT[6] = 0xFC;
                        DataBuffer_OUT[7] = 0x00;
                        DataBuffer_OUT[8] = 0x00;
                        DataBuffer_OUT[9] = 0x00;
                        DataBuffer_OUT[L3] = 0x00;
                        DataBuffer_OUT[L4] = 0x00;
                        #region Send Usb
                        Result = USB_Transfer(device, DataBuffer_OUT, ref DataBuffer_IN);
                        if (Result != Pass)
                        {
                            Msg.Text = "SYS CMD Fail - Get LCU ID"; return 1;
                        }
                        #endregion Send Usb

                        // The ID is compared byte by byte against a fixed four-byte value, with
                        // byte 4 as the most significant, the same order the AppID label prints.
                        if (DataBuffer_IN[4] != 0x4C ||
                            DataBuffer_IN[3] != 0x30 ||
                            DataBuffer_IN[2] != 0xF4 ||
                            DataBuffer_IN[1] != 0x84)
                        {
                            // The first mismatch ends the update with 10 plus the LCU position; a
                            // mismatch on the third LCU (index 2) returns 12, and the caller's
                            // select byte is not sent again.
                            return index + 10;
                        }
                        #endregion Read LCU ID
                    }

                    #region Finish Check ID Reselect
                    // Once every ID matches, the caller's select byte is sent again with 0x07,
                    // replacing the one-hot selection left by the loop, before 0 is returned.
                    DataBuffer_OUT[0] = 0x07;
                    DataBuffer_OUT[1] = select;
                    DataBuffer_OUT[2] = 0x00;
                    DataBuffer_OUT[3] = 0x00;
                    DataBuffer_OUT[4] = 0x00;
                    DataBuffer_OUT[5] = 0x00;
                    DataBuffer_OUT[6] = Fail;
                    DataBuffer_OUT[7] = 0x00;
                    DataBuffer_OUT[8] = 0x00;
                    DataBuffer_OUT[9] = 0x00;
                    DataBuffer_OUT[L3] = 0x00;
                    DataBuffer_OUT[L4] = 0x00;
                    #region Send Usb
                    Result = USB_Transfer(device, DataBuffer_OUT, ref DataBuffer_IN);
                    if (Result != Pass)
                    {
                        Msg.Text = "SYS CMD Fail - Select LCU"; return 1;
                    }
                    #endregion Send Usb
                    Result_Load = 0;
                    #endregion Finish Check ID Reselect
                }
                return Result_Load;
            }
            #endregion Reselct to Slave LCU

        }

        /// <summary>
        /// Shows the left and right IDs in AppID_Vetsion_Label: 0x07 with 0x01 or 0x02 selects a
        /// side, then 0x07 with 0xFC in byte 6 returns its ID. The label is overwritten for the
        /// left side and appended for the right, so a failure on the right leaves only the left
        /// part shown.
        /// </summary>
        private void AppID_Button_Click(object sender, System.EventArgs e)
        {
            int device = 0;
            int Result;
            byte[] DataBuffer_IN = new byte[12];
            byte[] DataBuffer_OUT = new byte[12];

            device = Check_Bank_Select();
            if (device == 4) return;

            #region Select Left Board Version 
            DataBuffer_OUT[0] = 0x07;
            DataBuffer_OUT[1] = 0x01;
            DataBuffer_OUT[2] = 0x00;
            DataBuffer_OUT[3] = 0x00;
            DataBuffer_OUT[4] = 0x00;
            DataBuffer_OUT[5] = 0x00;
            DataBuffer_OUT[6] = Fail;
            DataBuffer_OUT[7] = 0x00;
            DataBuffer_OUT[8] = 0x00;
            DataBuffer_OUT[9] = 0x00;
            DataBuffer_OUT[L3] = 0x00;
            DataBuffer_OUT[L4] = 0x00;
            #region Send Usb
            Result = USB_Transfer(device, DataBuffer_OUT, ref DataBuffer_IN);
            if (Result != Pass)
            {
                if (page == 0) ShowMsg(device, "SYS CMD Fail - Select LCU", false); else Msg.Text = "SYS CMD Fail - Select LCU"; return;
            }
            #endregion Send Usb
            #endregion Select Left Board Version

            #region Get Left Board Version
            DataBuffer_OUT[0] = 0x07;
            DataBuffer_OUT[1] = 0x00;
            DataBuffer_OUT[2] = 0x00;
            DataBuffer_OUT[3] = 0x00;
            DataBuffer_OUT[4] = 0x00;
            DataBuffer_OUT[5] = 0x00;
            DataBuffer_OUT[6] = 0xFC;
            DataBuffer_OUT[7] = 0x00;
            DataBuffer_OUT[8] = 0x00;
            DataBuffer_OUT[9] = 0x00;
            DataBuffer_OUT[L3] = 0x00;
            DataBuffer_OUT[L4] = 0x00;
            #region Send Usb
            Result = USB_Transfer(device, DataBuffer_OUT, ref DataBuffer_IN);
            if (Result != Pass)
            {
                if (page == 0) ShowMsg(device, "SYS CMD Fail - Get LCU ID", false); else Msg.Text = "SYS CMD Fail - Get LCU ID"; return;
            }
            #endregion Send Usb
            // Reply bytes 4 down to 1 are printed most significant first; bytes 1 to 4 holding
            // 0x78, 0x56, 0x34, 0x12 give 12345678.
            AppID_Vetsion_Label.Text = "ID - #Left : " + DataBuffer_IN[4].ToString("X2") +
                                                          DataBuffer_IN[3].ToString("X2") +
                                                          DataBuffer_IN[2].ToString("X2") +
                                                          DataBuffer_IN[1].ToString("X2");
            #endregion Get Left Board Version

            #region Select Right Board Version
            DataBuffer_OUT[0] = 0x07;
            DataBuffer_OUT[1] = 0x02;
            DataBuffer_OUT[2] = 0x00;
            DataBuffer_OUT[3] = 0x00;
            DataBuffer_OUT[4] = 0x00;
            DataBuffer_OUT[5] = 0x00;
            DataBuffer_OUT[6] = Fail;
            DataBuffer_OUT[7] = 0x00;
            DataBuffer_OUT[8] = 0x00;
            DataBuffer_OUT[9] = 0x00;
            DataBuffer_OUT[L3] = 0x00;
            DataBuffer_OUT[L4] = 0x00;
            #region Send Usb
            Result = USB_Transfer(device, DataBuffer_OUT, ref DataBuffer_IN);
            if (Result != Pass)
            {
                if (page == 0) ShowMsg(device, "SYS CMD Fail - Select LCU", false); else Msg.Text = "SYS CMD Fail - Select LCU"; return;
            }
            #endregion Send Usb
            #endregion Select Right Board Version

            #region Get Right Board Version
            DataBuffer_OUT[0] = 0x07;
            DataBuffer_OUT[1] = 0x00;
            DataBuffer_OUT[2] = 0x00;
            DataBuffer_OUT[3] = 0x00;
            DataBuffer_OUT[4] = 0x00;
            DataBuffer_OUT[5] = 0x00;
            DataBuffer_OUT[6] = 0xFC;
            DataBuffer_OUT[7] = 0x00;
            DataBuffer_OUT[8] = 0x00;
            DataBuffer_OUT[9] = 0x00;
            DataBuffer_OUT[L3] = 0x00;
            DataBuffer_OUT[L4] = 0x00;
            #region Send Usb
            Result = USB_Transfer(device, DataBuffer_OUT, ref DataBuffer_IN);
            if (Result != Pass)
            {
                if (page == 0) ShowMsg(device, "SYS CMD Fail - Get LCU ID", false); else Msg.Text = "SYS CMD Fail - Get LCU ID"; return;
            }
            #endregion Send Usb

            AppID_Vetsion_Label.Text += " ; #Right : " + DataBuffer_IN[4].ToString("X2") +
                                                    DataBuffer_IN[3].ToString("X2") +
                                                    DataBuffer_IN[2].ToString("X2") +
                                                    DataBuffer_IN[1].ToString("X2");
            #endregion Get Right Board Version
        }

        /// <summary>
        /// Follows the same two-side sequence as AppID_Button_Click, but the query sends 0x08 in
        /// byte 0, and the reply is shown in the same label with the same format and prefix text.
        /// </summary>
        private void AppVersion_Button_Click(object sender, System.EventArgs e)
        {
            int device = 0;
            int Result;
            byte[] DataBuffer_IN = new byte[12];
            byte[] DataBuffer_OUT = new byte[12];

            device = Check_Bank_Select();
            if (device == 4) return;

            #region Select Left Board Version
            DataBuffer_OUT[0] = 0x07;
            DataBuffer_OUT[1] = 0x01;
            DataBuffer_OUT[2] = 0x00;
            DataBuffer_OUT[3] = 0x00;
            DataBuffer_OUT[4] = 0x00;
            DataBuffer_OUT[5] = 0x00;
            DataBuffer_OUT[6] = Fail;
            DataBuffer_OUT[7] = 0x00;
            DataBuffer_OUT[8] = 0x00;
            DataBuffer_OUT[9] = 0x00;
            DataBuffer_OUT[L3] = 0x00;
            DataBuffer_OUT[L4] = 0x00;
            #region Send Usb
            Result = USB_Transfer(device, DataBuffer_OUT, ref DataBuffer_IN);
            if (Result != Pass)
            {
                if (page == 0) ShowMsg(device, "SYS CMD Fail - Select LCU", false); else Msg.Text = "SYS CMD Fail - Select LCU"; return;
            }
            #endregion Send Usb
            #endregion Select Left Board Version

            #region Get Left Board Version
            // Byte 0 is 0x08 here where the ID query sends 0x07; the other bytes, including 0xFC
            // in byte 6, match.
            DataBuffer_OUT[0] = 0x08;
            DataBuffer_OUT[1] = 0x00;
            DataBuffer_OUT[2] = 0x00;
            DataBuffer_OUT[3] = 0x00;
            DataBuffer_OUT[4] = 0x00;
            DataBuffer_OUT[5] = 0x00;
            DataBuffer_OUT[6] = 0xFC;
            DataBuffer_OUT[7] = 0x00;
            DataBuffer_OUT[8] = 0x00;
            DataBuffer_OUT[9] = 0x00;
            DataBuffer_OUT[L3] = 0x00;
            DataBuffer_OUT[L4] = 0x00;
            #region Send Usb
            Result = USB_Transfer(device, DataBuffer_OUT, ref DataBuffer_IN);
            if (Result != Pass)
            {
                if (page == 0) ShowMsg(device, "SYS CMD Fail - Get LCU Version", false); else Msg.Text = "SYS CMD Fail - Get LCU Version"; return;
            }
            #endregion Send Usb
            AppID_Vetsion_Label.Text = "ID - #Left : " + DataBuffer_IN[4].ToString("X2") +
                                                          DataBuffer_IN[3].ToString("X2") +
                                                          DataBuffer_IN[2].ToString("X2") +
                                                          DataBuffer_IN[1].ToString("X2");
            #endregion Get Left Board Version

            #region Select Right Board Version
            DataBuffer_OUT[0] = 0x07;
            DataBuffer_OUT[1] = 0x02;
            DataBuffer_OUT[2] = 0x00;
            DataBuffer_OUT[3] = 0x00;
            DataBuffer_OUT[4] = 0x00;
            DataBuffer_OUT[5] = 0x00;
            DataBuffer_OUT[6] = Fail;
            DataBuffer_OUT[7] = 0x00;
            DataBuffer_OUT[8] = 0x00;
            DataBuffer_OUT[9] = 0x00;
            DataBuffer_OUT[L3] = 0x00;
            DataBuffer_OUT[L4] = 0x00;
            #region Send Usb
            Result = USB_Transfer(device, DataBuffer_OUT, ref DataBuffer_IN);
            if (Result != Pass)
            {
                if (page == 0) ShowMsg(device, "SYS CMD Fail - Select LCU", false); else Msg.Text = "SYS CMD Fail - Select LCU"; return;
            }
            #endregion Send Usb
            #endregion Select Right Board Version

            #region Get Right Board Version
            DataBuffer_OUT[0] = 0x08;
            DataBuffer_OUT[1] = 0x00;
            DataBuffer_OUT[2] = 0x00;
            DataBuffer_OUT[3] = 0x00;
            DataBuffer_OUT[4] = 0x00;
            DataBuffer_OUT[5] = 0x00;
            DataBuffer_OUT[6] = 0xFC;
            DataBuffer_OUT[7] = 0x00;
            DataBuffer_OUT[8] = 0x00;
            DataBuffer_OUT[9] = 0x00;
            DataBuffer_OUT[L3] = 0x00;
            DataBuffer_OUT[L4] = 0x00;
            #region Send Usb
            Result = USB_Transfer(device, DataBuffer_OUT, ref DataBuffer_IN);
            if (Result != Pass)
            {
                if (page == 0) ShowMsg(device, "SYS CMD Fail - Get LCU Version", false); else Msg.Text = "SYS CMD Fail - Get LCU Version"; return;
            }
            #endregion Send Usb

            AppID_Vetsion_Label.Text += " ; #Right : " + DataBuffer_IN[4].ToString("X2") +
                                                    DataBuffer_IN[3].ToString("X2") +
                                                    DataBuffer_IN[2].ToString("X2") +
                                                    DataBuffer_IN[1].ToString("X2");
            #endregion Get Right Board Version
        }

        #endregion LCU Download

        #region Sub_Function
        /// <summary>
        /// Sends command 0x05 with 0xEE when GroundEnable_RadioButton is checked or 0xDD when
        /// GroundDisable_RadioButton is checked, and sends nothing when neither is. Because
        /// CheckedChanged also fires when a button is unchecked, the handler reads the buttons'
        /// current state rather than the sender.
        /// </summary>
        private void Ground_RadioButton_CheckedChanged(object sender, EventArgs e)
        {
            byte ground_set = 0x00;
            int device = 0;
            int Result;
            byte[] DataBuffer_IN = new byte[12];
            byte[] DataBuffer_OUT = new byte[12];

            device = Check_Bank_Select();
            if (device == 4) return;

            // Starting from 0x00 makes the no-selection case skip the send below.
            ground_set = 0x00;
            if (GroundEnable_RadioButton.Checked) ground_set = 0xEE;
            else if (GroundDisable_RadioButton.Checked) ground_set = 0xDD;

            if (ground_set != 0x00)
            {
                #region Control Ground
                DataBuffer_OUT[0] = 0x05;
                DataBuffer_OUT[1] = ground_set;
                DataBuffer_OUT[2] = 0x00;
                DataBuffer_OUT[3] = 0x00;
                DataBuffer_OUT[4] = 0x00;
                DataBuffer_OUT[5] = 0x00;
                DataBuffer_OUT[6] = 0xFE;
                DataBuffer_OUT[7] = 0x00;
                DataBuffer_OUT[8] = 0x00;
                DataBuffer_OUT[9] = 0x00;
                DataBuffer_OUT[L3] = 0x00;
                DataBuffer_OUT[L4] = 0x00;
                #region Send Usb
                Result = USB_Transfer(device, DataBuffer_OUT, ref DataBuffer_IN);
                if (Result != Pass)
                {
                    if (page == 0) ShowMsg(device, "SYS CMD Fail - Set Ground", false); else Msg.Text = "SYS CMD Fail - Set Ground"; return;
                }
                #endregion Send Usb
                #endregion Control Ground


            }
        }
        #endregion Sub_Function
        /// <summary>
        /// Runs Test_DMA_W_SR for the selected device, passing the entry of type at that device
        /// number.
        /// </summary>
        private void Test_DMA_W_Click(object sender, EventArgs e)
        {
            int device = 0;
            byte[] Data_Write = new byte[12];
            byte[] Data_Read = new byte[12];
            device = Check_Bank_Select();
            if (device == 4) return;
            Test_DMA_W_SR(device, type[device]);


        }

    }
}
