/*
 * Turns a Fusion Digital Power Designer XML project into a fixed-size binary image. convert()
 * first builds or reuses the destination file filled with the unused byte value, then
 * startConvert() reopens it and Data_Parsing_Write() overwrites its start with USER_DATA blocks
 * followed by byte-reversed VOUT_MAX values. The volatile cancel flag is shared by both steps and
 * by the prompts raised during parsing. Progress, messages and yes/no questions go out through
 * events, so the caller decides how to show them. checkFormat() is a static test that a file has
 * the expected creator keyword and a supported part ID.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;

namespace Ipe300Common
{
    /// <summary>
    /// Converter for Fusion project XML; needs the UserDataConvertInfo constructor, because
    /// convert() reads paths, buffer length and unused byte from it.
    /// </summary>
    public class TI_XML_FUSION : IUserDataConverter // IUserDataConverter (UserDataConverter) Interface need to be implemented
    {
        #region Test run area


        private static string _xmlCreator = "Creator";
        /// <summary>
        /// Must appear as a substring of the Creator element text, and within the first 10 lines of
        /// the file for checkFormat() to go on to parse it.
        /// </summary>
        private static string FusionKeyWord = "Texas Instruments Fusion Digital Power Designer";

        private static string _xmlProjecData = "ProjectData";
        #endregion


       

        /// <summary>
        /// Set only by the second constructor; with the parameterless one it stays null, and
        /// convert() then throws on first use.
        /// </summary>
        UserDataConvertInfo _convertInfo;

        #region IUserDataConverter methods
        public TI_XML_FUSION()
        {
        }

        public TI_XML_FUSION(UserDataConvertInfo convertInfo)
        {
            _convertInfo = convertInfo;
        }

        /// <summary>
        /// Each event is raised only when it has a subscriber; with no OnMessageBoxYesNoShowed
        /// handler the answer stays DialogResult.None, which parsing treats as "continue".
        /// </summary>
        public event Action<int> OnConvertProgressChanged;
        public event Action<bool> OnConvertEnd;
        public event Action<string> OnMessageBoxShowed;
        public event Func<string, DialogResult> OnMessageBoxYesNoShowed;

        /// <summary>
        /// Volatile so a cancelConvert() call from another thread is seen by the fill loop and the
        /// checks between steps.
        /// </summary>
        private volatile bool _cancelConverter = false;
        /// <summary>
        /// Steps must run in this order: the destination file has to exist before startConvert()
        /// opens it with FileMode.Open. OnConvertEnd fires whether or not the steps succeed.
        /// </summary>
        public void convert()
        {
            bool successed = false;

            if (createDefautBinFile())
            {
                if (startConvert())
                {
                    // After success the converted binary becomes the source, so later consumers of
                    // _convertInfo read the image rather than the XML.
                    _convertInfo.SourcePath = _convertInfo.DestinationPath;
                    successed = true;
                }
            }

            if (OnConvertEnd != null) OnConvertEnd(successed);
        }

        public void cancelConvert()
        {
            _cancelConverter = true;
        }

        #endregion


        #region private Convert Steps

        /// <summary>
        /// Opens the prepared file and runs the parser on it; an exception from opening or parsing
        /// is shown through OnMessageBoxShowed and leaves the result false.
        /// </summary>
        private bool startConvert()
        {
            bool successed = false;

            FileStream targetFileStream = null;
            try
            {
                // Open without truncation keeps the prefilled unused bytes beyond the area the
                // parser overwrites.
                targetFileStream = new FileStream(_convertInfo.DestinationPath, FileMode.Open, FileAccess.Write);

                if (!_cancelConverter)
                successed = Data_Parsing_Write(
                    targetFileStream
                    , _convertInfo.SourcePath);
                // A false return from parsing means the XML was not a usable Fusion project; the
                // format error is reported and the cancel flag set.
                if (!successed)
                {
                    if (OnMessageBoxShowed != null) OnMessageBoxShowed(Properties.Resources.FileFormatError);
                    _cancelConverter = true;
                }
                
                // A set cancel flag reports progress back to 0.
                if (!_cancelConverter) successed = true;
                else if (OnConvertProgressChanged != null) OnConvertProgressChanged(0);
            }
            catch (Exception ex)
            {
                if (OnMessageBoxShowed != null) OnMessageBoxShowed(Properties.Resources.CreateFileError + ex.ToString());
            }
            finally
            {
                if(targetFileStream!=null) targetFileStream.Close();
            }


            return successed;
        }


        /// <summary>
        /// Create a binary file and fill it with unused byte value. 
        /// </summary>
        private bool createDefautBinFile()
        {
            // An existing file with a "don't care" unused byte is reused as is, skipping the fill.
            if (File.Exists(_convertInfo.DestinationPath))
                if (_convertInfo.UnusedByte == FileUnusedByte.DontCare)
                    return true;

            // Created outside the try block, so failing to create the file propagates to the
            // caller of convert().
            FileStream fs = new FileStream(_convertInfo.DestinationPath, FileMode.Create, FileAccess.Write);
            BinaryWriter bw = new BinaryWriter(fs, System.Text.Encoding.Unicode);
            bool successed = false;

            ulong byteCount = _convertInfo.BufferInfo.LengthInByte;

            try
            {
                // Fills in 1 MiB chunks. With a 2.5 MiB buffer: full chunks at i = 0 and 1 MiB,
                // then at i = 2 MiB the else branch writes the remaining 0.5 MiB byte by byte;
                // progress reports 0, 40 and 80.
                ulong size = 1 * 1024 * 1024;
                byte[] writeArr = new byte[size];
                ulong i = 0;

                for (int j = 0; j < writeArr.Length; j++)
                    writeArr[j] = _convertInfo.UnusedByteValue;

                    while ((i < byteCount) & !_cancelConverter)
                    {
                        if ((i + size) <= byteCount)
                        {
                            bw.Write(writeArr);
                        }
                        else
                        {
                            // Last partial chunk: writes exactly byteCount - i bytes so the file
                            // length equals LengthInByte.
                            for (ulong j = i; j < byteCount; j++)
                                bw.Write(_convertInfo.UnusedByteValue);
                        }

                        // Reported before i advances, so the value shown is the share already
                        // written at loop start.
                        if (OnConvertProgressChanged != null) OnConvertProgressChanged((int)(i * 100 / byteCount));
                        i += size;
                    }
                // A cancel during the fill returns false, which stops convert() before parsing.
                if (!_cancelConverter) successed = true;
            }
            catch (Exception ex)
            {
                if (OnMessageBoxShowed != null) OnMessageBoxShowed(Properties.Resources.ConvertFileError + ex.ToString());
            }

            bw.Close();
            fs.Close();

            return successed;
        }
        
        #endregion

        #region CalretecFusion Parser
        /// <summary>
        /// Returns false when the file is not XML or lacks the ProjectData root, the Creator
        /// element or the Fusion keyword. Otherwise it reads the first device's parameters into a
        /// Settings object and writes them at the start of the stream. Missing child elements or
        /// non-numeric text throw, and startConvert() catches and reports them.
        /// </summary>
        private bool Data_Parsing_Write(FileStream targetFileStream, string filePath)
        {
            XmlDocument doc = new XmlDocument();
            // No resolver, so DTDs and external entities referenced by the file are not fetched.
            doc.XmlResolver = null;
            try
            {
                doc.Load(filePath);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception Occured during loading XML file, should be loading none-xml file.");
                ErrorManager.write(ex);
                return false;
            }
            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            XmlNode root = doc.SelectSingleNode(_xmlProjecData);
            if(root == null) return false;
            XmlNode rootCreator = root.SelectSingleNode(_xmlCreator);
            if (rootCreator == null) return false;
            if (!rootCreator.InnerText.Contains(FusionKeyWord)) return false;

            XmlNode deviceList = root.SelectSingleNode("Devices");

            // Only the first Device element under Devices is read.
            XmlNode deviceN = deviceList.SelectSingleNode("Device").SelectSingleNode("Parameters");

            TI_FUSION_TYPE01.Settings dev = new TI_FUSION_TYPE01.Settings();

            byte[] InputArray = new byte[TI_FUSION_TYPE01.USER_DATA_BYTES];
            byte[] InputArray0 = new byte[TI_FUSION_TYPE01.USER_DATA_BYTES];
            // Every USER_DATA slot starts with address 0 and the same shared array instance;
            // filling that array below therefore also fills every default slot.
            for (int i = 0; i < TI_FUSION_TYPE01.USER_DATA_TOTAL; i++) dev.USER_DATA.Add(i, new Tuple<int, byte[]>(0, InputArray));
            
            dev.VOUT_MAX.Add(0, new byte[] { _convertInfo.UnusedByteValue, _convertInfo.UnusedByteValue });
            dev.VOUT_MAX.Add(1, new byte[] { _convertInfo.UnusedByteValue, _convertInfo.UnusedByteValue });
            for (int i = 0; i < TI_FUSION_TYPE01.USER_DATA_BYTES; i++)
            {
                InputArray[i] = _convertInfo.UnusedByteValue;
                InputArray0[i] = _convertInfo.UnusedByteValue;
            }

            // Each parameter is skipped unless it has both Page and ID children; Page is parsed as
            // decimal and used as the VOUT_MAX key.
            foreach (XmlNode dN in deviceN)
            {
                XmlNode PgN_node = dN.SelectSingleNode("Page");
                if (PgN_node == null) continue;
                int PageN = Convert.ToInt32(PgN_node.InnerText);

                if (dN.SelectSingleNode("ID") == null) continue;
                
                string Location = dN.SelectSingleNode("ID").InnerText;

                if (Location.StartsWith("USER_DATA_"))
                {
                    // The index is the number after the prefix, e.g. ID "USER_DATA_07" gives slot
                    // 7.
                    int Location_Index = Convert.ToInt32(Location.Replace("USER_DATA_", ""));

                    int address = Convert.ToInt32(dN.SelectSingleNode("Code").InnerText);
                    string tHex = dN.SelectSingleNode("ValueText").InnerText;
                    

                    // ValueText must hold exactly two hex digits per USER_DATA byte; otherwise the
                    // user is asked whether to continue.
                    if (tHex.Length != TI_FUSION_TYPE01.USER_DATA_BYTES * 2)
                    {
                        DialogResult res = DialogResult.None;
                        if (OnMessageBoxYesNoShowed != null)
                            res = OnMessageBoxYesNoShowed(
                                string.Format(
                                "Bytes of USER_DATA_" + Location_Index.ToString().PadLeft(2, '0') +
                                " is not " + TI_FUSION_TYPE01.USER_DATA_BYTES + "bytes.\n" +
                                "(Data = [" + tHex + "])\n" +
                                Properties.Resources.ContinueWithThisFile
                                ));

                        // No or Cancel sets the cancel flag and leaves the parameter loop; entries
                        // already parsed are still written.
                        if (res == DialogResult.No || res == DialogResult.Cancel)
                        {
                            _cancelConverter = true;
                            break;
                        }

                        string logMsg = 
                            "\n\t\tTI_XML_FUSION format Incorrect: bytes insufficient at USERDATA["
                            + Location_Index + "]:["
                            + tHex +
                            "]\n\t\tUser Pressed Yes, chose to continue using the file.";
                        LogManager.write(logMsg);
                        // Left-padding with '0' only lengthens short text; longer text is handled
                        // by taking the first USER_DATA_BYTES bytes below.
                        tHex = tHex.PadLeft(TI_FUSION_TYPE01.USER_DATA_BYTES * 2, '0');

                    }
                    byte[] tByte = Utility.HexStringToByteArray(tHex);

                    if (tByte.Length >= TI_FUSION_TYPE01.USER_DATA_BYTES)
                    {
                        dev.USER_DATA[Location_Index] = new Tuple<int, byte[]>(
                            address,
                            tByte.Take(TI_FUSION_TYPE01.USER_DATA_BYTES).ToArray());
                    }
                    else if (tByte.Length < TI_FUSION_TYPE01.USER_DATA_BYTES)
                    {
                        // Shorter results keep their bytes at the front and fill the tail with the
                        // unused byte value.
                        byte[] tByteFixed = new byte[TI_FUSION_TYPE01.USER_DATA_BYTES];
                        Array.Copy(tByte, tByteFixed, tByte.Length);
                        for (int i = tByte.Length; i < tByteFixed.Length; i++)
                        {
                            tByteFixed[i] = _convertInfo.UnusedByteValue;
                        }

                        dev.USER_DATA[Location_Index] = new Tuple<int, byte[]>(
                            address,
                            tByteFixed);
                    }
                }
                else if (Location.StartsWith("VOUT_MAX"))
                {
                    int address = Convert.ToInt32(dN.SelectSingleNode("Code").InnerText);
                    // Taken from the Hex attribute of ValueEncoded with any "0x" removed; the Code
                    // value read above is not used for VOUT_MAX.
                    string hex = dN.SelectSingleNode("ValueEncoded").Attributes.GetNamedItem("Hex").InnerText.Replace("0x", "");
                    // Only text shorter than two hex digits per VOUT_MAX byte prompts; longer text
                    // is converted whole.
                    if (hex.Length < TI_FUSION_TYPE01.VOUT_MAX_BYTES * 2)
                    {
                        DialogResult res = DialogResult.None;
                        if (OnMessageBoxYesNoShowed != null)
                            res = OnMessageBoxYesNoShowed(
                                string.Format(
                                "Bytes of VOUT_MAX of page["
                                + PageN + "] is not " 
                                + TI_FUSION_TYPE01.VOUT_MAX_BYTES +
                                "bytes.\n" +
                                "(Data = " + hex + ")\n"+
                                Properties.Resources.ContinueWithThisFile
                                ));

                        if (res == DialogResult.No || res == DialogResult.Cancel)
                        {
                            _cancelConverter = true;
                            break;
                        }

                        string logMsg =
                            "\n\t\tTI_XML_FUSION format Incorrect: bytes insufficient at VOUT_MAX of page["
                            + PageN + "]=["
                            + hex + 
                            "]\n\t\tUser Pressed Yes, chose to continue using the file.";
                        LogManager.write(logMsg);
                        hex = hex.PadLeft(TI_FUSION_TYPE01.VOUT_MAX_BYTES * 2, '0');

                    }

                    byte[] Hex = Utility.HexStringToByteArray(hex);
                    // Stored by page number, replacing the unused-byte default for pages 0 and 1.
                    dev.VOUT_MAX[PageN] = Hex;
                }
            }

            // Layout from offset 0: the first 13 USER_DATA entries back to back, each at its own
            // array length, then VOUT_MAX pages 0 to VOUT_MAX_TOTAL - 1.
            targetFileStream.Position = 0;
            for (int i = 0; i < 13; i++)
            {
                targetFileStream.Write(dev.USER_DATA[i].Item2, 0, dev.USER_DATA[i].Item2.Length);
            }

            for (int i = 0; i < TI_FUSION_TYPE01.VOUT_MAX_TOTAL; i++)
            {
                // Each VOUT_MAX value is written with its bytes in the reverse of the order
                // HexStringToByteArray returned.
                targetFileStream.Write(dev.VOUT_MAX[i].Reverse().ToArray(), 0, dev.VOUT_MAX[i].Length);
            }
            return true;
        }

        /// <summary>
        /// Cheap text scan first, full XML load only if the keyword appears; then the first
        /// device's PartID must match a supported TYPE01 ID.
        /// </summary>
        public static bool checkFormat(string filePath)
        {
            int counter = 0;
            string currLine;
            bool matched = false;
            StreamReader file = new StreamReader(filePath);
            while ((currLine = file.ReadLine()) != null && counter < 10)
            {
                if (currLine.Contains(FusionKeyWord))
                {
                    matched = true;
                    break;
                }
                counter++;
            }
            file.Close();
            if (!matched) return false;

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            try
            {
                doc.Load(filePath);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception Occured during loading XML file, should be loading none-xml file.");
                ErrorManager.write(ex);
                return false;
            }

            try
            {
                XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
                XmlNode root = doc.SelectSingleNode(_xmlProjecData);
                if (root == null) return false;
                XmlNode rootCreator = root.SelectSingleNode(_xmlCreator);
                if (rootCreator == null) return false;
                // Any missing element in this chain throws, which the catch below logs and turns
                // into false.
                string partID = root.SelectSingleNode("Devices").SelectSingleNode("Device").SelectSingleNode("PartID").InnerText;
                Console.WriteLine(partID);
                foreach (string partType in TI_FUSION_TYPE01.TYPE01_PartIDs)
                {
                    // Matches in either direction, so a PartID that contains a supported ID, or is
                    // contained in one, is accepted.
                    if (partType.Contains(partID) || partID.Contains(partType))
                    {
                        return true;
                    }
                }

            }
            catch (Exception ex)
            {
                LogManager.write("Exception Occured during CheckFormat(TI_XML_FUSION). node keyword incorrect: " + filePath);
                ErrorManager.write(ex);
                return false;
            }

            return false;
            
        }
        #endregion

    }
}
