/*
 * The result type of WorkflowManager.endReadMaster; None is the default value 0.
 */
namespace Ipe300ProgrammerSystem
{
    public enum ReadResult
    {
        None, 
        CopySuccessful, 
        CopyFail, 
        CopyTimeout, 
        CommandTimeout,
        OutOfDiskSpace
    }
}
