namespace Ipe300Communication
{
        /// <summary>
        /// Accepted is 0, which is also the default value of the enum.
        /// </summary>
        public enum AckState : int
        {
            Accepted = 0,
            NotAccepted = 1,
            // The names the programmer system uses for the same answers.
            OK = Accepted,
            No = NotAccepted,
            // A control request that has been carried out.
            finish = 2
        }
}
