/*
 * Drives a test board over USB by filling command buffers and sending them through USB_Transfer.
 * Buf[0] holds the command byte, Buf[1..4] its arguments, Buf[6] a value that differs between
 * command groups, and Buf[8], Buf[9], Buf[L3], Buf[L4] a little-endian length. On top of these
 * single commands the code builds chunked SPI read-back checks, a byte-by-byte TMP175 register
 * write and read that polls a status bit between steps, a walking-bit bus test over two LCUs,
 * buzzer and LED actions, and log helpers. Button handlers pick a bank with Check_Bank_Select and
 * either run the work inline or pass the device number to a background thread. Transfer failures
 * go to ShowMsg when page is 0 and to Msg.Text otherwise.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using CyUSB;

namespace UHD_700G_TEST_QC
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Compares length_Bin bytes of SPI_DATA with SPI contents read back in 8 KB chunks. It
		/// returns the USB_Transfer status on a transfer error, Fail on the first differing byte,
		/// and Pass otherwise. Example: length_Bin 20000 gives k = 2 full chunks at offsets 0 and
		/// 8192, then a remainder l = 3616 read from offset 16384. With length_Bin 0 nothing is
		/// sent and Pass is returned. SPI_DATA must hold at least length_Bin bytes, or the
		/// comparison indexes past its end.
		/// </summary>
		int Verify_SPI(int device, int SPI_Select, int length_Bin, byte[] SPI_DATA)
		{
			byte[] Buf = new byte[512];
			// The read buffer is 32 KB, but each transfer fills at most Max_Length bytes starting
			// at index 0.
			byte[] FX3_ReadB = new byte[32 * 1024];
			int Status = Pass;
			int i, j, k, l;
			int Max_Length = 8 * 1024;

			// j is the running byte offset for both the SPI address sent and the SPI_DATA index,
			// so each chunk is compared against the matching slice.
			j = 0;
			k = length_Bin / Max_Length;
			l = length_Bin % Max_Length;

			if (k != 0)
			{
				for (i = 0; i < k; i++)
				{
					Buf[0] = 0x03;
					// The offset goes out big-endian in Buf[1..3], so only its low 24 bits are
					// carried.
					Buf[1] = (byte)((j >> 16) & 0xff);
					Buf[2] = (byte)((j >> 8) & 0xff);
					Buf[3] = (byte)(j & 0xff);
					// SPI_Select is ORed into the 0x04 base, so the caller chooses the target
					// through the low bits.
					Buf[4] = (byte)(0x04 | SPI_Select);
					Buf[6] = 0xd9; //read SPI for both LCU
					// The chunk length goes out little-endian across Buf[8], Buf[9], Buf[L3] and
					// Buf[L4]; 8192 gives 0x00, 0x20, 0x00, 0x00.
					Buf[8] = (byte)(Max_Length & 0xff);
					Buf[9] = (byte)((Max_Length >> 8) & 0xff);
					Buf[L3] = (byte)((Max_Length >> 16) & 0xff);
					Buf[L4] = (byte)((Max_Length >> 24) & 0xff);
					Buf[5] = 0;
					Buf[7] = 0;
					Status = USB_Transfer(device, Buf, ref FX3_ReadB, Max_Length);
					if (Status != Pass)
						return (Status);

					for (int n = 0; n < Max_Length; n++)
					{
						if (FX3_ReadB[n] != SPI_DATA[j + n])
							return (Fail);
					}

					// j advances only after the whole chunk matches, which keeps the next address
					// and the SPI_DATA index aligned.
					j = j + Max_Length;
				}
			}

			// The tail chunk reuses the final j, which after the loop equals k * Max_Length.
			if (l != 0)
			{
				Buf[0] = 0x03;
				Buf[1] = (byte)((j >> 16) & 0xff);
				Buf[2] = (byte)((j >> 8) & 0xff);
				Buf[3] = (byte)(j & 0xff);
				Buf[4] = (byte)(0x04 | SPI_Select);
				Buf[6] = 0xd9; //read SPI for both LCU
				Buf[8] = (byte)(l & 0xff);
				Buf[9] = (byte)((l >> 8) & 0xff);
				Buf[L3] = (byte)((l >> 16) & 0xff);
				Buf[L4] = (byte)((l >> 24) & 0xff);
				Buf[5] = 0;
				Buf[7] = 0;
				// Passing l as the read length requests only the remaining bytes.
				Status = USB_Transfer(device, Buf, ref FX3_ReadB, l);
				if (Status != Pass)
					return (Status);

				for (int n = 0; n < l; n++)
				{
					if (FX3_ReadB[n] != SPI_DATA[j + n])
						return (Fail);
				}
			}

			return Pass;
		}

		/// <summary>
		/// Sends command 0x05 with no arguments and returns the transfer status as an int, unlike
		/// FPGA_nCE_Low, which returns a bool; no message is shown on failure.
		/// </summary>
		private int FPGA_nCE_High(int device)
		{
			byte[] Buf = new byte[12];
			byte[] InBuf = new byte[12];
			int Status = Pass;

			Buf[0] = 0x05;
			Buf[1] = 0x00;
			Buf[2] = 0x00;
			Buf[3] = 0x00;
			Buf[4] = 0x00;
			Buf[6] = 0xfb;
			Buf[8] = 0;
			Buf[9] = 0;
			Buf[L3] = 0;
			Buf[L4] = 0;
			Buf[5] = 0;
			Buf[7] = 0;
			// InBuf is passed for the reply but is not read here.
			Status = USB_Transfer(device, Buf, ref InBuf);

			if (Status != Pass)
				return (Status);

			return Pass;
		}

		/// <summary>
		/// Uses the same frame as FPGA_nCE_High with command 0x06 and reduces the status to true on
		/// Pass and false otherwise, without showing a message.
		/// </summary>
		bool FPGA_nCE_Low(int device)
		{
			byte[] Buf = new byte[12];
			byte[] InBuf = new byte[12];
			int Status = Pass;

			Buf[0] = 0x06;
			Buf[1] = 0x00;
			Buf[2] = 0x00;
			Buf[3] = 0x00;
			Buf[4] = 0x00;
			Buf[6] = 0xfb;
			Buf[8] = 0;
			Buf[9] = 0;
			Buf[L3] = 0;
			Buf[L4] = 0;
			Buf[5] = 0;
			Buf[7] = 0;
			Status = USB_Transfer(device, Buf, ref InBuf);

			if (Status != Pass)
				return (false);

			return (true);
		}

		/// <summary>
		/// Sends command 0x09. It takes an object so it can be a thread start target, and unboxes
		/// it to int, so the argument must be a boxed int. On failure it reports the error for the
		/// device or in Msg, depending on page, and returns false.
		/// </summary>
		private bool SPI_SEL_Hi_RS(object device)
		{
			byte[] Buf = new byte[12];
			byte[] InBuf = new byte[12];
			int Status = Pass;
			int Device = (int)device;

			Buf[0] = 0x09;
			Buf[1] = 0x00;
			Buf[2] = 0x00;
			Buf[3] = 0x00;
			Buf[4] = 0x00;
			Buf[6] = 0xfb;
			Buf[8] = 0;
			Buf[9] = 0;
			Buf[L3] = 0;
			Buf[L4] = 0;
			Buf[5] = 0;
			Buf[7] = 0;
			Status = USB_Transfer(Device, Buf, ref InBuf);

			if (Status != Pass)
			{
				if (page == 0)
					ShowMsg(Device, "FX3 CMD Fail - SPI_SEL Hi", false);
				else
					Msg.Text = "FX3 CMD Fail - SPI_SEL Hi";
				return (false);
			}

			return (true);
		}

		/// <summary>
		/// Counterpart of SPI_SEL_Hi_RS with command 0x0a; it takes an int directly, so it cannot
		/// be handed to a Thread constructor as it stands.
		/// </summary>
		private bool SPI_SEL_Lo_RS(int device)
		{
			byte[] Buf = new byte[12];
			byte[] InBuf = new byte[12];
			int Status = Pass;
			int Device = device;

			Buf[0] = 0x0a;
			Buf[1] = 0x00;
			Buf[2] = 0x00;
			Buf[3] = 0x00;
			Buf[4] = 0x00;
			Buf[6] = 0xfb;
			Buf[8] = 0;
			Buf[9] = 0;
			Buf[L3] = 0;
			Buf[L4] = 0;
			Buf[5] = 0;
			Buf[7] = 0;
			Status = USB_Transfer(Device, Buf, ref InBuf);

			if (Status != Pass)
			{
				if (page == 0)
					ShowMsg(Device, "FX3 CMD Fail - SPI_SEL Low", false);
				else
					Msg.Text = "FX3 CMD Fail - SPI_SEL Low";
				return (false);
			}

			return (true);
		}

		/// <summary>
		/// Sends command 0x02 with no arguments and passes the transfer status back unchanged,
		/// leaving any reporting to the caller.
		/// </summary>
		private int Set_SPI_nWP_Hi(int device)
		{
			byte[] Buf = new byte[12];
			byte[] InBuf = new byte[12];
			int Status = Pass;

			Buf[0] = 0x02;
			Buf[1] = 0x00;
			Buf[2] = 0x00;
			Buf[3] = 0x00;
			Buf[4] = 0x00;
			Buf[6] = 0xfb;
			Buf[8] = 0;
			Buf[9] = 0;
			Buf[L3] = 0;
			Buf[L4] = 0;
			Buf[5] = 0;
			Buf[7] = 0;
			Status = USB_Transfer(device, Buf, ref InBuf);

			if (Status != Pass)
				return (Status);

			return Pass;
		}

		/// <summary>
		/// Same as Set_SPI_nWP_Hi with command 0x03. The same Buf[0] value also appears in
		/// Verify_SPI and Reset_LCU_CMD, each with a different Buf[6].
		/// </summary>
		private int Set_SPI_nWP_Lo(int device)
		{
			byte[] Buf = new byte[12];
			byte[] InBuf = new byte[12];
			int Status = Pass;

			Buf[0] = 0x03;
			Buf[1] = 0x00;
			Buf[2] = 0x00;
			Buf[3] = 0x00;
			Buf[4] = 0x00;
			Buf[6] = 0xfb;
			Buf[8] = 0;
			Buf[9] = 0;
			Buf[L3] = 0;
			Buf[L4] = 0;
			Buf[5] = 0;
			Buf[7] = 0;
			Status = USB_Transfer(device, Buf, ref InBuf);

			if (Status != Pass)
				return (Status);

			return Pass;
		}

		/// <summary>
		/// Writes one line, optionally prefixed with the local time as "yyyy/MM/dd HH:mm:ss ". It
		/// flushes right away, so the file holds every line up to this one even if the program
		/// stops afterwards.
		/// </summary>
		private void Write_Log(StreamWriter LogFile, string msg, bool showtime)
		{
			string msg1;
			DateTime cdatetime = new DateTime();

			cdatetime = DateTime.Now;
			if (showtime == true)
				msg1 = cdatetime.ToString("yyyy/MM/dd HH:mm:ss ") + msg;
			else
				msg1 = msg;
			LogFile.WriteLine(msg1);
			LogFile.Flush();
		}

		/// <summary>
		/// Maps a status to a log line. 2 and 1 write fixed transfer-in and transfer-out texts,
		/// 0xff writes msg followed by " fail", and any other value writes nothing. msg is used
		/// only for 0xff.
		/// </summary>
		private void Log_Erroc_code(StreamWriter LogFile, string msg, int State)
		{
			string msg1;

			if (State == 2)
			{
				msg1 = "USB transfer in fail";
				Write_Log(LogFile, msg1, true);
			}
			else if (State == 1)
			{
				msg1 = "USB transfer out fail";
				Write_Log(LogFile, msg1, true);
			}
			else if (State == 0xff)
			{
				msg1 = msg + " fail";
				Write_Log(LogFile, msg1, true);
			}
		}

		/// <summary>
		/// When Check_Bank_Select returns 4 the handler does nothing; otherwise the buzzer command
		/// runs on a background thread so the transfer does not hold the UI.
		/// </summary>
		private void Buzzer_ON_btn_Click(object sender, EventArgs e)
		{
			int device = 0;

			device = Check_Bank_Select();
			if (device == 4)
				return;

			// IsBackground lets the process exit without waiting for this thread; the device
			// number is boxed here and unboxed in Buzzer_ON_SR.
			Thread RS = new Thread(Buzzer_ON_SR);
			RS.IsBackground = true;
			RS.Start(device);
		}

		/// <summary>
		/// Sends command 0x07 to the device given as a boxed int. A failure is reported on screen,
		/// but nothing is returned, so the caller cannot tell whether the transfer passed.
		/// </summary>
		private void Buzzer_ON_SR(object device)
		{
			byte[] Buf = new byte[12];
			byte[] InBuf = new byte[12];
			int Status = Pass;
			int Device = (int)device;

			Buf[0] = 0x07;
			Buf[1] = 0x00;
			Buf[2] = 0x00;
			Buf[3] = 0x00;
			Buf[4] = 0x00;
			Buf[6] = 0xfb;
			Buf[8] = 0;
			Buf[9] = 0;
			Buf[L3] = 0;
			Buf[L4] = 0;
			Buf[5] = 0;
			Buf[7] = 0;
			Status = USB_Transfer(Device, Buf, ref InBuf);

			if (Status != Pass)
			{
				if (page == 0)
					ShowMsg(Device, "FX3 CMD Fail - Set Buzzer ON", false);
				else
					Msg.Text = "FX3 CMD Fail - Set Buzzer ON";
			}
		}

		/// <summary>
		/// Same flow as Buzzer_ON_btn_Click, starting Buzzer_OFF_SR instead.
		/// </summary>
		private void Buzzer_OFF_btn_Click(object sender, EventArgs e)
		{
			int device = 0;

			device = Check_Bank_Select();
			if (device == 4)
				return;

			Thread RS = new Thread(Buzzer_OFF_SR);
			RS.IsBackground = true;
			RS.Start(device);
		}

		/// <summary>
		/// Sends command 0x08; it differs from Buzzer_ON_SR only in the command byte and message
		/// text.
		/// </summary>
		private void Buzzer_OFF_SR(object device)
		{
			byte[] Buf = new byte[12];
			byte[] InBuf = new byte[12];
			int Status = Pass;
			int Device = (int)device;

			Buf[0] = 0x08;
			Buf[1] = 0x00;
			Buf[2] = 0x00;
			Buf[3] = 0x00;
			Buf[4] = 0x00;
			Buf[6] = 0xfb;
			Buf[8] = 0;
			Buf[9] = 0;
			Buf[L3] = 0;
			Buf[L4] = 0;
			Buf[5] = 0;
			Buf[7] = 0;
			Status = USB_Transfer(Device, Buf, ref InBuf);

			if (Status != Pass)
			{
				if (page == 0)
					ShowMsg(Device, "FX3 CMD Fail - Set Buzzer OFF", false);
				else
					Msg.Text = "FX3 CMD Fail - Set Buzzer OFF";
			}
		}

		/// <summary>
		/// Runs the TMP175 setup on the UI thread; the label reports only whether the three
		/// registers read back as written.
		/// </summary>
		private void Init_Tmp175_btn_Click(object sender, EventArgs e)
		{
			int device = 0;
			bool Status = false;

			device = Check_Bank_Select();
			if (device == 4)
				return;

			Status = Init_Tmp175_SR(device);
			if (Status == true)
				InformationLabel.Text = "TMP175 Initail Pass";
			else
				InformationLabel.Text = "TMP175 Initail Fail";

		}

		/// <summary>
		/// Writes register 0x01 as one byte and registers 0x02 and 0x03 as two-byte values, then
		/// reads each back and returns false at the first mismatch. TMP175_I2C_W returns no status,
		/// so this read-back comparison is the only way a failed write shows up here.
		/// </summary>
		private bool Init_Tmp175_SR(int device)
		{

			int Data = 0;

			TMP175_I2C_W(device, 0x01, TMP175_Conf, false);
			TMP175_I2C_W(device, 0x02, TMP175_20C, true);
			TMP175_I2C_W(device, 0x03, TMP175_50C, true);
			TMP175_I2C_R(device, 0x01, false, ref Data);

			if (Data != TMP175_Conf)
				return false;
			else
			{
				TMP175_I2C_R(device, 0x02, true, ref Data);
				if (Data != TMP175_20C)
					return false;
				else
				{
					TMP175_I2C_R(device, 0x03, true, ref Data);
					if (Data != TMP175_50C)
						return false;
					return true;
				}
			}

		}

		/// <summary>
		/// Writes Data to a TMP175 register as a series of 0x10 commands, each carrying one byte in
		/// Buf[1] and a value in Buf[2]. TMP175_Polling follows every step, so the next byte goes
		/// out only after status bit 0x08 is seen. The order is a 0x08 step with no byte, then
		/// 0x90, the register number, the data byte or bytes, and a closing 0x01 step. A failed
		/// transfer shows a message, but the sequence continues and nothing is returned.
		/// </summary>
		private void TMP175_I2C_W(int device, byte Register, int Data, bool Data_two_byte)
		{
			byte[] Buf = new byte[12];
			byte[] InBuf = new byte[12];
			int Status = Pass;

			Buf[0] = 0x10;
			Buf[1] = 0x00;
			Buf[2] = 0x08;
			Buf[3] = 0x00;
			Buf[4] = 0x00;
			Buf[6] = 0xff;
			Buf[8] = 0;
			Buf[9] = 0;
			Buf[L3] = 0;
			Buf[L4] = 0;
			Buf[5] = 0;
			Buf[7] = 0;
			Status = USB_Transfer(device, Buf, ref InBuf);
			if (Status != Pass)
			{
				if (page == 0)
					ShowMsg(device, "FX3 CMD Fail - TMP175 Action", false);
				else
					Msg.Text = "FX3 CMD Fail - TMP175 Action";
			}

			TMP175_Polling(device);
			Buf[0] = 0x10;
			Buf[1] = 0x90;
			Buf[2] = 0x02;
			Buf[3] = 0x00;
			Buf[4] = 0x00;
			Buf[6] = 0xff;
			Buf[8] = 0;
			Buf[9] = 0;
			Buf[L3] = 0;
			Buf[L4] = 0;
			Buf[5] = 0;
			Buf[7] = 0;
			Status = USB_Transfer(device, Buf, ref InBuf);
			if (Status != Pass)
			{
				if (page == 0)
					ShowMsg(device, "FX3 CMD Fail - TMP175 Action", false);
				else
					Msg.Text = "FX3 CMD Fail - TMP175 Action";
			}

			TMP175_Polling(device);
			Buf[0] = 0x10;
			Buf[1] = Register;
			Buf[2] = 0x02;
			Buf[3] = 0x00;
			Buf[4] = 0x00;
			Buf[6] = 0xff;
			Buf[8] = 0;
			Buf[9] = 0;
			Buf[L3] = 0;
			Buf[L4] = 0;
			Buf[5] = 0;
			Buf[7] = 0;
			Status = USB_Transfer(device, Buf, ref InBuf);
			if (Status != Pass)
			{
				if (page == 0)
					ShowMsg(device, "FX3 CMD Fail - TMP175 Action", false);
				else
					Msg.Text = "FX3 CMD Fail - TMP175 Action";
			}

			TMP175_Polling(device);
			Buf[0] = 0x10;
			// Two-byte values go high byte first: Data 0x1400 sends 0x14 here and 0x00 in the
			// block below. Single-byte values send only the low 8 bits.
			if (Data_two_byte)
				Buf[1] = (byte)(Data >> 8);
			else
				Buf[1] = (byte)Data;

			Buf[2] = 0x02;
			Buf[3] = 0x00;
			Buf[4] = 0x00;
			Buf[6] = 0xff;
			Buf[8] = 0;
			Buf[9] = 0;
			Buf[L3] = 0;
			Buf[L4] = 0;
			Buf[5] = 0;
			Buf[7] = 0;
			Status = USB_Transfer(device, Buf, ref InBuf);
			if (Status != Pass)
			{
				if (page == 0)
					ShowMsg(device, "FX3 CMD Fail - TMP175 Action", false);
				else
					Msg.Text = "FX3 CMD Fail - TMP175 Action";
			}

			TMP175_Polling(device);

			if (Data_two_byte)
			{
				Buf[0] = 0x10;
				Buf[1] = (byte)Data;
				Buf[2] = 0x02;
				Buf[3] = 0x00;
				Buf[4] = 0x00;
				Buf[6] = 0xff;
				Buf[8] = 0;
				Buf[9] = 0;
				Buf[L3] = 0;
				Buf[L4] = 0;
				Buf[5] = 0;
				Buf[7] = 0;
				Status = USB_Transfer(device, Buf, ref InBuf);
				if (Status != Pass)
				{
					if (page == 0)
						ShowMsg(device, "FX3 CMD Fail - TMP175 Action", false);
					else
						Msg.Text = "FX3 CMD Fail - TMP175 Action";
				}

				TMP175_Polling(device);
			}

			// The closing step with 0x01 in Buf[2] is sent for both one-byte and two-byte writes.
			Buf[0] = 0x10;
			Buf[1] = 0x00;
			Buf[2] = 0x01;
			Buf[3] = 0x00;
			Buf[4] = 0x00;
			Buf[6] = 0xff;
			Buf[8] = 0;
			Buf[9] = 0;
			Buf[L3] = 0;
			Buf[L4] = 0;
			Buf[5] = 0;
			Buf[7] = 0;
			Status = USB_Transfer(device, Buf, ref InBuf);
			if (Status != Pass)
			{
				if (page == 0)
					ShowMsg(device, "FX3 CMD Fail - TMP175 Action", false);
				else
					Msg.Text = "FX3 CMD Fail - TMP175 Action";
			}

			TMP175_Polling(device);

		}

		/// <summary>
		/// Reads a TMP175 register into Data_out. After the same 0x08, 0x90 and register steps as
		/// TMP175_I2C_W, it sends 0x08 again, then 0x91, then a 0x04 step followed by command 0x8b,
		/// whose reply byte InBuf[1] is the data. For two-byte reads the 0x04 and 0x8b pair repeats
		/// for the low byte. Transfer errors are shown but do not stop the sequence.
		/// </summary>
		private void TMP175_I2C_R(int device, byte Register, bool Data_two_byte, ref int Data_out)
		{
			byte[] Buf = new byte[12];
			byte[] InBuf = new byte[12];
			int Status = Pass;

			Buf[0] = 0x10;
			Buf[1] = 0x00;
			Buf[2] = 0x08;
			Buf[3] = 0x00;
			Buf[4] = 0x00;
			Buf[6] = 0xff;
			Buf[8] = 0;
			Buf[9] = 0;
			Buf[L3] = 0;
			Buf[L4] = 0;
			Buf[5] = 0;
			Buf[7] = 0;
			Status = USB_Transfer(device, Buf, ref InBuf);
			if (Status != Pass)
			{
				if (page == 0)
					ShowMsg(device, "FX3 CMD Fail - TMP175 Action", false);
				else
					Msg.Text = "FX3 CMD Fail - TMP175 Action";
			}

			TMP175_Polling(device);
			Buf[0] = 0x10;
			Buf[1] = 0x90;
			Buf[2] = 0x02;
			Buf[3] = 0x00;
			Buf[4] = 0x00;
			Buf[6] = 0xff;
			Buf[8] = 0;
			Buf[9] = 0;
			Buf[L3] = 0;
			Buf[L4] = 0;
			Buf[5] = 0;
			Buf[7] = 0;
			Status = USB_Transfer(device, Buf, ref InBuf);
			if (Status != Pass)
			{
				if (page == 0)
					ShowMsg(device, "FX3 CMD Fail - TMP175 Action", false);
				else
					Msg.Text = "FX3 CMD Fail - TMP175 Action";
			}

			TMP175_Polling(device);
			Buf[0] = 0x10;
			Buf[1] = Register;
			Buf[2] = 0x02;
			Buf[3] = 0x00;
			Buf[4] = 0x00;
			Buf[6] = 0xff;
			Buf[8] = 0;
			Buf[9] = 0;
			Buf[L3] = 0;
			Buf[L4] = 0;
			Buf[5] = 0;
			Buf[7] = 0;
			Status = USB_Transfer(device, Buf, ref InBuf);
			if (Status != Pass)
			{
				if (page == 0)
					ShowMsg(device, "FX3 CMD Fail - TMP175 Action", false);
				else
					Msg.Text = "FX3 CMD Fail - TMP175 Action";
			}

			TMP175_Polling(device);
			Buf[0] = 0x10;
			Buf[1] = 0x00;
			Buf[2] = 0x08;
			Buf[3] = 0x00;
			Buf[4] = 0x00;
			Buf[6] = 0xff;
			Buf[8] = 0;
			Buf[9] = 0;
			Buf[L3] = 0;
			Buf[L4] = 0;
			Buf[5] = 0;
			Buf[7] = 0;
			Status = USB_Transfer(device, Buf, ref InBuf);
			if (Status != Pass)
			{
				if (page == 0)
					ShowMsg(device, "FX3 CMD Fail - TMP175 Action", false);
				else
					Msg.Text = "FX3 CMD Fail - TMP175 Action";
			}

			TMP175_Polling(device);
			Buf[0] = 0x10;
			Buf[1] = 0x91;
			Buf[2] = 0x02;
			Buf[3] = 0x00;
			Buf[4] = 0x00;
			Buf[6] = 0xff;
			Buf[8] = 0;
			Buf[9] = 0;
			Buf[L3] = 0;
			Buf[L4] = 0;
			Buf[5] = 0;
			Buf[7] = 0;
			Status = USB_Transfer(device, Buf, ref InBuf);
			if (Status != Pass)
			{
				if (page == 0)
					ShowMsg(device, "FX3 CMD Fail - TMP175 Action", false);
				else
					Msg.Text = "FX3 CMD Fail - TMP175 Action";
			}

			TMP175_Polling(device);
			Buf[0] = 0x10;
			Buf[1] = 0x00;
			Buf[2] = 0x04;
			Buf[3] = 0x00;
			Buf[4] = 0x00;
			Buf[6] = 0xff;
			Buf[8] = 0;
			Buf[9] = 0;
			Buf[L3] = 0;
			Buf[L4] = 0;
			Buf[5] = 0;
			Buf[7] = 0;
			Status = USB_Transfer(device, Buf, ref InBuf);
			if (Status != Pass)
			{
				if (page == 0)
					ShowMsg(device, "FX3 CMD Fail - TMP175 Action", false);
				else
					Msg.Text = "FX3 CMD Fail - TMP175 Action";
			}

			TMP175_Polling(device);
			// No TMP175_Polling follows the 0x8b read; the reply in InBuf is used directly.
			Buf[0] = 0x8b;//read I2C
			Buf[1] = 0x00;
			Buf[2] = 0x00;
			Buf[3] = 0x00;
			Buf[4] = 0x00;
			Buf[6] = 0xff;
			Buf[8] = 0;
			Buf[9] = 0;
			Buf[L3] = 0;
			Buf[L4] = 0;
			Buf[5] = 0;
			Buf[7] = 0;
			Status = USB_Transfer(device, Buf, ref InBuf);
			if (Status != Pass)
			{
				if (page == 0)
					ShowMsg(device, "FX3 CMD Fail - TMP175 Action", false);
				else
					Msg.Text = "FX3 CMD Fail - TMP175 Action";
			}

			// When two bytes are expected, the first byte read is the high byte, so 0x19 then 0x00
			// yields 0x1900. A one-byte read stores the byte as it is.
			if (Data_two_byte)
				Data_out = InBuf[1] << 8;
			else
				Data_out = InBuf[1];

			if (Data_two_byte)
			{
				Buf[0] = 0x10;
				Buf[1] = 0x00;
				Buf[2] = 0x04;
				Buf[3] = 0x00;
				Buf[4] = 0x00;
				Buf[6] = 0xff;
				Buf[8] = 0;
				Buf[9] = 0;
				Buf[L3] = 0;
				Buf[L4] = 0;
				Buf[5] = 0;
				Buf[7] = 0;
				Status = USB_Transfer(device, Buf, ref InBuf);
				if (Status != Pass)
				{
					if (page == 0)
						ShowMsg(device, "FX3 CMD Fail - TMP175 Action", false);
					else
						Msg.Text = "FX3 CMD Fail - TMP175 Action";
				}

				TMP175_Polling(device);
				Buf[0] = 0x8b;//read I2C
				Buf[1] = 0x00;
				Buf[2] = 0x00;
				Buf[3] = 0x00;
				Buf[4] = 0x00;
				Buf[6] = 0xff;
				Buf[8] = 0;
				Buf[9] = 0;
				Buf[L3] = 0;
				Buf[L4] = 0;
				Buf[5] = 0;
				Buf[7] = 0;
				Status = USB_Transfer(device, Buf, ref InBuf);
				if (Status != Pass)
				{
					if (page == 0)
						ShowMsg(device, "FX3 CMD Fail - TMP175 Action", false);
					else
						Msg.Text = "FX3 CMD Fail - TMP175 Action";
				}

				Data_out = Data_out | InBuf[1];
			}

			// The closing 0x01 step is sent for both read sizes before the final poll.
			Buf[0] = 0x10;
			Buf[1] = 0x00;
			Buf[2] = 0x01;
			Buf[3] = 0x00;
			Buf[4] = 0x00;
			Buf[6] = 0xff;
			Buf[8] = 0;
			Buf[9] = 0;
			Buf[L3] = 0;
			Buf[L4] = 0;
			Buf[5] = 0;
			Buf[7] = 0;
			Status = USB_Transfer(device, Buf, ref InBuf);
			if (Status != Pass)
			{
				if (page == 0)
					ShowMsg(device, "FX3 CMD Fail - TMP175 Action", false);
				else
					Msg.Text = "FX3 CMD Fail - TMP175 Action";
			}

			TMP175_Polling(device);
		}

		/// <summary>
		/// Repeats status query 0x84 until bit 0x08 of InBuf[2] is set. There is no retry count or
		/// timeout, so the caller stays here until the board reports that bit. A failed query shows
		/// a message, and the loop continues with whatever InBuf holds.
		/// </summary>
		private void TMP175_Polling(int device)
		{
			byte[] Buf = new byte[12];
			byte[] InBuf = new byte[12];
			int Status = Pass;

			while (true)
			{
				Buf[0] = 0x84;
				Buf[1] = 0x00;
				Buf[2] = 0x00;
				Buf[3] = 0x00;
				Buf[4] = 0x00;
				Buf[6] = 0xff;
				Buf[8] = 0;
				Buf[9] = 0;
				Buf[L3] = 0;
				Buf[L4] = 0;
				Buf[5] = 0;
				Buf[7] = 0;
				Status = USB_Transfer(device, Buf, ref InBuf);
				if (Status != Pass)
				{
					if (page == 0)
						ShowMsg(device, "FX3 CMD Fail - TMP175 Action", false);
					else
						Msg.Text = "FX3 CMD Fail - TMP175 Action";
				}
				if ((InBuf[2] & 0x08) == 0x08)
					break;

			}
		}

		/// <summary>
		/// Reads the temperature on the UI thread and shows the returned count times 0.0625. For
		/// example, a raw register of 0x1900 becomes 400 after the shift in Get_Tmp175_SR, and the
		/// label shows 25.
		/// </summary>
		private void Get_Tmp175_btn_Click(object sender, EventArgs e)
		{
			int device;
			int Data = 0;

			device = Check_Bank_Select();
			if (device == 4)
				return;

			Data = Get_Tmp175_SR(device);

			InformationLabel.Text = "Temperature  = " + ((double)(Data * 0.0625)).ToString();
		}

		/// <summary>
		/// Reads register 0x00 as two bytes and shifts right by 4, so the result lies in 0 to 0xFFF
		/// before the caller scales it.
		/// </summary>
		private int Get_Tmp175_SR(int device)
		{
			int Data = 0;

			TMP175_I2C_R(device, 0x00, true, ref Data);
			return (Data >> 4);
		}

		/// <summary>
		/// Starts one background buzzer test per bank, up to four, passing indices 0 to Device-1 as
		/// the device number without calling Check_Bank_Select. Each thread is named after its bank
		/// so the threads can be told apart while debugging.
		/// </summary>
		private void Buzzer_test_btn_Click(object sender, EventArgs e)
		{
			int Device = Bank.Count;

			Clear_display();

			if (Device > 4)
				Device = 4;

			for (int i = 0; i < Device; i++)
			{
				Thread RS = new Thread(Buzzer_test_SR);
				RS.Name = "QC Test Thread Bank " + i.ToString();
				RS.IsBackground = true;
				RS.Start(i);
			}
		}

		/// <summary>
		/// Turns the buzzer on, waits 100 ms, then turns it off. Each step reports its own failure,
		/// and the off command is sent even if the on command failed.
		/// </summary>
		private void Buzzer_test_SR(object device)
		{
			Buzzer_ON_SR(device);
			Thread.Sleep(100);
			Buzzer_OFF_SR(device);
		}

		/// <summary>
		/// Runs the bus test on the UI thread and maps its result to text. Pass, 2, 3 and 4 set
		/// fixed texts; 1, returned on a transfer failure, leaves whatever Bus_Test_SR already put
		/// in Msg or the cleared text.
		/// </summary>
		private void Bus_Test_btn_Click(object sender, EventArgs e)
		{
			int Device = 0;

			Msg.Text = "";
			Device = Check_Bank_Select();
			if (Device == 4)
				return;
			int Status = Bus_Test_SR(Device);

			if (Status == Pass)
				Msg.Text = "Bus Test Pass";
			else if (Status == 2)
				Msg.Text = "Bus Test - LCU L Fail - LCU R Pass";
			else if (Status == 3) 
				Msg.Text = "Bus Test - LCU L Pass - LCU R Fail";
			else if (Status == 4)
				Msg.Text = "Bus Test Fail";
		}

		/// <summary>
		/// Sends reset command 0x03 with Buf[6] 0xff and returns 1, not the transfer status, when
		/// it fails. Bus_Test_SR builds the same frame inline.
		/// </summary>
		private int Reset_LCU_CMD(int device)
		{
			byte[] Buf = new byte[12];
			byte[] InBuf = new byte[12];
			int Status = Pass;

			Buf[0] = 0x03;
			Buf[1] = 0x00;
			Buf[2] = 0x00;
			Buf[3] = 0x00;
			Buf[4] = 0x00;
			Buf[6] = 0xff;
			Buf[8] = 0;
			Buf[9] = 0;
			Buf[L3] = 0;
			Buf[L4] = 0;
			Buf[5] = 0;
			Buf[7] = 0;
			Status = USB_Transfer(device, Buf, ref InBuf);

			if (Status != Pass)
			{
				if (page == 0)
					ShowMsg(device, "SYS CMD Fail - Reset LCU", false);
				else
					Msg.Text = "SYS CMD Fail - Reset LCU";
				return (1);
			}

			return Pass;
		}

		/// <summary>
		/// Tests the 32-bit data path of LCUs 1 and 2. After a reset, each LCU is selected with
		/// 0x07 and, in two rounds, a single bit walks through all 32 positions: round 0 writes the
		/// bit alone and round 1 its complement. Each value is written with Buf[6] 0xfd and read
		/// with 0xfc, and passes only if the read is its bitwise complement. After a second reset
		/// each LCU is read once more and must read all ones. Returns 1 on a transfer error, 4 if
		/// both LCUs failed, 2 if only LCUR failed, 3 if only LCUL failed, else Pass.
		/// </summary>
		private int Bus_Test_SR(int device)
		{
			byte[] Buf = new byte[12];
			byte[] InBuf = new byte[12];
			int Status = Pass;
			byte Select_LCU = 0;
			int Datain_temp = 0x01;
			int Datain;
			int Data_temp = 0;
			bool LCUL = true;
			bool LCUR = true;


			Buf[0] = 0x03;
			Buf[1] = 0x00;
			Buf[2] = 0x00;
			Buf[3] = 0x00;
			Buf[4] = 0x00;
			Buf[6] = 0xff;
			Buf[8] = 0;
			Buf[9] = 0;
			Buf[L3] = 0;
			Buf[L4] = 0;
			Buf[5] = 0;
			Buf[7] = 0;
			Status = USB_Transfer(device, Buf, ref InBuf);

			if (Status != Pass)
			{
				if (page == 0)
					ShowMsg(device, "SYS CMD Fail - Reset LCU", false);
				else
					Msg.Text = "SYS CMD Fail - Reset LCU";
				return (1);
			}

			for (int LCU = 0; LCU < 2; LCU++)
			{
				if (LCU == 0)
					Select_LCU = 1;
				else
					Select_LCU = 2;

				Buf[0] = 0x07;
				Buf[1] = Select_LCU;
				Buf[2] = 0x00;
				Buf[3] = 0x00;
				Buf[4] = 0x00;
				Buf[6] = 0xff;
				Buf[8] = 0;
				Buf[9] = 0;
				Buf[L3] = 0;
				Buf[L4] = 0;
				Buf[5] = 0;
				Buf[7] = 0;
				Status = USB_Transfer(device, Buf, ref InBuf);
				if (Status != Pass)
				{
					if (page == 0)
						ShowMsg(device, "SYS CMD Fail - Select LCU", false);
					else
						Msg.Text = "SYS CMD Fail - Select LCU";
					return (1);
				}

				for (int Round = 0; Round < 2; Round++)
				{
					// The pattern restarts at bit 0 each round, so round 1 covers the same 32
					// positions inverted.
					Datain_temp = 0x01;
					for (int i = 0; i < 32; i++)
					{
						// Example at i = 3: round 0 writes 0x00000008 and expects 0xFFFFFFF7 back;
						// round 1 writes 0xFFFFFFF7 and expects 0x00000008.
						if (Round == 0)
							Data_temp = Datain_temp;
						else
							Data_temp = ~Datain_temp;

						Buf[0] = 0x3f;
						// The 32-bit value goes out little-endian in Buf[1..4]; each cast keeps
						// only the low byte of its shift.
						Buf[1] = (byte)Data_temp;
						Buf[2] = (byte)(Data_temp >> 8);
						Buf[3] = (byte)(Data_temp >> 16);
						Buf[4] = (byte)(Data_temp >> 24);
						Buf[6] = 0xfd;
						Buf[8] = 0;
						Buf[9] = 0;
						Buf[L3] = 0;
						Buf[L4] = 0;
						Buf[5] = 0;
						Buf[7] = 0;

						Status = USB_Transfer(device, Buf, ref InBuf);
						if (Status != Pass)
						{
							if (page == 0)
								ShowMsg(device, "SYS CMD Fail - Get LCU ID", false);
							else
								Msg.Text = "SYS CMD Fail - Get LCU ID";
							return (1);
						}

						Buf[0] = 0x3f;
						Buf[1] = 0x00;
						Buf[2] = 0x00;
						Buf[3] = 0x00;
						Buf[4] = 0x00;
						Buf[6] = 0xfc;
						Buf[8] = 0;
						Buf[9] = 0;
						Buf[L3] = 0;
						Buf[L4] = 0;
						Buf[5] = 0;
						Buf[7] = 0;
						Status = USB_Transfer(device, Buf, ref InBuf);
						if (Status != Pass)
						{
							if (page == 0)
								ShowMsg(device, "SYS CMD Fail - Get LCU ID", false);
							else
								Msg.Text = "SYS CMD Fail - Get LCU ID";
							return (1);
						}

						// Reply bytes InBuf[1..4] are reassembled little-endian, the same order in
						// which the value was sent.
						Datain = (InBuf[4] << 24) | (InBuf[3] << 16) | (InBuf[2] << 8) | InBuf[1];


						if (Data_temp != ~Datain)
						{
							if (LCU == 0)
								LCUL = false;
							else
								LCUR = false;
							// The first mismatch marks this LCU as failed and stops its bit walk;
							// the check below then skips the remaining round.
							break;
						}
						else
						{
							Datain_temp <<= 1;
						}
					}
					// Leaving the round loop here means a failed LCU is not tried with the
					// inverted pattern, while the other LCU still runs both rounds.
					if ((LCU == 0 && LCUL == false) || (LCU == 1 && LCUR == false))
					{
						break;
					}
				}
			}

			// A second reset is sent before the read below, so that read follows a reset rather
			// than the last pattern written.
			Buf[0] = 0x03;
			Buf[1] = 0x00;
			Buf[2] = 0x00;
			Buf[3] = 0x00;
			Buf[4] = 0x00;
			Buf[6] = 0xff;
			Buf[8] = 0;
			Buf[9] = 0;
			Buf[L3] = 0;
			Buf[L4] = 0;
			Buf[5] = 0;
			Buf[7] = 0;
			Status = USB_Transfer(device, Buf, ref InBuf);

			if (Status != Pass)
			{
				if (page == 0)
					ShowMsg(device, "SYS CMD Fail - Reset LCU", false);
				else
					Msg.Text = "SYS CMD Fail - Reset LCU";
				return (1);
			}

			for (int LCU = 0; LCU < 2; LCU++)
			{
				if (LCU == 0)
					Select_LCU = 1;
				else
					Select_LCU = 2;

				Buf[0] = 0x07;
				Buf[1] = Select_LCU;
				Buf[2] = 0x00;
				Buf[3] = 0x00;
				Buf[4] = 0x00;
				Buf[6] = 0xff;
				Buf[8] = 0;
				Buf[9] = 0;
				Buf[L3] = 0;
				Buf[L4] = 0;
				Buf[5] = 0;
				Buf[7] = 0;
				Status = USB_Transfer(device, Buf, ref InBuf);
				if (Status != Pass)
				{
					if (page == 0)
						ShowMsg(device, "SYS CMD Fail - Select LCU", false);
					else
						Msg.Text = "SYS CMD Fail - Select LCU";
					return (1);
				}

				Buf[0] = 0x3f;
				Buf[1] = 0x00;
				Buf[2] = 0x00;
				Buf[3] = 0x00;
				Buf[4] = 0x00;
				Buf[6] = 0xfc;
				Buf[8] = 0;
				Buf[9] = 0;
				Buf[L3] = 0;
				Buf[L4] = 0;
				Buf[5] = 0;
				Buf[7] = 0;
				Status = USB_Transfer(device, Buf, ref InBuf);
				if (Status != Pass)
				{
					if (page == 0)
						ShowMsg(device, "SYS CMD Fail - Get LCU ID", false);
					else
						Msg.Text = "SYS CMD Fail - Get LCU ID";
					return (1);
				}

				Datain = (InBuf[4] << 24) | (InBuf[3] << 16) | (InBuf[2] << 8) | InBuf[1];

				// ~Datain is 0 only when Datain is 0xFFFFFFFF, so any 0 bit marks the LCU as
				// failed, even one that passed the walk above.
				if ((~Datain) != 0x00)
				{
					if (LCU == 0)
						LCUL = false;
					else
						LCUR = false;
				}

			}

			// The double failure is checked first, so it gives 4 rather than 2 or 3.
			if ((LCUL == false) && (LCUR == false))
				return (4);
			else if (LCUR == false)
				return (2);
			else if (LCUL == false)
				return (3);
			else
				return Pass;
		}

		/// <summary>
		/// Always addresses device 0, regardless of the bank selection. It sends 0x07 with argument
		/// 0x03, then 0x03 with 0xff and 0x0a with Buf[3] 0x01 using Buf[6] 0xfd, and after that
		/// polls command 0x88 every 10 ms until InBuf[1] reads 0x52. It runs on the UI thread, so
		/// the form does not handle other events while it waits.
		/// </summary>
		private void HD_LED_btn_Click(object sender, EventArgs e)
		{
			int Device = 0;
			byte[] Buf = new byte[12];
			byte[] InBuf = new byte[12];
			int Status = Pass;
			byte[] Data_Out = new byte[32 * 1024 * 3];

			// The button is re-enabled only when polling ends with 0x52; the failure paths leave
			// it disabled.
			HD_LED_btn.Enabled = false;
			Device = 0;
			InformationLabel.Text = "";

			Buf[0] = 0x07;
			Buf[1] = 0x03;
			Buf[2] = 0x00;
			Buf[3] = 0x00;
			Buf[4] = 0x00;
			Buf[6] = 0xff;
			Buf[8] = 0;
			Buf[9] = 0;
			Buf[L3] = 0;
			Buf[L4] = 0;
			Buf[5] = 0;
			Buf[7] = 0;
			Status = USB_Transfer(Device, Buf, ref InBuf);
			if (Status != Pass)
			{
				if (page == 0)
					ShowMsg(Device, "SYS CMD Fail - Select LCU", false);
				else
					Msg.Text = "SYS CMD Fail - Select LCU";
			}
			else
			{
				Buf[0] = 0x03;
				Buf[1] = 0xff;
				Buf[2] = 0x00;
				Buf[3] = 0x00;
				Buf[4] = 0x00;
				Buf[6] = 0xfd;
				Buf[8] = 0;
				Buf[9] = 0;
				Buf[L3] = 0;
				Buf[L4] = 0;
				Buf[5] = 0;
				Buf[7] = 0;
				Status = USB_Transfer(Device, Buf, ref InBuf);
				if (Status != Pass)
				{
					if (page == 0)
						ShowMsg(Device, "SYS CMD Fail - Select LCU", false);
					else
						Msg.Text = "SYS CMD Fail - Select LCU";
				}
				else
				{
					Buf[0] = 0x0a;
					Buf[1] = 0x00;
					Buf[2] = 0x00;
					Buf[3] = 0x01;
					Buf[4] = 0x00;
					Buf[6] = 0xfd;
					Buf[8] = 0;
					Buf[9] = 0;
					Buf[L3] = 0;
					Buf[L4] = 0;
					Buf[5] = 0;
					Buf[7] = 0;
					Status = USB_Transfer(Device, Buf, ref InBuf);
					if (Status != Pass)
					{
						if (page == 0)
							ShowMsg(Device, "SYS CMD Fail - DoCommand", false);
						else
							Msg.Text = "SYS CMD Fail - DoCommand";
					}
					else
					{
						while (true)
						{
							byte data = 0x42;
							// When Polling_FX3_CB is checked, WaitLcuReady runs first and a 0x52
							// result is copied into InBuf[1] before the 0x88 query is sent.
							if (Polling_FX3_CB.Checked)
							{
								WaitLcuReady(Device, out data, 1);
								if (data == 0x52)
									InBuf[1] = data;
							}

							Buf[0] = 0x88;
							Buf[1] = 0x00;
							Buf[2] = 0x00;
							Buf[3] = 0x00;
							Buf[4] = 0x00;
							Buf[6] = 0xfe;
							Buf[8] = 0;
							Buf[9] = 0;
							Buf[L3] = 0;
							Buf[L4] = 0;
							Buf[5] = 0;
							Buf[7] = 0;
							Status = USB_Transfer(Device, Buf, ref InBuf);
							if (Status != Pass)
							{
								if (page == 0)
									ShowMsg(Device, "SYS CMD Fail - Check LCU Busy", false);
								else
									Msg.Text = "SYS CMD Fail - Check LCU Busy";
								return;
							}
							else
							{
								// 0x52 in InBuf[1] ends the loop; any other value waits 10 ms and
								// asks again, with no limit on the number of tries.
								if (InBuf[1] == 0x52)
									break;
							}
							Thread.Sleep(10);
						}
							
						HD_LED_btn.Enabled = true;
					}
				}
			}
		}
	}
}
