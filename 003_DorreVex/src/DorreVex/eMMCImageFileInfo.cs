/*
 * Holds the same path, size and hex-address fields as the general image record, but for an eMMC
 * image, with the format as a NANDFileFormat value defaulting to Binary and no hash fields. The
 * string fields start as null rather than empty, which changes what the derived properties return
 * before anything is set.
 */
using System;

namespace DorreVex
{
    public class eMMCImageFileInfo
    {
        #region P A T H    ( O K )
        private int _number;
        private string _path;

        /// <summary>
        /// String.Format treats a null folder or name as empty, so a record with neither set yields
        /// just a backslash.
        /// </summary>
        public string FullPath
        {
            get
            {
                return String.Format(
                    "{0}\\{1}", _path, _filename);
            }
        }

        public string Path { get { return _path; } set { _path = value; } }
        #endregion

        #region F I L E    N A M E    ( O K )
        private string _filename;

        public string FileName { get { return _filename; } set { _filename = value; } }
        #endregion

        public int Number { get { return _number; } set { _number = value; } }

        #region S I Z E    ( O K )
        private long _length;

        public long Length { get { return _length; } set { _length = value; } }
        #endregion

        #region S T A R T    A D D R E S S    ( O K )
        private string _start;

        public long StartDec
        {
            // Convert.ToInt64 returns 0 for a null string, so an unset address reads as 0; a set
            // one is parsed in base 16, so "FF" gives 255.
            get { return System.Convert.ToInt64(_start, 16); }
            set { _start = value.ToString("X"); }
        }
        public string Start { get { return _start; } set { _start = value; } }
        #endregion

        #region E N D    A D D R E S S    ( O K )
        private string _end;

        public long EndDec
        {
            get { return System.Convert.ToInt64(_end, 16); }
            set { _end = value.ToString("X"); }
        }
        public string End { get { return _end; } set { _end = value; } }
        #endregion

        #region F O R M A T
        private NANDFileFormat _format = NANDFileFormat.Binary;

        public NANDFileFormat Format { get { return _format; } set { _format = value; } }
        #endregion

        #region P O S I T I O N    ( O K )
        private string _position;

        public long PositionDec
        {
            get { return System.Convert.ToInt64(_position, 16); }
            set { _position = value.ToString("X"); }
        }
        public string Position { get { return _position; } set { _position = value; } }
        #endregion
    }
}
