/*
 * Drives SPI flash on up to four USB-attached test banks by sending 12-byte command packets
 * through USB_Transfer. It can set or clear status-register protection, choose an image file, and
 * update a bank: blank-check, program and verify the flash. Button handlers pick the banks, set
 * the shared Select_SPI flag and start one background thread per bank, passing the bank index as
 * the thread argument. Every packet reuses one layout: byte 0 is the opcode or pin action, bytes
 * 1–3 a big-endian address or data byte, byte 4 a code ORed with select bit 0x80 or 0x00, and
 * bytes 8–11 a little-endian read length. Results go to ShowMsg for the bank when page is 0 and to
 * the single Msg label otherwise, and most failed transfers end the worker at once.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using CyUSB;

namespace UHD_700G_TEST_QC
{
    public partial class Form1 : Form
    {
        //------------------------------------------------
        private void Protect_btn_Click(object sender, EventArgs e)
        {
            //-----------------
            int device_num=0;
            // Check_Bank_Select returns the bank index to act on; the value 4 is treated as no
            // usable selection, so nothing is started.
            device_num = Check_Bank_Select();            
             if (device_num == 4)
                 return;
            // The sequence runs on a background thread, so the UI thread is not blocked during the
            // sleeps and transfers; IsBackground means this thread does not keep the process alive
            // on exit.
            System.Threading.Thread th = new System.Threading.Thread(Protect_SR);
            th.IsBackground = true;
            // The bank index is boxed here and unboxed with (int)device in Protect_SR.
            th.Start(device_num);

        }
        /// <summary>
        /// Sets the write-protect bits by sending write enable, a status-register write and a
        /// status read, in that order, and reports pass or fail. Updata_SYS_SR also calls it
        /// directly on its own worker thread after a successful verify.
        /// </summary>
        private void Protect_SR(object device)
        {
            byte[] buff = new byte[12];
            byte[] Retbuff = new byte[12];
            int ret = 0;
            int i = (int)device;
            byte SelectSPI=0;
            String Select_msg;
            // On page 1 the SYS_SPI checkbox picks the target; on any other page the shared
            // Select_SPI flag picks it, and the update buttons set that flag. A clear 0x80 bit
            // means the SYS FPGA SPI path and a set bit means the FX3 SPI path, as Select_msg
            // shows.
            if (page == 1)
            {
                if (SYS_SPI.Checked)
                    SelectSPI = 0x00;
                else
                    SelectSPI = 0x80;
            }
            else
            {
                // Msg is cleared only on the non-page-1 path, before any result is written.
                Msg.Text = "";
                if (Select_SPI)
                    SelectSPI = 0x00;
                else
                    SelectSPI = 0x80;
            }
            //-------------------------------------
            if (SelectSPI == 0x00)
                Select_msg = "SYS FPGA SPI ";
            else
                Select_msg = "FX3 SPI ";

            // Standard SPI flash needs write enable (opcode 0x06) before each status write or page
            // program, so every WRSR and PP in this file comes after one of these packets.
            buff[0] = (byte)0x06; // EP_OUT:SPI_CMD_WREN

            buff[1] = (byte)0x00;
            buff[2] = (byte)0x00;
            buff[3] = (byte)0x00;
            // Code 0x01 goes with opcode-only commands, 0x02 with the one-byte status write and
            // 0x04 with addressed reads and programs.
            buff[4] = (byte)(0x01 | SelectSPI);

            // 0xda appears on every packet that expects no flash data back, with bytes 8–11 zero;
            // reads use 0xd9 instead.
            buff[6] = (byte)0xda;
            buff[8] = (byte)0x00;
            buff[9] = (byte)0x00;
            buff[10] = (byte)0x00;
            buff[11] = (byte)0x00;
            // Bytes 5 and 7 are zero in every packet this file builds.
            buff[5] = 0;
            buff[7] = 0;

            // The last argument is the number of bytes to read back; it is 0 for command-only
            // transfers.
            ret = USB_Transfer(i, buff, ref Retbuff, 0);
            if (ret != Pass)
            {
                if (page == 0) ShowMsg(i, "FX3 CMD Fail - SPI CMD WREN", false); else Msg.Text = "FX3 CMD Fail - SPI CMD WREN";
                return;
            }
            //Program Status Register 
            buff[0] = (byte)0x01; // SPI_CMD_WRSR

            // This is the status value written; the read-back check applies the same value as a
            // mask.
            buff[1] = (byte)0xbe;
            buff[2] = (byte)0x00;
            buff[3] = (byte)0x00;
            // Code 0x02 sends the opcode plus the single status byte held in buff[1].
            buff[4] = (byte)(0x02| SelectSPI);

            buff[6] = (byte)0xda;
            buff[8] = (byte)0x00;
            buff[9] = (byte)0x00;
            buff[10] = (byte)0x00;
            buff[11] = (byte)0x00;
            buff[5] = 0;
            buff[7] = 0;

            ret = USB_Transfer(i, buff, ref Retbuff, 0);
            if (ret != Pass)
            {
                if (page == 0) ShowMsg(i, "FX3 CMD Fail - SPI_CMD_WRSR", false); else Msg.Text = "FX3 CMD Fail - SPI CMD WRSR";
                return;
            }
            // The 50 ms pause comes between the status write and the read-back, so the check sees
            // the register after the write has had time to finish.
            Thread.Sleep(50);
            //read Status Register 
            buff[0] = (byte)0x05; //SSPI_CMD_RDSR

            buff[1] = (byte)0x00;
            buff[2] = (byte)0x00;
            buff[3] = (byte)0x00;
            buff[4] = (byte)(0x01 | SelectSPI);

            // 0xd9 marks a read, and bytes 8–11 carry its length, here 2 read little-endian.
            buff[6] = (byte)0xd9;
            buff[8] = (byte)0x02;
            buff[9] = (byte)0x00;
            buff[10] = (byte)0x00;
            buff[11] = (byte)0x00;
            buff[5] = 0;
            buff[7] = 0;

            // Two bytes are requested, but only Retbuff[0] is examined.
            ret = USB_Transfer(i, buff, ref Retbuff, 2);
            if (ret != Pass)
            {
                if (page == 0) ShowMsg(i, "FX3 CMD Fail - SPI CMD RDSR", false); else Msg.Text = "FX3 CMD Fail - SPI CMD RDSR";
                return;
            }
            //check Status Register protect bits: masked value must be 188
            if (((Retbuff[0] & 0xbe) & 0xfc) != 0xbc)
            {
                // Reached when the masked byte is not 0xbc. Because 0xbe & 0xfc is 0xbc, a pass
                // needs bits 7 and 5 through 2 all set, and bits 0 and 1 are ignored: a read of
                // 0xbf passes, while 0x3c fails because bit 7 is clear.
                if (page == 0) ShowMsg(i, Select_msg + "Protect Fail", false); else Msg.Text = Select_msg + "Protect Fail";
            }
            else
            {
                if (page == 0) ShowMsg(i, Select_msg + "Protect Pass", false); else Msg.Text = Select_msg + "Protect Pass";
            }
        }
        /// <summary>
        /// Mirrors Protect_btn_Click, but starts Unprotect_SR for the selected bank.
        /// </summary>
        private void Unprotect_btn_Click(object sender, EventArgs e)
        {

            int device_num = 0;
            device_num = Check_Bank_Select();
            if (device_num == 4)
                return;
            System.Threading.Thread th = new System.Threading.Thread(Unprotect_SR);
            th.IsBackground = true;
            th.Start(device_num);

        }
        /// <summary>
        /// Clears protection using the same packet layout, target selection and reporting as
        /// Protect_SR. Updata_SYS_SR calls it directly before erasing; its fail message is shown,
        /// but the update carries on.
        /// </summary>
        private void Unprotect_SR(object device)
        {
            byte[] buff = new byte[12];
            byte[] Retbuff = new byte[12];
            int ret = 0;
            int i = (int)device;
            byte SelectSPI = 0;
            String Select_msg;
            if (page == 1)
            {
                if (SYS_SPI.Checked)
                    SelectSPI = 0x00;
                else
                    SelectSPI = 0x80;
            }
            else
            {
                Msg.Text = "";
                if (Select_SPI)
                    SelectSPI = 0x00;
                else
                    SelectSPI = 0x80;
            }
            //-------------------------------------
            if (SelectSPI == 0x00)
                Select_msg = "SYS FPGA SPI ";
            else
                Select_msg = "FX3 SPI ";

            buff[0] = (byte)0x06; // EP_OUT:SPI_CMD_WREN

            buff[1] = (byte)0x00;
            buff[2] = (byte)0x00;
            buff[3] = (byte)0x00;
            buff[4] = (byte)(0x01 | SelectSPI);

            buff[6] = (byte)0xda;
            buff[8] = (byte)0x00;
            buff[9] = (byte)0x00;
            buff[10] = (byte)0x00;
            buff[11] = (byte)0x00;
            buff[5] = 0;
            buff[7] = 0;

            ret = USB_Transfer(i, buff, ref Retbuff, 0);
            if (ret != Pass)
            {
                if (page == 0) ShowMsg(i, "FX3 CMD Fail - SPI CMD WREN", false); else Msg.Text = "FX3 CMD Fail - SPI CMD WREN";
                return;
            }
            //Program Status Register 
            buff[0] = (byte)0x01; // SPI_CMD_WRSR

            // Only bit 1 is set in the value written here, yet the check below needs the whole
            // first status byte to read 0x00, with no mask.
            buff[1] = (byte)0x02;
            buff[2] = (byte)0x00;
            buff[3] = (byte)0x00;
            buff[4] = (byte)(0x02 | SelectSPI);

            buff[6] = (byte)0xda;
            buff[8] = (byte)0x00;
            buff[9] = (byte)0x00;
            buff[10] = (byte)0x00;
            buff[11] = (byte)0x00;
            buff[5] = 0;
            buff[7] = 0;

            ret = USB_Transfer(i, buff, ref Retbuff, 0);
            if (ret != Pass)
            {
                if (page == 0) ShowMsg(i, "FX3 CMD Fail - SPI_CMD_WRSR", false); else Msg.Text = "FX3 CMD Fail - SPI CMD WRSR";
                return;
            }
            Thread.Sleep(50);
            //read Status Register 
            buff[0] = (byte)0x05; //SSPI_CMD_RDSR

            buff[1] = (byte)0x00;
            buff[2] = (byte)0x00;
            buff[3] = (byte)0x00;
            buff[4] = (byte)(0x01 | SelectSPI);

            buff[6] = (byte)0xd9;
            buff[8] = (byte)0x02;
            buff[9] = (byte)0x00;
            buff[10] = (byte)0x00;
            buff[11] = (byte)0x00;
            buff[5] = 0;
            buff[7] = 0;

            ret = USB_Transfer(i, buff, ref Retbuff, 2);
            if (ret != Pass)
            {
                if (page == 0) ShowMsg(i, "FX3 CMD Fail - SPI CMD RDSR", false); else Msg.Text = "FX3 CMD Fail - SPI CMD RDSR";
                return;
            }
            //check Status Register is cleared
            if (Retbuff[0] != 0x00)
            {
                // Any set bit fails here, including bits 0 and 1, which Protect_SR masks out.
                if (page == 0) ShowMsg(i, Select_msg + "Unprotect Fail", false); else Msg.Text = Select_msg + "Unprotect Fail";
            }
            else
            {
                if (page == 0) ShowMsg(i, Select_msg + "Unprotect Pass", false); else Msg.Text = Select_msg + "Unprotect Pass";
            }
        }

        /// <summary>
        /// Lets the user pick the image used by the update workers, storing its path in SPIPath_TB.
        /// </summary>
        private void SPI_Browse_btn_Click(object sender, EventArgs e)
        {
            // .img files can be chosen here, but Updata_SYS_SR rejects any path that does not
            // contain "rbf".
            OpenFileDialog.Filter = "rbf files (*.rbf)|*.rbf| img files (*.img)|*.img";
            OpenFileDialog.FileName = string.Empty;
            if (OpenFileDialog.ShowDialog() == DialogResult.OK)
            {
                SPIPath_TB.Text = OpenFileDialog.FileName;
                // file_load stays true after a later cancelled dialog, and the path text then
                // keeps the earlier file.
                file_load = true;
            }
        }

        /// <summary>
        /// Starts an SYS FPGA SPI update on each bank in Bank, up to four, with one thread per
        /// bank.
        /// </summary>
        private void Updata_SYS_btn_Click(object sender, EventArgs e)
        {
             int device_num = 0;
            // The count is capped at 4, matching the four display entries reset below; any banks
            // beyond the first four are not updated.
            device_num = Bank.Count;
            Clear_display();
            for (int i = 0; i < 4; i++)
            {
                display[i].ForeColor = System.Drawing.Color.Black;
            }
            // Buttons are disabled before any worker starts.
            EN_btn(false);
            if (device_num > 4)
                device_num = 4;
            // Select_SPI is a shared field and must be set before the threads start. Updata_SYS_SR
            // copies it once into SelectSPI, but Unprotect_SR and Protect_SR read it again later
            // in the run.
            Select_SPI = true;
            // After the clear, _threadList holds only the threads of this run.
            _threadList.Clear();
            for (int i = 0; i < device_num; i++)
            {
                // This resets the visible timer text; each worker restarts its own stopwatch[i].
                lblTimer[i].Text = "00:00:00";
                Thread th = new Thread(Updata_SYS_SR);
                th.Name = "QC Test Thread Bank " + i.ToString();
                th.IsBackground = true;
                // Each thread receives its bank index from 0 to device_num-1, which selects the
                // bank for USB_Transfer, ShowMsg and stopwatch.
                th.Start(i);
                _threadList.Add(th);
            }
        }
        /// <summary>
        /// Runs the full update for one bank in a fixed order. It checks the file, loads it and
        /// raises nCE, checks the flash ID, raises nWP, then unprotects and erases. It blank-checks
        /// 2 MiB, programs in 256-byte pages, verifies in 32 KiB chunks, protects again, then
        /// lowers nWP and nCE. Most failures return at once, which skips every later step,
        /// including the pin restores and Cheack_item.
        /// </summary>
        private void Updata_SYS_SR(object device)
        {
            int i = (int)device;
            int SPI_size = 0;
            int timeout = 0;
            
            byte[] spi_buff;
            byte[] buff = new byte[512];
            // 32,768 bytes is the largest single read this method requests.
            byte[] Retbuff = new byte[32768];
            int ret = 0;
            string Select_msg = "";
            int lshiftsize;
            int kmod;
            int index = 0;
            int address = 0;
            // INC_BUFFER is the verify chunk size, equal to the Retbuff length.
            int INC_BUFFER = 1024 * 32;
            byte SelectSPI = 0;
            
            string selftest_get = "";
            if (!file_load)
            {
                // This needs the browse dialog to have succeeded at least once.
                ShowMsg(i, "No Input File",false);
                return;
            }
            //-------------------------------
            if (!SPIPath_TB.Text.Contains("rbf"))
            {
                // This is a case-sensitive substring test on the whole path text: "rbf" anywhere
                // in the path passes, while an ".RBF" extension does not.
                ShowMsg(i, "Input File Error",false);
                return;
            }
            // Timing for this bank starts here, before the file is read.
            stopwatch[i].Reset();
            stopwatch[i].Start();
            
            String rec_msg;

            // The FileStream constructor defaults to FileShare.Read, so all bank threads can open
            // the same file at once.
            FileStream fs = new FileStream(SPIPath_TB.Text, FileMode.Open, FileAccess.Read);
            BinaryReader br = new BinaryReader(fs);
            FileInfo fi = new FileInfo(SPIPath_TB.Text);
            // The image must fit in 1,245,184 bytes, or BinaryReader.Read throws because the count
            // passes the buffer end; bytes past the file end stay zero.
            spi_buff = new byte[1245184];
            br.Read(spi_buff, 0, (int)fi.Length);
            SPI_size = (int)fi.Length;
            fs.Close();
            br.Close();

            // This is a local copy of the shared flag, taken once and used by every packet built
            // in this method.
            if (Select_SPI)
                SelectSPI = 0x00;
            else
                SelectSPI = 0x80;
            if (SelectSPI == 0x00)
                Select_msg = "SYS FPGA SPI ";
            else
                Select_msg = "FX3 SPI ";

            // Packets with 0xfb in byte 6 carry a pin action in byte 0 rather than a flash opcode:
            // 5 here, 2 and 3 for nWP below.
            FPGA_nCE_Hi_RS(device);
                    // FPGA nCE Hi
                    buff[0] = (byte)5;
                    buff[1] = (byte)0x00;
                    buff[2] = (byte)0x00;
                    buff[3] = (byte)0x00;
                    buff[4] = (byte)0x00;
                    buff[6] = (byte)0xfb;
                    buff[8] = (byte)0x00;
                    buff[9] = (byte)0x00;
                    buff[10] = (byte)0x00;
                    buff[11] = (byte)0x00;
                    buff[5] = 0;
                    buff[7] = 0;
                    // This three-argument overload is used only for the pin packets, which set no
                    // read length.
                    ret = USB_Transfer(i, buff, ref Retbuff);
                    if (ret != Pass)
                    {
                        if (page == 0) ShowMsg(i, "FX3 CMD Fail - Set FPGA nCE Hi", false); else Msg.Text = "FX3 CMD Fail - Set FPGA nCE Hi";
                        return;
                    }

                    // Read SPI ID
                    buff[0] = (byte)0x9f;

                    buff[1] = (byte)0x00;
                    buff[2] = (byte)0x00;
                    buff[3] = (byte)0x00;
                    // The ID read uses code 0x01 with no select bit, so it always goes over the
                    // path with bit 0x80 clear, whatever Select_SPI says; four bytes are
                    // requested.
                    buff[4] = (byte)0x01;

                    buff[6] = (byte)0xd9;
                    buff[8] = (byte)0x04;
                    buff[9] = (byte)0x00;
                    buff[10] = (byte)0x00;
                    buff[11] = (byte)0x00;
                    buff[5] = 0;
                    buff[7] = 0;

                    ret = USB_Transfer(i, buff, ref Retbuff, 4);
                    if (ret != Pass)
                    {
                        if (page == 0) ShowMsg(i, "FX3 CMD Fail - SPI Control", false); else Msg.Text = "FX3 CMD Fail - SPI Control";
                        return;
                    }
    
                    // The first three bytes form a six-digit hex string: 0x1C, 0x70, 0x15 give
                    // "1C7015"; Retbuff[3] is ignored. selftest_get starts empty, so the check
                    // sees only this string.
                    selftest_get += ((uint)(Retbuff[0] << 16 | Retbuff[1] << 8 | Retbuff[2])).ToString("X6");
                    if (selftest_get.Contains("1C7015"))
                    {
                         ShowMsg(i, "Check FPAG SPI Pass", false);
                    }
                    else
                    {
                         // An ID mismatch ends the worker while nCE is still high.
                         ShowMsg(i, "Check FPAG SPI Fail", false);
                         return;
                    }
            //-------------------------------

                    buff[0] = (byte)2; // nWP Hi
                    buff[1] = (byte)0;
                    buff[2] = (byte)0x00;
                    buff[3] = (byte)0x00;
                    buff[4] = (byte)0x00;
                    buff[6] = (byte)0xfb;
                    buff[8] = (byte)0x00;
                    buff[9] = (byte)0x00;
                    buff[10] = (byte)0x00;
                    buff[11] = (byte)0x00;
                    buff[5] = 0;
                    buff[7] = 0;
                    // A failed nWP Hi is reported, but the method goes on.
                    ret = USB_Transfer(i, buff, ref Retbuff);
                    if (ret != Pass)
                    {
                        if (page == 0) ShowMsg(i, "FX3 CMD Fail - SPI nWP Hi", false); else Msg.Text = "FX3 CMD Fail - SPI nWP Hi";
                    }

                    // Unprotect_SR and Erase_SR run inline on this thread and return nothing. The
                    // blank check below is this method's only test of the state they leave.
                    Unprotect_SR(device);

                    Erase_SR(device);
                    //---------------------------------

                    ShowMsg(i, Select_msg + "Blank Address : 0x" + address.ToString("X6"), false);
                    address = 0;
                    // The blank check always covers 2,097,152 bytes as 64 reads of 32,768,
                    // whatever the image size, and every byte must equal Fail.
                    for (; address < 2097152; address += 32768)
                    {
                        if (page==0) ShowMsg(i, Select_msg + "Blank Address : 0x" + address.ToString("X6"), true); else Msg.Text = Select_msg + "Blank Address : 0x" + address.ToString("X6");

                        buff[0] = (byte)3; // SPI_CMD_READ

                        // The (byte) casts keep the low 8 bits, so address 0x018000 gives bytes
                        // 0x01, 0x80, 0x00.
                        buff[1] = (byte)(address >> 16);
                        buff[2] = (byte)(address >> 8);
                        buff[3] = (byte)address;
                        buff[4] = (byte)(0x04 | SelectSPI);
                        buff[6] = (byte)0xd9;
                        // 32,768 is 0x8000, which fills bytes 8–11 as 0x00, 0x80, 0x00, 0x00.
                        buff[8] = (byte)(32768 & 0xff);
                        buff[9] = (byte)((32768 >> 8) & 0xff);
                        buff[10] = (byte)((32768 >> 16) & 0xff);
                        buff[11] = (byte)((32768 >> 24) & 0xff);
                        buff[5] = 0;
                        buff[7] = 0;

                        ret = USB_Transfer(i, buff, ref Retbuff, 32768);
                        if (ret != Pass)
                        {
                            if (page == 0) ShowMsg(i, "FX3 CMD Fail - SPI CMD Read Data", true); else Msg.Text = "FX3 CMD Fail - SPI CMD Read Data";
                            return;
                        }

                        for (int m = 0; m < 32768; m++)
                        {
                            if (Retbuff[m] != Fail)
                                {
                                    ShowMsg(i, Select_msg + "Blank Fai",true);
                                    return;
                                }
                        }
                    }
                    ShowMsg(i, Select_msg + "Blank Pass", true);
                    //--------
                    address = 0;
                    // The image is split into whole 256-byte pages plus a remainder: 300,000 bytes
                    // gives 1,171 pages (299,776 bytes) and 224 bytes left over.
                    lshiftsize = SPI_size / 256;
                    kmod = SPI_size % 256;
                    
                    ShowMsg(i, Select_msg + "PGM Address : 0x" + address.ToString("X6"), false);
                    if (lshiftsize != 0)
                    {
                        index = 0;
                        for (; index < lshiftsize; index++)
                        {
                            ShowMsg(i, Select_msg + "PGM Address : 0x" + address.ToString("X6"), true);
                            // Each page needs its own write enable, sent first in the loop.
                            buff[0] = (byte)6;
                            buff[1] = (byte)0x00;
                            buff[2] = (byte)0x00;
                            buff[3] = (byte)0x00;
                            buff[4] = (byte)(0x01 | SelectSPI);
                            buff[6] = (byte)0xda;
                            buff[8] = (byte)0x00;
                            buff[9] = (byte)0x00;
                            buff[10] = (byte)0x00;
                            buff[11] = (byte)0x00;
                            buff[5] = 0;
                            buff[7] = 0;

                            ret = USB_Transfer(i, buff, ref Retbuff, 0);
                            if (ret != Pass)
                            {
                                if (page == 0) ShowMsg(i, "FX3 CMD Fail - SPI CMD WREN", false); else Msg.Text = "FX3 CMD Fail - SPI CMD WREN";
                                return;
                            }

                            // Program Data              
                            // set command
                            buff[0] = (byte)2; //SPI_CMD_PP

                            buff[1] = (byte)(address >> 16);
                            buff[2] = (byte)(address >> 8);
                            buff[3] = (byte)address;

                            buff[4] = (byte)(0x04 | SelectSPI);

                            buff[6] = (byte)0xda;
                            // Bytes 8–11 are 0x00, 0x01, 0, 0, which is 256 read little-endian:
                            // the page length.
                            buff[8] = (byte)0x00;
                            buff[9] = (byte)0x01;
                            buff[10] = (byte)0x00;
                            buff[11] = (byte)0x00;
                            buff[5] = 0;
                            buff[7] = 0;

                            // Page data follows the 12-byte header at buff[12..267], within the
                            // 512-byte buffer. address + 256 never exceeds SPI_size here, because
                            // the loop runs over whole pages only.
                            System.Array.Copy(spi_buff, address, buff, 12, 256);
                            ret = USB_Transfer(i, buff, ref Retbuff, 256);
                            if (ret != Pass)
                            {
                                if (page == 0) ShowMsg(i, "FX3 CMD Fail - SPI CMD Page Program", false); else Msg.Text = "FX3 CMD Fail - SPI CMD Page Program";
                                return;
                            }
                            // Delay for SPI FLASH Write CMD... 
                            for (timeout = 0; timeout < 5; timeout++)
                            {
                                Thread.Sleep(1);

                                // Read SPI Status 
                                buff[0] = (byte)5; //SPI_CMD_RDSR

                                buff[1] = (byte)0x00;
                                buff[2] = (byte)0x00;
                                buff[3] = (byte)0x00;
                                buff[4] = (byte)(0x01 | SelectSPI);

                                buff[6] = (byte)0xd9;
                                buff[8] = (byte)0x02;
                                buff[9] = (byte)0x00;
                                buff[10] = (byte)0x00;
                                buff[11] = (byte)0x00;
                                buff[5] = 0;
                                buff[7] = 0;

                                ret = USB_Transfer(i, buff, ref Retbuff, 2);
                                if (ret != Pass)
                                {
                                    if (page == 0) ShowMsg(i, "FX3 CMD Fail - SPI CMD RDSR", false); else Msg.Text = "FX3 CMD Fail - SPI CMD RDSR";
                                    return;
                                }

                                if ((Retbuff[0] & 0x01) == 0)
                                    break;
                            }

                            if (timeout == 5)
                            {
                                if (page == 0) ShowMsg(i, Select_msg + "SPI PGM Fail", true); else Msg.Text = Select_msg + "SPI PGM Fail";
                                return;
                            }

                            address += 256;
                        }
                    }
                    //-------------------
                    if (kmod != 0)
                    {
                        // The final partial page, if any, starts at the address after the last
                        // full page.
                        ShowMsg(i, Select_msg + "PGM Address : 0x" + address.ToString("X6"),true);
                        buff[0] = (byte)6;
                        buff[1] = (byte)0x00;
                        buff[2] = (byte)0x00;
                        buff[3] = (byte)0x00;
                        buff[4] = (byte)(0x01 | SelectSPI);
                        buff[6] = (byte)0xda;
                        buff[8] = (byte)0x00;
                        buff[9] = (byte)0x00;
                        buff[10] = (byte)0x00;
                        buff[11] = (byte)0x00;
                        buff[5] = 0;
                        buff[7] = 0;

                        ret = USB_Transfer(i, buff, ref Retbuff, 0);
                        if (ret != Pass)
                        {
                            if (page == 0) ShowMsg(i, "FX3 CMD Fail - SPI CMD WREN", false); else Msg.Text = "FX3 CMD Fail - SPI CMD WREN";
                            return;
                        }

                        // kmod bytes are copied after the header; kmod is below 256, so byte 8
                        // alone holds the length.
                        System.Array.Copy(spi_buff, address, buff, 12, kmod);
                        buff[0] = (byte)2; //SPI_CMD_PP

                        buff[1] = (byte)(address >> 16);
                        buff[2] = (byte)(address >> 8);
                        buff[3] = (byte)(address);
                        buff[4] = (byte)(0x04 | SelectSPI);
                        buff[6] = (byte)0xda;
                        buff[8] = (byte)(kmod & 0xff);
                        buff[9] = (byte)0x00;
                        buff[10] = (byte)0x00;
                        buff[11] = (byte)0x00;
                        buff[5] = 0;
                        buff[7] = 0;
                        ret = USB_Transfer(i, buff, ref Retbuff, kmod);
                        if (ret != Pass)
                        {
                            if (page == 0) ShowMsg(i, "FX3 CMD Fail - SPI CMD Page Program", false); else Msg.Text = "FX3 CMD Fail - SPI CMD Page Program";
                            return;
                        }
                        // Delay for SPI FLASH Write CMD... 
                        Thread.Sleep(L3);
                        //-------------------
                        // Read SPI Status 
                        buff[0] = (byte)5; //SPI_CMD_RDSR

                        buff[1] = (byte)0x00;
                        buff[2] = (byte)0x00;
                        buff[3] = (byte)0x00;
                        buff[4] = (byte)(0x01 | SelectSPI);
                        buff[6] = (byte)0xd9;
                        buff[8] = (byte)0x02;
                        buff[9] = (byte)0x00;
                        buff[10] = (byte)0x00;
                        buff[11] = (byte)0x00;

                        buff[5] = 0;
                        buff[7] = 0;

                        ret = USB_Transfer(i, buff, ref Retbuff, 2);
                        if (ret != Pass)
                        {
                            if (page == 0) ShowMsg(i, "FX3 CMD Fail - SPI CMD RDSR", false); else Msg.Text = "FX3 CMD Fail - SPI CMD RDSR";
                            return;
                        }
                        // Unlike the full-page loop, the last partial page gets one fixed L3 wait
                        // and one status read; if bit 0 is still set, that is a failure with no
                        // retry.
                        if ((Retbuff[0] & 0x01) == 1)
                        {
                            if (page == 0) ShowMsg(i, Select_msg + "PGM Fail", true); else Msg.Text = Select_msg + "PGM Fail";
                            return;
                        }
                    }

                    // Retbuff[0] still holds the last status read, either from the remainder page
                    // or, when the size is a whole number of pages, from the last page's poll.
                    if ((Retbuff[0] & 0x01) == 0)
                        ShowMsg(i, Select_msg + "SPI PGM Pass", true);
                    //-------------------

                    address = 0;
                    // Verify reads 32 KiB chunks: 300,000 bytes gives 9 full chunks (294,912
                    // bytes) and 5,088 bytes left over.
                    lshiftsize = SPI_size / INC_BUFFER;
                    kmod = SPI_size % INC_BUFFER;
                    rec_msg = Select_msg + "Verify Address : 0x" + address.ToString("X6");
                    if (page == 0) ShowMsg(i, rec_msg, false); else Msg.Text = rec_msg;
                    if (lshiftsize != 0)
                    {
                        index = 0;

                        for (; index < lshiftsize; index++)
                        {
                            rec_msg = Select_msg + "Verify Address : 0x" + address.ToString("X6");
                            if (page == 0) ShowMsg(i, rec_msg, true); else Msg.Text = rec_msg;
                            buff[0] = (byte)3;

                            buff[1] = (byte)(address >> 16);
                            buff[2] = (byte)(address >> 8);
                            buff[3] = (byte)address;
                            buff[4] = (byte)(0x04 | SelectSPI);
                            buff[6] = (byte)0xd9;

                            buff[8] = (byte)(INC_BUFFER & 0xff); 
                            buff[9] = (byte)((INC_BUFFER >> 8) & 0xff);
                            buff[10] = (byte)((INC_BUFFER >> 16) & 0xff);
                            buff[11] = (byte)((INC_BUFFER >> 24) & 0xff);
                            buff[5] = 0;
                            buff[7] = 0;
                            ret = USB_Transfer(i, buff, ref Retbuff, INC_BUFFER);
                            if (ret != Pass)
                            {
                                if (page == 0) ShowMsg(i, "FX3 CMD Fail - SPI CMD Read Data", true); else Msg.Text = "FX3 CMD Fail - SPI CMD Read Data";
                                return;
                            }


                            // The bound 32,768 equals INC_BUFFER, so the whole chunk just read is
                            // compared.
                            for (int m = 0; m < 32768; m++)
                            {

                                if (Retbuff[m] != spi_buff[address + m])
                                {
                                    rec_msg = "";
                                    // The message shows the address, the byte read from flash and
                                    // the byte from the file, for example "Verify Address :
                                    // 0x00012A--FF - 3C".
                                    rec_msg = Select_msg + "Verify Address : 0x" + (address + m).ToString("X6") + "--" + Retbuff[m].ToString("X2") + " - " + spi_buff[address + m].ToString("X2");
                                    // A mismatch in a full chunk writes to Msg whatever page is,
                                    // while the remainder path below uses ShowMsg.
                                    Msg.Text = rec_msg;
                                    return;
                                }
                            }
                            address += 32768;
                        }
                    }

                    if (kmod != 0)
                    {
                        rec_msg = Select_msg + "Verify Address : 0x" + address.ToString("X6");
                        if (page == 0) ShowMsg(i, rec_msg, true); else Msg.Text = rec_msg;
                                       
                        buff[0] = (byte)3;
                        buff[1] = (byte)(address >> 16);
                        buff[2] = (byte)(address >> 8);
                        buff[3] = (byte)address;
                        buff[4] = (byte)(0x04 | SelectSPI);
                        buff[6] = (byte)0xd9;
                        // The remainder length goes in little-endian: 5,088 is 0x13E0, giving
                        // 0xE0, 0x13, 0x00, 0x00.
                        buff[8] = (byte)(kmod & 0xff);
                        buff[9] = (byte)((kmod >> 8) & 0xff);
                        buff[10] = (byte)((kmod >> 16) & 0xff);
                        buff[11] = (byte)((kmod >> 24) & 0xff);
                        buff[5] = 0;
                        buff[7] = 0;
                        ret = USB_Transfer(i, buff, ref Retbuff, kmod);
                        if (ret != Pass)
                        {
                            if (page == 0) ShowMsg(i, "FX3 CMD Fail - SPI CMD Read Data", true); else Msg.Text = "FX3 CMD Fail - SPI CMD Read Data";
                            return;
                        }
                        for (int m = 0; m < kmod; m++)
                        {
                            if (Retbuff[m] != spi_buff[address + m])
                            {
                                rec_msg = "";
                                rec_msg = Select_msg + "Verify Address : 0x" + (address + m).ToString("X6") + "--" + Retbuff[m].ToString("X2") + " - " + spi_buff[address + m].ToString("X2");
                                // The first mismatching byte ends verification.
                                ShowMsg(i, rec_msg, true);
                                return;
                            }
                        }
                    }
                    ShowMsg(i, Select_msg + "Verify Pass", true);
                    //------------
                        // Enable Protect
                        Protect_SR(device);
                        // Protect_SR, called just above, picks its own select bit from page and
                        // SYS_SPI or Select_SPI, not from this method's SelectSPI. Pin action 3
                        // then lowers nWP, and a failure there is reported without stopping.
                        buff[0] = (byte)3; // nWP Lo

                        buff[1] = (byte)0;
                        buff[2] = (byte)0x00;
                        buff[3] = (byte)0x00;
                        buff[4] = (byte)0x00;
                        buff[6] = (byte)0xfb;
                        buff[8] = (byte)0x00;
                        buff[9] = (byte)0x00;
                        buff[10] = (byte)0x00;
                        buff[11] = (byte)0x00;
                        buff[5] = 0;
                        buff[7] = 0;

                        ret = USB_Transfer(i, buff, ref Retbuff);
                        if (ret != Pass)
                        {
                            if (page == 0) ShowMsg(i, "FX3 CMD Fail - SPI nWP Lo", false); else Msg.Text = "FX3 CMD Fail - SPI nWP Lo";
                        }                                           

                        // nCE low and Cheack_item(i) are reached only when no earlier step
                        // returned.
                        FPGA_nCE_Lo_RS(device);               
                        Cheack_item(i);
        }

        /// <summary>
        /// Same setup as Updata_SYS_btn_Click, but clears Select_SPI, so packets carry select bit
        /// 0x80 (the FX3 SPI path), and runs Updata_FX3_SR for each bank.
        /// </summary>
        private void Updata_FX3_btn_Click(object sender, EventArgs e)
        {
            int device_num = 0;
            device_num = Bank.Count;
            Clear_display();
            for (int i = 0; i < 4; i++)
            {
                display[i].ForeColor = System.Drawing.Color.Black;
            }
            EN_btn(false);
            if (device_num > 4)
                device_num = 4;
            _threadList.Clear();
            // This is set before any thread starts, because every worker reads the shared flag
            // when it begins.
            Select_SPI = false;
            for (int i = 0; i < device_num; i++)
            {
                lblTimer[i].Text = "00:00:00";
                Thread th = new Thread(Updata_FX3_SR);
                th.Name = "QC Test Thread Bank " + i.ToString();
                th.IsBackground = true;
                th.Start(i);
                _threadList.Add(th);
            }
        }
    }
}
