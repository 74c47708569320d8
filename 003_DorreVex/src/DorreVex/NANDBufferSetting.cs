/*
 * Keeps the full NAND buffer configuration: a list of named NANDBufferInfo buffers, a special ECC
 * list, the geometry in NANDSettingInfo, the format, the skip options, the reassemble info and an
 * in-memory bad-block table keyed by bank number. save and load store this object as UTF-8 XML
 * through XmlSerializer at the inherited _filePath. The bad-block table is marked XmlIgnore, so it
 * never goes into the file. Most of the other methods find a buffer by exact, case-sensitive name
 * match and read or replace its partitions or tables. They handle a missing name in different
 * ways: some throw, some return UInt32.MaxValue, and some return 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.ComponentModel;

namespace DorreVex
{
    [Serializable]
    public class NANDBufferSetting : BufferSetting
    {
        /// <summary>
        /// A BindingList raises ListChanged events whenever items are added or removed. Name
        /// lookups take the first matching entry in list order.
        /// </summary>
        private BindingList<NANDBufferInfo> _bufferInfoList;
        private BindingList<ECCinfo> _specialEccList;
        /// <summary>
        /// Geometry source for getMainLength, getSpareLength, getBlockPages, getDeviceBlocks and
        /// the byte total in getTotalUsedBlockInByte.
        /// </summary>
        private NANDSettingInfo _settinfInfo;
        private NANDFormat _format;
        private Boolean _enableSkipMode;
        /// <summary>
        /// Defaults to 0xFF in the constructor and is logged in hex.
        /// </summary>
        private byte _skipData;
        /// <summary>
        /// Saved and loaded with the rest of the settings, but getLogMessage does not print it.
        /// </summary>
        private Int64 _spareSizeOfSource;
        private Boolean _checkedSkipEmptyPage;
        private Boolean _copyMasterCalculateChecksum;

        //for bad block
        private Dictionary<int, NANDBadBlockInfo> _deviceBadBlockInfoTable;

        /// <summary>
        /// getLogMessage calls getLogMessage on this object, so it must not be null when logging.
        /// </summary>
        private NANDReassembleInfo _reassembleInfo;

        public BindingList<NANDBufferInfo> BufferInfoList
        {
            get
            {
                return _bufferInfoList;
            }
            set
            {
                _bufferInfoList = value;
            }
        } //fileInfoList

        public BindingList<ECCinfo> SpecialECCList
        { 
            get
            {
                return _specialEccList;
            }
            set
            {
                _specialEccList = value;
            }
        }//specialEccList

        public NANDSettingInfo SettingInfo
        {
            get
            {
                return _settinfInfo;
            }
            set
            {
                _settinfInfo = value;
            }
        }

        public NANDFormat Format
        {
            get
            {
                return _format;
            }
            set
            {
                _format = value;
            }
        }
        
        public Boolean EnableSkipMode
        {
            get
            {
                return _enableSkipMode;
            }
            set
            {
                _enableSkipMode = value;
            }
        }

        public byte SkipData
        {
            get
            {
                return _skipData;
            }
            set
            {
                _skipData = value;
            }
        }

        public Boolean CheckedSkipEmptyPage
        {
            get
            {
                return _checkedSkipEmptyPage;
            }
            set
            {
                _checkedSkipEmptyPage = value;
            }
        }

        public Int64 SpareSizeOfSource
        {
            get
            {
                return _spareSizeOfSource;
            }
            set
            {
                _spareSizeOfSource = value;
            }
        }

        /// <summary>
        /// XmlSerializer cannot serialize Dictionary types, and this attribute keeps the table out
        /// of the XML. load never assigns this field, so bad-block entries already in memory stay
        /// in place after a load.
        /// </summary>
        [XmlIgnore]
        public Dictionary<int, NANDBadBlockInfo> DeviceBadBlockTable
        {
            get
            {
                return _deviceBadBlockInfoTable;
            }
            set
            {
                _deviceBadBlockInfoTable = value;
            }
        }//deviceBackBlockInfoTable

        public NANDReassembleInfo ReassembleInfo
        {
            get
            {
                return _reassembleInfo;
            }
            set
            {
                _reassembleInfo = value;
            }
        }//reassembleInfo

        /// <summary>
        /// Saved and loaded, but not included in getLogMessage output.
        /// </summary>
        public override Boolean CopyMasterCalculateChecksum
        {
            get
            {
                return _copyMasterCalculateChecksum;
            }
            set
            {
                _copyMasterCalculateChecksum = value;
            }
        }

        /// <summary>
        /// Serializes this object's public read/write properties to _filePath. FileMode.Create
        /// replaces any existing file. Any exception is written to debug output and turned into a
        /// false return instead of being rethrown.
        /// </summary>
        public override Boolean save()
        {
            try
            {
                System.Diagnostics.Debug.WriteLine(String.Format("Begin save NANDBufferSetting : {0}",_filePath));
                
                XmlSerializer serializer = new XmlSerializer(typeof(NANDBufferSetting));
                System.IO.FileStream fs = new System.IO.FileStream(_filePath, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                System.IO.StreamWriter sw = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8);
                serializer.Serialize(sw, this);
                fs.Flush(true);
                sw.Flush();
                // Closing the writer pushes its buffered text into the file stream before that
                // stream is closed.
                sw.Close();
                fs.Close();
                System.Diagnostics.Debug.WriteLine("End save NANDBufferSetting");
                return true;
            }
            catch (System.Exception err)
            {
                System.Diagnostics.Debug.WriteLine(err.Message);
                return false;
            }
        }

        /// <summary>
        /// Returns true without changing anything when the file does not exist. On success it
        /// copies the loaded values field by field into this instance, which keeps the object
        /// reference callers already hold. Any exception is written to debug output and returns
        /// false.
        /// </summary>
        public override Boolean load()
        {
            try
            {
                System.Diagnostics.Debug.WriteLine(String.Format("Begin load NANDBufferSetting : {0}", _filePath));
                if (System.IO.File.Exists(_filePath))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(NANDBufferSetting));
                    System.IO.Stream fs = new System.IO.FileStream(_filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    System.IO.StreamReader sr = new System.IO.StreamReader(fs, System.Text.Encoding.UTF8);
                    // XmlSerializer builds the new object through the parameterless constructor,
                    // so any element missing from the file keeps the constructor default. For
                    // example, a file without SkipData yields 0xFF.
                    NANDBufferSetting bufferSetting = (NANDBufferSetting)serializer.Deserialize(sr);
                    sr.Close();
                    fs.Close();
                    // The bad-block table and _filePath are deliberately left out of this copy.
                    // Only the serialized settings are replaced.
                    _bufferInfoList = bufferSetting.BufferInfoList;
                    _specialEccList = bufferSetting.SpecialECCList;
                    _settinfInfo = bufferSetting.SettingInfo;
                    _format = bufferSetting.Format;
                    _enableSkipMode = bufferSetting.EnableSkipMode;
                    _skipData = bufferSetting.SkipData;
                    _spareSizeOfSource = bufferSetting.SpareSizeOfSource;
                    _checkedSkipEmptyPage = bufferSetting.CheckedSkipEmptyPage;
                    _copyMasterCalculateChecksum = bufferSetting.CopyMasterCalculateChecksum;
                    _reassembleInfo = bufferSetting.ReassembleInfo;
                }
                System.Diagnostics.Debug.WriteLine("End load NANDBufferSetting");
                return true;
            }
            catch (System.Exception err)
            {
                System.Diagnostics.Debug.WriteLine(err.Message);
                return false;
            }
        }

        /// <summary>
        /// Lines are ordered as follows: a title, each buffer's lines, the geometry, then format
        /// and skip flags, and finally the reassemble info. The special ECC list, SpareSizeOfSource
        /// and CopyMasterCalculateChecksum are not logged.
        /// </summary>
        public override List<String> getLogMessage()
        {
            List<string> msgList = new List<string>();
            msgList.Add("NANDBufferSetting");
            foreach (NANDBufferInfo buffer in _bufferInfoList)
            {
                msgList.AddRange(buffer.getLogMessage());
            }
            msgList.AddRange(_settinfInfo.getLogMessage());            
            msgList.Add("\tFormat:" + _format.ToString());
            msgList.Add("\tEnableSkipMode:" + _enableSkipMode.ToString());
            // The skip byte is printed as hex without padding, for example "FF" for the default
            // and "0" for zero.
            msgList.Add("\tSkipData:" + _skipData.ToString("X"));
            msgList.Add("\tCheckedSkipEmptyPage:" + _checkedSkipEmptyPage.ToString());
            msgList.Add("\tNANDReassembleInfo:");
            msgList.AddRange(_reassembleInfo.getLogMessage());
            return msgList;
        }


        /// <summary>
        /// Returns names in list order. If a list was loaded or assigned with duplicate names,
        /// those duplicates appear here too.
        /// </summary>
        public override List<String> getBufferNameList()
        {
            List<String> bufferNameList = new List<String>();
            foreach (NANDBufferInfo bufferInfo in _bufferInfoList)
            {
                bufferNameList.Add(bufferInfo.Name);
            }
            return bufferNameList;
        }

        /// <summary>
        /// Returns the first buffer whose name matches exactly, using ordinal and case-sensitive
        /// comparison. Returns null when no buffer matches.
        /// </summary>
        public override BufferInfo getBufferInfo(string bufferName)
        {
            foreach (NANDBufferInfo bufferInfo in _bufferInfoList)
            {
                if (bufferInfo.Name == bufferName)
                    return bufferInfo;
            }
            return null;
        }

        /// <summary>
        /// method to check the buffer is existed or not
        /// </summary>
        /// <param name="bufferName">buffer name</param>
        /// <returns>true, if buffer existed</returns>
        public Boolean containsBuffer(String bufferName)
        {
            // Uses the same exact comparison as getBufferInfo, so "Boot" and "boot" count as
            // different buffers.
            foreach (NANDBufferInfo mif in _bufferInfoList)
            {
                if (mif.Name == bufferName)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// method to check the ECC is existed or not
        /// </summary>
        /// <param name="ECCName">ECC Name</param>
        /// <returns>true, if ECC existed</returns>
        public Boolean containsECC(String ECCName)
        {
            foreach (ECCinfo eccInfo in _specialEccList)
            {
                if (eccInfo.ECCName == ECCName)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// method to check the ECC is existed or not
        /// </summary>
        /// <param name="ECC">ECC Builder</param>
        /// <returns>true, of ECC existed</returns>
        public Boolean containsECC(NANDEccBuilder ECC)
        {
            // Compares with the == operator on NANDEccBuilder instead of matching by ECC name.
            foreach (ECCinfo eccInfo in _specialEccList)
            {
                if (eccInfo.ECC == ECC)
                {
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// remove the ECC by index
        /// </summary>
        /// <param name="ECCIndex">ECCIndex</param>
        public void removeECC(int ECCIndex)
        {
            // List.RemoveAt throws ArgumentOutOfRangeException when the index is negative or not
            // less than the count.
            _specialEccList.RemoveAt(ECCIndex);
        }

        /// <summary>
        /// method to add the BufferInfo
        /// </summary>
        /// <param name="bufferName"></param>
        public void addBuffer(String bufferName)
        {
            // Throws before adding anything when the name already exists. Otherwise a new, empty
            // NANDBufferInfo is appended at the end of the list.
            foreach (NANDBufferInfo bufferInfo in _bufferInfoList)
            {
                if (bufferInfo.Name == bufferName)
                {
                    throw new Exception("Buffer name already existed !");
                }
            }
            NANDBufferInfo nandbufferInfo = new NANDBufferInfo(bufferName);
            _bufferInfoList.Add(nandbufferInfo);
        }


        /// <summary>
        /// Changes nothing. It only throws the same exception as addBuffer when the proposed name
        /// is already in use, and otherwise returns quietly.
        /// </summary>
        public void editBuffer(String name)
        {
            foreach (NANDBufferInfo bufferInfo in _bufferInfoList)
            {
                if (bufferInfo.Name == name)
                {
                    throw new Exception("Buffer name already existed !");
                }
            }
        }

        /// <summary>
        /// remove the Buffer by index
        /// </summary>
        /// <param name="bufferIndex">bufferIndex</param>
        public void removeBuffer(int bufferIndex)
        {
            _bufferInfoList.RemoveAt(bufferIndex);
        }

        /// <summary>
        /// method to remove the BufferInfo
        /// </summary>
        /// <param name="bufferName">buffer name</param>
        public void removeBuffer(String bufferName)
        {
            // Scans by index and removes a buffer whose name matches, using List Remove on that
            // same object.
            for (int i = 0; i < _bufferInfoList.Count; i++)
            {
                NANDBufferInfo bufferInfo = _bufferInfoList[i];
                if (bufferInfo.Name == bufferName)
                {
                    _bufferInfoList.Remove(bufferInfo);
                }
            }
        }

        /// <summary>
        /// method to Clear the PartitionInfo of each BufferInfo
        /// </summary>
        public void clearPartition()
        {
            // Empties each buffer's partition list in place. The list objects stay the same, so
            // existing references see the cleared state.
            for (int t = 0; t < _bufferInfoList.Count; t++)
            {
                _bufferInfoList[t].PartitionList.Clear();
            }
        }


        /// <summary>
        /// get total use block count by buffer name 
        /// </summary>
        /// <param name="bufferName">buffer name</param>
        /// <returns>used block count</returns>
        public int getTotalUsedBlockCount(String bufferName)
        {
            // Adds up UsedBlock over the partitions of every buffer with this name, returning 0
            // for an unknown name. For example, partitions using 10, 20 and 5 blocks give 35. Each
            // UInt32 is cast to int before adding.
            int usedBlockCount = 0;
            foreach (NANDBufferInfo bufferInfo in _bufferInfoList)
            {
                if (bufferInfo.Name == bufferName)
                {
                    for (int i = 0; i < bufferInfo.PartitionList.Count; i++)
                    {
                        usedBlockCount += (int)bufferInfo.PartitionList[i].UsedBlock;
                    }
                }
            }
            return usedBlockCount;
        }

        /// <summary>
        /// get total use block in  byte count by buffer name 
        /// </summary>
        /// <param name="bufferName">buffer name</param>
        /// <returns>used length in byte</returns>
        public Int64 getTotalUsedBlockInByte(String bufferName)
        {
            Int64 usedBlockCount = 0;
            foreach (NANDBufferInfo bufferInfo in _bufferInfoList)
            {
                if (bufferInfo.Name == bufferName)
                {
                    // Multiplies the block count by the block length from the geometry. With
                    // 2048-byte main, 64-byte spare and 64 pages, a block is 135168 bytes, so 35
                    // blocks give 4730880. The count already covers every buffer with this name,
                    // so a repeat match assigns the same value again instead of accumulating. An
                    // unknown name gives 0.
                    usedBlockCount = getTotalUsedBlockCount(bufferInfo.Name) * (Int64)SettingInfo.BlockLengthInByte;
                }
            }
            return usedBlockCount;
        }

        /// <summary>
        /// get format
        /// </summary>
        /// <returns>format</returns>
        public NANDFormat getFormat()
        {
            return Format;
        }

        /// <summary>
        /// get main length
        /// </summary>
        /// <returns>main length</returns>
        public UInt64 getMainLength()
        {
            // Returns the size after unit conversion in NANDSettingInfo, not the raw MainSize
            // number.
            return SettingInfo.MainSizeInByte;
        }
        
        /// <summary>
        /// get spare length
        /// </summary>
        /// <returns>spare length</returns>
        public UInt64 getSpareLength()
        {
            return SettingInfo.SpareSizeInByte;
        }

        /// <summary>
        /// get block pages
        /// </summary>
        /// <returns>block pages</returns>
        public Int32 getBlockPages()
        {
            return SettingInfo.BlockPages;
        }

        /// <summary>
        /// get device blocks
        /// </summary>
        /// <returns>device blocks</returns>
        public Int32 getDeviceBlocks()
        {
            return SettingInfo.DeviceBlocks;
        }


        public Boolean getEnableSkipEmptyPageMode()
        {
            return EnableSkipMode;
        }

        public byte getSkipData()
        {
            return SkipData;
        }

        public Boolean getCheckedSkipEmptyPage()
        {
            return CheckedSkipEmptyPage;
        }

        /// <summary>
        /// method to return the block page table by buffer name
        /// </summary>
        /// <param name="bufferName">buffer name</param>
        /// <returns>block page table</returns>
        public byte[][] getBlockPageTable(String bufferName)
        {
            // Finds the first buffer with this name whose table is not null. Each inner List<int>
            // is converted to a byte[] of the same length, so rows can differ in size. The (byte)
            // cast keeps only the low eight bits, so 0x1FF becomes 0xFF. Throws if no buffer
            // matches or the only matching buffer has a null table.
            for (int t = 0; t < _bufferInfoList.Count; t++)
            {
                if (_bufferInfoList[t].Name == bufferName)
                {
                    List<List<int>> tempBlockPageTable = _bufferInfoList[t].BlockPageTable;
                    if (tempBlockPageTable != null)
                    {
                        byte[][] blockPage = new byte[tempBlockPageTable.Count][];
                        for (int t2 = 0; t2 < blockPage.Length; t2++)
                        {
                            int[] intTemp = tempBlockPageTable[t2].ToArray();
                            blockPage[t2] = new byte[intTemp.Length];
                            for (int t3 = 0; t3 < intTemp.Length; t3++)
                            {
                                blockPage[t2][t3] = (byte)intTemp[t3];
                            }
                        }
                        return blockPage;
                    }
                }
            }
            throw new Exception("getBlockPageTable buffer name not exist !");
        }

        /// <summary>
        /// method to set the block page table by buffer name
        /// </summary>
        /// <param name="bufferName">buffer name</param>
        /// <param name="blockPageTable">block page table</param>
        public void setBlockPageTable(String bufferName, byte[][] blockPageTable)
        {
            // Copies the jagged array row by row into new lists and replaces the buffer's whole
            // table. Later changes to the caller's array do not reach the stored table. Throws
            // when the name is not found, or with NullReferenceException when the name matches but
            // the array is null.
            for (int t = 0; t < _bufferInfoList.Count; t++)
            {
                if (_bufferInfoList[t].Name == bufferName)
                {
                    List<List<int>> tempBlockPageTable = new List<List<int>>();
                    for (int t2 = 0; t2 < blockPageTable.Length; t2++)
                    {
                        List<int> temp = new List<int>();
                        for (int t3 = 0; t3 < blockPageTable[t2].Length; t3++)
                        {
                            temp.Add(blockPageTable[t2][t3]);
                        }
                        tempBlockPageTable.Add(temp);
                    }
                    _bufferInfoList[t].BlockPageTable = tempBlockPageTable;
                    return;
                }
            }
            throw new Exception("getBlockPageTable buffer name not exist !");
        }

        /// <summary>
        /// method to return the device block table by buffer name
        /// </summary>
        /// <param name="bufferName">buffer name</param>
        /// <returns>device block table</returns>
        public byte[] getDeviceBlockTable(String bufferName)
        {
            for (int t = 0; t < _bufferInfoList.Count; t++)
            {
                if (_bufferInfoList[t].Name == bufferName)
                {
                    // ToArray returns a copy, so changing the returned array does not alter the
                    // stored table.
                    return _bufferInfoList[t].DeviceBlockTable.ToArray();
                }
            }
            throw new Exception("getDeviceBlockTable buffer name not exist !");
        }

        /// <summary>
        /// method to set the device block table by buffer name
        /// </summary>
        /// <param name="bufferName">buffer name</param>
        /// <param name="devieBlockTable">device block table</param>
        public void setDeviceBlockTable(String bufferName, byte[] devieBlockTable)
        {
            for (int t = 0; t < _bufferInfoList.Count; t++)
            {
                if (_bufferInfoList[t].Name == bufferName)
                {
                    // ToList copies the input into a new list that replaces the old table.
                    _bufferInfoList[t].DeviceBlockTable = devieBlockTable.ToList();
                    return;
                }
            }
            throw new Exception("setDeviceBlockTable buffer name not exist !");
        }

        /// <summary>
        /// method to return the Block value by buffer name
        /// </summary>
        /// <param name="bufferName">buffer name</param>
        /// <param name="paritionIndex">partition index</param>
        /// <returns>block value</returns>
        public UInt32 getStartBlock(String bufferName, int paritionIndex)
        {
            // Uses the first buffer with this name. An index outside its partition list throws
            // ArgumentOutOfRangeException from the list indexer. An unknown name returns
            // UInt32.MaxValue as a not-found marker, which getEndBlock, getUsedBlock and
            // getGoodBlock also use.
            for (int t = 0; t < _bufferInfoList.Count; t++)
            {
                if (_bufferInfoList[t].Name == bufferName)
                {
                    List<PartitionSetting> partitionSettingList = _bufferInfoList[t].PartitionList;
                    return partitionSettingList[paritionIndex].StartBlock;
                }
            }
            return UInt32.MaxValue;
        }

        /// <summary>
        /// method to return the Block value by buffer name
        /// </summary>
        /// <param name="bufferName">buffer name</param>
        /// <param name="paritionIndex">partition index</param>
        /// <returns>block value</returns>
        public UInt32 getEndBlock(String bufferName, int paritionIndex)
        {
            for (int t = 0; t < _bufferInfoList.Count; t++)
            {
                if (_bufferInfoList[t].Name == bufferName)
                {
                    List<PartitionSetting> partitionSettingList = _bufferInfoList[t].PartitionList;
                    return partitionSettingList[paritionIndex].EndBlock;
                }
            }
            return UInt32.MaxValue;
        }

        /// <summary>
        /// method to return the used block value by buffer name
        /// </summary>
        /// <param name="bufferName">buffer name</param>
        /// <param name="paritionIndex">partition index</param>
        /// <returns>used block value</returns>
        public UInt32 getUsedBlock(String bufferName, int paritionIndex)
        {
            // Reads UsedBlock for a single partition, while getTotalUsedBlockCount adds it up
            // across partitions.
            for (int t = 0; t < _bufferInfoList.Count; t++)
            {
                if (_bufferInfoList[t].Name == bufferName)
                {
                    List<PartitionSetting> partitionSettingList = _bufferInfoList[t].PartitionList;
                    return partitionSettingList[paritionIndex].UsedBlock;
                }
            }
            return UInt32.MaxValue;
        }

        /// <summary>
        /// method to return the good block value by buffer name
        /// </summary>
        /// <param name="bufferName">buffer name</param>
        /// <param name="paritionIndex">partition index</param>
        /// <returns>good block value</returns>
        public UInt32 getGoodBlock(String bufferName, int paritionIndex)
        {
            for (int t = 0; t < _bufferInfoList.Count; t++)
            {
                if (_bufferInfoList[t].Name == bufferName)
                {
                    List<PartitionSetting> partitionSettingList = _bufferInfoList[t].PartitionList;
                    return partitionSettingList[paritionIndex].GoodBlock;
                }
            }
            return UInt32.MaxValue;
        }

        /// <summary>
        /// method to return the number of Partition setting by buffer name
        /// </summary>
        /// <param name="bufferName">buffer name</param>
        /// <returns>number of partition</returns>
        public int getPartitionCount(String bufferName)
        {
            // Returns 0 for an unknown name, the same result as a buffer that has no partitions.
            for (int t = 0; t < _bufferInfoList.Count; t++)
            {
                if (_bufferInfoList[t].Name == bufferName)
                {
                    List<PartitionSetting> partitionSettingList = _bufferInfoList[t].PartitionList;
                    return partitionSettingList.Count;
                }
            }
            return 0;
        }

        /// <summary>
        /// Inserts a new entry or overwrites the existing one for the bank number, so each bank
        /// keeps only its latest info. The table is not saved.
        /// </summary>
        public void setDeviceBadBlock(int bankNumber, NANDBadBlockInfo badBlockInfo)
        {
            if (_deviceBadBlockInfoTable.ContainsKey(bankNumber))
            {
                _deviceBadBlockInfoTable[bankNumber] = badBlockInfo;
            }
            else
            {
                _deviceBadBlockInfoTable.Add(bankNumber, badBlockInfo);
            }
        }

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor, and these values are the
        /// defaults for a fresh object and for elements missing from a loaded file.
        /// </summary>
        public NANDBufferSetting()
        {
            _bufferInfoList = new BindingList<NANDBufferInfo>();
            _specialEccList = new BindingList<ECCinfo>();
            _settinfInfo = new NANDSettingInfo();
            _enableSkipMode = false;
            _skipData = 0xff;
            _spareSizeOfSource = 0;
            _checkedSkipEmptyPage = true;
            _copyMasterCalculateChecksum = false;
            _deviceBadBlockInfoTable = new Dictionary<int, NANDBadBlockInfo>();
            _reassembleInfo = new NANDReassembleInfo();
        }
    }
}
