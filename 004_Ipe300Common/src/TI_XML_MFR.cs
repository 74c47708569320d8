/*
 * Reads a factory script XML and writes the same binary layout as the Fusion converter: USER_DATA
 * blocks followed by byte-reversed VOUT_MAX values over a file prefilled with the unused byte.
 * convert() builds or reuses the filled destination file, then startConvert() runs
 * Data_Parsing_Write(), which walks each supported device's "Confirm_ID_Program_NVM" tasks. Within
 * those tasks, a command byte of 0 with a data value selects the page for the next VOUT_MAX write.
 * All other command/hex pairs fill USER_DATA by address. A volatile flag shared by these steps
 * carries cancellation, and the static checkFormat() decides whether a file belongs to this
 * converter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.IO;
using System.Windows.Forms;

namespace Ipe300Common
{
    /// <summary>
    /// Factory-script converter; must be built with the UserDataConvertInfo constructor, since
    /// every conversion step reads _convertInfo.
    /// </summary>
    public class TI_XML_MFR : IUserDataConverter // IUserDataConverter (UserDataConverter) Interface need to be implemented
    {
        #region Test run area
        /// <summary>
        /// Root element name, and also one of the two words checkFormat() looks for
        /// case-insensitively in the file's first lines.
        /// </summary>
        static string MFRKEYWORD0 = "FactoryScript";
        static string MFRKEYWORD1 = "FactoryDeviceScript";


        #endregion
        
        UserDataConvertInfo _convertInfo;

        #region IUserDataConverter methods
        public TI_XML_MFR()
        {
        }

        public TI_XML_MFR(UserDataConvertInfo convertInfo)
        {
            _convertInfo = convertInfo;
        }

        public event Action<int> OnConvertProgressChanged;
        public event Action<bool> OnConvertEnd;
        public event Action<string> OnMessageBoxShowed;
        public event Func<string, DialogResult> OnMessageBoxYesNoShowed;
        
        /// <summary>
        /// Volatile so cancelConvert() from another thread stops the fill loop and is seen between
        /// steps.
        /// </summary>
        private volatile bool _cancelConverter = false;
        /// <summary>
        /// The file must be created and filled before startConvert() opens it with FileMode.Open;
        /// OnConvertEnd fires with the overall result.
        /// </summary>
        public void convert()
        {
            bool successed = false;

            if (createDefautBinFile())
            {
                if (startConvert())
                {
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


        static List<string> _xpvFilePathList = new List<string>();
        // Octet table
        static Dictionary<string, string> _octetTable = new Dictionary<string, string>();


        #region private Convert Steps

        /// <summary>
        /// Exceptions from opening or parsing are reported through OnMessageBoxShowed and leave the
        /// result false.
        /// </summary>
        private bool startConvert()
        {
            bool successed = false;

            FileStream targetFileStream = null;
            try
            {
                // Opened without truncation, so bytes past the written area keep the unused byte
                // value.
                targetFileStream = new FileStream(_convertInfo.DestinationPath, FileMode.Open, FileAccess.Write);

                if (!_cancelConverter)
                {
                    successed = Data_Parsing_Write(targetFileStream, _convertInfo.SourcePath);
                    // The finally block closes the stream again; closing a FileStream twice has no
                    // further effect.
                    targetFileStream.Close();
                }

                if (!successed)
                {
                    if (OnMessageBoxShowed != null) OnMessageBoxShowed(Properties.Resources.FileFormatError);
                    _cancelConverter = true;
                }

                if (!_cancelConverter) successed = true;
                else if (OnConvertProgressChanged != null) OnConvertProgressChanged(0);
            }
            catch (Exception ex)
            {
                if (OnMessageBoxShowed != null) OnMessageBoxShowed(Properties.Resources.CreateFileError + ex.ToString());
            }
            finally
            {
                if (targetFileStream != null) targetFileStream.Close();
            }


            return successed;
        }


        /// <summary>
        /// Create a binary file and fill it with unused byte value. 
        /// </summary>
        private bool createDefautBinFile()
        {
            // An existing file with a "don't care" unused byte is reused without refilling.
            if (File.Exists(_convertInfo.DestinationPath))
                if (_convertInfo.UnusedByte == FileUnusedByte.DontCare)
                    return true;

            FileStream fs = new FileStream(_convertInfo.DestinationPath, FileMode.Create, FileAccess.Write);
            BinaryWriter bw = new BinaryWriter(fs, System.Text.Encoding.Unicode);
            bool successed = false;

            ulong byteCount = _convertInfo.BufferInfo.LengthInByte;

            try
            {
                // 1 MiB chunks with a byte-by-byte tail. For a 2.5 MiB buffer, full chunks are
                // written at 0 and 1 MiB, then 0.5 MiB singly; progress reports 0, 40 and 80.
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
                        for (ulong j = i; j < byteCount; j++)
                            bw.Write(_convertInfo.UnusedByteValue);
                    }

                    if (OnConvertProgressChanged != null) OnConvertProgressChanged((int)(i * 100 / byteCount));
                    i += size;
                }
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


        /// <summary>
        /// Returns false when the XML cannot be loaded, the FactoryScript root is absent, a
        /// matching device lacks the NVM task group, or no device has a supported Part_ID. Other
        /// missing elements throw and are reported by startConvert().
        /// </summary>
        private bool Data_Parsing_Write(FileStream targetFileStream, string filePath)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            try
            {
                doc.Load(filePath);
            }
            catch(Exception ex)
            {
                Console.WriteLine("Exception Occured during loading XML file, should be loading none-xml file.");
                ErrorManager.write(ex);
                return false;
            }
            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            XmlNode rootFactoryScriptNode = doc.SelectSingleNode(MFRKEYWORD0);
            if (rootFactoryScriptNode == null) return false;

            // Collects every device script; each is filtered by Part_ID below.
            XmlNodeList deviceNodeList = rootFactoryScriptNode.SelectSingleNode("factoryDeviceScripts").SelectNodes("FactoryDeviceScript");

            byte[] InputArray = new byte[TI_FUSION_TYPE01.USER_DATA_BYTES];
            for (int i = 0; i < TI_FUSION_TYPE01.USER_DATA_BYTES; i++) InputArray[i] = _convertInfo.UnusedByteValue;

            TI_FUSION_TYPE01.Settings dev = new TI_FUSION_TYPE01.Settings();
            for (int rA = 0; rA < TI_FUSION_TYPE01.USER_DATA_TOTAL; rA++)
            {
                // Defaults: each USER_DATA slot gets address slot + USER_DATA_00_offset and the
                // same shared array already filled with the unused byte.
                dev.USER_DATA.Add(rA, new Tuple<int,byte[]>(rA + TI_FUSION_TYPE01.USER_DATA_00_offset, InputArray));
                if (rA < 2)
                {
                    // VOUT_MAX defaults are added for pages 0 and 1 only, both as two unused
                    // bytes.
                    dev.VOUT_MAX.Add(rA, new byte[]{ _convertInfo.UnusedByteValue, _convertInfo.UnusedByteValue });
                }
            }



            // Counts devices whose Part_ID matched; zero matches fails the conversion after all
            // devices are read.
            int counter = 0;

            foreach (XmlNode deviceNode in deviceNodeList)
            {
                string partIDText = deviceNode.Attributes.GetNamedItem("Part_ID").InnerText;

                //Check if the part ID is Type01
                bool matched = false;
                foreach (string vI in TI_FUSION_TYPE01.TYPE01_PartIDs)
                {
                    // A device matches when a supported ID contains its Part_ID; the Equals test
                    // is covered by Contains.
                    if (vI.Contains(partIDText) || vI.Equals(partIDText))
                    {
                        counter++;
                        matched = true;
                        break;
                    }
                }
                if (!matched) continue;

                XmlNodeList taskGroupsNodeList = deviceNode.SelectSingleNode("Task_Groups").SelectNodes("FactoryTaskGroup");
                XmlNode task_NVM_Node = null;
                foreach (XmlNode tgNode in taskGroupsNodeList)
                {
                    if (tgNode.Attributes.GetNamedItem("Name").InnerText == "Confirm_ID_Program_NVM")
                    {
                        task_NVM_Node = tgNode;
                        break;
                    }
                }
                // A supported device without this task group fails the whole file, even if earlier
                // devices were parsed.
                if (task_NVM_Node == null)
                {
                    return false;
                }


                XmlNodeList taskNodeList = task_NVM_Node.SelectSingleNode("Tasks").SelectNodes("FactoryTask");

                // Page state is reset per device but carries across tasks, so a page-select task
                // applies to the next VOUT_MAX task.
                int curPage = 0;
                bool parsingPageFound = false;

                foreach (XmlNode taskNode in taskNodeList)
                {
                    XmlNodeList paramNodeList = taskNode.SelectSingleNode("Parameters").SelectNodes("FactoryTaskArgument");
                    int paramAddr = 0;
                    string hexData = "";
                    bool pmAfound = false;
                    bool pmHexFound = false;
                    foreach (XmlNode paramNode in paramNodeList)
                    {
                        string nodeName = paramNode.Attributes.GetNamedItem("Name").InnerText;
                        // Arguments are matched by their Name attribute; other names are ignored.
                        switch (nodeName)
                        {
                            case "cmd_byte":
                                paramAddr = Convert.ToInt32(paramNode.SelectSingleNode("Value").InnerText);
                                pmAfound = true;
                                break;
                            case "hex_data":
                                hexData = paramNode.SelectSingleNode("Value").InnerText.Replace("0x", "");
                                pmHexFound = true;
                                break;
                            case "data":
                                hexData = paramNode.SelectSingleNode("Value").InnerText.Replace("0x", "");
                                // A page select needs cmd_byte 0 to appear before its data
                                // argument; the data text, after removing "0x", is parsed as a
                                // decimal page number. E.g. cmd_byte 0 with data "0x01" selects
                                // page 1.
                                if (paramAddr == 0 && pmAfound)
                                {
                                    parsingPageFound = true;
                                    curPage = Convert.ToInt32(hexData);
                                }
                                break;
                        }

                        // Checked after each argument: once a task has both a command byte and hex
                        // data, it is recorded and the rest of its arguments are skipped.
                        if (pmAfound && pmHexFound)
                        {
                            // VOUT_MAX is stored only if a page was selected since the last
                            // VOUT_MAX write; otherwise this address goes to USER_DATA like any
                            // other.
                            if (paramAddr == TI_FUSION_TYPE01.VOUT_MAX_ADDRESS && parsingPageFound)
                            {
                                Console.WriteLine("Page = " + curPage + ": VOUTMAX, Addr=" + paramAddr + ", HEX=" + hexData);
                                dev.VOUT_MAX[curPage] = Utility.HexStringToByteArray(hexData);
                                parsingPageFound = false;
                            }
                            else
                            {
                                Console.WriteLine("Address = " + paramAddr + ", HEX=" + hexData);

                                // The slot is the address minus USER_DATA_00_offset, and the bytes
                                // are kept at their converted length without padding.
                                dev.USER_DATA[paramAddr - TI_FUSION_TYPE01.USER_DATA_00_offset] = new Tuple<int, byte[]>(
                                    paramAddr,
                                    Utility.HexStringToByteArray(hexData));
                            }
                            break;
                        }

                    }

                }
            }

            if (counter < 1)
            {
                // Lists the supported part IDs, one per line, separated by commas.
                if (OnMessageBoxShowed != null) OnMessageBoxShowed("No valid Setting is found for supported Part ID:\n" +
                    TI_FUSION_TYPE01.TYPE01_PartIDs.Aggregate((partialPhrase, word) =>
                    string.Format("{0},\n{1}", partialPhrase, word))
                    );
                return false;
            }


            // From offset 0: USER_DATA entries 0 to 12, each at its stored array length, then
            // every VOUT_MAX page in index order.
            targetFileStream.Position = 0;
            for (int i = 0; i < 13; i++)
            {
                Console.WriteLine("Position=" + targetFileStream.Position + " i=" + i + " Data=" + dev.USER_DATA[i].Item2);
                targetFileStream.Write(dev.USER_DATA[i].Item2, 0, dev.USER_DATA[i].Item2.Length);
            }

            for (int vI = 0; vI < TI_FUSION_TYPE01.VOUT_MAX_TOTAL; vI++)
            {
                // Bytes of each VOUT_MAX value are written in the reverse of the order
                // HexStringToByteArray returned.
                targetFileStream.Write(dev.VOUT_MAX[vI].Reverse().ToArray(), 0, dev.VOUT_MAX[vI].Length);
            }

            return true;
        }
        #endregion

        /// <summary>
        /// Both keywords must appear, case-insensitively, in the first 10 lines before the XML is
        /// loaded. Then the first device script's Part_ID must be contained in a supported TYPE01
        /// ID.
        /// </summary>
        public static bool checkFormat(string filePath)
        {
            int counter = 0;
            string currLine;
            bool keyWord0Found = false;
            bool keyWord1Found = false;
            StreamReader file = new StreamReader(filePath);
            // Stops early once both keywords are found, and after 10 lines otherwise.
            while ((currLine = file.ReadLine()) != null && counter < 10 && (!keyWord0Found  || !keyWord1Found))
            {
                string cUpper = currLine.ToUpper();
                if (cUpper.Contains(MFRKEYWORD0.ToUpper())) keyWord0Found = true;
                if (cUpper.Contains(MFRKEYWORD1.ToUpper())) keyWord1Found = true;
                counter++;
            }
            file.Close();
            if (!(keyWord0Found && keyWord1Found)) return false;

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            try
            {
                doc.Load(filePath);
            }
            catch (Exception ex)
            {
                LogManager.write("Exception Occured during loading XML file, should be loading none-xml file: " + filePath);
                ErrorManager.write(ex);
                return false;
            }
            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            try
            {
                XmlNode rootFactoryScriptNode = doc.SelectSingleNode(MFRKEYWORD0);
                if (rootFactoryScriptNode == null) return false;
                // Only the first FactoryDeviceScript is checked here, while conversion examines
                // all of them.
                XmlNode deviceNode = rootFactoryScriptNode.SelectSingleNode("factoryDeviceScripts").SelectSingleNode(MFRKEYWORD1);
                if (deviceNode == null) return false;
                string partIDText = deviceNode.Attributes.GetNamedItem("Part_ID").InnerText;

                //Check if the part ID is Type01
                foreach (string vI in TI_FUSION_TYPE01.TYPE01_PartIDs)
                {
                    if (vI.Contains(partIDText) || vI.Equals(partIDText))
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.write("Exception Occured during CheckFormat(TI_XML_MFR). node keyword incorrect: " + filePath);
                ErrorManager.write(ex);
                return false;
            }
            
            return false;

            
       }
    }
}
