/*
 * Holds an on/off flag paired with a file format string; eMMCBufferInfo keeps a list of these.
 */
namespace DorreVex
{
    public class FileFormatInfo
    {
        #region Field
        private bool _enbleFileFormat;
        private string _fileFormat;
        #endregion 

        #region Constructor
        public FileFormatInfo()
        {
        }

        /// <summary>
        /// Stores both values as given, with no check on the format string.
        /// </summary>
        public FileFormatInfo(bool enbleFileFormat, string fileFormat)
        {
            _enbleFileFormat = enbleFileFormat;
            _fileFormat = fileFormat;
        }
        #endregion 

        #region Properties
        public bool EnableFileFormat
        {
            get { return _enbleFileFormat; }
            set { _enbleFileFormat = value; }
        }

        public string FileFormat
        {
            get { return _fileFormat; }
            set { _fileFormat = value; }
        }
        #endregion 
    }
}
