/*
 * Computes a buffer's checksum by starting a conversion through IpeDataManager and finishing the
 * work in the conversion's end handler. startCalculateChecksum stores the convert and buffer info
 * in fields, subscribes to the start and end events, and starts the conversion. The end handler
 * unsubscribes, then either records a failure result or computes the checksum of the converted
 * destination file. The stored fields are shared between the two calls, so each start replaces
 * what the previous one stored.
 */
using System;
using Ipe300DataManager;
using Ipe300Common;

namespace CynoDex
{
    public class PLDBufferCalculateCheckCode : CalculateCheckCode
    {
        #region Override Interface

        public override void startCalculateChecksum(UserDataConvertInfo convertInfo, BufferInfo bufferInfo)
        {
            // An empty source path returns at once, without resetting the result or raising any
            // event.
            if (string.IsNullOrEmpty(convertInfo.SourcePath))
                return;

            _checksumResult = CalculateCheckCodeResult.NULL;
            _bufferInfo = bufferInfo;
            _convertInfo = convertInfo;

            IpeDataManager.OnConvertEnd += new ConvertResultHandler(IpeDataManager_OnConvertEnd);
            IpeDataManager.OnConvertStart += new EventHandler(IpeDataManager_OnConvertStart);

            // FillByZero is turned off only around the startConvert call and then restored, so the
            // caller's convert info keeps its own setting afterwards.
            bool tmpFillByZero = convertInfo.FillByZero;
            convertInfo.FillByZero = false;

            IpeDataManager.startConvert(convertInfo);

            convertInfo.FillByZero = tmpFillByZero;
        }

        public override void cancelCalculateChecksum()
        {
            // Removing a newly created delegate works because C# delegate equality compares target
            // and method, so this detaches the handlers that startCalculateChecksum added.
            IpeDataManager.OnConvertEnd -= new ConvertResultHandler(IpeDataManager_OnConvertEnd);
            IpeDataManager.OnConvertStart -= new EventHandler(IpeDataManager_OnConvertStart);
        }

        #endregion

        private void IpeDataManager_OnConvertEnd(ConvertResult result)
        {
            // Unsubscribing first means a later conversion started elsewhere does not run this
            // handler again.
            IpeDataManager.OnConvertEnd -= new ConvertResultHandler(IpeDataManager_OnConvertEnd);
            IpeDataManager.OnConvertStart -= new EventHandler(IpeDataManager_OnConvertStart);

            if (result != ConvertResult.Success)
            {
                switch (result)
                {

                    // The stored result separates the size case (Aborted) from every other
                    // failure, while the end event is raised with Fail for both.
                    case ConvertResult.File_Size_Is_Larger:
                        _checksumResult = CalculateCheckCodeResult.Aborted; break;
                    case ConvertResult.Fail:
                    case ConvertResult.FillByZero_Fail:
                    case ConvertResult.Password_Error:
                    default:
                        _checksumResult = CalculateCheckCodeResult.Fail; break;
                }
                

                if (OnCalculateCheckCodeEnd != null) this.OnCalculateCheckCodeEnd(CalculateCheckCodeResult.Fail);
                return;
            }

            // Without a mirror, the checksum work is handed to updateChecksum. With a mirror, the
            // plain data sum of the converted file is used for both the normal and the skip
            // checksum, and all CRC values are set to zero.
            if (_bufferInfo.MirrorWith == null)
                updateChecksum(_convertInfo.DestinationPath, _bufferInfo);
            else
            {
                // mirror start
                string path = _convertInfo.DestinationPath;
                long Data_Sum = getDataSum(path);
                _Checksum = Data_Sum;
                _ChecksumOfSkip = Data_Sum;
                _checksumResult = CalculateCheckCodeResult.Success;
                _crc16 = 0;
                _crc16OfSkip = 0;
                _crc32 = 0;
                _crc32OfSkip = 0;
                // mirror end

                ErrorManager.info(new LogInfo("Checksum", "Calculate checksum success"));
                ErrorManager.info(new LogInfo("Checksum", string.Format("Final checksum value is {0:X}, time spend is {1}", this._Checksum, DateTime.Now - startTime)));
                this._checksumResult = CalculateCheckCodeResult.Success;

                if (OnCalculateCheckCodeEnd != null)
                    this.OnCalculateCheckCodeEnd(CalculateCheckCodeResult.Success);
            }
        }

        /// <summary>
        /// Forwards the conversion start as the checksum start.
        /// </summary>
        private void IpeDataManager_OnConvertStart(object sender, EventArgs e)
        {
            if (OnCalculateCheckCodeStart != null)
                this.OnCalculateCheckCodeStart();
        }
    }
}
