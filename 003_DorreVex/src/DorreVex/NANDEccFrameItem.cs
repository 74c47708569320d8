/*
 * Base ECC frame item with length 0; its XmlInclude attributes let XmlSerializer handle both
 * Hamming subclasses through this type.
 */
namespace DorreVex
{
    [global::System.Xml.Serialization.XmlInclude(typeof(HammingSamsungEccFrameItem))]
    [global::System.Xml.Serialization.XmlInclude(typeof(HammingLinuxMdtEccFrameItem))]
    public class NANDEccFrameItem
    {
        public virtual int getEccLength()
        {
            return 0;
        }
    }
}
