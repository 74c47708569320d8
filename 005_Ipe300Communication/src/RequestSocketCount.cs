/*
 * Request with no fields; log simply forwards to ToString, which returns the fixed name
 * "RequestSocketCount".
 */
using System;

namespace Ipe300Communication
{
    [Serializable]
    public class RequestSocketCount : SocketCommand
    {
        public override string log()
        {
            return ToString();
        }
        public override string ToString()
        {
            return "RequestSocketCount";
        }
    }
}
