/*
 * Runs a quality-check sequence against the hardware at one site and writes each outcome to a
 * per-site text log. QC_SR receives the site index boxed in an Object, then calls the check
 * helpers in a fixed order: version read, site and FPGA configuration reads, SPI and ID checks,
 * SRAM, LCU image load under a raised supply, LCU ID, bus and DMA tests, nConfig, and finally an
 * I2C FRAM write followed by a read-back check. Each helper sends 12-byte command frames through
 * USB_Transfer and returns a small integer code, where 0 means pass and 1 means a USB command
 * failure. QC_SR maps each code to a log line and decides whether to stop. Helpers report their
 * own errors through ShowMsg when page is 0 and through the shared Msg control otherwise.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Diagnostics;
using CyUSB;
using System.IO;

namespace UHD_700G_TEST_QC
{
    public partial class Form1 : Form
    {
        /* ************************************************************************************* */
        /* ********** Content Start From Here ***************************************************** */
        /* ************************************************************************************* */
        private void QC_SR(Object device)
        {
            // Unboxes the site index, so the argument must be a boxed int or the cast throws
            // InvalidCastException. Every per-site array below (LogFileName, Site_state,
            // stopwatch, type) is indexed with this value.
            int site = (int)device;
            bool ret = true;
            int check_state = 0;
            // Scratch buffer of 1245184 bytes (1216 KiB) that receives the LCU image before
            // AppLoad_SR. Bytes past the copied resource stay zero.
            Byte[] hex_byte = new Byte[1245184];
            DateTime currtime;
            string time = "";
            string str = "";

            // Packs the four expected version bytes big-endian into one int so it can be compared
            // directly with the value Get_Vesion returns. For example, bytes 0x21, 0x11, 0x18,
            // 0x01 give 0x21111801, which prints as 21111801 with ToString("X8").
            int SYS_VExist = (SYS_Update_Ver[0] << 24) | (SYS_Update_Ver[1] << 16) | (SYS_Update_Ver[2] << 8) | (SYS_Update_Ver[3]);// 040118  
            // Same packing for the FX3 expectation. Both packed values must match the device for
            // the run to go past the version check.
            int FX3_VExist = (FX3_Update_Ver[0] << 24) | (FX3_Update_Ver[1] << 16) | (FX3_Update_Ver[2] << 8) | (FX3_Update_Ver[3]); ;  // 211118
            currtime = DateTime.Now;
            // The timestamp resolves only to the minute. Two runs on the same site within one
            // minute therefore get the same file name, and the second run appends to the first
            // run's log.
            time = currtime.ToString("yyyyMMdd_HH_mm");

            /* 存log檔名 & 新增檔案 */
            LogFileName[site] = CurrPath + "\\LogFile\\QCLog_Site" + (Site_state[site]).ToString("X1") + "_" + time + ".txt";
            // The LogFile folder is checked only when the file is missing. File.AppendText below
            // creates the file but not its folder, so the folder has to exist before that call.
            if (!File.Exists(LogFileName[site]))
            {
                if (!Directory.Exists(CurrPath + "\\LogFile"))
                {
                    Directory.CreateDirectory(CurrPath + "\\LogFile");
                }
            }

            // The writer is opened in append mode and is not wrapped in a using block. Each return
            // below closes it explicitly before leaving.
            StreamWriter LogWriter = File.AppendText(LogFileName[site]);

            /* */
            stopwatch[site].Reset();
            // The stopwatch is reset for every run, so its elapsed time covers only this QC pass.
            // Failure branches after the version comparison stop it before returning.
            stopwatch[site].Start();
            ShowMsg(site, "ALL-300G", true);
            str = "ALL-300G" + " QC";
            Write_Log(LogWriter, str, true);

            int FX3_version = 0;
            int SYS_version = 0;

            /* Get FX3 & SYS Version */
            ret = Get_Vesion(site, ref FX3_version, ref SYS_version);
            // Get_Vesion fills both version ints by ref. If the read fails, the run ends here and
            // the log holds only the header and this failure line.
            if (!ret)
            {
                stopwatch[site].Stop();
                str = "CMD Fail - Get Ver";
                Write_Log(LogWriter, str, true);

                LogWriter.Close();
                return;
            }
            else
            {
                str = "FX3 Ver : " + FX3_version.ToString("X8");
                Write_Log(LogWriter, str, true);

                str = "SYS Ver : " + SYS_version.ToString("X8");
                Write_Log(LogWriter, str, true);
                //發版
                if ((FX3_version != FX3_VExist) || (SYS_version != SYS_VExist))
                {
                    // Reached when either version differs from the expected bytes. The expected
                    // values are printed byte by byte with X1, so 0x04 shows as 4 and 0x18 as 18.
                    // The run then stops before any hardware test.
                    str = "FX3 need update to " + (FX3_Update_Ver[0]).ToString("X1") + "." + (FX3_Update_Ver[1]).ToString("X1") + "." + (FX3_Update_Ver[2]).ToString("X1") + "." + (FX3_Update_Ver[3]).ToString("X1");
                    ShowMsg(site, str, false);

                    Write_Log(LogWriter, str, true);

                    str = "SYS need update to " + (SYS_Update_Ver[0]).ToString("X1") + "." + (SYS_Update_Ver[1]).ToString("X1") + "." + (SYS_Update_Ver[2]).ToString("X1") + "." + (SYS_Update_Ver[3]).ToString("X1");
                    ShowMsg(site, str, false);
                    Write_Log(LogWriter, str, true);

                    str = "Please Update SYS Board";
                    ShowMsg(site, str, false);
                    Write_Log(LogWriter, str, true);

                    LogWriter.Close();

                    return;
                }



                /* Read Site Num */
                ret = Read_SitNo_SR(site);
                // The site number read and the FPGA CONF_DONE read are pass/fail only, and a
                // failure in either one ends the run.
                if (!ret)
                {
                    stopwatch[site].Stop();
                    str = "FX3 CMD Fail - Get Site Number";
                    Write_Log(LogWriter, str, true);

                    LogWriter.Close();
                    return;
                }

                /* Read FPGA Conf Done State */
                ret = READ_AS_CONF_DONE_SR(site);
                if (!ret)
                {
                    stopwatch[site].Stop();
                    str = "FX3 CMD Fail - Get Conf Done";
                    Write_Log(LogWriter, str, true);

                    LogWriter.Close();
                    return;
                }

                /* SPI Test */
                check_state = Check_SPI(site);
                // Check_SPI returns 1 only when a USB transfer fails, and that is fatal. Codes 2
                // to 4 report which flash ID mismatched, but the sequence continues.
                if (check_state == 1)
                {
                    stopwatch[site].Stop();
                    str = "Check SPI USB CMD Fail ";
                    Write_Log(LogWriter, str, true);

                    LogWriter.Close();
                    return;
                }
                else if (check_state == 0)
                {
                    ShowMsg(site, "Check SPI Pass", false);
                    str = "Check SPI Pass";
                    Write_Log(LogWriter, str, true);
                }
                else if (check_state == 2)
                {
                    ShowMsg(site, "Check FX3 SPI Fail", false);
                    ShowMsg(site, "Check SYS SPI Pass", false);
                    str = "FX3 SPI Fail - SYS SPI Pas";
                    Write_Log(LogWriter, str, true);
                }
                else if (check_state == 3)
                {
                    ShowMsg(site, "Check FX3 SPI Pass", false);
                    ShowMsg(site, "Check SYS SPI Fail", false);
                    str = "FX3 SPI Pass - SYS SPI Fail";
                    Write_Log(LogWriter, str, true);
                }
                else if (check_state == 4)
                {
                    ShowMsg(site, "Check FX3 SPI Fail", false);
                    ShowMsg(site, "Check SYS SPI Fail", false);
                    str = "FX3 SPI Fail - SYS SPI Fail";
                    Write_Log(LogWriter, str, true);

                }

                /* I2C Check FPGA ID */
                check_state = I2C_Cheak_ID(site);
                // I2C_Cheak_ID returns only 0, 1 or 4, so these branches cover every result. A 4
                // is logged and the run goes on.
                if (check_state == 1)
                {
                    stopwatch[site].Stop();
                    str = "Check SYS ID USB CMD Fail";
                    Write_Log(LogWriter, str, true);

                    LogWriter.Close();
                    return;
                }
                else if (check_state == 0)
                {
                    str = "I2C Check SYS ID Pass";
                    Write_Log(LogWriter, str, true);
                }
                else if (check_state == 4)
                {
                    str = "I2C Check SYS ID Fail";
                    Write_Log(LogWriter, str, true);
                }


                /* SPI Check FPGA ID */
                check_state = USB_Cheak_ID(site);
                // Unlike the I2C ID check, a mismatch (2) from USB_Cheak_ID ends the run, just as
                // a USB failure (1) does.
                if (check_state == 1)
                {
                    stopwatch[site].Stop();
                    str = "SYS CMD Fail";
                    Write_Log(LogWriter, str, true);

                    LogWriter.Close();
                    return;
                }
                else if (check_state == 2)
                {
                    stopwatch[site].Stop();
                    str = "USB Check SYS ID Fail";
                    Write_Log(LogWriter, str, true);

                    LogWriter.Close();
                    return;
                }
                else if (check_state == 0)
                {
                    str = "USB Check SYS ID Pass";
                    Write_Log(LogWriter, str, true);
                }

                /* Test Sram */
                check_state = Sram_test_SR(site, 1);
                // Every SRAM code from 1 to 5 ends the run. Codes 2 to 4 name which of the two
                // buffers failed, and 5 is the RAM check timeout.
                if (check_state == 0)
                {
                    str = "SRAM Test Pass";
                    ShowMsg(site, str, true);
                    Write_Log(LogWriter, str, true);
                }
                else if (check_state == 1)
                {
                    stopwatch[site].Stop();
                    str = "Sram test USB CMD Fail";
                    Write_Log(LogWriter, str, true);

                    LogWriter.Close();

                    return;
                }
                else if (check_state == 2)
                {
                    stopwatch[site].Stop();
                    str = "SRAM Buffer1 Pass - Buffer2 Fail";
                    ShowMsg(site, str, true);
                    Write_Log(LogWriter, str, true);

                    LogWriter.Close();

                    return;
                }
                else if (check_state == 3)
                {
                    stopwatch[site].Stop();
                    str = "SRAM Buffer1 Fail - Buffer2 Pass";
                    ShowMsg(site, str, true);
                    Write_Log(LogWriter, str, true);

                    LogWriter.Close();

                    return;
                }
                else if (check_state == 4)
                {
                    stopwatch[site].Stop();
                    str = "SRAM Buffer1 Fail - Buffer2 Fail";
                    ShowMsg(site, str, true);
                    Write_Log(LogWriter, str, true);

                    LogWriter.Close();

                    return;
                }
                else if (check_state == 5)
                {
                    stopwatch[site].Stop();
                    str = "SRAM test Check RAM timeout";
                    ShowMsg(site, str, true);
                    Write_Log(LogWriter, str, true);

                    LogWriter.Close();

                    return;
                }

                /*Set DAC REF On*/
                ret = DAC_REF_On_SR(site);
                if (!ret)
                {
                    stopwatch[site].Stop();
                    str = "SYS CMD Fail - DAC REF On";
                    Write_Log(LogWriter, str, true);

                    LogWriter.Close();
                    return;
                }

                /*Set DAC Output Voltage*/
                ret = VIOSet_UpLcu(site, true);
                // The LCU supply is raised only for the image load. Every AppLoad_SR outcome leads
                // to VIOSet_UpLcu(site, false): pass and unlisted codes through the step after the
                // load, and codes 1 to 4 through their own branches.
                if (!ret)
                {
                    stopwatch[site].Stop();
                    str = "SYS CMD Fail - DAC Set Voltage";
                    Write_Log(LogWriter, str, true);

                    LogWriter.Close();
                    return;
                }

                // Copies the embedded test image into hex_byte. Array.Copy throws if the resource
                // is longer than the 1245184-byte buffer, and a shorter image leaves the tail
                // zero-filled.
                Array.Copy(UHD_700G_TEST_QC.Properties.Resources.LCU_300G2_TEST, 0, hex_byte, 0, UHD_700G_TEST_QC.Properties.Resources.LCU_300G2_TEST.Length);
                // type[site] is passed through to the loader. Codes 2 and 3 name the L or R board
                // as failing, and 4 means both failed.
                check_state = AppLoad_SR(site, type[site], hex_byte);
                if (check_state == 0)
                {
                    str = "Updata LCU Pass";
                    ShowMsg(site, str, false);
                    Write_Log(LogWriter, str, true);
                }
                else if (check_state == 1)
                {
                    // The supply is dropped before the failure is logged, and the result of this
                    // call is ignored on the failure paths.
                    VIOSet_UpLcu(site, false);
                    stopwatch[site].Stop();
                    str = "Updata LCU USB CMD Fail";
                    Write_Log(LogWriter, str, true);

                    LogWriter.Close();
                    return;
                }
                else if (check_state == 2)
                {
                    str = "Updata LCU L Fail";
                    ShowMsg(site, str, false);
                    VIOSet_UpLcu(site, false);
                    stopwatch[site].Stop();
                    Write_Log(LogWriter, str, true);

                    LogWriter.Close();
                    return;
                }
                else if (check_state == 3)
                {
                    str = "Updata LCU R Fail";
                    ShowMsg(site, str, false);
                    VIOSet_UpLcu(site, false);
                    stopwatch[site].Stop();
                    Write_Log(LogWriter, str, true);

                    LogWriter.Close();
                    return;
                }
                else if (check_state == 4)
                {
                    str = "Updata Two LCU Fail";
                    ShowMsg(site, str, false);
                    VIOSet_UpLcu(site, false);
                    stopwatch[site].Stop();
                    Write_Log(LogWriter, str, true);

                    LogWriter.Close();
                    return;
                }

                /*Close DAC Output Voltage*/
                ret = VIOSet_UpLcu(site, false);
                if (!ret)
                {
                    stopwatch[site].Stop();
                    str = "SYS CMD Fail - DAC Set Voltage";
                    Write_Log(LogWriter, str, true);

                    LogWriter.Close();
                    return;
                }


                /*Check LCU ID*/
                check_state = Cheak_LCU_ID(site, type[site]);

                // Cheak_LCU_ID reads the second board only when type[site] is 3. For any other
                // type it returns 0, 1 or 2, never 3 or 4.
                if (check_state == 0)
                {
                    str = "Check LCU ID Pass";
                    ShowMsg(site, str, false);
                    Write_Log(LogWriter, str, true);
                }
                else if (check_state == 1)
                {
                    str = "Cheak_LCU_ID USB CMD Fail";
                    stopwatch[site].Stop();
                    Write_Log(LogWriter, str, true);

                    LogWriter.Close();
                    return;
                }
                else if (check_state == 2)
                {
                    str = "Check LCU L ID Fail";
                    ShowMsg(site, str, false);
                    Write_Log(LogWriter, str, true);
                    stopwatch[site].Stop();

                    LogWriter.Close();

                    return;
                }
                else if (check_state == 3)
                {
                    str = "Check LCU R ID Fail";
                    ShowMsg(site, str, false);
                    Write_Log(LogWriter, str, true);
                    stopwatch[site].Stop();

                    LogWriter.Close();

                    return;
                }
                else if (check_state == 4)
                {
                    str = "Check Two LCU ID Fail";
                    ShowMsg(site, str, false);
                    Write_Log(LogWriter, str, true);
                    stopwatch[site].Stop();

                    LogWriter.Close();

                    return;
                }

                /* Check Bus State */
                check_state = Bus_Test_SR(site);
                // Bus_Test_SR codes follow the same L/R pattern: 2 means L failed, 3 means R
                // failed and 4 means both failed. Every nonzero listed code ends the run.
                if (check_state == 0)
                {
                    str = "Bus Test Pass";
                    ShowMsg(site, str, false);
                    Write_Log(LogWriter, str, true);
                }
                else if (check_state == 1)
                {
                    str = "Bus_Test_SR USB CMD Fail";
                    stopwatch[site].Stop();
                    Write_Log(LogWriter, str, true);

                    LogWriter.Close();
                    return;
                }
                else if (check_state == 2)
                {
                    str = "Bus Test - LCU L Fail - LCU R Pass";
                    ShowMsg(site, str, false);
                    Write_Log(LogWriter, str, true);
                    stopwatch[site].Stop();

                    LogWriter.Close();

                    return;
                }
                else if (check_state == 3)
                {
                    str = "Bus Test - LCU L Pass - LCU R Fail";
                    ShowMsg(site, str, false);
                    Write_Log(LogWriter, str, true);
                    stopwatch[site].Stop();

                    LogWriter.Close();

                    return;
                }
                else if (check_state == 4)
                {
                    str = "Bus Test Fail";
                    ShowMsg(site, str, false);
                    Write_Log(LogWriter, str, true);
                    stopwatch[site].Stop();

                    LogWriter.Close();

                    return;
                }

                /*SYS to LCU Write Contnet by LCU DMA */
                check_state = Verify_SR(site, (Byte)type[site], 8);   //8G
                if (check_state == 0)
                {
                    str = "DMA SYS To LCU Pass";
                    ShowMsg(site, str, true);
                    Write_Log(LogWriter, str, true);
                }
                else if ((check_state == 1) || (check_state == 5))
                {
                    // LCU不一定
                    str = "DMA SYS To LCU USB CMD Fail";
                    stopwatch[site].Stop();
                    Write_Log(LogWriter, str, true);

                    LogWriter.Close();
                    return;
                }
                else if (check_state == 2)
                {
                    str = "DMA SYS To LCU L Fail";
                    ShowMsg(site, str, true);
                    stopwatch[site].Stop();
                    Write_Log(LogWriter, str, true);

                    LogWriter.Close();

                    return;
                }
                else if (check_state == 3)
                {
                    str = "DMA SYS To LCU R Fail";
                    ShowMsg(site, str, true);
                    stopwatch[site].Stop();
                    Write_Log(LogWriter, str, true);

                    LogWriter.Close();

                    return;
                }
                else if (check_state == 4)
                {
                    str = "DMA SYS To LCU Fail";
                    ShowMsg(site, str, true);
                    stopwatch[site].Stop();
                    Write_Log(LogWriter, str, true);

                    LogWriter.Close();

                    return;
                }
                else if (check_state == 6)
                {
                    str = "DMA SYS To LCU Busy timeout";
                    ShowMsg(site, str, true);
                    stopwatch[site].Stop();
                    Write_Log(LogWriter, str, true);

                    LogWriter.Close();

                    return;
                }

                /*Read LCU L Contnet by SYS DMA */
                check_state = Read_LCU_SR(site, 1, 1);  //1G
                // Unlike the earlier steps, every code other than 0 and 1 lands in the generic
                // failure branch and ends the run. Both the L read (board 1) and the R read (board
                // 2) must pass for the run to reach nConfig.
                if (check_state == 0)
                {
                    str = "LCU L to SYS DMA Pass";
                    ShowMsg(site, str, true);
                    Write_Log(LogWriter, str, true);
                }
                else if (check_state == 1)
                {
                    str = "DMA LCU To SYS USB CMD Fail";
                    stopwatch[site].Stop();
                    Write_Log(LogWriter, str, true);

                    LogWriter.Close();
                    return;
                }
                else
                {
                    str = "LCU L to SYS DMA Fail";
                    stopwatch[site].Stop();
                    ShowMsg(site, str, true);
                    Write_Log(LogWriter, str, true);

                    LogWriter.Close();
                    return;
                }

                /*Read LCU R Contnet by SYS DMA */
                check_state = Read_LCU_SR(site, 2, 1);  //1G
                if (check_state == 0)
                {
                    str = "LCU R to SYS DMA Pass";
                    ShowMsg(site, str, true);
                    Write_Log(LogWriter, str, true);
                }
                else if (check_state == 1)
                {
                    str = "DMA LCU To SYS USB CMD Fail";
                    stopwatch[site].Stop();
                    Write_Log(LogWriter, str, true);

                    LogWriter.Close();

                    return;
                }
                else
                {
                    str = "LCU R to SYS DMA Fail";
                    stopwatch[site].Stop();
                    ShowMsg(site, str, true);
                    Write_Log(LogWriter, str, true);

                    LogWriter.Close();
                    return;
                }

                /*nConfig Test */
                check_state = nConfig_test(site);
                // No nConfig outcome stops the sequence, not even a USB failure (1). The result
                // only appears in the message list and the log.
                if (check_state == 0)
                {
                    str = "nConfig Test Pass";
                    ShowMsg(site, str, true);
                    Write_Log(LogWriter, str, true);
                }
                else if (check_state == 1)
                {
                    str = "nConfig_test USB CMD Fail";
                    ShowMsg(site, str, false);
                    Write_Log(LogWriter, str, true);
                }
                else if (check_state == 2)
                {
                    str = "Check Conf_Done Low Fail";
                    ShowMsg(site, str, false);
                    Write_Log(LogWriter, str, true);
                }
                else if (check_state == 3)
                {
                    str = "Check Conf_Done High Fail";
                    ShowMsg(site, str, false);
                    Write_Log(LogWriter, str, true);
                }
                else
                {
                    str = "nConfig Test Fail";
                    ShowMsg(site, str, false);
                    Write_Log(LogWriter, str, true);
                }

                /*I2C test */
                ShowMsg(site, "I2C test ...", false);
                // Writes a fresh FRAM record (check string, today's date and a CRC) just before
                // Check_I2C_SR reads it back. The return value is not checked, so a failed write
                // is seen only through the result of the next call.
                Write_DBoard_info(site);
                check_state = Check_I2C_SR(site);
                if (check_state == 1)
                {
                    stopwatch[site].Stop();
                    str = "USB CMD Fail";
                    Write_Log(LogWriter, str, true);

                    LogWriter.Close();
                    return;
                }
                else if (check_state == 0)
                {
                    str = "I2C test Pass";
                    ShowMsg(site, str, true);
                    Write_Log(LogWriter, str, true);
                }
                else if (check_state == 2)
                {
                    str = "I2C SYS board Fail";
                    ShowMsg(site, str, true);
                    Write_Log(LogWriter, str, true);
                    str = "I2C A board Pass";
                    ShowMsg(site, str, false);
                    Write_Log(LogWriter, str, true);
                }
                else if (check_state == 3)
                {
                    str = "I2C SYS board Pass";
                    ShowMsg(site, str, true);
                    Write_Log(LogWriter, str, true);
                    str = "I2C A board Fail";
                    ShowMsg(site, str, false);
                    Write_Log(LogWriter, str, true);
                }
                else if (check_state == 4)
                {
                    str = "I2C SYS board Fail";
                    ShowMsg(site, str, true);
                    Write_Log(LogWriter, str, true);
                    str = "I2C A board Fail";
                    ShowMsg(site, str, false);
                    Write_Log(LogWriter, str, true);
                }
                // Cheack_item runs after every I2C outcome except the USB failure (1), which
                // returns above.
                Cheack_item(site);
                LogWriter.Close();
                stopwatch[site].Stop();
            }

        }

        /// <summary>
        /// Builds a FRAM record and writes it one byte per USB command to I2C address 0x80. The
        /// record is SYS_FRAM_Check followed by the date as yyyyMMdd, padded with spaces to
        /// info_len characters. A CRC-16 of those info_len characters follows, stored low byte
        /// first at indices 46 and 47. Returns 0 after all info_len + 2 bytes are sent, or 1 on the
        /// first USB failure, leaving the FRAM partly written.
        /// </summary>
        int Write_DBoard_info(int device) //844us
        {
            byte I2C_Adr = 0;
            int check_state = 0;
            Byte[] Result = new Byte[12];
            Byte[] Cmd = new Byte[12];
            int CRC16 = 0;
            string Fram_data = "";
            // The two extra slots hold the CRC bytes, so the text part must fit in info_len
            // characters.
            char[] Fram_buffer = new char[info_len + 2];
            DateTime currtime = new DateTime();
            currtime = DateTime.Now;

            Fram_data = SYS_FRAM_Check + currtime.ToString("yyyyMMdd");

            // StringReader.Read copies the string's characters into the char buffer. It throws
            // ArgumentException if Fram_data is longer than the buffer.
            System.IO.StringReader strThread = new System.IO.StringReader(Fram_data);

            strThread.Read(Fram_buffer, 0, Fram_data.Length);
            strThread.Close();

            // Pads the rest of the data area with spaces. A 20-character string, for example, gets
            // spaces at indices 20 through info_len - 1. If the string already fills info_len, the
            // loop runs zero times.
            for (int i = 0; i < (info_len - Fram_data.Length); i++)
            {
                Fram_buffer[Fram_data.Length + i] = ' ';
            }


            // The CRC covers only the info_len data characters, not its own two slots.
            // Check_I2C_SR recomputes it over the same span with the byte overload.
            CRC16 = CalculateCRC16(Fram_buffer, info_len);

            // Low byte first, matching the read side, which rebuilds the value as buffer[46] |
            // buffer[47] << 8.
            Fram_buffer[46] = Convert.ToChar(CRC16 & 0x00FF);
            Fram_buffer[47] = Convert.ToChar((CRC16 & 0xFF00) >> 8);


            // This writer uses 0x80 where Write_ABoard_info uses 0x40; the rest of the write frame
            // is laid out the same.
            I2C_Adr = 0x80;

            // Sends one frame per byte: Cmd[0] 0x06, Cmd[1] the data byte, Cmd[2] and Cmd[3] the
            // 16-bit FRAM offset low byte first, Cmd[4] the I2C address and Cmd[6] 0xFF. All other
            // bytes are zero.
            for (int i = 0; i < info_len + 2; i++)
            {
                Cmd[0] = 0x06;//SYS
                // The char is cast to byte, keeping only its low 8 bits.
                Cmd[1] = (byte)Fram_buffer[i];//
                Cmd[2] = (byte)i;
                // Offset high byte. For example, i = 47 gives Cmd[2] = 0x2F and Cmd[3] = 0x00.
                Cmd[3] = (byte)(i >> 8);
                Cmd[4] = I2C_Adr;
                Cmd[6] = 0xFF;
                Cmd[8] = 0x00;
                Cmd[9] = 0x00;
                Cmd[10] = 0x00;
                Cmd[11] = 0x00;
                Cmd[5] = 0x00;
                Cmd[7] = 0x00;

                check_state = USB_Transfer(device, Cmd, ref Result);
                if (check_state != 0)
                {
                    // page selects where the error goes: ShowMsg for the site view when it is 0,
                    // the shared Msg label otherwise.
                    if (page == 0)
                        ShowMsg(device, "SYS CMD Fail - I2C Action", false);
                    else
                        Msg.Text = "SYS CMD Fail - I2C Action";
                    return 1;
                }
                // Pauses 2 ms between byte writes, so the loop takes at least 2 × (info_len + 2)
                // ms.
                System.Threading.Thread.Sleep(2);
            }
            return 0;
        }

        /// <summary>
        /// Builds the same record layout as Write_DBoard_info from A_FRAM_Check and writes it to
        /// I2C address 0x40, verifying each byte right away. After the write it sends a second 0x06
        /// frame for the same offset with address 0x41, then an 0x82 frame whose Result[2] must
        /// equal the written byte. Returns 0 when every byte matches, 1 on any USB failure, and 255
        /// on the first mismatch, leaving later offsets unwritten.
        /// </summary>
        int Write_ABoard_info(int device) //273us
        {
            byte I2C_Adr = 0;
            int check_state = 0;
            Byte[] Result = new Byte[12];
            Byte[] Cmd = new Byte[12];
            int CRC16 = 0;
            string Fram_data = "";
            char[] Fram_buffer = new char[info_len + 2];
            DateTime currtime = new DateTime();
            currtime = DateTime.Now;

            Fram_data = A_FRAM_Check + currtime.ToString("yyyyMMdd");

            System.IO.StringReader strThread = new System.IO.StringReader(Fram_data);

            strThread.Read(Fram_buffer, 0, Fram_data.Length);
            strThread.Close();

            for (int i = 0; i < (info_len - Fram_data.Length); i++)
            {
                Fram_buffer[Fram_data.Length + i] = ' ';
            }


            CRC16 = CalculateCRC16(Fram_buffer, info_len);

            Fram_buffer[46] = Convert.ToChar(CRC16 & 0x00FF);
            Fram_buffer[47] = Convert.ToChar((CRC16 & 0xFF00) >> 8);


            I2C_Adr = 0x40;

            for (int i = 0; i < info_len + 2; i++)
            {
                Cmd[0] = 0x06;
                Cmd[1] = (byte)Fram_buffer[i];
                Cmd[2] = (byte)i;
                Cmd[3] = (byte)(i >> 8);
                // I2C_Adr | 0x00 leaves the address at 0x40; the read-back frame below sets bit 0
                // instead.
                Cmd[4] = (byte)(I2C_Adr | 0x00);
                Cmd[6] = 0xFF;
                Cmd[8] = 0x00;
                Cmd[9] = 0x00;
                Cmd[10] = 0x00;
                Cmd[11] = 0x00;
                Cmd[5] = 0x00;
                Cmd[7] = 0x00;

                check_state = USB_Transfer(device, Cmd, ref Result);
                if (check_state != 0)
                {
                    if (page == 0)
                        ShowMsg(device, "SYS CMD Fail - I2C Action", false);
                    else
                        Msg.Text = "SYS CMD Fail - I2C Action";
                    return 1;
                }
                System.Threading.Thread.Sleep(2);

                // I2C
                Cmd[0] = 0x06;
                // This second frame for the same offset carries address 0x41 and a zero data byte.
                Cmd[1] = (byte)0x00;
                Cmd[2] = (byte)i;
                Cmd[3] = (byte)(i >> 8);
                Cmd[4] = (byte)(I2C_Adr | 0x01);
                Cmd[6] = 0xFF;
                Cmd[8] = 0x00;
                Cmd[9] = 0x00;
                Cmd[10] = 0x00;
                Cmd[11] = 0x00;
                Cmd[5] = 0x00;
                Cmd[7] = 0x00;

                check_state = USB_Transfer(device, Cmd, ref Result);
                if (check_state != 0)
                {
                    if (page == 0)
                        ShowMsg(device, "SYS CMD Fail - I2C Action", false);
                    else
                        Msg.Text = "SYS CMD Fail - I2C Action";
                    return 1;
                }
                // Waits 1 ms before fetching the byte with the 0x82 command.
                System.Threading.Thread.Sleep(1);


                // I2C
                Cmd[0] = (0x82);
                // Command 0x82 carries no parameters, and its reply holds the byte in Result[2].
                Cmd[1] = (byte)0x00;
                Cmd[2] = (byte)0x00;
                Cmd[3] = (byte)0x00;
                Cmd[4] = (byte)0x00;
                Cmd[6] = 0xFF;
                Cmd[8] = 0x00;
                Cmd[9] = 0x00;
                Cmd[10] = 0x00;
                Cmd[11] = 0x00;
                Cmd[5] = 0x00;
                Cmd[7] = 0x00;

                check_state = USB_Transfer(device, Cmd, ref Result);
                if (check_state != 0)
                {
                    if (page == 0)
                        ShowMsg(device, "SYS CMD Fail - Get I2C Byte", false);
                    else
                        Msg.Text = "SYS CMD Fail - Get I2C Byte";
                    return 1;
                }
                // Compares the returned byte with the low byte of the written char. A mismatch
                // returns 255 without writing the remaining offsets.
                if (Result[2] != (byte)Fram_buffer[i])
                {
                    return 255;
                }
            }

            return 0;
        }

        /// <summary>
        /// Reads back both FRAM areas and grades each one with a prefix comparison and a CRC check.
        /// Returns 1 if ReadI2C fails. Otherwise it returns 4 when both buffers fail, 3 when only
        /// the SYS_Fram checks fail, 2 when only the A_Fram checks fail, and 0 when both pass.
        /// </summary>
        int Check_I2C_SR(int device)
        {
            bool ret = true;
            int check_state = 0;
            bool SYS_B = true;
            bool A_B = true;
            byte[] SYS_Fram = new byte[512];
            byte[] A_Fram = new byte[512];
            int CRC16_read, CRC_cal2, CRC_cal1, CRC16_read2;
            // Encoding.Default follows the system code page. Both arrays must hold at least
            // CMP_info_len bytes, or the loop below indexes past their end.
            byte[] Sys_Checkvalue = System.Text.Encoding.Default.GetBytes(SYS_FRAM_Check);
            byte[] A_Checkvalue = System.Text.Encoding.Default.GetBytes(A_FRAM_Check);
            //Read SYS FARM/A FRAM
            ret = ReadI2C(device, ref SYS_Fram, ref A_Fram);

            // ReadI2C fills both 512-byte buffers by ref, and a failed read is reported as the
            // USB-failure code 1.
            if (!ret)
            {
                check_state = 1;
                return check_state;
            }

            // The extra a++ in the body makes the loop step by 2, so only even offsets are
            // compared. With a CMP_info_len of 6, offsets 0, 2 and 4 are checked and 1, 3 and 5
            // are skipped.
            for (UInt16 a = 0; a < CMP_info_len; a++)
            {

                // SYS_Fram is compared with the bytes of A_FRAM_Check, and A_Fram with the bytes
                // of SYS_FRAM_Check.
                if (SYS_Fram[a] != A_Checkvalue[a])
                    SYS_B = false;
                if (A_Fram[a] != Sys_Checkvalue[a])
                    A_B = false;

                a++; //增加速度

            }

            // The CRC spans the first info_len bytes, the same span the writer covered. Bytes 46
            // and 47 hold the stored CRC, low byte first.
            CRC_cal1 = CalculateCRC16(SYS_Fram, info_len);
            CRC_cal2 = CalculateCRC16(A_Fram, info_len);

            // For example, 0x34 at offset 46 and 0x12 at offset 47 give 0x1234.
            CRC16_read = SYS_Fram[46] | (SYS_Fram[47] << 8);
            CRC16_read2 = A_Fram[46] | (A_Fram[47] << 8);

            //CRC16 Compare 
            if (CRC_cal1 != CRC16_read)
                SYS_B = false;

            // A failing prefix or a failing CRC marks the board as failed in the same way; the two
            // causes are not reported separately.
            if (CRC_cal2 != CRC16_read2)
                A_B = false;

            //Check Result
            if ((!SYS_B) && (!A_B))
                check_state = 4;
            else if (!SYS_B)
                check_state = 3;
            else if (!A_B)
                check_state = 2;
            else
                check_state = 0;

            return check_state;
        }

        /// <summary>
        /// Table-driven CRC-16 with initial value 0 and no final XOR. Each step shifts the running
        /// value right by 8 and XORs in the table entry selected by its low byte XOR the next
        /// character. For nByte 0 it returns 0, and after one character d it equals CRC16_Table[d].
        /// The table index stays within 0..255 only while every character is at most 0xFF.
        /// </summary>
        int CalculateCRC16(char[] Fram_buffer, int nByte)
        {
            int lCRC16 = 0;

            for (int k = 0; k < nByte; k++)
            {
                char data = Fram_buffer[k];

                lCRC16 = (lCRC16 >> 8) ^ CRC16_Table[(lCRC16 & 0x00FF) ^ data];
            }

            return lCRC16;
        }
        /// <summary>
        /// Byte overload of the same calculation. For a char buffer whose values all fit in a byte
        /// it gives the same result, which lets the record written as chars be checked against the
        /// bytes read back.
        /// </summary>
        int CalculateCRC16(byte[] Fram_buffer, int nByte)
        {
            int lCRC16 = 0;

            for (int k = 0; k < nByte; k++)
            {
                byte data = Fram_buffer[k];

                lCRC16 = (lCRC16 >> 8) ^ CRC16_Table[(lCRC16 & 0x00FF) ^ data];
            }

            return lCRC16;
        }

        /// <summary>
        /// Reads the ID of LCU1, and also of LCU2 when select is 3. It first selects a board with
        /// an 0x07 frame (cmd[1] set to 1 or 2, cmd[6] 0xFF), then sends an 0x07 NOP frame with
        /// cmd[6] 0xFC whose reply carries the ID in result[1] to result[4]. Returns 1 on any USB
        /// failure. Otherwise it returns 0 on pass, 2 when LCU1 mismatches, 3 when only LCU2
        /// mismatches and 4 when both do.
        /// </summary>
        int Cheak_LCU_ID(int device, byte select)
        {
            int check_state = 0;
            Byte[] result = new Byte[12];
            Byte[] cmd = new Byte[12];
            bool ID_state1 = true;
            bool ID_state2 = true;
            int state = 0;

            string LCU_ID_CHECK = "";



            cmd[0] = 0x07; // LCU
            cmd[1] = 0x01; //Select LCU1 
            cmd[2] = 0x00;
            cmd[3] = 0x00;
            cmd[4] = 0x00;
            cmd[6] = 0xFF;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            cmd[11] = 0x00;
            cmd[5] = 0x00;
            cmd[7] = 0x00;

            check_state = USB_Transfer(device, cmd, ref result);
            if (check_state != 0)
            {
                if (page == 0)
                    ShowMsg(device, "SYS CMD Fail - Select LCU", false);
                else
                    Msg.Text = "SYS CMD Fail - Select LCU";
                return 1;
            }
            cmd[0] = 0x07;
            cmd[1] = 0x00; //NOP
            cmd[2] = 0x00;
            cmd[3] = 0x00;
            cmd[4] = 0x00;
            cmd[6] = 0xFC;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            cmd[11] = 0x00;
            cmd[5] = 0x00;
            cmd[7] = 0x00;

            check_state = USB_Transfer(device, cmd, ref result);
            if (check_state != 0)
            {
                if (page == 0)
                    ShowMsg(device, "SYS CMD Fail - Get LCU ID", false);
                else
                    Msg.Text = "SYS CMD Fail - Get LCU ID";
                return 1;
            }
            else
            {
                for (int i = 4; i >= 1; i--)
                {
                    // Bytes are appended from result[4] down to result[1], most significant first.
                    // For example, result[4..1] = 4C, 30, F2, 3C yields "4C30F23C".
                    LCU_ID_CHECK += (result[i]).ToString("X2");
                }
                // Each byte formats to exactly two hex digits, so the built string is always 8
                // characters and Contains works as an exact match.
                if (LCU_ID_CHECK.Contains("4C30F23C")) //l board Speedy A7 MT25Q
                    ID_state1 = true;
                else
                    ID_state1 = false;


                if (select == 3) //Two Board
                {

                    //Select LCU2 
                    cmd[0] = 0x07; // LCU
                    cmd[1] = 0x02; //Select LCU2 
                    cmd[2] = 0x00;
                    cmd[3] = 0x00;
                    cmd[4] = 0x00;
                    cmd[6] = 0xFF;
                    cmd[8] = 0x00;
                    cmd[9] = 0x00;
                    cmd[10] = 0x00;
                    cmd[11] = 0x00;
                    cmd[5] = 0x00;
                    cmd[7] = 0x00;

                    check_state = USB_Transfer(device, cmd, ref result);
                    if (check_state != 0)
                    {
                        if (page == 0)
                            ShowMsg(device, "SYS CMD Fail - Select LCU", false);
                        else
                            Msg.Text = "SYS CMD Fail - Select LCU";
                        return 1;
                    }

                    // Cleared before the second read because += would otherwise append LCU2's ID
                    // after LCU1's, giving a 16-character string.
                    LCU_ID_CHECK = "";

                    cmd[0] = 0x07;
                    cmd[1] = 0x00; //NOP
                    cmd[2] = 0x00;
                    cmd[3] = 0x00;
                    cmd[4] = 0x00;
                    cmd[6] = 0xFC;
                    cmd[8] = 0x00;
                    cmd[9] = 0x00;
                    cmd[10] = 0x00;
                    cmd[11] = 0x00;
                    cmd[5] = 0x00;
                    cmd[7] = 0x00;

                    check_state = USB_Transfer(device, cmd, ref result);
                    if (check_state != 0)
                    {
                        if (page == 0)
                            ShowMsg(device, "SYS CMD Fail - Get LCU ID", false);
                        else
                            Msg.Text = "SYS CMD Fail - Get LCU ID";
                        return 1;
                    }
                    else
                    {
                        for (int i = 4; i >= 1; i--)
                        {
                            LCU_ID_CHECK += (result[i]).ToString("X2");
                        }
                        if (LCU_ID_CHECK.Contains("4C30F23C")) //l board MT25Q Speedy A7
                            ID_state2 = true;
                        else
                            ID_state2 = false;
                    }
                }

                // For any select other than 3, only ID_state1 counts, and ID_state2 keeps its
                // initial true.
                if (select == 3)
                {
                    // Twin board condition
                    if ((ID_state1 == false) && (ID_state2 == false))
                        state = 4;
                    else if (ID_state1 == false)
                        state = 2;
                    else if (ID_state2 == false)
                        state = 3;
                    else
                        state = 0;
                }
                else
                {
                    // Only Focus L/R board
                    if (ID_state1 == true)
                        state = 0;
                    else
                        state = 2;
                }

                return state;
            }

        }

        /// <summary>
        /// Sets the DAC output for the LCU supply with one 0x0F frame. The value is 154 when Switch
        /// is true and 0 when false, sent low byte in cmd[1] and high byte in cmd[2], with cmd[3]
        /// 0x03 and cmd[6] 0xFE. On USB failure it returns false without waiting. On success it
        /// sleeps 100 ms and returns true, so each successful call costs at least that long.
        /// </summary>
        bool VIOSet_UpLcu(int device, bool Switch)  //add 1.816ms -> 2.894ms
        {
            int check_state = 0;
            Byte[] result = new Byte[12];
            Byte[] cmd = new Byte[12];
            UInt16 Voltage = 0;

            if (Switch == true)
                Voltage = 154;//752K that is 1.2v  High   123->1v  143->1.16
            else
                Voltage = 0; //0610
            //System Power DAC Output Enable 0v


            //Set VDD09 Power


            cmd[0] = (0x0F);
            cmd[1] = (byte)Voltage;//Low 
            // 154 fits in one byte, so the high byte is 0 for both settings.
            cmd[2] = (byte)(Voltage >> 8);//High
            cmd[3] = (0x03);//DAC1  just LCU
            cmd[4] = 0x00;
            cmd[6] = 0xFE; // Set DAC1 ouput value
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            cmd[11] = 0x00;
            cmd[5] = 0x00;
            cmd[7] = 0x00;

            check_state = USB_Transfer(device, cmd, ref result);
            if (check_state != 0)
            {
                if (page == 0)
                    ShowMsg(device, "SYS CMD Fail - DAC Set Voltage", false);
                else
                    Msg.Text = "SYS CMD Fail - DAC Set Voltage";
                return false;
            }
            Thread.Sleep(100);

            return true;
        }


        /// <summary>
        /// Reads a three-byte ID from two SPI devices, between a 0x05 frame and a 0x06 frame that
        /// both use cmd[6] 0xFB. The ID reads are 0x9F frames with cmd[6] 0xD9 and a length of 4,
        /// selecting the device with cmd[4] 0x01 or 0x81. An ID passes only if its bytes are 1C 70
        /// 15. Returns 1 on USB failure, 0 when both pass, 2 when only the 0x81 read fails, 3 when
        /// only the 0x01 read fails, and 4 when both fail.
        /// </summary>
        int Check_SPI(int device) //1 time
        {
            Byte[] cmd = new Byte[12];
            Byte[] result = new Byte[12];
            Byte[] id_data = new Byte[4] { 0x00, 0x00, 0x00, 0x00 };
            string Track_ID_C1 = "", Track_ID_C2 = "";
            int check_state = 0;
            bool ID_state1 = false, ID_state2 = false;

            cmd[0] = 0x05;
            cmd[1] = 0x00;
            cmd[2] = 0x00;
            cmd[3] = 0x00;
            cmd[4] = 0x00;
            cmd[6] = 0xFB;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            cmd[11] = 0x00;
            cmd[5] = 0x00;
            cmd[7] = 0x00;

            check_state = USB_Transfer(device, cmd, ref result);
            if (check_state != 0)
            {
                if (page == 0)
                    ShowMsg(device, "FX3 CMD Fail - Set FPGA nCE Hi", false);
                else
                    Msg.Text = "FX3 CMD Fail - Set FPGA nCE Hi";
                return 1;
            }
            cmd[0] = (0x9F);
            cmd[1] = 0x00;
            cmd[2] = 0x00;
            cmd[3] = 0x00;
            cmd[4] = (0x01);
            cmd[6] = 0xD9;
            cmd[8] = (0x04);
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            cmd[11] = 0x00;
            cmd[5] = 0x00;
            cmd[7] = 0x00;
            check_state = USB_Transfer(device, cmd, ref result, 4);
            if (check_state != 0)
            {
                if (page == 0)
                    ShowMsg(device, "FX3 CMD Fail - SPI Control", false);
                else
                    Msg.Text = "FX3 CMD Fail - SPI Control";
                // A return of 1 here or after the second ID read leaves out the closing 0x06
                // frame.
                return 1;
            }

            // Only the first three reply bytes are used, and id_data[3] stays 0.
            for (int i = 0; i < 3; i++)
            {
                id_data[i] = ((byte)result[i]);
            }
            // For example, bytes 1C, 70, 15 give 0x1C7015, formatted as "1C7015".
            Track_ID_C1 += (id_data[0] << 16 | id_data[1] << 8 | id_data[2]).ToString("X6");
            // The first read (cmd[4] 0x01) sets ID_state2 and the second read (0x81) sets
            // ID_state1. QC_SR logs return code 2, meaning ID_state1 is false, as the FX3 SPI
            // failing.
            if ((id_data[0] == 0x1C) && (id_data[1] == 0x70) && (id_data[2] == 0x15)) ID_state2 = true;
            else
                ID_state2 = false;


            cmd[0] = (0x9F);
            cmd[1] = 0x00;
            cmd[2] = 0x00;
            cmd[3] = 0x00;
            cmd[4] = (0x81); //nCE2
            cmd[6] = 0xD9;
            cmd[8] = (0x04);
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            cmd[11] = 0x00;
            cmd[5] = 0x00;
            cmd[7] = 0x00;
            check_state = USB_Transfer(device, cmd, ref result, 4);
            if (check_state != 0)
            {

                if (page == 0)
                    ShowMsg(device, "FX3 CMD Fail - SPI Control", false);
                else
                    Msg.Text = "FX3 CMD Fail - SPI Control";
                return 1;
            }

            for (int i = 0; i < 3; i++)
            {
                id_data[i] = ((byte)result[i]);
            }
            Track_ID_C2 += (id_data[0] << 16 | id_data[1] << 8 | id_data[2]).ToString("X6");
            if ((id_data[0] == 0x1C) && (id_data[1] == 0x70) && (id_data[2] == 0x15)) ID_state1 = true;
            else
                ID_state1 = false;




            cmd[0] = 0x06;
            cmd[1] = 0x00;
            cmd[2] = 0x00;
            cmd[3] = 0x00;
            cmd[4] = 0x00;
            cmd[6] = 0xFB;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            cmd[11] = 0x00;
            cmd[5] = 0x00;
            cmd[7] = 0x00;

            check_state = USB_Transfer(device, cmd, ref result);
            if (check_state != 0)
            {
                if (page == 0)
                    ShowMsg(device, "FX3 CMD Fail - Set FPGA nCE Hi", false);
                else
                    Msg.Text = "FX3 CMD Fail - Set FPGA nCE Hi";
                return 1;
            }

            if ((ID_state1 == true) && (ID_state2 == true))
                return 0;
            else if ((ID_state1 == false) && (ID_state2 == true))
                return 2;
            else if ((ID_state1 == true) && (ID_state2 == false))
                return 3;
            else
                return 4;
        }

        /// <summary>
        /// Sends an 0x01 frame (cmd[6] 0xFB), then an 0xFF frame (cmd[6] 0xFA) whose reply carries
        /// a 32-bit ID in result[1] to result[4]. Returns 1 only if the second transfer fails, 0
        /// when the ID matches, and 4 otherwise. It shows its own pass or fail message on the site
        /// view.
        /// </summary>
        int I2C_Cheak_ID(int device)
        {
            Byte[] cmd = new Byte[12];
            Byte[] result = new Byte[12];
            int check_state = 0;



            cmd[0] = (0x01);
            cmd[1] = 0x00;
            cmd[2] = 0x00;
            cmd[3] = 0x00;
            cmd[4] = 0x00;
            cmd[6] = 0xFB;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            cmd[11] = 0x00;
            cmd[5] = 0x00;
            cmd[7] = 0x00;

            check_state = USB_Transfer(device, cmd, ref result);
            // A failure of this first transfer is only shown. Execution continues to the ID read,
            // and the return code depends on the second transfer alone.
            if (check_state != 0)
            {
                if (page == 0)
                    ShowMsg(device, "FX3 CMD Fail - RST SYS FPGA", false);
                else
                    Msg.Text = "FX3 CMD Fail - RST SYS FPGA";
            }

            cmd[0] = 0xFF; //1xG lab  1xG dev2    4xG FX3
            cmd[1] = 0x00;
            cmd[2] = 0x00;
            cmd[3] = 0x00;
            cmd[4] = 0x00;
            cmd[6] = 0xFA;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            cmd[11] = 0x00;
            cmd[5] = 0x00;
            cmd[7] = 0x00;

            check_state = USB_Transfer(device, cmd, ref result);
            if (check_state != 0)
            {
                if (page == 0)
                    ShowMsg(device, "FX3 CMD Fail - FX3 to SYS I2C", false);
                else
                    Msg.Text = "FX3 CMD Fail - FX3 to SYS I2C";
                return 1;
            }
            else
            {
                // result[4] is the most significant byte, and X8 always yields 8 hex digits, so
                // Contains acts as an exact comparison. For example, 4C, E3, 0F, 23 in
                // result[4..1] gives "4CE30F23".
                string LCU_ID_CHECK = (result[4] << 24 | result[3] << 16 | result[2] << 8 | result[1]).ToString("X8");

                if (LCU_ID_CHECK.Contains("4CE30F23")) //main board MT25Q Speedy A7
                {
                    ShowMsg(device, "I2C Check SYS ID Pass", false);
                    return 0;
                }
                else
                {
                    ShowMsg(device, "I2C Check SYS ID Fail", false);
                    return 4;
                }
            }
        }



    }
}
