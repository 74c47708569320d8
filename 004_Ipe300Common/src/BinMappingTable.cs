/*
 * Holds a list of bin mapping items, each with an error code, loads the list from an XML element
 * and writes the items back out. ReadXml expects the reader to be on the BinMappingTable element
 * and replaces the list with the item elements it finds. repairBinItem then appends an entry for
 * each built-in error code that the loaded data lacks, so a table read from a non-empty element
 * carries all of those codes. WriteXml emits only the item elements, so the caller writes the
 * enclosing element, whose name XmlNode exposes.
 */
using Ipe300Communication;
using Ipe300Common;
using System.ComponentModel;
using System.Xml;
using DorreVex;

namespace Ipe300Common
{
    public class BinMappingTable
    {
        /// <summary>
        /// This element name serves two uses: ReadXml checks the reader against it, and callers
        /// read it through XmlNode to write the wrapper element themselves.
        /// </summary>
        const string _xnlNode = "BinMappingTable";
        public static string XmlNode { get { return _xnlNode; } }

        BindingList<BinMappingItem> _binMappingItemList = new BindingList<BinMappingItem>();
        /// <summary>
        /// The setter replaces the list object, so a control bound to the old BindingList no longer
        /// sees later changes.
        /// </summary>
        public BindingList<BinMappingItem> BinMappingItemList { get { return _binMappingItemList; } set { _binMappingItemList = value; } }


        public BinMappingTable()
        {
        }
        /// <summary>
        /// Parsing happens straight away; ReadXml describes the reader position it needs.
        /// </summary>
        public BinMappingTable(XmlReader reader)
        {
            ReadXml(reader);
        }

        public void ReadXml(XmlReader reader)
        {
            // On a name mismatch the reader is not moved and the list is untouched, so the caller
            // has to step past that node itself.
            if (reader.Name != _xnlNode)
            {
                ErrorManager.write("Can not read Node: BinMappingTable");
                return;
            }

            // IsEmptyElement has to be captured before ReadStartElement moves the reader. For an
            // empty BinMappingTable element the method returns right after, keeping any existing
            // items and skipping the built-in repair.
            bool isEmpty = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (isEmpty) return;
            // The list is cleared only once a non-empty start tag is confirmed, so a read replaces
            // the items rather than merging with them.
            _binMappingItemList.Clear();
            // The loop stops at the first node that is not an element, normally the closing tag
            // that ReadEndElement then consumes.
            while (reader.NodeType == XmlNodeType.Element)
            {
                if (reader.Name == BinMappingItem.XmlNode)
                {
                    // The continue relies on the BinMappingItem constructor advancing past its own
                    // element; otherwise the same node would be read again.
                    _binMappingItemList.Add(new BinMappingItem(reader));
                    continue;
                }
                ErrorManager.write(this.ToString() + " Wrong Node " + reader.Name);
                // An unknown element is logged and skipped together with its children, so one
                // stray node does not abort loading.
                reader.Skip();
            }
            reader.ReadEndElement();
            // The repair runs after every item has been read, so it checks against the loaded
            // codes.
            repairBinItem();
        }
        /// <summary>
        /// Each block scans the whole list for one BuiltInBinItem code. It appends a default item
        /// only when no entry has that ErrorCode, naming it after the enum member and using the
        /// text EnumDescriptionTypeConverter returns for it. Matching is by ErrorCode alone, so a
        /// loaded item that reuses a built-in code under another name is kept and no default is
        /// added. Defaults follow all loaded items, in the order of the nine checks.
        /// </summary>
        private void repairBinItem()
        {
            bool isExist = false;
            foreach (var item in _binMappingItemList)
            {
                if (item.ErrorCode == (int)BuiltInBinItem.BIN_OpenError) isExist = true;
            }
            if (!isExist)
            {
                BinMappingItem item = new BinMappingItem(BuiltInBinItem.BIN_OpenError.ToString(), (int)BuiltInBinItem.BIN_OpenError, EnumDescriptionTypeConverter<BuiltInBinItem>.GetDescription(BuiltInBinItem.BIN_OpenError));
                _binMappingItemList.Add(item);
            }
            isExist = false;
            foreach (var item in _binMappingItemList)
            {
                if (item.ErrorCode == (int)BuiltInBinItem.BIN_BExtCSDError) isExist = true;
            }
            if (!isExist)
            {
                BinMappingItem item = new BinMappingItem(BuiltInBinItem.BIN_BExtCSDError.ToString(), (int)BuiltInBinItem.BIN_BExtCSDError, EnumDescriptionTypeConverter<BuiltInBinItem>.GetDescription(BuiltInBinItem.BIN_BExtCSDError));
                _binMappingItemList.Add(item);
            }
            isExist = false;
            foreach (var item in _binMappingItemList)
            {
                if (item.ErrorCode == (int)BuiltInBinItem.BIN_PExtCSDError) isExist = true;
            }
            if (!isExist)
            {
                BinMappingItem item = new BinMappingItem(BuiltInBinItem.BIN_PExtCSDError.ToString(), (int)BuiltInBinItem.BIN_PExtCSDError, EnumDescriptionTypeConverter<BuiltInBinItem>.GetDescription(BuiltInBinItem.BIN_PExtCSDError));
                _binMappingItemList.Add(item);
            }
            isExist = false;
            foreach (var item in _binMappingItemList)
            {
                if (item.ErrorCode == (int)BuiltInBinItem.BIN_VExtCSDError) isExist = true;
            }
            if (!isExist)
            {
                BinMappingItem item = new BinMappingItem(BuiltInBinItem.BIN_VExtCSDError.ToString(), (int)BuiltInBinItem.BIN_VExtCSDError, EnumDescriptionTypeConverter<BuiltInBinItem>.GetDescription(BuiltInBinItem.BIN_VExtCSDError));
                _binMappingItemList.Add(item);
            }
            isExist = false;
            foreach (var item in _binMappingItemList)
            {
                if (item.ErrorCode == (int)BuiltInBinItem.BIN_PVccqError) isExist = true;
            }
            if (!isExist)
            {
                BinMappingItem item = new BinMappingItem(BuiltInBinItem.BIN_PVccqError.ToString(), (int)BuiltInBinItem.BIN_PVccqError, EnumDescriptionTypeConverter<BuiltInBinItem>.GetDescription(BuiltInBinItem.BIN_PVccqError));
                _binMappingItemList.Add(item);
            }
            isExist = false;
            foreach (var item in _binMappingItemList)
            {
                if (item.ErrorCode == (int)BuiltInBinItem.BIN_DetectError) isExist = true;
            }
            if (!isExist)
            {
                BinMappingItem item = new BinMappingItem(BuiltInBinItem.BIN_DetectError.ToString(), (int)BuiltInBinItem.BIN_DetectError, EnumDescriptionTypeConverter<BuiltInBinItem>.GetDescription(BuiltInBinItem.BIN_DetectError));
                _binMappingItemList.Add(item);
            }
            isExist = false;
            foreach (var item in _binMappingItemList)
            {
                if (item.ErrorCode == (int)BuiltInBinItem.BIN_OtherError) isExist = true;
            }
            if (!isExist)
            {
                BinMappingItem item = new BinMappingItem(BuiltInBinItem.BIN_OtherError.ToString(), (int)BuiltInBinItem.BIN_OtherError, EnumDescriptionTypeConverter<BuiltInBinItem>.GetDescription(BuiltInBinItem.BIN_OtherError));
                _binMappingItemList.Add(item);
            }
            isExist = false;
            foreach (var item in _binMappingItemList)
            {
                if (item.ErrorCode == (int)BuiltInBinItem.BIN_PSNError) isExist = true;
            }
            if (!isExist)
            {
                BinMappingItem item = new BinMappingItem(BuiltInBinItem.BIN_PSNError.ToString(), (int)BuiltInBinItem.BIN_PSNError, EnumDescriptionTypeConverter<BuiltInBinItem>.GetDescription(BuiltInBinItem.BIN_PSNError));
                _binMappingItemList.Add(item);
            }
            isExist = false;
            foreach (var item in _binMappingItemList)
            {
                if (item.ErrorCode == (int)BuiltInBinItem.BIN_SNGetError) isExist = true;
            }
            if (!isExist)
            {
                BinMappingItem item = new BinMappingItem(BuiltInBinItem.BIN_SNGetError.ToString(), (int)BuiltInBinItem.BIN_SNGetError, EnumDescriptionTypeConverter<BuiltInBinItem>.GetDescription(BuiltInBinItem.BIN_SNGetError));
                _binMappingItemList.Add(item);
            }
        }

        /// <summary>
        /// Writes one BinMappingItem element per entry in list order, and each item fills in its
        /// own content; an empty list writes nothing.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            foreach (BinMappingItem item in _binMappingItemList)
            {
                writer.WriteStartElement(BinMappingItem.XmlNode);
                item.WriteXml(writer);
                writer.WriteEndElement();
            }
        }
    }
}
