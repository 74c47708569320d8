/*
 * Handler-mode state registered under SystemFail. It answers every programmer status request with
 * Fail. Every other request handler here is empty, so those requests get no reply while this state
 * is current.
 */
using Ipe300Communication;

namespace DraviTia
{
    class ErrorState : IHandlerModeState
    {

        public ErrorState(TorvoNiaProgrammerController controller)
            : base(controller)
        {
        }

        public override void entryAction()
        {
        }

        public override void exitAction()
        {
        }

        public override void requestBasicInfo()
        {
        }

        public override void requestProgrammerStatus()
        {
            AckProgrammerStatus ackCommand = new AckProgrammerStatus();
            // Fail tells the handler that the programmer cannot take work in this state.
            ackCommand.ProgrammerStatus = ProgrammerStatus.Fail;
            _controller.sendCommand(ackCommand);
        }

        public override void programTask(RequestProgramTask cmd)
        {
        }

        public override void requestProgramItem()
        {
        }

        public override void getCount()
        {
        }

        public override void getProgramTaskResult()
        {
        }

        public override void controlProgrammer(RequestControlProgrammer requestCommand)
        {
        }

        public override void getExistTop(RequestExistTop cmd)
        {
        }

        public override void requestTaskProgress()
        {
        }

        public override void requestSocketCount()
        {
        }
    }
}
