/*
 * Holds descriptive and integrity data as one serializable SocketCommand subclass: programmer
 * model, firmware, software and project versions, manufacturer and device strings, a checksum and
 * CRC values, an MD5 string, a timeout and a bank layout. Each value sits in a private field
 * behind a plain get/set property with no validation, and the object is only filled through those
 * setters because there is no constructor taking values. [Serializable] lets these private fields
 * be serialized together. log() turns most of the values into one comma-separated line that begins
 * with the fixed name from ToString().
 */
using System;

namespace Ipe300Communication
{
    [Serializable]
    public class AckBasicInfo : SocketCommand
    {
        /// <summary>
        /// log() writes the model's ToString() result first, so ProgrammerModel has to be set
        /// before log() runs.
        /// </summary>
        private ProgrammerModel _programmerModel;
        /// <summary>
        /// log() calls ToString() on this field and on _softwareVersion, so both need a non-null
        /// System.Version before logging. _projectVersion is passed to string.Format as is, so a
        /// null project version prints as an empty value.
        /// </summary>
        private System.Version _firmwareVersion;
        private System.Version _softwareVersion;
        private string _manufacturer;
        private string _device;
        private string _top;
        /// <summary>
        /// Checksum, CRC16 and CRC32 are logged in decimal, not hex; for example a CRC16 of 0xBEEF
        /// prints as "CRC16 : 48879, ".
        /// </summary>
        private UInt64 _checksum;
        private UInt16 _crc16;
        private UInt32 _crc32;
        /// <summary>
        /// SpareCRC16, SpareCRC32, MD5 and ProjectName are carried but never written by log().
        /// </summary>
        private UInt16 _sparecrc16;
        private UInt32 _sparecrc32;
        private string _md5;

        private string _projectName;
        private System.Version _projectVersion;

        private UInt16 _timeout;
        /// <summary>
        /// TotalBank and DutPerBank are bytes, so each can only hold 0 to 255.
        /// </summary>
        private byte _totalBank;
        private byte _dutPerBank;

        public ProgrammerModel ProgrammerModel
        {
            get { return _programmerModel; }
            set { _programmerModel = value; }
        }

        public System.Version FirmwareVersion
        {
            get { return _firmwareVersion; }
            set { _firmwareVersion = value; }
        }

        public System.Version SoftwareVersion
        {
            get { return _softwareVersion; }
            set { _softwareVersion = value; }
        }

        public string Manufacturer
        {
            get { return _manufacturer; }
            set { _manufacturer = value; }
        }

        public string Device
        {
            get { return _device; }
            set { _device = value; }
        }

        public string TOP
        {
            get { return _top; }
            set { _top = value; }
        }

        public UInt64 Checksum
        {
            get { return _checksum; }
            set { _checksum = value; }
        }

        public UInt16 CRC16
        {
            get { return _crc16; }
            set { _crc16 = value; }
        }

        public UInt32 CRC32
        {
            get { return _crc32; }
            set { _crc32 = value; }
        }

        public UInt16 SpareCRC16
        {
            get { return _sparecrc16; }
            set { _sparecrc16 = value; }
        }

        public UInt32 SpareCRC32
        {
            get { return _sparecrc32; }
            set { _sparecrc32 = value; }
        }

        public string MD5
        {
            get { return _md5; }
            set { _md5 = value; }
        }

        public string ProjectName
        {
            get { return _projectName; }
            set { _projectName = value; }
        }

        public System.Version ProjectVersion
        {
            get { return _projectVersion; }
            set { _projectVersion = value; }
        }

        public UInt16 Timeout
        {
            get { return _timeout; }
            set { _timeout = value; }
        }

        public byte TotalBank
        {
            get { return _totalBank; }
            set { _totalBank = value; }
        }

        public byte DutPerBank
        {
            get { return _dutPerBank; }
            set { _dutPerBank = value; }
        }

        /// <summary>
        /// Every segment ends in ", ", so the line has a trailing separator. The manufacturer and
        /// device are joined by two spaces, e.g. "Device : M  D, ".
        /// </summary>
        public override string log()
        {
            string output = string.Empty;
            output = string.Format("{0} : ", ToString());
            output += string.Format("Model : {0}, ", _programmerModel.ToString());
            output += string.Format("Device : {0}  {1}, ", _manufacturer, _device);
            output += string.Format("ProjectVersion : {0}, ", _projectVersion);
            output += string.Format("FirmwareVersion : {0}, ", _firmwareVersion.ToString());
            output += string.Format("SoftwareVersion : {0}, ", _softwareVersion.ToString());
            output += string.Format("TOP : {0}, ", _top);
            output += string.Format("Checksum : {0}, ", _checksum);
            output += string.Format("CRC16 : {0}, ", _crc16);
            output += string.Format("CRC32 : {0}, ", _crc32);
            output += string.Format("Timeout : {0}, ", _timeout);
            output += string.Format("TotalBank : {0}, ", _totalBank);
            output += string.Format("DutPerBank : {0}, ", _dutPerBank);
            return output;
        }

        /// <summary>
        /// Fixed name that log() uses as the prefix of its output line.
        /// </summary>
        public override string ToString()
        {
            return "AckBasicInfo";
        }
    }
}
