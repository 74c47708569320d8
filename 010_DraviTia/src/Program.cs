using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;

namespace DraviTia
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            IntPtr mainFormHanle = IntPtr.Zero;
            if (args.Length > 0)
            {
                mainFormHanle = new IntPtr(Convert.ToInt64(args[0]));
            }
#if DEBUG
            bool CheckOnlyOne;
            using (Mutex m_OnlyOne = new Mutex(false, System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, out CheckOnlyOne))
            {
                if (CheckOnlyOne)
                {
                    Thread.CurrentThread.Name = "ProgrammerSystem Thread";

                    string language = Ipe300Common.Properties.Settings.Default.Language;
                    string languageString = (string)Ipe300Common.RegistryManager.getLocalMachineValue(language, "Language");
                    if (languageString == null)
                    {
                        Ipe300Common.RegistryManager.setLocalMachineValue(language, "Language", "en-US");
                        languageString = "en-US";
                    }
                    CultureInfo setCulture = new CultureInfo(languageString);
                    Thread.CurrentThread.CurrentUICulture = setCulture;
                    Ipe300Common.Properties.Resources.Culture = setCulture;

                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);

                    Ipe300Common.ErrorManager.connect(Application.ProductName);
                    Ipe300Common.IpeInfo.programmerExeName = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
                    Ipe300Common.IpeInfo.ExeVerison = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
                    Ipe300Common.IpeInfo.RegisterPath = Ipe300Common.Properties.Settings.Default.RegistryProgrammerPath;

                    MainController mainController = new MainController();
                    mainController.MainFormHandle = mainFormHanle;
                    bool init = mainController.initialize();

                    Ipe300Common.IniFile.ReadINI();
                    GetSoftwareSettings.getReg_ProgrammerFunctionSetting();

                    if (init == true)
                        mainController.enter();
                    else
                        MessageBox.Show(Ipe300Common.Properties.Resources.InitialProgrammerSystemFail);
                }
                else
                {
                    //If not only one, display this MessageBox.
                    Debug.Assert(false, Ipe300Common.Properties.Resources.AnotherProgrammerRunning);
                }
            }

            if (mainFormHanle != IntPtr.Zero)
            {
                WindowFormInterface.ShowWindow(mainFormHanle);
                WindowFormInterface.ForegroundWindow(mainFormHanle);
            }
#endif
        }
    }
}
