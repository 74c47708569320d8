/*
 * Abstract base for a workflow manager that runs operations per bank. The constructor sets
 * nothing, so callers assign the shared managers (hardware, project, block grid, counter, driver)
 * through the public properties before use. DUTCount, importDriver and loadProjectSetting read
 * ProjectManager.CurrentProject, and BankNumberList reads HardwareManager.BankTable. importDriver
 * loads the current project's driver DLL, registers it, adds its bin items to the project and
 * returns the workflow type. loadProjectSetting rebuilds the BlockGridManager from the project's
 * block grid settings. Every bank operation, state query and setting method is left abstract for
 * derived classes.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.ComponentModel;
using Ipe300Common;
using DorreVex;

using DriverLibrary = Ipe300DriverLibrary.DriverLibrary ;
using LogManager = Ipe300Common.LogManager ;
using System.IO;

namespace Ipe300ProgrammerSystem
{
    public abstract class WorkflowManager : IDisposable 
    {
        /// <summary>
        /// In this class these collaborators are set only through the public setters, except
        /// _blockGridManager, which loadProjectSetting replaces.
        /// </summary>
        protected HardwareManager _hardwareManager;
        protected InternalDataManager _internalDataManager;
        protected CounterManager _counterManager;
        protected ProjectManager _projectManager;
        protected BlockGridManager _blockGridManager;
        protected CurrentDriverManager _currentDriverManager;
        
        protected String _selectFunctionName;
        protected FunctionSet _selectFunctionNameFuncSet;

        /// <summary>
        /// Starts false and is exposed read-only through DriverLoaded; this class never sets it, so
        /// any change comes from a derived class.
        /// </summary>
        protected bool _driverLoaded = false;

        public ushort DUTCount
        {
            get
            {
                // Requires ProjectManager and its CurrentProject to be set. The cast to ushort is
                // unchecked by default, so a DutCount above 65535 wraps; for example, 65536
                // becomes 0.
                return (ushort)_projectManager.CurrentProject.ProjectTable.DutCount;
            }
        }

        public String SelectFunctionName
        {
            get { return this._selectFunctionName; }
            set { this._selectFunctionName = value; }
        }

        public HardwareManager HardwareManager
        {
            get { return _hardwareManager; }
            set { _hardwareManager = value; }
        }

        public ProjectManager ProjectManager
        {
            get { return _projectManager; }
            set { _projectManager = value; }
        }

        public InternalDataManager InternalDataManager
        {
            get { return this._internalDataManager; }
            set { this._internalDataManager = value; }
        }

        public BlockGridManager BlockGridManager
        {
            get { return _blockGridManager; }
            set { _blockGridManager = value; }
        }

        public CounterManager CounterManager
        {
            get { return this._counterManager; }
            set { this._counterManager = value; }
        }

        public CurrentDriverManager CurrentDriverManager
        {
            get { return this._currentDriverManager; }
            set { this._currentDriverManager = value; }
        }

        public bool DriverLoaded
        {
            get { return _driverLoaded; }
        }

        public int[] BankNumberList
        {
            get
            {
                // Copies the current keys of BankTable into a new array on each call, so the
                // caller gets a snapshot that later table changes do not affect.
                List<int> bankNumberList = new List<int>(this._hardwareManager.BankTable.Keys);
                return bankNumberList.ToArray();
            }
        }

        public WorkflowManager()
        {
        }

        /// <summary>
        /// Builds "&lt;ProjectFolder&gt;\\&lt;ProjectName&gt;.dll", for example "...\\Foo.dll" for
        /// project Foo. It loads that assembly and returns the type Ipe300WorkFlow.Foo. It returns
        /// null when that type or Ipe300WorkFlow.BuiltInBinItemCustom is missing; both cases are
        /// only logged.
        /// </summary>
        protected Type importDriver()
        {
            string projectName = _projectManager.CurrentProject.ProjectName;
            string driverPath = string.Format("{0}\\{1}.dll", _projectManager.CurrentProject.ProjectFolder, projectName);

            // In driver symbol debug mode, a DLL of the same name next to the executable takes
            // priority, but only if that file exists; otherwise the project folder copy is still
            // used.
            if (RunTimeInfo.DriverSymbolDebug)
            {
                string debugDriverPath = string.Format("{0}\\{1}.dll", IpeInfo.ExePath, projectName);
                if (File.Exists(debugDriverPath))
                    driverPath = debugDriverPath;
            }

            // The existence check comes before the path is recorded in RunTimeInfo and before the
            // file is read.
            ErrorManager.assert(File.Exists(driverPath), string.Format("File not found : {0}.dll", projectName));
            RunTimeInfo.DriverDLLPath = driverPath;

            // Loading from a byte array does not keep the DLL file open, and the loaded assembly
            // reports no file location, which is why the path is kept separately in
            // RunTimeInfo.DriverDLLPath.
            byte[] driverBytes = File.ReadAllBytes(driverPath);
            Assembly driverAssembly = Assembly.Load(driverBytes);
            RunTimeInfo.DriverAssembly = driverAssembly;
            // The assembly is registered before the type lookups, so RunTimeInfo and
            // DriverAssemblyControl already hold it even when the method later returns null.
            DriverAssemblyControl.DriverAssembly(driverAssembly, projectName);

            Type workflowType = driverAssembly.GetType(string.Format("Ipe300WorkFlow.{0}", projectName));
            if (workflowType == null)
            {
                LogManager.write(string.Format("Ipe300WorkFlow.{0} is not found", projectName));
                return null;
            }

            // A missing bin item type also makes the method return null, even though the workflow
            // type was found.
            Type binItemType = driverAssembly.GetType("Ipe300WorkFlow.BuiltInBinItemCustom");
            if (binItemType == null)
            {
                LogManager.write("Ipe300WorkFlow.BuiltInBinItemCustom is not found");
                return null;
            }

            if (binItemType.IsEnum)
            {
                // For an enum, GetFields() also returns the instance field holding the underlying
                // value. Its FieldType is the underlying integer type, not an enum, so the IsEnum
                // check below keeps only the declared members.
                foreach (FieldInfo field in binItemType.GetFields())
                {
                    if (field.FieldType.IsEnum)
                    {
                        DescriptionAttribute[] descriptions = (DescriptionAttribute[])field.GetCustomAttributes(typeof(DescriptionAttribute), false);
                        // Each member must carry a DescriptionAttribute, or descriptions is empty
                        // and [0] throws. The enum's underlying type must be int for the unboxing
                        // cast to succeed. For example, a member Foo = 5 with Description "Bar"
                        // becomes addBinItem("Foo", 5, "Bar").
                        ProjectManager.addBinItem(field.Name, (int)field.GetRawConstantValue(), descriptions[0].Description);
                    }
                }
            }

            return workflowType;
        }

        protected void loadProjectSetting()
        {
            // Every call discards the previous BlockGridManager and imports all grids again from
            // the current project.
            _blockGridManager = new BlockGridManager();

            foreach (BlockGridSetting blockGridSetting in _projectManager.CurrentProject.BlockGridCollectionSetting.BlockGridSettingList)
            {
                int blockCount = blockGridSetting.MemBlockList.Count;
                bool[] checkedList = new bool[blockCount];
                ulong[] valueStartList = new ulong[blockCount];

                // Builds parallel arrays in which index i matches MemBlockList[i]. For example,
                // three blocks give three checked flags and three start values in block order.
                for (int i = 0; i < blockCount; i++)
                {
                    checkedList[i] = blockGridSetting.MemBlockList[i].IsChecked;
                    valueStartList[i] = blockGridSetting.MemBlockList[i].ValueStart;
                }

                // Checked counts only when the pre-check item is enabled; a disabled item always
                // gives false.
                bool preCheck = false;
                if (blockGridSetting.PreCheckItemInfo.Enabled)
                    preCheck = blockGridSetting.PreCheckItemInfo.Checked;

                bool imported = _blockGridManager.importBlockGrid(blockGridSetting.Name, checkedList, valueStartList, preCheck);
                // The import result is asserted for each grid in turn, in the order of
                // BlockGridSettingList.
                ErrorManager.assert(imported, "Import block grid to BlockGridManager error");
            }
        }

        /// <summary>
        /// Derived classes implement driver loading here. The failure members of LoadDriverResult
        /// name a driver import failure and a failed creation of the workflow controller table.
        /// </summary>
        public abstract LoadDriverResult initialize();
        public abstract bool createWorkflowControllerTable();
        public abstract void setUserDataManager();

        public abstract WorkflowState getState();
        public abstract BankState getBankState(int bankNumber);

        public abstract void start(int bankNumber, List<int> programDutList);
        public abstract void stop();
        public abstract void reset();
        public abstract void reset(int bankNumber);
        public abstract void resetLED();
        public abstract void resetLED(int bankNumber);
        public abstract void setFunctionResultLED();
        public abstract void setFunctionResultLED(int bankNumber);

        public abstract void initialWorkflow();
        public abstract void initialWorkflow(int bankNumber);

        public abstract void setSNManager(SNManager snManager);

        public abstract void contact(int bankNumber);
        public abstract void contact(int bankNumber, List<int> testDutList);

        public abstract void chipRemove(int bankNumber);
        public abstract void chipRemove(int bankNumber, List<int> pickDutList);
        public abstract void stopChipRemove(int bankNumber);
        public abstract bool endChipRemove(int bankNumber);

        public abstract void chipAdd(int bankNumber);
        public abstract void stopChipAdd(int bankNumber);
        public abstract bool endChipAdd(int bankNumber);

        public abstract void checkHeadID(int bankNumber, byte compareID, uint lcuID);
        public abstract void checkHeadID(int bankNumber, List<int> selectHeadList, byte compareID, uint lcuID);
        
        public abstract void checkHeadID(int bankNumber, byte compareID, byte compareSubID, uint lcuID);
        public abstract void checkHeadID(int bankNumber, List<int> selectHeadList, byte compareID, byte compareSubID, uint lcuID);
        
        public abstract void checkHeadID_forTopStatus(int bankNumber, byte compareID, uint lcuID);

        public abstract void getHeadCount(int bankNumber);
        public abstract void getHeadCount(int bankNumber, List<int> selectHeadList);

        public abstract void calculateCustomCheckCode(String bufferName, String filePath);
        public abstract void calculateCustomCheckCode(String bufferName, String filePath, ChecksumSelect checksumSelect);
        public abstract CustomCheckCode getCustomCheckCode(String bufferName);

        public abstract void scriptBindingSource(String scriptName, Dictionary<String, String> bufferList);
        public abstract Dictionary<String, bool> getScriptBindingSourceResult();

        public abstract void bufferBindingSource(String bufferName, String filePath);

        public abstract BankObserver getBankObserver(int bankNumber);
        public abstract BankObserver getReadObserver();

        public abstract List<ChecksumZone> getChecksumZoneList(String bufferName);
        public abstract List<ChecksumZone> getSwapZoneList(String bufferName);

        public abstract string getFunctionResultString(int bankNumber);
        /// <summary>
        /// Because these members are internal and abstract, only classes in the same assembly can
        /// override them, so no class outside this assembly can derive from WorkflowManager.
        /// </summary>
        internal abstract void startReadMaster(int bankNumber, List<int> readDutList);
        internal abstract ReadResult endReadMaster(List<int> readDutList);

        internal abstract void forceHardReset(int bankNumber);

        public abstract BufferSetting getBufferSetting(int bankNumber);

        public abstract bool getDriverMethod(string functionName);

        public abstract void getCustomFormMethod(string itemName, string functionName, bool readOnly);

        public abstract void reloadDriverSetting();

        public abstract void setHandlerDutList(int bankNumber, List<int> dutList);

        public abstract void customizeFileConvert(UserDataConvertInfo uesrDataConvertInfo);

        public abstract void customDriverSetting(int bankNumber);

        public abstract string getMessageMethod(string message, int bankNumber);

        /// <summary>
        /// return List of bad block address (count by block)
        /// </summary>
        public abstract List<int> scanBadBlock(string bufferName);

        /// <summary>
        /// save user data convert list
        /// <param name="userDataConvertInfoTable">select dataconvert items</param>
        /// </summary>
        public abstract void saveUserDataConvertInfoList(Dictionary<string, UserDataConvertInfo> userDataConvertInfoTable);
        /// <summary>
        /// Get custom unusedbyte list
        /// </summary>
        public abstract List<FileUnusedByte> getCustomUnusedByteList(string bufferName);

        /// <summary>
        /// Disable dump form, and read/verify dialog
        /// </summary>
        public abstract bool getDisableDumpForm(string bufferName);
        /// <summary>
        /// Disable edit function of dump form buffer viewer
        /// </summary>
        public abstract bool getDisableEditDumpForm(string bufferName);

        public abstract List<KeyValuePair<string, byte>> getCustomBlankValueList(string bufferName);

        public abstract double getTemperature(int bankNumber);

        public abstract double getTemperature();

        /// <summary>
        /// Does nothing in this class; derived classes that hold resources override it.
        /// </summary>
        public virtual void Dispose()
        {
        }
    }
}
