/*
 * Part of the main form: hardware checks and button handlers that drive a test board over USB.
 * Each operation fills a reused 12-byte command block, sends it through USB_Transfer, and usually
 * stops at the first nonzero or non-Pass result. Bulk data moves in fixed-size blocks, each
 * preceded by a CheckRAM wait. The shared page field decides where text goes: page 2 uses the
 * progress labels and Msg, page 0 uses ShowMsg per device, and some paths behave differently on
 * page 0. Per-socket commands are always preceded by a 0x07 command whose byte 1 carries the
 * socket mask. Per-socket results land in the LCU_SRAM, LCU_PINID and LCU_F50M string arrays.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Timers;
using CyUSB;
using UHD_700G_TEST_QC.Properties;

namespace UHD_700G_TEST_QC
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Runs the reset and setup command sequence, then reads Size units of data in 32768-byte
        /// blocks and checks each block against an incrementing 32-bit counter. It returns false
        /// only when a command or a CheckRAM wait fails; the pass or fail verdict on the data
        /// itself is reported only through Msg or ShowMsg.
        /// </summary>
        private bool Read_LCU_FX3_SR(int device, byte select, UInt64 Size)
        {
            UInt32 Data_cnt = 0;
            Byte[] R_array = new Byte[32768];
            // Each Size unit is 1024*128*8 = 1,048,576 bytes. For Size = 1, image_size is
            // 1,048,576 and count is 1,048,576 / 32768 = 32 blocks.
            UInt64 image_size = Size * 1024 * 128 * 8;
            Int32 count = (int)(image_size / 32768);
            Int32 tmp = 0;
            bool pass = true;
            Byte[] dma_buffer = new Byte[32768];
            Byte[] Temp_Buffer = new Byte[12];
            Int32 index = 0;
            Byte[] buffer = new Byte[32768];
            String usb_message = "Read LCU Fail";

            // Page 2 gets a progress display: Maximum is the block count, Value is blocks done,
            // and stopwatch[4] times the run. Every other page gets one ShowMsg line for the
            // device instead.
            if (page == 2)
            {
                TimeLabel.Text = "00 : 00. 00";
                Maximum = count;
                Value = tmp;
                stopwatch[4].Reset();
                stopwatch[4].Start();
                Msg.Text = "Read LCU ...";
                ProgressLabel.Text = " - 0%";
                InformationLabel.Text = string.Empty;
                Application.DoEvents();
            }
            else
            {
                ShowMsg(device, "Read LCU ...", false);
            }

            //CMD 4 Reset
            Temp_Buffer[0] = 0x04;
            // Temp_Buffer is reused for every command, so each step rewrites bytes 0 to 9 and the
            // L3 and L4 positions. Any field left out would keep the previous command's value.
            Temp_Buffer[1] = 0;
            Temp_Buffer[2] = 0;
            Temp_Buffer[3] = 0;
            Temp_Buffer[4] = 0x00;
            Temp_Buffer[6] = 0xFF;
            Temp_Buffer[8] = 0;
            Temp_Buffer[9] = 0;
            Temp_Buffer[L3] = 0;
            Temp_Buffer[L4] = 0;
            Temp_Buffer[5] =0;
            Temp_Buffer[7] = 0;
            index = USB_Transfer(device, Temp_Buffer, ref dma_buffer);
            // Any result other than Pass ends the whole read with false. Page 0 reports through
            // ShowMsg and any other page writes Msg, so the later steps never run.
            if (index != Pass)
            {
                if (page == 0) ShowMsg(device, "SYS CMD Fail - Reset System FPGA", false);
                else Msg.Text = "SYS CMD Fail - Reset System FPGA";
                return false;
            }


            // The same byte-0 code can mean different steps depending on the other bytes. The
            // failure texts name them: 0x03 with byte 1 = 0 and byte 6 = 0xFF is "Reset LCU", with
            // 0x08 and 0xFE it is "Set DUT Max", and with 0xFD it is "Set Select DUT".
            Temp_Buffer[0] = 0x03;
            Temp_Buffer[1] = 0x00;
            Temp_Buffer[2] = 0x00;
            Temp_Buffer[3] = 0x00;
            Temp_Buffer[4] = 0x00;
            Temp_Buffer[6] = 0xFF;
            Temp_Buffer[8] = 0x00;
            Temp_Buffer[9] = 0x00;
            Temp_Buffer[L3] = 0;
            Temp_Buffer[L4] = 0;
            Temp_Buffer[5] = 0;
            Temp_Buffer[7] = 0;
            index = USB_Transfer(device, Temp_Buffer, ref dma_buffer);
            if (index != Pass)
            {
                if (page == 0) ShowMsg(device, "SYS CMD Fail - Reset LCU", false);
                else Msg.Text = "SYS CMD Fail - Reset LCU";
                return false;
            }


            Temp_Buffer[0] = 0x03;
            Temp_Buffer[1] = 0x08;
            Temp_Buffer[2] = 0x00;
            Temp_Buffer[3] = 0x00;
            Temp_Buffer[4] = 0x00;
            Temp_Buffer[6] = 0xFE;
            Temp_Buffer[8] = 0x00;
            Temp_Buffer[9] = 0x00;
            Temp_Buffer[L3] = 0;
            Temp_Buffer[L4] = 0;
            Temp_Buffer[5] = 0;
            Temp_Buffer[7] = 0;
            index = USB_Transfer(device, Temp_Buffer, ref dma_buffer);
            if (index != Pass)
            {
                if (page == 0) ShowMsg(device, "SYS CMD Fail - Set DUT Max", false);
                else Msg.Text = "SYS CMD Fail - Set DUT Max";
                return false;
            }

            Temp_Buffer[0] = 0x03;
            // Only select 0x01 sends 0x01 here; any other select, including 0x02, sends 0x10.
            if (select == 0x01)
                Temp_Buffer[1] = 0x01;
            else
                Temp_Buffer[1] = 0x10;
            Temp_Buffer[2] = 0x00;
            Temp_Buffer[3] = 0x00;
            Temp_Buffer[4] = 0x00;
            Temp_Buffer[6] = 0xFD;
            Temp_Buffer[8] = 0x00;
            Temp_Buffer[9] = 0x00;
            Temp_Buffer[L3] = 0;
            Temp_Buffer[L4] = 0;
            Temp_Buffer[5] = 0;
            Temp_Buffer[7] = 0;
            index = USB_Transfer(device, Temp_Buffer, ref dma_buffer);
            if (index != Pass)
            {
                if (page == 0) ShowMsg(device, "SYS CMD Fail - Set Select DUT", false);
                else Msg.Text = "SYS CMD Fail - Set Select DUT";
                return false;
            }


            // These three 0x01 commands carry image_size in 16-bit pieces, low byte first, with
            // byte 3 = 0, 1, 2 as the piece number. For Size = 1 (0x100000), piece 0 is 00 00,
            // piece 1 is 10 00 and piece 2 is 00 00. Bits above 47 are not sent.
            Temp_Buffer[0] = 0x01;
            Temp_Buffer[1] = (byte)(image_size);
            Temp_Buffer[2] = (byte)(image_size >> 8);
            Temp_Buffer[3] = 0;
            Temp_Buffer[4] = 0x00;
            Temp_Buffer[6] = 0xFD;
            Temp_Buffer[8] = 0x00;
            Temp_Buffer[9] = 0x00;
            Temp_Buffer[L3] = 0;
            Temp_Buffer[L4] = 0;
            Temp_Buffer[5] = 0;
            Temp_Buffer[7] = 0;
            index = USB_Transfer(device, Temp_Buffer, ref dma_buffer);
            if (index != Pass)
            {
                if (page == 0) ShowMsg(device, "SYS CMD Fail - Set regster", false);
                else Msg.Text = "SYS CMD Fail - Set regster";
                return false;
            }

            Temp_Buffer[0] = 0x01;
            Temp_Buffer[1] = (byte)(image_size >> 16);
            Temp_Buffer[2] = (byte)(image_size >> 24);
            Temp_Buffer[3] = 0x01;
            Temp_Buffer[4] = 0x00;
            Temp_Buffer[6] = 0xFD;
            Temp_Buffer[8] = 0x00;
            Temp_Buffer[9] = 0x00;
            Temp_Buffer[L3] = 0;
            Temp_Buffer[L4] = 0;
            Temp_Buffer[5] = 0;
            Temp_Buffer[7] = 0;
            index = USB_Transfer(device, Temp_Buffer, ref dma_buffer);
            if (index != Pass)
            {
                if (page == 0) ShowMsg(device, "SYS CMD Fail - Set regster", false);
                else Msg.Text = "SYS CMD Fail - Set regster";
                return false;
            }

            Temp_Buffer[0] = 0x01;
            Temp_Buffer[1] = (byte)(image_size >> 32);
            Temp_Buffer[2] = (byte)(image_size >> 40);
            Temp_Buffer[3] = 0x02;
            Temp_Buffer[4] = 0x00;
            Temp_Buffer[6] = 0xFD;
            Temp_Buffer[8] = 0x00;
            Temp_Buffer[9] = 0x00;
            Temp_Buffer[L3] = 0;
            Temp_Buffer[L4] = 0;
            Temp_Buffer[5] = 0;
            Temp_Buffer[7] = 0;
            index = USB_Transfer(device, Temp_Buffer, ref dma_buffer);
            if (index != Pass)
            {
                if (page == 0) ShowMsg(device, "SYS CMD Fail - Set regster", false);
                else Msg.Text = "SYS CMD Fail - Set regster";
                return false;
            }


            //CMD 7 Select LCU
            Temp_Buffer[0] = 0x07;
            // The caller's select byte is passed through unchanged. The final report only names
            // select 0x01 (L) and 0x02 (R).
            Temp_Buffer[1] = select;
            Temp_Buffer[2] = 0x00;
            Temp_Buffer[3] = 0x00;
            Temp_Buffer[4] = 0x00;
            Temp_Buffer[6] = 0xFF;
            Temp_Buffer[8] = 0x00;
            Temp_Buffer[9] = 0x00;
            Temp_Buffer[L3] = 0;
            Temp_Buffer[L4] = 0;
            Temp_Buffer[5] = 0;
            Temp_Buffer[7] = 0;
            index = USB_Transfer(device, Temp_Buffer, ref dma_buffer);
            if (index != Pass)
            {
                if (page == 0) ShowMsg(device, "SYS CMD Fail - Select LCU", false);
                else Msg.Text = "SYS CMD Fail - Select LCU";
                return false;
            }

            // This is the "DoCommand" step, sent with byte 4 = 0x80. It is the last command before
            // block reading starts, so every setup value above must already be in place.
            Temp_Buffer[0] = 0x0a;
            Temp_Buffer[1] = 0x00;
            Temp_Buffer[2] = 0x00;
            Temp_Buffer[3] = 0x00;
            Temp_Buffer[4] = 0x80;
            Temp_Buffer[6] = 0xFD;
            Temp_Buffer[8] = 0x00;
            Temp_Buffer[9] = 0x00;
            Temp_Buffer[L3] = 0;
            Temp_Buffer[L4] = 0;
            Temp_Buffer[5] = 0;
            Temp_Buffer[7] = 0;
            index = USB_Transfer(device, Temp_Buffer, ref dma_buffer);
            if (index != Pass)
            {
                if (page == 0) ShowMsg(device, "SYS CMD Fail - DoCommand", false);
                else Msg.Text = "SYS CMD Fail - DoCommand";
                return false;
            }


            //DMA
            Data_cnt = 0;
            // Data_cnt is not reset per block, so the expected counter runs across the whole read.
            // Block n starts at n * 8192, because each block holds 32768 / 4 = 8192 words.
            pass = true;
            while (tmp < count)
            {
                // CheckRAM gets 500 before every block. If it fails, the method returns false
                // without setting any message.
                if (!CheckRAM(device, 500))
                {
                    return false;
                }

                Temp_Buffer[0] = 0x00;
                Temp_Buffer[1] = 0x00;
                Temp_Buffer[2] = 0x00;
                Temp_Buffer[3] = 0x00;
                Temp_Buffer[4] = 0x00;
                Temp_Buffer[6] = 0xC9;
                Temp_Buffer[8] = 0x00;
                Temp_Buffer[9] = 0x80;
                Temp_Buffer[L3] = 0;
                Temp_Buffer[L4] = 0;
                Temp_Buffer[5] = 0;
                Temp_Buffer[7] = 0;
                // This overload sends Temp_Buffer in both command positions and asks for 32768
                // bytes back into dma_buffer. An error at this point also abandons all the blocks
                // that follow.
                index = USB_Transfer(device, Temp_Buffer, Temp_Buffer, ref dma_buffer, 32768);
                if (index != Pass)
                {
                    if (page == 0) ShowMsg(device, "SYS CMD Fail - Read DMA", false);
                    else Msg.Text = "SYS CMD Fail - Read DMA";
                    return false;
                }
                // The block is copied into buffer, so the comparison works on its own array while
                // dma_buffer is refilled by the next transfer.
                Array.Copy(dma_buffer, 0, buffer, 0, 32768);

                // tmp counts finished blocks. It drives both the loop end and the Value shown on
                // the progress display.
                tmp++;
                #region 比對
                // After the first mismatch, pass stays false. Later blocks are still read for
                // progress, but they are not compared and Data_cnt stops advancing.
                if (pass)
                {
                    // Each 4-byte group must equal Data_cnt little-endian. For example, the third
                    // word of the second block expects 8192 + 2 = 0x00002002, so the bytes should
                    // be 02 20 00 00.
                    for (Int32 i = 0; i < 32768; i += 4, Data_cnt++)
                    {
                        if ((buffer[i] != (byte)(Data_cnt) ||
                            buffer[i + 1] != (byte)(Data_cnt >> 8) ||
                            buffer[i + 2] != (byte)(Data_cnt >> 16) ||
                            buffer[i + 3] != (byte)(Data_cnt >> 24)))
                        {
                            // The message prints the expected counter and the word read, most
                            // significant byte first. It is only shown on page 2.
                            if (page == 2)
                            {
                                Msg.Text = "Read error ! Index = 0x" + Data_cnt.ToString("X8")
                                    + " Read = 0x" + buffer[i + 3].ToString("X2") + buffer[i + 2].ToString("X2") + buffer[i + 1].ToString("X2") + buffer[i].ToString("X2");
                                Application.DoEvents();
                            }
                            pass = false;
                            // The break skips the Data_cnt++ in the loop header, so Data_cnt still
                            // holds the failing word's index afterwards.
                            break;
                        }
                    }
                }
                #endregion

                // Value moves once per block, and Application.DoEvents lets the form repaint and
                // handle input during the long loop.
                Value = tmp;
                Application.DoEvents();
            }

            // usb_message starts as "Read LCU Fail" and changes only when every compared word
            // matched.
            if (pass) usb_message = "Read LCU Pass";
            if (page == 2)
            {
                if (pass) Msg.Text = usb_message;
                stopwatch[4].Stop();
                // The percentage uses integer division. With 32 of 32 blocks done, this gives 32 *
                // 100 / 32 = 100.
                ProgressLabel.Text = (Value * 100 / Maximum).ToString() + "%";
                Application.DoEvents();
            }
            else
            {
                // On pages other than 2, only select values 0x01 and 0x02 produce a final message;
                // any other value ends silently.
                if (select == 0x01)
                {
                    if (pass) ShowMsg(device, "LCU L to SYS DMA Pass", true);
                    else ShowMsg(device, "LCU L to SYS DMA Fail", true);
                }
                else if (select == 0x02)
                {
                    if (pass) ShowMsg(device, "LCU R to SYS DMA Pass", true);
                    else ShowMsg(device, "LCU R to SYS DMA Fail", true);
                }
            }
            // Reaching here means every transfer completed, whether or not the data matched.
            return true;
        }

        /// <summary>
        /// Reads the pass count from SRAM_Loop_ComboBox and runs the SRAM test on the selected
        /// bank. int.Parse throws FormatException on non-numeric text, a device value of 4 from
        /// Check_Bank_Select cancels, and the test's result code is not used here.
        /// </summary>
        private void Sram_test_Click(object sender, EventArgs e)
        {
            Int32 device = 0;
            byte[] data_bytes = new byte[12];
            byte[] result_bytes = new byte[12];
            int LoopTotal = int.Parse(SRAM_Loop_ComboBox.Text, System.Globalization.NumberStyles.Integer);

            device = Check_Bank_Select();
            if (device == 4) return;

            Sram_test_SR(device, LoopTotal);
        }
        /// <summary>
        /// Each pass writes 8 MiB of a resource-based pattern, then reads it back in two 4 MiB
        /// halves and compares both. It returns 1 on a command failure and 5 on a CheckRAM timeout.
        /// Otherwise the return is a code built from Error on page 0, and 0 on other pages.
        /// </summary>
        private Int32 Sram_test_SR(Int32 device, Int32 Total_Loop)
        {
            byte[] result_bytes = new byte[32768];
            byte[] data_bytes = new byte[12];
            int usb = 0;
            byte[] sram_qc = new byte[512];
            byte[] data = new byte[4194304];
            byte[] dma_data = new byte[65536];
            Int32 Error = 0;

            // The SRAM_QC resource must be at most 512 bytes or Array.Copy throws; if it is
            // shorter, the rest of sram_qc stays zero.
            Array.Copy(Resources.SRAM_QC, 0, sram_qc, 0, Resources.SRAM_QC.Length);

            Int32 write_index = 0;
            Int32 Add_H8bit = 0;
            Int32 read_index = 0;
            // Pass l adds l to every pattern byte, with byte wraparound, so each pass writes
            // different data. For example, 0xFE + 3 becomes 0x01.
            for (Int32 l = 0; l < Total_Loop; l++)
            {
                if (page == 2)
                {
                    InformationLabel.Text = "SRAM Test " + (l + 1).ToString();
                    Application.DoEvents();
                }
                else ShowMsg(device, "SRAM Test ...", false);

                // A reset command is sent before each pass's writes.
                data_bytes[0] = 0x04;
                data_bytes[1] = 0x00;
                data_bytes[2] = 0x00;
                data_bytes[3] = 0x00;
                data_bytes[4] = 0x00;
                data_bytes[6] = 0xFF;
                data_bytes[8] = 0x00;
                data_bytes[9] = 0x00;
                data_bytes[L3] = 0;
                data_bytes[L4] = 0;
                data_bytes[5] = 0;
                data_bytes[7] = 0;
                usb = USB_Transfer(device, data_bytes, ref result_bytes);
                if (usb != 0)
                {
                    if (page == 0) ShowMsg(device, "SYS CMD Fail - Reset System FPGA", false);
                    else Msg.Text = "SYS CMD Fail - Reset System FPGA";
                    return 1;
                }

                int L2 = 0;
                L2 = l;
                Add_H8bit = 0;
                // 128 blocks of 65536 bytes write 8,388,608 bytes per pass.
                for (Int32 k = 0; k < 128; k++)
                {
                    // When k is 64, exactly 64 * 65536 = 4 MiB has been written. The "SRAM To
                    // FIFO" command (0x7F, byte 1 = 0x01, byte 6 = 0xFE) is sent once before the
                    // second half.
                    if (k == 64)
                    {
                        data_bytes[0] = 0x7F;
                        data_bytes[1] = 0x01;
                        data_bytes[2] = 0x00;
                        data_bytes[3] = 0x00;
                        data_bytes[4] = 0x00;
                        data_bytes[6] = 0xFE;
                        data_bytes[8] = 0x00;
                        data_bytes[9] = 0x00;
                        data_bytes[L3] = 0;
                        data_bytes[L4] = 0;
                        data_bytes[5] = 0;
                        data_bytes[7] = 0;
                        usb = USB_Transfer(device, data_bytes, ref result_bytes);
                        if (usb != 0)
                        {
                            if (page == 0) ShowMsg(device, "SYS CMD Fail - SRAM To FIFO", false);
                            else Msg.Text = "SYS CMD Fail - SRAM To FIFO";
                            return 1;
                        }
                    }

                    Int32 C = 0;
                    // Since 65536 is a multiple of 512, C = i % 512 walks the pattern the same way
                    // in every block, so all 128 blocks within a pass are identical.
                    for (Int32 i = 0; i < 65536; i += 4, L2++)
                    {
                        C = i % 512;
                        dma_data[i] = (byte)(sram_qc[C] + l);
                        dma_data[i + 1] = (byte)(sram_qc[C + 1] + l);
                        dma_data[i + 2] = (byte)(sram_qc[C + 2] + l);
                        dma_data[i + 3] = (byte)(sram_qc[C + 3] + l);
                    }
                    // Add_H8bit grows by 65536 per block, so write_index = 16384 * k, sent
                    // little-endian in bytes 2 to 4. For k = 3, 196608 / 4 = 49152 = 0x00C000
                    // gives bytes 00 C0 00. The largest value, at k = 127, is 0x1FC000, which
                    // still fits in three bytes.
                    write_index = Add_H8bit / 4;
                    data_bytes[0] = 0x00;
                    data_bytes[1] = 0x00;
                    data_bytes[2] = (byte)(write_index);
                    data_bytes[3] = (byte)(write_index >> 8);
                    data_bytes[4] = (byte)(write_index >> 16);
                    data_bytes[6] = 0xCA;
                    data_bytes[8] = 0x00;
                    data_bytes[9] = 0x00;
                    // This write command is the only one in this method that sets the L3 position
                    // to 1.
                    data_bytes[L3] = 1;
                    data_bytes[L4] =0;
                    data_bytes[5] = 0;
                    data_bytes[7] = 0;
                    // This overload sends the 65536-byte dma_data block along with the command.
                    usb = USB_Transfer(device, data_bytes, dma_data, ref result_bytes, 65536);
                    if (usb != 0)
                    {
                        if (page == 0) ShowMsg(device, "SYS CMD Fail - Write DMA", false);
                        else Msg.Text = "SYS CMD Fail - Write DMA";
                        return 1;
                    }
                    Add_H8bit += 65536;
                }

                // A second reset separates the write phase from the read phase.
                data_bytes[0] = 0x04;
                data_bytes[1] = 0x00;
                data_bytes[2] = 0x00;
                data_bytes[3] = 0x00;
                data_bytes[4] = 0x00;
                data_bytes[6] = 0xFF;
                data_bytes[8] = 0x00;
                data_bytes[9] = 0x00;
                data_bytes[L3] = 0;
                data_bytes[L4] =0;
                data_bytes[5] = 0;
                data_bytes[7] = 0;
                usb = USB_Transfer(device, data_bytes, ref result_bytes);
                if (usb != 0)
                {
                    if (page == 0) ShowMsg(device, "SYS CMD Fail - Reset System FPGA", false);
                    else Msg.Text = "SYS CMD Fail - Reset System FPGA";
                    return 1;
                }

                // The first read command is 0x05 with byte 1 = 0xaa. It is followed by 128 reads
                // of 32768 bytes, which is 4,194,304 bytes and exactly fills data.
                data_bytes[0] = 0x05;
                data_bytes[1] = 0xaa;
                data_bytes[2] = 0x00;
                data_bytes[3] = 0x00;
                data_bytes[4] = 0x00;
                data_bytes[6] = 0xFF;
                data_bytes[8] = 0x00;
                data_bytes[9] = 0x00;
                data_bytes[L3] = 0;
                data_bytes[L4] =0;
                data_bytes[5] = 0;
                data_bytes[7] = 0;
                usb = USB_Transfer(device, data_bytes, ref result_bytes);
                if (usb != 0)
                {
                    if (page == 0) ShowMsg(device, "SYS CMD Fail - Read SRAM", false);
                    else Msg.Text = "SYS CMD Fail - Read SRAM";
                    return 1;
                }

                Int32 Add = 0;
                for (Int32 j = 0; j < 128; j++)
                {
                    // On a timeout here, the text is appended to Msg rather than replacing it, and
                    // the method returns 5.
                    if (!CheckRAM(device, 500))
                    {
                        Msg.Text += "Read SRAM timeout";
                        return 5;
                    }

                    data_bytes[0] = 0x00;
                    data_bytes[1] = 0x00;
                    data_bytes[2] = 0x00;
                    data_bytes[3] = 0x00;
                    data_bytes[4] = 0x00;
                    data_bytes[6] = 0xC9;
                    data_bytes[8] = 0x00;
                    data_bytes[9] = 0x80;
                    data_bytes[L3] = 0;
                    data_bytes[L4] =0;
                    data_bytes[5] = 0;
                    data_bytes[7] = 0;
                    usb = USB_Transfer(device, data_bytes, data_bytes, ref result_bytes, 32768);
                    if (usb != 0)
                    {
                        if (page == 0) ShowMsg(device, "SYS CMD Fail - Read DMA", false);
                        else Msg.Text = "SYS CMD Fail - Read DMA";
                        return 1;
                    }
                    // Add places each 32768-byte block directly after the previous one in data.
                    Array.Copy(result_bytes, 0, data, Add, 32768);
                    Add += 32768;
                }

                read_index = l;
                // The expected bytes are rebuilt the same way they were written: the pattern byte
                // at i % 512 plus the pass number l.
                for (Int32 i = 0, C = 0; i < 4194304; i += 4, read_index++)
                {
                    C = i % 512;
                    if ((data[i] != (byte)(sram_qc[C] + l) ||
                        data[i + 1] != (byte)(sram_qc[C + 1] + l) ||
                        data[i + 2] != (byte)(sram_qc[C + 2] + l) ||
                        data[i + 3] != (byte)(sram_qc[C + 3] + l)))
                    {
                        // Only page 2 shows the message. It prints the expected word and then the
                        // word read, both most significant byte first.
                        if (page == 2) Msg.Text = "1st SRAM is error ! Index = 0x" + sram_qc[C + 3].ToString("X2")
                            + sram_qc[C + 2].ToString("X2") + sram_qc[C + 1].ToString("X2") + sram_qc[C].ToString("X2")
                            + " Read = 0x" + data[i + 3].ToString("X2") + data[i + 2].ToString("X2") + data[i + 1].ToString("X2") + data[i].ToString("X2");
                        // Error = 1 replaces any earlier value, while the second half uses OR. On
                        // page 0 the test goes on to the second half. On any other page the method
                        // returns 0 at once, skipping the second half and all remaining passes.
                        Error = 1;
                        if (page == 0) break;
                        else return 0;
                    }
                }

                // Add is reset so the second half overwrites the same data buffer.
                Add = 0;
                // The second read is the same 0x05 command, but with byte 1 = 0xee.
                data_bytes[0] = 0x05;
                data_bytes[1] = 0xee;
                data_bytes[2] = 0x00;
                data_bytes[3] = 0x00;
                data_bytes[4] = 0x00;
                data_bytes[6] = 0xFF;
                data_bytes[8] = 0x00;
                data_bytes[9] = 0x00;
                data_bytes[L3] = 0;
                data_bytes[L4] =0;
                data_bytes[5] = 0;
                data_bytes[7] = 0;
                usb = USB_Transfer(device, data_bytes, ref result_bytes);
                if (usb != 0)
                {
                    if (page == 0) ShowMsg(device, "SYS CMD Fail - Read SRAM", false);
                    else Msg.Text = "SYS CMD Fail - Read SRAM";
                    return 1;
                }
                for (Int32 j = 0; j < 128; j++)
                {
                    // Unlike the first half, a timeout here returns 5 without adding any text.
                    if (!CheckRAM(device, 500))
                    {
                        return 5;
                    }

                    data_bytes[0] = 0x00;
                    data_bytes[1] = 0x00;
                    data_bytes[2] = 0x00;
                    data_bytes[3] = 0x00;
                    data_bytes[4] = 0x00;
                    data_bytes[6] = 0xC9;
                    data_bytes[8] = 0x00;
                    data_bytes[9] = 0x80;
                    data_bytes[L3] = 0;
                    data_bytes[L4] =0;
                    data_bytes[5] = 0;
                    data_bytes[7] = 0;
                    usb = USB_Transfer(device, data_bytes, data_bytes, ref result_bytes, 32768);
                    if (usb != 0)
                    {
                        if (page == 0) ShowMsg(device, "SYS CMD Fail - Read DMA", false);
                        else Msg.Text = "SYS CMD Fail - Read DMA";
                        return 1;
                    }
                    Array.Copy(result_bytes, 0, data, Add, 32768);
                    Add += 32768;
                }

                for (Int32 i = 0, C = 0; i < 4194304; i += 4, read_index++)
                {
                    C = i % 512;
                    if ((data[i] != (byte)(sram_qc[C] + l) ||
                        data[i + 1] != (byte)(sram_qc[C + 1] + l) ||
                        data[i + 2] != (byte)(sram_qc[C + 2] + l) ||
                        data[i + 3] != (byte)(sram_qc[C + 3] + l)))
                    {
                        if (page == 2) Msg.Text = "2st SRAM is error ! Index = 0x" + sram_qc[C + 3].ToString("X2")
                            + sram_qc[C + 2].ToString("X2") + sram_qc[C + 1].ToString("X2") + sram_qc[C].ToString("X2")
                            + " Read = 0x" + data[i + 3].ToString("X2") + data[i + 2].ToString("X2") + data[i + 1].ToString("X2") + data[i].ToString("X2");
                        // Bit 2 records a second-half mismatch. The break ends only this
                        // comparison, and the outer loop goes on to the next pass.
                        Error |= 2;
                        break;
                    }
                }
            }

            // Error is not cleared between passes, so it summarizes the whole run. The codes are:
            // both bits set gives 4, only bit 2 gives 2, only bit 1 gives 3, none gives 0. Every
            // page other than 0 returns 0 here.
            if (page == 0)
            {
                if (Error == 0) return 0;
                if ((Error & 3) == 3) { return 4; }

                if ((Error & 2) == 2) {  return 2; }
                if ((Error & 1) == 1) { return 3; }
            }
            return 0;
        }

        /// <summary>
        /// Tests the SRAM of every socket whose bit is set in sockets, where bit j is socket j, and
        /// writes a result string to LCU_SRAM[j]. Sockets with a clear bit keep their earlier
        /// strings. USB_Transfer results are not checked in this method; decisions rest only on
        /// buf[1].
        /// </summary>
        private void Check_LCU_Sram(Int32 device, byte sockets)
        {
            byte[] data = new byte[12];
            byte[] buf = new byte[12];

            // The full socket mask is selected first, so the setup commands that follow reach all
            // the chosen sockets together.
            data[0] = 0x07;
            data[1] = sockets;
            data[2] = 0;
            data[3] = 0;
            data[4] = 0;
            data[6] = 0xFF;
            data[8] = 0;
            data[9] = 0;
            data[L3] = 0;
            data[L4] =0;
            data[5] = 0;
            data[7] = 0;
            USB_Transfer(device, data, ref buf);

            // Four setup commands follow in this order: 0x0f, 0x10, 0x03 with byte 1 = 0x01, and
            // 0x0a with byte 3 = 0x0a. The first wait begins only after all four.
            data[0] = 0x0f;
            data[1] = 0;
            data[2] = 0;
            data[3] = 0;
            data[4] = 0;
            data[6] = 0xFD;
            data[8] = 0;
            data[9] = 0;
            data[L3] = 0;
            data[L4] =0;
            data[5] = 0;
            data[7] = 0;
            USB_Transfer(device, data, ref buf);

            data[0] = 0x10;
            data[1] = 0;
            data[2] = 0;
            data[3] = 0;
            data[4] = 0;
            data[6] = 0xFD;
            data[8] = 0;
            data[9] = 0;
            data[L3] = 0;
            data[L4] =0;
            data[5] = 0;
            data[7] = 0;
            USB_Transfer(device, data, ref buf);

            data[0] = 0x03;
            data[1] = 0x01;
            data[2] = 0;
            data[3] = 0;
            data[4] = 0;
            data[6] = 0xFD;
            data[8] = 0;
            data[9] = 0;
            data[L3] = 0;
            data[L4] =0;
            data[5] = 0;
            data[7] = 0;
            USB_Transfer(device, data, ref buf);

            data[0] = 0x0a;
            data[1] = 0; 
            data[2] = 0;
            data[3] = 0x0a;
            data[4] = 0;
            data[6] = 0xFD;
            data[8] = 0;
            data[9] = 0;
            data[L3] = 0;
            data[L4] =0;
            data[5] = 0;
            data[7] = 0;
            USB_Transfer(device, data, ref buf);

            // i is declared outside the loop so its final value can show afterwards whether the
            // wait ended early.
            int i = 0;

            // The loop polls with 0x88 up to 200 times, sleeping 10 ms between tries, which is
            // about 2 s plus transfer time. The wait ends when buf[1] is 0x52.
            for (; i < 200; i++)
            {
                data[0] = 0x88;
                data[1] = 0;
                data[2] = 0;
                data[3] = 0;
                data[4] = 0;
                data[6] = 0xFE;
                data[8] = 0;
                data[9] = 0;
                data[L3] = 0;
                data[L4] =0;
                data[5] = 0;
                data[7] = 0;
                USB_Transfer(device, data, ref buf);
                if (buf[1] == 0x52)
                {
                    break;
                }
                System.Threading.Thread.Sleep(10);
            }
            // i reaches 200 only if no poll saw 0x52, because the break leaves i below 200.
            if (i == 200)
            {
                for (int j = 0; j < 8; j++)
                {
                    if ((sockets & (1 << j)) != 0) LCU_SRAM[j] = "LCU Busy timeout";
                }
            }
            else
            {
                // The second phase sends 0x0a with byte 3 = 0x0b and then waits up to 400 polls,
                // about 4 s.
                data[0] = 0x0a;
                data[1] = 0;
                data[2] = 0;
                data[3] = 0x0b;
                data[4] = 0;
                data[6] = 0xFD;
                data[8] = 0;
                data[9] = 0;
                data[L3] = 0;
                data[L4] =0;
                data[5] = 0;
                data[7] = 0;
                USB_Transfer(device, data, ref buf);

                for (i = 0; i < 400; i++)
                {
                    data[0] = 0x88;
                    data[1] = 0;
                    data[2] = 0;
                    data[3] = 0;
                    data[4] = 0;
                    data[6] = 0xFE;
                    data[8] = 0;
                    data[9] = 0;
                    data[L3] = 0;
                    data[L4] =0;
                    data[5] = 0;
                    data[7] = 0;
                    USB_Transfer(device, data, ref buf);
                    if (buf[1] == 0x52)
                    {
                        break;
                    }
                    System.Threading.Thread.Sleep(10);
                }

                if (i == 400)
                {
                    for (int j = 0; j < 8; j++)
                    {
                        if ((sockets & (1 << j)) != 0) LCU_SRAM[j] = "LCU Busy timeout";
                    }

                }
                else
                {
                    // Each selected socket is addressed alone with a one-bit mask; for example, j
                    // = 2 sends 0x04. Then a 0x02 command with byte 6 = 0xFC is sent, and bit 0 of
                    // buf[1] decides Pass or Fail.
                    for (int j = 0; j < 8; j++)
                    {
                        if ((sockets & (1 << j)) != 0)
                        {
                            data[0] = 0x07;
                            data[1] = (byte)(0x1 << j);
                            data[2] = 0;
                            data[3] = 0;
                            data[4] = 0;
                            data[6] = 0xFF;
                            data[8] = 0;
                            data[9] = 0;
                            data[L3] = 0;
                            data[L4] =0;
                            data[5] = 0;
                            data[7] = 0;
                            USB_Transfer(device, data, ref buf);
                            data[0] = 0x02;
                            data[1] = 0;
                            data[2] = 0;
                            data[3] = 0;
                            data[4] = 0;
                            data[6] = 0xFC;
                            data[8] = 0;
                            data[9] = 0;
                            data[L3] = 0;
                            data[L4] =0;
                            data[5] = 0;
                            data[7] = 0;
                            USB_Transfer(device, data, ref buf);
                            if ((buf[1] & 0x01) == 0x01)
                                LCU_SRAM[j] = "LCU SRAM Pass";
                            else
                                LCU_SRAM[j] = "LCU SRAM Fail";
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Checks each socket selected in sockets one at a time. First it reads an ID byte and
        /// compares it with 0x11; only when the ID matches does it read a second status byte to
        /// fill LCU_F50M.
        /// </summary>
        private void Check_LCU_50M(Int32 device, byte sockets)
        {
            byte[] data = new byte[12];
            byte[] buf = new byte[12];
            byte PinID = 0x11;

            for (int i = 0; i < 8; i++) 
            {
                if ((sockets & (1 << i)) != 0)
                {
                    data[0] = 0x07;
                    data[1] = (byte)(0x1 << i);
                    data[2] = 0;
                    data[3] = 0;
                    data[4] = 0;
                    data[6] = 0xFF;
                    data[8] = 0;
                    data[9] = 0;
                    data[L3] = 0;
                    data[L4] =0;
                    data[5] = 0;
                    data[7] = 0;
                    USB_Transfer(device, data, ref buf);
                    data[0] = 0x0d;
                    data[1] = 0;
                    data[2] = 0;
                    data[3] = 0;
                    data[4] = 0;
                    data[6] = 0xFC;
                    data[8] = 0;
                    data[9] = 0;
                    data[L3] = 0;
                    data[L4] =0;
                    data[5] = 0;
                    data[7] = 0;
                    USB_Transfer(device, data, ref buf);

                    // On a match the label reads "LCU PINID 11h". On a mismatch only LCU_PINID
                    // changes, and LCU_F50M[i] keeps whatever it held before.
                    if (buf[1] == PinID)
                    {
                        LCU_PINID[i] = "LCU PINID " + PinID.ToString("X2") + "h" ;

                        data[0] = 0x0e;
                        data[1] = 0;
                        data[2] = 0;
                        data[3] = 0;
                        data[4] = 0;
                        data[6] = 0xFC;
                        data[8] = 0;
                        data[9] = 0;
                        data[L3] = 0;
                        data[L4] =0;
                        data[5] = 0;
                        data[7] = 0;
                        USB_Transfer(device, data, ref buf);
                        // This is an exact comparison with 0x4, not a bit test; any other byte
                        // counts as Fail.
                        if (buf[1] == 0x4)
                            LCU_F50M[i] = "LCU F50M Pass";
                        else
                            LCU_F50M[i] = "LCU F50M Fail";
                    }
                    else
                        LCU_PINID[i] = "NONE LCU PINID";
                }
            }
        }

        /// <summary>
        /// Toggles VPP1 for all sockets. The button text shows the next action: pressing "ON" sends
        /// 0x0F and relabels the button "OFF", turning every VPP1 box red.
        /// </summary>
        private void VPP1_ALL_btn_Click(object sender, EventArgs e)
        {
            byte SetValue = 0;
            Int32 device = 0;
            Int32 usb;
            byte[] buf = new byte[12];
            byte[] data = new byte[12];

            device = Check_Bank_Select();
            if (device == 4) return;

            // The button text and colors change before any command is sent, so they show the
            // request rather than a confirmed device state.
            if (VPP1_ALL_btn.Text == "ON")
            {
                VPP1_ALL_btn.Text = "OFF";
                SetValue = 0x0F;
                for (int i = 0; i < 8; i++)
                {
                    VPP1[i].BackColor = Color.Red;
                }
            }
            else
            {
                VPP1_ALL_btn.Text = "ON";
                SetValue = 0x00;
                for (int i = 0; i < 8; i++)
                {
                    VPP1[i].BackColor = SystemColors.Control;
                }
            }

            // Every VPP handler in this file first selects with mask 0x03. If that select fails,
            // the handler returns before sending the VPP command.
            data[0] = 0x07;
            data[1] = 0x03;
            data[2] = 0;
            data[3] = 0;
            data[4] = 0;
            data[6] = 0xFF;
            data[8] = 0;
            data[9] = 0;
            data[L3] = 0;
            data[L4] =0;
            data[5] = 0;
            data[7] = 0;
            usb = USB_Transfer(device, data, ref buf);
            if (usb != 0)
            {
                if (page == 0) ShowMsg(device, "SYS CMD Fail - Select LCU", false);
                else Msg.Text = "SYS CMD Fail - Select LCU";
                return;
            }

            // 0x04 with byte 6 = 0xFD is the "Set VPP1" command, not the 0x04/0xFF reset. Bytes 1
            // and 2 each take four socket bits, so 0x0F in both sets all eight.
            data[0] = 0x04;
            data[1] = SetValue;
            data[2] = SetValue;
            data[3] = 0;
            data[4] = 0;
            data[6] = 0xFD;
            data[8] = 0;
            data[9] = 0;
            data[L3] = 0;
            data[L4] =0;
            data[5] = 0;
            data[7] = 0;
            usb = USB_Transfer(device, data, ref buf);
            if (usb != 0)
            {
                if (page == 0) ShowMsg(device, "SYS CMD Fail - Set VPP1", false);
                else Msg.Text = "SYS CMD Fail - Set VPP1";
            }
        }
        /// <summary>
        /// Toggles VPP2 for all sockets, working like the VPP1 toggle but sending command 0x05 and
        /// updating the VPP2 boxes.
        /// </summary>
        private void VPP2_ALL_btn_Click(object sender, EventArgs e)
        {
            byte SetValue = 0;
            Int32 device = 0;
            Int32 usb;
            byte[] buf = new byte[12];
            byte[] data = new byte[12];

            device = Check_Bank_Select();
            if (device == 4) return;

            if (VPP2_ALL_btn.Text == "ON")
            {
                VPP2_ALL_btn.Text = "OFF";
                SetValue = 0x0F;
                for (int i = 0; i < 8; i++)
                {
                    VPP2[i].BackColor = Color.Red;
                }
            }
            else
            {
                VPP2_ALL_btn.Text = "ON";
                SetValue = 0x00;
                for (int i = 0; i < 8; i++)
                {
                    VPP2[i].BackColor = SystemColors.Control;
                }
            }

            data[0] = 0x07;
            data[1] = 0x03;
            data[2] = 0;
            data[3] = 0;
            data[4] = 0;
            data[6] = 0xFF;
            data[8] = 0;
            data[9] = 0;
            data[L3] = 0;
            data[L4] =0;
            data[5] = 0;
            data[7] = 0;
            usb = USB_Transfer(device, data, ref buf);
            if (usb != 0)
            {
                if (page == 0) ShowMsg(device, "SYS CMD Fail - Select LCU", false);
                else Msg.Text = "SYS CMD Fail - Select LCU";
                return;
            }

            // 0x05 with byte 6 = 0xFD sets VPP2. The SRAM test uses 0x05 with 0xFF for its reads.
            data[0] = 0x05;
            data[1] = SetValue;
            data[2] = SetValue;
            data[3] = 0;
            data[4] = 0;
            data[6] = 0xFD;
            data[8] = 0;
            data[9] = 0;
            data[L3] = 0;
            data[L4] =0;
            data[5] = 0;
            data[7] = 0;
            usb = USB_Transfer(device, data, ref buf);
            if (usb != 0)
            {
                if (page == 0) ShowMsg(device, "SYS CMD Fail - Set VPP2", false);
                else Msg.Text = "SYS CMD Fail - Set VPP2";
            }
        }

        /// <summary>
        /// Builds an 8-bit mask from the VPP1 check boxes, with box i as bit i, and sends it as two
        /// 4-bit halves.
        /// </summary>
        private void VPP1_EN_btn_Click(object sender, EventArgs e)
        {
            Int32 device = 0;
            byte set_vpp = 0;
            Int32 usb;
            byte[] buf = new byte[12];
            byte[] data = new byte[12];

            device = Check_Bank_Select();
            if (device == 4) return;

            for (int i = 0; i < 8; i++)
            {
                // For example, with boxes 0, 2 and 5 checked, set_vpp becomes 0x25.
                if (VPP1[i].Checked) set_vpp |= (byte)(1 << i);
            }

            data[0] = 0x07;
            data[1] = 0x03;
            data[2] = 0;
            data[3] = 0;
            data[4] = 0;
            data[6] = 0xFF;
            data[8] = 0;
            data[9] = 0;
            data[L3] = 0;
            data[L4] =0;
            data[5] = 0;
            data[7] = 0;
            usb = USB_Transfer(device, data, ref buf);
            if (usb != 0)
            {
                if (page == 0) ShowMsg(device, "SYS CMD Fail - Select LCU", false);
                else Msg.Text = "SYS CMD Fail - Select LCU";
                return;
            }

            data[0] = 0x04;
            // Bits 0 to 3 go in byte 1 and bits 4 to 7 in byte 2. For 0x25 that gives 0x05 and
            // 0x02. This matches the 0x0F/0x0F layout of the toggle handler.
            data[1] = (byte)(set_vpp & 0x0F);
            data[2] = (byte)((set_vpp >> 4) & 0x0F);
            data[3] = 0;
            data[4] = 0;
            data[6] = 0xFD;
            data[8] = 0;
            data[9] = 0;
            data[L3] = 0;
            data[L4] =0;
            data[5] = 0;
            data[7] = 0;
            usb = USB_Transfer(device, data, ref buf);
            if (usb != 0)
            {
                if (page == 0) ShowMsg(device, "SYS CMD Fail - Set VPP1", false);
                else Msg.Text = "SYS CMD Fail - Set VPP1";
            }
        }
        /// <summary>
        /// Does the same as the VPP1 enable handler for the VPP2 boxes, using command 0x05.
        /// </summary>
        private void VPP2_EN_btn_Click(object sender, EventArgs e)
        {
            Int32 device = 0;
            byte set_vpp = 0;
            Int32 usb;
            byte[] buf = new byte[12];
            byte[] data = new byte[12];

            device = Check_Bank_Select();
            if (device == 4) return;

            for (int i = 0; i < 8; i++)
            {
                if (VPP2[i].Checked) set_vpp |= (byte)(1 << i);
            }

            data[0] = 0x07;
            data[1] = 0x03;
            data[2] = 0;
            data[3] = 0;
            data[4] = 0;
            data[6] = 0xFF;
            data[8] = 0;
            data[9] = 0;
            data[L3] = 0;
            data[L4] =0;
            data[5] = 0;
            data[7] = 0;
            usb = USB_Transfer(device, data, ref buf);
            if (usb != 0)
            {
                if (page == 0) ShowMsg(device, "SYS CMD Fail - Select LCU", false);
                else Msg.Text = "SYS CMD Fail - Select LCU";
                return;
            }

            data[0] = 0x05;
            // The split is the same as for VPP1: low nibble in byte 1, high nibble in byte 2.
            data[1] = (byte)(set_vpp & 0x0F);
            data[2] = (byte)((set_vpp >> 4) & 0x0F);
            data[3] = 0;
            data[4] = 0;
            data[6] = 0xFD;
            data[8] = 0;
            data[9] = 0;
            data[L3] = 0;
            data[L4] =0;
            data[5] = 0;
            data[7] = 0;
            usb = USB_Transfer(device, data, ref buf);
            if (usb != 0)
            {
                if (page == 0) ShowMsg(device, "SYS CMD Fail - Set VPP2", false);
                else Msg.Text = "SYS CMD Fail - Set VPP2";
            }
        }

        /// <summary>
        /// Steps byte 1 of command 0x18 through 0 to 7, pausing 400 ms after each. That is about
        /// 3.2 s of Thread.Sleep on the UI thread with no DoEvents, so the form does not respond
        /// meanwhile.
        /// </summary>
        private void neon_btn_Click(object sender, EventArgs e)
        {
            Int32 device = 0;
            int usb;
            byte[] buf = new byte[12];
            byte[] data = new byte[12];

            device = Check_Bank_Select();
            if (device == 4) return;

            for (int i = 0; i < 8; i++)
            {
                data[0] = 0x18;
                data[1] = (byte)i;
                data[2] = 0;
                data[3] = 0;
                data[4] = 0;
                data[6] = 0xFE;
                data[8] = 0;
                data[9] = 0;
                data[L3] = 0;
                data[L4] =0;
                data[5] = 0;
                data[7] = 0;
                usb = USB_Transfer(device, data, ref buf);
                // The first failed transfer reports "Set SYS LED", and the remaining steps are not
                // sent.
                if (usb != 0)
                {
                    if (page == 0) ShowMsg(device, "SYS CMD Fail - Set SYS LED", false);
                    else Msg.Text = "SYS CMD Fail - Set SYS LED";
                    return;
                }
                System.Threading.Thread.Sleep(400);
            }
        }
    }
}
