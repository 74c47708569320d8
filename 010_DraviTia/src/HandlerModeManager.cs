/*
 * Abstract base for the handler link that sends SocketCommands and raises events for commands
 * received and sent; the constructor ignores its controller.
 */
using System;

using Ipe300Common;
using Ipe300Communication;
using DorreVex;

namespace DraviTia
{
    public abstract class HandlerModeManager
    {
        public abstract event Action<SocketCommand> OnCommandReceived;
        public abstract event Action<SocketCommand> OnCommandSent;

        public HandlerModeManager(TorvoNiaProgrammerController controller)
        {}

        public abstract void sendCommand(SocketCommand command);
    }
}
