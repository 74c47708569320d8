/*
 * Carries one ProgrammerAction value, given to the constructor or set through the property. log()
 * prints it as "RequestControlProgrammer : ProgrammerAction = value".
 */
using System;

namespace Ipe300Communication
{
    [Serializable]
    public class RequestControlProgrammer : SocketCommand
    {
        private ProgrammerAction _programmerAction;

        public ProgrammerAction ProgrammerAction
        {
            get { return _programmerAction; }
            set { _programmerAction = value; }
        }

        public RequestControlProgrammer()
        {
        }

        public RequestControlProgrammer(ProgrammerAction programmerAction)
        {
            _programmerAction = programmerAction;
        }

        public override string log()
        {
            return string.Format("{0} : ProgrammerAction = {1}", ToString(), _programmerAction);
        }

        public override string ToString()
        {
            return "RequestControlProgrammer";
        }
    }
}
