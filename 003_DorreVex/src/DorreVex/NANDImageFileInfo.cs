/*
 * Describes one NAND image file as a settings object that extends PartitionSetting, so it carries
 * that base type's members as well. It stores the file's location as a separate directory and file
 * name, its length, its format and four checksum or hash values kept as text. Every field has a
 * default, so a new instance never returns null from these getters unless null is assigned.
 */
namespace DorreVex {
    public class NANDImageFileInfo : PartitionSetting
    {
        private string _path = string.Empty;
        private string _filename = string.Empty;

        private long _length = 0;

        /// <summary>
        /// Format starts as Binary until a caller assigns another NANDFileFormat value.
        /// </summary>
        private NANDFileFormat _format = NANDFileFormat.Binary;
        /// <summary>
        /// Checksum values are plain strings, empty until set, and this class does not compute or
        /// check them.
        /// </summary>
        private string _sourcefile_totalsum = string.Empty;
        private string _sourcefile_crc16_32 = string.Empty;

        private string _sourcefile_md5 = string.Empty;
        private string _sourcefile_sha256 = string.Empty;

        public string FullPath
        { 
            // Joins directory and name with a backslash, so Path "C:\img" and FileName "a.bin"
            // give "C:\img\a.bin"; an empty Path gives "\a.bin".
            get { return string.Format("{0}\\{1}", _path, _filename); }
        }

        public string Path
        {
            get { return _path; }
            set { _path = value; }
        }

        public string FileName
        {
            get { return _filename; }
            set { _filename = value; }
        }

        public long Length
        {
            get { return _length; }
            set { _length = value; }
        }

        public NANDFileFormat Format
        {
            get { return _format; }
            set { _format = value; }
        }

        public string Checksum
        {
            get { return _sourcefile_totalsum; }
            set { _sourcefile_totalsum = value; }
        }

        public string CRC16_32
        {
            get { return _sourcefile_crc16_32; }
            set { _sourcefile_crc16_32 = value; }
        }

        public string MD5
        {
            get { return _sourcefile_md5; }
            set { _sourcefile_md5 = value; }
        }

        public string SHA256
        {
            get { return _sourcefile_sha256; }
            set { _sourcefile_sha256 = value; }
        }

        public NANDImageFileInfo() { }
    }
}
