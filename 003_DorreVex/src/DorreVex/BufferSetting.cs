using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace DorreVex
{
    /// <summary>
    /// Buffer layout of a project, kept in one XML file (BufferSetting.xml in the project's script
    /// folder). The XmlInclude list lets a job file hold any kind through this base.
    /// </summary>
    [Serializable()]
    [XmlInclude(typeof(BinaryBufferSetting))]
    [XmlInclude(typeof(NANDBufferSetting))]
    [XmlInclude(typeof(eMMCBufferSetting))]
    [XmlInclude(typeof(ModuleBufferSetting))]
    [XmlInclude(typeof(MultiSubBufferSetting))]
    [XmlInclude(typeof(PLDBufferSetting))]
    [XmlInclude(typeof(ResourceBufferSetting))]
    public abstract class BufferSetting
    {
        protected String _filePath;

        /// <summary>
        /// Where save and load read and write; it is not itself saved.
        /// </summary>
        [XmlIgnore]
        public String FilePath
        {
            get { return _filePath; }
            set { _filePath = value; }
        }

        /// <summary>
        /// True when a copied master's check code is worked out again from the copied data.
        /// </summary>
        public abstract bool CopyMasterCalculateChecksum { get; set; }

        public abstract bool save();

        public abstract bool load();

        public abstract List<String> getLogMessage();

        public abstract List<String> getBufferNameList();

        /// <summary>
        /// Returns null when no buffer has this name.
        /// </summary>
        public abstract BufferInfo getBufferInfo(String bufferName);
    }
}
