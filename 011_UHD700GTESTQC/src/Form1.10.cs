/*
 * Runs one memory verify pass through USB_Transfer, using fixed 12-byte command packets and 64 KiB
 * bulk writes. Verify_SR preloads 8 MiB of counter data and programs the expected byte count into
 * three 16-bit register slots. It then starts the run and sends 4 MiB more each time the device
 * reports its buffer ready, until Repeat chunks have gone. Afterwards it polls for completion,
 * reads back two status bits and two 48-bit counts, and compares them with the programmed count to
 * choose a result code. Messages, the progress Value and stopwatch[4] or stopwatch[device] are
 * chosen by the form's page field, so the command order below has to be kept.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;
using System.Threading;      

namespace UHD_700G_TEST_QC
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Returns 0 when the selected side or sides pass. It returns 1 on any failed USB_Transfer,
        /// 2, 3 or 4 for a count or status-bit mismatch, 5 for an unexpected status byte and 6 when
        /// completion is not seen after six polls. Every early return leaves the run mid-sequence,
        /// and the stopwatch is only stopped on the paths that reach the readback.
        /// </summary>
        private int Verify_SR(int device, byte select, ulong Size)
        {
            int err = 0;
            byte Tmp1, Tmp2;
            byte[] Read = new byte[12];
            byte[] Write = new byte[12];
            uint Data_Cnt = 0, Addr_Cnt = 0;
            ulong SRAM_Addr = 0;
            bool Pass_DRAMA = true, Pass_DRAMB = true;
            byte[] Buffer = new byte[1024 * 64];
            int Ucount = 1, Status = 0;

            //Current test's size
            ulong TTCount = Size * 1024 * 128  * 8;
            //Current test's repeat count
            int Repeat = (int)(TTCount / (1024 * 1024 * 4));
            // TTCount is Size times 1,048,576 and Repeat is TTCount divided by 4,194,304, which is
            // Size/4 rounded down. For example Size 16 gives TTCount 16,777,216 and Repeat 4. A
            // Size below 4 makes Repeat 0, so the feed loop below never runs.
            int j = 0;
            // Page 2 shares one set of labels and stopwatch[4] for the run, while other pages
            // report per device through ShowMsg.
            if (page == 2)
            {
                this.TimeLabel.Text = "00 : 00. 00";
                Maximum = Repeat;
                Value = j;
                stopwatch[4].Reset();
                stopwatch[4].Start();
                this.Msg.Text = "Verify Test ...";
                ProgressLabel.Text = " - 0%";
                InformationLabel.Text = string.Empty;
                // Pumps the message queue so the reset labels paint before the blocking USB calls
                // start.
                Application.DoEvents();
            }
            else
                ShowMsg(device, "Verify Test ...", false);

            // First packet of the sequence, command 0x04 with magic byte 0xFF. Its failure text
            // names it as the system reset.
            Write[0x00] = 0x04; //Command-何了1
            Write[0x01] = 0x00; //Lenth_L                   
            Write[0x02] = 0x00; //Lenth_H
            Write[0x03] = 0x00; //AdrH
            Write[0x04] = 0x00; //AdrM
            Write[0x06] = 0xFF; //MagicCode_L
            Write[0x08] = 0x00; //LCU_Select
            Write[0x09] = 0x00; //Send_To_DRAMA
            Write[10] = 0x00;
            Write[11] = 0x00; //11 and 12 used to ADD
            Write[0x05] = 0x00; //AdrL
            Write[0x07] = 0x00; //MagicCode_H
            // Any nonzero Status is treated as a failed transfer, and this step and every later
            // one return 1 at once.
            Status = USB_Transfer(device, Write, ref Read);
            if (Status != 0)
            {
                // On page 0 the error goes through ShowMsg for this device; on any other page it
                // replaces the shared Msg text.
                if (page == 0)
                    ShowMsg(device, "SYS CMD Fail - Reset System FPGA", false);
                else
                    this.Msg.Text = "SYS CMD Fail - Reset System FPGA"; 
                return 1;
                 
            }

            // Preloads 128 blocks of 64 KiB, which is 8 MiB, before the run is started.
            for (int i = 0; i < 128; i++)
            {     
                // After the first 64 blocks (4 MiB) have been written, command 0x7F is sent once.
                // Its failure text names it as SRAM to FIFO.
                if(i == 64)
                {
                    Write[0x00] = 0x7F; Write[0x01] = 0x01; Write[0x02] = 0x00;
                    Write[0x03] = 0x00; Write[0x04] = 0x00; Write[0x06] = 0xFE;
                    Write[0x08] = 0x00; Write[0x09] = 0x00; Write[10] = 0x00; Write[11] = 0x00;
                    Write[0x05] = 0x00; Write[0x07] = 0x00; 
                    Status = USB_Transfer(device, Write, ref Read);
                    if (Status != 0)
                    {
                        if (page == 0)
                            ShowMsg(device, "SYS CMD Fail - SRAM To FIFO", false);
                        else
                            this.Msg.Text = "SYS CMD Fail - SRAM To FIFO"; 
                        return 1;
                         
                    }
                }
                // Fills the 64 KiB buffer with 16,384 little-endian 32-bit words. Data_Cnt keeps
                // counting across blocks, so each word holds its own word index, its byte address
                // divided by 4. For example the first word of block 1 holds 16,384 (bytes 00 40 00
                // 00).
                for (int k = 0x000000; k < 0x010000; k += 4, Data_Cnt++)
                {
                    Buffer[k] = (byte)(Data_Cnt);
                    Buffer[k + 1] = (byte)(Data_Cnt >> 8);
                    Buffer[k + 2] = (byte)(Data_Cnt >> 16);
                    Buffer[k + 3] = (byte)(Data_Cnt >> 24);
                }

                // Converts the byte offset into a word address, so block 1 at byte 65,536 becomes
                // word address 16,384.
                Addr_Cnt = (uint)(SRAM_Addr / 4);

                Write[0x00] = 0x00; //Command-何了1
                Write[0x01] = 0x00; //Lenth_L                   
                // Only the low 24 bits of the word address fit in bytes 2 to 4 of the packet.
                Write[0x02] = (byte)(Addr_Cnt);
                Write[0x03] = (byte)(Addr_Cnt >> 8);
                Write[0x04] = (byte)(Addr_Cnt >> 16);
                Write[0x06] = 0xCA; //MagicCode_L
                Write[0x08] = 0x00; //LCU_Select
                Write[0x09] = 0x00; //Send_To_DRAMA
                Write[10] = 0x01;
                Write[11] = 0x00; //11 and 12 used to ADD
                Write[0x05] = 0x00; //AdrL
                Write[0x07] = 0x00; //MagicCode_H
                // Sends the packet with magic 0xCA together with the whole 64 KiB buffer as
                // payload.
                Status = USB_Transfer(device, Write, Buffer, ref Read, 1024 * 64);

                if (Status != 0)
                {
                    if (page == 0)
                        ShowMsg(device, "SYS CMD Fail - Write DMA", false);
                    else
                        this.Msg.Text = "SYS CMD Fail - Write DMA"; 
                    return 1;
                     
                }
                // Advances the byte offset by one block so the next write follows on directly.
                // After the preload it stands at 8,388,608.
                SRAM_Addr += (1024 * 64);
            }

            // Command 0x03 with magic 0xFF, whose failure text names it as the LCU reset. It must
            // come after the preload and before the count is programmed.
            Write[0x00] = 0x03; //Command-何了1
            Write[0x01] = 0x00; //Lenth_L                   
            Write[0x02] = 0x00;
            Write[0x03] = 0x00;
            Write[0x04] = 0x00; //ExeCmndblLengaddr_id
            Write[0x06] = 0xFF; //MagicCode_L
            Write[0x08] = 0x00; //LCU_Select
            Write[0x09] = 0x00; //Send_To_DRAMA
            Write[10] = 0x00;
            Write[11] = 0x00; //11 and 12 used to ADD
            Write[0x05] = 0x00; //AdrL
            Write[0x07] = 0x00; //MagicCode_H
            Status = USB_Transfer(device, Write, ref Read);
            if (Status != 0)
            {
                if (page == 0)
                    ShowMsg(device, "SYS CMD Fail - Reset LCU", false);
                else
                    this.Msg.Text = "SYS CMD Fail - Reset LCU"; 
                return 1;
                 
            }

            // Command 0x03 again, with 0x08 in byte 1 and magic 0xFE. Its failure text names it as
            // setting DUT Max.
            Write[0x00] = 0x03;
            Write[0x01] = 0x08;
            Write[0x02] = 0x00;
            Write[0x03] = 0x00;
            Write[0x04] = 0x00;
            Write[0x06] = 0xFE;
            Write[0x08] = 0x00;
            Write[0x09] = 0x00;
            Write[L3] = 0x00;
            Write[L4] = 0x00;
            Write[0x05] = 0x00;
            Write[0x07] = 0x00;
            Status = USB_Transfer(device, Write, ref Read);
            if (Status != 0)
            {
                if (page == 0)
                    ShowMsg(device, "SYS CMD Fail - Set DUT Max", false);
                else
                    this.Msg.Text = "SYS CMD Fail - Set DUT Max";
                return 1;
                 
            }

            // Sends the caller's select value in byte 1. The final result reads bit 0x02 of the
            // same value to decide whether the B side is judged.
            Write[0x00] = 0x07;
            Write[0x01] = select;
            Write[0x02] = 0x00;
            Write[0x03] = 0x00;
            Write[0x04] = 0x00;
            Write[0x06] = 0xFF;
            Write[0x08] = 0x00;
            Write[0x09] = 0x00;
            Write[L3] = 0x00;
            Write[L4] = 0x00;
            Write[0x05] = 0x00;
            Write[0x07] = 0x00;
            Status = USB_Transfer(device, Write, ref Read);
            if (Status != 0)
            {
                if (page == 0)
                    ShowMsg(device, "SYS CMD Fail - Select LCU", false);
                else
                    this.Msg.Text = "SYS CMD Fail - Select LCU"; 
                return 1;
                 
            }

            //set register
            Write[0x00] = 0x01;
            // Programs TTCount 16 bits at a time, with byte 3 as the slot index 0, 1 and 2, giving
            // a 48-bit value. For TTCount 16,777,216 (0x1000000), slot 0 gets 00 00 and slot 1
            // gets 00 01.
            Write[0x01] = (byte)(TTCount);
            Write[0x02] = (byte)(TTCount >> 8);
            Write[0x03] = 0x00;
            Write[0x04] = 0x00;
            Write[0x06] = 0xFD;
            Write[0x08] = 0x00;
            Write[0x09] = 0x00;
            Write[L3] = 0x00;
            Write[L4] = 0x00;
            Write[0x05] = 0x00;
            Write[0x07] = 0x00;
            Status = USB_Transfer(device, Write, ref Read);

            if (Status != 0)
            {
                if (page == 0)
                    ShowMsg(device, "SYS CMD Fail - Set regster", false);
                else
                    this.Msg.Text = "SYS CMD Fail - Set regster";
                return 1;
                 
            }

            // Slot 1 carries bits 16 to 31 of TTCount.
            Write[0x00] = 0x01;
            Write[0x01] = (byte)(TTCount >> 16);
            Write[0x02] = (byte)(TTCount >> 24);
            Write[0x03] = 0x01;
            Write[0x04] = 0x00;
            Write[0x06] = 0xFD;
            Write[0x08] = 0x00;
            Write[0x09] = 0x00;
            Write[L3] = 0x00;
            Write[L4] = 0x00;
            Write[0x05] = 0x00;
            Write[0x07] = 0x00;
            Status = USB_Transfer(device, Write, ref Read);

            if (Status != 0)
            {
                if (page == 0)
                    ShowMsg(device, "SYS CMD Fail - Set regster", false);
                else
                    this.Msg.Text = "SYS CMD Fail - Set regster"; 
                return 1;
                 
            }

            // Slot 2 carries bits 32 to 47. Any bits above 47 are not sent and so cannot match the
            // readback.
            Write[0x00] = 0x01;
            Write[0x01] = (byte)(TTCount >> 32);
            Write[0x02] = (byte)(TTCount >> 40);
            Write[0x03] = 0x02;
            Write[0x04] = 0x00;
            Write[0x06] = 0xFD;
            Write[0x08] = 0x00;
            Write[0x09] = 0x00;
            Write[L3] = 0x00;
            Write[L4] = 0x00;
            Write[0x05] = 0x00;
            Write[0x07] = 0x00;
            Status = USB_Transfer(device, Write, ref Read);

            if (Status != 0)
            {
                if (page == 0)
                    ShowMsg(device, "SYS CMD Fail - Set regster", false);
                else
                    this.Msg.Text = "SYS CMD Fail - Set regster"; 
                return 1;
                 
            }

            // Command 0x0A with 192 in byte 4 and magic 0xFD, which starts the run. From here on
            // the device consumes the data already preloaded.
            Write[0x00] = 0x0A;
            Write[0x01] = 0x00;
            Write[0x02] = 0x00;
            Write[0x03] = 0x00;
            Write[0x04] = 192; //Write,1
            Write[0x06] = 0xFD;
            Write[0x08] = 0x00;
            Write[0x09] = 0x00;
            Write[L3] = 0x00;
            Write[L4] = 0x00;
            Write[0x05] = 0x00;
            Write[0x07] = 0x00;
            Status = USB_Transfer(device, Write, ref Read);

            if (Status != 0)
            {
                if (page == 0)
                    ShowMsg(device, "SYS CMD Fail - DoCommand", false);
                else
                    this.Msg.Text = "SYS CMD Fail - DoCommand";
                return 1;
            }


            j = 0;


            // Feeds the device in 4 MiB chunks. j only advances when a chunk is actually sent, so
            // a busy device makes the loop poll again without counting.
            while (j < Repeat)
            {

                Write[0x00] = 0x88;
                Write[0x01] = 0x00;
                Write[0x02] = 0x00;
                Write[0x03] = 0x00;
                Write[0x04] = 0x00;
                Write[0x06] = 0xFE;
                Write[0x08] = 0x00;
                Write[0x09] = 0x00;
                Write[L3] = 0x00;
                Write[L4] = 0x00;
                Write[0x05] = 0x00;
                Write[0x07] = 0x00;
                Status = USB_Transfer(device, Write, ref Read);

                if (Status != 0)
                {
                    if (page == 0)
                        ShowMsg(device, "SYS CMD Fail - Check LCU Busy", false);
                    else
                        this.Msg.Text = "SYS CMD Fail - Check LCU Busy"; 

                    return 1;
                     
                }

                // Status byte 0x52 from command 0x88 ends the feeding early and 0x42 lets it
                // continue. Any other value aborts with 5.
                if (Read[1] == 0x52)
                    break;
                else if (Read[1] != 0x42)
                {
                    if (page == 0)
                        ShowMsg(device, "Fail - Check LCU Busy !", false);
                    else
                        this.Msg.Text = "Fail - Check LCU Busy !"; 

                    return 5;
                     
                }

                // Command 0x81 asks whether the device can take more data, answering with the same
                // 0x52 and 0x42 codes.
                Write[0x00] = 0x81;
                Write[0x01] = 0x00;
                Write[0x02] = 0x00;
                Write[0x03] = 0x00;
                Write[0x04] = 0x00;
                Write[0x06] = 0xFE;
                Write[0x08] = 0x00;
                Write[0x09] = 0x00;
                Write[L3] = 0x00;
                Write[L4] = 0x00;
                Write[0x05] = 0x00;
                Write[0x07] = 0x00;
                Status = USB_Transfer(device, Write, ref Read);

                if (Status != 0)
                {
                    if (page == 0)
                        ShowMsg(device, "SYS CMD Fail - Check Buffer", false);
                    else
                        this.Msg.Text = "SYS CMD Fail - Check Buffer"; 

                    return 1;
                     
                }
                else if (Read[1] == 0x52)
                {
                    // Writes 64 more blocks (4 MiB) continuing from SRAM_Addr and Data_Cnt, so the
                    // word-index pattern stays unbroken across chunks.
                    Ucount++;
                    for (int i = 0x000000; i < 64; i++)
                    {
                        for (int k = 0x000000; k < 0x010000; k += 4, Data_Cnt++)
                        {
                            Buffer[k] = (byte)(Data_Cnt);
                            Buffer[k + 1] = (byte)(Data_Cnt >> 8);
                            Buffer[k + 2] = (byte)(Data_Cnt >> 16);
                            Buffer[k + 3] = (byte)(Data_Cnt >> 24);
                        }

                        Addr_Cnt = (uint)(SRAM_Addr / 4);

                        Write[0x00] = 0x00; //Command-何了1
                        Write[0x01] = 0x00; //Lenth_L                   
                        Write[0x02] = (byte)(Addr_Cnt);
                        Write[0x03] = (byte)(Addr_Cnt >> 8);
                        Write[0x04] = (byte)(Addr_Cnt >> 16);
                        Write[0x06] = 0xCA; //MagicCode_L
                        Write[0x08] = 0x00; //LCU_Select
                        Write[0x09] = 0x00; //Send_To_DRAMA
                        Write[10] = 0x01;
                        Write[11] = 0x00; //11 and 12 used to ADD
                        Write[0x05] = 0x00; //AdrL
                        Write[0x07] = 0x00; //MagicCode_H
                        Status = USB_Transfer(device, Write, Buffer, ref Read, 1024 * 64);

                        if (Status != 0)
                        {
                            if (page == 0)
                                ShowMsg(device, "SYS CMD Fail - Write DMA", false);
                            else
                                this.Msg.Text = "SYS CMD Fail - Write DMA"; 
                            return 1;
                             
                        }
                        SRAM_Addr += (1024 * 64);
                    }
                    // One finished chunk updates the progress Value, and DoEvents lets the bar
                    // repaint between chunks.
                    j++;
                    Value = j;
                    Application.DoEvents();
                }
                else if (Read[1] != 0x42)
                {
                    if (page == 0)
                        ShowMsg(device, "Fail - Check Buffer !", false);
                    else
                        this.Msg.Text = "Fail - Check Buffer !"; 
                    return 5;
                     
                }

            }

            // Shows how far data was written. For example Repeat 4 gives 8 MiB plus four 4 MiB
            // chunks, so SRAM_Addr 25,165,824 shows as "24M Bytes". At 1 GiB or more it switches
            // to gigabytes with three decimals, and the hex value is the last block's word
            // address.
            if (page == 2)
            {
                if (SRAM_Addr < (uint)(1024 * 1024 * 1024))
                    InformationLabel.Text = "Index : " + (SRAM_Addr / (1024 * 1024)).ToString() + "M Bytes ; SRAM_Addr : 0x" + Addr_Cnt.ToString("X6");
                else
                    InformationLabel.Text = "Index : " + (SRAM_Addr / (1024.0 * 1024.0 * 1024.0)).ToString("F3") + "G Bytes ; SRAM_Addr : 0x" + Addr_Cnt.ToString("X6");
                Application.DoEvents();
            }

            // Waits for the run to finish with up to six polls, sleeping one second before each,
            // so the wait lasts about six seconds at most.
            int Cnt = 0;
            while (Cnt < 6)
            {
                Thread.Sleep(1000);
                Write[0x00] = 0x88;
                Write[0x01] = 0x00;
                Write[0x02] = 0x00;
                Write[0x03] = 0x00;
                Write[0x04] = 0x00;
                Write[0x06] = 0xFE;
                Write[0x08] = 0x00;
                Write[0x09] = 0x00;
                Write[L3] = 0x00;
                Write[L4] = 0x00;
                Write[0x05] = 0x00;
                Write[0x07] = 0x00;
                Status = USB_Transfer(device, Write, ref Read);

                if (Status != 0)
                {
                    if (page == 0)  
                        ShowMsg(device, "SYS CMD Fail - Check LCU Busy", false);
                    else
                        this.Msg.Text = "SYS CMD Fail - Check LCU Busy";

                    return 1;
                     
                }

                if (Read[1] == 0x52)
                    break;
                else if (Read[1] != 0x42)
                    return 5; 
                Cnt++;
            }
            // Cnt only reaches 6 when all six polls returned 0x42, because 0x52 breaks out before
            // the increment.
            if (Cnt == 6)
            {
                if (page == 0)
                    ShowMsg(device, "SYS CMD Fail - Check LCU Busy", false);
                else
                    this.Msg.Text = "SYS CMD Fail - Check LCU Busy"; 

                return 6;
                 
            }

            // Stops the shared stopwatch[4] on page 2, or the per-device stopwatch otherwise, once
            // the run is known to be complete.
            if (page == 2)
                stopwatch[4].Stop();
            else
                stopwatch[device].Stop();

            Application.DoEvents();

            // Command 0x02 with magic 0xFC returns status flags in Read[1], and the two bits are
            // kept before Read is overwritten.
            Write[0x00] = 0x02;
            Write[0x01] = 0x00;
            Write[0x02] = 0x00;
            Write[0x03] = 0x00; //ExeCmndblLengaddr_id
            Write[0x04] = 0x00;
            Write[0x06] = 0xFC; //MagicCode_L
            Write[0x08] = 0x00; //LCU_Select
            Write[0x09] = 0x00; //Send_To_DRAMA
            Write[L3] = 0x00;
            Write[L4] = 0x00; //11 and 12 used to ADD
            Write[0x05] = 0x00; //AdrL
            Write[0x07] = 0x00; //MagicCode_H
            Status = USB_Transfer(device, Write, ref Read);
            if (Status != 0)
            {
                if (page == 0)
                    ShowMsg(device, "SYS CMD Fail - DoCommand", false);
                else
                    this.Msg.Text = "SYS CMD Fail - DoCommand";

                return 1;
                 
            }

            // Tmp1 keeps bit 0x04 for the A side and Tmp2 keeps bit 0x40 for the B side. A zero
            // bit fails that side whatever its count says.
            Tmp1 = (byte)(Read[0x01] & (0X04));
            Tmp2 = (byte)(Read[0x01] & (0X40));

            // Reads slot 0 back with magic 0xFC. Read[1] and Read[2] give the low 16 bits of the A
            // count, and Read[3] and Read[4] give those of the B count.
            Write[0x00] = 0x01; //Command-何了1
            Write[0x01] = 0x00; //Lenth_L                   
            Write[0x02] = 0x00;
            Write[0x03] = 0x00; //send_addr_id
            Write[0x04] = 0x00;
            Write[0x06] = 0xFC; //MagicCode_L
            Write[0x08] = 0x00; //LCU_Select
            Write[0x09] = 0x00; //Send_To_DRAMA
            Write[L3] = 0x00;
            Write[L4] = 0x00; //11 and 12 used to ADD
            Write[0x05] = 0x00; //AdrL
            Write[0x07] = 0x00; //MagicCode_H
            Status = USB_Transfer(device, Write, ref Read);
            if (Status != 0)
            {
                if (page == 0)
                    ShowMsg(device, "SYS CMD Fail - Get Regster", false);
                else
                    this.Msg.Text = "SYS CMD Fail - Get Regster";

                return 1;
                 
            }
            // Builds the low 16 bits of each readback count from little-endian byte pairs.
            ulong TTCountA = (ulong)((Read[2] << 8 | Read[1]));
            ulong TTCountB = (ulong)((Read[4] << 8 | Read[3]));

            Write[0x00] = 0x01; //Command-何了1
            Write[0x01] = 0x00; //Lenth_L                   
            Write[0x02] = 0x00;
            Write[0x03] = 0x01; //send_addr_id
            Write[0x04] = 0x00;
            Write[0x06] = 0xFC; //MagicCode_L
            Write[0x08] = 0x00; //LCU_Select
            Write[0x09] = 0x00; //Send_To_DRAMA
            Write[L3] = 0x00;
            Write[L4] = 0x00; //11 and 12 used to ADD
            Write[0x05] = 0x00; //AdrL
            Write[0x07] = 0x00; //MagicCode_H
            Status = USB_Transfer(device, Write, ref Read);
            if (Status != 0)
            {
                if (page == 0)
                    ShowMsg(device, "SYS CMD Fail - Get Regster", false);
                else
                    this.Msg.Text = "SYS CMD Fail - Get Regster"; 
                return 1;
                 
            }
            // Adds bits 16 to 31. The int shift is cast to uint first, so a high bit in Read[2] or
            // Read[4] is not sign-extended into the upper 32 bits.
            TTCountA |= (uint)((Read[2] << 24 | Read[1] << 16));
            TTCountB |= (uint)((Read[4] << 24 | Read[3] << 16));

            Write[0x00] = 0x01; //Command-何了1
            Write[0x01] = 0x00; //Lenth_L                   
            Write[0x02] = 0x00;
            Write[0x03] = 0x02; //send_addr_id
            Write[0x04] = 0x00;
            Write[0x06] = 0xFC; //MagicCode_L
            Write[0x08] = 0x00; //LCU_Select
            Write[0x09] = 0x00; //Send_To_DRAMA
            Write[L3] = 0x00;
            Write[L4] = 0x00; //11 and 12 used to ADD
            Write[0x05] = 0x00; //AdrL
            Write[0x07] = 0x00; //MagicCode_H
            Status = USB_Transfer(device, Write, ref Read);
            if (Status != 0)
            {
                if (page == 0)
                    ShowMsg(device, "SYS CMD Fail - Get Regster", false);
                else
                    this.Msg.Text = "SYS CMD Fail - Get Regster"; 
                return 1;
                 
            }
            // Adds bits 32 to 47 with ulong shifts, completing the 48-bit counts that are compared
            // with TTCount.
            TTCountA |= ((ulong)Read[2] << 40 | (ulong)Read[1] << 32);
            TTCountB |= ((ulong)Read[4] << 40 | (ulong)Read[3] << 32);

            // The A side passes only when its status bit is set and its readback count equals
            // exactly the count that was programmed.
            if (Tmp1 == 0 || TTCountA != TTCount)
                Pass_DRAMA = false;
            else
                Pass_DRAMA = true;
            // The B side is only judged when bit 0x02 of select is set. Otherwise Pass_DRAMB keeps
            // its initial true.
            if ((select & 0x02) == 0x02)
            {
                if (Tmp2 == 0 || TTCountB != TTCount)
                    Pass_DRAMB = false;
                else
                    Pass_DRAMB = true;
            }

            // With both sides selected, 4 means both failed, 2 means only A failed and 3 means
            // only B failed.
            if (select == 3) //both
            {
                if (!Pass_DRAMB && !Pass_DRAMA)
                    err = 4;
                else if (!Pass_DRAMA)
                    err = 2;
                else if (!Pass_DRAMB)
                    err = 3;
                else
                    err = 0;
            }
            else
            {
                // For any select value other than 3, the result depends on Pass_DRAMA alone.
                if (Pass_DRAMA)
                    err = 0;
                else
                    err = 2;
            }
            return err;
        }
    } 
}
