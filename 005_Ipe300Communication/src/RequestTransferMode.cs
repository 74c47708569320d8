/*
 * Request with no payload; log and ToString both return the constant name "RequestTransferMode".
 */
using System;

namespace Ipe300Communication
{
    [Serializable]
    public class RequestTransferMode : SocketCommand
    {
        public override string log()
        {
            return ToString();
        }
        public override string ToString()
        {
            return "RequestTransferMode";
        }
    }
}
