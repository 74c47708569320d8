/*
 * Keeps the whole eMMC buffer layout as three bindable lists, for partitions, user data areas and
 * boot areas. Alongside them it holds device-wide values such as density, enhanced size,
 * write-protect group size and smart-skip settings. save and load write the object to an XML file
 * at the inherited _filePath and read it back with XmlSerializer. Most methods find an entry by
 * name with a linear scan of one or more lists, then return or set a field, and throw when no
 * entry has that name. Setters that take a count of write-protect groups also store the MByte
 * value by multiplying by _writeProtectGroupSize, so that value should be set before they are
 * called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.IO;
using System.ComponentModel;
using System.Diagnostics;

namespace DorreVex
{
    /// <summary>
    /// XML persistence does not use this attribute; save and load go through XmlSerializer, which
    /// writes the public read-write properties.
    /// </summary>
    [SerializableAttribute]
    public class eMMCBufferSetting : BufferSetting
    {
        /// <summary>
        /// BindingList raises ListChanged on add and remove, so controls bound to these lists see
        /// edits. Every name lookup here uses string ==, which is an ordinal, case-sensitive
        /// comparison.
        /// </summary>
        protected BindingList<PartitionInfo> _partitioinInfoList = new BindingList<PartitionInfo>();
        protected BindingList<UserDataInfo> _userDataInfoList = new BindingList<UserDataInfo>();
        protected BindingList<BootAreaInfo> _bootAreaInfoList = new BindingList<BootAreaInfo>();

        /// <summary>
        /// The density is 1 Byte until it is set or loaded.
        /// </summary>
        protected int _deviceDensity = 1;
        protected DensityUnit _deviceDensityUnit = DensityUnit.Byte;
        protected int _enhancedSize = 0;
        protected DensityUnit _enhancedSizeUnit = DensityUnit.MByte;
        /// <summary>
        /// The set methods below treat this as MByte per group and multiply group counts by it.
        /// With the default of 1, a group count equals its MByte value.
        /// </summary>
        protected int _writeProtectGroupSize = 1;
        protected bool _enableSmartSkipMode = false;
        protected bool _enabledEnhancedMode = false;
        /// <summary>
        /// The byte value used with smart skip mode; the log shows it in hex.
        /// </summary>
        protected byte _skipData = 0x00;
        protected bool _checkedSmartSkip = true;
        protected bool _checkedEnhanced = false;

        /// <summary>
        /// Defaults to true, so a checksum is calculated after copying the master unless this is
        /// turned off.
        /// </summary>
        private bool _copyMasterCalculateChecksum = true;
        /// <summary>
        /// Created empty so that getLogMessage can call it before any load.
        /// </summary>
        private ReassembleInfo _reassembleInfo = new ReassembleInfo();

        /// <summary>
        /// get or set partition info
        /// </summary>
        public BindingList<PartitionInfo> PartitionInfoList
        {
            get
            {
                return _partitioinInfoList;
            }
            set
            {
                _partitioinInfoList = value;
            }
        }

        /// <summary>
        /// get or set user data info
        /// </summary>
        public BindingList<UserDataInfo> UserDataInfoList
        {
            get
            {
                return _userDataInfoList;
            }
            set
            {
                _userDataInfoList = value;
            }
        }

        /// <summary>
        /// get or set boot area info
        /// </summary>
        public BindingList<BootAreaInfo> BootAreaInfoList
        {
            get
            {
                return _bootAreaInfoList;
            }
            set
            {
                _bootAreaInfoList = value;
            }
        }

        /// <summary>
        /// get or set device density
        /// </summary>
        public int DeviceDensity
        {
            get
            {
                return _deviceDensity;
            }
            set
            {
                _deviceDensity = value;
            }
        }

        /// <summary>
        /// get or set device density unit
        /// </summary>
        public DensityUnit DeviceDensityUnit
        {
            get
            {
                return _deviceDensityUnit;
            }
            set
            {
                _deviceDensityUnit = value;
            }
        }

        /// <summary>
        /// get or set enhanced size
        /// </summary>
        public int EnhancedSize
        {
            get
            {
                return _enhancedSize;
            }
            set
            {
                _enhancedSize = value;
            }
        }

        /// <summary>
        /// get or set enhanced size unit
        /// </summary>
        public DensityUnit EnhancedSizeUnit
        {
            get
            {
                return _enhancedSizeUnit;
            }
            set
            {
                _enhancedSizeUnit = value;
            }
        }

        /// <summary>
        /// get or set write protect group size
        /// </summary>
        public int WriteProtectGroupSize
        {
            get
            {
                return _writeProtectGroupSize;
            }
            set
            {
                _writeProtectGroupSize = value;
            }
        }

        /// <summary>
        /// get or set enable smart skip mode
        /// </summary>
        public bool EnableSmartSkipMode
        {
            get
            {
                return _enableSmartSkipMode;
            }
            set
            {
                _enableSmartSkipMode = value;
            }
        }

        /// <summary>
        /// enable or disable enhanced mode
        /// </summary>
        public bool EnableEnhancedMode
        {
            get
            {
                return _enabledEnhancedMode;
            }
            set
            {
                _enabledEnhancedMode = value;
            }
        }
        
        /// <summary>
        /// the data which will skip program while copy master to slaves
        /// </summary>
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

        /// <summary>
        /// get or set the GUI status of smart skip. remember the GUI status after program reset
        /// </summary>
        public bool CheckedSmartSkip
        {
            get
            {
                return _checkedSmartSkip;
            }
            set
            {
                _checkedSmartSkip = value;
            }
        }

        /// <summary>
        /// eMMC reassemble info
        /// </summary>
        public ReassembleInfo ReassembleInfo
        {
            get
            {
                return _reassembleInfo;
            }
            set
            {
                _reassembleInfo = value;
            }
        }

        /// <summary>
        /// get or set the GUI status of enhanced. remember the GUI status after program reset
        /// </summary>
        public bool CheckedEnhanced
        {
            get
            {
                return _checkedEnhanced;
            }
            set
            {
                _checkedEnhanced = value;
            }
        }

        /// <summary>
        /// eMMC device density in byte
        /// </summary>
        public UInt64 DensityInByte
        {
            get
            {
                // The value is widened to UInt64 before scaling so that GByte values do not
                // overflow. For example, 8 GByte gives 8 * 1024^3 = 8589934592. The property has
                // only a getter, so it is not serialized.
                UInt64 density = (UInt64)_deviceDensity;
                switch (_deviceDensityUnit)
                { 
                    case DensityUnit.Byte:
                        break;
                    case DensityUnit.KByte:
                        density *= 1024;
                        break;
                    case DensityUnit.MByte:
                        density = density * 1024 * 1024;
                        break;
                    case DensityUnit.GByte:
                        density = density * 1024 * 1024 * 1024;
                        break;
                    default:
                        // Any DensityUnit value other than these four makes the getter throw
                        // instead of returning a size.
                        throw new Exception("Density unit not defined !");
                }

                return density;
            }
        }
      
        /// <summary>
        /// eMMC enhanced size in byte
        /// </summary>
        public UInt64 EnhancedSizeInByte
        {
            get
            {
                // Same conversion as DensityInByte: 512 MByte gives 536870912 bytes.
                UInt64 enhancedSize = (UInt64)_enhancedSize;
                switch (_enhancedSizeUnit)
                {
                    case DensityUnit.Byte:
                        break;
                    case DensityUnit.KByte:
                        enhancedSize *= 1024;
                        break;
                    case DensityUnit.MByte:
                        enhancedSize = enhancedSize * 1024 * 1024;
                        break;
                    case DensityUnit.GByte:
                        enhancedSize = enhancedSize * 1024 * 1024 * 1024;
                        break;
                    default:
                        throw new Exception("Density unit not defined !");
                }

                return enhancedSize;
            }
        }

        /// <summary>
        /// calculate checksum after master copy
        /// </summary>
        public override bool CopyMasterCalculateChecksum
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
        /// save eMMC buffer info xml
        /// </summary>
        /// <returns>if succeed, return true</returns>
        public override bool save()
        {
            try
            {
                Debug.WriteLine(string.Format("Begin save eMMCBufferSetting : {0}", _filePath));
                // FileMode.Create replaces an existing file, so a save overwrites the previous
                // settings completely.
                FileStream fs = new FileStream(this._filePath, FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs, Encoding.UTF8);
                // Serializes this whole object, including the three lists and ReassembleInfo,
                // through its public read-write properties. Get-only values such as DensityInByte
                // and EnhancedSizeInByte are not written.
                XmlSerializer xs = new XmlSerializer(typeof(eMMCBufferSetting));
                xs.Serialize(sw, this);
                fs.Flush(true);
                sw.Flush();
                sw.Dispose();
                fs.Dispose();
                Debug.WriteLine("End save eMMCBufferSetting");
                return true;
            }
            catch (Exception e)
            {
                // Any failure, such as a path that cannot be opened, goes only to debug output and
                // is reported as false.
                Debug.WriteLine(e.Message);
                return false;
            }
        }

        /// <summary>
        /// load eMMC buffer info xml
        /// </summary>
        /// <returns>if succeed, return true</returns>
        public override bool load()
        {
            try
            {
                Debug.WriteLine(string.Format("Begin load eMMCBufferSetting : {0}", _filePath));
                // A missing file is not treated as an error: the current values stay and true is
                // returned.
                if (File.Exists(this._filePath))
                {
                    using (Stream s = new FileStream(_filePath, FileMode.Open, FileAccess.Read))
                    using (StreamReader sr = new StreamReader(s, Encoding.UTF8))
                    {
                        XmlSerializer xs = new XmlSerializer(typeof(eMMCBufferSetting));
                        // Deserializes into a separate instance and copies the fields across, so
                        // this object and its _filePath stay in place for callers that already
                        // hold it.
                        eMMCBufferSetting tempBuffer = (eMMCBufferSetting)xs.Deserialize(sr);
                        // Replaces the list objects themselves, not their contents, with the lists
                        // from the temporary instance.
                        _partitioinInfoList = tempBuffer.PartitionInfoList;
                        _userDataInfoList = tempBuffer.UserDataInfoList;
                        _bootAreaInfoList = tempBuffer.BootAreaInfoList;
                        _deviceDensity = tempBuffer.DeviceDensity;
                        _deviceDensityUnit = tempBuffer.DeviceDensityUnit;
                        _enhancedSize = tempBuffer.EnhancedSize;
                        _enhancedSizeUnit = tempBuffer.EnhancedSizeUnit;
                        _writeProtectGroupSize = tempBuffer.WriteProtectGroupSize;
                        _enableSmartSkipMode = tempBuffer.EnableSmartSkipMode;
                        _enabledEnhancedMode = tempBuffer.EnableEnhancedMode;
                        _skipData = tempBuffer.SkipData;
                    }
                }
                Debug.WriteLine("End load eMMCBufferSetting");
                return true;
            }
            catch (Exception e)
            {
                // Deserialization runs before any field is copied, so if it throws, this object
                // keeps its previous values and false is returned.
                Debug.WriteLine(e.Message);
                return false;
            }
        }

        /// <summary>
        /// get log messages
        /// </summary>
        /// <returns>string list</returns>
        public override List<string> getLogMessage()
        {
            List<string> xmlMsg = new List<string>();
            // Output order is: this header, partitions, user data, reassemble info, boot areas,
            // then the device-wide values. Each buffer adds its own indented lines.
            xmlMsg.Add("eMMCBufferSetting");
            foreach (PartitionInfo p in _partitioinInfoList)
                xmlMsg.AddRange(p.getLogMessage());
            foreach (UserDataInfo u in _userDataInfoList)
                xmlMsg.AddRange(u.getLogMessage());
            xmlMsg.Add("\t\teMMCReassembleInfo:");
            xmlMsg.AddRange(_reassembleInfo.getLogMessage());
            foreach (BootAreaInfo b in BootAreaInfoList)
                xmlMsg.AddRange(b.getLogMessage());
            // The value and the unit run together, followed by the hex value, so 4 GByte logs as
            // DeviceDensity:4GByte(0x04).
            xmlMsg.Add(string.Format("\tDeviceDensity:{0}{1}(0x{2})", _deviceDensity.ToString(), _deviceDensityUnit.ToString(), _deviceDensity.ToString("X2")));
            xmlMsg.Add(string.Format("\tEnhancedSize:{0}{1}(0x{2})", _enhancedSize.ToString(), _enhancedSizeUnit.ToString(), _enhancedSize.ToString("X2")));
            xmlMsg.Add("\tWriteProtectGroupSize:" + _writeProtectGroupSize.ToString());
            xmlMsg.Add("\tEnableSmartSkipMode:" + _enableSmartSkipMode.ToString());
            // X has no padding, so 0xFF logs as FF and 0x00 logs as 0.
            xmlMsg.Add("\tSkipData:" + _skipData.ToString("X"));
            xmlMsg.Add("\tCheckedSmartSkip:" + _checkedSmartSkip.ToString());
            return xmlMsg;
        }

        /// <summary>
        /// Get Buffer Info
        /// </summary>
        /// <param name="bufferName"></param>
        /// <returns></returns>
        public override BufferInfo getBufferInfo(string bufferName)
        {
            // Searches partitions, then boot areas, then user data, and returns the first name
            // match. addBuffer checks for duplicates only within one list, so a name used in two
            // lists resolves to the partition or boot entry first.
            foreach (PartitionInfo p in _partitioinInfoList)
            {
                if (p.Name == bufferName)
                    return p;
            }

            foreach (BootAreaInfo b in _bootAreaInfoList)
            {
                if (b.Name == bufferName)
                    return b;
            }

            foreach (UserDataInfo u in _userDataInfoList)
            {
                if (u.Name == bufferName)
                    return u;
            }
            // Returns null, not an exception, when no list has the name.
            return null;
        }

        /// <summary>
        /// get all buffer name list
        /// </summary>
        /// <returns></returns>
        public override List<string> getBufferNameList()
        {
            // Names come out in list order: partitions, user data, boot areas. A name used in more
            // than one list appears more than once.
            List<string> bufferName = new List<string>();
            for (int i = 0; i < _partitioinInfoList.Count; i++)
                bufferName.Add(_partitioinInfoList[i].Name);
            for (int i = 0; i < _userDataInfoList.Count; i++)
                bufferName.Add(_userDataInfoList[i].Name);
            for (int i = 0; i < _bootAreaInfoList.Count; i++)
                bufferName.Add(_bootAreaInfoList[i].Name);

            return bufferName;
        }


        /// <summary>
        /// get partition buffer info
        /// </summary>
        /// <param name="bufferName">partition name</param>
        /// <returns></returns>
        public PartitionInfo getPartitionBufferInfo(string bufferName)
        {
            // Returns the first partition with this name, or null.
            foreach (PartitionInfo p in _partitioinInfoList)
            {
                if (p.Name == bufferName)
                    return p;
            }
            return null;
        }

        /// <summary>
        /// get userdata buffer info
        /// </summary>
        /// <param name="bufferName">userdata buffer name</param>
        /// <returns></returns>
        public UserDataInfo getUserDataBufferInfo(string bufferName)
        {
            // Returns the first user data entry with this name, or null.
            foreach (UserDataInfo u in _userDataInfoList)
            {
                if (u.Name == bufferName)
                    return u;
            }
            return null;
        }

        /// <summary>
        /// get boot buffer info
        /// </summary>
        /// <param name="bufferName">boot buffer name</param>
        /// <returns></returns>
        public BootAreaInfo getBootBufferInfo(string bufferName)
        {
            // Returns the first boot area with this name, or null.
            foreach (BootAreaInfo b in _bootAreaInfoList)
            {
                if (b.Name == bufferName)
                    return b;
            }
            return null;
        }

        /// <summary>
        /// add buffer
        /// </summary>
        /// <param name="name">buffer name</param>
        /// <param name="density">density or enhanced size</param>
        /// <param name="unit">density or enhanced size unit</param>
        /// <exception cref="Exception">When buffer name already exists, throw exception!</exception>
        public void addBuffer(eMMCBufferType bufferType, string name, int density, DensityUnit unit)
        {
            // This overload handles only Partition and BootArea; any other type, including
            // UserData, adds nothing. The overload that takes a file format list is the one that
            // adds user data.
            if (bufferType == eMMCBufferType.Partition)
            {
                // Names only have to be unique within the partition list; the same name can still
                // exist as user data or as a boot area.
                foreach (PartitionInfo p in _partitioinInfoList)
                {
                    if (p.Name == name)
                        throw new Exception("Partition name already existed !");
                }
                // density and unit are not used for partitions. The new entry starts at size 0 and
                // gets its size later through setPartitionSize.
                PartitionInfo newPartition = new PartitionInfo(name);
                _partitioinInfoList.Add(newPartition);
            }
            else if (bufferType == eMMCBufferType.BootArea)
            {
                foreach (BootAreaInfo b in _bootAreaInfoList)
                {
                    if (b.Name == name)
                        throw new Exception("Partition name already existed !");
                }
                // Boot areas keep the given density and unit as their size.
                BootAreaInfo bootAreaInfo = new BootAreaInfo(name, density, unit);
                _bootAreaInfoList.Add(bootAreaInfo);
            }
        }

        /// <summary>
        /// add buffer
        /// </summary>
        /// <param name="name">buffer name</param>
        /// <param name="density">density or enhanced size</param>
        /// <param name="unit">density or enhanced size unit</param>
        /// <param name="fileformatInfoList">file format info list</param>
        /// <exception cref="Exception">When user data name already exists, throw exception!</exception>
        public void addBuffer(eMMCBufferType bufferType, string name, int density, DensityUnit unit, List<FileFormatInfo> fileformatInfoList)
        {
            // bufferType, density and unit are not used here. The entry always goes into the user
            // data list with size 0, after a duplicate check within that list only.
            foreach (UserDataInfo u in _userDataInfoList)
            {
                if (u.Name == name)
                    throw new Exception("Partition name already existed !");
            }
            // The new entry stores the format list by reference.
            UserDataInfo newUserData = new UserDataInfo(name, fileformatInfoList);
            _userDataInfoList.Add(newUserData);
        }

        /// <summary>
        /// edit buffer density
        /// </summary>
        /// <param name="bufferName"></param>
        /// <param name="density"></param>
        public void editBuffer(eMMCBufferType type, string bufferName, int density, DensityUnit unit)
        {
            // Throws if the name belongs to any partition or user data entry, whatever the type,
            // so only boot area names get past these checks.
            foreach (PartitionInfo p in _partitioinInfoList)
            {
                if (p.Name == bufferName)
                    throw new Exception("Buffer name already existed !");
            }

            foreach (UserDataInfo u in _userDataInfoList)
            {
                if (u.Name == bufferName)
                    throw new Exception("Buffer name already existed !");
            }

            // Only BootArea can be edited. Every boot entry with this name gets the new size and
            // unit, and a name that matches no entry is ignored without error.
            if (type == eMMCBufferType.BootArea)
            {
                foreach (BootAreaInfo b in _bootAreaInfoList)
                {
                    if (b.Name == bufferName)
                    {
                        b.Size = density;
                        b.Unit = unit;
                    }
                }
            }
            else
                throw new Exception("Cannot edit buffer info");
        }

        /// <summary>
        /// edit buffer file format info
        /// </summary>
        /// <param name="bufferName"></param>
        /// <param name="fileFormatInfoList"></param>
        public void editBuffer(string bufferName, List<FileFormatInfo> fileFormatInfoList)
        {
            // Adds a new user data entry under this name with the given format list. It does not
            // look up or replace an existing entry of the same name.
            UserDataInfo newUserData = new UserDataInfo(bufferName, fileFormatInfoList);
            _userDataInfoList.Add(newUserData);
        }

        /// <summary>
        /// Is buffer contained in the buffer
        /// </summary>
        /// <param name="bufferName">buffer name</param>
        /// <returns></returns>
        public bool containsBuffer(string bufferName)
        {
            // Returns true if any of the three lists has the name, checking partitions, then user
            // data, then boot areas.
            foreach (PartitionInfo p in _partitioinInfoList)
            {
                if (p.Name == bufferName)
                    return true;
            }

            foreach (UserDataInfo u in _userDataInfoList)
            {
                if (u.Name == bufferName)
                    return true;
            }

            foreach (BootAreaInfo b in _bootAreaInfoList)
            {
                if (b.Name == bufferName)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// remove buffer from buffer info list
        /// </summary>
        /// <param name="bufferType"></param>
        /// <param name="bufferIndex"></param>
        public void removeBuffer(eMMCBufferType bufferType, int bufferIndex)
        {
            // Removes by position in the list for that type. BindingList.RemoveAt throws
            // ArgumentOutOfRangeException for an index outside 0..Count-1. Any other type removes
            // nothing.
            if (bufferType == eMMCBufferType.Partition)
                _partitioinInfoList.RemoveAt(bufferIndex);
            else if (bufferType == eMMCBufferType.UserData)
                _userDataInfoList.RemoveAt(bufferIndex);
            else if (bufferType == eMMCBufferType.BootArea)
                _bootAreaInfoList.RemoveAt(bufferIndex);
        }

        /// <summary>
        /// get user data buffer size
        /// </summary>
        /// <param name="bufferName">buffer naem</param>
        /// <returns></returns>
        /// <exception cref="Exception">buffer name not valid !</exception>
        public int getUserDataSize(string bufferName)
        {
            // Returns the size in MByte, not the group count, of the first entry with this name.
            foreach (UserDataInfo u in _userDataInfoList)
            {
                if (u.Name == bufferName)
                    return u.SizeInMByte;
            }
            // Unlike getUserDataBufferInfo, a name that is not found throws instead of returning
            // null.
            throw new Exception("User data buffer name not exist !");
        }

        /// <summary>
        /// get total enhanced size in mbyte
        /// </summary>
        /// <returns></returns>
        public int getTotalEnhancedSizeInMbyte()
        {
            // Returns the raw EnhancedSize number without applying EnhancedSizeUnit, so the result
            // is in MByte only when that unit is MByte.
            return _enhancedSize;
        }

        /// <summary>
        /// get write protect group size
        /// </summary>
        /// <returns></returns>
        public int getWriteProtectGroupSize()
        {
            return WriteProtectGroupSize;
        }

        /// <summary>
        /// get enable smart skip mode value
        /// </summary>
        /// <returns></returns>
        public bool getEnableSmartSkipMode()
        {
            return EnableSmartSkipMode;
        }

        /// <summary>
        /// get enable enhanced mode value
        /// </summary>
        /// <returns></returns>
        public bool getEnableEnhancedMode()
        {
            return EnableEnhancedMode;
        }

        /// <summary>
        /// get skip data
        /// </summary>
        /// <returns></returns>
        public byte getSkipData()
        {
            return SkipData;
        }

        /// <summary>
        /// get GUI control status of choose smart skip
        /// </summary>
        /// <returns></returns>
        public bool getCheckedSmartSkip()
        {
            return CheckedSmartSkip;
        }

        /// <summary>
        /// get GUI control status of choose enhanced
        /// </summary>
        /// <returns></returns>
        public bool getCheckedEnhanced()
        {
            return CheckedEnhanced;
        }

        /// <summary>
        /// Searches partitions, then user data, then boot areas, and returns the OriginalDataLength
        /// of the first match. Unlike getBufferInfo, it throws when no entry has the name.
        /// </summary>
        public long getOriginalDataLength(string bufferName)
        {
            foreach (PartitionInfo p in _partitioinInfoList)
            {
                if (p.Name == bufferName)
                    return p.OriginalDataLength;
            }

            foreach (UserDataInfo u in _userDataInfoList)
            {
                if (u.Name == bufferName)
                    return u.OriginalDataLength;
            }

            foreach (BootAreaInfo b in _bootAreaInfoList)
            {
                if (b.Name == bufferName)
                    return b.OriginalDataLength;
            }

            throw new Exception("getOriginalDataLength buffer name not exist !");
        }

        /// <summary>
        /// Sets the length on the first match only, using the same list order as
        /// getOriginalDataLength, then returns. Throws if no list has the name.
        /// </summary>
        public void setOriginalDataLength(string bufferName, long length)
        {
            foreach (PartitionInfo p in _partitioinInfoList)
            {
                if (p.Name == bufferName)
                {
                    p.OriginalDataLength = length;
                    return;
                }
            }

            foreach (UserDataInfo u in _userDataInfoList)
            {
                if (u.Name == bufferName)
                {
                    u.OriginalDataLength = length;
                    return;
                }
            }

            foreach (BootAreaInfo b in _bootAreaInfoList)
            {
                if (b.Name == bufferName)
                {
                    b.OriginalDataLength = length;
                    return;
                }
            }

            throw new Exception("setOriginalDataLength buffer name not exist !");
        }

        /// <summary>
        /// Returns the enhanced size as a count of write-protect groups, not in MByte.
        /// </summary>
        public int getUserDataEnhancedSize(string bufferName)
        {
            foreach (UserDataInfo u in _userDataInfoList)
            {
                if (u.Name == bufferName)
                    return u.EnhancedSizeMultiplesInWRGrp;
            }
            throw new Exception("getUserDataEnhancedSize User data buffer name not exist !");
        }

        /// <summary>
        /// Stores the group count and its MByte value together: 3 groups with WriteProtectGroupSize
        /// 8 store 3 and 24. The MByte value is not recomputed if WriteProtectGroupSize changes
        /// later, so set that value first.
        /// </summary>
        public void setUserDataEnhancedSize(string bufferName, int enhancedSize)
        {
            for (int i = 0; i < _userDataInfoList.Count; i++)
            {
                if (_userDataInfoList[i].Name == bufferName)
                {
                    _userDataInfoList[i].EnhancedSizeMultiplesInWRGrp = enhancedSize;
                    _userDataInfoList[i].EnhancedSizeInMByte = enhancedSize * _writeProtectGroupSize;
                    return;
                }
            }

            throw new Exception("setUserDataEnhancedSize User data buffer name not exist !");
        }

        /// <summary>
        /// Returns the start address as a count of write-protect groups.
        /// </summary>
        public int getUserDataEnhancedStartAddress(string bufferName)
        {
            foreach (UserDataInfo u in _userDataInfoList)
            {
                if (u.Name == bufferName)
                    return u.StartAddressMultiplesInWRGrp;
            }
            throw new Exception("getUserDataEnhancedStartAddress User data buffer name not exist !");
        }

        public void setUserDataEnhancedStartAddress(string bufferName, int startAddress)
        {
            for (int i = 0; i < _userDataInfoList.Count; i++)
            {
                if (_userDataInfoList[i].Name == bufferName)
                {
                    // Uses the same pairing as the enhanced size: a start of 2 with group size 8
                    // stores 2 and 16 MByte.
                    _userDataInfoList[i].StartAddressMultiplesInWRGrp = startAddress;
                    _userDataInfoList[i].StartAddressInMByte = startAddress * _writeProtectGroupSize;
                    return;
                }
            }
            throw new Exception("setUserDataEnhancedStartAddress User data buffer name not exist !");
        }

        public byte[] getUserDataScanTable(string bufferName)
        {
            foreach (UserDataInfo u in _userDataInfoList)
            {
                // ToArray returns a copy, so changing the returned bytes leaves the stored table
                // unchanged.
                if (u.Name == bufferName)
                    return u.ScanTable.ToArray();
            }
            throw new Exception("getUserDataScanTable User data buffer name not exist !");
        }

        public void setUserDataScanTable(string bufferName, byte[] scanTable)
        {
            for (int i = 0; i < _userDataInfoList.Count; i++)
            {
                if (_userDataInfoList[i].Name == bufferName)
                {
                    // ToList copies the array, so the caller can reuse it after this call. A null
                    // scanTable makes ToList throw ArgumentNullException.
                    _userDataInfoList[i].ScanTable = scanTable.ToList();
                    return;
                }
            }
            throw new Exception("setUserDataScanTable User data buffer name not exist !");
        }

        /// <summary>
        /// The partition lookups from here on use only the partition list, and the first name match
        /// wins.
        /// </summary>
        public bool getPartitionEnhanced(string bufferName)
        {
            foreach (PartitionInfo p in _partitioinInfoList)
            {
                if (p.Name == bufferName)
                    return p.Enhanced;
            }
            throw new Exception("getPartitionEnhanced Partition name not exist !");
        }

        /// <summary>
        /// Changes only the flag; the sizes and the scan table stay as they are.
        /// </summary>
        public void setPartitionEnhanced(string bufferName, bool enhanced)
        {
            for (int i = 0; i < _partitioinInfoList.Count; i++)
            {
                if (_partitioinInfoList[i].Name == bufferName)
                {
                    _partitioinInfoList[i].Enhanced = enhanced;
                    return;
                }
            }
            throw new Exception("setPartitionEnhanced Partition name not exist !");
        }

        /// <summary>
        /// Returns the size as a group count; SizeInMByte holds the same size in MByte.
        /// </summary>
        public int getPartitionSize(string bufferName)
        {
            foreach (PartitionInfo p in _partitioinInfoList)
            {
                if (p.Name == bufferName)
                    return p.SizeMultiplesInWRGrp;
            }
            throw new Exception("getPartitionSize Partition name not exist !");
        }

        public void setPartitionSize(string bufferName, int partitionSize)
        {
            for (int i = 0; i < _partitioinInfoList.Count; i++)
            {
                if (_partitioinInfoList[i].Name == bufferName)
                {
                    // Both forms are stored: 4 groups with group size 8 give SizeMultiplesInWRGrp
                    // 4 and SizeInMByte 32, so LengthInByte becomes 33554432.
                    _partitioinInfoList[i].SizeMultiplesInWRGrp = partitionSize;
                    _partitioinInfoList[i].SizeInMByte = partitionSize * _writeProtectGroupSize;
                    return;
                }
            }
            throw new Exception("setPartitionSize Partition name not exist !");
        }

        public byte[] getPartitionScanTable(string bufferName)
        {
            foreach (PartitionInfo p in _partitioinInfoList)
            {
                if (p.Name == bufferName)
                    return p.ScanTable.ToArray();
            }
            throw new Exception("getPartitionScanTable Partition name not exist !");
        }

        public void setPartitionScanTable(string bufferName, byte[] scanTable)
        {
            for (int i = 0; i < _partitioinInfoList.Count; i++)
            {
                if (_partitioinInfoList[i].Name == bufferName)
                {
                    // Stores a copy of the bytes, as the user data setter does.
                    _partitioinInfoList[i].ScanTable = scanTable.ToList();
                    return;
                }
            }
            throw new Exception("setPartitionScanTable Partition name not exist !");
        }

        /// <summary>
        /// Boot scan tables are also returned as a copy, from the first boot area with this name.
        /// </summary>
        public byte[] getBootScanTable(string bufferName)
        {
            foreach (BootAreaInfo boot in _bootAreaInfoList)
            {
                if (boot.Name == bufferName)
                    return boot.ScanTable.ToArray();
            }
            throw new Exception("getBootScanTable Boot name not exist !");
        }

        public void setBootScanTable(string bufferName, byte[] scanTable)
        {
            for (int i = 0; i < _bootAreaInfoList.Count; i++)
            {
                if (_bootAreaInfoList[i].Name == bufferName)
                {
                    _bootAreaInfoList[i].ScanTable = scanTable.ToList();
                    return;
                }
            }
            throw new Exception("setBootScanTable Boot name not exist !");
        }

        public void setBootSizeInByte(string bufferName, int sizeInByte)
        {
            // These values fit in int, since 1024^3 is 1073741824, which is below int.MaxValue.
            int GByte = 1024 * 1024 * 1024;
            int MByte = 1024 * 1024;
            int KByte = 1024;
            for (int i = 0; i < _bootAreaInfoList.Count; i++)
            {
                if (_bootAreaInfoList[i].Name == bufferName)
                {
                    // Picks the largest unit that the size strictly exceeds and divides with
                    // truncation. So 3145728 bytes becomes 3 MByte and 1536 bytes becomes 1 KByte.
                    // Exactly 1048576 bytes is not above MByte, so it becomes 1024 KByte.
                    if (sizeInByte > GByte)
                    {
                        _bootAreaInfoList[i].Unit = DensityUnit.GByte;
                        _bootAreaInfoList[i].Size = sizeInByte / GByte;
                    }
                    else if (sizeInByte > MByte)
                    {
                        _bootAreaInfoList[i].Unit = DensityUnit.MByte;
                        _bootAreaInfoList[i].Size = sizeInByte / MByte;
                    }
                    else if (sizeInByte > KByte)
                    {
                        _bootAreaInfoList[i].Unit = DensityUnit.KByte;
                        _bootAreaInfoList[i].Size = sizeInByte / KByte;
                    }
                    else
                    {
                        // Sizes of 1024 bytes or less, including 0 and negative values, are kept
                        // as they are in Byte.
                        _bootAreaInfoList[i].Unit = DensityUnit.Byte;
                        _bootAreaInfoList[i].Size = sizeInByte;
                    }
                    return;
                }
            }
            // Throws when no boot area has the name.
            throw new Exception("setBootSizeInByte Boot name not exist !");
        }

    }
}
