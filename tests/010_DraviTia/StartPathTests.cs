using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DraviTia;
using Ipe300ProgrammerSystem;
using Xunit;

namespace Suite.Tests.DraviTia
{
    /// <summary>
    /// The start path: MainController.initialize, bank detection by the programmer controller and
    /// InitializeManager's self test and program driver (LCU) update of each bank.
    /// </summary>
    public class StartPathTests
    {
        [Fact]
        public void StartInitializesEachBankOnItsOwn()
        {
            using (Station station = new Station("52,53"))
            {
                Assert.True(station.Initialized);
                Assert.Equal(HardwareDetectResult.Successful, station.DetectResult);
                Assert.Equal(new[] { 52, 53 }, station.Programmer.HardwareManager.getBankNumber().OrderBy(b => b));

                Assert.True(station.initializeBanks());
                Assert.True(station.InitializeFinished);
                foreach (int bank in new[] { 52, 53 })
                {
                    // Each bank runs on its own thread, so only the order within a bank is fixed.
                    Assert.Equal(new[]
                    {
                        "start " + bank,
                        "state " + bank + " " + global::Ipe300Common.Properties.Resources.SelfTest,
                        "state " + bank + " " + global::Ipe300Common.Properties.Resources.UpdateProgramDriver,
                        "end " + bank + " True"
                    }, station.Events.Where(e => e.Split(' ')[1] == bank.ToString()));
                }
                Assert.Equal(8, station.Events.Count);

                // After the banks, the user data and the project's workflow are loaded as
                // MainController.initializing does.
                Assert.Equal(LoadUserDataResult.Successful, station.Programmer.loadUserData(true));
                Assert.Equal(LoadDriverResult.Successful, station.Programmer.loadProgramDriver());
            }
        }

        [Fact]
        public void StartWithoutUnitsGoesOnWithTheDemoBankAndInitializesNothing()
        {
            using (Station station = new Station("none"))
            {
                // MainController asks whether to go on without a programmer in this case.
                Assert.Equal(HardwareDetectResult.BankUnableToDetect, station.DetectResult);
                Assert.Empty(station.Programmer.HardwareManager.getBankNumber());

                // No connected bank: nothing is initialized and nothing counts as failed.
                Assert.True(station.initializeBanks());
                Assert.Empty(station.Events);
            }
        }

        [Fact]
        public void FailedInitializationKeepsItsWindowUntilTheUserClosesIt()
        {
            using (Station station = new Station("54"))
            {
                InitializeForm form = new InitializeForm(station.Programmer);
                ManualResetEvent finished = new ManualResetEvent(false);
                station.Programmer.InitializeManager.OnInitializeFinish += successful => finished.Set();
                // The unit's LCU reports another version than the project's after the update.
                Environment.SetEnvironmentVariable("CYUSB_LCU_VERSION", "1");
                try
                {
                    form.Show();
                    station.Programmer.InitializeManager.startInitialization();
                    for (int i = 0; i < 3000 && !finished.WaitOne(20); i++)
                        Application.DoEvents();
                    Application.DoEvents();
                }
                finally
                {
                    Environment.SetEnvironmentVariable("CYUSB_LCU_VERSION", null);
                }

                Assert.False(station.Programmer.InitializeManager.Successful);
                Assert.True(form.Visible);
                form.Close();
                Assert.True(form.IsDisposed);
            }
        }
    }
}
