/*
 * Base of the request messages; each subclass supplies its own log text.
 */
using System;

namespace Ipe300Communication
{
    [Serializable]
    public abstract class SocketCommand
    {
        public abstract string log();
    }
}
