/*
 * Checks that RequestContactTask's log text names the bank and the action and ends each DUT number
 * with a comma, and that the request survives a BinaryFormatter round trip, compared through its
 * log and the SN kept in a DUT parameter.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Ipe300Communication;
using Xunit;

namespace Suite.Tests.Communication
{
    public class RequestTests
    {
        [Fact]
        public void ContactTaskLogListsEachDut()
        {
            var request = new RequestContactTask(2, new List<DUTParameter> { new DUTParameter(1), new DUTParameter(3) }, FunctionAction.Verify);

            Assert.Equal("RequestContactTask : Bank = 2, Action = Verify, DUT = 1,3,", request.log());
        }

        [Fact]
        public void ContactTaskSurvivesSerialisedRoundTrip()
        {
            var request = new RequestContactTask(1, new List<DUTParameter> { new DUTParameter(4, 0x1234) }, FunctionAction.Auto);
            var formatter = new BinaryFormatter();
            var stream = new MemoryStream();
            formatter.Serialize(stream, request);
            // Rewinds the stream so that Deserialize reads from the start and not from the end,
            // where Serialize left it.
            stream.Position = 0;

            var copy = (RequestContactTask)formatter.Deserialize(stream);

            Assert.Equal(request.log(), copy.log());
            Assert.Equal(0x1234UL, copy.ProgramDut[0].SN);
        }
    }
}
