/*
 * Holds a project's device, DUT and version data and converts it to and from the children of a
 * ProjectTable XML element. Both constructors set the same defaults first, so elements missing
 * from the XML keep them. ReadXml consumes the wrapper element itself and parses each known child
 * by name, using culture-dependent dates, Version.Parse and Enum.Parse. WriteXml writes only the
 * children and leaves the wrapper to the caller. The library version it writes comes from the
 * installed driver DLL, found through RegistryManager, rather than from the stored field.
 */
namespace Ipe300Common
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Xml;

    /// <summary>
    /// Values are plain fields behind pass-through properties; the only checks on their values are
    /// the parsers in ReadXml.
    /// </summary>
    public class ProjectTable
    {
        /// <summary>
        /// Exposed through XmlNode so ProjectSetting can match and write the wrapper element under
        /// the same name.
        /// </summary>
        private const string _xmlNode = "ProjectTable";
        private const string _xmlAuthorTag = "Author";
        private const string _xmlCreateDateTag = "CreateDate";
        private const string _xmlModifyDateTag = "ModifyDate";
        private const string _xmlProjectVersionTag = "ProjectVersion";
        private const string _xmlLcuTag = "LCU";
        private const string _xmlLcuVersionTag = "LCUVersion";
        private const string _xmlReassemblerNameTag = "ReassemblerName";
        private const string _xmlDutCountTag = "DutCount";
        private const string _xmlDutEnableTag = "DutEnable";
        private const string _xmlDutReadTag = "DutRead";
        private const string _xmlBufferGroupTag = "BufferGroup";
        private const string _xmlDeviceGroupTag = "DeviceGroup";
        private const string _xmlDataBusTag = "DataBus";
        private const string _xmlEnableSerialNumberTag = "EnableSerialNumber";
        private const string _xmlEnableSerialNumber_FileAsSNTag = "EnableSerialNumber_FileAsSN";
        private const string _xmlDeviceDescriptionTag = "DeviceDescription";
        private const string _xmlTimeoutTag = "Timeout";
        private const string _xmlLibraryVersionTag = "LibraryVersion";
        private const string _xmlHeadSubIDTag = "HeadSubID";
        /// <summary>
        /// PackType is a container element; each child is named Name and holds one PackType enum
        /// value.
        /// </summary>
        private const string _xmlPackTypeTag = "PackType";
        private const string _xmlPackNameTag = "Name";
        private const string _xmlMfrTag = "Mfr";
        private const string _xmlDeviceTag = "Device";
        /// <summary>
        /// Unlike the two EnableSerialNumber tags, this flag is written as True or False and
        /// compared as a string when read.
        /// </summary>
        private const string _xmlIsNew300G = "IsNew300G";

        private string _author;
        private DateTime _createDate;
        private DateTime _modifyDate;
        private Version _projectVersion;
        private string _lcu;
        /// <summary>
        /// Parsed with uint.Parse, so negative or non-numeric LCUVersion text throws.
        /// </summary>
        private uint _lcuVersion;
        private string _reassemblerName;
        private DutCountPerBank _dutCount;
        private DutEnable _dutEnable;
        private int _dutRead;
        private DeviceGroup _deviceGroup;
        private BufferGroup _bufferGroup;
        private DataBusType _databus;
        private bool _enableSerialNumber;
        private bool _enableSerialNumber_FileAsSN;
        private string _deviceDescription;
        private int _timeout;
        private bool _isNew300G;
        private string _headSubID;
        /// <summary>
        /// ReadXml appends to this list, so reading into an instance that already lists packs adds
        /// to them.
        /// </summary>
        private List<PackType> _packTypeList;
        /// <summary>
        /// Set only by ReadXml or the property; WriteXml ignores it and writes the installed DLL's
        /// version instead.
        /// </summary>
        private Version _libraryVersion;
        private string _mfr;
        private string _device;

        public static string XmlNode { get { return _xmlNode; } }

        public string Author { get { return _author; } set { _author = value; } }

        public DateTime CreateDate { get { return _createDate; } set { _createDate = value; } }

        public DateTime ModifyDate { get { return _modifyDate; } set { _modifyDate = value; } }

        public Version ProjectVersion { get { return _projectVersion; } set { _projectVersion = value; } }

        public string LCU { get { return _lcu; } set { _lcu = value; } }

        public uint LCUVersion { get { return _lcuVersion; } set { _lcuVersion = value; } }

        public string ReassemblerName { get { return _reassemblerName; } set { _reassemblerName = value; } }

        public DutCountPerBank DutCount { get { return _dutCount; } set { _dutCount = value; } }

        public DutEnable DutEnable { get { return _dutEnable; } set { _dutEnable = value; } }

        public int DutRead { get { return _dutRead; } set { _dutRead = value; } }

        public DeviceGroup DeviceGroup { get { return _deviceGroup; } set { _deviceGroup = value; } }

        public BufferGroup BufferGroup { get { return _bufferGroup; } set { _bufferGroup = value; } }

        public DataBusType DataBus { get { return _databus; } set { _databus = value; } }

        public bool EnableSerialNumber { get { return _enableSerialNumber; } set { _enableSerialNumber = value; } }

        public bool EnableSerialNumber_FileAsSN { get { return _enableSerialNumber_FileAsSN; } set { _enableSerialNumber_FileAsSN = value; } }

        public string DeviceDescription { get { return _deviceDescription; } set { _deviceDescription = value; } }

        public int Timeout { get { return _timeout; } set { _timeout = value; } }

        public string HeadSubID { get { return _headSubID; } set { _headSubID = value; } } 

        public List<PackType> PackTypeList { get { return _packTypeList; } set { _packTypeList = value; } }

        public Version LibraryVersion { get { return _libraryVersion; } set { _libraryVersion = value; } }

        public string Mfr { get { return _mfr; } set { _mfr = value; } }

        public string Device { get { return _device; } set { _device = value; } }

        public bool IsNew300G { get { return _isNew300G; } set { _isNew300G = value; } }

        /// <summary>
        /// Defaults: eight DUTs per bank, all enabled, DutRead 1, EPROM group, General buffer,
        /// 8-bit bus, serial numbers off and no pack types. Timeout and LCUVersion stay zero, and
        /// the version and text fields stay null.
        /// </summary>
        public ProjectTable()
        {
            _dutCount = DutCountPerBank.DUT8;
            _dutEnable = DutEnable.All;
            _dutRead = 1;
            _deviceGroup = DeviceGroup.EPROM;
            _bufferGroup = BufferGroup.General;
            _databus = DataBusType.X8;
            _enableSerialNumber = false;
            _enableSerialNumber_FileAsSN = false;
            _packTypeList = new List<PackType>();
        }

        /// <summary>
        /// Sets the same defaults before reading, so any element missing from the XML leaves its
        /// default in place.
        /// </summary>
        public ProjectTable(XmlReader reader)
        {
            _dutCount = DutCountPerBank.DUT8;
            _dutEnable = DutEnable.All;
            _dutRead = 1;
            _deviceGroup = DeviceGroup.EPROM;
            _bufferGroup = BufferGroup.General;
            _databus = DataBusType.X8;
            _enableSerialNumber = false;
            _enableSerialNumber_FileAsSN = false;
            _packTypeList = new List<PackType>();
            ReadXml(reader);
        }


        /// <summary>
        /// Expects the reader on the ProjectTable start element; a different name is logged and
        /// nothing is consumed. Each case uses a ReadElementContentAs method, which reads the text
        /// and moves past the end tag, so the loop only ever sees sibling elements until the
        /// closing ProjectTable tag. Parse errors are not caught here and go to the caller.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            if (reader.Name != _xmlNode)
            {
                ErrorManager.write("Can not read Node: ProjectTable");
                return;
            }
            bool isEmpty = reader.IsEmptyElement;
            reader.ReadStartElement();   // start 
            // A self-closing ProjectTable element keeps all the constructor defaults.
            if (isEmpty) return;

            while (reader.NodeType == XmlNodeType.Element)
            {
                switch (reader.Name)
                {
                    case _xmlAuthorTag: _author = reader.ReadElementContentAsString(_xmlAuthorTag, ""); break;
                    case _xmlCreateDateTag:
                        string createDate = reader.ReadElementContentAsString(_xmlCreateDateTag, "");
                        // Convert.ToDateTime parses with the current culture, so the text WriteXml
                        // produced is read back according to the machine's date settings.
                        _createDate = Convert.ToDateTime(createDate);
                        break;
                    case _xmlModifyDateTag:
                        string modifyDate = reader.ReadElementContentAsString(_xmlModifyDateTag, "");
                        _modifyDate = Convert.ToDateTime(modifyDate);
                        break;
                    case _xmlProjectVersionTag:
                        string projectVersion = reader.ReadElementContentAsString(_xmlProjectVersionTag, "");
                        _projectVersion = Version.Parse(projectVersion);
                        break;
                    case _xmlDeviceGroupTag:
                        string deviceGroup = reader.ReadElementContentAsString(_xmlDeviceGroupTag, "");
                        // Enum.Parse here is case-sensitive and throws on an unknown name. The
                        // same holds for BufferGroup, DataBus, DutCount, DutEnable and PackType
                        // below.
                        _deviceGroup = (DeviceGroup)Enum.Parse(typeof(DeviceGroup), deviceGroup);
                        break;
                    case _xmlDataBusTag:
                        string dataBus = reader.ReadElementContentAsString(_xmlDataBusTag, "");
                        _databus = (DataBusType)Enum.Parse(typeof(DataBusType), dataBus);
                        break;
                    case _xmlEnableSerialNumberTag:
                        // ReadElementContentAsBoolean accepts the XML Schema forms true, false, 1
                        // and 0, which is why WriteXml lower-cases these two flags.
                        _enableSerialNumber = reader.ReadElementContentAsBoolean(_xmlEnableSerialNumberTag, "");
                        break;
                    case _xmlEnableSerialNumber_FileAsSNTag:
                        _enableSerialNumber_FileAsSN = reader.ReadElementContentAsBoolean(_xmlEnableSerialNumber_FileAsSNTag, "");
                        break;
                    case _xmlDeviceDescriptionTag:
                        _deviceDescription = reader.ReadElementContentAsString(_xmlDeviceDescriptionTag, "");
                        break;
                    case _xmlBufferGroupTag:
                        string buffer = reader.ReadElementContentAsString(_xmlBufferGroupTag, "");
                        _bufferGroup = (BufferGroup)Enum.Parse(typeof(BufferGroup), buffer);
                        break;
                    case _xmlLcuTag:
                        _lcu = reader.ReadElementContentAsString(_xmlLcuTag, "");
                        break;
                    case _xmlLcuVersionTag:
                        string lcuVersion = reader.ReadElementContentAsString(_xmlLcuVersionTag, "");
                        _lcuVersion = uint.Parse(lcuVersion);
                        break;
                    case _xmlReassemblerNameTag:
                        _reassemblerName = reader.ReadElementContentAsString(_xmlReassemblerNameTag, "");
                        break;
                    case _xmlDutCountTag:
                        string dutCountPerBank = reader.ReadElementContentAsString(_xmlDutCountTag, "");
                        _dutCount = (DutCountPerBank)Enum.Parse(typeof(DutCountPerBank), dutCountPerBank);
                        break;
                    case _xmlDutEnableTag:
                        string dutEnable = reader.ReadElementContentAsString(_xmlDutEnableTag, "");
                        _dutEnable = (DutEnable)Enum.Parse(typeof(DutEnable), dutEnable);
                        break;
                    case _xmlDutReadTag:
                        // Text that is not an integer makes ReadElementContentAsInt throw; Timeout
                        // below is read the same way.
                        _dutRead = reader.ReadElementContentAsInt(_xmlDutReadTag, "");
                        break;
                    case _xmlTimeoutTag:
                        _timeout = reader.ReadElementContentAsInt(_xmlTimeoutTag, "");
                        break;
                    case _xmlLibraryVersionTag:
                        string libraryVersion = reader.ReadElementContentAsString(_xmlLibraryVersionTag, "");
                        _libraryVersion = Version.Parse(libraryVersion);
                        break;
                    case _xmlMfrTag:_mfr = reader.ReadElementContentAsString(_xmlMfrTag, "");
                        break;
                    case _xmlDeviceTag: _device = reader.ReadElementContentAsString(_xmlDeviceTag, "");
                        break;
                    case _xmlHeadSubIDTag:
                        _headSubID = reader.ReadElementContentAsString(_xmlHeadSubIDTag, "");
                        break;
                    case _xmlIsNew300G:
                        string isNew300G = reader.ReadElementContentAsString(_xmlIsNew300G, "");
                        // Only the exact text True gives true; true, 1 or an empty element all
                        // give false.
                        _isNew300G = isNew300G == "True" ? true : false;
                        break;
                    case _xmlPackTypeTag:
                        // A self-closing PackType element has no end tag, so continue goes
                        // straight back to the outer loop instead of reaching ReadEndElement
                        // below.
                        bool isEmpty2 = reader.IsEmptyElement;
                        reader.ReadStartElement();
                        if (isEmpty2)
                        {
                            continue;
                        }
                        while (reader.NodeType == XmlNodeType.Element)
                        {
                            // Every child must be named Name; ReadElementContentAsString throws on
                            // any other child name.
                            string packType = reader.ReadElementContentAsString(_xmlPackNameTag, "");
                            _packTypeList.Add((PackType)Enum.Parse(typeof(PackType), packType));
                        }
                        reader.ReadEndElement();
                        break;
                    default:
                        // An unknown child is logged and skipped but, unlike in ProjectSetting,
                        // does not mark the table unavailable.
                        ErrorManager.write(ToString() + " Wrong Node " + reader.Name);
                        reader.Skip();
                        break;
                }

            }
            // Consumes the ProjectTable end tag so the caller's reader sits on the next sibling.
            reader.ReadEndElement();    // end element
        }

        /// <summary>
        /// Writes the children only; the caller opens and closes the ProjectTable element. The
        /// order is fixed, but ReadXml does not depend on it because it dispatches by name.
        /// ProjectVersion must be set, since ToString is called on it directly.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteElementString(_xmlAuthorTag, _author);
            // In this custom format, / and : become the culture's date and time separators, and d
            // writes single-digit days without a leading zero. ReadXml relies on
            // Convert.ToDateTime to parse this back.
            writer.WriteElementString(_xmlCreateDateTag, _createDate.ToString(@"yyyy/MM/d HH:mm:ss"));
            writer.WriteElementString(_xmlModifyDateTag, _modifyDate.ToString(@"yyyy/MM/d HH:mm:ss"));
            writer.WriteElementString(_xmlProjectVersionTag, _projectVersion.ToString());
            writer.WriteElementString(_xmlDeviceGroupTag, _deviceGroup.ToString());
            writer.WriteElementString(_xmlBufferGroupTag, _bufferGroup.ToString());
            writer.WriteElementString(_xmlDataBusTag, _databus.ToString());
            // Lower-casing turns True into true, a form ReadElementContentAsBoolean accepts.
            writer.WriteElementString(_xmlEnableSerialNumberTag, _enableSerialNumber.ToString().ToLower());
            writer.WriteElementString(_xmlEnableSerialNumber_FileAsSNTag, _enableSerialNumber_FileAsSN.ToString().ToLower());
            writer.WriteElementString(_xmlDeviceDescriptionTag, _deviceDescription);
            writer.WriteElementString(_xmlLcuTag, _lcu);
            writer.WriteElementString(_xmlLcuVersionTag, _lcuVersion.ToString());
            writer.WriteElementString(_xmlReassemblerNameTag, _reassemblerName);
            writer.WriteElementString(_xmlDutCountTag, _dutCount.ToString());
            writer.WriteElementString(_xmlDutEnableTag, _dutEnable.ToString());
            writer.WriteElementString(_xmlDutReadTag, _dutRead.ToString());
            writer.WriteElementString(_xmlTimeoutTag, _timeout.ToString());
            // Reads the install path from LocalMachine under the key named by
            // RegistryProgrammerPath, appends the DLL name and writes that file's FileVersion. If
            // the registry value is missing, getLocalMachineValue returns an empty string and the
            // path becomes just a backslash followed by the DLL name.
            writer.WriteElementString(_xmlLibraryVersionTag, System.Diagnostics.FileVersionInfo.GetVersionInfo((string)RegistryManager.getLocalMachineValue(Properties.Settings.Default.RegistryProgrammerPath, RegistryManager.InstallPath) + @"\Ipe300DriverLibrary.dll").FileVersion);
            writer.WriteElementString(_xmlMfrTag, _mfr);
            writer.WriteElementString(_xmlDeviceTag, _device);
            writer.WriteElementString(_xmlHeadSubIDTag, _headSubID);
            // Written as True or False to match the exact string comparison in ReadXml.
            writer.WriteElementString(_xmlIsNew300G, _isNew300G.ToString());
            // Always written, even for an empty list; the result is then an empty element, which
            // ReadXml handles through its isEmpty2 check.
            writer.WriteStartElement(_xmlPackTypeTag);
            foreach (PackType pt in _packTypeList)
            {
                writer.WriteElementString(_xmlPackNameTag, pt.ToString());
            }
            writer.WriteEndElement();
        }


    }

}
