/*
 * Copies a window of a binary file into the buffer image file without parsing any records. convert
 * checks the file size and both start addresses against the buffer, then startConvert writes
 * leading blanks, the copied bytes and trailing blanks, reporting progress as a share of the
 * buffer length. cancelConvert sets a flag that each write loop checks, and convert ends by
 * raising OnConvertEnd with the outcome, which is false on cancel, refusal or error.
 * ITE_IT6xxx_Bin adds a content check that tells raw binaries from text files.
 */
using System;
using System.IO;
using System.Windows.Forms;
using DorreVex;
using Ipe300Common.Properties;

namespace Ipe300Common
{
    /// <summary>
    /// Copies a binary file into the buffer image: blank bytes up to BufferStartAddress, the file
    /// window from FileStartAddress to FileEndAddress (to the file end when FileEndAddress is not
    /// above the start), then blank bytes up to LengthInByte. With DontCare blanks an existing image
    /// of the buffer length is kept and only the window is written over it.
    /// </summary>
    public class Binary : IUserDataConverter
    {
        private UserDataConvertInfo _convertInfo;
        /// <summary>
        /// Volatile so that a cancel set from another thread is seen by the running loops; nothing
        /// resets it.
        /// </summary>
        private volatile bool _cancelConverter = false;

        public event Action<int> OnConvertProgressChanged;
        public event Action<bool> OnConvertEnd;
        public event Action<string> OnMessageBoxShowed;
        public event Func<string, DialogResult> OnMessageBoxYesNoShowed;

        public Binary(UserDataConvertInfo convertInfo)
        {
            _convertInfo = convertInfo;
        }

        public void convert()
        {
            bool retVal = false;
            DialogResult result = DialogResult.OK;
            FileInfo fileInfo = new FileInfo(_convertInfo.SourcePath);

            // A file longer than the buffer only gets a warning: OK goes on and the copy is cut at
            // the buffer end, while Cancel ends with false.
            if ((ulong)fileInfo.Length > _convertInfo.BufferInfo.LengthInByte)
                result = MessageBox.Show(Resources.FileSizeLargerBufferSize, Resources.Warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);

            if (result == DialogResult.OK)
            {
                // A start equal to the file length passes this check and copies nothing, because
                // the copy length then works out to 0.
                if ((long)_convertInfo.FileStartAddress > fileInfo.Length)
                    MessageBox.Show(Resources.FileStartOutOfRange, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                else if ((ulong)_convertInfo.BufferStartAddress > _convertInfo.BufferInfo.LengthInByte)
                    MessageBox.Show(Resources.BufferStartOutOfRange, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                else
                    retVal = startConvert();
            }

            if (OnConvertEnd != null) OnConvertEnd(retVal);
        }

        public void cancelConvert()
        {
            _cancelConverter = true;
        }

        private bool startConvert()
        {
            bool retVal = false;
            FileStream sourceStream = null;
            FileStream targetStream = null;
            long length = (long)_convertInfo.BufferInfo.LengthInByte;
            long bufferStart = (long)_convertInfo.BufferStartAddress;
            long fileStart = (long)_convertInfo.FileStartAddress;
            // Data moves in 1 MiB blocks, and the blank block of the same size is filled once with
            // the unused byte value.
            byte[] buffer = new byte[1024 * 1024];
            byte[] unusedBuffer = new byte[buffer.Length];
            for (int i = 0; i < unusedBuffer.Length; i++)
                unusedBuffer[i] = _convertInfo.UnusedByteValue;

            try
            {
                // The old image is kept only with DontCare and a destination of exactly the buffer
                // length; otherwise FileMode.Create truncates it and the blanks rebuild it.
                bool keepImage = _convertInfo.UnusedByte == FileUnusedByte.DontCare && File.Exists(_convertInfo.DestinationPath)
                    && new FileInfo(_convertInfo.DestinationPath).Length == length;
                sourceStream = new FileStream(_convertInfo.SourcePath, FileMode.Open, FileAccess.Read);
                targetStream = new FileStream(_convertInfo.DestinationPath, keepImage ? FileMode.Open : FileMode.Create, FileAccess.Write);

                if (!keepImage)
                    writeBlank(targetStream, 0, bufferStart, unusedBuffer);

                long fileEnd = (long)_convertInfo.FileEndAddress;
                // An end at or below the start, or past the file, means the file end:
                // FileEndAddress 0 with a 3000-byte file gives fileEnd 2999.
                if (fileEnd <= fileStart || fileEnd >= sourceStream.Length)
                    fileEnd = sourceStream.Length - 1;
                // The copy stops at the window end or the buffer end, whichever comes first: a
                // window from 0x100 to 0x1FF is 256 bytes, but with a 0x1000-byte buffer and
                // BufferStartAddress 0xF80 only 0x80 = 128 bytes fit.
                long copyLength = Math.Min(fileEnd - fileStart + 1, length - bufferStart);

                sourceStream.Position = fileStart;
                targetStream.Position = bufferStart;
                long copied = 0;
                while (copied < copyLength && !_cancelConverter)
                {
                    // The cast stays in range because the count never exceeds the 1 MiB block.
                    int numRead = sourceStream.Read(buffer, 0, (int)Math.Min(buffer.Length, copyLength - copied));
                    if (numRead == 0)
                        break;
                    targetStream.Write(buffer, 0, numRead);
                    copied += numRead;
                    if (OnConvertProgressChanged != null)
                        OnConvertProgressChanged((int)((bufferStart + copied) * 100 / length));
                }

                if (!keepImage)
                    writeBlank(targetStream, bufferStart + copied, length, unusedBuffer);

                if (!_cancelConverter)
                    retVal = true;
            }
            catch (Exception ex)
            {
                // The error is logged and reported through OnMessageBoxShowed when a handler is
                // attached, and the result stays false.
                ErrorManager.write(ex);
                if (OnMessageBoxShowed != null)
                    OnMessageBoxShowed(Resources.CreateFileError + ex.ToString());
            }
            finally
            {
                if (sourceStream != null) sourceStream.Close();
                if (targetStream != null) targetStream.Close();
            }
            return retVal;
        }

        private void writeBlank(FileStream targetStream, long from, long to, byte[] unusedBuffer)
        {
            // Nothing is written when from is not below to, and the last block is cut to the
            // remaining byte count.
            targetStream.Position = from;
            for (long address = from; address < to && !_cancelConverter; address += unusedBuffer.Length)
            {
                targetStream.Write(unusedBuffer, 0, (int)Math.Min(unusedBuffer.Length, to - address));
                if (OnConvertProgressChanged != null)
                    OnConvertProgressChanged((int)(address * 100 / (long)_convertInfo.BufferInfo.LengthInByte));
            }
        }

        /// <summary>
        /// A binary file spans addresses 0 to its length - 1; false for an empty file.
        /// </summary>
        public static bool getMinMaxAddress(string filePath, ref ulong fileStartAddress, ref ulong fileEndAddress)
        {
            FileInfo fileInfo = new FileInfo(filePath);
            // For an empty file both ref values are left unchanged.
            if (fileInfo.Length == 0)
                return false;
            fileStartAddress = 0;
            fileEndAddress = (ulong)fileInfo.Length - 1;
            return true;
        }
    }

    /// <summary>
    /// Firmware image of ITE IT6xxx parts, copied as a binary file.
    /// </summary>
    public class ITE_IT6xxx_Bin : Binary
    {
        public ITE_IT6xxx_Bin(UserDataConvertInfo convertInfo)
            : base(convertInfo)
        {
        }

        /// <summary>
        /// An IT6xxx image is a raw binary: not empty and holding bytes that are not text (a zero
        /// or another control byte other than tab, CR and LF) in its first 4 KiB.
        /// </summary>
        public static bool checkFormat(string filePath)
        {
            try
            {
                // A file that cannot be opened or read is logged and counted as not this format.
                using (FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    byte[] head = new byte[4096];
                    int numRead = stream.Read(head, 0, head.Length);
                    // Only the bytes actually read are checked, so an empty file, or one whose
                    // first 4096 bytes are all text such as an Intel HEX file, returns false.
                    for (int i = 0; i < numRead; i++)
                    {
                        if ((head[i] < 0x20 && head[i] != 0x09 && head[i] != 0x0A && head[i] != 0x0D) || head[i] == 0x7F)
                            return true;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorManager.write(ex);
            }
            return false;
        }
    }

    /// <summary>
    /// Firmware image of IntelliGo parts, copied as a binary file.
    /// </summary>
    public class IntelliGo_Bin : Binary
    {
        public IntelliGo_Bin(UserDataConvertInfo convertInfo)
            : base(convertInfo)
        {
        }
    }
}
