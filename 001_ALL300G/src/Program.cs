using System;
using System.Windows.Forms;

namespace ALL300G
{
    static class Program
    {
        /// <summary>
        /// The command-line arguments go to the welcome window; a job file given there (for
        /// example by opening a .job2 file) is entered at load.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new WelcomeForm(new MainController(), args));
        }
    }
}
