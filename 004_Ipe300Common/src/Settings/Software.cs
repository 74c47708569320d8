using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Ipe300Common
{
    /// <summary>
    /// A program the launcher can start for a device group: a program driver (Driver) or an old
    /// 200-series exe (Exe), with the part numbers it serves. Serializable, so the parameterless
    /// constructor is kept.
    /// </summary>
    [Serializable()]
    public abstract class Software
    {
        private string _mfr;
        private DeviceGroup _deviceGroup;
        private string _name;
        private string _version;
        private DateTime _lastWriteTime;
        private List<PartNumberInfo> _partNumberInfoList = new List<PartNumberInfo>();

        protected Software(string mfr, DeviceGroup deviceGroup, string deviceName, string version, DateTime lastWriteTime, List<PartNumberInfo> partNoType)
        {
            _mfr = mfr;
            _deviceGroup = deviceGroup;
            _name = deviceName;
            _version = version;
            _lastWriteTime = lastWriteTime;
            _partNumberInfoList = partNoType;
        }

        protected Software() { }

        public string Mfr { get { return _mfr; } set { _mfr = value; } }
        public DeviceGroup DeviceGroup { get { return _deviceGroup; } set { _deviceGroup = value; } }
        public string Name { get { return _name; } set { _name = value; } }
        public string Version { get { return _version; } set { _version = value; } }
        public DateTime LastWriteTime { get { return _lastWriteTime; } set { _lastWriteTime = value; } }
        public List<PartNumberInfo> PartNumberInfoList { get { return _partNumberInfoList; } set { _partNumberInfoList = value; } }

        [XmlIgnore]
        public abstract string FileName { get; }
    }

    /// <summary>
    /// A program driver file "Mfr@Device.300G" in the driver folder.
    /// </summary>
    [Serializable()]
    public class Driver : Software
    {
        public override string FileName
        {
            get { return string.Format("{0}@{1}{2}", Mfr, Name, Properties.Settings.Default.ProgramDriverExtension); }
        }

        public Driver(string mfr, DeviceGroup deviceGroup, string deviceName, string version, DateTime lastWriteTime, List<PartNumberInfo> partNoType)
            : base(mfr, deviceGroup, deviceName, version, lastWriteTime, partNoType)
        {
        }

        // Needed by the serializer.
        public Driver() { }

        /// <summary>
        /// The manufacturer part of a driver file name: "ST@M24C02.300G" gives "ST".
        /// </summary>
        public static string getMfr(string driverFileName)
        {
            string name = Path.GetFileNameWithoutExtension(driverFileName);
            int at = name.IndexOf('@');
            return at < 0 ? string.Empty : name.Substring(0, at);
        }

        /// <summary>
        /// The device part of a driver file name: "ST@M24C02.300G" gives "M24C02".
        /// </summary>
        public static string getDeviceName(string driverFileName)
        {
            string name = Path.GetFileNameWithoutExtension(driverFileName);
            return name.Substring(name.IndexOf('@') + 1);
        }
    }

    /// <summary>
    /// The parsed driver folder, kept in DriverDatabase.xml inside it so that unchanged driver
    /// files need not be unzipped on every start.
    /// </summary>
    public class DriverDatabase
    {
        private string _folderPath;
        private List<Driver> _driverList = new List<Driver>();

        public DriverDatabase(string folderPath)
        {
            _folderPath = folderPath;
        }

        private string FilePath { get { return Path.Combine(_folderPath, "DriverDatabase.xml"); } }

        public List<Driver> DriverList
        {
            get { return _driverList; }
            set { _driverList = value; }
        }

        /// <summary>
        /// A missing or unreadable file gives an empty list, so every driver is parsed again.
        /// </summary>
        public void load()
        {
            _driverList = new List<Driver>();
            if (!File.Exists(FilePath)) return;
            try
            {
                using (StreamReader reader = new StreamReader(FilePath))
                    _driverList = (List<Driver>)new XmlSerializer(typeof(List<Driver>)).Deserialize(reader);
            }
            catch (Exception ex)
            {
                ErrorManager.write("DriverDatabase file is broken!");
                ErrorManager.write(ex);
            }
        }

        public void save()
        {
            using (StreamWriter writer = new StreamWriter(FilePath, false))
                new XmlSerializer(typeof(List<Driver>)).Serialize(writer, _driverList);
        }
    }
}
