/*
 * Holds one entry that ties a name to an integer error code, shown as "SW Bin", with a
 * description, and moves it to and from XML. ReadXml expects the reader on a BinMappingItem
 * element and reads the Name, ErrorCode and Description children in that fixed order. WriteXml
 * writes only those three children, so the caller writes the enclosing element.
 */
using System.ComponentModel;
namespace Ipe300Common{
	using System.Xml;
	public class BinMappingItem
	{
		private const string _xmlNode="BinMappingItem";
		private const string _xmlNameTag="Name";
		private const string _xmlErrorCodeTag="ErrorCode";
		private const string _xmlDescriptionTag="Description";
		private string _name;
		private int _errorCode;
		private string _description;
		public BinMappingItem(string name,int errorCode,string description){
			_name=name;
			_errorCode=errorCode;
			_description=description;
		}
		public BinMappingItem(XmlReader reader){ReadXml(reader);}
		public static string XmlNode{get{return _xmlNode;}}
		public string Name{
			get{return _name;}
			set{_name=value;}
		}
		[DisplayName("SW Bin")]
		public int ErrorCode{
			get{return _errorCode;}
			set{_errorCode=value;}
		}
		public string Description{
			get{return _description;}
			set{_description=value;}
		}
		public void ReadXml(XmlReader reader){
			// On any other element it logs, returns without advancing the reader, and leaves the
			// fields unchanged.
			if(reader.Name!=_xmlNode){ErrorManager.write("Can not read Node: BinMappingItem");return;}
			// Must be read before ReadStartElement moves past the tag; for <BinMappingItem/> the
			// fields keep their prior values, null and 0 when built from a reader.
			bool isEmptyElement=reader.IsEmptyElement;
			reader.ReadStartElement();
			if(isEmptyElement)return;
			_name=reader.ReadElementContentAsString(_xmlNameTag,"");
			// Non-integer content makes this throw, and nothing here catches it.
			_errorCode=reader.ReadElementContentAsInt(_xmlErrorCodeTag,"");
			_description=reader.ReadElementContentAsString(_xmlDescriptionTag,"");
			reader.ReadEndElement();
		}
		public void WriteXml(XmlWriter writer){
			writer.WriteElementString(_xmlNameTag,_name);
			writer.WriteElementString(_xmlErrorCodeTag,_errorCode.ToString());
			writer.WriteElementString(_xmlDescriptionTag,_description);
		}
	}
}
