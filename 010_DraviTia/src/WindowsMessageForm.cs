/*
 * Hidden form that exchanges integers with a peer window on the "Programmer300" registered
 * message. On creation it broadcasts its handle so a peer can connect. It learns the peer's handle
 * from the wParam of each channel message that is not its own, and it passes nonzero lParam values
 * to OnCommandReceived. Outgoing values go through OnCommandSend to the most recently learned peer
 * handle.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace DraviTia
{
    public partial class WindowsMessageManager
    {
        class WindowsMessageForm : Form
        {
            // P/Invoke APIs
            [DllImport("User32.dll")]
            public static extern int RegisterWindowMessage(string msg);

            [DllImport("User32.dll")]
            public static extern int SendMessage(IntPtr hWnd, int Msg,
                                                 int wParam, int lParam);

            [DllImport("User32.dll")]
            public static extern bool SendNotifyMessage(IntPtr hWnd, int Msg,
                                                        int wParam, int lParam);


            public Action<int> OnCommandReceived;
            public Action<int> OnCommandSend;
            
            private int _msgChannel = 0;
            private IntPtr _handlerChannel = IntPtr.Zero;
           

            public WindowsMessageForm()
            {
                // Create message channel
                _msgChannel = RegisterWindowMessage("Programmer300");
             
                // Broadcast - to notify other form to connect                 
                   SendNotifyMessage((IntPtr)0xFFFF, _msgChannel, (int)this.Handle, 0);
                   // OnCommandSend is a public delegate field wired to OnMessageSend, so the
                   // manager sends by invoking it.
                   OnCommandSend += new Action<int>(OnMessageSend);
            }

            protected override void WndProc(ref Message m)
            {
       
                // Filter out Windows built-in messages
                if (m.Msg == _msgChannel &&
                    m.WParam != this.Handle )
                {
                    // The peer handle is updated on every channel message, including a zero-lParam
                    // connect broadcast, so replies go to whoever sent last.
                    _handlerChannel = m.WParam;

                    // An lParam of 0 only announces a handle; it never raises a command.
                    if (m.LParam.ToInt32() != 0)
                    {
                        if (OnCommandReceived != null)
                            OnCommandReceived(m.LParam.ToInt32());
                    }
                }
                else
                    // Allow other messages to continue processing as normal
                    base.WndProc(ref m);
            }

            private void OnMessageSend(int value)
            {
                // Calls from another thread are marshalled to the form's thread with Invoke, which
                // blocks the caller until the send has finished.
                if (this.InvokeRequired)
                {
                    this.Invoke( new Action<int>(OnMessageSend) , value );
                    
                }
                else
                {
                    // SendMessage waits for the peer to process the value. Until a peer message
                    // has arrived, _handlerChannel is still IntPtr.Zero.
                    SendMessage(_handlerChannel, _msgChannel, (int)this.Handle, value);
                }
            }
        }
    }

    
}
