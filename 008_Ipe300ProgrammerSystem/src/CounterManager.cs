using System.Collections.Generic;

namespace Ipe300ProgrammerSystem
{
    /// <summary>
    /// Pass and fail tallies per bank, added up after every function run until reset. The banks
    /// add their results from their own threads, so the table is used under its lock.
    /// </summary>
    public class CounterManager
    {
        private Dictionary<int, ResultCount> _resultCountTable = new Dictionary<int, ResultCount>();

        public int TotalPassCount
        {
            get
            {
                int passCount = 0;
                lock (_resultCountTable)
                    foreach (ResultCount resultCount in _resultCountTable.Values)
                        passCount += resultCount.PassCount;
                return passCount;
            }
        }

        public int TotalFailCount
        {
            get
            {
                int failCount = 0;
                lock (_resultCountTable)
                    foreach (ResultCount resultCount in _resultCountTable.Values)
                        failCount += resultCount.FailCount;
                return failCount;
            }
        }

        public void addResult(int bankNumber, int passCount, int failCount)
        {
            lock (_resultCountTable)
            {
                if (!_resultCountTable.ContainsKey(bankNumber))
                    _resultCountTable.Add(bankNumber, new ResultCount());
                _resultCountTable[bankNumber].set(passCount, failCount);
            }
        }

        public void reset()
        {
            lock (_resultCountTable)
                foreach (ResultCount resultCount in _resultCountTable.Values)
                    resultCount.reset();
        }
    }
}
