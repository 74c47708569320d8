/*
 * Describes one address range by its inclusive start and end addresses and gives the byte count it
 * covers.
 */
namespace Ipe300Common
{
	public class ChecksumZone
	{
		private long _startAddress;
		public long StartAddress
		{
			get { return _startAddress; }
			set { _startAddress = value; }
		}

		private long _endAddress;
		public long EndAddress
		{
			get { return _endAddress; }
			set { _endAddress = value; }
		}

		/// <summary>
		/// The count includes both ends: start 0x1000 and end 0x10FF give 0x100 (256); the
		/// parameterless constructor leaves both addresses zero, which gives 1.
		/// </summary>
		public int Length
		{
			get { return (int)(_endAddress - _startAddress + 1); }
		}

		public ChecksumZone(long startAddress, long endAddress)
		{
			_startAddress = startAddress;
			_endAddress = endAddress;
		}

		public ChecksumZone()
		{
		}
	}
}
