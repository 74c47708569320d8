/*
 * JobSetting holds one job's full configuration and moves it between memory, an XML file and the
 * log. save writes an instance to a UTF-8 XML file with XmlSerializer, and load reads it back,
 * returning null when the file is missing or cannot be deserialized. The static log methods each
 * take an instance, turn one or more of its sections into a list of text lines, pass that list to
 * LogManager.write and then register the same list with LogManager.setHeader under a matching
 * HeaderType. log builds one combined JobSetting header, while the other log methods cover a
 * single section each.
 */
using DorreVex;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace Ipe300Common
{
    /// <summary>
    /// XmlSerializer stores the public read/write properties below, not the private fields, so each
    /// new setting needs a public getter and setter to survive save and load.
    /// ExpandableObjectConverter lets a property grid expand the nested settings in place.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class JobSetting
    {
        /// <summary>
        /// 封裝 Buffer 的設定
        /// </summary>
        private BufferSetting _bufferSetting;
        /// <summary>
        /// 封裝 FPGA 的設定
        /// </summary>
        private ResourceBufferSetting _resouceBufferSetting;
        /// <summary>
        /// 封裝客戶指定的功能項目清單
        /// </summary>
        private List<JobFunctionItemSetting> _programItemList = new List<JobFunctionItemSetting>();
        /// <summary>
        /// 封裝 UserData 資料表
        /// </summary>
        private List<UserDataSetting> _userDataList = new List<UserDataSetting>();
        /// <summary>
        /// 封裝 Sector 資料對映表
        /// </summary>
        private List<BlockGridSetting> _blockGridSetting = new List<BlockGridSetting>();
        /// <summary>
        /// 封裝客戶指定的 Variable 設定
        /// </summary>
        private List<VariableSetting> _variableSettingList = new List<VariableSetting>();
        /// <summary>
        /// 封裝指定的 SerialNumber 設定
        /// </summary>
        private List<SerialNumberSetting> _serialNumberSettingList = new List<SerialNumberSetting>();
        /// <summary>
        /// 封裝指定 UserData導不出資料處理
        /// </summary>
        private List<UserDataConvertInfo> _userDataConvertInfoList = new List<UserDataConvertInfo>();
        /// <summary>
        /// 封裝 Part Number檔案檢查規則
        /// </summary>
        private PartNumberInfo _partNumberInfo;
        /// <summary>
        /// 封裝燒錄機設定參數
        /// </summary>
        private ProgrammerSetting _programmerSetting;
        /// <summary>
        /// 封裝是否需要強制重組Job標頭識別
        /// </summary>
        private bool _needToReassemble;
        /// <summary>
        /// 封裝是否開啟 EditJob 模式
        /// </summary>
        private bool _editJob;
        /// <summary>
        /// 封裝 EditJob 模式開啟的密碼
        /// </summary>
        private string _editJobPassword;
        /// <summary>
        /// 封裝IPEInfo執行檔版號
        /// </summary>
        private string _ipeInfoExeVerison = IpeInfo.ExeVerison.ToString();
        /// <summary>
        /// 封裝Job的GUID
        /// </summary>
        private Guid _jobGuid;    
        /// <summary>
        /// This field has no documentation and no reader in this class. Like the other bools, it
        /// defaults to false and reaches the XML only through its property.
        /// </summary>
        private bool _checksumOnlySourceFile;

        /// <summary>
        /// 取得 IPEInfo執行檔版號
        /// </summary>
        public string IpeInfoExeVerison
        {
            // The field starts with the running executable's version. When a saved file has this
            // element, load replaces it through the setter, so a loaded job reports the version
            // stored in the file.
            get { return _ipeInfoExeVerison; }
            set { _ipeInfoExeVerison = value; }
        }

        /// <summary>
        /// 取得 BufferS 設定
        /// </summary>
        public BufferSetting BufferSetting
        {
            // This defaults to null. The log methods check for null before reading it, so a job
            // without a buffer section logs nothing for it.
            get { return _bufferSetting; }
            set { _bufferSetting = value; }
        }
        /// <summary>
        /// 取得 FPGA 設定
        /// </summary>
        public ResourceBufferSetting ResouceBufferSetting
        {
            get { return _resouceBufferSetting; }
            set { _resouceBufferSetting = value; }
        }
        /// <summary>
        /// 取得功能項目設定資料
        /// </summary>
        public List<JobFunctionItemSetting> FunctionItemSettingList
        {
            // The property name, not the field name, becomes the XML element name. The log methods
            // read Count without a null check, so the list must stay non-null when they are
            // called.
            get { return _programItemList; }
            set { _programItemList = value; }
        }
        /// <summary>
        /// 取得 UserData 資料表
        /// </summary>
        public List<UserDataSetting> UserDataList
        {
            get { return _userDataList; }
            set { _userDataList = value; }
        }
        /// <summary>
        /// 取得 Sector 資料對映表
        /// </summary>
        public List<BlockGridSetting> SectorSetting
        {
            // This exposes the same list as _blockGridSetting under the element name
            // SectorSetting. log reads the field directly, and logBlockGridSetting reads this
            // property.
            get { return _blockGridSetting; }
            set { _blockGridSetting = value; }
        }
        /// <summary>
        /// 取得 Variable 設定
        /// </summary>
        public List<VariableSetting> VariableSettingList
        {
            get { return _variableSettingList; }
            set { _variableSettingList = value; }
        }
        /// <summary>
        /// 取得 SerialNumber 設定
        /// </summary>
        public List<SerialNumberSetting> SerialNumberSettingList
        {
            get { return _serialNumberSettingList; }
            set { _serialNumberSettingList = value; }
        }
        /// <summary>
        /// 取得 User Data 處理
        /// </summary>
        public List<UserDataConvertInfo> UserDataConvertInfoList
        {
            get { return _userDataConvertInfoList; }
            set { _userDataConvertInfoList = value; }
        }
        /// <summary>
        /// 取得 Part Number檔案檢查規則
        /// </summary>
        public PartNumberInfo PartNumberInfo
        {
            get { return _partNumberInfo; }
            set { _partNumberInfo = value; }
        }
        /// <summary>
        /// 取得 燒錄機設定參數
        /// </summary>
        public ProgrammerSetting ProgrammerSetting
        {
            get { return _programmerSetting; }
            set { _programmerSetting = value; }
        }
        /// <summary>
        /// This is serialized as the ChecksumOnlySourceFile element and is false unless set.
        /// </summary>
        public bool ChecksumOnlySourceFile
        {
            get { return _checksumOnlySourceFile; }
            set { _checksumOnlySourceFile = value; }
        }
        /// <summary>
        /// 取得 是否需要強制重組Job標頭識別
        /// </summary>
        public bool NeedToReassemble
        {
            get { return _needToReassemble; }
            set { _needToReassemble = value; }
        }
        /// <summary>
        /// 取得 是否開啟 EditJob 模式
        /// </summary>
        public bool EditJob
        {
            get { return _editJob; }
            set { _editJob = value; }
        }
        /// <summary>
        /// 取得 EditJob 模式開啟的密碼
        /// </summary>
        public string EditJobPassword
        {
            get { return _editJobPassword; }
            set { _editJobPassword = value; }
        }
        /// <summary>
        /// 取得 Job的GUID
        /// </summary>
        public Guid JobGuid
        {
            // Nothing in this class generates the GUID. A new instance holds Guid.Empty until a
            // caller or a loaded file sets it.
            get { return _jobGuid; }
            set { _jobGuid = value; }
        }

        /// <summary>
        /// This writes the whole object graph to filePath, logging begin and end. Any IO or
        /// serialization exception propagates to the caller.
        /// </summary>
        public static void save(JobSetting jobSetting, string filePath)
        {
            ErrorManager.write("Begin save JobSetting : {0}", filePath);
            // FileMode.Create creates the file or truncates an existing one, so the old content is
            // lost as soon as the stream opens.
            FileStream fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write);
            // Encoding.UTF8 writes a byte-order mark before the XML.
            StreamWriter streamWriter = new StreamWriter(fileStream, UTF8Encoding.UTF8);
            // Every nested setting type must itself be XML-serializable, or this constructor or
            // Serialize throws.
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(JobSetting));
            xmlSerializer.Serialize(streamWriter, jobSetting);
            fileStream.Flush(true);
            streamWriter.Flush();
            streamWriter.Close();
            fileStream.Close();
            ErrorManager.write("End save JobSetting");
        }
        /// <summary>
        /// This returns null in two cases: the file is missing, or deserialization fails. Callers
        /// must check for null. Exceptions thrown while opening the file are outside the try and
        /// propagate.
        /// </summary>
        public static JobSetting load(string filePath)
        {
            ErrorManager.write("Begin load JobSetting : {0}", filePath);
            // File.Exists also returns false for an invalid path or a path the process cannot
            // access, so those cases take this null branch too.
            if (File.Exists(filePath) == false)
            {
                ErrorManager.write("JobSetting file path is not exist!");
                return null;
            }

            JobSetting jobSetting = null;
            FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
            StreamReader streamReader = new StreamReader(fileStream, UTF8Encoding.UTF8);

            // Any exception here is swallowed after its full text is logged, and jobSetting stays
            // null.
            try
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(JobSetting));
                jobSetting = (JobSetting)xmlSerializer.Deserialize(streamReader);
            }
            catch (Exception ex)
            {
                ErrorManager.write("JobSetting file is broken!");
                ErrorManager.write(ex.ToString());
            }
            finally
            {
                // The reader is closed before its underlying stream on both the success and
                // failure paths.
                streamReader.Close();
                fileStream.Close();
            }

            // This line is reached after a failed deserialize too, so "End load" alone does not
            // mean success.
            ErrorManager.write("End load JobSetting");
            return jobSetting;
        }

        /// <summary>
        /// This builds one combined header in this order: part number, programmer, buffer, enabled
        /// function items grouped by function, block grids, then variables. User data and serial
        /// numbers are not included.
        /// </summary>
        public static void log(JobSetting jobSetting)
        {
            List<string> messageList = new List<string>();
            if (jobSetting.PartNumberInfo != null) messageList.AddRange(jobSetting.PartNumberInfo.getLogMessage());
            if (jobSetting.ProgrammerSetting != null) messageList.Add(jobSetting.ProgrammerSetting.getLogMessage());
            if (jobSetting.BufferSetting != null) messageList.AddRange(jobSetting.BufferSetting.getLogMessage());

            if (jobSetting.FunctionItemSettingList.Count > 0)
            {
                messageList.Add(string.Format("JobFunctionItemSetting"));

                // The dictionary groups enabled items by function name. For example, items
                // (A,x,on), (B,y,on), (A,z,on) and (A,w,off) produce "\tA : x, z, " and "\tB : y,
                // ", each with a trailing comma and space.
                Dictionary<string, string> itemDictionary = new Dictionary<string, string>();
                foreach (JobFunctionItemSetting jobFunctionItemSetting in jobSetting.FunctionItemSettingList)
                {
                    if (jobFunctionItemSetting.Enable == false) continue;

                    string functionName = jobFunctionItemSetting.FunctionName;
                    // The first item of each function creates its tab-indented prefix, and later
                    // items append to it. A null FunctionName would make ContainsKey throw
                    // ArgumentNullException.
                    if (itemDictionary.ContainsKey(jobFunctionItemSetting.FunctionName) == false)
                        itemDictionary.Add(functionName, string.Format("\t{0} : ", functionName));
                    itemDictionary[functionName] += jobFunctionItemSetting.ItemName + ", ";
                }
                messageList.AddRange(itemDictionary.Values);
            }

            // This reads the backing field that SectorSetting exposes, so the two are always the
            // same list.
            if (jobSetting._blockGridSetting.Count > 0)
            {
                messageList.Add(string.Format("BlockGridSetting"));
                foreach (BlockGridSetting setting in jobSetting.SectorSetting) messageList.AddRange(setting.getLogMessage());
            }

            if (jobSetting.VariableSettingList.Count > 0)
            {
                messageList.Add(string.Format("VariableSetting"));
                // Each variable is logged through its own ToString, indented with a tab.
                foreach (VariableSetting setting in jobSetting.VariableSettingList) messageList.Add("\t" + setting.ToString());
            }

            // The same list is written to the log and then stored as the JobSetting header.
            LogManager.write(messageList);
            LogManager.setHeader(HeaderType.JobSetting, messageList);
        }

        /// <summary>
        /// Unlike the guarded variants, this always writes and sets the header. When
        /// ProgrammerSetting is null, the header is set to an empty list.
        /// </summary>
        public static void logProgrammerSetting(JobSetting jobSetting)
        {
            List<string> messageList = new List<string>();
            if (jobSetting.ProgrammerSetting != null) messageList.Add(jobSetting.ProgrammerSetting.getLogMessage());

            LogManager.write(messageList);
            LogManager.setHeader(HeaderType.ProgrammerSetting, messageList);
        }

        /// <summary>
        /// As with the programmer variant, a null BufferSetting still produces a write and an empty
        /// header.
        /// </summary>
        public static void logBufferSetting(JobSetting jobSetting)
        {
            List<string> messageList = new List<string>();
            if (jobSetting.BufferSetting != null) messageList.AddRange(jobSetting.BufferSetting.getLogMessage());

            LogManager.write(messageList);
            LogManager.setHeader(HeaderType.BufferSetting, messageList);
        }

        /// <summary>
        /// When there are no variables, nothing is written and the VariableSetting header is left
        /// untouched.
        /// </summary>
        public static void logVariableSetting(JobSetting jobSetting)
        {
            if (jobSetting.VariableSettingList.Count > 0)
            {
                List<string> messageList = new List<string>();
                messageList.Add(string.Format("VariableSetting"));
                foreach (VariableSetting setting in jobSetting.VariableSettingList) messageList.Add("\t" + setting.ToString());

                LogManager.write(messageList);
                LogManager.setHeader(HeaderType.VariableSetting, messageList);
            }
        }

        /// <summary>
        /// This logs one function as a single untabbed line, "name:item1,item2,", with commas but
        /// no spaces. If the list has items but none are enabled for that name, the line is just
        /// "name:".
        /// </summary>
        public static void logFunctionSetting(JobSetting jobSetting, string functionName)
        {
            if (jobSetting.FunctionItemSettingList.Count > 0)
            {
                List<string> messageList = new List<string>();
                messageList.Add(string.Format("JobFunctionItemSetting"));

                string itemList = functionName + ":";
                foreach (JobFunctionItemSetting jobFunctionItemSetting in jobSetting.FunctionItemSettingList)
                {
                    if (jobFunctionItemSetting.FunctionName != functionName || jobFunctionItemSetting.Enable == false) continue;
                    itemList += jobFunctionItemSetting.ItemName + ",";
                }
                messageList.Add(itemList);

                LogManager.write(messageList);
                LogManager.setHeader(HeaderType.FunctionSetting, messageList);
            }
        }
        /// <summary>
        /// This uses the same grouping as log but emits only the function section under the
        /// FunctionSetting header. If every item is disabled, only the title line is logged.
        /// </summary>
        public static void logFunctionSetting(JobSetting jobSetting)
        {
            List<string> messageList = new List<string>();
            if (jobSetting.FunctionItemSettingList.Count > 0)
            {
                messageList.Add(string.Format("JobFunctionItemSetting"));

                Dictionary<string, string> itemDictionary = new Dictionary<string, string>();
                foreach (JobFunctionItemSetting jobFunctionItemSetting in jobSetting.FunctionItemSettingList)
                {
                    if (jobFunctionItemSetting.Enable == false) continue;

                    string functionName = jobFunctionItemSetting.FunctionName;
                    if (itemDictionary.ContainsKey(jobFunctionItemSetting.FunctionName) == false)
                        itemDictionary.Add(functionName, string.Format("\t{0} : ", functionName));
                    itemDictionary[functionName] += jobFunctionItemSetting.ItemName + ", ";
                }
                messageList.AddRange(itemDictionary.Values);

                LogManager.write(messageList);
                LogManager.setHeader(HeaderType.FunctionSetting, messageList);
            }
        }

        /// <summary>
        /// The sequence counts only entries that have a file name. For entries named "a", "" and
        /// "b", the two logged entries get 0 and 1. If every name is empty, only the title line is
        /// set as the header.
        /// </summary>
        public static void logUserDataSetting(JobSetting jobSetting)
        {
            if (jobSetting.UserDataList.Count > 0)
            {
                List<string> messageList = new List<string>();

                int sequence = 0;
                messageList.Add(string.Format("UserDataSetting"));
                foreach (UserDataSetting setting in jobSetting.UserDataList)
                {
                    if (string.IsNullOrEmpty(setting.UserDataFileName)) continue;
                    messageList.AddRange(setting.getLogMessage(sequence++));
                }

                LogManager.write(messageList);
                LogManager.setHeader(HeaderType.UserDataSetting, messageList);
            }
        }

        /// <summary>
        /// Each block grid contributes its own lines after the title. An empty list leaves the
        /// BlockGridSetting header unchanged.
        /// </summary>
        public static void logBlockGridSetting(JobSetting jobSetting)
        {
            if (jobSetting.SectorSetting.Count > 0)
            {
                List<string> messageList = new List<string>();
                messageList.Add(string.Format("BlockGridSetting"));
                foreach (BlockGridSetting setting in jobSetting.SectorSetting) messageList.AddRange(setting.getLogMessage());

                LogManager.write(messageList);
                LogManager.setHeader(HeaderType.BlockGridSetting, messageList);
            }
        }

        /// <summary>
        /// Nothing is logged or set when PartNumberInfo is null. Otherwise its lines become the
        /// PartNumber header.
        /// </summary>
        public static void logPartNumberInfo(JobSetting jobSetting)
        {
            if (jobSetting.PartNumberInfo != null)
            {
                List<string> messageList = new List<string>();

                messageList.AddRange(jobSetting.PartNumberInfo.getLogMessage());

                LogManager.write(messageList);
                LogManager.setHeader(HeaderType.PartNumber, messageList);
            }
        }
    }
}
