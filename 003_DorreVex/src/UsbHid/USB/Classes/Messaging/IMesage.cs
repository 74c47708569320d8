/*
 * Lets any message expose its payload as a byte array.
 */
namespace UsbHid.USB.Classes.Messaging
{
    public interface IMesage
    {
        byte[] MessageData { get; }
    }
}
