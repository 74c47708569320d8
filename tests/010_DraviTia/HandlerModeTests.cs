using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DraviTia;
using Ipe300Common;
using Ipe300Communication;
using Ipe300ProgrammerSystem;
using Xunit;

namespace Suite.Tests.DraviTia
{
    /// <summary>
    /// The handler's requests as its window messages carry them (CommandConveter's values),
    /// received by the programmer's window-message channel while a function window holds the
    /// handler mode in Standby, and the replies the channel sends back.
    /// </summary>
    public class HandlerModeTests
    {
        private const int CommandShift = 20;

        private static int message(WindowsMessageCommand command, int bits)
        {
            return ((int)command << CommandShift) | bits;
        }

        private static int code(int value)
        {
            return (int)((uint)value >> CommandShift);
        }

        private class Handler
        {
            internal readonly List<HandlerModeState> States = new List<HandlerModeState>();
            internal readonly List<int> Sent = new List<int>();
            private readonly WindowsMessageManager _manager;

            internal Handler(Station station)
            {
                TorvoNiaProgrammerController programmer = station.Programmer;
                Assert.True(station.initializeBanks());
                station.loadUserDataAndDriver(Enumerable.Range(0, 128 * 1024).Select(i => (byte)i).ToArray());

                _manager = (WindowsMessageManager)programmer.HandlerModeManager;
                // What the channel's window sends to the handler
                object form = typeof(WindowsMessageManager).GetField("_windowsMessageForm", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_manager);
                FieldInfo send = form.GetType().GetField("OnCommandSend");
                send.SetValue(form, (Action<int>)send.GetValue(form) + (value => { lock (Sent) Sent.Add(value); }));

                programmer.HandlerModeStateManager.OnStateChanged += state => { lock (States) States.Add(state); };
                // As a function window does while it is open
                programmer.HandlerModeStateManager.setFunctionForm("Auto");
                programmer.setHandlerState(HandlerModeState.Standby);
            }

            /// <summary>
            /// A message from the handler, as the channel's window receives it.
            /// </summary>
            internal void receive(WindowsMessageCommand command, int bank, int duts)
            {
                typeof(WindowsMessageManager).GetMethod("WindowsMessageForm_OnMsgReceived", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(_manager, new object[] { ((int)command << CommandShift) | (bank << 16) | duts });
            }

            /// <summary>
            /// Waits for the first reply with the command, letting the channel's window (made on
            /// this thread) send what the state threads hand it.
            /// </summary>
            internal int waitFor(WindowsMessageCommand command)
            {
                return waitFor((int)command);
            }

            internal int waitFor(int command)
            {
                Stopwatch stopwatch = Stopwatch.StartNew();
                while (stopwatch.Elapsed < TimeSpan.FromSeconds(60))
                {
                    Application.DoEvents();
                    lock (Sent)
                    {
                        foreach (int value in Sent)
                        {
                            if (code(value) == command)
                                return value;
                        }
                    }
                    System.Threading.Thread.Sleep(20);
                }
                throw new TimeoutException(command.ToString());
            }
        }

        [Fact]
        public void ContactRequestMovesStandbyToProgrammingAndReportsEachSocket()
        {
            using (Station station = new Station("9"))
            {
                Handler handler = new Handler(station);

                handler.receive(WindowsMessageCommand.AckTestContactTask, 9, 0x0003);
                int reply = handler.waitFor(WindowsMessageCommand.AckTestContactTask);

                Assert.Equal("Standby,Programming", string.Join(",", handler.States));
                Assert.Equal(9, (reply >> 16) & 0xF);
                // The unit's sockets leave the contact status as set: both requested DUTs pass,
                // no other DUT is reported.
                Assert.Equal(0x0003, reply & 0xFFFF);
            }
        }

        [Fact]
        public void RunRequestIsProgrammedOnlyPastTheHeadCheck()
        {
            using (Station station = new Station("10"))
            {
                Handler handler = new Handler(station);

                handler.receive(WindowsMessageCommand.AckProgramTask, 10, 0x0003);
                int reply = handler.waitFor(WindowsMessageCommand.AckProgramTask);

                Assert.Equal("Standby,Programming", string.Join(",", handler.States));
                Assert.Equal("Auto", station.Programmer.WorkflowManager.SelectFunctionName);
                // The unit's heads do not answer the head check, so no DUT is programmed and none
                // passes; each requested DUT then reports the head error bin.
                Assert.Equal(10, (reply >> 16) & 0xF);
                Assert.Equal(0, reply & 0xFFFF);
                handler.waitFor(0x800 + 16 * 10 + 15);
                List<int> bins;
                lock (handler.Sent)
                    bins = handler.Sent.Where(value => code(value) >= (int)WindowsMessageCommand.BankResult).ToList();
                // One bin message per DUT of the bank: code 0x800 + 16 * bank + DUT index
                Assert.Equal(Enumerable.Range(0x800 + 16 * 10, 16), bins.Select(code));
                Assert.Equal(new[] { 28, 28 }, bins.Take(2).Select(value => value & 0xFFFF));
                Assert.All(bins.Skip(2), value => Assert.Equal(0, value & 0xFFFF));
            }
        }

        [Fact]
        public void RunRequestIsRefusedWhileTheTickedSerialNumbersAreNotSetUp()
        {
            using (Station station = new Station("14"))
            {
                Handler handler = new Handler(station);
                // SerialNo ticked in Auto; its setting (an amount of 0) set up as entering a job does
                station.Controller.ProjectManager.setFunctionItemEnable("Auto", "SerialNo", true);
                station.Controller.ProjectManager.CurrentProject.SerialNumberSettingList = new List<SerialNumberSetting>
                {
                    new SerialNumberSetting { SerialNumberAddress = 0x7F00, SerialNumberLength_bytes = 4, IncrementalStart = 1998, IncrementalAmount = 0 }
                };
                station.Controller.setupSNManager();
                Assert.False(station.Programmer.SNManager.snSetuped());
                bool started = false;
                station.Programmer.HandlerModeStateManager.OnFunctionStart += bank => started = true;

                handler.receive(WindowsMessageCommand.AckProgramTask, 14, 0x0003);

                // The request is taken into the program state, but no function starts on the bank
                Stopwatch stopwatch = Stopwatch.StartNew();
                while (stopwatch.Elapsed < TimeSpan.FromSeconds(3) && !started)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(20);
                }
                Assert.False(started);
                Assert.Equal("Standby,Programming", string.Join(",", handler.States));
                lock (handler.Sent)
                    Assert.Empty(handler.Sent);
            }
        }

        [Fact]
        public void OpenFunctionWindowAnswersItsFormAndTheBanksInPlace()
        {
            using (Station station = new Station("11"))
            {
                Handler handler = new Handler(station);

                // The Auto window is open: asked for it, the answer is yes; asked for Verify, no.
                handler.receive(WindowsMessageCommand.DetectActiveX, 0, 0);
                Assert.Equal(message(WindowsMessageCommand.DetectActiveX, 1), handler.waitFor(WindowsMessageCommand.DetectActiveX));
                handler.receive(WindowsMessageCommand.DetectActiveXForVerify, 0, 0);
                Assert.Equal(message(WindowsMessageCommand.DetectActiveXForVerify, 0), handler.waitFor(WindowsMessageCommand.DetectActiveXForVerify));

                // The banks present, one bit each
                handler.receive(WindowsMessageCommand.AckExistBank, 0, 0);
                Assert.Equal(message(WindowsMessageCommand.AckExistBank, 1 << 11), handler.waitFor(WindowsMessageCommand.AckExistBank));
                Assert.Equal("Standby", string.Join(",", handler.States));
            }
        }
    }
}
