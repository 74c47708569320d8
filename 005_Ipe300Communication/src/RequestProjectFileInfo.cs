/*
 * Request that carries no data; both log and ToString return just the name
 * "RequestProjectFileInfo".
 */
using System;

namespace Ipe300Communication
{
    [Serializable]
    public class RequestProjectFileInfo : SocketCommand
    {
        public override string log()
        {
            return ToString();
        }

        public override string ToString()
        {
            return "RequestProjectFileInfo";
        }
    }
}
