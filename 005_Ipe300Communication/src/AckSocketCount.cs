/*
 * Holds a list of 64-bit counts, each readable by its position.
 */
using System;
using System.Collections.Generic;

namespace Ipe300Communication
{
    [Serializable]
    public class AckSocketCount : SocketCommand
    {
        /// <summary>
        /// The list starts empty, so log() on a new instance returns only "AckSocketCount : ".
        /// </summary>
        private List<long> _socketCountList = new List<long>();

        /// <summary>
        /// socketIndex is zero-based. An index outside the list makes the List indexer throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public long getSocketCount(int socketIndex)
        {
            return _socketCountList[socketIndex];
        }
        public AckSocketCount()
        { }

        public override string log()
        {
            string output = string.Empty;
            int i = 0;
            output = string.Format("{0} : ", ToString());
            foreach (long count in _socketCountList)
            {
                // The numbers in the log start at 1 while the indexes start at 0, so the element
                // at index 0 logs as "Socket Count #1".
                output += string.Format("Socket Count #{0} : {1}, ", (i + 1).ToString(), count.ToString());
                i++;
            }
            return output;
        }

        public override string ToString()
        {
            return "AckSocketCount";
        }
    }
}
