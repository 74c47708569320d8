/*
 * Keeps two pin-enable bitmasks, one per DUT side, packing eight contact pins per byte with pin 1
 * in the lowest bit of byte 0, and moves them to and from XML. The Set methods change single
 * 1-based pins, the Get methods unpack the first 51 bits into a bool array, and ReadXml parses the
 * hex text that WriteXml produces. WriteXml emits only the DUTLeft and DUTRight children, so the
 * caller writes the ContactTable wrapper that ReadXml expects to be positioned on.
 */
using DorreVex;
using System;
using System.Xml;

namespace Ipe300Common
{
    public class ContactTable
    {
        #region private fields
        private const string _xmlNode = "ContactTable";
        private const string _xmlDutLeftTag = "DUTLeft";
        private const string _xmlDutRigthTag = "DUTRight";
        /// <summary>
        /// Number of bits GetDutLeft and GetDutRight unpack; bit 50 lives in byte 6, so each mask
        /// needs at least seven bytes.
        /// </summary>
        private const int _maxContactIO = 51; 
        /// <summary>
        /// Twenty bytes hold 160 pins by default; ReadXml replaces the array, so its length then
        /// follows the parsed text.
        /// </summary>
        private byte[] _dutLeft = new byte[20];
        private byte[] _dutRight = new byte[20];
        #endregion

        #region constructor
        public ContactTable() { }
        public ContactTable(XmlReader reader) { ReadXml(reader); }
        #endregion

        #region public properties
        public static string XmlNode { get { return _xmlNode; } }  
        public byte[] DUTLeft
        {
            get { return _dutLeft; }
            set { _dutLeft = value; }
        }
        public byte[] DUTRight
        {
            get { return _dutRight; }
            set { _dutRight = value; }
        }
        #endregion

        #region public methods
        public void SetDUTLeftPin(int pinNumber, bool enable)
        {
            // Pin numbers start at 1: pin 10 gives index 1, bit 1, flag 0x02, and pin 8 gives
            // index 0, bit 7, flag 0x80.
            int index   = (pinNumber - 1) / 8;
            int bitNo   = (byte)((pinNumber - 1) % 8);
            byte flag   = (byte)(1 << bitNo);

            if (enable)
                DUTLeft[index] |= flag;
            else
                DUTLeft[index] &= (byte)~flag;
        }

        public void SetDUTRightPin(int pinNumber, bool enable)
        {
            int index   = (pinNumber - 1) / 8;
            int bitNo   = (byte)((pinNumber - 1) % 8);
            byte flag   = (byte)(1 << bitNo);

            if (enable)
                _dutRight[index] |= flag;
            else
                _dutRight[index] &= (byte)~flag;
        }

        public bool[] GetDutLeft()
        {
            bool[] returnArray  = new bool[_maxContactIO];
            // Entry i reports pin i+1, the reverse of the pin-to-bit mapping in the setters.
            for(int i = 0; i < _maxContactIO; i++)
            {
                if ((_dutLeft[i / 8] & (1 << (i % 8))) == 0) returnArray[i] = false;
                else returnArray[i] = true;
            }
            return returnArray;
        }
        public bool[] GetDutRight()
        {
            bool[] returnArray  = new bool[_maxContactIO];
            for (int i = 0; i < _maxContactIO; i++)
            {
                if ((_dutRight[i / 8] & (1 << (i % 8))) == 0) returnArray[i] = false;
                else returnArray[i] = true;
            }
            return returnArray;
        }
        #endregion

        #region overriden methods
        public void ReadXml(XmlReader reader)
        {
            // On a wrong node the reader is not moved and both masks keep their values.
            if (reader.Name != _xmlNode)
            {
                ErrorManager.write("Can not read Node: ContactTable");
                return;
            }

            bool isEmptyElement = reader.IsEmptyElement;

            reader.ReadStartElement();

            // An empty ContactTable element keeps the current masks.
            if (isEmptyElement) return;

            char[] trimArray = { '\n', ' ' };

            // The children must come as DUTLeft then DUTRight, each holding hyphen-separated hex
            // pairs, so "01-0A-FF" becomes bytes 1, 10, 255 in a three-byte array.
            string strDutLeft   = reader.ReadElementContentAsString(_xmlDutLeftTag, "");
            strDutLeft = strDutLeft.Trim(trimArray);
            string[] strArray = strDutLeft.Split('-');
            DUTLeft = new byte[strArray.Length];
            int index = 0;
            foreach (string strVaue in strArray)
            {
                DUTLeft[index++] = (byte)Convert.ToInt32(strVaue, 16);
            }

            string strDutRight = reader.ReadElementContentAsString(_xmlDutRigthTag, "");
            strDutRight = strDutRight.Trim(trimArray);
            strArray = strDutRight.Split('-');
            DUTRight = new byte[strArray.Length];
            index = 0;

            foreach (string strVaue in strArray)
            {
                DUTRight[index++] = (byte)Convert.ToInt32(strVaue, 16);
            }

            reader.ReadEndElement();
        }
        public void WriteXml(XmlWriter writer)
        {
            // BitConverter.ToString renders each byte as two uppercase hex digits joined by
            // hyphens, the format ReadXml splits on.
            string strValue = BitConverter.ToString(_dutLeft);
            writer.WriteElementString(_xmlDutLeftTag, strValue);
            strValue = BitConverter.ToString(_dutRight);
            writer.WriteElementString(_xmlDutRigthTag, strValue);
        }
        #endregion               
    }
}
