/*
 * Control actions for the programmer, each with a fixed int code from 0.
 */
namespace Ipe300Communication
{
        public enum ProgrammerAction : int
        {
            ResetCount = 0,
            CopyMaster = 1,
            ResetProgrammer = 2,
            Stop = 3
        };
}
