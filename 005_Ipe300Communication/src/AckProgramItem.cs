/*
 * Carries one integer program item, set through the constructor or the property.
 */
using System;

namespace Ipe300Communication
{
    [Serializable]
    public class AckProgramItem : SocketCommand
    {
        private int _programItem;

        public int ProgramItem
        {
            get { return _programItem; }
            set { _programItem = value; }
        }

        public AckProgramItem()
        { }

        public AckProgramItem(int programItem)
        {
            _programItem = programItem;
        }

        public override string log()
        {
            // The value is logged in uppercase hex, so 4096 prints as "ProgramItem = 1000".
            return string.Format("{0} : ProgramItem = {1}", ToString(), _programItem.ToString("X"));
        }

        public override string ToString()
        {
            return "AckProgramItem";
        }
    }
}
