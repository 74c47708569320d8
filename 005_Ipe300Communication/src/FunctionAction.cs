namespace Ipe300Communication
{
        /// <summary>
        /// The values follow each other from 0x00 through 0x0A.
        /// </summary>
        public enum FunctionAction : int
        {
            Insertion = 0x00,
            Auto = 0x01,
            ReadMaster = 0x02,
            PSN = 0x03,
            Verify = 0x04,
            // Actions of the programmer system's handler mode.
            Contact = 0x05,
            Run = 0x06,
            RunVerify = 0x07,
            PsnVersionCheck = 0x08,
            SocketLock_Test = 0x09,
            TryLockSocket = 0x0A
        };
}
