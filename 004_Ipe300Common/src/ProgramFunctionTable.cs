/*
 * Two list holders of the same shape, one for ProgramFunction entries and one for ProgramItem
 * entries, each kept in a BindingList and moved to and from XML. ReadXml expects the reader on the
 * table's start tag, replaces the list contents with one entry per matching child element, built
 * by that entry type's XmlReader constructor, and logs and skips any other element. WriteXml
 * writes one wrapper element per entry and lets the entry fill it, leaving the table's own element
 * to the caller.
 */
using System.ComponentModel;
using System.Xml;
using DorreVex;

namespace Ipe300Common
{
    public class ProgramFunctionTable
    {
        #region private fields
        private const string _xmlNode                   = "ProgramFunctionTable";
        /// <summary>
        /// Created in both constructors, so the list is non-null unless null is assigned through
        /// the property.
        /// </summary>
        private BindingList<ProgramFunction> _programFunctionList;
        #endregion

        #region contructor
        public ProgramFunctionTable()
        {
            _programFunctionList    = new BindingList<ProgramFunction>();
        }

        public ProgramFunctionTable(XmlReader reader)
        {
            // Created before ReadXml, which clears and fills it.
            _programFunctionList    = new BindingList<ProgramFunction>();
            ReadXml(reader);
        }
        #endregion

        #region public properties
        public static string XmlNode { get { return _xmlNode; } }   
        public BindingList<ProgramFunction> ProgramFunctionList
        {
            get { return _programFunctionList; }
            // Controls bound to the previous list keep that instance after it is replaced here.
            set { _programFunctionList = value; }
        }
        #endregion

        #region overidden methods
        public void ReadXml(XmlReader reader)
        {
            // A wrong node is logged and the reader is not moved, so the caller must handle it.
            if (reader.Name != _xmlNode)
            {
                ErrorManager.write("Can not read Node: ProgramFunctionTable");
                return;
            }

            bool isEmptyElement = reader.IsEmptyElement;

            reader.ReadStartElement();

            if (isEmptyElement) return;

            // Cleared only after the element proved non-empty, so an empty table element keeps the
            // existing entries.
            _programFunctionList.Clear();

            while (reader.NodeType == XmlNodeType.Element)
            {
                // Each ProgramFunction constructor must consume its whole element, or this loop
                // would meet the same node again.
                if (reader.Name == ProgramFunction.XmlNode)
                    _programFunctionList.Add(new ProgramFunction(reader));
                else
                {
                    ErrorManager.write(this.ToString() + " Wrong Node " + reader.Name);
                    reader.Skip();
                }
            }

            // Consumes the table's end tag, reached when the loop meets the first non-element
            // node.
            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            foreach (ProgramFunction programFunction in _programFunctionList)
            {
                // The entry's WriteXml runs between the start and end tag, so its output lands
                // inside this wrapper.
                writer.WriteStartElement(ProgramFunction.XmlNode);
                programFunction.WriteXml(writer);
                writer.WriteEndElement();
            }
        }
        #endregion
    }

    public class ProgramItemTable
    {
        #region private fields
        private const string _xmlNode                   = "ProgramItemTable";
        private BindingList<ProgramItem> _programItemList;
        #endregion

        #region contructors
        public ProgramItemTable()
        {
            _programItemList    = new BindingList<ProgramItem>();
        }

        public ProgramItemTable(XmlReader reader)
        {
            // As in ProgramFunctionTable, the list exists before ReadXml clears and fills it.
            _programItemList    = new BindingList<ProgramItem>();
            ReadXml(reader);
        }
        #endregion

        #region public properties
        public static string XmlNode { get { return _xmlNode; } }   
        public BindingList<ProgramItem> ProgramItemList
        {
            get { return _programItemList; }
            set { _programItemList = value; }
        }
        #endregion

        #region overide methods
        public void ReadXml(XmlReader reader)
        {
            if (reader.Name != _xmlNode)
            {
                ErrorManager.write("Can not read Node: ProgramItemTable");
                return;
            }

            bool isEmptyElement = reader.IsEmptyElement;

            reader.ReadStartElement();

            if (isEmptyElement) return;

            // An empty ProgramItemTable element returned earlier, so existing entries survive it.
            _programItemList.Clear();

            while (reader.NodeType == XmlNodeType.Element)
            {
                // Each ProgramItem constructor must consume its whole element for the loop to
                // advance.
                if (reader.Name == ProgramItem.XmlNode)
                    _programItemList.Add(new ProgramItem(reader));
                else
                {
                    ErrorManager.write(this.ToString() + " Wrong Node " + reader.Name);
                    reader.Skip();
                }
            }

            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            foreach (ProgramItem programItem in _programItemList)
            {
                writer.WriteStartElement(ProgramItem.XmlNode);
                programItem.WriteXml(writer);
                writer.WriteEndElement();
            }
        }
        #endregion
    }
}
