using System.Windows.Forms;

namespace Ipe300Common
{
    /// <summary>
    /// A text box that takes decimal digits only (typing and pasting); control keys such as
    /// Backspace still work.
    /// </summary>
    public class NumberTextBox : TextBox
    {
        private const int WM_PASTE = 0x0302;

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
                e.Handled = true;
            base.OnKeyPress(e);
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_PASTE)
            {
                string text = Clipboard.GetText();
                foreach (char c in text)
                    if (!char.IsDigit(c)) return;
            }
            base.WndProc(ref m);
        }
    }
}
