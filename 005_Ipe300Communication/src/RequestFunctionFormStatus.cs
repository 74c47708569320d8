/*
 * Carries one integer that only the constructor sets, because the property is read-only and there
 * is no parameterless constructor.
 */
using System;

namespace Ipe300Communication
{
    [Serializable]
    public class RequestFunctionFormStatus : SocketCommand
    {
        private int _requestedfunctionform;
        public RequestFunctionFormStatus(int Requested_FunctionForm)
        {
            _requestedfunctionform = Requested_FunctionForm;
        }
        public int Requested_FunctionForm
        {
            get { return _requestedfunctionform; }
        }

        /// <summary>
        /// log() leaves the stored integer out and returns only the fixed name.
        /// </summary>
        public override string log()
        {
            return ToString();
        }

        public override string ToString()
        {
            return "RequestFunctionFormStatus";
        }
    }
}
