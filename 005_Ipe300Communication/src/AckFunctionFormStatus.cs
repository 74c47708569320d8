/*
 * Pairs an AckState with an integer item value. There is no parameterless constructor, so both
 * values must be supplied when the object is created.
 */
using System;

namespace Ipe300Communication
{
    [Serializable]
    public class AckFunctionFormStatus : SocketCommand
    {
        private AckState _ackState;
        private int _functionItemValue;
        public AckState AckState
        {
            get { return _ackState; }
            set { _ackState = value; }
        }

        public int FunctionItemValue
        {
            get { return _functionItemValue; }
            set { _functionItemValue = value; }
        }

        /// <summary>
        /// The parameter has the same name as the property and hides it inside this constructor, so
        /// the value goes straight into the field.
        /// </summary>
        public AckFunctionFormStatus(AckState ackState, int FunctionItemValue)
        {
            _ackState = ackState;
            _functionItemValue = FunctionItemValue;
        }

        public override string log()
        {
            // The item value is logged in uppercase hex without a prefix, so 255 prints as "FF".
            return string.Format("{0} : AckState = {1}, FunctionItemValue = {2}", ToString(),
                _ackState.ToString(), _functionItemValue.ToString("X"));
        }

        public override string ToString()
        {
            return "AckFunctionFormStatus";
        }
    }
}
