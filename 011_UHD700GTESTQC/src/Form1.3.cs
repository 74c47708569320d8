/*
 * Drives the per-bank QC test screen: it polls device buffer and ready states over USB, resets the
 * system, runs an LED check driven by the yes key, and starts one background thread per bank, up
 * to four, for QC, LED and site-number work. Each device command is a 12-byte array filled field
 * by field. It is sent either through USB_Transfer or straight to a bank's out endpoint, with the
 * reply read from its in endpoint. Worker threads report back through ShowMsg and the ADC label
 * helpers, which re-enter themselves on the UI thread with Invoke. The Wait methods share the
 * _bWaitReadyEnabled flag, and one particular reply clears it so later waits return at once.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace UHD_700G_TEST_QC
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Polls the bulk-write buffer state up to 100 times, 10 ms apart (about one second in
        /// all), through the overload that fills Status by ref. A status of 82 ends the poll with
        /// true and 66 keeps polling. Any other value, or a failed query, stops at once with a
        /// message. If 66 is still the status after the last try, the buffer is reported as failed.
        /// </summary>
        private bool CheckBufferOfBulkWrite(int device)
        {
            bool OK = true;
            Byte Status = 0;

            for (int i = 0; i < 100; ++i)
            {
                Thread.Sleep(10);
                Status = 0;
                OK = CheckBufferOfBulkWrite(device, ref Status);
                if (!OK)
                {
                    ShowMsg(device, "Check buffer of BulkWrite Fail !", false);

                    break;
                }

                // 82 ends the poll as ready; 66 falls through to the next try after another 10 ms.
                if (Status == 82)
                {
                    break;
                }
                // Any value other than 82 or 66 stops polling at once, including the 0 left in
                // Status by a query that sets nothing.
                if (Status != 66)
                {
                    ShowMsg(device, "Fail status when checking buffer for BulkWrite !", false);
                    break;
                }
            }

            // These checks sort out the three ways the loop can end: a failed query, a timeout
            // with 66 still set, or an unexpected status. The unexpected status was already
            // reported inside the loop, so it reaches the final false with no second message.
            if (!OK)
                return false;
            if (Status == 66)
            {
                ShowMsg(device, "The buffer for BulkWrite Fail !", false);
                return false;
            }

            if (Status != 82)
                return false;
            return true;
        }

        /// <summary>
        /// Same poll as the bulk-write check but for the bulk-read buffer: up to 100 tries 10 ms
        /// apart, where 82 means ready, 66 means wait and anything else fails.
        /// </summary>
        private bool CheckBufferOfBulkRead(int device)
        {
            bool OK = true;
            Byte Status = 0;

            for (int i = 0; i < 100; ++i)
            {
                Thread.Sleep(10);
                Status = 0;
                OK = CheckBufferOfBulkRead(device, ref Status);
                if (!OK)
                {
                    ShowMsg(device, "Check buffer of BulkRead Fail !", false);

                    break;
                }

                if (Status == 82)
                {
                    break;
                }
                if (Status != 66)
                {
                    ShowMsg(device, "Fail status when checking buffer for BulkRead !", false);
         
                    break;
                }

            }

            if (!OK)
                return false;
            if (Status == 66)
            {
                ShowMsg(device, "The buffer for BulkRead Fail !", false);
       
                return false;
            }

            if (Status != 82)
                return false;
            return true;
        }

        /// <summary>
        /// Long-wait form of the bulk-read poll, making one query per second for Second tries, so
        /// Second = 5 waits about five seconds before reporting a buffer timeout. With Second of
        /// zero or less the loop never runs and Status stays 0, so the method returns false without
        /// showing any message.
        /// </summary>
        private bool CheckBufferOfBulkRead(int device, int Second)
        {
            bool OK = true;
            Byte Status = 0;

            for (int i = 0; i < Second; ++i)
            {
                Thread.Sleep(1000);
                Status = 0;
                OK = CheckBufferOfBulkRead(device, ref Status);
                if (!OK)
                {
                    ShowMsg(device, "Check buffer of BulkRead Fail !", false);

                    break;
                }

                if (Status == 82)
                {
                    break;
                }
                if (Status != 66)
                {
                    ShowMsg(device, "Fail status when checking buffer for BulkRead !", false);

                    break;
                }

            }

            if (!OK)
                return false;
            if (Status == 66)
            {
                ShowMsg(device, "The buffer for BulkRead Fail !", false);

                return false;
            }

            if (Status != 82)
                return false;
            return true;
        }

        /// <summary>
        /// Returns the USBFoundNo entry of the first checked site radio button among the eight, or
        /// 0 when none is checked. Callers use the result as the bank index.
        /// </summary>
        int Check_Bank_Select()
        {
            int Bank = 0;
            for (int site = 0; site < 8; site++)
            {
                if (SiteNo_radioButton[site].Checked == true)
                {
                    Bank = USBFoundNo[site];
                    break;
                }
            }
            return Bank;
        }

        /// <summary>
        /// Appends a line to the list box of the given device. With overwrite_last the previous
        /// line is replaced instead, which the LED test uses to swap one prompt for the next.
        /// Selecting the new last item keeps it in view.
        /// </summary>
        private void ShowMsg(int device, string msg, bool overwrite_last)
        {
            if (this.InvokeRequired)
            {
                // Invoke blocks the worker until the UI thread has run the call, so lines from one
                // thread appear in the order they were sent.
                this.Invoke(new Action<int, string, bool>(ShowMsg), new object[] { device, msg, overwrite_last });
            }
            else
            {
                if (overwrite_last && display[device].Items.Count != 0)
                    display[device].Items.RemoveAt(display[device].Items.Count - 1);
                display[device].Items.Add(msg);
                display[device].SelectedIndex = display[device].Items.Count - 1;
            }
        }

        /// <summary>
        /// Scans every line of the device's list box after a run. Any line containing "Fail" turns
        /// the whole box red, and the last such index is remembered. The value 50 serves as the
        /// no-failure marker: if it is unchanged the All Pass banner is added; otherwise the last
        /// failing line is left selected.
        /// </summary>
        private void Cheack_item(int device)
        {
            string item = "";
            int failIndex = 50;
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<int>(Cheack_item), new object[] { device });
            }
            else
            {
                for (int i = 0; i < display[device].Items.Count; i++)
                {
                    // Each line is read by selecting it and taking SelectedItem, so the selection
                    // walks through the whole list during the scan.
                    display[device].SelectedIndex = i;
                    item = display[device].SelectedItem.ToString();
                    if (item.Contains("Fail"))
                    {
                        display[device].ForeColor = Color.Red;
                        failIndex = i;
                    }
                }
                if (failIndex != 50)
                    display[device].SelectedIndex = failIndex;
                else
                    ShowMsg(device, "==========All Pass==========", false);
            }
        }

        /// <summary>
        /// Puts an ADC reading into the ADC_Voltage label for the given channel, marshalling to the
        /// UI thread when called from a worker.
        /// </summary>
        private void ShowADCValue(string msg, int channel)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<string, int>(ShowADCValue), new object[] { msg, channel });
            }
            else
            {
                ADC_Voltage[channel].Text = msg;
            }
        }

        /// <summary>
        /// Same as ShowADCValue but writes into the ADC_GND_Voltage label array.
        /// </summary>
        private void ShowADCValue_LCU(string msg, int channel)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<string, int>(ShowADCValue_LCU), new object[] { msg, channel });
            }
            else
            {
                ADC_GND_Voltage[channel].Text = msg;
            }
        }

        /// <summary>
        /// Asks the device to wait for RAM ready and reports the result in RamStatus: 82 when reply
        /// byte 3 is 0x01, otherwise 66. It returns 0 on a completed exchange, 1 if sending the
        /// command fails and 2 if reading the reply fails. While _bWaitReadyEnabled is false it
        /// returns 0 at once and RamStatus stays 66.
        /// </summary>
        public int WaitRamReady(int device, out byte RamStatus, uint timeout)
        {
            int len;
            bool OK;
            Byte Status = 0;
            Byte[] Return_Msg = new Byte[12];
            Byte[] Cmd = new Byte[12];
            RamStatus = 66;
            if (!_bWaitReadyEnabled)
                return 0;

            // The wait sent to the device is one second shorter than the host timeout, with a 500
            // ms floor. For timeout = 5 it is 4000 ms, and for timeout = 1 it is 500 ms, so it
            // always stays below the in-endpoint timeout of timeout × 1000 set below.
            uint waitMs = timeout * 1000;
            if (waitMs > 1500)
                waitMs -= 1000;
            else
                waitMs = 500;

            //Wait RAM ready
            //FX3 CMD : 0x83 0x00 0x00 0x01 0x00 0x00 0xFB 0x00 WaitL WaitH 0x00 0x00
            Cmd[0] = 0x83;
            Cmd[1] = 0x00;
            Cmd[2] = 0x00;
            Cmd[3] = 0x01;
            Cmd[4] = 0x00;
            Cmd[6] = 0xFB;
            // Only the low 16 bits of the wait are sent, low byte first. 4000 ms becomes Cmd[8] =
            // 0xA0 and Cmd[9] = 0x0F, and any wait above 65535 ms loses its upper bits.
            Cmd[8] = (Byte)(waitMs & 0xFF);
            Cmd[9] = (Byte)((waitMs >> 8) & 0xFF);
            Cmd[L3] = 0x00;
            Cmd[L4] = 0x00;
            Cmd[5] = 0x00;
            Cmd[7] = 0x00;

            // timeout is in seconds, so 5 sets a 5000 ms endpoint timeout for this one reply. The
            // old value must be put back on every exit, and each return path below does so.
            uint oldTimeOut = Bank[device].inEndpoint_F.TimeOut;
            Bank[device].inEndpoint_F.TimeOut = timeout * 1000;

            len = CMD_OUT_SIZE;
            OK = Bank[device].outEndpoint_F.XferData(ref Cmd, ref len);
            if (!OK)
            {
                Bank[device].inEndpoint_F.TimeOut = oldTimeOut;
                return 1;
            }

            len = CMD_IN_SIZE;
            OK = Bank[device].inEndpoint_F.XferData(ref Return_Msg, ref len);
            if (!OK)
            {
                Bank[device].inEndpoint_F.TimeOut = oldTimeOut;
                return 2;
            }

            Status = Return_Msg[3];
            // A reply carrying 0x22, 0x33, 0x44 in bytes 1 to 3 turns off _bWaitReadyEnabled.
            // After that, every Wait method returns 0 with its status left at 66 and does not talk
            // to the device.
            if (Return_Msg[1] == 0x22 && Return_Msg[2] == 0x33 && Return_Msg[3] == 0x44)
            {
                _bWaitReadyEnabled = false;
            }
            Bank[device].inEndpoint_F.TimeOut = oldTimeOut;
            if (Status == 0x01)
                RamStatus = 82;
            return 0;
        }

        /// <summary>
        /// Same exchange as WaitRamReady but for the LCU: the command sets byte 1 instead of byte
        /// 3, and the ready flag is read from reply byte 1. A timeout of 0 is first raised to 1
        /// second, giving a 500 ms device wait and a 1000 ms host timeout.
        /// </summary>
        public int WaitLcuReady(int device, out byte LcuStatus, uint timeout)
        {
            int len;
            bool OK;
            Byte Status = 0;
            Byte[] Return_Msg = new Byte[12];
            Byte[] Cmd = new Byte[12];
            LcuStatus = 66;
            if (!_bWaitReadyEnabled)
                return 0;

            if (timeout == 0)
                timeout = 1;
            uint waitMs = timeout * 1000;
            if (waitMs > 1500)
                waitMs -= 1000;
            else
                waitMs = 500;

            //Wait LCU ready
            //FX3 CMD : 0x83 0x01 0x00 0x00 0x00 0x00 0xFB 0x00 WaitL WaitH 0x00 0x00
            Cmd[0] = 0x83;
            Cmd[1] = 0x01;
            Cmd[2] = 0x00;
            Cmd[3] = 0x00;
            Cmd[4] = 0x00;
            Cmd[6] = 0xFB;
            Cmd[8] = (Byte)(waitMs & 0xFF);
            Cmd[9] = (Byte)((waitMs >> 8) & 0xFF);
            Cmd[L3] = 0x00;
            Cmd[L4] = 0x00;
            Cmd[5] = 0x00;
            Cmd[7] = 0x00;

            uint oldTimeOut = Bank[device].inEndpoint_F.TimeOut;
            Bank[device].inEndpoint_F.TimeOut = timeout * 1000;

            len = CMD_OUT_SIZE;
            OK = Bank[device].outEndpoint_F.XferData(ref Cmd, ref len);
            if (!OK)
            {
                Bank[device].inEndpoint_F.TimeOut = oldTimeOut;
                return 1;
            }

            len = CMD_IN_SIZE;
            OK = Bank[device].inEndpoint_F.XferData(ref Return_Msg, ref len);
            if (!OK)
            {
                Bank[device].inEndpoint_F.TimeOut = oldTimeOut;
                return 2;
            }

            // Reply byte 1 carries the LCU state. For the 0x22 0x33 0x44 reply it is 0x22, so
            // LcuStatus stays 66 for that reply as well.
            Status = Return_Msg[1];
            if (Return_Msg[1] == 0x22 && Return_Msg[2] == 0x33 && Return_Msg[3] == 0x44)
            {
                _bWaitReadyEnabled = false;
            }
            Bank[device].inEndpoint_F.TimeOut = oldTimeOut;
            if (Status == 0x01)
                LcuStatus = 82;
            return 0;
        }

        /// <summary>
        /// Combined wait: the command sets both byte 1 and byte 2, and the reply reports the LCU in
        /// byte 1 and the buffer in byte 2. Each is mapped on its own to 82 when it is 0x01 and 66
        /// otherwise, so both can be 82 at once. Both stay 66 when waiting is disabled or either
        /// transfer fails. Return codes match WaitRamReady.
        /// </summary>
        public int WaitLcuOrBufferReady(int device, out byte LcuStatus, out byte BufferStatus, uint timeout)
        {
            int len;
            bool OK;
            Byte Lcu = 0;
            Byte Buffer = 0;
            Byte[] Return_Msg = new Byte[12];
            Byte[] Cmd = new Byte[12];
            LcuStatus = 66;
            BufferStatus = 66;
            if (!_bWaitReadyEnabled)
                return 0;

            if (timeout == 0)
                timeout = 1;
            uint waitMs = timeout * 1000;
            if (waitMs > 1500)
                waitMs -= 1000;
            else
                waitMs = 500;

            //Wait LCU or buffer ready
            //FX3 CMD : 0x83 0x01 0x01 0x00 0x00 0x00 0xFB 0x00 WaitL WaitH 0x00 0x00
            Cmd[0] = 0x83;
            Cmd[1] = 0x01;
            Cmd[2] = 0x01;
            Cmd[3] = 0x00;
            Cmd[4] = 0x00;
            Cmd[6] = 0xFB;
            Cmd[8] = (Byte)(waitMs & 0xFF);
            Cmd[9] = (Byte)((waitMs >> 8) & 0xFF);
            Cmd[L3] = 0x00;
            Cmd[L4] = 0x00;
            Cmd[5] = 0x00;
            Cmd[7] = 0x00;

            uint oldTimeOut = Bank[device].inEndpoint_F.TimeOut;
            Bank[device].inEndpoint_F.TimeOut = timeout * 1000;

            len = CMD_OUT_SIZE;
            OK = Bank[device].outEndpoint_F.XferData(ref Cmd, ref len);
            if (!OK)
            {
                Bank[device].inEndpoint_F.TimeOut = oldTimeOut;
                return 1;
            }

            len = CMD_IN_SIZE;
            OK = Bank[device].inEndpoint_F.XferData(ref Return_Msg, ref len);
            if (!OK)
            {
                Bank[device].inEndpoint_F.TimeOut = oldTimeOut;
                return 2;
            }

            Lcu = Return_Msg[1];
            Buffer = Return_Msg[2];
            if (Return_Msg[1] == 0x22 && Return_Msg[2] == 0x33 && Return_Msg[3] == 0x44)
            {
                _bWaitReadyEnabled = false;
            }
            Bank[device].inEndpoint_F.TimeOut = oldTimeOut;
            if (Lcu == 0x01)
                LcuStatus = 82;
            if (Buffer == 0x01)
                BufferStatus = 82;
            return 0;
        }

        /// <summary>
        /// Starts the system reset on a background thread for the bank chosen by the site radio
        /// buttons. A bank value of 4 leaves without doing anything.
        /// </summary>
        private void RST_SYS_Click(object sender, EventArgs e)
        {
            int Bank = 0;
            Bank = Check_Bank_Select();
            if (Bank == 4)
                return;
            Thread thr = new Thread(new ParameterizedThreadStart(RST_SYS_SR));
            thr.IsBackground = true;
            thr.Start(Bank);
        }

        /// <summary>
        /// Sends the reset command (opcode 0x01) once through USB_Transfer and reports only a
        /// failure. A non-zero state goes to the bank's list box on page 0 and to the Msg label on
        /// any other page.
        /// </summary>
        private void RST_SYS_SR(object device)
        {
            Byte[] Cmd = new Byte[12];
            Byte[] Return_Msg = new Byte[12];
            int state = 0;
            int Bank = (int)device;
          
                //RST MB FPGA
                Cmd[0] = 0x01;
                Cmd[1] = 0x00;
                Cmd[2] = 0x00;
                Cmd[3] = 0x00;
                Cmd[4] = 0x00;
                Cmd[6] = 0xFB;
                Cmd[8] = 0x00;
                Cmd[9] = 0x00;
                Cmd[L3] = 0x00;
                Cmd[L4] = 0x00;
                Cmd[5] = 0x00;
                Cmd[7] = 0x00;
                state = USB_Transfer(Bank, Cmd, ref Return_Msg);
                if(state != 0)
                {
                    if (page == 0)
                        ShowMsg(Bank, "FX3 CMD Fail - RST SYS FPGA", false);
                    else
                        Msg.Text = "FX3 CMD Fail - RST SYS FPGA";
                }
        }

        /// <summary>
        /// Empties only the first four list boxes, which matches the four-bank cap the thread
        /// launchers use.
        /// </summary>
        private void Clear_display()
        {
            for (int site = 0; site < 4; site++)
            {
                display[site].Items.Clear();
            }
        }
        /// <summary>
        /// Sets the En_object flag and the action buttons' Enabled state together so they always
        /// agree.
        /// </summary>
        private void EN_btn(bool en)
        {
            En_object = en;
            QC_btn.Enabled = en;
            SPI_Browse_btn.Enabled = en;
            Updata_SYS_btn.Enabled = en;
            Updata_FX3_btn.Enabled = en;
            QC_LED_btn.Enabled = en;
            Update_btn.Enabled = en;
            Buzzer_test_btn.Enabled = en;
           
		}
        /// <summary>
        /// While the site-number toggle is on, Timer_SitNO runs in place of Timer, the action
        /// buttons are locked, and the lists are cleared and set back to black text. Turning the
        /// toggle off swaps the timers back and unlocks the buttons.
        /// </summary>
        private void SiteNO_btn_CheckedChanged(object sender, EventArgs e)
        {
            if (SiteNO_btn.Checked == true)
            {
                SiteNO_btn.BackColor = Color.LightGreen;
                Timer_SitNO.Enabled = true;
                Timer.Enabled = false;
                EN_btn(false);
                Clear_display();
                for (int i = 0; i < 4;i++ )
                {
                    display[i].ForeColor = Color.Black;
                }
            }
            else
            {
                SiteNO_btn.BackColor = SystemColors.Control;
                Timer_SitNO.Enabled = false;
                Timer.Enabled = true;
                EN_btn(true);
            }
        }

        /// <summary>
        /// On every tick the lists are cleared and a new background thread per bank, up to four,
        /// reads that bank's site number. Nothing here waits for the threads started by the
        /// previous tick.
        /// </summary>
        private void Timer_SitNO_Tick(object sender, EventArgs e)
        {
            // Bank.Count is capped at four to match the four list boxes that Clear_display
            // handles.
            int count = Bank.Count;

            Clear_display();

            if (count > 4)
                count = 4;
            for (int bank = 0; bank < count; bank++)
            {
                
                System.Threading.Thread thr = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(Get_SitNO));
                thr.Name = "QC Test Thread Bank " + bank.ToString();
                thr.IsBackground = true;
                thr.Start(bank);
            }
        }

        /// <summary>
        /// Thread entry point: unboxes the bank index passed to Start and reads that bank's site
        /// number.
        /// </summary>
        private void Get_SitNO(object device)
        {
            int bank = (int)device;
            Read_SitNo_SR(bank);
        }

        /// <summary>
        /// Runs the interactive LED test on each bank, up to four, on its own background thread, so
        /// each bank steps through its colour prompts independently.
        /// </summary>
        private void QC_LED_btn_Click(object sender, EventArgs e)
        {
          
            int count = Bank.Count;
            Clear_display();

            if (count > 4)
                count = 4;
            for (int bank = 0; bank < count; bank++)
            {
                System.Threading.Thread thr = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(QC_SYS_LED_test));
                thr.Name = "QC Test Thread Bank " + bank.ToString();
                thr.IsBackground = true;
                thr.Start(bank);
            }
        }

        /// <summary>
        /// Sets the system LED from the colour of QC_LED_btn, placing the code in byte 1 of opcode
        /// 0x18. LightGreen sends 0x05, Blue 0x03, Red 0x06, and any other colour 0x0F.
        /// </summary>
        private void QC_SYS_LED_Set(object device)
        {
            Byte[] Cmd = new Byte[12];
            Byte[] Return_Msg = new Byte[12];
            int state = 0;
            int Bank = (int)device;
           // background
            Byte LED = 0;
            if (QC_LED_btn.BackColor == System.Drawing.Color.LightGreen)
                LED = 0x05;
            else if (QC_LED_btn.BackColor == System.Drawing.Color.Blue)
                LED = 0x03;
            else if (QC_LED_btn.BackColor == System.Drawing.Color.Red)
                LED = 0x06;
            else
                LED = 0x0F;
            //Set the LED
            //FX3 CMD : 0x18 LED 0x00 0x00 0x00 0x00 0xFE 0x00 0x00 0x00 0x00 0x00
            Cmd[0] = 0x18;
            Cmd[1] = LED;
            Cmd[2] = 0x00;
            Cmd[3] = 0x00;
            Cmd[4] = 0x00;
            Cmd[6] = 0xFE;
            Cmd[8] = 0x00;
            Cmd[9] = 0x00;
            Cmd[L3] = 0x00;
            Cmd[L4] = 0x00;
            Cmd[5] = 0x00;
            Cmd[7] = 0x00;
            state = USB_Transfer(Bank, Cmd, ref Return_Msg);
            if (state != 0)
            {
                if (page == 0)
                ShowMsg(Bank, "SYS CMD Fail - Set SYS LED", false);
                else
                    Msg.Text = "SYS CMD Fail - Set SYS LED";
            }
        }

        /// <summary>
        /// Interactive LED check driven by the yes key. It shows green (0x05) and clears the key
        /// status, then loops. In steps 0 and 1 it polls the key with opcode 0x86, and each press
        /// moves the LED to yellow (0x03) and then red (0x06), advances step and clears the key
        /// again. In step 2 it polls with opcode 0x82; on the third press it sends 15 to turn the
        /// LED off and ends the test.
        /// </summary>
        private void QC_SYS_LED_test(object device)
        {
            Byte[] Cmd = new Byte[12];
            Byte[] Return_Msg = new Byte[12];
            int state = 0;
            int Bank = (int)device;
            Byte LED = 0;
            int step = 0;
            //Ask sys for to show Green LED
            ShowMsg(Bank, "SYS LED Show Green , Please Press YesKey", false);
            LED = 0x05;
            //Turn the LED to Green
            //FX3 CMD : 0x18 LED 0x00 0x00 0x00 0x00 0xFE 0x00 0x00 0x00 0x00 0x00
            Cmd[0] = 0x18;
            Cmd[1] = LED;
            Cmd[2] = 0x00;
            Cmd[3] = 0x00;
            Cmd[4] = 0x00;
            Cmd[6] = 0xFE;
            Cmd[8] = 0x00;
            Cmd[9] = 0x00;
            Cmd[L3] = 0x00;
            Cmd[L4] = 0x00;
            Cmd[5] = 0x00;
            Cmd[7] = 0x00;
            state = USB_Transfer(Bank, Cmd, ref Return_Msg);
            // If this first LED command fails, the test ends here, before the key status is ever
            // cleared.
            if (state != 0)
            {
                if (page == 0)
                ShowMsg(Bank, "SYS CMD Fail - Set SYS LED", false);
                else
                    Msg.Text = "SYS CMD Fail - Set SYS LED";
            }
            else
            {
                //Clear yeskey status
                //FX3 CMD : 0x08 0x00 0x00 0x00 0x00 0x00 0xFF 0x00 0x00 0x00 0x00 0x00
                Cmd[0] = 0x08;
                Cmd[1] = 0x00;
                Cmd[2] = 0x00;
                Cmd[3] = 0x00;
                Cmd[4] = 0x00;
                Cmd[6] = 0xFF;
                Cmd[8] = 0x00;
                Cmd[9] = 0x00;
                Cmd[L3] = 0x00;
                Cmd[L4] = 0x00;
                Cmd[5] = 0x00;
                Cmd[7] = 0x00;
                state = USB_Transfer(Bank, Cmd, ref Return_Msg);
                if (state != 0)
                {
                    if (page == 0)
                    ShowMsg(Bank, "SYS CMD Fail - Clear Yeskey Status", false);
                    else
                        Msg.Text = "SYS CMD Fail - Clear Yeskey Status";
                }
                else
                {
                    // The loop leaves only after the final press in step 2, or after a failed
                    // transfer in steps 0 and 1. The only pause between polls is the 150 ms after
                    // each press.
                    while (true)
                    {
                        if (step == 2)
                        {
                            //Get yeskey status
                            //FX3 CMD : 0x82 0x00 0x00 0x00 0x00 0x00 0xFB 0x00 0x00 0x00 0x00 0x00
                            Cmd[0] = 0x82;
                            Cmd[1] = 0x00;
                            Cmd[2] = 0x00;
                            Cmd[3] = 0x00;
                            Cmd[4] = 0x00;
                            Cmd[6] = 0xFB;
                            Cmd[8] = 0x00;
                            Cmd[9] = 0x00;
                            Cmd[L3] = 0x00;
                            Cmd[L4] = 0x00;
                            Cmd[5] = 0x00;
                            Cmd[7] = 0x00;
                            state = USB_Transfer(Bank, Cmd, ref Return_Msg);
                            if (state != 0)
                            {
                                if (page == 0)
                                ShowMsg(Bank, "FX3 CMD Fail - Get YesKey Status", false);
                                else
                                    Msg.Text = "FX3 CMD Fail - Get YesKey Status";
                            }
                            // Reply byte 1 equal to 0x01 counts as the final press; any other
                            // value keeps the loop polling.
                            if ((Return_Msg[1] == 0x01))
                            {
                            
                                LED = 15;
                                Cmd[0] = 0x18;
                                Cmd[1] = LED;
                                Cmd[2] = 0x00;
                                Cmd[3] = 0x00;
                                Cmd[4] = 0x00;
                                Cmd[6] = 0xFE;
                                Cmd[8] = 0x00;
                                Cmd[9] = 0x00;
                                Cmd[L3] = 0x00;
                                Cmd[L4] = 0x00;
                                Cmd[5] = 0x00;
                                Cmd[7] = 0x00;
                                state = USB_Transfer(Bank, Cmd, ref Return_Msg);
                                if (state != 0)
                                {
                                    if (page == 0)
                                    ShowMsg(Bank, "SYS CMD Fail - Set SYS LED", false);
                                    else
                                        Msg.Text = "SYS CMD Fail - Set SYS LED";
                                    break;
                                }
                                // Passing true replaces the red prompt with the finish line.
                                ShowMsg(Bank, "SYS LED Off , Test finish", true);
                                break;
                            }
                        }
                        else
                        {
                            //Check yeskey status
                            //FX3 CMD : 0x86 0x00 0x00 0x00 0x00 0x00 0xFF 0x00 0x00 0x00 0x00 0x00
                            Cmd[0] = 0x86;
                            Cmd[1] = 0x00;
                            Cmd[2] = 0x00;
                            Cmd[3] = 0x00;
                            Cmd[4] = 0x00;
                            Cmd[6] = 0xFF;
                            Cmd[8] = 0x00;
                            Cmd[9] = 0x00;
                            Cmd[L3] = 0x00;
                            Cmd[L4] = 0x00;
                            Cmd[5] = 0x00;
                            Cmd[7] = 0x00;
                            state = USB_Transfer(Bank, Cmd, ref Return_Msg);
                            if (state != 0)
                            {
                                if (page == 0)
                                ShowMsg(Bank, "SYS CMD Fail - Get SYS YesKey Status", false);
                                else
                                    Msg.Text = "SYS CMD Fail - Get SYS YesKey Status";
                                break;
                            }
                            else
                            {
                                // Byte 1 of the 0x86 reply is 0x01 when the key has been pressed.
                                if ((Return_Msg[1] == 0x01))
                                {
                                    // step chooses the next colour: 0 means green was confirmed
                                    // and yellow follows, 1 means yellow was confirmed and red
                                    // follows.
                                    if (step == 0)
                                    {
                                        LED = 0x03;
                                        ShowMsg(Bank, "SYS LED Show Yellow , Please Press YesKey", true);
                                        
                                    }
                                    else if (step == 1)
                                    {
                                        LED = 0x06;
                                        ShowMsg(Bank, "SYS LED Show Red , Please Press YesKey", true);
                                    }
                                    //Ask sys to change LED color
                                    Cmd[0] = 0x18;
                                    Cmd[1] = LED;
                                    Cmd[2] = 0x00;
                                    Cmd[3] = 0x00;
                                    Cmd[4] = 0x00;
                                    Cmd[6] = 0xFE;
                                    Cmd[8] = 0x00;
                                    Cmd[9] = 0x00;
                                    Cmd[L3] = 0x00;
                                    Cmd[L4] = 0x00;
                                    Cmd[5] = 0x00;
                                    Cmd[7] = 0x00;
                                    state = USB_Transfer(Bank, Cmd, ref Return_Msg);
                                    if (state != 0)
                                    {
                                        if (page == 0)
                                        ShowMsg(Bank, "SYS CMD Fail - Set SYS LED", false);
                                        else
                                            Msg.Text = "SYS CMD Fail - Set SYS LED";
                                        break;
                                    }
                                    // After the second press step reaches 2, and from then on the
                                    // loop polls with opcode 0x82. The 150 ms pause comes before
                                    // the key status is cleared again.
                                    step = step + 1;
                                    Thread.Sleep(150);
                                    //Clear yeskey status
                                    //FX3 CMD : 0x08 0x00 0x00 0x00 0x00 0x00 0xFF 0x00 0x00 0x00 0x00 0x00
                                    Cmd[0] = 0x08;
                                    Cmd[1] = 0x00;
                                    Cmd[2] = 0x00;
                                    Cmd[3] = 0x00;
                                    Cmd[4] = 0x00;
                                    Cmd[6] = 0xFF;
                                    Cmd[8] = 0x00;
                                    Cmd[9] = 0x00;
                                    Cmd[L3] = 0x00;
                                    Cmd[L4] = 0x00;
                                    Cmd[5] = 0x00;
                                    Cmd[7] = 0x00;
                                    state = USB_Transfer(Bank, Cmd, ref Return_Msg);
                                    if (state != 0)
                                    {
                                        if (page == 0)
                                        ShowMsg(Bank, "SYS CMD Fail - Clear Yeskey Status", false);
                                        else
                                         Msg.Text = "SYS CMD Fail - Clear Yeskey Status";
                                        break;
                                    }
                                }
                            }

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts a full QC run. It clears the four lists, sets them back to black, locks the
        /// buttons, resets each bank's elapsed-time label and starts one QC_SR thread per bank, up
        /// to four.
        /// </summary>
        private void QC_btn_Click(object sender, EventArgs e)
        {
            int count = Bank.Count;
           
  
            Clear_display();
            for (int i = 0; i < 4;i++ )
            {
                display[i].ForeColor = Color.Black;
            }
            EN_btn(false);
            if (count > 4)
                count = 4;
            // _threadList is emptied first so it holds only the threads of the run being started.
            _threadList.Clear();
            for (int bank = 0; bank < count; bank++)
            {
                lblTimer[bank].Text = "00:00:00";
                System.Threading.Thread thr = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(QC_SR));
                thr.Name = "QC Test Thread Bank " + bank.ToString();
                thr.IsBackground = true;
                thr.Start(bank);
                _threadList.Add(thr);
            }
        }
    }
}
