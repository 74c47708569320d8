/*
 * Checks CommandConveter in both directions. convertToWindowsMessage turns task results and
 * acknowledgements into lists of packed ints, and convertToSocketCommand unpacks one int into a
 * request object. The message helper rebuilds the packing so that each assertion compares whole
 * values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DraviTia;
using Ipe300Common;
using Ipe300Communication;
using Xunit;

namespace Suite.Tests.DraviTia
{
    /// <summary>
    /// CommandConveter's packing of handler commands into window message values: the command code
    /// from bit 20, the bank from bit 16, one bit per DUT or TOP below.
    /// </summary>
    public class CommandConveterTests
    {
        /// <summary>
        /// For example, bank 3 with bits 0x0009 gives (code &lt;&lt; 20) | 0x30000 | 0x9; the bank
        /// must fit in bits 16 to 19 and the bits below 16.
        /// </summary>
        private static int message(WindowsMessageCommand command, int bank, int bits)
        {
            return ((int)command << 20) | (bank << 16) | bits;
        }

        [Fact]
        public void RunResultPacksThePassedDutsThenOneBinMessagePerDut()
        {
            // Passed DUTs 1 and 4 set bits 0 and 3, giving 0x0009; failed DUT 2 is left out of the
            // ack.
            var result = new RequestTaskResult(3, FunctionAction.Run, new List<DUTResult>
            {
                new DUTResult(true, 1, 0, 0),
                new DUTResult(false, 2, 0x12345, 0),
                new DUTResult(true, 4, 0, 0)
            });

            List<int> messages = CommandConveter.convertToWindowsMessage(result);

            // There is one ack plus 16 bin messages, one for each DUT slot, not for each result.
            // Bin codes from 0x800 up, shifted by 20, set the int's sign bit (0x830 << 20 =
            // 0x83000000), so the code is read back with an unsigned shift.
            Assert.Equal(17, messages.Count);
            Assert.Equal(message(WindowsMessageCommand.AckProgramTask, 3, 0x0009), messages[0]);
            // Bin messages: code 0x800 + 16 * bank + DUT index, the bin cut to its low 16 bits
            Assert.Equal(Enumerable.Range(0x800 + 16 * 3, 16), messages.Skip(1).Select(m => (int)((uint)m >> 20)));
            // DUT 2's bin 0x12345 is cut to 0x2345, and slots without a failing result carry 0.
            Assert.Equal(new[] { 0, 0x2345, 0, 0 }, messages.Skip(1).Take(4).Select(m => m & 0xFFFF));
        }

        [Fact]
        public void ContactAndVerifyResultsTakeTheirOwnCodesAndOnlyVerifyReportsBins()
        {
            // Passing DUT 2 sets bit 1, giving 0x0002.
            var duts = new List<DUTResult> { new DUTResult(true, 2, 0, 0) };

            // Contact sends only its ack, with no bin messages.
            Assert.Equal(new[] { message(WindowsMessageCommand.AckTestContactTask, 1, 0x0002) },
                CommandConveter.convertToWindowsMessage(new RequestTaskResult(1, FunctionAction.Contact, duts)));

            List<int> verify = CommandConveter.convertToWindowsMessage(new RequestTaskResult(1, FunctionAction.RunVerify, duts));
            Assert.Equal(message(WindowsMessageCommand.AckProgramTaskVerify, 1, 0x0002), verify[0]);
            // Verify sends the ack plus 16 bins, like Run.
            Assert.Equal(17, verify.Count);
        }

        [Fact]
        public void ExistingTopsAndBanksAreOneBitEach()
        {
            // TOPs 1 and 3 set bits 0 and 2, giving 0x0005.
            var top = new AckExistTop { BankNumber = 2, TOPState = new List<int> { 1, 3 } };
            // The TOP message goes out twice.
            Assert.Equal(new[] { message(WindowsMessageCommand.AckExistTop, 2, 0x0005), message(WindowsMessageCommand.AckExistTop, 2, 0x0005) },
                CommandConveter.convertToWindowsMessage(top));

            // The bank list carries no bank field, and bank n sets bit n: banks 1 and 3 give 0x0A,
            // unlike TOP and DUT n at bit n − 1.
            Assert.Equal(new[] { ((int)WindowsMessageCommand.AckExistBank << 20) | 0x0A },
                CommandConveter.convertToWindowsMessage(new AckExistBank(new List<int> { 1, 3 })));
        }

        [Fact]
        public void FunctionFormStatusAnswersAutoOrVerifyAndAnyOtherFormAsAutoNotOpen()
        {
            // An open Verify form answers on DetectActiveXForVerify with 1; the Read form answers
            // on DetectActiveX with 0.
            Assert.Equal(new[] { ((int)WindowsMessageCommand.DetectActiveXForVerify << 20) | 1 },
                CommandConveter.convertToWindowsMessage(new AckFunctionFormStatus(AckState.OK, (int)FunctionSet.Verify)));
            Assert.Equal(new[] { ((int)WindowsMessageCommand.DetectActiveX << 20) | 0 },
                CommandConveter.convertToWindowsMessage(new AckFunctionFormStatus(AckState.OK, (int)FunctionSet.Read)));
        }

        [Fact]
        public void AcknowledgementsWithoutAMessageSendNothing()
        {
            Assert.Empty(CommandConveter.convertToWindowsMessage(new AckProgramTask()));
            Assert.Empty(CommandConveter.convertToWindowsMessage(new AckSocketCount()));
            // Assert.Throws matches the exact type, so a request passed this way must raise a
            // plain Exception.
            Assert.Throws<Exception>(() => CommandConveter.convertToWindowsMessage(new RequestBasicInfo()));
        }

        [Fact]
        public void HandlerMessagesUnpackIntoTheirRequests()
        {
            // Bits 0x8001 unpack to DUTs 1 and 16 (bits 0 and 15), and the bank comes from bits 16
            // to 19.
            var run = (RequestProgramTask)CommandConveter.convertToSocketCommand(message(WindowsMessageCommand.AckProgramTask, 5, 0x8001));
            Assert.Equal(5, run.BankNumber);
            Assert.Equal(FunctionAction.Run, run.FunctionAction);
            Assert.Equal(new[] { 1, 16 }, run.ProgramDut.Select(d => d.DutNumber));

            // Bits 0x0006 unpack to DUTs 2 and 3.
            var contact = (RequestProgramTask)CommandConveter.convertToSocketCommand(message(WindowsMessageCommand.AckTestContactTask, 2, 0x0006));
            Assert.Equal(FunctionAction.Contact, contact.FunctionAction);
            Assert.Equal(new[] { 2, 3 }, contact.ProgramDut.Select(d => d.DutNumber));

            Assert.Equal(FunctionAction.RunVerify, ((RequestProgramTask)CommandConveter.convertToSocketCommand(message(WindowsMessageCommand.AckProgramTaskVerify, 0, 1))).FunctionAction);
            Assert.Equal(7, ((RequestExistTop)CommandConveter.convertToSocketCommand(message(WindowsMessageCommand.AckExistTop, 7, 0))).BankNumber);
            Assert.True(((RequestPSN)CommandConveter.convertToSocketCommand(message(WindowsMessageCommand.ManualContact, 0, 1))).PSN_Check);
            Assert.Equal((int)FunctionSet.Verify, ((RequestFunctionFormStatus)CommandConveter.convertToSocketCommand(message(WindowsMessageCommand.DetectActiveXForVerify, 0, 0))).Requested_FunctionForm);
            Assert.IsType<RequestExistBank>(CommandConveter.convertToSocketCommand(message(WindowsMessageCommand.AckExistBank, 0, 0)));

            // Command code 0x0FF has no mapping and raises a plain Exception.
            Assert.Throws<Exception>(() => CommandConveter.convertToSocketCommand(0x0FF << 20));
        }
    }
}
