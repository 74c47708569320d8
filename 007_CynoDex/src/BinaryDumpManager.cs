/*
 * A plain binary dump that pages the file exactly like the base class; its constructor reassigns
 * the same device size, flag, path and access mode the base constructor already sets.
 */
using System.IO;
using Ipe300Common;

namespace CynoDex
{
    /// <summary>
    ///  Binary dump class
    /// </summary>
    class BinaryDumpManager : BaseDumpManager 
    {
        public BinaryDumpManager(string userDataFilePath, ulong device_size_in_bytes)
            : base(userDataFilePath, device_size_in_bytes)
        {
            this._device_size_in_bytes = device_size_in_bytes;
            this._HAS_DEVICE_SIZE= true;

            this._userDataFilePath = userDataFilePath;

            if (RunTimeInfo.CONDITION_FLAGS.LockUI)
                _bufferFileAccess = FileAccess.Read;
            else
                _bufferFileAccess = FileAccess.ReadWrite;
            
        }
    }
}
