using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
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

        /// <summary>
        /// Writes this setting as UTF-8 XML of its own type to FilePath; false when that fails.
        /// </summary>
        public virtual bool save()
        {
            try
            {
                System.Diagnostics.Debug.WriteLine(String.Format("Begin save {0} : {1}", GetType().Name, _filePath));

                XmlSerializer mySerializer = new XmlSerializer(GetType());
                using (StreamWriter myStreamWriter = new StreamWriter(new FileStream(_filePath, FileMode.Create, FileAccess.Write), Encoding.UTF8))
                    mySerializer.Serialize(myStreamWriter, this);

                System.Diagnostics.Debug.WriteLine("End save " + GetType().Name);
                return true;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
                return false;
            }
        }

        public abstract bool load();

        /// <summary>
        /// Reads FilePath as XML of this setting's own type and hands the read setting to take,
        /// which copies its values into this one. A missing file leaves the current settings
        /// unchanged and still returns true.
        /// </summary>
        protected bool loadXml<T>(Action<T> take) where T : BufferSetting
        {
            try
            {
                System.Diagnostics.Debug.WriteLine(String.Format("Begin load {0} : {1}", GetType().Name, _filePath));

                if (File.Exists(_filePath))
                {
                    XmlSerializer mySerializer = new XmlSerializer(GetType());
                    T qv;
                    using (StreamReader myStreamReader = new StreamReader(new FileStream(_filePath, FileMode.Open, FileAccess.Read), Encoding.UTF8))
                        qv = (T)mySerializer.Deserialize(myStreamReader);

                    take(qv);
                }

                System.Diagnostics.Debug.WriteLine("End load " + GetType().Name);
                return true;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
                return false;
            }
        }

        public abstract List<String> getLogMessage();

        public abstract List<String> getBufferNameList();

        /// <summary>
        /// Returns null when no buffer has this name.
        /// </summary>
        public abstract BufferInfo getBufferInfo(String bufferName);
    }
}
