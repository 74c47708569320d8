/*
 * Holds a file path, the XML document loaded from or saved to that path, and a name-to-integer
 * table. Load and save log failures through ErrorManager and return false instead of throwing.
 */
using System;
using System.IO;
using System.Collections.Generic;
namespace Ipe300Common
{
	using System.Xml;
	public class ConfigSetting
	{
		private string _filePath;
		private XmlDocument _script;
		public string FilePath {get{return _filePath;}set{_filePath=value;}}
		public XmlDocument Script {get{return _script;}set{_script=value;}}
		public Dictionary<string,int> VariableSettingTable{get{return _variableSettingTable;}set{_variableSettingTable=value;}}
		private Dictionary<string,int> _variableSettingTable=new Dictionary<string, int>();
		public ConfigSetting(){}
		public bool saveScript(){
			try{
				// With no document loaded, nothing is written, yet the call still reports success.
				if(_script!=null)_script.Save(_filePath);
				return true;
			}catch(Exception ex){
				ErrorManager.write(ex);
				return false;
			}
		}
		public bool loadScript(){
			try{
				ErrorManager.write(this,string.Format("Begin load : {0}",_filePath));
				// A missing file leaves the previous document, possibly null, in place and still
				// returns true.
				if(File.Exists(_filePath)){
                    _script=new XmlDocument();
                    // A null resolver means external resources referenced by the file are not
                    // fetched during Load.
                    _script.XmlResolver=null;
                    _script.Load(_filePath);
				}
				ErrorManager.write(this,"End load");
				return true;
			}catch(Exception ex){
				ErrorManager.write(ex);
				return false;
			}
		}
	}
}
