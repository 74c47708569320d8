/*
 * Packs job files into a password-protected zip archive and extracts them again through the
 * Ionic.Zip library. The instance methods zipFiles and unZipFiles raise a Begin event, forward the
 * library's progress as a message and percent, then raise an End event, and hand back a caught
 * exception or null. A volatile flag set by cancel() is cleared at the start of each instance call
 * and checked in both progress handlers, which then ask the library to stop. The static zipFolder
 * and unzipProject do similar work without events or cancelling. Both extraction methods check,
 * entry by entry, that the entry resolves inside the target folder before writing it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using Ionic.Zip;

namespace Ipe300Common
{
    public class IonicZip
    {
        #region constructor
        /// <summary>
        /// Volatile so that a cancel() made on another thread while Save or extraction runs is seen
        /// by the next progress callback.
        /// </summary>
        private volatile bool _cancelled = false;

        public IonicZip() { }
        ~IonicZip()
        {
            Console.WriteLine("IonicZip is finalized...");
        }
        #endregion

        #region public events
        /// <summary>
        /// Begin and End fire once per call, End also after a caught failure; the progress events
        /// carry a message and a percent from 0 to 100.
        /// </summary>
        public event Action OnZipBegin;
        public event Action<string, int> OnZipProgressChanged;
        public event Action OnZipEnd;

        public event Action OnUnZipBegin;
        public event Action<string, int> OnUnZipProgressChanged;
        public event Action OnUnZipEnd;
        #endregion  

        #region Public Methods
        /// <summary>
        /// Jobfile을 저장하기 위해 여러개의 파일을 zip으로 만들어 준다.
        /// </summary>
        /// <param name="targetFilePath"></param>
        /// <param name="sourceFilePathList"></param>
        /// <returns></returns>
        public Exception zipFiles(string targetFilePath, List<string> sourceFilePathList)
        {
            if (OnZipBegin != null)
                OnZipBegin();

            // Cleared here so a cancel() from an earlier run does not stop this one.
            _cancelled = false;

            ZipFile zip = null;
            Exception retException = null;

            try
            {
                zip = new ZipFile();

                // Set Password to Zip file
                zip.Password = _password;
                // Entry names that the default zip code page cannot hold are stored as UTF-8,
                // keeping non-ASCII file names intact.
                zip.ProvisionalAlternateEncoding = Encoding.UTF8;
                zip.UseZip64WhenSaving = Zip64Option.AsNecessary;
                zip.SaveProgress += new EventHandler<SaveProgressEventArgs>(zip_SaveProgress);

                // zip 할 파일 목록을 추가한다.
                foreach (string filepath in sourceFilePathList)
                    zip.AddFile(filepath, "");

                // Each file was added with an empty archive directory, so it lands at the root
                // under its bare name; Save writes the archive and drives zip_SaveProgress.
                zip.Save(targetFilePath);
            }
            catch (ZipException zipException)
            {
                // Only ZipException is caught here; it is reported and also returned to the
                // caller.
                ErrorManager.fail("Zip file error!");
                retException = zipException;
            }
            finally
            {
                zip.Dispose();
            }

            if (OnZipEnd != null)
                OnZipEnd();

            return retException;
        }
        /// <summary>
        /// Any failure while checking is logged and reported as false, so callers learn only
        /// whether the file reads as a zip.
        /// </summary>
        public static bool CheckIfFileIsZip(string filepath)
        {
            bool result = false;

            try
            {
                result = ZipFile.CheckZip(filepath);
            }
            catch (Exception e)
            {
                ErrorManager.write(e);

                result = false;
            }

            return result;
        }
        private void zip_SaveProgress(object sender, SaveProgressEventArgs e)
        {
            int percent = 0;
            string message = string.Format("Job file is saving ...");

            // Integer percent: 512 of 2048 bytes gives 51200 / 2048 = 25; the zero check skips
            // callbacks that carry no byte total.
            if (e.TotalBytesToTransfer != 0)
                percent = (int)((e.BytesTransferred * 100) / e.TotalBytesToTransfer);

            if (OnZipProgressChanged != null)
                OnZipProgressChanged(message, percent);

            if (_cancelled)
                e.Cancel = true;
        }
        /// <summary>
        /// Unzip된 data를 필요한 곳으로 mapping 시켜준다.
        /// </summary>
        /// <param name="sourceFilePath"></param>
        /// <param name="targetFolderPath"></param>
        /// <returns></returns>
        public Exception unZipFiles(string sourceFilePath, string targetFolderPath)
        {
            if (OnUnZipBegin != null)
                OnUnZipBegin();

            _cancelled = false;

            ZipFile unZip = null;
            Exception retException = null;

            try
            {
                unZip = ZipFile.Read(sourceFilePath);
                unZip.ExtractProgress += new EventHandler<ExtractProgressEventArgs>(zip_ExtractProgress);

                foreach (ZipEntry z in unZip)
                {
                    // The check precedes each extraction, so an entry like "../x.txt" ends the
                    // loop with a ZipException while entries extracted before it stay on disk.
                    if (!IsEntryInsideFolder(targetFolderPath, z))
                        throw new ZipException(string.Format("Entry path is outside the target folder: {0}", z.FileName));

                    // targetFolderPath는 반드시 폴더명으로 끝나야 한다.(targetFolder.fileNames를 생성하는 경우..)
                    z.ExtractWithPassword(targetFolderPath, ExtractExistingFileAction.OverwriteSilently, _password);
                }
            }
            catch (Exception e)
            {
                // Unlike zipFiles, every exception type is caught and returned here.
                retException = e;
            }
            finally
            {
                // unZip is still null when ZipFile.Read fails, hence the check.
                if (unZip != null) unZip.Dispose();
            }

            if (OnUnZipEnd != null)
                OnUnZipEnd();

            return retException;
        }
        private void zip_ExtractProgress(object sender, ExtractProgressEventArgs e)
        {
            int percent = 0;
            string message = string.Format("Job file is loading...\n({0})", e.CurrentEntry.FileName);

            if (e.TotalBytesToTransfer != 0)
                percent = (int)((e.BytesTransferred * 100) / e.TotalBytesToTransfer);

            if (OnUnZipProgressChanged != null)
                OnUnZipProgressChanged(message, percent);

            if (_cancelled)
                e.Cancel = true;
        }
        /// <summary>
        /// Affects only a run in progress; the next zipFiles or unZipFiles clears the flag again.
        /// </summary>
        public void cancel()
        {
            _cancelled = true;
        }
        /// <summary>
        /// Static variant without events or cancelling; the folder is added as one item and saved
        /// with the shared password.
        /// </summary>
        public static Exception zipFolder(string sourceFolderPath, string targetFilePath)
        {
            ZipFile zip = null;
            Exception retException = null;

            try
            {
                zip = new ZipFile();

                // Set Password to Zip file
                zip.Password = _password;
                zip.ProvisionalAlternateEncoding = Encoding.UTF8;
                zip.AddItem(sourceFolderPath);
                zip.Save(targetFilePath);
                zip.Name = "123";
            }
            catch (ZipException zipException)
            {
                retException = zipException;
            }
            finally
            {
                zip.Dispose();
            }

            return retException;
        }
        public static Exception unzipProject(string unzipFilePath, string targetFolderPath)
        {
            ZipFile unZip = null;
            Exception retException = null;

            try
            {
                unZip = ZipFile.Read(unzipFilePath);

                foreach (ZipEntry entry in unZip)
                {
                    if (!IsEntryInsideFolder(targetFolderPath, entry))
                        throw new ZipException(string.Format("Entry path is outside the target folder: {0}", entry.FileName));

                    // DoNotOverwrite keeps files already present in the target folder, whereas
                    // unZipFiles overwrites silently.
                    entry.ExtractWithPassword(targetFolderPath, ExtractExistingFileAction.DoNotOverwrite, "ZIP_PASSWORD_PLACEHOLDER");
                }
            }
            catch (Exception e)
            {
                retException = e;
            }
            finally
            {
                if (unZip != null) unZip.Dispose();
            }

            return retException;
        }
        #endregion

        /// <summary>
        /// Example: target "C:\out" becomes "C:\out\", entry "sub/a.txt" resolves to
        /// "C:\out\sub\a.txt" and passes, while "../a.txt" resolves to "C:\a.txt" and fails. The
        /// appended separator stops "C:\outside" from matching "C:\out"; an empty target means the
        /// current directory.
        /// </summary>
        private static bool IsEntryInsideFolder(string targetFolderPath, ZipEntry entry)
        {
            string baseFolder = Path.GetFullPath(string.IsNullOrEmpty(targetFolderPath) ? "." : targetFolderPath);
            if (!baseFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                baseFolder += Path.DirectorySeparatorChar;

            string entryPath = Path.GetFullPath(Path.Combine(baseFolder, entry.FileName));
            return entryPath.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Password used when saving in zipFiles and zipFolder and when extracting in unZipFiles.
        /// </summary>
        private static readonly string _password = "ZIP_PASSWORD_PLACEHOLDER";
    }
}
