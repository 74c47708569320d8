/*
 * Hidden form on the "HLPRG" registered message. A message on that channel whose wParam is not
 * this form's own handle raises OnCommandReceived with no payload. Any other message goes to the
 * base handler.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DraviTia
{
    class WindowsMessageCustomForm : Form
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


        public Action OnCommandReceived;

        private int _msgChannel = 0;
        private IntPtr _handlerChannel = IntPtr.Zero;

        public WindowsMessageCustomForm( )
        {
            // Create message channel
            _msgChannel = RegisterWindowMessage("HLPRG");
        }

        protected override void WndProc(ref Message m)
        {
           // Filter out Windows built-in messages
            if (m.Msg == _msgChannel &&
                m.WParam != this.Handle )
            {               
                if ( OnCommandReceived != null)
                    OnCommandReceived();
                
            }
            else
                // Allow other messages to continue processing as normal
                base.WndProc(ref m);
        }

        public void Broadcast()
        {
            // 0xFFFF is HWND_BROADCAST, so every top-level window receives the message.
            // SendNotifyMessage returns without waiting, and wParam carries this form's handle so
            // receivers can tell who sent it.
            SendNotifyMessage((IntPtr)0xFFFF, _msgChannel, (int)this.Handle, 0);
        }

       

    }

}
