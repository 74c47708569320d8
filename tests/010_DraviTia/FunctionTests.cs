using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ipe300Common;
using Ipe300ProgrammerSystem;
using Xunit;

namespace Suite.Tests.DraviTia
{
    /// <summary>
    /// A function run on a bank as ProductionForm and FunctionExecuteForm run it, from behind the
    /// head check.
    /// </summary>
    public class FunctionTests
    {
        [Fact]
        public void ProgramAfterTheUserDataReloadReachesTheUnit()
        {
            using (Station station = new Station("75"))
            {
                Assert.True(station.initializeBanks());
                Assert.Equal(LoadUserDataResult.Successful, station.Programmer.loadUserData(true));
                Assert.Equal(LoadDriverResult.Successful, station.Programmer.loadProgramDriver());

                // A file loaded into buffer "Main" after the start, then the reload that
                // ProductionForm does before each function.
                string source = Path.Combine(station.DataFolder, "source.bin");
                File.WriteAllBytes(source, Enumerable.Range(0, 128 * 1024).Select(i => (byte)(i * 7 + i / 512)).ToArray());
                station.Programmer.InternalDataManager.modifyUserDataSetting(new List<UserDataSetting> { new UserDataSetting { BufferName = "Main", UserDataFileName = "source.bin", UserDataFilePath = source } });
                station.Programmer.InternalDataManager.closeBuffer();
                Assert.Equal(LoadUserDataResult.Successful, station.Programmer.loadUserData(true));

                Assert.Equal("OOOOOOOO", station.run(75, "Program"));
                Assert.Equal("OOOOOOOO", station.run(75, "Verify"));
            }
        }
    }
}
