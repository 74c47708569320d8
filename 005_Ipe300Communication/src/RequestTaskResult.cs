/*
 * Carries the outcome of one task on a bank: the bank number, which FunctionAction ran and a list
 * of per-DUT results. It can be built empty and then filled through its properties, or built in
 * one step by the full constructor. The list reference is stored as given, not copied. log gives a
 * multi-line report and ToString gives a one-line summary.
 */
using System;
using System.Collections.Generic;

namespace Ipe300Communication
{
    [Serializable]
    public class RequestTaskResult : SocketCommand
    {
        private Byte _bankNumber;
        private FunctionAction _functionAction;
        private List<DUTResult> _taskResult;

        public Byte BankNumber
        {
            get { return _bankNumber; }
            set { _bankNumber = value; }
        }
        public FunctionAction FunctionAction
        {
            get { return _functionAction; }
            set { _functionAction = value; }
        }
        public List<DUTResult> TaskResult
        {
            get { return _taskResult; }
            set { _taskResult = value; }
        }

        public RequestTaskResult() { }

        public RequestTaskResult(byte bankNumber, FunctionAction functionAction, List<DUTResult> taskResult)
        {
            _bankNumber = bankNumber;
            _functionAction = functionAction;
            _taskResult = taskResult;
        }
        /// <summary>
        /// Builds a header line, then one tab-indented line per DUT with its number, result and
        /// SWBin, each ending in \n. An empty list gives the header alone, and TaskResult must be
        /// non-null before this is called.
        /// </summary>
        public override string log()
        {
            string log = string.Empty;
            log = string.Format("{0} : Bank = {1}, FunctionAction = {2}\n", ToString(), _bankNumber, _functionAction.ToString());
            foreach (DUTResult dutResult in _taskResult)
                log += string.Format("\t\tDUT {0} : Result = {1}, ErrBin = {2}\n", dutResult.DutNumber.ToString(), dutResult.Result.ToString(), dutResult.SWBin.ToString());
            return log;
        }

        /// <summary>
        /// Lists only each SWBin, with a comma after every one, so bins that print as 0 and 3 give
        /// "... DUT_Result = 0,3,". An empty list ends the text right after "= ".
        /// </summary>
        public override string ToString()
        {
            string s = string.Empty;
            s = string.Format("RequestTaskResult : Bank = {0}, FunctionAction = {1}, DUT_Result = ", _bankNumber, _functionAction.ToString());
            foreach (DUTResult dutResult in _taskResult)
                s += dutResult.SWBin.ToString() + ",";
            return s;
        }
    }
}
