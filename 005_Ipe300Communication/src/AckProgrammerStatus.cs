/*
 * Carries one ProgrammerStatus value, given to the constructor or set through the property. log()
 * prints it after the fixed class name.
 */
using System;

namespace Ipe300Communication
{
    [Serializable]
    public class AckProgrammerStatus : SocketCommand
    {
        private ProgrammerStatus _programmerStatus;

        public ProgrammerStatus ProgrammerStatus
        {
            get { return _programmerStatus; }
            set { _programmerStatus = value; }
        }

        public AckProgrammerStatus()
        {

        }

        public AckProgrammerStatus(ProgrammerStatus programmerStatus)
        {
            // Assigns through the property setter, which only stores the value in the field.
            this.ProgrammerStatus = programmerStatus;
        }

        public override string log()
        {
            return string.Format("{0} : ProgrammerStatus = {1}", ToString(), _programmerStatus.ToString());

        }

        public override string ToString()
        {
            return "AckProgrammerStatus";
        }
    }
}
