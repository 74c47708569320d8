/*
 * Tracks the device driver archives kept in a folder beside the executable, along with a separate
 * exe database, and answers part number, manufacturer and device group queries for the rest of the
 * program. initialize scans the driver folder: it reuses cached DriverDatabase entries for
 * unchanged files and unzips new ones to read their project settings. It then loads the exe
 * database and makes both sets the active software list. changePack later narrows that active list
 * to drivers or exes; some queries read the active list, while others always read the scanned
 * drivers. The management methods copy or delete files for a list of DriverInfo rows, record a
 * result on each row and raise an event carrying that same list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.ComponentModel;
using System.Windows;
using Ipe300Communication;
using DorreVex;

namespace Ipe300Common
{
    public class DriverManager
    {
        /// <summary>
        /// Each event is raised synchronously at the end of its method, with the list that was
        /// passed in and updated in place; with no subscriber the raise is skipped.
        /// </summary>
        public event Action<BindingList<DriverInfo>> OnDetectFinished;
        public event Action<BindingList<DriverInfo>> OnUpdateFinished;
        public event Action<BindingList<DriverInfo>> OnRemoveFinished;
        static readonly string _driverFolderName = "300G2Drivers";
        static readonly string _exeFolderName = "300G2Exes";
        /// <summary>
        /// Both folder paths end in a backslash, so later code appends file names to them directly
        /// without Path.Combine.
        /// </summary>
        string _driverFolderPath = string.Format("{0}\\{1}\\", IpeInfo.ExePath, DriverManager._driverFolderName);
        string _exeFolderPath = string.Format("{0}\\{1}\\", IpeInfo.ExePath, DriverManager._exeFolderName);
        /// <summary>
        /// The driver archive extension comes from application settings. It selects which files to
        /// scan, routes copies in update, and is replaced by ".pgm" to find the project file inside
        /// an archive.
        /// </summary>
        string _programDriverExtension = Properties.Settings.Default.ProgramDriverExtension;

        /// <param name="readRegistry"></param>
        public void setDriverFolderPath( bool readRegistry )
        {
        }

        public string DriverFolderPath
        {
            get { return _driverFolderPath; }
        }
        public string ExeFolderPath
        {
            get { return _exeFolderPath; }
        }
        public BindingList<DriverInfo> BindingDriverList
        {
            get { return _bindingDriverList; }
        }

        #region Driver
        private DriverDatabase _driverDatabase;
        RecentDriverSetting _recentDriverSetting = new RecentDriverSetting();
        /// <summary>
        /// Drivers confirmed on disk by the last initializeDriver scan; getDriver, getDevice and
        /// several other queries read only this list.
        /// </summary>
        List<Driver> _checkedDriverList = new List<Driver>();
        /// <summary>
        /// The active set read by getPartNumberList(mfr, group), getMfrList() and
        /// getDeviceGroupList. initialize and changePack set it, and it stays empty until then.
        /// </summary>
        List<Software> _currentSoftwareList = new List<Software>();
        /// <summary>
        /// refreshDriverInfoList rebuilds this from _checkedDriverList but keeps the same
        /// BindingList instance, so bound views follow the change.
        /// </summary>
        BindingList<DriverInfo> _bindingDriverList = new BindingList<DriverInfo>();
        BindingList<DriverInfo> _bindingExeList = new BindingList<DriverInfo>();
        /// <summary>
        /// 回傳值 : 若沒有讀到Exe資料庫, 會包含 Pack.MCU
        /// </summary>
        public Pack initialize()
        {
            // The MCU flag is added only when the exe database fails to load, which is how the
            // caller learns the exe database is missing. initializeExe has to run before
            // allSoftwareList, which reads _exeDatabase.
            Pack mcuType = Pack.NONE_DETECTED;
            initializeDriver();
            if (!this.initializeExe()) mcuType |= Pack.MCU;
            _currentSoftwareList = this.allSoftwareList();
            return mcuType;
        }

        public void initializeDriver()
        {
            #region 檢查driver路徑是否存在
            // The folder is created first so that DriverDatabase and the file scan do not fail on
            // a fresh folder.
            if (!Directory.Exists(_driverFolderPath)) Directory.CreateDirectory(_driverFolderPath);
            _driverDatabase = new DriverDatabase(_driverFolderPath);
            // Clearing first keeps a repeated call from duplicating drivers.
            _checkedDriverList.Clear();

            // Recent part numbers are loaded here, so the recent-device methods depend on this
            // call having run.
            _recentDriverSetting.load();

            string tempDriverPath = DriverFolderPath + @"Temp\";
            if (!Directory.Exists(tempDriverPath)) Directory.CreateDirectory(tempDriverPath);
            #endregion
            // Loaded entries act as a cache keyed on manufacturer, name and last write time; only
            // files without a matching entry get unzipped.
            _driverDatabase.load();
            List<Driver> driverList = _driverDatabase.DriverList;

            if (!Directory.Exists(DriverFolderPath)) Directory.CreateDirectory(DriverFolderPath);
            string driverExtension = string.Format(@"*{0}", _programDriverExtension);
            string[] driverFiles = Directory.GetFiles(DriverFolderPath, driverExtension);
            foreach (string item in driverFiles)
            {
                string driverFileName = Path.GetFileName(item);
                // Manufacturer and device name come from the file name, through Driver's static
                // helpers, not from the archive contents.
                string driverMfr = Driver.getMfr(driverFileName);
                string driverName = Driver.getDeviceName(driverFileName);
                DateTime lastWriteTime = File.GetLastWriteTime(item);

                Driver hasDriver = null;
                foreach (Driver d in driverList)
                {
                    // Names are compared case-insensitively but the timestamp exactly, so touching
                    // a file forces it to be re-read. If several cached entries match, the last
                    // one wins.
                    if (d.Mfr.ToLower() == driverMfr.ToLower() && d.Name.ToLower() == driverName.ToLower() && d.LastWriteTime == lastWriteTime)
                    {
                        hasDriver = d;
                    }
                }
                if (hasDriver != null)
                {
                    // Removing the matched entry means each cached record backs at most one file.
                    driverList.Remove(hasDriver);
                    _checkedDriverList.Add(hasDriver);
                }
                else
                {
                    // The expected project name is the archive name with every "@" removed,
                    // uppercased, and its extension swapped for ".pgm". For example, "Ab@Cd" plus
                    // the extension gives "ABCD.pgm". The swap is a case-sensitive Replace on the
                    // uppercased name.
                    string fileName = driverFileName.Replace("@", "").ToUpper();
                    Exception res = IonicZip.unzipProject(item, tempDriverPath);
                    // An archive that fails to unzip, lacks the project file or has no usable
                    // table is skipped without logging. It is never added to _checkedDriverList,
                    // so it drops out of the saved database.
                    if (res != null)
                    {
                        continue;
                    }
                    string filePath = Path.Combine(tempDriverPath, fileName.Replace(_programDriverExtension, ".pgm"));
                    if (!File.Exists(filePath))
                    {
                        continue;
                    }
                    ProjectSetting file = ProjectSetting.ReadXml(filePath);
                    if (!file.IsTableAvailable)
                    {
                        continue;
                    }
                    DeviceGroup deviceGroup = file.ProjectTable.DeviceGroup;
                    List<PartNumberInfo> partNumberTable = new List<PartNumberInfo>();
                    foreach (var item_2 in file.PartNumberTable.PartNumberInfoList) partNumberTable.Add(item_2);
                    string version = file.ProjectTable.ProjectVersion.ToString();

                    Driver dri = new Driver(driverMfr, deviceGroup, driverName, version, lastWriteTime, partNumberTable);
                    _checkedDriverList.Add(dri);
                    //刪除temp裡面的檔案
                    string[] tempFiles = Directory.GetFiles(tempDriverPath);
                    // Clearing Temp after each parsed archive keeps the next ".pgm" lookup from
                    // finding a stale file; only top-level files are removed here.
                    foreach (string tempFile in tempFiles) File.Delete(tempFile);
                }
            }
            // Temp is removed with all its contents whatever each file's outcome, including files
            // left behind by skipped archives.
            Directory.Delete(tempDriverPath, true);
            // Replacing the database list with the checked list drops cached entries whose files
            // are gone, and the result is then saved.
            _driverDatabase.DriverList = _checkedDriverList;
            _driverDatabase.save();
            refreshDriverInfoList();
        }
        #endregion

        #region form Driver
        public Driver getDriver(string deviceName)
        {
            foreach( Driver dri in _checkedDriverList )
            {
                // Returns the first driver whose name matches case-insensitively, or null when
                // none does.
                if(dri.Name.ToLower() == deviceName.ToLower() )return dri;
            }
            return null;
        }

        public Driver getDevice( string partNumber, string headName )
        {
            foreach ( Driver dri in _checkedDriverList )
            {
                foreach( PartNumberInfo partInfo in dri.PartNumberInfoList)
                {
                    // Part number and head must both match exactly, case included; the first
                    // driver in scan order wins, and null comes back otherwise.
                    if( partInfo.PartNumber == partNumber )
                    {
                        if (partInfo.Head == headName)
                        {
                            return dri;
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Get drivers from all Driver's PartNumberInfo
        /// Note : In this method, we get device info from Driver folder 
        ///        and it will not automatically check the version of project item in driver and its real version 
        /// </summary>
        /// <param name="deviceKeyword">keyword of device you search, empty means get all</param>
        public List<PartNumberInfo> getPartNumberList( string deviceKeyword )
        {
            List<PartNumberInfo> deviceList = new List<PartNumberInfo>();
            // Only an exact empty string means "all"; a null keyword goes on to ToLower and
            // throws. The search is a case-insensitive substring match over the scanned drivers
            // only, not the exe database.
            if( deviceKeyword == string.Empty )
            {
                foreach( Driver dri in _checkedDriverList )
                {
                    deviceList.AddRange( dri.PartNumberInfoList.ToArray() );
                }
            }
            else
            {
                foreach( Driver dri in _checkedDriverList )
                {
                    foreach( PartNumberInfo partInfo in dri.PartNumberInfoList )
                    {
                        if( partInfo.PartNumber.ToLower().Contains( deviceKeyword.ToLower() ) ) deviceList.Add( partInfo );
                    }
                }
            }
            return deviceList;
        }
        /// <param name="mfr">mfr=="" means return nothing</param>
        /// <param name="deviceGroup">deviceGroup=0 means return nothing</param>
        public List<PartNumberInfo> getPartNumberList(string mfr, DeviceGroup deviceGroup)
        {
            List<PartNumberInfo> partNumberInfoList = new List<PartNumberInfo>();
            // Reads the active list set by changePack. Manufacturer is compared exactly, so an
            // empty mfr returns only entries whose Manufacturer is empty, and a group no entry has
            // gives an empty list.
            foreach (Software dri in _currentSoftwareList)
            {
                if (dri.DeviceGroup == deviceGroup)
                {
                    foreach (PartNumberInfo info in dri.PartNumberInfoList)
                    {
                        if (mfr == info.Manufacturer) partNumberInfoList.Add(info);
                    }
                }
            }
            return partNumberInfoList;
        }

        public PartNumberInfo getPartNumberInfo(string mfr, string partNumberName, string headName)
        {
            foreach (Driver dri in _checkedDriverList)
            {
                foreach (PartNumberInfo info in dri.PartNumberInfoList)
                {
                    // The non-short-circuit & evaluates both comparisons, giving the same result
                    // as &&. Unlike getDevice, a miss throws instead of returning null.
                    if (info.Manufacturer == mfr & info.PartNumber == partNumberName)
                        if (headName == info.Head)
                            return info;
                }
            }
            throw new Exception("Can not find this part number!");
        }
        //special 1
        public PartNumberInfo getPartNumberInfo(string mfr, string partNumberName, string headName, string driverName)
        {
            foreach (Driver dri in _checkedDriverList)
            {
                foreach (PartNumberInfo info in dri.PartNumberInfoList)
                {
                    // The first pass requires manufacturer, part number and head all to match
                    // exactly.
                    if (info.Manufacturer == mfr & info.PartNumber == partNumberName & headName == info.Head)
                        return info;
                }
            }
            foreach (Driver dri in _checkedDriverList)
            {
                foreach (PartNumberInfo info in dri.PartNumberInfoList)
                {
                    // The second pass ignores mfr and head. It takes a driver whose FileName is
                    // driverName plus ".300G" and a part number that contains partNumberName, so
                    // "ABC" matches "ABC-01".
                    if (dri.FileName == driverName + ".300G" & info.PartNumber.Contains( partNumberName ))
                        return info;
                }
            }
            // The third pass accepts any part number containing partNumberName in any driver; an
            // empty partNumberName therefore matches the first part of the first driver that has
            // one.
            foreach (Driver dri in _checkedDriverList)
            {
                foreach (PartNumberInfo info in dri.PartNumberInfoList)
                {
                    if (info.PartNumber.Contains(partNumberName))
                        return info;
                }
            }
            throw new Exception("Can not find this part number!");
        }

        /// <summary>
        /// 取得目前金手指有的mfr list
        /// </summary>
        public List<string> getMfrList()
        {
            List<string> mfrList = new List<string>();
            // Collects distinct manufacturers from the active list in first-seen order; duplicates
            // are detected case-sensitively.
            foreach (Software dri in _currentSoftwareList)
            {
                foreach (PartNumberInfo info in dri.PartNumberInfoList)
                {
                    if (!mfrList.Contains(info.Manufacturer)) mfrList.Add(info.Manufacturer);
                }
            }
            return mfrList;
        }
        /// <summary>
        /// 取得目前金手指有的mfr list
        /// </summary>
        public List<string> getMfrList(DeviceGroup deviceGroup)
        {
            List<string> mfrList = new List<string>();
            // Unlike the parameterless overload, this reads the scanned drivers rather than the
            // active list, so changePack has no effect on the result.
            foreach (Driver dri in _checkedDriverList)
            {
                if (dri.DeviceGroup == deviceGroup)
                {
                    foreach (PartNumberInfo info in dri.PartNumberInfoList)
                    {
                        if (!mfrList.Contains(info.Manufacturer)) mfrList.Add(info.Manufacturer);
                    }
                }
            }
            return mfrList;
        }

        //for MemoryIC_MainForm
        public List<PartNumberInfo> getRecentDeviceList()
        {
            return this._recentDriverSetting.RecentDriverList;
        }
        public void addRecentPartNumber(PartNumberInfo deviceName)
        {
            // Both recent-device methods delegate to the settings that initializeDriver loads.
            _recentDriverSetting.addRecentPartNumber(deviceName);
        }
        public void removeRecentDevice(int index)
        {
            _recentDriverSetting.removeRecentDriver(index);
        }

        /// <param name="mfr">"" means return all device</param>
        public List<DeviceGroup> getDeviceGroupList(string mfr)
        {
            List<DeviceGroup> deviceGroupList = new List<DeviceGroup>();
            foreach (Software dri in _currentSoftwareList)
            {
                // Each group is added once, in first-seen order; a group already in the list is
                // not checked again.
                if (!deviceGroupList.Contains(dri.DeviceGroup))
                {
                    bool canAdd = false;
                    // Manufacturer matching here is case-insensitive, unlike
                    // getPartNumberList(mfr, group); an empty mfr adds every group.
                    if( mfr != string.Empty )
                    {
                        foreach(PartNumberInfo info in dri.PartNumberInfoList)
                        {
                            if (info.Manufacturer.ToLower() == mfr.ToLower())
                            {
                                canAdd = true;
                                break;
                            }
                        }
                    }
                    else
                        canAdd = true;
                    if(canAdd) deviceGroupList.Add(dri.DeviceGroup);
                }
            }
            return deviceGroupList;
        }
        #endregion


        #region Driver Management
        public void compareDriverInfoList(BindingList<DriverInfo> currentDriverList, BindingList<DriverInfo> updateDriverList)
        {
            for (int i = 0; i < updateDriverList.Count; i++)
            {
                bool notFound = true;
                for (int j = 0; j < currentDriverList.Count; j++)
                {
                    // Rows are paired on exact Manufacturer and Device, and the current version is
                    // copied across. A row is preselected only when the offered version differs,
                    // so 1.2 offered over an installed 1.2 stays unselected.
                    if (currentDriverList[j].Manufacturer == updateDriverList[i].Manufacturer)
                    {
                        if (currentDriverList[j].Device == updateDriverList[i].Device)
                        {
                            updateDriverList[i].CurrentVersion = currentDriverList[j].CurrentVersion;
                            updateDriverList[i].IsSelected = updateDriverList[i].NewVersion != updateDriverList[i].CurrentVersion;
                            updateDriverList[i].Description = string.Empty;
                            notFound = false;
                            break;
                        }
                    }
                }
                // A row with no installed counterpart counts as new, so it gets no current version
                // and is preselected.
                if (notFound)
                {
                    updateDriverList[i].CurrentVersion = null;
                    updateDriverList[i].IsSelected = true;
                }
            }
            // Subscribers receive the same updateDriverList object, which now carries the versions
            // and selections.
            if (OnDetectFinished != null) OnDetectFinished(updateDriverList);
            return;
        }

        public void update(BindingList<DriverInfo> updateDriverList)
        {
            for (int i = 0; i < updateDriverList.Count; i++)
            {
                // Only selected rows are acted on; the rest keep their earlier Description and
                // Result.
                if (updateDriverList[i].IsSelected)
                {
                    DriverInfo info = updateDriverList[i];
                    string targetFolder;
                    // Files ending in the driver extension go to the driver folder; anything else,
                    // such as .EXE and .DEV files, goes to the exe folder.
                    if (updateDriverList[i].FileName.ToUpper().EndsWith(_programDriverExtension))
                        targetFolder = DriverFolderPath;
                    else
                        targetFolder = ExeFolderPath;
                    try
                    {
                        string targetPath = string.Format(@"{0}{1}", targetFolder, Path.GetFileName(info.FullPath));
                        // Setting the attributes to Normal clears read-only, so the overwriting
                        // copy is not refused.
                        if (File.Exists(targetPath))
                        {
                            FileInfo fileInfo = new FileInfo(targetPath);
                            fileInfo.Attributes = FileAttributes.Normal;
                        }
                        // Overwriting is allowed. The in-memory driver lists are not rebuilt here,
                        // so initializeDriver has to run again before copied drivers show up in
                        // queries.
                        File.Copy(info.FullPath, targetPath, true);
                        updateDriverList[i].Description = "Successful!";
                        updateDriverList[i].Result = true;
                    }
                    catch (Exception ex)
                    {
                        updateDriverList[i].Description = ex.Message;
                        updateDriverList[i].Result = false;
                    }
                }
            }
            if (OnUpdateFinished != null) OnUpdateFinished(updateDriverList);
            return;
        }

        public void remove(BindingList<DriverInfo> removeDriverList)
        {
            for (int i = 0; i < removeDriverList.Count; i++)
            {
                if (removeDriverList[i].IsSelected)
                {
                    DriverInfo info = removeDriverList[i];
                    try
                    {
                        // The target is resolved in the driver folder whatever the file's
                        // extension. If the file is missing, the attribute change throws, and that
                        // is recorded as a failed row.
                        string targetPath = string.Format(@"{0}{1}", DriverFolderPath, Path.GetFileName(info.FullPath));
                        FileInfo fileInfo = new FileInfo(targetPath);
                        fileInfo.Attributes = FileAttributes.Normal;
                        File.Delete(targetPath);
                        removeDriverList[i].Description = "Successful!";
                        removeDriverList[i].Result = true;
                    }
                    catch (Exception ex)
                    {
                        removeDriverList[i].Description = ex.Message;
                        removeDriverList[i].Result = false;
                    }
                }
            }
            // As with update, the driver lists are not rebuilt, so removed drivers stay in queries
            // until initializeDriver runs again.
            if (OnRemoveFinished != null) OnRemoveFinished(removeDriverList);
            return;
        }

        public void refreshDriverInfoList()
        {
            _bindingDriverList.Clear();
            for (int i = 0; i < _checkedDriverList.Count; i++)
            {
                Driver dri = _checkedDriverList[i];
                DriverInfo info = new DriverInfo();
                // FullPath depends on _driverFolderPath ending in a backslash.
                info.FullPath = string.Format("{0}{1}", _driverFolderPath, dri.FileName);
                info.FileName = dri.FileName;
                info.Manufacturer = dri.Mfr;
                info.Device = dri.Name;
                Version version;
                // A version string that does not parse leaves CurrentVersion null.
                Version.TryParse(dri.Version, out version);
                info.CurrentVersion = version;
                for (int j = 0; j < dri.PartNumberInfoList.Count; j++)
                {
                    PartNumberInfo part = dri.PartNumberInfoList[j];
                    // The fields start out null, and C# concatenation treats null as empty.
                    // Entries are joined by "\n" with none after the last, so two parts give "M1 /
                    // P1\nM2 / P2".
                    info.MfrPartNumber += string.Format("{0} / {1}", part.Manufacturer, part.PartNumber);
                    info.Package += string.Format("{0}", part.Package);
                    info.HEAD += string.Format("{0}", part.Head);
                    if (j + 1 != dri.PartNumberInfoList.Count)
                    {
                        info.MfrPartNumber += "\n";
                        info.Package += "\n";
                        info.HEAD += "\n";
                    }
                }
                _bindingDriverList.Add(info);
            }

        }

        /// <summary>
        /// 讀取某個Path下的所有"project", "dll"檔名到檔案清單中
        /// </summary>
        /// <param name="folderPath"></param>
        public BindingList<DriverInfo> getDriverInfoList(string folderPath)
        {
            //讀取該目錄下所有project檔案的名字
            BindingList<DriverInfo> partNumberList = new BindingList<DriverInfo>();
            List<string> files = new List<string>();
            // This uses the same Temp folder as initializeDriver and deletes it at the end, so the
            // two should not overlap.
            string tempPath = DriverFolderPath + @"Temp\";
            if (!Directory.Exists(tempPath)) Directory.CreateDirectory(tempPath);

            string[] allowedExtensions = new[] { _programDriverExtension, ".EXE", ".DEV" };
            // The scan is not recursive. File names are uppercased and matched against the driver
            // extension, ".EXE" and ".DEV", and full paths are kept.
            files = Directory.EnumerateFiles(folderPath).Where(file => allowedExtensions.Any(file.ToUpper().EndsWith)).Select(file => new FileInfo(file).FullName).ToList();

            for (int i = 0; i < files.Count; ++i)
            {
                DriverInfo info = new DriverInfo();

                if (files[i].ToUpper().EndsWith(_programDriverExtension))
                {
                    // Applies the same naming rule as initializeDriver, here to the full path,
                    // which is reduced to a file name further down.
                    string name = files[i].Replace("@", "").ToUpper();
                    name = name.Replace(_programDriverExtension, ".pgm");
                    Exception res = IonicZip.unzipProject(files[i], tempPath);
                    // Archives that fail to unzip or lack a usable project are left out of the
                    // result entirely. Extracted files are not cleared between archives, only when
                    // Temp is deleted at the end.
                    if (res != null)
                    {
                        continue;
                    }
                    string driverFile = Path.Combine(tempPath, Path.GetFileName(name));
                    if (!File.Exists(driverFile))
                    {
                        continue;
                    }
                    ProjectSetting temp = ProjectSetting.ReadXml(driverFile);
                    if (!temp.IsTableAvailable)
                    {
                        continue;
                    }
                    // Manufacturer and device come from the project table here, whereas
                    // initializeDriver takes them from the file name; compareDriverInfoList pairs
                    // rows on these fields.
                    info.Manufacturer = temp.ProjectTable.Mfr;
                    info.Device = temp.ProjectTable.Device;
                    info.NewVersion = temp.ProjectTable.ProjectVersion;
                    info.FullPath = files[i];
                    info.FileName = Path.GetFileName(files[i]);
                    for (int j = 0; j < temp.PartNumberTable.PartNumberInfoList.Count; ++j)
                    {
                        info.MfrPartNumber += string.Format("{0} / {1}", temp.PartNumberTable.PartNumberInfoList[j].Manufacturer, temp.PartNumberTable.PartNumberInfoList[j].PartNumber);
                        if (j + 1 != temp.PartNumberTable.PartNumberInfoList.Count) info.MfrPartNumber += "\n";
                    }
                    partNumberList.Add(info);
                }
                else
                {
                    // Exe and .DEV files carry only a path and a name, with no manufacturer,
                    // device or version.
                    info.FullPath = files[i];
                    info.FileName = Path.GetFileName(files[i]);
                    partNumberList.Add(info);
                }
            }
            if (Directory.Exists(tempPath)) Directory.Delete(tempPath, true);

            return partNumberList;
        }
        #endregion



        #region Exe
        ExeDatabase _exeDatabase;
        /// <summary>
        /// 回傳值 :　true, 表示正確讀到DLLDataBace.xml, false, 表示沒有讀到DLLDataBace.xml
        /// </summary>
        public bool initializeExe()
        {
            // The exe folder is not created here. load's result is returned unchanged, and
            // _exeDatabase stays set even when loading fails.
            _exeDatabase = new ExeDatabase(_exeFolderPath);
            bool dbStatus = _exeDatabase.load();
            return dbStatus;
        }

        /// <summary>
        /// Get drivers from all Driver's PartNumberInfo
        /// </summary>
        /// <param name="deviceKeyword">keyword of device you search, empty means get all</param>
        public List<PartNumberInfo> getPartNumberListFromExeDatabase(string deviceKeyword)
        {
            List<PartNumberInfo> deviceList = new List<PartNumberInfo>();
            // The keyword rules match getPartNumberList(keyword) but apply to the exe database;
            // initializeExe must have run first, since _exeDatabase is null until then.
            if (deviceKeyword == string.Empty)
            {
                foreach (Exe exe in _exeDatabase.ExeList)
                {
                    deviceList.AddRange(exe.PartNumberInfoList);
                }
            }
            else
            {
                foreach (Exe exe in _exeDatabase.ExeList)
                {
                    foreach (PartNumberInfo partInfo in exe.PartNumberInfoList)
                    {
                        if (partInfo.PartNumber.ToLower().Contains(deviceKeyword.ToLower())) deviceList.Add(partInfo);
                    }
                }
            }
            return deviceList;
        }
        /// <param name="mfr"></param>
        /// <param name="partNumberName"></param>
        /// <param name="exe"></param>
        /// <param name="partNumberInfoOut"></param>
        /// <returns>true 有找到, false 沒找到</returns>
        public bool getPartNumberInfoFromExeDatabase(string mfr, string partNumberName, out Exe exe, out PartNumberInfoFor200 partNumberInfoOut)
        {
            foreach (Exe e in _exeDatabase.ExeList)
            {
                // The foreach casts each entry to PartNumberInfoFor200; the first exact,
                // case-sensitive match on manufacturer and part number wins.
                foreach (PartNumberInfoFor200 pinfo in e.PartNumberInfoList)
                {
                    if (pinfo.Manufacturer == mfr && pinfo.PartNumber == partNumberName)
                    {
                        exe = e;
                        partNumberInfoOut = pinfo;
                        return true;
                    }
                }
            }
            // On a miss, both out values are null.
            exe = null;
            partNumberInfoOut = null;
            return false;
        }
        #endregion

        public void changePack(Pack pack)
        {
            // Only Pack.Memory selects the drivers; any other value, combinations included,
            // selects the exe list. A new list is built, so later changes to either source list
            // leave the active set alone, though the items themselves are shared.
            if (pack == Pack.Memory)
                _currentSoftwareList = new List<Software>(_checkedDriverList);
            else
                _currentSoftwareList = new List<Software>(_exeDatabase.ExeList);
        }
        private List<Software> allSoftwareList()
        {
            // Drivers come first, then exes; both sources must already be initialized.
            List<Software> sList = new List<Software>();
            sList.AddRange(_checkedDriverList);
            sList.AddRange(_exeDatabase.ExeList);
            return sList;
        }
    }
}
