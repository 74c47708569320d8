/*
 * Names 25 JEDEC file fields with consecutive values, from AccessTime at 0 to ZReserved at 24.
 * Each value is set explicitly, and the members ending in Reserved keep their places in the run.
 */
namespace Ipe300Common
{
    /// <summary>
    /// see JEDEC STANDARD No.3-C, P17-30
    /// </summary>
    public enum JEDECFieldEnum
    {
        AccessTime = 0,
        BReserved = 1,
        Checksum = 2,
        DeviceType = 3,
        ElectricalFuseData = 4,
        DefaultFuseState = 5,
        SecurityFuse = 6,
        IReserved = 7,
        DeviceIdentification = 8,
        KReserved = 9,
        FuseList = 10,
        MReserved = 11,
        Note = 12,
        OReserved = 13,
        PinSequence = 14,
        Value = 15,
        ResultingVector = 16,
        StartingVector = 17,
        TestCycles = 18,
        UserData = 19,
        TestVector = 20,
        WReserved = 21,
        DefaultTestCondition = 22,
        YReserved = 23,
        ZReserved = 24,
    }
}
