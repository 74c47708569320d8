/*
 * Pairs a FileStream with a byte buffer. Copies of the struct share both references.
 */
using System.IO;

namespace UsbHid.USB.Structures
{
    public struct SyncObjT
    {
        public FileStream Fs;
        public byte[] Buf;
    }
}
