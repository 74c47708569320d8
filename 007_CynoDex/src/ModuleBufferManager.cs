/*
 * Manages one module buffer. It owns a ModuleCalculateCheckCode, relays that calculator's start,
 * progress and end events through its own events, and chooses how the check code is computed from
 * the multi-file and fill-buffer-size flags given at construction. When a calculation ends and a
 * listener is attached, the result is also recorded in RunTimeInfo under the buffer's name.
 * setCustomCheckCode takes the same end path, using supplied values instead of a calculation.
 */
using System;
using System.Collections.Generic;
using DorreVex;
using Ipe300Common;

namespace CynoDex
{
    /// <summary>
    /// this class can be opearted individually but only for single module I/O
    /// you have to pay atention to your production path setting because 
    /// Multi-file / all user-data filled buffer size options are needed to be set for your production path setting
    /// </summary>
    public class ModuleBufferManager : BufferManager
    {
        public override event Action OnCalculateCheckCodeStart;
        public override event Action<int> OnCalculateCheckCodeProgressChanged;
        public override event Action<CalculateCheckCodeResult> OnCalculateCheckCodeEnd;



        /// <summary>
        /// Created in the constructor and not replaced anywhere here, so CheckCode and
        /// ModuleCheckCode return the same instance.
        /// </summary>
        private ModuleCalculateCheckCode _moduleCheckCode;

        /// <summary>
        /// Both info properties return the same ModuleBufferInfo; this one is typed as the base
        /// BufferInfo.
        /// </summary>
        public override BufferInfo BufferInfo
        {
            get { return this._bufferInfo; }
        }
        public ModuleBufferInfo ModuleBufferInfo
        {
            get { return this._bufferInfo; }
        }

        public override CalculateCheckCode CheckCode
        {
            get { return (CalculateCheckCode)this._moduleCheckCode; }
        }
        public ModuleCalculateCheckCode ModuleCheckCode
        {
            get { return (ModuleCalculateCheckCode)this._moduleCheckCode; }
        }

        ////////////////////////////////////////////////////////////////////////////////
        ////private members
        /// <summary>
        /// swap setting of its USERDATA
        /// </summary>
        UserDataConvertInfo _convertInfo;
        /// <summary>
        /// buffer information
        /// </summary>
        ModuleBufferInfo _bufferInfo;

        /// <summary>
        /// When true, together with _userDataFillBufferSize and a non-empty setting table, selects
        /// the table-based checksum overload.
        /// </summary>
        bool _enableMultiFile;
        bool _userDataFillBufferSize;

        public UserDataConvertInfo ConvertInfo
        {
          get 
          {
              return this._convertInfo;
          }
          set 
          {
              this._convertInfo =  value;
          }
        }

        /// <summary>
        /// multi-file UserData Setting Table
        /// </summary>
        Dictionary<int, ModuleUserDataSetting> _userDataSettingTable = new Dictionary<int, ModuleUserDataSetting>();
        /// <summary>
        /// multi-file UserData Setting Table
        /// </summary>
        public Dictionary<int, ModuleUserDataSetting> UserDataSettingTable
        {
            set
            {
                this._userDataSettingTable = value;
            }
            get
            {
                return this._userDataSettingTable;
            }
        }

        /// <summary>
        /// constructor
        /// </summary>
        public ModuleBufferManager(ModuleBufferInfo bufferInfo,
                                   bool enableMultiFile,
                                   bool userDataFillBufferSize)
        {
            this._bufferInfo = bufferInfo;
            this._enableMultiFile = enableMultiFile;
            this._userDataFillBufferSize = userDataFillBufferSize;

            // initialize checksum calculator
            this._moduleCheckCode = new ModuleCalculateCheckCode();
            // The forwarding handlers are attached once here and re-raise each calculator event
            // through this manager's events.
            this._moduleCheckCode.OnCalculateCheckCodeStart += new Action(this.ChecksumCalculator_OnCalculateChecksumStart);
            this._moduleCheckCode.OnCalculateCheckCodeProgressChanged += new Action<int>(this.ChecksumCalculator_OnCalculateChecksumProgressChanged);
            this._moduleCheckCode.OnCalculateCheckCodeEnd += new Action<CalculateCheckCodeResult>(this.ChecksumCalculator_OnCalculateChecksumEnd);
        }

        /// <summary>
        /// Does nothing without a user-data path. It then calls one of three startCalculateChecksum
        /// overloads: table-based when filling to buffer size with multi-file on and a non-empty
        /// table, buffer-info based when filling to buffer size otherwise, and convert-info only
        /// when not filling.
        /// </summary>
        public override void calculateChecksum()
        {
            if (string.IsNullOrEmpty(this._userDataFilePath))
                return;
            if(this._convertInfo == null)
            {
                // The default uses unused value 255, the user-data file as both source and
                // destination, and no swap. It is stored and reused on later calls, so it is not
                // rebuilt for a new path unless ConvertInfo is set again.
                byte unusedBinValue = 255;
                this._convertInfo = new UserDataConvertInfo(unusedBinValue);
                this._convertInfo.SourcePath = this._userDataFilePath;
                this._convertInfo.DestinationPath = this._userDataFilePath;
                this._convertInfo.BufferInfo = this._bufferInfo;
                this._convertInfo.SwapStatus = SwapType.None;
            }
            if (this._userDataFillBufferSize)
            {
                if (this._enableMultiFile && this._userDataSettingTable.Count != 0)
                    this._moduleCheckCode.startCalculateChecksum(this._convertInfo, this._userDataSettingTable);
                else
                    this._moduleCheckCode.startCalculateChecksum(this._convertInfo, this._bufferInfo);

            }
            else
                this._moduleCheckCode.startCalculateChecksum(this._convertInfo);

        }


        internal override void cancelImportUserData()
        {
            // Clearing the path makes any later calculateChecksum return at once until a new path
            // is set.
            this._userDataFilePath = null;
            this._moduleCheckCode.cancelCalculateChecksum();
        }

        /// <summary>
        /// Each supplied value goes into both the normal field and the OfSkip field, with CRC16
        /// cast to ushort. The end handler then runs directly, so listeners and RunTimeInfo see it
        /// as a finished calculation.
        /// </summary>
        internal override void setCustomCheckCode(CustomCheckCode customCheckCode, CalculateCheckCodeResult result)
        {
            this._moduleCheckCode.Checksum = customCheckCode.Checksum;
            this._moduleCheckCode.ChecksumOfSkip = customCheckCode.Checksum;
            this._moduleCheckCode.CRC16 = (ushort)customCheckCode.CRC16;
            this._moduleCheckCode.CRC16OfSkip = (ushort)customCheckCode.CRC16;
            this._moduleCheckCode.CRC32 = customCheckCode.CRC32;
            this._moduleCheckCode.CRC32OfSkip = customCheckCode.CRC32;
            this._moduleCheckCode.CalculatedResult = result;
            this.ChecksumCalculator_OnCalculateChecksumEnd(result);
        }






        #region Events

        private void ChecksumCalculator_OnCalculateChecksumStart()
        {
            if (this.OnCalculateCheckCodeStart != null)
                this.OnCalculateCheckCodeStart();
        }

        private void ChecksumCalculator_OnCalculateChecksumProgressChanged(int progress)
        {
            if (this.OnCalculateCheckCodeProgressChanged != null)
                this.OnCalculateCheckCodeProgressChanged(progress);
        }

        private void ChecksumCalculator_OnCalculateChecksumEnd(CalculateCheckCodeResult result)
        {
            // RunTimeInfo is updated only when OnCalculateCheckCodeEnd has a subscriber. The
            // stored code is read back from the calculator, so values from setCustomCheckCode are
            // the ones recorded.
            if (this.OnCalculateCheckCodeEnd != null)
            {
                CustomCheckCode checkCode = new CustomCheckCode(this._moduleCheckCode.Checksum,
                                                                this._moduleCheckCode.CRC16,
                                                                this._moduleCheckCode.CRC32);
                RunTimeInfo.addCheckCode(this._bufferInfo.Name, checkCode);
                this.OnCalculateCheckCodeEnd(result);
            }
        }

        #endregion
    }
}
