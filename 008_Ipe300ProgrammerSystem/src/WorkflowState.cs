namespace Ipe300ProgrammerSystem
{
    /// <summary>
    /// Programmer State
    /// </summary>
    public enum WorkflowState
    {
        /// <summary>
        /// Declaration order sets the values, with Ready as 0.
        /// </summary>
        Ready,
        Busy,
        Finish
    }
}
