using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace DorreVex
{
    /// <summary>
    /// General (binary) buffer layout, saved to and loaded from one XML file at _filePath.
    /// </summary>
    [Serializable()]
    public class BinaryBufferSetting : BufferSetting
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
                System.Diagnostics.Debug.WriteLine(String.Format("Begin save BinaryBufferSetting : {0}", _filePath));

                XmlSerializer mySerializer = new XmlSerializer(typeof(BinaryBufferSetting));
                using (StreamWriter myStreamWriter = new StreamWriter(new FileStream(_filePath, FileMode.Create, FileAccess.Write), Encoding.UTF8))
                    mySerializer.Serialize(myStreamWriter, this);

                System.Diagnostics.Debug.WriteLine("End save BinaryBufferSetting");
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
                System.Diagnostics.Debug.WriteLine(String.Format("Begin load BinaryBufferSetting : {0}", _filePath));

                if (File.Exists(_filePath))
                {
                    XmlSerializer mySerializer = new XmlSerializer(typeof(BinaryBufferSetting));
                    BinaryBufferSetting qv;
                    using (StreamReader myStreamReader = new StreamReader(new FileStream(_filePath, FileMode.Open, FileAccess.Read), Encoding.UTF8))
                        qv = (BinaryBufferSetting)mySerializer.Deserialize(myStreamReader);

                    _bufferInfoList = qv.BufferInfoList;
                    _copyMasterCalculateChecksum = qv.CopyMasterCalculateChecksum;
                }

                System.Diagnostics.Debug.WriteLine("End load BinaryBufferSetting");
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
            messageList.Add("BinaryBufferSetting");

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
