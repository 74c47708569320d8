/*
 * Picks a converter for a user data file from its format, runs it on a background thread and
 * relays its events to whoever subscribes here. run checks that the file can be opened
 * exclusively, builds the converter (by reflection for Custom), hooks its events and starts the
 * thread. The hooks are removed again when the converter reports its end. autoGetFileFormat
 * guesses a format from the file's first non-blank line, probing only the formats enabled in the
 * buffer settings when there are any. It reads _convertInfo, so run or the property setter must
 * have set it first. autoGetFileOffset asks the matching parser for the file's address range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorreVex;
using System.IO;
using Ipe300Common.Properties;
using System.Reflection;
using System.Windows.Forms;
using System.Threading;
using Ipe300Communication;

namespace Ipe300Common
{
    /// <summary>
    /// Holds one converter, one settings object and one worker thread at a time. Each call to run
    /// replaces all three, and the private handlers below always act on whatever converter the
    /// field holds at the moment they run.
    /// </summary>
    public class HexConvertManager
    {
        /// <summary>
        /// Set by run and used by the forwarding handlers to cancel or unhook the converter.
        /// Replacing it through the property does not attach or detach any event handlers.
        /// </summary>
        private IUserDataConverter _iUserDataConverter;
        /// <summary>
        /// Settings of the last run. autoGetFileFormat reads BufferInfo.FileFormatInfoList from it
        /// outside its try block, so calling that method while this is null throws to the caller.
        /// </summary>
        private UserDataConvertInfo _convertInfo;
        /// <summary>
        /// Worker thread whose entry point is the converter's convert method. Callers can use it to
        /// wait for or inspect the conversion.
        /// </summary>
        private Thread _convertThread;

        /// <summary>
        /// Substring searched for in the driver's part number. When it is found, a file detected as
        /// Intel hex is reported as IntelHex16 instead of IntelHex.
        /// </summary>
        private readonly string _deviceTMS320 = "TMS320";

        public Thread ConvertThread
        {
            get { return _convertThread; }
            set { _convertThread = value; }
        }

        /// <summary>
        /// Assigning a converter here does not subscribe to its events; only run does that.
        /// </summary>
        public IUserDataConverter IUserDataConverter
        {
            get { return _iUserDataConverter; }
            set { _iUserDataConverter = value; }
        }

        public UserDataConvertInfo UserDataConvertInfo
        {
            get { return _convertInfo; }
            set { _convertInfo = value; }
        }

        #region event

        /// <summary>
        /// Raised on the calling thread inside run, after the converter is built and before its
        /// thread starts.
        /// </summary>
        public event Action OnConvertBegin;

        /// <summary>
        /// Forwarded from the converter. Handlers run on whichever thread raised the converter's
        /// event, which need not be the UI thread.
        /// </summary>
        public event Action<int> OnConvertProgressChanged;

        /// <summary>
        /// Forwarded once from the converter's end event, after which this manager detaches from
        /// that converter.
        /// </summary>
        public event Action<bool> OnConvertEnd;

        /// <summary>
        /// Raised by run when the source file is locked, and for every message the converter sends;
        /// a converter message also cancels the conversion.
        /// </summary>
        public event Action<string> OnMessageBoxShowed;

        /// <summary>
        /// When nobody subscribes, the answer is DialogResult.None and the conversion goes on. Only
        /// No or Cancel stop it.
        /// </summary>
        public event Func<string, DialogResult> OnMessageBoxYesNoShowed;

        #endregion event


        /// <summary>
        /// Returns as soon as the worker thread has started, or straight away on failure. Errors in
        /// the lock check, converter selection or thread start are caught here and shown in a
        /// message box, so nothing is thrown to the caller.
        /// </summary>
        public void run(UserDataConvertInfo convertInfo, CurrentDriverSetting currentDriver)
        {
            try
            {
                //check file is opening
                if (isFileOpening(convertInfo.SourcePath))
                {
                    // A locked file ends the call before _convertInfo or the converter is touched,
                    // and no begin or end event is raised. The message appears only if a listener
                    // is attached.
                    if (OnMessageBoxShowed != null) OnMessageBoxShowed(string.Format(Resources.FileCanNotOpen, Path.GetFileName(convertInfo.SourcePath)));
                    return;
                }

                // Stored before the converter is chosen, so it stays set even if the switch below
                // throws.
                _convertInfo = convertInfo;
                // All formats except eMMC_Binary have their settings written to the log.
                if (_convertInfo.Format != FileFormat.eMMC_Binary)
                    _convertInfo.log();
                // Maps each format to its converter class. Most constructors take only the
                // settings. POF also needs the current driver setting.
                switch (convertInfo.Format)
                {
                    case FileFormat.Binary:
                        _iUserDataConverter = new Binary(convertInfo);
                        break;

                    case FileFormat.IntelHex:
                        _iUserDataConverter = new IntelHex(convertInfo);
                        break;

                    case FileFormat.IntelHex32:
                        _iUserDataConverter = new IntelHex32(convertInfo);
                        break;

                    case FileFormat.MotorolaASRecord:
                        _iUserDataConverter = new MotorolaSRecord(convertInfo);
                        break;

                    case FileFormat.ExtendedTektronixHEX:
                        _iUserDataConverter = new ExtendedTektronixHEX(convertInfo);
                        break;

                    case FileFormat.StraightHEX:
                        _iUserDataConverter = new StraightHex(convertInfo);
                        break;

                    case FileFormat.IntelHex16:
                        _iUserDataConverter = new IntelHex16(convertInfo);
                        break;

                    case FileFormat.POF:
                        _iUserDataConverter = new POF(convertInfo, currentDriver);
                        break;

                    case FileFormat.Jedec:
                        _iUserDataConverter = new JEDEC(convertInfo);
                        break;

                    case FileFormat.TI_TXT:
                        _iUserDataConverter = new TI_TXT(convertInfo);
                        break;

                    case FileFormat.eMMC_Binary:
                        _iUserDataConverter = new eMMC_Binary(convertInfo);
                        break;

                    case FileFormat.GreenPeak_XML:
                        _iUserDataConverter = new GreenPeakXml(convertInfo);
                        break;

                    // PSF and PMF files share one converter class, which receives the same
                    // settings object for both.
                    case FileFormat.Infineon_PSF:
                    case FileFormat.Infineon_PMF:
                        _iUserDataConverter = new Infineon_PSFPMF(convertInfo);
                        break;

                    case FileFormat.TI_CSV_FUSION:
                        _iUserDataConverter = new TI_CSV_Fusion(convertInfo);
                        break;

                    case FileFormat.TI_XML_FUSION:
                        _iUserDataConverter = new TI_XML_FUSION(convertInfo);
                        break;

                    case FileFormat.TI_XML_MFR:
                        _iUserDataConverter = new TI_XML_MFR(convertInfo);
                        break;

                    case FileFormat.IR_TXT_3COL:
                        _iUserDataConverter = new IR_TXT_3COL(convertInfo);
                        break;

                    case FileFormat.MPS_TXT:
                        _iUserDataConverter = new MPS_TXT(convertInfo);
                        break;

                    case FileFormat.XCF:
                        _iUserDataConverter = new XCF(convertInfo);
                        break;

                    case FileFormat.XSF:
                        _iUserDataConverter = new XSF(convertInfo);
                        break;

                    case FileFormat.FEA:
                        _iUserDataConverter = new FEA(convertInfo);
                        break;

                    case FileFormat.Infineon_MIC:
                        _iUserDataConverter = new Infineon_MIC(convertInfo);
                        break;
                    case FileFormat.NSP_OBJ:
                        _iUserDataConverter = new NSP_OBJ(convertInfo);
                        break;
                    case FileFormat.MPS_TXT_Byte:
                        _iUserDataConverter = new MPS_TXT_Byte(convertInfo);
                        break;
                    case FileFormat.Infineon_TXT_16_phase:
                        _iUserDataConverter = new Infineon_TXT_16_phase(convertInfo);
                        break;

                    case FileFormat.Lattice_ECDSA_Public_Key:
                        _iUserDataConverter = new Lattice_ECDSA_Public_Key(convertInfo);
                        break;

                    case FileFormat.ADP_1051_HEX:
                        _iUserDataConverter = new ADP_1051_HEX(convertInfo);
                        break;

                    case FileFormat.ELMOS_E522_HEX:
                        _iUserDataConverter = new ELMOS_E522_HEX(convertInfo);
                        break;

                    case FileFormat.Infineon_SAK_HEX:
                        _iUserDataConverter = new SAK_HEX(convertInfo);
                        break;

                    // The enum value and the class name differ here. The converter is built from
                    // the Sinaen_Compressed class.
                    case FileFormat.Tallalix_Compressed:
                        _iUserDataConverter = new Sinaen_Compressed(convertInfo);
                        break;

                        #region add file format

                    case FileFormat.On_Semiconductor_CSV:
                        _iUserDataConverter = new On_Semiconductor_CSV(convertInfo);
                        break;

                    case FileFormat.SmartSens_INI:
                        _iUserDataConverter = new SmartSens_INI(convertInfo);
                        break;

                    case FileFormat.TI_TPS695X_Binary:
                        _iUserDataConverter = new TI_TPS695X_Binary(convertInfo);
                        break;

                    case FileFormat.ITE_IT6xxx_Bin:
                        _iUserDataConverter = new ITE_IT6xxx_Bin(convertInfo);
                        break;

                    case FileFormat.Infineon_MIC2:
                        _iUserDataConverter = new Infineon_MIC2(convertInfo);
                        break;

                    case FileFormat.Infineon_MIC3:
                        _iUserDataConverter = new Infineon_MIC3(convertInfo);
                        break;

                    case FileFormat.ANLOGIC_EF3_Bin:
                        _iUserDataConverter = new ANLOGIC_EF3_Bin(convertInfo);
                        break;

                    case FileFormat.GOWIN_FS:
                        _iUserDataConverter = new GOWIN_FS(convertInfo);
                        break;
                    case FileFormat.Infineon_MIC_16_phase:
                        _iUserDataConverter = new Infineon_MIC_16_phase(convertInfo);
                        break;

                    case FileFormat.Intel_Hex_RH850:
                        _iUserDataConverter = new Intel_Hex_RH850(convertInfo);
                        break;
                    case FileFormat.MPS_TXT_99h:
                        _iUserDataConverter = new MPS_TXT_99h(convertInfo);
                        break;

                    case FileFormat.TI_CSV_TPS544C26:
                        _iUserDataConverter = new TI_CSV_TPS544C26(convertInfo);
                        break;

                    case FileFormat.Infineon_SAK_TC3xx_Hex:
                        _iUserDataConverter = new Infineon_SAK_TC3xx_Hex(convertInfo);
                        break;

                    case FileFormat.IntelliGo_Bin:
                        _iUserDataConverter = new IntelliGo_Bin(convertInfo);
                        break;

                    case FileFormat.TI_CSV_Verify_Code:
                        _iUserDataConverter = new TI_CSV_Verify_Code(convertInfo);
                        break;

                    case FileFormat.Binary_NCF:
                        _iUserDataConverter = new Binary_NCF(convertInfo);
                        break;

                    case FileFormat.Intel_Hex_NCF:
                        _iUserDataConverter = new Intel_Hex_NCF(convertInfo);
                        break;

                    case FileFormat.MPS_TXT_9Dh:
                        _iUserDataConverter = new MPS_TXT_9Dh(convertInfo);
                        break;

                    case FileFormat.OLD_MPS_TXT:
                        _iUserDataConverter = new OLD_MPS_TXT(convertInfo);
                        break;

                    #endregion add file format
                    // The converter type is loaded by name from the driver assembly at run time.
                    // It needs a public constructor taking UserDataConvertInfo and must implement
                    // IUserDataConverter. If the type is missing, GetType returns null and the
                    // next line throws a NullReferenceException, which the catch below shows as an
                    // error box.
                    case FileFormat.Custom:
                        var mstTypeCs = RunTimeInfo.DriverAssembly.GetType("Ipe300WorkFlow.CustomFormat");
                        var mthInfoTypeCs = mstTypeCs.GetConstructor(new Type[] { typeof(UserDataConvertInfo) });
                        _iUserDataConverter = (IUserDataConverter)mthInfoTypeCs.Invoke(new object[] { convertInfo });
                        break;

                    // Formats with no case here end up in the error box below, and no begin or end
                    // event is raised.
                    default:
                        throw new Exception("FileFormatGroup not supported");
                }

                // Raised before the handlers are attached and before the thread exists, so
                // listeners can prepare their UI before any progress arrives.
                if (OnConvertBegin != null) OnConvertBegin();

                // The handlers are attached before Start, so no event the converter raises from
                // convert can be missed.
                _iUserDataConverter.OnConvertEnd += _iUserDataConverter_OnConvertEnd;
                _iUserDataConverter.OnConvertProgressChanged += _iUserDataConverter_OnConvertProgressChanged;
                _iUserDataConverter.OnMessageBoxShowed += _iUserDataConverter_OnMessageBoxShowed;
                _iUserDataConverter.OnMessageBoxYesNoShowed += _iUserDataConverter_OnMessageBoxYesNoShowed;
                _convertThread = new Thread(_iUserDataConverter.convert);
                // Copies the caller's UI culture so localized Resources strings used on the worker
                // thread are in the same language as the UI.
                _convertThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
                // A background thread does not keep the process alive when the application exits
                // mid-conversion.
                _convertThread.IsBackground = true;
                _convertThread.Name = "File Format Convert";
                _convertThread.Start();
            }
            catch (Exception e)
            {
                // This error is shown directly and not through OnMessageBoxShowed, so listeners
                // are not told about it.
                MessageBox.Show(e.Message, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Every plain message from the converter counts as fatal. Listeners see it first, then the
        /// conversion is cancelled.
        /// </summary>
        private void _iUserDataConverter_OnMessageBoxShowed(string message)
        {
            if (OnMessageBoxShowed != null) OnMessageBoxShowed(message);
            _iUserDataConverter.cancelConvert();
        }

        /// <summary>
        /// Yes, OK or no listener at all lets the conversion continue. The answer is also returned
        /// to the converter so it can branch on it.
        /// </summary>
        private DialogResult _iUserDataConverter_OnMessageBoxYesNoShowed(string message)
        {
            DialogResult dialogResult = DialogResult.None;
            if (OnMessageBoxYesNoShowed != null) dialogResult = OnMessageBoxYesNoShowed(message);
            if (dialogResult == DialogResult.No || dialogResult == DialogResult.Cancel)
                _iUserDataConverter.cancelConvert();
            return dialogResult;
        }

        /// <summary>
        /// Passes the value through unchanged.
        /// </summary>
        private void _iUserDataConverter_OnConvertProgressChanged(int progress)
        {
            if (OnConvertProgressChanged != null) OnConvertProgressChanged(progress);
        }

        /// <summary>
        /// Listeners are told first, then all four handlers are removed. Any later event from that
        /// converter instance is then no longer relayed.
        /// </summary>
        private void _iUserDataConverter_OnConvertEnd(bool isSuccess)
        {
            if (OnConvertEnd != null) OnConvertEnd(isSuccess);

            _iUserDataConverter.OnConvertEnd -= _iUserDataConverter_OnConvertEnd;
            _iUserDataConverter.OnConvertProgressChanged -= _iUserDataConverter_OnConvertProgressChanged;
            _iUserDataConverter.OnMessageBoxShowed -= _iUserDataConverter_OnMessageBoxShowed;
            _iUserDataConverter.OnMessageBoxYesNoShowed -= _iUserDataConverter_OnMessageBoxYesNoShowed;
        }

        /// <summary>
        /// Returns true when the file cannot be opened with FileShare.None, that is, when some
        /// other handle already holds it. A missing file raises FileNotFoundException, which is an
        /// IOException, so it also returns true and run reports it as unopenable.
        /// </summary>
        public bool isFileOpening(string filePath)
        {
            FileStream stream = null;
            try
            {
                FileInfo file = new FileInfo(filePath);
                // A read-only file is opened for reading only, because asking for ReadWrite access
                // on it would fail even when no one else holds it.
                if ((file.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    stream = new FileInfo(filePath).Open(FileMode.Open, FileAccess.Read, FileShare.None);
                }
                else
                {
                    stream = new FileInfo(filePath).Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                }
            }
            catch (Exception e)
            {
                // Any IOException, including sharing violations and a missing file, falls through
                // to return true.
                if (e is IOException)
                { }
                else if (e is UnauthorizedAccessException)
                {
                    // Access was refused for ReadWrite, so the file is retried as read-only. If
                    // this open also throws, that exception leaves the method and run's catch
                    // shows it.
                    stream = new FileInfo(filePath).Open(FileMode.Open, FileAccess.Read, FileShare.None);
                    if (stream != null)
                        return false;
                }
                // Any other exception type, such as an invalid or null path, is also reported as
                // locked.
                return true;
            }
            finally
            {
                // Runs on every path, including the return false inside the catch, so the probe
                // handle never stays open.
                if (stream != null)
                    stream.Close();
            }
            //file is not locked
            return false;
        }

        /// <summary>
        /// Only the first non-blank line of the file is examined. The result falls back to Binary
        /// when no probe matches. FileInfo.Length throws for a missing file before any try block,
        /// so that error reaches the caller.
        /// </summary>
        public FileFormat autoGetFileFormat(string filePath, CurrentDriverSetting currentDriver, ProjectSetting currentProject)
        {
            FileFormat result = FileFormat.Binary;
            StreamReader fileReader = null;
            FileInfo file = new FileInfo(filePath);

            // Files over 20 × 1024 × 1024 bytes are taken as Binary without being read. This early
            // return skips the update of RunTimeInfo._FileFormatLoaded further down.
            if (file.Length > 20971520)
            {
                return FileFormat.Binary;
            }

            string partNumber = currentDriver.PartNumberInfo.PartNumber;
            // Needs _convertInfo to have been set by run or by the property setter.
            List<FileFormatInfo> fileFormatInfoList = _convertInfo.BufferInfo.FileFormatInfoList;
            List<FileFormat> enableFileFormatInfoList = new List<FileFormat>();

            // A list position is used as the enum value, so the settings list must follow the
            // order of FileFormat. For example, an enabled entry at index 3 adds (FileFormat)3.
            for (int i = 0; i < fileFormatInfoList.Count; i++)
            {
                // Entries whose name contains the Custom name map to FileFormat.Custom regardless
                // of their position in the list.
                if (fileFormatInfoList[i].FileFormat.Contains(FileFormat.Custom.ToString()) && fileFormatInfoList[i].EnableFileFormat)
                {
                    enableFileFormatInfoList.Add(FileFormat.Custom);
                }
                else if (fileFormatInfoList[i].EnableFileFormat)
                {
                    // Disabled entries add nothing. If none is enabled, the fixed probe order in
                    // the else branch below is used.
                    enableFileFormatInfoList.Add((FileFormat)i);
                }
            }
            try
            {
                // Both branches of the loop end with break, so at most one non-blank line is ever
                // read. An empty or whitespace-only file leaves the result at Binary.
                fileReader = new StreamReader(filePath);

                while (!fileReader.EndOfStream)
                {
                    string lineData = fileReader.ReadLine();
                    if (string.IsNullOrWhiteSpace(lineData))
                        continue;
                    if (enableFileFormatInfoList.Count != 0)
                    {
                        // With any formats enabled, detection is handed entirely to checkFormat.
                        // Only the enabled formats are tried, and the fixed order below is not
                        // used.
                        result = checkFormat(lineData, filePath, enableFileFormatInfoList, currentDriver);
                        break;
                    }
                    else
                    {
                        // The first probe that matches wins, so this order decides the result
                        // whenever a file fits more than one format. Here the line-based Intel
                        // check comes before the Tektronix and Motorola checks.
                        if (new IntelLine().getData(lineData))
                        {
                            result = FileFormat.IntelHex;
                            if (currentDriver.PartNumberInfo.PartNumber.Contains(_deviceTMS320))
                                result = FileFormat.IntelHex16;
                        }
                        else if (new TektronixLine().getData(lineData))
                        {
                            result = FileFormat.ExtendedTektronixHEX;
                        }
                        else if (new MotorolaLine().getData(lineData))
                        {
                            result = FileFormat.MotorolaASRecord;
                        }
                        else if (IR_TXT_3COL.checkFormat(filePath))
                        {
                            result = FileFormat.IR_TXT_3COL;
                        }
                        else if (MPS_TXT.checkFormat(filePath))
                        {
                            result = FileFormat.MPS_TXT;
                        }
                        else if (new StraightLine().checkFormat(filePath))
                        {
                            result = FileFormat.StraightHEX;
                        }
                        else if (POF.getData(lineData))
                        {
                            result = FileFormat.POF;
                        }
                        else if (XCF.checkFormat(filePath))
                        {
                            result = FileFormat.XCF;
                        }
                        else if (XSF.checkFormat(filePath))
                        {
                            result = FileFormat.XSF;
                        }
                        else if (JEDEC.checkFormat(filePath))
                        {
                            result = FileFormat.Jedec;
                        }
                        else if (FEA.checkFormat(filePath))
                        {
                            result = FileFormat.FEA;
                        }
                        else if (TI_TXT.checkFormat(filePath))
                        {
                            result = FileFormat.TI_TXT;
                        }
                        else if (TI_CSV_Fusion.checkFormat(filePath))
                        {
                            result = FileFormat.TI_CSV_FUSION;
                        }
                        else if (new GreenPeakXml().checkFormat(filePath))
                        {
                            result = FileFormat.GreenPeak_XML;
                        }
                        else if (TI_XML_FUSION.checkFormat(filePath))
                        {
                            result = FileFormat.TI_XML_FUSION;
                        }
                        else if (TI_XML_MFR.checkFormat(filePath))
                        {
                            result = FileFormat.TI_XML_MFR;
                        }
                        else
                        {
                            // The probe returns 1 for PSF and 2 for PMF. Any other value leaves
                            // the result at Binary.
                            int isInfineon_PSFPMF = Infineon_PSFPMF.checkFormat(filePath);
                            if (isInfineon_PSFPMF == 1)
                                result = FileFormat.Infineon_PSF;
                            else if (isInfineon_PSFPMF == 2)
                            {
                                result = FileFormat.Infineon_PMF;
                            }
                        }
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                // Read or probe errors are logged, and whatever result was set before the error is
                // kept and returned.
                ErrorManager.write(e);
            }


            // Reached on every path that gets past the size check, because the catch above handles
            // every exception.
            if (fileReader != null) fileReader.Close();
            // Records the detected format globally, so later code can read it without detecting it
            // again.
            RunTimeInfo._FileFormatLoaded = result;

            return result;
        }

        /// <summary>
        /// format is matched against enum names as text. Unknown names, GreenPeak_XML and any
        /// exception all return false. The ref range is left to whatever the called parser wrote
        /// before it failed, or is unchanged if no parser was called.
        /// </summary>
        public bool autoGetFileOffset(string filePath, string format, ref ulong fileStartAddress, ref ulong fileEndAddress)
        {
            bool result = false;

            try
            {
                switch (format)
                {
                    // Both binary variants use the same range calculation.
                    case "Binary":
                    case "Binary_NCF":
                        result = Binary.getMinMaxAddress(filePath, ref fileStartAddress, ref fileEndAddress);
                        break;

                    // The Intel hex variants all share one Intel hex range parser.
                    case "IntelHex":
                    case "IntelHex16":
                    case "Intel_Hex_RH850":
                    case "Intel_Hex_NCF":
                        result = IntelHex.getMinMaxAddress(filePath, ref fileStartAddress, ref fileEndAddress);
                        break;

                    case "MotorolaASRecord":
                        result = MotorolaSRecord.getMinMaxAddress(filePath, ref fileStartAddress, ref fileEndAddress);
                        break;

                    case "ExtendedTektronixHEX":
                        result = ExtendedTektronixHEX.getMinMaxAddress(filePath, ref fileStartAddress, ref fileEndAddress);
                        break;

                    case "StraightHEX":
                        result = StraightHex.getMinMaxAddress(filePath, ref fileStartAddress, ref fileEndAddress);
                        break;

                    case "Infineon_SAK_TC3xx_Hex":
                        result = Infineon_SAK_TC3xx_Hex.getMinMaxAddress(filePath, ref fileStartAddress, ref fileEndAddress);
                        break;

                    // These formats have no range parser of their own and use the binary range
                    // calculation on the raw file.
                    case "POF":
                    case "Jedec":
                    case "TI_TXT":
                    case "eMMC_Binary":
                    case "Sinaen_Compressed":
                        result = Binary.getMinMaxAddress(filePath, ref fileStartAddress, ref fileEndAddress);
                        break;

                    case "GreenPeak_XML":
                        break;
                }
            }
            catch (Exception)
            { }

            return result;
        }

        /// <summary>
        /// Tests every enabled format in list order and never stops early, so the last match
        /// overwrites earlier ones. For example, with [IntelHex, Infineon_SAK_HEX] enabled and an
        /// Intel hex line, the result is Infineon_SAK_HEX. Binary is returned when nothing matches.
        /// </summary>
        private FileFormat checkFormat(string lineData, string filePath, List<FileFormat> enableFileFormatInfoList, CurrentDriverSetting currentDriver)
        {
            FileFormat result = FileFormat.Binary;

            try
            {
                for (int i = 0; i < enableFileFormatInfoList.Count; i++)
                {
                    switch (enableFileFormatInfoList[i])
                    {
                        // These two formats are never detected by content. They can only come out
                        // as the Binary default.
                        case FileFormat.Binary:
                        case FileFormat.IntelHex32:
                            break;

                        // Enabling either IntelHex or IntelHex16 runs the same check, and the part
                        // number decides between them as in autoGetFileFormat.
                        case FileFormat.IntelHex:
                        case FileFormat.IntelHex16:
                            if (new IntelLine().getData(lineData))
                            {
                                result = FileFormat.IntelHex;
                                if (currentDriver.PartNumberInfo.PartNumber.Contains(_deviceTMS320))
                                    result = FileFormat.IntelHex16;
                            }
                            break;

                        case FileFormat.MotorolaASRecord:
                            if (new MotorolaLine().getData(lineData))
                                result = FileFormat.MotorolaASRecord;
                            break;

                        case FileFormat.ExtendedTektronixHEX:
                            if (new TektronixLine().getData(lineData))
                                result = FileFormat.ExtendedTektronixHEX;
                            break;

                        case FileFormat.StraightHEX:
                            if (new StraightLine().checkFormat(filePath))
                                result = FileFormat.StraightHEX;
                            break;

                        case FileFormat.POF:
                            if (POF.getData(lineData))
                                result = FileFormat.POF;
                            break;

                        case FileFormat.Jedec:
                            if (JEDEC.checkFormat(filePath))
                                result = FileFormat.Jedec;
                            break;

                        case FileFormat.TI_TXT:
                            if (TI_TXT.checkFormat(filePath))
                                result = FileFormat.TI_TXT;
                            break;

                        case FileFormat.GreenPeak_XML:
                            if (new GreenPeakXml().checkFormat(filePath))
                                result = FileFormat.GreenPeak_XML;
                            break;

                        // Enabling either one runs the same probe, whose return code (1 or 2)
                        // chooses between them.
                        case FileFormat.Infineon_PSF:
                        case FileFormat.Infineon_PMF:
                            int isInfineon_PSFPMF = Infineon_PSFPMF.checkFormat(filePath);
                            if (isInfineon_PSFPMF == 1)
                                result = FileFormat.Infineon_PSF;
                            else if (isInfineon_PSFPMF == 2)
                            {
                                result = FileFormat.Infineon_PMF;
                            }
                            break;

                        case FileFormat.TI_CSV_FUSION:
                            if (TI_CSV_Fusion.checkFormat(filePath))
                                result = FileFormat.TI_CSV_FUSION;
                            break;

                        case FileFormat.TI_XML_FUSION:
                            if (TI_XML_FUSION.checkFormat(filePath))
                                result = FileFormat.TI_XML_FUSION;
                            break;

                        case FileFormat.TI_XML_MFR:
                            if (TI_XML_MFR.checkFormat(filePath))
                                result = FileFormat.TI_XML_MFR;
                            break;

                        case FileFormat.IR_TXT_3COL:
                            if (IR_TXT_3COL.checkFormat(filePath))
                                result = FileFormat.IR_TXT_3COL;
                            break;

                        case FileFormat.MPS_TXT:
                            if (MPS_TXT.checkFormat(filePath))
                                result = FileFormat.MPS_TXT;
                            break;

                        case FileFormat.XCF:
                            if (XCF.checkFormat(filePath))
                                result = FileFormat.XCF;
                            break;

                        case FileFormat.XSF:
                            if (XSF.checkFormat(filePath))
                                result = FileFormat.XSF;
                            break;

                        case FileFormat.FEA:
                            if (FEA.checkFormat(filePath))
                                result = FileFormat.FEA;
                            break;

                        case FileFormat.Infineon_MIC:
                            if (Infineon_MIC.checkFormat(filePath))
                                result = FileFormat.Infineon_MIC;
                            break;

                        case FileFormat.NSP_OBJ:
                            if (NSP_OBJ.getData(lineData))
                                result = FileFormat.NSP_OBJ;
                            break;

                        // MPS_TXT_Byte, MPS_TXT_99h and MPS_TXT_9Dh all rely on MPS_TXT's probe.
                        // With several of them enabled, the one listed last wins for any file that
                        // probe accepts.
                        case FileFormat.MPS_TXT_Byte:
                            if (MPS_TXT.checkFormat(filePath))
                                result = FileFormat.MPS_TXT_Byte;
                            break;

                        case FileFormat.Infineon_TXT_16_phase:
                            if (Infineon_TXT_16_phase.checkFormat(filePath))
                                result = FileFormat.Infineon_TXT_16_phase;
                            break;

                        case FileFormat.Lattice_ECDSA_Public_Key:
                            if (Lattice_ECDSA_Public_Key.checkFormat(filePath))
                                result = FileFormat.Lattice_ECDSA_Public_Key;
                            break;

                        case FileFormat.ADP_1051_HEX:
                            if (ADP_1051_HEX.getData(lineData))
                                result = FileFormat.ADP_1051_HEX;
                            break;

                        case FileFormat.ELMOS_E522_HEX:
                            if (ELMOS_E522_HEX.getData(lineData))
                                result = FileFormat.ELMOS_E522_HEX;
                            break;

                        // Accepts any line that the generic Intel hex line parser accepts. RH850,
                        // SAK_TC3xx and NCF Intel hex below use the same test.
                        case FileFormat.Infineon_SAK_HEX:
                            if (new IntelLine().getData(lineData))
                                result = FileFormat.Infineon_SAK_HEX;
                            break;

                        case FileFormat.Tallalix_Compressed:
                            if (new Sinaen_Compressed().checkFormat(filePath))
                                result = FileFormat.Tallalix_Compressed;
                            break;
                        case FileFormat.On_Semiconductor_CSV:
                            if (On_Semiconductor_CSV.checkFormat(filePath)) result = FileFormat.On_Semiconductor_CSV;
                            break;

                        case FileFormat.Infineon_MIC2:
                            if (Infineon_MIC2.checkFormat(filePath)) result = FileFormat.Infineon_MIC2;
                            break;

                        case FileFormat.SmartSens_INI:
                            if (SmartSens_INI.checkFormat(filePath)) result = FileFormat.SmartSens_INI;
                            break;

                        case FileFormat.TI_TPS695X_Binary:
                            if (TI_TPS695X_Binary.checkFormat(filePath)) result = FileFormat.TI_TPS695X_Binary;
                            break;

                        case FileFormat.ITE_IT6xxx_Bin:
                            if (ITE_IT6xxx_Bin.checkFormat(filePath)) result = FileFormat.ITE_IT6xxx_Bin;
                            break;

                        case FileFormat.Infineon_MIC3:
                            if (Infineon_MIC3.checkFormat(filePath)) result = FileFormat.Infineon_MIC3;
                            break;

                        // Set without any content check. When this format is enabled it becomes
                        // the result unless a later enabled format matches.
                        case FileFormat.ANLOGIC_EF3_Bin:
                            result = FileFormat.ANLOGIC_EF3_Bin;
                            break;

                        case FileFormat.GOWIN_FS:
                            if (GOWIN_FS.checkFormat(filePath))
                                result = FileFormat.GOWIN_FS;
                            break;
                        case FileFormat.Infineon_MIC_16_phase:
                            if (Infineon_MIC_16_phase.checkFormat(filePath))
                                result = FileFormat.Infineon_MIC_16_phase;
                            break;

                        case FileFormat.Intel_Hex_RH850:
                            if (new IntelLine().getData(lineData))
                                result = FileFormat.Intel_Hex_RH850;
                            break;
                        case FileFormat.MPS_TXT_99h:
                            if (MPS_TXT.checkFormat(filePath))
                                result = FileFormat.MPS_TXT_99h;
                            break;

                        case FileFormat.TI_CSV_TPS544C26:
                            if (TI_CSV_TPS544C26.checkFormat(filePath))
                                result = FileFormat.TI_CSV_TPS544C26;
                            break;

                        case FileFormat.Infineon_SAK_TC3xx_Hex:
                            if (new IntelLine().getData(lineData))
                                result = FileFormat.Infineon_SAK_TC3xx_Hex;
                            break;

                        // Also set with no check, like ANLOGIC_EF3_Bin above and Binary_NCF below.
                        case FileFormat.IntelliGo_Bin:
                            result = FileFormat.IntelliGo_Bin;
                            break;

                        case FileFormat.TI_CSV_Verify_Code:
                            if (TI_CSV_Verify_Code.checkFormat(filePath))
                                result = FileFormat.TI_CSV_Verify_Code;
                            break;

                        case FileFormat.Binary_NCF:
                            result = FileFormat.Binary_NCF;
                            break;

                        case FileFormat.Intel_Hex_NCF:
                            if (new IntelLine().getData(lineData))
                                result = FileFormat.Intel_Hex_NCF;
                            break;

                        case FileFormat.MPS_TXT_9Dh:
                            if (MPS_TXT.checkFormat(filePath))
                                result = FileFormat.MPS_TXT_9Dh;
                            break;

                        case FileFormat.OLD_MPS_TXT:
                            if (OLD_MPS_TXT.checkFormat(filePath))
                                result = FileFormat.OLD_MPS_TXT;
                            break;

                        case FileFormat.Custom:
                            // Finds a public method named checkFormat on the custom type and
                            // invokes it with the file path. The type object passed as target is
                            // ignored for a static method. A missing type throws a
                            // NullReferenceException, and the catch below then shows it as an
                            // error.
                            var mstTypeCs = RunTimeInfo.DriverAssembly.GetType("Ipe300WorkFlow.CustomFormat");
                            var mthInfoTypeCs = mstTypeCs.GetMethod("checkFormat");
                            // If the type has no such method, this stays false and Custom is not
                            // chosen.
                            bool checkCustomPORValue = false;
                            if (mthInfoTypeCs != null)
                                checkCustomPORValue = (bool)mthInfoTypeCs.Invoke(mstTypeCs, new object[] { filePath });
                            if (checkCustomPORValue)
                                result = FileFormat.Custom;
                            break;
                        // eMMC_Binary and any value without a case are never detected by content.
                        case FileFormat.eMMC_Binary:
                        default:
                            break;
                    }
                }
                // The notice appears only when Binary itself is not enabled and no enabled format
                // matched. Binary is still returned in that case.
                if (!enableFileFormatInfoList.Contains(FileFormat.Binary) && result == FileFormat.Binary)
                    MessageBox.Show("choose file did not contain any file format \n Please check!", Resources.Notice, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception e)
            {
                // An exception part way through the loop shows an error box and returns whatever
                // result was set before it.
                MessageBox.Show(e.Message, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return result;
        }
    }
}
