/*
 * Loads, holds and saves a project's XML description and derives its folder layout from the
 * project file path. The path-taking constructor opens the file and hands the reader to ReadXml.
 * ReadXml passes each child element to the matching table type's reader constructor. Only then is
 * ProjectFilePath assigned, and its setter calls FilePathSetting to compute every folder and set
 * the file paths of any attached settings objects. Saving runs the other way: the static WriteXml
 * writes the root element and version attribute, and the instance WriteXml writes a wrapper
 * element for each non-null table and lets the table fill in its children. Read and write problems
 * go to ErrorManager, and read failures also clear IsTableAvailable.
 */
namespace Ipe300Common
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Xml;
    using DorreVex;

    /// <summary>
    /// A project can be read from a file path or from a reader that is already positioned on the
    /// ProjectSetting element.
    /// </summary>
    public class ProjectSetting
    {
        /// <summary>
        /// Root element name: ReadXml requires the reader to sit on an element with exactly this
        /// name, and the static WriteXml writes it as the document root.
        /// </summary>
        private const string _xmlNode = "ProjectSetting";
        /// <summary>
        /// Written on the root with the value 1.0; ReadXml does not read it back.
        /// </summary>
        private const string _attributeVersion = "version";
        /// <summary>
        /// Sub-folder names that FilePathSetting joins onto either the project folder or the source
        /// folder, depending on IsNew300G.
        /// </summary>
        private const string _lcuFolderName = "Lcu";
        private const string _sourceFolderName = "Sources";
        private const string _scriptFolderName = "Script";
        private const string _serialNumberFolderName = "SN";
        private const string _resourceFolderName = "Resources";
        private ProjectTable _projectTable;
        private ProgramItemTable _programItemTable;
        private ProgramFunctionTable _programFunctionTable;
        private BinMappingTable _binMappingTable;
        private PartNumberTable _partNumberTable;
        private ContactTable _contactTable;
        /// <summary>
        /// ReadXml does not fill these four settings objects. FilePathSetting skips any that are
        /// null, so one gets its FilePath only if it is assigned before ProjectFilePath is set or
        /// set again.
        /// </summary>
        private ConfigSetting _configSetting;
        private BlockGridCollectionSetting _blockGridCollectionSetting;
        private BufferSetting _bufferSetting;
        private ResourceBufferSetting _resourceBufferSetting;
        private List<SerialNumberSetting> _serialNumberSettingList;
        /// <summary>
        /// Set through ProjectFilePath. All the folder and path fields below are derived from it
        /// and stay null until that setter runs.
        /// </summary>
        private string _projectFilePath;
        private string _projectFolder;
        private string _projectName;
        private string _sourceFolder;
        private string _lcuFolder;
        private string _scriptFolder;
        private string _serialNumberFolder;
        private string _resoucreFolder;
        private string _csFilePath;
        private Dictionary<string, List<TargetZone>> _targetZoneList;

        /// <summary>
        /// Starts true, and ReadXml is the only code that clears it: on an unexpected child element
        /// or on any exception while reading.
        /// </summary>
        private bool _isAvailable = true;

        /// <summary>
        /// Leaves every table null, so ProjectTable must be assigned before ProjectFilePath,
        /// IsNew300G or DriverFilePath is used.
        /// </summary>
        public ProjectSetting() { }

        public ProjectSetting(string projectFilePath)
        {
            // Checked only in debug builds; in other builds a missing file shows up as an
            // exception from XmlReader.Create.
            Debug.Assert(File.Exists(projectFilePath));
            var settings = new XmlReaderSettings
            {
                IgnoreWhitespace = true,
                IgnoreComments = true,
                IgnoreProcessingInstructions = true
            };
            using (XmlReader reader = XmlReader.Create(projectFilePath, settings))
            {
                // Moves past the XML declaration so the reader sits on the root element that
                // ReadXml checks.
                reader.MoveToContent();
                ReadXml(reader);
            }

            // Assigned after reading because the setter's FilePathSetting reads
            // ProjectTable.IsNew300G, so the file must contain a ProjectTable element.
            ProjectFilePath = projectFilePath;
        }

        /// <summary>
        /// Reads from the caller's reader without setting ProjectFilePath, so the folder properties
        /// stay null until the caller assigns it.
        /// </summary>
        public ProjectSetting(XmlReader reader)
        {
            ReadXml(reader);
        }

        public ProjectTable ProjectTable { get { return _projectTable; } set { _projectTable = value; } }

        public ProgramItemTable ProgramItemTable { get { return _programItemTable; } set { _programItemTable = value; } }

        public ProgramFunctionTable ProgramFunctionTable { get { return _programFunctionTable; } set { _programFunctionTable = value; } }

        public BinMappingTable BinMappingTable { get { return _binMappingTable; } set { _binMappingTable = value; } }

        public PartNumberTable PartNumberTable { get { return _partNumberTable; } set { _partNumberTable = value; } }

        public ContactTable ContactTable { get { return _contactTable; } set { _contactTable = value; } }

        public ConfigSetting ConfigSetting { get { return _configSetting; } set { _configSetting = value; } }

        public BlockGridCollectionSetting BlockGridCollectionSetting { get { return _blockGridCollectionSetting; } set { _blockGridCollectionSetting = value; } }

        public BufferSetting BufferSetting { get { return _bufferSetting; } set { _bufferSetting = value; } }

        public ResourceBufferSetting ResourceBufferSetting { get { return _resourceBufferSetting; } set { _resourceBufferSetting = value; } }

        /// <summary>
        /// The setter recomputes every derived folder, the .cs path and the attached settings file
        /// paths. Assigning it again after changing IsNew300G switches the layout.
        /// </summary>
        public string ProjectFilePath { get { return _projectFilePath; } set { _projectFilePath = value; FilePathSetting(); } }

        public string ProjectFolder { get { return _projectFolder; } }

        public string ProjectName { get { return _projectName; } }

        public string SoucreFolder { get { return _sourceFolder; } }

        public string LcuFolder { get { return _lcuFolder; } }

        public string ScriptFolder { get { return _scriptFolder; } }

        public string SerialNumberFolder { get { return _serialNumberFolder; } }

        public string ResoucesFolder { get { return _resoucreFolder; } }

        /// <summary>
        /// Always directly under the project folder with a trailing backslash, whatever IsNew300G
        /// is.
        /// </summary>
        public string BuildDriverFolderPath { get { return _projectFolder + @"\BuildDriver\"; } }

        public string CSFilePath { get { return _csFilePath; } }
        
        /// <summary>
        /// Built from the project folder, then Mfr and Device joined by an at sign, then the
        /// configured extension. For folder C:\P, Mfr A and Device B the result is C:\P\A@B
        /// followed by ProgramDriverExtension.
        /// </summary>
        public string DriverFilePath { get { return string.Format(@"{0}\{1}@{2}{3}", _projectFolder, _projectTable.Mfr, _projectTable.Device, ProgramDriverExtension); } }

        public string ProgramDriverExtension { get { return Properties.Settings.Default.ProgramDriverExtension; } }

        /// <summary>
        /// Named after the project in the source folder: for a project file Foo in C:\P with the
        /// older layout, this is C:\P\Sources\Foo.txt.
        /// </summary>
        public string RevisionFile { get { return string.Format(@"{0}\{1}.txt", _sourceFolder, _projectName); } }

        public bool IsTableAvailable { get { return _isAvailable; } }

        /// <summary>
        /// Reads and writes straight through to ProjectTable, so that table must be set. Changing
        /// the flag does not recompute the folders until ProjectFilePath is assigned again.
        /// </summary>
        public bool IsNew300G { get { return _projectTable.IsNew300G; } set { _projectTable.IsNew300G = value; } }
        
        public Dictionary<string, List<TargetZone>> TargetZoneList { get { return _targetZoneList; } set { _targetZoneList = value; } }

        public List<SerialNumberSetting> SerialNumberSettingList { get { return _serialNumberSettingList; } set { _serialNumberSettingList = value; } }

        /// <summary>
        /// Expects the reader on the ProjectSetting start element and leaves it just after the
        /// matching end tag. A self-closing root returns with no tables read. Each table reader
        /// consumes its own element, so the loop ends at the closing tag. A table whose element is
        /// absent keeps its previous value, and a repeated element replaces the earlier one.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            Debug.Assert(reader.Name == _xmlNode);
            // Logs and returns without moving the reader, and IsTableAvailable is left unchanged
            // in this case.
            if (reader.Name != _xmlNode)
            {
                ErrorManager.write("Can not read Node: ProjectSetting");
                return;
            }

            bool isEmpty = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (isEmpty) return;

            try
            {
                while (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.Name == ProjectTable.XmlNode)
                        _projectTable = new ProjectTable(reader);                    
                    else if (reader.Name == ProgramItemTable.XmlNode)
                        _programItemTable = new ProgramItemTable(reader);                    
                    else if (reader.Name == ProgramFunctionTable.XmlNode)
                        _programFunctionTable = new ProgramFunctionTable(reader);                    
                    else if (reader.Name == BinMappingTable.XmlNode)
                        _binMappingTable = new BinMappingTable(reader);                    
                    else if (reader.Name == PartNumberTable.XmlNode)
                        _partNumberTable = new PartNumberTable(reader); 
                    else if (reader.Name == ContactTable.XmlNode)
                        _contactTable = new ContactTable(reader);                    
                    else
                    {
                        ErrorManager.write(ToString() + " Wrong Node: " + reader.Name);
                        _isAvailable = false;
                        // Skipping the whole unknown subtree keeps the loop on the next sibling.
                        reader.Skip();
                    }
                }
                reader.ReadEndElement();
            }
            catch (Exception ex)
            {
                // Any parse error from a table reader, such as a bad enum or version text, stops
                // reading here. Tables read before the error stay set, and the reader is left
                // inside the document.
                ErrorManager.write(ex);
                _isAvailable = false;
            }

        }

        /// <summary>
        /// Writes only the table elements, in a fixed order, each wrapped in its element name. A
        /// table's own WriteXml writes just its children while its ReadXml consumes the wrapper, so
        /// this wrapper is what lets the output be read back. A null table is logged and left out,
        /// and a later read keeps that table null.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            if (_projectTable != null)
            {
                writer.WriteStartElement(ProjectTable.XmlNode);
                _projectTable.WriteXml(writer);
                writer.WriteEndElement();
            }
            else
            {
                ErrorManager.write("ProjectTable is null in WriteXml.");
            }

            if (_programItemTable != null)
            {
                writer.WriteStartElement(ProgramItemTable.XmlNode);
                _programItemTable.WriteXml(writer);
                writer.WriteEndElement();
            }
            else
            {
                ErrorManager.write("ProgramItemTable is null in WriteXml.");
            }
            if (_programFunctionTable != null)
            {
                writer.WriteStartElement(ProgramFunctionTable.XmlNode);
                _programFunctionTable.WriteXml(writer);
                writer.WriteEndElement();
            }
            else
            {
                ErrorManager.write("ProgramItemTable is null in WriteXml.");
            }

            if (_binMappingTable != null)
            {
                writer.WriteStartElement(BinMappingTable.XmlNode);
                _binMappingTable.WriteXml(writer);
                writer.WriteEndElement();
            }
            else
            {
                ErrorManager.write("BinMappingTable is null in WriteXml.");
            }

            if (_partNumberTable != null)
            {
                writer.WriteStartElement(PartNumberTable.XmlNode);
                _partNumberTable.WriteXml(writer);
                writer.WriteEndElement();
            }
            else
            {
                ErrorManager.write("PartNumberTable is null in WriteXml.");
            }

            if (_contactTable != null)
            {
                writer.WriteStartElement(ContactTable.XmlNode);
                _contactTable.WriteXml(writer);
                writer.WriteEndElement();
            }
            else
            {
                ErrorManager.write("ContactTable is null in WriteXml.");
            }
        }

        /// <summary>
        /// Saves to the given path through the static overload.
        /// </summary>
        public bool WriteXml(string fileName)
        {
            return WriteXml(fileName, this);
        }

        /// <summary>
        /// Creates or overwrites the file and writes the declaration, the root element and the
        /// version attribute around the tables. Returns true once the writer is disposed;
        /// exceptions from the writer or from a table reach the caller.
        /// </summary>
        public static bool WriteXml(string fullPathName, ProjectSetting projectSetting)
        {
            var settings = new XmlWriterSettings();
            settings.Indent = true;

            using (XmlWriter writer = XmlWriter.Create(fullPathName, settings))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement(_xmlNode);
                writer.WriteAttributeString(_attributeVersion, "1.0");
                projectSetting.WriteXml(writer);
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }            
            return true;
        }

        public static ProjectSetting ReadXml(string fullPathName)
        {
            return new ProjectSetting(fullPathName);
        }

        /// <summary>
        /// Derives names from ProjectFilePath: C:\P\Foo.ipe gives project folder C:\P and project
        /// name Foo. The two layouts below differ only in where the sub-folders sit.
        /// </summary>
        private void FilePathSetting()
        {
            _projectFolder = Path.GetDirectoryName(_projectFilePath);
            _projectName = Path.GetFileNameWithoutExtension(_projectFilePath);

            // Older layout: Lcu, Script, SN and Resources all sit inside Sources, for example
            // C:\P\Sources\Script, and the .cs path is C:\P\Sources\Foo.cs.
            if (!_projectTable.IsNew300G)
            {
                _sourceFolder = string.Format(@"{0}\{1}", _projectFolder, _sourceFolderName);
                _lcuFolder = string.Format(@"{0}\{1}", _sourceFolder, _lcuFolderName);
                _scriptFolder = string.Format(@"{0}\{1}", _sourceFolder, _scriptFolderName); // "Sources\Script"
                _serialNumberFolder = string.Format(@"{0}\{1}", _sourceFolder, _serialNumberFolderName);
                _resoucreFolder = string.Format(@"{0}\{1}", _sourceFolder, _resourceFolderName);
                _csFilePath = string.Format(@"{0}\{1}.cs", _sourceFolder, _projectName);

                // Each attached settings object gets a fixed XML file name in the script folder,
                // so the same names end up in different folders under the two layouts.
                if (_configSetting != null)
                    _configSetting.FilePath = string.Format(@"{0}\ScriptDesigner.xml", _scriptFolder);

                if (_blockGridCollectionSetting != null)
                    _blockGridCollectionSetting.FilePath = string.Format(@"{0}\BlockGridSetting.xml", _scriptFolder);

                if (_bufferSetting != null)
                    _bufferSetting.FilePath = string.Format(@"{0}\BufferSetting.xml", _scriptFolder);

                if (_resourceBufferSetting != null)
                    _resourceBufferSetting.FilePath = string.Format(@"{0}\ResourceBufferSetting.xml", _scriptFolder);
            }
            else 
            {
                // New300G layout: the folders sit directly under the project folder, for example
                // C:\P\Script. The serial number folder and the .cs path are the project folder
                // itself, and only the source folder keeps the Sources level.
                _sourceFolder = string.Format(@"{0}\{1}", _projectFolder, _sourceFolderName);
                _lcuFolder = string.Format(@"{0}\{1}", _projectFolder, _lcuFolderName);
                _scriptFolder = string.Format(@"{0}\{1}", _projectFolder, _scriptFolderName); 
                _serialNumberFolder = _projectFolder;
                _resoucreFolder = string.Format(@"{0}\{1}", _projectFolder, _resourceFolderName);
                _csFilePath = _projectFolder;
                
                if (_configSetting != null)
                    _configSetting.FilePath = string.Format(@"{0}\ScriptDesigner.xml", _scriptFolder);

                if (_blockGridCollectionSetting != null)
                    _blockGridCollectionSetting.FilePath = string.Format(@"{0}\BlockGridSetting.xml", _scriptFolder);

                if (_bufferSetting != null)
                    _bufferSetting.FilePath = string.Format(@"{0}\BufferSetting.xml", _scriptFolder);

                if (_resourceBufferSetting != null)
                    _resourceBufferSetting.FilePath = string.Format(@"{0}\ResourceBufferSetting.xml", _scriptFolder);
            }
        }
    }

}
