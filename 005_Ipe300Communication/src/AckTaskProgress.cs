/*
 * Holds a list of BankProgress entries, where each entry is a bank number, an item name and a
 * progress value.
 */
using System;
using System.Collections.Generic;

namespace Ipe300Communication
{
    [Serializable]
    public class AckTaskProgress : SocketCommand
    {
        /// <summary>
        /// Starts as an empty list rather than null. The setter can still replace it, and a null
        /// value would make log() throw.
        /// </summary>
        private List<BankProgress> _progressList = new List<BankProgress>();

        public List<BankProgress> ProgressList
        {
            get { return _progressList; }
            set { _progressList = value; }
        }

        public AckTaskProgress()
        {
        }

        public override string log()
        {
            string output = string.Empty;

            output = string.Format("{0} : Count = {1}\n", ToString(), _progressList.Count);

            for (int i = 0; i < _progressList.Count; i++)
            {
                // Writes one line per entry in list order, e.g. "\t\tBank 2 : verify ... 75\n".
                output += string.Format("\t\tBank {0} : {1} ... {2}\n", _progressList[i].BankNumber, _progressList[i].ItemName,
                    _progressList[i].Progress);
            }

            return output;
        }

        public override string ToString()
        {
            return "AckTaskProgress";
        }
    }
}
