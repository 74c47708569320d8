/*
 * Holds the details of a single driver as settable properties with no validation, so the version,
 * path and description fields stay null until a caller assigns them.
 */
namespace Ipe300Common
{
    public class DriverInfo
    {
        private string _fullPath;
        private string _fileName;
        private string _mfr;
        /// <summary>
        /// Backs the Device property.
        /// </summary>
        private string _devive;
        private string _mfrPartNumber;
        private string _package;
        private string _head;
        /// <summary>
        /// Two separate version fields let one entry carry both an installed and an offered
        /// version; neither is set or compared here.
        /// </summary>
        private System.Version _currentVersion;
        private System.Version _newVersion;
        private string _description;

        /// <summary>
        /// New entries start unselected until a caller sets IsSelected.
        /// </summary>
        private bool _isSelected = false;
        /// <summary>
        /// Starts true, so reading Result before anything assigns it reports true rather than
        /// false.
        /// </summary>
        private bool _result = true;

        public bool IsSelected
        {
            get { return _isSelected; }
            set { _isSelected = value; }
        }

        /// <summary>
        /// FullPath and FileName are stored independently; setting one never updates the other.
        /// </summary>
        public string FullPath
        {
            get { return _fullPath; }
            set { _fullPath = value; }
        }

        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }

        public string Manufacturer
        {
            get { return _mfr; }
            set { _mfr = value; }
        }

        public string Device
        {
            get { return _devive; }
            set { _devive = value; }
        }

        public string MfrPartNumber
        {
            get { return _mfrPartNumber; }
            set { _mfrPartNumber = value; }
        }

        public string Package
        {
            get { return _package; }
            set { _package = value; }
        }

        public string HEAD
        {
            get { return _head; }
            set { _head = value; }
        }

        public System.Version CurrentVersion
        {
            get { return _currentVersion; }
            set { _currentVersion = value; }
        }

        public System.Version NewVersion
        {
            get { return _newVersion; }
            set { _newVersion = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// A plain flag that callers may overwrite at any time.
        /// </summary>
        public bool Result
        {
            get { return _result; }
            set { _result = value; }
        }
    }
}
