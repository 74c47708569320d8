/*
 * Groups a byte bank number, a FunctionAction and a list of DUTParameter entries. The
 * parameterless constructor leaves the list null until ProgramDut is assigned.
 */
using System;
using System.Collections.Generic;

namespace Ipe300Communication
{
    [Serializable]
    public class RequestProgramTask : SocketCommand
    {
        private byte _bankNumber;
        private FunctionAction _functionAction;
        /// <summary>
        /// log() reads only DutNumber from each entry. SN travels with the object but is never
        /// printed.
        /// </summary>
        private List<DUTParameter> _programDut;

        public byte BankNumber
        {
            get { return _bankNumber; }
            set { _bankNumber = value; }
        }

        public FunctionAction FunctionAction
        {
            get { return _functionAction; }
            set { _functionAction = value; }
        }

        public List<DUTParameter> ProgramDut
        {
            get { return _programDut; }
            set { _programDut = value; }
        }

        public RequestProgramTask()
        {
        }

        /// <summary>
        /// The argument order is bank, DUT list, action, which differs from the field declaration
        /// order.
        /// </summary>
        public RequestProgramTask(byte bankNumber, List<DUTParameter> programDut, FunctionAction functionAction)
        {
            _bankNumber = bankNumber;
            _programDut = programDut;
            _functionAction = functionAction;
        }

        public override string log()
        {
            string output = string.Empty;
            output = string.Format("{0} : Bank = {1}, Action = {2}, DUT = ", ToString(), _bankNumber, _functionAction.ToString());

            // ProgramDut must be non-null before log() runs. The numbers are joined with commas
            // and a trailing comma, so DUTs 4 and 5 give "DUT = 4,5,".
            for (int i = 0; i < _programDut.Count; i++)
            {
                output += string.Concat(_programDut[i].DutNumber, ",");
            }

            return output;
        }


        public override string ToString()
        {
            return "RequestProgramTask";
        }
    }
}
