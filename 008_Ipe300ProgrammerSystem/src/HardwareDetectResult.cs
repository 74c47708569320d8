/*
 * Outcomes of hardware detection, mostly bank checks; NONE is set to 0 explicitly, so it is the
 * default value.
 */
namespace Ipe300ProgrammerSystem
{
    public enum HardwareDetectResult
    {
        NONE = 0,
        BankNumberDuplicate,
        BankCountNotEnough,
        BankUnableToDetect,
        PackIDError,
        Successful,
        SwitchFPGAFailed,
    }
}
