using System;
using System.Collections.Generic;
using System.ComponentModel;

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

        public override bool load()
        {
            return loadXml<BinaryBufferSetting>(qv =>
            {
                _bufferInfoList = qv.BufferInfoList;
                _copyMasterCalculateChecksum = qv.CopyMasterCalculateChecksum;
            });
        }

        public override List<String> getLogMessage()
        {
            List<String> messageList = new List<string>();
            messageList.Add(GetType().Name);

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
