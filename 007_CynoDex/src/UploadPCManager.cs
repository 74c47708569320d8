/*
 * Copies the current project's driver file, its user data files and a job setting file into a
 * project folder under the programmer project path, on a background thread, and reports through
 * events. The static factory returns this class or the eMMC subclass depending on the buffer
 * group. startUpload clears the cancel flag and runs upload, which raises OnUploadBegin and writes
 * a new security file. It then checks free space, rebuilds the folder and copies the files, and
 * each return path raises OnUploadEnd once with its result. ProjectManager, JobManager and
 * BufferManagerCollection must be set before starting, and cancelUpload sets a flag that every
 * later step checks.
 */
using System;
using System.Threading;
using System.IO;
using System.Windows.Forms;
using Ipe300Common;
using DorreVex;

namespace CynoDex
{
    public class UploadPCManager: DataKeyManager
    {
        public ProjectManager _projectManager;
        public ProductionJobManager _jobManager;

        public Ipe300Common.ProjectManager ProjectManager
        {
            set { _projectManager = value; }
            get { return _projectManager; }
        }

        public ProductionJobManager JobManager
        {
            get { return _jobManager; }
            set { _jobManager = value; }
        }
        
        /// <summary>
        /// Read once when the object is constructed, and used as a prefix by plain string
        /// concatenation, so the setting must end with a separator for the joined paths to land
        /// inside it.
        /// </summary>
        internal readonly string _targetDirectory = IpeInfo.ProgrammerProjectFolderPath;
        /// <summary>
        /// Written by cancelUpload from the caller's thread and read by the upload thread between
        /// steps and inside the copy loop.
        /// </summary>
        public bool _cancelUpload = false;

        internal BufferManagerCollection BufferManagerCollection
        {
            get { return _bufferManagerCollection; }
            set { _bufferManagerCollection = value; }
        }
        public BufferManagerCollection _bufferManagerCollection;

        internal virtual event Action OnUploadBegin;
        internal virtual event Action<string, int> OnUploadProgressChanged;
        internal virtual event Action<UploadResult> OnUploadEnd;

        /// <summary>
        /// The groups General, NANDFLASH, Module, GenericNAND, MultiSubBuffer and PLD share this
        /// class, eMMC gets its own subclass, and any other group throws.
        /// </summary>
        public static UploadPCManager getUploadPCManager(BufferGroup bufferGroup) 
        {
            UploadPCManager manager = null;
            switch (bufferGroup)
            {
                case BufferGroup.General:
                case BufferGroup.NANDFLASH:
                case BufferGroup.Module:
                case BufferGroup.GenericNAND:
                case BufferGroup.MultiSubBuffer:
                case BufferGroup.PLD:
                    manager = new UploadPCManager();
                    break;
                case BufferGroup.eMMC:
                    manager = new eMMCUploadPCManager();
                    break;
                default:
                    throw new Exception("Buffer group not supported");
            }            
            return manager;   
        }
    
        /// <summary>
        /// The thread is a background thread, so it does not keep the process alive, and all upload
        /// events are raised on it rather than on the UI thread.
        /// </summary>
        public virtual void startUpload()
        {
            _cancelUpload = false;

            Thread uploadThread = new Thread(new ThreadStart(upload));
            uploadThread.Name = "Upload Thread";
            uploadThread.IsBackground = true;
            uploadThread.Start();
        }

        internal virtual void cancelUpload()
        {
           _cancelUpload = true;
        }

        private void upload()
        {
            if (OnUploadBegin != null)
                OnUploadBegin();

            // Idle means nothing has failed yet, and any other value ends the upload early; a
            // cancel before copying also ends it, and the result stays Idle.
            UploadResult result = UploadResult.Idle;

            // check if data exists
            if (_bufferManagerCollection.checkUserDataExist() == false)
                result = UploadResult.UserDataNotExist;                
                
            if (result != UploadResult.Idle || _cancelUpload == true)
            {
                // upload end
                if (OnUploadEnd != null)
                    OnUploadEnd(result);
                return;
            }

            // create security file
            string securityFilePath = _targetDirectory + Ipe300Common.Properties.Settings.Default.SecurityFileName;
            // Any earlier security file is removed first, so the file that remains is always the
            // one written for this upload.
            if (File.Exists(securityFilePath))
                File.Delete(securityFilePath);
            createSecurityFile(securityFilePath);            

            //check device space
            DriveInfo targetDrive = new DriveInfo(_targetDirectory);
            // The needed size is the driver file plus every non-null user data file, and free
            // space must be strictly greater: with 500 MB free and 500 MB needed, the result is
            // DataKeySpaceNotEnough.
            long targetFileSize = 0;

            // add driver file
            FileInfo fileInfo = new System.IO.FileInfo(_projectManager.CurrentProject.DriverFilePath);
            targetFileSize += fileInfo.Length;

            // add user file
            string[] dataFilePaths = _bufferManagerCollection.getUserDataPath();
            foreach (string path in dataFilePaths)
            {
                if (path == null)
                    continue;
                fileInfo = new System.IO.FileInfo(path);
                targetFileSize += fileInfo.Length;
            }

            if (targetDrive.AvailableFreeSpace <= targetFileSize)
                result = UploadResult.DataKeySpaceNotEnough;

            if (result != UploadResult.Idle || _cancelUpload == true)
            {
                // upload end
                if (OnUploadEnd != null)
                    OnUploadEnd(result);
                return;
            }

            // Deleting recursively means no files from a previous upload remain beside the new
            // ones.
            string uploadProjectDirectoryPath = _targetDirectory + Ipe300Common.Properties.Settings.Default.DownloadProjectFolder; 
            // remove exist data
            if (Directory.Exists(uploadProjectDirectoryPath))
                Directory.Delete(uploadProjectDirectoryPath, true);
           
            Procedure.Sleep(100);
            
            // create directory
            Directory.CreateDirectory(uploadProjectDirectoryPath);
            
            // copy driver file
            if (!_cancelUpload)
            {
                string targetDriverFilePath = uploadProjectDirectoryPath + "\\" + System.IO.Path.GetFileName(_projectManager.CurrentProject.DriverFilePath);
                System.IO.File.Copy(_projectManager.CurrentProject.DriverFilePath, targetDriverFilePath, true);
            }              
           
            // copy user data
            foreach (string sourceFilePath in dataFilePaths)
            {
                string targetFilePath = uploadProjectDirectoryPath + "\\" + System.IO.Path.GetFileName(sourceFilePath);
                if (sourceFilePath == null)
                {
                    continue;                    
                }
                if (!_cancelUpload)
                {
                    uploadUserData(targetFilePath, sourceFilePath);                    
                }                
            }
            // upload job setting            
            if (!_cancelUpload)
            {
                string jobSettingFilePath = uploadProjectDirectoryPath + "\\" + Ipe300Common.Properties.Settings.Default.JobSettingFileName;
                _jobManager.saveJobSetting(jobSettingFilePath);
            }

            // A cancel at any point during copying removes the partly filled folder, and the
            // result stays Idle instead of Successful.
            if (_cancelUpload && Directory.Exists(uploadProjectDirectoryPath))
                Directory.Delete(uploadProjectDirectoryPath, true);

            if (!_cancelUpload)
                result = UploadResult.Successful;

            // upload end
            if (OnUploadEnd != null)
                OnUploadEnd(result);
        }

        /// <summary>
        /// Copies in 4 MB chunks and reports progress as the percent of bytes read so far; for a 10
        /// MB file the reports are 40, 80 and 100. An empty file ends on the first read, before any
        /// division, and a cancel stops the loop and leaves a partial target that upload then
        /// deletes.
        /// </summary>
        protected void uploadUserData(string targetFilePath, string userDataSourceFilePath)
        {
            const int BUFFER_SIZE = (1024 * 1024) * 4;
            byte[] buffer = new byte[BUFFER_SIZE];
            int length = 0;

            // Despite its name, targetFileStream reads the source file, while downloadFileStream
            // creates or overwrites the target.
            FileStream targetFileStream = new FileStream(userDataSourceFilePath, FileMode.Open, FileAccess.Read);
            Stream downloadFileStream = new FileStream(targetFilePath, FileMode.Create, FileAccess.Write);

            long fileSize = targetFileStream.Length;
            long readFileSize = 0;

            while (true)
            {
                length = targetFileStream.Read(buffer, 0, buffer.Length);
                // read end
                if (length == 0 || _cancelUpload)
                {
                    break;
                }

                readFileSize += length;
                // update progress
                int progress = (int)((readFileSize * 100) / fileSize);

                downloadFileStream.Write(buffer, 0, length);
                if (OnUploadProgressChanged != null && !_cancelUpload)
                    OnUploadProgressChanged("User data is uploading...", progress);
            }

            downloadFileStream.Dispose();
            targetFileStream.Dispose();
        }

        /// <summary>
        /// Builds a security record marked Locked and stamped with this machine's system ID, then
        /// writes it to the given path through saveSecurity.
        /// </summary>
        internal void createSecurityFile(string securityFilePath)        
        {
            Ipe300Common.Security license = new Ipe300Common.Security();
            license.Locked = true;           
            license.HostID = IpeInfo.getSystemID();
            
            // save file
            saveSecurity(license, securityFilePath);
        }        
    }
}
