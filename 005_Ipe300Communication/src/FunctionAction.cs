namespace Ipe300Communication
{
        /// <summary>
        /// The values follow each other from 0x00 through 0x04.
        /// </summary>
        public enum FunctionAction : int
        {
            Insertion = 0x00,
            Auto = 0x01,
            ReadMaster = 0x02,
            PSN = 0x03,
            Verify = 0x04
        };
}
