/*
 * Describes one image file: its folder and name, a sequence number, size, start, end and position
 * addresses, a format label, and checksum, CRC, MD5 and SHA256 texts, all kept as settable
 * properties that compute nothing else. Addresses are stored as hex strings. Each *Dec property
 * converts between that text and a long on every read or write, so the string and numeric views
 * always hold the same value.
 */
namespace DorreVex
{
	public class ImageFileInfo
	{
		public ImageFileInfo()
		{
		}

		#region P A T H    ( O K )
		private int _number;
		private string _path = string.Empty;

		/// <summary>
		/// Joins folder and name with a backslash; with both left at their empty defaults the
		/// result is a lone backslash.
		/// </summary>
		public string FullPath
		{
			get	{
				return string.Format(
					"{0}\\{1}", _path, _filename);
			}
		}

		public string Path { get { return _path; } set { _path = value; } }
		#endregion

		#region F I L E    N A M E    ( O K )
		private string _filename = string.Empty;

		public string FileName { get { return _filename; } set { _filename = value; } }
		#endregion

		public int Number { get { return _number; } set { _number = value; } }

		#region S I Z E    ( O K )
		private long _length;

		public long Length { get { return _length; } set { _length = value; } }
		#endregion

		#region S T A R T    A D D R E S S    ( O K )
		private string _start = string.Empty;   

        // Address String to Decimal 값을 계산한다.
		public long StartDec
		{
			// Parses the stored text in base 16, so "1000" reads as 4096; the text must hold only
			// hex digits, with an optional 0x prefix.
			get { return System.Convert.ToInt64(_start, 16); }
			// Writes uppercase hex with no prefix, so 4096 is stored as "1000" and -1 as sixteen F
			// characters, which parse back to -1.
			set { _start = value.ToString("X"); }
		}

        // String Start = 0x 78563412
        public string Start { get { return _start; } set { _start = value; } }
		#endregion

		#region E N D    A D D R E S S    ( O K )
		private string _end = string.Empty;

		public long EndDec
		{
			get { return System.Convert.ToInt64(_end, 16); }
			set { _end = value.ToString("X"); }
		}
		public string End { get { return _end; } set { _end = value; } }
		#endregion

		#region F O R M A T
		private string _format = string.Empty;

		public string Format { get { return _format; } set { _format = value; } }
		#endregion

		#region P O S I T I O N    ( O K )
		private string _position = string.Empty;

		public long PositionDec
		{
			get { return System.Convert.ToInt64(_position, 16); }
			set { _position = value.ToString("X"); }
		}
		public string Position { get { return _position; } set { _position = value; } }
		#endregion

		#region C H E C K S U M    ( O K )
		private string _sourcefile_totalsum = string.Empty;

		public string Checksum { get { return _sourcefile_totalsum; } set { _sourcefile_totalsum = value; } }
		#endregion

		#region C R C 1 6 / 3 2    ( O K )
		private string _sourcefile_crc16_32 = string.Empty;

		public string CRC16_32 { get { return _sourcefile_crc16_32; } set { _sourcefile_crc16_32 = value; } }
		#endregion

		#region M D 5    ( O K )
		private string _sourcefile_md5 = string.Empty;

		public string MD5 { get { return _sourcefile_md5; } set { _sourcefile_md5 = value; } }
		#endregion

		#region S H A 2 5 6    ( O K )
		private string _sourcefile_sha256 = string.Empty;

		public string SHA256 { get { return _sourcefile_sha256; } set { _sourcefile_sha256 = value; } }
		#endregion
	}
}
