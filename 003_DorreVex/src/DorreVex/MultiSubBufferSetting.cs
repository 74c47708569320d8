/*
 * Keeps a list of MultiSubBufferInfo buffers, each split into named sub-buffers, along with flags
 * for script data binding and a target zone buffer name. The whole object is saved or loaded as
 * UTF-8 XML at the _filePath inherited from BufferSetting. Lookups by primary name take the first
 * exact match, but containsSubBuffer searches the sub-buffers of every primary buffer.
 * MultiSubBufferInfo adds a blank fill byte, sub-buffer ranges, a checksum choice and a byte
 * length worked out from density and unit. save and load return false and write the exception
 * message to the debug output instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;
using System.Diagnostics;

namespace DorreVex
{
    [Serializable()]
    public class MultiSubBufferSetting:BufferSetting
    {
        /// <summary>
        /// A BindingList raises change notifications for bound views; it is written to XML through
        /// BufferInfoList.
        /// </summary>
        private BindingList<MultiSubBufferInfo> _bufferInfoList = new BindingList<MultiSubBufferInfo>();

        // Blank fill data in empty buffer
        private byte _blankValue = 0xFF;
        
        private bool _scriptDataBinding = false;

        /// <summary>
        /// Stored and saved exactly as given; nothing in this class checks that it names a buffer
        /// in BufferInfoList.
        /// </summary>
        String _targetZoneBufferName;

        // Copy Master Buffer CS to targets , Default value is true
        private bool _copyMasterCalculateChecksum=true;

        public BindingList<MultiSubBufferInfo> BufferInfoList
        {
            get { return _bufferInfoList; }
            set { _bufferInfoList = value; }
        }

        public bool ScriptDataBinding
        {
            get { return _scriptDataBinding; }
            set { _scriptDataBinding = value; }
        }

        public String TargetZoneBufferName
        {
            get { return _targetZoneBufferName; }
            set { _targetZoneBufferName = value; }
        }

        public override bool CopyMasterCalculateChecksum 
        {
            get { return _copyMasterCalculateChecksum; }
            set { _copyMasterCalculateChecksum = value; }
        }

        /// <summary>
        /// Writes every public read/write property, including BufferInfoList with each buffer's
        /// sub-buffer list; FileMode.Create truncates an existing file first.
        /// </summary>
        public override bool save()
        {
            try
            {
                System.Diagnostics.Debug.WriteLine(String.Format("Begin save MultiSubBufferSetting : {0}", _filePath));

                XmlSerializer mySerializer = new XmlSerializer(typeof(MultiSubBufferSetting)); 

                FileStream myFileStream = new FileStream(_filePath,FileMode.Create,FileAccess.Write);

                StreamWriter myStreamWriter = new StreamWriter(myFileStream, Encoding.UTF8);

                mySerializer.Serialize(myStreamWriter,this);

                myFileStream.Flush(true);

                myStreamWriter.Flush();
                myStreamWriter.Close();
                myFileStream.Close();

                System.Diagnostics.Debug.WriteLine("End save MultiSubBufferSetting");

                return true;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
                return false;
            }
        } // save()

        /// <summary>
        /// When the file is absent, nothing changes and true is returned. From the loaded object
        /// only the buffer list, ScriptDataBinding and TargetZoneBufferName are copied;
        /// CopyMasterCalculateChecksum keeps its current value.
        /// </summary>
        public override bool load()
        {
            try
            {
                System.Diagnostics.Debug.WriteLine(String.Format("Begin load MultiSubBufferSetting : {0}",_filePath));

                if (File.Exists(_filePath))
                {
                    XmlSerializer mySerializer = new XmlSerializer(typeof(MultiSubBufferSetting));

                    Stream myFileStream = new FileStream(_filePath, FileMode.Open, FileAccess.Read);

                    StreamReader myStreamReader = new StreamReader(myFileStream, Encoding.UTF8);

                    MultiSubBufferSetting qv = (MultiSubBufferSetting)mySerializer.Deserialize(myStreamReader);

                    myStreamReader.Close();

                    myFileStream.Close();
        
                    // Takes over the deserialized list object, so references to the old
                    // BindingList stop tracking this setting.
                    _bufferInfoList = qv.BufferInfoList;

                    _scriptDataBinding = qv.ScriptDataBinding;

                    _targetZoneBufferName = qv.TargetZoneBufferName;
                }

                System.Diagnostics.Debug.WriteLine("End load MultiSubBufferSetting");

                return true;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
                return false;
            }
        } // load()

        /// <summary>
        /// Gives a header line, followed by each buffer's summary and sub-buffer lines.
        /// </summary>
        public override List<String> getLogMessage()
        {
            List<String> messageList = new List<string>();
            messageList.Add("MultiSubBufferSetting");

            foreach (MultiSubBufferInfo bi in _bufferInfoList)
                messageList.AddRange(bi.getLogMessage());

            return messageList;
        }
        public override List<String> getBufferNameList()
        {
            List<String> nameList = new List<string>();
            foreach (MultiSubBufferInfo msbi in _bufferInfoList)
                nameList.Add(msbi.Name);

            return nameList;
        }

        /// <summary>
        /// Returns the first buffer whose name equals bufferName exactly, or null.
        /// </summary>
        public override BufferInfo getBufferInfo(String bufferName)
        {
            foreach (MultiSubBufferInfo msbi in _bufferInfoList)
            { if (msbi.Name == bufferName) return msbi; }
            return null;
        }

        public bool containsBuffer(String bufferName)
        {
            foreach (MultiSubBufferInfo msbi in _bufferInfoList)
            { if (msbi.Name == bufferName) return true; }
            return false;
        }

        /// <summary>
        /// A duplicate primary name throws before anything is added. The lists passed in are stored
        /// by reference in the new MultiSubBufferInfo, not copied, so later changes to them show up
        /// in the buffer.
        /// </summary>
        public void addBuffer(String bufferName, int density, DensityUnit unit, byte blankValue, ChecksumAlgorithm checksumAlgo, List<SubBufferInfo> subBufferInfoList,
                                List<FileFormatInfo> fileFormatInfoList,List<String> filterList)
        {
            foreach (MultiSubBufferInfo bi in _bufferInfoList)
            { if (bi.Name == bufferName) throw new Exception("Buffer name already existed !"); }

            MultiSubBufferInfo newBufferInfo = new MultiSubBufferInfo(bufferName, density, unit, blankValue, checksumAlgo, subBufferInfoList, fileFormatInfoList,filterList);

            _bufferInfoList.Add(newBufferInfo);
        }

        /// <summary>
        /// Only the upper bound is checked; a negative index makes RemoveAt throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void removeBuffer(int bufferIndex)
        {
            if (bufferIndex >= _bufferInfoList.Count) throw new Exception("Buffer index out of range !");

            _bufferInfoList.RemoveAt(bufferIndex);
        }

        /// <summary>
        /// Removes the buffer with this name; a name that is not present is ignored.
        /// </summary>
        public void removeBuffer(string bufferName)
        {
            for (int i = 0; i < _bufferInfoList.Count; i++)
            {
                MultiSubBufferInfo bi = _bufferInfoList[i];
                if (bi.Name == bufferName)
                {
                    _bufferInfoList.Remove(bi);
                }
            }
        }

        /// <summary>
        /// Collects the sub-buffer names of the buffer named primaryBufferName, in their list
        /// order; an unknown name gives an empty list.
        /// </summary>
        public List<String> getSubBufferNameList(String primaryBufferName)
        {
            List<String> nameList = new List<String>();
            foreach (MultiSubBufferInfo msbi in _bufferInfoList)
            {
                if (primaryBufferName == msbi.Name)
                {
                    foreach (SubBufferInfo sbi in msbi.SubBufferInfoList)
                        nameList.Add(sbi.Name);
                }
            }

            return nameList;
        }
        /// <summary>
        /// Searches the sub-buffers under all primary buffers, so it tells whether the name is used
        /// anywhere, not under one particular buffer.
        /// </summary>
        public bool containsSubBuffer(String bufferName)
        {
            foreach (MultiSubBufferInfo msbi in _bufferInfoList)
            {
                foreach (SubBufferInfo sbi in msbi.SubBufferInfoList)
                {
                    if (sbi.Name == bufferName) return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// One primary buffer: its size as density plus unit, the byte used to fill empty space, its
    /// sub-buffers, file formats, filters and checksum selection. The checksum algorithm itself is
    /// kept in the inherited _checksumAlgoType.
    /// </summary>
    public class MultiSubBufferInfo : BufferInfo
    {
        protected int _density;
        protected DensityUnit _unit;

        // Blank fill data in empty buffer
        protected byte _blankValue;

        /// <summary>
        /// Must not be null, because getLogMessage and the sub-buffer lookups in
        /// MultiSubBufferSetting enumerate it directly.
        /// </summary>
        protected List<SubBufferInfo> _subBufferInfoList;

        protected List<FileFormatInfo> _fileFormatInfoList;

        protected ChecksumSelect _checksumSelect;

        protected List<String> _filterList;


        public int Density
        {
            get { return _density; }
            set { _density = value; }
        }

        public DensityUnit Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }

        public byte BlankValue
        {
            get { return _blankValue; }
            set { _blankValue = value; }
        }

        public List<SubBufferInfo> SubBufferInfoList
        {
            get { return _subBufferInfoList; }
            set { _subBufferInfoList = value; }
        }


        public override List<FileFormatInfo> FileFormatInfoList
        {
            get { return _fileFormatInfoList; }
            set { _fileFormatInfoList = value; }
        }  // FileFormatInfoList

        public ChecksumSelect ChecksumSelect
        {
            get { return _checksumSelect; }
            set { _checksumSelect = value; }
        }


        public override List<String> FilterList
        {
            get { return _filterList; }
            set { _filterList = value; }
        }

        /// <summary>
        /// These defaults give an empty buffer filled with 0xFF, no checksum selection and empty
        /// lists; XmlSerializer needs this parameterless constructor to rebuild items.
        /// </summary>
        public MultiSubBufferInfo()
        {
            _density = 0;
            _unit = DensityUnit.Byte;
            _blankValue = 0xFF;
            _subBufferInfoList = new List<SubBufferInfo>();
            _fileFormatInfoList = new List<FileFormatInfo>();
            _checksumSelect = ChecksumSelect.None;
            _filterList = new List<String>();
        }

        /// <summary>
        /// Sets the defaults, then overwrites them. ChecksumSelect stays None because no argument
        /// sets it, and the caller's lists become this object's own lists.
        /// </summary>
        public MultiSubBufferInfo(String name, int density, DensityUnit unit, byte blankValue,ChecksumAlgorithm checkAlgo, List<SubBufferInfo> subBufferInfoList,
                                List<FileFormatInfo> fileFormatInfoList,List<String> filterList)
        {
            _density = 0;
            _unit = DensityUnit.Byte;
            _blankValue = 0xFF;
            _subBufferInfoList = new List<SubBufferInfo>();
            _fileFormatInfoList = new List<FileFormatInfo>();
            _checksumSelect = ChecksumSelect.None;
            _filterList = new List<String>();

            _name = name;
            _density = density;
            _unit = unit;
            _blankValue = blankValue;
            _subBufferInfoList = subBufferInfoList;
            _checksumAlgoType = checkAlgo;
            _fileFormatInfoList = fileFormatInfoList;
            _filterList = filterList;
        }


        /// <summary>
        /// Uses the same scaling as ModuleBufferInfo, multiplying by 1024 for each unit step; for
        /// example, 2 GByte gives 2 * 1024 * 1024 * 1024 = 2147483648 bytes. An undefined unit
        /// throws.
        /// </summary>
        public override ulong LengthInByte
        {
            get 
            {
                ulong density = (ulong)_density;
                switch (_unit)
                {
                    case DensityUnit.Byte:
                        break;
                    case DensityUnit.KByte:
                        density = density * 1024;
                        break;
                    case DensityUnit.MByte:
                        density = density * 1024 * 1024;
                        break;
                    case DensityUnit.GByte:
                        density = density * 1024 * 1024 * 1024;
                        break;
                    default: throw new Exception("Density unit not defined !");
                }

                return density;
            }
        }

        /// <summary>
        /// The first line sums up the buffer and shows the blank byte in hex without padding, so
        /// 0xFF shows as FF and 0x0A as A. Then comes one line per sub-buffer with device and
        /// buffer start and end, each in decimal and in hex padded to at least two digits.
        /// </summary>
        public override List<String> getLogMessage()
        {
            List<String> messageList = new List<string>();
            messageList.Add( String.Format("\t{0}, Density: {1} {2}, Blank : {3}, CS Algo : {4}", _name, _density.ToString(), _unit.ToString(), _blankValue.ToString("X"),_checksumAlgoType.ToString()));
            foreach (SubBufferInfo sbi in _subBufferInfoList)
                messageList.Add( String.Format("\t{0}: Device Start/End: {1}(0x{2})/{3}(0x{4}), Buffer Start/End: {5}(0x{6})/{7}(0x{8}) ", sbi.Name, sbi.DeviceStart,sbi.DeviceStart.ToString("X2"),
                                                                    sbi.DeviceEnd,sbi.DeviceEnd.ToString("X2"), sbi.BufferStart,sbi.BufferStart.ToString("X2"),
                                                                    sbi.BufferEnd,sbi.BufferEnd.ToString("X2")));

            return messageList;
        }
    }
} // namespace DorreVex
