/*
 * Converts a text hex file (Intel HEX, Motorola S-record, Extended Tektronix or plain hex-digit
 * text) into a flat binary image from a small WinForms dialog. A run starts in btnStart_Click,
 * which first calls Hex_End to scan the input for the highest address used and, for every format
 * except plain text, to create the output file pre-filled with the chosen padding byte. The format
 * parser then reopens that file and seeks to each record's address to overwrite the data bytes.
 * The fields fileType, fillData, isFileOk and barMax carry state between these calls, and Htou
 * does all hex-digit parsing. All work runs on the UI thread, with Application.DoEvents keeping
 * the progress bar painted.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Text;
using System.IO;
using Ipe300Utility;
using Ipe300Common;
using Ipe300Common.Properties;

namespace Ipe300Utility
{
    public partial class HexToBinaryForm : Form
    {
        /// <summary>
        /// Index of the selected list entry, captured at the start of each run; Hex_End uses it to
        /// pick its scanning rules and Intel_Hex uses index 0 to apply the 1 MiB limit.
        /// </summary>
        private int fileType;
        /// <summary>
        /// Byte written to every output address that no record covers; set by the two radio buttons
        /// and read when Hex_End pre-fills the output.
        /// </summary>
        private byte fillData;
        /// <summary>
        /// Success flag handed between steps: Hex_End sets it once any line passes its format
        /// check, and each parser sets it only after its whole loop has finished.
        /// </summary>
        private bool isFileOk;
        private char[] linebuf = new char[1024];
        /// <summary>
        /// Output size in bytes as computed by Hex_End, used as the denominator of the progress
        /// percentage while records are written.
        /// </summary>
        private ulong barMax;
        /// <summary>
        /// Supplies the FileFormatGroup descriptions that fill the format list; their order fixes
        /// which fileType each entry means.
        /// </summary>
        private EnumConverterManager _enumConverterManager = new EnumConverterManager();

        /// <summary>
        /// Sets the default padding to 0x00 to match the checked radio button and shows the
        /// progress label at its starting value.
        /// </summary>
        public HexToBinaryForm()
        {
            InitializeComponent();
            fillData = 0x00;
            rbtn00.Checked = true;
            barMax = 0;
            stripStatuslabPercent.Text = stripProgressBar.Value.ToString() + "%";
        }

        /// <summary>
        /// Runs one conversion in two passes: Hex_End sizes and pre-fills the output, then the
        /// parser chosen by fileType writes records into it. The button is disabled first because
        /// the DoEvents calls in both passes let further clicks through. The Intel, Motorola and
        /// Tektronix parsers open the output with FileMode.Open, so they depend on Hex_End having
        /// created it.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            //顺序不能错
            btnStart.Enabled = false;
            // Both paths must be filled in; otherwise nothing runs and the button is just
            // re-enabled.
            if (this.txtOpenFilePath.Text != "" && this.txtSaveFile.Text != "")
            {
                isFileOk = false;
                // List position maps directly onto the case numbers below, so the list must keep
                // the FileFormatGroup order.
                fileType = lbxFormat.SelectedIndex;

                this.Hex_End(0x00000000, 0xFFFFFFFF);
                if (isFileOk == true)
                {
                    // Cleared again so the success message below reflects the parser's own result
                    // rather than the scan's.
                    isFileOk = false;
                    switch (fileType)
                    {
                        // Index 0 is Intel HEX limited to the first 1 MiB (end 0xFFFFF); index 1
                        // uses the same parser over the full 32-bit range.
                        case 0:
                            Intel_Hex(0x00000000, 0x000FFFFF);
                            break;
                        case 1:
                            Intel_Hex(0x00000000, 0xFFFFFFFF);
                            break;
                        case 2:
                            Motorola_Hex(0x00000000, 0xFFFFFFFF);
                            break;
                        case 3:
                            ExtTektronix_Hex(0x00000000, 0xFFFFFFFF);
                            break;
                        // Plain hex-digit text, written sequentially from offset 0.
                        case 4:
                            Straight_Hex(0x00000000, 0x000FFFFF);
                            break;
                        default:
                            Intel_Hex(0x00000000, 0xFFFFFFFF);
                            break;
                    }

                    if (isFileOk == true) MessageBox.Show(Ipe300Common.Properties.Resources.FileConvertedSuccessful);
                }
            }
            btnStart.Enabled = true;
        }

        private void HexToBinaryForm_Load(object sender, EventArgs e)
        {
            // Setting SelectedIndex to 0 raises lbxFormat_SelectedIndexChanged, so the address
            // boxes are filled on first show.
            lbxFormat.Items.AddRange(_enumConverterManager.getAllDescription<FileFormatGroup>());
            lbxFormat.SelectedIndex = 0;
        }

        private void btnOpenFilePath_Click(object sender, EventArgs e)
        {
            OpenFileDialog orFileDlg = new OpenFileDialog();
            if (orFileDlg.ShowDialog() == DialogResult.OK)
            {
                txtOpenFilePath.Text = orFileDlg.FileName;
                // Output path is the input path with its extension replaced by bin, e.g. app.hex
                // becomes app.bin; if the name has no '.', LastIndexOf gives -1 and the result is
                // just bin.
                txtSaveFile.Text = orFileDlg.FileName.Substring(0, orFileDlg.FileName.LastIndexOf(".") + 1) + "bin";
            }
        }


        /// <summary>
        /// Parses Intel HEX records and writes each data record's bytes at its absolute address in
        /// the file Hex_End created. Extended address records update addr_h or addr_l, which
        /// persist for all following lines; reading stops at the first line not starting with ':'
        /// or at the end-of-file record (type 01).
        /// </summary>
        public void Intel_Hex(ulong start_addr, ulong end_addr)      //英特尔标准Hex格式解析
        {
            byte hex_len;
            byte opt;
            string strtmp;
            uint hex_addr;
            uint addr_h = 0;
            uint addr_l = 0;
            uint start_ad;
            uint bin_addr;
            int ptsize;
            // FileMode.Open needs the file Hex_End just created and keeps its padding; data bytes
            // are overwritten in place.
            FileStream writefs = new FileStream(this.txtSaveFile.Text, FileMode.Open, FileAccess.Write);
            try
            {
                float curPercent;

                // The encoding only affects char and string writes; byte arrays are written
                // unchanged.
                BinaryWriter writer = new BinaryWriter(writefs, System.Text.Encoding.Unicode);

                IEnumerable<string> lines = File.ReadLines(this.txtOpenFilePath.Text);
                stripProgressBar.Value = 0;
                foreach (var line in lines)
                {
                    // A line without the ':' start code ends the loop quietly; format errors are
                    // reported by Hex_End, not here.
                    if (!(line[0] == ':'))
                    {
                        break;
                    }
                    // After ':' come two digits of byte count, four of address and two of record
                    // type, then the data, all read by character position.
                    hex_len = (byte)Htou(line, 1, 2);
                    hex_addr = (uint)Htou(line, 3, 4);
                    opt = (byte)Htou(line, 7, 2);
                    byte[] hexbyte = new byte[hex_len];
                    ptsize = 0;
                    // Only type 00 records carry data; for other types ptsize stays 0 and nothing
                    // is written.
                    if (opt == 0)
                    {
                        for (int i = 0; i < hex_len; i++)
                        {
                            hexbyte[i] = (byte)Htou(line, 9 + i * 2, 2);
                            ptsize++;
                        }
                    }
                    if (opt == 1) break;
                    if (opt == 2)
                    {
                        addr_h = (uint)Htou(line, 9, 4);	//计算出放大16倍的偏移地址OFFSET_ADDRESS
                    }
                    // Type 04 is the extended linear address, giving the upper 16 bits of every
                    // following address.
                    if (opt == 4)
                    {
                        addr_l = (uint)Htou(line, 9, 4);
                    }
                    // Example: after a 04 record of 0001 and no 02 record, a data record at
                    // address 2000 lands at 0x10000 + 0x2000 = 0x12000.
                    bin_addr = (addr_l << 16) + (addr_h * 16) + hex_addr;
                    // start_ad is the offset from start_addr, clamped to 0 below it; it drives the
                    // 1 MiB check and the progress value, while the write itself uses bin_addr.
                    if (bin_addr < start_addr) start_ad = 0;
                    else start_ad = bin_addr - (uint)start_addr;
                    if (ptsize != 0)
                    {
                        if(fileType == 0 && start_ad > end_addr)      //iEE bin类型不可以超过1M的地址存储
                            continue;
                        writer.BaseStream.Seek((long)bin_addr, SeekOrigin.Begin);
                        writer.Write(hexbyte);
                        strtmp = Convert.ToString(start_ad + ptsize);
                        float barValue = (float)(start_ad + ptsize);
                        float barmax = (float)barMax;
                        curPercent = barValue / barmax;
                        stripStatuslabPercent.Text = stripProgressBar.Value.ToString() + "%";
                        // DoEvents lets the status strip repaint during the loop, since the
                        // conversion runs on the UI thread.
                        Application.DoEvents();
                        
                    }
                }
                // Reached only if the loop ends without an exception, so btnStart_Click shows the
                // success message only for a complete pass.
                isFileOk = true;
                stripProgressBar.Value = 100;
                stripStatuslabPercent.Text = stripProgressBar.Value.ToString() + "%";
                writer.BaseStream.Seek(0, SeekOrigin.Begin);
                writer.Flush();
                writer.Close();
                writefs.Close();                
            }
            finally
            {
                // Closes the stream even if parsing throws; closing an already closed FileStream
                // does nothing.
                writefs.Close();
            }
        }

        /// <summary>
        /// Parses Motorola S-records and writes data from S1, S2 and S3 records at their addresses
        /// in the pre-filled output; reading stops at the first line not starting with 'S'. Header
        /// and termination records are read but nothing is written for them.
        /// </summary>
        public void Motorola_Hex(ulong start_addr, ulong end_addr)  //摩托罗拉标准Hex格式解析
        {
            byte hex_len;
            byte opt;
            string strtmp;
            uint hex_addr;
            uint start_ad;
            uint bin_addr;
            int ptsize,addr_cnt;
            FileStream writefs = new FileStream(txtSaveFile.Text, FileMode.Open, FileAccess.Write);
            try
            {
                float curPercent;

                BinaryWriter writer = new BinaryWriter(writefs, System.Text.Encoding.Unicode);

                IEnumerable<string> lines = File.ReadLines(this.txtOpenFilePath.Text);
                stripProgressBar.Value = 0;
                foreach (var line in lines)
                {
                    if (!(line[0] == 'S'))
                    {
                        break;
                    }
                    // The digit after 'S' is the record type; addr_cnt is how many address
                    // characters exceed the basic four: S1 and S9 have 4, S2 and S8 have 6, S3 and
                    // S7 have 8.
                    opt = (byte)Htou(line, 1, 1);
                    switch (opt)
                    {
                        case 2:
                        case 8:
                            addr_cnt = 2;
                            break;
                        case 3:
                        case 7:
                            addr_cnt = 4;
                            break;
                        default:
                            addr_cnt = 0;
                            break;
                    }
                    
                    // The count byte covers address, data and checksum, so data length is count
                    // minus one checksum byte, two address bytes and addr_cnt/2 extra address
                    // bytes. Example: an S1 count of 0x13 (19) gives 19 - 3 - 0 = 16 data bytes;
                    // an S3 count of 0x15 (21) gives 21 - 3 - 2 = 16.
                    hex_len = (byte)Htou(line, 2, 2);
                    hex_addr = (uint)Htou(line, 4, 4 + addr_cnt);
                    hex_len = (byte)(hex_len - 3 - addr_cnt / 2);
                    if (hex_len < 0) hex_len = 0;

                    byte[] hexbyte = new byte[hex_len];

                    ptsize = 0;
                    switch (opt)
                    {
                        case 1:
                        case 2:
                        case 3:
                            if ((hex_len != 0) && (hex_len > 0))
                            {
                                for (int i = 0; i < hex_len; i++)
                                {
                                    // Data starts after 'S', the type, the count and the address,
                                    // at character 8 + addr_cnt.
                                    hexbyte[i] = (byte)Htou(line, 8 + addr_cnt + i * 2, 2);
                                    ptsize++;
                                }
                            }
                            break;                       
                    }
                    bin_addr = hex_addr;
                    if (bin_addr < start_addr) start_ad = 0;
                    else start_ad = bin_addr - (uint)start_addr;
                    if (ptsize != 0)
                    {
                        writer.BaseStream.Seek((long)bin_addr, SeekOrigin.Begin);
                        writer.Write(hexbyte);
                        strtmp = Convert.ToString(start_ad + ptsize);
                        float barValue = (float)(start_ad + ptsize);
                        float barmax = (float)barMax;
                        curPercent = barValue / barmax;
                        // Example: with barMax 2048, a record ending at offset 1024 sets the bar
                        // to 50.
                        stripProgressBar.Value = (int)(100 * curPercent);
                        stripStatuslabPercent.Text = stripProgressBar.Value.ToString() + "%";
                        Application.DoEvents();
                    }
                }
                isFileOk = true;
                stripProgressBar.Value = 100;
                stripStatuslabPercent.Text = stripProgressBar.Value.ToString() + "%";

                writer.BaseStream.Seek(0, SeekOrigin.Begin);
                writer.Flush();
                writer.Close();
                writefs.Close();
            }
            finally
            {
                writefs.Close();
            }
        }

        /// <summary>
        /// Parses Extended Tektronix lines starting with '%' and standard Tektronix lines starting
        /// with '/', writing data bytes at their addresses in the pre-filled output. Among '%'
        /// records, type 3 is skipped, type 8 ends reading and type 6 carries data; any other first
        /// character ends reading.
        /// </summary>
        public void ExtTektronix_Hex(ulong start_addr, ulong end_addr)    //Extend tektronix标准Hex格式解析
        {
            byte hex_len;
            byte addr_cnt = 0;
            string strtmp;
            uint hex_addr;
            uint start_ad;
            uint bin_addr;
            int ptsize;
            FileStream writefs = new FileStream(txtSaveFile.Text, FileMode.Open, FileAccess.Write);
            try
            {
                float curPercent;

                BinaryWriter writer = new BinaryWriter(writefs, System.Text.Encoding.Unicode);

                IEnumerable<string> lines = File.ReadLines(this.txtOpenFilePath.Text);
                stripProgressBar.Value = 0;
                foreach (var line in lines)
                {
                    if (!(line[0] == '%') && !(line[0] == '/'))
                    {
                        break;
                    }
                    if (line[0] == '%')
                    {
                        if (line[3] == '3') continue;
                        if (line[3] == '8') break;
                        if (line[3] == '6')
                        {
                            // For '%' records, characters 1-2 hold the record length in hex
                            // characters, 3 the type, 4-5 the checksum, 6 the number of address
                            // digits (0 meaning 16), and from 7 the address followed by data.
                            hex_len = (byte)Htou(line, 1, 2);
                            addr_cnt = (byte)Htou(line, 6, 1);
                            if (addr_cnt == 0) addr_cnt = 16;
                            hex_addr = (uint)Htou(line, 7, addr_cnt);
                            // Data byte count is the length minus the six header characters and
                            // the address digits, halved. Example: length 0x1A (26) with 8 address
                            // digits gives (26 - 14) / 2 = 6 bytes.
                            hex_len = (byte)((hex_len - (6 + addr_cnt)) / 2);
                            byte[] hexbyte = new byte[hex_len];
                            ptsize = 0;
                            for (int i = 0; i < hex_len; i++)
                            {
                                hexbyte[i] = (byte)Htou(line, 7 + addr_cnt + i * 2, 2);
                                ptsize++;
                            }
                            bin_addr = hex_addr;
                            if (bin_addr < start_addr) start_ad = 0;
                            else start_ad = bin_addr - (uint)start_addr;
                            // These records are written without a progress update; only '/' lines
                            // move the bar.
                            if (ptsize != 0)
                            {
                                writer.BaseStream.Seek((long)bin_addr, SeekOrigin.Begin);
                                writer.Write(hexbyte);
                                strtmp = Convert.ToString(start_ad + ptsize);
                            }
                        }

                    }
                    else
                    {
                        // For '/' lines, characters 1-4 are the address and 5-6 the byte count;
                        // data begins at character 9, after two characters the code does not read.
                        hex_addr = (uint)Htou(line, 1, 4);
                        hex_len = (byte)Htou(line, 5, 2);
                        byte[] hexbyte = new byte[hex_len];
                        ptsize = 0;
                        for (int i = 0; i < hex_len; i++)
                        {
                            hexbyte[i] = (byte)Htou(line, 9 + i * 2, 2);
                            ptsize++;
                        }
                        bin_addr = hex_addr;
                        if (bin_addr < start_addr) start_ad = 0;
                        else start_ad = bin_addr - (uint)start_addr;
                        if (ptsize != 0)
                        {
                            writer.BaseStream.Seek((long)bin_addr, SeekOrigin.Begin);
                            writer.Write(hexbyte);
                            strtmp = Convert.ToString(start_ad + ptsize);
                            float barValue = (float)(start_ad + ptsize);
                            float barmax = (float)barMax;
                            curPercent = barValue / barmax;
                            stripProgressBar.Value = (int)(100 * curPercent);
                            stripStatuslabPercent.Text = stripProgressBar.Value.ToString() + "%";
                            Application.DoEvents();
                        }
                    }
                }
                isFileOk = true;
                stripProgressBar.Value = 100;
                stripStatuslabPercent.Text = stripProgressBar.Value.ToString() + "%";

                writer.BaseStream.Seek(0, SeekOrigin.Begin);
                writer.Flush();
                writer.Close();
                writefs.Close();
            }
            finally
            {
                writefs.Close();
            }
        }

        /// <summary>
        /// Treats every line as raw hex digits, spaces ignored, and writes them one after another
        /// from offset 0, so line breaks carry no address meaning. It creates the output itself
        /// with FileMode.Create because Hex_End does not pre-fill for this format.
        /// </summary>
        public void Straight_Hex(ulong start_addr, ulong end_addr)	//Straight标准Hex格式解析
        {
            byte hex_len;
            uint start_ad, count_bux;
            int ptsize;
            string strtmp = "";            
            count_bux = 0;
            start_ad = 0;

            //输出目标路径不存在则自动生成路径
            string filePath = txtSaveFile.Text;
            // txtSaveFile holds a file path, so this is normally false and the folder holding the
            // file is created; CreateDirectory does nothing if that folder already exists.
            if (!Directory.Exists(filePath))
            {
                filePath = Path.GetDirectoryName(Path.GetFullPath(filePath));
                Directory.CreateDirectory(filePath);
            }
            
            FileStream writefs = new FileStream(txtSaveFile.Text, FileMode.Create, FileAccess.Write);
            try
            {
                float curPercent;

                BinaryWriter writer = new BinaryWriter(writefs, System.Text.Encoding.Unicode);

                IEnumerable<string> lines = File.ReadLines(this.txtOpenFilePath.Text);
                stripProgressBar.Value = 0;
                foreach (var line in lines)
                {
                    // Example: "01 A2 FF" becomes "01A2FF", three bytes; an odd trailing digit is
                    // dropped by the halving.
                    strtmp = line.Replace(" ", "");
                    hex_len = (byte)(strtmp.Length / 2);
                    byte[] hexbyte = new byte[hex_len];
                    ptsize = 0;
                    for (int i = 0; i < hex_len; i++)
                    {
                        hexbyte[i] = (byte)Htou(strtmp, 0 + i * 2, 2);
                        ptsize++;
                    }
                    if (count_bux < start_addr) start_ad = 0;
                    else start_ad = count_bux - (uint)start_addr;

                    if (ptsize != 0)
                    {
                        writer.BaseStream.Seek((long)count_bux, SeekOrigin.Begin);
                        writer.Write(hexbyte);
                        // With start_addr 0, start_ad equals count_bux, so the next line's bytes
                        // follow directly after this line's.
                        count_bux = start_ad + (uint)ptsize;
                        float barValue = (float)(count_bux);
                        float barmax = (float)barMax;
                        curPercent = barValue / barmax;
                        stripProgressBar.Value = (int)(100 * curPercent);
                        stripStatuslabPercent.Text = stripProgressBar.Value.ToString() + "%";
                        Application.DoEvents();
                    }
                }
                isFileOk = true;
                stripProgressBar.Value = 100;
                stripStatuslabPercent.Text = stripProgressBar.Value.ToString() + "%";

                writer.BaseStream.Seek(0, SeekOrigin.Begin);
                writer.Flush();
                writer.Close();
                writefs.Close();
            }
            finally
            {
                writefs.Close();
            }
        }

        /// <summary>
        /// First pass of every run: scans the input with the rules for fileType to find the output
        /// size (the largest record end address minus start_addr), then for every format but plain
        /// text creates the output filled with fillData up to that size. It sets barMax for the
        /// parser's progress bar. A blank line or a wrong start character shows FileFormatError and
        /// stops the scan, which still counts as success if an earlier line was accepted.
        /// </summary>
        public void Hex_End(ulong start_addr, ulong end_addr)		//计算hex文件的最大长度
        {
            byte hex_len;
            byte opt;
            uint hex_addr;
            uint addr_h = 0;
            uint addr_l = 0;
            uint file_len = 0;
            uint line_len = 0;
            int addr_cnt;

            IEnumerable<string> lines = File.ReadLines(this.txtOpenFilePath.Text);

            foreach (var line in lines)
            {
                if (line == "")
                {
                    MessageBox.Show(Resources.FileFormatError);
                    break;
                }
                // Intel rules serve both Intel indexes; a record's end is its full address, built
                // as in Intel_Hex, plus its byte count.
                if (fileType == 0 || fileType == 1)
                {
                    if (!(line[0] == ':'))
                    {
                        MessageBox.Show(Resources.FileFormatError);
                        break;
                    }
                    hex_len = (byte)Htou(line, 1, 2);
                    hex_addr = (uint)Htou(line, 3, 4);
                    opt = (byte)Htou(line, 7, 2);
                    byte[] hexbyte = new byte[hex_len];
                    if (opt == 1)
                    {
                        break;
                    }
                    if (opt == 2)
                    {
                        addr_h = (uint)Htou(line, 9, 4);	//计算出放大16倍的偏移地址OFFSET_ADDRESS
                    }
                    if (opt == 4)
                    {
                        addr_l = (uint)Htou(line, 9, 4);
                    }
                    // Example: a record with count 10 (16 bytes) at 0100 after a 04 record of 0001
                    // ends at 0x10000 + 0x100 + 0x10 = 0x10110.
                    if (((addr_l << 16) + (addr_h * 16) + (hex_addr) + hex_len) > start_addr)
                    {

                        line_len = (uint)(((addr_l << 16) + (addr_h * 16) + (hex_addr) + hex_len) - start_addr);
                        if (line_len > file_len) file_len = line_len;
                    }
                    isFileOk = true;
                }
                else if (fileType == 2)
                {
                    if (!(line[0] == 'S'))
                    {
                        MessageBox.Show(Resources.FileFormatError);
                        break;
                    }
                    opt = (byte)Htou(line, 1, 1);
                    switch (opt)
                    {
                        case 2:
                        case 8:
                            addr_cnt = 2;
                            break;
                        case 3:
                        case 7:
                            addr_cnt = 4;
                            break;
                        default:
                            addr_cnt = 0;
                            break;
                    }
                    hex_len = (byte)Htou(line, 2, 2);
                    hex_addr = (uint)Htou(line, 4, 4 + addr_cnt);
                    hex_len = (byte)(hex_len - 3 - addr_cnt / 2);
                    if (hex_len < 0) hex_len = 0;
                    // Every S record counts here, using its address field plus its data length,
                    // whatever its type.
                    if ((hex_addr + (hex_len)) > start_addr)
                    {
                        line_len = (uint)(hex_addr + (hex_len) - start_addr);
                        if (line_len > 0)
                            if (line_len > file_len) file_len = line_len;
                    }
                    isFileOk = true;
                }
                else if (fileType == 3)
                {
                    if (!(line[0] == '%') && !(line[0] == '/'))
                    {
                        MessageBox.Show(Resources.FileFormatError);
                        break;
                    }
                    if (line[0] == '%')
                    {
                        if (line[3] == '3') continue;
                        if (line[3] == '8') break;			// %END
                        if (line[3] == '6')
                        {
                            hex_len = (byte)Htou(line, 1, 2);
                            addr_cnt = (byte)Htou(line, 6, 1);
                            if (addr_cnt == 0) addr_cnt = 16;
                            hex_addr = (uint)Htou(line, 7, addr_cnt);
                            hex_len = (byte)((hex_len - (6 + addr_cnt)) / 2);
                            // line_len is not reset per line; when this test fails it keeps an
                            // earlier value, which is already no larger than file_len, so nothing
                            // changes.
                            if ((hex_addr + (hex_len)) > start_addr) line_len = (uint)(hex_addr + (hex_len) - start_addr);
                            if (line_len > 0)
                                if (line_len > file_len) file_len = line_len;
                        }
                    }
                    else
                    {
                        hex_addr = (uint)Htou(line, 1, 4);
                        hex_len = (byte)Htou(line, 5, 2);
                        if ((hex_addr + (hex_len)) > start_addr) line_len = (uint)(hex_addr + (hex_len) - start_addr);
                        if (line_len > 0)
                            if (line_len > file_len) file_len = line_len;
                    }
                    isFileOk = true;
                }
                else if (fileType == 4)
                {
                    // Plain text is rejected only when a line begins with another format's start
                    // character.
                    if ((line[0] == '%') || (line[0] == '/') || (line[0] == 'S') || (line[0] == ':'))
                    {
                        MessageBox.Show(Resources.FileFormatError);
                        break;
                    }
                    string strtmp = "";
                    strtmp = line.Replace(" ", "");
                    // Size is the running byte total over all lines, matching Straight_Hex's
                    // sequential layout.
                    file_len = file_len + (uint)strtmp.Length / 2;
                    isFileOk = true;
                    if (line_len > 0)
                        if (line_len > file_len) file_len = line_len;
                }
            }
            if (isFileOk == true)
            {
                // The two subtractions together remove start_addr, since start_addr % 2 plus twice
                // start_addr / 2 equals start_addr. Example: start 5 and end 100 give 100 - 1 - 2
                // - 2 = 95.
                if (end_addr > start_addr)
                {
                    end_addr = end_addr - (start_addr % 2);
                    end_addr = end_addr - (start_addr / 2) - (start_addr / 2);
                }
                // With the arguments btnStart_Click passes, this makes end_addr equal to the
                // scanned size file_len.
                if (end_addr > (uint)file_len) end_addr = (uint)file_len;
                // Index 0 output is capped at 1048576 bytes (1 MiB), matching the 0x000FFFFF limit
                // Intel_Hex applies.
                if ((fileType == 0) && (end_addr > 1048576)) end_addr = 1048576;		//1 M for IEE bin Formate

                stripProgressBar.Value = 0;
                barMax = end_addr;
                // Plain text is skipped because Straight_Hex creates and writes its own file.
                if (fileType != 4)
                {
                    byte[] hexData = new byte[1024];
                    for (int i = 0; i < 1024; i++)
                    {
                        hexData[i] = fillData;
                    }
                    string filePath = txtSaveFile.Text;
                    if (!Directory.Exists(filePath))
                    {
                        filePath = Path.GetDirectoryName(Path.GetFullPath(filePath));
                        Directory.CreateDirectory(filePath);
                    }
                    // FileMode.Create truncates any existing output, so earlier contents never
                    // survive into a new image.
                    FileStream fs = new FileStream(txtSaveFile.Text, FileMode.Create, FileAccess.Write);
                    try
                    {
                        BinaryWriter writer = new BinaryWriter(fs, System.Text.Encoding.Unicode);
                        writer.BaseStream.Seek(0, SeekOrigin.End);
                        // Padding is written in 1024-byte blocks plus a remainder. Example:
                        // end_addr 2500 gives two full blocks and 452 single bytes, 2500 in all.
                        for (int i = 0; i < (int)(end_addr / 1024); i++)
                        {
                            float barValue = i;
                            float barmax = (end_addr/1024);
                            float curPercent = barValue / barmax;
                            stripProgressBar.Value = (int)(100 * curPercent);
                            stripStatuslabPercent.Text = stripProgressBar.Value.ToString() + "%";
                            Application.DoEvents();
                            writer.Write(hexData);
                        }
                        if ((int)(end_addr % 1024) != 0)
                        {
                            for (int i = 0; i < (int)(end_addr % 1024); i++) writer.BaseStream.WriteByte(hexData[i]);
                        }
                        writer.BaseStream.Seek(0, SeekOrigin.Begin);
                        writer.Flush();
                        writer.Close();
                        fs.Close();
                        stripProgressBar.Value = 100;
                        stripStatuslabPercent.Text = stripProgressBar.Value.ToString() + "%";
                    }
                    finally
                    {
                        fs.Close();
                    }
                }
                barMax = end_addr;
            }
        }

        /// <summary>
        /// Parses dataCnt characters starting at startAddr as an unsigned hex number in either
        /// letter case, e.g. "1A" gives 26. Characters that are not hex digits are skipped without
        /// shifting the value, a NUL character stops parsing, and a range past the end of the
        /// string throws IndexOutOfRangeException.
        /// </summary>
        private int Htou(string strtmp, int startAddr, int dataCnt)
        {
            int temp1, i, temp;
            char[] buf = new char[dataCnt];
            temp = 0;
            for (i = 0; i < dataCnt; i++) buf[i] = strtmp[i + startAddr];
            temp1 = 0;
            for (i = 0; (i < dataCnt) && (buf[i] != 0); i++)
            {
                temp = Convert.ToInt32(buf[i]);
                if (buf[i] >= (byte)'0' && buf[i] <= (byte)'9') temp1 = temp1 * 16 + (temp - (byte)'0');
                else if (buf[i] >= (byte)'A' && buf[i] <= (byte)'F') temp1 = temp1 * 16 + (temp - (byte)'A' + 10);
                else if (buf[i] >= (byte)'a' && buf[i] <= (byte)'f') temp1 = temp1 * 16 + (temp - (byte)'a' + 10);
            }
            return temp1;
        }
        #region 自动生成
        /// <summary>
        /// Padding byte 0x00 for addresses no record covers, used when Hex_End pre-fills the
        /// output.
        /// </summary>
        private void rbtn00_CheckedChanged(object sender, EventArgs e)
        {
            fillData = 0x00;
        }

        /// <summary>
        /// Padding byte 0xFF for addresses no record covers, used when Hex_End pre-fills the
        /// output.
        /// </summary>
        private void rbtnFF_CheckedChanged(object sender, EventArgs e)
        {
            fillData = 0xFF;
        }

        private void lbxFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Indexes 0 and 4 show a five-digit range, matching the 0x000FFFFF end btnStart_Click
            // passes for those formats; the others show the full 32-bit range.
            switch (lbxFormat.SelectedIndex)
            {
                case 0:
                case 4:
                    tbxFileStart.Text = "00000";
                    tbxFileEnd.Text = "FFFFF";
                    break;
                default:
                    tbxFileStart.Text = "00000000";
                    tbxFileEnd.Text = "FFFFFFFF";
                    break;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void HexToBinaryForm_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape reaches the form even when a control has focus because KeyPreview is on.
            if (e.KeyCode == Keys.Escape)
                this.Close();
        }
        #endregion
    }
}
