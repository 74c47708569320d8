/*
 * Outcomes of reassembling user data, with a not-needed case kept apart from success.
 */
namespace Ipe300ProgrammerSystem
{
    public enum ReassembleUserDataResult
    {
        Successful,
        NotNeeded,
        Error,
        FileBroken
    }
}
