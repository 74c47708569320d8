using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ALL300G;
using Ipe300Common;
using Microsoft.Win32;
using Xunit;

namespace Suite.Tests.Launcher
{
    /// <summary>
    /// The launcher's start on a machine without the programmer's registry key. Mono keeps the
    /// registry in files that every program here shares, so the key is put back as it was.
    /// </summary>
    public class LanguageTests
    {
        /// <summary>
        /// Runs the launcher's Main on its own thread until its window shows, closes the window and
        /// gives the UI culture Main left on that thread.
        /// </summary>
        private static CultureInfo Start()
        {
            CultureInfo culture = null;
            MethodInfo main = typeof(MainController).Assembly.GetType("ALL300G.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            Thread thread = new Thread(() =>
            {
                main.Invoke(null, new object[] { new string[0] });
                culture = Thread.CurrentThread.CurrentUICulture;
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Form form = null;
            for (int i = 0; i < 600 && form == null; i++)
            {
                Thread.Sleep(100);
                form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "WelcomeForm" && f.Visible);
            }
            Assert.NotNull(form);
            form.Invoke(new Action(form.Close));
            Assert.True(thread.Join(TimeSpan.FromMinutes(1)), "the launcher did not end");
            return culture;
        }

        [Fact]
        public void TheChosenLanguageIsStoredAndAppliedAtTheNextStart()
        {
            string path = global::Ipe300Common.Properties.Settings.Default.Language;
            RegistryKey key = Registry.LocalMachine.OpenSubKey(path);
            Dictionary<string, object> before = key == null ? null : key.GetValueNames().ToDictionary(n => n, n => key.GetValue(n));
            try
            {
                Registry.LocalMachine.DeleteSubKeyTree(path, false);

                // The first start makes the key and stores English, so a choice can be stored.
                Assert.Equal("en-US", Start().Name);
                Assert.Equal("en-US", RegistryManager.getLocalMachineValue(path, "Language"));

                // Setting -> Language -> 繁體中文 stores zh-TW, as TWToolStripMenuItem_Click does.
                RegistryManager.setLocalMachineValue(path, "Language", "zh-TW");
                Assert.Equal("zh-TW", Start().Name);
                Assert.Equal("zh-TW", global::Ipe300Common.Properties.Resources.Culture.Name);
            }
            finally
            {
                global::Ipe300Common.Properties.Resources.Culture = null;
                Registry.LocalMachine.DeleteSubKeyTree(path, false);
                if (before != null)
                {
                    key = Registry.LocalMachine.CreateSubKey(path);
                    foreach (KeyValuePair<string, object> value in before) key.SetValue(value.Key, value.Value);
                    key.Close();
                }
            }
        }
    }
}
