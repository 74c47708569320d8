using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Ipe300Common
{
    /// <summary>
    /// The devices last entered in the launcher, newest first, kept in RecentDriverSetting.xml
    /// beside the exe. A device is listed once (manufacturer, part number and head).
    /// </summary>
    public class RecentDriverSetting
    {
        private List<PartNumberInfo> _recentDriverList = new List<PartNumberInfo>();

        public List<PartNumberInfo> RecentDriverList
        {
            get { return _recentDriverList; }
        }

        private static string FilePath
        {
            get { return Path.Combine(IpeInfo.ExePath, "RecentDriverSetting.xml"); }
        }

        /// <summary>
        /// A missing or unreadable file gives an empty list.
        /// </summary>
        public void load()
        {
            _recentDriverList = new List<PartNumberInfo>();
            if (!File.Exists(FilePath)) return;
            try
            {
                using (StreamReader reader = new StreamReader(FilePath))
                    _recentDriverList = (List<PartNumberInfo>)new XmlSerializer(typeof(List<PartNumberInfo>)).Deserialize(reader);
            }
            catch (Exception ex)
            {
                ErrorManager.write("RecentDriverSetting file is broken!");
                ErrorManager.write(ex);
            }
        }

        public void save()
        {
            using (StreamWriter writer = new StreamWriter(FilePath, false))
                new XmlSerializer(typeof(List<PartNumberInfo>)).Serialize(writer, _recentDriverList);
        }

        public void addRecentPartNumber(PartNumberInfo partNumberInfo)
        {
            _recentDriverList.RemoveAll(info => info.Manufacturer == partNumberInfo.Manufacturer
                                            && info.PartNumber == partNumberInfo.PartNumber
                                            && info.Head == partNumberInfo.Head);
            _recentDriverList.Insert(0, partNumberInfo);
            save();
        }

        public void removeRecentDriver(int index)
        {
            if (index < 0 || index >= _recentDriverList.Count) return;
            _recentDriverList.RemoveAt(index);
            save();
        }
    }
}
