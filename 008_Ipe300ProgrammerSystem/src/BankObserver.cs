using System;
using System.Collections.Generic;
using DorreVex;

namespace Ipe300ProgrammerSystem
{
    /// <summary>
    /// Snapshot of one bank's workflow, taken by FunctionModeWorkflowController.getBankObserver.
    /// The tables are the controller's own, so later changes by the worker threads show through.
    /// </summary>
    public class BankObserver
    {
        private readonly int _bankNumber;
        private readonly BankState _state;
        private readonly string _currentItemName;
        private readonly int _progress;
        private readonly bool _currentItemResult;
        private readonly Dictionary<int, bool> _checkHeadIDResultTable;
        private readonly Dictionary<int, ProgramResult> _bankResultTable;
        private readonly Dictionary<int, int> _swBinTable;
        private readonly Dictionary<int, HeadInfo> _headInfoTable;
        private readonly TimeSpan _elapsedTime;

        public BankObserver(int bankNumber, BankState state, string currentItemName, int progress, bool currentItemResult,
            Dictionary<int, bool> checkHeadIDResultTable, Dictionary<int, ProgramResult> bankResultTable,
            Dictionary<int, int> swBinTable, Dictionary<int, HeadInfo> headInfoTable, TimeSpan elapsedTime)
        {
            _bankNumber = bankNumber;
            _state = state;
            _currentItemName = currentItemName;
            _progress = progress;
            _currentItemResult = currentItemResult;
            _checkHeadIDResultTable = checkHeadIDResultTable;
            _bankResultTable = bankResultTable;
            _swBinTable = swBinTable;
            _headInfoTable = headInfoTable;
            _elapsedTime = elapsedTime;
        }

        public int BankNumber { get { return _bankNumber; } }

        public BankState State { get { return _state; } }

        public string CurrentItemName { get { return _currentItemName; } }

        public int Progress { get { return _progress; } }

        public bool CurrentItemResult { get { return _currentItemResult; } }

        /// <summary>
        /// Head number to head check result.
        /// </summary>
        public Dictionary<int, bool> CheckHeadIDResultTable { get { return _checkHeadIDResultTable; } }

        /// <summary>
        /// DUT number to program result.
        /// </summary>
        public Dictionary<int, ProgramResult> BankResultTable { get { return _bankResultTable; } }

        /// <summary>
        /// DUT number to software bin (the system error code of the DUT).
        /// </summary>
        public Dictionary<int, int> SWBinTable { get { return _swBinTable; } }

        public Dictionary<int, HeadInfo> HeadInfoTable { get { return _headInfoTable; } }

        public TimeSpan ElapsedTime { get { return _elapsedTime; } }
    }
}
