using System;

namespace CynoDex
{
    /// <summary>
    /// Reassembler of eMMC image files, with only what its progress dialog (eMMCReassembleForm,
    /// which nothing opens) uses: the start, progress and end events, and the cancel flag.
    /// </summary>
    public class eMMCFormatManager
    {
        protected volatile bool _cancelReassemble = false;

        public event Action OnReassembleStart;
        public event Action<string, int> OnReassembleProgressChanged;
        public event Action<FormatReassembleResult> OnReassembleEnd;

        internal void cancelImportUserData()
        {
            _cancelReassemble = true;
        }
    }
}
