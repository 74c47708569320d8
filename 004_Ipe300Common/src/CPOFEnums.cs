/*
 * Numbers the POF tag kinds and two byte orders. The POFTagEnum values are set one by one and skip
 * 11 and 13, so those tag numbers have no name here. ByteOrderEnum has no access modifier, so it
 * is internal to this assembly.
 */
namespace Ipe300Common
{
    public enum POFTagEnum
    {
        Undefine = 0,
        Creator_ID = 1,
        Device_Name = 2,
        Commont_Text = 3,
        Reserved_4 = 4,
        Security_Bit = 5,
        Logic_Address_and_Data = 6,
        Electrical_Address_and_Data = 7,
        Terminator = 8,
        Device_Symbol_Table = 9,
        Test_Vectors = 10,
        Electrical_Address_and_Constant_Data = 12,
        Element_Count = 14,
        Reserved_15 = 15,
        Programming_Checksum = 16,
        Logical_Address_and_Data_32 = 17,
        Option_Register = 18,
        JTAG_Usercode = 19,
        Stripe_Memory_Image = 20,
        IOCSR = 21,
        Core_List = 22,
        POF_ID = 23,
        UFM_Data = 24,
        ISP_Clamp_State = 25,
        CFG_FLASH_Option_Register = 26,
        CFG_FLASH_Device_Name = 27,
        CFG_FLASH_Data = 28,
        SLD_Data = 29,
        JIC_Scheme = 30,
    }

    enum ByteOrderEnum
    {
        LSB_to_MSB = 0,
        MSB_to_LSB = 1,
    }
}
