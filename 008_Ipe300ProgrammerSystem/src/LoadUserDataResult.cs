/*
 * Outcomes of loading user data, with explicit values 0 to 2.
 */
namespace Ipe300ProgrammerSystem
{
    public enum LoadUserDataResult
    {
        Successful = 0,
        FileNotSet = 1,
        FileMissing = 2
    }
}
