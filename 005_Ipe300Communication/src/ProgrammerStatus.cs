namespace Ipe300Communication
{
        /// <summary>
        /// Standby is 0 and is also the default value.
        /// </summary>
        public enum ProgrammerStatus : int
        {
            Standby = 0,
            Busy = 1,
            Programming = 2,
            SystemFail = 3,
            Copying = 4,
            // Idle and ready for a task.
            Ready = 5,
            // The programmer system's name for SystemFail.
            Fail = SystemFail
        };
}
