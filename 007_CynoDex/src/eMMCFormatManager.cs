using System;

namespace CynoDex
{
    /// <summary>
    /// Reassembler of eMMC image files, as far as its progress dialog (eMMCReassembleForm) uses
    /// it: the start, progress and end events, and a cancel that the running work polls.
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
