/*
 * Finds removable USB drives that can serve as data keys, and flushes, ejects and checks the size
 * limits of the one whose root is held in _dataKeyDirectory. Subclasses set that root, and every
 * drive-specific member depends on it. The same root locates the security file, which Security
 * stores as encrypted XML. FileHash wraps a byte array so hashes can be compared and shown in
 * property grids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Management;

using System.Security.Cryptography;
using System.ComponentModel;
using System.Windows.Markup;

namespace Ipe300Common
{
    /// <summary>
    /// Abstract base, so a subclass picks and assigns _dataKeyDirectory before SecurityFilePath,
    /// the size checks, flush or eject are used.
    /// </summary>
    public abstract class DataKeyManager
    {
        public string DataKeyDirectory
        {
            get
            {
                return _dataKeyDirectory;
            }
        }

        public string SecurityFilePath
        {
            get
            {
                // The root is joined to the file name with no separator in between, so the
                // directory must already end in one, for example "E:\" giving "E:\" plus the
                // setting's file name.
                ErrorManager.assert(_dataKeyDirectory != null && _dataKeyDirectory != string.Empty, "DataKey directory not set");
                return string.Format("{0}{1}", _dataKeyDirectory, Ipe300Common.Properties.Settings.Default.SecurityFileName); 
            }
        }

        private readonly string _aesKey = "<AES_KEY>";
        private readonly string _aesIV = "<AES_IV>";

        /// <summary>
        /// Compared for equality with DriveInfo.Name in flushDataKey and ejectDataKey, so it has to
        /// be in the same drive-root form, such as "E:\", to match.
        /// </summary>
        protected string _dataKeyDirectory = null;

        public DataKeyManager()
        {
        }

        /// <summary>
        /// Collects every drive that DiskDriveInfo reports as USB and that is ready, pairing its
        /// root name with its volume label. The list is empty when no such drive is mounted.
        /// </summary>
        public List<DataKeyInfo> scanDataKey()
        {
            List<DataKeyInfo> foundDataKeyList = new List<DataKeyInfo>(); 

            System.IO.DriveInfo[] driveInfos = System.IO.DriveInfo.GetDrives();
            foreach (System.IO.DriveInfo i in driveInfos)
            {
                if (DiskDriveInfo.IsUsb(i.Name))
                {
                    // VolumeLabel is only read once IsReady is true, so drives with no medium are
                    // left out of the list.
                    if (i.IsReady) foundDataKeyList.Add(new DataKeyInfo(i.Name, i.VolumeLabel));
                }
            }

            return foundDataKeyList;
        }

        /// <summary>
        /// Sets the limit from the file system on the key's drive. FAT32 gets 4294967296 bytes, and
        /// every other format, NTFS included, keeps long.MaxValue. The test is strict, so a size of
        /// exactly 4294967296 on FAT32 is rejected.
        /// </summary>
        public bool isFileSizeLegal(long fileSize)
        {
            DriveInfo dk = new DriveInfo(_dataKeyDirectory);
            long maxFileLength = long.MaxValue;
            switch (dk.DriveFormat)
            {
                case "FAT32": // only 4294967296 bytes for FAT32
                    {
                        maxFileLength = (long)4294967296;
                        break;
                    }
                case "NTFS":
                    break;
                default:
                    break;
            }

            if (fileSize < maxFileLength)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Returns true when the requested size is more than the drive's free space, meaning the
        /// data would not fit. A size equal to the free space returns false.
        /// </summary>
        public bool isOverFreeSpace(long size)
        {
            DriveInfo dk = new DriveInfo(_dataKeyDirectory);
            if (dk.TotalFreeSpace < size)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Returns false when no USB drive has the data key's root. Otherwise it returns the result
        /// of EjectUtil.FlushUsbDrive.
        /// </summary>
        public bool flushDataKey()
        {
            bool bFlushed = false;

            System.IO.DriveInfo[] driveInfos = System.IO.DriveInfo.GetDrives();
            foreach (System.IO.DriveInfo i in driveInfos)
            {
                if (DiskDriveInfo.IsUsb(i.Name))
                {
                    if (i.Name == _dataKeyDirectory)
                        bFlushed = EjectUtil.FlushUsbDrive(_dataKeyDirectory);
                }
            }
        	
            return bFlushed;
        }
        
        /// <summary>
        /// Ejects only the USB drive whose root matches the data key. When none matches it reports
        /// through ErrorManager.fail and then returns false.
        /// </summary>
        public bool ejectDataKey()
        {
            System.IO.DriveInfo[] driveInfos = System.IO.DriveInfo.GetDrives();
            foreach (System.IO.DriveInfo i in driveInfos)
            {
                if (DiskDriveInfo.IsUsb(i.Name))
                {
                    if (i.Name == _dataKeyDirectory)
                        return EjectUtil.EjectDiskWithRootName(_dataKeyDirectory, true);
                }
            }

            ErrorManager.fail("DataKey not exist while trying to eject it");

            return false;
        }

        /// <summary>
        /// Asks WMI's Win32_ComputerSystemProduct for its instances and takes the UUID of the first
        /// one. The result stays empty when no instance is returned.
        /// </summary>
        protected string getSystemID()
        {
            string sID = string.Empty;

            ManagementClass mc = new ManagementClass("Win32_ComputerSystemProduct");
            ManagementObjectCollection mcCol = mc.GetInstances();

            foreach (ManagementObject mcObj in mcCol)
            {
                sID = mcObj.Properties["UUID"].Value.ToString();
                break;
            }

            return sID;
        }


        /////////////////////////////////////////////////////////
        // Security File Operation
        /////////////////////////////////////////////////////////

        public Security loadSecurity()
        {
            // A missing file yields null rather than an exception, so callers must handle null as
            // "no security file yet".
            if (File.Exists(SecurityFilePath) == false)
                return null;

            Security securityObj = Security.load(SecurityFilePath);

            return securityObj;
        }

        public void saveSecurity(Security security)
        {
            Security.save(security, SecurityFilePath);
        }

        /// <summary>
        /// Same as the other overload, but writes to a caller-given path instead of the one on the
        /// data key.
        /// </summary>
        public void saveSecurity(Security security, string securityFilePath)
        {
            Security.save(security, securityFilePath);
        }
    }

    // type converter is used for serialize and display :b
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class FileHash
    {
        public byte[] Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }

        private byte[] _value = null;

        public FileHash()
        {
        }

        public FileHash(byte[] value)
        {
            _value = value;
        }

        /// <summary>
        /// Compares byte by byte over this hash's length and returns false at the first mismatch.
        /// </summary>
        public bool isHashEqual(FileHash other)
        {
            for (int index = 0; index < _value.Length; index++)
            {
                if (_value[index] != other.Value[index])
                    return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Holds the lock state, project-protection flag, host ID and programmer ID list, written to
    /// disk as encrypted XML. XmlSerializer round-trips it through the public read/write
    /// properties.
    /// </summary>
    public class Security
    {
        public bool Locked
        {
            get
            {
                return _locked;
            }
            set
            {
                _locked = value;
            }
        }

        public bool ProjectProtected
        {
            get
            {
                return _projectProtected;
            }
            set
            {
                _projectProtected = value;
            }
        }

        public string HostID
        {
            get
            {
                return _hostID;
            }
            set
            {
                _hostID = value;
            }
        }

        public List<string> ProgrammerIDList
        {
            get
            {
                return _programmerIDList;
            }
            set
            {
                _programmerIDList = value;
            }
        }

        /// <summary>
        /// Defaults apply when a new object is created and to any element that is missing from a
        /// loaded file: locked, not protected, an empty host ID and an empty list.
        /// </summary>
        private bool _locked = true;
        private bool _projectProtected = false;
        private string _hostID = "";
        private List<string> _programmerIDList = new List<string>();

        public Security()
        {
        }

        /// <summary>
        /// Reads the whole file, decrypts it in one TransformFinalBlock call and deserializes the
        /// plain bytes as Security XML. A read or decrypt failure propagates as an exception.
        /// </summary>
        public static Security load(string filePath)
        {
            byte[] readBytes = null;
            using (FileStream fs = new FileStream(filePath, FileMode.Open))
            {
                readBytes = new byte[fs.Length];
                fs.Read(readBytes, 0, readBytes.Length);
            }

            byte[] decryptedBytes = null;
            using (ICryptoTransform decryptor = CryptoServiceProvider.createDecryptor())
            {
                decryptedBytes = decryptor.TransformFinalBlock(readBytes, 0, readBytes.Length);
            }

            Security securityObj = null;
            using (MemoryStream ms = new MemoryStream(decryptedBytes))
            {
                ms.Seek(0, SeekOrigin.Begin);
                System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings();
                // DTDs are prohibited and no resolver is set, so the decrypted XML cannot pull in
                // external entities or documents.
                settings.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
                settings.XmlResolver = null;
                using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(ms, settings))
                {
                    System.Xml.Serialization.XmlSerializer xs = new System.Xml.Serialization.XmlSerializer(typeof(Security));
                    securityObj = xs.Deserialize(reader) as Security;
                }
            }

            return securityObj;
        }

        /// <summary>
        /// The reverse of load. It serializes to UTF-8 XML in memory, encrypts the bytes in one
        /// block and overwrites the file.
        /// </summary>
        public static void save(Security securityObj, string filePath)
        {
            byte[] encodedBytes = null;
            using (MemoryStream memStream = new MemoryStream())
            {
                using (StreamWriter writer = new StreamWriter(memStream, System.Text.Encoding.UTF8))
                {
                    System.Xml.Serialization.XmlSerializer xs = new System.Xml.Serialization.XmlSerializer(typeof(Security));
                    xs.Serialize(writer, securityObj);
                    encodedBytes = memStream.ToArray();
                }
            }

            using (ICryptoTransform encryptor = CryptoServiceProvider.createEncryptor())
            {
                encodedBytes = encryptor.TransformFinalBlock(encodedBytes, 0, encodedBytes.Length);
            }

            using (FileStream fs = new FileStream(filePath, FileMode.Create))
            {
                fs.Write(encodedBytes, 0, encodedBytes.Length);
                // Flush(true) asks the OS to write through to the device, which matters on a USB
                // key that may be ejected right afterwards.
                fs.Flush(true);
            }
        }
    }
}
