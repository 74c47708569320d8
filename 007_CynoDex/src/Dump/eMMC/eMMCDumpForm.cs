using System.Collections.Generic;

namespace CynoDex.Dump.eMMC
{
    /// <summary>
    /// Dump of an eMMC area. Pages the scan table marks absent show as zeros; addresses run over
    /// the original data length, not the (packed) file length.
    /// </summary>
    public class eMMCDumpForm : DumpForm
    {
        private long _originalDataLength;

        public eMMCDumpForm(string bufferName, string userDataFilePath, bool userDataProcess, List<byte> scanTable, long originalDataLength, bool disableEdit)
        {
            _originalDataLength = originalDataLength;
            initialize(bufferName, new eMMCDumpManager(userDataFilePath, userDataProcess, scanTable, originalDataLength), disableEdit, true);
        }

        internal override long LastAddress
        {
            get { return _originalDataLength - 1; }
        }
    }
}
