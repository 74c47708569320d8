using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace DorreVex
{
    /// <summary>
    /// Logic chip (PLD) buffer layout, saved to and loaded from one XML file at _filePath.
    /// </summary>
    [Serializable()]
    public class PLDBufferSetting : BufferSetting
    {
        private BindingList<PLDBufferInfo> _bufferInfoList = new BindingList<PLDBufferInfo>();

        // Copy Master Buffer CS to targets , Default value is true
        private bool _copyMasterCalculateChecksum = true;

        // Buffers are filled from the production script's data binding instead of user files
        private bool _scriptDataBinding = false;

        // Dump window of a buffer: byte dump or fuse map of ColumnCount fuses a row
        private DumpFormatType _dumpFormat = DumpFormatType.BINARY;
        private int _columnCount = 0;

        public BindingList<PLDBufferInfo> BufferInfoList
        {
            get { return _bufferInfoList; }
            set { _bufferInfoList = value; }
        }

        public bool ScriptDataBinding
        {
            get { return _scriptDataBinding; }
            set { _scriptDataBinding = value; }
        }

        public DumpFormatType DumpFormat
        {
            get { return _dumpFormat; }
            set { _dumpFormat = value; }
        }

        public int ColumnCount
        {
            get { return _columnCount; }
            set { _columnCount = value; }
        }

        public override bool CopyMasterCalculateChecksum
        {
            get { return _copyMasterCalculateChecksum; }
            set { _copyMasterCalculateChecksum = value; }
        }

        public override bool load()
        {
            return loadXml<PLDBufferSetting>(qv =>
            {
                _bufferInfoList = qv.BufferInfoList;
                _copyMasterCalculateChecksum = qv.CopyMasterCalculateChecksum;
                _scriptDataBinding = qv.ScriptDataBinding;
                _dumpFormat = qv.DumpFormat;
                _columnCount = qv.ColumnCount;
            });
        }

        public override List<String> getLogMessage()
        {
            List<String> messageList = new List<string>();
            messageList.Add("PLDBufferSetting");

            foreach (PLDBufferInfo bi in _bufferInfoList)
                messageList.AddRange(bi.getLogMessage());

            return messageList;
        }

        public override List<String> getBufferNameList()
        {
            List<String> nameList = new List<string>();
            foreach (PLDBufferInfo bi in _bufferInfoList)
                nameList.Add(bi.Name);

            return nameList;
        }

        public override BufferInfo getBufferInfo(String bufferName)
        {
            foreach (PLDBufferInfo bi in _bufferInfoList)
            { if (bi.Name == bufferName) return bi; }
            return null;
        }
    }
}
