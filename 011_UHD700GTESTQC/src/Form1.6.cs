/*
 * Drives a test-and-QC board over USB from a Windows Forms window: it programs, verifies and dumps
 * an SPI flash image, reverses the bit order of an image file, reads firmware versions and IDs,
 * sets DAC voltages and reads 32 ADC channels. Most button handlers resolve a site number (0 to 3,
 * with 4 meaning none) and hand it to a worker method on a background thread. The workers build
 * command headers in byte arrays and send them through USB_Transfer, checking each result against
 * Pass. Messages go to ShowMsg for the chosen site when page is 0 and to the Msg label otherwise.
 * Vry_SR and PGM_SR both take the image from the path in SPIPath_TextBox, so a verify compares the
 * chip with the same file a program run writes.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Drawing;

namespace UHD_700G_TEST_QC
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Compares the selected flash chip with the file in SPIPath_TextBox, reading 8192 bytes
        /// per USB request. It reports the first differing address with the chip byte and the file
        /// byte, or 'Verify Pass' when every byte matches; a failed USB call ends the check with a
        /// command-fail message.
        /// </summary>
        private void Vry_SR(object device)
        {
            // The site arrives boxed as object, the shape ParameterizedThreadStart needs, and is
            // unboxed to int here.
            int DevNum = (int)device;
            int FileSize;
            int Offset = 0;
            int SPI_Flag;
            int i, j, k, p;
            byte[] Buf1 = new byte[12];
            byte[] Buf2 = new byte[32768];
            int Size = 8192;
            string Msg_Data = "";
            // The file is read whole into a fixed 1,245,184-byte buffer; its length comes from
            // FileInfo, cast unchecked to int, and that count drives every loop below.
            FileStream fs = new FileStream(SPIPath_TextBox.Text, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            BinaryReader br = new BinaryReader(fs);
            FileInfo fi = new FileInfo(SPIPath_TextBox.Text);
            byte[] Flash_Data = new byte[1245184];

            br.Read(Flash_Data, 0, unchecked((int)fi.Length));
            FileSize = unchecked((int)fi.Length);
            fs.Close();
            br.Close();

            // Splits the file into full 8192-byte chunks and a tail: a 20,000-byte file gives i =
            // 2 and j = 3616, so reads start at 0x000000 and 0x002000, and the tail at 0x004000.
            i = FileSize / Size;
            j = FileSize % Size;

            // Page 1 takes the flash choice from the SYS_SPI check box, other pages from the
            // Select_SPI field. A flag of 0 selects the SYS FPGA flash and 128 (0x80) the FX3
            // flash; it is ORed into header byte 4 and also picks the message prefix.
            if (page == 1)
            {
                if (SYS_SPI.Checked) SPI_Flag = 0;
                else SPI_Flag = 128;
            }
            else
            {
                if (Select_SPI) SPI_Flag = 0;
                else SPI_Flag = 128;
            }
            if (SPI_Flag == 0) Msg_Data = "SYS FPGA SPI ";
            else Msg_Data = "FX3 SPI ";

            // Page 0 routes text through ShowMsg for this site, while other pages write straight
            // to the Msg label; the same split is used for every message in this file.
            if (page == 0) ShowMsg(DevNum, Msg_Data + "Verify Address : 0x" + Offset.ToString("X6"), false);
            else Msg.Text = Msg_Data + "Verify Address : 0x" + Offset.ToString("X6");
            if(i != 0)
            {
                for (k = 0; k < i; k++)
                {
                    if (page == 0) ShowMsg(DevNum, Msg_Data + "Verify Address : 0x" + Offset.ToString("X6"), true);
                    else Msg.Text = Msg_Data + "Verify Address : 0x" + Offset.ToString("X6");

                    // Header layout shared by the flash commands here: byte 0 the SPI opcode,
                    // bytes 1 to 3 the 24-bit flash address high byte first, byte 4 a value ORed
                    // with the flash flag, and the transfer length little-endian across bytes 8, 9
                    // and the slots indexed by L3 and L4. For Size 8192 (0x2000) byte 8 is 0x00
                    // and byte 9 is 0x20.
                    Buf1[0] = 0x03; //Read Data Bytes command
                    Buf1[1] = (byte)(Offset >> 16);
                    Buf1[2] = (byte)(Offset >> 8);
                    Buf1[3] = (byte)(Offset);
                    Buf1[4] = (byte)(0x04 | SPI_Flag);
                    Buf1[5] = 0x0;
                    Buf1[6] = 0xd9;
                    Buf1[7] = 0x0;
                    Buf1[8] = (byte)(Size);
                    Buf1[9] = (byte)(Size >> 8);
                    Buf1[L3] = (byte)(Size >> 16);
                    Buf1[L4] = (byte)(Size >> 24);

                    p = USB_Transfer(DevNum, Buf1, ref Buf2, Size);

                    // A failed read ends verification at once, so no pass message is shown.
                    if (p != Pass)
                    {
                        if (page == 0) ShowMsg(DevNum, "FX3 CMD Fail - SPI CMD Read Data", true);
                        else Msg.Text = "FX3 CMD Fail - SPI CMD Read Data";
                        return;
                    }

                    // Only the first Size bytes of Buf2 are compared. The first mismatch stops the
                    // run and prints its absolute address, then the chip byte, then the file byte,
                    // for example 'Verify Address : 0x002010--FF - 3C'.
                    for (int u = 0; u < Size; u++)
                    {
                        if (Buf2[u] != Flash_Data[Offset + u])
                        {
                            if (page == 0) ShowMsg(DevNum, Msg_Data + "Verify Address : 0x" + (Offset + u).ToString("X6") + "--" + (Buf2[u]).ToString("X2") + " - " + Flash_Data[Offset + u].ToString("X2"), true);
                            else Msg.Text = Msg_Data + "Verify Address : 0x" + (Offset + u).ToString("X6") + "--" + (Buf2[u]).ToString("X2") + " - " + Flash_Data[Offset + u].ToString("X2");
                            return;
                        }
                    }

                    // The address advances only after a whole chunk has matched.
                    Offset += Size;
                }
            }

            // The tail uses the same header with length j, so the last request asks for fewer than
            // 8192 bytes; it is skipped when the file size is an exact multiple of 8192.
            if(j != 0)
            {
                if (page == 0) ShowMsg(DevNum, Msg_Data + "Verify Address : 0x" + Offset.ToString("X6"), true);
                else Msg.Text = Msg_Data + "Verify Address : 0x" + Offset.ToString("X6");

                Buf1[0] = 0x03; //Read Data Bytes command
                Buf1[1] = (byte)(Offset >> 16);
                Buf1[2] = (byte)(Offset >> 8);
                Buf1[3] = (byte)(Offset);
                Buf1[4] = (byte)(0x04 | SPI_Flag);
                Buf1[5] = 0x0;
                Buf1[6] = 0xd9;
                Buf1[7] = 0x0;
                Buf1[8] = (byte)(j);
                Buf1[9] = (byte)(j >> 8);
                Buf1[L3] = (byte)(j >> 16);
                Buf1[L4] = (byte)(j >> 24);

                p = USB_Transfer(DevNum, Buf1, ref Buf2, j);

                if (p != Pass)
                {
                    if (page == 0) ShowMsg(DevNum, "FX3 CMD Fail - SPI CMD Read Data", true);
                    else Msg.Text = "FX3 CMD Fail - SPI CMD Read Data";
                    return;
                }

                for (int u = 0; u < j; u++)
                {
                    if (Buf2[u] != Flash_Data[Offset + u])
                    {
                        if (page == 0) ShowMsg(DevNum, Msg_Data + "Verify Address : 0x" + (Offset + u).ToString("X6") + "--" + (Buf2[u]).ToString("X2") + " - " + Flash_Data[Offset + u].ToString("X2"), true);
                        else Msg.Text = Msg_Data + "Verify Address : 0x" + (Offset + u).ToString("X6") + "--" + (Buf2[u]).ToString("X2") + " - " + Flash_Data[Offset + u].ToString("X2");
                        return;
                    }
                }
            }
            // Reached only when every chunk and the tail matched; an empty file gives i = 0 and j
            // = 0 and reaches here with no USB traffic.
            if (page == 0) ShowMsg(DevNum, Msg_Data + "Verify Pass", true);
            else Msg.Text = Msg_Data + "Verify Pass";
        }

        /// <summary>
        /// Check_Bank_Select gives the site, and a result of 4 ends the handler. The read runs on a
        /// background thread so the window stays responsive, and IsBackground lets the process exit
        /// without waiting for it.
        /// </summary>
        private void Read_btn_Click(object sender, EventArgs e)
        {
            int DevNum = 0;

            DevNum = Check_Bank_Select();

            if (DevNum == 4) return;

            Thread Bar_Thread = new Thread(new ParameterizedThreadStart(Read_SR));
            Bar_Thread.IsBackground = true;
            Bar_Thread.Start(DevNum);
        }

        /// <summary>
        /// Dumps the first 32768 bytes of the selected flash, from address 0, and shows them in a
        /// DMAReadForm dialog. Unlike Vry_SR and PGM_SR it always takes the flash choice from
        /// SYS_SPI, whatever the page.
        /// </summary>
        private void Read_SR(object device)
        {
            int DevNum = (int)device;
            int SPI_Addr = 0x00;
            int flag;
            int ret;
            byte[] Buf = new byte[12];
            byte[] R_Buf10 = new byte[32768];
            int Msg_Data_Size = 32768;

            if (SYS_SPI.Checked) flag = 0;
            else flag = 0x80;

            // Same header layout as the verify read: opcode 0x03, address 0 and length 32768
            // (0x8000), so byte 8 is 0x00 and byte 9 is 0x80.
            Buf[0] = 0x03;
            Buf[1] = (byte)(SPI_Addr >> 16);
            Buf[2] = (byte)(SPI_Addr >> 8);
            Buf[3] = (byte)(SPI_Addr);
            Buf[4] = (byte)(0x04 | flag);
            Buf[5] = 0x0;
            Buf[6] = 0xd9;
            Buf[7] = 0x0;
            Buf[8] = (byte)(Msg_Data_Size);
            Buf[9] = (byte)(Msg_Data_Size >> 8);
            Buf[L3] = (byte)(Msg_Data_Size >> 16);
            Buf[L4] = (byte)(Msg_Data_Size >> 24);

            ret = USB_Transfer(DevNum, Buf, ref R_Buf10, Msg_Data_Size);

            if (ret != Pass)
            {
                if (page == 0) ShowMsg(DevNum, "FX3 CMD Fail - SPI CMD Read Data", true);
                else Msg.Text = "FX3 CMD Fail - SPI CMD Read Data";
            }
            else
            {
                // On success the buffer and 8192 are passed to the dialog's Setting, and the
                // dialog is shown modally from this worker thread.
                DMAReadForm f1 = new DMAReadForm();
                f1.Setting(R_Buf10, 8192);
                f1.ShowDialog();
            }
        }

        /// <summary>
        /// Same site check and background start as Read_btn_Click, running PGM_SR.
        /// </summary>
        private void PGM_btn_Click(object sender, EventArgs e)
        {
            int DevNum = 0;

            DevNum = Check_Bank_Select();

            if (DevNum == 4) return;

            Thread Bar_Thread = new Thread(new ParameterizedThreadStart(PGM_SR));
            Bar_Thread.IsBackground = true;
            Bar_Thread.Start(DevNum);
        }

        /// <summary>
        /// Writes the SPI file into the selected flash in 256-byte pages starting at address 0.
        /// Each page is a Write Enable, a Page Program carrying the data, and a status poll that
        /// waits for bit 0 to clear; a failed USB call, or a page still showing bit 0 set after
        /// polling, ends the run with a message.
        /// </summary>
        private void PGM_SR(object device)
        {
            int DevNum = (int)device;
            int FileSize;
            int Offset = 0;
            int SPI_Flag;
            int i, j, p;
            // Buf1 holds a 12-byte header followed by up to 256 data bytes starting at offset 12;
            // Buf2 receives the status bytes.
            byte[] Buf1 = new byte[512];
            byte[] Buf2 = new byte[12];
            int k;
            int u;
            string Msg_Data = "";
            FileStream fs = new FileStream(SPIPath_TextBox.Text, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            BinaryReader br = new BinaryReader(fs);
            FileInfo fi = new FileInfo(SPIPath_TextBox.Text);
            byte[] Flash_Data = new byte[1245184];

            br.Read(Flash_Data, 0, unchecked((int)fi.Length));
            FileSize = unchecked((int)fi.Length);
            fs.Close();
            br.Close();

            // Page split: a 1000-byte file gives i = 3 full pages at 0x000, 0x100 and 0x200, then
            // j = 232 bytes at 0x300.
            i = FileSize / 256;
            j = FileSize % 256;

            if (page == 1)
            {
                if (SYS_SPI.Checked) SPI_Flag = 0;
                else SPI_Flag = 128;
            }
            else
            {
                if (Select_SPI) SPI_Flag = 0;
                else SPI_Flag = 128;
            }
            if (SPI_Flag == 0) Msg_Data = "SYS FPGA SPI ";
            else Msg_Data = "FX3 SPI ";

            if (page == 0) ShowMsg(DevNum, Msg_Data + "PGM Address : 0x" + Offset.ToString("X6"), false);
            else Msg.Text = Msg_Data + "PGM Address : 0x" + Offset.ToString("X6");

            if (i != 0)
            {
                for (k = 0; k < i; k++)
                {
                    if (page == 0) ShowMsg(DevNum, Msg_Data + "PGM Address : 0x" + Offset.ToString("X6"), true);
                    else Msg.Text = Msg_Data + "PGM Address : 0x" + Offset.ToString("X6");

                    // Write Enable is sent before every Page Program; it carries no address and no
                    // data, so all the length slots are zero.
                    Buf1[0] = 0x06; //Write Enable
                    Buf1[1] = 0;
                    Buf1[2] = 0;
                    Buf1[3] = 0;
                    Buf1[4] = (byte)(0x01 | SPI_Flag);
                    Buf1[5] = 0;
                    Buf1[6] = 0xda;
                    Buf1[7] = 0;
                    Buf1[8] = 0;
                    Buf1[9] = 0;
                    Buf1[L3] = 0;
                    Buf1[L4] = 0;

                    // Length 0: this request sends and expects no data bytes.
                    p = USB_Transfer(DevNum, Buf1, ref Buf2, 0);

                    if (p != Pass)
                    {
                        if (page == 0) ShowMsg(DevNum, "FX3 CMD Fail - SPI CMD WREN", false);
                        else Msg.Text = "FX3 CMD Fail - SPI CMD WREN";
                        return;
                    }

                    // Length 256 is encoded as byte 8 = 0x00 and byte 9 = 0x01 (0x0100); the page
                    // data is copied in right after the 12-byte header.
                    Buf1[0] = 0x02; //Page Program
                    Buf1[1] = (byte)(Offset >> 16);
                    Buf1[2] = (byte)(Offset >> 8);
                    Buf1[3] = (byte)(Offset);
                    Buf1[4] = (byte)(0x04 | SPI_Flag);
                    Buf1[5] = 0;
                    Buf1[6] = 0xda;
                    Buf1[7] = 0;
                    Buf1[8] = 0;
                    Buf1[9] = 1;
                    Buf1[L3] = 0;
                    Buf1[L4] = 0;
                    Array.Copy(Flash_Data, Offset, Buf1, 12, 256);

                    p = USB_Transfer(DevNum, Buf1, ref Buf2, 256);

                    if (p != Pass)
                    {
                        if (page == 0) ShowMsg(DevNum, "FX3 CMD Fail - SPI CMD Page Program", false);
                        else Msg.Text = "FX3 CMD Fail - SPI CMD Page Program";
                        return;
                    }


                    // Polls the status register up to five times, 1 ms apart, and leaves as soon
                    // as bit 0 reads 0. If all five reads show bit 0 set, u ends at 5 and the run
                    // stops with 'PGM Fail'.
                    for (u = 0; u < 5; u++)
                    {
                        Thread.Sleep(0x01);

                        Buf1[0] = 0x05; //Read Status Register
                        Buf1[1] = 0;
                        Buf1[2] = 0;
                        Buf1[3] = 0;
                        Buf1[4] = (byte)(0x01 | SPI_Flag);
                        Buf1[5] = 0;
                        Buf1[6] = 0xd9;
                        Buf1[7] = 0;
                        // Two status bytes are requested, but only Buf2[0] is tested.
                        Buf1[8] = 0x02;
                        Buf1[9] = 0;
                        Buf1[L3] = 0;
                        Buf1[L4] = 0;

                        p = USB_Transfer(DevNum, Buf1, ref Buf2, 2);

                        if (p != Pass)
                        {
                            if (page == 0) ShowMsg(DevNum, "FX3 CMD Fail - SPI CMD RDSR", false);
                            else Msg.Text = "FX3 CMD Fail - SPI CMD RDSR";
                            return;
                        }

                        if ((Buf2[0] & 0x01) == 0)
                        {
                            break;
                        }

                    }

                    if (u == 5)
                    {
                        if (page == 0) ShowMsg(DevNum, Msg_Data + "PGM Fail", true);
                        else Msg.Text = Msg_Data + "PGM Fail";
                        return;
                    }

                    // The address advances only after the page reports bit 0 clear.
                    Offset += 256;
                }
            }
            // Tail page for the last j bytes (1 to 255). Because j is below 256 its length fits in
            // byte 8 alone, so byte 9 and the higher slots stay 0.
            if (j != 0)
            {
                if (page == 0) ShowMsg(DevNum, Msg_Data + "PGM Address : 0x" + Offset.ToString("X6"), true);
                else Msg.Text = Msg_Data + "PGM Address : 0x" + Offset.ToString("X6");

                Buf1[0] = 0x06; //Write Enable
                Buf1[1] = 0;
                Buf1[2] = 0;
                Buf1[3] = 0;
                Buf1[4] = (byte)(0x01 | SPI_Flag);
                Buf1[5] = 0;
                Buf1[6] = 0xda;
                Buf1[7] = 0;
                Buf1[8] = 0;
                Buf1[9] = 0;
                Buf1[L3] = 0;
                Buf1[L4] = 0;

                p = USB_Transfer(DevNum, Buf1, ref Buf2, 0);

                if (p != Pass)
                {
                    if (page == 0) ShowMsg(DevNum, "FX3 CMD Fail - SPI CMD WREN", false);
                    else Msg.Text = "FX3 CMD Fail - SPI CMD WREN";
                    return;
                }

                // Copying the data before filling the header is harmless, since the header uses
                // bytes 0 to 11 and the data starts at 12.
                Array.Copy(Flash_Data, Offset, Buf1, 12, j);
                Buf1[0] = 0x02; //Page Program
                Buf1[1] = (byte)(Offset >> 16);
                Buf1[2] = (byte)(Offset >> 8);
                Buf1[3] = (byte)(Offset);
                Buf1[4] = (byte)(0x04 | SPI_Flag);
                Buf1[5] = 0;
                Buf1[6] = 0xda;
                Buf1[7] = 0;
                Buf1[8] = (byte)(j);
                Buf1[9] = 0;
                Buf1[L3] = 0;
                Buf1[L4] = 0;

                p = USB_Transfer(DevNum, Buf1, ref Buf2, j);

                if (p != Pass)
                {
                    if (page == 0) ShowMsg(DevNum, "FX3 CMD Fail - SPI CMD Page Program", false);
                    else Msg.Text = "FX3 CMD Fail - SPI CMD Page Program";
                    return;
                }

                // The tail gets a single 10 ms wait and one status read instead of the five-try
                // poll; bit 0 still set counts as 'PGM Fail'.
                Thread.Sleep(0x0A);

                Buf1[0] = 0x05; //Read Status Register
                Buf1[1] = 0;
                Buf1[2] = 0;
                Buf1[3] = 0;
                Buf1[4] = (byte)(0x01 | SPI_Flag);
                Buf1[5] = 0;
                Buf1[6] = 0xd9;
                Buf1[7] = 0;
                Buf1[8] = 0x02;
                Buf1[9] = 0;
                Buf1[L3] = 0;
                Buf1[L4] = 0;

                p = USB_Transfer(DevNum, Buf1, ref Buf2, 2);

                if (p != Pass)
                {
                    if (page == 0) ShowMsg(DevNum, "FX3 CMD Fail - SPI CMD RDSR", false);
                    else Msg.Text = "FX3 CMD Fail - SPI CMD RDSR";
                    return;
                }

                if ((Buf2[0] & 0x01) == 1)
                {
                    if (page == 0) ShowMsg(DevNum, Msg_Data + "PGM Fail", true);
                    else Msg.Text = Msg_Data + "PGM Fail";
                    return;
                }
            }

            // Pass is judged from the last status byte read. The else pairs with the inner page
            // test, so the message goes to ShowMsg on page 0 and to Msg otherwise. With an empty
            // file no status is read, Buf2 stays all zero and 'PGM Pass' is shown.
            if ((Buf2[0] & 0x01) == 0)
                if (page == 0) ShowMsg(DevNum, Msg_Data + "PGM Pass", true);
                else Msg.Text = Msg_Data + "PGM Pass";
        }

        /// <summary>
        /// When EN_conv is set, reverses the bit order of every byte of the SPI file (bit 0 swaps
        /// with bit 7, bit 1 with bit 6, and so on) and offers to save the result; otherwise it
        /// only posts 'No file !!'.
        /// </summary>
        private void convert_btn_Click(object sender, EventArgs e)
        {
            if (EN_conv)
            {
                FileStream fs = new FileStream(SPIPath_TextBox.Text, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                BinaryReader br = new BinaryReader(fs);
                FileInfo fi = new FileInfo(SPIPath_TextBox.Text);
                byte[] Flash_Data = new byte[1191788];

                br.Read(Flash_Data, 0, unchecked((int)fi.Length));
                fs.Close();
                br.Close();




                // Each bit is masked in place, then shifted by the distance to its mirror
                // position: bit 0 moves 7 left, bit 7 moves 7 right. For 0x2C (bits 2, 3 and 5)
                // the result has bits 5, 4 and 2, giving 0x34; 0x01 becomes 0x80.
                for (int i = 0; i < fi.Length; i++)
                {
                    byte bit0 = unchecked((byte)(Flash_Data[i] & 0x01));
                    byte bit1 = unchecked((byte)(Flash_Data[i] & 0x02));
                    byte bit2 = unchecked((byte)(Flash_Data[i] & 0x04));
                    byte bit3 = unchecked((byte)(Flash_Data[i] & 0x08));
                    byte bit4 = unchecked((byte)(Flash_Data[i] & 0x10));
                    byte bit5 = unchecked((byte)(Flash_Data[i] & 0x20));
                    byte bit6 = unchecked((byte)(Flash_Data[i] & 0x40));
                    byte bit7 = unchecked((byte)(Flash_Data[i] & 0x80));

                    bit0 <<= 7;
                    bit1 <<= 5;
                    bit2 <<= 3;
                    bit3 <<= 1;
                    bit4 >>= 1;
                    bit5 >>= 3;
                    bit6 >>= 5;
                    bit7 >>= 7;
                    Flash_Data[i] = unchecked((byte)(bit0 | bit1 | bit2 | bit3 | bit4 | bit5 | bit6 | bit7));
                }

                // The dialog starts two folders above the executable's folder and lists .rbf
                // files. The whole 1,191,788-byte buffer is written, so bytes past the file's
                // length are saved as zeros; Cancel writes nothing.
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.InitialDirectory = Application.StartupPath + @"\..\..\";
                dlg.Filter = "files (*.rbf)|*.rbf";
                DialogResult result = dlg.ShowDialog();
                if (result == DialogResult.OK)
                {
                    File.WriteAllBytes(dlg.FileName, Flash_Data);
                }

            }

            else Msg.Text = "No file !!";

        }

        /// <summary>
        /// Maps the first group's site buttons to 0 to 3, or 4 when none is checked, and checks the
        /// same index in the Site_SYS_rbtn and Site_Test_rbtn groups. It then reads the FX3
        /// firmware version for that site into FX3Version_label. Sites_rbtn_Click and
        /// Sitet_rbtn_Click keep the three groups in step the same way from the other two sides.
        /// </summary>
        private void Site_rbtn_Click(object sender, EventArgs e)
        {
            byte[] Buf = new byte[12];
            byte[] R_Buf10 = new byte[12];
            int DevNum = 0;

            if (Site1_rbtn.Checked) DevNum = 0;
            else if (Site2_rbtn.Checked) DevNum = 1;
            else if (Site3_rbtn.Checked) DevNum = 2;
            else if (Site4_rbtn.Checked) DevNum = 3;
            else DevNum = 4;

            if (DevNum == 4) return;

            Site_SYS_rbtn[DevNum].Checked = true;
            Site_Test_rbtn[DevNum].Checked = true;

            Buf[0] = 0xfe; //Read FX3 FW Version
            Buf[1] = 0;
            Buf[2] = 0;
            Buf[3] = 0;
            Buf[4] = 0;
            Buf[5] = 0;
            Buf[6] = 0xfb;
            Buf[7] = 0;
            Buf[8] = 0;
            Buf[9] = 0;
            Buf[L3] = 0;
            Buf[L4] = 0;

            int ret;
            // This overload of USB_Transfer is called without a length, unlike the flash reads.
            ret = USB_Transfer(DevNum, Buf, ref R_Buf10);

            if (ret != Pass)
            {
                Msg.Text = "FX3 CMD Fail - Get FX3 Version";
            }
            FX3Version_label.Text = "Version : " + R_Buf10[4].ToString("D") + "." + R_Buf10[3].ToString("D") + "." + R_Buf10[2].ToString("D") + "." + R_Buf10[1].ToString("D");
        }

        /// <summary>
        /// Syncs Site_FX3_rbtn and Site_Test_rbtn to the chosen site, then sends three commands in
        /// order: the reboot, the ID read and the version read. A failed step posts a message, but
        /// the next step still runs.
        /// </summary>
        private void Sites_rbtn_Click(object sender, EventArgs e)
        {
            byte[] Buf = new byte[12];
            byte[] R_Buf10 = new byte[12];
            int DevNum = 0;

            if (Site1s_rbtn.Checked) DevNum = 0;
            else if (Site2s_rbtn.Checked) DevNum = 1;
            else if (Site3s_rbtn.Checked) DevNum = 2;
            else if (Site4s_rbtn.Checked) DevNum = 3;
            else DevNum = 4;

            if (DevNum == 4) return;

            Site_FX3_rbtn[DevNum].Checked = true;
            Site_Test_rbtn[DevNum].Checked = true;

            Buf[0] = 0x01;  //FX3 Fw Reboot
            Buf[1] = 0;
            Buf[2] = 0;
            Buf[3] = 0;
            Buf[4] = 0;
            Buf[5] = 0;
            Buf[6] = 0xfb;
            Buf[7] = 0;
            Buf[8] = 0;
            Buf[9] = 0;
            Buf[L3] = 0;
            Buf[L4] = 0;

            int ret;
            ret = USB_Transfer(DevNum, Buf, ref R_Buf10);

            if (ret != Pass)
            {
                if (page == 0) ShowMsg(DevNum, "FX3 CMD Fail - RST SYS FPGA", false);
                else Msg.Text = "FX3 CMD Fail - RST SYS FPGA";
            }

            Buf[0] = 0xff; //Read SYS FPGA Fw ID
            Buf[1] = 0;
            Buf[2] = 0;
            Buf[3] = 0;
            Buf[4] = 0;
            Buf[5] = 0;
            Buf[6] = 0xff;
            Buf[7] = 0;
            Buf[8] = 0;
            Buf[9] = 0;
            Buf[L3] = 0;
            Buf[L4] = 0;

            ret = USB_Transfer(DevNum, Buf, ref R_Buf10);

            if (ret != Pass)
            {
                Msg.Text = "SYS CMD Fail - Get SYS ID";
            }
            // ID and version print as eight hex digits, byte 4 first: bytes 4 to 1 holding 0x12,
            // 0x34, 0x56 and 0x78 give 'ID : 0x12345678'.
            SysID_Label.Text = "ID : 0x" + R_Buf10[4].ToString("X2") + R_Buf10[3].ToString("X2") + R_Buf10[2].ToString("X2") + R_Buf10[1].ToString("X2");

            Buf[0] = 0xfe; //Read FPGA Fw Version
            Buf[1] = 0;
            Buf[2] = 0;
            Buf[3] = 0;
            Buf[4] = 0;
            Buf[5] = 0;
            Buf[6] = 0xff;
            Buf[7] = 0;
            Buf[8] = 0;
            Buf[9] = 0;
            Buf[L3] = 0;
            Buf[L4] = 0;

            ret = USB_Transfer(DevNum, Buf, ref R_Buf10);

            if (ret != Pass)
            {
                Msg.Text = "SYS CMD Fail - Get SYS Version";
            }
            SysVersion_Label.Text = "Version : 0x" + R_Buf10[4].ToString("X2") + R_Buf10[3].ToString("X2") + R_Buf10[2].ToString("X2") + R_Buf10[1].ToString("X2");
        }

        /// <summary>
        /// Only syncs the FX3 and SYS groups to the chosen test site; no USB command is sent.
        /// </summary>
        private void Sitet_rbtn_Click(object sender, EventArgs e)
        {
            int DevNum = 0;

            if (Site1t_rbtn.Checked) DevNum = 0;
            else if (Site2t_rbtn.Checked) DevNum = 1;
            else if (Site3t_rbtn.Checked) DevNum = 2;
            else if (Site4t_rbtn.Checked) DevNum = 3;
            else DevNum = 4;

            if (DevNum == 4) return;

            Site_FX3_rbtn[DevNum].Checked = true;
            Site_SYS_rbtn[DevNum].Checked = true;
        }

        /// <summary>
        /// Unlike the other hardware buttons, this one calls its worker directly on the UI thread
        /// and ignores the bool result.
        /// </summary>
        private void DAC_REF_On_Button_Click(object sender, EventArgs e)
        {
            int DevNum = 0;

            DevNum = Check_Bank_Select();

            if (DevNum == 4) return;

            DAC_REF_On_SR(DevNum);
        }
        private bool DAC_REF_On_SR(int device)
        {
            return true;
        }

        /// <summary>
        /// Converts a voltage to a 14-bit DAC code by truncating and adding one count. With
        /// DAC_Type true the scale is 16384 counts per 5 V: 1.5 V gives 4915.2, truncated to 4915,
        /// plus 1 = 4916. With it false the factor equals 16384 / 13.1, so 10 V gives 12506 + 1 =
        /// 12507. Zero maps to 0, and voltages at or above 5 V or 13.1 V map to full scale 0x3fff.
        /// </summary>
        private ushort Calculate_DAC_Value(bool DAC_Type, float Voltage)
        {
            ushort DAC_Value;

            if (Voltage == 0)
                DAC_Value = 0;
            else if (DAC_Type) //+10V
            {
                if (Voltage >= 5)
                {
                    DAC_Value = 0x3fff;
                }
                else
                {
                    DAC_Value = (ushort)((Voltage * 16384.0) / 5);
                    DAC_Value += 1;
                }
            }
            else //-20V
            {
                if (Voltage >= 13.1)
                {
                    DAC_Value = 0x3fff;
                }
                else
                {
                    DAC_Value = (ushort)(Voltage * 1250.6870229007633588);
                    DAC_Value += 1;
                }
            }

            return DAC_Value;
        }

        /// <summary>
        /// Same conversion on a 6.1 V full scale: 3.0 V gives 3 × 16384 / 6.1 = 8057.7, truncated
        /// to 8057, plus 1 = 8058; 6.1 V and above give 0x3fff, and 0 gives 0.
        /// </summary>
        private ushort Calculate_DAC_Value(float Voltage)
        {
            ushort DAC_Value;

            if (Voltage == 0)
                DAC_Value = 0;
            else
            {
                if (Voltage >= 6.1f)
                {
                    DAC_Value = 0x3fff;
                }
                else
                {
                    DAC_Value = (ushort)((Voltage * 16384.0) / 6.1);
                    DAC_Value += 1;
                }
            }

            return DAC_Value;
        }

        /// <summary>
        /// Keystroke filter: a character found in Float_Allowed, or backspace (code 8), passes
        /// through, and any other is swallowed by setting Handled. Hex_KeyPress and
        /// Decimal_KeyPress apply the same rule with their own allowed lists.
        /// </summary>
        private void Float_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (Float_Allowed.IndexOf(e.KeyChar) != -1 || e.KeyChar == 8)
                e.Handled = false;
            else
                e.Handled = true;
        }

        private void Hex_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (Hex_Allowed.IndexOf(e.KeyChar) != -1 || e.KeyChar == 8)
                e.Handled = false;
            else
                e.Handled = true;
        }

        private void Decimal_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (Decimal_Allowed.IndexOf(e.KeyChar) != -1 || e.KeyChar == 8)
                e.Handled = false;
            else
                e.Handled = true;
        }

        /// <summary>
        /// An empty box is set to '0' first so that the worker's float.Parse has a number to read.
        /// </summary>
        private void VOPSet_Button_Click(object sender, EventArgs e)
        {
            int DevNum = 0;

            DevNum = Check_Bank_Select();

            if (DevNum == 4) return;

            if (VOPVoltage_TextBox.Text == "") VOPVoltage_TextBox.Text = "0";

            Thread Bar_Thread = new Thread(new ParameterizedThreadStart(VOPSet_SR));
            Bar_Thread.IsBackground = true;
            Bar_Thread.Start(DevNum);

        }

        /// <summary>
        /// Sets the VOP DAC on the chosen site. Page 0 always sends the fixed code 102, while other
        /// pages convert the text box through Calculate_DAC_Value on the 5 V scale. Only on page 2
        /// is the value read back and shown.
        /// </summary>
        private void VOPSet_SR(object device)
        {
            int DevNum = (int)device;
            int ret;
            byte[] R_Buf10 = new byte[12];
            byte[] Buf = new byte[12];
            float Vop;
            ushort DAC_Value = 0;

            if (page == 0)
            {
                DAC_Value = 102; //Auto test 1.5V
            }
            else
            {
                // NumberStyles.Float accepts surrounding white space, a leading sign, a decimal
                // point and an exponent; text it cannot parse throws a FormatException.
                Vop = float.Parse(VOPVoltage_TextBox.Text, System.Globalization.NumberStyles.Float);
                DAC_Value = Calculate_DAC_Value(true, Vop);
            }

            Buf[0] = 0x11; //Set VOP Voltage
            // The 16-bit code goes out low byte first in bytes 1 and 2: 4916 (0x1334) is sent as
            // 0x34, then 0x13.
            Buf[1] = unchecked((byte)DAC_Value);
            Buf[2] = unchecked((byte)(DAC_Value >> 8));
            Buf[3] = 0x03;
            Buf[4] = 0x0;
            Buf[5] = 0;
            Buf[6] = 0xfe;
            Buf[7] = 0;
            Buf[8] = 0;
            Buf[9] = 0;
            Buf[L3] = 0;
            Buf[L4] = 0;

            ret = USB_Transfer(DevNum, Buf, ref R_Buf10);

            if (ret != Pass)
            {
                if (page == 0) ShowMsg(DevNum, "SYS CMD Fail - DAC Set Voltage", false);
                else Msg.Text = "SYS CMD Fail - DAC Set Voltage";
            }
            else if (page == 2)
            {
                // The read-back prints the two returned bytes as hex, byte 2 first, so 0x34 in
                // byte 1 and 0x13 in byte 2 display as 'Vop 0x1334'.
                Buf[0] = 0xfc; //Get VOP Voltage
                Buf[1] = 0;
                Buf[2] = 0;
                Buf[3] = 0;
                Buf[4] = 0;
                Buf[5] = 0;
                Buf[6] = 0xfe;
                Buf[7] = 0;
                Buf[8] = 0;
                Buf[9] = 0;
                Buf[L3] = 0;
                Buf[L4] = 0;

                ret = USB_Transfer(DevNum, Buf, ref R_Buf10);

                if (ret != Pass)
                {
                    if (page == 0) ShowMsg(DevNum, "SYS CMD Fail - DAC Set Voltage", false);
                    else Msg.Text = "SYS CMD Fail - DAC Set Voltage";
                }
                else Msg.Text = "Vop 0x" + R_Buf10[2].ToString("X2") + R_Buf10[1].ToString("X2");
            }

        }

        /// <summary>
        /// Adds a range-dependent offset to the requested voltage, converts it at 25/256 V per
        /// count, caps the code at Fail and sends only its low byte. Before the DAC write it sets
        /// VPP_se to Pass when the adjusted voltage is 18 or more, otherwise to 1, and passes that
        /// to VPP_set.
        /// </summary>
        private void VPPSet_SR(int device, float Value)
        {
            int DevNum = device;
            int ret;
            byte[] R_Buf10 = new byte[12];
            byte[] Buf = new byte[12];
            float Vpp;
            float Resolution;
            ushort DAC_Value = 0;

            Vpp = Value;

            // Offsets: +0.70 below 13 V, +0.74 from 13 to under 18, +0.76 from 18 to under 21, and
            // +0.77 above. These ranges test the requested value, while the 18 V test for VPP_se
            // uses the adjusted one.
            if (Vpp < 13) Vpp = Vpp + 0.70f;
            else if (Vpp >= 13 && Vpp < 18) Vpp = Vpp + 0.74f;
            else if (Vpp >= 18 && Vpp < 21) Vpp = Vpp + 0.76f;
            else Vpp = Vpp + 0.77f;

            Resolution = 25.0f / 256.0f;
            // Each count is 0.09765625 V: 12 V becomes 12.70 / 0.09765625 = 130.05, truncated to
            // 130, and 20 V becomes 20.76 / 0.09765625 = 212.58, truncated to 212.
            DAC_Value = unchecked((ushort)(Vpp / Resolution));

            if (DAC_Value > Fail) DAC_Value = Fail;

            // A request of 17.3 V becomes 18.04 after its offset, so it already selects Pass here.
            if (Vpp >= 18) VPP_se = Pass;
            else VPP_se = 1;

            VPP_set(DevNum, VPP_se);

            if (Vpp == 0)
                DAC_Value = 0;


            Buf[0] = 0x0B; //Set VPP Voltage
            Buf[1] = unchecked((byte)DAC_Value);
            Buf[2] = 0;
            Buf[3] = 0;
            Buf[4] = 0;
            Buf[5] = 0;
            Buf[6] = 0xfe;
            Buf[7] = 0;
            Buf[8] = 0;
            Buf[9] = 0;
            Buf[L3] = 0;
            Buf[L4] = 0;

            ret = USB_Transfer(DevNum, Buf, ref R_Buf10);

            if (ret != Pass)
            {
                if (page == 0) ShowMsg(DevNum, "SYS CMD Fail - DAC Set Voltage", false);
                else Msg.Text = "SYS CMD Fail - DAC Set Voltage";
            }
        }

        /// <summary>
        /// Same site check and background start as the other buttons, running ADC_Get_SR.
        /// </summary>
        private void ADC_Get_Button_Click(object sender, EventArgs e)
        {
            int DevNum = 0;

            DevNum = Check_Bank_Select();

            if (DevNum == 4) return;

            Thread Bar_Thread = new Thread(new ParameterizedThreadStart(ADC_Get_SR));
            Bar_Thread.IsBackground = true;
            Bar_Thread.Start(DevNum);
        }

        /// <summary>
        /// Reads four ADC chips of eight channels each, 32 readings in all, into the ADC_Voltage
        /// labels at index chip × 8 + channel. For each chip it sends the chip's select command,
        /// waits 5 ms, starts a conversion, and reads a compare byte that colours that chip's eight
        /// labels. It then reads the values two channels per request. Any failed USB call ends the
        /// whole scan and leaves later labels unchanged.
        /// </summary>
        private void ADC_Get_SR(object device)

        {
            int DevNum = (int)device;
            ushort tmp;
            float tmp1;
            byte ch = 0x14;
            int ret;
            byte[] R_Buf10 = new byte[12];
            byte[] Buf = new byte[12];


            for (int chip = 0; chip < 4; chip++)
            {
                // Chips 0 to 3 use select commands 0x14 to 0x17 in turn.
                if (chip == 0) ch = 0x14;
                else if (chip == 1) ch = 0x15;
                else if (chip == 2) ch = 0x16;
                else if (chip == 3) ch = 0x17;

                Buf[0] = ch;      // Set ADC CH
                Buf[1] = 0;
                Buf[2] = 0;
                Buf[3] = 0;
                Buf[4] = 0;
                Buf[5] = 0;
                Buf[6] = 0xfe;
                Buf[7] = 0;
                Buf[8] = 0;
                Buf[9] = 0;
                Buf[L3] = 0;
                Buf[L4] = 0;

                ret = USB_Transfer(DevNum, Buf, ref R_Buf10);

                if (ret != Pass)
                {
                    if (page == 0) ShowMsg(DevNum, "SYS CMD Fail - Set ADC Channel", false);
                    else Msg.Text = "SYS CMD Fail - Set ADC Channel";
                    return;
                }

                Thread.Sleep(5);

                Buf[0] = 0x10;    //Go ADC
                Buf[1] = 0;
                Buf[2] = 0;
                Buf[3] = 0;
                Buf[4] = 0;
                Buf[5] = 0;
                Buf[6] = 0xfe;
                Buf[7] = 0;
                Buf[8] = 0;
                Buf[9] = 0;
                Buf[L3] = 0;
                Buf[L4] = 0;

                ret = USB_Transfer(DevNum, Buf, ref R_Buf10);

                if (ret != Pass)
                {
                    if (page == 0) ShowMsg(DevNum, "SYS CMD Fail - Compare ADC", false);
                    else Msg.Text = "SYS CMD Fail - Compare ADC";
                    return;
                }

                Buf[0] = 0x83;    // ADC Compare
                Buf[1] = 0;
                Buf[2] = 0;
                Buf[3] = 0;
                Buf[4] = 0;
                Buf[5] = 0;
                Buf[6] = 0xfe;
                Buf[7] = 0;
                Buf[8] = 0;
                Buf[9] = 0;
                Buf[L3] = 0;
                Buf[L4] = 0;

                ret = USB_Transfer(DevNum, Buf, ref R_Buf10);

                if (ret != Pass)
                {
                    if (page == 0) ShowMsg(DevNum, "SYS CMD Fail - Get ADC Result", false);
                    else Msg.Text = "SYS CMD Fail - Get ADC Result";
                    return;
                }

                // Bit j of the compare byte turns channel j's label blue when set and red when
                // clear; for 0x05, channels 0 and 2 are blue and the other six red.
                for (int j = 0; j < 8; j++)
                {
                    if ((R_Buf10[1] & (byte)(0x01 << j)) != 0)
                    {
                        ADC_Voltage[j + chip * 8].ForeColor = Color.Blue;
                    }
                    else
                    {
                        ADC_Voltage[j + chip * 8].ForeColor = Color.Red;
                    }
                }
                Buf[0] = 0x84;    //ADC CH01
                Buf[1] = 0;
                Buf[2] = 0;
                Buf[3] = 0;
                Buf[4] = 0;
                Buf[5] = 0;
                Buf[6] = 0xfe;
                Buf[7] = 0;
                Buf[8] = 0;
                Buf[9] = 0;
                Buf[L3] = 0;
                Buf[L4] = 0;

                ret = USB_Transfer(DevNum, Buf, ref R_Buf10);

                if (ret != Pass)
                {
                    if (page == 0) ShowMsg(DevNum, "SYS CMD Fail - Get ADC CH01 Value", false);
                    else Msg.Text = "SYS CMD Fail - Get ADC CH01 Value";
                    return;
                }

                // Each reply packs two 12-bit readings: the low 8 bits sit in bytes 1 and 3, the
                // top 4 bits in the low nibble of bytes 2 and 4. Counts scale at 5 V per 4096, so
                // 0x800 (2048) reads 2.500. Channels 0, 1, 4 and 5 are further multiplied by 1.22
                // on chip 1 and by 2.62 (5.24 / 2) on chip 3, so chip 3 at 2048 counts shows
                // 6.550.
                tmp = (ushort)(((R_Buf10[2] & 0x0f) << 8) | (R_Buf10[1]));
                tmp1 = (float)(tmp * 5.0f) / 4096.0f;
                if (chip == 1) tmp1 = (float)(tmp1 * 1.22);
                else if (chip == 3) tmp1 = tmp1 * 5.24f / 2.0f;

                ShowADCValue(tmp1.ToString("0.000"), chip * 8);
                tmp = (ushort)(((R_Buf10[4] & 0x0f) << 8) | (R_Buf10[3]));
                tmp1 = (float)(tmp * 5.0f) / 4096.0f;
                if (chip == 1) tmp1 = (float)(tmp1 * 1.22);
                else if (chip == 3) tmp1 = tmp1 * 5.24f / 2.0f;

                ShowADCValue(tmp1.ToString("0.000"), chip * 8 + 1);

                Buf[0] = 0x85;    //ADC CH23
                Buf[1] = 0;
                Buf[2] = 0;
                Buf[3] = 0;
                Buf[4] = 0;
                Buf[5] = 0;
                Buf[6] = 0xfe;
                Buf[7] = 0;
                Buf[8] = 0;
                Buf[9] = 0;
                Buf[L3] = 0;
                Buf[L4] = 0;

                ret = USB_Transfer(DevNum, Buf, ref R_Buf10);

                if (ret != Pass)
                {
                    if (page == 0) ShowMsg(DevNum, "SYS CMD Fail - Get ADC CH23 Value", false);
                    else Msg.Text = "SYS CMD Fail - Get ADC CH23 Value";
                    return;
                }

                // Channels 2 and 6 are never rescaled; channels 3 and 7 are multiplied by 1.22
                // only on chip 3.
                tmp = (ushort)(((R_Buf10[2] & 0x0f) << 8) | (R_Buf10[1]));
                tmp1 = (float)(tmp * 5.0f) / 4096.0f;
                ShowADCValue(tmp1.ToString("0.000"), chip * 8 + 2);
                tmp = (ushort)(((R_Buf10[4] & 0x0f) << 8) | (R_Buf10[3]));
                tmp1 = (float)(tmp * 5.0f) / 4096.0f;
                if (chip == 3) tmp1 = (float)(tmp1 * 1.22);
                ShowADCValue(tmp1.ToString("0.000"), chip * 8 + 3);

                Buf[0] = 0x86;    //ADC CH45
                Buf[1] = 0;
                Buf[2] = 0;
                Buf[3] = 0;
                Buf[4] = 0;
                Buf[5] = 0;
                Buf[6] = 0xfe;
                Buf[7] = 0;
                Buf[8] = 0;
                Buf[9] = 0;
                Buf[L3] = 0;
                Buf[L4] = 0;

                ret = USB_Transfer(DevNum, Buf, ref R_Buf10);

                if (ret != Pass)
                {
                    if (page == 0) ShowMsg(DevNum, "SYS CMD Fail - Get ADC CH45 Value", false);
                    else Msg.Text = "SYS CMD Fail - Get ADC CH45 Value";
                    return;
                }

                tmp = (ushort)(((R_Buf10[2] & 0x0f) << 8) | (R_Buf10[1]));
                tmp1 = (float)(tmp * 5.0f) / 4096.0f;
                if (chip == 1) tmp1 = (float)(tmp1 * 1.22);
                else if (chip == 3) tmp1 = tmp1 * 5.24f / 2.0f;
                ShowADCValue(tmp1.ToString("0.000"), chip * 8 + 4);
                tmp = (ushort)(((R_Buf10[4] & 0x0f) << 8) | (R_Buf10[3]));
                tmp1 = (float)(tmp * 5.0f) / 4096.0f;
                if (chip == 1) tmp1 = (float)(tmp1 * 1.22);
                else if (chip == 3) tmp1 = tmp1 * 5.24f / 2.0f;
                ShowADCValue(tmp1.ToString("0.000"), chip * 8 + 5);

                Buf[0] = 0x87;    //ADC CH67
                Buf[1] = 0;
                Buf[2] = 0;
                Buf[3] = 0;
                Buf[4] = 0;
                Buf[5] = 0;
                Buf[6] = 0xfe;
                Buf[7] = 0;
                Buf[8] = 0;
                Buf[9] = 0;
                Buf[L3] = 0;
                Buf[L4] = 0;

                ret = USB_Transfer(DevNum, Buf, ref R_Buf10);

                if (ret != Pass)
                {
                    if (page == 0) ShowMsg(DevNum, "SYS CMD Fail - Get ADC CH67 Value", false);
                    else Msg.Text = "SYS CMD Fail - Get ADC CH67 Value";
                    return;
                }

                tmp = (ushort)(((R_Buf10[2] & 0x0f) << 8) | (R_Buf10[1]));
                tmp1 = (float)(tmp * 5.0f) / 4096.0f;
                ShowADCValue(tmp1.ToString("0.000"), chip * 8 + 6);
                tmp = (ushort)(((R_Buf10[4] & 0x0f) << 8) | (R_Buf10[3]));
                tmp1 = (float)(tmp * 5.0f) / 4096.0f;
                if (chip == 3) tmp1 = (float)(tmp1 * 1.22);
                ShowADCValue(tmp1.ToString("0.000"), chip * 8 + 7);
            }
        }

        /// <summary>
        /// Same pattern as the VOP button: blank input becomes '0', then VIOSet_SR runs on a
        /// background thread with the site number.
        /// </summary>
        private void VIOSet_Button_Click(object sender, EventArgs e)
        {
            int DevNum = 0;

            DevNum = Check_Bank_Select();

            if (DevNum == 4) return;

            if (VIOVoltage_TextBox.Text == "") VIOVoltage_TextBox.Text = "0";

            Thread Bar_Thread = new Thread(new ParameterizedThreadStart(VIOSet_SR));
            Bar_Thread.IsBackground = true;
            Bar_Thread.Start(DevNum);
        }
    }
}
