namespace Ipe300ProgrammerSystem
{
    /// <summary>
    /// Bank & Programmer State
    /// </summary>
    public enum BankState
    {
        /// <summary>
        /// ready to start a workflow, it means no sub-workflow is running.
        /// </summary>
        Ready,
        /// <summary>
        /// workflow is running.
        /// </summary>
        Running,
        /// <summary>
        /// error occured, workflow is stop.
        /// </summary>
        Finish,
    }
}
