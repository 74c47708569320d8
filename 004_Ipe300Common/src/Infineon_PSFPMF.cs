/*
 * Converts a text file of hexadecimal addresses and binary 16-bit values into a fixed-size binary
 * image. The image is first filled with the unused byte value; then each data line is either
 * written straight to a mapped offset or, in the config-table format, collected per config and
 * later laid out as key/value tables with counts and a lock word. checkFormat is a separate static
 * probe that tells which marker layout a file uses. Progress, errors and yes/no questions go out
 * through events, and a shared cancel flag stops both the fill pass and the parse pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Text.RegularExpressions;

using Ipe300Common;

namespace Ipe300Common
{
	/// <summary>
	/// Holds per-run state in the convert info and cancel flag, but keeps the parsed tables and
	/// MaxAddress in static fields shared by every instance.
	/// </summary>
	public class Infineon_PSFPMF : IUserDataConverter
	{

		private UserDataConvertInfo _convertInfo;
		/// <summary>
		/// Volatile so that cancelConvert, called from another thread, is seen by the running
		/// loops; show_message_box_convert_error and the interactive prompts also set it.
		/// </summary>
		private volatile bool _cancelConverter = false;

		public const bool DBG_ADDR = false;
		//reporting the address read error result
		public const bool DBG_PERF = false;
		//debbing performance
        public const bool DBG_checkformat = false;
        public const bool DBG_STR = false;
        public const bool DBG = false;
		public event Action<int> OnConvertProgressChanged;
		public event Action<bool> OnConvertEnd;
		public event Action<string> OnMessageBoxShowed;
		/// <summary>
		/// The handler's answer decides whether a line with an address outside the 4/5/9 regions is
		/// skipped or ends the run; with no handler subscribed the answer stays Cancel and the run
		/// stops.
		/// </summary>
		public event Func<string, DialogResult> OnMessageBoxYesNoShowed;

		public Infineon_PSFPMF(UserDataConvertInfo convertInfo)
		{
			_convertInfo = convertInfo;
			// Static, so the last instance constructed sets the length reported by the overflow
			// message helpers for all instances.
			MaxAddress = _convertInfo.BufferInfo.LengthInByte;
		}

		public string SourcefilePath { get { return "sss"; } }

		#region For Config Region
		/// <summary>
		/// Used only on upper-cased text, so "ID", "XV" and "DATA" are split out together with
		/// spaces, leaving the number and "CONFIG" tokens.
		/// </summary>
		private string[] _xv_id_config_sperater = new string[] { "ID", "XV", "DATA", " " };
		private System.Globalization.CultureInfo _provider = System.Globalization.CultureInfo.InvariantCulture;
        public bool FormatSelected = false;
		public class PMF_Config
		{
			public PMF_Config()
			{
			}
		}
		#endregion

		#region XN, ID, Data Verify Region
		public static ulong MaxAddress = 0;
		private static readonly string KEYWORD_SYSTEM = "//%SYSTEM";
		private static readonly string KEYWORD_SYSTEM_END = "//%SYSTEM_END";
		private static readonly string KEYWORD_CONFIG = "//%CONFIG_TABLE";
		private static readonly string KEYWORD_CONFIG_END = "//%CONFIG_TABLE_END";


        private static Dictionary<UInt16, UInt16>[] _xvData;
        public static Dictionary<UInt16, UInt16>[] xvnData {
            get { return _xvData; }
        }
        private static Dictionary<UInt16, UInt16>[] _idData;
        public static Dictionary<UInt16, UInt16>[] idnData {
            get { return _idData; }
        }
        private static List<Dictionary<UInt16, UInt16>> _Config; // config numbers in the file are one-based

		/// <summary>
		/// Returns 0, 1 or 2. It reads until //%SYSTEM_END, so config-table markers count only if
		/// they appear before that line. Each marker must fill a whole line exactly, with no
		/// surrounding spaces. A read error is logged and the flags found so far are still
		/// evaluated.
		/// </summary>
		public static int checkFormat(string filePath)
		{
			StreamReader file = new StreamReader(filePath);
			bool sysbeg = false, sysend = false, cfgbeg = false, cfgend = false;
			string str; 
			int fmt = 0;
			try
			{
				while (!file.EndOfStream)
				{
					str = file.ReadLine();
                    // 0:							not multi
                    // 1: has //%SYSTEM and //%SYSTEM_END		multi format 1
                    // 2: also has //%CONFIG_TABLE and //%CONFIG_TABLE_END		multi format 2 (new created)
					if (!sysbeg)
					{
						if (str.Equals(KEYWORD_SYSTEM))
						{
							sysbeg = true;
							continue;

						}
					}
					if (!sysend)
					{
						if (str.Equals(KEYWORD_SYSTEM_END))
						{
							sysend = true;
							break;
						}
					}
				    if (!cfgbeg)
					{
						if (str.Equals(KEYWORD_CONFIG))
						{
							cfgbeg = true;
							continue;

						}
					}
					if (!cfgend)
					{
						if (str.Equals(KEYWORD_CONFIG_END))
						{
							cfgend = true;
						}
					}					
				}
				file.Close();
			}
			catch (Exception han)
			{
				ErrorManager.write(han);
			}
			finally
			{
				if (file != null) file.Close();
			}
			fmt = 0;
			if (sysbeg && sysend)
			{
                if (cfgbeg && cfgend) fmt = 2; else fmt = 1; // fmt=1 when just sysbeg && sysend
                return fmt;

			}
			else	return 0;
		}

		/// <summary>
		/// Returns false at the first character whose code is above 127; an empty string counts as
		/// ASCII.
		/// </summary>
		private static bool IsAsciiString(string str)
		{
			bool all_ascii = true;
			char[] test = str.ToCharArray();
			for (int i = 0; i < test.Length; i++)
			{
				if (test[i] < 0 || test[i] > 127)
				{
					all_ascii = false;
					break;
				}
			}
			return all_ascii;
		}
		#endregion

		/// <summary>
		/// Runs the fill pass and then the parse pass, and stops at the first one that fails.
		/// OnConvertEnd fires in every case, carrying the outcome.
		/// </summary>
		public void convert()
		{
			bool convert_success = false;

			if (createDefautBinFile())
			{
				if (startConvert())
				{
					// after convert "source" to "target", will convert & load to "target"
					_convertInfo.SourcePath = _convertInfo.DestinationPath;

					convert_success = true;
				}
			}

			if (OnConvertEnd != null)
				OnConvertEnd(convert_success);
		}

		public void cancelConvert()
		{
			_cancelConverter = true;
		}

		#region Conversion Util
		/// <summary>
		/// The message shows the static MaxAddress as the total length, whatever value is passed in
		/// maxaddress.
		/// </summary>
		private static string show_address_data_overflow_string(UInt64 address, UInt64 datalen, UInt64 maxaddress)
		{
			string str = "";
			str = "Assigned data length = " + datalen + " from address " + address + " (0x" + address.ToString("X") + ")\n" +
				   "exceeds total length " + MaxAddress + " (0x" + MaxAddress.ToString("X") + ")!";

			return str;

		}

		private static string show_address_overflow_string(UInt64 address, UInt64 maxaddress)
		{
			string str = "";
			str = "Assigned address = " + address + " (0x" + address.ToString("X") + ")\n" +
				   "exceeds total length " + MaxAddress + " (0x" + MaxAddress.ToString("X") + ")!";

			return str;

		}

		/// <summary>
		/// Besides informing the user, it sets the cancel flag, so any loop that tests the flag
		/// stops after the current line.
		/// </summary>
		private void show_message_box_convert_error(string error_Message)
		{
			if (OnMessageBoxShowed != null)
				OnMessageBoxShowed(error_Message);

			_cancelConverter = true;
		}

		/// <summary>
		/// The whole string must be hex digits; "1A2f" gives 0x1A2F and true, while "0x1A" gives 0
		/// and false. More than 16 digits throws from Convert.ToUInt64.
		/// </summary>
		public bool getHexStringAddress(string test, out UInt64 address)
		{
			if (Regex.IsMatch(test, @"\A\b[0-9a-fA-F]+\b\Z"))
			{
				address = Convert.ToUInt64(test, 16);
				return true;
			}
			else
			{
				address = 0x00000000;
				return false;
			}
		}

		/// <summary>
		/// Spaces are removed before the test, so "AB 12" passes as "AB12"; on failure the error
		/// also cancels the conversion.
		/// </summary>
		public bool veryfy_line_isvalue(string str, ulong lineNo)
		{
			if (Regex.IsMatch(str.Replace(" ", ""), @"\A\b[0-9a-fA-F]+\b\Z"))
			{

				return true;
			}
			else
			{
				show_message_box_convert_error(string.Format(Properties.Resources.DataContentError, lineNo, str));

				return false;
			}
		}

		/// <summary>
		/// Example: "//xv3 data config 2" becomes "//XV3 DATA CONFIG 2" and splits to "//", "3",
		/// "CONFIG", "2", giving th = 3 and the_config = 1, the zero-based index. A final "-", a
		/// last token that is not a number, or no "CONFIG" before it gives -1, which means not
		/// mapped.
		/// </summary>
		private void get_xvid_configMapping(string str, out int th, out int the_config)
		{
			th = 0;
			the_config = 0;
			int t;

			str = str.ToUpper().Trim();
			string[] splitString = str.Split(_xv_id_config_sperater, StringSplitOptions.RemoveEmptyEntries);
			th = Convert.ToInt32(splitString[1]);
			if (!splitString[splitString.Length - 1].Equals("-") && splitString[splitString.Length - 2].Equals("CONFIG"))
			{
				the_config = int.TryParse(splitString[splitString.Length - 1], System.Globalization.NumberStyles.Number, _provider, out t) ? t - 1 : -1;
			}
			else
			{
				the_config = -1;
			}
		}

		/// <summary>
		/// Parses the source line by line into the image that createDefautBinFile made, so it must
		/// run after that method. It opens the destination with FileMode.Open and overwrites only
		/// words at computed offsets.
		/// </summary>
		private bool startConvert()
		{
			// getting formatted text file
			_xvData = new Dictionary<ushort, ushort>[8];
			_idData = new Dictionary<ushort, ushort>[4];

			_Config = new List<Dictionary<ushort, ushort>>();

			// Twelve empty configs are made up front; a //%CONFIG_MULTI line with a higher number
			// grows the list further down.
			for (int i = 0; i < 12; i++)
			{
                _Config.Add(new Dictionary<ushort, ushort>());
				if (i < 8) _xvData[i] = new Dictionary<ushort, ushort>();
				if (i < 4) _idData[i] = new Dictionary<ushort, ushort>();
			}

			string[] keyWord = new string[4] { "id", "xv", "Data", "Config" };
			// Entries start at 0, so any xv or id with no line in the config table maps to config
			// 1 (index 0); only -1 excludes it.
			int[] xvToConfig = new int[8], // xv1..8
				    idToConfig = new int[4]; // id1..4
			bool result = false, commentFlag = false, cfgFlag = false;
			StreamReader readData = null;
			FileStream targetFileStream = null;

			string strLine;
			List<uint[]> dataBuff = new List<uint[]>();
			ulong lineNo = 0;
			int confignum = 0;

			ushort Info_Lock = 0;  // xv1..8 in bits 0-7, id1..4 in bits 8-11
			DialogResult button_no = DialogResult.Cancel;

			try
			{
				readData = new StreamReader(_convertInfo.SourcePath);
				targetFileStream = new FileStream(_convertInfo.DestinationPath, FileMode.Open, FileAccess.ReadWrite);

				do
				{
					// Lines are trimmed, so indented markers and data are still recognised; an
					// exhausted reader returns null here, and the resulting exception reaches the
					// outer catch.
					strLine = readData.ReadLine().Trim();
					lineNo++;
					if (strLine.Length==0) continue;  // empty line
					if (strLine.StartsWith("//"))
					{
						// means comment, must discard
						if (strLine.StartsWith(KEYWORD_SYSTEM_END))
						{
                                    break;

						}
                        if (RunTimeInfo.FileFormatLoaded == DorreVex.FileFormat.Universal2L_CR) // New created file Format
                        {
                            // //%CONFIG_TABLE_END also starts with //%CONFIG_TABLE, so both
                            // markers enter here and the exact comparison tells them apart.
                            if (strLine.StartsWith(KEYWORD_CONFIG)) 
                            {
                                strLine = strLine.ToUpper().Trim();
                                if (strLine.Equals(KEYWORD_CONFIG) )       cfgFlag = true;
                                else if (strLine.Equals(KEYWORD_CONFIG_END))    cfgFlag = false;
                            }
                            else if (cfgFlag) // within  CONFIG_TABLE
                            {
                                if (strLine.StartsWith("//xv"))
                                {
                                    int th_value, the_config_value;
                                    get_xvid_configMapping(strLine, out th_value, out the_config_value);
                                    // The xv number in the line must be 1 to 8; any other value
                                    // throws an index error, which ends the run through the outer
                                    // catch.
                                    xvToConfig[th_value - 1] = the_config_value;
                                }
                                else if (strLine.StartsWith("//id"))
                                {
                                    int th_value, the_config_value;
                                    get_xvid_configMapping(strLine, out th_value, out the_config_value);
                                    idToConfig[th_value - 1] = the_config_value;
                                }
                            }
                            else if (strLine.StartsWith("//%CONFIG_MULTI//"))
                            {
                                bool success = false;
                                string[] middle_string = strLine.ToUpper().Split(_xv_id_config_sperater, StringSplitOptions.RemoveEmptyEntries);
                                // If the marker has no "CONFIG n" ending, confignum keeps its
                                // previous value, so the data lines that follow go to the last
                                // active config.
                                if (middle_string[middle_string.Length - 2].Equals("CONFIG"))
                                {
                                    success = int.TryParse(middle_string[middle_string.Length - 1], System.Globalization.NumberStyles.Number, _provider, out confignum);
                                    if (!success) { confignum = 0; continue; }
                                }
                                // Example: confignum 15 with 12 configs adds three dictionaries,
                                // so index 14 exists when data is stored.
                                if (_Config.Count < confignum) // config numbers may not be ordered, expand the list accordingly
                                {
                                    System.Console.WriteLine("_Config has {0} dictionary(ies), assinging [{1}]th", _Config.Count, confignum);
                                    int Dif = confignum - _Config.Count;
                                    for (int k = 0; k < Dif; k++)
                                    {
                                        _Config.Add(new Dictionary<ushort, ushort>());
                                    }

                                }
                            }
                            else if (strLine.StartsWith("//%CONFIG_MULTI_END")) // single config end
                            {
                                // Resetting to 0 sends the data lines that follow back to direct
                                // writes into the image.
                                confignum = 0;
                            }
                        }

					}
					else
					{
						int Address = 0;
						bool isAdress = false;
						string[] separator = new string[] { "  ", "\t" };
						// Fields are separated by two spaces or a tab, so single spaces inside the
						// binary value stay in the field and are removed before parsing.
						string[] splitString = strLine.Split(separator, StringSplitOptions.RemoveEmptyEntries);
						try
						{
							// A first field that is not hex leaves isAdress false, and the line is
							// skipped without any message.
							isAdress = Int32.TryParse(splitString[0], System.Globalization.NumberStyles.HexNumber, _provider, out Address);
						}
						catch (Exception han)
						{
							DialogResult dr;
							ErrorManager.write(han);
							string str = string.Format("Acquring line[{0}] data content error, would you like to continue?", lineNo);
							dr = MessageBox.Show(str, "Error", MessageBoxButtons.YesNo, MessageBoxIcon.Error);
							if (dr == DialogResult.No)
							{
								_cancelConverter = true;
								break;
							}
					    }

						if (isAdress)
						{
							Int64 address;
							// Because the line is trimmed, this tests the first hex digit of the
							// address.
							if ( !(strLine.StartsWith("4") || strLine.StartsWith("5") || strLine.StartsWith("9")))
							{
								if (OnMessageBoxYesNoShowed != null)
									button_no = OnMessageBoxYesNoShowed(
										string.Format("Line[{0}]: Address=0x{1} which is invalid (not in region of 0x4xxx/0x5xxx/0x9xxx), will skip this line.\nDo you want to continue?",lineNo, splitString[0]));
								
										
								if (button_no == DialogResult.No || button_no == DialogResult.Cancel)
								{
									_cancelConverter = true;
									break;
								}

                                string str = string.Format("\n\t\tInfineon Format Incorrect: Line[{0}]:[{1}]\n\t\tUser Pressed Yes, chose to continue using the file.", lineNo, strLine);
                                LogManager.write(str);

							}
							else
							{
								// Example: 0x4100 & 0xBFFF = 0x0100, times 2 gives byte offset
								// 0x200. Above 0x9E00, 0x9F00 | 0x5000 = 0xDF00, & 0x5FFF =
								// 0x5F00, times 2 gives 0xBE00.
								address = Address > 0x9E00 ? ((Address | 20480) & 24575) * 2 : (Address & 49151) * 2;

								UInt16 DataPro = 0;
								try
								{
									// The value is read in base 2, so "0000 0001 0010 0011"
									// becomes 0x0123; more than 16 digits, or any digit other than
									// 0 or 1, lands in the catch.
									DataPro = Convert.ToUInt16(splitString[1].Replace(" ", ""), 2);
								}
								catch (Exception)
								{
									DialogResult dr;
									string msg;
									msg = string.Format("Line:[{2}]Acquring address[0x{0}({1})] data content error, would you like to continue?", address, Address, lineNo);
									dr = MessageBox.Show(msg, "Error", MessageBoxButtons.YesNo, MessageBoxIcon.Error);
									// Answering Yes keeps DataPro at 0, and that zero is still
									// stored for the address.
									if (dr == DialogResult.No)
									{
										_cancelConverter = true;
										break;
									}
								}

								if (confignum != 0 && RunTimeInfo.FileFormatLoaded == DorreVex.FileFormat.Universal2L_CR) // NEW created formaat
								{
									// Stored under the raw file address, not the mapped offset. A
									// repeated address within one config makes Add throw, and the
									// outer catch turns that into a failed conversion.
									_Config[confignum - 1].Add( (UInt16)Address, DataPro);
								}
								else
								{
                                    setWordData(targetFileStream, address, DataPro);
								}
                                if(confignum!=0) System.Console.WriteLine(strLine + " " + DataPro.ToString("x4"));
							}
						}
					}
				} while (!readData.EndOfStream && !_cancelConverter);

				if (_cancelConverter)
				{
					return false;
				}

                // Each xv table takes 512 bytes from 0xC000: keys in its first 256 bytes and
                // values in the second. Its entry count goes at 0xD800 + 2i.
                for (int i = 0; i < 8; i++) // xv numbers
                {
                    if (xvToConfig[i] != -1)
                    {
                        // The xv table and the config share the same dictionary object, so xvnData
                        // shows the config's contents.
                        _xvData[i] = _Config[xvToConfig[i] ];
                        if (_xvData[i].Count > 0)
                        {
                        int count = 0;
                        foreach(UInt16 tha in _xvData[i].Keys )
                        {
                                         setWordData(targetFileStream, 49152 + i * 512 + 2 * count, tha);
                                         setWordData(targetFileStream, 49408 + i * 512 + 2 * count, _xvData[i][tha]);
                            count++;
                        }
                        setWordData(targetFileStream, 55296 + 2 * i, (UInt16)(_xvData[i].Count) );
                        // The lock bit is set only when the table has entries; for example,
                        // entries in xv2 and id1 give 0x0102.
                        Info_Lock |= (ushort)(1 << i);
                    }
                    }
                }
                // The id tables follow the same layout from 0xD000, with counts at 0xD810 + 2i.
                for (int i = 0; i < 4; i++) // id numbers
                {
                    if (idToConfig[i] != -1)
                    {
                        _idData[i] = _Config[idToConfig[i]];
                        if (_idData[i].Count > 0)
                        {
                            int count = 0;
                            foreach (UInt16 tha in _idData[i].Keys)
                            {
                                         setWordData(targetFileStream, 53248 + i * 512 + 2 * count, tha);
                                         setWordData(targetFileStream, 53504 + i * 512 + 2 * count, _idData[i][tha]);

                                count ++;
                            }
                            setWordData(targetFileStream, 55312 + 2 * i, (UInt16)(_idData[i].Count));

                            Info_Lock |= (ushort)(1 << (i + 8));
                        }
                    }
                }
                // Written on every run that reaches this point; it is 0 when no table has entries,
                // as in formats other than the config-table one.
                setWordData(targetFileStream, 55320, Info_Lock);

				if (!_cancelConverter) result = true;
			}
			catch (Exception han)
			{
				if (OnMessageBoxShowed != null)
					OnMessageBoxShowed(Properties.Resources.CreateFileError + han.ToString());

				System.Diagnostics.Debug.WriteLine("lineNo={0}",lineNo);
				System.Diagnostics.Debug.WriteLine(han.ToString());
			}
			finally
			{
				if (readData != null) readData.Close();
				if (targetFileStream != null) targetFileStream.Close();
			}

			return result;
		}
		
		/// <summary>
		/// Creates or truncates the destination and writes exactly LengthInByte copies of the
		/// unused byte value, in 1 MiB blocks. A last partial block is written byte by byte.
		/// Cancelling stops the loop and returns false, leaving a shorter file.
		/// </summary>
		private bool createDefautBinFile()
		{
			FileStream targetFileStream = new FileStream(
				_convertInfo.DestinationPath, FileMode.Create, FileAccess.Write);
			BinaryWriter binWriter = new BinaryWriter(targetFileStream,
				Encoding.Unicode);

			bool result = false;
			UInt64 targetTotalLength = _convertInfo.BufferInfo.LengthInByte;

			try
			{
				UInt64 xUnitLength = 1048576;
				// create a pre-filled array
				byte[] bufferToWrite = new byte[xUnitLength];
				for (int i = 0; i < bufferToWrite.Length; i++) bufferToWrite[i] = _convertInfo.UnusedByteValue;

				UInt64 index = 0;
				while (index < targetTotalLength & !_cancelConverter)
				{
					if (index + xUnitLength <= targetTotalLength)
					{
						binWriter.Write(bufferToWrite, 0, bufferToWrite.Length);
					}
					else
					{
						for (UInt64 i = index; i < targetTotalLength; i++)
							binWriter.Write(_convertInfo.UnusedByteValue);
					}

					if (OnConvertProgressChanged != null)
						OnConvertProgressChanged((int)(index * 100 / targetTotalLength));
					index += xUnitLength;
				}


				if (!_cancelConverter) result = true;
			}
			catch (Exception han)
			{
				if (OnMessageBoxShowed != null)
					OnMessageBoxShowed(Properties.Resources.ConvertFileError + han.ToString());

				System.Diagnostics.Debug.Write(han.ToString());
			}

			if (binWriter != null)		binWriter.Close();
			if (targetFileStream != null)	targetFileStream.Close();

			return result;
		}

		private void setData(FileStream targetFileStream, long address, List<char[]> dataList)
		{
			targetFileStream.Position = address;

			for (int i = 0; i < dataList.Count; i++)
			{
				for (int j = 0; j < dataList[i].Length; j++)
				{
					targetFileStream.WriteByte((byte)dataList[i][j]);
				}
			}
		}

		/// <summary>
		/// Writes two bytes at an absolute position, in the machine's byte order as BitConverter
		/// gives it (low byte first on x86/x64).
		/// </summary>
		private void setWordData(FileStream targetFileStream, long address, UInt16 data)
		{
			targetFileStream.Position = address;
			targetFileStream.Write(BitConverter.GetBytes(data), 0,2);
		}

		/// <summary>
		/// Only the low byte of each uint is written, because of the cast; the lists are written
		/// one after another from the given position.
		/// </summary>
		private void setData_uint(FileStream targetFileStream, long address, List<uint[]> dataList)
		{
			targetFileStream.Position = address;

			for (int i = 0; i < dataList.Count; i++)
			{
				for (int j = 0; j < dataList[i].Length; j++)
				{
					targetFileStream.WriteByte((byte)dataList[i][j]);
				}
			}
		}
		#endregion

		#region Log Util
		public static class Log
		{
			/// <summary>
			/// Writes the file name, line and method of the trace's top frame, followed by the
			/// formatted text, to the debug output.
			/// </summary>
			public static void D(System.Diagnostics.StackTrace st, string format, params string[] args)
			{
				System.Diagnostics.StackFrame frame = st.GetFrame(0);
				System.Diagnostics.Debug.WriteLine("[{0}][#{1}][{2}()]:{3}", Path.GetFileName(frame.GetFileName()), frame.GetFileLineNumber(), frame.GetMethod().Name, string.Format(format, (object[])args));
			}
		}
		#endregion

		#region Message Box Util
		public class ConvertMessageBox : Form
		{
			private System.Windows.Forms.Label lblMessage;
			private System.Windows.Forms.Button button1;
			private System.Windows.Forms.Button button2;
			private System.Windows.Forms.Button button3;

			public ConvertMessageBox() { }
			/// <summary>
			/// Each button closes the dialog with its own result: OK, Cancel or No.
			/// </summary>
			public ConvertMessageBox( string message, 
										string buttonText1, 
										string buttonText2, 
										string buttonText3)
			{
				lblMessage.Text = message;
				button1.Text = buttonText1;
				button2.Text = buttonText2;
				button3.Text = buttonText3;

				button1.DialogResult = DialogResult.OK;
				button2.DialogResult = DialogResult.Cancel;
				button3.DialogResult = DialogResult.No;
			}
		}
		#endregion
	}
}
