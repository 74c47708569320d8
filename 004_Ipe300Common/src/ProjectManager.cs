/*
 * Holds one project being edited, as a ProjectSetting, and does the file work and table edits for
 * it. createNewProject builds a project folder with default tables, a built-in bin map and
 * generated driver source. loadProjectFile reads a .pgm file and its four setting files;
 * loadDriver does the same after unzipping a driver archive into the shared current-project
 * folder. saveAs copies the folder under a new manufacturer and device name and rewrites its
 * source, solution, project and assembly files. save writes the four setting files and then the
 * project XML. Most other public members read or change one table of the current project in place,
 * so a create or load call must have set the project before they are used.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;
using System.Diagnostics;
using DorreVex;

namespace Ipe300Common
{
    public class ProjectManager
    {
        /// <summary>
        /// Assigned by createNewProject, saveAs (indirectly, through the same object),
        /// loadProjectFile and loadDriver; loadProjectFile and loadDriver assign it only after
        /// every setting file has loaded, so a failed load leaves the previous project in place. It
        /// is null until one of them runs, and nearly every other member dereferences it with no
        /// null check.
        /// </summary>
        private ProjectSetting _currentProject;
        public ProjectSetting CurrentProject
        {
            get { return _currentProject; }
        }

        /// <summary>
        /// save clears this flag, but nothing in this class sets it to true, so callers record
        /// edits through the IsModified setter.
        /// </summary>
        private bool _isModified = false;
        public bool IsModified
        {
            get { return _isModified; }
            set { _isModified = value; }
        }
        /// <summary>
        /// No state is set up here; CurrentProject stays null until createNewProject,
        /// loadProjectFile or loadDriver runs.
        /// </summary>
        public ProjectManager()
        {

        }

        /// <summary>
        /// Create an new project.
        /// </summary>
        /// <param name="mfr">Manufacturer</param>
        /// <param name="device">Device Name</param>
        /// <param name="selectedDirectory">Where you want to create this project.</param>
        public void createNewProject(string mfr, string device, string selectedDirectory)
        {
            /* delete old version */
            string tempString = string.Format("{0}\\{1}_{2}", selectedDirectory, mfr, device);
            // The project folder is "<selectedDirectory>\<mfr>_<device>", for example "D:\P" with
            // "ABC" and "X1" gives "D:\P\ABC_X1". An existing folder of that name is deleted
            // recursively, with everything in it, before the new project is built.
            if (Directory.Exists(tempString))
                Directory.Delete(tempString, true);

            // The .pgm name joins manufacturer and device with no separator, so the example above
            // gives "D:\P\ABC_X1\ABCX1.pgm".
            string pgmFileName = string.Format("{0}\\{1}{2}.pgm", tempString, mfr, device);
            // Every table is created empty, and ProjectFilePath is assigned before any folder path
            // is read from _currentProject below.
            _currentProject = new ProjectSetting();
            _currentProject.ProjectTable = new ProjectTable();
            _currentProject.ProgramItemTable = new ProgramItemTable();
            _currentProject.ProgramFunctionTable = new ProgramFunctionTable();
            _currentProject.BinMappingTable = new BinMappingTable();
            _currentProject.PartNumberTable = new PartNumberTable();
            _currentProject.ContactTable = new ContactTable();
            _currentProject.ProjectFilePath = pgmFileName;
            

            /* create folder directory */
            Directory.CreateDirectory(_currentProject.ProjectFolder);
            // Directory.CreateDirectory also creates any missing parent folders, and does nothing
            // when the folder already exists.
            Directory.CreateDirectory(_currentProject.SoucreFolder);
            Directory.CreateDirectory(_currentProject.ScriptFolder);
            Directory.CreateDirectory(_currentProject.SerialNumberFolder);
            Directory.CreateDirectory(_currentProject.ResoucesFolder);

            /* set default project data */
            _currentProject.ProjectTable.Mfr = mfr;
            _currentProject.ProjectTable.Device = device;
            // DateTime.Now is read twice, so CreateDate and ModifyDate can differ by a tick.
            _currentProject.ProjectTable.CreateDate = DateTime.Now;
            _currentProject.ProjectTable.ModifyDate = DateTime.Now;
            _currentProject.ProjectTable.ProjectVersion = new System.Version(0, 0, 0, 0);
            _currentProject.ProjectTable.DeviceGroup = DeviceGroup.EPROM;
            // The General buffer group set here decides which BufferSetting subclass
            // getBufferSetting returns a few lines below.
            _currentProject.ProjectTable.BufferGroup = BufferGroup.General;
            _currentProject.ProjectTable.DataBus = DataBusType.X8;
            _currentProject.ProjectTable.EnableSerialNumber = false;
            _currentProject.ProjectTable.EnableSerialNumber_FileAsSN = false;
            _currentProject.ProjectTable.DutCount = DutCountPerBank.DUT8;
            _currentProject.ProjectTable.DutEnable = DutEnable.All;
            // The reset values here can each be changed later through the matching set… method of
            // this class.
            _currentProject.ProjectTable.DutRead = 1;

            // Clearing the list means it holds only the built-in entries added by the loop below.
            _currentProject.BinMappingTable.BinMappingItemList.Clear();
            // One bin item is added per BuiltInBinItem name, in the order Enum.GetNames returns
            // them. For a member A = 3 the item is ("A", 3, description of A). addBinItem is not
            // used here, so its unique-name and unique-code checks do not apply to this list.
            string[] builtInBinMapping = System.Enum.GetNames(typeof(BuiltInBinItem));
            foreach (string str in builtInBinMapping)
            {
                // The enum member is parsed back from its name, and the cast takes its underlying
                // integer as the error code.
                int errorCode = (int)Enum.Parse(typeof(BuiltInBinItem), str);
                string description = EnumDescriptionTypeConverter<BuiltInBinItem>.GetDescription((BuiltInBinItem)Enum.Parse(typeof(BuiltInBinItem), str));
                _currentProject.BinMappingTable.BinMappingItemList.Add(new BinMappingItem(str, errorCode, description));
            }

            //create new Script file
            string scriptFile = string.Format("{0}\\ScriptDesigner.xml", _currentProject.ScriptFolder);
            _currentProject.ConfigSetting = new ConfigSetting();
            _currentProject.ConfigSetting.FilePath = scriptFile;

            //create new blockgrid file
            string blockGridFile = string.Format("{0}\\BlockGridSetting.xml", _currentProject.ScriptFolder);
            _currentProject.BlockGridCollectionSetting = new BlockGridCollectionSetting();
            _currentProject.BlockGridCollectionSetting.FilePath = blockGridFile;

            //create new Buffer settting
            string bufferSettingFile = string.Format("{0}\\BufferSetting.xml", _currentProject.ScriptFolder);
            // Unlike the other three settings, the buffer setting's concrete type depends on the
            // project's BufferGroup.
            _currentProject.BufferSetting = getBufferSetting(_currentProject.ProjectTable.BufferGroup);
            _currentProject.BufferSetting.FilePath = bufferSettingFile;

            //create resource buffer setting
            string resourceBufferSettingFile = string.Format("{0}\\ResourceBufferSetting.xml", _currentProject.ScriptFolder);
            _currentProject.ResourceBufferSetting = new ResourceBufferSetting();
            _currentProject.ResourceBufferSetting.FilePath = resourceBufferSettingFile;

            //create new 300ProjectCS file
            createProjectCS(_currentProject.CSFilePath);

            //save project data
            save();
        }

        /// <summary>
        /// Create a new driver cs file to project.
        /// </summary>
        /// <param name="filePath">project of driver cs file path</param>
        public void createProjectCS(string filePath)
        {
            // The embedded DriverSample text is copied line by line. Only two lines are changed:
            // those whose trimmed text exactly equals the class declaration or the constructor
            // signature shown below. Because only the trimmed copy is compared, indentation is
            // kept, and Replace changes every "ProgramDriver" in a matching line. For a project
            // named ABCX1, "public ProgramDriver(DriverLibrary driverLibrary)" becomes "public
            // ABCX1(DriverLibrary driverLibrary)".
            StringReader sr = new StringReader(Properties.Resources.DriverSample);
            // This StreamWriter overload replaces any existing file at filePath.
            StreamWriter sw = new StreamWriter(filePath);
            string strTotalLine = string.Empty;
            while ((strTotalLine = sr.ReadLine()) != null)
            {
                if (strTotalLine.Trim() == "public class ProgramDriver")
                    strTotalLine = strTotalLine.Replace("ProgramDriver", _currentProject.ProjectName);

                if (strTotalLine.Trim() == "public ProgramDriver(DriverLibrary driverLibrary)")
                    strTotalLine = strTotalLine.Replace("ProgramDriver", _currentProject.ProjectName);

                sw.WriteLine(strTotalLine);
            }
            sw.Flush();
            sw.Close();
        }

        /// <summary>
        /// Save current project
        /// </summary>
        public bool save()
        {
            // The four setting files are saved first, then the flag is cleared, then the project
            // XML is written. Only the WriteXml result is returned; this method does not look at
            // what the four save calls do. The flag is cleared even when WriteXml returns false.
            _currentProject.ConfigSetting.saveScript();
            _currentProject.BlockGridCollectionSetting.save();
            _currentProject.BufferSetting.save();
            _currentProject.ResourceBufferSetting.save();

            _isModified = false;
            return ProjectSetting.WriteXml(_currentProject.ProjectFilePath, _currentProject);
        }

        /// <summary>
        /// Save current project in another place.
        /// </summary>
        /// <param name="mfr"></param>
        /// <param name="device"></param>
        /// <param name="directory"></param>
        public void saveAs(string mfr, string device, string directory)
        {
            /* delete old version */
            string tempString = string.Format("{0}\\{1}_{2}", directory, mfr, device);
            // The new project name is manufacturer and device with no separator, the same rule
            // createNewProject uses for the .pgm name.
            string newProjectName = mfr + device;
            string pgmFileName = string.Format("{0}\\{1}.pgm", tempString, newProjectName);
            // Any folder already at the target path is deleted recursively before the copy.
            if (Directory.Exists(tempString))
                Directory.Delete(tempString, true);

            //copy file and folder
            copyDirectory(_currentProject.ProjectFolder, tempString, true, newProjectName);

            //Change .cs 
            string[] csFile = Directory.EnumerateFiles(tempString, "*.cs", SearchOption.AllDirectories).Where(s => !s.Contains(@"\.")).ToArray();
            for (int loopFile = 0; loopFile < csFile.Length; loopFile++)
            {
                FileInfo f = new FileInfo(csFile[loopFile]);
                if (Path.GetExtension(f.Name) == ".cs")
                {
                    // Each file is first copied to ProjectTemp.cs in the process's working
                    // directory. That copy is read and the original is overwritten with the
                    // changed text, then the copy is deleted. Replace is a plain substring swap,
                    // so old name ABCX1 and new name ABCX2 also turn an identifier "ABCX1Helper"
                    // into "ABCX2Helper".
                    string tempProjectCS = ".\\ProjectTemp.cs";
                    f.CopyTo(tempProjectCS);
                    StreamReader tempProjectCSReader = new StreamReader(tempProjectCS);
                    string tempProjectCSText = tempProjectCSReader.ReadToEnd();
                    tempProjectCSText = tempProjectCSText.Replace(_currentProject.ProjectName, newProjectName);
                    tempProjectCSReader.Close();
                    StreamWriter tempWriter = new StreamWriter(csFile[loopFile]);
                    tempWriter.Write(tempProjectCSText);
                    tempWriter.Flush();
                    tempWriter.Close();
                    File.Delete(tempProjectCS);
                }
            }

            //Create new .sln
            StringReader slnReader = new StringReader(Properties.Resources.slnSample);
            StreamWriter slnWriter = new StreamWriter(tempString + "\\" + newProjectName + ".sln", false);
            string strTotalLine = string.Empty;
            // Guid.ToString() gives the hyphenated form without braces, and ToUpper is applied
            // before the value goes into the .sln. projectGuid is used only in the solution file.
            // projectclassGuid also becomes the csproj ProjectGuid and the AssemblyInfo Guid, so
            // all three files agree.
            Guid projectGuid = Guid.NewGuid();
            Guid projectclassGuid = Guid.NewGuid();
            while ((strTotalLine = slnReader.ReadLine()) != null)
            {
                if (strTotalLine.Contains("GUIDproject"))
                {
                    strTotalLine = strTotalLine.Replace("GUIDproject", projectGuid.ToString().ToUpper());
                }
                if (strTotalLine.Contains("GUIDCSharp"))
                {
                    strTotalLine = strTotalLine.Replace("GUIDCSharp", projectclassGuid.ToString().ToUpper());
                }
                if (strTotalLine.Contains("DriverName"))
                {
                    strTotalLine = strTotalLine.Replace("DriverName", newProjectName);
                }
                slnWriter.WriteLine(strTotalLine);
            }
            slnReader.Close();
            slnWriter.Close();

            //.csproj
            StreamReader csprojReader = new StreamReader(_currentProject.ProjectFolder + "\\"+ _currentProject.ProjectName + ".csproj", false);
            StreamWriter csprojWriter = new StreamWriter(tempString + "\\" + newProjectName + ".csproj", false);
            strTotalLine = string.Empty;
            while ((strTotalLine = csprojReader.ReadLine()) != null)
            {
                if (strTotalLine.Contains(_currentProject.ProjectName))
                {
                    strTotalLine = strTotalLine.Replace(_currentProject.ProjectName, newProjectName);
                }
                // Any line containing "ProjectGuid" is replaced as a whole by a fixed-indent
                // element holding the new GUID in braces.
                if (strTotalLine.Contains("ProjectGuid"))
                {
                    strTotalLine = "    <ProjectGuid>{" + projectclassGuid.ToString().ToUpper() + "}</ProjectGuid>";
                }
                csprojWriter.WriteLine(strTotalLine);
            }
            csprojReader.Close();
            csprojWriter.Close();

            //AssemblyInfo
            StreamReader assemblyInfoReader = new StreamReader(_currentProject.ProjectFolder + "\\Properties\\AssemblyInfo.cs", false);
            StreamWriter assemblyInfoWriter = new StreamWriter(tempString + "\\Properties\\AssemblyInfo.cs", false);
            strTotalLine = string.Empty;
            while ((strTotalLine = assemblyInfoReader.ReadLine()) != null)
            {
                if (strTotalLine.Contains(_currentProject.ProjectName))
                {
                    strTotalLine = strTotalLine.Replace(_currentProject.ProjectName, newProjectName);
                }
                // Every line containing "Guid" anywhere is replaced as a whole by an assembly Guid
                // attribute. Here the GUID is written in lower case, unlike in the .sln and
                // .csproj.
                if (strTotalLine.Contains("Guid"))
                {
                    strTotalLine = "[assembly: Guid(\"" + projectclassGuid.ToString().ToLower() + "\")]";
                }
                assemblyInfoWriter.WriteLine(strTotalLine);
            }
            assemblyInfoReader.Close();
            assemblyInfoWriter.Close();


            //Change project data
            _currentProject.ProjectFilePath = pgmFileName;
            _currentProject.ProjectTable.Mfr = mfr;
            _currentProject.ProjectTable.Device = device;

            save();
        }

        /// <summary>
        /// Load a project file and its settings as the current project.
        /// </summary>
        /// <param name="projectFilePath">project file path</param>
        /// <returns></returns>
        public LoadProjectResult loadProjectFile(string projectFilePath)
        {
            //deserialize
            ProjectSetting projectSetting = ProjectSetting.ReadXml(projectFilePath);
            if (!projectSetting.IsTableAvailable)
                return LoadProjectResult.FileBroken;
            // The library version is published to RunTimeInfo before the setting files are
            // checked, so it stays changed even if a later step returns FileBroken.
            RunTimeInfo.Driver_Using_LibraryVersion = projectSetting.ProjectTable.LibraryVersion;

            //Load Script
            string scriptFile = string.Format("{0}\\ScriptDesigner.xml", projectSetting.ScriptFolder);
            projectSetting.ConfigSetting = new ConfigSetting();
            projectSetting.ConfigSetting.FilePath = scriptFile;
            if (!projectSetting.ConfigSetting.loadScript())
                return LoadProjectResult.FileBroken;

            //load block grid file
            string blockGridFile = string.Format("{0}\\BlockGridSetting.xml", projectSetting.ScriptFolder);
            projectSetting.BlockGridCollectionSetting = new BlockGridCollectionSetting();
            projectSetting.BlockGridCollectionSetting.FilePath = blockGridFile;
            if (!projectSetting.BlockGridCollectionSetting.load())
                return LoadProjectResult.FileBroken;

            //buffer setting
            string bufferSettingFile = string.Format("{0}\\BufferSetting.xml", projectSetting.ScriptFolder);
            // getBufferSetting picks the subclass from the stored BufferGroup and throws for a
            // group it does not handle. It does not return null.
            projectSetting.BufferSetting = getBufferSetting(projectSetting.ProjectTable.BufferGroup);
            if (projectSetting.BufferSetting == null)
                projectSetting.BufferSetting = getBufferSetting(projectSetting.ProjectTable.BufferGroup);
            projectSetting.BufferSetting.FilePath = bufferSettingFile;
            if (!projectSetting.BufferSetting.load())
                return LoadProjectResult.FileBroken;

            //load resource buffer
            string resourceBufferSettingFile = string.Format("{0}\\ResourceBufferSetting.xml", projectSetting.ScriptFolder);
            projectSetting.ResourceBufferSetting = new ResourceBufferSetting();
            projectSetting.ResourceBufferSetting.FilePath = resourceBufferSettingFile;
            if (!projectSetting.ResourceBufferSetting.load())
                return LoadProjectResult.FileBroken;

            _currentProject = projectSetting;
            return LoadProjectResult.Successful;
        }
        /// <summary>
        /// Open an exist driver file.
        /// </summary>
        /// <param name="driverPath">driver file path</param>
        /// <returns></returns>
        public LoadProjectResult loadDriver(string driverPath)
        {
            // This overload always deletes the existing current-project folder before unzipping.
            return loadDriver(driverPath, true);
        }

        /// <summary>
        /// The driver file is a zip archive unpacked into the shared
        /// IpeInfo.CurrentProjectFolderPath. Its .pgm and the four setting files are read from the
        /// root of that folder, not from ScriptFolder as in loadProjectFile. Each failure is logged
        /// through ErrorManager and returns FileBroken, or FileNotExist when the driver file is
        /// missing.
        /// </summary>
        public LoadProjectResult loadDriver(string driverPath, bool deleteExistingCurrentProject)
        {
            ErrorManager.assert(driverPath != null, "Driver file path is Null !");
            ErrorManager.assert(driverPath != string.Empty, "Driver file path is empty !");

            ErrorManager.write("Load driver start...");

            string projectDescriptionFile = string.Empty;

            if (!File.Exists(driverPath))
            {
                ErrorManager.write(string.Format("{0} is missing!", driverPath));
                return LoadProjectResult.FileNotExist;
            }

            // The driver file's attributes, such as read-only, are reset to Normal before it is
            // unzipped or copied.
            File.SetAttributes(driverPath, FileAttributes.Normal);
            // With false, the archive is unpacked over whatever is already in the current-project
            // folder.
            if (deleteExistingCurrentProject)
            {
                //delete old project folder 
                if (Directory.Exists(IpeInfo.CurrentProjectFolderPath))
                    Directory.Delete(IpeInfo.CurrentProjectFolderPath, true);
            }

            /* unzip driver */
            ErrorManager.write("Unzip driver...");
            FileInfo driverFileInfo = new FileInfo(driverPath);
            // unzipProject reports failure by returning the exception instead of throwing it; null
            // means the archive was extracted.
            Exception unzipError = IonicZip.unzipProject(driverPath, IpeInfo.CurrentProjectFolderPath);

            if (unzipError == null)
            {
                // The .pgm name comes from the driver file name: every "@" is removed, then the
                // configured driver extension is replaced by ".pgm". A file "@ABCX1" plus that
                // extension gives "ABCX1.pgm". The result is appended to CurrentProjectFolderPath
                // with no separator, so that path must end with one.
                string projectName = driverFileInfo.Name.Replace("@", "");
                projectDescriptionFile = IpeInfo.CurrentProjectFolderPath + projectName.Replace(Properties.Settings.Default.ProgramDriverExtension, ".pgm");
            }
            else
            {
                ErrorManager.write(unzipError);
                return LoadProjectResult.FileBroken;
            }

            //parse project setting
            ErrorManager.write("Load Project.pgm file...");
            ProjectSetting projectSetting;
            if (File.Exists(projectDescriptionFile))
            {
                /* 1. deserialize project file */
                projectSetting = ProjectSetting.ReadXml(projectDescriptionFile);
            }
            else
            {
                ErrorManager.write("Project file is broken!");
                return LoadProjectResult.FileBroken;
            }

            // IsTableAvailable is the only check on the deserialized .pgm before its tables are
            // used below.
            if (!projectSetting.IsTableAvailable)
            {
                ErrorManager.write("Project file is broken!");
                return LoadProjectResult.FileBroken;
            }

            //Load Script            
            ErrorManager.write("Load script file...");
            string scriptFile = string.Format("{0}\\ScriptDesigner.xml", IpeInfo.CurrentProjectFolderPath);
            projectSetting.ConfigSetting = new ConfigSetting();
            projectSetting.ConfigSetting.FilePath = scriptFile;
            if (!projectSetting.ConfigSetting.loadScript())
            {
                ErrorManager.write("ScriptDesigner.xml is broken!");
                return LoadProjectResult.FileBroken;
            }

            //load block grid file
            ErrorManager.write("Load block grid file...");
            string blockGridFile = string.Format("{0}\\BlockGridSetting.xml", IpeInfo.CurrentProjectFolderPath);
            projectSetting.BlockGridCollectionSetting = new BlockGridCollectionSetting();
            projectSetting.BlockGridCollectionSetting.FilePath = blockGridFile;
            if (!projectSetting.BlockGridCollectionSetting.load())
            {
                ErrorManager.write("BlockGridSetting.xml is broken!");
                return LoadProjectResult.FileBroken;
            }

            //buffer setting
            ErrorManager.write("Load buffer setting file...");
            string bufferSettingFile = string.Format("{0}\\BufferSetting.xml", IpeInfo.CurrentProjectFolderPath);
            // Unlike loadProjectFile, this path has no null check. getBufferSetting throws for an
            // unsupported group, and that exception leaves this method.
            projectSetting.BufferSetting = getBufferSetting(projectSetting.ProjectTable.BufferGroup);
            projectSetting.BufferSetting.FilePath = bufferSettingFile;
            if (!projectSetting.BufferSetting.load())
            {
                ErrorManager.write("BufferSetting.xml is broken!");
                return LoadProjectResult.FileBroken;
            }

            //load resource buffer
            ErrorManager.write("Load resource buffer file...");
            string resourceBufferSettingFile = string.Format("{0}\\ResourceBufferSetting.xml", IpeInfo.CurrentProjectFolderPath);
            projectSetting.ResourceBufferSetting = new ResourceBufferSetting();
            projectSetting.ResourceBufferSetting.FilePath = resourceBufferSettingFile;
            if (!projectSetting.ResourceBufferSetting.load())
            {
                ErrorManager.write("ResourceBufferSetting.xml is broken!");
                return LoadProjectResult.FileBroken;
            }
            
            // The project is made current only after all four setting files have loaded. The
            // driver archive is then copied into the project's DriverFilePath when no file exists
            // there, so an existing copy is not overwritten.
            _currentProject = projectSetting;
            if (!File.Exists(projectSetting.DriverFilePath))
                File.Copy(driverPath, projectSetting.DriverFilePath);

            ErrorManager.write("Load driver finish...");

            // These RunTimeInfo values are set only on a successful load, after _currentProject is
            // assigned, because CheckFor_serialno_ItemTypeSN reads the current project's tables.
            RunTimeInfo.Driver_Using_LibraryVersion = projectSetting.ProjectTable.LibraryVersion;
            // The V2.1 serial-number flag is set only when the driver library version is at least
            // SNManager.Ver_Driverlibrary_SN_V2_1, one of the two serial-number options is on, and
            // a visible SN item exists. This method never sets the flag back to false.
            if (RunTimeInfo.Driver_Using_LibraryVersion >= SNManager.Ver_Driverlibrary_SN_V2_1)
            {
                if ((projectSetting.ProjectTable.EnableSerialNumber || projectSetting.ProjectTable.EnableSerialNumber_FileAsSN) && CheckFor_serialno_ItemTypeSN())
                {
                    RunTimeInfo.CONDITION_FLAGS.SerialNumber_TreatingV2_1 = true;
                }
            }
            RunTimeInfo.BufferGroup = projectSetting.ProjectTable.BufferGroup;
            // The eMMC, NANDFLASH and GenericNAND groups turn LOG_SELECT_LCU off; for other groups
            // this method leaves it as it was.
            if (RunTimeInfo.BufferGroup == BufferGroup.eMMC || RunTimeInfo.BufferGroup == BufferGroup.NANDFLASH || RunTimeInfo.BufferGroup == BufferGroup.GenericNAND)
                RunTimeInfo.CONDITION_FLAGS.LOG_SELECT_LCU = false;
            return LoadProjectResult.Successful;
        }
        /// <summary>
        /// Walks the functions in table order and the items of each in order, and stops at the
        /// first visible match. For library versions at least the V2.1 threshold, a match is an
        /// item whose program item has ItemType.SN. Otherwise it is an item named "serialno" in any
        /// letter case. Every function item's name must resolve to a program item, because
        /// getProgramItem's result is used directly.
        /// </summary>
        private bool CheckFor_serialno_ItemTypeSN()
        {
            bool rtnVal = false;
            var functionList = getProgramFunctionNameList();
            foreach (string functionName in functionList)
            {
                var items = getFunctionItemList(functionName);
                if (RunTimeInfo.Driver_Using_LibraryVersion >= SNManager.Ver_Driverlibrary_SN_V2_1)
                {
                    foreach (var item in items)
                    {
                        if (getProgramItem(item.Name).Type == ItemType.SN && item.Visible == true)
                        {
                            rtnVal = true;
                            break;
                        }
                    }
                }
                else
                {
                    foreach (var item in items)
                    {
                        if (item.Name.ToLower() == "serialno" && item.Visible == true)
                        {
                            rtnVal = true;
                            break;
                        }
                    }
                }
                // The inner break only leaves the item loop, so this check ends the outer function
                // loop as well.
                if (rtnVal)
                {
                    break;
                }
            }
            return rtnVal;
        }

        /// <summary>
        /// Copy Entire directory.
        /// </summary>
        /// <param name="sourceDirectory">where you started to copy</param>
        /// <param name="destDirectory">target directory</param>
        /// <param name="copySubDirectory">If this method copies subdirectories.</param>
        private void copyDirectory(string sourceDirectory, string destDirectory, bool copySubDirectory, string newProjectName)
        {
            // A missing source folder returns silently. The destination is created if needed, then
            // files are copied, then subfolders are handled by recursion, passing the same new
            // name down.
            DirectoryInfo di = new DirectoryInfo(sourceDirectory);
            if (!di.Exists)
                return;

            if (!Directory.Exists(destDirectory))
                Directory.CreateDirectory(destDirectory);

            FileInfo[] fi = di.GetFiles();
            foreach (FileInfo f in fi)
            {
                // A file whose base name equals the old project name keeps its extension and takes
                // the new name, for example "ABCX1.pgm" becomes "ABCX2.pgm". Folder names are
                // never renamed.
                string newName = f.Name;
                string oldName = Path.GetFileNameWithoutExtension(f.FullName);
                if (oldName == _currentProject.ProjectName)
                {
                    //rename project
                    
                    string newExtention = Path.GetExtension(f.Name);
                    newName = newProjectName + newExtention;

                }

                /*ignore any files created by VisualStdio*/
                if (f.Name.Contains(".sln") || f.Name.Contains(".csproj") || f.Name.Contains(".300G") || f.Name.Contains("AssemblyInfo.cs"))
                    continue;

                string temp = Path.Combine(destDirectory, newName);
                // With overwrite false, CopyTo throws if the target file exists; saveAs deletes
                // the target folder beforehand.
                f.CopyTo(temp, false);
            }
            if (copySubDirectory)
            {
                foreach (DirectoryInfo subdir in di.GetDirectories())
                {
                    string temp = Path.Combine(destDirectory, subdir.Name);
                    copyDirectory(subdir.FullName, temp, copySubDirectory, newProjectName);
                }
            }
        }

        #region Project Setting
        /// <summary>
        /// Author setter
        /// </summary>
        /// <param name="author"></param>
        public void setAuthor(string author)
        { _currentProject.ProjectTable.Author = author; }

        /// <summary>
        /// Project verison setter
        /// </summary>
        /// <param name="version"></param>
        public void setProjectVersion(System.Version version)
        { _currentProject.ProjectTable.ProjectVersion = version; }

        /// <summary>
        /// Modify date setter
        /// </summary>
        public void setModifyDate()
        { _currentProject.ProjectTable.ModifyDate = DateTime.Now; }

        /// <summary>
        /// Revision setter
        /// </summary>
        /// <param name="revision">new project revision</param>
        public void setProjectRevision(string revision)
        {
            // The whole revision file is replaced with the given text, and it is created if
            // absent.
            StreamWriter sw = new StreamWriter(_currentProject.RevisionFile);
            sw.Write(revision);
            sw.Close();
        }

        /// <summary>
        /// EnableSerialNumber setter
        /// </summary>
        /// <param name="status"></param>
        public void setEnableSerialNumber(bool status)
        {
            _currentProject.ProjectTable.EnableSerialNumber = status;
        }

        /// <summary>
        /// EnableSerialNumber_FileAsSN setter
        /// </summary>
        /// <param name="status"></param>
        public void setEnableSerialNumber_FileAsSN(bool status)
        {
            _currentProject.ProjectTable.EnableSerialNumber_FileAsSN = status;
        }

        /// <summary>
        /// Device group setter
        /// </summary>
        /// <param name="selectedGroup"></param>
        public void setDeviceGroup(DeviceGroup selectedGroup)
        { _currentProject.ProjectTable.DeviceGroup = selectedGroup; }

        /// <summary>
        /// Data bus setter
        /// </summary>
        /// <param name="dataBus"></param>
        public void setDataBus(DataBusType dataBus)
        { _currentProject.ProjectTable.DataBus = dataBus; }

        /// <summary>
        /// Buffer group setter
        /// </summary>
        /// <param name="selectedGroup"></param>
        public void setBufferGroup(BufferGroup selectedGroup)
        {
            // A fresh, empty BufferSetting of the new group's type replaces the old one, keeping
            // only its FilePath, so the file is rewritten with the new type on the next save.
            _currentProject.ProjectTable.BufferGroup = selectedGroup;
            BufferSetting bufferSetting = getBufferSetting(selectedGroup);
            bufferSetting.FilePath = _currentProject.BufferSetting.FilePath;
            _currentProject.BufferSetting = bufferSetting;
        }

        /// <summary>
        /// DUT count setter
        /// </summary>
        /// <param name="selectedDutCount"></param>
        public void setDutCount(DutCountPerBank selectedDutCount)
        { _currentProject.ProjectTable.DutCount = selectedDutCount; }

        /// <summary>
        /// Dut enable setter
        /// </summary>
        /// <param name="dutEnable"></param>
        public void setDutEnable(DutEnable dutEnable)
        { _currentProject.ProjectTable.DutEnable = dutEnable; }

        /// <summary>
        /// Dut read setter
        /// </summary>
        /// <param name="readDut"></param>
        public void setDutRead(int readDut)
        {
            _currentProject.ProjectTable.DutRead = readDut;
        }
        /// <summary>
        /// LCU Version setter
        /// </summary>
        /// <param name="version">new LCU version</param>
        public void setLcuVersion(uint version)
        { _currentProject.ProjectTable.LCUVersion = version; }

        /// <summary>
        /// LCU Model setter.
        /// </summary>
        /// <param name="lcuModel"></param>
        public void setLcuModel(string lcuModel)
        { _currentProject.ProjectTable.LCU = lcuModel; }

        /// <summary>
        /// LCU Model setter.
        /// </summary>
        /// <param name="lcuModel"></param>
        public bool setLcuModel(string lcuModel, string lcuPath)
        {
            bool returnValue = false;
            // lcuPath is joined directly with the model name and ".rcn", so it must end with a
            // separator: "C:\Lcu\" and "M1" give "C:\Lcu\M1.rcn". When that file is missing, LCU
            // is left unchanged and the method returns false.
            if (File.Exists(string.Format("{0}{1}.rcn", lcuPath, lcuModel)))
            {
                returnValue = true;
                _currentProject.ProjectTable.LCU = lcuModel;
            }
            return returnValue;
        }

        /// <summary>
        /// Reasembler name setter
        /// </summary>
        /// <param name="reassemblerName"></param>
        public void setReassembler(string reassemblerName)
        { _currentProject.ProjectTable.ReassemblerName = reassemblerName; }

        /// <summary>
        /// Timer out setter.
        /// </summary>
        /// <param name="timeout"></param>
        public void setTimeout(int timeout)
        { _currentProject.ProjectTable.Timeout = timeout; }

        /// <summary>
        /// Header sub ID setter.
        /// </summary>
        /// <param name="headSubID"></param>
        public void setHeadSubID(string headSubID)
        { _currentProject.ProjectTable.HeadSubID = headSubID; }

        /// <summary>
        /// Set pack type.
        /// </summary>
        /// <param name="packType"></param>
        public void setPackType(PackType packType)
        { 
            // The Contains check keeps PackTypeList free of duplicates.
            if(!_currentProject.ProjectTable.PackTypeList.Contains(packType))
                _currentProject.ProjectTable.PackTypeList.Add(packType); 
        }

        /// <summary>
        /// Remove pack type.
        /// </summary>
        /// <param name="packType"></param>
        public void removePackType(PackType packType)
        { 
            if(_currentProject.ProjectTable.PackTypeList.Contains(packType))
                _currentProject.ProjectTable.PackTypeList.Remove(packType); 
        }

        /// <summary>
        /// Check PackType contains the packType.
        /// </summary>
        /// <param name="packType"></param>
        public bool containsPackType(PackType packType)
        {
            if (_currentProject.ProjectTable.PackTypeList.Contains(packType))
                return true;
            return false;
        }
        #endregion

        #region REvision Actions
        /// <summary>
        /// Get project revision note
        /// </summary>
        /// <returns></returns>
        public string getProjectRevision()
        {
            // The whole revision file is read; StreamReader throws when the file does not exist.
            StreamReader sr = new StreamReader(_currentProject.RevisionFile);
            string temp = sr.ReadToEnd();
            sr.Close();
            return temp;
        }
        #endregion

        /// <summary>
        /// return the buffer name used by the items in indicated function
        /// </summary>
        /// <param name="functionName"></param>
        /// <returns></returns>
        public List<string> getUsedBufferNameList(string functionName)
        {
            // Buffer names are collected in the function's item order. Duplicates are kept, and
            // null or empty names are skipped. functionName must name an existing function, and
            // each of its items must have a program item.
            List<string> usedBufferNameList = new List<string>();
            ProgramFunction function = getProgramFunction(functionName);
            foreach (FunctionItem item in function.FunctionItemList)
            {
                ProgramItem programItem = getProgramItem(item.Name);
                if (!string.IsNullOrEmpty(programItem.UsedBufferName))
                    usedBufferNameList.Add(programItem.UsedBufferName);
            }
            return usedBufferNameList;
        }

        #region Program Item Table Action
        /// <summary>
        /// Get the program item by indicate name
        /// </summary>
        /// <param name="itemName"></param>
        /// <returns></returns>
        public ProgramItem getProgramItem(string itemName)
        {
            //search the item by name, return if finded
            foreach (ProgramItem item in _currentProject.ProgramItemTable.ProgramItemList)
            {
                if (item.Name == itemName)
                    return item;
            }
            return null;
        }
        public bool containsProgramItem(string itemName)
        {
            foreach (ProgramItem item in _currentProject.ProgramItemTable.ProgramItemList)
            {
                if (item.Name == itemName)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Add a new program item
        /// </summary>
        /// <param name="name"></param>
        /// <param name="device"></param>
        /// <param name="type"></param>
        public bool addProgramItem(string name, string program, ItemType type, string script, UsedBufferType bufferType, string bufferName, string description)
        {
            // Program item names are kept unique; a duplicate name returns false and nothing is
            // added.
            if (containsProgramItem(name))
                return false;

            ProgramItem temp = new ProgramItem(name, program, type, script, bufferType, bufferName, description);
            _currentProject.ProgramItemTable.ProgramItemList.Add(temp);

            return true;
        }

        /// <summary>
        /// Edit the data of program item
        /// </summary>
        /// <param name="editIndex"></param>
        /// <param name="name"></param>
        /// <param name="device"></param>
        /// <param name="type"></param>
        public bool editProgramItem(int editIndex, string name, string program, ItemType type, string script, UsedBufferType bufferType, string bufferName, string description)
        {
            // Only the other entries are compared, so an edit may keep the item's current name. A
            // duplicate name returns false before any field changes.
            for (int i = 0; i < _currentProject.ProgramItemTable.ProgramItemList.Count; i++)
            {
                if (i == editIndex)
                    continue;

                if (_currentProject.ProgramItemTable.ProgramItemList[i].Name == name)
                    return false;
            }

            // The existing object is changed in place. Function items refer to program items only
            // by name, and this method does not update them when the name changes.
            ProgramItem temp = _currentProject.ProgramItemTable.ProgramItemList[editIndex];
            temp.Name = name;
            temp.ProgramName = program;
            temp.Type = type;
            temp.ScriptName = script;

            temp.BufferType = bufferType;
            temp.UsedBufferName = bufferName;
            temp.Description = description;

            return true;
        }

        /// <summary>
        /// Remove the program item by index
        /// </summary>
        /// <param name="deleteIndex"></param>
        public void removeProgramItem(int deleteIndex)
        {
            // The assert covers only the upper bound of the index.
            ErrorManager.assert(deleteIndex < _currentProject.ProgramItemTable.ProgramItemList.Count, "Remove program item index out of range !");

            _currentProject.ProgramItemTable.ProgramItemList.RemoveAt(deleteIndex);
        }


        /// <summary>
        /// Move up the selected item
        /// </summary>
        /// <param name="selectedIndex">Selected item's index.</param>
        public void moveUpProgramItem(int selectedIndex)
        {
            // selectedIndex must be at least 1. Remove-then-insert on [A,B,C] with index 2 gives
            // [A,B] and then [A,C,B].
            ProgramItem selectedItem = _currentProject.ProgramItemTable.ProgramItemList[selectedIndex];
            _currentProject.ProgramItemTable.ProgramItemList.RemoveAt(selectedIndex);
            _currentProject.ProgramItemTable.ProgramItemList.Insert(selectedIndex - 1, selectedItem);
        }

        /// <summary>
        /// Move down the selected item
        /// </summary>
        /// <param name="selectedIndex">Selected item's index.</param>
        public void moveDownProgramItem(int selectedIndex)
        {
            // selectedIndex must be at most Count-2. Because RemoveAt shrinks the list first,
            // [A,B,C] with index 0 gives [B,C] and then [B,A,C].
            ProgramItem selectedItem = _currentProject.ProgramItemTable.ProgramItemList[selectedIndex];
            _currentProject.ProgramItemTable.ProgramItemList.RemoveAt(selectedIndex);
            _currentProject.ProgramItemTable.ProgramItemList.Insert(selectedIndex + 1, selectedItem);
        }
        #endregion

        #region Program Function Table Action
        /// <summary>
        /// A new BindingList is built on every call, so changes to it do not touch the function
        /// table.
        /// </summary>
        public BindingList<string> getProgramFunctionNameList()
        {
            BindingList<string> functionNameList = new BindingList<string>();
            foreach (ProgramFunction function in _currentProject.ProgramFunctionTable.ProgramFunctionList)
                functionNameList.Add(function.Name);
            return functionNameList;
        }
        public ProgramFunction getProgramFunction(string functionName)
        {
            foreach (ProgramFunction function in _currentProject.ProgramFunctionTable.ProgramFunctionList)
            {
                if (function.Name == functionName)
                {
                    return function;
                }
            }
            return null;
        }
        public bool containsProgramFunction(string functionName)
        {
            // This builds a full name list on every call, then compares names with case-sensitive
            // equality.
            BindingList<string> nameList = getProgramFunctionNameList();
            foreach (string name in nameList)
            {
                if (name == functionName)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// check the item in the function are consistent with the indicated buffer type
        /// </summary>
        /// <param name="functionName"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public bool checkFunctionBufferType(string functionName, UsedBufferType type)
        {
            // An empty function returns true, and the first item whose buffer type differs returns
            // false. The function and its items' program items must exist.
            ProgramFunction function = getProgramFunction(functionName);
            foreach (FunctionItem item in function.FunctionItemList)
            {
                ProgramItem programItem = getProgramItem(item.Name);
                if (programItem.BufferType != type)
                    return false;
            }
            return true;
        }


        public bool addFunction(string functionName)
        {
            if (containsProgramFunction(functionName))
                return false;

            ProgramFunction temp = new ProgramFunction(functionName);
            _currentProject.ProgramFunctionTable.ProgramFunctionList.Add(temp);

            return true;
        }
        public bool renameFunction(int functionIndex, string newName)
        {
            // As in editProgramItem, the function at functionIndex may keep its own name; only a
            // clash with another function returns false.
            for (int i = 0; i < _currentProject.ProgramFunctionTable.ProgramFunctionList.Count; i++)
            {
                if (i == functionIndex)
                    continue;

                if (_currentProject.ProgramFunctionTable.ProgramFunctionList[i].Name == newName)
                    return false;
            }

            ProgramFunction temp = _currentProject.ProgramFunctionTable.ProgramFunctionList[functionIndex];
            temp.Name = newName;

            return true;
        }
        public void deleteFunction(int functionIndex)
        {
            ErrorManager.assert(functionIndex < _currentProject.ProgramFunctionTable.ProgramFunctionList.Count, "Remove program function index out of range !");

            _currentProject.ProgramFunctionTable.ProgramFunctionList.RemoveAt(functionIndex);
        }
        /// <summary>
        /// This swaps the function with its upper neighbour and returns false when it is already
        /// first. functionIndex must be below Count.
        /// </summary>
        public bool moveFunctionUp(int functionIndex)
        {
            if (functionIndex > 0)
            {
                ProgramFunction temp = _currentProject.ProgramFunctionTable.ProgramFunctionList[functionIndex - 1];
                _currentProject.ProgramFunctionTable.ProgramFunctionList[functionIndex - 1] = _currentProject.ProgramFunctionTable.ProgramFunctionList[functionIndex];
                _currentProject.ProgramFunctionTable.ProgramFunctionList[functionIndex] = temp;
                return true;
            }
            return false;
        }
        /// <summary>
        /// This swaps the function with its lower neighbour and returns false when it is already
        /// last.
        /// </summary>
        public bool moveFunctionDown(int functionIndex)
        {
            if (functionIndex < _currentProject.ProgramFunctionTable.ProgramFunctionList.Count - 1)
            {
                ProgramFunction temp = _currentProject.ProgramFunctionTable.ProgramFunctionList[functionIndex + 1];
                _currentProject.ProgramFunctionTable.ProgramFunctionList[functionIndex + 1] = _currentProject.ProgramFunctionTable.ProgramFunctionList[functionIndex];
                _currentProject.ProgramFunctionTable.ProgramFunctionList[functionIndex] = temp;
                return true;
            }
            return false;
        }
        public bool addFunctionItem(string functionName, string itemName)
        {
            if (!containsProgramFunction(functionName))
                return false;

            ProgramFunction temp = getProgramFunction(functionName);
            foreach (FunctionItem item in temp.FunctionItemList)
            {
                if (item.Name == itemName)
                    return false;
            }
            // Item names within a function are kept unique. A new item is appended with three
            // fixed flag values.
            temp.FunctionItemList.Add(new FunctionItem(itemName, false, true, true));
            return true;
        }
        public bool removeFunctionItem(string functionName, int itemIndex)
        {
            if (!containsProgramFunction(functionName))
                return false;

            ProgramFunction temp = getProgramFunction(functionName);
            // Only the upper bound of itemIndex is checked before removal.
            if (itemIndex < temp.FunctionItemList.Count)
            {
                temp.FunctionItemList.RemoveAt(itemIndex);
                return true;
            }
            return false;
        }
        public bool moveFunctionItemUp(string functionName, int itemIndex)
        {
            // Unlike addFunctionItem, there is no existence check, so functionName must name an
            // existing function.
            ProgramFunction temp = getProgramFunction(functionName);
            if (itemIndex > 0)
            {
                FunctionItem tempItem = temp.FunctionItemList[itemIndex - 1];
                temp.FunctionItemList[itemIndex - 1] = temp.FunctionItemList[itemIndex];
                temp.FunctionItemList[itemIndex] = tempItem;
                return true;
            }
            return false;
        }
        public bool moveFunctionItemDown(string functionName, int itemIndex)
        {
            ProgramFunction temp = getProgramFunction(functionName);
            // This returns false when the item is already last; otherwise it swaps the item with
            // the next one.
            if (itemIndex < temp.FunctionItemList.Count - 1)
            {
                FunctionItem tempItem = temp.FunctionItemList[itemIndex + 1];
                temp.FunctionItemList[itemIndex + 1] = temp.FunctionItemList[itemIndex];
                temp.FunctionItemList[itemIndex] = tempItem;
                return true;
            }
            return false;
        }
        public bool setFunctionItemEnable(string functionName, string itemName, bool enable)
        {
            if (!containsProgramFunction(functionName))
                return false;

            ProgramFunction temp = getProgramFunction(functionName);
            // Only the first item with the name is changed; addFunctionItem keeps names unique
            // within a function.
            foreach (FunctionItem item in temp.FunctionItemList)
            {
                if (item.Name == itemName)
                {
                    item.Enable = enable;
                    return true;
                }
            }
            return false;
        }
        public List<FunctionItem> getFunctionItemList(string functionName)
        {
            // The returned list is new, but it holds the same FunctionItem objects, so changing an
            // item changes the project.
            List<FunctionItem> functionItemList = new List<FunctionItem>();
            ProgramFunction function = getProgramFunction(functionName);
            foreach (FunctionItem item in function.FunctionItemList)
                functionItemList.Add(item);
            return functionItemList;
        }
        public List<string> getFunctionItemNameList(string functionName)
        {
            List<string> functionItemList = new List<string>();
            ProgramFunction function = getProgramFunction(functionName);
            foreach (FunctionItem item in function.FunctionItemList)
                functionItemList.Add(item.Name);
            return functionItemList;
        }
        public List<string> getCheckedFunctionItemNameList(string functionName)
        {
            List<string> checkedFunctionItemList = new List<string>();
            ProgramFunction function = getProgramFunction(functionName);
            foreach (FunctionItem item in function.FunctionItemList)
            {
                // Only items whose Enable flag is true are included, in the function's order.
                if (item.Enable)
                    checkedFunctionItemList.Add(item.Name);
            }
            return checkedFunctionItemList;
        }
        #endregion

        #region BinMapping Table Action
        /// <summary>
        /// Get the bin item by name
        /// </summary>
        /// <param name="binName"></param>
        /// <returns></returns>
        public BinMappingItem getBinItem(string binName)
        {
            //search the item by name, return if finded
            foreach (BinMappingItem item in _currentProject.BinMappingTable.BinMappingItemList)
            {
                if (item.Name == binName)
                    return item;
            }
            return null;
        }

        /// <summary>
        /// Get the bin mapping description by indicated error code 
        /// </summary>
        /// <param name="errorCode"></param>
        /// <returns></returns>
        public string getBinDescription(int errorCode)
        {
            // This returns the description of the first item with the code, or an empty string
            // when no item has it.
            foreach (BinMappingItem item in _currentProject.BinMappingTable.BinMappingItemList)
            {
                if (item.ErrorCode == errorCode)
                    return item.Description;
            }
            return string.Empty;
        }
        public bool containsBinItem(string binName)
        {
            foreach (BinMappingItem item in _currentProject.BinMappingTable.BinMappingItemList)
            {
                if (item.Name == binName)
                    return true;
            }
            return false;
        }
        public bool containsBinItem(int errorCode)
        {
            foreach (BinMappingItem item in _currentProject.BinMappingTable.BinMappingItemList)
            {
                if (item.ErrorCode == errorCode)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Add a new bin item
        /// </summary>
        /// <param name="binName"></param>
        /// <param name="errorCode"></param>
        /// <param name="description"></param>
        public bool addBinItem(string binName, int errorCode, string description)
        {
            // Both the bin name and the error code must be unused; either clash returns false.
            if (containsBinItem(binName))
                return false;

            if (containsBinItem(errorCode))
                return false;

            BinMappingItem temp = new BinMappingItem(binName, errorCode, description);
            _currentProject.BinMappingTable.BinMappingItemList.Add(temp);

            return true;
        }

        /// <summary>
        /// Edit the data of bin item
        /// </summary>
        /// <param name="editIdex"></param>
        /// <param name="binName"></param>
        /// <param name="errorCode"></param>
        /// <param name="description"></param>
        public bool editBinItem(int editIdex, string binName, int errorCode, string description)
        {
            // The edited index is excluded, so the item may keep its own name and code; a clash
            // with any other item returns false before anything changes.
            for (int i = 0; i < _currentProject.BinMappingTable.BinMappingItemList.Count; i++)
            {
                if (i == editIdex)
                    continue;

                if (_currentProject.BinMappingTable.BinMappingItemList[i].Name == binName)
                    return false;
                    
                if (_currentProject.BinMappingTable.BinMappingItemList[i].ErrorCode == errorCode)
                    return false;
            }


            BinMappingItem temp = _currentProject.BinMappingTable.BinMappingItemList[editIdex];
            temp.Name = binName;
            temp.ErrorCode = errorCode;
            temp.Description = description;

            return true;
        }

        /// <summary>
        /// Remove the bin item by index
        /// </summary>
        /// <param name="deleteIndex"></param>
        public bool deleteBinItem(int deleteIndex)
        {
            // An index at or past Count returns false instead of throwing.
            if (deleteIndex >= _currentProject.BinMappingTable.BinMappingItemList.Count)
                return false;

            _currentProject.BinMappingTable.BinMappingItemList.RemoveAt(deleteIndex);
            return true;
        }


        /// <summary>
        /// Move up the selected item
        /// </summary>
        /// <param name="selectedIndex">Selected item's index.</param>
        public void moveUpBinItem(int selectedIndex)
        {
            // selectedIndex must be at least 1; the remove-then-insert steps match
            // moveUpProgramItem.
            BinMappingItem selectedItem = _currentProject.BinMappingTable.BinMappingItemList[selectedIndex];
            _currentProject.BinMappingTable.BinMappingItemList.RemoveAt(selectedIndex);
            _currentProject.BinMappingTable.BinMappingItemList.Insert(selectedIndex - 1, selectedItem);
        }

        /// <summary>
        /// Move down the selected item
        /// </summary>
        /// <param name="selectedIndex">Selected item's index.</param>
        public void moveDownBinItem(int selectedIndex)
        {
            // selectedIndex must be at most Count-2, as in moveDownProgramItem.
            BinMappingItem selectedItem = _currentProject.BinMappingTable.BinMappingItemList[selectedIndex];
            _currentProject.BinMappingTable.BinMappingItemList.RemoveAt(selectedIndex);
            _currentProject.BinMappingTable.BinMappingItemList.Insert(selectedIndex + 1, selectedItem);
        }
        #endregion

        #region PartNumber Table Action

        public bool containsPartNumberItem(PartNumberInfo partNumberInfo)
        {
            foreach (PartNumberInfo partInfo in _currentProject.PartNumberTable.PartNumberInfoList)
            {
                if (partInfo == partNumberInfo)
                    return true;
            }
            return false;
        }
        public bool containsPartNumberItem(string partNumber)
        {
            foreach (PartNumberInfo partInfo in _currentProject.PartNumberTable.PartNumberInfoList)
            {
                if (partInfo.PartNumber == partNumber)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// The table now holds the caller's list object itself.
        /// </summary>
        public void setPartNumberList(BindingList<PartNumberInfo> partNumberInfoList)
        {
            _currentProject.PartNumberTable.PartNumberInfoList = partNumberInfoList;
        }

        /// <summary>
        /// Add a new partnumber item.
        /// </summary>
        /// <param name="mfr"></param>
        /// <param name="partNubmer"></param>
        /// <param name="package"></param>
        public bool addPartNumberItem(string mfr, string partNubmer, string package, string head, string headID, string headDescription)
        {

            // Only the part number must be unique; other fields may repeat.
            if (containsPartNumberItem(partNubmer))
                return false;

            PartNumberInfo temp = new PartNumberInfo(mfr, partNubmer, package, head, headID, headDescription);
            _currentProject.PartNumberTable.PartNumberInfoList.Add(temp);
            return true;
        }

        /// <summary>
        /// Edit the data of partnumber item.
        /// </summary>
        /// <param name="editIndex"></param>
        /// <param name="mfr"></param>
        /// <param name="partNubmer"></param>
        /// <param name="package"></param>
        public bool editPartNumberItem(int editIndex, string mfr, string partNubmer, string package, string head, string headID, string headDescription)
        {
            // Only part-number clashes with other entries are rejected, so the edited entry may
            // keep its number.
            for (int i = 0; i < _currentProject.PartNumberTable.PartNumberInfoList.Count; i++)
            {
                if (i == editIndex)
                    continue;

                if (_currentProject.PartNumberTable.PartNumberInfoList[i].PartNumber == partNubmer)
                    return false;
            }


            PartNumberInfo temp = _currentProject.PartNumberTable.PartNumberInfoList[editIndex];
            temp.Manufacturer = mfr;
            temp.PartNumber = partNubmer;
            temp.Package = package;
            temp.Head = head;
            temp.HeadID = headID;
            temp.HeadDescription = headDescription;
            return true;
        }

        /// <summary>
        /// Remove the partnumber item by index.
        /// </summary>
        /// <param name="deleteIndex"></param>
        public bool deletePartNumberItem(int deleteIndex)
        {
            // An index at or past Count returns false instead of throwing.
            if (deleteIndex >= _currentProject.PartNumberTable.PartNumberInfoList.Count)
                return false;

            _currentProject.PartNumberTable.PartNumberInfoList.RemoveAt(deleteIndex);
            return true;
        }


        /// <summary>
        /// Move up the selected item
        /// </summary>
        /// <param name="selectedIndex">Selected item's index.</param>
        public void moveUpPartNumberItem(int selectedIndex)
        {
            // selectedIndex must be at least 1, as in the other move-up methods.
            PartNumberInfo selectedItem = _currentProject.PartNumberTable.PartNumberInfoList[selectedIndex];
            _currentProject.PartNumberTable.PartNumberInfoList.RemoveAt(selectedIndex);
            _currentProject.PartNumberTable.PartNumberInfoList.Insert(selectedIndex - 1, selectedItem);
        }

        /// <summary>
        /// Move down the selected item
        /// </summary>
        /// <param name="selectedIndex">Selected item's index.</param>
        public void moveDownPartNumberItem(int selectedIndex)
        {
            PartNumberInfo selectedItem = _currentProject.PartNumberTable.PartNumberInfoList[selectedIndex];
            _currentProject.PartNumberTable.PartNumberInfoList.RemoveAt(selectedIndex);
            _currentProject.PartNumberTable.PartNumberInfoList.Insert(selectedIndex + 1, selectedItem);
        }
        #endregion

        #region Contact Table Action
        /// <summary>
        /// Get contact io description.
        /// </summary>
        /// <returns></returns>
        public List<bool[]> getContactIOList()
        {
            // The result holds one array for the left side, plus a second for the right side only
            // when DutCount is DUT16.
            List<bool[]> contactIO = new List<bool[]>();
            contactIO.Add(_currentProject.ContactTable.GetDutLeft());
            if (_currentProject.ProjectTable.DutCount == DutCountPerBank.DUT16) 
                contactIO.Add(_currentProject.ContactTable.GetDutRight());
            return contactIO;
        }

        /// <summary>
        /// Set left channel pin enable.
        /// </summary>
        /// <param name="pinNumber"></param>
        /// <param name="enable"></param>
        public void setLeftContactIO(int pinNumber, bool enable)
        {
            // The pin update is handed to ContactTable, which owns the pin layout.
            _currentProject.ContactTable.SetDUTLeftPin(pinNumber, enable);
        }

        /// <summary>
        /// Set right channel pin enable.
        /// </summary>
        /// <param name="pinNumber"></param>
        /// <param name="enable"></param>
        public void setRightContactIO(int pinNumber, bool enable)
        {
            _currentProject.ContactTable.SetDUTRightPin(pinNumber, enable);
        }

        /// <summary>
        /// Set DUTLeft contact io in whole.
        /// </summary>
        /// <param name="dutLeft"></param>
        public void setLeftContactIO(byte[] dutLeft)
        {
            _currentProject.ContactTable.DUTLeft = dutLeft;
        }

        /// <summary>
        /// Set DUTRight contact io in whole.
        /// </summary>
        /// <param name="dutRight"></param>
        public void setRightContactIO(byte[] dutRight)
        {
            _currentProject.ContactTable.DUTRight = dutRight;
        }

        /// <summary>
        /// Set contact io in whole.
        /// </summary>
        /// <param name="dutLeft"></param>
        /// <param name="dutRight"></param>
        public void setContactIO(byte[] dutLeft, byte[] dutRight)
        {
            _currentProject.ContactTable.DUTLeft = dutLeft;
            _currentProject.ContactTable.DUTRight = dutRight;
        }
        #endregion

        #region Private Method

        /// <summary>
        /// Get Propert BufferSetting object by buffer group name.
        /// </summary>
        /// <param name="bufferGroup"></param>
        private BufferSetting getBufferSetting(BufferGroup bufferGroup)
        {
            // Each call returns a new instance. NANDFLASH and GenericNAND share NANDBufferSetting,
            // and any group not listed throws, which also reaches createNewProject, the loaders
            // and setBufferGroup.
            BufferSetting bufferSetting = null;
            switch (bufferGroup)
            {
                case BufferGroup.General:
                    bufferSetting = new BinaryBufferSetting();
                    break;
                case BufferGroup.NANDFLASH:
                case BufferGroup.GenericNAND:
                    bufferSetting = new NANDBufferSetting();
                    break;
                case BufferGroup.eMMC:
                    bufferSetting = new eMMCBufferSetting();
                    break;
                case BufferGroup.Module:
                    bufferSetting = new ModuleBufferSetting();
                    break;
                case BufferGroup.MultiSubBuffer:
                    bufferSetting = new MultiSubBufferSetting();
                    break;
                case BufferGroup.PLD:
                    bufferSetting = new PLDBufferSetting();
                    break;
                default:
                    throw new Exception("Buffer group not supported");
            }
            return bufferSetting;
        }
        #endregion

        #region Debug Method
        public override string ToString()
        {
            // This returns a fixed label rather than any project data.
            return "Project Manager";
        }
        #endregion
    }
}
