/*
 * Carries a bank number, an AckState and a 64-bit unsigned program item value. They are set
 * together by the constructor or one by one through the properties.
 */
using System;

namespace Ipe300Communication
{
    [Serializable]
    public class AckProgramTask : SocketCommand
    {
        private byte _bankNumber;
        private AckState _ackState;
        private ulong _programItemValue;

        public byte BankNumber
        {
            get { return _bankNumber; }
            set { _bankNumber = value; }
        }

        public AckState AckState
        {
            get { return _ackState; }
            set { _ackState = value; }
        }

        public ulong ProgramItemValue
        {
            get { return _programItemValue; }
            set { _programItemValue = value; }
        }

        public AckProgramTask()
        { }

        /// <summary>
        /// The arguments come in the order bank number, state, value, which matches the order of
        /// the fields.
        /// </summary>
        public AckProgramTask(byte bankNumber, AckState ackState, ulong programItemValue)
        {
            _bankNumber = bankNumber;
            _ackState = ackState;
            _programItemValue = programItemValue;
        }

        public override string log()
        {
            // The bank is logged in decimal and the item value in uppercase hex. For example, bank
            // 2 with value 31 gives "Bank = 2, AckState = X, ProgramItemValue = 1F".
            return string.Format("{0} : Bank = {1}, AckState = {2}, ProgramItemValue = {3}",
                ToString(), _bankNumber.ToString(), _ackState.ToString(), _programItemValue.ToString("X"));
        }

        public override string ToString()
        {
            return "AckProgramTask";
        }
    }
}
