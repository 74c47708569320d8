/*
 * Handles handler requests while the programmer is idle. Status queries answer Standby, control
 * and form-status requests are acknowledged, and socket-count requests write the count file and
 * acknowledge. A program-task request only switches to the programming state.
 */
using System.Net.Sockets;

using DorreVex;
using Ipe300Common;
using Ipe300Communication;
using Ipe300DriverLibrary;
using CynoDex;

using Ipe300ProgrammerSystem;

namespace DraviTia
{
    internal class StandbyState : IHandlerModeState
    {
        public StandbyState(TorvoNiaProgrammerController controller)
            : base( controller)
        {}

        public override void entryAction()
        {}

        public override void exitAction()
        {}

        public override void requestProgrammerStatus()
        {
            AckProgrammerStatus cmd = new AckProgrammerStatus();
            cmd.ProgrammerStatus = ProgrammerStatus.Standby;

            _controller.sendCommand(cmd);
        }

        /// <summary>
        /// The argument is not used here; when ProgramState is entered, its entryAction starts the
        /// task from the manager's LastReceivedCmd.
        /// </summary>
        public override void programTask(RequestProgramTask cmd)
        {
            _handlerModeStateManager.setState(HandlerModeState.Programming);
        }

        public override void getCount()
        {
            //不用
        }

        public override void getProgramTaskResult()
        {
            //不用
        }

        /// <summary>
        /// OK is always sent before acting. Only ResetProgrammer triggers a counter reset; other
        /// actions are acknowledged and otherwise ignored.
        /// </summary>
        public override void controlProgrammer(RequestControlProgrammer requestCommand)
        {
            AckControlProgrammer ackCommand = new AckControlProgrammer();
            ackCommand.AckState = AckState.OK;
            _controller.sendCommand(ackCommand);
            if (requestCommand.ProgrammerAction == ProgrammerAction.ResetProgrammer)
                _controller.resetCounter();
        }

        /// <summary>
        /// Progress requests get no reply in this state.
        /// </summary>
        public override void requestTaskProgress()
        {}

        public override void requestFunctionFormStatus(bool requested_same_form, int function)
        {
            if (requested_same_form)
                _controller.sendCommand(new AckFunctionFormStatus(AckState.OK, function));
            else
                _controller.sendCommand(new AckFunctionFormStatus(AckState.No, function));
        }

        public override void requestSocketCount()
        {
            // Unlike ProgramState, no busy check guards this, so the file is written on every
            // request.
            createSocketCountFile();
            AckSocketCount cmdack = new AckSocketCount();
            _controller.sendCommand(cmdack);
        }
    }
}
