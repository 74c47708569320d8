/*
 * Copies a raw image file unchanged to the destination, refusing it when the source is longer than
 * the buffer. convert checks the length before it creates the destination, then hands both streams
 * to copyStream with a lambda that reads the cancel flag. copyStream is also used by
 * Sinaen_Compressed, which passes a length of 0 and no progress handler. OnConvertEnd reports the
 * outcome after both streams are closed.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Ipe300Common.Properties;

namespace Ipe300Common
{
    /// <summary>
    /// eMMC image: the raw file is copied unchanged to the destination, without blank padding,
    /// since an eMMC buffer is far larger than the image written to it. A file larger than the
    /// buffer is refused.
    /// </summary>
    public class eMMC_Binary : IUserDataConverter
    {
        private UserDataConvertInfo _convertInfo;
        /// <summary>
        /// Volatile so that a cancelConvert call from another thread is seen by the lambda that
        /// copyStream polls.
        /// </summary>
        private volatile bool _cancelConverter = false;

        public event Action<int> OnConvertProgressChanged;
        public event Action<bool> OnConvertEnd;
        public event Action<string> OnMessageBoxShowed;
        public event Func<string, DialogResult> OnMessageBoxYesNoShowed;

        public eMMC_Binary(UserDataConvertInfo convertInfo)
        {
            _convertInfo = convertInfo;
        }

        public void convert()
        {
            bool retVal = false;
            FileStream sourceStream = null;
            FileStream targetStream = null;
            try
            {
                sourceStream = new FileStream(_convertInfo.SourcePath, FileMode.Open, FileAccess.Read);
                // Checked before the destination is opened, so refusing an oversized file leaves
                // any existing destination untruncated.
                if ((ulong)sourceStream.Length > _convertInfo.BufferInfo.LengthInByte)
                {
                    if (OnMessageBoxShowed != null)
                        OnMessageBoxShowed(Resources.FileSizeLargerBufferSize);
                }
                else
                {
                    targetStream = new FileStream(_convertInfo.DestinationPath, FileMode.Create, FileAccess.Write);
                    // Passing the source length lets copyStream scale its progress reports.
                    retVal = copyStream(sourceStream, sourceStream.Length, targetStream, () => _cancelConverter, OnConvertProgressChanged);
                }
            }
            catch (Exception ex)
            {
                ErrorManager.write(ex);
                if (OnMessageBoxShowed != null)
                    OnMessageBoxShowed(Resources.CreateFileError + ex.ToString());
            }
            finally
            {
                if (sourceStream != null) sourceStream.Close();
                if (targetStream != null) targetStream.Close();
            }
            // Outside the try, so the event is raised after an exception too, then with false.
            if (OnConvertEnd != null) OnConvertEnd(retVal);
        }

        public void cancelConvert()
        {
            _cancelConverter = true;
        }

        /// <summary>
        /// Copies source to target in 1 MiB blocks; totalLength only scales the progress (0 when
        /// unknown). False when cancelled.
        /// </summary>
        internal static bool copyStream(Stream source, long totalLength, Stream target, Func<bool> cancelled, Action<int> progressChanged)
        {
            // 1 MiB per read bounds memory whatever the image size.
            byte[] buffer = new byte[1024 * 1024];
            long copied = 0;
            int numRead;
            // Cancellation is checked before each read, so at most the block already in progress
            // completes after cancelConvert.
            while (!cancelled() && (numRead = source.Read(buffer, 0, buffer.Length)) > 0)
            {
                target.Write(buffer, 0, numRead);
                copied += numRead;
                // With totalLength 0 no progress is reported. A 3 MiB source reports 33, 66 and
                // 100. An empty source reports nothing and returns true.
                if (progressChanged != null && totalLength > 0)
                    progressChanged((int)(copied * 100 / totalLength));
            }
            // The flag is read again here, so a cancel arriving after the last block still yields
            // false.
            return !cancelled();
        }
    }
}
