using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace Ipe300Common
{
    /// <summary>
    /// What the launcher hands to the programmer system when it starts it: the device (part
    /// number and its driver file) or the job file to run, the model name and the handler mode.
    /// Kept in CurrentDriverSetting.xml beside the exes (FilePath).
    /// </summary>
    [Serializable]
    public class CurrentDriverSetting
    {
        private PartNumberInfo _partNumberInfo;
        private string _driverFileName = string.Empty;
        private string _jobFilePath = string.Empty;
        private string _modelName = DorreVex.GConstants.ProductName;
        private HandlerMode _handlerMode = HandlerMode.WindowsMessage;

        public static string FilePath
        {
            get { return Path.Combine(IpeInfo.ExePath, "CurrentDriverSetting.xml"); }
        }

        public PartNumberInfo PartNumberInfo { get { return _partNumberInfo; } set { _partNumberInfo = value; } }
        /// <summary>
        /// The driver file name ("Mfr@Device.300G") inside the driver folder.
        /// </summary>
        public string DriverFileName { get { return _driverFileName; } set { _driverFileName = value; } }
        /// <summary>
        /// Empty unless a job file was chosen instead of a device.
        /// </summary>
        public string JobFilePath { get { return _jobFilePath; } set { _jobFilePath = value; } }
        public string ModelName { get { return _modelName; } set { _modelName = value; } }
        public HandlerMode HandlerMode { get { return _handlerMode; } set { _handlerMode = value; } }

        public static void save(CurrentDriverSetting setting, string filePath)
        {
            using (StreamWriter writer = new StreamWriter(filePath, false, Encoding.UTF8))
                new XmlSerializer(typeof(CurrentDriverSetting)).Serialize(writer, setting);
        }

        /// <summary>
        /// Null when the file is missing or cannot be read.
        /// </summary>
        public static CurrentDriverSetting load(string filePath)
        {
            if (!File.Exists(filePath))
            {
                ErrorManager.write("CurrentDriverSetting file path is not exist!");
                return null;
            }
            try
            {
                using (StreamReader reader = new StreamReader(filePath, Encoding.UTF8))
                    return (CurrentDriverSetting)new XmlSerializer(typeof(CurrentDriverSetting)).Deserialize(reader);
            }
            catch (Exception ex)
            {
                ErrorManager.write("CurrentDriverSetting file is broken!");
                ErrorManager.write(ex);
                return null;
            }
        }
    }
}
