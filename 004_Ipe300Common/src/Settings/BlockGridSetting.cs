using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace Ipe300Common
{
    /// <summary>
    /// One memory block (sector) of a block grid: its start value and whether it is selected.
    /// </summary>
    [Serializable]
    public class MemBlockItem
    {
        public string Name { get; set; }
        public ulong ValueStart { get; set; }
        public bool IsChecked { get; set; }
    }

    /// <summary>
    /// The "blank check before" option of a block grid: whether the option is offered and whether
    /// it is on.
    /// </summary>
    [Serializable]
    public class PreCheckItem
    {
        public bool Enabled { get; set; }
        public bool Checked { get; set; }
    }

    /// <summary>
    /// A named grid of memory blocks (sectors) the user selects for a function, as the driver
    /// imports it (BlockGridManager.importBlockGrid).
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class BlockGridSetting
    {
        private string _name;
        private List<MemBlockItem> _memBlockList = new List<MemBlockItem>();
        private PreCheckItem _preCheckItemInfo = new PreCheckItem();

        public string Name { get { return _name; } set { _name = value; } }
        public List<MemBlockItem> MemBlockList { get { return _memBlockList; } set { _memBlockList = value; } }
        public PreCheckItem PreCheckItemInfo { get { return _preCheckItemInfo; } set { _preCheckItemInfo = value; } }

        /// <summary>
        /// The grid name, then the start values of the selected blocks (eight a line).
        /// </summary>
        public List<string> getLogMessage()
        {
            List<string> lines = new List<string>();
            lines.Add(string.Format("\t{0}{1}", _name, _preCheckItemInfo.Enabled && _preCheckItemInfo.Checked ? " (Pre Check)" : ""));
            StringBuilder line = new StringBuilder();
            int count = 0;
            foreach (MemBlockItem block in _memBlockList)
            {
                if (!block.IsChecked) continue;
                line.AppendFormat("0x{0:X} ", block.ValueStart);
                if (++count % 8 == 0)
                {
                    lines.Add("\t\t" + line.ToString());
                    line.Clear();
                }
            }
            if (line.Length > 0) lines.Add("\t\t" + line.ToString());
            return lines;
        }
    }

    /// <summary>
    /// The block grids of a project, kept in BlockGridSetting.xml (FilePath).
    /// </summary>
    [Serializable]
    public class BlockGridCollectionSetting
    {
        private string _filePath;
        private List<BlockGridSetting> _blockGridSettingList = new List<BlockGridSetting>();

        [XmlIgnore]
        public string FilePath { get { return _filePath; } set { _filePath = value; } }
        public List<BlockGridSetting> BlockGridSettingList { get { return _blockGridSettingList; } set { _blockGridSettingList = value; } }

        /// <summary>
        /// The grid of that name; null when there is none.
        /// </summary>
        public BlockGridSetting this[string name]
        {
            get { return _blockGridSettingList.Find(setting => setting.Name == name); }
        }

        public bool contains(string name)
        {
            return this[name] != null;
        }

        public bool save()
        {
            try
            {
                using (StreamWriter writer = new StreamWriter(_filePath, false, Encoding.UTF8))
                    new XmlSerializer(typeof(List<BlockGridSetting>)).Serialize(writer, _blockGridSettingList);
                return true;
            }
            catch (Exception ex)
            {
                ErrorManager.write(ex);
                return false;
            }
        }

        /// <summary>
        /// A missing file keeps the list empty and counts as loaded, as a project without grids
        /// has none; false only when the file cannot be read.
        /// </summary>
        public bool load()
        {
            ErrorManager.write(this, string.Format("Begin load : {0}", _filePath));
            if (!File.Exists(_filePath))
                return true;
            try
            {
                using (StreamReader reader = new StreamReader(_filePath, Encoding.UTF8))
                    _blockGridSettingList = (List<BlockGridSetting>)new XmlSerializer(typeof(List<BlockGridSetting>)).Deserialize(reader);
                ErrorManager.write(this, "End load");
                return true;
            }
            catch (Exception ex)
            {
                ErrorManager.write(ex);
                return false;
            }
        }
    }
}
