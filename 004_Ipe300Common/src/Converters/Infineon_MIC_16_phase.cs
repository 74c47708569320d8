namespace Ipe300Common
{
    /// <summary>
    /// MIC file of the 16-phase Infineon controllers. It has the same "[CNFG]" and "[Image NN]"
    /// layout as Infineon_MIC, so it is checked and converted the same way.
    /// </summary>
    public class Infineon_MIC_16_phase : Infineon_MIC
    {
        public Infineon_MIC_16_phase(UserDataConvertInfo convertInfo)
            : base(convertInfo)
        {
        }
    }
}
