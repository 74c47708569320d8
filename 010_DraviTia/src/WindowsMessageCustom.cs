/*
 * Wraps a hidden WindowsMessageCustomForm that listens on the "HLPRG" registered message. When the
 * form reports a message and OnCommandReceived has subscribers, this class sets WindowMessage and
 * raises the event. Broadcast() announces the form's handle to all top-level windows.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;


namespace DraviTia
{
    public class WindowsMessageCustom
    {
        // P/Invoke APIs
        [DllImport("User32.dll")]
        public static extern bool SendNotifyMessage(IntPtr hWnd, int Msg,
                                                    int wParam, int lParam);

        [DllImport("user32.dll")]
        private static extern int RegisterWindowMessage(string msg);

        public event Action OnCommandReceived;

        private int _msgChannel;
        private WindowsMessageCustomForm _windowsMessageCustomForm;

        public void Broadcast()
        {
            _windowsMessageCustomForm.Broadcast();
        }

        public bool WindowMessage = false;

        public WindowsMessageCustom()
        {
            // RegisterWindowMessage returns the same id for the same string in every process, so
            // this matches the form's channel.
            _msgChannel = RegisterWindowMessage("HLPRG");

            _windowsMessageCustomForm = new WindowsMessageCustomForm();
            _windowsMessageCustomForm.OnCommandReceived += new Action(WindowsMessageForm_OnMsgReceived);
        }

        private void WindowsMessageForm_OnMsgReceived()
        {
           
          if ( OnCommandReceived != null)
          {
              // Set only when a subscriber exists, and never reset in this class.
              WindowMessage = true;
              OnCommandReceived();            
          }
       
        }

    }


}
