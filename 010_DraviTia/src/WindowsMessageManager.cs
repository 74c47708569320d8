/*
 * Turns SocketCommand objects into window-message integers and back. An incoming integer is
 * converted by CommandConveter, and a null result is dropped silently. An outgoing command becomes
 * a list of integers, and each nonzero value is sent separately, in list order, through the hidden
 * form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Ipe300Communication;

namespace DraviTia
{
    public partial class WindowsMessageManager:HandlerModeManager
    {
        public override event Action<SocketCommand> OnCommandReceived;
        public override event Action<SocketCommand> OnCommandSent;

        public int CommandShift { get { return _commandShift; } }

        private WindowsMessageForm _windowsMessageForm;        

        /// <summary>
        /// Fixed at 20 and exposed read-only through CommandShift.
        /// </summary>
        private readonly int _commandShift = 20;

        public WindowsMessageManager(TorvoNiaProgrammerController  controller):base(controller)
        {
            _windowsMessageForm = new WindowsMessageForm();
            _windowsMessageForm.OnCommandReceived += new Action<int>(WindowsMessageForm_OnMsgReceived);
        }


        private void WindowsMessageForm_OnMsgReceived( int command )
        {
            SocketCommand socketCommand = CommandConveter.convertToSocketCommand( command );
            if (socketCommand != null)
            {
                if (OnCommandReceived != null)
                    OnCommandReceived(socketCommand);
            }
        }

        public override void sendCommand(SocketCommand command)
        {
            List<int> value = CommandConveter.convertToWindowsMessage(command);
            for (int i = 0; i < value.Count; i++)
            {
                // Zeros are skipped because the receiving form reads an lParam of 0 as a connect
                // broadcast, not a command.
                if (value[i] != 0)
                    _windowsMessageForm.OnCommandSend(value[i]);
            }
        }
    }
}
