/*
 * Handler-mode state used while idle, which is also the starting state. It reports Ready, answers
 * a program item request with a bitmask of the selected function's enabled items, acknowledges
 * every control request with finish, and answers a socket count request. The other handlers do
 * nothing.
 */
using Ipe300Communication;

using Ipe300Common;

namespace DraviTia
{
    class IdleState : IHandlerModeState
    {
        public IdleState(TorvoNiaProgrammerController controller)
            : base(controller)
        {
        }

        public override void entryAction()
        {
        }

        public override void exitAction()
        {
        }
        public override void requestProgrammerStatus()
        {
            AckProgrammerStatus ackCommand = new AckProgrammerStatus();
            ackCommand.ProgrammerStatus = ProgrammerStatus.Ready;
            _controller.sendCommand(ackCommand);
        }
        public override void programTask(RequestProgramTask cmd)
        {
        }

        public override void requestProgramItem()
        {
            // i counts only visible items, so bit n marks the nth visible item. Example: visible
            // enabled, hidden, visible disabled, visible enabled gives bits 0 and 2, so
            // ProgramItem is 5. An int shift count uses only its low five bits, so a 33rd visible
            // item maps to bit 0 again.
            int i = 0;
            int programItem = 0;

            AckProgramItem cmd = new AckProgramItem();

            ProgramFunction program = _controller.ProjectManager.getProgramFunction(_controller.WorkflowManager.SelectFunctionName);

            foreach (FunctionItem functionItem in program.FunctionItemList)
            {
                if (!functionItem.Visible) continue;
                if (functionItem.Enable)
                    programItem |= (1 << i);

                i++;
            }

            cmd.ProgramItem = programItem;
            _controller.sendCommand(cmd);
        }

        public override void getCount()
        {
        }

        public override void getProgramTaskResult()
        {
        }

        public override void controlProgrammer(RequestControlProgrammer requestCommand)
        {
            //for Handler Mode
            AckControlProgrammer control = new AckControlProgrammer();
            // Every control request gets finish, and the acknowledgement is sent before any
            // counter reset.
            control.AckState = AckState.finish;
            _controller.sendCommand(control);

            //Reset CountData with Stop Button
            if(requestCommand.ProgrammerAction == ProgrammerAction.Stop)
            _controller.resetCounter();
        }


        public override void requestTaskProgress()
        {

        }

        public override void requestSocketCount()
        {
            // The file is written before the acknowledgement is sent, and AckSocketCount goes out
            // with no fields set here.
            createSocketCountFile();
            AckSocketCount ackSocket = new AckSocketCount();
            _controller.sendCommand(ackSocket);
        }
    }
}
