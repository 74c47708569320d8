/*
 * Request without a payload; its log text and ToString are both the constant
 * "RequestTaskProgress".
 */
using System;

namespace Ipe300Communication
{
    [Serializable]
    public class RequestTaskProgress : SocketCommand
    {
        public override string log()
        {
            return ToString();
        }
        public override string ToString()
        {
            return "RequestTaskProgress";
        }
    }
}
