/*
 * Flashes SPI memory on up to four test units over a USB command channel, with one background
 * thread per unit. The button handler starts Updata_machine_SR for each bank. That method loads
 * built-in images and runs up to two flash targets in turn: unprotect (second target only), erase,
 * blank check, page programming, read-back verify and re-protect, logging every step to a per-site
 * text file. Each flash command is a 12-byte header passed to USB_Transfer: opcode and 24-bit
 * address in bytes 0–3, a target select value OR'd into byte 4, and a little-endian length in
 * bytes 8–11, with program data following from byte 12. Helpers return 0, a transfer error code or
 * their own failure code, and the caller decides whether to go on. Updata_FX3_SR runs a similar
 * sequence inline from a user-chosen file and reports only through messages.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using UHD_700G_TEST_QC.Properties;
using System.Threading;
using System.IO;


namespace UHD_700G_TEST_QC
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Flashes the file named in SPIPath_TB onto one bank's SPI flash. The steps run in a fixed
        /// order: ID check, Erase_SR, 2 MB blank check, 256-byte page programming, 32 KB read-back
        /// verify, then Cheack_item. Any failure shows a message and returns at once, so
        /// Cheack_item is reached only after a verify pass.
        /// </summary>
        private void Updata_FX3_SR(object device)
        {
            // The thread argument is a boxed int bank index; it indexes the per-bank stopwatch and
            // is passed to ShowMsg and USB_Transfer.
            int Bank = (int)device;
            int TotleLength = 0;
            
            // 512 bytes holds the 12-byte header plus one full 256-byte page starting at index 12.
            byte[] cmdBuffer = new byte[512];
            // 32 KB receive buffer, exactly one ReadSize chunk; blank-check and verify data are
            // compared from index 0.
            byte[] inBuffer = new byte[512 * 64];
            int r;
            string SPIName = String.Empty;
            string UpdataState = String.Empty; 
            int Page, Remain;
            int PageSite = 0;
            int SPI_Select;
            // Chunk size for the blank check: 0x200000 / 0x8000 = 64 read transfers cover the
            // whole scan.
            int ReadSize = 0x8000;
            int i = 0, j = 0;

            
            // Both guards run before the stopwatch is touched, so a rejected request leaves the
            // bank's timer as it was.
            if (!file_load)
            {
                ShowMsg(Bank, "No Input File", false);
                return;
            }
            // This is a substring test: a path containing "img" anywhere, not only as the
            // extension, passes.
            if (!SPIPath_TB.Text.Contains("img"))
            {
                ShowMsg(Bank, "Input File Error", false);
                return;
            }

            // Restarting here means the timer covers file loading as well as all flash traffic for
            // this bank.
            stopwatch[(int)device].Reset();
            stopwatch[(int)device].Start();
            // The whole file is read into SPI_DATA, and reader and stream are closed before any
            // USB traffic, so the file is not held open during the flash run.
            FileStream fsRead = new FileStream(SPIPath_TB.Text, FileMode.Open, FileAccess.Read);
            BinaryReader br = new BinaryReader(fsRead);
            FileInfo Finfo = new FileInfo(SPIPath_TB.Text);
            // Fixed 0x130000-byte image buffer; the read length comes from FileInfo, so the file
            // has to fit in it.
            byte[] SPI_DATA = new byte[0x130000]; 
            br.Read(SPI_DATA, 0, (int)Finfo.Length);

            // TotleLength drives both the 256-byte page split for programming and the 32 KB chunk
            // split for verify.
            TotleLength = (int)Finfo.Length;


            fsRead.Close();
            br.Close();

            // Select_SPI true picks target value 0x00 and false picks 0x80; the value is OR'd into
            // header byte 4 of every command below, so this one flag routes the whole sequence.
            if (Select_SPI)
                SPI_Select = 0x00;
            else
                SPI_Select = 0x80;

            // SPIName is only a message prefix and follows the same choice as SPI_Select.
            if (SPI_Select == 0)
                SPIName = "SYS FPGA SPI ";
            else
                SPIName = "FX3 SPI ";



            #region "Check SPI ID"

            //prepare SPI READ ID
            cmdBuffer[0] = 0x9F;
            // Address bytes are unused for the ID read, so all three are zero.
            cmdBuffer[1] = 0;
            cmdBuffer[2] = 0;
            cmdBuffer[3] = 0;
            // Low bits 0x01 in byte 4 are used for the short command/status transactions in this
            // file, and 0x04 for bulk reads and page programs.
            cmdBuffer[4] = (byte)(0x01 | SPI_Select);
            cmdBuffer[6] = 0xD9;
            // Bytes 8–11 carry the expected response length little-endian: 4 here, the same count
            // passed to USB_Transfer.
            cmdBuffer[8] = 4;
            cmdBuffer[9] = 0;
            cmdBuffer[10] = 0;
            cmdBuffer[11] = 0;
            cmdBuffer[5] = 0;
            cmdBuffer[7] = 0;

            // A nonzero r is a transfer failure; the flash is untouched at this point.
            r = USB_Transfer(Bank, cmdBuffer, ref inBuffer, 4);
            if (r != 0)
            {
                // page chooses the output: 0 sends text to this bank's display through ShowMsg,
                // and any other value writes the shared Msg label.
                if (page == 0)
                    ShowMsg(Bank, "FX3 CMD Fail - SPI Control", false);
                else
                    Msg.Text = "FX3 CMD Fail - SPI Control";
                return;
            }
            // Packs the first three response bytes high-first into six hex digits; for example,
            // 0x12, 0x34, 0x56 gives "123456". The fourth byte is ignored. UpdataState starts
            // empty, so += yields just this string.
            UpdataState += (((Int32)inBuffer[0] << 16) | (Int32)inBuffer[1] << 8 | (Int32)inBuffer[2]).ToString("X6");
            // Only a matching ID lets the run proceed to erase; any other part stops here with the
            // flash unchanged.
            if (UpdataState.Contains("1C7015"))
            {
                ShowMsg(Bank, "Check FPAG SPI Pass", false);
            }
            else
            {
                // Returning here skips erase, programming and Cheack_item alike.
                ShowMsg(Bank, "Check FPAG SPI Fail", false);
                return;
            }

            #endregion

            #region " Update SPI start "

            #region"Erase"
            // Erase_SR gets the boxed device object as-is and its outcome is not inspected here,
            // so the blank check below is what detects an incomplete erase.
            Erase_SR(device);
            #endregion


            #region "Blank Check"

            // i is still 0 here, so this first message shows address 0x000000 with false before
            // the loop reports each chunk with true.
            ShowMsg(Bank, SPIName + "Blank Address : 0x" + i.ToString("X6"), false);

            // Scans the full 0x200000 range regardless of file length, in 64 reads of ReadSize
            // bytes.
            for (i = 0; i < 0x200000; i += ReadSize)
            {
                if (page == 0)
                    ShowMsg(Bank, SPIName + "Blank Address : 0x" + i.ToString("X6"), true);
                else
                    Msg.Text = SPIName + "Blank Address : 0x" + i.ToString("X6");
                cmdBuffer[0] = 0x03;
                // 24-bit start address, high byte first in bytes 1–3; for example, i = 0x018000
                // gives 0x01, 0x80, 0x00.
                cmdBuffer[1] = (byte)(i >> 16);
                cmdBuffer[2] = (byte)(i >> 8);
                cmdBuffer[3] = (byte)(i);
                cmdBuffer[4] = (byte)(0x04 | SPI_Select);
                cmdBuffer[6] = 0xD9;
                // ReadSize little-endian in bytes 8–11: 0x8000 becomes 0x00, 0x80, 0x00, 0x00.
                cmdBuffer[8] = (byte)(ReadSize);
                cmdBuffer[9] = (byte)(ReadSize >> 8);
                cmdBuffer[10] = (byte)(ReadSize >> 16);
                cmdBuffer[11] = (byte)(ReadSize >> 24);
                cmdBuffer[5] = 0;
                cmdBuffer[7] = 0;

                // The same ReadSize is given to USB_Transfer as the number of bytes expected back.
                r = USB_Transfer(Bank, cmdBuffer, ref inBuffer, ReadSize);
                if (r != 0)
                {
                    if (page == 0)
                        ShowMsg(Bank, "FX3 CMD Fail - SPI CMD Read Data", true);
                    else
                        Msg.Text = "FX3 CMD Fail - SPI CMD Read Data";
                    return;
                }

                //check if not all of the return data is 0xFF, then blank check failed.
                for (j = 0; j < 0x8000; j++)
                {
                    // The compare loop uses the literal 0x8000 rather than ReadSize; the two
                    // agree, so changing one means changing the other. The first non-0xFF byte
                    // ends the run.
                    if (inBuffer[j] != 0xFF)
                    {
                        ShowMsg(Bank, SPIName + "Blank Fai", true);
                        return;
                    }

                }

            }

            // Reached only when every byte of all 64 chunks read 0xFF.
            ShowMsg(Bank, SPIName + "Blank Pass", true);

            #endregion

            #region "SPI Program"

            // Pages of 256 bytes plus a tail. For example, TotleLength = 1000 gives Page = 3
            // (addresses 0x000, 0x100, 0x200) and Remain = 232, written at 0x300.
            PageSite = 0;
            Page = TotleLength / 256;
            Remain = TotleLength % 256;

            ShowMsg(Bank, SPIName + "PGM Address : 0x" + PageSite.ToString("X6"), false);

            // A file under 256 bytes skips the page loop and is written entirely by the tail step.
            if (Page != 0)
            {
                for (i = 0; i < Page; i++)
                {
                    ShowMsg(Bank, SPIName + "PGM Address : 0x" + PageSite.ToString("X6"), true);

                    //prepare SPI WREN
                    cmdBuffer[0] = 0x06;
                    cmdBuffer[1] = 0;
                    cmdBuffer[2] = 0;
                    cmdBuffer[3] = 0;
                    // Every page gets its own WREN, program and status-poll triple; the WREN is
                    // not hoisted out of the loop.
                    cmdBuffer[4] = (byte)(0x01|SPI_Select);
                    // Byte 6 is 0xDA on commands that only send (WREN, page program, status write)
                    // and 0xD9 on those that read data back.
                    cmdBuffer[6] = 0xDA;
                    cmdBuffer[8] = 0x00;
                    cmdBuffer[9] = 0;
                    cmdBuffer[10] = 0;
                    cmdBuffer[11] = 0;
                    cmdBuffer[5] = 0;
                    cmdBuffer[7] = 0;

                    // Expected length 0: WREN returns no data.
                    r = USB_Transfer(Bank, cmdBuffer, ref inBuffer, 0);
                    if (r != 0)
                    {
                        if (page == 0)
                            ShowMsg(Bank, "FX3 CMD Fail - SPI CMD WREN", false);
                        else
                            Msg.Text = "FX3 CMD Fail - SPI CMD WREN";
                        return;
                    }

                    //prepare SPI PAGE PROGRAM data
                    cmdBuffer[0] = 0x02;
                    cmdBuffer[1] = (byte)(PageSite >> 16);
                    cmdBuffer[2] = (byte)(PageSite >> 8);
                    cmdBuffer[3] = (byte)(PageSite);
                    cmdBuffer[4] = (byte)(0x04|SPI_Select);
                    cmdBuffer[6] = 0xDA;
                    // Length 0x0100 = 256, little-endian in bytes 8–9, matching the 256 data bytes
                    // copied to index 12.
                    cmdBuffer[8] = 0x00;
                    cmdBuffer[9] = 0x01;
                    cmdBuffer[10] = 0;
                    cmdBuffer[11] = 0;
                    cmdBuffer[5] = 0;
                    cmdBuffer[7] = 0;
                    // Page data follows the 12-byte header. PageSite is both the flash address and
                    // the offset into SPI_DATA, so image and flash stay aligned byte for byte.
                    Array.Copy(SPI_DATA, PageSite, cmdBuffer, 12, 256);

                    // The transfer length is the 256 data bytes; the header in cmdBuffer precedes
                    // them.
                    r = USB_Transfer(Bank, cmdBuffer, ref inBuffer, 256);
                    if (r != 0)
                    {
                        if (page == 0)
                            ShowMsg(Bank, "FX3 CMD Fail - SPI CMD Page Program", false);
                        else
                            Msg.Text = "FX3 CMD Fail - SPI CMD Page Program";
                        return;
                    }

                    // Polls the status register up to 5 times, 1 ms apart. Bit 0 clear ends the
                    // wait, and leaving with j == 5 means it never cleared within about 5 ms plus
                    // transfer time.
                    for (j = 0; j < 5; j++)
                    {
                        Thread.Sleep(1);
                        //prepare SPI READ SR
                        cmdBuffer[0] = 0x05;
                        cmdBuffer[1] = 0;
                        cmdBuffer[2] = 0;
                        cmdBuffer[3] = 0;
                        cmdBuffer[4] = (byte)(0x01|SPI_Select);
                        cmdBuffer[6] = 0xD9;
                        // Two status bytes are requested, but only inBuffer[0] is examined.
                        cmdBuffer[8] = 0x02;
                        cmdBuffer[9] = 0;
                        cmdBuffer[10] = 0;
                        cmdBuffer[11] = 0;
                        cmdBuffer[5] = 0;
                        cmdBuffer[7] = 0;

                        r = USB_Transfer(Bank, cmdBuffer, ref inBuffer, 2);
                        if (r != 0)
                        {
                            if (page == 0)
                                ShowMsg(Bank, "FX3 CMD Fail - SPI CMD RDSR", false);
                            else
                                Msg.Text = "FX3 CMD Fail - SPI CMD RDSR";
                            return;
                        }
                        if (((int)inBuffer[0] & 0x01) == 0)
                            break;
                    }
                    // j equals 5 only when the loop ran out without a break.
                    if (j == 5)
                    {
                        if (page == 0)
                            ShowMsg(Bank, SPIName + "SPI PGM Fail", true);
                        else
                            Msg.Text = SPIName + "SPI PGM Fail";
                        return;
                    }

                    // After the loop, PageSite equals Page * 256, which is the tail's start
                    // address.
                    PageSite += 256;
                }


            }
            // The tail is shorter than a page, so its length fits in byte 8 alone (Remain is at
            // most 255).
            if (Remain != 0)
            {
                ShowMsg(Bank, SPIName + "PGM Address : 0x" + PageSite.ToString("X6"), true);

                //prepare SPI WREN
                cmdBuffer[0] = 0x06;
                cmdBuffer[1] = 0;
                cmdBuffer[2] = 0;
                cmdBuffer[3] = 0;
                cmdBuffer[4] = (byte)(0X01|SPI_Select);
                cmdBuffer[6] = 0xDA;
                cmdBuffer[8] = 0x00;
                cmdBuffer[9] = 0;
                cmdBuffer[10] = 0;
                cmdBuffer[11] = 0;
                cmdBuffer[5] = 0;
                cmdBuffer[7] = 0;

                r = USB_Transfer(Bank, cmdBuffer, ref inBuffer, 0);
                if (r != 0)
                {
                    if (page == 0)
                        ShowMsg(Bank, "FX3 CMD Fail - SPI CMD WREN", false);
                    else
                        Msg.Text = "FX3 CMD Fail - SPI CMD WREN";
                    return;
                }

                // Data is copied before the header bytes are set; the order does not matter
                // because they occupy separate ranges (0–11 and from 12 on).
                Array.Copy(SPI_DATA, PageSite, cmdBuffer, 12, Remain);

                //prepare SPI PAGE PROGRAM data
                cmdBuffer[0] = 0x02;
                cmdBuffer[1] = (byte)(PageSite >> 16);
                cmdBuffer[2] = (byte)(PageSite >> 8);
                cmdBuffer[3] = (byte)(PageSite);
                cmdBuffer[4] = (byte)(0x04|SPI_Select);
                cmdBuffer[6] = 0xDA;
                cmdBuffer[8] = (byte)(Remain);
                cmdBuffer[9] = 0x00;
                cmdBuffer[10] = 0;
                cmdBuffer[11] = 0;
                cmdBuffer[5] = 0;
                cmdBuffer[7] = 0;

                r = USB_Transfer(Bank, cmdBuffer, ref inBuffer, Remain);
                if (r != 0)
                {
                    if (page == 0)
                        ShowMsg(Bank, "FX3 CMD Fail - SPI CMD Page Program", false);
                    else
                        Msg.Text = "FX3 CMD Fail - SPI CMD Page Program";
                    return;
                }

                // The tail gets one fixed 10 ms wait and a single status read instead of the
                // polling loop; bit 0 still set fails the run.
                Thread.Sleep(10);
                //prepare SPI READ SR
                cmdBuffer[0] = 0x05;
                cmdBuffer[1] = 0;
                cmdBuffer[2] = 0;
                cmdBuffer[3] = 0;
                cmdBuffer[4] = (byte)(0x01|SPI_Select);
                cmdBuffer[6] = 0xD9;
                cmdBuffer[8] = 0x02;
                cmdBuffer[9] = 0;
                cmdBuffer[10] = 0;
                cmdBuffer[11] = 0;
                cmdBuffer[5] = 0;
                cmdBuffer[7] = 0;

                r = USB_Transfer(Bank, cmdBuffer, ref inBuffer, 2);
                if (r != 0)
                {
                    if (page == 0)
                        ShowMsg(Bank, "FX3 CMD Fail - SPI CMD RDSR", false);
                    else
                        Msg.Text = "FX3 CMD Fail - SPI CMD RDSR";
                    return;
                }
                // The opposite test to the page loop's break: bit 0 set here means failure.
                if (((int)inBuffer[0] & 0x01) == 1)
                {
                    if (page == 0)
                        ShowMsg(Bank, SPIName + "PGM Fail", true);
                    else
                        Msg.Text = SPIName + "PGM Fail";
                    return;
                }


            }
            // inBuffer[0] holds the last status byte read, from the tail or from the final page
            // poll, so the pass message appears only when that read showed bit 0 clear.
            if (((int)inBuffer[0] & 0x01) == 0)
                ShowMsg(Bank, SPIName + "SPI PGM Pass", true);
            #endregion

            #region "SPI Verify"

            // Verify reuses Page/Remain with a 32 KB unit. For example, TotleLength = 70000 gives
            // Page = 2 (chunks at 0x0000 and 0x8000) and Remain = 4464, read at 0x10000.
            PageSite = 0;
            Page = TotleLength / 32768;
            Remain = TotleLength % 32768;

            if (page == 0)
                ShowMsg(Bank, SPIName + "Verify Address : 0x" + PageSite.ToString("X6"), false);
            else
                Msg.Text = SPIName + "Verify Address : 0x" + PageSite.ToString("X6");

            // Files under 32 KB skip straight to the tail read.
            if (Page != 0)
            {
                for (i = 0; i < Page; i++)
                {
                    if (page == 0)
                        ShowMsg(Bank, SPIName + "Verify Address : 0x" + PageSite.ToString("X6"), true);
                    else
                        Msg.Text = SPIName + "Verify Address : 0x" + PageSite.ToString("X6");
                    cmdBuffer[0] = 0x03;
                    cmdBuffer[1] = (byte)(PageSite >> 16);
                    cmdBuffer[2] = (byte)(PageSite >> 8);
                    cmdBuffer[3] = (byte)(PageSite);
                    cmdBuffer[4] = (byte)(0x04|SPI_Select);
                    cmdBuffer[6] = 0xD9;
                    // Length 0x8000 little-endian in bytes 8–9, which fills inBuffer exactly.
                    cmdBuffer[8] = 0x00;
                    cmdBuffer[9] = 0x80;
                    cmdBuffer[10] = 0;
                    cmdBuffer[11] = 0;
                    cmdBuffer[5] = 0;
                    cmdBuffer[7] = 0;

                    // A read failure during verify ends the run without Cheack_item.
                    r = USB_Transfer(Bank, cmdBuffer, ref inBuffer, 0x8000);
                    if (r != 0)
                    {
                        if (page == 0)
                            ShowMsg(Bank, "FX3 CMD Fail - SPI CMD Read Data", true);
                        else
                            Msg.Text = "FX3 CMD Fail - SPI CMD Read Data";
                        return;
                    }

                    for (j = 0; j < 0x8000; j++)
                    {
                        // Each read byte is compared with the image at the same offset; the first
                        // difference stops the run.
                        if (inBuffer[j] != SPI_DATA[PageSite + j])
                        {
                            // A mismatch in a full chunk goes to the shared Msg label whatever
                            // page is, formatted as address, then read byte, then expected byte,
                            // e.g. "...0x000123--00 - FF".
                            Msg.Text = SPIName + "Verify Address : 0x" + (PageSite + j).ToString("X6") + "--" + inBuffer[j].ToString("X2") + " - " + SPI_DATA[PageSite + j].ToString("X2");
                            return;
                        }
                    }

                    PageSite += 0x8000;

                }
            }
            // The tail read covers the last TotleLength % 32768 bytes.
            if (Remain != 0)
            {
                if (page == 0)
                    ShowMsg(Bank, SPIName + "Verify Address : 0x" + PageSite.ToString("X6"), true);
                else
                    Msg.Text = SPIName + "Verify Address : 0x" + PageSite.ToString("X6");

                cmdBuffer[0] = 0x03;
                cmdBuffer[1] = (byte)(PageSite >> 16);
                cmdBuffer[2] = (byte)(PageSite >> 8);
                cmdBuffer[3] = (byte)(PageSite);
                cmdBuffer[4] = (byte)(0x04|SPI_Select);
                cmdBuffer[6] = 0xD9;
                // The tail length is sent as four little-endian bytes, like ReadSize, since it can
                // exceed 255.
                cmdBuffer[8] = (byte)(Remain);
                cmdBuffer[9] = (byte)(Remain >> 8);
                cmdBuffer[10] = (byte)(Remain >> 16);
                cmdBuffer[11] = (byte)(Remain >> 24);
                cmdBuffer[5] = 0;
                cmdBuffer[7] = 0;

                r = USB_Transfer(Bank, cmdBuffer, ref inBuffer, Remain);
                if (r != 0)
                {
                    if (page == 0)
                        ShowMsg(Bank, "FX3 CMD Fail - SPI CMD Read Data", true);
                    else
                        Msg.Text = "FX3 CMD Fail - SPI CMD Read Data";
                    return;
                }

                for (j = 0; j < Remain; j++)
                {
                    if (inBuffer[j] != SPI_DATA[PageSite + j])
                    {
                        // Tail mismatches go through ShowMsg, using the same address--read -
                        // expected format.
                        ShowMsg(Bank, SPIName + "Verify Address : 0x" + (PageSite + j).ToString("X6") + "--" + inBuffer[j].ToString("X2") + " - " + SPI_DATA[PageSite + j].ToString("X2"), true);
                        return;
                    }
                }
            }
            // Reached only when every byte matched across all chunks and the tail.
            ShowMsg(Bank, SPIName + "Verify Pass", true);

            #endregion

            #endregion

            // Cheack_item receives the int bank index after a complete pass.
            Cheack_item(Bank);
        }
        /// <summary>
        /// Sends CMD with a 32-bit argument as four 12-byte packets, each marked 0xFD in byte 6.
        /// For example, Content = 0x12345678 sends 0x34, 0x12, then 0x78, 0x56 twice, then CMD. A
        /// failed transfer shows "SYS CMD Fail " and stops the sequence; the method returns
        /// nothing, so failures surface only on the display.
        /// </summary>
        private void eMMC_CMD(int CMD, UInt32 Content, int device)
        {
            // Only headers are sent, so 12 bytes suffice and no data follows them.
            byte[] outBuffer = new byte[12];
            byte[] inBuffer = new byte[12];
            int r = 0;
            // First packet: upper 16 bits of Content, low byte first in bytes 1–2, with byte 3 =
            // 0x03.
            outBuffer[0] = 0x01;
            outBuffer[1] = (byte)(Content >> 16);
            outBuffer[2] = (byte)(Content >> 24);
            outBuffer[3] = 0x03;

            outBuffer[4] = 0x00;
            outBuffer[6] = 0xFD;
            outBuffer[8] = 0;
            outBuffer[9] = 0;
            outBuffer[10] = 0;
            outBuffer[11] = 0;
            outBuffer[5] = 0;
            outBuffer[7] = 0;

            // This uses the USB_Transfer overload without a length argument.
            r = USB_Transfer(device, outBuffer, ref inBuffer);
            if (r != 0)
            {
                if (page == 0)
                    ShowMsg(device, "SYS CMD Fail ", false);
                else
                    Msg.Text = "SYS CMD Fail ";
                return;
            }

            // Lower 16 bits of Content, low byte first, with byte 3 = 0x02.
            outBuffer[0] = 0x01;
            outBuffer[1] = (byte)(Content);
            outBuffer[2] = (byte)(Content >> 8);
            outBuffer[3] = 0x02;
            outBuffer[4] = 0x00;
            outBuffer[6] = 0xFD;
            outBuffer[8] = 0;
            outBuffer[9] = 0;
            outBuffer[10] = 0;
            outBuffer[11] = 0;
            outBuffer[5] = 0;
            outBuffer[7] = 0;

            r = USB_Transfer(device, outBuffer, ref inBuffer);
            if (r != 0)
            {
                if (page == 0)
                    ShowMsg(device, "SYS CMD Fail ", false);
                else
                    Msg.Text = "SYS CMD Fail ";
                return;
            }

            // This packet is identical to the previous one, so the lower half is sent twice in
            // succession.
            outBuffer[0] = 0x01;
            outBuffer[1] = (byte)(Content);
            outBuffer[2] = (byte)(Content >> 8);
            outBuffer[3] = 0x02;
            outBuffer[4] = 0x00;
            outBuffer[6] = 0xFD;
            outBuffer[8] = 0;
            outBuffer[9] = 0;
            outBuffer[10] = 0;
            outBuffer[11] = 0;
            outBuffer[5] = 0;
            outBuffer[7] = 0;

            r = USB_Transfer(device, outBuffer, ref inBuffer);
            if (r != 0)
            {
                if (page == 0)
                    ShowMsg(device, "SYS CMD Fail ", false);
                else
                    Msg.Text = "SYS CMD Fail ";
                return;
            }

            // Final packet: byte 0 = 0x0A, CMD's low 16 bits in bytes 1–2, byte 3 = 0x01. Bits of
            // CMD above 16 are dropped.
            outBuffer[0] = 0x0A;
            outBuffer[1] = (byte)(CMD);
            outBuffer[2] = (byte)(CMD >> 8);
            outBuffer[3] = 0x01;
            outBuffer[4] = 0x00;
            outBuffer[6] = 0xFD;
            outBuffer[8] = 0;
            outBuffer[9] = 0;
            outBuffer[10] = 0;
            outBuffer[11] = 0;
            outBuffer[5] = 0;
            outBuffer[7] = 0;

            r = USB_Transfer(device, outBuffer, ref inBuffer);
            if (r != 0)
            {
                if (page == 0)
                    ShowMsg(device, "SYS CMD Fail ", false);
                else
                    Msg.Text = "SYS CMD Fail ";
            }

        }



        /// <summary>
        /// Starts one background thread per connected bank, capped at 4, each running
        /// Updata_machine_SR with its bank index. The handler returns without joining, so results
        /// arrive through ShowMsg from the workers.
        /// </summary>
        private void Update_btn_Click(object sender, EventArgs e)
        {
            int Total_Bank = Bank.Count;
            Clear_display();
            // All four displays are reset to black regardless of how many banks exist, matching
            // the four-bank cap below.
            for (int i = 0; i < 4; i++)//clear all DUT update result
                display[i].ForeColor = Color.Black;
            // EN_btn(false) runs before any worker starts.
            EN_btn(false);
            // A Bank.Count above 4 is clamped; banks beyond the fourth get no thread.
            if (Total_Bank > 4)   Total_Bank = 4;
            // The stages in Updata_machine_SR pass their own SPI_Select value to each helper.
            Select_SPI = true;

            // The thread list is emptied and refilled with this run's workers only.
            _threadList.Clear();
            for (int device = 0; device < Total_Bank; device++)
            {
                lblTimer[device].Text = "00:00:00";
                // IsBackground lets the process exit while an update thread is still running; the
                // bank index is boxed as the thread's start argument.
                System.Threading.Thread thread = new System.Threading.Thread(Updata_machine_SR);
                thread.Name = "QC Test Thread Bank " + device.ToString();
                thread.IsBackground = true;
                thread.Start(device);
                _threadList.Add(thread);
            }
           
        }
        /// <summary>
        /// Per-bank worker that updates up to two flash targets in a fixed order: first the 0x80
        /// target from FX3_2080, then the 0x00 target from SYS_2005, each gated by its per-bank
        /// flag. An FX3 failure with code Fail moves on to the SYS stage. Any other FX3 code, and
        /// any SYS failure, closes the log and returns.
        /// </summary>
        private void Updata_machine_SR(object device)
        {
            int TotleLength = 0;
            int Bank = (int)device;
            int r;
            int SPI_Select;
            // One buffer serves both stages. Each stage overwrites it from index 0 and passes only
            // its own length on, so leftover bytes beyond that length are never programmed or
            // verified.
            byte[] SPI_DATA = new byte[0x130000];
            DateTime now;
            string TimeStamp = String.Empty;
            string Message = String.Empty;
            string Step = String.Empty;
            now = DateTime.Now;
            TimeStamp = now.ToString("yyyyMMdd_HH_mm");
            // The name combines the site number as one hex digit with a minute-resolution
            // timestamp, so runs on the same site within the same minute append to one file.
            LogFileName[Bank] = CurrPath + "\\LogFile\\UpdateLog_Site" + Site_state[Bank].ToString("X1") + "_" + TimeStamp + ".txt";
            // The directory is checked only when the file does not exist yet; File.AppendText then
            // creates the file or appends to it.
            if (!System.IO.File.Exists(LogFileName[Bank]))
            {
                if (!Directory.Exists(CurrPath + "\\LogFile"))
                {
                    Directory.CreateDirectory(CurrPath + "\\LogFile");
                }
            }
            // The writer is per thread, and every return path below closes it.
            System.IO.StreamWriter sw = System.IO.File.AppendText(LogFileName[Bank]);
            Message = "ALL-300G";
            ShowMsg(Bank, Message, false);
            Write_Log(sw, Message, true);
            ShowMsg(Bank, "Site NO : " + Site_state[(int)device].ToString(), false);
            Write_Log(sw, "Site NO : " + Site_state[(int)device].ToString(), true);

            // The bank's stopwatch restarts only when at least one stage will run.
            if (FX3_Update_flag[(int)device] || SYS_Update_flag[(int)device])
            {
                stopwatch[(int)device].Reset();
                stopwatch[(int)device].Start();
                ShowMsg(Bank, "Please do not power off or unplug your machine", false);
            }
            // kk = 0 is the FX3 stage and kk = 1 the SYS stage; a cleared flag logs a note and
            // skips its stage through continue.
            for (int kk = 0; kk < 2; kk++)
            {
                if (kk == 0)
                {
                    if (!FX3_Update_flag[(int)device])
                    {
                        Message = "FX3 do not need to update";
                        ShowMsg(Bank, Message, false);
                        Write_Log(sw, Message, true);
                        continue;
                    }
                    Step = "FX3 update ...";
                    Message = "FX3 update ...";
                    ShowMsg(Bank, Message, false);
                    Write_Log(sw, Message, true);
                    // 0x80 routes every helper call in this stage to the target that Updata_FX3_SR
                    // labels "FX3 SPI".
                    SPI_Select = 0x80;
                    // The resource is copied from offset 0, and its length becomes TotleLength for
                    // program and verify.
                    System.Array.Copy(UHD_700G_TEST_QC.Properties.Resources.FX3_2080, 0, SPI_DATA, 0, UHD_700G_TEST_QC.Properties.Resources.FX3_2080.Length);
                    TotleLength = UHD_700G_TEST_QC.Properties.Resources.FX3_2080.Length;
                }
                else
                {
                    if (!SYS_Update_flag[(int)device])
                    {
                        Message = "SYS do not need to update";
                        ShowMsg(Bank, Message, false);
                        Write_Log(sw, Message, true);
                        continue;
                    }
                    Step = "SYS update ...";
                    Message = "SYS update ...";
                    ShowMsg(Bank, Message, false);
                    Write_Log(sw, Message, true);
                    SPI_Select = 0x00;
                    // Before the 0x00 target is touched, FPGA_nCE_High and Set_SPI_nWP_Hi are
                    // called and the part is unprotected. The matching low calls run after the
                    // loop only if the SYS stage passed, since every SYS failure returns first.
                    FPGA_nCE_High(Bank);
                    Set_SPI_nWP_Hi(Bank);
                    // An unprotect failure aborts the thread because no later stage remains to
                    // fall through to.
                    r = Unprotect_SPI(Bank, SPI_Select);
                    if (r != 0)
                    {
                        Log_Erroc_code(sw, "Unprotect", r);
                        Message = "SYS update fail";
                        ShowMsg(Bank, Message, true);
                        sw.Close();
                        return;
                    }
                    Message = "Unprotect pass";
                    Write_Log(sw, Message, true);
                    System.Array.Copy(UHD_700G_TEST_QC.Properties.Resources.SYS_2005, 0, SPI_DATA, 0, UHD_700G_TEST_QC.Properties.Resources.SYS_2005.Length);
                    TotleLength = UHD_700G_TEST_QC.Properties.Resources.SYS_2005.Length;
                }
                // Every step returns 0 on success.
                r = Erase_SPI(Bank, SPI_Select);
                if (r != 0)
                {
                    if (kk == 0)
                    {
                        Log_Erroc_code(sw, "Erase", r);
                        Message = "FX3 update fail";
                        ShowMsg(Bank, Message, true);
                        // For FX3, r == Fail counts as a flash failure and moves on to the SYS
                        // stage; any other code is shown as a communication error and ends the
                        // thread.
                        if (r != Fail)
                        {
                            ShowMsg(Bank, "Communication error", true);
                            sw.Close();
                            return;
                        }
                        continue;
                    }
                    Log_Erroc_code(sw, "Erase", r);
                    Message = "SYS update fail";
                    ShowMsg(Bank, Message, true);
                    sw.Close();
                    return;
                }
                Message = "Erase pass";
                Write_Log(sw, Message, true);
                // Progress is shown as 25% after erase, 50% after blank check and 75% after
                // programming.
                ShowMsg(Bank, Step + "25%", true);
                r = Blank_SPI(Bank, SPI_Select);
                if (r != 0)
                {
                    if (kk == 0)
                    {
                        Log_Erroc_code(sw, "Blank", r);
                        Message = "FX3 update fail";
                        ShowMsg(Bank, Message, true);
                        if (r != Fail)
                        {
                            ShowMsg(Bank, "Communication error", true);
                            sw.Close();
                            return;
                        }
                        continue;
                    }
                    Log_Erroc_code(sw, "Blank", r);
                    Message = "SYS update fail";
                    ShowMsg(Bank, Message, true);
                    sw.Close();
                    return;
                }
                Message = "Blank pass";
                Write_Log(sw, Message, true);
                ShowMsg(Bank, Step + "50%", true);
                // TotleLength and the shared buffer come from whichever stage set them in this
                // iteration.
                r = Program_SPI(Bank, SPI_Select, TotleLength, SPI_DATA);
                if (r != 0)
                {
                    if (kk == 0)
                    {
                        Log_Erroc_code(sw, "Program", r);
                        Message = "FX3 update fail";
                        ShowMsg(Bank, Message, true);
                        if (r != Fail)
                        {
                            ShowMsg(Bank, "Communication error", true);
                            sw.Close();
                            return;
                        }
                        continue;
                    }
                    Log_Erroc_code(sw, "Program", r);
                    Message = "SYS update fail";
                    ShowMsg(Bank, Message, true);
                    sw.Close();
                    return;
                }
                Message = "Program pass";
                Write_Log(sw, Message, true);
                ShowMsg(Bank, Step + "75%", true);
                // Verify is tried up to 10 times and stops at the first 0; otherwise r keeps the
                // last attempt's code for the checks below.
                for (int i = 0; i < 10; i++)
                {
                    r = Verify_SPI(Bank, SPI_Select, TotleLength, SPI_DATA);
                    if (r == 0)
                    {
                        Message = "Verify pass";
                        Write_Log(sw, Message, true);
                        break;
                    }
                }
                if (r != 0)
                {
                    if (kk == 0)
                    {
                        Log_Erroc_code(sw, "Verify", r);
                        Message = "FX3 update fail";
                        ShowMsg(Bank, Message, true);
                        if (r != Fail)
                        {
                            ShowMsg(Bank, "Communication error", true);
                            sw.Close();
                            return;
                        }
                        continue;
                    }
                    Log_Erroc_code(sw, "Verify", r);
                    Message = "SYS update fail";
                    ShowMsg(Bank, Message, true);
                    sw.Close();
                    return;
                }
                
                // Only the SYS stage re-protects its flash; the FX3 stage ends at a passing
                // verify.
                if (kk == 1)
                {
                    r = Protect_SPI(Bank, SPI_Select);
                    if (r != 0)
                    {
                        Log_Erroc_code(sw, "Protect", r);
                        Message = "SYS update fail";
                        ShowMsg(Bank, Message, true);
                        sw.Close();
                        return;
                    }
                    Message = "Protect pass";
                    Write_Log(sw, Message, true);
                    ShowMsg(Bank, "SYS update pass", true);
                }
                else
                {
                    ShowMsg(Bank, "FX3 update pass", true);
                }
            }

            // Reached only when the loop finishes, which for a set SYS flag means the SYS stage
            // passed; this lowers the two lines raised before unprotect.
            if (SYS_Update_flag[(int)device])
            {
                Set_SPI_nWP_Lo((int)device);
                FPGA_nCE_Low((int)device);
            }
            sw.Close();
            // The restart prompt appears whenever any stage was requested, including when the FX3
            // stage failed with Fail and the SYS stage then passed.
            if (FX3_Update_flag[(int)device] || SYS_Update_flag[(int)device])
                ShowMsg(Bank, "Please restart machine", false);
        }
        /// <summary>
        /// Clears the selected flash's status register: WREN, then command 0x01 with data byte 0x02
        /// in header byte 1, a 50 ms wait, and a status read. Returns a transfer error code as-is,
        /// Fail when the read-back status byte is nonzero, else 0.
        /// </summary>
        private int Unprotect_SPI(int device, int SPI_Select)
        {
            byte[] outBuffer = new byte[12];
            byte[] inBuffer = new byte[12];
            int r = 0;

            //prepare SPI WREN
            outBuffer[0] = 0x06;
            outBuffer[1] = 0;
            outBuffer[2] = 0;
            outBuffer[3] = 0;
            outBuffer[4] = (byte)(0x01 | SPI_Select);
            outBuffer[6] = 0xDA;
            outBuffer[8] = 0x00;
            outBuffer[9] = 0;
            outBuffer[10] = 0;
            outBuffer[11] = 0;
            outBuffer[5] = 0;
            outBuffer[7] = 0;

            r = USB_Transfer(device, outBuffer, ref inBuffer, 0);
            if (r != 0)
            {
                return (r);
            }
            //Clear SR Control Data
            outBuffer[0] = 0x01;
            outBuffer[1] = 0x02;
            outBuffer[2] = 0;
            outBuffer[3] = 0;
            // Low bits 0x02 in byte 4 appear only on this status write and the one in Protect_SPI.
            outBuffer[4] = (byte)(0x02 | SPI_Select);
            outBuffer[6] = 0xDA;
            outBuffer[8] = 0x00;
            outBuffer[9] = 0;
            outBuffer[10] = 0;
            outBuffer[11] = 0;
            outBuffer[5] = 0;
            outBuffer[7] = 0;

            r = USB_Transfer(device, outBuffer, ref inBuffer, 0);
            if (r != 0)
            {
                return (r);
            }

            // The status write gets a fixed 50 ms before the read-back; there is no busy polling
            // here.
            Thread.Sleep(50);

            //prepare SPI READ STATUS REG
            outBuffer[0] = 0x05;
            outBuffer[1] = 0;
            outBuffer[2] = 0;
            outBuffer[3] = 0;
            outBuffer[4] = (byte)(0x01 | SPI_Select);
            outBuffer[6] = 0xD9;
            outBuffer[8] = 0x02;
            outBuffer[9] = 0;
            outBuffer[10] = 0;
            outBuffer[11] = 0;
            outBuffer[5] = 0;
            outBuffer[7] = 0;

            r = USB_Transfer(device, outBuffer, ref inBuffer, 2);
            if (r != 0)
            {
                return (r);
            }
            // Any set bit in the first status byte counts as failure, bit 0 included.
            if (inBuffer[0] != 0)
                return (Fail);

            return 0;
        }
        /// <summary>
        /// Sends WREN, then command 0x60 (the code's "SPI CE"), then waits for status bit 0 to
        /// clear. One read after 1 ms returns 0 at once if bit 0 is already clear. Otherwise it
        /// polls every 10 ms, up to 3000 times (about 30 seconds plus transfer time), and returns
        /// 0xFF on timeout. Transfer errors return directly.
        /// </summary>
        private int Erase_SPI(int device, int SPI_Select)
        {
            byte[] outBuffer = new byte[12];
            byte[] inBuffer = new byte[12];
            int r = 0;
            int i;

            //prepare SPI WREN
            outBuffer[0] = 0x06;
            outBuffer[1] = 0;
            outBuffer[2] = 0;
            outBuffer[3] = 0;
            outBuffer[4] = (byte)(0x01 | SPI_Select);
            outBuffer[6] = 0xDA;
            outBuffer[8] = 0x00;
            outBuffer[9] = 0;
            outBuffer[10] = 0;
            outBuffer[11] = 0;
            outBuffer[5] = 0;
            outBuffer[7] = 0;

            r = USB_Transfer(device, outBuffer, ref inBuffer, 0);
            if (r != 0)
            {
                return (r);
            }
            //prepare SPI CE
            outBuffer[0] = 0x60;
            outBuffer[1] = 0;
            outBuffer[2] = 0;
            outBuffer[3] = 0;
            outBuffer[4] = (byte)(0x01 | SPI_Select);
            outBuffer[6] = 0xDA;
            outBuffer[8] = 0x00;
            outBuffer[9] = 0;
            outBuffer[10] = 0;
            outBuffer[11] = 0;
            outBuffer[5] = 0;
            outBuffer[7] = 0;

            // The erase command carries no address, so bytes 1–3 stay zero.
            r = USB_Transfer(device, outBuffer, ref inBuffer, 0);
            if (r != 0)
            {
                return (r);
            }
            Thread.Sleep(1);
            //prepare SPI READ SR
            outBuffer[0] = 0x05;
            outBuffer[1] = 0;
            outBuffer[2] = 0;
            outBuffer[3] = 0;
            outBuffer[4] = (byte)(0x01 | SPI_Select);
            outBuffer[6] = 0xD9;
            outBuffer[8] = 0x02;
            outBuffer[9] = 0;
            outBuffer[10] = 0;
            outBuffer[11] = 0;
            outBuffer[5] = 0;
            outBuffer[7] = 0;

            r = USB_Transfer(device, outBuffer, ref inBuffer, 2);
            if (r != 0)
            {
                return (r);
            }

            // r is 0 here because the read just succeeded, so this returns success.
            if ((inBuffer[0] & 0x01) != 0x01)   return (r);

            // Each iteration sleeps before reading, so the first poll comes 10 ms after the
            // initial check.
            for (i = 0; i < 3000; i++)
            {
                Thread.Sleep(10);
                //prepare SPI READ SR
                outBuffer[0] = 0x05;
                outBuffer[1] = 0;
                outBuffer[2] = 0;
                outBuffer[3] = 0;
                outBuffer[4] = (byte)(0x01 | SPI_Select);
                outBuffer[6] = 0xD9;
                outBuffer[8] = 0x02;
                outBuffer[9] = 0;
                outBuffer[10] = 0;
                outBuffer[11] = 0;
                outBuffer[5] = 0;
                outBuffer[7] = 0;

                r = USB_Transfer(device, outBuffer, ref inBuffer, 2);
                if (r != 0)
                {
                    return (r);
                }
                if (((int)inBuffer[0] & 0x01) == 0)
                    break;
            }


            // i reaches 3000 only if no read saw bit 0 clear; a break leaves i below 3000.
            if (i == 3000)
            {
                return (0xFF);
            }

            return (0);

        }
        /// <summary>
        /// Reads the first 2 MB of the selected flash in 0x2000-byte chunks (0x200000 / 0x2000 =
        /// 256 transfers). Returns 0xFF at the first byte that is not 0xFF, a transfer error code
        /// if a read fails, else 0. The scan covers the full range regardless of image length.
        /// </summary>
        private int Blank_SPI(int device, int SPI_Select)
        {
            byte[] outBuffer = new byte[512];
            byte[] inBuffer = new byte[512 * 64];
            int r = 0;
            int i, j;
            int Flash_Size = 0x200000; // 2Mbyte = 16Mbit
            for (i = 0; i < Flash_Size; i += 0x2000)          //blank the first 2Mbyte
            {
                outBuffer[0] = 0x03;
                outBuffer[1] = (byte)(i >> 16);
                outBuffer[2] = (byte)(i >> 8);
                outBuffer[3] = (byte)(i);
                outBuffer[4] = (byte)(0x04 | SPI_Select);
                outBuffer[6] = 0xD9;
                // Length 0x2000 little-endian: byte 8 = 0x00, byte 9 = 0x20.
                outBuffer[8] = 0x00;
                outBuffer[9] = 0x20;
                outBuffer[10] = 0;
                outBuffer[11] = 0;
                outBuffer[5] = 0;
                outBuffer[7] = 0;

                r = USB_Transfer(device, outBuffer, ref inBuffer, 0x2000);
                if (r != 0)
                {
                    return r;
                }

                // Only the first 0x2000 of the 32 KB inBuffer are checked, matching the requested
                // length.
                for (j = 0; j < 0x2000; j++)
                {
                    if (inBuffer[j] != 0xFF)
                    {
                        return (0xFF);
                    }
                }

            }
            return 0;
        }
        /// <summary>
        /// Writes length_Bin bytes of SPI_DATA from address 0 in 256-byte pages. Each page has its
        /// own WREN and up to five 1 ms status polls; a shorter tail follows with one 10 ms wait
        /// and one status read. Returns transfer error codes directly and 0xFF when status bit 0
        /// stays set. SPI_DATA must hold at least length_Bin bytes.
        /// </summary>
        private int Program_SPI(int device, int SPI_Select, int length_Bin, byte[] SPI_DATA)
        {
            byte[] outBuffer = new byte[512];
            byte[] inBuffer = new byte[512 * 64];
            int r = 0;
            int i;
            int PageSite = 0;
            int j;
            // For example, length_Bin = 600 gives 2 full pages at 0x000 and 0x100 and an 88-byte
            // tail at 0x200.
            int Page = length_Bin / 256;
            int Remain = length_Bin % 256;

            if (Page != 0)
            {
                for (i = 0; i < Page; i++)
                {
                    //prepare SPI WREN
                    outBuffer[0] = 0x06;
                    outBuffer[1] = 0;
                    outBuffer[2] = 0;
                    outBuffer[3] = 0;
                    outBuffer[4] = (byte)(0x01 | SPI_Select);
                    outBuffer[6] = 0xDA;
                    outBuffer[8] = 0x00;
                    outBuffer[9] = 0;
                    outBuffer[10] = 0;
                    outBuffer[11] = 0;
                    outBuffer[5] = 0;
                    outBuffer[7] = 0;

                    r = USB_Transfer(device, outBuffer, ref inBuffer, 0);
                    if (r != 0)
                    {
                        return (r);
                    }

                    //prepare SPI PAGE PROGRAM data
                    outBuffer[0] = 0x02;
                    outBuffer[1] = (byte)(PageSite >> 16);
                    outBuffer[2] = (byte)(PageSite >> 8);
                    outBuffer[3] = (byte)(PageSite);
                    outBuffer[4] = (byte)(0x04 | SPI_Select);
                    outBuffer[6] = 0xDA;
                    outBuffer[8] = 0x00;
                    outBuffer[9] = 0x01;
                    outBuffer[10] = 0;
                    outBuffer[11] = 0;
                    outBuffer[5] = 0;
                    outBuffer[7] = 0;
                    // Source offset and flash address are both PageSite, so flash byte n receives
                    // SPI_DATA[n].
                    System.Array.Copy(SPI_DATA, PageSite, outBuffer, 12, 256);

                    r = USB_Transfer(device, outBuffer, ref inBuffer, 256);
                    if (r != 0)
                    {
                        return (r);
                    }


                    // Polling ends on the first read with bit 0 clear.
                    for (j = 0; j < 5; j++)
                    {
                        Thread.Sleep(1);
                        //prepare SPI READ SR
                        outBuffer[0] = 0x05;
                        outBuffer[1] = 0;
                        outBuffer[2] = 0;
                        outBuffer[3] = 0;
                        outBuffer[4] = (byte)(0x01 | SPI_Select);
                        outBuffer[6] = 0xD9;
                        outBuffer[8] = 0x02;
                        outBuffer[9] = 0;
                        outBuffer[10] = 0;
                        outBuffer[11] = 0;
                        outBuffer[5] = 0;
                        outBuffer[7] = 0;

                        r = USB_Transfer(device, outBuffer, ref inBuffer, 2);
                        if (r != 0)
                        {
                            return (r);
                        }
                        if (((int)inBuffer[0] & 0x01) == 0)
                            break;
                    }

                    // j == 5 means all five polls found bit 0 set.
                    if (j == 5)
                    {
                        return (0xFF);
                    }
                    PageSite += 256;
                }
            }

            if (Remain != 0)
            {
                //prepare SPI WREN
                outBuffer[0] = 0x06;
                outBuffer[1] = 0;
                outBuffer[2] = 0;
                outBuffer[3] = 0;
                outBuffer[4] = (byte)(0x01 | SPI_Select);
                outBuffer[6] = 0xDA;
                outBuffer[8] = 0x00;
                outBuffer[9] = 0;
                outBuffer[10] = 0;
                outBuffer[11] = 0;
                outBuffer[5] = 0;
                outBuffer[7] = 0;

                r = USB_Transfer(device, outBuffer, ref inBuffer, 0);
                if (r != 0)
                {
                    return (r);
                }



                // The tail length is under 256, so it fits in byte 8 with byte 9 zero.
                System.Array.Copy(SPI_DATA, PageSite, outBuffer, 12, Remain);

                //prepare SPI PAGE PROGRAM data
                outBuffer[0] = 0x02;
                outBuffer[1] = (byte)(PageSite >> 16);
                outBuffer[2] = (byte)(PageSite >> 8);
                outBuffer[3] = (byte)(PageSite);
                outBuffer[4] = (byte)(0x04 | SPI_Select);
                outBuffer[6] = 0xDA;
                outBuffer[8] = (byte)(Remain);
                outBuffer[9] = 0x00;
                outBuffer[10] = 0;
                outBuffer[11] = 0;
                outBuffer[5] = 0;
                outBuffer[7] = 0;

                r = USB_Transfer(device, outBuffer, ref inBuffer, Remain);
                if (r != 0)
                {
                    return (r);
                }

                // The tail uses one fixed wait instead of the five-poll loop.
                Thread.Sleep(10);
                //prepare SPI READ SR
                outBuffer[0] = 0x05;
                outBuffer[1] = 0;
                outBuffer[2] = 0;
                outBuffer[3] = 0;
                outBuffer[4] = (byte)(0x01 | SPI_Select);
                outBuffer[6] = 0xD9;
                outBuffer[8] = 0x02;
                outBuffer[9] = 0;
                outBuffer[10] = 0;
                outBuffer[11] = 0;
                outBuffer[5] = 0;
                outBuffer[7] = 0;

                r = USB_Transfer(device, outBuffer, ref inBuffer, 2);
                if (r != 0)
                {
                    return (r);
                }
                if (((int)inBuffer[0] & 0x01) == 1)
                {
                    return (0xFF);
                }

            }
            // After a tail, this status was already checked. After pages only, it is the poll that
            // broke on bit 0 clear. With length_Bin = 0 no command runs and inBuffer is freshly
            // zeroed, so that case also returns 0.
            if (((int)inBuffer[0] & 0x01) == 0)
                return (0);

            return (0xFF);
        }

        /// <summary>
        /// Counterpart of Unprotect_SPI: WREN, a status write of 0xBE, a 50 ms wait and a status
        /// read. Returns a transfer error code, 0xFA when the written bits did not read back, else
        /// 0.
        /// </summary>
        private int Protect_SPI(int device, int SPI_Select)
        {
            byte[] outBuffer = new byte[12];
            byte[] inBuffer = new byte[12];
            int r = 0;
            outBuffer[0] = 0x06;
            outBuffer[1] = 0;
            outBuffer[2] = 0;
            outBuffer[3] = 0;
            outBuffer[4] = (byte)(0x01 | SPI_Select);
            outBuffer[6] = 0xDA;
            outBuffer[8] = 0x00;
            outBuffer[9] = 0;
            outBuffer[10] = 0;
            outBuffer[11] = 0;
            outBuffer[5] = 0;
            outBuffer[7] = 0;

            r = USB_Transfer(device, outBuffer, ref inBuffer, 0);
            if (r != 0)
            {
                return (r);
            }
            //Enable SR Control Data
            outBuffer[0] = 0x01;
            outBuffer[1] = 0xBE;
            outBuffer[2] = 0;
            outBuffer[3] = 0;
            outBuffer[4] = (byte)(0x02 | SPI_Select);
            outBuffer[6] = 0xDA;
            outBuffer[8] = 0x00;
            outBuffer[9] = 0;
            outBuffer[10] = 0;
            outBuffer[11] = 0;
            outBuffer[5] = 0;
            outBuffer[7] = 0;

            r = USB_Transfer(device, outBuffer, ref inBuffer, 0);
            if (r != 0)
            {
                return (r);
            }

            // The same fixed 50 ms settle as in Unprotect_SPI precedes the read-back.
            Thread.Sleep(50);

            //prepare SPI READ STATUS REG
            outBuffer[0] = 0x05;
            outBuffer[1] = 0;
            outBuffer[2] = 0;
            outBuffer[3] = 0;
            outBuffer[4] = (byte)(0x01 | SPI_Select);
            outBuffer[6] = 0xD9;
            outBuffer[8] = 0x02;
            outBuffer[9] = 0;
            outBuffer[10] = 0;
            outBuffer[11] = 0;
            outBuffer[5] = 0;
            outBuffer[7] = 0;

            r = USB_Transfer(device, outBuffer, ref inBuffer, 2);
            if (r != 0)
            {
                return (r);
            }
            // 0xBE & 0xFC = 0xBC, so the test needs every bit of 0xBC set and ignores the two low
            // bits; for example, 0xBE or 0xBF passes and 0x3E fails.
            if (((int)inBuffer[0] & 0xBE & 0xFC) != 0xBC)
                return (0xFA);

            return 0;
        }
    }
}
