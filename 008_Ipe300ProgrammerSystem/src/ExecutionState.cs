/*
 * Flag values for the Win32 SetThreadExecutionState call, which takes them combined by bitwise OR.
 */
namespace Ipe300ProgrammerSystem
{
    // http://www.pinvoke.net/default.aspx/kernel32.SetThreadExecutionState
    internal enum ExecutionState : uint
    {
        System = 0x00000001,
        Display = 0x00000002,
        AwayMode = 0x00000040,
        Continuous = 0x80000000,
    }
}
