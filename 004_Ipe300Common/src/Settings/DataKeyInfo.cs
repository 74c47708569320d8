namespace Ipe300Common
{
    /// <summary>
    /// A USB drive found by DataKeyManager.scanDataKey: its root ("E:\") and volume label.
    /// </summary>
    public class DataKeyInfo
    {
        private string _rootName;
        private string _volumeLabel;

        public DataKeyInfo(string rootName, string volumeLabel)
        {
            _rootName = rootName;
            _volumeLabel = volumeLabel;
        }

        public string RootName { get { return _rootName; } }
        public string VolumeLabel { get { return _volumeLabel; } }

        public override string ToString()
        {
            return string.Format("{0} ({1})", _volumeLabel, _rootName);
        }
    }
}
