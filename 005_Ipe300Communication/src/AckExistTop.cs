/*
 * Groups a bank number, a list of integer TOP states and an AckState. All three are set together
 * by the constructor or one by one through the properties.
 */
using System;
using System.Collections.Generic;

namespace Ipe300Communication
{
    [Serializable]
    public class AckExistTop : SocketCommand
    {
        private byte _bankNumber;
        private List<int> _topState;
        private AckState _ackState;

        public byte BankNumber
        {
            get { return _bankNumber; }
            set { _bankNumber = value; }
        }

        public List<int> TOPState
        {
            get { return _topState; }
            set { _topState = value; }
        }

        public AckState AckState
        {
            get { return _ackState; }
            set { _ackState = value; }
        }

        public AckExistTop()
        {
        }

        public AckExistTop(byte bankNumber, List<int> topState, AckState ackState)
        {
            _bankNumber = bankNumber;
            _topState = topState;
            _ackState = ackState;
        }

        /// <summary>
        /// log() leaves BankNumber out of the line and needs TOPState to be non-null. For example,
        /// TOPState {0, 1} gives "AckExistTop : TOP = 0, 1, AckState = X", where X is the AckState
        /// text.
        /// </summary>
        public override string log()
        {
            string output = string.Empty;
            output = string.Format("{0} : TOP = ", ToString());
            foreach (int i in _topState)
            {
                output += i + ", ";
            }

            output += string.Format("AckState = {0}", _ackState.ToString());

            return output;
        }

        public override string ToString()
        {
            return "AckExistTop";
        }
    }
}
