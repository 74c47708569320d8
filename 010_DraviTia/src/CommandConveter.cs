/*
 * Translates between socket command objects and 32-bit Windows message words. Each word carries a
 * command code from bit 20 upward, a bank number shifted left by 16, and a low 16-bit field that
 * is usually one bit per DUT or TOP. convertToWindowsMessage turns one reply into zero or more
 * words. convertToSocketCommand decodes one incoming word back into a request. Both throw on a
 * command they do not handle, and the three static fields fix the word layout shared by both
 * directions.
 */
using System;
using System.Collections.Generic;

using Ipe300Communication;
using DorreVex;
using Ipe300Common;
using System.Windows.Forms;

using CynoDex;

using Ipe300ProgrammerSystem;


namespace DraviTia
{
    public class CommandConveter
    {
        /// <summary>
        /// Step between banks in the SW-bin code range: each bank gets its own block of 16 codes
        /// above 2048.
        /// </summary>
        static readonly int _bankNumberAdd = 16;
        /// <summary>
        /// Used both as the loop bound of 16 DUT slots and as the shift that places the bank number
        /// at bit 16, leaving bits 0–15 for the DUT or TOP mask.
        /// </summary>
        static readonly int _maxDutCount = 16;
        /// <summary>
        /// Command codes start at bit 20, so the bank number sits in bits 16–19 beneath them.
        /// </summary>
        static readonly int _commandShift = 20;

        public CommandConveter()
        {
        }

        /// <summary>
        /// Returns an empty list for AckProgramTask, AckTaskResult, AckTaskProgress and
        /// AckSocketCount. It returns two identical words for AckExistTop, up to 17 words for
        /// RequestTaskResult, and one word for each other handled type.
        /// </summary>
        public static List<int> convertToWindowsMessage(SocketCommand command)
        {
            List<int> windowsMessageList = new List<int>();
            if (command is AckBasicInfo)
            {
                // The low bit is fixed at 1; no field of the reply is encoded.
                windowsMessageList.Add((((int)WindowsMessageCommand.RequestBasicInfo) << _commandShift) | 1);
            }
            else if (command is AckExistTop)
            {
                AckExistTop ackExistTop = (AckExistTop)command;
                // Moves the bank to bit 16; for example, bank 2 gives 0x20000.
                int bankNumber = ackExistTop.BankNumber << _maxDutCount;
                int topStatus = 0;
                // TOP numbers are 1-based, so TOP n sets bit n-1. For example, TOPState [1, 3]
                // gives 0b101 = 5, and with bank 2 the word is (code << 20) | 0x20000 | 5.
                for (int i = 0; i < ackExistTop.TOPState.Count; i++)
                    topStatus |= (1 << (ackExistTop.TOPState[i] - 1));
                int exitTop = (((int)WindowsMessageCommand.AckExistTop) << _commandShift) | bankNumber|topStatus;
                // The identical word is added twice, so the caller receives two messages for this
                // one reply.
                windowsMessageList.Add(exitTop);
                windowsMessageList.Add(exitTop);
            }
            else if (command is AckExistBank)
            {
                AckExistBank ackExistBank = (AckExistBank)command;
                int bankStatus = 0;
                // Unlike DUT and TOP numbers, bank numbers are used directly as bit positions:
                // bank 0 sets bit 0, and banks [0, 2] give 5.
                for (int i = 0; i < ackExistBank.BankNumberList.Count; i++)
                    bankStatus |= (1 << ackExistBank.BankNumberList[i]);
                windowsMessageList.Add((((int)WindowsMessageCommand.AckExistBank) << _commandShift) | bankStatus);
            }
            else if (command is AckProgrammerStatus)
            {
                AckProgrammerStatus ackProgrammerStatus = (AckProgrammerStatus)command;
                windowsMessageList.Add((((int)WindowsMessageCommand.AckProgrammerStatus) << _commandShift) | 1);
            }
            else if (command is AckProgramTask)
            {
                //Right. 不需轉換
            }
            else if (command is AckProgramItem)
            {
                AckProgramItem ackProgramItem = (AckProgramItem)command;
                // ProgramItem is ORed in as is; any bits it has at 20 or above would mix into the
                // command code.
                windowsMessageList.Add((((int)WindowsMessageCommand.AckProgramItem) << _commandShift) | ackProgramItem.ProgramItem);
            }
            else if (command is AckTaskResult)
            {
                //Right. 不需轉換
            }
            else if (command is AckTaskProgress)
            {
                //Right. 不需轉換
            }
            else if (command is RequestTaskResult)
            {
                RequestTaskResult cmdTask = (RequestTaskResult)command;
                int bankNumber = cmdTask.BankNumber << _maxDutCount;

                int taskStatus = 0;
                int cmdType = 0;
                // An action other than Run, RunVerify or Contact leaves cmdType at 0.
                if (cmdTask.FunctionAction == FunctionAction.Run)
                    cmdType = (int)WindowsMessageCommand.AckProgramTask;
                else if (cmdTask.FunctionAction == FunctionAction.RunVerify)
                    cmdType = (int)WindowsMessageCommand.AckProgramTaskVerify;
                else if (cmdTask.FunctionAction == FunctionAction.Contact)
                    cmdType = (int)WindowsMessageCommand.AckTestContactTask;

                // Only passing DUTs set a bit, with DUT n at bit n-1; for example, DUTs 1 and 3
                // passing give 0b101.
                for (int i = 0; i < cmdTask.TaskResult.Count; i++)
                {
                    DUTResult taskResult = cmdTask.TaskResult[i];
                    if (taskResult.Result)
                        taskStatus |= (1 << (taskResult.DutNumber -1));
                }
                windowsMessageList.Add((cmdType << _commandShift) | bankNumber | taskStatus);

                //SW Bin
                if ((cmdTask.FunctionAction == FunctionAction.Run) ||
                    (cmdTask.FunctionAction == FunctionAction.RunVerify))
                {
                    // SW-bin words use codes from 2048 upward, 16 per bank. Because 2048 << 20
                    // reaches bit 31, these words are negative ints.
                    int bankAddress = (2048 + (_bankNumberAdd * cmdTask.BankNumber)) << _commandShift;

                    // One word is sent for every one of the 16 slots, including DUTs with no
                    // result, whose low field stays 0.
                    for (int i = 0; i < _maxDutCount; i++)
                    {
                        // Trace for bank 1, DUT 3 (i = 2): the code is 2048 + 2 + 16 = 2066. ORed
                        // with bankAddress (code 2064) it stays 2066, because i only fills the low
                        // four bits.
                        int dutStatus = (2048 + i + (_bankNumberAdd * cmdTask.BankNumber)) << _commandShift;
                        for (int j = 0; j < cmdTask.TaskResult.Count; j++)
                        {
                            DUTResult taskResult = cmdTask.TaskResult[j];
                            // The UInt16 cast keeps only the low 16 bits of SWBin. If a DUT number
                            // appears more than once, its bins are ORed together.
                            if (taskResult.DutNumber == (i + 1))
                                dutStatus |= (UInt16)taskResult.SWBin;
                        }
                        windowsMessageList.Add(bankAddress | dutStatus);
                    }
                }
            }
            else if (command is AckFunctionFormStatus)
            {
                AckFunctionFormStatus cmdAckFunctionForm = (AckFunctionFormStatus)command;
                int functionType = cmdAckFunctionForm.FunctionItemValue;
                // The low bit is 1 only when the reply's AckState is OK.
                int isExisted = cmdAckFunctionForm.AckState == AckState.OK ? 1 : 0;
                WindowsMessageCommand windowsCommand = WindowsMessageCommand.DetectActiveX;
                switch (functionType)
                {
                    case (int)(FunctionSet.Auto):
                        windowsCommand = WindowsMessageCommand.DetectActiveX;
                        break;
                    case (int)(FunctionSet.Verify):
                        windowsCommand = WindowsMessageCommand.DetectActiveXForVerify;
                        break;
                    // Any function other than Auto or Verify is reported as DetectActiveX with the
                    // low bit cleared, whatever the AckState.
                    default:
                        windowsCommand = WindowsMessageCommand.DetectActiveX;
                        isExisted = 0;
                        break;
                }

                windowsMessageList.Add((((int)windowsCommand) << _commandShift) | isExisted);
            }
            else if (command is AckSocketCount)
            {
                //Socket count已由StandbyState處理
            }
            else
            {
                // Any SocketCommand type not matched above throws.
                throw new Exception("SocketCommand not defined");
            }
            return windowsMessageList;
        }

        /// <summary>
        /// Dispatches on the command code in bits 20 and up. It returns null for
        /// CloseProgrammerSystem after asking the application to exit, and throws for any code not
        /// listed.
        /// </summary>
        public static SocketCommand convertToSocketCommand(int command)
        {
            WindowsMessageCommand windowsMessageCommand = (WindowsMessageCommand)(command >> _commandShift);
            SocketCommand socketCommand = null;
            switch (windowsMessageCommand)
            {
                case WindowsMessageCommand.AckExistBank:
                    socketCommand = new RequestExistBank();
                    break;
                case WindowsMessageCommand.DetectActiveX:
                    socketCommand = new RequestFunctionFormStatus(((int)FunctionSet.Auto));
                    break;
                case WindowsMessageCommand.DetectActiveXForVerify:
                    socketCommand = new RequestFunctionFormStatus(((int)FunctionSet.Verify));
                    break;
                case WindowsMessageCommand.AckExistTop:
                    RequestExistTop cmdAckTop = new RequestExistTop();
                    // The bank is read from the word shifted right by 16 and cut to a byte.
                    cmdAckTop.BankNumber = (byte)(command >> _maxDutCount);
                    socketCommand = cmdAckTop;
                    break;
                case WindowsMessageCommand.RequestBasicInfo:
                    socketCommand = new RequestBasicInfo();
                    break;
                case WindowsMessageCommand.DetectSocketCount:
                    socketCommand = new RequestSocketCount();
                    break;
                case WindowsMessageCommand.ManualContact:
                    // The low bit of the word becomes the boolean argument of RequestPSN.
                    RequestPSN cmdPsn = new RequestPSN(((command & 1) == 1), FunctionAction.PsnVersionCheck);
                    socketCommand = cmdPsn;
                    break;
                case WindowsMessageCommand.AckProgramTask:
                    RequestProgramTask allDutRun = new RequestProgramTask();
                    allDutRun.BankNumber = (byte)(command >> _maxDutCount);
                    allDutRun.FunctionAction = FunctionAction.Run;
                    // The low 16 bits are a DUT mask, with bit i selecting DUT i + 1. For example,
                    // 0x0005 yields DUTs 1 and 3, and 0 yields an empty list.
                    int allDutValue1 = command & 0xFFFF;
                    allDutRun.ProgramDut = new List<DUTParameter>(0);
                    for (int i = 0; i < _maxDutCount; i++)
                    {
                        if ((allDutValue1 & (1 << i)) == (1 << i))
                            allDutRun.ProgramDut.Add(new DUTParameter(i + 1));
                    }
                    socketCommand = allDutRun;
                    break;
                case WindowsMessageCommand.AckProgramTaskVerify:
                    RequestProgramTask allDutRunVerify = new RequestProgramTask();
                    allDutRunVerify.BankNumber = (byte)(command >> _maxDutCount);
                    allDutRunVerify.FunctionAction = FunctionAction.RunVerify;
                    // Uses the same decoding as the Run case; only the FunctionAction differs.
                    int allDutValue2 = command & 0xFFFF;
                    allDutRunVerify.ProgramDut = new List<DUTParameter>(0);
                    for (int i = 0; i < _maxDutCount; i++)
                    {
                        if ((allDutValue2 & (1 << i)) == (1 << i))
                            allDutRunVerify.ProgramDut.Add(new DUTParameter(i + 1));
                    }
                    socketCommand = allDutRunVerify;
                    break;
                case WindowsMessageCommand.AckTestContactTask:
                    RequestProgramTask cmdContact = new RequestProgramTask();
                    cmdContact.BankNumber = (byte)(command >> _maxDutCount);
                    cmdContact.FunctionAction = FunctionAction.Contact;
                    // Uses the same DUT-mask decoding again, this time with
                    // FunctionAction.Contact.
                    int allDutValue3 = command & 0xFFFF;
                    cmdContact.ProgramDut = new List<DUTParameter>(0);
                    for (int i = 0; i < _maxDutCount; i++)
                    {
                        if ((allDutValue3 & (1 << i)) == (1 << i))
                            cmdContact.ProgramDut.Add(new DUTParameter(i + 1));
                    }
                    socketCommand = cmdContact;
                    break;
                case WindowsMessageCommand.AckProgramItem:
                    socketCommand = new RequestProgramItem();
                    break;
                case WindowsMessageCommand.CloseProgrammerSystem:
                    // socketCommand stays null here, so the caller gets null back.
                    Application.Exit();
                    break;
                default:
                    throw new Exception("Windows message command not supported");
            }
            return socketCommand;
        }
    }
}
