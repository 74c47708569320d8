/*
 * Records one eMMC partition's number, start, length and position as plain long values, with none
 * of the hex-string conversion that the image-file records use.
 */
using System.Collections.Generic;

namespace DorreVex
{
	public class eMMCPartitionSetting
	{
        private int _number;

        public int Number { get { return _number; } set { _number = value; } }

        #region S T A R T    ( O K )
        private long _start;

        public long Start { get { return _start; } set { _start = value; } }
        #endregion

        #region L E N G T H    ( O K )
        private long _length;

        public long Length { get { return _length; } set { _length = value; } }
        #endregion

        #region P O S I T I O N    ( O K )
        private long _position;

        public long Position { get { return _position; } set { _position = value; } }
        #endregion

        /// <summary>
        /// Creates a new list on each call, so a caller can add to it without affecting later
        /// calls.
        /// </summary>
        public List<string> getLogMessage()
        {
            List<string> retValue = new List<string>();

            retValue.Add(
                string.Format(
                "\t\t{0} : LUN: {1}\tStart:{2}\tUsed:{3}",
                _number, _length, _start));

            return retValue;
        }
	}
}
