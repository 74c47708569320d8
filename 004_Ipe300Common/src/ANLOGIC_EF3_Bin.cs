/*
 * Builds a fixed-size binary image at the destination path from a binary source file. convert
 * first fills the destination with the unused byte value up to the buffer length. It then copies
 * the source from offset 0 and also writes the source's first 16 bytes at offset 0xFF000. Both
 * stages poll a shared volatile cancel flag, OnConvertEnd reports the result, and exceptions go to
 * OnMessageBoxShowed.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Ipe300Common.Properties;

namespace Ipe300Common
{
    public class ANLOGIC_EF3_Bin : IUserDataConverter
    {
        private UserDataConvertInfo _convertInfo;

        public event Action<int> OnConvertProgressChanged;
        public event Action<bool> OnConvertEnd;
        public event Action<string> OnMessageBoxShowed;
        public event Func<string, DialogResult> OnMessageBoxYesNoShowed;


        /// <summary>
        /// Set by cancelConvert and read by both stages and the copy loop; nothing in the class
        /// clears it.
        /// </summary>
        private volatile bool _cancelConverter = false;



        public ANLOGIC_EF3_Bin(UserDataConvertInfo convertInfo)
        {
            _convertInfo = convertInfo;
        }

        #region

        /// <summary>
        /// Order matters here: startConvert opens the destination with FileMode.Open and overwrites
        /// in place, so the padding stage must first create the file at full length. On success,
        /// SourcePath is redirected to the destination image.
        /// </summary>
        public void convert()
        {
            bool resultFlag = false;

            if (createDefautBinFile())  
            {
                if (startConvert())         //[DM00567876] OSVERSIONDATA generation
                {
                    _convertInfo.SourcePath = _convertInfo.DestinationPath;
                    resultFlag = true;
                }
            }

            if (OnConvertEnd != null) OnConvertEnd(resultFlag);
        }

        public void cancelConvert()
        {
            _cancelConverter = true;
        }

        /// <summary>
        /// When the source is missing, this raises OnConvertEnd(false) itself and returns false.
        /// convert then raises OnConvertEnd(false) again, so listeners receive the end event twice
        /// in that case.
        /// </summary>
        private bool startConvert()                         //[DM00567876] OSVERSIONDATA generation
        {
            bool convertFlag = false;
            FileStream sourceFileStream = null;
            FileStream targetFileStream = null;
            try
            {
                if (!File.Exists(_convertInfo.SourcePath))
                {
                    if (OnConvertEnd != null) OnConvertEnd(convertFlag);
                    return false;
                }

                sourceFileStream = new FileStream(_convertInfo.SourcePath, FileMode.Open, FileAccess.Read);    //          Binary file which IPE reads from
                // ReadWrite without truncation, so bytes beyond the source's length keep the
                // padding value.
                targetFileStream = new FileStream(_convertInfo.DestinationPath, FileMode.Open, FileAccess.ReadWrite);        // Binary File which IPE will write to

                writeAllData(sourceFileStream, targetFileStream);

                //Write Os Version Data to a byte Array 
                // take only First 16 bytes
                byte[] osVersion = new byte[0x10];
                // Rewinding is needed because writeAllData leaves the source positioned at its
                // end.
                sourceFileStream.Position = 0;
                sourceFileStream.Read(osVersion, 0, osVersion.Length);

                //Write OS Version to ANLOGIC flash space FF000-FF010 (1MB- 0x1000 Byte)
                targetFileStream.Position = 0x100000 - 0x1000;
                targetFileStream.Write(osVersion, 0, osVersion.Length);

                // After a cancel during the copy, the 16-byte write still runs, but the result
                // stays false.
                if (!_cancelConverter) convertFlag = true;
            }
            catch (Exception ex)
            {
                if (OnMessageBoxShowed != null) OnMessageBoxShowed(Resources.FileFormatError + ex.ToString());
                System.Diagnostics.Debug.WriteLine(ex.ToString());
            }
            finally
            {
                if (sourceFileStream != null) sourceFileStream.Close();
                if (targetFileStream != null) targetFileStream.Close();
            }
            return convertFlag;
        }

        /// <summary>
        /// Creates or truncates the destination and fills it with UnusedByteValue up to
        /// BufferInfo.LengthInByte, in 1 MiB blocks plus a byte-by-byte remainder. A zero length
        /// returns true without writing anything.
        /// </summary>
        private bool createDefautBinFile()
        {

            FileStream fs = new FileStream(_convertInfo.DestinationPath, FileMode.Create, FileAccess.Write);
            

            byte[] data = null;
            BinaryWriter writer = new BinaryWriter(fs ,System.Text.Encoding.Unicode);

            bool createSuccessFlag = false;

            ulong endAddress = _convertInfo.BufferInfo.LengthInByte;

            try
            {
                ulong blockSize = 1048576;      
                data = new byte[blockSize];                                                 // Max Size 1MB
                for (int i = 0; i < data.Length; i++) data[i] = _convertInfo.UnusedByteValue;

                // The non-short-circuit & checks both the end and the cancel flag on every block.
                for (ulong address = 0; address < endAddress & !_cancelConverter; address += blockSize)            
                {
                    if ((address + blockSize) <= endAddress)                                
                    {
                        writer.Write(data, 0, data.Length);
                    }
                    else
                    {
                        for (ulong i = address; i < endAddress; i++) writer.Write(_convertInfo.UnusedByteValue);
                    }

                    if (OnConvertProgressChanged != null) OnConvertProgressChanged((int)(address * 100 / endAddress));
                }

                if (!_cancelConverter) createSuccessFlag = true;

            }
            catch (Exception ex) 
            {
                if (OnMessageBoxShowed != null) OnMessageBoxShowed(Resources.ConvertFileError + ex.ToString());
                System.Diagnostics.Debug.Write(ex.ToString());
            }

            if (writer != null) writer.Close();
            if (fs != null) fs.Close();


            return createSuccessFlag;
        }

        /// <summary>
        /// Copies the source in 1024-byte chunks, where length is the count of bytes left before
        /// each write. For a 2500-byte source, it writes 1024 (1476 left), then 1024 (452 left),
        /// then 452. The next Read returns 0 and the loop ends. Progress is the target position as
        /// a percentage of FileEndAddress. Cancel is checked after each chunk.
        /// </summary>
        private void writeAllData(FileStream sourceFileStream, FileStream targetFileStream)
        {
            long length = sourceFileStream.Length;

            byte[] buffer = new byte[1024];

            while (sourceFileStream.Read(buffer, 0, buffer.Length) != 0)
            {
                if (length <= 0) return;

                if (length > buffer.Length)
                    targetFileStream.Write(buffer, 0, buffer.Length);
                else
                    targetFileStream.Write(buffer, 0, (int)length);

                // Recomputed from the source position, so the final partial chunk writes only the
                // bytes actually remaining.
                length = sourceFileStream.Length - sourceFileStream.Position;

                //Show progress
                int convertProgressPercent = (int)(targetFileStream.Position * 100 / _convertInfo.FileEndAddress);

                if (OnConvertProgressChanged != null) OnConvertProgressChanged(convertProgressPercent);
                if (_cancelConverter) return;
            }
        }

        #endregion
    }
}
