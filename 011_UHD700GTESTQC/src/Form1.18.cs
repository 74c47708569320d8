/*
 * Runs a repeating memory test over USB against one selected site. Each pass first sends a reset
 * command. It then writes 128 blocks of 64 KiB counting-pattern data, and reads two 4 MiB regions
 * back in 32 KiB chunks, polling a status command before each chunk. Every 32-bit word read back
 * is compared with the expected count, and all events go to a per-site log under CurrPath\LogFile.
 * A failed transfer is logged with a command/response dump and then either ends the run or goes
 * through USB_Exception, which aborts or resets the site's four Bank endpoints and sends one
 * recovery command. Passes repeat until Test_Loop_Stop is seen after a pass, or until a data
 * mismatch or status timeout ends the run.
 */
namespace UHD_700G_TEST_QC
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Runs the whole test on the UI thread, calling Application.DoEvents after each label
        /// update so the form repaints and pending UI events are processed between USB commands.
        /// </summary>
        private void USB_Loop_FX3_btn_Click(object sender, System.EventArgs e)
        {
            int site, result;
            // 65536 bytes, large enough for the 32768-byte read chunks copied out of it further
            // down.
            byte[] response = new byte[65536];
            byte[] command = new byte[12];
            uint loopCount = 1;
            System.DateTime now;
            now = default(System.DateTime);
            string timeStamp = "";
            string message = "";
            // Holds one SRAM's full readback: 128 chunks of 32768 bytes, which is exactly 4194304
            // bytes.
            byte[] readBuffer = new byte[4194304];
            // One write block of 16384 little-endian 32-bit pattern words.
            byte[] writeBuffer = new byte[65536];
            uint pattern = 0;
            // Declared outside the pass loop and never reset, so the write address keeps growing
            // from one pass to the next.
            ulong writeAddress = 0;
            uint wordAddress = 0;
            int readOffset = 0;
            int expected = 0;
            // Cleared here so that a flag left set by an earlier run does not end this run after
            // its first pass.
            Test_Loop_Stop = false;

            // The mode radio buttons are read again inside the loop and by USB_Exception, so
            // disabling them keeps the chosen recovery mode fixed for the run.
            USB_Loop_FX3_btn.Enabled = false;
            USB_None_rbtn.Enabled = false;
            USB_Abort_rbtn.Enabled = false;
            USB_Reset_rbtn.Enabled = false;
            // A result of 4 is treated as no usable site, and the handler returns before any log
            // file is opened.
            site = Check_Bank_Select();
            if (site == 4)
                return;

            now = System.DateTime.Now;
            // The timestamp has minute resolution, and File.AppendText appends, so two runs
            // started in the same minute on the same site write into one file.
            timeStamp = now.ToString("yyyyMMdd_HH_mm");
            // Site_state is formatted as one hex digit, so the file name becomes USB_Test_Site,
            // that digit, an underscore, the timestamp and .txt.
            LogFileName[site] = CurrPath + "\\LogFile\\" + "USB_Test_Site" + Site_state[site].ToString("X1") + "_" + timeStamp + ".txt";

            // The directory is only checked when the file is absent, because an existing file
            // implies the directory already exists.
            if (System.IO.File.Exists(LogFileName[site]) == false)
            {
                if (System.IO.Directory.Exists(CurrPath + "\\LogFile") == false)
                    System.IO.Directory.CreateDirectory(CurrPath + "\\LogFile");
            }

            // The single writer is passed to every Write_Log call, and each return path below
            // closes it before leaving.
            System.IO.StreamWriter logWriter = System.IO.File.AppendText(LogFileName[site]);

            // The header records the recovery mode. If no radio button is checked, nothing is
            // appended after the arrow.
            message = "Staet USB Test (FX3 polling) => ";

            if (USB_None_rbtn.Checked)
                message += "No exception handling";
            else if (USB_Abort_rbtn.Checked)
                message += "Abort";
            else if (USB_Reset_rbtn.Checked)
                message += "Reset";
            Write_Log(logWriter, message, true);

            // Each iteration is one pass. loopCount rises only after both SRAM checks finish, so a
            // recovered failure of the first reset restarts the iteration with the same loopCount
            // and pattern.
            while (true)
            {
                // The command array is shared by every command in this handler, so each command
                // rewrites all the slots it uses, including the L3 and L4 positions, instead of
                // relying on leftover values.
                command[0] = 4;
                command[1] = 0;
                command[2] = 0;
                command[3] = 0;
                command[4] = 0;
                command[6] = Fail;
                command[8] = 0;
                command[9] = 0;
                command[L3] = 0;
                command[L4] = 0;
                command[5] = 0;
                command[7] = 0;

                result = USB_Transfer(site, command, ref response);
                // A command counts as failed when the transfer returns nonzero, or when the
                // response does not echo byte 0 or byte 6 of the command.
                if (!(result == 0 && command[0] == response[0]) || command[6] != response[6])
                {
                    // Result 1 and result 2 mark the out and in stages of the transfer. Result 0
                    // reaching this branch means the transfer itself succeeded but the echo check
                    // failed.
                    if (result == 1)
                        message = "CMD Reset_System_FPGA transfer out fail " + "DMAW";
                    else if (result == 2)
                        message = "CMD Reset_System_FPGA transfer in fail " + "DMAW";
                    else if (result == 0)
                        message = "CMD Reset_System_FPGA return fail " + "DMAW";
                    InformationLabel.Text = message;
                    System.Windows.Forms.Application.DoEvents();
                    Write_Log(logWriter, message, true);
                    // list_USB_data formats both the command and the response arrays, so the log
                    // holds the exact bytes sent and received.
                    message = list_USB_data(command, response);
                    Write_Log(logWriter, message, true);
                    message = "Loop Count = " + loopCount.ToString("D9");
                    Write_Log(logWriter, message, true);
                    // In the no-handling mode, the first failure closes the log and ends the run.
                    if (USB_None_rbtn.Checked)
                    {
                        logWriter.Close();
                        return;
                    }

                    // USB_Exception returning nonzero ends the run. Zero lets execution continue
                    // after a separator line.
                    result = USB_Exception(site);
                    if (result != 0)
                    {
                        message = "Exception handling Fail";
                        Write_Log(logWriter, message, true);
                        InformationLabel.Text = message;
                        System.Windows.Forms.Application.DoEvents();
                        logWriter.Close();
                        return;
                    }
                    message = "======================================================================================";
                    Write_Log(logWriter, message, false);
                }
                else
                {
                    // The pattern starts at the pass number and rises by one per 32-bit word
                    // across all 128 blocks. With loopCount 3, block 0 holds 3 to 16386 and block
                    // 1 starts at 16387.
                    pattern = loopCount;

                    // 128 blocks of 65536 bytes make 8 MiB, twice the 4 MiB read back per SRAM.
                    // The first 64 blocks line up with the SRAM1 comparison range and the last 64
                    // with SRAM2.
                    for (int block = 0; block < 128; block++)
                    {
                        // Sent once per pass, after exactly 64 blocks (4 MiB) have been written
                        // and before the second half.
                        if (block == 64)
                        {
                            command[0] = 127;
                            command[1] = 1;
                            command[2] = 0;
                            command[3] = 0;
                            command[4] = 0;
                            command[6] = 254;
                            command[8] = 0;
                            command[9] = 0;
                            command[L3] = 0;
                            command[L4] = 0;
                            command[5] = 0;
                            command[7] = 0;
                            result = USB_Transfer(site, command, ref response);

                            // Uses the same echo test as the reset command. After a recovered
                            // failure, continue moves on to the next block.
                            if (!(result == 0 && command[0] == response[0]) || command[6] != response[6])
                            {
                                if (result == 1)
                                    message = "CMD SRAM_To_FIFO transfer out fail ";
                                else if (result == 2)
                                    message = "CMD SRAM_To_FIFO transfer in fail ";
                                else if (result == 0)
                                    message = "CMD SRAM_To_FIFO return fail ";
                                InformationLabel.Text = message;
                                System.Windows.Forms.Application.DoEvents();

                                Write_Log(logWriter, message, true);
                                message = list_USB_data(command, response);
                                Write_Log(logWriter, message, true);
                                message = "Loop Count = " + loopCount.ToString("D9");
                                Write_Log(logWriter, message, true);

                                if (USB_None_rbtn.Checked)
                                {
                                    logWriter.Close();
                                    return;
                                }

                                result = USB_Exception(site);
                                if (result != 0)
                                {
                                    message = "Exception handling Fail";
                                    Write_Log(logWriter, message, true);
                                    InformationLabel.Text = message;
                                    System.Windows.Forms.Application.DoEvents();
                                    logWriter.Close();
                                    return;
                                }
                                message = "======================================================================================";
                                Write_Log(logWriter, message, false);
                                continue;
                            }
                        }

                        // Packs each word little-endian. For example, pattern 0x12345678 is stored
                        // as bytes 78 56 34 12, which matches the order the comparison loop
                        // checks.
                        for (int index = 0; index < 65536; index += 4)
                        {
                            writeBuffer[index] = (byte)pattern;
                            writeBuffer[index + 1] = (byte)(pattern >> 8);
                            writeBuffer[index + 2] = (byte)(pattern >> 16);
                            writeBuffer[index + 3] = (byte)(pattern >> 24);
                            // pattern is a uint in unchecked arithmetic, so it wraps from
                            // 0xFFFFFFFF to 0 without error. The comparison's int expected wraps
                            // the same way in its low 32 bits.
                            pattern++;
                        }

                        // Converts the byte address into a word address, of which only the low 24
                        // bits go into bytes 2 to 4. For example, writeAddress 65536 gives 16384 =
                        // 0x004000, sent as 00 40 00. Block 0 of the second pass gives 8388608 / 4
                        // = 0x200000, sent as 00 00 20.
                        wordAddress = (uint)(writeAddress / 4);
                        command[0] = 0;
                        command[1] = 0;
                        command[2] = (byte)wordAddress;
                        command[3] = (byte)(wordAddress >> 8);
                        command[4] = (byte)(wordAddress >> 16);
                        command[6] = 202;
                        command[8] = 0;
                        command[9] = 0;
                        command[L3] = 1;
                        command[L4] = 0;
                        command[5] = 0;
                        command[7] = 0;

                        // Sends the 64 KiB block as the payload. Only the transfer result is
                        // checked here, with no echo comparison. writeAddress advances by one
                        // block only when the result is 0.
                        result = USB_Transfer(site, command, writeBuffer, ref response, 65536);
                        if (result != 0)
                        {
                            // With no echo check there is no "return fail" case, so only results 1
                            // and 2 get a specific message.
                            if (result == 1)
                                message = "CMD Command_Write_DMA transfer out fail";
                            else if (result == 2)
                                message = "CMD Command_Write_DMA transfer in fail";
                            InformationLabel.Text = message;
                            System.Windows.Forms.Application.DoEvents();
                            Write_Log(logWriter, message, true);
                            message = "Loop Count = " + loopCount.ToString("D9");
                            Write_Log(logWriter, message, true);
                            if (USB_None_rbtn.Checked)
                            {
                                logWriter.Close();
                                return;
                            }

                            result = USB_Exception(site);
                            if (result != 0)
                            {
                                message = "Exception handling Fail";
                                Write_Log(logWriter, message, true);
                                InformationLabel.Text = message;
                                System.Windows.Forms.Application.DoEvents();
                                logWriter.Close();
                                return;
                            }
                            message = "======================================================================================";
                            Write_Log(logWriter, message, false);
                        }
                        else
                            writeAddress += 65536;
                    }
                    // expected starts at the pass number and is not reset between the two SRAMs.
                    // With loopCount 5, SRAM1 is compared against 5 to 1048580 and SRAM2 against
                    // values from 1048581, the second half of what was written.
                    expected = (int)loopCount;

                    int sram = 0;
                    // sram 0 and 1 are reported as SRAM1 and SRAM2. sram++ runs after a recovered
                    // failure too, so a failed SRAM is not retried in the same pass.
                    while (sram < 2)
                    {
                        // The same reset command that opens each pass is sent again before each
                        // SRAM readback.
                        command[0] = 4;
                        command[1] = 0;
                        command[2] = 0;
                        command[3] = 0;
                        command[4] = 0;
                        command[6] = Fail;
                        command[8] = 0;
                        command[9] = 0;
                        command[L3] = 0;
                        command[L4] = 0;
                        command[5] = 0;
                        command[7] = 0;
                        result = USB_Transfer(site, command, ref response);
                        if (!(result == 0 && command[0] == response[0]) || command[6] != response[6])
                        {
                            if (result == 1)
                                message = "CMD Reset_System_FPGA transfer out fail " + "DMAR";
                            else if (result == 2)
                                message = "CMD Reset_System_FPGA transfer in fail " + "DMAR";
                            else if (result == 0)
                                message = "CMD Reset_System_FPGA return fail " + "DMAW";
                            InformationLabel.Text = message;
                            System.Windows.Forms.Application.DoEvents();
                            Write_Log(logWriter, message, true);
                            message = list_USB_data(command, response);
                            Write_Log(logWriter, message, true);
                            message = "Loop Count = " + loopCount.ToString("D9");
                            Write_Log(logWriter, message, true);
                            if (USB_None_rbtn.Checked)
                            {
                                logWriter.Close();
                                return;
                            }

                            result = USB_Exception(site);
                            if (result != 0)
                            {
                                message = "Exception handling Fail";
                                Write_Log(logWriter, message, true);
                                InformationLabel.Text = message;
                                System.Windows.Forms.Application.DoEvents();
                                logWriter.Close();
                                return;
                            }
                            message = "======================================================================================";
                            Write_Log(logWriter, message, false);
                        }
                        else
                        {
                            // Byte 1 selects the SRAM: 170 for the first pass of this loop and 238
                            // for the second.
                            command[0] = Read_SRAM;
                            if (sram == 0)
                                command[1] = 170;
                            else
                                command[1] = 238;
                            command[2] = 0;
                            command[3] = 0;
                            command[4] = 0;
                            command[6] = Fail;
                            command[8] = 0;
                            command[9] = 0;
                            command[L3] = 0;
                            command[L4] = 0;
                            command[5] = 0;
                            command[7] = 0;

                            result = USB_Transfer(site, command, ref response);

                            if (!(result == 0 && command[0] == response[0]) || command[6] != response[6])
                            {
                                if (result == 1)
                                    message = "CMD Read_SRAM transfer out fail ";
                                else if (result == 2)
                                    message = "CMD Read_SRAM transfer in fail ";
                                else if (result == 0)
                                    message = "CMD Read_SRAM return fail ";
                                if (sram == 0)
                                    message += "SRAM1";
                                else
                                    message += "SRAM2";
                                InformationLabel.Text = message;
                                System.Windows.Forms.Application.DoEvents();
                                Write_Log(logWriter, message, true);
                                message = list_USB_data(command, response);
                                Write_Log(logWriter, message, true);
                                message = "Loop Count = " + loopCount.ToString("D9");
                                Write_Log(logWriter, message, true);

                                if (USB_None_rbtn.Checked)
                                {
                                    logWriter.Close();
                                    return;
                                }

                                result = USB_Exception(site);
                                if (result != 0)
                                {
                                    message = "Exception handling Fail";
                                    Write_Log(logWriter, message, true);
                                    InformationLabel.Text = message;
                                    System.Windows.Forms.Application.DoEvents();
                                    logWriter.Close();
                                    return;
                                }
                                message = "======================================================================================";
                                Write_Log(logWriter, message, false);
                            }
                            else
                            {
                                // Reset for each SRAM so that its chunks fill readBuffer from the
                                // start.
                                readOffset = 0;

                                // 128 chunks of 32768 bytes fill the 4194304-byte readBuffer
                                // exactly.
                                for (int readBlock = 0; readBlock < 128; readBlock++)
                                {
                                    // A status command (131, with byte 3 set to 1 and byte 6 set
                                    // to 251) is sent and checked before each chunk is fetched.
                                    command[0] = 131;
                                    command[1] = 0;
                                    command[2] = 0;
                                    command[3] = 1;
                                    command[4] = 0;
                                    command[6] = 251;
                                    command[8] = 0;
                                    command[9] = 0;
                                    command[L3] = 0;
                                    command[L4] = 0;
                                    command[5] = 0;
                                    command[7] = 0;

                                    //********** Get Status data **********//
                                    result = USB_Transfer(site, command, ref response);
                                    if (!(result == 0 && command[0] == response[0]) || command[6] != response[6])
                                    {
                                        if (result == 1)
                                            message = "CMD FX3 Get Status transfer out fail ";
                                        else if (result == 2)
                                            message = "CMD FX3 Get Status transfer in fail ";
                                        else if (result == 0)
                                            message = "CMD FX3 Get Status return fail ";
                                        if (sram == 0)
                                            message += "SRAM1";
                                        else
                                            message += "SRAM2";
                                        InformationLabel.Text = message;
                                        System.Windows.Forms.Application.DoEvents();
                                        Write_Log(logWriter, message, true);
                                        message = list_USB_data(command, response);
                                        Write_Log(logWriter, message, true);
                                        message = "Loop Count = " + loopCount.ToString("D9");
                                        Write_Log(logWriter, message, true);
                                        if (USB_None_rbtn.Checked)
                                        {
                                            logWriter.Close();
                                            return;
                                        }

                                        result = USB_Exception(site);
                                        if (result != 0)
                                        {
                                            message = "Exception handling Fail";
                                            Write_Log(logWriter, message, true);
                                            InformationLabel.Text = message;
                                            System.Windows.Forms.Application.DoEvents();
                                            logWriter.Close();
                                            return;
                                        }
                                        message = "======================================================================================";
                                        Write_Log(logWriter, message, false);
                                    }
                                    else
                                    {
                                        // A status response with byte 4 equal to 1 is reported as
                                        // a timeout. It ends the run at once, whatever recovery
                                        // mode is selected.
                                        if (response[4] == 1)
                                        {
                                            message = "Check_RAM Timeout";
                                            if (sram == 0)
                                                message += " SRAM1";
                                            else
                                                message += " SRAM2";
                                            InformationLabel.Text = message;
                                            System.Windows.Forms.Application.DoEvents();
                                            Write_Log(logWriter, message, true);
                                            message = "Loop Count = " + loopCount.ToString("D9");
                                            Write_Log(logWriter, message, true);
                                            logWriter.Close();
                                            return;
                                        }

                                        //********** Get FIFO data **********//
                                        command[0] = 0;
                                        // The read command leaves the address bytes at zero and
                                        // sets byte 9 to 128.
                                        command[1] = 0;
                                        command[2] = 0;
                                        command[3] = 0;
                                        command[4] = 0;
                                        command[6] = Command_Read_DMA;
                                        command[8] = 0;
                                        command[9] = 128;
                                        command[L3] = 0;
                                        command[L4] = 0;
                                        command[5] = 0;
                                        command[7] = 0;

                                        // Requests 32768 bytes into response. As with the write,
                                        // only the transfer result is checked.
                                        result = USB_Transfer(site, command, command, ref response, 32768);
                                        if (result != 0)
                                        {
                                            if (result == 1)
                                                message = "CMD Command_Read_DMA transfer out fail";
                                            else if (result == 2)
                                                message = "CMD Command_Read_DMA transfer in fail";
                                            if (sram == 0)
                                                message += " SRAM1";
                                            else
                                                message += " SRAM2";
                                            InformationLabel.Text = message;
                                            System.Windows.Forms.Application.DoEvents();
                                            Write_Log(logWriter, message, true);
                                            message = "Loop Count = " + loopCount.ToString("D9");
                                            Write_Log(logWriter, message, true);
                                            if (USB_None_rbtn.Checked)
                                            {
                                                logWriter.Close();
                                                return;
                                            }

                                            result = USB_Exception(site);
                                            if (result != 0)
                                            {
                                                message = "Exception handling Fail";
                                                Write_Log(logWriter, message, true);
                                                InformationLabel.Text = message;
                                                System.Windows.Forms.Application.DoEvents();
                                                logWriter.Close();
                                                return;
                                            }
                                            message = "======================================================================================";
                                            Write_Log(logWriter, message, false);
                                        }
                                        else
                                        {
                                            // readOffset advances only after a successful read.
                                            // For example, after chunk 10 has succeeded, the next
                                            // chunk lands at offset 327680.
                                            System.Array.Copy(response, 0, readBuffer, readOffset, 32768);
                                            readOffset += 32768;
                                        }
                                    }
                                }

                                // Steps one 32-bit word at a time while expected rises by one, so
                                // 1048576 words are checked per SRAM.
                                for (int offset = 0; offset < 4194304; offset += 4, expected++)
                                {
                                    // Compares bytes in little-endian order, mirroring how the
                                    // write pattern was packed.
                                    if (readBuffer[offset] != (byte)expected ||
                                        readBuffer[offset + 1] != (byte)(expected >> 8) ||
                                        readBuffer[offset + 2] != (byte)(expected >> 16) ||
                                        readBuffer[offset + 3] != (byte)(expected >> 24))
                                    {
                                        if (sram == 0)
                                            message = "SRAM1 ";
                                        else
                                            message = "SRAM2 ";

                                        // Both values are printed most significant byte first. For
                                        // expected 0x00000010 with stored bytes 10 00 00 01, the
                                        // line reads Index = 0x00000010 Read = 0x01000010.
                                        message += "is error ! Index = 0x" +
                                                expected.ToString("X8") +
                                                " Read = 0x" +
                                                readBuffer[offset + 3].ToString("X2") +
                                                readBuffer[offset + 2].ToString("X2") +
                                                readBuffer[offset + 1].ToString("X2") +
                                                readBuffer[offset].ToString("X2");
                                        // A mismatch is shown in Msg rather than InformationLabel.
                                        // The first mismatch ends the run, and no recovery is
                                        // attempted.
                                        Msg.Text = message;
                                        Write_Log(logWriter, message, true);

                                        message = "Loop Count = " + loopCount.ToString("D9");
                                        Write_Log(logWriter, message, true);
                                        logWriter.Close();
                                        return;
                                    }
                                }
                            }
                        }
                        sram++;
                    }

                    // Shown only after both SRAMs have been written, read back and compared for
                    // this pass.
                    InformationLabel.Text = "Loop Count " + loopCount.ToString("D9");
                    System.Windows.Forms.Application.DoEvents();
                    // Test_Loop_Stop is tested only here, so a stop takes effect at the end of a
                    // whole pass. The DoEvents call just above lets pending UI events run before
                    // the check.
                    if (Test_Loop_Stop)
                    {
                        message = "Loop Count = " + loopCount.ToString("D9") + " Pass";
                        Write_Log(logWriter, message, true);
                        logWriter.Close();
                        return;
                    }
                    // loopCount is a uint, so it would wrap to 0 after 0xFFFFFFFF passes.
                    loopCount++;
                }
            }
        }

        /// <summary>
        /// Recovers the site's USB link after a failed transfer. In Abort mode it aborts the four
        /// endpoints, drains inEndpoint_R, then resets them. In Reset mode it only resets them. In
        /// either case it then sleeps and sends one command, returning that transfer's result,
        /// which the caller reads as success when it is 0. If neither radio button is checked, it
        /// skips straight to the sleep and the command.
        /// </summary>
        private int USB_Exception(int device)
        {
            byte[] command = new byte[12];
            byte[] buffer = new byte[1024];
            int result = 0;
            // Counts successful drain reads in a row. It is logged with each attempt and set back
            // to 1 after every failed read.
            int readCount = 1;
            int length = 1024, transferred = 1024;
            bool success = true;
            string message = "";

            if (USB_Abort_rbtn.Checked)
            {
                Bank[device].inEndpoint_R.Abort();
                Bank[device].outEndpoint_C.Abort();
                Bank[device].inEndpoint_F.Abort();
                Bank[device].outEndpoint_F.Abort();
                message = "Endpoint Abort";
                Utility.Logger.Write(message);
                // A 1 ms timeout makes the drain reads below return quickly once nothing is
                // pending. The 5000 ms value is restored after draining.
                Bank[device].inEndpoint_R.TimeOut = 1;
                length = 1024;
                // Reads with the same length for as long as they succeed. Each failure halves the
                // length, from 1024 through 512 and so on down to 2, so the loop ends only after
                // ten failed reads.
                while (true)
                {
                    // transferred is passed by ref to XferData, so it is set back to the requested
                    // length before every attempt.
                    transferred = length;
                    success = Bank[device].inEndpoint_R.XferData(ref buffer, ref transferred);
                    message = "XferData " + length.ToString() + " " + success.ToString() + " " + readCount.ToString();
                    Utility.Logger.Write(message);
                    if (!success)
                    {
                        readCount = 1;
                        // Repeats the abort (or a reset, if that radio button is checked instead)
                        // after each failed read, then sets the short timeout again.
                        if (USB_Abort_rbtn.Checked)
                        {
                            Bank[device].inEndpoint_R.Abort();
                            Bank[device].outEndpoint_C.Abort();
                            Bank[device].inEndpoint_F.Abort();
                            Bank[device].outEndpoint_F.Abort();
                        }
                        else if (USB_Reset_rbtn.Checked)
                        {
                            Bank[device].inEndpoint_R.Reset();
                            Bank[device].outEndpoint_C.Reset();
                            Bank[device].inEndpoint_F.Reset();
                            Bank[device].outEndpoint_F.Reset();
                        }
                        Bank[device].inEndpoint_R.TimeOut = 1;
                        // Checked before halving, so 2 bytes is the last size tried.
                        if (length == 2)
                            break;
                        length /= 2;
                    }
                    else
                    {
                        readCount++;
                        // Logs the first and last four bytes of the requested length as words,
                        // most significant byte first. With length 1024, the second line is
                        // labelled Address1020 and built from bytes 1020 to 1023.
                        message = "Address0 0x" + buffer[3].ToString("X2") + buffer[2].ToString("X2") + buffer[1].ToString("X2") + buffer[0].ToString("X2");
                        Utility.Logger.Write(message);
                        message = "Address" + (length - 4).ToString() + " 0x" + buffer[length - 1].ToString("X2") + buffer[length - 2].ToString("X2") + buffer[length - 3].ToString("X2") + buffer[length - 4].ToString("X2");
                        Utility.Logger.Write(message);
                    }
                }
                message = "Endpoint Reset";
                Utility.Logger.Write(message);
                // Once draining ends, the normal timeout is restored and all four endpoints are
                // reset, so Abort mode always finishes with a reset.
                Bank[device].inEndpoint_R.TimeOut = 5000;
                Bank[device].inEndpoint_R.Reset();
                Bank[device].outEndpoint_C.Reset();
                Bank[device].inEndpoint_F.Reset();
                Bank[device].outEndpoint_F.Reset();
            }
            else if (USB_Reset_rbtn.Checked)
            {
                // Reset mode skips draining and resets the four endpoints once.
                Bank[device].inEndpoint_R.Reset();
                Bank[device].outEndpoint_C.Reset();
                Bank[device].inEndpoint_F.Reset();
                Bank[device].outEndpoint_F.Reset();
                message = "Endpoint Reset";
                Utility.Logger.Write(message);
            }

            // Pauses for L3 milliseconds before sending the recovery command.
            System.Threading.Thread.Sleep(L3);
            // Command 1 with byte 6 set to 251. Its response lands in buffer, and only the
            // transfer result, not an echo check, decides the returned value.
            command[0] = 1;
            command[1] = 0;
            command[2] = 0;
            command[3] = 0;
            command[4] = 0;
            command[6] = 251;
            command[8] = 0;
            command[9] = 0;
            command[L3] = 0;
            command[L4] = 0;
            command[5] = 0;
            command[7] = 0;
            result = USB_Transfer(device, command, ref buffer);
            return result;
        }
    }
}
