/*
 * Numbers the Ethernet commands 0 to 10, the two handler modes, and the ports between host,
 * handler and programmer. Each direction has its own command and data port. In every pair the data
 * port is the command port plus 6; for example, 8001 and 8007.
 */
namespace Ipe300Common
{
    public enum EthernetCommand
    {
        BasicInfo = 0,
        ProgrammerStatus = 1,
        ProgramTsak = 2,
        TaskResult = 3,
        Count = 4,
        ControlProgrammer = 5,
        ExistTop = 6,
        UploadJob = 7,
        UploadJobEnd = 8,
        TargetFileInfo = 9,
        TargetFileEnd = 10,
    }

    public enum HandlerMode
    {
        WindowsMessage = 0,
        Ethernet = 1
    }

    public enum EthernetCommPort
    {
        HandlerToHostCommand = 8002,
        HandlerToHostData = 8008,
        HostToHandlerCommand = 8000,
        HostToHandlerData = 8006,

        ProgrammerToHostCommand = 8003,
        ProgrammerToHostData = 8009,
        HostToProgrammerCommand = 8001,
        HostToProgrammerData = 8007,

    }
}
