/*
 * Button handlers that drive the attached board through USB_Transfer. Each handler builds a
 * 12-byte command packet in Write, sends it, and stops at the first result other than Pass. The
 * Nios and register buttons run fixed command sequences on site 0 and show a 16-bit register
 * readout. USB_Loop_btn_Click repeatedly writes an 8 MiB counting pattern by DMA, reads it back
 * from two 4 MiB banks, compares every word and logs failures to a per-site text file. Order
 * matters: each sequence opens with a reset or select command before any data or register traffic.
 * Shared form state used here includes page, which decides whether errors go through ShowMsg or
 * straight to Msg, and Test_Loop_Stop, which ends the loop test after a clean pass.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Xml;																												// XML file
using System.Globalization;																										// Number convert
using System.Threading;

using UHD_700G_TEST_QC.Properties;                                                    // Use the properties.setting

namespace UHD_700G_TEST_QC
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Runs against site 0. It resets, loads a 64 KiB counting pattern by DMA at address 0,
        /// runs a fixed LCU command sequence, waits for a ready reply and shows one register as
        /// four hex digits. Any failed transfer reports the name of its step and returns.
        /// </summary>
        private void Nios_DMA_Random_btn_Click(object sender, EventArgs e)
        {
            // Status is the site index given to every USB_Transfer call; it stays 0 throughout
            // this handler.
            int Status = 0;
            byte[] Write = new byte[12];
            byte[] Read = new byte[12];
            int Mode = 0;
            byte[] data = new byte[32768];
            byte[] Pattern = new byte[65536];
            int send_addr = 0;

            Status = 0;
            // The button stays disabled for the whole run; only the last line of the success path
            // enables it again, so an early return leaves it disabled.
            Nios_DMA_Random_btn.Enabled = false;
            Msg.Text = "";
            InformationLabel.Text = "";

            // Write is reused for every command, so each packet sets all of its listed bytes
            // again; a byte left unset would still hold the value from the previous command.
            // Write[0] and Write[6] carry the command code pair.
            Write[0] = Reset_System_FPGA;
            Write[1] = 0x00;
            Write[2] = 0x00;
            Write[3] = 0x00;
            Write[4] = 0x00;
            Write[6] = Fail;
            Write[8] = 0x00;
            Write[9] = 0x00;
            Write[L3] = 0x00;
            Write[L4] = 0x00;
            Write[5] = 0x00;
            Write[7] = 0x00;

            Mode = USB_Transfer(Status, Write, ref Read);
            // When page is 0 the error goes through ShowMsg for this site; on any other page it is
            // written straight to Msg.Text.
            if (Mode != Pass) {
                if (page == 0) ShowMsg(Status, "SYS CMD Fail - Reset System FPGA", false);
                else Msg.Text = "SYS CMD Fail - Reset System FPGA";
                return;
            }

            // Fills 64 KiB with 16384 consecutive 32-bit counters stored little-endian, so word j
            // occupies bytes 4j to 4j+3. For example, bytes 4 to 7 are 01 00 00 00 and the last
            // word holds 0x00003FFF.
            for (int i = 0, j = 0; i < 65536; i += 4, j++) {
                Pattern[i] = (byte)(j);
                Pattern[i + 1] = (byte)(j >> 8);
                Pattern[i + 2] = (byte)(j >> 16);
                Pattern[i + 3] = (byte)(j >> 24);
            }

            Write[0] = 0x00;
            Write[1] = 0x00;
            // send_addr is never changed from 0, so the 24-bit little-endian address in
            // Write[2..4] is 00 00 00.
            Write[2] = (byte)send_addr;
            Write[3] = (byte)(send_addr >> 8);
            Write[4] = (byte)(send_addr >> 16);
            Write[6] = Command_Write_DMA;
            Write[8] = 0x00;
            Write[9] = 0x00;
            Write[L3] = 0x01;
            Write[L4] = 0x00;
            Write[5] = 0x00;
            Write[7] = 0x00;

            // This overload also takes the Pattern buffer and a length of 65536; only Mode is
            // checked, not an echo of the packet.
            Mode = USB_Transfer(Status, Write, Pattern, ref Read, 65536);
            if (Mode != Pass) {
                if (page == 0) ShowMsg(Status, "SYS CMD Fail - Write DMA", false);
                else Msg.Text = "SYS CMD Fail - Write DMA";
                return;
            }

            // A second system reset comes after the DMA write and before the LCU setup that
            // follows.
            Write[0] = Reset_System_FPGA;
            Write[1] = 0x00;
            Write[2] = 0x00;
            Write[3] = 0x00;
            Write[4] = 0x00;
            Write[6] = Fail;
            Write[8] = 0x00;
            Write[9] = 0x00;
            Write[L3] = 0x00;
            Write[L4] = 0x00;
            Write[5] = 0x00;
            Write[7] = 0x00;

            Mode = USB_Transfer(Status, Write, ref Read);
            if (Mode != Pass) {
                if (page == 0) ShowMsg(Status, "SYS CMD Fail - Reset System FPGA", false);
                else Msg.Text = "SYS CMD Fail - Reset System FPGA";
                return;
            }

            // From here each packet is a fixed code pair known only by its failure message. In
            // order they are: reset LCU, SRAM_MSB disable, SRAM to FIFO, two select-LCU steps, a
            // reset, two register writes, another reset, and DoCommand.
            Write[0] = 0x0F;
            Write[1] = 0x00;
            Write[2] = 0x00;
            Write[3] = 0x00;
            Write[4] = 0x00;
            Write[6] = 0xFD;
            Write[8] = 0x00;
            Write[9] = 0x00;
            Write[L3] = 0x00;
            Write[L4] = 0x00;
            Write[5] = 0x00;
            Write[7] = 0x00;

            Mode = USB_Transfer(Status, Write, ref Read);
            if (Mode != Pass) {
                if (page == 0) ShowMsg(Status, "SYS CMD Fail - Reset LCU", false);
                else Msg.Text = "SYS CMD Fail - Reset LCU";
                return;
            }

            Write[0] = 0x0D;
            Write[1] = 0x01;
            Write[2] = 0x00;
            Write[3] = 0x00;
            Write[4] = 0x00;
            Write[6] = 0xFF;
            Write[8] = 0x00;
            Write[9] = 0x00;
            Write[L3] = 0x00;
            Write[L4] = 0x00;
            Write[5] = 0x00;
            Write[7] = 0x00;

            Mode = USB_Transfer(Status, Write, ref Read);
            if (Mode != Pass) {
                if (page == 0) ShowMsg(Status, "SYS CMD Fail - SRAM_MSB Dis", false);
                else Msg.Text = "SYS CMD Fail - SRAM_MSB Dis";
                return;
            }

            Write[0] = 0x7F;
            Write[1] = 0x01;
            Write[2] = 0x00;
            Write[3] = 0x00;
            Write[4] = 0x00;
            Write[6] = 0xFE;
            Write[8] = 0x00;
            Write[9] = 0x00;
            Write[L3] = 0x00;
            Write[L4] = 0x00;
            Write[5] = 0x00;
            Write[7] = 0x00;

            Mode = USB_Transfer(Status, Write, ref Read);
            if (Mode != Pass) {
                if (page == 0) ShowMsg(Status, "SYS CMD Fail - SRAM To FIFO", false);
                else Msg.Text = "SYS CMD Fail - SRAM To FIFO";
                return;
            }

            Write[0] = 0x07;
            Write[1] = 0x01;
            Write[2] = 0x00;
            Write[3] = 0x00;
            Write[4] = 0x00;
            Write[6] = 0xFF;
            Write[8] = 0x00;
            Write[9] = 0x00;
            Write[L3] = 0x00;
            Write[L4] = 0x00;
            Write[5] = 0x00;
            Write[7] = 0x00;

            Mode = USB_Transfer(Status, Write, ref Read);
            if (Mode != Pass) {
                if (page == 0) ShowMsg(Status, "SYS CMD Fail - Select LCU", false);
                else Msg.Text = "SYS CMD Fail - Select LCU";
                return;
            }

            Write[0] = 0x03;
            Write[1] = 0x01;
            Write[2] = 0x00;
            Write[3] = 0x00;
            Write[4] = 0x00;
            Write[6] = 0xFD;
            Write[8] = 0x00;
            Write[9] = 0x00;
            Write[L3] = 0x00;
            Write[L4] = 0x00;
            Write[5] = 0x00;
            Write[7] = 0x00;

            Mode = USB_Transfer(Status, Write, ref Read);
            if (Mode != Pass) {
                if (page == 0) ShowMsg(Status, "SYS CMD Fail - Select LCU", false);
                else Msg.Text = "SYS CMD Fail - Select LCU";
                return;
            }

            Write[0] = 0x03;
            Write[1] = 0x00;
            Write[2] = 0x00;
            Write[3] = 0x00;
            Write[4] = 0x00;
            Write[6] = 0xFF;
            Write[8] = 0x00;
            Write[9] = 0x00;
            Write[L3] = 0x00;
            Write[L4] = 0x00;
            Write[5] = 0x00;
            Write[7] = 0x00;

            Mode = USB_Transfer(Status, Write, ref Read);
            if (Mode != Pass) {
                if (page == 0) ShowMsg(Status, "SYS CMD Fail - Reset LCU", false);
                else Msg.Text = "SYS CMD Fail - Reset LCU";
                return;
            }

            // This uses the same layout as the register loop in CMP_nios_reg_btn_Click, where
            // Write[1..2] and Write[3..4] are each a 16-bit little-endian field. Here the first
            // field is 0x8000 and the second is 0.
            Write[0] = 0x01;
            Write[1] = 0x00;
            Write[2] = 0x80;
            Write[3] = 0x00;
            Write[4] = 0x00;
            Write[6] = 0xFD;
            Write[8] = 0x00;
            Write[9] = 0x00;
            Write[L3] = 0x00;
            Write[L4] = 0x00;
            Write[5] = 0x00;
            Write[7] = 0x00;

            Mode = USB_Transfer(Status, Write, ref Read);
            if (Mode != Pass) {
                if (page == 0) ShowMsg(Status, "SYS CMD Fail - Set regster", false);
                else Msg.Text = "SYS CMD Fail - Set regster";
                return;
            }

            // In this packet the first field is 0 and the second is 0x0001.
            Write[0] = 0x01;
            Write[1] = 0x00;
            Write[2] = 0x00;
            Write[3] = 0x01;
            Write[4] = 0x00;
            Write[6] = 0xFD;
            Write[8] = 0x00;
            Write[9] = 0x00;
            Write[L3] = 0x00;
            Write[L4] = 0x00;
            Write[5] = 0x00;
            Write[7] = 0x00;

            Mode = USB_Transfer(Status, Write, ref Read);
            if (Mode != Pass) {
                if (page == 0) ShowMsg(Status, "SYS CMD Fail - Set regster", false);
                else Msg.Text = "SYS CMD Fail - Set regster";
                return;
            }

            Write[0] = 0x10;
            Write[1] = 0x00;
            Write[2] = 0x00;
            Write[3] = 0x00;
            Write[4] = 0x00;
            Write[6] = 0xFD;
            Write[8] = 0x00;
            Write[9] = 0x00;
            Write[L3] = 0x00;
            Write[L4] = 0x00;
            Write[5] = 0x00;
            Write[7] = 0x00;

            Mode = USB_Transfer(Status, Write, ref Read);
            if (Mode != Pass) {
                if (page == 0) ShowMsg(Status, "SYS CMD Fail - Reset LCU", false);
                else Msg.Text = "SYS CMD Fail - Reset LCU";
                return;
            }

            // Write[3..4] = 01 C0 forms 0xC001; CMP_nios_reg_btn_Click sends the same code with
            // 0x0001 in that field.
            Write[0] = 0x0A;
            Write[1] = 0x00;
            Write[2] = 0x00;
            Write[3] = 0x01;
            Write[4] = 0xC0;
            Write[6] = 0xFD;
            Write[8] = 0x00;
            Write[9] = 0x00;
            Write[L3] = 0x00;
            Write[L4] = 0x00;
            Write[5] = 0x00;
            Write[7] = 0x00;

            Mode = USB_Transfer(Status, Write, ref Read);
            if (Mode != Pass) {
                if (page == 0) ShowMsg(Status, "SYS CMD Fail - DoCommand", false);
                else Msg.Text = "SYS CMD Fail - DoCommand";
                return;
            }

            // Polls until Read[1] holds 'R', sleeping L3 milliseconds before each request. There
            // is no count limit, so the loop ends only on 'R' or on a failed transfer.
            while (true) {
                Thread.Sleep(L3);
                Write[0] = 0x88;
                Write[1] = 0x00;
                Write[2] = 0x00;
                Write[3] = 0x00;
                Write[4] = 0x00;
                Write[6] = 0xFE;
                Write[8] = 0x00;
                Write[9] = 0x00;
                Write[L3] = 0x00;
                Write[L4] = 0x00;
                Write[5] = 0x00;
                Write[7] = 0x00;

                Mode = USB_Transfer(Status, Write, ref Read);
                if (Mode != Pass) {
                    if (page == 0) ShowMsg(Status, "SYS CMD Fail - Check LCU Busy", false);
                    else Msg.Text = "SYS CMD Fail - Check LCU Busy";
                    return;
                }

                if (Read[1] == 'R')
                    break;
            }

            Write[0] = 0x02;
            Write[1] = 0x00;
            Write[2] = 0x00;
            Write[3] = 0x00;
            Write[4] = 0x00;
            Write[6] = 0xFC;
            Write[8] = 0x00;
            Write[9] = 0x00;
            Write[L3] = 0x00;
            Write[L4] = 0x00;
            Write[5] = 0x00;
            Write[7] = 0x00;

            Mode = USB_Transfer(Status, Write, ref Read);
            if (Mode != Pass) {
                if (page == 0) ShowMsg(Status, "SYS CMD Fail - Get Regster", false);
                else Msg.Text = "SYS CMD Fail - Get Regster";
                return;
            }

            // Read[2] is printed first as the high byte and Read[1] second as the low byte. For
            // example, Read[1]=0x34 and Read[2]=0x12 display "1234".
            InformationLabel.Text = Read[2].ToString("X2") + Read[1].ToString("X2");

            Nios_DMA_Random_btn.Enabled = true;
        }

        /// <summary>
        /// Stress test run once per pass until a check fails or a stop is requested. Each pass
        /// writes 128 chunks of 64 KiB of counting data by DMA. For each of two banks it then reads
        /// 4 MiB back in 32 KiB pieces and compares it with the expected counters. Every return
        /// after the log is opened writes a message and the loop count, then closes the log.
        /// </summary>
        private void USB_Loop_btn_Click(object sender, EventArgs e)
        {
            int Status, Mode;
            byte[] Write = new byte[12];
            // Read is sized 64 KiB because Command_Read_DMA fills 32768 bytes of it; the status
            // replies use only the first 12 bytes.
            byte[] Read = new byte[65536];
            // Loop_Cnt starts at 1 and seeds the pattern, so consecutive passes write and expect
            // different values.
            uint Loop_Cnt = 1;
            DateTime CurrentTime = new DateTime();
            string FileTime = "", WriteMsg = "";
            // Check_Pattern holds one bank's readback, which is 128 pieces of 32768 bytes, or
            // 4194304 bytes in total.
            byte[] Check_Pattern = new byte[4096 * 1024], data = new byte[65536];
            UInt32 Reading_Pattern = 0;
            UInt64 Send_addr = 0;
            UInt32 Send_addr_32 = 0;
            int j = 0, k = 0, retry_times = 0;

            // This handler only clears Test_Loop_Stop; it is tested once per pass at the end of
            // the outer loop.
            Test_Loop_Stop = false;
            USB_Loop_btn.Enabled = false;

            // The result becomes Status, which is used as the index into LogFileName and
            // Site_state and as the first argument of every transfer. A value of 4 ends the
            // handler before any log file is opened.
            Status = Check_Bank_Select();
            if (Status == 4)
                return;

            CurrentTime = System.DateTime.Now;
            FileTime = CurrentTime.ToString("yyyyMMdd_HH_mm");
            // Site_state is printed as at least one hex digit. For example, site state 3 at 14:05
            // gives LogFile\USB_Test_Site3_<yyyyMMdd>_14_05.txt under CurrPath.
            LogFileName[Status] = CurrPath + "\\LogFile\\USB_Test_Site" + Site_state[Status].ToString("X1") + "_" + FileTime + ".txt";
            // The folder check runs only when the file does not exist yet. File.AppendText then
            // creates the file, or appends to one already started in the same minute.
            if (!File.Exists(LogFileName[Status]))
                if (!Directory.Exists(CurrPath + "\\LogFile")) Directory.CreateDirectory(CurrPath + "\\LogFile");
            StreamWriter Log = File.AppendText(LogFileName[Status]);

            WriteMsg = "Staet USB Test";
            Write_Log(Log, WriteMsg, true);

            // Each iteration is one full pass of writing and then verifying both banks.
            while (true) {
                Write[0] = 0x04;
                Write[1] = 0x00;
                Write[2] = 0x00;
                Write[3] = 0x00;
                Write[4] = 0x00;
                Write[6] = 0xFF;
                Write[8] = 0x00;
                Write[9] = 0x00;
                Write[L3] = 0x00;
                Write[L4] = 0x00;
                Write[5] = 0x00;
                Write[7] = 0x00;

                Mode = USB_Transfer(Status, Write, ref Read);
                // A reply is accepted only if the transfer passed and Read echoes both Write[0]
                // and Write[6]. Mode 1 is logged as an out failure, Mode 2 as an in failure, and a
                // passing transfer with a wrong echo as a return failure.
                if (Mode != Pass || Write[0] != Read[0] || Write[6] != Read[6]) {
                    if (Mode == 1) WriteMsg = "CMD Reset_System_FPGA transfer out fail DMAW";
                    else if (Mode == 2) WriteMsg = "CMD Reset_System_FPGA transfer in fail DMAW";
                    else if (Mode == Pass) WriteMsg = "CMD Reset_System_FPGA return fail DMAW";

                    InformationLabel.Text = WriteMsg;
                    // Lets the label repaint before logging, because this handler otherwise holds
                    // the UI thread for the whole test.
                    Application.DoEvents();
                    Write_Log(Log, WriteMsg, true);

                    // Logs both 12-byte packets as hex so the mismatching echo bytes can be seen.
                    WriteMsg = list_USB_data(Write, Read);
                    Write_Log(Log, WriteMsg, true);

                    WriteMsg = "Loop Count = " + Loop_Cnt.ToString("D9");
                    Write_Log(Log, WriteMsg, true);

                    Log.Close();
                    return;
                }

                // The counters for this pass start at Loop_Cnt and keep counting across all 128
                // chunks, so chunk i starts at Loop_Cnt + 16384*i. On pass 1, chunk 64 starts at
                // 1048577.
                Reading_Pattern = Loop_Cnt;
                for (int i = 0; i < 128; i++) {

                    // After the first 64 chunks (4 MiB), SRAM_To_FIFO with Write[1]=0x01 is sent
                    // before the remaining 64 chunks. The checks below compare SRAM1 with the
                    // first half of the counters and SRAM2 with the second half.
                    if (i == 64) {
                        Write[0] = SRAM_To_FIFO;
                        Write[1] = 0x01;
                        Write[2] = 0x00;
                        Write[3] = 0x00;
                        Write[4] = 0x00;
                        Write[6] = 0xFE;
                        Write[8] = 0x00;
                        Write[9] = 0x00;
                        Write[L3] = 0x00;
                        Write[L4] = 0x00;
                        Write[5] = 0x00;
                        Write[7] = 0x00;

                        Mode = USB_Transfer(Status, Write, ref Read);
                        if (Mode != Pass || Write[0] != Read[0] || Write[6] != Read[6]) {
                            if (Mode == 1) WriteMsg = "CMD SRAM_To_FIFO transfer out fail ";
                            else if (Mode == 2) WriteMsg = "CMD SRAM_To_FIFO transfer in fail ";
                            else if (Mode == Pass) WriteMsg = "CMD SRAM_To_FIFO return fail ";

                            InformationLabel.Text = WriteMsg;
                            Application.DoEvents();
                            Write_Log(Log, WriteMsg, true);

                            WriteMsg = list_USB_data(Write, Read);
                            Write_Log(Log, WriteMsg, true);

                            WriteMsg = "Loop Count = " + Loop_Cnt.ToString("D9");
                            Write_Log(Log, WriteMsg, true);

                            Log.Close();
                            return;
                        }
                    }

                    // Reading_Pattern keeps counting from one chunk into the next and wraps at
                    // 2^32; each byte cast keeps only the low 8 bits.
                    for (j = 0; j < 65536; j += 4, Reading_Pattern++) {
                        data[j] = (byte)(Reading_Pattern);
                        data[j + 1] = (byte)(Reading_Pattern >> 8);
                        data[j + 2] = (byte)(Reading_Pattern >> 16);
                        data[j + 3] = (byte)(Reading_Pattern >> 24);
                    }

                    // Send_addr counts bytes, but the packet carries it divided by 4, and only its
                    // low 24 bits are sent. On the first pass, chunk 1 has Send_addr 65536, which
                    // is word 16384 = 0x004000, giving Write[2..4] = 00 40 00.
                    Send_addr_32 = (UInt32)(Send_addr / 4);
                    Write[0] = 0x00;
                    Write[1] = 0x00;
                    Write[2] = (byte)Send_addr_32;
                    Write[3] = (byte)(Send_addr_32 >> 8);
                    Write[4] = (byte)(Send_addr_32 >> 16);
                    Write[6] = Command_Write_DMA;
                    Write[8] = 0x00;
                    Write[9] = 0x00;
                    Write[L3] = 0x01;
                    Write[L4] = 0x00;
                    Write[5] = 0x00;
                    Write[7] = 0x00;

                    Mode = USB_Transfer(Status, Write, data, ref Read, 65536);
                    // Only Mode is checked after the DMA write, and no packet dump is logged for
                    // this step.
                    if (Mode != Pass) {
                        if (Mode == 1) WriteMsg = "CMD Command_Write_DMA transfer out fail";
                        else if (Mode == 2) WriteMsg = "CMD Command_Write_DMA transfer in fail";

                        InformationLabel.Text = WriteMsg;
                        Application.DoEvents();
                        Write_Log(Log, WriteMsg, true);

                        WriteMsg = "Loop Count = " + Loop_Cnt.ToString("D9");
                        Write_Log(Log, WriteMsg, true);

                        Log.Close();
                        return;
                    }
                    Send_addr += 65536;
                }

                // j is the expected counter and is not reset between the two banks. SRAM1 is
                // checked against Loop_Cnt up to Loop_Cnt+1048575, and SRAM2 continues from
                // Loop_Cnt+1048576, matching the two halves written above.
                j = (int)(Loop_Cnt);
                for (int Check_Bank = 0; Check_Bank < 2; Check_Bank++) {

                    // Each bank read starts with its own system reset, checked against the echo
                    // just like the first command of the pass.
                    Write[0] = Reset_System_FPGA;
                    Write[1] = 0x00;
                    Write[2] = 0x00;
                    Write[3] = 0x00;
                    Write[4] = 0x00;
                    Write[6] = Fail;
                    Write[8] = 0x00;
                    Write[9] = 0x00;
                    Write[L3] = 0x00;
                    Write[L4] = 0x00;
                    Write[5] = 0x00;
                    Write[7] = 0x00;

                    Mode = USB_Transfer(Status, Write, ref Read);
                    if (Mode != Pass || Write[0] != Read[0] || Write[6] != Read[6]) {
                        if (Mode == 1) WriteMsg = "CMD Reset_System_FPGA transfer out fail DMAR";
                        else if (Mode == 2) WriteMsg = "CMD Reset_System_FPGA transfer in fail DMAR";
                        else if (Mode == Pass) WriteMsg = "CMD Reset_System_FPGA return fail DMAW";

                        InformationLabel.Text = WriteMsg;
                        Application.DoEvents();
                        Write_Log(Log, WriteMsg, true);

                        WriteMsg = list_USB_data(Write, Read);
                        Write_Log(Log, WriteMsg, true);

                        WriteMsg = "Loop Count = " + Loop_Cnt.ToString("D9");
                        Write_Log(Log, WriteMsg, true);

                        Log.Close();
                        return;
                    }

                    Write[0] = Read_SRAM;
                    // 0xAA selects the bank that the messages call SRAM1, and 0xEE the bank they
                    // call SRAM2.
                    if (Check_Bank == 0) Write[1] = 0xAA;
                    else Write[1] = 0xEE;
                    Write[2] = 0x00;
                    Write[3] = 0x00;
                    Write[4] = 0x00;
                    Write[6] = Fail;
                    Write[8] = 0x00;
                    Write[9] = 0x00;
                    Write[L3] = 0x00;
                    Write[L4] = 0x00;
                    Write[5] = 0x00;
                    Write[7] = 0x00;

                    Mode = USB_Transfer(Status, Write, ref Read);
                    if (Mode != Pass || Write[0] != Read[0] || Write[6] != Read[6]) {

                        if (Mode == 1) WriteMsg = "CMD Read_SRAM transfer out fail ";
                        else if (Mode == 2) WriteMsg = "CMD Read_SRAM transfer in fail ";
                        else if (Mode == Pass) WriteMsg = "CMD Read_SRAM return fail ";

                        if (Check_Bank == 0) WriteMsg += "SRAM1";
                        else WriteMsg += "SRAM2";

                        InformationLabel.Text = WriteMsg;
                        Application.DoEvents();
                        Write_Log(Log, WriteMsg, true);

                        WriteMsg = list_USB_data(Write, Read);
                        Write_Log(Log, WriteMsg, true);

                        WriteMsg = "Loop Count = " + Loop_Cnt.ToString("D9");
                        Write_Log(Log, WriteMsg, true);

                        Log.Close();
                        return;
                    }

                    // k is the byte offset in Check_Pattern. It grows by 32768 per piece and
                    // reaches 4194304 after 128 pieces.
                    k = 0;
                    for (int i = 0; i < 128; i++) {
                        retry_times = 0;
                        // Polls Check_RAM up to 500 times with no pause between requests. 'R' in
                        // Read[1] ends polling, 'B' asks again, and any other byte is logged as a
                        // return failure.
                        for (; retry_times < 500; retry_times++) {
                            Write[0] = Check_RAM;
                            Write[1] = 0x00;
                            Write[2] = 0x00;
                            Write[3] = 0x00;
                            Write[4] = 0x00;
                            Write[6] = 0xFE;
                            Write[8] = 0x00;
                            Write[9] = 0x00;
                            Write[L3] = 0x00;
                            Write[L4] = 0x00;
                            Write[5] = 0x00;
                            Write[7] = 0x00;

                            Mode = USB_Transfer(Status, Write, ref Read);
                            if (Mode != Pass || Write[0] != Read[0] || Write[6] != Read[6]) {
                                if (Mode == 1) WriteMsg = "CMD Check_RAM transfer out fail ";
                                else if (Mode == 2) WriteMsg = "CMD Check_RAM transfer in fail ";
                                else if (Mode == Pass) WriteMsg = "CMD Check_RAM return fail ";

                                if (Check_Bank == 0) WriteMsg += "SRAM1";
                                else WriteMsg += "SRAM2";

                                InformationLabel.Text = WriteMsg;
                                Application.DoEvents();
                                Write_Log(Log, WriteMsg, true);

                                WriteMsg = list_USB_data(Write, Read);
                                Write_Log(Log, WriteMsg, true);

                                WriteMsg = "Loop Count = " + Loop_Cnt.ToString("D9");
                                Write_Log(Log, WriteMsg, true);

                                Log.Close();
                                return;
                            }

                            if (Read[1] == 'R') {
                                break;
                            } else if (!(Read[1] == 'B')) {
                                WriteMsg = "CMD Check_RAM return fail ";
                                if (Check_Bank == 0) WriteMsg += "SRAM1";
                                else WriteMsg += "SRAM2";

                                InformationLabel.Text = WriteMsg;
                                Application.DoEvents();
                                Write_Log(Log, WriteMsg, true);

                                WriteMsg = list_USB_data(Write, Read);
                                Write_Log(Log, WriteMsg, true);

                                WriteMsg = "Loop Count = " + Loop_Cnt.ToString("D9");
                                Write_Log(Log, WriteMsg, true);

                                Log.Close();
                                return;
                            }
                        }

                        // This is reached only when all 500 polls answered 'B'.
                        if (retry_times == 500)
                        {
                            WriteMsg = "Check_RAM Timeout";
                            if (Check_Bank == 0) WriteMsg += " SRAM1";
                            else WriteMsg += " SRAM2";
                            
                            InformationLabel.Text = WriteMsg;
                            Application.DoEvents();
                            Write_Log(Log, WriteMsg, true);

                            WriteMsg = "Loop Count = " + Loop_Cnt.ToString("D9");
                            Write_Log(Log, WriteMsg, true);
                            
                            Log.Close();
                        }

                        Write[0] = 0x00;
                        Write[1] = 0x00;
                        Write[2] = 0x00;
                        Write[3] = 0x00;
                        Write[4] = 0x00;
                        Write[6] = Command_Read_DMA;
                        Write[8] = 0x00;
                        // Read as little-endian, Write[8..9] is 0x8000, which equals the
                        // 32768-byte length passed to the transfer.
                        Write[9] = 0x80;
                        Write[L3] = 0x00;
                        Write[L4] = 0x00;
                        Write[5] = 0x00;
                        Write[7] = 0x00;

                        Mode = USB_Transfer(Status, Write, Write, ref Read, 32768);
                        if (Mode != Pass) {
                            if (Mode == 1) WriteMsg = "CMD Command_Read_DMA transfer out fail";
                            else if (Mode == 2) WriteMsg = "CMD Command_Read_DMA transfer in fail";

                            if (Check_Bank == 0) WriteMsg += " SRAM1";
                            else WriteMsg += " SRAM2";

                            InformationLabel.Text = WriteMsg;
                            Application.DoEvents();
                            Write_Log(Log, WriteMsg, true);

                            WriteMsg = "Loop Count = " + Loop_Cnt.ToString("D9");
                            Write_Log(Log, WriteMsg, true);

                            Log.Close();
                            return;
                        }

                        // Appends this 32 KiB piece at offset k, so after 128 reads Check_Pattern
                        // holds the whole bank in read order.
                        Array.Copy(Read, 0, Check_Pattern, k, 32768);
                        k += 32768;
                    }

                    // Compares the 1048576 words of this bank and stops at the first mismatch. The
                    // message shows the expected counter j as Index and the word read back high
                    // byte first, so bytes 05 00 00 00 print as 0x00000005.
                    for (int i = 0; i < 4194304; i += 4, j++) {
                        if (
                            (Check_Pattern[i] != (byte)(j)) ||
                            (Check_Pattern[i + 1] != (byte)(j >> 8)) ||
                            (Check_Pattern[i + 2] != (byte)(j >> 16)) ||
                            (Check_Pattern[i + 3] != (byte)(j >> 24))) {

                            if (Check_Bank == 0) WriteMsg = "SRAM1 ";
                            else WriteMsg = "SRAM2 ";

                            WriteMsg += "is error ! Index = 0x" + j.ToString("X8") +
                                " Read = 0x" + Check_Pattern[i + 3].ToString("X2") + Check_Pattern[i + 2].ToString("X2") +
                                Check_Pattern[i + 1].ToString("X2") + Check_Pattern[i].ToString("X2");

                            // A data mismatch goes to Msg, unlike the transfer failures, which use
                            // InformationLabel.
                            Msg.Text = WriteMsg;
                            Write_Log(Log, WriteMsg, true);

                            WriteMsg = "Loop Count = " + Loop_Cnt.ToString("D9");
                            Write_Log(Log, WriteMsg, true);

                            Log.Close();
                            return;
                        }
                    }
                }

                // Test_Loop_Stop is tested only here, after both banks have passed. The DoEvents
                // call just before it lets queued UI events run, so a change made by another
                // handler can take effect.
                InformationLabel.Text = "Loop Count " + Loop_Cnt.ToString("D9");
                Application.DoEvents();
                if (Test_Loop_Stop)  {
                    WriteMsg = "Loop Count = " + Loop_Cnt.ToString("D9") + " Pass";
                    Write_Log(Log, WriteMsg, true);

                    Log.Close();
                    return;
                }
                // The next pass starts its counters one higher; pass 2 writes 2, 3, 4 and so on.
                Loop_Cnt ++;
            }
        }

        /// <summary>
        /// Formats the first 12 bytes of CMD and then the first 12 bytes of Returns as
        /// space-separated hex, each group followed by "== ", as in "04 00 ... == 04 00 ... == ".
        /// Both arrays need at least 12 bytes.
        /// </summary>
        private string list_USB_data(byte[] CMD, byte[] Returns)
        {
            string Message = "";
            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < 12; j++)
                {
                    if (i == 0) Message = Message + CMD[j].ToString("X2") + " ";
                    else Message = Message + Returns[j].ToString("X2") + " ";
                }
                Message += "== ";
            }

            return Message;
        }

        /// <summary>
        /// Selects the LCU on site 0, reads indexes 0 through 513 one per transfer, and shows a
        /// table of each index with two 16-bit values. The table is written to show_lcu_rtb only
        /// after every read has passed.
        /// </summary>
        private void Get_nios_reg_btn_Click(object sender, EventArgs e)
        {
            int Status = 0;
            byte[] Write = new byte[12];
            byte[] Read = new byte[12];
            int Mode = 0;
            string str = "";

            Status = 0;
            Get_nios_reg_btn.Enabled = false;
            Msg.Text = "";
            InformationLabel.Text = "";
            show_lcu_rtb.Text = "";

            // Header for the three columns: the index and the two 16-bit values from each reply.
            str = "Addr  L       R\r\n";

            Write[0] = 0x07;
            Write[1] = 0x03;
            Write[2] = 0x00;
            Write[3] = 0x00;
            Write[4] = 0x00;
            Write[6] = Fail;
            Write[8] = 0x00;
            Write[9] = 0x00;
            Write[L3] = 0x00;
            Write[L4] = 0x00;
            Write[5] = 0x00;
            Write[7] = 0x00;

            Mode = USB_Transfer(Status, Write, ref Read);
            if (Mode != Pass) {
                if (page == 0) ShowMsg(Status, "SYS CMD Fail - Select LCU", false);
                else Msg.Text = "SYS CMD Fail - Select LCU";
                return;
            }

            // The bound is inclusive, so there are 514 reads. The index goes little-endian into
            // Write[3..4]; for example, 513 (0x201) gives 01 02.
            for (int i = 0; i <= 513; i++) {
                Write[0] = 0x01;
                Write[1] = 0x00;
                Write[2] = 0x00;
                Write[3] = (byte)i;
                Write[4] = (byte)(i >> 8);
                Write[6] = 0xFC;
                Write[8] = 0x00;
                Write[9] = 0x00;
                Write[L3] = 0x00;
                Write[L4] = 0x00;
                Write[5] = 0x00;
                Write[7] = 0x00;

                Mode = USB_Transfer(Status, Write, ref Read);
                if (Mode != Pass) {
                    if (page == 0) ShowMsg(Status, "SYS CMD Fail - Get Regster", false);
                    else Msg.Text = "SYS CMD Fail - Get Regster";
                    return;
                }

                // The L column is Read[2]:Read[1] and the R column is Read[4]:Read[3], each
                // printed high byte first. X2 only pads to two digits, so indexes above 0xFF print
                // three, as in 0x100.
                str = str + "0x" + i.ToString("X2") + "  0x" + Read[2].ToString("X2") + Read[1].ToString("X2") +
                            "  0x" + Read[4].ToString("X2") + Read[3].ToString("X2") + "\r\n";
            }

            show_lcu_rtb.Text = str;
            Get_nios_reg_btn.Enabled = true;
        }

        private void Clear_rtb_btn_Click(object sender, EventArgs e)
        {
            show_lcu_rtb.Text = "";
        }

        /// <summary>
        /// Runs against site 0. It selects and resets the LCU, sends 504 set-register packets whose
        /// two 16-bit fields both hold i, issues DoCommand, waits 5 ms and shows a 16-bit result.
        /// </summary>
        private void CMP_nios_reg_btn_Click(object sender, EventArgs e)
        {
            int Status = 0;
            byte[] Write = new byte[12];
            byte[] Read = new byte[12];
            int Mode = 0;

            Status = 0;
            CMP_nios_reg_btn.Enabled = false;
            Msg.Text = "";
            InformationLabel.Text = "";

            Write[0] = 0x07;
            Write[1] = 0x03;
            Write[2] = 0x00;
            Write[3] = 0x00;
            Write[4] = 0x00;
            Write[6] = Fail;
            Write[8] = 0x00;
            Write[9] = 0x00;
            Write[L3] = 0x00;
            Write[L4] = 0x00;
            Write[5] = 0x00;
            Write[7] = 0x00;

            Mode = USB_Transfer(Status, Write, ref Read);
            if (Mode != Pass) {
                if (page == 0) ShowMsg(Status, "SYS CMD Fail - Select LCU", false);
                else Msg.Text = "SYS CMD Fail - Select LCU";
                return;
            }
            Write[0] = 0x0F;
            Write[1] = 0x00;
            Write[2] = 0x00;
            Write[3] = 0x00;
            Write[4] = 0x00;
            Write[6] = 0xFD;
            Write[8] = 0x00;
            Write[9] = 0x00;
            Write[L3] = 0x00;
            Write[L4] = 0x00;
            Write[5] = 0x00;
            Write[7] = 0x00;

            Mode = USB_Transfer(Status, Write, ref Read);
            if (Mode != Pass) {
                if (page == 0) ShowMsg(Status, "SYS CMD Fail - Reset LCU", false);
                else Msg.Text = "SYS CMD Fail - Reset LCU";
                return;
            }

            // This is the same select code pair as in Nios_DMA_Random_btn_Click, but with
            // Write[1]=0xFF instead of 0x01.
            Write[0] = 0x03;
            Write[1] = 0xFF;
            Write[2] = 0x00;
            Write[3] = 0x00;
            Write[4] = 0x00;
            Write[6] = 0xFD;
            Write[8] = 0x00;
            Write[9] = 0x00;
            Write[L3] = 0x00;
            Write[L4] = 0x00;
            Write[5] = 0x00;
            Write[7] = 0x00;

            Mode = USB_Transfer(Status, Write, ref Read);
            if (Mode != Pass) {
                if (page == 0) ShowMsg(Status, "SYS CMD Fail - Select LCU", false);
                else Msg.Text = "SYS CMD Fail - Select LCU";
                return;
            }

            // Both fields carry i little-endian; for example, i=300 (0x012C) gives Write[1..4] =
            // 2C 01 2C 01.
            for (int i = 0; i < 504; i++) {
                Write[0] = 0x01;
                Write[1] = (byte)(i);
                Write[2] = (byte)(i >> 8);
                Write[3] = (byte)(i);
                Write[4] = (byte)(i >> 8);
                Write[6] = 0xFD;
                Write[8] = 0x00;
                Write[9] = 0x00;
                Write[L3] = 0x00;
                Write[L4] = 0x00;
                Write[5] = 0x00;
                Write[7] = 0x00;

                Mode = USB_Transfer(Status, Write, ref Read);
                if (Mode != Pass) {
                    if (page == 0) ShowMsg(Status, "SYS CMD Fail - Set Regster", false);
                    else Msg.Text = "SYS CMD Fail - Set Regster";
                    return;
                }
            }

            Write[0] = 0x0A;
            Write[1] = 0x00;
            Write[2] = 0x00;
            Write[3] = 0x01;
            Write[4] = 0x00;
            Write[6] = 0xFD;
            Write[8] = 0x00;
            Write[9] = 0x00;
            Write[L3] = 0x00;
            Write[L4] = 0x00;
            Write[5] = 0x00;
            Write[7] = 0x00;

            Mode = USB_Transfer(Status, Write, ref Read);
            if (Mode != Pass) {
                if (page == 0) ShowMsg(Status, "SYS CMD Fail - DoCommand", false);
                else Msg.Text = "SYS CMD Fail - DoCommand";
                return;
            }

            // A fixed 5 ms wait is used here in place of the 'R' polling in
            // Nios_DMA_Random_btn_Click.
            Thread.Sleep(5);

            Write[0] = 0x02;
            Write[1] = 0x00;
            Write[2] = 0x00;
            Write[3] = 0x00;
            Write[4] = 0x00;
            Write[6] = 0xFC;
            Write[8] = 0x00;
            Write[9] = 0x00;
            Write[L3] = 0x00;
            Write[L4] = 0x00;
            Write[5] = 0x00;
            Write[7] = 0x00;

            Mode = USB_Transfer(Status, Write, ref Read);
            if (Mode != Pass) {
                if (page == 0) ShowMsg(Status, "SYS CMD Fail - Get Regster", false);
                else Msg.Text = "SYS CMD Fail - Get Regster";
                return;
            }

            // The result is shown high byte first, just like the readout in
            // Nios_DMA_Random_btn_Click.
            InformationLabel.Text = Read[2].ToString("X2") + Read[1].ToString("X2");

            CMP_nios_reg_btn.Enabled = true;
        }
    }
}
