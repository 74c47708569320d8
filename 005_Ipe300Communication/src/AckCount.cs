/*
 * Carries two unsigned 64-bit totals, a pass count and a fail count. They are set through the
 * constructor or the properties and start at 0 by default.
 */
using System;

namespace Ipe300Communication
{
    [Serializable]
    public class AckCount : SocketCommand
    {
        private ulong _totalPassCount;
        private ulong _totalFailCount;

        public ulong TotalPassCount
        {
            get { return _totalPassCount; }
            set { _totalPassCount = value; }
        }

        public ulong TotalFailCount
        {
            get { return _totalFailCount; }
            set { _totalFailCount = value; }
        }

        public AckCount()
        { }

        public AckCount(ulong totalPassCount, ulong totalFailCount)
        {
            _totalPassCount = totalPassCount;
            _totalFailCount = totalFailCount;
        }

        public override string log()
        {
            // For example, 10 passes and 2 fails produce "AckCount : PassCount = 10, FailCount =
            // 2".
            return string.Format("{0} : PassCount = {1}, FailCount = {2}", ToString(), _totalPassCount,
                _totalFailCount);
        }

        public override string ToString()
        {
            return "AckCount";
        }
    }
}
