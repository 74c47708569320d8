using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

namespace ALL300G
{
    static class Program
    {
        /// <summary>
        /// The command-line arguments go to the welcome window; a job file given there (for
        /// example by opening a .job2 file) is entered at load. The language chosen under Setting is
        /// kept under the programmer's registry key, made here when missing, and applied at start.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            string language = Ipe300Common.Properties.Settings.Default.Language;
            if (!Ipe300Common.RegistryManager.openLocalMachineSubKey(language))
                Ipe300Common.RegistryManager.createLocalMachineSubKey(language);
            string languageString = (string)Ipe300Common.RegistryManager.getLocalMachineValue(language, "Language");
            if (string.IsNullOrEmpty(languageString))
            {
                Ipe300Common.RegistryManager.setLocalMachineValue(language, "Language", "en-US");
                languageString = "en-US";
            }
            CultureInfo setCulture = new CultureInfo(languageString);
            Thread.CurrentThread.CurrentUICulture = setCulture;
            Ipe300Common.Properties.Resources.Culture = setCulture;

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new WelcomeForm(new MainController(), args));
        }
    }
}
