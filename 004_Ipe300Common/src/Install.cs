/*
 * Three configuration record classes, each converting itself to and from XML by hand. Each ReadXml
 * expects the reader to sit on the class's own element and reads the child elements in a fixed
 * order. Each WriteXml writes only those children, so the caller writes the enclosing start and
 * end tags, as ProgramFunction does for each FunctionItem it holds. ProgramFunction owns a
 * BindingList of FunctionItem and rebuilds it on read by creating one item per matching child
 * element. DisplayName attributes supply the captions that binding-aware controls show for these
 * properties.
 */
namespace Ipe300Common
{
    using System;
    using System.ComponentModel;
    using System.Xml;

    /// <summary>
    /// One named function entry with visibility, read-only and enable flags, stored as an XML
    /// element with four children.
    /// </summary>
    public class FunctionItem
    {
        private const string _xmlNode = "FunctionItem";
        private const string _xmlNameTag = "Name";
        private const string _xmlVisibleTag = "Visible";
        private const string _xmlReadOnlyTag = "ReadOnly";
        private const string _xmlEnableTag = "Enable";

        private string _name;
        private bool _visible;
        private bool _readOnly;
        private bool _enable;

        public FunctionItem(string name, bool visible, bool readOnly, bool enable)
        {
            _name = name;
            _visible = visible;
            _readOnly = readOnly;
            _enable = enable;
        }

        /// <summary>
        /// The reader must be positioned on a FunctionItem element. If it is not, ReadXml only
        /// logs, so the name stays null and every flag stays false.
        /// </summary>
        public FunctionItem(XmlReader reader)
        {
            ReadXml(reader);
        }

        public static string XmlNode
        {
            get { return _xmlNode; }
        }

        /// <summary>
        /// A single space gives this column a blank caption rather than the property name.
        /// </summary>
        [DisplayName(" ")]
        public bool Enable
        {
            get { return _enable; }
            set { _enable = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; }
        }

        [DisplayName("Read Only")]
        public bool ReadOnly
        {
            get { return _readOnly; }
            set { _readOnly = value; }
        }

        #region Xml

        public void ReadXml(XmlReader reader)
        {
            // On a mismatch the reader is not advanced, so the caller still sees the same node.
            if (reader.Name != _xmlNode)
            {
                ErrorManager.write("Can not read Node: FunctionItem");
                return;
            }

            // This must be captured before ReadStartElement moves off the start tag. An empty
            // element such as <FunctionItem/> has no end tag, so the early return keeps
            // ReadEndElement from failing.
            bool isEmpty = reader.IsEmptyElement;

            reader.ReadStartElement();
            if (isEmpty) return;

            // Children must appear as Name, Visible, ReadOnly, Enable, the order WriteXml uses.
            // Each call reads one element and moves past its end tag, so a missing or reordered
            // element throws.
            _name = reader.ReadElementContentAsString(_xmlNameTag, "");
            _visible = reader.ReadElementContentAsBoolean(_xmlVisibleTag, "");
            _readOnly = reader.ReadElementContentAsBoolean(_xmlReadOnlyTag, "");
            _enable = reader.ReadElementContentAsBoolean(_xmlEnableTag, "");

            reader.ReadEndElement();
        }

        /// <summary>
        /// The writer must already be inside a FunctionItem element. ProgramFunction.WriteXml opens
        /// and closes that element around this call.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteElementString(_xmlNameTag, _name);
            // bool.ToString gives "True", which XML boolean parsing rejects, so the value is
            // lower-cased to "true" or "false" for ReadElementContentAsBoolean.
            writer.WriteElementString(_xmlVisibleTag, _visible.ToString().ToLower());
            writer.WriteElementString(_xmlReadOnlyTag, _readOnly.ToString().ToLower());
            writer.WriteElementString(_xmlEnableTag, _enable.ToString().ToLower());
        }

        #endregion Xml
    }

    /// <summary>
    /// A named group of FunctionItem entries, written as a Name element followed by one
    /// FunctionItem element per entry.
    /// </summary>
    public class ProgramFunction
    {
        private const string _xmlNode = "ProgramFunction";
        private const string _xmlNameTag = "Name";

        private string _name;
        /// <summary>
        /// The list is created here so an instance built from a name alone starts with an empty,
        /// usable list. The setter can replace it.
        /// </summary>
        private BindingList<FunctionItem> _functionItemList = new BindingList<FunctionItem>();

        public ProgramFunction(string name)
        {
            _name = name;
        }

        public ProgramFunction(XmlReader reader)
        {
            ReadXml(reader);
        }

        public static string XmlNode
        {
            get { return _xmlNode; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public BindingList<FunctionItem> FunctionItemList
        {
            get { return _functionItemList; }
            set { _functionItemList = value; }
        }

        #region Xml

        public void ReadXml(XmlReader reader)
        {
            if (reader.Name != _xmlNode)
            {
                ErrorManager.write("Can not read Node: ProgramFunction");
                return;
            }

            bool isEmpty = reader.IsEmptyElement;

            reader.ReadStartElement();
            if (isEmpty) return;

            _name = reader.ReadElementContentAsString(_xmlNameTag, "");

            // Clearing keeps a repeated ReadXml on the same instance from appending to items read
            // earlier.
            _functionItemList.Clear();
            // Each FunctionItem constructor consumes its whole element. The loop stops once the
            // reader is on a node that is not an element, such as the closing ProgramFunction tag.
            while (reader.NodeType == XmlNodeType.Element)
            {
                if (reader.Name == FunctionItem.XmlNode)
                    _functionItemList.Add(new FunctionItem(reader));
                else
                {
                    // Skip moves past the unknown element and all its children, so the loop
                    // carries on with the next sibling.
                    ErrorManager.write(ToString() + " Wrong Node " + reader.Name);
                    reader.Skip();
                }
            }

            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteElementString(_xmlNameTag, Name);

            foreach (var f in _functionItemList)
            {
                // The wrapper tag is written here because FunctionItem.WriteXml writes only the
                // child elements.
                writer.WriteStartElement(FunctionItem.XmlNode);
                f.WriteXml(writer);
                writer.WriteEndElement();
            }
        }

        #endregion Xml
    }
        
    /// <summary>
    /// A program entry linking a name to a program, an item type, a script and a buffer, stored as
    /// seven child elements in fixed order.
    /// </summary>
    public class ProgramItem
    {
        // xml
        private const string _xmlNode = "ProgramItem";
        private const string _xmlNameTag = "Name";
        private const string _xmlProgramNameTag = "ProgramName";
        private const string _xmlTypeTag = "Type";
        private const string _xmlScriptNameTag = "ScriptName";
        private const string _xmlUsedBufferTypeTag = "UsedBufferType";
        private const string _xmlUsedBufferNameTag = "UsedBufferName";
        private const string _xmlDescriptionTag = "Description";

        private string _name;
        private string _programName;
        private ItemType _type;
        private string _scriptName;
        private UsedBufferType _usedBufferType;
        private string _usedBufferName;
        private string _description;
                
        public ProgramItem(string name, string programName, ItemType type, string scriptName, UsedBufferType usedBufferType, string usedBufferName, string description)
        {
            _name = name;
            _programName = programName;
            _type = type;
            _scriptName = scriptName;
            _usedBufferType = usedBufferType;
            _usedBufferName = usedBufferName;
            _description = description;
        }

        public ProgramItem(XmlReader reader)
        {
            ReadXml(reader);
        }

        public static string XmlNode
        {
            get { return _xmlNode; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        [DisplayName("Program")]
        public string ProgramName
        {
            get { return _programName; }
            set { _programName = value; }
        }
                
        public ItemType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        [DisplayName("Script")]
        public string ScriptName
        {
            get { return _scriptName; }
            set { _scriptName = value; }
        }

        [DisplayName("Buffer Type")]
        public UsedBufferType BufferType
        {
            get { return _usedBufferType; }
            set { _usedBufferType = value; }
        }

        [DisplayName("Buffer Name")]
        public string UsedBufferName
        {
            get { return _usedBufferName; }
            set { _usedBufferName = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        #region Xml

        public void ReadXml(XmlReader reader)
        {
            if (reader.Name != _xmlNode)
            {
                ErrorManager.write("Can not read Node: ProgramItem");
                return;
            }
            // Same as FunctionItem: an empty ProgramItem element returns with every field left at
            // its default.
            bool isEmpty = reader.IsEmptyElement;

            reader.ReadStartElement();
            if (isEmpty) return;

            _name = reader.ReadElementContentAsString(_xmlNameTag, "");
            _programName = reader.ReadElementContentAsString(_xmlProgramNameTag, "");
            String value = reader.ReadElementContentAsString(_xmlTypeTag, "");
            // Enum.Parse matches the text against member names exactly as ToString wrote them in
            // WriteXml, case-sensitively. An empty or unknown name throws ArgumentException.
            _type = (ItemType)Enum.Parse(typeof(ItemType), value);
            _scriptName = reader.ReadElementContentAsString(_xmlScriptNameTag, "");
            value = reader.ReadElementContentAsString(_xmlUsedBufferTypeTag, "");
            _usedBufferType = (UsedBufferType)Enum.Parse(typeof(UsedBufferType), value);
            _usedBufferName = reader.ReadElementContentAsString(_xmlUsedBufferNameTag, "");
            // Description is read last. Any change to this order must also be made in WriteXml, or
            // existing files stop loading.
            _description = reader.ReadElementContentAsString(_xmlDescriptionTag, "");

            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteElementString(_xmlNameTag, _name);
            writer.WriteElementString(_xmlProgramNameTag, _programName);
            // Enums are stored by member name, not by number, so renaming a member breaks files
            // written before the change.
            writer.WriteElementString(_xmlTypeTag, _type.ToString());
            writer.WriteElementString(_xmlScriptNameTag, _scriptName);
            writer.WriteElementString(_xmlUsedBufferTypeTag, _usedBufferType.ToString());
            writer.WriteElementString(_xmlUsedBufferNameTag, _usedBufferName);
            writer.WriteElementString(_xmlDescriptionTag, _description);
        }

        #endregion Xml
    }
}
