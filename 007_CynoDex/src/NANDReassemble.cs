/*
 * Defines the abstract base for objects that turn NAND-format buffer data into a binary file and
 * reassemble it back, plus a static factory that picks the concrete reassembler for a NANDFormat.
 * Subclasses supply the start, partition-list and format-check operations and raise start,
 * progress and end events, which a caller such as ReassembleForm listens to. The custom converter
 * type is looked up in the driver assembly only when the static cache is empty and is then kept in
 * static fields, so later CustomReAssemble requests get the same object and its state. A static
 * flag records whether the last factory call handed out that converter, and cancelling sets a
 * protected flag together with the result.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;

using Ipe300.Common.ctrlImage;
using Ipe300Common;
using DorreVex;

namespace CynoDex
{
    /// <summary>
    /// Convert NAND format to binary file, And reassemble to NAND format
    /// </summary>
    public abstract class NANDReassemble
    {
        private MethodInfo CustomNandConvert_ReAssembleMultipleFiles = null;

        #region Field
        /// <summary>
        /// nand format buffer setting
        /// </summary>
        protected NANDBufferSetting _bufferSetting;
       
        /// <summary>
        /// This information will be set after reassemble is called successfully
        /// </summary>
        protected NANDBufferInfo _bufferInfo;
        protected string _reassembleFilePath;
        /// <summary>
        /// Starts as Successful. cancelImportUserData turns it into Cancel, and the public setter
        /// lets callers overwrite it.
        /// </summary>
        protected FormatReassembleResult _reassembleResult = FormatReassembleResult.Successful;
        /// <summary>
        /// cancel reassemble by user
        /// </summary>
        protected bool _cancelReassemble = false;
        /// <summary>
        /// reassembler name, only for debugging
        /// </summary>
        internal string _reassmblerName = "NANDReassemble";
        #endregion

        protected NANDReassemble()
        {
        }

        #region property
        /// <summary>
        /// Shared by every getFormatManager call; once it and CustomNandConvertDLLType are set, the
        /// factory returns this object instead of creating another.
        /// </summary>
        public static object CustomNandConvertDLLInstance= null;
        public static Type CustomNandConvertDLLType = null;
        public static Assembly CustomNandConvertDLLASM = null;
        public static readonly string CustomNandConvertDLLPath = IpeInfo.CurrentProjectFolderPath + "CustomNandConvert.dll";
        /// <summary>
        /// Whether the reassembler that getFormatManager handed out last is the custom converter.
        /// </summary>
        static bool _CustomNandConvert = false; 

        /// <summary>
        /// Updated by each getFormatManager call that returns: false for SkipBadBlock and HardCopy,
        /// true for CustomReAssemble.
        /// </summary>
        public static bool UsingCustomNandConvert
        {
            get { return NANDReassemble._CustomNandConvert; }
            internal set { NANDReassemble._CustomNandConvert = value; }
        }


        /// <summary>
        /// reasseble file path
        /// </summary>
        public string ReassembleFilePath
        {
            get { return _reassembleFilePath; }
        }
        public FormatReassembleResult ReassembleResult
        {
            get { return _reassembleResult; }
            set { _reassembleResult = value; }
        }
        public string Name
        {
            get { return _reassmblerName; }
            set { _reassmblerName = value; }
        }

        /// <summary>
        /// format manager factory
        /// </summary>
        /// <param name="format"></param>
        /// <returns></returns>
        public static NANDReassemble getFormatManager(NANDFormat format)
        {
            NANDReassemble formatManager = null;
            // SkipBadBlock and HardCopy both map to NANDBinaryReassemble, with a new instance on
            // every call.
            switch (format)
            {
                case NANDFormat.SkipBadBlock:
                case NANDFormat.HardCopy:
                    formatManager = new NANDBinaryReassemble();
                    UsingCustomNandConvert = false;
                    break;
                case NANDFormat.CustomReAssemble:
                    // The cache counts only when both the instance and the type are set; otherwise
                    // the type is found by its full name in RunTimeInfo.DriverAssembly.
                    if (CustomNandConvertDLLInstance == null || CustomNandConvertDLLType == null)
                    {

                        CustomNandConvertDLLType = RunTimeInfo.DriverAssembly.GetType("Ipe300WorkFlow.CustomNandConvert");
                        // Activator.CreateInstance uses the type's public parameterless
                        // constructor, and the created object becomes the cached instance for
                        // later calls.
                        formatManager = Activator.CreateInstance(CustomNandConvertDLLType) as NANDBinaryReassemble;
                        CustomNandConvertDLLInstance = formatManager;
                    }
                    else
                    {
                        formatManager = CustomNandConvertDLLInstance as NANDBinaryReassemble;
                    }
                    UsingCustomNandConvert = true;

                    break;
                default:
                    // An unsupported format throws before the flag is touched, so
                    // UsingCustomNandConvert keeps the value from the previous call.
                    throw new Exception("NAND format not supported");
            }

            return formatManager;
        }
        public NANDBufferSetting BufferSetting
        {
            get { return _bufferSetting; }
            set { _bufferSetting = value; }
        }
        internal bool CancelReassemble
        {
            set { _cancelReassemble = value; }
        }
        /// <summary>
        /// Sets both the flag and the result, so ReassembleResult already reads Cancel before any
        /// running work stops. Virtual so a subclass can add its own cancel steps.
        /// </summary>
        internal virtual void cancelImportUserData()
        {
            _cancelReassemble = true;
            _reassembleResult = FormatReassembleResult.Cancel;
        }
        #endregion

        #region Event
        /// <summary>
        /// The progress event passes a stage name and a value that ReassembleForm writes straight
        /// into its ProgressBar.
        /// </summary>
        public abstract event Action OnReassembleStart;
        public abstract event Action<string, int> OnReassembleProgressChanged;
        public abstract event Action<FormatReassembleResult> OnReassembleEnd;
        #endregion

        #region method
        internal abstract void startReassemble(string bufferName, NANDReassembleInfo reassembleInfo);
        internal abstract List<PartitionSetting> getPartitionList(NANDReassembleInfo reassembleInfo);
        internal abstract FormatReassembleResult checkFormatSetting(string bufferName, NANDReassembleInfo reassembleInfo);
        #endregion
    }
}
