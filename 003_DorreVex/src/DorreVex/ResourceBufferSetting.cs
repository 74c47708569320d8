using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace DorreVex
{
    /// <summary>
    /// Resource buffers of a project: data files that come with the project (not user data) and
    /// that the workflow streams like a buffer. Each one is the file &lt;Name&gt;.bin in the user
    /// data manager's ResourcesFolderPath. Saved to and loaded from ResourceBufferSetting.xml.
    /// </summary>
    [Serializable()]
    public class ResourceBufferSetting : BufferSetting
    {
        private BindingList<BinaryBufferInfo> _bufferInfoList = new BindingList<BinaryBufferInfo>();

        // Copy Master Buffer CS to targets , Default value is true
        private bool _copyMasterCalculateChecksum = true;

        public BindingList<BinaryBufferInfo> BufferInfoList
        {
            get { return _bufferInfoList; }
            set { _bufferInfoList = value; }
        }

        public override bool CopyMasterCalculateChecksum
        {
            get { return _copyMasterCalculateChecksum; }
            set { _copyMasterCalculateChecksum = value; }
        }

        public override bool save()
        {
            try
            {
                System.Diagnostics.Debug.WriteLine(String.Format("Begin save ResourceBufferSetting : {0}", _filePath));

                XmlSerializer mySerializer = new XmlSerializer(typeof(ResourceBufferSetting));
                using (StreamWriter myStreamWriter = new StreamWriter(new FileStream(_filePath, FileMode.Create, FileAccess.Write), Encoding.UTF8))
                    mySerializer.Serialize(myStreamWriter, this);

                System.Diagnostics.Debug.WriteLine("End save ResourceBufferSetting");
                return true;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// A missing file leaves the current settings unchanged and still returns true.
        /// </summary>
        public override bool load()
        {
            try
            {
                System.Diagnostics.Debug.WriteLine(String.Format("Begin load ResourceBufferSetting : {0}", _filePath));

                if (File.Exists(_filePath))
                {
                    XmlSerializer mySerializer = new XmlSerializer(typeof(ResourceBufferSetting));
                    ResourceBufferSetting qv;
                    using (StreamReader myStreamReader = new StreamReader(new FileStream(_filePath, FileMode.Open, FileAccess.Read), Encoding.UTF8))
                        qv = (ResourceBufferSetting)mySerializer.Deserialize(myStreamReader);

                    _bufferInfoList = qv.BufferInfoList;
                    _copyMasterCalculateChecksum = qv.CopyMasterCalculateChecksum;
                }

                System.Diagnostics.Debug.WriteLine("End load ResourceBufferSetting");
                return true;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
                return false;
            }
        }

        public override List<String> getLogMessage()
        {
            List<String> messageList = new List<string>();
            messageList.Add("ResourceBufferSetting");

            foreach (BinaryBufferInfo bi in _bufferInfoList)
                messageList.AddRange(bi.getLogMessage());

            return messageList;
        }

        public override List<String> getBufferNameList()
        {
            List<String> nameList = new List<string>();
            foreach (BinaryBufferInfo bi in _bufferInfoList)
                nameList.Add(bi.Name);

            return nameList;
        }

        public override BufferInfo getBufferInfo(String bufferName)
        {
            foreach (BinaryBufferInfo bi in _bufferInfoList)
            { if (bi.Name == bufferName) return bi; }
            return null;
        }
    }
}
