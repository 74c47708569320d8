/*
 * Keeps one job's settings: a switch flag and password, a popup form name, a job GUID, and lists
 * of function items, block grid settings and variables. save writes the whole object to a UTF-8
 * XML file with XmlSerializer, and load reads it back or returns null. The static log methods turn
 * enabled function items, grouped by function name, and variable entries into text lines. Each
 * passes the same list to LogManager.write and to LogManager.setHeader, under a header type that
 * depends on the method.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Ipe300Common
{
	/// <summary>
	/// Serializable and ExpandableObjectConverter let a property grid expand this object;
	/// XmlSerializer also relies on the implicit public parameterless constructor and the public
	/// read-write properties.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class JobliteSetting
	{	
		private bool _switchJoblite;
		public bool SwtichJoblite
		{
			get { return _switchJoblite; }
			set { _switchJoblite = value; }
		}

		private string _switchJoblitePassword;
		public string SwtichJoblitePassword
		{
			get { return _switchJoblitePassword; }
			set { _switchJoblitePassword = value; }
		}

		private string _popupFuntionForm;
		public string PopupFuntionForm
		{
			get { return _popupFuntionForm; }
			set { _popupFuntionForm = value; }
		}

		private Guid _jobGuid;
		public Guid JobGuid
		{
			get { return _jobGuid; }
			set { _jobGuid = value; }
		}

		/// <summary>
		/// The lists start empty rather than null, so a new object serializes as is and the log
		/// methods can read Count directly.
		/// </summary>
		private List<JobFunctionItemSetting> _programItemList = new List<JobFunctionItemSetting>();
		public List<JobFunctionItemSetting> FunctionItemSettingList
		{
			get { return _programItemList; }
			set { _programItemList = value; }
		}
		
		private List<BlockGridSetting> _blockGridSetting = new List<BlockGridSetting>();
		public List<BlockGridSetting> SectorSetting
		{
			get { return _blockGridSetting; }
			set { _blockGridSetting = value; }
		}

		private List<VariableSetting> _variableSettingList = new List<VariableSetting>();
		public List<VariableSetting> VariableSettingList
		{
			get { return _variableSettingList; }
			set { _variableSettingList = value; }
		}

		/// <summary>
		/// FileMode.Create replaces any existing file. Exceptions from opening the file or from
		/// serializing pass to the caller.
		/// </summary>
		public static void save(JobliteSetting jobliteSetting, string filePath)
		{
            ErrorManager.write("Begin save JobliteSetting : {0}", filePath);
			FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.Write);
			StreamWriter sw = new StreamWriter(fs, Encoding.UTF8);
			XmlSerializer serializer = new XmlSerializer(typeof(JobliteSetting));
			serializer.Serialize(sw, jobliteSetting);
			fs.Flush(true);
			sw.Flush();
			sw.Close();
			fs.Close();
            ErrorManager.write("End save JobliteSetting");
		}

		/// <summary>
		/// Returns null both when the file is missing and when deserialization fails, so callers
		/// must test for null; the finally block closes the streams on either path.
		/// </summary>
		public static JobliteSetting load(string filePath)
		{
            ErrorManager.write("Begin load JobliteSetting : {0}", filePath);
			if (!File.Exists(filePath))
			{
                ErrorManager.write("JobliteSetting file path is not exist!");
				return null;
			}

			JobliteSetting jobliteSetting = null;
			FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read);
			StreamReader sr = new StreamReader(fs, Encoding.UTF8);
			try
			{
				XmlSerializer serializer = new XmlSerializer(typeof(JobliteSetting));
				jobliteSetting = (JobliteSetting)serializer.Deserialize(sr);
            }
            catch (Exception e)
            {
                ErrorManager.write("JobliteSetting file is broken!");
                LogManager.write(e.Message);
            }
            finally
			{
				sr.Close();
				fs.Close();
			}
			
            ErrorManager.write("End load JobliteSetting");
			return jobliteSetting;
		}

        /// <summary>
        /// jobliteSetting must not be null. Enabled items are grouped by FunctionName: enabled
        /// items Erase/A and Erase/B, plus a disabled Program/C, give the single line "\tErase : A,
        /// B, ", and Program gets no line. The write and the header still happen when both lists
        /// are empty, with an empty list.
        /// </summary>
        public static void log(JobliteSetting jobliteSetting)
        {
            List<String> logs = new List<string>();

            if (jobliteSetting.FunctionItemSettingList.Count != 0)
            {
                logs.Add("JobFunctionItemSetting");
                Dictionary<String, String> dicFcuntionItems = new Dictionary<string, string>(); ;
                foreach (JobFunctionItemSetting functionItem in jobliteSetting.FunctionItemSettingList)
                {
                    if (functionItem.Enable == true)
                    {
                        string key = functionItem.FunctionName;
                        // The first enabled item of a function creates its entry with the
                        // tab-indented prefix; later items of that function append to the same
                        // entry.
                        if (dicFcuntionItems.ContainsKey(functionItem.FunctionName) == false)
                            dicFcuntionItems.Add(key, String.Format("\t{0} : ", key));
                        dicFcuntionItems[key] += functionItem.ItemName + ", ";
                    }
                }
                logs.AddRange(dicFcuntionItems.Values);
            }

            if (jobliteSetting.VariableSettingList.Count != 0)
            {
                logs.Add("VariableSetting");
                // Each variable becomes one tab-indented line built from its own ToString.
                foreach (VariableSetting variableItem in jobliteSetting.VariableSettingList)
                    logs.Add("\t" + variableItem.ToString());
            }

            LogManager.write(logs);
            LogManager.setHeader(HeaderType.JobSetting, logs);
        }
        /// <summary>
        /// Unlike log, this does nothing at all when there are no variables, so no header is set.
        /// </summary>
        public static void logVariableSetting(JobliteSetting jobliteSetting)
        {
            if (jobliteSetting.VariableSettingList.Count != 0)
            {
                List<String> logs = new List<string>();
                logs.Add("VariableSetting");
                foreach (VariableSetting variableItem in jobliteSetting.VariableSettingList)
                    logs.Add("\t" + variableItem.ToString());

                LogManager.write(logs);
                LogManager.setHeader(HeaderType.VariableSetting, logs);
            }
        }
        /// <summary>
        /// Builds one line for one function, with no tab and with "," separators, such as
        /// "Erase:A,B,"; if no enabled item matches, the line is just "Erase:". The name comparison
        /// is exact and case-sensitive.
        /// </summary>
        public static void logFunctionSetting(JobliteSetting jobliteSetting, string functionName)
        {
            if (jobliteSetting.FunctionItemSettingList.Count != 0)
            {
                List<String> logs = new List<string>();
                logs.Add("JobFunctionItemSetting");
                String log = functionName + ":";
                foreach (JobFunctionItemSetting functionItem in jobliteSetting.FunctionItemSettingList)
                    if (functionItem.FunctionName == functionName && functionItem.Enable == true)
                        log += functionItem.ItemName + ",";

                logs.Add(log);

                LogManager.write(logs);
                LogManager.setHeader(HeaderType.FunctionSetting, logs);
            }
        }
        /// <summary>
        /// Uses the same grouping and line format as the function part of log, but skips everything
        /// for an empty list and stores the lines under the FunctionSetting header.
        /// </summary>
        public static void logFunctionSetting(JobliteSetting jobliteSetting)
        {
            List<String> logs = new List<string>();

            if (jobliteSetting.FunctionItemSettingList.Count != 0)
            {
                logs.Add("JobFunctionItemSetting");
                Dictionary<String, String> dicFcuntionItems = new Dictionary<string, string>(); ;
                foreach (JobFunctionItemSetting functionItem in jobliteSetting.FunctionItemSettingList)
                {
                    if (functionItem.Enable == true)
                    {
                        string key = functionItem.FunctionName;
                        if (dicFcuntionItems.ContainsKey(functionItem.FunctionName) == false)
                            dicFcuntionItems.Add(key, String.Format("\t{0} : ", key));
                        dicFcuntionItems[key] += functionItem.ItemName + ", ";
                    }
                }
                logs.AddRange(dicFcuntionItems.Values);

                LogManager.write(logs);
                LogManager.setHeader(HeaderType.FunctionSetting, logs);
            }
        }
	}
}
