using System.Windows.Forms;

namespace CynoDex
{
    /// <summary>
    /// Modeless progress window driven step by step by the code doing the work: a start, percent
    /// updates and an end, each with a message. It repaints at once, since the caller keeps the
    /// thread busy between updates.
    /// </summary>
    public partial class ProgressForm : Form
    {
        public ProgressForm()
        {
            InitializeComponent();
        }

        public void OnFunctionStart(string message)
        {
            progressBar.Value = 0;
            lblMessage.Text = message;
            Refresh();
        }

        public void OnProgressChanged(string message, int progress)
        {
            progressBar.Value = System.Math.Max(0, System.Math.Min(100, progress));
            lblMessage.Text = message;
            Refresh();
        }

        public void OnFunctionEnd(string message)
        {
            progressBar.Value = 100;
            lblMessage.Text = message;
            Refresh();
        }
    }
}
