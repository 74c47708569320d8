/*
 * Lists the states of a check-code calculation: idle, cancelled, successful, source file missing,
 * copy-only and unknown error.
 */
namespace Ipe300Common {
    using System.ComponentModel;
    using DorreVex;
    using System.Windows.Forms;
    
    
    [TypeConverter(typeof(EnumDescriptionTypeConverter<CalculateCheckCodeResult>))]
    public enum CalculateCheckCodeResult {

        [Description("Idle")]
        Idle,

        [Description("Cancel")]
        Cancel,

        [Description("Successful")]
        Successful,

        [Description("Source file not exist")]
        SourceFileNotExist,           

        /// <summary>
        /// The member name and its Description text differ; the text speaks of not being selected
        /// when reading.
        /// </summary>
        [Description("Not selected when Read")]
        CopyOnly,           
        
        [Description("Unknown error")]
        UnknownError,      
    }
}
