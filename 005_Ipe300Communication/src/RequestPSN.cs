/*
 * Carries a check flag and a FunctionAction, set through the constructor or the properties.
 */
using System;

namespace Ipe300Communication
{
    [Serializable]
    public class RequestPSN : SocketCommand
    {
        /// <summary>
        /// Defaults to true, so an instance built with the parameterless constructor keeps the
        /// check enabled. FunctionAction stays at its type default.
        /// </summary>
        private bool _psn_check = true;
        private FunctionAction _functionAction;
        public bool PSN_Check
        {
            get { return _psn_check; }
            set { _psn_check = value; }
        }

        public FunctionAction FunctionAction
        {
            get { return _functionAction; }
            set { _functionAction = value; }
        }

        #region Constructor
        public RequestPSN()
        {
        }

        /// <summary>
        /// The arguments are (flag, action), but the body assigns them in the reverse order. Both
        /// are simple stores, so the order has no effect.
        /// </summary>
        public RequestPSN(bool psn_check, FunctionAction functionAction)
        {
            _functionAction = functionAction;
            _psn_check = psn_check;
        }
        #endregion


        public override string log()
        {
            string output = string.Empty;
            output = string.Format("{0} : Action = {1}, PSN_Check = {2}", ToString(), _functionAction.ToString(), _psn_check.ToString());
            return output;
        }

        public override string ToString()
        {
            return "RequestPSN";
        }
    }
}
