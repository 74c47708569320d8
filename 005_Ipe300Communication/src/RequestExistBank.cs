/*
 * Carries no data. log() returns only the fixed name.
 */
using System;

namespace Ipe300Communication
{
    [Serializable]
    public class RequestExistBank : SocketCommand
    {
        public override string log()
        {
            return ToString();
        }

        public override string ToString()
        {
            return "RequestExistBank";
        }
    }
}
