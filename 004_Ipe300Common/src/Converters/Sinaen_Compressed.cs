/*
 * Unpacks a gzip-compressed raw image into the destination file without other changes, using the
 * block copier shared with eMMC_Binary. checkFormat recognises the file by its first three bytes.
 * convert opens the source, wraps it in a decompressing stream, creates the destination, copies
 * into it, then compares the written length with the buffer length. cancelConvert sets a flag that
 * the copier polls between blocks. Results reach the caller only through the events: a message on
 * failure, then OnConvertEnd with the outcome once every stream is closed.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using Ipe300Common.Properties;

namespace Ipe300Common
{
    /// <summary>
    /// Compressed eMMC image (FileFormat Tallalix_Compressed): a gzip stream of the raw image,
    /// unpacked unchanged to the destination like eMMC_Binary. An image that unpacks larger than
    /// the buffer is refused.
    /// </summary>
    public class Sinaen_Compressed : IUserDataConverter
    {
        private UserDataConvertInfo _convertInfo;
        /// <summary>
        /// Volatile so that a cancelConvert call on another thread is seen by the copy loop, which
        /// rereads the flag through a lambda before each block.
        /// </summary>
        private volatile bool _cancelConverter = false;

        public event Action<int> OnConvertProgressChanged;
        public event Action<bool> OnConvertEnd;
        public event Action<string> OnMessageBoxShowed;
        public event Func<string, DialogResult> OnMessageBoxYesNoShowed;

        /// <summary>
        /// Leaves _convertInfo null, so an instance built this way serves checkFormat only; convert
        /// would end in its catch block.
        /// </summary>
        public Sinaen_Compressed()
        {
        }

        public Sinaen_Compressed(UserDataConvertInfo convertInfo)
        {
            _convertInfo = convertInfo;
        }

        /// <summary>
        /// True when the file starts with the gzip signature 1F 8B and method 08 (deflate).
        /// </summary>
        public bool checkFormat(string filePath)
        {
            try
            {
                using (FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    byte[] head = new byte[3];
                    // Read can return fewer than 3 bytes for a short file; the count test makes a
                    // 0- to 2-byte file false instead of comparing zeros left in head.
                    return stream.Read(head, 0, 3) == 3 && head[0] == 0x1F && head[1] == 0x8B && head[2] == 0x08;
                }
            }
            catch (Exception ex)
            {
                ErrorManager.write(ex);
                return false;
            }
        }

        public void convert()
        {
            bool retVal = false;
            FileStream sourceStream = null;
            GZipStream unzipStream = null;
            FileStream targetStream = null;
            try
            {
                sourceStream = new FileStream(_convertInfo.SourcePath, FileMode.Open, FileAccess.Read);
                unzipStream = new GZipStream(sourceStream, CompressionMode.Decompress);
                targetStream = new FileStream(_convertInfo.DestinationPath, FileMode.Create, FileAccess.Write);
                // The unpacked length is not known beforehand, so progress is reported once at the end.
                retVal = eMMC_Binary.copyStream(unzipStream, 0, targetStream, () => _cancelConverter, null);
                // The unpacked size is only known after the copy, e.g. 600 bytes written for a
                // 512-byte buffer turns the result false and shows the message.
                if (retVal && (ulong)targetStream.Length > _convertInfo.BufferInfo.LengthInByte)
                {
                    retVal = false;
                    if (OnMessageBoxShowed != null)
                        OnMessageBoxShowed(Resources.FileSizeLargerBufferSize);
                }
                // Raised after a completed copy whether or not the size check passed; an exception
                // skips it.
                if (OnConvertProgressChanged != null)
                    OnConvertProgressChanged(100);
            }
            catch (Exception ex)
            {
                ErrorManager.write(ex);
                if (OnMessageBoxShowed != null)
                    OnMessageBoxShowed(Resources.FileFormatError + ex.ToString());
            }
            finally
            {
                // Closing in this order releases the decompressor before the file it reads, and
                // the target last.
                if (unzipStream != null) unzipStream.Close();
                if (sourceStream != null) sourceStream.Close();
                if (targetStream != null) targetStream.Close();
            }
            // Outside the try, so OnConvertEnd is raised after an exception too, then with false.
            if (OnConvertEnd != null) OnConvertEnd(retVal);
        }

        public void cancelConvert()
        {
            _cancelConverter = true;
        }
    }
}
