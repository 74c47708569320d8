namespace Ipe300Communication
{
        /// <summary>
        /// Accepted is 0, which is also the default value of the enum.
        /// </summary>
        public enum AckState : int
        {
            Accepted = 0,
            NotAccepted = 1
        }
}
