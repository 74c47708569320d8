using Ipe300ProgrammerSystem;

namespace CynoDex
{
    /// <summary>
    /// The NAND buffer panel (NANDBufferOptionControl) for the GenericNAND buffer group, whose
    /// buffers are kept in a GenericNANDBufferManagerCollection.
    /// </summary>
    public class GenericNANDBufferOptionControl : NANDBufferOptionControl
    {
        public GenericNANDBufferOptionControl(ProductionController productionController, ProgrammerController programmerController)
            : base(productionController, programmerController, (GenericNANDBufferManagerCollection)productionController.BufferManagerCollection)
        {
            this.Name = "GenericNANDBufferOptionControl";
        }
    }
}
