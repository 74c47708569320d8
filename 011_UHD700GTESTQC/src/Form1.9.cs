/*
 * Exercises the DMA paths of a USB-attached test board by sending 12-byte command packets through
 * USB_Transfer and checking the status bytes that come back. Test_DMA_W_SR writes a counter
 * pattern into board memory. It then checks, for six shrinking sizes, that each selected LCU
 * reports done and echoes the size. LCU_DMA_W streams 8 MiB and collects a per-unit pass mask.
 * Test_DMA_R_SR reads blocks back once CheckRAM reports ready and compares them with the same
 * pattern. The shared page field decides whether results go to ShowMsg or straight into Msg.Text.
 */
using System;
using System.Threading;
using System.Windows;
using Application = System.Windows.Forms.Application;
using System.Windows.Forms;
using System.Security.Cryptography;
using CyUSB;
using Microsoft.Win32.SafeHandles;
using System.Globalization;

namespace UHD_700G_TEST_QC
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Command code sent in byte 0 for the "Set LCU DMA Size" step by both the write and read
        /// tests; the packet carries half the current block size (size &gt;&gt; 1).
        /// </summary>
        const int CONSTANT_14 = 14;

        /// <summary>
        /// Returns false at the first transfer that does not return Pass, or at the first size
        /// whose readback check fails. Returns true only after all six sizes pass. The select value
        /// goes unchanged into the Select LCU packet, and its bit 0x02 also turns on the right-hand
        /// check.
        /// </summary>
        bool Test_DMA_W_SR(int device, byte select)
        {
            int status = 0;            
            uint counter = 0;
            ulong length = 0;
            uint buffer_index_address = 0;
            byte[] Buffer = new byte[65536 * 1];
            byte high, low;
            // Block size under test, halved each pass: 64, 32, 16, 8, 4, 2. The page 2 labels
            // divide it by 4 to get K, so 64 shows as 16K and the last pass (2) shows as 512.
            byte u = 64;
            // Packet layout: byte 0 holds the command code. Byte 6 differs between command groups
            // (0xFF, 0xFE, 0xFD, 0xFC) and the bulk write and read packets (0xCA, 0xC9). Bytes
            // 8..11 hold a little-endian length where one is used. The failure message next to
            // each transfer names its step.
            byte[] Out_buf = new byte[8 + 4];
            // Every transfer overwrites In_buf with its reply, so a status byte must be copied out
            // before the next transfer.
            byte[] In_buf = new byte[8 + 4];
           

            byte[] data = new byte[65536];

            // Page 0 reports through ShowMsg for the device. Any other page writes Msg.Text
            // directly and calls DoEvents so the label repaints before the blocking USB calls
            // start.
            if (page == 0)
                ShowMsg(device, "Verify Test ...", false);
            else{
                Msg.Text = "Verify Test ";
                InformationLabel.Text = string.Empty;
                Application.DoEvents();
            }

            // Reset System FPGA (command 0x04, group 0xFF) runs before memory is loaded.
            Out_buf[0] = 0x04;
            Out_buf[1] = 0x00;
            Out_buf[2] = 0x00;
            Out_buf[3] = 0x0;
            Out_buf[4] = 0x00;
            Out_buf[6] = 0xFF;
            Out_buf[8] = 0;
            Out_buf[9] = 0;
            Out_buf[10] = 0;
            Out_buf[11] = 0;
            Out_buf[5] = 0x00;
            Out_buf[7] = 0;

            // Each failing transfer reports its step name, through ShowMsg on page 0 or in
            // Msg.Text otherwise, and returns false at once, so the steps after it do not run.
            status = USB_Transfer(device, Out_buf, ref In_buf);
            if (status != Pass)
            {
                if (page == 0)
                    ShowMsg(device, "SYS CMD Fail - Reset System FPGA", false);
                else
                    Msg.Text = "SYS CMD Fail - Reset System FPGA";
				return false;
			}

            // Single pass that writes one 64 KiB chunk. counter and length keep running across
            // passes, so more passes would continue the pattern at the next address rather than
            // repeat it.
            for (int k = 0; k < (1); ++k)
            {
                // Fills the chunk with consecutive 32-bit little-endian words: counter 0 gives 00
                // 00 00 00 and counter 1 gives 01 00 00 00. The chunk ends with word 16383, which
                // is FF 3F 00 00.
                for (int j = 0; j < 65536; j += 4, ++counter)
                {
                    data[j] = (byte)(counter);
                    data[j + 1] = (byte)(counter >> 8);
                    data[j + 2] = (byte)(counter >> 16);
                    data[j + 3] = (byte)(counter >> 24);
                }

                // Target address as a word index, length / 4: 0 for the first chunk, 16384
                // (0x4000) for a second one. Bytes 2..4 carry its low 24 bits.
                buffer_index_address = (uint)(length / 4);

                Out_buf[0] = 0x00;
                Out_buf[1] = 0x00;
                Out_buf[2] = (byte)(buffer_index_address);
                Out_buf[3] = (byte)(buffer_index_address >> 8);
                Out_buf[4] = (byte)(buffer_index_address >> 16);
                Out_buf[6] = 0xCA;
                Out_buf[8] = 0x00;
                Out_buf[9] = 0;
                // Bytes 8..11 form the little-endian length. A 1 in byte 10 is 0x00010000 = 65536,
                // which matches the count passed to USB_Transfer below.
                Out_buf[10] = 1;
                Out_buf[11] = 0;
                Out_buf[5] = 0x00;
                Out_buf[7] = 0;

                status = USB_Transfer(device, Out_buf, data, ref In_buf, 65536);
                if (status != Pass)
                {
                    if (page == 0)
                        ShowMsg(device, "SYS CMD Fail - Write DMA", false);
                    else
                        Msg.Text = "SYS CMD Fail - Write DMA";
					return false;
                }

                length += 65536;
            }

            // Each pass rebuilds the LCU setup from reset at the current size u and then reads the
            // unit's status. The final check compares the echoed byte with the u written by Set
            // register, so that step must come before DoCommand and the reads.
            for (int k = 0; k < 6; ++k) //16K to 512
            {
                Out_buf[0] = 0x04;
                Out_buf[1] = 0x00;
                Out_buf[2] = 0x00;
                Out_buf[3] = 0x0;
                Out_buf[4] = 0x00;
                Out_buf[6] = 0xFF;
                Out_buf[8] = 0;
                Out_buf[9] = 0;
                Out_buf[10] = 0;
                Out_buf[11] = 0;
                Out_buf[5] = 0x00;
                Out_buf[7] = 0;

                status = USB_Transfer(device, Out_buf, ref In_buf);
                if (status != Pass)
                {
                    if (page == 0)
                        ShowMsg(device, "SYS CMD Fail - Reset System FPGA", false);
                    else
                        Msg.Text = "SYS CMD Fail - Reset System FPGA";
					return false;
				}

                // Set LCU DMA Size with u >> 1 in byte 2: 32 on the first pass, down to 1 on the
                // last.
                Out_buf[0] = (byte)CONSTANT_14;
                Out_buf[1] = 0x00;
                Out_buf[2] = (byte)(u >> 1);
                Out_buf[3] = 0x00;
                Out_buf[4] = 0x00;
                Out_buf[6] = 0xFF;
                Out_buf[8] = 0;
                Out_buf[9] = 0;
                Out_buf[10] = 0;
                Out_buf[11] = 0;
                Out_buf[5] = 0x00;
                Out_buf[7] = 0;

                status = USB_Transfer(device, Out_buf, ref In_buf);
                if (status != Pass)
                {
                    if (page == 0)
                        ShowMsg(device, "SYS CMD Fail - Set LCU DMA Size", false);
                    else
                        Msg.Text = "SYS CMD Fail - Set LCU DMA Size";
					return false;
				}

                Out_buf[0] = 13;
                Out_buf[1] = 0x01;
                Out_buf[2] = 0x00;
                Out_buf[3] = 0x00;
                Out_buf[4] = 0x00;
                Out_buf[6] = 0xFF;
                Out_buf[8] = 0;
                Out_buf[9] = 0;
                Out_buf[10] = 0;
                Out_buf[11] = 0;
                Out_buf[5] = 0x00;
                Out_buf[7] = 0;

                status = USB_Transfer(device, Out_buf, ref In_buf);
                if (status != Pass)
                {
                    if (page == 0)
                        ShowMsg(device, "SYS CMD Fail - SRAM_MSB Dis", false);
                    else
                        Msg.Text = "SYS CMD Fail - SRAM_MSB Dis";
					return false;
				}

                // SRAM To FIFO (0x7F, group 0xFE) runs after the size is set and before the LCU
                // reset, on every pass.
                Out_buf[0] = 0x7F;
                Out_buf[1] = 0x01;
                Out_buf[2] = 0x00;
                Out_buf[3] = 0;
                Out_buf[4] = 0x00;
                Out_buf[6] = 0xFE;
                Out_buf[8] = 0;
                Out_buf[9] = 0;
                Out_buf[10] = 0;
                Out_buf[11] = 0;
                Out_buf[5] = 0x00;
                Out_buf[7] = 0;

                status = USB_Transfer(device, Out_buf, ref In_buf);
                if (status != Pass)
                {
                    if (page == 0)
                        ShowMsg(device, "SYS CMD Fail - SRAM To FIFO", false);
                    else
                        Msg.Text = "SYS CMD Fail - SRAM To FIFO";
					return false;
				}

                Out_buf[0] = 0x03;
                Out_buf[1] = 0x00;
                Out_buf[2] = 0x00;
                Out_buf[3] = 0x00;
                Out_buf[4] = 0x00;
                Out_buf[6] = 0xFF;
                Out_buf[8] = 0;
                Out_buf[9] = 0;
                Out_buf[10] = 0;
                Out_buf[11] = 0;
                Out_buf[5] = 0x00;
                Out_buf[7] = 0;

                status = USB_Transfer(device, Out_buf, ref In_buf);
                if (status != Pass)
                {
                    if (page == 0)
                        ShowMsg(device, "SYS CMD Fail - Reset LCU", false);
                    else
                        Msg.Text = "SYS CMD Fail - Reset LCU";
					return false;
				}

                // Set DUT Max reuses command 0x03 but puts 0x08 in byte 1 and uses group 0xFE. The
                // Reset LCU just before it uses 0x00 and group 0xFF.
                Out_buf[0] = 0x03;
                Out_buf[1] = 0x08;
                Out_buf[2] = 0x00;
                Out_buf[3] = 0x00;
                Out_buf[4] = 0x00;
                Out_buf[6] = 0xFE;
                Out_buf[8] = 0;
                Out_buf[9] = 0;
                Out_buf[10] = 0;
                Out_buf[11] = 0;
                Out_buf[5] = 0x00;
                Out_buf[7] = 0;

                status = USB_Transfer(device, Out_buf, ref In_buf);
                if (status != Pass)
                {
                    if (page == 0)
                        ShowMsg(device, "SYS CMD Fail - Set DUT Max", false);
                    else
                        Msg.Text = "SYS CMD Fail - Set DUT Max";
					return false;
				}

                // The whole select value goes into byte 1 here. LCU_DMA_W's result loop instead
                // selects one bit at a time.
                Out_buf[0] = 0x07;
                Out_buf[1] = select;
                Out_buf[2] = 0x00;
                Out_buf[3] = 0x00;
                Out_buf[4] = 0x00;
                Out_buf[6] = 0xFF;
                Out_buf[8] = 0;
                Out_buf[9] = 0;
                Out_buf[10] = 0;
                Out_buf[11] = 0;
                Out_buf[5] = 0x00;
                Out_buf[7] = 0;

                status = USB_Transfer(device, Out_buf, ref In_buf);
                if (status != Pass)
                {
                    if (page == 0)
                        ShowMsg(device, "SYS CMD Fail - Select LCU", false);
                    else
                        Msg.Text = "SYS CMD Fail - Select LCU";
					return false;
				}

                // Set register puts u in byte 2. This is the value expected back in In_buf[2] for
                // the left unit and In_buf[4] for the right.
                Out_buf[0] = 1;
                Out_buf[1] = 0;
                Out_buf[2] = u;
                Out_buf[3] = 0;
                Out_buf[4] = 0;
                Out_buf[6] = 0xFD;
                Out_buf[8] = 0;
                Out_buf[9] = 0;
                Out_buf[10] = 0;
                Out_buf[11] = 0;
                Out_buf[5] = 0x00;
                Out_buf[7] = 0;

                status = USB_Transfer(device, Out_buf, ref In_buf);
                if (status != Pass)
                {
                    if (page == 0)
                        ShowMsg(device, "SYS CMD Fail - Set regster", false);
                    else
                        Msg.Text = "SYS CMD Fail - Set regster";
					return false;
				}

                // DoCommand with 0xC0 in byte 4; Test_DMA_R_SR issues the same command with 0x80.
                Out_buf[0] = DoCommand;
                Out_buf[1] = 0x00;
                Out_buf[2] = 0x00;
                Out_buf[3] = 0x00;
                Out_buf[4] = 0xC0;
                Out_buf[6] = 0xFD;
                Out_buf[8] = 0;
                Out_buf[9] = 0;
                Out_buf[10] = 0;
                Out_buf[11] = 0;
                Out_buf[5] = 0x00;
                Out_buf[7] = 0;

                status = USB_Transfer(device, Out_buf, ref In_buf);
                if (status != Pass)
                {
                    if (page == 0)
                        ShowMsg(device, "SYS CMD Fail - DoCommand", false);
                    else
                        Msg.Text = "SYS CMD Fail - DoCommand";
					return false;
				}

                // Short pause between starting the command and reading its status.
                Thread.Sleep(1);

                // Status read (command 2, group 0xFC). Only bits 0x04 and 0x40 of reply byte 1 are
                // used.
                Out_buf[0] = 2;
                Out_buf[1] = 0x00;
                Out_buf[2] = 0x00;
                Out_buf[3] = 0x00;
                Out_buf[4] = 0x00;
                Out_buf[6] = 0xFC;
                Out_buf[8] = 0;
                Out_buf[9] = 0;
                Out_buf[10] = 0;
                Out_buf[11] = 0;
                Out_buf[5] = 0x00;
                Out_buf[7] = 0;

                status = USB_Transfer(device, Out_buf, ref In_buf);
                if (status != Pass)
                {
                    if (page == 0)
                        ShowMsg(device, "SYS CMD Fail - DoCommand", false);
                    else
                        Msg.Text = "SYS CMD Fail - DoCommand";
					return false;
				}

                // Copied now because the Get Regster transfer below overwrites In_buf. Bit 0x04
                // pairs with the "LCU L" check and bit 0x40 with "LCU R".
                low = (byte)(In_buf[1] & 0x04);
                high = (byte)(In_buf[1] & 0x40);

                // Get Regster (command 1, group 0xFC) returns the echoed size in In_buf[2] for the
                // left check and in In_buf[4] for the right.
                Out_buf[0] = 1;
                Out_buf[1] = 0;
                Out_buf[2] = 0;
                Out_buf[3] = 0;
                Out_buf[4] = 0;
                Out_buf[6] = 0xFC;
                Out_buf[8] = 0;
                Out_buf[9] = 0;
                Out_buf[10] = 0;
                Out_buf[11] = 0;
                Out_buf[5] = 0x00;
                Out_buf[7] = 0;

                status = USB_Transfer(device, Out_buf, ref In_buf);
                if (status != Pass)
                {
                    if (page == 0)
                        ShowMsg(device, "SYS CMD Fail - Get Regster", false);
                    else
                        Msg.Text = "SYS CMD Fail - Get Regster";
					return false;
				}

                // The left unit fails if its flag bit is clear or the echoed byte differs from u;
                // for example, u = 64 with In_buf[2] = 32 fails on the first pass. The failure
                // text is appended to Msg.Text on every page, including page 0.
                if (low == 0 || (In_buf[2] != u))
                {
                    Msg.Text += "LCU L Fail";
                    return false;
					
                }
                else
                {
                    // On page 2 each passing size adds a label: k 0..4 give 16K, 8K, 4K, 2K, 1K,
                    // and k = 5 gives 512.
                    if (page == 2)
                    {
                        if (k == 5)
                            Msg.Text += "512 ";
                        else
                            Msg.Text += (u / 4).ToString() + "K ";
                    }
                }

                // The right unit is checked only when bit 0x02 of select is set; with select = 1
                // only the left check runs.
                if ((select & 0x02) == 0x02)
                {
                    if (high == 0 || (In_buf[4] != u))
                    {
                        Msg.Text += " - LCU R Fail";
						return false;                        
                    }
                    else
                    {
                        if (page == 2)
                        {
                            if (k == 5)
                                Msg.Text += "512 ";
                            else
                                Msg.Text += (u / 4).ToString() + "K ";
                        }
                    }
                }

                // Halving after the checks keeps u in step with k, so pass 5 runs with u = 2.
                u /= 2;
            }
            // Reached only when all six sizes pass for every unit that was checked.
            return true;
        }

        /// <summary>
        /// Returns a bitmask with bit k set for each selected unit k whose result reports bit 0 of
        /// its status byte. A transfer failure also returns 0, which looks the same as every
        /// selected unit failing. LCU_DMA[k] is written only for bits set in select.
        /// </summary>
        byte LCU_DMA_W(int device, byte select)
        {
            byte[] Out_buf = new byte[8 + 4];
            byte[] In_buf = new byte[8 + 4];
            int status = 0;
            byte[] pc = new byte[1024 * 32];
            byte[] data = new byte[1024 * 64];
            uint counter = 0;
            ulong length = 0;
            uint buffer_index_address = 0;
            // Accumulates the pass bits gathered in the final per-unit loop.
            byte block_status_big = 0;

            // Nios is the total pattern size, 8 MiB. N = 8 MiB / 4 MiB = 2, the number of
            // buffer-ready replies the first polling loop waits for.
            ulong Nios = 1024 * 1024 * 8;
            int N = (int)(Nios / (1024 * 1024 * 4));
            int y = 0;

            Out_buf[0] = 0x04;
            Out_buf[1] = 0x00;
            Out_buf[2] = 0x00;
            Out_buf[3] = 0x0;
            Out_buf[4] = 0x00;
            Out_buf[6] = 0xFF;
            Out_buf[8] = 0;
            Out_buf[9] = 0;
            Out_buf[10] = 0;
            Out_buf[11] = 0;
            Out_buf[5] = 0x00;
            Out_buf[7] = 0;

            status = USB_Transfer(device, Out_buf, ref In_buf);
            if (status != Pass)
            {
                ShowMsg(device, "SYS CMD Fail - Reset System FPGA", false);
                return 0;
            }

            // 128 chunks of 64 KiB write the full 8 MiB (128 × 65536 = 8388608).
            for (int k = 0; k < (128); ++k)
            {
                // Halfway through, after 64 chunks (4 MiB), an SRAM To FIFO command is sent before
                // the remaining chunks.
                if (k == 64)
                {
                    Out_buf[0] = 0x7F;
                    Out_buf[1] = 0x01;
                    Out_buf[2] = 0x00;
                    Out_buf[3] = 0;
                    Out_buf[4] = 0x00;
                    Out_buf[6] = 0xFE;
                    Out_buf[8] = 0;
                    Out_buf[9] = 0;
                    Out_buf[10] = 0;
                    Out_buf[11] = 0;
                    Out_buf[5] = 0x00;
                    Out_buf[7] = 0;

                    status = USB_Transfer(device, Out_buf, ref In_buf);
                    if (status != Pass)
                    {
                        ShowMsg(device, "SYS CMD Fail - SRAM To FIFO", false);
                        return 0;
                    }
                }

                // counter is never reset between chunks, so the pattern runs from word 0 to word
                // 2097151 across all 8 MiB.
                for (int j = 0; j < 65536; j += 4, ++counter)
                {
                    data[j] = (byte)(counter);
                    data[j + 1] = (byte)(counter >> 8);
                    data[j + 2] = (byte)(counter >> 16);
                    data[j + 3] = (byte)(counter >> 24);
                }

                // Word index of the chunk: at k = 1 it is 65536 / 4 = 16384 (bytes 00 40 00). At k
                // = 127 it is 8323072 / 4 = 2080768 = 0x1FC000, still within the 24 bits of bytes
                // 2..4.
                buffer_index_address = (uint)(length / 4);

                Out_buf[0] = 0x00;
                Out_buf[1] = 0x00;
                Out_buf[2] = (byte)(buffer_index_address);
                Out_buf[3] = (byte)(buffer_index_address >> 8);
                Out_buf[4] = (byte)(buffer_index_address >> 16);
                Out_buf[6] = 0xCA;
                Out_buf[8] = 0x00;
                Out_buf[9] = 0;
                Out_buf[10] = 1;
                Out_buf[11] = 0;
                Out_buf[5] = 0x00;
                Out_buf[7] = 0;

                status = USB_Transfer(device, Out_buf, data, ref In_buf, 65536);
                if (status != Pass)
                {
                    ShowMsg(device, "SYS CMD Fail - Write DMA", false);
                    return 0;
                }
                length += 65536;
            }

            // After loading, the order is: reset the LCU and select the units, then Reset Nios,
            // Initial LCU, Select DUT and Set register (all group 0xFD). DoCommand then starts the
            // run.
            Out_buf[0] = 0x03;
            Out_buf[1] = 0x00;
            Out_buf[2] = 0x00;
            Out_buf[3] = 0x00;
            Out_buf[4] = 0x00;
            Out_buf[6] = 0xFF;
            Out_buf[8] = 0;
            Out_buf[9] = 0;
            Out_buf[10] = 0;
            Out_buf[11] = 0;
            Out_buf[5] = 0x00;
            Out_buf[7] = 0;

            status = USB_Transfer(device, Out_buf, ref In_buf);
            if (status != Pass)
            {
                ShowMsg(device, "SYS CMD Fail - Reset LCU", false);
                return 0;
            }

            Out_buf[0] = 0x07;
            Out_buf[1] = (byte)select;
            Out_buf[2] = 0x00;
            Out_buf[3] = 0x00;
            Out_buf[4] = 0x00;
            Out_buf[6] = 0xFF;
            Out_buf[8] = 0;
            Out_buf[9] = 0;
            Out_buf[10] = 0;
            Out_buf[11] = 0;
            Out_buf[5] = 0x00;
            Out_buf[7] = 0;

            status = USB_Transfer(device, Out_buf, ref In_buf);
            if (status != Pass)
            {
                ShowMsg(device, "SYS CMD Fail - Select LCU", false);
                return 0;
            }

            Out_buf[0] = 0x0f;
            Out_buf[1] = 0x00;
            Out_buf[2] = 0x00;
            Out_buf[3] = 0x00;
            Out_buf[4] = 0x00;
            Out_buf[6] = 0xFD;
            Out_buf[8] = 0;
            Out_buf[9] = 0;
            Out_buf[10] = 0;
            Out_buf[11] = 0;
            Out_buf[5] = 0x00;
            Out_buf[7] = 0;

            status = USB_Transfer(device, Out_buf, ref In_buf);
            if (status != Pass)
            {
                ShowMsg(device, "LCU CMD Fail - Reset Nios", false);
                return 0;
            }

            Out_buf[0] = 0x10;
            Out_buf[1] = 0x00;
            Out_buf[2] = 0x00;
            Out_buf[3] = 0x00;
            Out_buf[4] = 0x00;
            Out_buf[6] = 0xFD;
            Out_buf[8] = 0;
            Out_buf[9] = 0;
            Out_buf[10] = 0;
            Out_buf[11] = 0;
            Out_buf[5] = 0x00;
            Out_buf[7] = 0;

            status = USB_Transfer(device, Out_buf, ref In_buf);
            if (status != Pass)
            {
                ShowMsg(device, "LCU CMD Fail - Initial LCU", false);
                return 0;
            }

            Out_buf[0] = 0x03;
            Out_buf[1] = 0x01;
            Out_buf[2] = 0x00;
            Out_buf[3] = 0x00;
            Out_buf[4] = 0x00;
            Out_buf[6] = 0xFD;
            Out_buf[8] = 0;
            Out_buf[9] = 0;
            Out_buf[10] = 0;
            Out_buf[11] = 0;
            Out_buf[5] = 0x00;
            Out_buf[7] = 0;

            status = USB_Transfer(device, Out_buf, ref In_buf);
            if (status != Pass)
            {
                ShowMsg(device, "LCU CMD Fail - Select DUT", false);
                return 0;
            }

            Out_buf[0] = 0x01;
            Out_buf[1] = 0x00;
            Out_buf[2] = 0x00;
            Out_buf[3] = 0x00;
            Out_buf[4] = 0x00;
            Out_buf[6] = 0xFD;
            Out_buf[8] = 0;
            Out_buf[9] = 0;
            Out_buf[10] = 0;
            Out_buf[11] = 0;
            Out_buf[5] = 0x00;
            Out_buf[7] = 0;

            status = USB_Transfer(device, Out_buf, ref In_buf);
            if (status != Pass)
            {
                ShowMsg(device, "LCU CMD Fail - Set regster", false);
                return 0;
            }

            Out_buf[0] = DoCommand;
            Out_buf[1] = 0x00;
            Out_buf[2] = 0x00;
            Out_buf[3] = 0x00;
            Out_buf[4] = 0xC0;
            Out_buf[6] = 0xFD;
            Out_buf[8] = 0;
            Out_buf[9] = 0;
            Out_buf[10] = 0;
            Out_buf[11] = 0;
            Out_buf[5] = 0x00;
            Out_buf[7] = 0;

            status = USB_Transfer(device, Out_buf, ref In_buf);
            if (status != Pass)
            {
                ShowMsg(device, "LCU CMD Fail - DoCommand", false);
                return 0;
            }

            // Waits for N buffer-ready replies. Each round first reads busy status (0x88): 'R'
            // ends the loop early, 'B' goes on, anything else fails. It then reads buffer status
            // (0x81): 'R' counts one buffer, 'B' retries, anything else fails.
            while (y < N)
            {
                Out_buf[0] = 0x88;
                Out_buf[1] = 0x00;
                Out_buf[2] = 0x00;
                Out_buf[3] = 0x00;
                Out_buf[4] = 0x00;
                Out_buf[6] = 0xFE;
                Out_buf[8] = 0;
                Out_buf[9] = 0;
                Out_buf[10] = 0;
                Out_buf[11] = 0;
                Out_buf[5] = 0x00;
                Out_buf[7] = 0;

                status = USB_Transfer(device, Out_buf, ref In_buf);
                if (status != Pass)
                {
                    ShowMsg(device, "SYS CMD Fail - Check LCU Busy", false);
                    return 0;
                }

                if (In_buf[1] == 'R')
                {
                    break;
                }
                else if (In_buf[1] != 'B')
                {
                    ShowMsg(device, "Fail - Check LCU Busy !", false);
                    return 0;
                }

                Out_buf[0] = 0x81;
                Out_buf[1] = 0x00;
                Out_buf[2] = 0x00;
                Out_buf[3] = 0x00;
                Out_buf[4] = 0x00;
                Out_buf[6] = 0xFE;
                Out_buf[8] = 0;
                Out_buf[9] = 0;
                Out_buf[10] = 0;
                Out_buf[11] = 0;
                Out_buf[5] = 0x00;
                Out_buf[7] = 0;

                status = USB_Transfer(device, Out_buf, ref In_buf);
                if (status != Pass)
                {
                    ShowMsg(device, "SYS CMD Fail - Check Buffer", false);
                    return 0;
                }

                if (In_buf[1] == 'R')
                {
                    y = y + 1;
					// Value holds the count of ready buffers so far: 1 after the first, 2 after
					// the second.
					Value = y;					
                }
                else if (In_buf[1] != 'B')
                {
                    ShowMsg(device, "Fail - Check Buffer !", false);
                    return 0;
                }
            }   //while

            // Clears the message label before the final wait.
            Msg.Text = "";

            // Polls busy status every 10 ms until it reads 'R'. Any other reply, including 'B',
            // just repeats. There is no iteration limit, so only 'R' or a failed transfer leaves
            // this loop.
            while (true)
            {
                Thread.Sleep(10);
                Out_buf[0] = 0x88;
                Out_buf[1] = 0x00;
                Out_buf[2] = 0x00;
                Out_buf[3] = 0x00;
                Out_buf[4] = 0x00;
                Out_buf[6] = 0xFE;
                Out_buf[8] = 0;
                Out_buf[9] = 0;
                Out_buf[10] = 0;
                Out_buf[11] = 0;
                Out_buf[5] = 0x00;
                Out_buf[7] = 0;

                status = USB_Transfer(device, Out_buf, ref In_buf);
                if (status != Pass)
                {
                    ShowMsg(device, "Fail - Check LCU Busy !", false);
                    return 0;
                }

                if (In_buf[1] == 'R')
                {
                    break;
                }
            }   //while

            // Collects results one unit at a time: for each set bit k of select, only that bit is
            // selected and its status read. For example, select = 0x03 with unit 0 passing and
            // unit 1 failing returns 0x01.
            for (int k = 0; k < 8; ++k)
            {
                if ((select & (byte)(1 << k)) != 0)
                {
                    Out_buf[0] = 0x07;
                    Out_buf[1] = (byte)(1 << k);
                    Out_buf[2] = 0x00;
                    Out_buf[3] = 0x00;
                    Out_buf[4] = 0x00;
                    Out_buf[6] = 0xFF;
                    Out_buf[8] = 0;
                    Out_buf[9] = 0;
                    Out_buf[10] = 0;
                    Out_buf[11] = 0;
                    Out_buf[5] = 0x00;
                    Out_buf[7] = 0;

                    status = USB_Transfer(device, Out_buf, ref In_buf);
                    if (status != Pass)
                    {
                        ShowMsg(device, "SYS CMD Fail - Select LCU", false);
                        return 0;
                    }

                    Out_buf[0] = 2;
                    Out_buf[1] = 0x00;
                    Out_buf[2] = 0x00;
                    Out_buf[3] = 0x00;
                    Out_buf[4] = 0x00;
                    Out_buf[6] = 0xFC;
                    Out_buf[8] = 0;
                    Out_buf[9] = 0;
                    Out_buf[10] = 0;
                    Out_buf[11] = 0;
                    Out_buf[5] = 0x00;
                    Out_buf[7] = 0;

                    status = USB_Transfer(device, Out_buf, ref In_buf);
                    if (status != Pass)
                    {
                        ShowMsg(device, "LCU CMD Fail - Get LCU Result", false);
                        return 0;
                    }

                    // Bit 0 of reply byte 1 is the pass flag for the currently selected unit.
                    if ((In_buf[1] & (byte)0x01) != (byte)0x01)
                    {
                        LCU_DMA[k] = "LCU DMA Fail";
                    }
                    else
                    {
                        LCU_DMA[k] = "LCU DMA Pass";
                        block_status_big |= (byte)(1 << k);
                    }
                }
            }

            // Unselected bits stay 0, so the mask never has bits outside select.
            return block_status_big;
        }

        /// <summary>
        /// Polls up to Timeout rounds for RAM ready. 'R' returns true and 'B' keeps polling. Any
        /// other byte returns false at once with no message. Running out of rounds returns false
        /// with a timeout message. Timeout 0 skips the loop and reports a timeout; a negative
        /// Timeout skips it and returns true.
        /// </summary>
        bool CheckRAM(int device, int Timeout)
        {
            int status, i;
            byte[] Out_buf = new byte[8 + 4];
            byte[] In_buf = new byte[8 + 4];

            bool State = true;

            i = 0;

            while (i < Timeout)
            {
                // WaitRamReady assigns value through its out parameter, so the initial 'B' has no
                // effect on the check below.
                byte value = (byte)('B');
                status = WaitRamReady(device, out value, 5);
                if (status != Pass)
                {
                    if (page == 0)
                        ShowMsg(device, "SYS CMD Fail - Wait Ram ready", false);
                    else
                        Msg.Text = "SYS CMD Fail - Wait Ram ready";
					return false;
				}
                // When WaitRamReady already saw 'R', writing 'R' into In_buf[1] lets the single
                // check below handle both paths. Otherwise the Get Ram Status query (130, group
                // 0xFE) fills In_buf[1].
                if (value == 'R')
                {
                    In_buf[1] = (byte)('R');
                }
                else
                {
                    //Get Ram Status
                    Out_buf[0] = 130;
                    Out_buf[1] = 0x00;
                    Out_buf[2] = 0x00;
                    Out_buf[3] = 0x00;
                    Out_buf[4] = 0x00;
                    Out_buf[6] = 0xFE;
                    Out_buf[8] = 0;
                    Out_buf[9] = 0;
                    Out_buf[10] = 0;
                    Out_buf[11] = 0;
                    Out_buf[5] = 0x00;
                    Out_buf[7] = 0;

                    status = USB_Transfer(device, Out_buf, ref In_buf);
                    if (status != Pass)
                    {
                        if (page == 0)
                            ShowMsg(device, "SYS CMD Fail - Check RAM", false);
                        else
                            Msg.Text = "SYS CMD Fail - Check RAM";
						return false;
					}
                }

                // 'R' means ready. Any byte other than 'B' ends polling as a failure without
                // reporting it here.
                if (In_buf[1] == (byte)('R'))
                {
                    State = true;
                    break;
                }
                else if (In_buf[1] != (byte)('B'))
                {
                    State = false;
                    break;
                }

                i++;
                // Lets the form process pending messages between rounds so it stays responsive
                // during long waits.
                Application.DoEvents();
            }

            // i only reaches Timeout when no round broke out early, so this branch is exactly the
            // timeout case.
            if (i == Timeout)
            {
                State = false;

                if (page == 0)
                    ShowMsg(device, "Fail - Check RAM Timeout !", false);
                else
                    Msg.Text = "Fail - Check RAM Timeout !";
				
                Application.DoEvents();
            }

            return State;
        }

        /// <summary>
        /// Runs the read test on the bank picked by Check_Bank_Select, with type[device] as the
        /// unit selection. A result of 4 ends the handler, and the test's return value is not used.
        /// </summary>
        private void Test_DMA_R_Click(object sender, EventArgs e)
        {
            int device = 0;
            byte[] Out_buf = new byte[8 + 4];
            byte[] In_buf = new byte[8 + 4];

            device = Check_Bank_Select();
            if (device == 4)
                return;

            Test_DMA_R_SR(device, type[device]);  
        }

        /// <summary>
        /// Reads back blocks at seven sizes and compares them with the counter pattern. Transfer
        /// and CheckRAM failures return false. A pattern mismatch only updates the message and
        /// stops checking that block, and the method still returns true after the loops.
        /// </summary>
        bool Test_DMA_R_SR(int device, byte select)
        {
            uint index = 0;
            byte[] data = new byte[32768];
            // size starts at 0x80 = 128 and halves each pass: 128, 64, 32, 16, 8, 4, 2, in
            // 256-byte units. The first read is therefore 32768 bytes and the last is 512.
            byte size = (byte)(0x100 / 2);
            bool passed;
            // buf_recv is both the reply buffer for every command and the bulk-read target. At
            // 32768 bytes it holds exactly the largest read (128 × 256).
            byte[] buf_recv = new byte[32768];
            byte[] Out_buf = new byte[8 + 4];
            int status = 0;

            // Holds the copied block for comparison; only its first size * 256 bytes are ever
            // used.
            byte[] arrange = new byte[1024 * 1024 * 4];

            if (page == 0)
                ShowMsg(device, "Read Test ", false);
            else{
                Msg.Text = "Read Test ";
                InformationLabel.Text = string.Empty;
                Application.DoEvents();
            }
            

            int reading_byte_size;
            for (int k = 0; k < 7; ++k)
            {
                // j is the single unit bit to test, 1 and then 2. Unit 2 runs only when select is
                // exactly 3, so any other select value tests unit 1 alone.
                for (int j = 1; j < 3; ++j)
                {
                    if (select != 3 && j == 2)
                    {
                        break;
                    }

                    Out_buf[0] = 0x04;
                    Out_buf[1] = 0x00;
                    Out_buf[2] = 0x00;
                    Out_buf[3] = 0x0;
                    Out_buf[4] = 0x00;
                    Out_buf[6] = 0xFF;
                    Out_buf[8] = 0;
                    Out_buf[9] = 0;
                    Out_buf[10] = 0;
                    Out_buf[11] = 0;
                    Out_buf[5] = 0x00;
                    Out_buf[7] = 0;

                    status = USB_Transfer(device, Out_buf, ref buf_recv);
                    if (status != Pass)
                    {
                        if (page == 0)
                            ShowMsg(device, "SYS CMD Fail - Reset System FPGA", false);
                        else
                            Msg.Text = "SYS CMD Fail - Reset System FPGA";
						return false;
                    }

                    // Every unit and size goes through Reset System FPGA, Reset LCU and Set DUT
                    // Max before its own size is configured.
                    Out_buf[0] = 0x03;
                    Out_buf[1] = 0x00;
                    Out_buf[2] = 0x00;
                    Out_buf[3] = 0x00;
                    Out_buf[4] = 0x00;
                    Out_buf[6] = 0xFF;
                    Out_buf[8] = 0;
                    Out_buf[9] = 0;
                    Out_buf[10] = 0;
                    Out_buf[11] = 0;
                    Out_buf[5] = 0x00;
                    Out_buf[7] = 0;

                    status = USB_Transfer(device, Out_buf, ref buf_recv);
                    if (status != Pass)
                    {
                        if (page == 0)
                            ShowMsg(device, "SYS CMD Fail - Reset LCU", false);
                        else
                            Msg.Text = "SYS CMD Fail - Reset LCU";
						return false;
                    }

                    Out_buf[0] = 0x03;
                    Out_buf[1] = 0x08;
                    Out_buf[2] = 0x00;
                    Out_buf[3] = 0x00;
                    Out_buf[4] = 0x00;
                    Out_buf[6] = 0xFE;
                    Out_buf[8] = 0;
                    Out_buf[9] = 0;
                    Out_buf[10] = 0;
                    Out_buf[11] = 0;
                    Out_buf[5] = 0x00;
                    Out_buf[7] = 0;

                    status = USB_Transfer(device, Out_buf, ref buf_recv);
                    if (status != Pass)
                    {
                        if (page == 0)
                            ShowMsg(device, "SYS CMD Fail - Set DUT Max", false);
                        else
                            Msg.Text = "SYS CMD Fail - Set DUT Max";
						return false;
                    }

                    Out_buf[0] = 0x07;
                    Out_buf[1] = (byte)j;
                    Out_buf[2] = 0x00;
                    Out_buf[3] = 0x00;
                    Out_buf[4] = 0x00;
                    Out_buf[6] = 0xFF;
                    Out_buf[8] = 0;
                    Out_buf[9] = 0;
                    Out_buf[10] = 0;
                    Out_buf[11] = 0;
                    Out_buf[5] = 0x00;
                    Out_buf[7] = 0;

                    status = USB_Transfer(device, Out_buf, ref buf_recv);
                    if (status != Pass)
                    {
                        if (page == 0)
                            ShowMsg(device, "SYS CMD Fail - Select LCU", false);
                        else
                            Msg.Text = "SYS CMD Fail - Select LCU";
						return false;
                    }

                    // Set register with size in byte 2: 128 on the first pass.
                    Out_buf[0] = 1;
                    Out_buf[1] = 0;
                    Out_buf[2] = (byte)size;
                    Out_buf[3] = 0;
                    Out_buf[4] = 0;
                    Out_buf[6] = 0xFD;
                    Out_buf[8] = 0;
                    Out_buf[9] = 0;
                    Out_buf[10] = 0;
                    Out_buf[11] = 0;
                    Out_buf[5] = 0x00;
                    Out_buf[7] = 0;

                    status = USB_Transfer(device, Out_buf, ref buf_recv);
                    if (status != Pass)
                    {
                        if (page == 0)
                            ShowMsg(device, "SYS CMD Fail - Set regster", false);
                        else
                            Msg.Text = "SYS CMD Fail - Set regster";
						return false;
                    }

                    // Set LCU DMA Size with size >> 1 in byte 1: 64 on the first pass, 1 on the
                    // last.
                    Out_buf[0] = (byte)CONSTANT_14;
                    Out_buf[1] = (byte)(size >> 1);
                    Out_buf[2] = 0x00;
                    Out_buf[3] = 0x00;
                    Out_buf[4] = 0x00;
                    Out_buf[6] = 0xFF;
                    Out_buf[8] = 0;
                    Out_buf[9] = 0;
                    Out_buf[10] = 0;
                    Out_buf[11] = 0;
                    Out_buf[5] = 0x00;
                    Out_buf[7] = 0;

                    status = USB_Transfer(device, Out_buf, ref buf_recv);
                    if (status != Pass)
                    {
                        if (page == 0)
                            ShowMsg(device, "SYS CMD Fail - Set LCU DMA Size", false);
                        else
                            Msg.Text = "SYS CMD Fail - Set LCU DMA Size";
						return false;
                    }

                    // DoCommand with 0x80 in byte 4, where the write paths use 0xC0.
                    Out_buf[0] = DoCommand;
                    Out_buf[1] = 0x00;
                    Out_buf[2] = 0x00;
                    Out_buf[3] = 0x00;
                    Out_buf[4] = (byte)(0x80);
                    Out_buf[6] = 0xFD;
                    Out_buf[8] = 0;
                    Out_buf[9] = 0;
                    Out_buf[10] = 0;
                    Out_buf[11] = 0;
                    Out_buf[5] = 0x00;
                    Out_buf[7] = 0;

                    status = USB_Transfer(device, Out_buf, ref buf_recv);
                    if (status != Pass)
                    {
                        if (page == 0)
                            ShowMsg(device, "SYS CMD Fail - DoCommand", false);
                        else
                            Msg.Text = "SYS CMD Fail - DoCommand";
						return false;
                    }

                    // index restarts at 0 for each unit and size, so every block is compared
                    // against the pattern from word 0.
                    index = 0;
                    passed = true;

                    // Waits up to 500 rounds for RAM ready before reading. CheckRAM has already
                    // reported a timeout when it returns false for that reason.
                    if (!CheckRAM(device, 500))
                    {
                        return false;
                    }

                    // Read length in bytes, sent little-endian in bytes 8..11. Size 128 gives
                    // 32768 = 0x00008000, which is sent as 00 80 00 00.
                    reading_byte_size = size * 256;
                    Out_buf[0] = (byte)0x00;
                    Out_buf[1] = (byte)0x00;
                    Out_buf[2] = (byte)0x00;
                    Out_buf[3] = (byte)0x00;
                    Out_buf[4] = (byte)0x00;
                    Out_buf[6] = 0xC9;
                    Out_buf[8] = (byte)reading_byte_size;
                    Out_buf[9] = (byte)(reading_byte_size >> 8);
                    Out_buf[10] = (byte)(reading_byte_size >> 16);
                    Out_buf[11] = (byte)(reading_byte_size >> 24);
                    Out_buf[5] = 0x00;
                    Out_buf[7] = 0x00;

                    // Bulk read (group 0xC9) into buf_recv, with Out_buf passed in both the
                    // command and data positions.
                    status = USB_Transfer(device, Out_buf, Out_buf, ref buf_recv, reading_byte_size);
                    if (status != Pass)
                    {
                        if (page == 0)
                            ShowMsg(device, "SYS CMD Fail - Read DMA", false);
                        else
                            Msg.Text = "SYS CMD Fail - Read DMA";
                       return false;
                    }

                    // Copies exactly the bytes just read; any data beyond size * 256 is left out
                    // of the comparison.
                    Array.Copy(buf_recv, 0, arrange, 0, size * 256);

                    if (passed)
                    {
                        for (int i = 0; i < size * 256; i += 4, ++index)
                        {
                            // Each word must equal index in four little-endian bytes. At i = 20,
                            // index is 5, so the bytes must be 05 00 00 00.
                            if (arrange[i] != (byte)(index) || arrange[i + 1] != (byte)(index >> 8) ||
                                arrange[i + 2] != (byte)(index >> 16) || arrange[i + 3] != (byte)(index >> 24))
                            {
                                // The error text prints bytes i+3 down to i, so the word read
                                // appears as an ordinary hex number: bytes 05 00 00 00 show as
                                // 0x00000005.
                                if (page == 0)
                                    ShowMsg(device, "Read Test1 Fail", true);
                                else
                                    Msg.Text = "Read error ! Index = 0x" + index.ToString("X8") + " Read = 0x" + arrange[i + 3].ToString("X2") + arrange[i + 2].ToString("X2") + arrange[i + 1].ToString("X2") + arrange[i].ToString("X2");
                                Application.DoEvents();
                                passed = false;
                                break;
                            }
                        }
                    }

                    Application.DoEvents();

                    if (passed)
                    {
                        // Page 2 labels: k 0..5 give 32K, 16K, 8K, 4K, 2K, 1K, and k = 6 gives
                        // 512. With select = 3 each size is appended once per passing unit.
                        if (page == 2)
                        {
                            if (k == 6)
                                Msg.Text += "512 ";
                            else
                                Msg.Text += (size / 4).ToString() + "K ";
                        }
                    }
                }

                // Halved after both units have run, so the two reads of a pass share one size.
                size = (byte)(size / 2);
            }
            return true;
        }

        /// <summary>
        /// Runs the verify test with the count typed in Verify_ComboBox. It uses Verify_FX3_SR when
        /// Polling_FX3_CB is checked and Verify_SR otherwise.
        /// </summary>
        private void Verify_LCU2_Click(object sender, EventArgs e)
        {
            int device = 0;
            int status = 0;
            byte[] Out_buf = new byte[8 + 4];
            byte[] In_buf = new byte[8 + 4];

            device = Check_Bank_Select();
            if (device == 4)
                return;


            // ulong.Parse with NumberStyles.Integer accepts surrounding whitespace and a sign. It
            // throws FormatException on non-numeric text and OverflowException on negative or
            // too-large values, and nothing here catches either.
            if (Polling_FX3_CB.Checked)
                status = Verify_FX3_SR(device, type[device], ulong.Parse(Verify_ComboBox.Text, NumberStyles.Integer));
            else
                status = Verify_SR(device, type[device], ulong.Parse(Verify_ComboBox.Text, NumberStyles.Integer));

            // Status mapping: Pass, 2 (left failed, right passed), 3 (left passed, right failed)
            // and 4 (fail). Any other value leaves Msg.Text as the test left it.
            if (status == Pass)
                Msg.Text = "Verify Test Pass";
            else if (status == 2)
                Msg.Text = "Verify Test - LCU L Fail - LCU R Pass";
            else if (status == 3)
                Msg.Text = "Verify Test - LCU L Pass - LCU R Fail";
            else if (status == 4)
                Msg.Text = "Verify Test Fail";
        }
    }
}
