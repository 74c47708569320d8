/*
 * Carries no data. log() simply returns the fixed name.
 */
using System;

namespace Ipe300Communication
{
    [Serializable]
    public class RequestProgrammerStatus : SocketCommand
    {
        public override string log()
        {
            return ToString();
        }

        public override string ToString()
        {
            return "RequestProgrammerStatus";
        }
    }
}
