/*
 * Carries a list of bank numbers, either assigned through the property or given to the
 * constructor.
 */
using System;
using System.Collections.Generic;

namespace Ipe300Communication
{
    [Serializable]
    public class AckExistBank : SocketCommand
    {
        private List<int> _bankNumberList;

        public List<int> BankNumberList
        {
            get { return _bankNumberList; }
            set { _bankNumberList = value; }
        }

        public AckExistBank()
        {
        }

        public AckExistBank(List<int> bankNumberList)
        {
            _bankNumberList = bankNumberList;
        }

        public override string log()
        {
            string output = string.Empty;
            output = string.Format("{0} : Bank = ", ToString());
            // BankNumberList must be non-null before log() runs. Each number is followed by ", ",
            // so {1, 3} logs as "AckExistBank : Bank = 1, 3, ".
            foreach (int i in _bankNumberList)
            {
                output += i + ", ";
            }
            return output;
        }

        public override string ToString()
        {
            return "AckExistBank";
        }
    }
}
