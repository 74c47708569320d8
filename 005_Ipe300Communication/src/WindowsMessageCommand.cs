/*
 * Lists the numeric codes of the window messages exchanged with the programmer system, under two
 * sets of names that share the same values.
 */
namespace Ipe300Communication
{
        public enum WindowsMessageCommand : int
        {
            Initial = 0x0100,
            Close = 0x0110,
            AutoForm = 0x0200,
            TOPStatus = 0x0210,
            CheckedItem = 0x0220,
            CreateBasicInfo = 0x0230,
            GetSocketCount = 0x0240,
            VerifyForm = 0x0250,
            PSN = 0x0260,
            Contact = 0x0410,
            Auto = 0x0420,
            Verify = 0x0430,
            BankResult = 0x0800,

            // The names the programmer system (DraviTia) uses for the same messages.
            AckExistBank = Initial,
            CloseProgrammerSystem = Close,
            DetectActiveX = AutoForm,
            AckExistTop = TOPStatus,
            AckProgramItem = CheckedItem,
            RequestBasicInfo = CreateBasicInfo,
            DetectSocketCount = GetSocketCount,
            DetectActiveXForVerify = VerifyForm,
            ManualContact = PSN,
            AckTestContactTask = Contact,
            AckProgramTask = Auto,
            AckProgramTaskVerify = Verify,
            // The programmer's status reply has a code of its own.
            AckProgrammerStatus = 0x0120
        };
}
