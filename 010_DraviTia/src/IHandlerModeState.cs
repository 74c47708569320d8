using System.Collections.Generic;
using System.IO;

using Ipe300Common;
using Ipe300Communication;
using Ipe300DriverLibrary;
using Ipe300ProgrammerSystem;

namespace DraviTia
{
    /// <summary>
    /// Base of the handler-mode states. HandlerModeStateManager hands each handler request to the
    /// current state; a state answers it, ignores it, or moves the manager to another state.
    /// Requests a state does not override get the common answer written here.
    /// </summary>
    public abstract class IHandlerModeState
    {
        private readonly string _socketCountFileName = "SocketCount.txt";

        internal TorvoNiaProgrammerController _controller;
        internal HandlerModeStateManager _handlerModeStateManager;

        /// <summary>
        /// The states are built inside HandlerModeStateManager.initialize, after the controller
        /// holds that manager.
        /// </summary>
        public IHandlerModeState(TorvoNiaProgrammerController controller)
        {
            _controller = controller;
            _handlerModeStateManager = controller.HandlerModeStateManager;
        }

        public abstract void entryAction();

        public abstract void exitAction();

        public abstract void requestProgrammerStatus();

        public abstract void programTask(RequestProgramTask cmd);

        public abstract void getCount();

        public abstract void getProgramTaskResult();

        public abstract void controlProgrammer(RequestControlProgrammer requestCommand);

        public abstract void requestTaskProgress();

        public abstract void requestSocketCount();

        public virtual void requestBasicInfo()
        {
            PartNumberInfo partNumberInfo = _controller.CurrentDriverManager.CurrnetDriver.PartNumberInfo;
            ProjectTable projectTable = _controller.ProjectManager.CurrentProject.ProjectTable;

            AckBasicInfo ackCommand = new AckBasicInfo();
            ackCommand.ProgrammerModel = ProgrammerModel.ALL_300G;
            ackCommand.SoftwareVersion = IpeInfo.ExeVerison;
            ackCommand.Manufacturer = partNumberInfo.Manufacturer;
            ackCommand.Device = partNumberInfo.PartNumber;
            ackCommand.TOP = partNumberInfo.Head;
            ackCommand.ProjectName = _controller.ProjectManager.CurrentProject.ProjectName;
            ackCommand.ProjectVersion = projectTable.ProjectVersion;
            ackCommand.Timeout = (ushort)projectTable.Timeout;
            ackCommand.TotalBank = (byte)_controller.HardwareManager.BankTable.Count;
            ackCommand.DutPerBank = (byte)projectTable.DutCount;
            _controller.sendCommand(ackCommand);
        }

        public virtual void requestProgramItem()
        {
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

        /// <summary>
        /// Bit i of the detected value is TOP i+1; a bank that is not attached reports none.
        /// </summary>
        public virtual void getExistTop(RequestExistTop requestCommand)
        {
            byte topValue = 0;
            if (_controller.HardwareManager.getBankNumber().Contains(requestCommand.BankNumber))
                topValue = _controller.detectTop(requestCommand.BankNumber);

            AckExistTop cmd = new AckExistTop();
            cmd.BankNumber = requestCommand.BankNumber;
            cmd.TOPState = new List<int>();
            for (int i = 0; i < _controller.HardwareManager.MaxHeadCountPerBank; i++)
            {
                if ((topValue & (1 << i)) == (1 << i))
                    cmd.TOPState.Add(i + 1);
            }
            _controller.sendCommand(cmd);
        }

        public virtual void getExistBank()
        {
            AckExistBank cmd = new AckExistBank(_controller.HardwareManager.getBankNumber());
            _controller.sendCommand(cmd);
        }

        /// <summary>
        /// Outside a function form no form is open, so the answer is always No.
        /// </summary>
        public virtual void requestFunctionFormStatus(bool requested_same_form, int function)
        {
            _controller.sendCommand(new AckFunctionFormStatus(AckState.No, function));
        }

        public virtual void request_psn_check(bool PSN_Check)
        {
            foreach (DriverLibrary dl in _controller.HardwareManager.DriverLibraryTable.Values)
                dl.PSN_Check = PSN_Check;
        }

        /// <summary>
        /// Writes SocketCount.txt beside the program for the handler: one line per socket,
        /// "bank,socket,count", from the head counts last read on each bank.
        /// </summary>
        protected void createSocketCountFile()
        {
            string filePath = Path.Combine(IpeInfo.ExePath, _socketCountFileName);
            using (StreamWriter writer = new StreamWriter(filePath, false))
            {
                foreach (int bankNumber in _controller.WorkflowManager.BankNumberList)
                {
                    BankObserver observer = _controller.WorkflowManager.getBankObserver(bankNumber);
                    foreach (KeyValuePair<int, HeadInfo> head in observer.HeadInfoTable)
                        writer.WriteLine("{0},{1},{2}", bankNumber, head.Key, head.Value.Count);
                }
            }
        }
    }
}
