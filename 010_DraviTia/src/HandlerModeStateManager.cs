/*
 * Routes each SocketCommand from the HandlerModeManager to the current handler-mode state object,
 * chosen from a table of five states that starts at Idle. A background thread waits on an
 * auto-reset event and runs the current state's entryAction each time setState signals it.
 * setFunctionForm records the current function set, which decides how SocketLock_Test task
 * requests are routed and how form-status requests are answered. Events tell listeners about state
 * changes, function start and end, and progress text.
 */
using System;
using System.Collections.Generic;

using Ipe300Common;
using Ipe300Communication;
using DorreVex;
using Ipe300DriverLibrary;
using System.Threading;
using DraviTia;

namespace DraviTia
{
    public class HandlerModeStateManager
    {
        /// <summary>
        /// Thread variable for get collection of the Ethernet communication datas
        /// </summary>
        private Thread _threadRunState;

        private TorvoNiaProgrammerController _controller;
        private HandlerModeManager _handlerModeManager;
        /// <summary>
        /// Every incoming command is routed to this object; only setState replaces it.
        /// </summary>
        private IHandlerModeState _currentState;
        /// <summary>
        /// None until setFunctionForm is called, then a parsed FunctionSet or No_Correspond.
        /// </summary>
        private FunctionSet _currentForm;

        private Dictionary<HandlerModeState, IHandlerModeState> _stateTable;

        public event Action<HandlerModeState> OnStateChanged;
        public event Action<int> OnFunctionStart;
        public event Action<int> OnFunctionEnd;
        public event Action<int, string> OnProgressChanged;

        internal HandlerModeManager HandlerModeManager { get { return _handlerModeManager; } }
        public volatile bool IsLogSetting = false;

        private SocketCommand _lastReceivedCmd;
        internal SocketCommand LastReceivedCmd { get { return _lastReceivedCmd; } }
        public HandlerModeStateManager()
        {

        }

        public void initialize(TorvoNiaProgrammerController controller)
        {
            _controller = controller;
            _handlerModeManager = _controller.HandlerModeManager;
            // Commands are handled on whatever thread the HandlerModeManager raises
            // OnCommandReceived from, not on the state thread.
            _handlerModeManager.OnCommandReceived += OnCommandReceived;
            

            _stateTable = new Dictionary<HandlerModeState, IHandlerModeState>();
            _stateTable.Add(HandlerModeState.Initialize, new InitializeState(_controller));
            _stateTable.Add(HandlerModeState.Idle, new IdleState(_controller));
            _stateTable.Add(HandlerModeState.Standby, new StandbyState(_controller));
            _stateTable.Add(HandlerModeState.Programming, new ProgramState(_controller));
            _stateTable.Add(HandlerModeState.SystemFail, new ErrorState(_controller));

            // Idle is the first state, even though an Initialize entry exists.
            _currentState = _stateTable[HandlerModeState.Idle];

            _currentForm = FunctionSet.None;
            IsLogSetting = false;

            _threadRunState = new Thread(runEthernet);
            _threadRunState.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
            _threadRunState.Name = "Handler State Thread";
            _threadRunState.IsBackground = true;
            // The thread loops forever; as a background thread it ends with the process.
            _threadRunState.Start();
        }

        /// <summary>
        /// Sends one ICMP echo to a fixed host and returns true only when the reply status is
        /// Success; every other status gives false.
        /// </summary>
        public bool pingRemoteIP()
        {
            System.Net.NetworkInformation.Ping sender = new System.Net.NetworkInformation.Ping();
            string ipRemote = "192.168.0.250";
            System.Net.NetworkInformation.PingReply reply = sender.Send(ipRemote);
            return reply.Status == System.Net.NetworkInformation.IPStatus.Success;
        }

        /// <summary>
        /// Created signaled, so the first WaitOne returns at once and the starting state's
        /// entryAction runs once. Each later Set releases one wait, and several Sets before the
        /// thread waits again merge into one entryAction call.
        /// </summary>
        AutoResetEvent _setStateEvent = new AutoResetEvent(true);
        private void runEthernet()
        {
            while (true)
            {
                _setStateEvent.WaitOne();
                _currentState.entryAction();
            }

        }

        public void startFunction(int bankNumber)
        {            
            if (OnFunctionStart != null)
                OnFunctionStart(bankNumber);
        }
        public void changeProgress(int bankNumber,string progressStr)
        {
            if (OnProgressChanged != null)
                OnProgressChanged(bankNumber, progressStr);
        }

        public void endFunction(int bankNumber)
        {
            if (OnFunctionEnd != null)
                OnFunctionEnd(bankNumber);
        }
        /// <summary>
        /// Update resource for each bank controller when data received through the Ethernet communication
        /// </summary>
        /// <param name="command"></param>
        private void OnCommandReceived(SocketCommand command)
        {
            // Stored and logged before dispatch, so a state handler can read the triggering
            // command through LastReceivedCmd.
            _lastReceivedCmd = command;
            LogManager.receivedCmdLog(command.log());

            // Command types are checked in order and the first match wins. An unknown type throws,
            // and the exception reaches whoever raised OnCommandReceived.
            if (command is RequestBasicInfo)
            {
                _currentState.requestBasicInfo();
            }

            else if (command is RequestControlProgrammer)
                _currentState.controlProgrammer((RequestControlProgrammer)command);

            else if (command is RequestCount)
            { _currentState.getCount(); }

            else if (command is RequestExistTop)
                _currentState.getExistTop((RequestExistTop)command);

            else if (command is RequestExistBank)
            { _currentState.getExistBank(); }

            else if (command is RequestProgrammerStatus)
            { _currentState.requestProgrammerStatus(); }

            else if (command is RequestProgramTask)
            {
                //Some of function may use handler signal to run specific task. so keep flow manager.
                if((_currentForm == FunctionSet.AutoBoundary && 
                   ((RequestProgramTask)command).FunctionAction == FunctionAction.SocketLock_Test)||
                   ((RequestProgramTask)command).FunctionAction != FunctionAction.SocketLock_Test)
                {
                    // Every task other than SocketLock_Test passes through unchanged;
                    // SocketLock_Test passes unchanged only when the form is AutoBoundary. With
                    // any form other than AutoBoundary or FM_PGM, a SocketLock_Test request
                    // reaches no state at all.
                    _currentState.programTask((RequestProgramTask)command);
                }
                else if (_currentForm == FunctionSet.FM_PGM &&
                    ((RequestProgramTask)command).FunctionAction == FunctionAction.SocketLock_Test )
                {
                    //handling HSD special case.
                    ((RequestProgramTask)command).FunctionAction = FunctionAction.TryLockSocket;
                    // The request object is changed in place before it is passed on, so
                    // LastReceivedCmd also shows TryLockSocket.
                    _currentState.programTask((RequestProgramTask)command);
                }                                   
            }

            else if (command is RequestProgramItem)
                _currentState.requestProgramItem();
            else if (command is AckTaskResult)
            { return; }
            else if (command is RequestFunctionFormStatus)
            {
                int requestFunctionForm = ((RequestFunctionFormStatus)command).Requested_FunctionForm;
                // Compares the numeric value of the current function with the requested one;
                // No_Correspond or None simply do not match.
                bool form = ((int)_currentForm == requestFunctionForm) ? true : false; ;
                // The state receives both the match result and the number the handler asked about.
                _currentState.requestFunctionFormStatus(form,requestFunctionForm);
            }
            else if (command is RequestTaskProgress)
                _currentState.requestTaskProgress();
            else if (command is RequestSocketCount)
                _currentState.requestSocketCount();
            else if (command is RequestPSN)
            {
                RequestPSN cmd = (RequestPSN)command;
                // Only the PSN_Check value of the request is passed to the state.
                _currentState.request_psn_check(cmd.PSN_Check);
            }
            else
                throw new Exception("SocketCommand not defined");
        }

        /// <summary>
        /// exitAction runs on the caller's thread, but the new state's entryAction runs later on
        /// the state thread. OnStateChanged may therefore run at the same time as that entryAction.
        /// For a state missing from the table, exitAction has already run when the lookup throws
        /// KeyNotFoundException, and the current state stays as it was.
        /// </summary>
        public void setState(HandlerModeState state)
        {
            _currentState.exitAction();
            _currentState = _stateTable[state];
            _setStateEvent.Set();
            if (OnStateChanged != null)
                OnStateChanged(state);
        }

        public void setFunctionForm(string FunctionName)
        {
            //only keep the function name for log and execute YesIV.
            //since while start TorvoNia300 does not has function list.
            try
            {
                // Drivers get the raw name before parsing, so they receive it even when the name
                // does not map to a FunctionSet.
                foreach (DriverLibrary driver in _controller.HardwareManager.DriverLibraryTable.Values)
                    driver.setCurrentFunctionName = FunctionName;

                // Enum.Parse is case-sensitive and also accepts numeric strings and
                // comma-separated names.
                _currentForm = (FunctionSet)Enum.Parse(typeof(FunctionSet), FunctionName);

                // A value that is neither a named member nor a flag combination, such as an
                // arbitrary number, falls back to No_Correspond.
                if (Enum.IsDefined(typeof(FunctionSet), _currentForm) | _currentForm.ToString().Contains(","))
                {
                }
                else
                {
                    _currentForm = FunctionSet.No_Correspond;
                }

            }
            catch (ArgumentException)
            {
                // Covers empty or unknown names and also a null name, since ArgumentNullException
                // derives from ArgumentException.
                _currentForm = FunctionSet.No_Correspond;
            }
        }



    }
}
