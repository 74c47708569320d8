namespace Ipe300Common
{
    /// <summary>
    /// The device or job the user chose in the launcher, read from the setting file the launcher
    /// writes beside the programs.
    /// </summary>
    public class CurrentDriverManager
    {
        private CurrentDriverSetting _currnetDriver = new CurrentDriverSetting();

        public CurrentDriverSetting CurrnetDriver
        {
            get { return _currnetDriver; }
        }

        /// <summary>
        /// True when a job file was chosen instead of a device.
        /// </summary>
        public bool IsLoadJobFile
        {
            get { return !string.IsNullOrEmpty(_currnetDriver.JobFilePath); }
        }

        /// <summary>
        /// Keeps the current setting when the file is missing or unreadable.
        /// </summary>
        public bool load()
        {
            CurrentDriverSetting currentDriverSetting = CurrentDriverSetting.load(CurrentDriverSetting.FilePath);
            if (currentDriverSetting == null)
                return false;

            _currnetDriver = currentDriverSetting;
            return true;
        }
    }
}
