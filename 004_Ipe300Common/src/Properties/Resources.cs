/*
 * Gives the suite typed, static access to the strings and toolbox bitmaps embedded in this
 * assembly's Resources resource file. The ResourceManager getter builds a manager on first use and
 * keeps it in a static field. Every string property asks that manager for the entry whose key
 * equals the property's own name, and every bitmap property does the same through GetObject and a
 * cast. Culture holds the culture passed on each lookup, so setting it once changes what all later
 * reads return. Nothing else is cached in this class, so each property read is a new call into the
 * manager.
 */
namespace Ipe300Common.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    ///   Public, because the programs and libraries above read these strings too.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        /// <summary>
        /// Null until the ResourceManager getter first runs; after that it holds the manager all
        /// later reads go through.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Null by default, which makes every lookup use the current UI culture of the thread doing
        /// the read; only the Culture setter changes it.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// The constructor is never called because every member is static; the attribute keeps code
        /// analysis from flagging it, and being internal it stops other assemblies from creating
        /// instances.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                // Lazy creation with no lock: two threads arriving first at the same moment may
                // each build a manager, and the later assignment is the one kept; both read the
                // same embedded data.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must equal the manifest name of the embedded resources
                    // (namespace plus file name); if the resx moves or the namespace changes, the
                    // first string or bitmap read throws MissingManifestResourceException.
                    // Culture-specific satellite assemblies are searched relative to the assembly
                    // given here.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Ipe300Common.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                // Every property reads through this getter, so whichever property is read first
                // creates the manager.
                return resourceMan;
            }
        }
        
        /// <summary>
        /// Set this before reading any property whose text should follow a language other than the
        /// current UI culture; it is hidden from IntelliSense like ResourceManager but works the
        /// same.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            // The field is static, so the value changes lookups for every caller and thread in the
            // process. Strings already fetched keep the language they were read in; only later
            // property reads see the new culture. Setting null returns to the thread's current UI
            // culture.
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// Every string property passes its own name as the key. Keys are case-sensitive by
        /// default, so renaming a property without also renaming the resx entry (or the reverse)
        /// still compiles but makes GetString return null.
        /// </summary>
        public static string AddressLengthLargerBufferSize {
            get {
                // If the chosen culture lacks this key, the manager falls back to the parent
                // culture and then to the neutral resources; null comes back only when no culture
                // in that chain has the key.
                return ResourceManager.GetString("AddressLengthLargerBufferSize", resourceCulture);
            }
        }
        
        public static string AddressOutOfRange {
            get {
                return ResourceManager.GetString("AddressOutOfRange", resourceCulture);
            }
        }
        
        public static string AnotherDeviceRunning {
            get {
                return ResourceManager.GetString("AnotherDeviceRunning", resourceCulture);
            }
        }
        
        public static string AnotherProgrammerRunning {
            get {
                return ResourceManager.GetString("AnotherProgrammerRunning", resourceCulture);
            }
        }
        
        public static string BufferSetting {
            get {
                return ResourceManager.GetString("BufferSetting", resourceCulture);
            }
        }
        
        public static string BufferStartOutOfRange {
            get {
                return ResourceManager.GetString("BufferStartOutOfRange", resourceCulture);
            }
        }
        
        public static string CanNotBeFound {
            get {
                return ResourceManager.GetString("CanNotBeFound", resourceCulture);
            }
        }
        
        /// <summary>
        /// If an entry holds {0}-style placeholders, the caller that formats it must pass enough
        /// arguments, or string.Format throws FormatException; this getter returns the stored text
        /// unfilled.
        /// </summary>
        public static string CancelChecksumCalculating {
            get {
                return ResourceManager.GetString("CancelChecksumCalculating", resourceCulture);
            }
        }
        
        public static string CancelDataProcessing {
            get {
                return ResourceManager.GetString("CancelDataProcessing", resourceCulture);
            }
        }
        
        public static string CannotRemoveOldTempfile {
            get {
                return ResourceManager.GetString("CannotRemoveOldTempfile", resourceCulture);
            }
        }
        
        public static string CantFindDeleteItem {
            get {
                return ResourceManager.GetString("CantFindDeleteItem", resourceCulture);
            }
        }
        
        public static string CheckPartitionTable {
            get {
                return ResourceManager.GetString("CheckPartitionTable", resourceCulture);
            }
        }
        
        /// <summary>
        /// ChecksumCalculating, CancelChecksumCalculating and FinishChecksumCalculating are three
        /// independent keys; each can be present or missing in a culture on its own.
        /// </summary>
        public static string ChecksumCalculating {
            get {
                return ResourceManager.GetString("ChecksumCalculating", resourceCulture);
            }
        }
        
        public static string ChecksumLineError {
            get {
                return ResourceManager.GetString("ChecksumLineError", resourceCulture);
            }
        }
        
        public static string ContinueApplyThisSetting {
            get {
                return ResourceManager.GetString("ContinueApplyThisSetting", resourceCulture);
            }
        }
        
        public static string ContinueWithThisFile {
            get {
                return ResourceManager.GetString("ContinueWithThisFile", resourceCulture);
            }
        }
        
        public static string ConvertFileError {
            get {
                return ResourceManager.GetString("ConvertFileError", resourceCulture);
            }
        }
        
        public static string CreateFileError {
            get {
                return ResourceManager.GetString("CreateFileError", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each read calls GetString again. ResourceManager keeps loaded resource sets, so repeated
        /// reads do not reload the data, but a caller in a tight loop can store the string once.
        /// </summary>
        public static string DataContentError {
            get {
                return ResourceManager.GetString("DataContentError", resourceCulture);
            }
        }
        
        /// <summary>
        /// DataProcess and DataProcessing are different keys that differ only by their ending, so
        /// each needs its own resx entry.
        /// </summary>
        public static string DataProcess {
            get {
                return ResourceManager.GetString("DataProcess", resourceCulture);
            }
        }
        
        public static string DataProcessing {
            get {
                return ResourceManager.GetString("DataProcessing", resourceCulture);
            }
        }
        
        public static string DefHeaderIncorrect {
            get {
                return ResourceManager.GetString("DefHeaderIncorrect", resourceCulture);
            }
        }
        
        public static string ECCBuilding {
            get {
                return ResourceManager.GetString("ECCBuilding", resourceCulture);
            }
        }
        
        public static string EndAddressUsed {
            get {
                return ResourceManager.GetString("EndAddressUsed", resourceCulture);
            }
        }
        
        /// <summary>
        /// A null from any of these getters shows up only where the text is used. string.Concat and
        /// string.Format treat null as empty, so a missing entry can appear as a blank message
        /// rather than as an error.
        /// </summary>
        public static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        public static string Fail {
            get {
                return ResourceManager.GetString("Fail", resourceCulture);
            }
        }
        
        public static string FileCanNotOpen {
            get {
                return ResourceManager.GetString("FileCanNotOpen", resourceCulture);
            }
        }
        
        public static string FileConvertedSuccessful {
            get {
                return ResourceManager.GetString("FileConvertedSuccessful", resourceCulture);
            }
        }
        
        public static string FileFormatError {
            get {
                return ResourceManager.GetString("FileFormatError", resourceCulture);
            }
        }
        
        /// <summary>
        /// FileNotFound and FileNotFound1 are separate entries; the numeric suffix is part of the
        /// key, and either can be absent independently of the other.
        /// </summary>
        public static string FileNotFound {
            get {
                return ResourceManager.GetString("FileNotFound", resourceCulture);
            }
        }
        
        public static string FileNotFound1 {
            get {
                return ResourceManager.GetString("FileNotFound1", resourceCulture);
            }
        }
        
        /// <summary>
        /// The same holds for FileSizeLargerBufferSize and FileSizeLargerBufferSize1: two keys, two
        /// lookups, no shared text.
        /// </summary>
        public static string FileSizeLargerBufferSize {
            get {
                return ResourceManager.GetString("FileSizeLargerBufferSize", resourceCulture);
            }
        }
        
        public static string FileSizeLargerBufferSize1 {
            get {
                return ResourceManager.GetString("FileSizeLargerBufferSize1", resourceCulture);
            }
        }
        
        public static string FileStartOutOfRange {
            get {
                return ResourceManager.GetString("FileStartOutOfRange", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key keeps this exact casing ("Filesizelarger"), unlike FileSizeLargerBufferSize
        /// above; matching the resx entry depends on it.
        /// </summary>
        public static string FilesizelargerAddressLength {
            get {
                return ResourceManager.GetString("FilesizelargerAddressLength", resourceCulture);
            }
        }
        
        public static string Finish {
            get {
                return ResourceManager.GetString("Finish", resourceCulture);
            }
        }
        
        public static string FinishChecksumCalculating {
            get {
                return ResourceManager.GetString("FinishChecksumCalculating", resourceCulture);
            }
        }
        
        public static string FinishDataProcessing {
            get {
                return ResourceManager.GetString("FinishDataProcessing", resourceCulture);
            }
        }
        
        public static string FormatError {
            get {
                return ResourceManager.GetString("FormatError", resourceCulture);
            }
        }
        
        public static string FourWaySplitterSuccessful {
            get {
                return ResourceManager.GetString("FourWaySplitterSuccessful", resourceCulture);
            }
        }
        
        public static string HEADDescription {
            get {
                return ResourceManager.GetString("HEADDescription", resourceCulture);
            }
        }
        
        public static string HardDeviceSpaceNotEnough {
            get {
                return ResourceManager.GetString("HardDeviceSpaceNotEnough", resourceCulture);
            }
        }
        
        public static string ImageFile {
            get {
                return ResourceManager.GetString("ImageFile", resourceCulture);
            }
        }
        
        public static string InitialProgrammerSystemFail {
            get {
                return ResourceManager.GetString("InitialProgrammerSystemFail", resourceCulture);
            }
        }
        
        public static string Initialization {
            get {
                return ResourceManager.GetString("Initialization", resourceCulture);
            }
        }
        
        public static string InitializationErrorMessage {
            get {
                return ResourceManager.GetString("InitializationErrorMessage", resourceCulture);
            }
        }
        
        public static string JobFile {
            get {
                return ResourceManager.GetString("JobFile", resourceCulture);
            }
        }
        
        public static string JobFileBufferBinCRC32Different {
            get {
                return ResourceManager.GetString("JobFileBufferBinCRC32Different", resourceCulture);
            }
        }
        
        public static string JobFileLoading {
            get {
                return ResourceManager.GetString("JobFileLoading", resourceCulture);
            }
        }
        
        public static string JobFileLostData {
            get {
                return ResourceManager.GetString("JobFileLostData", resourceCulture);
            }
        }
        
        public static string LineError {
            get {
                return ResourceManager.GetString("LineError", resourceCulture);
            }
        }
        
        public static string LineFormatError {
            get {
                return ResourceManager.GetString("LineFormatError", resourceCulture);
            }
        }
        
        public static string LoadDriver {
            get {
                return ResourceManager.GetString("LoadDriver", resourceCulture);
            }
        }
        
        public static string LoadFail {
            get {
                return ResourceManager.GetString("LoadFail", resourceCulture);
            }
        }
        
        /// <summary>
        /// The lowercase "finished" in this key must match the resx entry exactly, since lookups do
        /// not ignore case.
        /// </summary>
        public static string LoadingJobFilefinished {
            get {
                return ResourceManager.GetString("LoadingJobFilefinished", resourceCulture);
            }
        }
        
        public static string MByte {
            get {
                return ResourceManager.GetString("MByte", resourceCulture);
            }
        }
        
        public static string MinimumUsedBlock {
            get {
                return ResourceManager.GetString("MinimumUsedBlock", resourceCulture);
            }
        }
        
        public static string NoUserData {
            get {
                return ResourceManager.GetString("NoUserData", resourceCulture);
            }
        }
        
        public static string NotFound {
            get {
                return ResourceManager.GetString("NotFound", resourceCulture);
            }
        }
        
        public static string Notice {
            get {
                return ResourceManager.GetString("Notice", resourceCulture);
            }
        }
        
        public static string NoticeMessage {
            get {
                return ResourceManager.GetString("NoticeMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// Even a short word like this goes through the culture lookup, so it follows Culture like
        /// every longer message.
        /// </summary>
        public static string OK {
            get {
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }
        
        public static string OctetAddressOutOfRange {
            get {
                return ResourceManager.GetString("OctetAddressOutOfRange", resourceCulture);
            }
        }
        
        public static string OctetFormatError {
            get {
                return ResourceManager.GetString("OctetFormatError", resourceCulture);
            }
        }
        
        public static string POFDeviceNameError {
            get {
                return ResourceManager.GetString("POFDeviceNameError", resourceCulture);
            }
        }
        
        public static string POFHeaderError {
            get {
                return ResourceManager.GetString("POFHeaderError", resourceCulture);
            }
        }
        
        public static string PackIDError {
            get {
                return ResourceManager.GetString("PackIDError", resourceCulture);
            }
        }
        
        public static string Part0StartGreaterPart1End {
            get {
                return ResourceManager.GetString("Part0StartGreaterPart1End", resourceCulture);
            }
        }
        
        public static string Part0StartGreaterPart1Start {
            get {
                return ResourceManager.GetString("Part0StartGreaterPart1Start", resourceCulture);
            }
        }
        
        public static string PartEndGreaterStart {
            get {
                return ResourceManager.GetString("PartEndGreaterStart", resourceCulture);
            }
        }
        
        public static string PartEndOverDeviceBlock {
            get {
                return ResourceManager.GetString("PartEndOverDeviceBlock", resourceCulture);
            }
        }
        
        public static string PartNumberError {
            get {
                return ResourceManager.GetString("PartNumberError", resourceCulture);
            }
        }
        
        public static string PartRequiredGoodMoreUsedBlock {
            get {
                return ResourceManager.GetString("PartRequiredGoodMoreUsedBlock", resourceCulture);
            }
        }
        
        public static string PartRequiredGoodOverBlockLength {
            get {
                return ResourceManager.GetString("PartRequiredGoodOverBlockLength", resourceCulture);
            }
        }
        
        public static string PartStartOverDeviceBlock {
            get {
                return ResourceManager.GetString("PartStartOverDeviceBlock", resourceCulture);
            }
        }
        
        public static string PartUsedOverBlockLength {
            get {
                return ResourceManager.GetString("PartUsedOverBlockLength", resourceCulture);
            }
        }
        
        public static string PartitionSetting {
            get {
                return ResourceManager.GetString("PartitionSetting", resourceCulture);
            }
        }
        
        public static string PartitionTable {
            get {
                return ResourceManager.GetString("PartitionTable", resourceCulture);
            }
        }
        
        public static string PartitionTableOverMaximum {
            get {
                return ResourceManager.GetString("PartitionTableOverMaximum", resourceCulture);
            }
        }
        
        public static string PleaseSelectDevice {
            get {
                return ResourceManager.GetString("PleaseSelectDevice", resourceCulture);
            }
        }
        
        public static string Read {
            get {
                return ResourceManager.GetString("Read", resourceCulture);
            }
        }
        
        public static string ReassembleSuccessful {
            get {
                return ResourceManager.GetString("ReassembleSuccessful", resourceCulture);
            }
        }
        
        public static string Reassembling {
            get {
                return ResourceManager.GetString("Reassembling", resourceCulture);
            }
        }
        
        public static string SelectFolderContainsProgramDrivers {
            get {
                return ResourceManager.GetString("SelectFolderContainsProgramDrivers", resourceCulture);
            }
        }
        
        public static string SelfTest {
            get {
                return ResourceManager.GetString("SelfTest", resourceCulture);
            }
        }
        
        public static string SetupFiles {
            get {
                return ResourceManager.GetString("SetupFiles", resourceCulture);
            }
        }
        
        public static string SiteNumberDuplicates {
            get {
                return ResourceManager.GetString("SiteNumberDuplicates", resourceCulture);
            }
        }
        
        public static string StartAddressOverEndAddress {
            get {
                return ResourceManager.GetString("StartAddressOverEndAddress", resourceCulture);
            }
        }
        
        public static string StartAddressUsed {
            get {
                return ResourceManager.GetString("StartAddressUsed", resourceCulture);
            }
        }
        
        public static string Successful {
            get {
                return ResourceManager.GetString("Successful", resourceCulture);
            }
        }
        
        public static string SwitchFPGAFailed {
            get {
                return ResourceManager.GetString("SwitchFPGAFailed", resourceCulture);
            }
        }
        
        public static string TitleFormatError {
            get {
                return ResourceManager.GetString("TitleFormatError", resourceCulture);
            }
        }
        
        public static string TotalChecksum {
            get {
                return ResourceManager.GetString("TotalChecksum", resourceCulture);
            }
        }
        
        /// <summary>
        /// All getters are static and read-only: the text can be changed only by editing the resx
        /// or adding a satellite culture, not from code.
        /// </summary>
        public static string UnableToDetectProgrammer {
            get {
                return ResourceManager.GetString("UnableToDetectProgrammer", resourceCulture);
            }
        }
        
        public static string UpdateProgramDriver {
            get {
                return ResourceManager.GetString("UpdateProgramDriver", resourceCulture);
            }
        }
        
        public static string ValueNotNumeric {
            get {
                return ResourceManager.GetString("ValueNotNumeric", resourceCulture);
            }
        }
        
        public static string WantToDeleteItem {
            get {
                return ResourceManager.GetString("WantToDeleteItem", resourceCulture);
            }
        }
        
        public static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is spelled "Zipdll"; the lookup uses this exact string.
        /// </summary>
        public static string ZipdllMissing {
            get {
                return ResourceManager.GetString("ZipdllMissing", resourceCulture);
            }
        }
        
        /// <summary>
        /// warningMessage and warningMessages are two keys differing by one letter, and both differ
        /// from Warning above; the lowercase first letter is part of each key.
        /// </summary>
        public static string warningMessage {
            get {
                return ResourceManager.GetString("warningMessage", resourceCulture);
            }
        }
        
        public static string warningMessages {
            get {
                return ResourceManager.GetString("warningMessages", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like the message entries, this returns the whole stored text unchanged; callers that
        /// write it out get exactly what the resx holds for the active culture.
        /// </summary>
        public static string DriverSample {
            get {
                return ResourceManager.GetString("DriverSample", resourceCulture);
            }
        }
        
        public static string slnSample {
            get {
                return ResourceManager.GetString("slnSample", resourceCulture);
            }
        }
        
        /// <summary>
        /// Bitmap properties use GetObject, which returns the stored object as object. The cast
        /// yields null when no entry with this key is found and throws InvalidCastException if the
        /// entry is not a Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap ToolBoxIconPictureBox {
            get {
                // Passing resourceCulture lets a culture-specific image stand in for the neutral
                // one, the same fallback chain as for strings.
                object obj = ResourceManager.GetObject("ToolBoxIconPictureBox", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ToolBoxIconTabControl {
            get {
                object obj = ResourceManager.GetObject("ToolBoxIconTabControl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Names here mix "ToolBox" and "Toolbox"; each key string repeats its property name
        /// exactly, so each spelling has to match its own resx entry.
        /// </summary>
        public static System.Drawing.Bitmap ToolboxIconButton {
            get {
                object obj = ResourceManager.GetObject("ToolboxIconButton", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ToolboxIconCheckBox {
            get {
                object obj = ResourceManager.GetObject("ToolboxIconCheckBox", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ToolboxIconComboBox {
            get {
                object obj = ResourceManager.GetObject("ToolboxIconComboBox", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ToolboxIconGroupBox {
            get {
                object obj = ResourceManager.GetObject("ToolboxIconGroupBox", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ToolboxIconLabel {
            get {
                object obj = ResourceManager.GetObject("ToolboxIconLabel", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ToolboxIconPanel {
            get {
                object obj = ResourceManager.GetObject("ToolboxIconPanel", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ToolboxIconRadioButton {
            get {
                object obj = ResourceManager.GetObject("ToolboxIconRadioButton", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ToolboxIconTextBox {
            get {
                object obj = ResourceManager.GetObject("ToolboxIconTextBox", resourceCulture);
                // A missing ToolboxIconTextBox entry gives null here instead of an exception, so
                // code that draws the image directly has to expect null.
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
