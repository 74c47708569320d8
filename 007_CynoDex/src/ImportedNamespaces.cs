// Namespaces that files of this part import without using any type from them
// (NANDReassemble.cs, ReassembleForm.cs, SaveJobFileForm.cs, BinaryBufferOptionControl.cs);
// declared here so that those imports resolve.
namespace Ipe300.Common.ctrlImage { }
namespace Ipe300Common.Forms { }
namespace Ipe300Common.BLL.Logger { }
namespace CynoDex.SaveBuffer { }
