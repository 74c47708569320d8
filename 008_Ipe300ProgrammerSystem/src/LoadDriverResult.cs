/*
 * The result type of WorkflowManager.initialize. Successful is 0 and, unlike the two failures, has
 * no Description.
 */
using System.ComponentModel;

namespace Ipe300ProgrammerSystem
{
    public enum LoadDriverResult
    {
        Successful,
        [Description("Import Driver Fail. Please check the log file")]
        ImportDriverFail,
        [Description("Create Work flow Controller Table Fail")]
        CreateWorkflowControllerTableFail, 
    }
}
