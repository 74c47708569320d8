/*
 * Data-free request whose log and ToString both yield only the fixed text "RequestTargetFileEnd".
 */
using System;

namespace Ipe300Communication
{
    [Serializable]
    public class RequestTargetFileEnd : SocketCommand
    {
        public override string log()
        {
            return ToString();
        }
        public override string ToString()
        {
            return "RequestTargetFileEnd";
        }
    }
}
