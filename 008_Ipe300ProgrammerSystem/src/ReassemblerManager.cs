/*
 * Turns the job's user data files into reassembled per-buffer .bin files by loading a
 * project-specific assembly at runtime and calling its load method through reflection.
 * reassembleUserData reads the job setting through InternalDataManager and exits early if the
 * setting cannot be read or reassembly is not flagged. For each user data file, it runs the
 * external load, deletes the source file, writes the returned byte chunks to "<buffer name>.bin"
 * and records the new file. Progress from the external assembly is passed on through
 * OnReassembleStart and OnReassembleProgressChanged, and writing reports
 * OnSaveDataProgressChanged. InternalDataManager and ProjectManager must both be set before the
 * call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Ipe300Common;
using DorreVex;
using System.Reflection;
using System.Diagnostics;

namespace Ipe300ProgrammerSystem
{
    public class ReassemblerManager
    {
        private ProjectManager _projectManager;
        private InternalDataManager _internalDataManager;
        /// <summary>
        /// Restarted for each file, so it times only the save of the current file.
        /// </summary>
        private Stopwatch _stopwatch = new Stopwatch();

        public event Action OnReassembleStart;
        public event Action<int> OnReassembleProgressChanged;
        public event Action<int> OnSaveDataProgressChanged;

        public InternalDataManager InternalDataManager
        {
            get { return _internalDataManager; }
            set { _internalDataManager = value; }
        }
        public ProjectManager ProjectManager
        {
            get { return _projectManager; }
            set { _projectManager = value; }
        }
        
        /// <summary>
        /// The job's user data list is replaced and the reassemble flag cleared only at the end. An
        /// error return leaves the flag set, even though source files handled earlier in the loop
        /// have already been deleted.
        /// </summary>
        public ReassembleUserDataResult reassembleUserData()
        {
            ErrorManager.write("Begin reassemble user data");
            string jobSettingFilePath = _internalDataManager.JobSettingFilePath;
            string targetProjectDirectory = _internalDataManager.TargetProjectDirectory;

            JobSetting js = JobSetting.load(jobSettingFilePath);
            if (js == null)
                return ReassembleUserDataResult.FileBroken;
            if (js.NeedToReassemble == false)
                return ReassembleUserDataResult.NotNeeded;

            string projectName = _projectManager.CurrentProject.ProjectTable.ReassemblerName;
            // The folder path and the name are joined with no separator inserted.
            string path = string.Format("{0}{1}.dll", IpeInfo.CurrentProjectFolderPath, projectName);

            if (!File.Exists(path))
            {
                ErrorManager.write(this, string.Format("{0}.dll missing !", projectName));
                return ReassembleUserDataResult.Error;
            }

            // The assembly must contain a type named Ipe300Reassembler.<ReassemblerName> that
            // Activator can create without arguments.
            string loadClassName = "Ipe300Reassembler." + projectName;
            Type managerClassType = null;
            object managerClassInstance = null;
            Assembly asm = Assembly.Load(File.ReadAllBytes(path));
            managerClassType = asm.GetType(loadClassName); //Class namespace + name
            managerClassInstance = Activator.CreateInstance(managerClassType);

            if (managerClassInstance == null || managerClassType == null)
            {
                ErrorManager.write(this, string.Format("Load {0}.dll error!", projectName));
                return ReassembleUserDataResult.Error;
            }

            // The handlers are cast to Action and Action<int>, so the external events must use
            // exactly those delegate types, or AddEventHandler throws.
            EventInfo eventInfoOnLoadBegin = managerClassType.GetEvent("OnLoadBegin");
            EventInfo eventInfoOnLoadProgressChanged = managerClassType.GetEvent("OnLoadProgressChanged");
            ErrorManager.assert(eventInfoOnLoadBegin != null && eventInfoOnLoadProgressChanged != null, "Cannot find event in reassembler");
            eventInfoOnLoadBegin.AddEventHandler(managerClassInstance, (Action)Reassembler_OnLoadBegin);
            eventInfoOnLoadProgressChanged.AddEventHandler(managerClassInstance, (Action<int>)Reassembler_OnLoadProgressChanged);

            List<UserDataSetting> newUserDataList = new List<UserDataSetting>();
            foreach (UserDataSetting us in js.UserDataList)
            {
                if (string.IsNullOrEmpty(us.UserDataFileName))
                    continue;

                // A backslash is inserted here, so TargetProjectDirectory is expected without a
                // trailing separator.
                string binFilePath = targetProjectDirectory + "\\" + us.UserDataFileName;
                if (!File.Exists(binFilePath))
                {
                    ErrorManager.write(this, "File not found : " + binFilePath);
                    ErrorManager.fail("User data is missing in SSD");
                    return ReassembleUserDataResult.Error;
                }
                BufferSetting bufferSetting = js.BufferSetting;
                BufferInfo bufferInfo = bufferSetting.getBufferInfo(us.BufferName);

                ErrorManager.write(this, "begin reassemble : " + binFilePath);
                // load must accept (string path, buffer length in bytes) and return byte[][].
                // GetMethod throws if the type has more than one public method named load.
                MethodInfo method = managerClassType.GetMethod("load");
                ErrorManager.assert(method != null, "Cannot find load methd in Reassembler");
                byte[][] resultArray = (byte[][])method.Invoke(managerClassInstance, new object[] { binFilePath, bufferInfo.LengthInByte });
                ErrorManager.write("end reassemble : " + binFilePath);
                ErrorManager.write(this, "remove original User Data");
                // The source file is deleted before its replacement is written.
                File.Delete(binFilePath);

                _stopwatch.Restart();
                // The output is named after the buffer, not the source file; FileMode.Create
                // overwrites an existing file.
                string path2 = string.Format("{0}\\{1}.bin", targetProjectDirectory, bufferInfo.Name);
                using (FileStream fs = new FileStream(path2, FileMode.Create))
                {
                    int arrayLength = resultArray.Length;
                    for (int i = 0; i < arrayLength; i++)
                    {
                        byte[] data = resultArray[i];

                        // A null chunk writes nothing but still counts for progress.
                        if (data != null)
                            fs.Write(data, 0, data.Length);

                        // Progress is taken before the chunk is counted as done, so it never
                        // reaches 100; for example, 4 chunks report 0, 25, 50 and 75.
                        int progress = (i * 100) / arrayLength;
                        if (OnSaveDataProgressChanged != null)
                            OnSaveDataProgressChanged(progress);
                    }
                    // Flush(true) pushes the data through to disk before the file info is read.
                    fs.Flush(true);
                }
                _stopwatch.Stop();
                TimeSpan ts = _stopwatch.Elapsed;
                // The last field is hundredths of a second, taken from milliseconds divided by 10.
                string time = String.Format("{0:00}:{1:00}:{2:00}.{3:00}", ts.Hours, ts.Minutes, ts.Seconds, ts.Milliseconds / 10);
                ErrorManager.write(this, "save reassembled data time : " + time);
                FileInfo fi = new FileInfo(path2);
                // The new entry points to the reassembled file but keeps the source file's
                // checksums and CRCs.
                newUserDataList.Add(new UserDataSetting(us.BufferName, fi.Name, fi.FullName, bufferInfo.Name, "", DateTime.Now,
                    us.Checksum, us.ChecksumOfSkip,
                    us.CRC32, us.CRC32OfSkip,
                    (FileHash)null,
                    us.CRC16, us.CRC16OfSkip));
            }
            ErrorManager.write("Reassemble user data : save JobSetting");
            // The updated list is saved before the flag is cleared.
            _internalDataManager.modifyUserDataSetting(newUserDataList);
            _internalDataManager.modifyNeedToReassemble(false);
            ErrorManager.write(this, "End reassembled data");
            return ReassembleUserDataResult.Successful;
        }

        private void Reassembler_OnLoadBegin()
        {
            // Passes the external assembly's event on to this class's subscribers; with none,
            // nothing happens.
            if (OnReassembleStart != null)
                OnReassembleStart();
        }

        private void Reassembler_OnLoadProgressChanged(int progress)
        {
            // Passes the external progress value on unchanged.
            if (OnReassembleProgressChanged != null)
                OnReassembleProgressChanged(progress);
        }

        public override string ToString()
        {
            return "ReassemblerManager";
        }
    }
}
