using System.Numerics;
using Ipe300Common;
using Xunit;

namespace Suite.Tests.Ipe300Common
{
    public class SerialNumberTests
    {
        private static byte[] next(AccumulateSNManager manager)
        {
            SNset set;
            Assert.True(manager.getSNset(1, 1, out set));
            return set.DataList[0];
        }

        private static void report(AccumulateSNManager manager, bool pass)
        {
            SNset set;
            manager.getSNset(1, 1, out set);
            manager.report_serial_status(set, pass, 1, 1);
        }

        [Fact]
        public void PassCountsOnAndFailGivesTheSameNumberAgain()
        {
            AccumulateSNManager manager = new AccumulateSNManager();
            Assert.True(manager.setup_parameters(SN_TYPE.Incremental_SN, 0x100, 2, DISPLAY_FORMAT.HEX_MODE, MSB_IN.LOW_BYTE, 0x1234, 3));

            Assert.Equal(new byte[] { 0x12, 0x34 }, next(manager));
            report(manager, true);
            Assert.Equal(new byte[] { 0x12, 0x35 }, next(manager));
            report(manager, false);
            Assert.Equal(new byte[] { 0x12, 0x35 }, next(manager));
            Assert.Equal(new ulong[] { 0x100 }, manager.getSN_Addresses());
        }

        [Fact]
        public void ListRunsOutAfterTheAmount()
        {
            AccumulateSNManager manager = new AccumulateSNManager();
            manager.setup_parameters(SN_TYPE.Incremental_SN, 0, 1, DISPLAY_FORMAT.HEX_MODE, MSB_IN.LOW_BYTE, 5, 2);
            report(manager, true);
            report(manager, true);

            SNset set;
            Assert.False(manager.getSNset(1, 1, out set));
        }

        [Fact]
        public void HighByteOrderPutsTheLeastSignificantByteFirst()
        {
            AccumulateSNManager manager = new AccumulateSNManager();
            manager.setup_parameters(SN_TYPE.Incremental_SN, 0, 3, DISPLAY_FORMAT.HEX_MODE, MSB_IN.HIGH_BYTE, 0x010203, 1);

            Assert.Equal(new byte[] { 0x03, 0x02, 0x01 }, next(manager));
        }

        [Fact]
        public void BcdNumbersSkipTheHexDigits()
        {
            AccumulateSNManager manager = new AccumulateSNManager();
            manager.setup_parameters(SN_TYPE.Incremental_SN, 0, 2, DISPLAY_FORMAT.BCD_MODE, MSB_IN.LOW_BYTE, 98, 3);

            Assert.Equal(new byte[] { 0x00, 0x98 }, next(manager));
            report(manager, true);
            Assert.Equal(new byte[] { 0x00, 0x99 }, next(manager));
            report(manager, true);
            Assert.Equal(new byte[] { 0x01, 0x00 }, next(manager));
            Assert.Equal(new BigInteger(0x1234), AccumulateSNManager.ConvertDecimalToBCD(1234));
        }

        [Fact]
        public void AsciiNumbersAreZeroPaddedText()
        {
            AccumulateSNManager manager = new AccumulateSNManager();
            manager.setup_parameters(SN_TYPE.Incremental_SN, 0, 4, DISPLAY_FORMAT.ASCII_MODE, MSB_IN.LOW_BYTE, 42, 1);

            Assert.Equal("0042", System.Text.Encoding.ASCII.GetString(next(manager)));
        }
    }
}
