/*
 * Outcomes of saving a job: success, or user data unselected or missing.
 */
namespace CynoDex {
    using System.Windows.Forms;
    using CynoDex.Properties;
    
    public enum SaveJobResult {
        Successful,
        UserDataNotSelect,
        UserDataNotExist,           
    }
}
