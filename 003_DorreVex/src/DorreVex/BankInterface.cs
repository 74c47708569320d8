namespace DorreVex
{
    /// <summary>
    /// How the banks are reached: none found, the FX3 units over CyUSB bulk endpoints
    /// (USBCommunication) or the older FX2 units (UsbFx2Device).
    /// </summary>
    public enum BankInterface
    {
        None = 0,
        USB = 1,
        FX2 = 2,
    }
}
