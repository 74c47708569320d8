using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Ipe300Common;

namespace ALL300G
{
    /// <summary>
    /// The launcher's side of the welcome window: the device lists come from the driver manager
    /// (program drivers and the 300G1 exe database). Entering a device or a job file writes the
    /// choice to CurrentDriverSetting.xml and starts the programmer system (DraviTia.exe beside
    /// this exe) with this window's handle; a 300G1 part starts its own program from the exe
    /// folder instead.
    /// </summary>
    public class MainController
    {
        private const string ProgrammerSystemFileName = "DraviTia.exe";

        private DriverManager _driverManager = new DriverManager();
        private Process _programmerSystemProcess;
        private IntPtr _mainFormHandle = IntPtr.Zero;

        public MainController()
        {
            _driverManager.initialize();
        }

        public IntPtr MainFormHandle
        {
            get { return _mainFormHandle; }
            set { _mainFormHandle = value; }
        }

        /// <summary>
        /// The last program started; null until one is started.
        /// </summary>
        public Process ProgrammerSystemProcess
        {
            get { return _programmerSystemProcess; }
        }

        public DriverManager DriverManager
        {
            get { return _driverManager; }
        }

        /// <summary>
        /// The parts of the program drivers, then those of the exe database, whose part number
        /// contains the keyword (ignoring case); an empty keyword gives all.
        /// </summary>
        public List<PartNumberInfo> getPartNumberList(string deviceKeyword)
        {
            List<PartNumberInfo> partNumberList = _driverManager.getPartNumberList(deviceKeyword);
            partNumberList.AddRange(_driverManager.getPartNumberListFromExeDatabase(deviceKeyword));
            return partNumberList;
        }

        public List<string> getMfrList()
        {
            return _driverManager.getMfrList();
        }

        public List<DeviceGroup> getDeviceGroupList(string mfr)
        {
            return _driverManager.getDeviceGroupList(mfr);
        }

        public List<PartNumberInfo> getDriverList(string mfr, DeviceGroup deviceGroup)
        {
            return _driverManager.getPartNumberList(mfr, deviceGroup);
        }

        /// <summary>
        /// Records the device and the driver file that serves it for the programmer system, starts
        /// it and puts the device first in the recent list. False when no driver serves the part
        /// (head included) or the programmer system could not be started.
        /// </summary>
        public bool enterDriverDeviceName(PartNumberInfo partNumberInfo)
        {
            Driver driver = _driverManager.getDevice(partNumberInfo.PartNumber, partNumberInfo.Head);
            if (driver == null) return false;

            CurrentDriverSetting currentDriverSetting = new CurrentDriverSetting();
            currentDriverSetting.PartNumberInfo = partNumberInfo;
            currentDriverSetting.DriverFileName = driver.FileName;
            CurrentDriverSetting.save(currentDriverSetting, CurrentDriverSetting.FilePath);

            if (!startProgrammerSystem()) return false;
            _driverManager.addRecentPartNumber(partNumberInfo);
            return true;
        }

        /// <summary>
        /// A 300G2 job file (.job2, a zip archive): the programmer system loads it.
        /// </summary>
        public bool enterJobFile(string jobFilePath)
        {
            CurrentDriverSetting currentDriverSetting = new CurrentDriverSetting();
            currentDriverSetting.JobFilePath = jobFilePath;
            CurrentDriverSetting.save(currentDriverSetting, CurrentDriverSetting.FilePath);

            return startProgrammerSystem();
        }

        /// <summary>
        /// A 300G1 job file: its header names the program that made it, which is started from
        /// the exe folder with the job file.
        /// </summary>
        public bool enter200GJobFile(string jobFilePath)
        {
            JobAnalysisFor200 jobAnalysis;
            try
            {
                jobAnalysis = new JobAnalysisFor200(jobFilePath);
            }
            catch (Exception ex)
            {
                ErrorManager.write(ex);
                MessageBox.Show(Ipe300Common.Properties.Resources.FileFormatError, Ipe300Common.Properties.Resources.JobFile, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return startExe(_driverManager.ExeFolderPath + jobAnalysis.Exe, string.Format("\"{0}\"", jobFilePath));
        }

        /// <summary>
        /// A 300G1 part: starts the program of its exe and puts the part first in the recent list.
        /// </summary>
        public bool enterExe(PartNumberInfoFor200 partNumberInfo, Exe exe)
        {
            if (!startExe(_driverManager.ExeFolderPath + exe.FileName, string.Empty)) return false;
            _driverManager.addRecentPartNumber(partNumberInfo);
            return true;
        }

        /// <summary>
        /// A 300G1 part from the recent list: its exe is looked up in the exe database first.
        /// </summary>
        public bool enterExe(PartNumberInfoFor200 partNumberInfo)
        {
            Exe exe; PartNumberInfoFor200 partNumberInfoFor200;
            if (!_driverManager.getPartNumberInfoFromExeDatabase(partNumberInfo.Manufacturer, partNumberInfo.PartNumber, out exe, out partNumberInfoFor200))
            {
                MessageBox.Show(string.Format(Ipe300Common.Properties.Resources.NotFound, partNumberInfo.PartNumber), Ipe300Common.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return enterExe(partNumberInfoFor200, exe);
        }

        public void removeRecentProject(int index)
        {
            _driverManager.removeRecentDevice(index);
        }

        /// <summary>
        /// Starts DraviTia.exe beside this exe; its argument is the welcome window's handle, which
        /// it hides while it runs and shows again when it ends.
        /// </summary>
        private bool startProgrammerSystem()
        {
            string programmerSystemPath = Path.Combine(IpeInfo.ExePath, ProgrammerSystemFileName);
            return startExe(programmerSystemPath, MainFormHandle.ToInt64().ToString());
        }

        private bool startExe(string exePath, string arguments)
        {
            if (!File.Exists(exePath))
            {
                MessageBox.Show(string.Format(Ipe300Common.Properties.Resources.FileNotFound, exePath), Ipe300Common.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            try
            {
                _programmerSystemProcess = Process.Start(exePath, arguments);
            }
            catch (Exception ex)
            {
                ErrorManager.write(ex);
                MessageBox.Show(ex.Message, Ipe300Common.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }
    }
}
