/*
 * Keeps pass and fail counters that can be read or written directly, added to through the
 * constructor or set, and zeroed with reset.
 */
namespace Ipe300ProgrammerSystem
{
    public class ResultCount
    {
        private int _passCount;
        private int _failCount;

        public int PassCount
        {
            get { return _passCount; }
            set { _passCount = value; }
        }
        public int FailCount
        {
            get { return _failCount; }
            set { _failCount = value; }
        }

        public ResultCount()
        { }
        public ResultCount(int passCount, int failCount)
        {
            _passCount += passCount;
            _failCount += failCount;
        }

        /// <summary>
        /// Adds to the current counts rather than replacing them: calling set(1, 2) twice from zero
        /// gives 2 passes and 4 fails.
        /// </summary>
        public void set(int passCount, int failCount)
        {
            _passCount += passCount;
            _failCount += failCount;
        }
        public void reset()
        {
            _passCount = 0;
            _failCount = 0;
        }
    }
}
