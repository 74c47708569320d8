/*
 * PartNumberInfo holds one device record of manufacturer, part number, package and head strings
 * plus a BufferSetting, and reads and writes the strings as child elements in a fixed order.
 * PartNumberTable keeps a BindingList of these records and reads or writes a run of PartNumberItem
 * elements, handing each to PartNumberInfo. For both classes the caller writes the wrapping
 * element, while ReadXml expects the reader on that element's start tag and, on success, leaves it
 * past the end tag. The BufferSetting travels only through constructors and its property; neither
 * ReadXml nor WriteXml touches it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;


using DorreVex;

namespace Ipe300Common
{
    /// <summary>
    /// XmlInclude tells XmlSerializer to accept PartNumberInfoFor200 objects wherever this type is
    /// declared.
    /// </summary>
    [XmlInclude(typeof(PartNumberInfoFor200))]
    public class PartNumberInfo
    {
        #region private fields
        const string _XmlNode = "PartNumberItem";
        const string _xmlManufacturerTag = "Manufacturer";
        const string _xmlPartNumberTag = "PartNumber";
        const string _xmlPackageTag = "Package";
        const string _xmlHeadTag = "HEAD";
        const string _xmlHeadIDTag = "ID";
        const string _xmlHeadDescriptionTag = "HEADDescription";

        private string _manufacturer;
        private string _partNumber;
        private string _package;
        private string _head;
        private string _headID;
        private string _headDescription;

        private BufferSetting _bufferSetting;

        #endregion

        #region constructor
        public PartNumberInfo()
        {
        }

        /// <summary>
        /// This overload leaves the buffer setting at its default.
        /// </summary>
        public PartNumberInfo(string manufacturer, string partNumber, string package, string head, string headId, string headDescription)
        {
            _manufacturer = manufacturer;
            _partNumber = partNumber;
            _package = package;
            _head = head;
            _headID = headId;
            _headDescription = headDescription;
        }

        public PartNumberInfo(string manufacturer, string partNumber, string package, string head, string headId, string headDescription, DorreVex.BufferSetting bufferSetting)
        {
            _manufacturer = manufacturer;
            _partNumber = partNumber;
            _package = package;
            _head = head;
            _headID = headId;
            _headDescription = headDescription;
            _bufferSetting = bufferSetting;
        }

        public PartNumberInfo(XmlReader reader)
        {
            ReadXml(reader);
        }
        #endregion

        #region public properties
        public static string XmlNode { get { return _XmlNode; } }   
        public string Manufacturer
        {
            get { return _manufacturer; }
            set { _manufacturer = value; }
        }

        /// <summary>
        /// DisplayName supplies the caption that property grids and bound grid columns show instead
        /// of the property name.
        /// </summary>
        [DisplayName("Part Number")]
        public string PartNumber
        {
            get { return _partNumber; }
            set { _partNumber = value; }
        }

        public string Package
        {
            get { return _package; }
            set { _package = value; }
        }

        [DisplayName("HEAD")]
        public string Head
        {
            get { return _head; }
            set { _head = value; }
        }
        [DisplayName("HEAD ID")]
        public string HeadID
        {
            get { return _headID; }
            set { _headID = value; }
        }
        [DisplayName("HEAD Description")]
        public string HeadDescription
        {
            get { return _headDescription; }
            set { _headDescription = value; }
        }
        [DisplayName("Buffer Setting")]
        public BufferSetting BufferSetting
        {
            get { return _bufferSetting; }
            set { _bufferSetting = value; }
        }
        #endregion

        #region overriden methods

        public void ReadXml(XmlReader reader)
        {
            // On a wrong node this logs and returns without moving the reader.
            if (reader.Name != _XmlNode)
            {
                ErrorManager.write("Can not read Node: PartNumberItem");
                return;
            }

            bool isEmptyElement = reader.IsEmptyElement;

            reader.ReadStartElement();

            // An empty PartNumberItem element leaves every field as it was.
            if (isEmptyElement) return;

            try
            {
                // ReadElementContentAsString checks the element name, so the children must come in
                // this order; a mismatch throws, the catch logs it, and fields already read keep
                // their new values while the rest stay unchanged.
                _manufacturer = reader.ReadElementContentAsString(_xmlManufacturerTag, "");
                _partNumber = reader.ReadElementContentAsString(_xmlPartNumberTag, "");
                _package = reader.ReadElementContentAsString(_xmlPackageTag, "");
                _head = reader.ReadElementContentAsString(_xmlHeadTag, "");
                // ID is optional when reading, so records without it still load and _headID keeps
                // its previous value; WriteXml always writes it.
                if (reader.Name == _xmlHeadIDTag)
                    _headID = reader.ReadElementContentAsString(_xmlHeadIDTag, "");
                _headDescription = reader.ReadElementContentAsString(_xmlHeadDescriptionTag, "");
                reader.ReadEndElement();
            }
            catch (Exception e)
            {
                ErrorManager.write(e);
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteElementString(_xmlManufacturerTag, _manufacturer);
            writer.WriteElementString(_xmlPartNumberTag, _partNumber);
            writer.WriteElementString(_xmlPackageTag, _package);
            writer.WriteElementString(_xmlHeadTag, _head);
            writer.WriteElementString(_xmlHeadIDTag, _headID);
            writer.WriteElementString(_xmlHeadDescriptionTag, _headDescription);
        }

        public void Log()
        {
            LogManager.write(getLogMessage());
        }

        /// <summary>
        /// Lines are time of day, device, package, head and head description; the head ID and
        /// buffer setting are not logged.
        /// </summary>
        public List<string> getLogMessage()
        {
            List<string> MessageList = new List<string>();

            MessageList.Add(DateTime.Now.ToString("HH:mm:ss"));
            MessageList.Add(string.Format("Device:{0}\t{1}", _manufacturer, _partNumber));
            MessageList.Add(string.Format("Package:{0}", _package));
            MessageList.Add(string.Format("HEAD:{0}", _head));
            MessageList.Add(string.Format("HEADDescription:{0}", _headDescription));

            return MessageList;
        }

        #endregion
    }

    public class PartNumberTable
    {
        #region private fields
        private const string _xmlNode = "PartNumberTable";

        /// <summary>
        /// BindingList raises list-change notifications, so controls bound to it follow adds and
        /// removals.
        /// </summary>
        private BindingList<PartNumberInfo> _partNumberInfoList = new BindingList<PartNumberInfo>();
        #endregion

        #region contructor
        public PartNumberTable()
        {
        }

        public PartNumberTable(XmlReader reader)
        {
            ReadXml(reader);
        }
        #endregion

        #region public properties
        public static string XmlNode { get { return _xmlNode; } }   
        public BindingList<PartNumberInfo> PartNumberInfoList
        {
            get { return _partNumberInfoList; }
            set { _partNumberInfoList = value; }
        }
        #endregion

        #region overidden methods

        public void ReadXml(XmlReader reader)
        {
            if (reader.Name != _xmlNode)
            {
                ErrorManager.write("Can not read Node: PartNumberTable");
                return;
            }

            bool isEmptyElement = reader.IsEmptyElement;

            reader.ReadStartElement();

            if (isEmptyElement) return;

            // Cleared only after the element proved non-empty, so an empty PartNumberTable element
            // keeps the current entries.
            _partNumberInfoList.Clear();

            // Each PartNumberInfo constructor consumes its whole element; the loop ends at the
            // first non-element node, expected to be the table's end tag.
            while (reader.NodeType == XmlNodeType.Element)
            {
                if (reader.Name == PartNumberInfo.XmlNode)
                    _partNumberInfoList.Add(new PartNumberInfo(reader));
                else
                {
                    ErrorManager.write(this.ToString() + " Wrong Node " + reader.Name);
                    // Skip moves past the unknown element and its children so the loop can
                    // continue.
                    reader.Skip();
                }
            }

            reader.ReadEndElement();
        }

        /// <summary>
        /// Each record gets its own PartNumberItem wrapper here, around the children that
        /// PartNumberInfo.WriteXml writes.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            foreach (PartNumberInfo partNumberInfo in _partNumberInfoList)
            {
                writer.WriteStartElement(PartNumberInfo.XmlNode);
                partNumberInfo.WriteXml(writer);
                writer.WriteEndElement();
            }
        }        

        #endregion
    }
}
