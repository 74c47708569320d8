using Ipe300Communication;

namespace DraviTia
{
    /// <summary>
    /// State while the banks are being initialized: the programmer answers a status request with
    /// Busy and takes no task until it is moved to Idle.
    /// </summary>
    class InitializeState : IHandlerModeState
    {
        public InitializeState(TorvoNiaProgrammerController controller)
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
            ackCommand.ProgrammerStatus = ProgrammerStatus.Busy;
            _controller.sendCommand(ackCommand);
        }

        public override void programTask(RequestProgramTask cmd)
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

        public override void requestTaskProgress()
        {
        }

        public override void requestSocketCount()
        {
        }
    }
}
